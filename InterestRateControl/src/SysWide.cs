/*
 * Keeps program-wide settings and loaded data in public fields for other code to read and set:
 * paths, product and version numbers, interest-rate tables, general and module datasets, license
 * and import flags, and a UI palette. Disposal only marks the instance as disposed.
 */
using System;
using System.Data;
using System.IO.Compression;
using System.Xml.Xsl;
using System.Drawing;
using processINF;
using InterestRateControl.DataSets;
using System.Drawing.Drawing2D;
using InterestRatesPlugInLib;
using System.Windows.Forms;


namespace InterestRateControl
{
	public class SysWide
	{
		private bool disposed = false;
		public string sRoot;
		public string sPathIN;
        public string sNRFile;
        public string sAppData;	
		
		public int ProdNo;
		public JurInt JurInt;
		public JurInt CustInt;
		public JurInt CurrentFileCustInt;
		public dsGeneral CurrentGeneral;
		public dsModule CurrentModules;
		public string currentDMIfile;
		public JurInt.TaxTypeDataTable TaxTypes;
		public CallIngSystem CallSys;
		public bool LicenseValid;
		public DataTable dtJurDMI48;
		public bool bIntRatesImported;
		public bool ConvertedFromIN6;
		public string JurIntEditFile;
		
		public int NVersion;

        /// <summary>
        /// Two light/dark grey pairs and a pale-yellow accent, each given as RGB components.
        /// </summary>
        public Color colorLight1 = Color.FromArgb(236, 233, 216);
        public Color colorDark1 = Color.FromArgb(209, 202, 163);
        public Color colorLight2 = Color.FromArgb(215, 215, 215);
        public Color colordark2 = Color.FromArgb(185, 185, 185);
        public Color colorAccemt = Color.FromArgb(255, 255, 128);

        public string ExecutingAssemblyVersion = "";
        public int CurrentIntNo = 1001;

        #region Disposal

        public void Dispose()
        {
            Dispose(true);
            // Once disposed explicitly, the finalizer has nothing left to do, so it is skipped.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The flag makes repeated calls harmless; nothing else is released here.
            if (!disposed)
            {

                disposed = true;
            }
        }

        #endregion

        ~ SysWide()
        {
            Dispose(false);
        }

    }


}
