namespace autoupdate
{
    using System;

    internal static class Program
    {
        /// <summary>
        /// Started by 001's FTPUpdates with: url file tmpdir size left top height width mode licence.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            SingleInstanceApplication.Application.Run(args);
        }
    }
}
