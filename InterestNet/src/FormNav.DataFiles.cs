using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using VB = Microsoft.VisualBasic;
using System.Windows.Forms;
using System.Data;
using System.IO;
using DataVdb;
using QUAMERACustomMessageBox;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using System.Linq;
using System.Data.Common;

namespace InterestNet
{
    /// <summary>
    /// Opens data files and runs the file maintenance dialogs. It works on the shared application
    /// object (_ind) and the current file's control set (_IC), which an open may replace.
    /// </summary>
    public sealed partial class FormNav
    {

        /// <summary>
        /// Opens FileName and prepares it for use. Returns 0 on success. Returns -5 when the path
        /// is outside the user data path or no file passes the password check, and -6 or -7 when
        /// the backup folder cannot be created or filled. Any other nonzero value comes from the
        /// open or the last-user save. FileName is by ref because a failed password check can swap
        /// in another recent file.
        /// </summary>
        public int ProcessDatafile(ref string FileName)
        {
            int retVal;
            

            bool fileConverted = false;
            // Validate the file path to make sure an RENDANOR user is only opening a file
            // in their data directory.
            if (_ind.Features.Contains(102) || _ind.Features.Contains(104)) // FileOpenAnyLocation   FileOpenAnyLocationMI
            {
                // The match ignores case and needs the file to lie beneath the data path.
                if (_ind.InIRSDataPath(FileName) == false)
                {
                    QUAMERAMessageBox.Show(_IC.MainFrm, "The selected data path: \n\n" + FileName.ToUpper() +
                        "\n\ndoes not reside in the default user data path: \n\n    '" + _ind.IRSDataPath.ToUpper() +
                        "'\n\nRENDANOR users can only open data files that reside in their user data path.", "Data Path Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    // This returns before anything is loaded, so the previous search results are
                    // kept.
                    return -5;
                }
            }
            // FileOpenAnyLocation
            // reset the search results table.
            _IC.SearchHolder = null;

            bool reloadFile = true;
            // One pass is normal. Another pass runs only when the password check fails and some
            // other recent file, not yet asked for, can be tried instead.
            System.Collections.Generic.List<string> askedFiles = new System.Collections.Generic.List<string>();
            while (reloadFile)
            {
                // Cleared at the top so that only the password branch below can start another
                // pass.
                reloadFile = false;

                // process this data file open
                using (OpenDMIFile openFile = new OpenDMIFile(_IC, FileName))
                {
                    // ConvertVerticalFile is true only while CurrentDataFile_OpenFile is creating
                    // a window. Other opens pass false.
                    openFile.ConvertVertical = ConvertVerticalFile;
                    openFile.ProcessOpen();

                    // The using block still disposes openFile on this early return.
                    if (openFile.ErrorCode != 0)
                        return openFile.ErrorCode;

                    // The open may hand back a different control set. Every later read of _IC must
                    // come after this line.
                    _IC = openFile._IC;

                    // Add easy interest menu option.
                    if (_IC.DMIGeneral.FileInfo[0].EasyInterestFile == 1 && _ind.NVersion > 0)
                    {
                        _IC.MainformMenu.SetForEasyInterest(true);
                    }
                    else if (_ind.NVersion > 0)
                    {
                        _IC.MainformMenu.SetForEasyInterest(false);
                    }

                    fileConverted = openFile.FileConverted;
                }

                // sometime penalty percenets or waivers are null
                // need to make sure no empty SDI such as transeq formula start year
                TurnOnPenaltyFlages(-1);

                _IC.CurrentDataFile.FilePath = FileName;

                // An empty PSecW means the file has no password, so no dialog is shown.
                _IC.CurrentDataFile.PasswordCheckPassed = _IC.DMIGeneral.FileInfo[0].PSecW.Length == 0;
                _IC.CurrentFileID = Convert.ToInt32(_IC.DMIGeneral.FileInfo.Rows[0]["Identifier"]);

                if (!_IC.CurrentDataFile.PasswordCheckPassed)
                {

                    using (PasswordProtectFileFrm f = new PasswordProtectFileFrm(_IC, PasswordMode.Enter))
                    {
                        // Appends to whatever text the form already holds in FileName.
                        f.FileName += System.IO.Path.GetFileName(_IC.CurrentDataFile.FilePath);
                        f.ShowDialog(_IC.MainFrm);
                    }

                    // After the dialog is finished, if the password check did not pass, then we want to unload the file.
                    if (!_IC.CurrentDataFile.PasswordCheckPassed)
                    {
                        // 31760 Before we unload the file, we need to check if there are any more in our recent file list.
                        // If so, then we open the next one.
                        askedFiles.Add(_IC.CurrentDataFile.FilePath);
                        foreach (TypedDataSets.Startup.StartupDataRow drowTemp in _ind.Startup.StartupData.Select("ItemType=5", "ItemSortOrder"))
                        {
                            // this file and any asked for before it in this open are known to have a bad password,
                            // so skip them and go through the list; no file is asked for twice.
                            if (!askedFiles.Contains(drowTemp.ItemData))
                            {
                                // Writes back through the ref parameter, so the caller sees the
                                // replacement path.
                                FileName = drowTemp.ItemData;
                                reloadFile = true;
                                break;
                            }
                        }

                        // if the file still has not passed the password check, unload the file.
                        if (!reloadFile && !_IC.CurrentDataFile.PasswordCheckPassed)
                        {
                            // Clearing the path leaves no file current. -5 is the same code as a
                            // path rejection.
                            _IC.CurrentDataFile.FilePath = "";
                            return -5;
                        }
                    }
                }

                // Check the LastUser and clear the saved results if the last user is not the same
                // as the current user. We want to maintain a strict saved results by user listing. 
                // This will help prevent certain pitfalls. For example, if there are no saved results
                // and the last user opens the file and saves results, the file will have a HasSavedResults 
                // flag as true until the FileManager updates it at the next open of the file (or the 
                // current user calls it). If the last user opens the file for query only mode the 
                // FileManager will show they have saved results, but the saved results tables will 
                // reflect no results.
                string currentUser = _ind.Startup.StartupData.Select("ItemType=1 and ItemDesc='IDCode'")[0]["ItemData"].ToString();
                // This runs after the password check, and not for a file that failed it (another
                // recent file is then tried in the next pass).
                if (!reloadFile && _IC.DMIGeneral.FileInfo[0].LastUser != currentUser)
                {
                    // We clear the results for this file if we are not in easy interest file mode. 
                    // In easy interest file mode, we want to keep the saved results.
                    if (_IC.DMIGeneral.FileInfo[0].EasyInterestFile == 0)
                    {
                        using (ComputeResultsControl computeResCtrl = new ComputeResultsControl(_IC))
                        {
                            computeResCtrl.Identifier = Convert.ToInt32(_IC.DMIGeneral.FileInfo.Rows[0]["Identifier"]);
                            computeResCtrl.ClearSavedResults();
                        }
                    }

                    // The new last user is set in memory first and is then written to the FileInfo
                    // table only.
                    _IC.DMIGeneral.FileInfo[0].LastUser = currentUser;
                    DataSet dsOld = _IC.DMIGeneral;
                    DataSet dsNew = _IC.DMIGeneral;
                    retVal = DataVdb.vdbDataLayer.SaveDataChanges(FileName, ref dsOld, ref dsNew, "FileInfo");
                    if (retVal != 0)
                    {
                        QUAMERAMessageBox.Show(_IC.MainFrm, "Error updating last user code, please call Support.  Error code: " + retVal, "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        // The open stops here, with CurrentDataFile.FilePath already set.
                        return retVal;
                    }
                }
            }

            // Update the Custom Tables Interest Computation Type and the IntNetBulkData Database if legacy 77/85 conversion.
            SyncCustomInterestTables(fileConverted);

            //-------------------------------------
            //Licensing Logic
            //-------------------------------------
            using(var lcns = new NettingLicControl(_IC))
            {
                // Licensing is updated before the backup, which only runs once the file, password
                // and licence are settled.
                lcns.UpdateLicensedTINs();
            }
            //------------------------------------- end licensing code

            //-------------------------------------
            // Executing the backup copy shall be done at this point of processing. Preceeding is where the 
            // logic determines the data file being opened and sequsestered, file exists, good password, licensing confirmation
            // Why? Because we backup after we know the user has valid licensing. There have been cases where tech suport deleted
            // the RendaNor License and re-add caused issues which led to more work that could have been avoided.
            //
            //-------------------------------------

            int backupSuccess = 0;

            // The backup step and the recent-file update run only after every check above has
            // passed.
            if (_ind.DMIBackups)
            {
                #region ICR Based Backup specifics
                //BackUpProcess begin
                string backupLocation = _ind.INLocalRW.FileBackupLocation.FindByOptionCode(1040).Location;

                // The backup folder is copied once, from SysData to My Documents. This happens
                // only when the backup location is My Documents, the SysData folder exists and the
                // destination does not. Once the destination exists, this block is skipped on
                // later opens.
                if(backupLocation == System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) && System.IO.Directory.Exists(_ind.SysData+ "\\DMIfileBackups") && !System.IO.Directory.Exists(backupLocation +"\\DMIfileBackups"))
                {
                    // Create DMIfileBackups Folder in My Documents
                    try
                    {
                        System.IO.Directory.CreateDirectory(backupLocation + "\\DMIfileBackups");
                    }
                    catch (System.Exception eQuameraBack)
                    {
                        DataUtil.TraceWrite(eQuameraBack);
                        // The file is already loaded at this point, but the recent-file list is
                        // not updated on this return.
                        return -6;
                    }

                   try
                    {
                        string[] backupFiles = System.IO.Directory.GetFiles(_ind.SysData + "\\DMIfileBackups");

                        // Copy backup log file in to My Documents\DMIfileBackups folder
                        foreach (string backupFile in backupFiles)
                        {
                            string fileName = System.IO.Path.GetFileName(backupFile);
                            string destFile = System.IO.Path.Combine(backupLocation + "\\DMIfileBackups", fileName);
                            // Overwrites same-named files in the destination.
                            System.IO.File.Copy(backupFile, destFile, true);
                        }
                    }
                    catch (System.Exception eQuameraBack)
                    {
                        DataUtil.TraceWrite(eQuameraBack);
                        return -7;
                    }
                }
                
                backupSuccess = BackUps.DoDMIBackUps(_IC.CurrentDataFile.FilePath, backupLocation, _IC.MainFrm);
                if (backupSuccess == -1)
                {
                    // Only a -1 result zeroes option 1040. Other results leave it unchanged.
                    _ind.INLocalRW.SystemOptions.FindByOptionCode(1040).OptionValue = 0;
                }

                //BackUpProcess end
                #endregion
            }

            //-------------------------------------
            // Recording the file opend in the Users recently opened file list.
            //    if it exists move it to org 1 otherwise add it 
            //------------------------------------- 
            if (_ind.Startup.StartupData.FindByItemTypeItemDescItemData(5, "recentFile", _IC.CurrentDataFile.FilePath) == null)
            {
                // A new entry gets sort order 0. Renumbering below starts at 1, so 0 always sorts
                // ahead of older entries.
                _ind.Startup.StartupData.AddStartupDataRow(5, "recentFile", 0, _IC.CurrentDataFile.FilePath);
                _IC.CurrentDataFile.FilePath = _IC.CurrentDataFile.FilePath;
            }
            else
            {
                _ind.Startup.StartupData.FindByItemTypeItemDescItemData(5, "recentFile", _IC.CurrentDataFile.FilePath).ItemSortOrder = 0;
            }
            // Check the sort ordering by showing it in the display
            int orderCount = 0;
            // This renumbers the list from 1 in sort order. Example: A=1, B=2, C=3 with C reopened
            // gives C=0, then C=1, A=2, B=3.
            foreach (DataRow dRow in _ind.Startup.StartupData.Select("ItemType=5", "ItemSortOrder"))
            {
                TypedDataSets.Startup.StartupDataRow myRow = (TypedDataSets.Startup.StartupDataRow)dRow;
                orderCount = orderCount + 1;
                myRow.ItemSortOrder = orderCount;
            }


            retVal = 0; //Set so the missing column doesn't result in retVal remaining -58000

            using (UpdateIndexedTable dataAdpt = new UpdateIndexedTable(_ind.SysData + @"\IntNetStartup.dat", _ind.Startup, "StartupData"))
            {
                // Writes the startup table back to IntNetStartup.dat in SysData.
                retVal = dataAdpt.Update(vdbDataLayer.IRPW, vdbDataLayer.BCPW);
            }

            if (retVal != 0)
            {
                QUAMERAMessageBox.Show(_IC.MainFrm, "Error updating Startup Database, please call Support.  Error code: " + retVal, "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            // A failed startup save is only reported. The open itself still returns 0.
            return 0;
        }

        /// <summary>
        /// Shows the Open dialog and opens the chosen file in a new top-level window. Returns the
        /// path now current, the top recent path (or "") when opening failed, or "" when the path
        /// is rejected. If the user cancels, the result comes from CheckCurrentFile(curr).
        /// </summary>
        private string CurrentDataFile_OpenFile(string curr)
        {
            OpenFileDialog aDlg = new OpenFileDialog();

            // Set up the dialog
            aDlg.AddExtension = true;
            aDlg.CheckPathExists = true;
            aDlg.CheckFileExists = true;

            if (_ind.Features.Contains(102) || _ind.Features.Contains(104)) // FileOpenAnyLocation
            {
                // Users limited by feature 102 or 104 start in the current file's folder only if
                // it lies in their data path. Otherwise they start in the data path itself.
                if (_IC.CurrentDataFile.FilePath != null && _IC.CurrentDataFile.FilePath.Length > 0 && _ind.InIRSDataPath(_IC.CurrentDataFile.FilePath))
                {
                    aDlg.InitialDirectory = System.IO.Path.GetDirectoryName(_IC.CurrentDataFile.FilePath);
                }
                else
                {
                    aDlg.InitialDirectory = _ind.IRSDataPath;
                }
            }
            // FileOpenAnyLocation
            else if (_IC.CurrentDataFile.FilePath != null && _IC.CurrentDataFile.FilePath.Length > 0)
            {
                aDlg.InitialDirectory = System.IO.Path.GetDirectoryName(_IC.CurrentDataFile.FilePath);
            }
            else
            {
                aDlg.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }

            aDlg.DefaultExt = "DMI";
            aDlg.Filter = "InterestNet Files (*.DMI)|*.DMI";
            aDlg.Title = "Open InterestNet File";

            // Show the dialog
            if (aDlg.ShowDialog(_IC.MainFrm) == System.Windows.Forms.DialogResult.OK)
            {
                // File was selected, proceed.
                // I think that we need to differentiate between a fresh
                //   open and previously opened.  On a fresh open, the
                //   current quamera file name is equal to an empty string.
                //   In that case we still have to call Mainform2.CreateTopLevelWindow.
                //   Set the value of boolean variable with this logic
                //   before the following comparison.
                if ((curr == null) || (aDlg.FileName.Trim() != curr.Trim()))
                { //close existing instance,

                    // The dialog cannot restrict folders, so the chosen path is checked again
                    // here.
                    if (_ind.Features.Contains(102) || _ind.Features.Contains(104)) // FileOpenAnyLocation
                    {
                        if (_ind.InIRSDataPath(aDlg.FileName) == false)
                        {
                            QUAMERAMessageBox.Show(_IC.MainFrm, "The selected data path: \n\n" + aDlg.FileName.ToUpper() +
                                "\n\ndoes not reside in the default user data path: \n\n    '" + _ind.IRSDataPath.ToUpper() +
                                "'\n\nRENDANOR users can only open data files that reside in their user data path.",
                                "Data Path Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return "";
                        }
                    }
                    // FileOpenAnyLocation

                    ConvertVerticalFile = true;
                    int RetVal = 0;
                    string fileName = aDlg.FileName;
                    // ConvertVerticalFile must stay true across this call and be reset on both
                    // exits below.
                    Mainform2.CreateTopLevelWindow(ref fileName, true, _IC.MainFrm, out RetVal);

                    // If the open failed, the top recent file is reopened. With no recent files,
                    // an empty path is passed.
                    if (RetVal < 0)
                    {
                        string recenFilePath = "";
                        if (_ind.Startup.StartupData.Select("ItemType=5", "ItemSortOrder").Length > 0)
                        {
                            recenFilePath = _ind.Startup.StartupData.Select("ItemType=5", "ItemSortOrder")[0]["ItemData"].ToString();
                            _IC.CurrentDataFile.FilePath = recenFilePath;
                        }
                        else
                        {
                            _IC.CurrentDataFile.FilePath = "";
                        }

                        RetVal = 0;
                        fileName = _IC.CurrentDataFile.FilePath;
                        Mainform2.CreateTopLevelWindow(ref fileName, true, _IC.MainFrm, out RetVal);
                        ConvertVerticalFile = false;
                        // Returns the recent path and not the chosen one. It is "" when the list
                        // was empty.
                        return recenFilePath;
                    }
                    ConvertVerticalFile = false;
                }

                return _IC.CurrentDataFile.FilePath; // might be different from curr
            }
            else
            {
                // On cancel, the current file is still checked for existence.
                return CheckCurrentFile(curr);
            }
        }
        /// <summary>
        /// If curr no longer exists, the user is told and an open is started with an empty name.
        /// Returns whatever that open leaves in curr. A null curr also counts as missing.
        /// </summary>
        private string CheckCurrentFile(string curr)
        {
            if (!System.IO.File.Exists(curr))
            {
                QUAMERAMessageBox.Show(_IC.MainFrm, "The current files does not exist. ", "Data Path Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                curr = "";
                _IC.MainFrm.OpenFile(ref curr);
                return curr;
            }
            return curr;
        }
        /// <summary>
        /// Copy, Edit and Add differ only in Mode. fm_Process does the work and fm_Close removes
        /// and disposes the control.
        /// </summary>
        private void CurrentDataFile_CopyFile(string path)
        {
            // check for unsaved items
            FileMaintUnSaved = null;
            FileInfoMaintenanceCtrl fm = new FileInfoMaintenanceCtrl();
            _IC.FileInfoMaintenance = fm;
            fm.CancelExit += fm_CancelExit;
            fm.Process += fm_Process;
            fm.Close += fm_Close;
            //load it and create it
            fm.IC = _IC;
            fm.Mode = FileMaintMode.Copy;
            fm.FilePath = path;
            _IC.MainFrm.pnlRight.Controls.Add(fm);
            // Over the Select File screen, which it overlaps.
            fm.BringToFront();
            // Centred across pnlRight, with the control's txtOffice width as the top offset.
            // Example: panel 800 and control 400 give x = 200.
            fm.Location = new Point(_IC.MainFrm.pnlRight.Width / 2 - fm.Width / 2, fm.txtOffice.Width);
            fm.Visible = true;
            fm.Focus();
        }
        /// <summary>
        /// currentParent must be set before any maintenance control closes, because its Tag is
        /// cleared here.
        /// </summary>
        private void fm_Close(object sender)
        {
            FileInfoMaintenanceCtrl tmpVar = (FileInfoMaintenanceCtrl)sender;
            _IC.MainFrm.pnlRight.Controls.Remove(tmpVar);
            FileMaintUnSaved = null;
            currentParent.Tag = "";
            ChildCancel = false;
            tmpVar.Dispose();
        }
        /// <summary>
        /// Carries out the maintenance action for the control's mode. Returns 0 on success or
        /// cancel. Otherwise it returns -1 if the current file is missing, -2 if the name matches
        /// the current file, -3 if the copy fails, -4 if the path is outside the data path, the
        /// database code minus 4000, or the create code minus 5000.
        /// </summary>
        private int fm_Process(object sender, FileMaintMode mode)
        {
            int retVal = 0;
            FileInfoMaintenanceCtrl aFm = (FileInfoMaintenanceCtrl)sender;

            if (mode == FileMaintMode.Copy)
            {
                if (!System.IO.File.Exists(_IC.CurrentDataFile.FilePath))
                {
                    QUAMERAMessageBox.Show(_IC.MainFrm, "Current file does not exist.", "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return -1;
                }

                SaveFileDialog aDlg = new SaveFileDialog();

                // The extension is added unless ".DMI" already appears anywhere in the name,
                // in any case.
                if (aFm.FileName.ToUpper().Contains(".DMI"))
                {
                    aDlg.FileName = aFm.FileName;
                }
                else
                {
                    aDlg.FileName = aFm.FileName + ".DMI";
                }

                string currFn = System.IO.Path.GetFileNameWithoutExtension(_IC.CurrentDataFile.FilePath);
                // Example: current "Client.DMI" with new name "Client" becomes "Client -
                // Copy.DMI".
                string newFn = System.IO.Path.GetFileNameWithoutExtension(aDlg.FileName);

                // 46654 If the new file name is the same as the old file name it will provide errors while copying.
                // This is to avoid Copy Error.
                if (newFn == currFn)
                {
                    // This will work also in case new file name has same base name but different extension
                    aDlg.FileName = aDlg.FileName.Replace(currFn, currFn + " - Copy");
                }

                aDlg.Filter = "Save as InterestNet File (*.DMI)|*.DMI";
                aDlg.Title = "Save DMI File";

                if (_ind.Features.Contains(102) || _ind.Features.Contains(104)) // FileOpenAnyLocation
                {
                    if (_IC.CurrentDataFile.FilePath != null && _IC.CurrentDataFile.FilePath.Length > 0 && _ind.InIRSDataPath(_IC.CurrentDataFile.FilePath))
                    {
                        aDlg.InitialDirectory =
                        System.IO.Path.GetDirectoryName(_IC.CurrentDataFile.FilePath);
                    }
                    else
                    {
                        aDlg.InitialDirectory = _ind.IRSDataPath;
                    }
                }
                // FileOpenAnyLocation
                else if (_IC.CurrentDataFile.FilePath != null && _IC.CurrentDataFile.FilePath.Length > 0)
                {
                    aDlg.InitialDirectory =
                    System.IO.Path.GetDirectoryName(_IC.CurrentDataFile.FilePath);
                }
                else
                {
                    aDlg.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                }

                if (aDlg.ShowDialog(_IC.MainFrm) == System.Windows.Forms.DialogResult.OK)
                {
                    // Check validity of selected data path for RENDANOR users.
                    if (_ind.Features.Contains(102) || _ind.Features.Contains(104)) // FileOpenAnyLocation
                    {
                        if (_ind.InIRSDataPath(aDlg.FileName) == false)
                        {
                            QUAMERAMessageBox.Show(_IC.MainFrm, "The selected data path:" + aDlg.FileName.ToUpper() +
                                "\n\n    does not reside in the default user data path: \n\n" + _ind.IRSDataPath.ToUpper() +
                                "    RENDANOR users can only save data in their user data path.", "Data Path Error");
                            return -4;
                        }
                    } // FileOpenAnyLocation


                    // Only file names are compared. The same name in another folder is rejected
                    // too.
                    if (System.IO.Path.GetFileName(_IC.CurrentDataFile.FilePath) == System.IO.Path.GetFileName(aDlg.FileName))
                    {
                        QUAMERAMessageBox.Show(_IC.MainFrm, "New file name must be different from the current file name.", "File Exists", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return -2;
                    }

                    try
                    {
                        // Overwrite is false, so an existing target fails here with -3.
                        System.IO.File.Copy(_IC.CurrentDataFile.FilePath, aDlg.FileName, false);
                    }
                    catch (System.Exception ex)
                    {
                        QUAMERAMessageBox.Show(_IC.MainFrm, "An error occurred copying the new file.  Message: " + ex.Message, "Copy Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return -3;
                    }

                    int RetVal = 0;
                    var filename = aDlg.FileName;
                    // The copy is opened first. The edited client and user fields are then written
                    // and saved to the copy's path, not the original.
                    Mainform2.CreateTopLevelWindow(ref filename, true, _IC.MainFrm, out RetVal);
                    _IC.DMIGeneral.FileInfo[0].ClientName = aFm.FileInfo[0].ClientName;
                    _IC.DMIGeneral.FileInfo[0].UserInit = aFm.FileInfo[0].UserInit;
                    _IC.DMIGeneral.FileInfo[0].UserName = aFm.FileInfo[0].UserName;
                    _IC.DMIGeneral.FileInfo[0].UserOffice = aFm.FileInfo[0].UserOffice;
                    _IC.DMIGeneral.FileInfo[0].UserComments = aFm.FileInfo[0].UserComments;

                    DataSet dsNew = _IC.DMIGeneral;
                    int dbRtn = vdbDataLayer.SaveDataChanges(aDlg.FileName, ref dsNew, ref dsNew);
                    if (dbRtn != 0)
                    {
                        // Offsets database codes by 4000. Example: a code of 12 becomes -3988.
                        retVal = dbRtn - 4000;
                        return retVal;
                    }

                    _IC.CurrentDataFile.FilePath = aDlg.FileName;
                }
                else
                {
                    // On cancel, the result of the check is ignored and 0 is returned.
                    CheckCurrentFile(_IC.CurrentDataFile.FilePath);
                }
            }
            else if (mode == FileMaintMode.Add)
            {
                // Stays "canceled" when the dialog is dismissed, which skips the create step
                // below.
                object filepath = "canceled";
                SaveFileDialog aDlg = new SaveFileDialog();

                if (aFm.FileName.ToUpper().Contains(".DMI"))
                {
                    aDlg.FileName = aFm.FileName;
                }
                else
                {
                    aDlg.FileName = aFm.FileName + ".DMI";
                }

                aDlg.Filter = "Save as InterestNet File (*.DMI)|*.DMI";
                aDlg.Title = "Save DMI File";

                if (_ind.Features.Contains(102) || _ind.Features.Contains(104)) // FileOpenAnyLocation
                {
                    if (_IC.CurrentDataFile.FilePath != null && _IC.CurrentDataFile.FilePath.Length > 0 && _ind.InIRSDataPath(_IC.CurrentDataFile.FilePath))
                    {
                        aDlg.InitialDirectory =
                        System.IO.Path.GetDirectoryName(_IC.CurrentDataFile.FilePath);
                    }
                    else
                    {
                        aDlg.InitialDirectory = _ind.IRSDataPath;
                    }
                }
                // FileOpenAnyLocation
                else if (_IC.CurrentDataFile.FilePath != null && _IC.CurrentDataFile.FilePath.Length > 0)
                {
                    aDlg.InitialDirectory =
                    System.IO.Path.GetDirectoryName(_IC.CurrentDataFile.FilePath);
                }
                else
                {
                    aDlg.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                }

                if (aDlg.ShowDialog(_IC.MainFrm) == DialogResult.OK)
                {
                    if (_ind.Features.Contains(102) || _ind.Features.Contains(104)) // FileOpenAnyLocation
                    {
                        if (_ind.InIRSDataPath(aDlg.FileName) == false)
                        {
                            QUAMERAMessageBox.Show(_IC.MainFrm, "The selected data path:" + aDlg.FileName.ToUpper() +
                                "\n\n    does not reside in the default user data path: \n\n" + _ind.IRSDataPath.ToUpper() +
                                "    RENDANOR users can only save data in their user data path.", "Data Path Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return -4;
                        }
                    } // FileOpenAnyLocation

                    if (System.IO.Path.GetFileName(_IC.CurrentDataFile.FilePath) == System.IO.Path.GetFileName(aDlg.FileName))
                    {
                        QUAMERAMessageBox.Show(_IC.MainFrm, "New file name must be different from the current file name.", "File Exists", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return -2;
                    }
                    filepath = aDlg.FileName;
                }
                else
                {
                    CheckCurrentFile(_IC.CurrentDataFile.FilePath);
                }

                if (filepath.ToString() != "canceled")
                {
                    using (CreateNewDMIFile f = new CreateNewDMIFile(filepath.ToString()))
                    {
                        f.NVersion = _ind.NVersion;
                        f.ClienName = aFm.ClienName;
                        f.FileName = aFm.FileName;
                        f.UserInit = aFm.UserInit;
                        f.UserName = aFm.UserName;
                        f.UserOffice = aFm.UserOffice;
                        f.UserComments = aFm.UserComments;
                        // The FTD module is created only when the menu Tag is exactly "FailDpt".
                        f.CreateFTDModule = _IC.MainformMenu.Tag != null && _IC.MainformMenu.Tag.ToString() == "FailDpt";

                        int retVal3 = f.CreateFile();
                        if (retVal3 != 0)
                        {
                            // Offsets create codes by 5000. Example: a code of 3 becomes -4997.
                            retVal = retVal3 - 5000;
                            return retVal;
                        }
                    }

                    int RetVal = 0;
                    string fpString = filepath.ToString();
                    Mainform2.CreateTopLevelWindow(ref fpString, true, _IC.MainFrm, out RetVal);
                    _IC.CurrentDataFile.FilePath = filepath.ToString();

                    // Sometimes if the module was downloaded a few months ago and
                    // they opened/created a new file after that time without closing and
                    // reopening  we need to getting the module again.

                    MainformMenu_SelectionClick("SINGLEMOD");
                    _IC.MainformMenu.SetCurrentItem = "SINGLEMOD";
                    // newFile is true only for this call to the module editor.
                    newFile = true;
                    ModuleOptions_Clicked("Edit Module", 0);
                    newFile = false;
                }
            }
            else if (mode == FileMaintMode.Edit)
            {
                // The edited rows are merged into the loaded table and saved to the control's
                // FilePath, which may differ from the current file.
                _IC.DMIGeneral.FileInfo.Merge(aFm.FileInfo);
                DataSet dsNew = _IC.DMIGeneral;
                int dbRtn = vdbDataLayer.SaveDataChanges(aFm.FilePath, ref dsNew, ref dsNew);

                if (dbRtn != 0)
                {
                    retVal = dbRtn - 4000;
                    return retVal;
                }
            }
            return 0;
        }
        /// <summary>
        /// Records the control as holding unsaved changes. The maintenance methods and fm_Close
        /// reset it to null.
        /// </summary>
        private void fm_CancelExit(UserControl ctrl)
        {
            FileMaintUnSaved = ctrl;
        }

        private void CurrentDataFile_EditFile(string path)
        {
            // check for unsaved items
            FileMaintUnSaved = null;
            FileInfoMaintenanceCtrl fm = new FileInfoMaintenanceCtrl();
            _IC.FileInfoMaintenance = fm;
            fm.CancelExit += fm_CancelExit;
            fm.Process += fm_Process;
            fm.Close += fm_Close;
            //load it and create it
            fm.IC = _IC;
            fm.Mode = FileMaintMode.Edit;
            fm.FilePath = path;
            _IC.MainFrm.pnlRight.Controls.Add(fm);
            // Over the Select File screen, which it overlaps.
            fm.BringToFront();
            fm.Location = new Point(_IC.MainFrm.pnlRight.Width / 2 - fm.Width / 2, fm.txtOffice.Width);
            fm.Visible = true;
            fm.Focus();
        }
        private void CurrentDataFile_AddFile(string path)
        {
            // check for unsaved items
            FileMaintUnSaved = null;
            FileInfoMaintenanceCtrl fm = new FileInfoMaintenanceCtrl();
            _IC.FileInfoMaintenance = fm;
            fm.CancelExit += fm_CancelExit;
            fm.Process += fm_Process;
            fm.Close += fm_Close;
            //load it and create it
            fm.IC = _IC;
            fm.Mode = FileMaintMode.Add;
            fm.FilePath = path;
            _IC.MainFrm.pnlRight.Controls.Add(fm);
            // Over the Select File screen, which it overlaps.
            fm.BringToFront();
            fm.Location = new Point(_IC.MainFrm.pnlRight.Width / 2 - fm.Width / 2, fm.txtOffice.Width);
            fm.Visible = true;
            fm.Focus();
        }
    }
}
