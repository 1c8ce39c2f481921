using System;
using System.Windows.Forms;

namespace LanteVio
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The command-line arguments go straight to Form1, and the message loop runs until
            // that form closes.
            Application.Run(new Form1(args));
        }
    }
}
