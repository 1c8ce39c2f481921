using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DMICustomMessageBox;

namespace InterestNet
{
    public sealed partial class FormNav
    {
        /// <summary>
        /// The menu's ItemSelected handler. Help, Day Counter and the Data File Sanitizer open
        /// their own window and leave the screen as it is. Items that open a dialog go to
        /// StandardMenuFormProcess; the others leave the current screen and show their own in the
        /// right panel (Select File, Single and Multi-Module here, the rest in StandardMenuProcess).
        /// Returns true when the item became the current one.
        /// </summary>
        private bool MainformMenu_SelectionClick(string ItemName)
        {
            string item = ItemName.ToUpper();

            if (item == "HELP")
            {
                using (HelpSystemControl hs = new HelpSystemControl(_IC.MainFrm.Tag, _IC.MainFrm) { HelpSystem = _ind.HelpSystem })
                {
                    hs.ProcessHelpRequest();
                    _ind.HelpSystem = hs.HelpSystem;
                }
                return true;
            }
            if (item == "DAYCNTR")
            {
                if (_ind.DayCounterForm == null)
                {
                    DayCounterFrm dcf = new DayCounterFrm();
                    dcf.Disposed += new EventHandler(dcf_Disposed);
                    dcf.Show(_IC.MainFrm);
                    _ind.DayCounterForm = dcf;
                }
                _ind.DayCounterForm.Location = new Point(_IC.MainFrm.Left + (_IC.MainFrm.Width / 2) - (_ind.DayCounterForm.Width / 2),
                    _IC.MainFrm.Top + (_IC.MainFrm.Height / 2) - (_ind.DayCounterForm.Height / 2));
                _ind.DayCounterForm.Focus();
                return true;
            }
            if (item == "DFSANITIZER")
            {
                if (!File.Exists(_ind.Root + "\\LanteVio.exe"))
                {
                    DMIMessageBox.Show(_IC.MainFrm, "Data File Sanitizer system files not found.  Contact Support for assistance.", "Data File Sanitizer Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // The sanitizer gets the current file and the version digit; with no file it asks
                // for one.
                string args = (_IC.CurrentDataFile.FilePath == null || _IC.CurrentDataFile.FilePath.Length == 0) ? ""
                    : "\"" + _IC.CurrentDataFile.FilePath + "\" " + _ind.NVersion.ToString();
                _ind.LanteVio = Process.Start(_ind.Root + "\\LanteVio.exe", args);
                return true;
            }

            // The last item asked for other than Select File: a file created after Failure to
            // Deposit was refused for want of a file gets its FTD module (fm_Process).
            if (item != "SELECTFILE")
            {
                _IC.MainformMenu.Tag = ItemName;
            }

            // Taking the focus makes the screen being left validate, and its controls ask about
            // unsaved work. A Cancel answer leaves the control in the screen's UnsavedControl (or
            // the file information panel in FileMaintUnSaved) or tags the screen "canceled".
            _IC.MainformMenu.Focus();
            ChildCancel = FileMaintUnSaved != null;
            menuCancel = ChildCancel || HasUnsavedWork(currentParent);

            MainMenuOptions mo;
            bool formItem = true;
            switch (item)
            {
                case "IMPF48": mo = MainMenuOptions.ImpF48; break;
                case "IMPB48": mo = MainMenuOptions.ImpB48; break;
                case "PWCURRENT": mo = MainMenuOptions.PWCurrent; break;
                case "CHECKFORUPDS": mo = MainMenuOptions.CheckForUpds; break;
                case "SYSOPT": mo = MainMenuOptions.SysOpt; break;
                case "LICRENEW": mo = MainMenuOptions.LicRenew; break;
                case "ABOUT": mo = MainMenuOptions.About; break;
                default:
                    formItem = false;
                    mo = PanelOption(item);
                    // An item no screen answers to is not taken.
                    if (mo == MainMenuOptions.LocOpt && item != "SELECTFILE" && item != "SINGLEMOD" && item != "MULTMOD")
                    {
                        return false;
                    }
                    break;
            }

            bool result;
            if (formItem)
            {
                result = StandardMenuFormProcess(mo, ItemName);
            }
            else if (menuCancel || !LeaveCurrentParent())
            {
                result = false;
            }
            else if (item == "SELECTFILE")
            {
                ShowCurrentDataFile(ItemName);
                result = true;
            }
            else if (item == "SINGLEMOD" || item == "MULTMOD")
            {
                result = ModuleMenuProcess(item == "SINGLEMOD", ItemName);
            }
            else
            {
                result = StandardMenuProcess(mo, ItemName);
            }

            if (menuCancel)
            {
                ReturnToUnsavedWork();
            }
            return result;
        }

        private static MainMenuOptions PanelOption(string item)
        {
            switch (item)
            {
                case "EASYINT": return MainMenuOptions.EasyInt;
                case "ESTPAY": return MainMenuOptions.EstPay;
                case "FAILPF": return MainMenuOptions.FailPF;
                case "FAILDPT": return MainMenuOptions.FailDPT;
                case "ACCRELATED": return MainMenuOptions.AccRelated;
                case "IMPMOD": return MainMenuOptions.ImpMod;
                case "IMPIDRS": return MainMenuOptions.ImpIDRS;
                case "IMPNET": return MainMenuOptions.ImpNet;
                case "EXPMOD": return MainMenuOptions.ExpMod;
                case "EXPF48": return MainMenuOptions.ExpF48;
                case "EXPMCSV": return MainMenuOptions.ExpCSV;
                case "INTRATES": return MainMenuOptions.IntRates;
                case "SEARCH": return MainMenuOptions.Search;
                case "COMPFILE": return MainMenuOptions.CompFile;
                case "TRANPROC": return MainMenuOptions.TranProc;
                case "SOLWIN": return MainMenuOptions.SolWin;
                default: return MainMenuOptions.LocOpt;
            }
        }

        private bool HasUnsavedWork(UserControl parent)
        {
            if (parent == null || parent.IsDisposed)
            {
                return false;
            }
            if (parent.Tag != null && parent.Tag.ToString() == "canceled")
            {
                return true;
            }
            return parent is ControlTemplate && ((ControlTemplate)parent).UnsavedControl != null;
        }

        /// <summary>
        /// After a cancelled switch, the screen stays and the focus goes back to the unsaved work.
        /// The marks are cleared so the next switch asks again.
        /// </summary>
        private void ReturnToUnsavedWork()
        {
            if (ChildCancel)
            {
                FileMaintUnSaved.Focus();
                return;
            }
            if (currentParent == null || currentParent.IsDisposed)
            {
                return;
            }
            currentParent.Tag = "";
            currentParent.Visible = true;
            ControlTemplate ct = currentParent as ControlTemplate;
            if (ct != null && ct.UnsavedControl != null)
            {
                ct.UnsavedControl.Focus();
                ct.UnsavedControl = null;
            }
        }

        /// <summary>
        /// Takes the current screen out of the right panel: the Select File screen is hidden, a
        /// plug-in saves its work (a failed save keeps it and returns false) and is disposed, and
        /// any other screen fades out and is disposed.
        /// </summary>
        private bool LeaveCurrentParent()
        {
            if (currentParent == null || currentParent.IsDisposed)
            {
                currentParent = null;
                return true;
            }
            if (currentParent is CurrentDataFileCtrl)
            {
                currentParent.Visible = false;
                _IC.MainFrm.edtexpiration.Visible = false;
                _IC.MainFrm.IrsHelpDesc.Visible = false;
                return true;
            }
            if (currentParent is TPSPlugInLib.TPSPlugIn)
            {
                if (_IC.ParentTranProc.DataChanged && _IC.ParentTranProc.SaveChanges())
                {
                    return false;
                }
                lastParent = currentParent.ToString();
                _IC.ParentTranProc.Dispose();
                _IC.ParentTranProc = null;
            }
            else if (currentParent is SOLTrackingPlugInLib.SOLTrackingPlugIn)
            {
                if (_IC.ParentSOLWin.DataChanged && _IC.ParentSOLWin.SaveChanges())
                {
                    return false;
                }
                _IC.ParentSOLWin.MainformClosing();
                lastParent = currentParent.ToString();
                _IC.ParentSOLWin.Dispose();
                _IC.ParentSOLWin = null;
            }
            else if (currentParent is InterestRatesPlugInLib.InterestRatePlugIn)
            {
                // Reloads changed tables, saves the report position and disposes the plug-in.
                lastParent = currentParent.ToString();
                InterestRatePostProcessing();
            }
            else
            {
                NullParents(ref currentParent);
            }
            currentParent = null;
            return true;
        }

        private void ShowCurrentDataFile(string ItemName)
        {
            _IC.MainformMenu.ModalReturn = false;
            currentParent = _IC.CurrentDataFile;
            currentOptionControl = null;
            currentMidTopCtrl = null;
            _IC.CurrentDataFile.ItemTag = ItemName;
            _IC.CurrentDataFile.Visible = true;
            _IC.CurrentDataFile.BringToFront();
            if (_IC.MainFrm.edtexpiration.Text.Length > 0)
            {
                _IC.MainFrm.edtexpiration.Visible = true;
            }
            if (_IC.MainFrm.IrsHelpDesc.Text.Length > 0)
            {
                _IC.MainFrm.IrsHelpDesc.Visible = true;
            }
        }

        /// <summary>
        /// Shows the Single Module or Multi-Module screen in the steps StandardMenuProcess takes
        /// for the other screens. Both need a client data file.
        /// </summary>
        private bool ModuleMenuProcess(bool single, string ItemName)
        {
            _IC.MainformMenu.ModalReturn = false;
            _IC.MainFrm.pnlRight.SuspendLayout();
            if (!ConvertEZtoStandard(ItemName))
            {
                ResetCurrentFile();
                _IC.MainFrm.pnlRight.ResumeLayout();
                return false;
            }
            if (_IC.CurrentDataFile.FilePath == null || _IC.CurrentDataFile.FilePath.Length == 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "This function is only available if there is a client data file loaded.  Please either create or open an existing one before continuing.", "No Current Data File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ResetCurrentFile();
                _IC.MainFrm.pnlRight.ResumeLayout();
                return false;
            }

            ControlTemplate ct;
            if (single)
            {
                SingleModuleInitialization();
                CheckAndReloaddsDMIModuleAndGeneral();
                NewParent = _IC.ParentSingleModule;
                SingleModuleLoad();
                ct = _IC.ParentSingleModule;
            }
            else
            {
                MultiModuleInitialization();
                CheckAndReloaddsDMIModuleAndGeneral();
                NewParent = _IC.ParentMultiModule;
                MultiModuleLoad();
                ct = _IC.ParentMultiModule;
            }
            ct.ParentBackGround = _IC.MainFrm.pnlRight.BackColor;
            ct.Begin();

            currentParent = NewParent;
            currentOptionControl = null;
            currentMidTopCtrl = null;
            ct.ItemTag = ItemName;
            ct.SetPnlTop();
            currentParent.Visible = true;
            _IC.MainFrm.pnlRight.ResumeLayout();
            return true;
        }

        /// <summary>
        /// The standard screens cannot work on an Easy Interest file. When one is loaded, the user
        /// is asked to convert it to a standard file first. Returns true when the screen can be
        /// shown: no file, a standard file, or a completed conversion.
        /// </summary>
        private bool ConvertEZtoStandard(string ItemName)
        {
            if (_IC.DMIGeneral == null || _IC.CurrentDataFile.FilePath == null || _IC.CurrentDataFile.FilePath.Length == 0)
            {
                return true;
            }
            if (_IC.DMIGeneral.FileInfo[0].EasyInterestFile != 1)
            {
                return true;
            }
            if (DMIMessageBox.Show(_IC.MainFrm, "The current data file is an Easy Interest file.  It must be converted to a standard InterestNet file before this function can be used.  Convert it now?",
                "Easy Interest File", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return false;
            }
            EasyInterestReports_convertToStandardDMI();
            return _IC.DMIGeneral != null && _IC.DMIGeneral.FileInfo[0].EasyInterestFile == 0;
        }
    }
}
