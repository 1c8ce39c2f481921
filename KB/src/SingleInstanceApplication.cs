namespace KB
{
    using System;
    using Microsoft.VisualBasic.ApplicationServices;

    internal class SingleInstanceApplication : WindowsFormsApplicationBase
    {
        #region data

        private static SingleInstanceApplication application;

        #endregion data

        #region properties

        internal static SingleInstanceApplication Application
        {
            get
            {
                // Created on first access and reused afterwards.
                if (application == null)
                {
                    application = new SingleInstanceApplication();
                }

                return application;
            }
        }
        #endregion properties

        #region constructors

        public SingleInstanceApplication()
        {
            // A second launch does not open another window; its arguments reach this running
            // instance through OnStartupNextInstance.
            this.IsSingleInstance = true;
        }

        #endregion constructors

        #region functions

        protected override void OnCreateMainForm()
        {
            this.MainForm = new PdfViewer(this.CommandLineArgs);
        }

        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs e)
        {
            // Arguments as for the first launch: document ID, page number, version (not used here).
            PdfViewer.RefreshSelection(e.CommandLine.Count > 0 ? Convert.ToInt32(e.CommandLine[0]) : 0,
                e.CommandLine.Count > 1 ? Convert.ToInt32(e.CommandLine[1]) : 0);
        }

        #endregion functions
    }
}
