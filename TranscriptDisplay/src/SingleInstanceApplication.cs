namespace TranscriptDisplay
{
    using System.Windows.Forms;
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
            // A second launch does not open another window; the running one is brought to the front.
            this.IsSingleInstance = true;
        }

        #endregion constructors

        #region functions

        protected override void OnCreateMainForm()
        {
            // The program has no form of its own: its main window is a plain form.
            this.MainForm = new Form() { Text = "Transcript Display" };
        }

        #endregion functions
    }
}
