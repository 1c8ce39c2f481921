/*
 * Runs SOL batch work through AutoProcessSOL and keeps a status message and the last report form
 * for the caller. ProcessSOLData chains startup, a run check, file listing, grid data, file
 * processing when there is something to do, evaluation, saving and report dataset building, and
 * stops at the first failure with a message in RunStatus. RunReport uses the AutoProcessSOL left
 * by the latest call that created one, so such a call must come first. RunSOLREP instead analyses
 * one file's datasets directly, builds report tables and shows them in a WPF viewer that becomes
 * ReportFrm.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SolWin;
using System.IO;
using System.Data;
using ReportingUtils;
using System.Xaml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SOLTrackingPlugInLib;
using DataVdb;

namespace SolWin
{
    public sealed class SOLBatchRun : SOLBatchInterface
    {
        int _lastAutoRun;
        /// <summary>
        /// Set on every failure and on ProcessSOLData's success paths; RunSOLREP and DeleteSOLData
        /// leave it unchanged when they succeed, so it can still hold an older message.
        /// </summary>
        string _runStatus;
        /// <summary>
        /// The form from RunReport or the viewer made in ShowReport; exposed through ReportFrm.
        /// </summary>
        System.Windows.Forms.Form _rpt;
        /// <summary>
        /// Replaced by ProcessSOLData, LastAutoRun, ResetAuto and DeleteSOLData; RunReport uses
        /// whichever instance was set last.
        /// </summary>
        AutoProcessSOL apsol;

        /// <summary>
        /// Returns false when startup fails, when CheckRun says not to run yet, or when a step
        /// returns a nonzero code; returns true after a full run and also when saving leaves no
        /// ModData rows.
        /// </summary>
        public bool ProcessSOLData(int interval)
        {
            
            int iRetVal = 0;
            bool success = true;
            string fileCountStr = "";
            apsol = new AutoProcessSOL(null);

            iRetVal = apsol.StartUp();  //common startup
            if (iRetVal != 0)
            {
                _runStatus = "Error initializing SOL system";
                return false;
            }

            bool Run = apsol.CheckRun(interval);
            if(!Run)
            {
                // With interval 0 a negative run check also resets the auto-run dates.
                if (interval == 0)
                {
                    apsol.ResetAutoRunDates();
                }
                _runStatus = "Not yet";
                return false;
            }

            // An empty common-data path or a missing folder ends the run before any files are
            // listed.
            if (apsol.sCommonData != "" && Directory.Exists(apsol.sCommonData) )
            {
                iRetVal = apsol.ListFiles(apsol.sCommonData);
                if (iRetVal != 0)
                {
                    _runStatus = "Error Load file from path:" + apsol.sCommonData;
                    success = false;
                    return success;
                }
            }
            else
            {
                _runStatus = "Folder (" + apsol.PrevPath + ") does not exist.";
                success = false;
                return success;
            }

            bool bProcFIles = false;

            apsol.GetGridData();
            // fileCountStr names only one count: with files to process, the removed count is left out.
            if (apsol.FilesToProcess > 0 || apsol.FilesToRemove > 0)
            {
                bProcFIles = true;
                if (apsol.FilesToProcess > 0)
                    fileCountStr = "Files to Process: " + apsol.FilesToProcess.ToString();
                else if (apsol.FilesToRemove > 0)
                    fileCountStr = fileCountStr + "Removed Files: " + apsol.FilesToRemove.ToString();
            }

            if (bProcFIles)     // if nothing is there to process then don't reprocess data
            {
                // Skipped when there is nothing to process or remove, so earlier results are not
                // reprocessed; evaluation and saving below still run.
                iRetVal = apsol.ProcessFiles(apsol.sCommonData);
                if (iRetVal != 0)
                {
                    _runStatus = fileCountStr + ". Processing caused error code: " + iRetVal.ToString();
                    success = false;
                    return success;
                }
            }

            // The return value is not checked, so saving always follows.
            apsol.EvaluateSOL("BatchRun", apsol.sCommonData);

            iRetVal = apsol.SaveData(apsol.sCommonData);
            if (iRetVal != 0)
            {
                _runStatus = fileCountStr + ". Saving data caused error code: " + iRetVal.ToString();
                success = false;
                return success;
            }

            // No report data is built in this case, but the run still counts as a success.
            if (apsol.dsVDB.Tables["ModData"].Rows.Count < 1)
            {
                _runStatus = fileCountStr + "No data is currently available for this report.  Please process your data files.";
                return success;
            }

            // When the SOL table exists and ReportFilter returns true nothing is rebuilt and
            // iRetVal still holds SaveData's 0, so the check below passes.
            if (apsol.ds.Tables["SOL"] == null || !apsol.ReportFilter())       // if main datset is null or no Filter then rebuild datasets
            {
                iRetVal = apsol.GetDatasetSOLDMI("Reports", null, null);
            }
            if (iRetVal != 0)
            {
                _runStatus = fileCountStr + ". Getting report data caused error code: " + iRetVal.ToString();
                success = false;
                return success;
            }

            // Example: with 3 files to process the status reads "Files to Process: 3.   Completed
            // at " and the time; with nothing to do fileCountStr is empty and the text starts with
            // ".".
            _runStatus = fileCountStr + ".   Completed at " + DateTime.Now.ToLocalTime().ToString();
            return success;

        }

        /// <summary>
        /// apsol must already be set by one of the methods that create it; before that it is null
        /// and the call throws.
        /// </summary>
        public void RunReport()
        {
            _rpt = apsol.RunReport("DMI Summary");
        }

        public System.Windows.Forms.Form ReportFrm
        {
            get{ 
                return _rpt;
            }
        }

        public string RunStatus
        {
            get{ 
                return _runStatus;
            }
        }

        public int LastAutoRun()
        {
            apsol = new AutoProcessSOL(null);
            // The startup result is ignored here and in ResetAuto.
            apsol.StartUp();

            apsol.CheckRun(0); //simply to set _lastAuto
            return apsol.LastAutoRun;
        }
        
        public int ResetAuto()
        {
            apsol = new AutoProcessSOL(null);
            apsol.StartUp();

            // Dates are reset before CheckRun, so the value returned reflects the reset state.
            apsol.ResetAutoRunDates();
            apsol.CheckRun(0); //simply to set _lastAuto
            return apsol.LastAutoRun;
        }

        /// <summary>
        /// fileData holds the module, general and optional proc datasets in that order and statData
        /// must be a DataSet; runTo and solWindow become the only SOLDates row. Returns false only
        /// when SOLRevAnal fails.
        /// </summary>
        public bool RunSOLREP(object[] fileData, object statData, object frm, DateTime runTo, DateTime solWindow,List<int> Mods)
        {
            bool retVal = true;
            int iRetVal = 0;

            TypedDataSets.StaticINData sData = new TypedDataSets.StaticINData();
            sData.Merge((System.Data.DataSet)statData);

            FileDataAndID fileAndID = new FileDataAndID();
            fileAndID.module = new TypedDataSets.dsModule();
            fileAndID.genaral = new TypedDataSets.dsGeneral();
            fileAndID.proc = new TypedDataSets.dsProc();

            fileAndID.module.Merge((System.Data.DataSet)fileData[0]);
            fileAndID.genaral.Merge((System.Data.DataSet)fileData[1]);
            // Without a third dataset proc stays an empty dsProc.
            if (fileData[2] != null)
                fileAndID.proc.Merge((System.Data.DataSet)fileData[2]);

            ResultTables rs = new ResultTables();

            using (SoltaZoMain sol = new SoltaZoMain())
            {
                iRetVal = sol.SOLRevAnal(fileAndID, sData, frm, 1, 1, Mods);
                if (iRetVal != 0)
                {
                    _runStatus = "Error procesing SOL data" + iRetVal.ToString();
                    retVal = false;
                    return retVal;
                }

                // Results are copied out inside the using block, before sol is disposed.
                rs.dtMod.Merge(sol.ModData);
                rs.dtTrans.Merge(sol.TrnData);
            }

            rs.SOLDates.AddSOLDatesRow(runTo, solWindow);

            rs.dtMod.TableName = "ModData";
            // CompName is added when absent and every row in both tables is stamped with the
            // ClientName of the first FileInfo row, so FileInfo needs at least one row.
            if (!rs.dtMod.Columns.Contains("CompName"))
                rs.dtMod.Columns.Add("CompName", Type.GetType("System.String"));
            foreach (DataRow dr in rs.dtMod.Rows)
            {
                dr["CompName"] = fileAndID.genaral.FileInfo[0].ClientName;
            }
            rs.dtTrans.TableName = "Transactions";
            if (!rs.dtTrans.Columns.Contains("CompName"))
                rs.dtTrans.Columns.Add("CompName", Type.GetType("System.String"));
            foreach (DataRow dr in rs.dtTrans.Rows)
            {
                dr["CompName"] = fileAndID.genaral.FileInfo[0].ClientName;
            }

            DataSet vdst = new DataSet();
            using (DataProcess dp = new DataProcess())
            {
                //date from / date to does not matter since we do not do planning unit
                vdst = dp.ProcessTables(rs.dtMod, rs.dtTrans, rs.SOLDates[0].DateFrom, rs.SOLDates[0].DateTo, new DateTime(1998, 07, 22));
            }

            crGenerator cr = new crGenerator();
            // Fills vdst in place through the ref parameter; it must end up with a SOL table for
            // the filtering below.
            cr.processData_SOL_DMI(ref vdst);

            string Report = "SOL";
            string file = Application.StartupPath.ToString() + @"\Reports\SOL DMI_01.rpt";

            string expression;
            expression = " FileCode =  '1'";

            DataView dv;

            DataSet rpt = new DataSet();
            // rpt is a copy of every table, but its SOL table is emptied and refilled with only
            // the rows whose FileCode is '1'; other tables keep all rows.
            rpt = vdst.Copy();


            rpt.Tables["SOL"].Clear();

            dv = new DataView(vdst.Tables["SOL"], expression, "", DataViewRowState.CurrentRows);
            rpt.Tables["SOL"].Merge(dv.ToTable());

            crGenerator getRep = new crGenerator();
            // getReport fills the Hdr and Det tables read next.
            getRep.getReport(ref rpt, Report, file, true);

            DataTable Hdr = getRep.Hdr;
            Hdr.Rows[0]["RevRun"] = true;
            // hdrX keeps the header text as it was before the client name is appended on a new
            // line.
            string hdrX = Hdr.Rows[0]["Hdr1"].ToString();
            Hdr.Rows[0]["Hdr1"] = Hdr.Rows[0]["Hdr1"] + "\n" + fileAndID.genaral.FileInfo[0].ClientName;

            DataTable Det = getRep.Det;
            Det.PrimaryKey = null;

            ShowReport(Det, Hdr, file, hdrX);

            return retVal;
        }

        // Kept apart from RunSOLREP so that the analysis and report data are made where WPF cannot
        // be loaded (Mono): the viewer's type is needed only when this method runs.
        private void ShowReport(DataTable Det, DataTable Hdr, string file, string hdrX)
        {
            // Placed before RunIt, and kept in _rpt so ReportFrm returns the viewer.
            WPFRptViewer rw = new WPFRptViewer(Det, Hdr, file, hdrX);
            ReportPos.Place(rw);
            rw.RunIt();
            _rpt = rw;
        }

        /// <summary>
        /// Runs startup, file listing, deletion and save in order; after startup a failure does not
        /// return at once but skips the later steps, sets RunStatus and makes the result false.
        /// Unlike ProcessSOLData, the common-data folder is not checked first.
        /// </summary>
        public bool DeleteSOLData(string filePath)
        {
            int iRetVal = 0;
            bool success = true;

            apsol = new AutoProcessSOL(null);
            iRetVal = apsol.StartUp();  //common startup
            if (iRetVal != 0)
            {

                _runStatus = "Error initializing SOL system";
                return false;
            }

            iRetVal = apsol.ListFiles(apsol.sCommonData);
            if (iRetVal != 0)
            {
                _runStatus = "Error Load file from path:" + apsol.sCommonData;
                success = false;
            }
            else
            {
                // delete data
                bool retval = apsol.DeleteSOLFileData(filePath);
                if (!retval)
                {
                    _runStatus = "Error Deleting File Data: " + filePath;
                    success = false;
                }
                else
                {

                    // Saving happens only after a successful delete, so the removal is stored.
                    iRetVal = apsol.SaveData(apsol.sCommonData);
                    if (iRetVal != 0)
                    {
                        _runStatus = "Saving SOL data caused error code: " + iRetVal.ToString();
                        success = false;
                    }
                }
            }

            return success;
        }

    }
}
