/*
 * Maintains the recent-data-file list behind the CurrentDataFileCtrl, whose events are wired to
 * the handlers here for listing, selecting and deleting data files. The list is kept as
 * StartupData rows in _ind.Startup, keyed by item type 5, "recentFile" and the path, and ordered
 * by ItemSortOrder. Each change is written to IntNetStartup.dat through UpdateIndexedTable, where
 * a nonzero code means failure. Deleting a file also clears its saved results and INLocalRW rows,
 * then opens the lowest-ordered remaining file or blanks the main window. Selecting a file moves
 * it to the front of the order, and a file that cannot be found is dropped from the list.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Microsoft.Win32;
using IxdaRix;
using DMICustomMessageBox;
using DataVdb;
using TypedDataSets;
using AutoUpdate;
using InterestNetSingleton;
using InterestNet.Properties;

namespace InterestNet
{
    public sealed partial class FormNav
    {

        #region CurrentDataFile Methods
        /// <summary>
        /// Handles the control's DeleteFile event and returns true only when the file is gone from
        /// disk and the startup list is saved. It does nothing and returns false when the path does
        /// not exist, when more than one window matches, or when the user answers No. Any exception
        /// after confirmation is traced, shown, and turned into a false result.
        /// </summary>
        private bool CurrentDataFile_DeleteFile(string path)
        {
            bool deleted = false;
            if (File.Exists(path))
            {
                //  first check to see the file is open.  If so we need to close it first...
                int openForms = 0;
                // Each window whose FileName contains the current data file's path is counted. One
                // match is the window in use, so only a count above one blocks the delete.
                foreach (Mainform2 childForm in MultiSDIApplication.Application.formCollection)
                {
                    if(childForm.FileName.Contains(_IC.CurrentDataFile.FilePath))
                        openForms++;
                }
                if (openForms > 1)
                {
                    //  if so, return with message
                    MessageBox.Show("File is open by another instance of InterestNet and cannot be deleted. " + path, "Delete Failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return(false);
                }
                if (DialogResult.Yes == MessageBox.Show("Are you sure you want to delete " + path, "Delete File", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    try
                    {
                        // SOL data is cleared only when a batch interface has been set up.
                        if (_ind.BatchSOLInterface != null)
                        {
                            _ind.BatchSOLInterface.DeleteSOLData(path);
                        }

                        //  if this is a BB file we need to do some extra stuff
                        using (ComputeResultsControl pc = new ComputeResultsControl(_IC))
                        {
                            // Saved results are keyed by the identifier in the first FileInfo row
                            // of the loaded DMIGeneral data.
                            pc.Identifier = _IC.DMIGeneral.FileInfo[0].Identifier;
                            pc.ClearSavedResults();
                        }

                        //  remove the records for this file (from IndNetLclRW.mdb)
                        if (_ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.DMIGeneral.FileInfo[0].Identifier) != null)
                        {
                            _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.DMIGeneral.FileInfo[0].Identifier).Delete();
                            //  remove NetMods rows
                            foreach(DataRow drNet in _ind.INLocalRW.NetMods.Select("Identifier = " + _IC.DMIGeneral.FileInfo[0].Identifier.ToString()))
                            {
                                dsLocalRW.NetModsRow dr = (dsLocalRW.NetModsRow)drNet;
                                dr.Delete();
                            }
                            _ind.INLocalRW.FileNumbers.FindByIdentifier(_IC.DMIGeneral.FileInfo[0].Identifier).Delete();

                            //  get database ready for update
                            DataSet ds = _ind.INLocalRW;
                            // The three tables are saved one after another. A failure returns
                            // false before File.Delete, so the file stays on disk, but any table
                            // saved before the failure keeps its changes.
                            using (UpdateIndexedTable udt = new UpdateIndexedTable(_ind.SysData + @"\INLocalRW.dat", ds, "FileDefaults"))
                            {
                                int ProcessingCode = udt.Update(vdbDataLayer.IRPW, vdbDataLayer.OIRPW);
                                if (ProcessingCode != 0)
                                {
                                    DMIMessageBox.Show(@"An error occurred in saving to local database file.  Please contact Support for assistance and provide the following error code: " + ProcessingCode.ToString(), "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return false;
                                }
                            }
                            using (UpdateIndexedTable udt = new UpdateIndexedTable(_ind.SysData + @"\INLocalRW.dat", ds, "NetMods"))
                            {
                                int ProcessingCode = udt.Update(vdbDataLayer.IRPW, vdbDataLayer.OIRPW);
                                if (ProcessingCode != 0)
                                {
                                    DMIMessageBox.Show(@"An error occurred in saving to local database file.  Please contact Support for assistance and provide the following error code: " + ProcessingCode.ToString(), "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return false;
                                }
                            }
                            using (UpdateIndexedTable udt = new UpdateIndexedTable(_ind.SysData + @"\INLocalRW.dat", ds, "FileNumbers"))
                            {
                                int ProcessingCode = udt.Update(vdbDataLayer.IRPW, vdbDataLayer.OIRPW);
                                if (ProcessingCode != 0)
                                {
                                    DMIMessageBox.Show(@"An error occurred in saving to local database file.  Please contact Support for assistance and provide the following error code: " + ProcessingCode.ToString(), "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return false;
                                }
                            }
                            // ds is the same INLocalRW set obtained above; it is stored back under
                            // its typed form.
                            _ind.INLocalRW = (dsLocalRW)ds;
                        }
                        //  now delete the file
                        File.Delete(path);

                        //  remove the file from the recent file list
                        if (_ind.Startup.Tables["StartupData"].Rows.Contains(new object[] { 5, "recentFile", path }))
                            _ind.Startup.Tables["StartupData"].Rows.Find(new object[] { 5, "recentFile", path }).Delete();
                        deleted = true;
                        //  remove from Startup Database
                        if (deleted)
                        {
                            // The startup save runs only after the file itself is gone.
                            // AcceptChanges follows only a zero code, so the pending delete is
                            // kept if the save fails.
                            DataSet ds = (DataSet)_ind.Startup;
                            int ProcessingCode = 0;
                            using (UpdateIndexedTable udt = new UpdateIndexedTable(_ind.SysData + @"\IntNetStartup.dat", ds, "StartupData"))
                            {
                                ProcessingCode = udt.Update(vdbDataLayer.IRPW, vdbDataLayer.BCPW);
                            }
                            if (ProcessingCode != 0)
                            {
                                MessageBox.Show("Error removing updating system startup data.  Please call Support.", "Startup Database Error");
                                return false;
                            }
                            _ind.Startup.AcceptChanges();
                        }
                        //  check to see how many files are left
                        if (_ind.Startup.StartupData.Select("ItemType=5", "ItemSortOrder").Length > 0)
                        {
                            //  select the next most recent file
                            string nextFile = _ind.Startup.StartupData.Select("ItemType=5", "ItemSortOrder")[0]["ItemData"].ToString();

                            _IC.CurrentDataFile.FilePath = nextFile;
                            int ProcessingCode = 0;
                            string _filePath = _IC.CurrentDataFile.FilePath;
                            Mainform2.CreateTopLevelWindow(ref _filePath, true, _IC.MainFrm, out ProcessingCode);
                        }
                        else
                        {// no reports - clear forms
                            int ProcessingCode = 0;
                            string _filePath = _IC.CurrentDataFile.FilePath;
                            Mainform2.CreateTopLevelWindow(ref _filePath, true, _IC.MainFrm, out ProcessingCode);
                            _IC.CurrentDataFile.FilePath = "";
                            _IC.MainFrm.FileName = "";
                            _IC.MainFrm.Text = "InterestNet ";

                            _IC.DMIGeneral = null;
                            _IC.DMIModule = null;

                            // A nonzero NVersion turns the Easy Interest menu setting off once no
                            // file remains.
                            if (_ind.NVersion > 0)
                            {
                                _IC.MainformMenu.SetForEasyInterest(false);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        DataUtil.TraceWrite(e);
                        DMIMessageBox.Show(_IC.MainFrm,
                                       "Unable to delete file "
                                       + path
                                       + " Exception Message: " + e.Message,
                                       "File Delete",
                                       MessageBoxButtons.OK
                                       , MessageBoxIcon.Error);
                        deleted = false;
                    }
                }
            }
            return deleted;
        }
        /// <summary>
        /// Builds the table the control lists: one row per existing recent file, with ItemData,
        /// FileName and ItemSortOrder, keyed by ItemData, plus any open file missing from the list.
        /// curr returns the current path so the caller can mark it.
        /// </summary>
        private DataTable CurrentDataFile_GetFiles(out string curr)
        {
            // Set when any stored row is removed or an open file is added; it decides whether the
            // startup data is saved at the end.
            bool deleted = false;
            curr = _IC.CurrentDataFile.FilePath;

            //  filter out only the files from the recent files group and make a copy in heap memory
            Startup.StartupDataDataTable startupData = new Startup.StartupDataDataTable();
            // The merge copies the startup rows into a separate table, so the loop below can edit
            // and delete list rows without touching the shared table. Only the explicit Find and
            // Delete calls change the shared table.
            startupData.Merge(_ind.Startup.StartupData);
            startupData.AcceptChanges();
            int count = 0;
            // Compute counts ItemDesc values over rows that are both type 5 and "recentFile".
            // NoFileSelected is true exactly when that count is zero.
            count = Convert.ToInt32(startupData.Compute("count(ItemDesc)","ItemType=5 and ItemDesc = 'recentFile'"));

            if (count == 0)
            {
                _ind.NoFileSelected = true;
            }
            else 
            {
                _ind.NoFileSelected = false;
            }
            Console.WriteLine("Set NoFileSelected " + (_ind.NoFileSelected ? "true" : "false"));
            Startup.StartupDataDataTable dtItems = new Startup.StartupDataDataTable();
            // The projection keeps the four StartupData columns in sort order so its result can
            // merge into a table with the same schema.
            var fh_row = (from fhrow in startupData
                          where fhrow.ItemType == 5
                         && fhrow.ItemDesc == "recentFile"
                          orderby fhrow.ItemSortOrder

                          select new
                          {
                              fhrow.ItemType,
                              fhrow.ItemDesc,
                              fhrow.ItemSortOrder,
                              fhrow.ItemData

                          });
            // With no matching rows the merge is skipped, and dtItems stays empty but still has
            // its schema.
            if (fh_row.Count() > 0)
            {
                using (LinqHelper lp = new LinqHelper())
                {
                    dtItems.Merge(lp.LINQToDataTable(fh_row));
                }
            }

            // add additional column and assign only file name to it
            dtItems.Columns.Add("FileName", typeof(System.String));
            // AcceptChanges marks the merged rows Unchanged, so Delete in the loop only flags a
            // row instead of removing it. The enumeration can therefore continue safely.
            dtItems.AcceptChanges();

            foreach (Startup.StartupDataRow row in dtItems)
            {                    
                // A path that is missing, or outside the IRS data path when licensed, is dropped
                // from both the copy and the shared startup table.
                if (CheckFilePath(row.ItemData))
                {                        
                    row["FileName"] = Path.GetFileName(row.ItemData);
                }                
                else
                {
                    //  file no longer exists - remove it from the startup file    

                    if (_ind.Startup.StartupData.FindByItemTypeItemDescItemData(5, "recentFile", row.ItemData) != null)
                        _ind.Startup.StartupData.FindByItemTypeItemDescItemData(5, "recentFile", row.ItemData).Delete();

                    row.Delete();
                    deleted = true;
                }
            }
            if (deleted)
            {
                // Committing removes the rows flagged above, so they do not reach the view.
                dtItems.AcceptChanges();
            }

            // The CurrentRows view skips deleted rows. ToTable with distinct true keeps one row
            // per ItemData, FileName and ItemSortOrder combination.
            DataView dv = new DataView(dtItems, "", "",
                                DataViewRowState.CurrentRows);
            DataTable newDT = dv.ToTable("dt", true, "ItemData", "FileName", "ItemSortOrder");
            // ItemData is unique among type-5 "recentFile" rows because it is part of the
            // three-part key, so it can be the primary key. That key lets Rows.Contains test an
            // open window's path below.
            newDT.PrimaryKey = new DataColumn[] { newDT.Columns["ItemData"] };
            
            // Open files that are not listed are numbered after the stored count. For example,
            // with 3 recent files the first added window gets 4 and the next gets 5.
            int i = count + 1;
            //  check the open forms against this list of files - if they do not exist, add them to the list
            Mainform2 openForm;
            foreach (Form child in Application.OpenForms)
            {
                //  if the tag is null the file is valid and can be opened - only exaluate the tags because they are only set when a project is opened 
                if (child is Mainform2)
                {
                    openForm = (Mainform2)child;
                    // A window is added only when it has a non-empty FileName that exists on disk
                    // and is not already listed. These rows go only into the returned table, but
                    // the flag still causes the startup table to be saved.
                    if (openForm.FileName != null && openForm.FileName.Length > 0 && !newDT.Rows.Contains(openForm.FileName) && File.Exists(openForm.FileName))
                    {
                        newDT.Rows.Add(openForm.FileName, Path.GetFileName(openForm.FileName), i);
                        i++;
                        deleted = true;
                    }
                }
            }
            
                //  if records were removed, update the startup file
                if (deleted)
                {
                    // A failed save is reported, but the list is still returned.
                    int ProcessingCode = 0;
                    using (UpdateIndexedTable udt = new UpdateIndexedTable(_ind.SysData + @"\IntNetStartup.dat",
                                                                            _ind.Startup, "StartupData"))
                    {
                        ProcessingCode = udt.Update(vdbDataLayer.IRPW, vdbDataLayer.BCPW);
                    }
                    if (ProcessingCode != 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm,
                                       "Error updating Startup Database, please call Support.  Error code: " + ProcessingCode,
                                       "Startup Data Error",
                                       MessageBoxButtons.OK
                                       , MessageBoxIcon.Error);
                    }
                }
                return newDT;
            
        }
        /// <summary>
        /// A file must exist; when either IRS feature is licensed it must also lie beneath
        /// IRSDataPath, ignoring case.
        /// </summary>
        private bool CheckFilePath(string file)
        {
            if (!File.Exists(file))
                return false;
            if (_ind.Features.Contains(IntNetAppSingleton.intFeatures.IRS) ||
                    _ind.Features.Contains(IntNetAppSingleton.intFeatures.IRSVU))
            {
                //  due to multi/division licensing we also have to check that the file is in the allowable path
                if (!_ind.InIRSDataPath(file))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Opens the chosen file and passes the window's processing code back through
        /// processingcode. Only -1 returns false, after the file is removed from the list; any
        /// other code continues with reordering and a true result.
        /// </summary>
        private bool CurrentDataFile_SelectFile(string filename, out int processingcode)
        {
            int ProcessingCode = 0;
            Mainform2.CreateTopLevelWindow(ref filename, true, _IC.MainFrm, out ProcessingCode);
            //  let the caller know if there was a problem so it can stay at its current file
            processingcode = ProcessingCode;
            // A code of -1 means the file was missing. RemoveFileFromList then opens the next file
            // itself, so nothing further is done here.
            if (ProcessingCode == -1)
            {
                //  if the file is missing - remove it from the list and return
                RemoveFileFromList(filename);
                return false;
            }
            //  update the sort numbers to show the new selection
            _ind.Startup.StartupData.FindByItemTypeItemDescItemData(5, "recentFile", filename).ItemSortOrder = 0;
            //  update all the  files
            int i = 0;
            foreach (DataRow dr in _ind.Startup.StartupData.Select("ItemType=5", "ItemSortOrder"))
            {
                Startup.StartupDataRow fh = (Startup.StartupDataRow)dr;
                i++;
                fh.ItemSortOrder = i;
            }
            //  update the Startup Database
            int result = 0;
            using (UpdateIndexedTable udt = new UpdateIndexedTable(_ind.SysData + @"\IntNetStartup.dat",
                                                                    _ind.Startup, "StartupData"))
            {
                // A failed save is only reported, and the method still returns true.
                result = udt.Update(vdbDataLayer.IRPW, vdbDataLayer.BCPW);
            }
            if (result != 0)
            {
                DMIMessageBox.Show(_IC.MainFrm,
                               "Error updating Startup Database, please call Support.  Error code: " + result,
                               "Data Error",
                               MessageBoxButtons.OK
                               , MessageBoxIcon.Error);
            }
            return true;
        }

        /// <summary>
        /// Drops fileName from the recent list, saves IntNetStartup.dat, and then opens the
        /// lowest-ordered remaining file or clears the main window when none is left.
        /// </summary>
        private void RemoveFileFromList(string fileName)
        {
            //  file no longer exists - remove it from the lists
            if (_ind.Startup.Tables["StartupData"].Rows.Contains(new object[] { 5, "recentFile", fileName }))
                _ind.Startup.Tables["StartupData"].Rows.Find(new object[] { 5, "recentFile", fileName }).Delete();
            int result = 0;
            using (UpdateIndexedTable udt = new UpdateIndexedTable(_ind.SysData + @"\IntNetStartup.dat",
                                                                    _ind.Startup, "StartupData"))
            {
                result = udt.Update(vdbDataLayer.IRPW, vdbDataLayer.BCPW);
            }
            if (result != 0)
            {
                DMIMessageBox.Show(_IC.MainFrm,
                               "Error updating Startup Database, please call Support.  Error code: " + result,
                               "Data Error",
                               MessageBoxButtons.OK
                               , MessageBoxIcon.Error);
            }

            // AcceptChanges runs whether the save succeeded or failed, so the in-memory list no
            // longer shows the file either way.
            _ind.Startup.AcceptChanges();
            //  check to see how many files are left
            if (_ind.Startup.StartupData.Select("ItemType=5", "ItemSortOrder").Length > 0)
            {
                //  select the next most recent file
                string nextFile = _ind.Startup.StartupData.Select("ItemType=5", "ItemSortOrder")[0]["ItemData"].ToString();
                _IC.CurrentDataFile.FilePath = nextFile;
                int ProcessingCode = 0;
                string _filePath = _IC.CurrentDataFile.FilePath;
                Mainform2.CreateTopLevelWindow(ref _filePath, true, _IC.MainFrm, out ProcessingCode);
            }
            else
            {// no reports - clear forms
                // Every recent file is gone. The window is re-created for the current path, then
                // the path and caption are cleared.
                int ProcessingCode = 0;
                string _filePath = _IC.CurrentDataFile.FilePath;
                Mainform2.CreateTopLevelWindow(ref _filePath, true, _IC.MainFrm, out ProcessingCode);
                _IC.CurrentDataFile.FilePath = "";
                _IC.MainFrm.FileName = "";
                _IC.MainFrm.Text = "InterestNet ";
            }
        }
        /// <summary>
        /// Creates the file list control in the right-hand panel and binds each of its events to
        /// the matching handler in this class. All handlers are attached before the control is made
        /// visible, and the control is placed at an offset equal to its lblSizer label's width and
        /// height.
        /// </summary>
        private void CurrentDataFileInitialization()
        {
            _IC.CurrentDataFile = new CurrentDataFileCtrl();
            _IC.MainFrm.pnlRight.Controls.Add(_IC.CurrentDataFile);
            _IC.CurrentDataFile.OpenFile += CurrentDataFile_OpenFile;
            _IC.CurrentDataFile.AddFile += CurrentDataFile_AddFile;
            _IC.CurrentDataFile.EditFile += CurrentDataFile_EditFile;
            _IC.CurrentDataFile.CopyFile += CurrentDataFile_CopyFile;
            _IC.CurrentDataFile.DeleteFile += CurrentDataFile_DeleteFile;
            _IC.CurrentDataFile.GetFiles += CurrentDataFile_GetFiles;
            _IC.CurrentDataFile.SelectFile += CurrentDataFile_SelectFile;
            _IC.CurrentDataFile.Location = new Point(_IC.CurrentDataFile.lblSizer.Width, _IC.CurrentDataFile.lblSizer.Height);
            _IC.CurrentDataFile.Visible = true;
        }
        #endregion


        /// <summary>
        /// Gets and sets the option control currently held in _cOC; the setter simply replaces the
        /// stored reference with the new value.
        /// </summary>
        private UserControl currentOptionControl
        {
            get
            {
                return _cOC;
            }
            set
            {
                _cOC = null;
                _cOC = value;
            }
        }


    }


}
