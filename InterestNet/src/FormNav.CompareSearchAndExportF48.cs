using System;
using System.Globalization;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ProductLicensingForms;

using TPSPlugInLib;

using ReportingUtils;


using TypedDataSets;


using SystemSizingControl;
using FeatureID = InterestNet.Features;


namespace InterestNet
{
  public sealed partial class FormNav
	{
        #region CompareFilesRelated
        private void CompareModulesProcessing_compare() 
        {
            bool ok = true;

            if (_IC.CompareFileListOne.SelectedFileData == null || !File.Exists(_IC.CompareFileListOne.SelectedFileData.filePath))
            {
                ok = false;
            }

            bool ok1 = true;

            if (_IC.CompareFileListTwo.SelectedFileData == null || !File.Exists(_IC.CompareFileListTwo.SelectedFileData.filePath))
            {
                ok1 = false;
            }

            if (!ok ||  !ok1)
            {
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm,"Please select one file from both lists.", "File Selections Missing", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // reload the files to ensure data is current.  Required because if the attempting to compare .pdmf (password protected)
            // before opening them to load the associated system control,  this will cause the comparison system control to be overlaid by 
            // the same system control for the .pdmf, causing an error.

            using (OpenDMIFileForImport openFile = new OpenDMIFileForImport(_IC, _IC.CompareFileListOne.SelectedFileData.filePath))
            {

                // Capture the path before SelectedFileData is overwritten by the reload result, so
                // the error message still names the file the user picked.
                string savFilePath = _IC.CompareFileListOne.SelectedFileData.filePath;

                openFile.LoadForFileSelection = false;
                // The reloaded data replaces the list's selection, and the module tables passed to
                // the comparison below come from this fresh copy.
                _IC.CompareFileListOne.SelectedFileData = openFile.ProcessOpen();

                if (openFile.ErrorCode != 0)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "An error occurred trying to read file " + savFilePath + ".  Open this file as the current file, then retry this comparison.", "File Read Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }


            using (OpenDMIFileForImport openFile = new OpenDMIFileForImport(_IC, _IC.CompareFileListTwo.SelectedFileData.filePath))
            {

                string savFilePath = _IC.CompareFileListTwo.SelectedFileData.filePath;

                openFile.LoadForFileSelection = false;
                _IC.CompareFileListTwo.SelectedFileData = openFile.ProcessOpen();

                if (openFile.ErrorCode != 0)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "An error occurred trying to read file " + savFilePath + ".  Open this file as the current file, then retry this comparison.", "File Read Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }


            bool RunIt = true;
            // Common-module selections take precedence: when any exist, the per-file selections
            // below are ignored and only SelectedAModules is set, with PrepartData(true).
            if (_IC.CompareCommonModulesSelect.ModulesSelected.Count > 0)
            {
                using (PrepTranscriptCompare oPrepTranscriptCompare = new PrepTranscriptCompare(_IC))
                {
                    oPrepTranscriptCompare.IncludedTransactions = _IC.CompareModulesProcessing.IncludedTransactions;
                    oPrepTranscriptCompare.InterestTransactions = _IC.CompareModulesProcessing.InterestTransactions;
                    oPrepTranscriptCompare.AllOtherTransactions = _IC.CompareModulesProcessing.AllOtherTransactions;
                    oPrepTranscriptCompare.OriginalTranscriptInfoONLY = _IC.CompareModulesProcessing.OriginalTranscriptInfoONLY;
                    oPrepTranscriptCompare.FileAData = _IC.CompareFileListOne.SelectedFileData.module;
                    oPrepTranscriptCompare.FileBData = _IC.CompareFileListTwo.SelectedFileData.module;
                    oPrepTranscriptCompare.FileNameA = _IC.CompareFileListOne.SelectedFileName;
                    oPrepTranscriptCompare.FileNameB = _IC.CompareFileListTwo.SelectedFileName;
                    oPrepTranscriptCompare.SelectedAModules = _IC.CompareCommonModulesSelect.ModulesSelected;

                    if (oPrepTranscriptCompare.PrepartData(true))
                    {
                        SetReportRun mySetReportRun = new SetReportRun(_IC.MainFrm);
                        mySetReportRun.ReleaseString = _ind.ExecutingAssemblyVersion;
                        mySetReportRun.GetHdrTable();
                        DataTable dt = mySetReportRun.dtHdr;
                        mySetReportRun.dtDet = oPrepTranscriptCompare.dtDet;

                        // An empty detail table means no differences were found. The report is
                        // skipped, but the header object is still disposed below.
                        if (mySetReportRun.dtDet.Rows.Count == 0)
                        {
                            DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "All selected transcripts match.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            RunIt = false;
                        }

                        if (RunIt)
                        {
                            mySetReportRun.ReportTitle = "Transaction Compare Results ";
                            mySetReportRun.ReportFileName = _ind.Root + "\\rpt_compare.rpt";
                            mySetReportRun.ReportOutPanel = null;
                            mySetReportRun.SetCopyRight = ReportCopyright.TranCompare;
                            mySetReportRun.RunReport();
                        }
                        mySetReportRun.Dispose();
                    }
                }
            }
            else if (_IC.CompareOneModuleSelect.ModulesSelected.Count > 0 && _IC.CompareTwoModuleSelect.ModulesSelected.Count > 0)
            {
                using (PrepTranscriptCompare oPrepTranscriptCompare = new PrepTranscriptCompare(_IC))
                {
                    oPrepTranscriptCompare.IncludedTransactions = _IC.CompareModulesProcessing.IncludedTransactions;
                    oPrepTranscriptCompare.InterestTransactions = _IC.CompareModulesProcessing.InterestTransactions;
                    oPrepTranscriptCompare.AllOtherTransactions = _IC.CompareModulesProcessing.AllOtherTransactions;
                    oPrepTranscriptCompare.OriginalTranscriptInfoONLY = _IC.CompareModulesProcessing.OriginalTranscriptInfoONLY;
                    oPrepTranscriptCompare.FileAData = _IC.CompareFileListOne.SelectedFileData.module;
                    oPrepTranscriptCompare.FileBData = _IC.CompareFileListTwo.SelectedFileData.module;
                    oPrepTranscriptCompare.FileNameA = _IC.CompareFileListOne.SelectedFileName;
                    oPrepTranscriptCompare.FileNameB = _IC.CompareFileListTwo.SelectedFileName;
                    oPrepTranscriptCompare.SelectedAModules = _IC.CompareOneModuleSelect.ModulesSelected;
                    oPrepTranscriptCompare.SelectedBModules = _IC.CompareTwoModuleSelect.ModulesSelected;

                    if (oPrepTranscriptCompare.PrepartData(false))
                    {
                        SetReportRun mySetReportRun = new SetReportRun(_IC.MainFrm);
                        mySetReportRun.ReleaseString = _ind.ExecutingAssemblyVersion;
                        mySetReportRun.GetHdrTable();
                        DataTable dt = mySetReportRun.dtHdr;
                        mySetReportRun.dtDet = oPrepTranscriptCompare.dtDet;

                        if (mySetReportRun.dtDet.Rows.Count == 0)
                        {
                            DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "All selected transcripts match.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            RunIt = false;
                        }

                        if (RunIt)
                        {
                            mySetReportRun.ReportTitle = "Transaction Compare Results ";
                            mySetReportRun.ReportFileName = _ind.Root + "\\rpt_compare.rpt";
                            mySetReportRun.ReportOutPanel = null;
                            mySetReportRun.SetCopyRight = ReportCopyright.TranCompare;
                            mySetReportRun.RunReport();
                        }
                        mySetReportRun.Dispose();
                    }
                }

            }
            else
            {
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Please select a module or modules to compare.", "No Module Selected", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Reached after all three branches, including "no module selected", so the data of
            // both freshly reloaded files is released whether or not a report ran.
            _IC.CompareFileListOne.SelectedFileData.DisposeAll();
            _IC.CompareFileListTwo.SelectedFileData.DisposeAll();

        }


        private DataTable CompareTwoModuleSelect_FilterMods(object sender, string currentJur, out int currentJurCD)
        {
            MultModuleSelectionCtrl myControl = (MultModuleSelectionCtrl)(sender);

            MultiModuleData.ModulesSelectDataTable dtSum = new MultiModuleData.ModulesSelectDataTable();

            // AcceptChanges first so that the CurrentRows view reflects committed values and rows
            // pending deletion are already gone.
            myControl.Modules.AcceptChanges();

            // The currentJur argument is not used here. The list is always rebuilt from every
            // module, ordered by jurisdiction, ID, tax type, period, description, then status.
            dtSum.Merge(new DataView(myControl.Modules, "", "Jurisdiction, IDNo, TaxType, Period, ModDesc, Status", DataViewRowState.CurrentRows).ToTable());
            currentJurCD = 0;

            // A copy is returned so that the caller's table is independent of dtSum.
            return (DataTable)(dtSum.Copy());

        }
        /// <summary>
        /// Same logic as the list-two handler: the view is always reported as jurisdiction code 0,
        /// with no jurisdiction filtering.
        /// </summary>
        private DataTable CompareOneModuleSelect_FilterMods(object sender, string currentJur, out int currentJurCD)
        {
            MultModuleSelectionCtrl myControl = (MultModuleSelectionCtrl)(sender);

            MultiModuleData.ModulesSelectDataTable dtSum = new MultiModuleData.ModulesSelectDataTable();

            myControl.Modules.AcceptChanges();

            dtSum.Merge(new DataView(myControl.Modules, "", "Jurisdiction, IDNo, TaxType, Period, ModDesc, Status", DataViewRowState.CurrentRows).ToTable());
            currentJurCD = 0;

            return (DataTable)(dtSum.Copy());

        }
        /// <summary>
        /// Same logic as the per-file handlers; the common list is not filtered by jurisdiction
        /// either.
        /// </summary>
        private DataTable CompareCommonModulesSelect_FilterMods(object sender, string currentJur, out int currentJurCD)
        {
            MultModuleSelectionCtrl myControl = (MultModuleSelectionCtrl)(sender);

            MultiModuleData.ModulesSelectDataTable dtSum = new MultiModuleData.ModulesSelectDataTable();

            myControl.Modules.AcceptChanges();

            dtSum.Merge(new DataView(myControl.Modules, "", "Jurisdiction, IDNo, TaxType, Period, ModDesc, Status", DataViewRowState.CurrentRows).ToTable());
            currentJurCD = 0;

            return (DataTable)(dtSum.Copy());

        }

        /// <summary>
        /// Dropping these references makes the next CompFilesInitialization bind to the child
        /// controls of a new parent rather than stale ones.
        /// </summary>
        private void ParentCompFiles_Closing(object sender)
        {
            currentMidTopCtrl = null;
            currentTopCtrl = null;
            _IC.CompareFileListOne = null;
            _IC.CompareFileListTwo = null;
            _IC.CompareCommonModulesSelect = null;
            _IC.CompareModulesProcessing = null;
            _IC.CompareOneModuleSelect = null;
            _IC.CompareTwoModuleSelect = null;
        }
        private void CompFilesInitialization()
        {
            // The parent is created hidden, docked to fill the right panel, and the child controls
            // are wired to it. CompFilesLoad must run afterward to give them data.
            _IC.ParentCompFiles = null;
            _IC.ParentCompFiles = new CompFilesParent();
            _IC.ParentCompFiles.Closing += new ControlTemplate.ParentClosingDlgt(ParentCompFiles_Closing);
            _IC.ParentCompFiles.Location = new Point(0, 0);
            _IC.ParentCompFiles.Dock = DockStyle.Fill;
            _IC.ParentCompFiles.Visible = false;
            _IC.MainFrm.pnlRight.Controls.Add(_IC.ParentCompFiles);


            _IC.CompareFileListOne = null;
            _IC.CompareFileListOne = _IC.ParentCompFiles.compareFileListOne;
            _IC.CompareFileListOne.SelectFile += new ImportFileListCtrl.SelectFileDlgt(CompareFileListOne_SelectFile);
            _IC.CompareFileListOne.clearAll += new CompareFileListOneCtrl.ClearAllDlgt(CompareFileListOne_clearAll);


            _IC.CompareFileListTwo = null;
            _IC.CompareFileListTwo = _IC.ParentCompFiles.compareFileListTwo;
            _IC.CompareFileListTwo.SelectFile += new ImportFileListCtrl.SelectFileDlgt(CompareFileListTwo_SelectFile);
            _IC.CompareFileListTwo.setUnlinkedTwo += new CompareFileListTwoCtrl.SetUnlinkedTwoDlgt(CompareFileListTwo_setUnlinkedTwo);
            _IC.CompareFileListTwo.clearAll += new CompareFileListTwoCtrl.ClearAllDlgt(CompareFileListTwo_clearAll);
            
            _IC.CompareCommonModulesSelect = null;
            _IC.CompareCommonModulesSelect = _IC.ParentCompFiles.compareCommonModulesSelect;
            _IC.CompareCommonModulesSelect.LoadControl(_IC);
            _IC.CompareCommonModulesSelect.FilterMods += new MultModuleSelectionCtrl.RefreshModList(CompareCommonModulesSelect_FilterMods);
            _IC.CompareCommonModulesSelect.checkBox1.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);

            _IC.CompareOneModuleSelect = null;
            _IC.CompareOneModuleSelect = _IC.ParentCompFiles.compareOneModuleSelect;
            _IC.CompareOneModuleSelect.LoadControl(_IC);
            _IC.CompareOneModuleSelect.FilterMods += new MultModuleSelectionCtrl.RefreshModList(CompareOneModuleSelect_FilterMods);

            _IC.CompareTwoModuleSelect = null;
            _IC.CompareTwoModuleSelect = _IC.ParentCompFiles.compareTwoModuleSelect;
            _IC.CompareTwoModuleSelect.LoadControl(_IC);
            _IC.CompareTwoModuleSelect.FilterMods += new MultModuleSelectionCtrl.RefreshModList(CompareTwoModuleSelect_FilterMods);

            _IC.CompareModulesProcessing = null;
            _IC.CompareModulesProcessing = _IC.ParentCompFiles.compareModulesProcessing;
            _IC.CompareModulesProcessing.compare += new CompareModulesProcessingCtrl.CompareDlgt(CompareModulesProcessing_compare);


        }

        private void CompFilesLoad()
        {
            //Setup compare file list 1
            _IC.CompareFileListOne.IC = _IC;
            //Setup compare file list Two
            _IC.CompareFileListTwo.IC = _IC;


            _IC.CompareFileListOne.LoadControl();

            // Shown in the per-file module lists when a file contributes no modules.
            _IC.CompareOneModuleSelect.UnlinkedLabel = "<no data>";
            _IC.CompareTwoModuleSelect.UnlinkedLabel = "<no data>";

            _IC.CompareCommonModulesSelect.SetJurWidth = 100;
            _IC.CompareOneModuleSelect.SetJurWidth = 100;
            _IC.CompareTwoModuleSelect.SetJurWidth = 100;

            _IC.ParentCompFiles.LoadControl(_IC);
        }
        #endregion

        #region SearchRelated

        private void SearchProcessing_report()
        {
            SetReportRun mySetReportRun = new SetReportRun(_IC.MainFrm);
            mySetReportRun.ReleaseString = _ind.ExecutingAssemblyVersion;
            mySetReportRun.GetHdrTable();
            DataTable dt = mySetReportRun.dtHdr;

            // Work on a copy so that the added report columns and row edits don't alter the table
            // bound to the results grid.
            DataTable DetailTable = ((DataTable)_IC.SearchResults.SearchResults).Copy();
            DetailTable.Columns.Add("RptLink", typeof(int));
            DetailTable.Columns.Add("SORTERHDR", typeof(string));

            foreach (DataRow dr in DetailTable.Rows)
            {

                // Periods that parse as dates are shown as year/month, for example March 2019
                // becomes "2019/03". Anything unparseable is shown as its raw text.
                DateTime dt1 = DataUtil.GetDateFromString(dr["Period"].ToString());
                string p1 =  (dt1 != DateTime.MinValue) ? Convert.ToString(dt1.Year) + "/" + Convert.ToString(dt1.Month).PadLeft(2, '0') : dr["Period"].ToString();

                // One group header string per row. Rows with the same taxpayer, tax type and
                // period share a header, for example "Taxpayer: 123 Name   Tax Type: X
                // Period:2019/03".
                dr["SORTERHDR"] = "Taxpayer: " + dr["IDNo"].ToString() + " " + dr["TaxPayerDesc"].ToString() +
                    "   Tax Type: " + dr["TaxType"].ToString() + "   Period:" + p1;

                dr["RptLink"] = 1;

            }
            DetailTable.TableName = "1";
            // Commit the edits so the report sees every row as unchanged rather than modified.
            DetailTable.AcceptChanges();

            mySetReportRun.dtDet = DetailTable;
            if (mySetReportRun.dtDet.Rows.Count == 0)
            {
                MessageBox.Show("No data to report.");
                return;
            }

            mySetReportRun.ReportTitle = "Transaction Search Results ";
            mySetReportRun.ReportFileName = _ind.Root + "\\rpt_transearch.rpt";
            mySetReportRun.ReportOutPanel = null;
            mySetReportRun.HDR1 = Path.GetFileName(_IC.CurrentDataFile.FilePath);
            mySetReportRun.SetCopyRight = ReportCopyright.TranSearch;
            // With Amount 1234.5 and Variance 10 this gives "1,234.50    Within 10.00". A zero
            // variance omits the "Within" part, and because of the "#,#" digits a zero amount
            // formats as ".00".
            mySetReportRun.HDR2 = _IC.SearchParameters.Amount.ToString("#,#.00") +
                (DataUtil.CompareDoubles(_IC.SearchParameters.Variance, 0) ? "" : "    Within " + _IC.SearchParameters.Variance.ToString("#,#.00")) + "";
            mySetReportRun.HDR3 = _IC.SearchParameters.AllTranCodes ? "" : "** Limited to Specific Transaction Codes";
            // If Positve is false the header is "Negative Only" whatever Negitive holds.
            mySetReportRun.SEC1_HDR = _IC.SearchParameters.Positve ? (_IC.SearchParameters.Negitive ? "Positive and Negative" : "Positive Only ") : "Negative Only";
            mySetReportRun.SEC2_HDR = _IC.SearchParameters.AllDates ? "ALL Dates" :
                DataUtil.IntDateToDateTime(_IC.SearchParameters.FromDate).ToShortDateString() + " to " +
                DataUtil.IntDateToDateTime(_IC.SearchParameters.ToDate).ToShortDateString() +
                (_IC.SearchParameters.AdjustmentDateOnly ? " [Limited to Adjustment Dates]" : "");

            mySetReportRun.RunReport();

            mySetReportRun.Dispose();
        }

        private void SearchProcessing_search()
        {
            using (SearchDMIfile myzip = new SearchDMIfile(_IC))
            {

                myzip.AdjustmentDateOnly = _IC.SearchParameters.AdjustmentDateOnly;
                myzip.AllDates = _IC.SearchParameters.AllDates;
                myzip.AllJurisdictions = _IC.SearchParameters.AllJurisdictions;
                myzip.AllTranCodes = _IC.SearchParameters.AllTranCodes;
                myzip.Amount = _IC.SearchParameters.Amount;
                myzip.FromDate = _IC.SearchParameters.FromDate;
                myzip.Jurs = _IC.SearchParameters.Jurs;
                myzip.Negitive = _IC.SearchParameters.Negitive;
                myzip.Positve = _IC.SearchParameters.Positve;
                myzip.ToDate = _IC.SearchParameters.ToDate;
                myzip.TranCodes = _IC.SearchParameters.TranCodes;
                myzip.Variance = _IC.SearchParameters.Variance;


                // Only a zero return replaces the grid's results. Any other status clears the
                // existing results rather than leaving the previous search visible.
                int RetVal = myzip.ProcessSearch();
                if (RetVal == 0)
                {
                    _IC.SearchResults.SearchResults = myzip.SearchResults;
                    _IC.SearchResults.ResetGrid();
                }
                else
                {
                    _IC.SearchResults.SearchResults.Clear();
                    _IC.SearchResults.ResetGrid();
                }
            }
        }

        private void ParentSearch_Closing(object sender)
        {
            currentMidTopCtrl = null;
            currentTopCtrl = null;

            _IC.SearchParameters = null;
            _IC.SearchProcessing = null;
            _IC.SearchResults = null;

        }
        private void SearchResults_findTrans()
        {
            // Snapshot the current search and grid selection so that SearchLoad can restore and
            // rerun it when the search view is opened again.
            _IC.SearchHolder = null;
            _IC.SearchHolder = new SearchHolder();

            _IC.SearchHolder.AdjustmentDateOnly = _IC.SearchParameters.AdjustmentDateOnly;
            _IC.SearchHolder.AllDates = _IC.SearchParameters.AllDates;
            _IC.SearchHolder.AllJurisdictions = _IC.SearchParameters.AllJurisdictions;
            _IC.SearchHolder.AllTranCodes = _IC.SearchParameters.AllTranCodes;
            _IC.SearchHolder.Amount = _IC.SearchParameters.Amount;
            _IC.SearchHolder.FromDate = _IC.SearchParameters.FromDate;
            _IC.SearchHolder.Jurs = _IC.SearchParameters.Jurs;
            _IC.SearchHolder.Negitive = _IC.SearchParameters.Negitive;
            _IC.SearchHolder.Positve = _IC.SearchParameters.Positve;
            _IC.SearchHolder.ToDate = _IC.SearchParameters.ToDate;
            _IC.SearchHolder.TranCodes = _IC.SearchParameters.TranCodes;
            _IC.SearchHolder.Variance = _IC.SearchParameters.Variance;

            _IC.SearchHolder.ModNoSelected = _IC.SearchResults.ModNoSelected;
            _IC.SearchHolder.TxnSelected = _IC.SearchResults.TxnSelected;

            // The chosen module is saved as the file's current module in the local defaults. The
            // database file is written only when the value actually changes.
            dsLocalRW.FileDefaultsRow myFileDefaults = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);

            if (myFileDefaults != null)
            {
                bool ChangesMade = false;

                if (myFileDefaults.CurrModNo != _IC.SearchHolder.ModNoSelected)
                {
                    myFileDefaults.CurrModNo = _IC.SearchHolder.ModNoSelected;
                    ChangesMade = true;
                }

                if (ChangesMade)
                {

                    DataSet myDataSet = _ind.INLocalRW;


                    using (DataVdb.UpdateIndexedTable myUpd = new DataVdb.UpdateIndexedTable(_ind.SysData + "\\INLocalRW.dat", myDataSet, "FileDefaults"))
                    {
                        int RetSts = 0;


                        // On a nonzero status the method returns before switching views, so the
                        // module view is opened only when the saved default is current.
                        RetSts = myUpd.Update(DataVdb.vdbDataLayer.IRPW, DataVdb.vdbDataLayer.OIRPW);

                        if (RetSts != 0)
                        {
                            DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "An error occurred in saving the current module selected to the local database file.  Please contact Support for assistance and provide the following error code: " + RetSts.ToString(), "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    // The same DataSet that was passed to the updater is stored back as the
                    // working copy.
                    _ind.INLocalRW = (dsLocalRW)myDataSet;

                }
            }



            //If all are good run the selected this selected module


            MainformMenu_SelectionClick("SINGLEMOD");
            // The menu's current item is set after the selection click has run, so both reflect
            // the single-module view.
            _IC.MainformMenu.SetCurrentItem = "SINGLEMOD";
        }
        private void SearchInitialization()
        {
            _IC.ParentSearch = null;
            _IC.ParentSearch = new SearchParent();
            _IC.ParentSearch.Closing += new ControlTemplate.ParentClosingDlgt(ParentSearch_Closing);
            _IC.ParentSearch.Location = new Point(0, 0);
            _IC.ParentSearch.Dock = DockStyle.Fill;
            _IC.ParentSearch.Visible = false;
            _IC.MainFrm.pnlRight.Controls.Add(_IC.ParentSearch);

            _IC.SearchParameters = null;
            _IC.SearchParameters = _IC.ParentSearch.searchParameters;
       
            _IC.SearchResults = null;
            _IC.SearchResults = _IC.ParentSearch.searchResults;
            _IC.SearchResults.findTrans += new SearchResultsCtrl.FindTransDlgt(SearchResults_findTrans);

            _IC.SearchProcessing = null;
            _IC.SearchProcessing = _IC.ParentSearch.searchProcessing;
            _IC.SearchProcessing.search += new SearchProcessingCtrl.SearchDlgt(SearchProcessing_search);
            _IC.SearchProcessing.report += new SearchProcessingCtrl.ReportDlgt(SearchProcessing_report);
        }


        private void SearchLoad()
        {
            // find unique jurs

            string filter = _ind.Features.Contains(FeatureID.TPS) || _ind.Features.Contains(FeatureID.AdvanceTPS) ? "JurCD=1" : "";

            SearchTxnData.JurSelectDataTable dtJurs = new SearchTxnData.JurSelectDataTable();
            // The distinct ToTable on JurCD gives one row per jurisdiction code, ascending.
            DataTable dtJurstemp = new DataView(_IC.DMIModule.Module, filter, "JurCD", DataViewRowState.CurrentRows).ToTable("Jur", true, new string[] { "JurCD" });

            foreach (DataRow dr in dtJurstemp.Rows)
            {
                SearchTxnData.JurSelectRow newJurSelectRow = dtJurs.NewJurSelectRow();
                newJurSelectRow.JurCD = (int)dr["JurCD"];
                // Every JurCD in the module table must exist in JurisDef; otherwise Abbr is read
                // from a null row.
                newJurSelectRow.JurName = _ind.JurInt.JurisDef.FindByJurCD((int)dr["JurCD"]).Abbr;
                dtJurs.AddJurSelectRow(newJurSelectRow);

            }

            SearchTxnData.TranCodeSelectRow newTranCodeSelectRow;

            SearchTxnData.TranCodeSelectDataTable dtTranCodes = new SearchTxnData.TranCodeSelectDataTable();
            foreach (StaticINData.TranCodeRow dr in _ind.StaticINData.TranCode)
            {

                newTranCodeSelectRow = dtTranCodes.NewTranCodeSelectRow();
                newTranCodeSelectRow.TranCode = dr.TranCD;

                //5000 and up are Non Transaction transaction types
                newTranCodeSelectRow.TranCodeDesc = dr.TranCD < 5000 ? dr.TranCD.ToString().PadRight(6, ' ') + dr.sDesc : dr.sDesc;
                // SortKey 1 puts the 5000-and-up codes ahead of ordinary codes. Ordinary codes
                // show the code padded to six characters before the description, for example 150
                // becomes "150   " plus sDesc.
                newTranCodeSelectRow.SortKey = dr.TranCD < 5000 ? 2 : 1;

                dtTranCodes.AddTranCodeSelectRow(newTranCodeSelectRow);

            }

            SearchTxnData.TranCodeSelectDataTable dtTranCodes2 = new SearchTxnData.TranCodeSelectDataTable();
            // The rows are copied in sorted order because the control shows the table in row
            // order. The result is the non-transaction types first, then ordinary codes, each by
            // code.
            foreach (SearchTxnData.TranCodeSelectRow dr in dtTranCodes.Select("", "Sortkey,TranCode"))
            {
                dtTranCodes2.ImportRow(dr);
            }

            //update View Select
            _IC.SearchParameters.TranCodeSelect = dtTranCodes2;
            _IC.SearchParameters.JurSelect = dtJurs;

            _IC.SearchParameters.LoadControl();
            _IC.SearchResults.LoadControl(_IC);

            // A holder exists only when returning from a found transaction. Parameters are
            // restored before the search because the search reads them.
            if (_IC.SearchHolder != null)
            {
                _IC.SearchParameters.LoadLastSeach(_IC);
                SearchProcessing_search();
                // The selection is restored after the search because ResetGrid rebuilds the grid.
                // The holder is cleared so the restore happens once.
                _IC.SearchResults.ModNoSelected = _IC.SearchHolder.ModNoSelected;
                _IC.SearchResults.TxnSelected = _IC.SearchHolder.TxnSelected;
                _IC.SearchResults.SetVisible();
                _IC.SearchHolder = null;
            }

        }

        #endregion

        #region SettingRelated

        private void RunSystemOptions()
        {

            using (SystemOptionsHostFrm h = new SystemOptionsHostFrm())
            {
                h.IC = _IC;
                // IC is assigned before LoadOptions, which runs with the current context.
                h.LoadOptions();
                h.ShowDialog(_IC.MainFrm);
            }


        }


        #endregion

        private void EditFilePassword()
        {
            using (PasswordProtectFileFrm p = new PasswordProtectFileFrm(_IC, PasswordMode.Change))
            {
                // The file name is appended (+=) to whatever FileName text the form already holds,
                // not assigned.
                p.FileName += Path.GetFileName(_IC.CurrentDataFile.FilePath);
                p.ShowDialog(_IC.MainFrm);
            }
        }


        #region Export-ToF48
        private void ExportF48ModuleSelect_checkToEnableProcess(bool Ready)
        {
            if (Ready)
            {
                _IC.ExportF48BaseCaseProcessing.EnableProcessing = true;
            }
            else
            {
                _IC.ExportF48BaseCaseProcessing.EnableProcessing = false;

            }
        }

        private void ExportF48BaseCaseProcessing_processF48BaseCaseExport(string fileName)
        {
            using (ImportExportModules f48Export = new ImportExportModules())
            {
                f48Export.IC = _IC;
                f48Export.FileName = fileName;
                f48Export.SelectedModules = _IC.ExportModuleSelect.ModulesSelected;
                // The export is attempted with whatever modules are currently selected. A nonzero
                // status is shown to the user as an error code.
                int RetSts = f48Export.ProcessF48BaseCaseExport();
                if (RetSts == 0)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "File: " + f48Export.ExportFilePath + " has been exported successfully.", "Base Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "An error occurred creating file: " + f48Export.ExportFilePath + " Error code: " + RetSts.ToString() +  "  Please call Support for assistance.", "Base Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }


        private DataTable ExportF48ModukeSelect_FilterMods(object sender, string currentJur, out int currentJurCD)
        {
            currentJurCD = 0;
            MultModuleSelectionCtrl myControl = (MultModuleSelectionCtrl)(sender);

            // The control's table is copied so that filtering never changes the rows it owns.
            MultiModuleData.ModulesSelectDataTable dtSum = (MultiModuleData.ModulesSelectDataTable)(myControl.Modules.Copy());
            MultiModuleData.ModulesSelectDataTable newdtSum = new MultiModuleData.ModulesSelectDataTable();
            MultiModuleData.ModulesSelectRow newRow;

            // Rows are visited in display order. A ViewModules value other than the three handled
            // views yields an empty list.
            foreach (MultiModuleData.ModulesSelectRow rSum in dtSum.Select("", "Jurisdiction, IDNo, TaxType, Period, ModDesc, Status"))
            {

                switch (_IC.ExportModuleSelect.ViewModules)
                {
                    case (ViewMods.ViewAll):
                        newdtSum.ImportRow(rSum);
                        break;
                    // Rows are rebuilt field by field here, while ViewAll imports them whole. Only
                    // the columns listed below carry over to the new row.
                    case (ViewMods.ViewSel):
                        if (rSum.ViewSel)
                        {
                            newRow = newdtSum.NewModulesSelectRow();
                            newRow.ModNo = rSum.ModNo;
                            newRow.ViewSel = rSum.ViewSel;
                            newRow.Jurisdiction = rSum.Jurisdiction;
                            newRow.IDNo = rSum.IDNo;
                            newRow.TaxType = rSum.TaxType;
                            newRow.Period = rSum.Period;
                            newRow.ModDesc = rSum.ModDesc;
                            newRow.Status = rSum.Status;
                            newRow.GattLcu = rSum.GattLcu;
                            newdtSum.AddModulesSelectRow(newRow);
                        }
                        break;
                    case (ViewMods.ViewUnSel):
                        if (!rSum.ViewSel)
                        {
                            newRow = newdtSum.NewModulesSelectRow();
                            newRow.ModNo = rSum.ModNo;
                            newRow.ViewSel = rSum.ViewSel;
                            newRow.Jurisdiction = rSum.Jurisdiction;
                            newRow.IDNo = rSum.IDNo;
                            newRow.TaxType = rSum.TaxType;
                            newRow.Period = rSum.Period;
                            newRow.ModDesc = rSum.ModDesc;
                            newRow.Status = rSum.Status;
                            newRow.GattLcu = rSum.GattLcu;
                            newdtSum.AddModulesSelectRow(newRow);
                        }
                        break;
                }
            }

            // Commit the new rows so the control receives them as unchanged.
            newdtSum.AcceptChanges();
            return newdtSum;

        }

        private void ParentExportF48BaseCase_Closing(object sender)
        {
            currentMidTopCtrl = null;
            currentTopCtrl = null;
            _IC.ExportModuleSelect = null;
            _IC.ExportF48BaseCaseProcessing = null;
        }
        private void ExportF48BaseCaseInitialization()
        {
            _IC.ParentExportF48BaseCase = null;
            _IC.ParentExportF48BaseCase = new ExportF48BaseCaseParent();
            _IC.ParentExportF48BaseCase.Closing += new ControlTemplate.ParentClosingDlgt(ParentExportF48BaseCase_Closing);
            // This view shares the single-module sizing handler.
            _IC.ParentExportF48BaseCase.sizeControl += new ControlTemplate.SizeControlDlgt(ParentSingleModule_sizeControl);
            _IC.ParentExportF48BaseCase.Location = new Point(0, 0);
            _IC.ParentExportF48BaseCase.Dock = DockStyle.Fill;
            _IC.ParentExportF48BaseCase.Visible = false;
            _IC.MainFrm.pnlRight.Controls.Add(_IC.ParentExportF48BaseCase);

            _IC.ExportModuleSelect = null;
            _IC.ExportModuleSelect = _IC.ParentExportF48BaseCase.exportModuleSelect;
            _IC.ExportModuleSelect.LoadControl(_IC);
            // Module filtering and the enabling of the Process button are driven by events from
            // the selection control.
            _IC.ExportModuleSelect.FilterMods += new MultModuleSelectionCtrl.RefreshModList(ExportF48ModukeSelect_FilterMods);
            _IC.ExportModuleSelect.checkToEnableProcess += new ExportModuleSelectCtrl.CheckToEnableProcessDlgt(ExportF48ModuleSelect_checkToEnableProcess);

            _IC.ExportF48BaseCaseProcessing = null;
            _IC.ExportF48BaseCaseProcessing = _IC.ParentExportF48BaseCase.exportF48BaseCaseProcessing;
            _IC.ExportF48BaseCaseProcessing.processF48BaseCaseExport += new ExportF48BaseCaseProcessingCtrl.ProcessF48BaseCaseExportDlgt(ExportF48BaseCaseProcessing_processF48BaseCaseExport);

        }

        #endregion
    }
}
