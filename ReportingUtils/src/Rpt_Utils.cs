/*
 * Rpt_Utils drives Crystal Reports output for a Windows Forms host. It builds single-row header
 * tables and a sorted entity label table for reports to bind to, then sends a report file with its
 * detail and header tables to a printer, a PDF file on disk or a viewer window. ReportOutput picks
 * the route by an output code: printing runs through PrintReportFunc and CallPrintReport, export
 * through ExportReport and GetPath, viewing through ShowReport. Instance state lasts across calls,
 * so a batch of reports can share one print dialog and one export folder, a cancel can stop the
 * batch, and the viewer reopens at the size and place it last closed with. Each report file must
 * hold a table named "1" for the detail rows and, when a header table is passed, one named "Hdr".
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ReportingUtils
{ 
    public sealed class Rpt_Utils
    {
        #region " Init "

        #region " Vars to Hold on to the size and location of the report window "

        /// <summary>
        /// Signature of the event that hands the viewer's closing size and top-left corner to the
        /// host, so the host can store them and feed them back through SizeOfReport and
        /// LocationOfReport.
        /// </summary>
        public delegate void SaveReportLocalSizeDlgt(Size sz, Point pt);
        /// <summary>
        /// Raised from rpt_FormClosing each time a viewer opened by ShowReport closes, after _sz
        /// and _pt have been updated; with no subscriber nothing is raised.
        /// </summary>
        public event SaveReportLocalSizeDlgt SaveLocalandSize;

        /// <summary>
        /// Host form handed to the constructor.
        /// </summary>
        private Form _parent;
        /// <summary>
        /// Viewer size used by ShowReport; it starts empty, which VerifySize raises to 900 by 900,
        /// and rpt_FormClosing overwrites it with the closing size.
        /// </summary>
        private Size _sz;
        /// <summary>
        /// Viewer top-left corner used by ShowReport; VerifyScreenLocation moves it if it is not
        /// well inside a screen's working area, and rpt_FormClosing overwrites it on close.
        /// </summary>
        private Point _pt;
        /// <summary>
        /// When not empty, GetPath asks for a folder starting here instead of asking for a file
        /// name; the constructor sets it empty.
        /// </summary>
        private string _overridePath;
        /// <summary>
        /// With this set, GetPath asks for a folder only on its first call and reuses that folder
        /// afterwards.
        /// </summary>
        private bool _checkPathOnce;
        /// <summary>
        /// File name that GetPath joins to the chosen folder when OverridePath is set.
        /// </summary>
        private string _pdfFileName;
        /// <summary>
        /// Last viewer opened by ShowReport, exposed through ReportID.
        /// </summary>
        private Form _report;

        /// <summary>
        /// When true, PrintReportFunc shows the print dialog only until the user accepts it once
        /// and then reuses that choice.
        /// </summary>
        private bool _batchRun;
        /// <summary>
        /// Set by PrintReportFunc when the batch print dialog is cancelled and by GetPath when the
        /// folder dialog is cancelled; nothing in this class clears it, so the caller reads and
        /// resets it.
        /// </summary>
        private bool _batchCancel;
        /// <summary>
        /// Marks that the batch print dialog was accepted and its printer and copy count are stored
        /// in BatchPrinterSettings.
        /// </summary>
        private bool _viewDialogOnce;

        /// <summary>
        /// Counts every GetPath call, in both branches, so that with CheckPathOnce the second and
        /// later calls skip the folder dialog.
        /// </summary>
        private int _pathCheckCnt;

        /// <summary>
        /// Footer text that CreateHdr2 writes into Foot3; SetCopyright replaces it.
        /// </summary>
        private string _copyright = "Copyright " + '©'.ToString() + " 2001 Example Tax Software, Inc.";

        #endregion

        /// <summary>
        /// Folder chosen in GetPath's folder dialog, or the text "Canceled" once that dialog is
        /// cancelled; nothing in this class clears the cancel mark, so later override exports on
        /// this instance return an empty path.
        /// </summary>
        private string _pdfpath = "";

        #region " Open a report dialog / View via the dialog "

        /// <summary>
        /// Starts with no override folder, so until OverridePath is set each export asks for a full
        /// file name through a save dialog.
        /// </summary>
        public Rpt_Utils(Form P)
        {
            _parent = P;
            _checkPathOnce = false;
            _overridePath = "";  // don't want a path
        }

        #endregion

        #region " Public --> Props "

        /// <summary>
        /// Size for the next viewer; after a viewer closes it returns the size the viewer had then.
        /// </summary>
        public Size SizeOfReport
        {
            get { return _sz; }
            set { _sz = value; }
        }

        /// <summary>
        /// Top-left corner for the next viewer; after a viewer closes it returns where the viewer
        /// was then.
        /// </summary>
        public Point LocationOfReport
        {
            get { return _pt; }
            set { _pt = value; }
        }

        /// <summary>
        /// Takes effect only when OverridePath is not empty; the first GetPath call still shows the
        /// folder dialog.
        /// </summary>
        public bool CheckPathOnce
        {
            get { return _checkPathOnce; }
            set { _checkPathOnce = value; }
        }

        /// <summary>
        /// Setting this to any non-empty text switches export from a save-file dialog to a folder
        /// dialog plus PDFFileName.
        /// </summary>
        public string OverridePath
        {
            get { return _overridePath; }
            set { _overridePath = value; }
        }

        public string PDFFileName
        {
            get { return _pdfFileName; }
            set { _pdfFileName = value; }
        }

        /// <summary>
        /// Null until ShowReport has run; afterwards the most recent viewer, even once it has
        /// closed.
        /// </summary>
        public Form ReportID
        {
            get { return _report; }
        }

        public bool BatchRun
        {
            get { return _batchRun; }
            set { _batchRun = value; }
        }

        /// <summary>
        /// The caller should check this between reports of a batch and stop when it is true, since
        /// neither dialog-cancel path throws or returns a flag.
        /// </summary>
        public bool BatchCancel
        {
            get { return _batchCancel; }
            set { _batchCancel = value; }
        }

        /// <summary>
        /// Setting this back to false makes the next batch print show the print dialog again.
        /// </summary>
        public bool ViewDialogOnce
        {
            get { return _viewDialogOnce; }
            set { _viewDialogOnce = value; }
        }

        #endregion

        #endregion

        #region " Public Functions "

        /// <summary>
        /// Returns a table named "Hdr" with one row of default header values for a report's header
        /// table; titles and footers start empty, RptLink and RptNo are 1, the time stamp is the
        /// current local time, and Foot3 and ProdVer depend on the product number.
        /// </summary>
        public DataTable CreateHdr(string sRel, int iProdNo)
        {
            DataTable dtHdr = new DataTable();
            dtHdr.TableName = "Hdr";

            DataColumn dcRptLink = new DataColumn("RptLink", System.Type.GetType("System.Int32"));
            DataColumn dcRptNo = new DataColumn("RptNo", System.Type.GetType("System.Int32"));
            DataColumn dcRptTit = new DataColumn("RptTit", System.Type.GetType("System.String"));
            DataColumn dcHdr1 = new DataColumn("Hdr1", System.Type.GetType("System.String"));
            DataColumn dcHdr2 = new DataColumn("Hdr2", System.Type.GetType("System.String"));
            DataColumn dcHdr3 = new DataColumn("Hdr3", System.Type.GetType("System.String"));
            DataColumn dcModNo = new DataColumn("ModNo", System.Type.GetType("System.Int32"));
            DataColumn dcRunTo = new DataColumn("RunTo", System.Type.GetType("System.String"));
            DataColumn dcModStat = new DataColumn("ModStat", System.Type.GetType("System.String"));
            DataColumn dcRunMeth = new DataColumn("RunMeth", System.Type.GetType("System.String"));
            DataColumn dcGattMeth = new DataColumn("GattMeth", System.Type.GetType("System.String"));
            DataColumn dcHotMeth = new DataColumn("HotMeth", System.Type.GetType("System.String"));
            DataColumn dcGattDt = new DataColumn("GattDt", System.Type.GetType("System.String"));
            DataColumn dcHotDt = new DataColumn("HotDt", System.Type.GetType("System.String"));
            DataColumn dcHot2Dt = new DataColumn("Hot2Dt", System.Type.GetType("System.String"));
            DataColumn dcPrintHead = new DataColumn("PrintHead", System.Type.GetType("System.Int32"));
            DataColumn dcConsErr = new DataColumn("ConsErr", System.Type.GetType("System.Int32"));
            DataColumn dcTimeStamp = new DataColumn("TimeStamp", System.Type.GetType("System.String"));
            DataColumn dcNetOverDt = new DataColumn("NetOverDt", System.Type.GetType("System.String"));
            DataColumn dcNetUndDt = new DataColumn("NetUndDt", System.Type.GetType("System.String"));
            DataColumn dcFoot1 = new DataColumn("Foot1", System.Type.GetType("System.String"));
            DataColumn dcFoot2 = new DataColumn("Foot2", System.Type.GetType("System.String"));
            DataColumn dcFoot3 = new DataColumn("Foot3", System.Type.GetType("System.String"));
            DataColumn dcProdVer = new DataColumn("ProdVer", System.Type.GetType("System.String"));

            dtHdr.Columns.Add(dcRptLink);
            dtHdr.Columns.Add(dcRptNo);
            dtHdr.Columns.Add(dcRptTit);
            dtHdr.Columns.Add(dcHdr1);
            dtHdr.Columns.Add(dcHdr2);
            dtHdr.Columns.Add(dcHdr3);
            dtHdr.Columns.Add(dcModNo);
            dtHdr.Columns.Add(dcRunTo);
            dtHdr.Columns.Add(dcModStat);
            dtHdr.Columns.Add(dcRunMeth);
            dtHdr.Columns.Add(dcGattMeth);
            dtHdr.Columns.Add(dcHotMeth);
            dtHdr.Columns.Add(dcGattDt);
            dtHdr.Columns.Add(dcHotDt);
            dtHdr.Columns.Add(dcHot2Dt);
            dtHdr.Columns.Add(dcPrintHead);
            dtHdr.Columns.Add(dcConsErr);
            dtHdr.Columns.Add(dcTimeStamp);
            dtHdr.Columns.Add(dcNetOverDt);
            dtHdr.Columns.Add(dcNetUndDt);
            dtHdr.Columns.Add(dcFoot1);
            dtHdr.Columns.Add(dcFoot2);
            dtHdr.Columns.Add(dcFoot3);
            dtHdr.Columns.Add(dcProdVer);

            // Commits the schema before the row is added so the table starts with no pending
            // changes.
            dtHdr.AcceptChanges();

            DataRow dr = dtHdr.NewRow();


            // RptLink is 1 in every header row built here, so it matches the constant value that
            // the detail rows presumably carry for linking.
            dr["RptLink"] = 1;
            dr["RptNo"] = 1;
            dr["RptTit"] = "";
            dr["Hdr1"] = "";
            dr["Hdr2"] = "";
            dr["Hdr3"] = "";
            dr["ModNo"] = 0;
            dr["RunTo"] = "";
            dr["ModStat"] = "";
            dr["RunMeth"] = "";
            dr["GattMeth"] = "";
            dr["HotMeth"] = "";
            dr["GattDt"] = "";
            dr["HotDt"] = "";
            dr["Hot2Dt"] = "";
            dr["PrintHead"] = 0;
            dr["ConsErr"] = 0;
            // The "g" format gives the short date followed by the short time in the current
            // culture, so the text differs between machine settings.
            string sTemp = DateTime.Now.ToString("g");
            dr["TimeStamp"] = sTemp.ToString();
            dr["NetOverDt"] = "";
            dr["NetUndDt"] = "";
            dr["Foot1"] = "";
            dr["Foot2"] = "";
            if (iProdNo == 100
               || iProdNo == 110)
            {
                dr["Foot3"] = "Copyright " + '©'.ToString() + " 2007 Example Tax Software, Inc.  www.taxsoftware.example";
            }
            else
            {
                dr["Foot3"] = "Copyright " + '©'.ToString() + " 2007 Example Tax Software, Inc.";
            }
            // Products 100, 110 and 120 get the "QUAMERA " prefix and every other number gets
            // "FIN "; for example product 120 with release "5.1" gives "QUAMERA 5.1".
            dr["ProdVer"] = ((iProdNo == 100
                       || iProdNo == 110
                       || iProdNo == 120) ? "QUAMERA " : "FIN ") + sRel.ToString();

            // The row is added and committed so the report engine sees one unchanged row; a null
            // sRel throws a NullReferenceException above this point.
            dtHdr.Rows.Add(dr);
            dtHdr.AcceptChanges();

            return dtHdr;
        }

        /// <summary>
        /// Returns a one-row "Hdr" table with a wider schema and different column names from
        /// CreateHdr (RepNo, RptTitle, GattDate and others), so a report must be built against one
        /// layout or the other.
        /// </summary>
        public DataTable CreateHdr2(string sRel)
        {
            DataTable dtHdr = new DataTable("Hdr");

            dtHdr.Columns.Add("RptLink", typeof(int));
            dtHdr.Columns.Add("RepNo", typeof(int));
            dtHdr.Columns.Add("RptTitle", typeof(string));
            dtHdr.Columns.Add("ModNo", typeof(int));
            dtHdr.Columns.Add("Hdr1", typeof(string));
            dtHdr.Columns.Add("Hdr2", typeof(string));
            dtHdr.Columns.Add("Hdr3", typeof(string));
            dtHdr.Columns.Add("RunTo", typeof(DateTime));
            dtHdr.Columns.Add("ModStat", typeof(string));
            dtHdr.Columns.Add("RunMeth", typeof(string));
            dtHdr.Columns.Add("NetMeth", typeof(string));
            dtHdr.Columns.Add("GattMeth", typeof(string));
            dtHdr.Columns.Add("HotMeth", typeof(string));
            dtHdr.Columns.Add("GattDate", typeof(string));
            dtHdr.Columns.Add("HotDate", typeof(string));
            dtHdr.Columns.Add("Hot2Date", typeof(string));
            dtHdr.Columns.Add("PrintHead", typeof(Boolean));
            dtHdr.Columns.Add("CorpClient", typeof(Boolean));
            dtHdr.Columns.Add("ConsolidateError", typeof(Boolean));
            dtHdr.Columns.Add("TimeStamp", typeof(string));
            dtHdr.Columns.Add("NetOver", typeof(DateTime));
            dtHdr.Columns.Add("NetUnder", typeof(DateTime));
            dtHdr.Columns.Add("NetSups", typeof(DateTime));
            dtHdr.Columns.Add("CommentsOn", typeof(Boolean));
            dtHdr.Columns.Add("RevisedTotal", typeof(double));
            dtHdr.Columns.Add("TransTotal", typeof(double));
            dtHdr.Columns.Add("RevisedUnder", typeof(double));
            dtHdr.Columns.Add("TransUnder", typeof(double));
            dtHdr.Columns.Add("DefInterest", typeof(double));
            dtHdr.Columns.Add("RevisedOver", typeof(double));
            dtHdr.Columns.Add("TransOver", typeof(double));
            dtHdr.Columns.Add("OverInterest", typeof(double));
            dtHdr.Columns.Add("Principle", typeof(double));
            dtHdr.Columns.Add("Refund", typeof(double));
            dtHdr.Columns.Add("IntAmt1", typeof(double));
            dtHdr.Columns.Add("IntAmt2", typeof(double));
            dtHdr.Columns.Add("RevisedInterest", typeof(double));
            dtHdr.Columns.Add("AbateInterest", typeof(double));
            dtHdr.Columns.Add("NettingOn", typeof(Boolean));
            dtHdr.Columns.Add("Sec1_Hdr", typeof(string));
            dtHdr.Columns.Add("Sec2_Hdr", typeof(string));
            dtHdr.Columns.Add("Foot1", typeof(string));
            dtHdr.Columns.Add("Foot2", typeof(string));
            dtHdr.Columns.Add("Foot3", typeof(string));
            dtHdr.Columns.Add("ProdVer", typeof(string));

            // Only some columns are filled below; the DateTime, double and most Boolean columns
            // stay DBNull until the caller sets them.
            DataRow dr = dtHdr.NewRow();

            dr["RptLink"] = 1;
            dr["RepNo"] = 1;
            dr["RptTitle"] = "";
            dr["Hdr1"] = "";
            dr["Hdr2"] = "";
            dr["Hdr3"] = "";
            dr["ModNo"] = 0;
            dr["ModStat"] = "";
            dr["RunMeth"] = "";
            dr["GattMeth"] = "";
            dr["HotMeth"] = "";
            // The integer 0 is stored into a Boolean column, relying on the DataRow's value
            // conversion.
            dr["PrintHead"] = 0;
            dr["ConsolidateError"] = false;
            dr["TimeStamp"] = DateTime.Now.ToString("g");
            dr["Foot1"] = "";
            dr["Foot2"] = "";
            // Uses the current _copyright text, the constructor-time footer unless SetCopyright
            // has already run on this instance, so call SetCopyright first to get the year range.
            dr["Foot3"] = _copyright;
            // The product prefix is fixed here regardless of any product number; a null sRel
            // throws a NullReferenceException.
            dr["ProdVer"] = "QUAMERA InterestNet " + sRel.ToString();

            dtHdr.Rows.Add(dr);
            dtHdr.AcceptChanges();

            return dtHdr;


        }

        public string SetCopyright(ReportCopyright copyRight)
        {
            StringBuilder sbCopyRight = new StringBuilder();

            // The enum value is cast directly to a year number, so ReportCopyright members must be
            // defined with year values.
            int iYearStart = (int)copyRight;
            int iCurrYear = DateTime.Now.Year;

            sbCopyRight.Append("Copyright " + '©'.ToString() + " ");

            // When the first year is the current year one year is printed; otherwise the text
            // reads first year, a hyphen and the current year, and a first year later than the
            // current one still prints that order.
            if (iYearStart == iCurrYear)
            {
                sbCopyRight.Append(iCurrYear.ToString() + " Example Tax Software, Inc. www.taxsoftware.example");
            }
            else
            {
                sbCopyRight.Append(iYearStart.ToString() + "-" + iCurrYear.ToString() + " Example Tax Software, Inc. www.taxsoftware.example");
            }

            if (sbCopyRight.ToString().Length > 0)
            {
                _copyright = sbCopyRight.ToString();
            }
            return _copyright;
        }

        /// <summary>
        /// Prefixes a jurisdiction description by its code: codes 2 to 499 get "US States: ", codes
        /// 500 and up get "Custom: ", and codes of 1 or less return the description unchanged. For
        /// example code 12 with "Ohio" gives "US States: Ohio", and code 1 with "Federal" gives
        /// "Federal".
        /// </summary>
        public string GetJurLabel(int JurCD, string JurDesc)
        {
            if (JurCD > 1 && JurCD < 500)
            {
                // A null JurDesc reaching either prefix branch throws a NullReferenceException
                // from ToString; for codes of 1 or less a null passes straight through.
                JurDesc = "US States: " + JurDesc.ToString();
            }
            else if (JurCD >= 500)
            {
                JurDesc = "Custom: " + JurDesc.ToString();
            }
            return JurDesc;
        }

        /// <summary>
        /// Prints a report file with the given detail and header tables to a printer chosen in a
        /// print dialog; in batch mode the first accepted choice is reused for every later call
        /// without showing the dialog.
        /// </summary>
        public void PrintReportFunc(DataTable dtSource, DataTable dtHdr, string strPath)
        {

            // The dialog edits this settings object in place, so after OK its PrinterName and
            // Copies hold the user's choice.
            System.Drawing.Printing.PrinterSettings myPrinterSettings = new System.Drawing.Printing.PrinterSettings();

            PrintDialog dlgPrint = new PrintDialog();
            dlgPrint.PrinterSettings = myPrinterSettings;
            // Uses the extended Windows print dialog, which shows properly on newer Windows
            // versions.
            dlgPrint.UseEXDialog = true;

            if (_batchRun)
            {
                // First report of a batch, or every report since the dialog was last cancelled:
                // the dialog is shown, because _viewDialogOnce becomes true only on OK.
                if (!_viewDialogOnce)
                {
                    if (dlgPrint.ShowDialog() == DialogResult.OK)
                    {
                        _viewDialogOnce = true;
                        // Printer name and copy count are stored in BatchPrinterSettings so later
                        // calls in the batch print without a dialog.
                        BatchPrinterSettings.BatchPrinterName = myPrinterSettings.PrinterName;
                        BatchPrinterSettings.NumCopies = myPrinterSettings.Copies;
                        CallPrintReport(myPrinterSettings.PrinterName, dtSource, dtHdr, strPath, myPrinterSettings.Copies);
                    }
                    else { _batchCancel = true; }
                }
                else
                {
                    // Later reports in the batch print with the stored printer and copy count.
                    CallPrintReport(BatchPrinterSettings.BatchPrinterName, dtSource, dtHdr, strPath, BatchPrinterSettings.NumCopies);
                }
            }
            else
            {
                // Outside batch mode the dialog is shown every time and cancelling simply prints
                // nothing.
                if (dlgPrint.ShowDialog() == DialogResult.OK)
                {
                    CallPrintReport(myPrinterSettings.PrinterName, dtSource, dtHdr, strPath, myPrinterSettings.Copies);
                }
            }


        }

        /// <summary>
        /// Loads the report file, binds detail rows to the report table "1" and, when given, the
        /// header rows to "Hdr", then prints numCopies uncollated copies to the named printer. Any
        /// failure, including a missing file or table, is shown in a message box and not rethrown,
        /// and the document is disposed either way.
        /// </summary>
        private void CallPrintReport(string printerName, DataTable dtSource, DataTable dtHdr, string strRptFile, int numCopies)
        {
            CrystalDecisions.CrystalReports.Engine.ReportDocument oRpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

            try
            {
                oRpt.Load(strRptFile.ToString());
                oRpt.PrintOptions.PrinterName = printerName;
                // Table "1" must exist in the report file; the catch below turns its absence into
                // a message box.
                oRpt.Database.Tables["1"].SetDataSource(dtSource);
                // A null header table leaves the report's own "Hdr" data unbound, for reports
                // without a header table.
                if (dtHdr != null) { oRpt.Database.Tables["Hdr"].SetDataSource(dtHdr); }
                oRpt.PrintToPrinter(numCopies, false, 0, 0);
            }
            catch (Exception myException)
            {
                MessageBox.Show(myException.ToString());
            }
            oRpt.Dispose();
        }

        /// <summary>
        /// Loads and binds the report, then exports it as a PDF file to strExportPath; an empty
        /// path, which GetPath returns on cancel, exports nothing.
        /// </summary>
        private void ExportReport(DataTable dtSource, DataTable dtHdr, string strRptFile, string strExportPath)
        {
            CrystalDecisions.CrystalReports.Engine.ReportDocument oRpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            // Loading and binding sit outside any try, so a missing file or table throws to the
            // caller instead of showing a message box.
            oRpt.Load(strRptFile.ToString());
            oRpt.Database.Tables["1"].SetDataSource(dtSource);
            if (dtHdr != null) { oRpt.Database.Tables["Hdr"].SetDataSource(dtHdr); }

            // The document is disposed only inside this branch, after export.
            if (strExportPath != "")
            {
                DiskFileDestinationOptions oDSDOptions;
                ExportOptions oExOptions;

                oDSDOptions = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                // The document's own ExportOptions object is changed in place, so setting
                // destination and format here controls what Export writes.
                oExOptions = oRpt.ExportOptions;
                oDSDOptions.DiskFileName = strExportPath;
                oExOptions.DestinationOptions = oDSDOptions;
                oExOptions.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                oExOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                // An export error is shown in a message box titled for PDF export and is not
                // rethrown, so the caller cannot tell it failed.
                try { oRpt.Export(); }
                catch (System.Exception myException) { System.Windows.Forms.MessageBox.Show(myException.ToString(), "Error exporting to PDF.", MessageBoxButtons.OK, MessageBoxIcon.Hand); }
                oRpt.Dispose();
            }

        }

        /// <summary>
        /// Export route used by ReportOutput: the destination comes from GetPath, which may show a
        /// dialog.
        /// </summary>
        private void ExportReport(DataTable dtSource, DataTable dtHdr, string strRptFile)
        {
            ExportReport(dtSource, dtHdr, strRptFile, GetPath());
        }

        /// <summary>
        /// Returns the full PDF path for the next export, or an empty string when the user cancels.
        /// With OverridePath set it asks for a folder (starting at OverridePath) and joins
        /// PDFFileName to it; otherwise it asks for a whole file name through a save dialog.
        /// </summary>
        private string GetPath()
        {
            // Counted before any branch, so the first call sees 1 and every later call sees 2 or
            // more.
            _pathCheckCnt++;
            if (_overridePath.Length > 0)
            {
                if (_pdfpath == "Canceled")
                {
                    // Once the folder dialog has been cancelled, every later call returns empty
                    // without showing a dialog, so the rest of a batch exports nothing.
                    return ""; // lets them cancel out of batches
                }
                // With CheckPathOnce, the second and later calls reuse the folder from the first
                // call; the join always uses a backslash and the current PDFFileName, so each
                // report of a batch can set its own file name first.
                if (_checkPathOnce && _pathCheckCnt > 1) { return (_pdfpath + @"\" + _pdfFileName); } // not the first time, use it again

                FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
                folderBrowserDialog1.SelectedPath = _overridePath;
                // Any result other than Cancel counts as acceptance.
                if (folderBrowserDialog1.ShowDialog() != DialogResult.Cancel)
                {
                    _pdfpath = folderBrowserDialog1.SelectedPath;
                    return (_pdfpath + @"\" + _pdfFileName);
                }
                else
                {
                    // Stores the cancel mark in place of a folder and raises the batch cancel flag
                    // for the caller.
                    _pdfpath = "Canceled";
                    _batchCancel = true;
                    return "";
                }
            }
            else
            {
                // Without an override folder a save dialog is shown on every call, and
                // CheckPathOnce has no effect.
                SaveFileDialog SaveFileDialog1 = new SaveFileDialog();
                SaveFileDialog1.Title = "Specify destination filename";
                // The filter shows .pdf files; the user may still type another extension, which is
                // used as typed.
                SaveFileDialog1.Filter = "pdf Files|*.pdf";
                SaveFileDialog1.FilterIndex = 1;
                if (SaveFileDialog1.ShowDialog() != DialogResult.Cancel) { return SaveFileDialog1.FileName; }
                return "";
            }
        }

        /// <summary>
        /// Entry point for producing a report: rptOut "P" prints, "D" exports to a PDF file on
        /// disk, and any other value, including lower-case "p" or "d" since the comparison is
        /// exact, opens the viewer with titBar as its caption.
        /// </summary>
        public void ReportOutput(DataTable dtDet, DataTable dtHdr, string rptFile, string rptOut, string titBar)
        {
            if (rptOut == "P")
            {
                PrintReportFunc(dtDet, dtHdr, rptFile.ToString());
            }
            else if (rptOut == "D")
            {
                ExportReport(dtDet, dtHdr, rptFile.ToString());
            }
            else
            {
                ShowReport(dtDet, dtHdr, rptFile, titBar);
            }
        }

        // Kept apart from ReportOutput so that printing and export run where WPF cannot be loaded
        // (Mono): the viewer's types are needed only when this method runs.
        private void ShowReport(DataTable dtDet, DataTable dtHdr, string rptFile, string titBar)
        {
                // rptFile and titBar must be non-null here, since ToString is called on each.
                WPFRptViewer rpt = new WPFRptViewer(dtDet, dtHdr, rptFile.ToString(), titBar.ToString());
                // Both values pass through checks so an empty or off-screen saved geometry still
                // gives a usable window.
                rpt.SizeOfReport = VerifySize(_sz);
                rpt.LocationOfReport = VerifyScreenLocation(_pt);
                // The viewer's print request is sent back through PrintReportFunc, so it follows
                // the same batch and dialog rules as direct printing.
                rpt.printit += new WPFRptViewer.printitDlgt(rpt_printit);
                // Hooked before RunIt so the closing geometry is captured even if the viewer
                // closes straight away.
                rpt.FormClosing += new FormClosingEventHandler(rpt_FormClosing);
                string fileP = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                // DMI1.ico takes precedence over FIN48.ico; with neither beside the
                // executable the viewer keeps its default icon.
                if (System.IO.File.Exists(fileP + @"\DMI1.ico"))
                {
                    rpt.Icon = new Icon(fileP + @"\DMI1.ico");
                }
                else if (System.IO.File.Exists(fileP + @"\FIN48.ico"))
                {
                    rpt.Icon = new Icon(fileP + @"\FIN48.ico");
                }
                // Stored before RunIt so ReportID already returns this viewer while it runs.
                _report = rpt;
                rpt.RunIt();
        }

        /// <summary>
        /// Handler for the viewer's print request; it passes the viewer's tables and report file
        /// straight to PrintReportFunc.
        /// </summary>
        private void rpt_printit(DataTable dt, DataTable hdr, string rptfile)
        {
            PrintReportFunc(dt, hdr, rptfile);
        }

        /// <summary>
        /// Saves the closing viewer's left, top, width and height into _pt and _sz so the next
        /// ShowReport reopens it there, then hands both to any SaveLocalandSize subscriber for the
        /// host to persist. The sender must be a WPFRptViewer, or the cast throws.
        /// </summary>
        private void rpt_FormClosing(object sender, FormClosingEventArgs e)
        {
            WPFRptViewer myForm = (WPFRptViewer)sender;
            _pt = new Point(myForm.Left, myForm.Top);
            _sz = new Size(myForm.Width, myForm.Height);
            if (SaveLocalandSize != null) { SaveLocalandSize(_sz, _pt); }
        }

        // to right caliber there for working properly with the main parent form maximized
        private Size VerifySize(Size sz)
        {
            // Each side is raised to 900 on its own; for example 1200 by 600 becomes 1200 by 900,
            // and an empty size becomes 900 by 900.
            if (sz.Height < 900) { sz.Height = 900; }  // a viable minimum
            if (sz.Width < 900) { sz.Width = 900; }

            return sz;
        }

        /// <summary>
        /// Keeps the saved top-left corner only if some screen's working area contains it with at
        /// least 200 pixels to its right and below it; otherwise returns the top-left of the
        /// primary screen's working area. For example, with one screen whose working area runs from
        /// 0 to 1920 across and 0 to 1040 down, (1800, 100) fails because 1800 is past 1920 - 200,
        /// and becomes (0, 0).
        /// </summary>
        private Point VerifyScreenLocation(Point pt)
        {
            int j;
            Screen[] AllScreens = Screen.AllScreens;
            int lastScreen = AllScreens.GetUpperBound(0);
            bool isLocationOk = false;
            bool finished = false;
            int primaryScreen = 0;

            // we'll just use the first screen/monitor we find, but where the left top corner must present, not the entire screen

            for (j = 0; j <= lastScreen; j++)
            {
                if (isLocationOk)
                {
                    if (finished) { break; }
                }

                // The loop goes through all screens, so the primary screen's index is recorded
                // even after a matching screen has been found.
                if (AllScreens[j].Primary) { primaryScreen = j; } // save screen in case we need it
                if (!isLocationOk)
                {
                    // The four checks test the left, right minus 200, top and bottom minus 200
                    // edges; only the corner is tested, so the rest of the window may still reach
                    // past the screen.
                    if (pt.X >= AllScreens[j].WorkingArea.Left)
                    {
                        if (pt.X <= AllScreens[j].WorkingArea.Right - 200)
                        {
                            if (pt.Y >= AllScreens[j].WorkingArea.Top)
                            {
                                if (pt.Y <= AllScreens[j].WorkingArea.Bottom - 200) { isLocationOk = true; }
                            }
                        }
                    }
                }
            }
            // No screen accepted the corner, so the window is placed at the primary screen's
            // working-area corner, which lies below or beside any docked taskbar.
            if (!isLocationOk)
            {
                Rectangle rct = AllScreens[primaryScreen].WorkingArea;
                pt.X = rct.Left;
                pt.Y = AllScreens[primaryScreen].WorkingArea.Top;
            }
            return pt;

        }

        #region "  Create Unique entity table for a QUAMERA Combine "

        /// <summary>
        /// Returns a two-column table (EntCD, EntDesc) of the distinct non-zero entity or group
        /// codes found in dtComb's a-side columns and, when bEnts is given, its b-side columns,
        /// each with an "Abbr : sDesc" label, sorted by label. Grp chooses group codes over entity
        /// codes, and Lrpt with Grp keeps entity codes but labels each by its group's entry.
        /// </summary>
        public DataTable GetUniqueEntities(DataTable dtComb, DataTable aEnts, DataTable bEnts, bool Grp, bool Lrpt)
        {
            DataTable dtLab = new DataTable();
            DataTable dtSrtLab = new DataTable();

            DataColumn dLCD = new DataColumn("EntCD", System.Type.GetType("System.Int32"));
            DataColumn dLDesc = new DataColumn("EntDesc", System.Type.GetType("System.String"));

            dtLab.Columns.Add(dLCD);
            dtLab.Columns.Add(dLDesc);
            dtLab.AcceptChanges();
            // Clone copies only the schema, giving an empty table for the sorted copy.
            dtSrtLab = dtLab.Clone();

            int ent, usedGrp = 0;
            string label = "Unknown Entity";
            bool isthere = false;
            int i;


            for (i = 0; i < dtComb.Rows.Count; i++)
            {
                // Of the three column choices, only Grp true with Lrpt false reads the group
                // column; a DBNull in the chosen column throws on the int cast.
                if (!Grp) { ent = (int)dtComb.Rows[i]["aEntCD"]; }           // not grouping - want the entity code, not a group code
                else if (!Lrpt) { ent = (int)dtComb.Rows[i]["aEntGrp"]; }    // grouping output, so we need the entity group number
                else { ent = (int)dtComb.Rows[i]["aEntCD"]; }                // local input, so we use the entity code, no group or not grouping until output

                // A code of 0 is skipped and never listed.
                if (ent != 0)
                {
                    isthere = false;
                    // Linear search keeps each code once, so a code met again, on either side,
                    // keeps the label it got first.
                    for (int j = 0; j < dtLab.Rows.Count; j++)
                    {
                        if ((int)dtLab.Rows[j]["EntCD"] == ent)
                        {
                            isthere = true;
                            break;
                        }
                    }
                    if (!isthere)  // did not find it - go fetch it
                    {
                        // Reset for each new code, so a code without a match in the lookup table
                        // is listed as "Unknown Entity".
                        label = "Unknown Entity";

                        // The condition is true in every case except Grp and Lrpt both true, where
                        // the code is looked up through its group.
                        if ((Lrpt == false && Grp) || (!Grp)) // either no grouping or a corp outpt/no grouping
                        {
                            for (int k = 0; k < aEnts.Rows.Count; k++)
                            {
                                if ((int)aEnts.Rows[k]["Code"] == ent)
                                {
                                    label = aEnts.Rows[k]["Abbr"].ToString() + " : " + aEnts.Rows[k]["sDesc"].ToString();
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Grp and Lrpt both true: the entity's row gives its group number, and
                            // the label comes from the row whose Code equals that group, so
                            // several entity codes can share one label. If no row has that Code,
                            // Select returns an empty array and indexing it throws.
                            DataRow[] drp = aEnts.Select("Grp>0");
                            foreach (DataRow dr in drp)
                            {
                                if ((int)dr["Code"] == ent)
                                {
                                    usedGrp = (int)dr["Grp"];
                                    label = aEnts.Select("Code=" + usedGrp.ToString())[0]["Abbr"].ToString() + " : " + aEnts.Select("Code=" + usedGrp.ToString())[0]["sDesc"].ToString();
                                    break;
                                }
                            }
                        }
                        DataRow dNewRow = dtLab.NewRow();

                        dNewRow["EntCD"] = ent;
                        dNewRow["EntDesc"] = label.ToString();

                        dtLab.Rows.Add(dNewRow);
                    }
                }
            }
            // The b-side repeats the a-side steps with bEntCD or bEntGrp and bEnts; it is skipped
            // when bEnts is null, and then dtComb's b-side columns are never read.
            if (bEnts != null)
            {
                for (i = 0; i < dtComb.Rows.Count; i++)
                {
                    if (!Grp) { ent = (int)dtComb.Rows[i]["bEntCD"]; }           // not grouping - want the entity code, not a group code
                    else if (!Lrpt) { ent = (int)dtComb.Rows[i]["bEntGrp"]; }    // grouping output, so we need the entity group number
                    else { ent = (int)dtComb.Rows[i]["bEntCD"]; }                // local input, so we use the entity code, no group or not grouping until output

                    if (ent != 0)
                    {
                        isthere = false;
                        for (int j = 0; j < dtLab.Rows.Count; j++)
                        {
                            if ((int)dtLab.Rows[j]["EntCD"] == ent)
                            {
                                isthere = true;
                                break;
                            }
                        }
                        if (!isthere)  // did not find it - go fetch it
                        {
                            label = "Unknown Entity";

                            // Same condition as the a-side: only Grp and Lrpt both true take the
                            // group lookup below.
                            if ((Lrpt == false && Grp) || (!Grp)) // either no grouping or a corp outpt/no grouping
                            {
                                for (int k = 0; k < bEnts.Rows.Count; k++)
                                {
                                    if ((int)bEnts.Rows[k]["Code"] == ent)
                                    {
                                        label = bEnts.Rows[k]["Abbr"].ToString() + " : " + bEnts.Rows[k]["sDesc"].ToString();
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                DataRow[] drp = bEnts.Select("Grp>0");
                                foreach (DataRow dr in drp)
                                {
                                    if ((int)dr["Code"] == ent)
                                    {
                                        usedGrp = (int)dr["Grp"];
                                        label = bEnts.Select("Code=" + usedGrp.ToString())[0]["Abbr"].ToString() + " : " + bEnts.Select("Code=" + usedGrp.ToString())[0]["sDesc"].ToString();
                                        break;
                                    }
                                }
                            }
                            DataRow dNewRow = dtLab.NewRow();

                            dNewRow["EntCD"] = ent;
                            dNewRow["EntDesc"] = label.ToString();

                            dtLab.Rows.Add(dNewRow);
                        }
                    }
                }
            }
            dtLab.AcceptChanges();
            // Select with an empty filter and "EntDesc" as sort returns every row in label order,
            // for example "AB : x" before "CD : y", whatever order the codes were met in.
            DataRow[] rows = dtLab.Select("", "EntDesc");
            // Rows are copied into the clone in sorted order because the report reads rows in
            // table order, and the first table keeps insertion order.
            for (int i1 = 0; i1 < rows.Length; i1++)
            {
                DataRow dNewRow = dtSrtLab.NewRow();
                dNewRow["EntCD"] = rows[i1]["EntCD"];
                dNewRow["EntDesc"] = rows[i1]["EntDesc"];
                dtSrtLab.Rows.Add(dNewRow);
            }

            dtSrtLab.AcceptChanges();
            return dtSrtLab;
        }

        #endregion

        #region "  Create Table Structure for Temp Audit Report "

        // only here to show column validation while developing - obsolete methodology
        public void TempCreateIntAuditRpt()
        {
            // Builds a local table listing the temporary audit report's columns; columns ending in
            // 2 repeat the transaction columns from TC through cSuspCD with the same types, as a
            // second set.
            DataTable dtLab = new DataTable();

            DataColumn dcRptLink = new DataColumn("RptLink", System.Type.GetType("System.Int32"));
            DataColumn dcCurrFile = new DataColumn("CurrFile", System.Type.GetType("System.String"));
            DataColumn dcOldFile = new DataColumn("OldFile", System.Type.GetType("System.String"));
            DataColumn dciPageSort = new DataColumn("iPageSort", System.Type.GetType("System.Int32"));
            DataColumn dciSort2 = new DataColumn("iSort2", System.Type.GetType("System.Int32"));
            DataColumn dcdRun1 = new DataColumn("dRun1", System.Type.GetType("System.Int32"));
            DataColumn dcdRun2 = new DataColumn("dRun2", System.Type.GetType("System.Int32"));
            DataColumn dcMainDesc = new DataColumn("MainDesc", System.Type.GetType("System.String"));
            DataColumn dcPrinc = new DataColumn("Princ", System.Type.GetType("System.Double"));
            DataColumn dcDefInt = new DataColumn("DefInt", System.Type.GetType("System.Double"));
            DataColumn dcOvrInt = new DataColumn("OvrInt", System.Type.GetType("System.Double"));
            DataColumn dcTot = new DataColumn("Tot", System.Type.GetType("System.Double"));
            DataColumn dciSort3 = new DataColumn("iSort3", System.Type.GetType("System.Int32"));
            DataColumn dciSort4 = new DataColumn("iSort4", System.Type.GetType("System.Int32"));
            DataColumn dciSubTot = new DataColumn("iSubTot", System.Type.GetType("System.Int32"));
            DataColumn dcModDesc = new DataColumn("ModDesc", System.Type.GetType("System.String"));
            DataColumn dcM1Gatt = new DataColumn("M1Gatt", System.Type.GetType("System.String"));
            DataColumn dcM2Gatt = new DataColumn("M2Gatt", System.Type.GetType("System.String"));
            DataColumn dcM1Hot = new DataColumn("M1Hot", System.Type.GetType("System.String"));
            DataColumn dcM2Hot = new DataColumn("M2Hot", System.Type.GetType("System.String"));
            DataColumn dcM1Net = new DataColumn("M1Net", System.Type.GetType("System.String"));
            DataColumn dcM2Net = new DataColumn("M2Net", System.Type.GetType("System.String"));
            DataColumn dcTC = new DataColumn("TC", System.Type.GetType("System.String"));
            DataColumn dcTxnDT = new DataColumn("TxnDT", System.Type.GetType("System.Int32"));
            DataColumn dcnAmt = new DataColumn("nAmt", System.Type.GetType("System.Double"));
            DataColumn dccExcl = new DataColumn("cExcl", System.Type.GetType("System.String"));
            DataColumn dcAdjDT = new DataColumn("AdjDT", System.Type.GetType("System.Int32"));
            DataColumn dcSuspDT = new DataColumn("SuspDT", System.Type.GetType("System.Int32"));
            DataColumn dcIDNum = new DataColumn("IDNum", System.Type.GetType("System.Int32"));
            DataColumn dccGattRed = new DataColumn("cGattRed", System.Type.GetType("System.String"));
            DataColumn dccSuspCD = new DataColumn("cSuspCD", System.Type.GetType("System.String"));
            DataColumn dcTC2 = new DataColumn("TC2", System.Type.GetType("System.String"));
            DataColumn dcTxnDT2 = new DataColumn("TxnDT2", System.Type.GetType("System.Int32"));
            DataColumn dcnAmt2 = new DataColumn("nAmt2", System.Type.GetType("System.Double"));
            DataColumn dccExcl2 = new DataColumn("cExcl2", System.Type.GetType("System.String"));
            DataColumn dcAdjDT2 = new DataColumn("AdjDT2", System.Type.GetType("System.Int32"));
            DataColumn dcSuspDT2 = new DataColumn("SuspDT2", System.Type.GetType("System.Int32"));
            DataColumn dcIDNum2 = new DataColumn("IDNum2", System.Type.GetType("System.Int32"));
            DataColumn dccGattRed2 = new DataColumn("cGattRed2", System.Type.GetType("System.String"));
            DataColumn dccSuspCD2 = new DataColumn("cSuspCD2", System.Type.GetType("System.String"));
            DataColumn dccIssue = new DataColumn("cIssue", System.Type.GetType("System.String"));
            DataColumn dccType = new DataColumn("cType", System.Type.GetType("System.String"));
            DataColumn dcEffDate = new DataColumn("EffDate", System.Type.GetType("System.Int32"));
            DataColumn dcAmtFrom = new DataColumn("AmtFrom", System.Type.GetType("System.Double"));
            DataColumn dcAmtTo = new DataColumn("AmtTo", System.Type.GetType("System.Double"));
            DataColumn dciDelMark = new DataColumn("iDelMark", System.Type.GetType("System.Int32"));
            DataColumn dciDelNote = new DataColumn("iDelNote", System.Type.GetType("System.Int32"));
            DataColumn dciMathErr = new DataColumn("iMathErr", System.Type.GetType("System.Int32"));
            DataColumn dcJur = new DataColumn("cJur", System.Type.GetType("System.String"));
            DataColumn dcJurDesc = new DataColumn("JurDesc", System.Type.GetType("System.String"));



            // Columns are added in the declared order, which fixes their ordinal positions.
            dtLab.Columns.Add(dcRptLink);
            dtLab.Columns.Add(dcCurrFile);
            dtLab.Columns.Add(dcOldFile);
            dtLab.Columns.Add(dciPageSort);
            dtLab.Columns.Add(dciSort2);
            dtLab.Columns.Add(dcdRun1);
            dtLab.Columns.Add(dcdRun2);
            dtLab.Columns.Add(dcMainDesc);
            dtLab.Columns.Add(dcPrinc);
            dtLab.Columns.Add(dcDefInt);
            dtLab.Columns.Add(dcOvrInt);
            dtLab.Columns.Add(dcTot);
            dtLab.Columns.Add(dciSort3);
            dtLab.Columns.Add(dciSort4);
            dtLab.Columns.Add(dciSubTot);
            dtLab.Columns.Add(dcModDesc);
            dtLab.Columns.Add(dcM1Gatt);
            dtLab.Columns.Add(dcM2Gatt);
            dtLab.Columns.Add(dcM1Hot);
            dtLab.Columns.Add(dcM2Hot);
            dtLab.Columns.Add(dcM1Net);
            dtLab.Columns.Add(dcM2Net);
            dtLab.Columns.Add(dcTC);
            dtLab.Columns.Add(dcTxnDT);
            dtLab.Columns.Add(dcnAmt);
            dtLab.Columns.Add(dccExcl);
            dtLab.Columns.Add(dcAdjDT);
            dtLab.Columns.Add(dcSuspDT);
            dtLab.Columns.Add(dcIDNum);
            dtLab.Columns.Add(dccGattRed);
            dtLab.Columns.Add(dccSuspCD);
            dtLab.Columns.Add(dcTC2);
            dtLab.Columns.Add(dcTxnDT2);
            dtLab.Columns.Add(dcnAmt2);
            dtLab.Columns.Add(dccExcl2);
            dtLab.Columns.Add(dcAdjDT2);
            dtLab.Columns.Add(dcSuspDT2);
            dtLab.Columns.Add(dcIDNum2);
            dtLab.Columns.Add(dccGattRed2);
            dtLab.Columns.Add(dccSuspCD2);
            dtLab.Columns.Add(dccIssue);
            dtLab.Columns.Add(dccType);
            dtLab.Columns.Add(dcEffDate);
            dtLab.Columns.Add(dcAmtFrom);
            dtLab.Columns.Add(dcAmtTo);
            dtLab.Columns.Add(dciDelMark);
            dtLab.Columns.Add(dciDelNote);
            dtLab.Columns.Add(dciMathErr);
            dtLab.Columns.Add(dcJur);
            dtLab.Columns.Add(dcJurDesc);

            // Commits the schema; the table is not returned or stored, so the call leaves no state
            // behind.
            dtLab.AcceptChanges();
        }

        #endregion
    }
}
#endregion
