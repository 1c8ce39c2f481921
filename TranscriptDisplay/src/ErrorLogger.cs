/*
 * Writes error text to the Windows Application event log, creating the event source when it is
 * absent, and returns "Ok" or the exception text instead of throwing.
 */
using System;
using System.Diagnostics;

namespace TranscriptDisplay
{
    public static class ErrorLogger
    {
        /// <summary>
        /// Writes the error text to the Windows Application event log.
        /// </summary>
        public static string TraceWrite(string errorText)
        {
            try
            {
                if (!EventLog.SourceExists("InterestNet7"))
                {
                    EventLog.CreateEventSource("InterestNet7", "Application");
                }

                EventLog.WriteEntry("InterestNet7", errorText, EventLogEntryType.Error, 100);
            }
            catch (Exception ex)
            { 
                // Any failure is returned here, so callers never need to catch.
                return ex.ToString();
            }

            return "Ok";
        }
    }
}
