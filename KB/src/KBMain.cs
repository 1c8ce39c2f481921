/*
 * Starts the WinForms program by hooking a handler for unhandled UI-thread exceptions, setting
 * visual styles and then passing the command-line arguments to SingleInstanceApplication to run.
 */
using System;
using System.Windows.Forms;
using System.Security.Principal;
using System.Threading;
using System.Security.Permissions;

namespace KB
{
    internal static class KBMain
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.ThreadException += new ThreadExceptionEventHandler(App_ThreadException);
         

            Application.EnableVisualStyles();
            // This must run before any window is created, or WinForms throws.
            Application.SetCompatibleTextRenderingDefault(false);
            SingleInstanceApplication.Application.Run(args);
        }
        /// <summary>
        /// The TraceWrite result is discarded, so the message box appears whether or not the event
        /// log entry was written.
        /// </summary>
        static void App_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Log to an event log.
            KB.ErrorLogger.TraceWrite(" An unexpected error occurred." + e.Exception);

            // Show a nice message to the user.
            MessageBox.Show("An unexpected error occurred.  Please contact support for assistance.");
        }
    }
   
}
