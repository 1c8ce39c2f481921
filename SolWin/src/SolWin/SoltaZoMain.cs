using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using TypedDataSets;
using DataVdb;
using System.Linq;

namespace SolWin
{
    public sealed class SoltaZoMain : IDisposable
    {
        private bool disposed;
        private SoltaZo.IntNetCtrls _IC;
        string _DMIpw = "";
        ResultTables.dtModDataTable _dtMod;
        ResultTables.dtTransDataTable _dttran;

        public SoltaZoMain()
        {
            _IC = new SoltaZo.IntNetCtrls();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void Dispose(bool disposing)
        {
            // The flag makes repeat calls do nothing; no resources are released on either path.
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        ~SoltaZoMain()
        {
            Dispose(false);
        }

        /// <summary>
        /// Run SOL analysis across specified DMI files as defined in the dtFiles DataTable and specify returned types
        /// </summary>
        /// <param name="dtResultModData">DataTable to Contain Modules Analysis Results</param>
        /// <param name="dtResultTransactions">DataTable To Contain Transactions Analysis Results</param>
        /// <param name="dtTaxType">DataTable of Types of Taxes to analy</param>
        /// <param name="dtCycles">DataTable containing cycle dates as supplied from the DMI for which to determine Year and Period from</param>
        /// <param name="dtTranCode">DataTable containing list of transaction codes</param>
        /// <param name="vertFileMeta">location of the transcome/module name data default is n</param>
        /// <param name="dtDMIFileList">DataTable containing DMIFiles with which to consider in the analysis</param>
        /// <returns>Return value indicates go or not Go.  If Neative the number indicates the issue encountered.</returns>
        public int SOLAnalysis(
                ref DataTable dtResultModData,
                ref DataTable dtResultTransactions,
                DataTable dtTaxType,
                DataTable dtCycles,
                DataTable dtTranCode,
                string vertFileMeta,
                ref DataTable dtDMIFileList, object frm
                )
        {
            int retVal = 0;
            // Ensure intial meta data column is present.  does not contain any data for performance reasons
            if (!File.Exists(vertFileMeta)) return -1;

            // CREATE RESULTS DATA TABLES - CLASS VARIABLES WILL BE FED AS RESULTS ARE POPULATED
            CreateResultTables(ref dtResultModData, ref dtResultTransactions);

            // VALIDATE FILES IN DTDMIFILELIST 
            foreach (DataRow row in dtDMIFileList.Rows)
            {
                // Every path is checked before any file is opened, so one missing file (-2) stops
                // the run with no analysis done.
                if (!File.Exists(row["FileName"].ToString()))
                {
                    retVal = -2;
                    break;
                }
            }

            // THIS WILL FORCE A RETURN CODE THAT IS NOT "ZERO" I.E. NOT OK TO RETURN RESULTS
            if (retVal != 0) return retVal;
            List<FileDataAndID> DFL = new List<FileDataAndID>();

            // LOOP THROUGH EACH DMI FILE AND PERFORM ANALYSIS
            foreach (DataRow row in dtDMIFileList.Rows)
            {
                // OPEN THE DMI FILES 
                FileDataAndID TF;
                using (OpenDMIFileForImport OpenDMIFile = new OpenDMIFileForImport(_IC, row["FileName"].ToString()))
                {
                    TF = OpenDMIFile.ProcessOpen();
                    if (TF != null)
                    {
                        DFL.Add(TF);
                    }
                }

                // A LISTED FILE THAT CANNOT BE OPENED GIVES -9 (-8 IS A FILE WITHOUT MODULES)
                if (TF == null) return -9;

                _DMIpw = row["sPW"].ToString().Trim();

                // SET OUR ANALYSIS PARAMS
                int CompCode = (Int32)row["CompCode"];
                int FileCode = (Int32)row["FileCode"];

                string FilePath = row["FileName"].ToString();

                bool blnValidFile = false;

                blnValidFile = TF.module.Module.Count > 0;

                int TRCount = TF.module.Transcript.Count;

                DataRow[] DROK = null;

                DROK = TF.module.Module.Select("JurCD>1");

                // very mildley question this but it is a valid assumption
                bool OKTin = TF.module.TIN.Count > 0;

                if (blnValidFile == false)
                {
                    // Returning here stops the batch part-way, and rows merged for earlier files
                    // stay in dtResultModData and dtResultTransactions.
                    return -8;
                }

                // These must be set before the AATSOLRep below is built over _IC, because the
                // report gets only _IC. _IC is shared across loop passes and calls, so each file
                // overwrites the last one's tables.
                _IC.DMIGeneral = TF.genaral;
                _IC.DMIModule = TF.module;
                _IC.DMIProc = TF.proc;

                // An explicit cast, so a non-null frm that is not a Form throws
                // InvalidCastException.
                _IC.MainFrm = (System.Windows.Forms.Form)frm;

                List<int> ModNoItems = new List<int>();

                // Select() with no filter returns every module row, so all modules in the file are
                // analysed. The cast needs the typed dsModule table behind TF.module.
                foreach (DataRow item in TF.module.Module.Select())
                {
                    TypedDataSets.dsModule.ModuleRow MR = (TypedDataSets.dsModule.ModuleRow)item;

                    ModNoItems.Add(MR.ModNo);
                }



                // Analysis code
                using (SoltaZo.AATSOLRep _AS = new SoltaZo.AATSOLRep(_IC))
                {
                    _AS.ModuleList = ModNoItems;
                    _AS.CompCode = CompCode;
                    _AS.FileCode = FileCode;
                    _AS.RunTool();

                    // The target tables have no primary key, so Merge appends each file's rows
                    // instead of matching them. Columns missing from the target are added.
                    dtResultModData.Merge(_AS.ResultsData.Tables["dtMod"]);
                    dtResultTransactions.Merge(_AS.ResultsData.Tables["dtTrans"]);
                }
            } // EXIT THE LOOPING THROUGH EACH DMI FILE

            return 0;
        }



        /// <summary>
        /// Filled only by SOLRevAnal; SOLAnalysis writes to the tables passed by ref, so this stays
        /// null until SOLRevAnal has run.
        /// </summary>
        public ResultTables.dtModDataTable ModData
        {
            get
            {
                return _dtMod;
            }
        }

        public ResultTables.dtTransDataTable TrnData
        {
            get
            {
                return _dttran;
            }
        }

        /// <summary>
        /// Re-analyses one already-opened file for the given modules. Results go to ModData and
        /// TrnData, not to tables passed in, and the return value is always 0.
        /// </summary>
        public int SOLRevAnal(  FileDataAndID fileData,  
                                TypedDataSets.StaticINData _stat,
                                object frm, int compCode, int fileCode, List<int> Mods)
        {
             // INSTANTIATE THE APP OBJECT AND STORE THE SOURCE TABLES THERE
            SoltaZo.IntNetAppObj _AO = SoltaZo.IntNetAppObj.Instance;
            // The app object is a shared instance, so this static data is seen by every other user
            // of IntNetAppObj.Instance.
            _AO.StaticINData = _stat;

            _IC.DMIGeneral = fileData.genaral;
            _IC.DMIModule = fileData.module;
            _IC.DMIProc = fileData.proc;
            _IC.MainFrm = (Form)frm;

            // New tables on each call, so ModData and TrnData hold only the latest single-file
            // run.
            _dtMod = new ResultTables.dtModDataTable();
            _dttran = new ResultTables.dtTransDataTable();

            using (SoltaZo.AATSOLRep _AS = new SoltaZo.AATSOLRep(_IC))
            {
                _AS.ModuleList = Mods;
                _AS.CompCode = compCode;
                _AS.FileCode = fileCode;
                _AS.RunTool();

                _dtMod.Merge(_AS.ResultsData.Tables["dtMod"]);
                _dttran.Merge(_AS.ResultsData.Tables["dtTrans"]);
            }
            return 0;
        }

        /// <summary>
        /// Column names and types here set the schema the per-file results are merged into; a
        /// column renamed on one side gets added as a separate column.
        /// </summary>
        void CreateResultTables(ref DataTable dtMod, ref DataTable dtTrans)
        {
            dtMod = new DataTable();


            dtMod.Columns.Add("CompCode", Type.GetType("System.Int32"));
            dtMod.Columns.Add("FileCode", Type.GetType("System.Int32"));
            dtMod.Columns.Add("ModNo", Type.GetType("System.Int32"));
            dtMod.Columns.Add("TIN", Type.GetType("System.String"));
            dtMod.Columns.Add("EntityName", Type.GetType("System.String"));
            dtMod.Columns.Add("TaxType", Type.GetType("System.String"));
            dtMod.Columns.Add("Period", Type.GetType("System.Int32"));
            dtMod.Columns.Add("DMIAA", Type.GetType("System.DateTime"));
            dtMod.Columns.Add("TaxStat", Type.GetType("System.String"));
            dtMod.Columns.Add("ASED", Type.GetType("System.DateTime"));
            dtMod.Columns.Add("IRSTax", Type.GetType("System.String"));
            dtMod.Columns.Add("IRSUnder", Type.GetType("System.DateTime"));
            dtMod.Columns.Add("IRSOver", Type.GetType("System.DateTime"));
            dtMod.Columns.Add("UndInter", Type.GetType("System.Double"));
            dtMod.Columns.Add("OverInter", Type.GetType("System.Double"));
            dtMod.Columns.Add("NetPrior", Type.GetType("System.Int32"));
            dtMod.Columns.Add("NetUnder", Type.GetType("System.Double"));
            dtMod.Columns.Add("NetOver", Type.GetType("System.Double"));
            dtMod.Columns.Add("ModComp", Type.GetType("System.Double"));
            dtMod.Columns.Add("LastRun", Type.GetType("System.DateTime"));
            dtMod.Columns.Add("IRSTaxCode", Type.GetType("System.Int32"));
            dtMod.Columns.Add("ASEDGapExists", Type.GetType("System.Boolean"));
            dtMod.Columns.Add("MaxXRefASED", Type.GetType("System.DateTime"));
            dtMod.Columns.Add("UnRevTC42X", Type.GetType("System.Boolean"));
            dtMod.Columns.Add("RetRcvdDate", Type.GetType("System.DateTime"));
            dtMod.Columns.Add("RetDueDate", Type.GetType("System.DateTime"));
            dtMod.Columns.Add("ProcDate", Type.GetType("System.Int32"));
            dtMod.Columns.Add("ASEDExtended", Type.GetType("System.DateTime"));


            dtMod.AcceptChanges();

            dtTrans = new DataTable();

            dtTrans.Columns.Add("CompCode", Type.GetType("System.Int32"));
            dtTrans.Columns.Add("FileCode", Type.GetType("System.Int32"));
            dtTrans.Columns.Add("ModNo", Type.GetType("System.Int32"));
            dtTrans.Columns.Add("TIN", Type.GetType("System.String"));
            dtTrans.Columns.Add("EntityName", Type.GetType("System.String"));
            dtTrans.Columns.Add("TaxType", Type.GetType("System.String"));
            dtTrans.Columns.Add("Period", Type.GetType("System.Int32"));
            dtTrans.Columns.Add("RecTran", Type.GetType("System.Int32"));
            dtTrans.Columns.Add("TypeOU", Type.GetType("System.String"));
            dtTrans.Columns.Add("SOL", Type.GetType("System.DateTime"));
            dtTrans.Columns.Add("Amount", Type.GetType("System.Double"));
            dtTrans.Columns.Add("TranDate", Type.GetType("System.DateTime"));
            dtTrans.Columns.Add("Cycle", Type.GetType("System.DateTime"));
            dtTrans.Columns.Add("TranCode", Type.GetType("System.Int32"));
            dtTrans.Columns.Add("sDesc", Type.GetType("System.String"));
            dtTrans.Columns.Add("SolComment", Type.GetType("System.String"));
            dtTrans.Columns.Add("RefNo", Type.GetType("System.Int32"));
            dtTrans.AcceptChanges();
        }
    }


}
