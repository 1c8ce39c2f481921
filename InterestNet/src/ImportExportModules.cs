/*
 * Imports netting transcript rows from a module export file into the module data that is already
 * open. Callers set IC, FileData (for its file path), FileRelease and SelectedModules, then call
 * ProcessNettingImport. That method shows a progress window, reloads FileData from the file and
 * checks the file's release against FileRelease. For each selected module it replaces the matching
 * open module's in-range transcript rows with the file's rows, then saves. Dispose releases the
 * progress window and the file's data sets.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;


using TypedDataSets;

using InterestNetSingleton;
using DataVdb;
using DMICustomMessageBox;
using static InterestNet.DataUtil;

namespace InterestNet
{
    public sealed partial class ImportExportModules : IDisposable
    {
        /// <summary>
        /// Set once cleanup has run, so Dispose(bool) does its work at most once, whether it is
        /// reached from Dispose or from the finalizer.
        /// </summary>
        private bool disposed = false;
        private IntNetCtrls _IC;
        private IntNetAppObj _ind;
        private FileDataAndID _fileData;
        private string _fileRelease;
        /// <summary>
        /// Progress window created by ProcessNettingImport, which disposes it on its later exits;
        /// Dispose closes it only if it is still open.
        /// </summary>
        private CalcStatus CS;

        private int _nVersion;
        private int offset;
        private int offsetb48;
        private string _fileName;
        private string _clientName;
        private string _useInit;
        private string _userName;
        private string _userOffice;
        private string _userComments;
        private bool _removeExportModulesFromCurrent;
        private bool _removeCommentsFromExport;
        private string _exportFilePath;
        private List<int> _selectedModules;

        public ImportExportModules()
        {
            // Only the application singleton is captured here; IC, FileData, FileRelease and
            // SelectedModules must still be set by the caller before importing.
            _ind = IntNetAppObj.Instance;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Managed members are released only when called from Dispose; from the finalizer
        /// (disposing false) nothing is freed, but the flag is still set.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (CS != null)
                        if (!CS.IsDisposed)
                            CS.Dispose();
                    // These four data sets belong to the file data that ProcessNettingImport
                    // loaded from the import file.
                    if (_fileData != null)
                    {
                        if (_fileData.module != null)
                            _fileData.module.Dispose();
                        if (_fileData.proc != null)
                            _fileData.proc.Dispose();
                        if (_fileData.genaral != null)
                            _fileData.genaral.Dispose();
                        if (_fileData.CustIn != null)
                            _fileData.CustIn.Dispose();
                    }
                }
            }
            disposed = true;
        }

        ~ImportExportModules()
        {
            Dispose(false);
        }


        #region Properties
        /// <summary>
        /// Module numbers, as stored in the import file, to import; must be non-null before
        /// ProcessNettingImport, which tests every file module against it.
        /// </summary>
        public List<int> SelectedModules
        {
            get { return _selectedModules; }
            set { _selectedModules = value; }
        }
        public IntNetCtrls IC
        {
            get { return _IC; }
            set { _IC = value; }
        }
        public FileDataAndID FileData
        {
            get { return _fileData; }
            set { _fileData = value; }
        }
        /// <summary>
        /// Release string split on dots into major, minor and optional build; it needs at least two
        /// parts, or the import stops with -1.
        /// </summary>
        public string FileRelease
        {
            get { return _fileRelease; }
            set { _fileRelease = value; }
        }
        public int NVersion
        {
            get { return _nVersion; }
            set { _nVersion = value; }
        }
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        public string ClienName
        {
            get { return _clientName; }
            set { _clientName = value; }
        }
        public string UserInit
        {
            get { return _useInit; }
            set { _useInit = value; }
        }
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        public string UserOffice
        {
            get { return _userOffice; }
            set { _userOffice = value; }
        }
        public string UserComments
        {
            get { return _userComments; }
            set { _userComments = value; }
        }
        public bool RemoveExportModulesFromCurrent
        {
            get { return _removeExportModulesFromCurrent; }
            set { _removeExportModulesFromCurrent = value; }
        }
        public bool RemoveCommentsFromExport
        {
            get { return _removeCommentsFromExport; }
            set { _removeCommentsFromExport = value; }
        }
        public string ExportFilePath
        {
            get { return _exportFilePath; }
        }
        #endregion

        #region Netting Import
        /// <summary>
        /// Returns 0 on success, the opener's error code if the file cannot be read, -3 on an
        /// incompatible release, the save's code if saving fails, or the current stage code on an
        /// exception.
        /// </summary>
        public int ProcessNettingImport()
        {
            List<int> calcModules = null;
            bool useUIBehavior = true;

            // The progress window is positioned from the main form's top, left, height and width.
            CS = new CalcStatus(_IC.MainFrm.Top, _IC.MainFrm.Left, _IC.MainFrm.Height, _IC.MainFrm.Width);
            if (calcModules == null)
            {
                if (useUIBehavior)
                {
                    CS.Show();
                    CS.launchPrepScreen("Importing Data ... Please Wait", false);
                }
            }
            PenaltyCompCSharpToC.ProgressCallbackDelegate progressUpdate = CS.ReportProgressEventHandler;

            int iRet = 0;
            try
            {
                // On an exception the catch returns iRet as it stands, so each stage sets it
                // first: -1 while loading and checking, -4 while merging modules, -5 while saving.
                const int ERROR_RETURN = -1;
                const int ERROR_IMPORT_MODULE_VERSION = -3;
                const int ERROR_UNIQUE_ID = -4;
                const int ERROR_SAVE = -5;
                const int SUCCESS_RETURN = 0;


                iRet = ERROR_RETURN;
                //Get the data from the import file
                using (OpenDMIFileForImport ofi = new OpenDMIFileForImport(_IC, _fileData.filePath))
                {
                    ofi.LoadForFileSelection = false;
                    _fileData = ofi.ProcessOpen();
                    if (ofi.ErrorCode != 0)
                    {
                        return ofi.ErrorCode;
                    }
                }


                int num = (int)(_IC.DMIModule.Module.Select("", "ModNo desc")[0]["ModNo"]);

                int TINCount = _IC.DMIModule.TIN.Count();

                int minorRelBuild = 0;
                int majorRel = 0;
                int buildRel = 0;

                // Builds a comparable number as major*1000000 + minor*1000 + build, so release
                // 5.2.7 gives 5002007; a missing minor or build part counts as 0.
                string[] RelDec = DataUtil.FIN48ConvertRelease(_fileData.genaral.FileInfo.Select("")[0]["nRelease"].ToString()).Split('.');
                majorRel = Convert.ToInt32(RelDec[0]);
                if (RelDec.Length > 1)
                    minorRelBuild = Convert.ToInt32(RelDec[1]);
                else
                    minorRelBuild = 0;

                if (RelDec.Length > 2)
                    buildRel = Convert.ToInt32(RelDec[2]);
                else
                    buildRel = 0;

                double ImportVersInfo = majorRel * 1000000 + minorRelBuild * 1000 + buildRel;


                if (_fileData == null)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "File Data and Id object not set.");
                    CS.Dispose();
                    return ERROR_RETURN;
                }


                RelDec = _fileRelease.Split('.');
                majorRel = Convert.ToInt32(RelDec[0]);
                minorRelBuild = Convert.ToInt32(RelDec[1]);
                if (RelDec.Length > 2)
                    buildRel = Convert.ToInt32(RelDec[2]);
                else
                    buildRel = 0;

                int versionInfo = majorRel * 1000000 + minorRelBuild * 1000 + buildRel;
                // Dividing by 1000 drops the build on FileRelease's side (integer division) but
                // not on the file's side (double). FileRelease 5.3.0 (5003) against a file at
                // 5.2.7 (5002.007) is rejected, while 5.2.9 (5002) against 5.2.7 passes.
                if (versionInfo / 1000 > ImportVersInfo / 1000)
                {
					DMIMessageBox.Show(_IC.MainFrm, "The module file chosen to be imported was exported from a system with a later version than this system.  As a result, the modules may not be compatible with this system.  The system must be updated to the latest release before this file can be imported.", "Incompatible System Version", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    CS.Dispose();
                    return ERROR_IMPORT_MODULE_VERSION;
                }

                iRet = ERROR_UNIQUE_ID;
                DataRow copyRow;
                List<int> deletedTrans;

                TypedDataSets.dsModule.ModuleRow ModuleRow;
                foreach (TypedDataSets.dsModule.ModuleRow row in _fileData.module.Module)
                {
                    // The open module is matched by its identifying fields, not by module number,
                    // and a file module with no match in the open data is skipped.
                    if (_selectedModules.Contains(row.ModNo) == true)
                    {
                        deletedTrans = new List<int>();
                        TypedDataSets.dsModule.TranscriptDataTable tempTran = new TypedDataSets.dsModule.TranscriptDataTable();
                        using (DataView dv = new DataView(_IC.DMIModule.Module))
                        {
                            // Quotes in ModDesc are doubled for the filter expression; only the
                            // first matching open module receives the rows.
                            dv.RowFilter =
                                "IDNo = '" + row.IDNo + "' and " +
                                "TaxType = " + row.TaxType.ToString() + " and " +
                                "ModDesc = '" + (row.ModDesc ?? "").Replace("'", "''") + "' and " +
                                "TaxYear = " + row.TaxYear.ToString() + " and " +
                                "TaxMonth = " + row.TaxMonth.ToString() + " and " +
                                "JurCD = " + row.JurCD.ToString();
                            if (dv.Count > 0)
                            {
                                ModuleRow = (TypedDataSets.dsModule.ModuleRow)dv[0].Row;
                                // The file's rows take the open module's number and transaction
                                // numbers after its last, and are added rows, as the module import
                                // adds its rows, so that the save inserts them.
                                int lastTxn = 0;
                                // Deleted rows are read through their Original version because
                                // their Current values cannot be read. They still count, so a new
                                // TxnNo never repeats a deleted row's key. Example: open TxnNos 1
                                // to 4 with 4 deleted give lastTxn 4, and two file rows become 5
                                // and 6.
                                foreach (DataRow t in _IC.DMIModule.Transcript.Rows)
                                {
                                    DataRowVersion v = t.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current;
                                    if ((int)t["ModNo", v] == ModuleRow.ModNo)
                                        lastTxn = Math.Max(lastTxn, (int)t["TxnNo", v]);
                                }
                                {
                                    using (DataView dvv = new DataView(_fileData.module.Transcript))
                                    {
                                        // Only the file's rows that are not excluded and have
                                        // transaction codes 1500 to 1705 are copied.
                                        dvv.RowFilter =
                                            "ModNo = " + row.ModNo.ToString() +
                                            " and TranCD >= 1500 and TranCD <= 1705 and " +
                                            "Excluded = 0";
                                        foreach (DataRowView rowV in dvv)
                                        {
                                            TypedDataSets.dsModule.TranscriptRow copyR = tempTran.NewTranscriptRow();
                                            // ItemArray copies every column; ModNo and TxnNo are
                                            // then overwritten so the key fits the open module.
                                            copyR.ItemArray = rowV.Row.ItemArray;
                                            copyR.ModNo = ModuleRow.ModNo;
                                            copyR.TxnNo = ++lastTxn;
                                            tempTran.AddTranscriptRow(copyR);
                                        }

                                    }
                                    using (DataView dvv = new DataView(_IC.DMIModule.Transcript))
                                    {
                                        dvv.RowFilter =
                                            "ModNo = " + ModuleRow.ModNo.ToString() +
                                            " and TranCD >= 1500 and TranCD <= 1705 and " +
                                            "Excluded = 0";
                                        // TxnNos are gathered first and deleted afterwards,
                                        // because deleting rows changes the DataView being
                                        // enumerated.
                                        foreach (DataRowView rowV in dvv)
                                        {
                                            copyRow = (TypedDataSets.dsModule.TranscriptRow)rowV.Row;
                                            deletedTrans.Add(((TypedDataSets.dsModule.TranscriptRow)copyRow).TxnNo);
                                        }
                                        foreach (int txnNo in deletedTrans)
                                        {
                                            // Only open rows in the same code range that are not
                                            // excluded are replaced; the module's other rows stay.
                                            _IC.DMIModule.Transcript.FindByModNoTxnNo(ModuleRow.ModNo, txnNo).Delete();
                                        }
                                        // The merged rows carry keys after lastTxn, so they cannot
                                        // collide with the rows just deleted.
                                        _IC.DMIModule.Transcript.Merge(tempTran);
                                    }
                                }
                            }
                        }
                    }
                }

                iRet = ERROR_SAVE;
                // A nonzero code from the save is passed to the caller in place of -5.
                int iRet2 = SaveImportNetting();
                if (iRet2 == 0)
                {
                    iRet = SUCCESS_RETURN;
                }
                else
                {
                    iRet = iRet2;
                }

            }
            catch
            {
                // Any exception closes the progress window and returns the stage code that was set
                // last.
                CS.Dispose();
                return iRet;
            }
            CS.Dispose();
            return iRet;
        }
        #endregion
    }
}
