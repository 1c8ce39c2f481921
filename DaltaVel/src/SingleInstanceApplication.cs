/*
 * Runs the Windows Forms app through the Visual Basic application framework in single-instance
 * mode, so a second launch is handed to the running process instead of opening another window. The
 * main form receives this launch's command-line arguments.
 */
namespace autoupdate
{
    using global::DaltaVelLib;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.ApplicationServices;
    using System.Windows.Forms;

    internal class SingleInstanceApplication : WindowsFormsApplicationBase
    {
        #region data

        private static SingleInstanceApplication application;

        #endregion data

        #region properties

        /// <summary>
        /// Created on first access and then reused, so every caller shares one framework object.
        /// </summary>
        internal static SingleInstanceApplication Application
        {
            get
            {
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
            // Set in the constructor so the mode is in place before Run starts the framework.
            this.IsSingleInstance = true;
        }

        #endregion constructors

        #region functions

        protected override void OnCreateMainForm()
        {
            // The framework calls this during Run to obtain the form whose closing ends the
            // application.
            this.MainForm = new autoupdate(this.CommandLineArgs);
        }

        #endregion functions
    }
}
