using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
#if AAS_OTHER_VERSION
using Advantage;
using DMIUpdate;
using DMIUtilitites;
using DomainObjects;
#endif
using IxdaRix;
#if AAS_OTHER_VERSION
using DMITableAdapters;
using dmiDataAdapterThreadsafe;
using DMI_LAP;
#endif
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
#if AAS_OTHER_VERSION
using InterestNet.Mapping;
#endif
using LAP;
#if AAS_OTHER_VERSION
using LAP.DataModel;
#endif
using Microsoft.VisualBasic;
#if AAS_OTHER_VERSION
using DMIMessageBoxLib;
#endif
using System.Text.RegularExpressions;
#if AAS_OTHER_VERSION
using DMIDatabaseLib;
#endif
using dmiZip;
using Font = System.Drawing.Font;
#if AAS_OTHER_VERSION
using Point = DMIUtilitites.Point;
#endif


namespace InterestNet
{
    public partial class AccountAnalysisCtrl : UserControl
    {
#if AAS_OTHER_VERSION
		/// <summary>
		/// These fixed rows only exist until the first load. FillSprdStrt, FillSprdModTSK and
		/// FillSprdWrapUp clear the sheets and rebuild them from the module set.
		/// </summary>
		public AccountAnalysisCtrl()
		{
			InitializeComponent();

            sprdStrtTasks_Sheet1.AddRows(0, 1);
            sprdStrtTasks_Sheet1.Cells[0, 0].Text = "Start";
            sprdStrtTasks_Sheet1.Cells[0, 0].Font = new Font("Calibri", 11, FontStyle.Regular);
            sprdStrtTasks_Sheet1.Cells[0, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdStrtTasks_Sheet1.Cells[0, 0].Locked = true;
            sprdStrtTasks_Sheet1.Cells[0, 0].Enabled = true;
            ((DMINumberCellType)sprdStrtTasks_Sheet1.Cells[0, 1].CellType).Minimum = 0;
            ((DMINumberCellType)sprdStrtTasks_Sheet1.Cells[0, 1].CellType).Maximum = 1;
            ((DMINumberCellType)sprdStrtTasks_Sheet1.Cells[0, 1].CellType).DecimalPlaces = 0;
            sprdStrtTasks_Sheet1.Cells[0, 1].Value = 0;
            sprdStrtTasks_Sheet1.Cells[0, 1].Tag = 0;

            // Adds four rows to whatever the designer left. The designer sets RowCount to 0, so
            // rows 0 to 3 exist.
            sprdModTasks_Sheet1.RowCount = sprdModTasks_Sheet1.RowCount + 4;
            sprdModTasks_Sheet1.Cells[0, 0].Text = "1.  Activity";
            sprdModTasks_Sheet1.Cells[0, 0].Font = new Font("Calibri", 11, FontStyle.Regular);
            sprdModTasks_Sheet1.Cells[0, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdModTasks_Sheet1.Cells[0, 0].Locked = true;
            sprdModTasks_Sheet1.Cells[0, 0].Enabled = true;
            ((DMINumberCellType)sprdModTasks_Sheet1.Cells[0, 1].CellType).Minimum = 0;
            ((DMINumberCellType)sprdModTasks_Sheet1.Cells[0, 1].CellType).Maximum = 1;
            ((DMINumberCellType)sprdModTasks_Sheet1.Cells[0, 1].CellType).DecimalPlaces = 0;
            sprdModTasks_Sheet1.Cells[0, 1].Value = 0;
            sprdModTasks_Sheet1.Cells[0, 1].Tag = 0;

            sprdModTasks_Sheet1.Cells[1, 0].Text = "2.  Attachments, Adjustments, Loans & Notes";
            sprdModTasks_Sheet1.Cells[1, 0].Font = new Font("Calibri", 11, FontStyle.Regular);
            sprdModTasks_Sheet1.Cells[1, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdModTasks_Sheet1.Cells[1, 0].Locked = true;
            sprdModTasks_Sheet1.Cells[1, 0].Enabled = true;
            ((DMINumberCellType)sprdModTasks_Sheet1.Cells[1, 1].CellType).Minimum = 0;
            ((DMINumberCellType)sprdModTasks_Sheet1.Cells[1, 1].CellType).Maximum = 1;
            ((DMINumberCellType)sprdModTasks_Sheet1.Cells[1, 1].CellType).DecimalPlaces = 0;
            sprdModTasks_Sheet1.Cells[1, 1].Value = 0;
            sprdModTasks_Sheet1.Cells[1, 1].Tag = 0;

            sprdModTasks_Sheet1.Cells[2, 0].Text = "3.  Module Summary";
            sprdModTasks_Sheet1.Cells[2, 0].Font = new Font("Calibri", 11, FontStyle.Regular);
            sprdModTasks_Sheet1.Cells[2, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdModTasks_Sheet1.Cells[2, 0].Locked = true;
            sprdModTasks_Sheet1.Cells[2, 0].Enabled = true;
            ((DMINumberCellType)sprdModTasks_Sheet1.Cells[2, 1].CellType).Minimum = 0;
            ((DMINumberCellType)sprdModTasks_Sheet1.Cells[2, 1].CellType).Maximum = 1;
            ((DMINumberCellType)sprdModTasks_Sheet1.Cells[2, 1].CellType).DecimalPlaces = 0;
            sprdModTasks_Sheet1.Cells[2, 1].Value = 0;
            sprdModTasks_Sheet1.Cells[2, 1].Tag = 0;

            sprdModTasks_Sheet1.Cells[3, 0].Text = "4.  Witholding Summaries";
            sprdModTasks_Sheet1.Cells[3, 0].Font = new Font("Calibri", 11, FontStyle.Regular);
            sprdModTasks_Sheet1.Cells[3, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdModTasks_Sheet1.Cells[3, 0].Locked = true;
            sprdModTasks_Sheet1.Cells[3, 0].Enabled = true;
            ((DMINumberCellType)sprdModTasks_Sheet1.Cells[3, 1].CellType).Minimum = 0;
            ((DMINumberCellType)sprdModTasks_Sheet1.Cells[3, 1].CellType).Maximum = 1;
            ((DMINumberCellType)sprdModTasks_Sheet1.Cells[3, 1].CellType).DecimalPlaces = 0;
            sprdModTasks_Sheet1.Cells[3, 1].Value = 0;
            sprdModTasks_Sheet1.Cells[3, 1].Tag = 0;

            // Wrap-Ups
            sprdWPTasks_Sheet1.RowCount = sprdWPTasks_Sheet1.RowCount + 6;
            sprdWPTasks_Sheet1.Cells[0, 0].Text = "1. Review Status";
            sprdWPTasks_Sheet1.Cells[0, 0].Font = new Font("Calibri", 11, FontStyle.Regular);
            sprdWPTasks_Sheet1.Cells[0, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdWPTasks_Sheet1.Cells[0, 0].Locked = true;
            sprdWPTasks_Sheet1.Cells[0, 0].Enabled = true;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[0, 1].CellType).Minimum = 0;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[0, 1].CellType).Maximum = 1;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[0, 1].CellType).DecimalPlaces = 0;
            sprdWPTasks_Sheet1.Cells[0, 1].Value = 0;
            sprdWPTasks_Sheet1.Cells[0, 1].Tag = 0;

            sprdWPTasks_Sheet1.Cells[1, 0].Text = "2.  Journal Entries";
            sprdWPTasks_Sheet1.Cells[1, 0].Font = new Font("Calibri", 11, FontStyle.Regular);
            sprdWPTasks_Sheet1.Cells[1, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdWPTasks_Sheet1.Cells[1, 0].Locked = true;
            sprdWPTasks_Sheet1.Cells[1, 0].Enabled = true;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[1, 1].CellType).Minimum = 0;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[1, 1].CellType).Maximum = 1;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[1, 1].CellType).DecimalPlaces = 0;
            sprdWPTasks_Sheet1.Cells[1, 1].Value = 0;
            sprdWPTasks_Sheet1.Cells[1, 1].Tag = 0;

            sprdWPTasks_Sheet1.Cells[2, 0].Text = "3.  Posting Log";
            sprdWPTasks_Sheet1.Cells[2, 0].Font = new Font("Calibri", 11, FontStyle.Regular);
            sprdWPTasks_Sheet1.Cells[2, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdWPTasks_Sheet1.Cells[2, 0].Locked = true;
            sprdWPTasks_Sheet1.Cells[2, 0].Enabled = true;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[2, 1].CellType).Minimum = 0;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[2, 1].CellType).Maximum = 1;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[2, 1].CellType).DecimalPlaces = 0;
            sprdWPTasks_Sheet1.Cells[2, 1].Value = 0;
            sprdWPTasks_Sheet1.Cells[2, 1].Tag = 0;

            sprdWPTasks_Sheet1.Cells[3, 0].Text = "4.  Withholding Detail";
            sprdWPTasks_Sheet1.Cells[3, 0].Font = new Font("Calibri", 11, FontStyle.Regular);
            sprdWPTasks_Sheet1.Cells[3, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdWPTasks_Sheet1.Cells[3, 0].Locked = true;
            sprdWPTasks_Sheet1.Cells[3, 0].Enabled = true;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[3, 1].CellType).Minimum = 0;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[3, 1].CellType).Maximum = 1;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[3, 1].CellType).DecimalPlaces = 0;
            sprdWPTasks_Sheet1.Cells[3, 1].Value = 0;
            sprdWPTasks_Sheet1.Cells[3, 1].Tag = 0;

            sprdWPTasks_Sheet1.Cells[4, 0].Text = "5.  Pre-Tax Summary";
            sprdWPTasks_Sheet1.Cells[4, 0].Font = new Font("Calibri", 11, FontStyle.Regular);
            sprdWPTasks_Sheet1.Cells[4, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdWPTasks_Sheet1.Cells[4, 0].Locked = true;
            sprdWPTasks_Sheet1.Cells[4, 0].Enabled = true;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[4, 1].CellType).Minimum = 0;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[4, 1].CellType).Maximum = 1;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[4, 1].CellType).DecimalPlaces = 0;
            sprdWPTasks_Sheet1.Cells[4, 1].Value = 0;
            sprdWPTasks_Sheet1.Cells[4, 1].Tag = 0;

            sprdWPTasks_Sheet1.Cells[5, 0].Text = "6.  Client Output";
            sprdWPTasks_Sheet1.Cells[5, 0].Font = new Font("Calibri", 11, FontStyle.Regular);
            sprdWPTasks_Sheet1.Cells[5, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdWPTasks_Sheet1.Cells[5, 0].Locked = true;
            sprdWPTasks_Sheet1.Cells[5, 0].Enabled = true;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[5, 1].CellType).Minimum = 0;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[5, 1].CellType).Maximum = 1;
            ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[5, 1].CellType).DecimalPlaces = 0;
            sprdWPTasks_Sheet1.Cells[5, 1].Value = 0;
            sprdWPTasks_Sheet1.Cells[5, 1].Tag = 0;

		}
#endif

        /// <summary>
        /// Set true only by a completed save and false by a confirmed cancel. The host reads it
        /// after the panel closes.
        /// </summary>
        public bool btnSaveClicked;

#if AAS_OTHER_VERSION
        // 6 is Accounting and 26 is Calc
        ModuleSet MdSetAccount = new ModuleSet(6);
        ModuleSet MdSetCalc = new ModuleSet(26);
#endif

        INNUser user = INNUser.GetInstance();
        private bool retrieved;
        /// <summary>
        /// The year used for loading, either the user's virtual year or else the current year.
        /// </summary>
        public string VYear { get; set; }
        private string curModuleObjName;
        public string _curModule;
        public bool currModule;
        public bool UserIsAnalyst;

        #region Properties
        public System.Windows.Forms.Button SaveButton
        {
            get { return this.btnSave; }
            set { this.btnSave = value; }
        }

        public string CurModule { get => _curModule; set => _curModule = value; }

#if AAS_OTHER_VERSION
        /// <summary>
        /// Recomputes the layout. It uses the space between the bottom of the available-modules
        /// list and the bottom of the comment box, less 8, shared across three rows. All exceptions
        /// are swallowed, so a layout failure leaves the previous sizes.
        /// </summary>
        private void RefreshData()
        {
            retrieved = false;
           
            ReCalcHeightWidth(sprdSelected_Sheet1);
            ReCalcHeightWidth(sprdSelect_Sheet1);

            try
            {
                dblAvailable = dblScreenHeight - 150;

                pnlRvwSelModTsk.Width = this.pnlModSelect.Width;
                dblAvailable = ((txtComment.Location.Y + txtComment.Height) - (sprdSelect.Location.Y + sprdSelect.Height)) - 8;
                rowheight = dblAvailable / 3;
                dbRowHeight = rowheight;

                // Sizer label widths split the available list: 25%, 50%, and the rest less 20.
                // Example: a list width of 400 gives 100, 200 and 80.
                col154sizer.Width = (int)(.25 * sprdSelect.Width);
                col210sizer.Width = (int)(.50 * sprdSelect.Width);
                col200h20sizer.Width = sprdSelect.Width - col154sizer.Width - col210sizer.Width - 20;

                // Wrap-up, then module, then set-up. This order follows the shown calls.
                // dbRowHeight is set above, so these see the new row height.
                InitWrapUpSprd();
                InitModuleSprd();
                InitStartupSprd();

                if (sprdSelected_Sheet1.RowCount > 0)
                {
                    dblHeight = sprdSelected_Sheet1.RowCount * rowheight;

                    // Both lists are 28.33% of the control height plus 5. For example, a height of
                    // 302 gives 90. The width divisor is 2.25 when something is selected and 2
                    // otherwise.
                    sprdSelect.Size = new Size((int)(this.Width / 2.25),
                                               (int)((this.Height * 0.2833) + 5));
                    sprdSelected.Size = new Size(sprdSelect.Width,
                                                 (int)((this.Height * 0.2833) + 5));
                }
                else
                {
                    sprdSelect.Size = new Size((int)(this.Width / 2),
                                               (int)((this.Height * 0.2833) + 5));
                    sprdSelected.Size = new Size(sprdSelect.Width,
                                                (int)((this.Height * 0.2833) + 5));
                }
                // Overrides the width chosen in either branch above, so the list is always Width /
                // 2.25 wide after this.
                sprdSelect.Width = (int)(this.Width / 2.25);
                txtComment.Size = new Size((int)(sprdSelect.Width * 0.85),
                                           (int)(this.Height * 0.283));
                pnlModSelect.Width = (int)(sprdModTasks.Width * 0.825);

            }
            catch {; }
        }
#endif
        #endregion

#if AAS_OTHER_VERSION
        #region ScrollBar Wheel Handling

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr idHook);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr WindowFromPoint(int xPoint, int yPoint);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern int GetCurrentThreadId();
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern IntPtr GetModuleHandle(string lpModuleName);

        private const int WM_KEYDOWN =   0x100;
        private const int VK_INSERT =    0x2D;
        private const int VK_DELETE =    0x2E;

        private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        private IntPtr hMouseHook = IntPtr.Zero;
        private HookProc MouseHookProcedure;

        private const int WH_MOUSE = 7;
        private const int WM_MOUSEWHEEL = 0x020A;

        //mouse structures and constants
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        private struct EVENTMSG
        {
            public int message;
            public int paramL;
            public int paramH;
            public int time;
            public int hwnd;
        }
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        private struct Ctlparam
        {
            public IntPtr hWnd;
            public IntPtr param;
        }
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        private struct MOUSEHOOKSTRUCT
        {
            public POINT pt;
            public int hWnd;
            public int wHitTestCode;
            public int dwExtraInfo;
        }

        /// <summary>
        /// Thread-local mouse hook. While both module lists are visible it takes over mouse
        /// messages over the selected list. It also does so over the available list, but only when
        /// the selected list holds more rows than one page.
        /// </summary>
        private IntPtr MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            Ctlparam prm;
            // lParam points to a MOUSEHOOKSTRUCT for WH_MOUSE. It is read before the nCode test,
            // so the read also happens on calls that are only passed on.
            MOUSEHOOKSTRUCT MyMouseHookStruct = (MOUSEHOOKSTRUCT)System.Runtime.InteropServices.Marshal.PtrToStructure(
                                                lParam, typeof(MOUSEHOOKSTRUCT));

            try
            {
                // Windows requires a negative nCode to be passed straight on without processing.
                // Do not move this test below the struct handling.
                if (nCode < 0)
                    return CallNextHookEx(hMouseHook, nCode, wParam, lParam);
                else if (sprdSelected.Visible == true &&
                    sprdSelect.Visible == true)
                {
                    prm.hWnd = (IntPtr)MyMouseHookStruct.hWnd;
                    prm.param = lParam;

                    IntPtr hoverWindow = WindowFromPoint(MyMouseHookStruct.pt.X,
                                                         MyMouseHookStruct.pt.Y);
                    // Maximum + 1 is the row count of the scroll range. The extra condition routes
                    // wheel input from the left list only when the right list can actually scroll.
                    if (hoverWindow == sprdSelected.Handle ||
                                                                      (hoverWindow == sprdSelect.Handle &&
                         (sprdSelected.VerticalScrollBar.Values.Maximum + 1) > sprdSelected.VerticalScrollBar.PageSize))
                        return SendMessage((IntPtr)MyMouseHookStruct.hWnd, (int)MyMouseHookStruct.wHitTestCode, (int)wParam, (int)prm.param);
                    else
                        return CallNextHookEx(hMouseHook, nCode, wParam, lParam);
                }
                else
                {
                    return CallNextHookEx(hMouseHook, nCode, wParam,
                                          lParam);
                }

            }
            catch (Exception ex)
            {
                DMI_ErrorLog.ErrorLog.GetInstance().WriteErrorLog("AccountAnalysisCtrl.cs  MouseHookProc()  Exception = " + ex.Message);
                // Any failure is logged and the message is still passed on, so the rest of the
                // hook chain keeps working.
                return CallNextHookEx(hMouseHook, nCode, wParam, lParam);
            }
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hHook, int ncode, IntPtr wParam, IntPtr IParam);
        private void sprdSelectedEnterMouseCapture()
        {
            // The delegate is kept in a field so the garbage collector cannot reclaim it while
            // Windows still holds the hook pointer.
            MouseHookProcedure = new HookProc(MouseHookProc);
            // A zero module handle together with the current thread id installs the hook for this
            // UI thread only.
            hMouseHook = SetWindowsHookEx(WH_MOUSE, MouseHookProcedure, IntPtr.Zero, GetCurrentThreadId());
        }
        private void sprdSelectedExitMouseCapture()
        {
            // Unhooks only when a hook handle was obtained.
            if ((IntPtr)hMouseHook != IntPtr.Zero)
                UnhookWindowsHookEx(hMouseHook);
        }
        #endregion
#endif

        #region Events
#if AAS_OTHER_VERSION
		private void AccountAnalysisCtrl_Enter(object sender, System.EventArgs e)
		{
			ModuleSet MdSet = user.GetModuleSet(curModule);
			
            // Rebuilds the layout on entry only when the width is not 845, the width set by a
            // save, and the module does not require a selection.
            if (this.Width != 845 && !(MdSet.requiredSelection))
            {
                ReCalcHeightWidth(sprdSelected_Sheet1);
                ReCalcHeightWidth(sprdSelect_Sheet1);   
                RefreshData();
                ddbStart.Visible = true;
                ddbEnd.Visible = true;
                txtComment.Visible = true;
                // Sets the fixed width and undocks, then widens to the control. The tab strip then
                // stays at the control's width without filling it.
                tbAAS.Width = 845;
                tbAAS.Dock = DockStyle.None;
                sprdSelect.Visible = true;
                sprdSelected.Visible = true;
                tbAAS.Width = this.Width;
                ddbStart.BringToFront();
                ddbEnd.BringToFront();
                sprdSelect.BringToFront();
                sprdSelected.BringToFront();
                lblAvailable.BringToFront();
                lblSelected.BringToFront();
                btnSave.Visible = true; 
                btnCancel.Visible = true;
                pnlOpt.Visible = false;
            }
        }
#endif

        public void AccountAnalysisCtrl_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // Only the last date check decides isValid. A filled end date replaces the start
                // date's result, and isValid is not used afterwards.
                bool isValid = ddbStart.ValidateAndNotify();

                if (ddbEnd.Text != "  /  /    ")
                    isValid = ddbEnd.ValidateAndNotify();

                // A missing description cancels and returns before the other checks. A missing
                // analyst name cancels but falls through, so the start date check can add a second
                // prompt.
                if (string.IsNullOrEmpty(txtRevewDesc.Text))
                {
                    DMIMsgBoxDlg d = new DMIMsgBoxDlg(this.Width, this.Height, "Account Analysis", "Please enter a Review Description.",
                                                       false, false, true, user.GetCss());
                    e.Cancel = true;
                    // The dialog result is preset to Yes, so focus moves to the field unless the
                    // dialog changes it.
                    d.DialogResult = DialogResult.Yes;
                    d.ShowDialog();

                    if (d.DialogResult == DialogResult.Yes)
                    {
                        this.txtRevewDesc.Focus();
                    }

                    return;
                }

                if (string.IsNullOrEmpty(txtReviewerName.Text))
                {
                    DMIMsgBoxDlg d = new DMIMsgBoxDlg(this.Width, this.Height, "Account Analysis", "Please enter an Analyst Name.",
                                                       false, false, true, user.GetCss());
                    e.Cancel = true;
                    d.DialogResult = DialogResult.Yes;
                    d.ShowDialog();

                    if (d.DialogResult == DialogResult.Yes)
                    {
                        this.txtReviewerName.Focus();
                    }
                }

                // Only a truly empty text is caught here. The empty-mask text is left to
                // ValidateAndNotify above.
                if (ddbStart.Text == "") // We'll let ddbStart.ValidateAndNotify() give the date validation error message
                {
                    DMIMsgBoxDlg d = new DMIMsgBoxDlg(this.Width, this.Height, "Account Analysis", "Please enter a Start Date.",
                                                       false, false, true, user.GetCss());
                    this.ddbStart.Focus();
                    e.Cancel = true;
                    d.ShowDialog();
                    return;
                }

            }
            catch (Exception) { }
        }

        /// <summary>
        /// After the combo closes, focus moves to column 2 of the selected row in edit mode. The
        /// row is taken from the first selection range, so a selection must exist.
        /// </summary>
        private void AdtApprEmpNC_cboClosed(object sender, EventArgs e)
        {
            if (sender == this.sprdModTasks)
            {
                int r = this.sprdModTasks.ActiveSheet.GetSelection(0).Row;
                this.sprdModTasks.ActiveSheet.ActiveRowIndex = r;
                this.sprdModTasks.ActiveSheet.ActiveColumnIndex = 2;
                this.sprdModTasks.BringToFront();
                this.sprdModTasks.ActiveSheet.SetActiveCell(r, 2);
                this.sprdModTasks.ActiveSheet.SetActiveCell(r, 2, true);
            }
        }
        private void AdtApprTextNC_txtChanged(object sender, EventArgs e)
        {
        }
        private void AdtApprEmp_cboClosed(object sender, EventArgs e)
        {
            if (sender == this.sprdStrtTasks)
            {
                int r = this.sprdStrtTasks.ActiveSheet.GetSelection(0).Row;
                this.sprdStrtTasks.ActiveSheet.ActiveRowIndex = r;
                this.sprdStrtTasks.ActiveSheet.ActiveColumnIndex = 2;
                this.sprdStrtTasks.BringToFront();
                this.sprdStrtTasks.ActiveSheet.SetActiveCell(r, 2);
                this.sprdStrtTasks.ActiveSheet.SetActiveCell(r, 2, true);
            }
            else if (sender == this.sprdWPTasks)
            {
                int r = this.sprdWPTasks.ActiveSheet.GetSelection(0).Row;
                this.sprdWPTasks.ActiveSheet.ActiveRowIndex = r;
                this.sprdWPTasks.ActiveSheet.ActiveColumnIndex = 2;
                this.sprdWPTasks.BringToFront();
                this.sprdWPTasks.ActiveSheet.SetActiveCell(r, 2);
                this.sprdWPTasks.ActiveSheet.SetActiveCell(r, 2, true);
            }
        }
        /// <summary>
        /// Delete in column 3 clears that cell on whichever task sheet raised the key.
        /// </summary>
        private void AdtApprEmpNC_KeyDown(object sender, KeyEventArgs e)
        {
            int col = 0;
            int row = 0;
            Control eSender = (Control)sender;

            if (eSender == this.sprdStrtTasks)
            {
                col = this.sprdStrtTasks.ActiveSheet.ActiveColumnIndex;
                row = this.sprdStrtTasks.ActiveSheet.ActiveRowIndex;
            }
            else if (eSender == this.sprdModTasks)
            {
                col = this.sprdModTasks.ActiveSheet.ActiveColumnIndex;
                row = this.sprdModTasks.ActiveSheet.ActiveRowIndex;
            }
            else if (eSender == this.sprdWPTasks)
            {
                col = this.sprdWPTasks.ActiveSheet.ActiveColumnIndex;
                row = this.sprdWPTasks.ActiveSheet.ActiveRowIndex;
            }

            if ((col == 3) &&
                (e.KeyCode == Keys.Delete))
            {
                if (eSender == this.sprdStrtTasks)
                {
                    this.sprdStrtTasks.ActiveSheet.Cells[row, 3].Value = string.Empty;
                }
                else if (eSender == this.sprdModTasks)
                {
                    this.sprdModTasks.ActiveSheet.Cells[row, 3].Value = string.Empty;
                }
                else if (eSender == this.sprdWPTasks)
                {
                    this.sprdWPTasks.ActiveSheet.Cells[row, 3].Value = string.Empty;
                }
            }
        }
        private void chkViewAll_CheckedChanged(object sender, System.EventArgs e)
        {
            toggleSelectList();
        }

#if AAS_OTHER_VERSION
        /// <summary>
        /// Toggles docking at the bottom. Docked hides the header buttons and title and fixes the
        /// height at 301. Floating shows them again. The label's glyph is swapped to match the new
        /// state.
        /// </summary>
        private void lblFloat_Click(object sender, System.EventArgs e)
        {
            this.Dock = (this.Dock == System.Windows.Forms.DockStyle.Bottom) ? System.Windows.Forms.DockStyle.None : System.Windows.Forms.DockStyle.Bottom;
            ((OMBtnUpdate)InnControlMaster.GetInstance().CurScrn.GetCtrl(" UpdateButton1")).Enabled = true;

            if (this.Dock != DockStyle.None)
            {
                btnSave.Visible = false;
                btnCancel.Visible = false;
                btnClose.Visible = false;
                lblTitle.Visible = false;
                this.Height = 301;
            }
            else
            {
                btnSave.Visible = true;
                btnCancel.Visible = true;
                btnClose.Visible = true;
                lblTitle.Visible = true;
            }

            // lblFloat uses the Wingdings font, so these two characters show as two different
            // glyphs, one for each dock state.
            this.lblFloat.Text = (this.lblFloat.Text == "\x0035") ? "\x0036" : "\x0035";
        }
#endif
        private void lblFloat_MouseHover(object sender, System.EventArgs e) { this.Cursor = Cursors.Hand; }
        private void lblFloat_MouseLeave(object sender, System.EventArgs e) { this.Cursor = Cursors.Default; }

#if AAS_OTHER_VERSION
		/// <summary>
		/// Re-enables the host screen's update button and undocks before closing.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e) 
		{
            ((OMBtnUpdate)InnControlMaster.GetInstance().CurScrn.GetCtrl(" UpdateButton1")).Enabled = true;
            Dock = DockStyle.None;
            Close();
		}

		/// <summary>
		/// The panel closes only on Yes. btnSaveClicked is cleared after Close, so it is already
		/// false when a caller checks it after this cancel.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e) 
		{
			if(DMIMsgBoxDlg.ShowYesNo(this.Width, this.Height, "Account Analysis: Dirty Check",
				"Are you sure you want to lose any changes to the current analysis?", user.GetCss()) == DialogResult.Yes) 
			{
				this.Close();
				btnSaveClicked = false;
			}
		}
		/// <summary>
		/// Commits the three task sheets and then checks the dates before saving. Activating and
		/// editing each status cell first makes the grid commit a pending combo edit before it is
		/// read.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
            sprdStrtTasks.ActiveSheet.SetActiveCell(0, 1);
            sprdStrtTasks.ActiveSheet.SetActiveCell(0, 1, true);
            FarPoint.Win.Spread.CellType.ComboBoxCellType o = (FarPoint.Win.Spread.CellType.ComboBoxCellType)sprdStrtTasks.ActiveSheet.Cells[0, 1].CellType;
            // Index 1 on the header combo turns off the N/A rows. Every other row showing "N/A" is
            // reset to value 0 and index 0. On the set-up and wrap-up sheets the loop starts at
            // row 1, so the header row itself is left alone.
            if (o.SelectedIndex == 1)
            {
                int cntr = 0;
                for (int intRow = 1; intRow < sprdStrtTasks.ActiveSheet.RowCount; intRow++)
                {
                    o = (FarPoint.Win.Spread.CellType.ComboBoxCellType)sprdStrtTasks.ActiveSheet.Cells[intRow, 1].CellType;
                    if (sprdStrtTasks.ActiveSheet.Cells[intRow, 1].Text == "N/A")
                    {
                        sprdStrtTasks.ActiveSheet.Cells[intRow, 1].Value = 0;
                        o.SelectedIndex = 0;
                        cntr++;
                    }

                }
            }

            // This sheet's loop starts at row 0, unlike the other two sheets.
            sprdModTasks.ActiveSheet.SetActiveCell(0, 1);
            sprdModTasks.ActiveSheet.SetActiveCell(0, 1, true);
            o = (FarPoint.Win.Spread.CellType.ComboBoxCellType)sprdModTasks.ActiveSheet.Cells[0, 1].CellType;
            if (o.SelectedIndex == 1)
            {
              int  cntr = 0;
                for (int intRow = 0; intRow < sprdModTasks.ActiveSheet.RowCount; intRow++)
                {
                    o = (FarPoint.Win.Spread.CellType.ComboBoxCellType)sprdModTasks.ActiveSheet.Cells[intRow, 1].CellType;
                    if (sprdModTasks.ActiveSheet.Cells[intRow, 1].Text == "N/A")
                    {
                        sprdModTasks.ActiveSheet.Cells[intRow, 1].Value = 0;
                        o.SelectedIndex = 0;
                        cntr++;
                    }
                }
            }
            
            sprdWPTasks.ActiveSheet.SetActiveCell(0, 1);
            sprdWPTasks.ActiveSheet.SetActiveCell(0, 1, true);
            o = (FarPoint.Win.Spread.CellType.ComboBoxCellType)sprdWPTasks.ActiveSheet.Cells[0, 1].CellType;
            if (o.SelectedIndex == 1)
            {    
                int cntr = 0; 
                for (int intRow = 1; intRow < sprdWPTasks.ActiveSheet.RowCount; intRow++)
                {
                    o = (FarPoint.Win.Spread.CellType.ComboBoxCellType)sprdWPTasks.ActiveSheet.Cells[intRow, 1].CellType; 
                    if (sprdWPTasks.ActiveSheet.Cells[intRow, 1].Text == "N/A")
                    {
                        sprdWPTasks.ActiveSheet.Cells[intRow, 1].Value = 0;
                        o.SelectedIndex = 0;
                        cntr++;
                    }
                }
            }

            if((ddbStart.Text != "") &&
               (ddbStart.Text != "  /  /    "))
            {
                // An empty end date takes the start date. Otherwise DateTime.Parse reads both
                // dates in the current culture, and an end before the start stops the save.
                if (ddbEnd.Text == "" || ddbEnd.Text == "  /  /    ")
                {
                    ddbEnd.Text = ddbStart.Text;
                }
                else if (DateTime.Parse(ddbEnd.Text) < DateTime.Parse(ddbStart.Text))
                {
                    DMIMsgBoxDlg d = new DMIMsgBoxDlg(this.Width, this.Height,
                        "Invalid End Date.", "End Date Has to Be Grater than or Equal to Start Date.",
                        false, false, true, user.GetCss());
                    d.DialogResult = DialogResult.Cancel;
                    d.ShowDialog();
                    if (d.DialogResult == DialogResult.Yes)
                        this.ddbEnd.Focus();
                    return;
                }
            }
            else
            {
                ddbStart.Focus();
                DMIMsgBoxDlg d = new DMIMsgBoxDlg(this.Width, this.Height,
                    "Invalid Start Date.", "End Date has to be after Start Date.",
                    false, false, true, user.GetCss());
                d.ShowDialog();
                return;
            }

            // Runs the same prompts as leaving the control. A cancelled check stops the save.
            CancelEventArgs cea = new CancelEventArgs();
            AccountAnalysisCtrl_Validating(sender, cea);
            if (cea.Cancel)
                return;
            SaveButton.Enabled = true;
            btnSaveClicked = true;
            MdSetCalc.UpdateLinkedModulesOnly();
            this.Dock = DockStyle.None;
            // 845 is the width that AccountAnalysisCtrl_Enter checks to decide whether to rebuild
            // the layout.
            this.Width = 845;
            this.Close();
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // iSelected counts the rows added, so the "nothing selected" branch is reached when
            // no row was added.
            int iSelected = 0;
            for (int iRow = 0; iRow < this.sprdSelect_Sheet1.RowCount; iRow++)
            {
                if (this.sprdSelect_Sheet1.Cells[iRow, 0].Locked == false && this.sprdSelect_Sheet1.IsSelected(iRow, 0))
                {
                    // An unlocked, selected row is added. Its column 3 Tag is the index into
                    // MdSetCalc.Modules set by toggleSelectList.
                    this.MdSetCalc.Get(int.Parse(this.sprdSelect_Sheet1.Cells[iRow, 3].Tag.ToString())).showOnScreen = true;
                    iSelected++;
                }
            }

            RefreshData();

            if (iSelected == 0)
            {
                ddbEnd.Visible = false;
                ddbStart.Visible = false;
                txtComment.Visible = false;
                tbAAS.Dock = DockStyle.Fill;

                sprdSelect.Visible = false;
                sprdSelected.Visible = false;
                lblAvailable.Visible = false;
                lblSelected.Visible = false;
                btnSave.Visible = false;
                btnCancel.Visible = false;
                pnlOpt.Visible = true;
            }
            else
            {
                sprdSelect.Size = new Size((int)(this.Width / 2.5), (int)((this.Height * 0.2833) + 5));
                sprdSelected.Size = new Size(sprdSelect.Width, (int)((this.Height * 0.2833) + 5));
                sprdSelect.Width = (int)(this.Width / 2.5);
                txtComment.Size = new Size((int)(sprdSelect.Width * 0.85), (int)(this.Height * 0.283));
                pnlModSelect.Width = (int)(sprdModTasks.Width * 0.825);
            }
        }
        private void btmRemoveAll_Click(object sender, System.EventArgs e)
        {
            // Every selected row is unshown and flagged for an analysis refresh, locked rows
            // included. Then the panel switches to the output-option view.
            for (int iRow = 0; iRow < this.sprdSelected_Sheet1.RowCount; iRow++)
            {
                this.MdSetCalc.Get(int.Parse(this.sprdSelected_Sheet1.Cells[iRow, 3].Tag.ToString())).showOnScreen = false;
                this.MdSetCalc.Get(int.Parse(this.sprdSelected_Sheet1.Cells[iRow, 3].Tag.ToString())).refreshAnalysisData = true;
            }
            ddbEnd.Visible = false;
            ddbStart.Visible = false;
            txtComment.Visible = false;
            tbAAS.Dock = DockStyle.Fill;

            sprdSelect.Visible = false;
            sprdSelected.Visible = false;
            lblAvailable.Visible = false;
            lblSelected.Visible = false;

            btnSave.Visible = false;
            btnCancel.Visible = false;
            pnlOpt.Visible = true;
        }
        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            int iSelected = 0;
            for (int iRow = 0; iRow < this.sprdSelected_Sheet1.RowCount; iRow++)
            {
                if (this.sprdSelected_Sheet1.Cells[iRow, 0].Locked == false)
                {
                    // Only rows that are unlocked, not required and still unsaved are removed.
                    // Locked rows are counted instead.
                    if ((sender == this.btnRemove) && (!this.MdSetCalc.Get(int.Parse(this.sprdSelected_Sheet1.Cells[iRow, 3].Tag.ToString())).requiredSelection) &&
                         (this.MdSetCalc.Get(int.Parse(this.sprdSelected_Sheet1.Cells[iRow, 3].Tag.ToString())).analysisUnsaved))
                    {
                        this.MdSetCalc.Get(int.Parse(this.sprdSelected_Sheet1.Cells[iRow, 3].Tag.ToString())).showOnScreen = false;
                        this.MdSetCalc.Get(int.Parse(this.sprdSelected_Sheet1.Cells[iRow, 3].Tag.ToString())).refreshAnalysisData = true;
                    }
                }
                else
                    iSelected++;
            }

            RefreshData();

            // When every selected row is locked, nothing removable remains, and the panel switches
            // to the output-option view.
            if (iSelected == this.sprdSelected_Sheet1.RowCount)
            {
                ddbEnd.Visible = false;
                ddbStart.Visible = false;
                txtComment.Visible = false;
                tbAAS.Dock = DockStyle.Fill;
                sprdSelect.Visible = false;
                sprdSelected.Visible = false;
                lblAvailable.Visible = false;
                lblSelected.Visible = false;
                btnSave.Visible = false;
                btnCancel.Visible = false;
                pnlOpt.Visible = true;
            }
            else
            {
                sprdSelect.Size = new Size((int)(this.Width / 2.5), (int)((this.Height * 0.2833) + 5));
                sprdSelected.Size = new Size(sprdSelect.Width, (int)((this.Height * 0.2833) + 5));
                sprdSelect.Width = (int)(this.Width / 2.5);
                txtComment.Size = new Size((int)(sprdSelect.Width * 0.85), (int)(this.Height * 0.283));
                pnlModSelect.Width = (int)(sprdModTasks.Width * 0.825);
            }
        }
        private void btnAddAll_Click(object sender, System.EventArgs e)
        {
            for (int iRow = 0; iRow < this.sprdSelect_Sheet1.RowCount; iRow++)
            {
                if (this.sprdSelect_Sheet1.Cells[iRow, 0].Locked == false)
                {
                    this.MdSetCalc.Get(int.Parse(this.sprdSelect_Sheet1.Cells[iRow, 3].Tag.ToString())).showOnScreen = true;
                }
            }

            RefreshData();
            sprdSelect.Size = new Size((int)(this.Width / 2.5), (int)((this.Height * 0.2833) + 5));
            sprdSelected.Size = new Size(sprdSelect.Width, (int)((this.Height * 0.2833) + 5));
            sprdSelect.Width = (int)(this.Width / 2.5);
            txtComment.Size = new Size((int)(sprdSelect.Width * 0.85), (int)(this.Height * 0.283));
            pnlModSelect.Width = (int)(sprdModTasks.Width * 0.825);
        }

        /// <summary>
        /// Sets every status combo to index 1. For non-analysts the "1. Review Status" wrap-up row
        /// is skipped. The match is on that exact text. The grids are disabled while this runs and
        /// are always re-enabled in finally, even after a swallowed exception.
        /// </summary>
        private void btnCheckAll_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.UseWaitCursor = true;
                this.sprdStrtTasks.Enabled = false;
                this.sprdModTasks.Enabled = false;
                this.sprdWPTasks.Enabled = false;
                dmiReviewInit r = new dmiReviewInit();
                r.ID = user.UserId;
                for (int iRow = 0; iRow < this.sprdStrtTasks.ActiveSheet.RowCount; iRow++)
                {
                    FarPoint.Win.Spread.CellType.ComboBoxCellType o = sprdStrtTasks.ActiveSheet.Cells[iRow, 1].CellType as FarPoint.Win.Spread.CellType.ComboBoxCellType;
                       if (o != null) o.SelectedIndex = 1;
                }
                for (int iRow = 0; iRow < this.sprdModTasks.ActiveSheet.RowCount; iRow++)
                {
                    // The module sheet is set at column 1 here, like the other sheets.
                    FarPoint.Win.Spread.CellType.ComboBoxCellType o = sprdModTasks.ActiveSheet.Cells[iRow, 1].CellType as FarPoint.Win.Spread.CellType.ComboBoxCellType;
                    if (o != null) o.SelectedIndex = 1;
                }
                for (int iRow = 0; iRow < this.sprdWPTasks.ActiveSheet.RowCount; iRow++)
                {
                    if (this.UserIsAnalyst)
                    {
                        FarPoint.Win.Spread.CellType.ComboBoxCellType o = this.sprdWPTasks.ActiveSheet.Cells[iRow, 1].CellType as FarPoint.Win.Spread.CellType.ComboBoxCellType;
                        if (o != null) o.SelectedIndex = 1;
                    }
                    else
                    {
                        if (this.sprdWPTasks.ActiveSheet.Cells[iRow, 0].Text != "1. Review Status")
                        {
                            FarPoint.Win.Spread.CellType.ComboBoxCellType o = this.sprdWPTasks.ActiveSheet.Cells[iRow, 1].CellType as FarPoint.Win.Spread.CellType.ComboBoxCellType;
                            if (o != null) o.SelectedIndex = 1;
                        }
                    }
                }
            }
            catch 
            {
            } 
            finally
            {
                this.UseWaitCursor = false;
                this.sprdStrtTasks.Enabled = true;
                this.sprdModTasks.Enabled = true;
                this.sprdWPTasks.Enabled = true;
            }

        }
#endif

        /// <summary>
        /// The two lists keep only one selection between them. Selecting in one clears the other.
        /// </summary>
        private void sprdSelect_SelectionChanged(object sender, FarPoint.Win.Spread.SelectionChangedEventArgs e)
		{
			if(sprdSelected.Visible == true)
				sprdSelected.ActiveSheet.RemoveSelection(0);
		}

		private void sprdSelected_SelectionChanged(object sender, FarPoint.Win.Spread.SelectionChangedEventArgs e)
		{
			if(sprdSelect.Visible == true)
				sprdSelect.ActiveSheet.RemoveSelection(0);
		}
#if AAS_OTHER_VERSION

        /// <summary>
        /// Each comment edit calls UpdateLinkedModulesOnly on the calculation set.
        /// </summary>
        private void txtComment_TextChanged(object sender, System.EventArgs e)
        {
            this.MdSetCalc.UpdateLinkedModulesOnly();
        }
#endif

#if AAS_OTHER_VERSION
        /* Sprd Start controlls */
        private void sprdStrtTasks_CellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            // A click on the status column activates the cell and enters edit mode, so the combo
            // opens with one click.
            if (e.Column == this.sprdStrtTasks_Sheet1.Columns.Get(1).Index)
            {
                this.sprdStrtTasks.ActiveSheet.SetActiveCell(e.Row, e.Column);
                this.sprdStrtTasks.ActiveSheet.SetActiveCell(e.Row, e.Column, true);
            }
        }
        /// <summary>
        /// The first row is the header row. Choosing N/A there marks every other row N/A, with
        /// value 0 and Tag "N/A", which updateReviewed reads back. Choosing Yes gives each other
        /// row a new status cell of the number type with value 0. Any change to a status cell then
        /// refreshes the reviewed flags.
        /// </summary>
        private void sprdStrtTasks_ComboCloseUp(object sender, EditorNotifyEventArgs e)
        {
            if ((e.Column == 1) && (e.Row == 0))
            {
                if (this.sprdStrtTasks.ActiveSheet.ActiveCell.Text == "N/A")
                {
                    for (int intRow = 1; intRow < this.sprdStrtTasks.ActiveSheet.RowCount; intRow++)
                    {
                        ((DMINumberCellType)this.sprdStrtTasks.ActiveSheet.Cells[intRow, 1].CellType).Minimum = 0;
                        ((DMINumberCellType)this.sprdStrtTasks.ActiveSheet.Cells[intRow, 1].CellType).Maximum = 1;
                        ((DMINumberCellType)this.sprdStrtTasks.ActiveSheet.Cells[intRow, 1].CellType).DecimalPlaces = 0;
                        this.sprdStrtTasks.ActiveSheet.Cells[intRow, 1].Value = 0;
                        this.sprdStrtTasks.ActiveSheet.Cells[intRow, 1].Tag = "N/A";
                    }
                }
                else if (this.sprdStrtTasks.ActiveSheet.ActiveCell.Text == "Yes")
                {
                    for (int intRow = 1; intRow < this.sprdStrtTasks.ActiveSheet.RowCount; intRow++)
                    {
                        DMINumberCellType b = new DMINumberCellType();
                        this.sprdStrtTasks.ActiveSheet.Cells[intRow, 1].CellType = b;
                        ((DMINumberCellType)this.sprdStrtTasks.ActiveSheet.Cells[intRow, 1].CellType).Minimum = 0;
                        ((DMINumberCellType)this.sprdStrtTasks.ActiveSheet.Cells[intRow, 1].CellType).Maximum = 1;
                        ((DMINumberCellType)this.sprdStrtTasks.ActiveSheet.Cells[intRow, 1].CellType).DecimalPlaces = 0;
                        this.sprdStrtTasks.ActiveSheet.Cells[intRow, 1].Value = 0;
                    }
                }

                updateReviewed();
            }
            else if ((e.Column == 1) && (e.Row > 0))
            {
                updateReviewed();
            }
        }


        private void sprdModTasks_CellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            if (e.Column == this.sprdModTasks_Sheet1.Columns.Get(1).Index)
            {
                this.sprdModTasks.ActiveSheet.SetActiveCell(e.Row, e.Column);
                this.sprdModTasks.ActiveSheet.SetActiveCell(e.Row, e.Column, true);
            }
        }
        /// <summary>
        /// Same header-row rule as the set-up sheet, applied to module tasks.
        /// </summary>
        private void sprdModTasks_ComboCloseUp(object sender, EditorNotifyEventArgs e)
        {
            if ((e.Column == 1) && (e.Row == 0))
            {
                if (this.sprdModTasks.ActiveSheet.ActiveCell.Text == "N/A")
                {
                    for (int intRow = 1; intRow < this.sprdModTasks.ActiveSheet.RowCount; intRow++)
                    {
                        ((DMINumberCellType)this.sprdModTasks.ActiveSheet.Cells[intRow, 1].CellType).Minimum = 0;
                        ((DMINumberCellType)this.sprdModTasks.ActiveSheet.Cells[intRow, 1].CellType).Maximum = 1;
                        ((DMINumberCellType)this.sprdModTasks.ActiveSheet.Cells[intRow, 1].CellType).DecimalPlaces = 0;
                        this.sprdModTasks.ActiveSheet.Cells[intRow, 1].Value = 0;
                        this.sprdModTasks.ActiveSheet.Cells[intRow, 1].Tag = "N/A";
                    }
                }
                else if (this.sprdModTasks.ActiveSheet.ActiveCell.Text == "Yes")
                {
                    for (int intRow = 1; intRow < this.sprdModTasks.ActiveSheet.RowCount; intRow++)
                    {
                        DMINumberCellType b = new DMINumberCellType();
                        this.sprdModTasks.ActiveSheet.Cells[intRow, 1].CellType = b;
                        ((DMINumberCellType)this.sprdModTasks.ActiveSheet.Cells[intRow, 1].CellType).Minimum = 0;
                        ((DMINumberCellType)this.sprdModTasks.ActiveSheet.Cells[intRow, 1].CellType).Maximum = 1;
                        ((DMINumberCellType)this.sprdModTasks.ActiveSheet.Cells[intRow, 1].CellType).DecimalPlaces = 0;
                        this.sprdModTasks.ActiveSheet.Cells[intRow, 1].Value = 0;
                    }
                }
                updateReviewed();

            }
            else if ((e.Column == 1) && (e.Row > 0))
            {
                updateReviewed();
            }
        }


        private void sprdWPTasks_CellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            if (e.Column == this.sprdWPTasks_Sheet1.Columns.Get(1).Index)
            {
                this.sprdWPTasks.ActiveSheet.SetActiveCell(e.Row, e.Column);
                this.sprdWPTasks.ActiveSheet.SetActiveCell(e.Row, e.Column, true);
            }
        }
        /// <summary>
        /// Same header-row rule as the set-up sheet, applied to wrap-up tasks.
        /// </summary>
        private void sprdWPTasks_ComboCloseUp(object sender, EditorNotifyEventArgs e)
        {
            if ((e.Column == 1) && (e.Row == 0))
            {
                if (this.sprdWPTasks.ActiveSheet.ActiveCell.Text == "N/A")
                {
                    for (int intRow = 1; intRow < this.sprdWPTasks.ActiveSheet.RowCount; intRow++)
                    {
                        ((DMINumberCellType)this.sprdWPTasks.ActiveSheet.Cells[intRow, 1].CellType).Minimum = 0;
                        ((DMINumberCellType)this.sprdWPTasks.ActiveSheet.Cells[intRow, 1].CellType).Maximum = 1;
                        ((DMINumberCellType)this.sprdWPTasks.ActiveSheet.Cells[intRow, 1].CellType).DecimalPlaces = 0;
                        this.sprdWPTasks.ActiveSheet.Cells[intRow, 1].Value = 0;
                        this.sprdWPTasks.ActiveSheet.Cells[intRow, 1].Tag = "N/A";
                    }
                }
                else if (this.sprdWPTasks.ActiveSheet.ActiveCell.Text == "Yes")
                {
                    for (int intRow = 1; intRow < this.sprdWPTasks.ActiveSheet.RowCount; intRow++)
                    {
                        DMINumberCellType b = new DMINumberCellType();
                        this.sprdWPTasks.ActiveSheet.Cells[intRow, 1].CellType = b;
                        ((DMINumberCellType)this.sprdWPTasks.ActiveSheet.Cells[intRow, 1].CellType).Minimum = 0;
                        ((DMINumberCellType)this.sprdWPTasks.ActiveSheet.Cells[intRow, 1].CellType).Maximum = 1;
                        ((DMINumberCellType)this.sprdWPTasks.ActiveSheet.Cells[intRow, 1].CellType).DecimalPlaces = 0;
                        this.sprdWPTasks.ActiveSheet.Cells[intRow, 1].Value = 0;
                    }
                }
                updateReviewed();

            }
            else if ((e.Column == 1) && (e.Row > 0))
            {
                updateReviewed();
            }
        }
#endif

        private void sprdParams_CellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            // Column 4 holds the value editors set up by setSprdParamsCombox, so one click opens
            // them.
            if (e.Column == this.sprdParams_Sheet1.Columns.Get(4).Index)
            {
                this.sprdParams.ActiveSheet.SetActiveCell(e.Row, e.Column);
                this.sprdParams.ActiveSheet.SetActiveCell(e.Row, e.Column, true);
            }
        }

#if AAS_OTHER_VERSION
        /// <summary>
        /// Row 0 drives rows below it. Month End sets rows 0 and 1, Quarter End sets only row 0,
        /// and Year End sets rows 0 to 2. Other rows keep their value.
        /// </summary>
        private void sprdParams_ComboCloseUp(object sender, FarPoint.Win.Spread.EditorNotifyEventArgs e)
        {
            if (e.Row == 0)
            {
                if (this.sprdParams.ActiveSheet.ActiveCell.Text == "Month End")
                {
                    this.sprdParams.ActiveSheet.Cells[0, 5].Value = "Month End";
                    this.sprdParams.ActiveSheet.Cells[1, 5].Value = "Month End";
                }
                else if (this.sprdParams.ActiveSheet.ActiveCell.Text == "Quarter End")
                {
                    this.sprdParams.ActiveSheet.Cells[0, 5].Value = "Quarter End";
                }
                else if (this.sprdParams.ActiveSheet.ActiveCell.Text == "Year End")
                {
                    this.sprdParams.ActiveSheet.Cells[0, 5].Value = "Year End";
                    this.sprdParams.ActiveSheet.Cells[1, 5].Value = "Year End";
                    this.sprdParams.ActiveSheet.Cells[2, 5].Value = "Year End";
                }
            }
        }
#endif
        #endregion Events

#if AAS_OTHER_VERSION
        #region Helper_Functions
        /// <summary>
        /// Shown when the date box reports an invalid date. The box's own reason is the dialog
        /// caption.
        /// </summary>
        private void ddbStart_DmiInvalidDate(object sender, EventArgs e)
        {
            this.ddbStart.Focus();
            DMIMsgBoxDlg d = new DMIMsgBoxDlg(this.Width, this.Height, ((DMIDateBox)sender).InvalidDateReason,
                "Please enter or select a Start Date.", false, false, true, user.GetCss());
            d.DialogResult = DialogResult.Cancel;
            d.ShowDialog();
        }
        private void ddbEnd_DmiInvalidDate(object sender, EventArgs e)
        {
            this.ddbEnd.Focus();
            DMIMsgBoxDlg d = new DMIMsgBoxDlg(this.Width, this.Height, ((DMIDateBox)sender).InvalidDateReason,
                "Please enter or select an End Date.", false, false, true, user.GetCss());
            d.DialogResult = DialogResult.Cancel;
            d.ShowDialog();
        }
        private void ddbQAdt_DmiInvalidDate(object sender, EventArgs e)
        {
            this.ddbQAdt.Focus();
            DMIMsgBoxDlg d = new DMIMsgBoxDlg(this.Width, this.Height, ((DMIDateBox)sender).InvalidDateReason,
                "Please enter or select a QA Date.", false, false, true, user.GetCss());
            d.DialogResult = DialogResult.Cancel;
            d.ShowDialog();
        }

        /// <summary>
        /// Rebuilds both module lists from MdSetCalc. Column 3 Tag holds the module's index in
        /// MdSetCalc.Modules, and the add and remove handlers read it back. Cells are written by
        /// row index, so the sheet must already allow these rows.
        /// </summary>
        private void toggleSelectList()
        {
            // we are in view all view
            if (this.chkViewAll.Checked)
            {
                int row = 0;
                for (int i = 0; i < MdSetCalc.Modules.Count; i++)
                {
                    // View All lists every module except the current one. The current module goes
                    // into the first row of the selected list, locked and bold, so it cannot be
                    // removed.
                    if (!curModuleObjName.Contains(MdSetCalc.Modules[i].ModObjName))
                    {
                        this.sprdSelect_Sheet1.Cells[row, 0].Value = MdSetCalc.Modules[i].ModName;
                        this.sprdSelect_Sheet1.Cells[row, 3].Tag = i;
                        this.sprdSelect_Sheet1.Cells[row, 3].Value = true;
                        row++;
                    }
                    else
                    {
                        this.sprdSelected_Sheet1.Cells[0, 0].Value = MdSetCalc.Modules[i].ModName;
                        this.sprdSelected_Sheet1.Cells[0, 0].Locked = true;
                        this.sprdSelected_Sheet1.Cells[0, 0].Enabled = false;
                        this.sprdSelected_Sheet1.Cells[0, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
                        this.sprdSelected_Sheet1.Cells[0, 0].Font = new Font("Calibri", 11, FontStyle.Bold);
                        this.sprdSelected_Sheet1.Cells[0, 1].Value = true;
                        this.sprdSelected_Sheet1.Cells[0, 3].Tag = i;
                        this.sprdSelected_Sheet1.Cells[0, 3].Value = true;
                    }
                }
            }
            else // we are in regular view
            {
                int row = 0;
                // for this.sprdSelected_Sheet1:
                for (int i = 0; i < MdSetCalc.Modules.Count; i++)
                {
                    // if mod is selected to show (mod is in sprdSelected)
                    if (MdSetCalc.Modules[i].showOnScreen && !MdSetCalc.Modules[i].requiredSelection)
                    {
                        this.sprdSelected_Sheet1.Cells[row, 0].Value = MdSetCalc.Modules[i].ModName;
                        this.sprdSelected_Sheet1.Cells[row, 3].Tag = i;
                        this.sprdSelected_Sheet1.Cells[row, 3].Value = true;
                        row++;
                    }
               }
                // else for sprdSelected_Sheet1:
                if (row == 0)
                {
                    this.sprdSelected_Sheet1.Cells[0, 0].Value = MdSetCalc.Modules[MdSetCalc.GetStart()].ModName;
                    this.sprdSelected_Sheet1.Cells[0, 0].Locked = true;
                    this.sprdSelected_Sheet1.Cells[0, 0].Enabled = false;
                    this.sprdSelected_Sheet1.Cells[0, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
                    this.sprdSelected_Sheet1.Cells[0, 0].Font = new Font("Calibri", 11, FontStyle.Bold);
                    this.sprdSelected_Sheet1.Cells[0, 1].Value = true;

                    MdSetCalc.Modules[MdSetCalc.GetStart()].showOnScreen = true;
                }
                
                // Now do for the sprdSelect_Sheet1
                row = 0;

                for (int i = 0; i < MdSetCalc.Modules.Count; i++)
                {
                    // A module is available only if it is not already shown, not required, and its
                    // ModObjName does not contain ".M".
                    if (MdSetCalc.Modules[i].showOnScreen == false &&
                        MdSetCalc.Modules[i].requiredSelection == false &&
                        MdSetCalc.Modules[i].ModObjName.Contains(".M") == false)
                    {
                        this.sprdSelect_Sheet1.Cells[row, 0].Value = MdSetCalc.Modules[i].ModName;
                        this.sprdSelect_Sheet1.Cells[row, 3].Tag = i;
                        this.sprdSelect_Sheet1.Cells[row, 3].Value = false;
                        row++;
                    }
                }
            }

            // The selected list is read-only. Column 0 holds the name; the remaining columns are
            // hidden, and column 3 holds the module-index tag.
            sprdSelected.ActiveSheet.RemoveSelection(0);
            sprdSelected.ActiveSheet.OperationMode = OperationMode.ReadOnly;
            sprdSelected.ActiveSheet.Columns[1].Visible = false;
            sprdSelected.ActiveSheet.Columns[1].Width = 18;
            sprdSelected.ActiveSheet.Columns[2].Visible = false;
            sprdSelected.ActiveSheet.Columns[3].Visible = false;
            sprdSelected.ActiveSheet.Columns[4].Visible = false;

            // Hide check box column
            sprdSelect.ActiveSheet.Columns[1].Visible = false;
            sprdSelect.ActiveSheet.Columns[1].Width = 18;
            sprdSelect.ActiveSheet.Columns[2].Visible = false;
            sprdSelect.ActiveSheet.Columns[3].Visible = false;
            sprdSelect.ActiveSheet.Columns[4].Visible = false;

            ReCalcHeightWidth(sprdSelected_Sheet1);
            ReCalcHeightWidth(sprdSelect_Sheet1);
        }

        private void FillSprdStrt()
        {
            Regex regex;
            regex = new Regex(@"\d+", RegexOptions.Compiled | RegexOptions.IgnoreCase);

            // Clear spreadsheet.  Required after Account Analysis has been viewed once.
            this.sprdStrtTasks_Sheet1.Rows.Clear();

            int testRow = 0;
            // Sprd Strt tasks.
            this.sprdStrtTasks_Sheet1.RowCount = this.sprdStrtTasks_Sheet1.RowCount + MdSetAccount.GetStrtTasks().Count;
            for (int intRow = 0; intRow < MdSetAccount.GetStrtTasks().Count; intRow++)
            {
                this.sprdStrtTasks_Sheet1.Rows.Get(intRow + testRow).Visible = false;
                sprdStrtTasks_Sheet1.Cells[intRow + testRow, 0].Text = MdSetAccount.GetStrtTasks()[intRow].Descr;
                sprdStrtTasks_Sheet1.Cells[intRow + testRow, 0].Font = new Font("Calibri", 11, FontStyle.Regular);
                // Bold when the text before the first '.' contains a digit. For example "1.
                // Activity" is bold, while a description with no number before its first period
                // stays regular.
                if(regex.IsMatch(sprdStrtTasks_Sheet1.Cells[intRow + testRow, 0].Text.Split(new char[] {'.'})[0]))
                    sprdStrtTasks_Sheet1.Cells[intRow + testRow, 0].Font = new Font("Calibri", 11, FontStyle.Bold);
                sprdStrtTasks_Sheet1.Cells[intRow + testRow, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
                sprdStrtTasks_Sheet1.Cells[intRow + testRow, 0].Locked = true;
                sprdStrtTasks_Sheet1.Cells[intRow + testRow, 0].Enabled = false;
                ((DMINumberCellType)sprdStrtTasks_Sheet1.Cells[intRow + testRow, 1].CellType).Minimum = 0;
                ((DMINumberCellType)sprdStrtTasks_Sheet1.Cells[intRow + testRow, 1].CellType).Maximum = 1;
                ((DMINumberCellType)sprdStrtTasks_Sheet1.Cells[intRow + testRow, 1].CellType).DecimalPlaces = 0;
                sprdStrtTasks_Sheet1.Cells[intRow + testRow, 1].Value = 0;
                sprdStrtTasks_Sheet1.Cells[intRow + testRow, 1].Tag = 0;
                // Encoding of the status cell. Tag 0 means not reviewed, Tag 1 means reviewed, and
                // Tag 2 means reviewed but not applicable. Value is 1 only for reviewed tasks that
                // are not N/A. Rows start hidden and are shown only when the task is reviewed.
                if (MdSetAccount.GetStrtTasks()[intRow].IsReviewed == true)
                {
                    this.sprdStrtTasks_Sheet1.Rows.Get(intRow + testRow).Visible = true;
                    this.sprdStrtTasks_Sheet1.Cells[intRow + testRow, 1].Value = 1;
                    this.sprdStrtTasks_Sheet1.Cells[intRow + testRow, 1].Tag = 1;
                    if (MdSetAccount.GetStrtTasks()[intRow].IsNA == true)
                    {
                        ((DMINumberCellType)sprdStrtTasks_Sheet1.Cells[intRow + testRow, 1].CellType).Minimum = 0;
                        ((DMINumberCellType)sprdStrtTasks_Sheet1.Cells[intRow + testRow, 1].CellType).Maximum = 1;
                        ((DMINumberCellType)sprdStrtTasks_Sheet1.Cells[intRow + testRow, 1].CellType).DecimalPlaces = 0;
                        this.sprdStrtTasks_Sheet1.Cells[intRow + testRow, 1].Value = 0;
                        this.sprdStrtTasks_Sheet1.Cells[intRow + testRow, 1].Tag = 2;
                    }
                }
                
                this.sprdStrtTasks_Sheet1.Rows.Get(intRow + testRow).Height = (float)dbRowHeight;
                // When the first task is reviewed and applicable, every later row is hidden and
                // the loop stops. Rows after the first are then left with no text, font or status,
                // because they were only just added.
                if (intRow == 0 && testRow == 0 && MdSetAccount.GetStrtTasks()[intRow].IsReviewed == true && MdSetAccount.GetStrtTasks()[intRow].IsNA == false)
                {
                    for (int i = 1; i < this.sprdStrtTasks_Sheet1.RowCount; i++)
                        this.sprdStrtTasks_Sheet1.Rows.Get(i).Visible = false;
                    break;
                }
            }

            // Row 0's status cell is always in edit mode, so the header combo is ready without a
            // click.
            this.sprdStrtTasks_Sheet1.SetEditModePermanent(0, 1);
        }
        private void FillSprdModTSK()
        {
            Regex regex;
            regex = new Regex(@"\d+", RegexOptions.Compiled | RegexOptions.IgnoreCase);

            // Clear spreadsheet.  Required after Account Analysis has been viewed once.
            this.sprdModTasks_Sheet1.Rows.Clear();

            // Module specific tasks tasks.
            this.sprdModTasks_Sheet1.RowCount = this.sprdModTasks_Sheet1.RowCount + MdSetAccount.GetModTasks().Count;
            for (int intRow = 0; intRow < MdSetAccount.GetModTasks().Count; intRow++)
            {
                this.sprdModTasks_Sheet1.Rows.Get(intRow).Visible = false;
                sprdModTasks_Sheet1.Cells[intRow, 0].Text = MdSetAccount.GetModTasks()[intRow].Descr;
                sprdModTasks_Sheet1.Cells[intRow, 0].Font = new Font("Calibri", 11, FontStyle.Regular);
                if (regex.IsMatch(sprdModTasks_Sheet1.Cells[intRow, 0].Text.Split(new char[] { '.' })[0]))
                    sprdModTasks_Sheet1.Cells[intRow, 0].Font = new Font("Calibri", 11, FontStyle.Bold);
                sprdModTasks_Sheet1.Cells[intRow, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
                sprdModTasks_Sheet1.Cells[intRow, 0].Locked = true;
                sprdModTasks_Sheet1.Cells[intRow, 0].Enabled = false;
                ((DMINumberCellType)sprdModTasks_Sheet1.Cells[intRow, 1].CellType).Minimum = 0;
                ((DMINumberCellType)sprdModTasks_Sheet1.Cells[intRow, 1].CellType).Maximum = 1;
                ((DMINumberCellType)sprdModTasks_Sheet1.Cells[intRow, 1].CellType).DecimalPlaces = 0;
                sprdModTasks_Sheet1.Cells[intRow, 1].Value = 0;
                sprdModTasks_Sheet1.Cells[intRow, 1].Tag = 0;
                if (MdSetAccount.GetModTasks()[intRow].IsReviewed == true)
                {
                    this.sprdModTasks_Sheet1.Rows.Get(intRow).Visible = true;
                    this.sprdModTasks_Sheet1.Cells[intRow, 1].Value = 1;
                    this.sprdModTasks_Sheet1.Cells[intRow, 1].Tag = 1;
                    if (MdSetAccount.GetModTasks()[intRow].IsNA == true)
                    {
                        ((DMINumberCellType)sprdModTasks_Sheet1.Cells[intRow, 1].CellType).Minimum = 0;
                        ((DMINumberCellType)sprdModTasks_Sheet1.Cells[intRow, 1].CellType).Maximum = 1;
                        ((DMINumberCellType)sprdModTasks_Sheet1.Cells[intRow, 1].CellType).DecimalPlaces = 0;
                        this.sprdModTasks_Sheet1.Cells[intRow, 1].Value = 0;
                        this.sprdModTasks_Sheet1.Cells[intRow, 1].Tag = 2;
                    }

                }
                
                this.sprdModTasks_Sheet1.Rows.Get(intRow).Height = (float)dbRowHeight;

                // Same early stop as the set-up sheet. A reviewed, applicable first task hides the
                // rest, and the remaining rows stay unfilled.
                if (intRow == 0 && MdSetAccount.GetModTasks()[intRow].IsReviewed == true && MdSetAccount.GetModTasks()[intRow].IsNA == false)
                {
                    for (int i = 1; i < this.sprdModTasks_Sheet1.RowCount; i++)
                        this.sprdModTasks_Sheet1.Rows.Get(i).Visible = false;
                    break;
                }
            }
            this.sprdModTasks_Sheet1.SetEditModePermanent(0, 1);
        }
        private void FillSprdWrapUp()
        {
            int cnt = 0;

            Regex regex;
            regex = new Regex(@"\d+", RegexOptions.Compiled | RegexOptions.IgnoreCase);

            // Clear spreadsheet.  Required after Account Analysis has been viewed once.
            
            this.sprdWPTasks_Sheet1.Rows.Clear();

            // Wrap up tasks.
            if (UserIsAnalyst == false)
            {
                // Non-analysts do not get the first six wrap-up tasks. The sheet is sized six rows
                // shorter, and each row reads the task six places further on. For example, with 10
                // tasks a non-analyst sees 4 rows, holding tasks 6 to 9.
                cnt = 6;
            }
            // If the module set holds fewer wrap-up tasks than cnt, this count is negative.
            this.sprdWPTasks_Sheet1.RowCount = this.sprdWPTasks_Sheet1.RowCount + (MdSetAccount.GetWPTasks().Count-cnt);
            for (int intRow = 0; intRow < MdSetAccount.GetWPTasks().Count-cnt; intRow++)
            {
                this.sprdWPTasks_Sheet1.Rows.Get(intRow).Visible = false;
                sprdWPTasks_Sheet1.Cells[intRow, 0].Text = MdSetAccount.GetWPTasks()[intRow+cnt].Descr;
                sprdWPTasks_Sheet1.Cells[intRow, 0].Font = new Font("Calibri", 11, FontStyle.Regular);
                if (regex.IsMatch(sprdWPTasks_Sheet1.Cells[intRow, 0].Text.Split(new char[] { '.' })[0]))
                    sprdWPTasks_Sheet1.Cells[intRow, 0].Font = new Font("Calibri", 11, FontStyle.Bold);
                sprdWPTasks_Sheet1.Cells[intRow, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
                sprdWPTasks_Sheet1.Cells[intRow, 0].Locked = true;
                sprdWPTasks_Sheet1.Cells[intRow, 0].Enabled = false;
                ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[intRow, 1].CellType).Minimum = 0;
                ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[intRow, 1].CellType).Maximum = 1;
                ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[intRow, 1].CellType).DecimalPlaces = 0;
                sprdWPTasks_Sheet1.Cells[intRow, 1].Value = 0;
                sprdWPTasks_Sheet1.Cells[intRow, 1].Tag = 0;
                if (MdSetAccount.GetWPTasks()[intRow+cnt].IsReviewed == true)
                {
                    this.sprdWPTasks_Sheet1.Rows.Get(intRow).Visible = true;
                    this.sprdWPTasks_Sheet1.Cells[intRow, 1].Value = 1;
                    this.sprdWPTasks_Sheet1.Cells[intRow, 1].Tag = 1;
                    if (MdSetAccount.GetWPTasks()[intRow+cnt].IsNA == true)
                    {
                        ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[intRow, 1].CellType).Minimum = 0;
                        ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[intRow, 1].CellType).Maximum = 1;
                        ((DMINumberCellType)sprdWPTasks_Sheet1.Cells[intRow, 1].CellType).DecimalPlaces = 0;
                        this.sprdWPTasks_Sheet1.Cells[intRow, 1].Value = 0;
                        this.sprdWPTasks_Sheet1.Cells[intRow, 1].Tag = 2;
                    }
                }
                
                this.sprdWPTasks_Sheet1.Rows.Get(intRow).Height = (float)dbRowHeight;

                // Same early stop. Here "first" means the first task after the offset cnt.
                if (intRow == 0 && MdSetAccount.GetWPTasks()[intRow+cnt].IsReviewed == true && MdSetAccount.GetWPTasks()[intRow+cnt].IsNA == false)
                {
                    for (int i = 1; i < this.sprdWPTasks_Sheet1.RowCount; i++)
                        this.sprdWPTasks_Sheet1.Rows.Get(i).Visible = false;

                    break;
                }
            }
            this.sprdWPTasks_Sheet1.SetEditModePermanent(0, 1);
        }
        private void FillSprdParams()
        {
             this.sprdParams_Sheet1.Rows.Clear();
             // Rows.Clear leaves RowCount at 0, so this makes one row per parameter. Any ordernum
             // at or beyond that count addresses a row that was not added.
             this.sprdParams_Sheet1.RowCount = this.sprdParams_Sheet1.RowCount + MdSetAccount.GetParams().Count;
            int rw = 0;
            int clr = 0;
            //Write parameters columns by order
            for (int i = 0; i < 9; i++)
            {
                for (int intRow = 0; intRow < MdSetAccount.GetParams().Count; intRow++)
                {
                    if (MdSetAccount.GetParams()[intRow].ordernum == i)
                    {
                        this.sprdParams_Sheet1.Cells[i, 1].Text = MdSetAccount.GetParams()[intRow].ordernum.ToString();
                        this.sprdParams_Sheet1.Cells[i, 2].Text = MdSetAccount.GetParams()[intRow].ReltdTsk;
                        this.sprdParams_Sheet1.Cells[i, 3].Text = MdSetAccount.GetParams()[intRow].Descr;
                        this.sprdParams_Sheet1.Cells[i, 4].Text = MdSetAccount.GetParams()[intRow].paramVal;
                        this.sprdParams_Sheet1.Cells[i, 0].Text = MdSetAccount.GetParams()[intRow].Code;
                        setSprdParamsCombox(i, 4, MdSetAccount.GetParams()[intRow].Code, MdSetAccount.GetParams()[intRow].paramVal);
                    }
                }
            }
        }

        /// <summary>
        /// Sets up combo boxes on sprdParams
        /// </summary>
        private void setSprdParamsCombox(int row, int col, string code, string val)
        {
            // The code text decides the editor. "DATE" gives a period-end list, "PRIOR" or
            // "REVERSE" gives External/Internal, and "DISPLAY" or "PMTSUM" gives line styles. A
            // code that matches more than one test gets the editor of the last match.
            if (code.Contains("DATE"))
            {
                FarPoint.Win.Spread.CellType.ComboBoxCellType c = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
                this.sprdParams_Sheet1.Cells[row, col].CellType = c;
                string[] datelist = { "Month End", "Quarter End", "Year End" };
                c.Items = datelist;
                c.Editable = true;
                c.EditorValue = EditorValue.Variant;
                c.MaxDrop = 4;
                try
                {
                    // FindIndex returns -1 when val is not in the list, so a stored value outside
                    // the list selects nothing. The catch handles only an exception thrown by the
                    // cell type.
                    c.SelectedIndex = Array.FindIndex(datelist, element => element == val);
                }
                catch (Exception ex)
                {
                    // Falls back to the first list entry, "Month End".
                    this.sprdParams_Sheet1.Cells[row, col].Value = datelist[0];
                    DMI_ErrorLog.ErrorLog.GetInstance().WriteErrorLog("AccountAnalysisCtrl  setSprdParams Combox()  Error setting index: " + ex.Message);
                }
            }

            if (code.Contains("PRIOR") || code.Contains("REVERSE"))
            {
                FarPoint.Win.Spread.CellType.ComboBoxCellType c = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
                this.sprdParams_Sheet1.Cells[row, col].CellType = c;
                string[] datelist = { "External", "Internal" };
                c.Items = datelist;
                c.Editable = true;
                c.EditorValue = EditorValue.Variant;
                c.MaxDrop = 2;
                try
                {
                    c.SelectedIndex = Array.FindIndex(datelist, element => element == val);
                }
                catch (Exception ex)
                {
                    // Fallback selection chosen from the code alone: "USEACC" picks External and
                    // "EXTERNAL" picks Internal.
                    if (code.Contains("USEACC"))   c.SelectedIndex = 0;
                    if (code.Contains("EXTERNAL")) c.SelectedIndex = 1;
                    DMI_ErrorLog.ErrorLog.GetInstance().WriteErrorLog("AccountAnalysisCtrl  setSprdParams Combox()  Error setting index: " + ex.Message);

                }
            }

            if (code.Contains("DISPLAY") || code.Contains("PMTSUM"))
            {
                FarPoint.Win.Spread.CellType.ComboBoxCellType c = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
                this.sprdParams_Sheet1.Cells[row, col].CellType = c;
                string[] datelist = { "Single Line", "Double Line", "None" };
                c.Items = datelist;
                c.Editable = true;
                c.EditorValue = EditorValue.Variant;
                c.MaxDrop = 4;
                try
                {
                    c.SelectedIndex = Array.FindIndex(datelist, element => element == val);
                }
                catch (Exception ex)
                {
                    // Falls back to the first list entry, "Single Line".
                    this.sprdParams_Sheet1.Cells[row, col].Value = datelist[0];
                    DMI_ErrorLog.ErrorLog.GetInstance().WriteErrorLog("AccountAnalysisCtrl  setSprdParams Combox()  Error setting index: " + ex.Message);
                }

            }
        }
        #region Sizing functions
        /// <summary>
        /// Works out the per-row height for the given sheet. The starting count is the total rows
        /// of the three task sheets, and only the given sheet's hidden rows are subtracted. When
        /// the rows at the normal height exceed the available space, the height shrinks to fit,
        /// less 3. Example: available 300, 20 rows, rowheight 20. Desired is 400, so dbRowHeight
        /// becomes 300 / 20 - 3 = 12.
        /// </summary>
        private void ReCalcHeightWidth(SheetView sheet)
		{
            retrieved = false;
			int intCurRow;
            int intVisibleRows = sprdStrtTasks_Sheet1.Rows.Count + sprdWPTasks_Sheet1.Rows.Count + sprdModTasks_Sheet1.Rows.Count;
			if (sheet == sprdStrtTasks_Sheet1)
			{
				for (intCurRow = 0;intCurRow < this.sprdStrtTasks_Sheet1.Rows.Count;intCurRow++)
				{
					if (this.sprdStrtTasks_Sheet1.Rows.Get(intCurRow).Visible == false)
						intVisibleRows--;
				}
			}
			else if (sheet == sprdModTasks_Sheet1)
			{
				for (intCurRow = 0;intCurRow < this.sprdModTasks_Sheet1.Rows.Count;intCurRow++)
				{
					if (this.sprdModTasks_Sheet1.Rows.Get(intCurRow).Visible == false)
						intVisibleRows--;
				}
			}
			else if (sheet == sprdWPTasks_Sheet1)
			{
				for (intCurRow = 0;intCurRow < this.sprdWPTasks_Sheet1.Rows.Count;intCurRow++)
				{
					if (this.sprdWPTasks_Sheet1.Rows.Get(intCurRow).Visible == false)
						intVisibleRows--;
				}
			}
			else if (sheet == sprdSelected_Sheet1)
			{
				for (intCurRow = 0;intCurRow < this.sprdSelected_Sheet1.Rows.Count;intCurRow++)
				{
					if (this.sprdSelected_Sheet1.Rows.Get(intCurRow).Visible == false)
						intVisibleRows--;
				}
			}
			else if (sheet == sprdSelect_Sheet1)
			{
				for (intCurRow = 0;intCurRow < this.sprdSelect_Sheet1.Rows.Count;intCurRow++)
				{
					if (this.sprdSelect_Sheet1.Rows.Get(intCurRow).Visible == false)
						intVisibleRows--;
				}
			}

			dblDesired = (double)(intVisibleRows * this.rowheight);

			// intVisibleRows of 0 only happens when desired is 0, and then this branch is not
			// taken. So the division never sees zero.
			if (dblAvailable < dblDesired)
				dbRowHeight = (dblAvailable / (intVisibleRows)) - 3;
            else
				dbRowHeight = this.rowheight;
        }
        /// <summary>
        /// Shrinks the spread to fit its rows plus the header. When the columns are narrower than
        /// the spread, the control's spare width is shared across them. Each column gains (Width -
        /// total) / count - 15.1, and the last column also takes the integer remainder less 0.1.
        /// Example: Width 800, total 500, 5 columns. Each column gains 60 - 15.1 = 44.9, and the
        /// remainder is 0.
        /// </summary>
        private void ReCalcHeightWidth(ref FarPoint.Win.Spread.FpSpread pSpread, SheetView pView, ref int pLngNum)
        {
            try
            {
                retrieved = false;
                int cnt = 0;
                int intTop = 0;
                // The header height is taken from the module sheet whatever spread is passed in.
                if ((pSpread.Height - 3) > (pLngNum * rowheight + sprdModTasks_Sheet1.ColumnHeader.Rows[0].Height))
                {
					pSpread.Height = (int)(pLngNum * this.rowheight + sprdModTasks_Sheet1.ColumnHeader.Rows[0].Height + 3);

					//Adjust widths of each column if the total width
					//of columns does not fill the viewport's width
					int intTotWidth = 0;
					for (int intCol = 0; intCol < pSpread.Sheets[0].Columns.Count; intCol++)
						intTotWidth += (int)pSpread.Sheets[0].Columns[intCol].Width;
					if (intTotWidth < pSpread.Width)
					{
						for (int intCol = 0; intCol < pSpread.Sheets[0].Columns.Count; intCol++)
						{
							pSpread.Sheets[0].Columns[intCol].Width +=
								(((int)this.Width - intTotWidth) / pSpread.Sheets[0].Columns.Count) -
								15.1f;

							if (intCol == pSpread.Sheets[0].Columns.Count - 1)
								pSpread.Sheets[0].Columns[intCol].Width +=
									((int)this.Width - intTotWidth) % pSpread.Sheets[0].Columns.Count - 0.1f;
						}
					}
				}
            }
            catch {; }
        }
        #endregion Sizing Functions

        #region Load_Data
        /// <summary>
        /// Loads the review for the current account and year into every tab, then docks the panel
        /// and sets the title. It reads ParentForm and Parent, so it must run after the control is
        /// parented.
        /// </summary>
        public void Display()
        {
            double dblHeight = this.ParentForm.Height;
            double dblWidth = this.ParentForm.Width;
            this.Width = tbAAS.Width = (int)(Parent.Width);
            // The selection lists are reset only when no selection is required, or when the dock
            // state matches the auto-display flag. Otherwise the earlier lists are kept.
            if ((!(MdSetCalc.getSelectionRequired())) || (this.Dock == DockStyle.None && !user.reconAutoDisplayed) || (this.Dock == DockStyle.Bottom && user.reconAutoDisplayed))
            {
                sprdSelect_Sheet1.Reset();
                sprdSelect_Sheet1.ColumnCount = 6;
                sprdSelect_Sheet1.RowCount = 0;
                sprdSelect_Sheet1.RowHeader.Visible = false;

                sprdSelected_Sheet1.Reset();
                sprdSelected_Sheet1.ColumnCount = 6;
                sprdSelected_Sheet1.RowCount = 0;
                sprdSelected_Sheet1.RowHeader.Visible = false;

                this.VYear = user.VirYear;
                // A virtual year of empty, "0" or null means none is set, and the current year is
                // used. Int32.Parse below throws if the result is not numeric.
                if (VYear == "" || VYear == "0" || VYear == null)
                    this.VYear = user.CurYear;
                lblTitle.Text = "Review Parameters - " + user.CurAcct + " - " + VYear;
            }

            #region Initialize Spreads.  Column Widths
            this.sprdModTasks.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdWPTasks.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdStrtTasks.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;

            this.sprdModTasks_Sheet1.ColumnHeader.Visible = false;
            this.sprdStrtTasks_Sheet1.ColumnHeader.Visible = false;
            this.sprdWPTasks_Sheet1.ColumnHeader.Visible = false;

            this.sprdModTasks_Sheet1.ColumnHeader.Rows[0].Height = this.sprdModTasks_Sheet1.ColumnHeader.Rows[0].GetPreferredHeight();
            this.sprdStrtTasks_Sheet1.ColumnHeader.Rows[0].Height = this.sprdStrtTasks_Sheet1.ColumnHeader.Rows[0].GetPreferredHeight();
            this.sprdWPTasks_Sheet1.ColumnHeader.Rows[0].Height = this.sprdWPTasks_Sheet1.ColumnHeader.Rows[0].GetPreferredHeight();

            #endregion Initialize

            this.VYear = this.user.VirYear;
            if (this.VYear == "" || this.VYear == "0" || this.VYear == null)
                this.VYear = this.user.CurYear;
            DSAccountAnalysis.GetAnalysisParamsDataTable dt = new DSAccountAnalysis.GetAnalysisParamsDataTable();
            DBAccountAnalysis.GetAnalysisParamsDataTable da = new DBAccountAnalysis.GetAnalysisParamsDataTable();

            da.Fill(dt, this.user.CurAcct, Int32.Parse(this.VYear));

            // The saved header is loaded only while undocked. When docked, the fields keep what
            // they held. A missing row blanks every field, using the date mask's empty text.
            if (dt.Rows.Count >= 1 && this.Dock == DockStyle.None)
            {
                this.ddbStart.Text = dt.Rows[0][dt.abPeriodStartDateColumn.ToString()].ToString();
                this.ddbEnd.Text = dt.Rows[0][dt.abPeriodEndDateColumn.ToString()].ToString();
                this.txtRevewDesc.Text = dt.Rows[0][dt.abReviewDescColumn.ToString()].ToString();
                this.txtReviewerName.Text = dt.Rows[0][dt.abLeadNameColumn.ToString()].ToString();
                this.txtQAName.Text = dt.Rows[0][dt.abQANameColumn.ToString()].ToString();
                this.ddbQAdt.Text = dt.Rows[0][dt.abQADateColumn.ToString()].ToString();
                this.txtComment.Text = dt.Rows[0][dt.abReviewCommColumn.ToString()].ToString();
            }
            else if (this.Dock == DockStyle.None)
            {
                // This is the text an empty DMIDateBox with mask "00/00/0000" and prompt ' '
                // shows. Other code compares against this exact string to detect an empty date.
                this.ddbStart.Text = "  /  /    ";
                this.ddbEnd.Text = "  /  /    ";
                this.txtRevewDesc.Text = "";
                this.txtReviewerName.Text = "";
                this.txtQAName.Text = "";
                this.ddbQAdt.Text = "  /  /    ";
                this.txtComment.Text = "";
            }

            MdSetAccount.Report = "Account Analysis Report";
            MdSetAccount.connStr = this.user.ConnStr;        
            // Both module sets must be loaded before loadGridsFromMdSet, which fills every grid
            // from them.
            MdSetAccount.GetPropertyData(user.CurAcct, Int32.Parse(VYear));
            MdSetCalc.connStr = this.user.ConnStr; 
            MdSetCalc.GetPropertyData(user.CurAcct, Int32.Parse(VYear));

            loadGridsFromMdSet();

            if (this.Height > 349) chkViewAll.Visible = true; else chkViewAll.Visible = false;

            ReCalcHeightWidth(sprdSelected_Sheet1);
            ReCalcHeightWidth(sprdSelect_Sheet1);

            retrieved = true;
            // Docking happens after the grids are filled. The title and module lookup below read
            // the docked state indirectly through the active control.
            this.Dock = DockStyle.Bottom;
            // Each assignment changes the width, so each one raises its own resize and layout pass
            // before the final screen width is set.
            this.Width = 11767;
            this.Width = (int)dblScreenWidth - 10;
            this.Width = (int)dblScreenWidth;
            // -1 leaves no tab selected until the user picks one.
            this.tbAAS.SelectedIndex = -1;

            Control ctrl = ((InnControlMaster.ScreenHandler)InnControlMaster.GetInstance().CurScrn.GetCtrl(" ScreenHandler")).activeCtrl;

            if (ctrl is ComingPastDueCtrl)
                if (!currModule && CurModule == "")
                    if (((ComingPastDueCtrl)ctrl).pnlSelection.Visible == true)
                        CurModule = ((ComingPastDueCtrl)ctrl).ReqModule;

            // With no current module, or "CD741-12401", the entry screen may be switched. Analysts
            // are switched to the multiple-module entry point, and CurModule is cleared again so
            // the title below shows no module.
            if (!currModule && (CurModule == "" || CurModule == "CD741-12401"))
            {
                ModuleSet MdSetacctg = user.GetModuleSet("CD141-11901");
                if (ctrl == MdSetacctg.CtrlInstance("Multiple Items"))
                {
                    CurModule = "CD141-12201";
                    ((OMBtnEntry)InnControlMaster.GetInstance().CurScrn.GetCtrl(" Entry1")).switchToCtrl(
                        MdSetacctg.CtrlInstance("Multiple Items"));
                }
                if (this.UserIsAnalyst)
                {
                    ModuleSet MdSet = user.GetModuleSet(CurModule);
                    ((OMBtnEntry)InnControlMaster.GetInstance().CurScrn.GetCtrl(" Entry1")).switchToCtrl(
                        MdSet.Ctrl["MultipleModuleEntryPoint"]);
                    CurModule = "";
                }
            }
            int rowIndex = FindRowBasedOnValueInTag(CurModule);
            lblTitle.Text = "Review Parameters - " + user.CurAcct + " - " + VYear;

            if (CurModule == "")
            {
                lblTitle.Text = ""; 
                if (ctrl is Inndex)
                    lblTitle.Text = "Client Review Parameters - " + user.CurAcct + " - " + VYear;
            }
            else if (rowIndex > 0 && rowIndex <= sprdModTasks_Sheet1.RowCount)
            {
                int rowIndStrt = FindRowBasedOnValueInTag(sprdModTasks_Sheet1.Cells[rowIndex - 1, 2].Text);
                string txt = "Review Parameters - " + user.CurAcct + " - " + VYear;
                lblTitle.Text = txt + "  -  " + sprdStrtTasks_Sheet1.Cells[rowIndStrt, 0].Text;
            }
        }

        /// <summary>
        /// Searches column 4 tags in the set-up, then module, then wrap-up sheets, and returns the
        /// matching row. The first null tag in any sheet returns 0 at once. 0 also means not found,
        /// so callers cannot tell it from a match on row 0.
        /// </summary>
        private int FindRowBasedOnValueInTag(string pValue)
        {
            for (int i = 0; i < sprdStrtTasks_Sheet1.RowCount; i++)
            {
                if (sprdStrtTasks_Sheet1.Cells[i, 4].Tag != null)
                {
                    if (sprdStrtTasks_Sheet1.Cells[i, 4].Tag.ToString() == pValue)
                        return i;
                }
                else
                    return 0;
            }
            for (int i = 0; i < sprdModTasks_Sheet1.RowCount; i++)
            {
                if (sprdModTasks_Sheet1.Cells[i, 4].Tag != null)
                {
                    if (sprdModTasks_Sheet1.Cells[i, 4].Tag.ToString() == pValue)
                    { 
                        // A match on a locked or disabled module row is redirected to the first
                        // unlocked, enabled row with a tag. If there is none, the matched row is
                        // returned.
                        if (sprdModTasks_Sheet1.Cells[i, 0].Locked == false && sprdModTasks_Sheet1.Cells[i, 0].Enabled == true)
                            return i;
                        else
                        {
                            for (int y = 0; y < sprdModTasks_Sheet1.RowCount; y++)
                            {
                                if (sprdModTasks_Sheet1.Cells[y, 4].Tag != null &&
                                    sprdModTasks_Sheet1.Cells[y, 0].Locked == false &&
                                    sprdModTasks_Sheet1.Cells[y, 0].Enabled == true)
                                    return y;
                            }
                            return i;
                        }
                    }
                }
                else
                    return 0;
            }
            for (int i = 0; i < sprdWPTasks_Sheet1.RowCount; i++)
            {
                if (sprdWPTasks_Sheet1.Cells[i, 4].Tag != null)
                {
                    if (sprdWPTasks_Sheet1.Cells[i, 4].Tag.ToString() == pValue)
                        return i;
                }
                else
                    return 0;
            }
            return 0;
        }
        /// <summary>
        /// Fills every grid and then rebuilds both module lists from scratch. The lists are emptied
        /// here, so toggleSelectList must come last.
        /// </summary>
        private void loadGridsFromMdSet()
        {
            FillSprdStrt();
            FillSprdModTSK();
            FillSprdWrapUp();
            FillSprdParams();

            sprdSelected.Visible = true;
            sprdSelect.Visible = true;
            sprdSelected.ActiveSheet.RemoveSelection(0);

            sprdSelected.ActiveSheet.Columns[1].Visible = false;
            sprdSelected.ActiveSheet.Columns[1].Width = 18;
            sprdSelected.ActiveSheet.Columns[2].Visible = false;
            sprdSelected.ActiveSheet.Columns[3].Visible = false;
            sprdSelected.ActiveSheet.Columns[4].Visible = false;

            // Hide check box column
            sprdSelect.ActiveSheet.Columns[1].Visible = false;
            sprdSelect.ActiveSheet.Columns[1].Width = 18;
            sprdSelect.ActiveSheet.Columns[2].Visible = false;
            sprdSelect.ActiveSheet.Columns[3].Visible = false;
            sprdSelect.ActiveSheet.Columns[4].Visible = false;
            
            sprdSelect_Sheet1.RowCount = 0;
            sprdSelected_Sheet1.RowCount = 0;

            toggleSelectList();
        }


        #endregion Load_Data

        #region Save_Data
        public void updateReviewed()
        {
            string tag = string.Empty;

            for (int intRow = 0; intRow < MdSetAccount.GetStrtTasks().Count; intRow++)
            {
                try
                {
                    // Seeds the result before calcValue runs. A visible row starts at "" and a
                    // hidden row at "0". calcValue may replace either with "True" or "False".
                    if (this.sprdStrtTasks_Sheet1.Rows.Get(intRow).Visible == true) tag = ""; else tag = "0";
                    calcValue(intRow, sprdStrtTasks_Sheet1.Cells[intRow, 1].Value.ToString().Trim(), sprdStrtTasks_Sheet1.Cells[intRow, 1].Tag.ToString().Trim(),
                        ref tag, 0, sprdStrtTasks_Sheet1);
                    MdSetAccount.GetStrtTasks()[intRow].IsReviewed = bool.Parse(tag);
                }
                catch
                {}
            }

            for (int intRow = 0; intRow < MdSetAccount.GetModTasks().Count; intRow++)
            {
                try
                {
                    if (this.sprdModTasks_Sheet1.Rows.Get(intRow).Visible == true) tag = ""; else tag = "0";
                    calcValue(intRow, sprdModTasks_Sheet1.Cells[intRow, 1].Value.ToString().Trim(), sprdModTasks_Sheet1.Cells[intRow, 1].Tag.ToString().Trim(),
                        ref tag, 0, sprdModTasks_Sheet1);
                    MdSetAccount.GetModTasks()[intRow].IsReviewed = bool.Parse(tag);
                }
                catch
                {}
            }

            // For non-analysts the first six wrap-up tasks are not on the sheet (see
            // FillSprdWrapUp), so sheet rows and task indexes differ. cnt holds the offset between
            // them. Here the try covers only the assignment; a null cell Value or Tag is read as
            // empty text.
            for (int intRow = 0; intRow < MdSetAccount.GetWPTasks().Count - ((UserIsAnalyst == false) ? 6 : 0); intRow++)
            {
                int cnt = UserIsAnalyst == false ? 6 : 0;
                if (this.sprdWPTasks_Sheet1.Rows.Get(intRow).Visible == true) tag = ""; else tag = "0";
                calcValue(intRow, Convert.ToString(sprdWPTasks_Sheet1.Cells[intRow, 1].Value).Trim(), Convert.ToString(sprdWPTasks_Sheet1.Cells[intRow, 1].Tag).Trim(),
                    ref tag, 1, sprdWPTasks_Sheet1);
                try { MdSetAccount.GetWPTasks()[intRow+cnt].IsReviewed = bool.Parse(tag); }
                catch (Exception e) { DMI_ErrorLog.ErrorLog.GetInstance().WriteErrorLog("IndexOutOfBounds " + intRow); }
            }

            for (int intRow = 0; intRow < MdSetAccount.GetParams().Count; intRow++)
            {
                if (this.sprdParams_Sheet1.Rows.Get(intRow).Visible == true) tag = ""; else tag = "0";

                try
                {
                    // Column 1 holds the sort order written by FillSprdParams. The parameter with
                    // that sort order is updated. Rows whose text does not parse are
                    // skipped by the catch.
                    int i = int.Parse(this.sprdParams_Sheet1.Cells[intRow, 1].Text);
                    MdSetAccount.GetParams().First(p => p.ordernum == i).paramVal = this.sprdParams_Sheet1.Cells[intRow, 4].Text;
                }
                catch {; }
            }

            // Pushes every IsReviewed and paramVal set above back from the module set in one call.
            // Keep it after all four loops.
            this.MdSetAccount.UpdateModuleFromSpreadsheet();
        }

        /// <summary>
        /// Maps one task row to the text that goes into bool.Parse. A cell value of "0" with tag
        /// "N/A" gives "True" only for row 0, the header row of the sheet. Other N/A rows get "",
        /// so bool.Parse throws and the caller's catch leaves IsReviewed as it was. A value of "1"
        /// with tag "0" gives "True", and a value of "0" with tag "1" gives "False", only while
        /// column 0 of the sheet is locked. Any other pairing leaves result as the caller seeded
        /// it: "" for a visible row, "0" for a hidden row, and both make bool.Parse throw.
        /// </summary>
        private void calcValue(int intRow, string value, string tag, ref string result, int type, FpSpread spread)
        {
            if (value == "0" && tag == "N/A")
            {
                if (type == 1 && intRow == 0)
                    result = "True";
                else if (type == 0 && intRow == 0)
                    result = "True";
                else
                    result = "";
            }
            else if (value == "1" && tag == "0" && spread.ActiveSheet.Columns.Get(0).Locked == true)
            {
                result = "True";
            }
            else if (value == "0" && tag == "1" && spread.ActiveSheet.Columns.Get(0).Locked == true)
            {
                result = "False";
            }
        }
        #endregion Save_Data

        #endregion Helper_Functions

        #region ToolTips
        /// <summary>
        /// All Modules with auto-display resets both lists and writes "ALL Modules" into the first
        /// row. All Modules otherwise reloads every module's tasks. Current Module reloads only
        /// CurModule's tasks. Both reload paths replace MdSetAccount, so references to the old set
        /// go stale.
        /// </summary>
        private void rdoALLMods_CheckedChanged(object sender, EventArgs e)
        {
            int row = 0;
            if (rdoALLMods.Checked && user.reconAutoDisplayed)
            {
                sprdSelect_Sheet1.Reset();
                sprdSelect_Sheet1.ColumnCount = 6;
                sprdSelect_Sheet1.RowCount = 0;
                sprdSelect_Sheet1.RowHeader.Visible = false;

                sprdSelected_Sheet1.Reset();
                sprdSelected_Sheet1.ColumnCount = 6;
                sprdSelected_Sheet1.RowCount = 0;
                sprdSelected_Sheet1.RowHeader.Visible = false;

                sprdSelected_Sheet1.ColumnCount = 6;
                for (int i = 0; i < MdSetAccount.Modules.Count; i++)
                {
                    // row is never advanced, so the same cell is written once per module.
                    sprdSelect_Sheet1.Cells[row, 0].Value = "ALL Modules";
                }
            }
            else if (rdoALLMods.Checked)
            {
                sprdModTasks_Sheet1.Rows.Clear();
                MdSetAccount = new ModuleSet();
                MdSetAccount.connStr = MdSetCalc.connStr;        
                MdSetAccount.Report = "Account Analysis Report";
                MdSetAccount.GetPropertyData(user.CurAcct, Int32.Parse(VYear));
                FillSprdModTSK();
            }
            else
            {
                // The sheet is disabled around the clear, so no edit events run against rows being
                // removed.
                sprdModTasks_Sheet1.Enabled = false;
                sprdModTasks_Sheet1.Rows.Clear();
                sprdModTasks_Sheet1.Enabled = true;
                MdSetAccount = new ModuleSet();
                MdSetAccount.connStr = MdSetCalc.connStr;        
                MdSetAccount.Report = "Account Analysis Report";
                MdSetAccount.GetPropertyData(user.CurAcct, Int32.Parse(VYear),CurModule);
                FillSprdModTSK();
            }
        }
        #endregion ToolTips
#endif

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountAnalysisCtrl));
            this.pnlHead = new System.Windows.Forms.Panel();
            this.lblFloat = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.tbAAS = new System.Windows.Forms.TabControl();
            this.SetUpTasks = new System.Windows.Forms.TabPage();
            this.sprdStrtTasks = new FarPoint.Win.Spread.FpSpread();
            this.sprdStrtTasks_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.pnlModSelect = new System.Windows.Forms.Panel();
            this.pnlReviewSelect = new System.Windows.Forms.Panel();
            this.ModuleTasks = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoCurrMod = new System.Windows.Forms.RadioButton();
            this.rdoALLMods = new System.Windows.Forms.RadioButton();
            this.sprdModTasks = new FarPoint.Win.Spread.FpSpread();
            this.sprdModTasks_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.pnlMdSlModTsk = new System.Windows.Forms.Panel();
            this.pnlRvwSelModTsk = new System.Windows.Forms.Panel();
            this.WrapUpTasks = new System.Windows.Forms.TabPage();
            this.sprdWPTasks = new FarPoint.Win.Spread.FpSpread();
            this.sprdWPTasks_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.pnlMdSlWP = new System.Windows.Forms.Panel();
            this.pnlRvwSlWP = new System.Windows.Forms.Panel();
            this.ReviewParams = new System.Windows.Forms.TabPage();
            this.txtComment = new System.Windows.Forms.RichTextBox();
            this.chkSetTaskStatus = new System.Windows.Forms.CheckBox();
            this.btmRemoveAll = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAddAll = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.sprdSelected = new FarPoint.Win.Spread.FpSpread();
            this.sprdSelected_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.sprdSelect = new FarPoint.Win.Spread.FpSpread();
            this.sprdSelect_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.chkViewAll = new System.Windows.Forms.CheckBox();
            this.txtQAName = new System.Windows.Forms.TextBox();
            this.ddbQAdt = new IxdaRix.DMIDateBox();
            this.lblQAdt = new System.Windows.Forms.Label();
            this.txtReviewerName = new System.Windows.Forms.TextBox();
            this.txtRevewDesc = new System.Windows.Forms.TextBox();
            this.ddbEnd = new IxdaRix.DMIDateBox();
            this.ddbStart = new IxdaRix.DMIDateBox();
            this.lblEndDt = new System.Windows.Forms.Label();
            this.lblAvailable = new System.Windows.Forms.Label();
            this.lblSelected = new System.Windows.Forms.Label();
            this.lblReviewDesc = new System.Windows.Forms.Label();
            this.lblReviewerName = new System.Windows.Forms.Label();
            this.lblQAname = new System.Windows.Forms.Label();
            this.lblComment = new System.Windows.Forms.Label();
            this.lblstartdt = new System.Windows.Forms.Label();
            this.Utilities = new System.Windows.Forms.TabPage();
            this.col154sizer = new System.Windows.Forms.Label();
            this.col210sizer = new System.Windows.Forms.Label();
            this.col200h20sizer = new System.Windows.Forms.Label();
            this.col30sizer = new System.Windows.Forms.Label();
            this.col40sizer = new System.Windows.Forms.Label();
            this.col70h20sizer = new System.Windows.Forms.Label();
            this.col222sizer = new System.Windows.Forms.Label();
            this.col25sizer = new System.Windows.Forms.Label();
            this.col35sizer = new System.Windows.Forms.Label();
            this.ddbSOLWindow = new IxdaRix.DMIDateBox();
            this.lblSolWindow = new System.Windows.Forms.Label();
            this.lblSysDef = new System.Windows.Forms.Label();
            this.sprdParams = new FarPoint.Win.Spread.FpSpread();
            this.sprdParams_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.pnlOpt = new System.Windows.Forms.Panel();
            this.rdoPDF = new System.Windows.Forms.RadioButton();
            this.rdoPrint = new System.Windows.Forms.RadioButton();
            this.rdoView = new System.Windows.Forms.RadioButton();
            this.col50h19499sizer = new System.Windows.Forms.Label();
            this.pnlBot = new System.Windows.Forms.Panel();
            this.btnCheckAll = new System.Windows.Forms.Button();
            this.lblRunto = new System.Windows.Forms.Label();
            this.ddbRunTo = new IxdaRix.DMIDateBox();
            this.pnlHead.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.tbAAS.SuspendLayout();
            this.SetUpTasks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdStrtTasks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdStrtTasks_Sheet1)).BeginInit();
            this.ModuleTasks.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdModTasks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdModTasks_Sheet1)).BeginInit();
            this.WrapUpTasks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdWPTasks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdWPTasks_Sheet1)).BeginInit();
            this.ReviewParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelected_Sheet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelect_Sheet1)).BeginInit();
            this.Utilities.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdParams)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdParams_Sheet1)).BeginInit();
            this.pnlOpt.SuspendLayout();
            this.pnlBot.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHead
            // 
            this.pnlHead.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlHead.Controls.Add(this.lblFloat);
            this.pnlHead.Controls.Add(this.btnClose);
            this.pnlHead.Controls.Add(this.lblTitle);
            this.pnlHead.Controls.Add(this.btnCancel);
            this.pnlHead.Controls.Add(this.btnSave);
            this.pnlHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHead.Location = new System.Drawing.Point(0, 0);
            this.pnlHead.Name = "pnlHead";
            this.pnlHead.Size = new System.Drawing.Size(848, 29);
            this.pnlHead.TabIndex = 5;
            // 
            // lblFloat
            // 
            this.lblFloat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFloat.Font = new System.Drawing.Font("Wingdings", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.lblFloat.Location = new System.Drawing.Point(820, 3);
            this.lblFloat.Name = "lblFloat";
            this.lblFloat.Size = new System.Drawing.Size(21, 19);
            this.lblFloat.TabIndex = 35;
            this.lblFloat.Text = "x";
            this.lblFloat.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblFloat.Click += new System.EventHandler(this.lblFloat_Click);
            this.lblFloat.MouseLeave += new System.EventHandler(this.lblFloat_MouseLeave);
            this.lblFloat.MouseHover += new System.EventHandler(this.lblFloat_MouseHover);
            // 
            // btnClose
            // 
            this.btnClose.Image = global::InterestNet.Properties.Resources.buttonClose2;
            this.btnClose.Location = new System.Drawing.Point(4, -1);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(26, 26);
            this.btnClose.TabIndex = 34;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(109, 6);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(104, 13);
            this.lblTitle.TabIndex = 33;
            this.lblTitle.Text = "Account Analysis";
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::InterestNet.Properties.Resources.CancelSave;
            this.btnCancel.Location = new System.Drawing.Point(64, -1);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(26, 26);
            this.btnCancel.TabIndex = 30;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = global::InterestNet.Properties.Resources.SaveBlue;
            this.btnSave.Location = new System.Drawing.Point(34, -1);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(26, 26);
            this.btnSave.TabIndex = 29;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.tbAAS);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(0, 29);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(848, 236);
            this.pnlBody.TabIndex = 1;
            // 
            // tbAAS
            // 
            this.tbAAS.Controls.Add(this.SetUpTasks);
            this.tbAAS.Controls.Add(this.ModuleTasks);
            this.tbAAS.Controls.Add(this.WrapUpTasks);
            this.tbAAS.Controls.Add(this.ReviewParams);
            this.tbAAS.Controls.Add(this.Utilities);
            this.tbAAS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbAAS.Location = new System.Drawing.Point(0, 0);
            this.tbAAS.Name = "tbAAS";
            this.tbAAS.SelectedIndex = 0;
            this.tbAAS.Size = new System.Drawing.Size(848, 236);
            this.tbAAS.TabIndex = 0;
            this.tbAAS.SelectedIndexChanged += new System.EventHandler(this.tbAAS_SelectedIndexChanged);
            // 
            // SetUpTasks
            // 
            this.SetUpTasks.BackColor = System.Drawing.Color.Gainsboro;
            this.SetUpTasks.Controls.Add(this.sprdStrtTasks);
            this.SetUpTasks.Controls.Add(this.pnlModSelect);
            this.SetUpTasks.Controls.Add(this.pnlReviewSelect);
            this.SetUpTasks.Location = new System.Drawing.Point(4, 22);
            this.SetUpTasks.Name = "SetUpTasks";
            this.SetUpTasks.Padding = new System.Windows.Forms.Padding(3);
            this.SetUpTasks.Size = new System.Drawing.Size(840, 210);
            this.SetUpTasks.TabIndex = 0;
            this.SetUpTasks.Text = "Set Up Tasks";
            // 
            // sprdStrtTasks
            // 
            this.sprdStrtTasks.AccessibleDescription = "";
            this.sprdStrtTasks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.sprdStrtTasks.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdStrtTasks.Location = new System.Drawing.Point(8, 45);
            this.sprdStrtTasks.Name = "sprdStrtTasks";
            this.sprdStrtTasks.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.sprdStrtTasks_Sheet1 });
            this.sprdStrtTasks.Size = new System.Drawing.Size(393, 157);
            this.sprdStrtTasks.TabIndex = 2;
            this.sprdStrtTasks.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.sprdStrtTasks_CellClick);
            this.sprdStrtTasks.ComboCloseUp += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprdStrtTasks_ComboCloseUp);
            this.sprdStrtTasks.SetActiveViewport(0, -1, -1);
            // 
            // sprdStrtTasks_Sheet1
            // 
            this.sprdStrtTasks_Sheet1.Reset();
            this.sprdStrtTasks_Sheet1.SheetName = "Sheet1";
            this.sprdStrtTasks_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdStrtTasks_Sheet1.ColumnCount = 5;
            this.sprdStrtTasks_Sheet1.RowCount = 0;
            this.sprdStrtTasks_Sheet1.ActiveColumnIndex = -1;
            this.sprdStrtTasks_Sheet1.ActiveRowIndex = -1;
            this.sprdStrtTasks_Sheet1.RowHeader.Visible = false;
            this.sprdStrtTasks_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.sprdStrtTasks_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // pnlModSelect
            // 
            this.pnlModSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlModSelect.Location = new System.Drawing.Point(522, 45);
            this.pnlModSelect.Name = "pnlModSelect";
            this.pnlModSelect.Size = new System.Drawing.Size(312, 159);
            this.pnlModSelect.TabIndex = 1;
            // 
            // pnlReviewSelect
            // 
            this.pnlReviewSelect.Location = new System.Drawing.Point(8, 6);
            this.pnlReviewSelect.Name = "pnlReviewSelect";
            this.pnlReviewSelect.Size = new System.Drawing.Size(826, 33);
            this.pnlReviewSelect.TabIndex = 0;
            // 
            // ModuleTasks
            // 
            this.ModuleTasks.BackColor = System.Drawing.Color.Gainsboro;
            this.ModuleTasks.Controls.Add(this.panel1);
            this.ModuleTasks.Controls.Add(this.sprdModTasks);
            this.ModuleTasks.Controls.Add(this.pnlMdSlModTsk);
            this.ModuleTasks.Controls.Add(this.pnlRvwSelModTsk);
            this.ModuleTasks.Location = new System.Drawing.Point(4, 22);
            this.ModuleTasks.Name = "ModuleTasks";
            this.ModuleTasks.Padding = new System.Windows.Forms.Padding(3);
            this.ModuleTasks.Size = new System.Drawing.Size(840, 210);
            this.ModuleTasks.TabIndex = 1;
            this.ModuleTasks.Text = "Module-Specific Tasks";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdoCurrMod);
            this.panel1.Controls.Add(this.rdoALLMods);
            this.panel1.Location = new System.Drawing.Point(405, 45);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(109, 49);
            this.panel1.TabIndex = 6;
            // 
            // rdoCurrMod
            // 
            this.rdoCurrMod.AutoSize = true;
            this.rdoCurrMod.Location = new System.Drawing.Point(3, 28);
            this.rdoCurrMod.Name = "rdoCurrMod";
            this.rdoCurrMod.Size = new System.Drawing.Size(97, 17);
            this.rdoCurrMod.TabIndex = 1;
            this.rdoCurrMod.Text = "Current Module";
            this.rdoCurrMod.UseVisualStyleBackColor = true;
            // 
            // rdoALLMods
            // 
            this.rdoALLMods.AutoSize = true;
            this.rdoALLMods.Checked = true;
            this.rdoALLMods.Location = new System.Drawing.Point(3, 5);
            this.rdoALLMods.Name = "rdoALLMods";
            this.rdoALLMods.Size = new System.Drawing.Size(79, 17);
            this.rdoALLMods.TabIndex = 0;
            this.rdoALLMods.TabStop = true;
            this.rdoALLMods.Text = "All Modules";
            this.rdoALLMods.UseVisualStyleBackColor = true;
            // 
            // sprdModTasks
            // 
            this.sprdModTasks.AccessibleDescription = "";
            this.sprdModTasks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.sprdModTasks.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdModTasks.Location = new System.Drawing.Point(6, 45);
            this.sprdModTasks.Name = "sprdModTasks";
            this.sprdModTasks.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.sprdModTasks_Sheet1 });
            this.sprdModTasks.Size = new System.Drawing.Size(393, 149);
            this.sprdModTasks.TabIndex = 4;
            this.sprdModTasks.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.sprdModTasks_CellClick);
            this.sprdModTasks.ComboCloseUp += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprdModTasks_ComboCloseUp);
            this.sprdModTasks.SetActiveViewport(0, -1, -1);
            // 
            // sprdModTasks_Sheet1
            // 
            this.sprdModTasks_Sheet1.Reset();
            this.sprdModTasks_Sheet1.SheetName = "Sheet1";
            this.sprdModTasks_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdModTasks_Sheet1.ColumnCount = 5;
            this.sprdModTasks_Sheet1.RowCount = 0;
            this.sprdModTasks_Sheet1.ActiveColumnIndex = -1;
            this.sprdModTasks_Sheet1.ActiveRowIndex = -1;
            this.sprdModTasks_Sheet1.RowHeader.Visible = false;
            this.sprdModTasks_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.sprdModTasks_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // pnlMdSlModTsk
            // 
            this.pnlMdSlModTsk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlMdSlModTsk.Location = new System.Drawing.Point(520, 45);
            this.pnlMdSlModTsk.Name = "pnlMdSlModTsk";
            this.pnlMdSlModTsk.Size = new System.Drawing.Size(312, 151);
            this.pnlMdSlModTsk.TabIndex = 3;
            // 
            // pnlRvwSelModTsk
            // 
            this.pnlRvwSelModTsk.Location = new System.Drawing.Point(6, 6);
            this.pnlRvwSelModTsk.Name = "pnlRvwSelModTsk";
            this.pnlRvwSelModTsk.Size = new System.Drawing.Size(826, 33);
            this.pnlRvwSelModTsk.TabIndex = 2;
            // 
            // WrapUpTasks
            // 
            this.WrapUpTasks.BackColor = System.Drawing.Color.Gainsboro;
            this.WrapUpTasks.Controls.Add(this.sprdWPTasks);
            this.WrapUpTasks.Controls.Add(this.pnlMdSlWP);
            this.WrapUpTasks.Controls.Add(this.pnlRvwSlWP);
            this.WrapUpTasks.Location = new System.Drawing.Point(4, 22);
            this.WrapUpTasks.Name = "WrapUpTasks";
            this.WrapUpTasks.Padding = new System.Windows.Forms.Padding(3);
            this.WrapUpTasks.Size = new System.Drawing.Size(840, 210);
            this.WrapUpTasks.TabIndex = 2;
            this.WrapUpTasks.Text = "Wrap-Up Tasks";
            // 
            // sprdWPTasks
            // 
            this.sprdWPTasks.AccessibleDescription = "";
            this.sprdWPTasks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.sprdWPTasks.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdWPTasks.Location = new System.Drawing.Point(8, 45);
            this.sprdWPTasks.Name = "sprdWPTasks";
            this.sprdWPTasks.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.sprdWPTasks_Sheet1 });
            this.sprdWPTasks.Size = new System.Drawing.Size(393, 149);
            this.sprdWPTasks.TabIndex = 5;
            this.sprdWPTasks.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.sprdWPTasks_CellClick);
            this.sprdWPTasks.ComboCloseUp += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprdWPTasks_ComboCloseUp);
            this.sprdWPTasks.SetActiveViewport(0, -1, -1);
            // 
            // sprdWPTasks_Sheet1
            // 
            this.sprdWPTasks_Sheet1.Reset();
            this.sprdWPTasks_Sheet1.SheetName = "Sheet1";
            this.sprdWPTasks_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdWPTasks_Sheet1.ColumnCount = 5;
            this.sprdWPTasks_Sheet1.RowCount = 0;
            this.sprdWPTasks_Sheet1.ActiveColumnIndex = -1;
            this.sprdWPTasks_Sheet1.ActiveRowIndex = -1;
            this.sprdWPTasks_Sheet1.RowHeader.Visible = false;
            this.sprdWPTasks_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.sprdWPTasks_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // pnlMdSlWP
            // 
            this.pnlMdSlWP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlMdSlWP.Location = new System.Drawing.Point(521, 45);
            this.pnlMdSlWP.Name = "pnlMdSlWP";
            this.pnlMdSlWP.Size = new System.Drawing.Size(312, 151);
            this.pnlMdSlWP.TabIndex = 3;
            // 
            // pnlRvwSlWP
            // 
            this.pnlRvwSlWP.Location = new System.Drawing.Point(7, 6);
            this.pnlRvwSlWP.Name = "pnlRvwSlWP";
            this.pnlRvwSlWP.Size = new System.Drawing.Size(826, 33);
            this.pnlRvwSlWP.TabIndex = 2;
            // 
            // ReviewParams
            // 
            this.ReviewParams.BackColor = System.Drawing.Color.Gainsboro;
            this.ReviewParams.Controls.Add(this.txtComment);
            this.ReviewParams.Controls.Add(this.chkSetTaskStatus);
            this.ReviewParams.Controls.Add(this.btmRemoveAll);
            this.ReviewParams.Controls.Add(this.btnRemove);
            this.ReviewParams.Controls.Add(this.btnAddAll);
            this.ReviewParams.Controls.Add(this.btnAdd);
            this.ReviewParams.Controls.Add(this.sprdSelected);
            this.ReviewParams.Controls.Add(this.sprdSelect);
            this.ReviewParams.Controls.Add(this.chkViewAll);
            this.ReviewParams.Controls.Add(this.txtQAName);
            this.ReviewParams.Controls.Add(this.ddbQAdt);
            this.ReviewParams.Controls.Add(this.lblQAdt);
            this.ReviewParams.Controls.Add(this.txtReviewerName);
            this.ReviewParams.Controls.Add(this.txtRevewDesc);
            this.ReviewParams.Controls.Add(this.ddbEnd);
            this.ReviewParams.Controls.Add(this.ddbStart);
            this.ReviewParams.Controls.Add(this.lblEndDt);
            this.ReviewParams.Controls.Add(this.lblAvailable);
            this.ReviewParams.Controls.Add(this.lblSelected);
            this.ReviewParams.Controls.Add(this.lblReviewDesc);
            this.ReviewParams.Controls.Add(this.lblReviewerName);
            this.ReviewParams.Controls.Add(this.lblQAname);
            this.ReviewParams.Controls.Add(this.lblComment);
            this.ReviewParams.Controls.Add(this.lblstartdt);
            this.ReviewParams.Location = new System.Drawing.Point(4, 22);
            this.ReviewParams.Name = "ReviewParams";
            this.ReviewParams.Padding = new System.Windows.Forms.Padding(3);
            this.ReviewParams.Size = new System.Drawing.Size(840, 210);
            this.ReviewParams.TabIndex = 3;
            this.ReviewParams.Text = "Analysis Parameters";
            // 
            // txtComment
            // 
            this.txtComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.txtComment.Location = new System.Drawing.Point(84, 120);
            this.txtComment.MaxLength = 250;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(278, 73);
            this.txtComment.TabIndex = 14;
            this.txtComment.Text = "";
            this.txtComment.TextChanged += new System.EventHandler(this.txtComment_TextChanged);
            // 
            // chkSetTaskStatus
            // 
            this.chkSetTaskStatus.AutoSize = true;
            this.chkSetTaskStatus.Checked = true;
            this.chkSetTaskStatus.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSetTaskStatus.Location = new System.Drawing.Point(715, 11);
            this.chkSetTaskStatus.Name = "chkSetTaskStatus";
            this.chkSetTaskStatus.Size = new System.Drawing.Size(102, 17);
            this.chkSetTaskStatus.TabIndex = 17;
            this.chkSetTaskStatus.Text = "Set Task Status";
            this.chkSetTaskStatus.UseVisualStyleBackColor = true;
            // 
            // btmRemoveAll
            // 
            this.btmRemoveAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btmRemoveAll.Location = new System.Drawing.Point(690, 170);
            this.btmRemoveAll.Name = "btmRemoveAll";
            this.btmRemoveAll.Size = new System.Drawing.Size(34, 23);
            this.btmRemoveAll.TabIndex = 23;
            this.btmRemoveAll.Text = "<<";
            this.btmRemoveAll.UseVisualStyleBackColor = true;
            this.btmRemoveAll.Click += new System.EventHandler(this.btmRemoveAll_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemove.Location = new System.Drawing.Point(650, 170);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(34, 23);
            this.btnRemove.TabIndex = 22;
            this.btnRemove.Text = "<";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAddAll
            // 
            this.btnAddAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddAll.Location = new System.Drawing.Point(483, 170);
            this.btnAddAll.Name = "btnAddAll";
            this.btnAddAll.Size = new System.Drawing.Size(34, 23);
            this.btnAddAll.TabIndex = 21;
            this.btnAddAll.Text = ">>";
            this.btnAddAll.UseVisualStyleBackColor = true;
            this.btnAddAll.Click += new System.EventHandler(this.btnAddAll_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Location = new System.Drawing.Point(443, 170);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(34, 23);
            this.btnAdd.TabIndex = 20;
            this.btnAdd.Text = ">";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // sprdSelected
            // 
            this.sprdSelected.AccessibleDescription = "";
            this.sprdSelected.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.sprdSelected.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdSelected.Location = new System.Drawing.Point(595, 31);
            this.sprdSelected.Name = "sprdSelected";
            this.sprdSelected.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.sprdSelected_Sheet1 });
            this.sprdSelected.Size = new System.Drawing.Size(212, 130);
            this.sprdSelected.TabIndex = 19;
            this.sprdSelected.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.sprdSelected_SelectionChanged);
            this.sprdSelected.SetActiveViewport(0, -1, -1);
            // 
            // sprdSelected_Sheet1
            // 
            this.sprdSelected_Sheet1.Reset();
            this.sprdSelected_Sheet1.SheetName = "Sheet1";
            this.sprdSelected_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdSelected_Sheet1.ColumnCount = 5;
            this.sprdSelected_Sheet1.RowCount = 0;
            this.sprdSelected_Sheet1.ActiveColumnIndex = -1;
            this.sprdSelected_Sheet1.ActiveRowIndex = -1;
            this.sprdSelected_Sheet1.ColumnHeader.Visible = false;
            this.sprdSelected_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.ExtendedSelect;
            this.sprdSelected_Sheet1.RowHeader.Visible = false;
            this.sprdSelected_Sheet1.SelectionPolicy = FarPoint.Win.Spread.Model.SelectionPolicy.MultiRange;
            this.sprdSelected_Sheet1.SelectionUnit = FarPoint.Win.Spread.Model.SelectionUnit.Row;
            this.sprdSelected_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // sprdSelect
            // 
            this.sprdSelect.AccessibleDescription = "";
            this.sprdSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.sprdSelect.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdSelect.Location = new System.Drawing.Point(377, 31);
            this.sprdSelect.Name = "sprdSelect";
            this.sprdSelect.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.sprdSelect_Sheet1 });
            this.sprdSelect.Size = new System.Drawing.Size(212, 130);
            this.sprdSelect.TabIndex = 18;
            this.sprdSelect.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.sprdSelect_SelectionChanged);
            this.sprdSelect.SetActiveViewport(0, -1, -1);
            // 
            // sprdSelect_Sheet1
            // 
            this.sprdSelect_Sheet1.Reset();
            this.sprdSelect_Sheet1.SheetName = "Sheet1";
            this.sprdSelect_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdSelect_Sheet1.ColumnCount = 5;
            this.sprdSelect_Sheet1.RowCount = 0;
            this.sprdSelect_Sheet1.ActiveColumnIndex = -1;
            this.sprdSelect_Sheet1.ActiveRowIndex = -1;
            this.sprdSelect_Sheet1.ColumnHeader.Visible = false;
            this.sprdSelect_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.ExtendedSelect;
            this.sprdSelect_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprdSelect_Sheet1.RowHeader.Visible = false;
            this.sprdSelect_Sheet1.SelectionPolicy = FarPoint.Win.Spread.Model.SelectionPolicy.MultiRange;
            this.sprdSelect_Sheet1.SelectionUnit = FarPoint.Win.Spread.Model.SelectionUnit.Row;
            this.sprdSelect_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // chkViewAll
            // 
            this.chkViewAll.AutoSize = true;
            this.chkViewAll.Location = new System.Drawing.Point(496, 11);
            this.chkViewAll.Name = "chkViewAll";
            this.chkViewAll.Size = new System.Drawing.Size(63, 17);
            this.chkViewAll.TabIndex = 16;
            this.chkViewAll.Text = "View All";
            this.chkViewAll.UseVisualStyleBackColor = true;
            this.chkViewAll.CheckedChanged += new System.EventHandler(this.chkViewAll_CheckedChanged);
            // 
            // txtQAName
            // 
            this.txtQAName.Location = new System.Drawing.Point(84, 94);
            this.txtQAName.MaxLength = 30;
            this.txtQAName.Name = "txtQAName";
            this.txtQAName.Size = new System.Drawing.Size(152, 20);
            this.txtQAName.TabIndex = 12;
            this.txtQAName.TextChanged += new System.EventHandler(this.txtQAName_TextChanged);
            // 
            // ddbQAdt
            // 
            this.ddbQAdt.BeepOnError = false;
            this.ddbQAdt.DmiBlankDateAllowed = false;
            this.ddbQAdt.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbQAdt.HidePromptOnLeave = false;
            this.ddbQAdt.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbQAdt.IRSDate = true;
            this.ddbQAdt.Location = new System.Drawing.Point(296, 94);
            this.ddbQAdt.Mask = "00/00/0000";
            this.ddbQAdt.MaxLength = 10;
            this.ddbQAdt.Name = "ddbQAdt";
            this.ddbQAdt.PeriodValue = false;
            this.ddbQAdt.PromptChar = ' ';
            this.ddbQAdt.Size = new System.Drawing.Size(66, 20);
            this.ddbQAdt.TabIndex = 13;
            this.ddbQAdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ddbQAdt.ValidatingType = null;
            this.ddbQAdt.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbQAdt_DmiInvalidDate);
            this.ddbQAdt.TextChanged += new System.EventHandler(this.ddbQAdt_TextChanged);
            // 
            // lblQAdt
            // 
            this.lblQAdt.AutoSize = true;
            this.lblQAdt.Location = new System.Drawing.Point(242, 97);
            this.lblQAdt.Name = "lblQAdt";
            this.lblQAdt.Size = new System.Drawing.Size(48, 13);
            this.lblQAdt.TabIndex = 12;
            this.lblQAdt.Text = "QA Date";
            // 
            // txtReviewerName
            // 
            this.txtReviewerName.Location = new System.Drawing.Point(84, 66);
            this.txtReviewerName.MaxLength = 30;
            this.txtReviewerName.Name = "txtReviewerName";
            this.txtReviewerName.Size = new System.Drawing.Size(152, 20);
            this.txtReviewerName.TabIndex = 11;
            this.txtReviewerName.TextChanged += new System.EventHandler(this.txtReviewerName_TextChanged);
            // 
            // txtRevewDesc
            // 
            this.txtRevewDesc.Location = new System.Drawing.Point(84, 40);
            this.txtRevewDesc.MaxLength = 50;
            this.txtRevewDesc.Name = "txtRevewDesc";
            this.txtRevewDesc.Size = new System.Drawing.Size(278, 20);
            this.txtRevewDesc.TabIndex = 10;
            this.txtRevewDesc.TextChanged += new System.EventHandler(this.txtRevewDesc_TextChanged);
            // 
            // ddbEnd
            // 
            this.ddbEnd.BeepOnError = false;
            this.ddbEnd.DmiBlankDateAllowed = true;
            this.ddbEnd.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbEnd.HidePromptOnLeave = false;
            this.ddbEnd.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbEnd.IRSDate = true;
            this.ddbEnd.Location = new System.Drawing.Point(292, 12);
            this.ddbEnd.Mask = "00/00/0000";
            this.ddbEnd.MaxLength = 10;
            this.ddbEnd.Name = "ddbEnd";
            this.ddbEnd.PeriodValue = false;
            this.ddbEnd.PromptChar = ' ';
            this.ddbEnd.Size = new System.Drawing.Size(70, 20);
            this.ddbEnd.TabIndex = 9;
            this.ddbEnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ddbEnd.ValidatingType = null;
            this.ddbEnd.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbEnd_DmiInvalidDate);
            this.ddbEnd.TextChanged += new System.EventHandler(this.ddbEnd_TextChanged);
            // 
            // ddbStart
            // 
            this.ddbStart.BeepOnError = false;
            this.ddbStart.DmiBlankDateAllowed = false;
            this.ddbStart.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbStart.HidePromptOnLeave = false;
            this.ddbStart.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbStart.IRSDate = true;
            this.ddbStart.Location = new System.Drawing.Point(84, 12);
            this.ddbStart.Mask = "00/00/0000";
            this.ddbStart.MaxLength = 10;
            this.ddbStart.Name = "ddbStart";
            this.ddbStart.PeriodValue = false;
            this.ddbStart.PromptChar = ' ';
            this.ddbStart.Size = new System.Drawing.Size(70, 20);
            this.ddbStart.TabIndex = 8;
            this.ddbStart.ValidatingType = null;
            this.ddbStart.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbStart_DmiInvalidDate);
            this.ddbStart.TextChanged += new System.EventHandler(this.ddbStart_TextChanged);
            // 
            // lblEndDt
            // 
            this.lblEndDt.AutoSize = true;
            this.lblEndDt.Location = new System.Drawing.Point(234, 15);
            this.lblEndDt.Name = "lblEndDt";
            this.lblEndDt.Size = new System.Drawing.Size(52, 13);
            this.lblEndDt.TabIndex = 7;
            this.lblEndDt.Text = "End Date";
            // 
            // lblAvailable
            // 
            this.lblAvailable.AutoSize = true;
            this.lblAvailable.Location = new System.Drawing.Point(384, 12);
            this.lblAvailable.Name = "lblAvailable";
            this.lblAvailable.Size = new System.Drawing.Size(93, 13);
            this.lblAvailable.TabIndex = 6;
            this.lblAvailable.Text = "Available Modules";
            // 
            // lblSelected
            // 
            this.lblSelected.AutoSize = true;
            this.lblSelected.Location = new System.Drawing.Point(603, 12);
            this.lblSelected.Name = "lblSelected";
            this.lblSelected.Size = new System.Drawing.Size(92, 13);
            this.lblSelected.TabIndex = 5;
            this.lblSelected.Text = "Selected Modules";
            // 
            // lblReviewDesc
            // 
            this.lblReviewDesc.AutoSize = true;
            this.lblReviewDesc.Location = new System.Drawing.Point(20, 42);
            this.lblReviewDesc.Name = "lblReviewDesc";
            this.lblReviewDesc.Size = new System.Drawing.Size(60, 13);
            this.lblReviewDesc.TabIndex = 4;
            this.lblReviewDesc.Text = "Description";
            // 
            // lblReviewerName
            // 
            this.lblReviewerName.AutoSize = true;
            this.lblReviewerName.Location = new System.Drawing.Point(8, 67);
            this.lblReviewerName.Name = "lblReviewerName";
            this.lblReviewerName.Size = new System.Drawing.Size(72, 13);
            this.lblReviewerName.TabIndex = 3;
            this.lblReviewerName.Text = "Analyst Name";
            // 
            // lblQAname
            // 
            this.lblQAname.AutoSize = true;
            this.lblQAname.Location = new System.Drawing.Point(27, 97);
            this.lblQAname.Name = "lblQAname";
            this.lblQAname.Size = new System.Drawing.Size(53, 13);
            this.lblQAname.TabIndex = 2;
            this.lblQAname.Text = "QA Name";
            // 
            // lblComment
            // 
            this.lblComment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new System.Drawing.Point(28, 181);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(51, 13);
            this.lblComment.TabIndex = 1;
            this.lblComment.Text = "Comment";
            // 
            // lblstartdt
            // 
            this.lblstartdt.AutoSize = true;
            this.lblstartdt.Location = new System.Drawing.Point(25, 15);
            this.lblstartdt.Name = "lblstartdt";
            this.lblstartdt.Size = new System.Drawing.Size(55, 13);
            this.lblstartdt.TabIndex = 0;
            this.lblstartdt.Text = "Start Date";
            // 
            // Utilities
            // 
            this.Utilities.BackColor = System.Drawing.Color.Gainsboro;
            this.Utilities.Controls.Add(this.col154sizer);
            this.Utilities.Controls.Add(this.col210sizer);
            this.Utilities.Controls.Add(this.col200h20sizer);
            this.Utilities.Controls.Add(this.col30sizer);
            this.Utilities.Controls.Add(this.col40sizer);
            this.Utilities.Controls.Add(this.col70h20sizer);
            this.Utilities.Controls.Add(this.col222sizer);
            this.Utilities.Controls.Add(this.col25sizer);
            this.Utilities.Controls.Add(this.col35sizer);
            this.Utilities.Controls.Add(this.ddbSOLWindow);
            this.Utilities.Controls.Add(this.lblSolWindow);
            this.Utilities.Controls.Add(this.lblSysDef);
            this.Utilities.Controls.Add(this.sprdParams);
            this.Utilities.Controls.Add(this.pnlOpt);
            this.Utilities.Controls.Add(this.col50h19499sizer);
            this.Utilities.Location = new System.Drawing.Point(4, 22);
            this.Utilities.Name = "Utilities";
            this.Utilities.Padding = new System.Windows.Forms.Padding(3);
            this.Utilities.Size = new System.Drawing.Size(840, 210);
            this.Utilities.TabIndex = 4;
            this.Utilities.Text = "Utilities";
            // 
            // col154sizer
            // 
            this.col154sizer.Location = new System.Drawing.Point(562, 3);
            this.col154sizer.Name = "col154sizer";
            this.col154sizer.Size = new System.Drawing.Size(154, 20);
            this.col154sizer.TabIndex = 17;
            this.col154sizer.Text = "label1";
            this.col154sizer.Visible = false;
            // 
            // col210sizer
            // 
            this.col210sizer.Location = new System.Drawing.Point(564, 173);
            this.col210sizer.Name = "col210sizer";
            this.col210sizer.Size = new System.Drawing.Size(210, 20);
            this.col210sizer.TabIndex = 16;
            this.col210sizer.Text = "label1";
            this.col210sizer.Visible = false;
            // 
            // col200h20sizer
            // 
            this.col200h20sizer.Location = new System.Drawing.Point(562, 157);
            this.col200h20sizer.Name = "col200h20sizer";
            this.col200h20sizer.Size = new System.Drawing.Size(200, 18);
            this.col200h20sizer.TabIndex = 15;
            this.col200h20sizer.Text = "label1";
            this.col200h20sizer.Visible = false;
            // 
            // col30sizer
            // 
            this.col30sizer.Location = new System.Drawing.Point(511, 173);
            this.col30sizer.Name = "col30sizer";
            this.col30sizer.Size = new System.Drawing.Size(30, 20);
            this.col30sizer.TabIndex = 14;
            this.col30sizer.Text = "label1";
            this.col30sizer.Visible = false;
            // 
            // col40sizer
            // 
            this.col40sizer.Location = new System.Drawing.Point(456, 173);
            this.col40sizer.Name = "col40sizer";
            this.col40sizer.Size = new System.Drawing.Size(40, 20);
            this.col40sizer.TabIndex = 13;
            this.col40sizer.Text = "label1";
            this.col40sizer.Visible = false;
            // 
            // col70h20sizer
            // 
            this.col70h20sizer.Location = new System.Drawing.Point(402, 173);
            this.col70h20sizer.Name = "col70h20sizer";
            this.col70h20sizer.Size = new System.Drawing.Size(70, 18);
            this.col70h20sizer.TabIndex = 12;
            this.col70h20sizer.Text = "label1";
            this.col70h20sizer.Visible = false;
            // 
            // col222sizer
            // 
            this.col222sizer.Location = new System.Drawing.Point(349, 176);
            this.col222sizer.Name = "col222sizer";
            this.col222sizer.Size = new System.Drawing.Size(222, 19);
            this.col222sizer.TabIndex = 11;
            this.col222sizer.Text = "label1";
            this.col222sizer.Visible = false;
            // 
            // col25sizer
            // 
            this.col25sizer.Location = new System.Drawing.Point(318, 176);
            this.col25sizer.Name = "col25sizer";
            this.col25sizer.Size = new System.Drawing.Size(25, 19);
            this.col25sizer.TabIndex = 10;
            this.col25sizer.Text = "label1";
            this.col25sizer.Visible = false;
            // 
            // col35sizer
            // 
            this.col35sizer.Location = new System.Drawing.Point(268, 176);
            this.col35sizer.Name = "col35sizer";
            this.col35sizer.Size = new System.Drawing.Size(35, 19);
            this.col35sizer.TabIndex = 9;
            this.col35sizer.Text = "label1";
            this.col35sizer.Visible = false;
            // 
            // ddbSOLWindow
            // 
            this.ddbSOLWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ddbSOLWindow.BeepOnError = false;
            this.ddbSOLWindow.DmiBlankDateAllowed = false;
            this.ddbSOLWindow.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbSOLWindow.HidePromptOnLeave = false;
            this.ddbSOLWindow.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbSOLWindow.IRSDate = true;
            this.ddbSOLWindow.Location = new System.Drawing.Point(59, 173);
            this.ddbSOLWindow.Mask = "00/00/0000";
            this.ddbSOLWindow.MaxLength = 10;
            this.ddbSOLWindow.Name = "ddbSOLWindow";
            this.ddbSOLWindow.PeriodValue = false;
            this.ddbSOLWindow.PromptChar = ' ';
            this.ddbSOLWindow.Size = new System.Drawing.Size(76, 20);
            this.ddbSOLWindow.TabIndex = 7;
            this.ddbSOLWindow.ValidatingType = null;
            // 
            // lblSolWindow
            // 
            this.lblSolWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSolWindow.AutoSize = true;
            this.lblSolWindow.Location = new System.Drawing.Point(56, 157);
            this.lblSolWindow.Name = "lblSolWindow";
            this.lblSolWindow.Size = new System.Drawing.Size(96, 13);
            this.lblSolWindow.TabIndex = 6;
            this.lblSolWindow.Text = "SOL Window Date";
            // 
            // lblSysDef
            // 
            this.lblSysDef.AutoSize = true;
            this.lblSysDef.Location = new System.Drawing.Point(56, 11);
            this.lblSysDef.Name = "lblSysDef";
            this.lblSysDef.Size = new System.Drawing.Size(155, 13);
            this.lblSysDef.TabIndex = 5;
            this.lblSysDef.Text = "Edit System Default Parameters";
            // 
            // sprdParams
            // 
            this.sprdParams.AccessibleDescription = "sprdParams, Sheet1, Row 0, Column 0, ";
            this.sprdParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.sprdParams.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdParams.Location = new System.Drawing.Point(59, 29);
            this.sprdParams.Name = "sprdParams";
            this.sprdParams.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.sprdParams_Sheet1 });
            this.sprdParams.Size = new System.Drawing.Size(585, 125);
            this.sprdParams.TabIndex = 4;
            this.sprdParams.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            // 
            // sprdParams_Sheet1
            // 
            this.sprdParams_Sheet1.Reset();
            this.sprdParams_Sheet1.SheetName = "Sheet1";
            this.sprdParams_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdParams_Sheet1.ColumnCount = 5;
            this.sprdParams_Sheet1.RowCount = 3;
            this.sprdParams_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "paramCode";
            this.sprdParams_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "SortOrder";
            this.sprdParams_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "Related Task";
            this.sprdParams_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "Description";
            this.sprdParams_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "Value";
            this.sprdParams_Sheet1.Columns.Get(0).Label = "paramCode";
            this.sprdParams_Sheet1.Columns.Get(0).Width = 74F;
            this.sprdParams_Sheet1.Columns.Get(2).Label = "Related Task";
            this.sprdParams_Sheet1.Columns.Get(2).Width = 181F;
            this.sprdParams_Sheet1.Columns.Get(3).Label = "Description";
            this.sprdParams_Sheet1.Columns.Get(3).Width = 310F;
            this.sprdParams_Sheet1.Columns.Get(4).Label = "Value";
            this.sprdParams_Sheet1.Columns.Get(4).Width = 200F;
            this.sprdParams_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprdParams_Sheet1.RowHeader.Visible = false;
            this.sprdParams_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // pnlOpt
            // 
            this.pnlOpt.Controls.Add(this.rdoPDF);
            this.pnlOpt.Controls.Add(this.rdoPrint);
            this.pnlOpt.Controls.Add(this.rdoView);
            this.pnlOpt.Location = new System.Drawing.Point(713, 39);
            this.pnlOpt.Name = "pnlOpt";
            this.pnlOpt.Size = new System.Drawing.Size(66, 84);
            this.pnlOpt.TabIndex = 3;
            this.pnlOpt.Visible = false;
            // 
            // rdoPDF
            // 
            this.rdoPDF.AutoSize = true;
            this.rdoPDF.Location = new System.Drawing.Point(3, 57);
            this.rdoPDF.Name = "rdoPDF";
            this.rdoPDF.Size = new System.Drawing.Size(46, 17);
            this.rdoPDF.TabIndex = 2;
            this.rdoPDF.Text = "PDF";
            this.rdoPDF.UseVisualStyleBackColor = true;
            // 
            // rdoPrint
            // 
            this.rdoPrint.AutoSize = true;
            this.rdoPrint.Location = new System.Drawing.Point(3, 34);
            this.rdoPrint.Name = "rdoPrint";
            this.rdoPrint.Size = new System.Drawing.Size(55, 17);
            this.rdoPrint.TabIndex = 1;
            this.rdoPrint.Text = "Printer";
            this.rdoPrint.UseVisualStyleBackColor = true;
            // 
            // rdoView
            // 
            this.rdoView.AutoSize = true;
            this.rdoView.Checked = true;
            this.rdoView.Location = new System.Drawing.Point(3, 11);
            this.rdoView.Name = "rdoView";
            this.rdoView.Size = new System.Drawing.Size(48, 17);
            this.rdoView.TabIndex = 0;
            this.rdoView.TabStop = true;
            this.rdoView.Text = "View";
            this.rdoView.UseVisualStyleBackColor = true;
            // 
            // col50h19499sizer
            // 
            this.col50h19499sizer.Location = new System.Drawing.Point(212, 179);
            this.col50h19499sizer.Name = "col50h19499sizer";
            this.col50h19499sizer.Size = new System.Drawing.Size(50, 18);
            this.col50h19499sizer.TabIndex = 8;
            this.col50h19499sizer.Text = "label1";
            this.col50h19499sizer.Visible = false;
            // 
            // pnlBot
            // 
            this.pnlBot.Controls.Add(this.btnCheckAll);
            this.pnlBot.Controls.Add(this.lblRunto);
            this.pnlBot.Controls.Add(this.ddbRunTo);
            this.pnlBot.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBot.Location = new System.Drawing.Point(0, 265);
            this.pnlBot.Name = "pnlBot";
            this.pnlBot.Size = new System.Drawing.Size(848, 37);
            this.pnlBot.TabIndex = 1;
            // 
            // btnCheckAll
            // 
            this.btnCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckAll.Image")));
            this.btnCheckAll.Location = new System.Drawing.Point(787, 5);
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.Size = new System.Drawing.Size(20, 20);
            this.btnCheckAll.TabIndex = 35;
            this.btnCheckAll.UseVisualStyleBackColor = true;
            this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
            // 
            // lblRunto
            // 
            this.lblRunto.AutoSize = true;
            this.lblRunto.BackColor = System.Drawing.Color.Transparent;
            this.lblRunto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRunto.Location = new System.Drawing.Point(10, 9);
            this.lblRunto.Name = "lblRunto";
            this.lblRunto.Size = new System.Drawing.Size(49, 13);
            this.lblRunto.TabIndex = 34;
            this.lblRunto.Text = "Run To";
            // 
            // ddbRunTo
            // 
            this.ddbRunTo.BeepOnError = false;
            this.ddbRunTo.DmiBlankDateAllowed = false;
            this.ddbRunTo.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbRunTo.HidePromptOnLeave = false;
            this.ddbRunTo.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbRunTo.IRSDate = true;
            this.ddbRunTo.Location = new System.Drawing.Point(63, 6);
            this.ddbRunTo.Mask = "00/00/0000";
            this.ddbRunTo.MaxLength = 10;
            this.ddbRunTo.Name = "ddbRunTo";
            this.ddbRunTo.PeriodValue = false;
            this.ddbRunTo.PromptChar = ' ';
            this.ddbRunTo.Size = new System.Drawing.Size(80, 20);
            this.ddbRunTo.TabIndex = 0;
            this.ddbRunTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ddbRunTo.ValidatingType = null;
            this.ddbRunTo.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbRunTo_DmiInvalidDate);
            // 
            // AccountAnalysisCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlBot);
            this.Controls.Add(this.pnlHead);
            this.Name = "AccountAnalysisCtrl";
            this.Size = new System.Drawing.Size(848, 302);
            this.Enter += new System.EventHandler(this.AccountAnalysisCtrl_Enter);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.AccountAnalysisCtrl_Validating);
            this.pnlHead.ResumeLayout(false);
            this.pnlHead.PerformLayout();
            this.pnlBody.ResumeLayout(false);
            this.tbAAS.ResumeLayout(false);
            this.SetUpTasks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprdStrtTasks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdStrtTasks_Sheet1)).EndInit();
            this.ModuleTasks.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdModTasks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdModTasks_Sheet1)).EndInit();
            this.WrapUpTasks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprdWPTasks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdWPTasks_Sheet1)).EndInit();
            this.ReviewParams.ResumeLayout(false);
            this.ReviewParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelected_Sheet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelect_Sheet1)).EndInit();
            this.Utilities.ResumeLayout(false);
            this.Utilities.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdParams)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdParams_Sheet1)).EndInit();
            this.pnlOpt.ResumeLayout(false);
            this.pnlOpt.PerformLayout();
            this.pnlBot.ResumeLayout(false);
            this.pnlBot.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

#if AAS_OTHER_VERSION
        private System.Windows.Forms.Panel pnlHead;
        private System.Windows.Forms.Label lblFloat;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.TabControl tbAAS;
        private System.Windows.Forms.TabPage SetUpTasks;
        private FarPoint.Win.Spread.FpSpread sprdStrtTasks;
        private FarPoint.Win.Spread.SheetView sprdStrtTasks_Sheet1;
        private System.Windows.Forms.Panel pnlModSelect;
        private System.Windows.Forms.Panel pnlReviewSelect;
        private System.Windows.Forms.TabPage ModuleTasks;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rdoCurrMod;
        private System.Windows.Forms.RadioButton rdoALLMods;
        private FarPoint.Win.Spread.FpSpread sprdModTasks;
        private FarPoint.Win.Spread.SheetView sprdModTasks_Sheet1;
        private System.Windows.Forms.Panel pnlMdSlModTsk;
        private System.Windows.Forms.Panel pnlRvwSelModTsk;
        private System.Windows.Forms.TabPage WrapUpTasks;
        private FarPoint.Win.Spread.FpSpread sprdWPTasks;
        private FarPoint.Win.Spread.SheetView sprdWPTasks_Sheet1;
        private System.Windows.Forms.Panel pnlMdSlWP;
        private System.Windows.Forms.Panel pnlRvwSlWP;
        private System.Windows.Forms.TabPage ReviewParams;
        private System.Windows.Forms.RichTextBox txtComment;
        private System.Windows.Forms.CheckBox chkSetTaskStatus;
        private System.Windows.Forms.Button btmRemoveAll;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAddAll;
        private System.Windows.Forms.Button btnAdd;
        private FarPoint.Win.Spread.FpSpread sprdSelected;
        private FarPoint.Win.Spread.SheetView sprdSelected_Sheet1;
        private FarPoint.Win.Spread.FpSpread sprdSelect;
        private FarPoint.Win.Spread.SheetView sprdSelect_Sheet1;
        private System.Windows.Forms.CheckBox chkViewAll;
        private System.Windows.Forms.TextBox txtQAName;
        private IxdaRix.DMIDateBox ddbQAdt;
        private System.Windows.Forms.Label lblQAdt;
        private System.Windows.Forms.TextBox txtReviewerName;
        private System.Windows.Forms.TextBox txtRevewDesc;
        private IxdaRix.DMIDateBox ddbEnd;
        private IxdaRix.DMIDateBox ddbStart;
        private System.Windows.Forms.Label lblEndDt;
        private System.Windows.Forms.Label lblAvailable;
        private System.Windows.Forms.Label lblSelected;
        private System.Windows.Forms.Label lblReviewDesc;
        private System.Windows.Forms.Label lblReviewerName;
        private System.Windows.Forms.Label lblQAname;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.Label lblstartdt;
        private System.Windows.Forms.TabPage Utilities;
        private System.Windows.Forms.Label col154sizer;
        private System.Windows.Forms.Label col210sizer;
        private System.Windows.Forms.Label col200h20sizer;
        private System.Windows.Forms.Label col30sizer;
        private System.Windows.Forms.Label col40sizer;
        private System.Windows.Forms.Label col70h20sizer;
        private System.Windows.Forms.Label col222sizer;
        private System.Windows.Forms.Label col25sizer;
        private System.Windows.Forms.Label col35sizer;
        private IxdaRix.DMIDateBox ddbSOLWindow;
        private System.Windows.Forms.Label lblSolWindow;
        private System.Windows.Forms.Label lblSysDef;
        private FarPoint.Win.Spread.FpSpread sprdParams;
        private FarPoint.Win.Spread.SheetView sprdParams_Sheet1;
        private System.Windows.Forms.Panel pnlOpt;
        private System.Windows.Forms.RadioButton rdoPDF;
        private System.Windows.Forms.RadioButton rdoPrint;
        private System.Windows.Forms.RadioButton rdoView;
        private System.Windows.Forms.Label col50h19499sizer;
        private System.Windows.Forms.Panel pnlBot;
        private System.Windows.Forms.Button btnCheckAll;
        private System.Windows.Forms.Label lblRunto;
        private IxdaRix.DMIDateBox ddbRunTo;
#endif

    }
}
