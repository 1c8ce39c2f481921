/*
 * Scrambles an opened file so its names, comments and tax IDs lose their original values, then
 * writes the changes back. ProcessFile makes sure vdbDataLayer holds the values from
 * SerialLoaderRO, loads StaticINData and opens _fileName through OpenQUAMERAFile. It overwrites
 * free text with random letters, deletes the rows of some tables, and sends every tax ID through
 * one Hashtable from DataUtil.NewTin so an ID seen in several tables gets the same dummy each
 * time. FileName and ReportProgress must be set before ProcessFile runs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DataVdb;
using InterestNet;
using processINF;
using TypedDataSets;

namespace LanteVio {
    public sealed class Redactit {

        /// <summary>
        /// This method redacts an open Dmi file
        /// </summary>     

#region PublicScope
        private BackgroundWorker _reportProgress;
        public string FileName {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// ProcessFile calls ReportProgress(10) on it five times without a null check and also
        /// hands it to the opened file; each call passes 10, not a running total, and
        /// BackgroundWorker throws InvalidOperationException unless it reports progress.
        /// </summary>
        public BackgroundWorker ReportProgress {
            get { return _reportProgress; }
            set { _reportProgress = value; }
        }

        Form _f;
        string _fileName;

        public Form frm {
            get { return _f; }
            set { _f = value; }
        }
#endregion

        dsLocalRW _localrw = null;
        StaticINData _staticINdata;
        string _sysData;
        OpenQUAMERAFile _of;

        /// <summary>
        /// Returns 0 on success, -1 when SerialLoaderRO.Unload fails, -3 when opening sets a
        /// nonzero ErrorCode, or the first nonzero code from vdbDataLayer.SaveDataChanges; on -1 or
        /// -3 nothing is saved.
        /// </summary>
        public int ProcessFile() {
            // The loader runs only while IRPW is null, so after one success later calls reuse the
            // values already stored in vdbDataLayer.
            if (vdbDataLayer.IRPW == null) {
                SerialLoaderRO upw = new SerialLoaderRO();
                if (upw.Unload()) {
                    vdbDataLayer.OldDMI = upw.ODMI;
                    vdbDataLayer.CRPW = upw.s;
                    vdbDataLayer.OPW = upw.os;
                    vdbDataLayer.IRPW = upw.sIR;
                    vdbDataLayer.OIRPW = upw.osIR;
                    vdbDataLayer.BCPW = upw.sBC;
                    vdbDataLayer.OBCPW = upw.osBC;
                    upw = null;
                }
                else {
                    return -1;
                }
            }

            // Both folders sit under the machine-wide common application data folder; _sysData
            // goes to the opened file, sysCentData only locates StaticINData.dat.
            string sysLocalData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MimeLix\CommonLocalData\IntNet";
            _sysData = sysLocalData;
            string sysCentData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MimeLix\CommonCentralData";

            // ReadOnly is on only for this load and set back to false before the file is opened
            // and its changes saved.
            vdbDataLayer.ReadOnly = true;
            StaticINData sIN = new StaticINData();
            vdbDataLayer.LoadVDBtoDS(sIN, sysCentData + @"\StaticINData.dat");
            vdbDataLayer.ReadOnly = false;
            _staticINdata = sIN;

            // open a DMI and set up its environment
            _of = new InterestNet.OpenQUAMERAFile(_fileName);
            // for progressbar
            _of.ReportProgress = _reportProgress;
            _of.SysData = _sysData;
            // ProcessOpen must run before General, Module, Proc and AcctAnal are read below; a
            // nonzero ErrorCode returns -3 before anything is altered.
            _of.ProcessOpen();
            if (_of.ErrorCode != 0) {
                return -3;
            }

            // change the general table information
            if (_of.General.FileInfo[0].ClientName.Length > 0)
                _of.General.FileInfo[0].ClientName = DataUtil.Redact(_of.General.FileInfo[0].ClientName);
            // Each non-empty FileInfo field becomes random lowercase letters of the same length;
            // row 0 is read directly, so FileInfo needs at least one row.
            if (_of.General.FileInfo[0].UserInit.Length > 0)
                _of.General.FileInfo[0].UserInit = DataUtil.Redact(_of.General.FileInfo[0].UserInit);
            if (_of.General.FileInfo[0].UserName.Length > 0)
                _of.General.FileInfo[0].UserName = DataUtil.Redact(_of.General.FileInfo[0].UserName);
            if (_of.General.FileInfo[0].UserOffice.Length > 0)
                _of.General.FileInfo[0].UserOffice = DataUtil.Redact(_of.General.FileInfo[0].UserOffice);
            if (_of.General.FileInfo[0].UserComments.Length > 0)
                _of.General.FileInfo[0].UserComments = DataUtil.Redact(_of.General.FileInfo[0].UserComments);

            // change the module table
            dsModule.ModCommRow m;
            dsModule.NetTINsRow n;
            // Select() returns an array snapshot, so rows can be deleted while looping; rows
            // loaded from the file are marked Deleted, so GetChanges picks them up for the Module
            // save below.
            foreach (DataRow item in _of.Module.ModComm.Select()) {
                m = (dsModule.ModCommRow)item;
                m.Delete();
            }

            foreach (DataRow item in _of.Module.NetTINs.Select()) {
                n = (dsModule.NetTINsRow)item;
                n.Delete();
            }

            // change the AcctAnal table
            if (_of.AcctAnal != null) {
                // Every table in AcctAnal is emptied the same way.
                foreach (DataTable acTable in _of.AcctAnal.Tables) {
                    foreach (DataRow row in acTable.Select()) {
                        row.Delete();
                    }
                }
            }
            _reportProgress.ReportProgress(10);

            #region RandomTin

            // The TIN table's IDs enter the shared map first, in row order, taking seeds 1110,
            // 1111 and so on; a repeated IDNo there makes NewTin throw.
            string[] exampleTINs = new string[_of.Module.TIN.Count];
            for (int i = 0; i < _of.Module.TIN.Count; i++)
                exampleTINs[i] = _of.Module.TIN[i].IDNo;
            Hashtable idno = DataUtil.NewTin(exampleTINs, _of.Module.TIN.Count);

            // Unseen IDs are added one at a time through NewTin with a count of 1, which never
            // advances the seed, so each gets a dummy ending in 1110: an SSN-shaped 123-45-6789
            // becomes 111-11-1110, like any other SSN-shaped ID added this way.
            foreach (dsModule.ModuleRow row in _of.Module.Module) {
                if (idno.ContainsKey(row.IDNo)) {
                    string oldKey = idno[row.IDNo].ToString();
                    row.IDNo = oldKey;
                }
                else {
                    Hashtable newId = DataUtil.NewTin(new string[1] { row.IDNo }, 1);
                    idno.Add(row.IDNo, newId[row.IDNo]);
                    string oldKey = idno[row.IDNo].ToString();
                    row.IDNo = oldKey;
                }
            }

            // Tin1 and Tin2 use the same map, so a range's ends match the IDs written to Module
            // and TIN; empty values are not skipped here, and an empty string falls to NewTin's
            // third shape and becomes 111111110.
            foreach (dsModule.RestrictedModRngRow item in _of.Module.RestrictedModRng) {
                if (idno.ContainsKey(item.Tin1)) {
                    string oldKey = idno[item.Tin1].ToString();
                    item.Tin1 = oldKey;
                }
                else {
                    Hashtable newId = DataUtil.NewTin(new string[1] { item.Tin1 }, 1);
                    idno.Add(item.Tin1, newId[item.Tin1]);
                    string oldKey = idno[item.Tin1].ToString();
                    item.Tin1 = oldKey;
                }
                if (idno.ContainsKey(item.Tin2)) {
                    string oldKey = idno[item.Tin2].ToString();
                    item.Tin2 = oldKey;
                }
                else {
                    Hashtable newId = DataUtil.NewTin(new string[1] { item.Tin2 }, 1);
                    idno.Add(item.Tin2, newId[item.Tin2]);
                    string oldKey = idno[item.Tin2].ToString();
                    item.Tin2 = oldKey;
                }
            }

            // Each TIN row's IDNo takes the dummy chosen at the start, and TPName is scrambled to
            // random letters.
            foreach (dsModule.TINRow TIN in _of.Module.TIN) {
                if (idno.ContainsKey(TIN.IDNo)) {
                    string oldKey = idno[TIN.IDNo].ToString();
                    TIN.IDNo = oldKey;
                }
                else {
                    Hashtable newId = DataUtil.NewTin(new string[1] { TIN.IDNo }, 1);
                    idno.Add(TIN.IDNo, newId[TIN.IDNo]);
                    string oldKey = idno[TIN.IDNo].ToString();
                    TIN.IDNo = oldKey;
                }
                TIN.TPName = DataUtil.Redact(TIN.TPName);
            }

            #endregion

            _reportProgress.ReportProgress(10);

            #region Transcript
            // XrefTaxID is remapped only when non-empty, so blank references stay blank; Comment
            // and AbbrComment are scrambled at the same length.
            foreach (dsModule.TranscriptRow row in _of.Module.Transcript) {
                // references to an entity
                if (row.XrefTaxID.Length > 0) {
                    if (idno.ContainsKey(row.XrefTaxID)) {
                        string oldKey = idno[row.XrefTaxID].ToString();
                        row.XrefTaxID = oldKey;
                    }
                    else {
                        Hashtable newId = DataUtil.NewTin(new string[1] { row.XrefTaxID }, 1);
                        idno.Add(row.XrefTaxID, newId[row.XrefTaxID]);
                        string oldKey = idno[row.XrefTaxID].ToString();
                        row.XrefTaxID = oldKey;
                    }
                }
                // comments
                if (row.Comment.Length > 0) {
                    row.Comment = DataUtil.Redact(row.Comment);
                }
                if (row.AbbrComment.Length > 0) {
                    row.AbbrComment = DataUtil.Redact(row.AbbrComment);
                }
            }
            #endregion
            _reportProgress.ReportProgress(10);

            #region TWP
            // Proc may be absent; when present, TINVal IDs share the map and values under selected
            // codes are replaced.
            if (_of.Proc != null) {
                foreach (dsProc.TINValRow row in _of.Proc.TINVal) {
                    if (row.IDNo.Length > 0) {
                        if (idno.ContainsKey(row.IDNo)) {
                            string oldKey = idno[row.IDNo].ToString();
                            row.IDNo = oldKey;
                        }
                        else {
                            Hashtable newId = DataUtil.NewTin(new string[1] { row.IDNo }, 1);
                            idno.Add(row.IDNo, newId[row.IDNo]);
                            string oldKey = idno[row.IDNo].ToString();
                            row.IDNo = oldKey;
                        }
                    }
                    // Codes 6000 to 6011 inclusive plus the listed ones are handled, except 6004,
                    // which keeps its value. The code must exist in ValCodes, as c is used without
                    // a null check; when ValForm contains "I" the value turns into zeros, so
                    // "2500" becomes "0000", otherwise into random letters.
                    if (DataUtil.Between(row.ValCD, 6000, 6011) ||
                        InList(row.ValCD, new int[] { 4009, 4010, 4011, 4012, 4014, 4016, 4017, 6270 })) {
                        if (row.ValCD != 6004) {
                            StaticINData.ValCodesRow c = _staticINdata.ValCodes.FindByValCD(row.ValCD);
                            if (c.ValForm.Contains("I")) {
                                row.sValue = DataUtil.RedactI(row.sValue);
                            }
                            else {
                                row.sValue = DataUtil.Redact(row.sValue);
                            }
                        }
                    }
                }
                // Values under 4001 and 6027 are scrambled; values under the second list are
                // treated as IDs and remapped through the shared map when non-empty.
                foreach (dsProc.TranValRow row in _of.Proc.TranVal) {
                    if (InList(row.ValCD, new int[] { 4001, 6027 })) {
                        row.sValue = DataUtil.Redact(row.sValue);
                    }
                    if (InList(row.ValCD, new int[] { 5159, 5166, 5169, 6173, 6231, 6122, 6131, 6210, 6231 })) {
                        if (row.sValue.Length > 0) {
                            if (idno.ContainsKey(row.sValue)) {
                                string oldKey = idno[row.sValue].ToString();
                                row.sValue = oldKey;
                            }
                            else {
                                Hashtable newId = DataUtil.NewTin(new string[1] { row.sValue }, 1);
                                idno.Add(row.sValue, newId[row.sValue]);
                                string oldKey = idno[row.sValue].ToString();
                                row.sValue = oldKey;
                            }
                        }
                    }
                }
            }
            #endregion

            #region Data Flush

            // General is always saved first and passed as both arguments; the others are saved
            // only when present with pending changes, in the order Module, Proc, AcctAnal, and the
            // first nonzero result is returned at once, leaving later datasets unsaved.
            _reportProgress.ReportProgress(10);
            DataSet saveDS = _of.General;
            int retval = vdbDataLayer.SaveDataChanges(_fileName, ref saveDS, ref saveDS);
            if (retval != 0) {
                return retval;
            }

            if (_of.Module != null && _of.Module.GetChanges() != null) {
                DataSet saveModuleDS = _of.Module;
                retval = vdbDataLayer.SaveDataChanges(_fileName, ref saveModuleDS, ref saveDS);
                if (retval != 0) {
                    return retval;
                }
            }

            if (_of.Proc != null && _of.Proc.GetChanges() != null) {
                DataSet saveProcDS = _of.Proc;
                retval = vdbDataLayer.SaveDataChanges(_fileName, ref saveProcDS, ref saveDS);
                if (retval != 0) {
                    return retval;
                }
            }

            if (_of.AcctAnal != null && _of.AcctAnal.GetChanges() != null) {
                DataSet savedsAcctAnal = _of.AcctAnal;
                retval = vdbDataLayer.SaveDataChanges(_fileName, ref savedsAcctAnal, ref saveDS);
                if (retval != 0) {
                    return retval;
                }
            }
            _reportProgress.ReportProgress(10);
            #endregion

            return 0;
        }

        #region Helpers

        /// <summary>
        /// Linear membership test through LINQ Contains.
        /// </summary>
        private bool InList(int item, int[] list) {
            return list.Contains(item);
        }
        #endregion
    }
}
