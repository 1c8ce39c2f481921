/*
 * Starts the Windows Forms application through SingleInstanceApplication.Application with the
 * command-line arguments, after hooking a handler that logs unhandled UI-thread exceptions to the
 * event log and shows a support message.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace TranscriptDisplay
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // The handler is attached before Run, so exceptions from the first message loop are
            // caught.
            Application.ThreadException += new ThreadExceptionEventHandler(App_ThreadException);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            SingleInstanceApplication.Application.Run(args);
        }

        private static void App_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ErrorLogger.TraceWrite(" An unexpected error occurred." + e.Exception);

            MessageBox.Show("An unexpected error occurred.  Please contact support for assistance.");
        }
    }
}
