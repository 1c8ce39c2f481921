/*
 * Writes error text to the Windows Application event log under a fixed source and returns "Ok", or
 * the exception text instead of throwing.
 */
using System;
using System.Diagnostics;

namespace KB
{
    public static class ErrorLogger
    {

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
                // Any failure, including registering the source, comes back as text, so a call to
                // this method never throws.
                return ex.ToString();
            }
            return "Ok";

        }
    }
}
