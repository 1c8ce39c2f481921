/*
 * Main application window with a fixed-width left menu panel, a splitter and a right panel that
 * hosts the working controls, and it loads .DMI data files through FormNav. The right panel
 * re-docks its main child controls whenever it resizes or gains a child, comparing its size with a
 * reference size set from the screen DPI. It also hides or shows the control named
 * CustInfoPanelCtrl as other controls come and go. The static CreateTopLevelWindow and
 * CreateCopyOfTopLevelWindow methods choose between reusing, switching or creating windows in
 * MultiSDIApplication's form collection. After calling OpenFile or OpenFileCopy they read the
 * static _processcode, which every instance shares, to work out the code they report back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using SystemSizingControl;
using InterestNetSingleton;
using System.Runtime.InteropServices;
using DMICustomMessageBox;
using System.IO;
using DataVdb;
using System.Data;


namespace InterestNet
{
    public class Mainform2 : Form
    {
        /// <summary>
        /// Signature of afterFirstFileLoad, which CreateTopLevelWindow raises on a newly created
        /// window after its first OpenFile call.
        /// </summary>
        public delegate void AfterFileLoadDlgt();

        /// <summary>
        /// Called in the constructor before InitializeComponent, so the DpiX that SetScreenHeight
        /// reads is the real display DPI rather than the 96 that Windows reports to applications
        /// that are not DPI-aware.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool SetProcessDPIAware();

        /// <summary>
        /// OpenFile and OpenFileCopy compare this with the upper-cased extension, so ".dmi" and
        /// ".Dmi" are accepted as well.
        /// </summary>
        private const string fileType = ".DMI";
        /// <summary>
        /// _mouseX and _mouseY hold the last pointer position in client coordinates and are updated
        /// on every MouseMove.
        /// </summary>
        private int _mouseX;
        private int _mouseY;
        public SizeHolder SH;
        /// <summary>
        /// Static, so one value is shared by all windows: it holds the last ProcessDatafile result
        /// from any instance. The creation methods read it right after OpenFile to set their
        /// ProcessCode; when OpenFile rejects an extension it is left as it was.
        /// </summary>
        private static int _processcode;
        /// <summary>
        /// Set by the creation methods from DateTime.Now.Millisecond, so it is only a value in the
        /// range 0 to 999 and two windows can share it.
        /// </summary>
        private int _formID;
        /// <summary>
        /// Holds a back-reference to this form through MainFrm and is handed to FormNav by ref in
        /// the constructor.
        /// </summary>
        public IntNetCtrls IC = new IntNetCtrls();
        public event AfterFileLoadDlgt afterFirstFileLoad;
        /// <summary>
        /// pnlRHeight and pnlRWidth are the reference size for SetDoc: a DPI-based height from
        /// SetScreenHeight and pnlRight's width just after InitializeComponent.
        /// </summary>
        private int pnlRHeight;
        private int pnlRWidth;
        /// <summary>
        /// Stays null until a file opens successfully; CreateTopLevelWindow treats a window whose
        /// fileName is null as empty and reuses it.
        /// </summary>
        private string fileName;
        private FormNav FormNavigation;
        /// <summary>
        /// Set to true only by CreateTopLevelWindow for the "closeme.dmi" name, which keeps the new
        /// window from being registered and shown.
        /// </summary>
        private bool _fatalError;
        public List<Form> Reports = new List<Form>();

        public bool DataReload;

        /// <summary>
        /// Backs OneTime; starts as true.
        /// </summary>
        private bool _oneTime = true;

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Splitter SpltrMenu;
        public System.Windows.Forms.Panel pnlLeft;
        public System.Windows.Forms.Panel pnlRight;
        public System.Windows.Forms.Label edtexpiration;
        public System.Windows.Forms.Label IrsHelpDesc;

        /// <summary>
        /// The order matters here: AutoWaitCursor needs the window handle, DPI awareness must be
        /// set before the controls are built, and the reference sizes can only be read once
        /// InitializeComponent has created pnlRight.
        /// </summary>
        public Mainform2()
        {

            AutoWaitCursor.Delay = new TimeSpan(0, 0, 0, 0, 5);
            // Reading Handle creates the native window at this point, before any controls exist.
            AutoWaitCursor.MainWindowHandle = this.Handle;
            AutoWaitCursor.Start();
            if (Environment.OSVersion.Version.Major >= 6)
            {
                SetProcessDPIAware();
            }
            InitializeComponent();

            // At 96 DPI this gives 714, the designer's client height; at higher DPI it gives
            // smaller values, so docking switches earlier.
            pnlRHeight = SetScreenHeight();
            pnlRWidth = pnlRight.Width;
            SH = new SizeHolder();
            IC.MainFrm = this;
            SH._frm = this;
            // FormNav receives IC by ref, and IC already points back to this form.
            FormNavigation = new FormNav(ref IC);
            // An integer Tag on a normal window; CreateTopLevelWindow replaces it with the string
            // "Close Me" on a window it refuses to show.
            this.Tag = 100;
            pnlRight.AutoScroll = true;
            // SystemEvents is static and would keep this form reachable, so Dispose removes the
            // handler again.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged +=
            new EventHandler(SystemEvents_DisplaySettingsChanged);
        }

        /// <summary>
        /// Applies the small-screen clamp again after a resolution change, for example when the
        /// window moves to an 800x600 display.
        /// </summary>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            GetScreenRes800by600();

        }

        private void Mainform2_MouseHover(object sender, System.EventArgs e)
        {
        }

        private void Mainform2_MouseMove(object sender, MouseEventArgs e)
        {

            _mouseX = e.X;
            _mouseY = e.Y;
        }

        /// <summary>
        /// The sender's Tag serves as the help key. The shared HelpSystem is passed in from the app
        /// singleton and written back afterwards, so the help state carries over from one request
        /// to the next.
        /// </summary>
        private void Mainform2_HelpRequested(object sender, HelpEventArgs hlpevent)
        {

            Control c = (Control)sender;

            using (HelpSystemControl hs = new HelpSystemControl(c.Tag, this) { HelpSystem = IntNetAppObj.Instance.HelpSystem })
            {
                 hs.ProcessHelpRequest();
                 IntNetAppObj.Instance.HelpSystem = hs.HelpSystem;
            }
        }

        /// <summary>
        /// Draws a 2-pixel inset edge on the left and right sides only; the top and bottom widths
        /// are 0, so nothing is drawn there.
        /// </summary>
        private void SpltrMenu_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics,
                SpltrMenu.ClientRectangle,
                SystemColors.ButtonShadow,
                2, ButtonBorderStyle.Inset,
                SystemColors.ButtonShadow,
                0, ButtonBorderStyle.None,
                SystemColors.ButtonHighlight,
                2, ButtonBorderStyle.Inset,
                SystemColors.ButtonShadow,
                0, ButtonBorderStyle.Solid);

        }

        /// <summary>
        /// Every resize of the right panel re-runs the docking rules for its direct children.
        /// </summary>
        private void pnlRight_Resize(object sender, EventArgs e)
        {
            SetParentDoc(pnlRight);

        }

        /// <summary>
        /// Walks only the immediate children of c; controls nested deeper are not re-docked.
        /// </summary>
        private void SetParentDoc(Control c)
        {

            foreach (Control c1 in c.Controls)
            {

                SetDoc(c1);
            }


        }

        /// <summary>
        /// Acts only on controls whose upper-cased name contains PARENT, INTERESTRATES, FORM1MAIN
        /// or MAINFORM. Short in height only gives Top, short in width only gives Left, short in
        /// both gives no docking at (0,0) so AutoScroll can scroll, and otherwise Fill. For
        /// example, with a 714 reference height, a panel 600 tall and wider than pnlRWidth docks
        /// the control to Top.
        /// </summary>
        private void SetDoc(Control c)
        {

            bool heightsmaller = pnlRight.Height < this.pnlRHeight ? true : false;
            bool widthsmaller = pnlRight.Width < this.pnlRWidth ? true : false;
            if (c.Name.ToUpper().Contains("PARENT") ||
                c.Name.ToUpper().Contains("INTERESTRATES") ||
                c.Name.ToUpper().Contains("FORM1MAIN") ||
                c.Name.ToUpper().Contains("MAINFORM") )
            {
                // With only the height short, Top docking keeps the full width, and the
                // autoscrolling panel scrolls vertically.
                if (heightsmaller && !widthsmaller)
                {
                    c.Dock = DockStyle.Top;
                    return;
                }
                if (!heightsmaller)
                {
                    if (widthsmaller)
                    {
                        c.Dock = DockStyle.Left;
                        return;
                    }
                }
                if (heightsmaller)
                {
                    if (widthsmaller)
                    {
                        // With both dimensions short, the control keeps its own size at the origin
                        // so the panel can scroll both ways; BringToFront keeps it above the
                        // labels.
                        c.Dock = DockStyle.None;
                        c.Location = new System.Drawing.Point(0, 0);
                        c.BringToFront();
                        return;
                    }
                }

                c.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// Applies the same name filter as SetDoc. The scroll reset makes newly added content
        /// appear at its top-left corner.
        /// </summary>
        private void pnlRight_ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control.Name.ToUpper().Contains("PARENT") ||
                e.Control.Name.ToUpper().Contains("INTERESTRATES") ||
                e.Control.Name.ToUpper().Contains("FORM1MAIN") ||
                e.Control.Name.ToUpper().Contains("MAINFORM"))
            {
                SetDoc(e.Control);
                // The scroll values are reset after SetDoc so they apply to the new docking
                // layout.
                pnlRight.HorizontalScroll.Value = 0;
                pnlRight.VerticalScroll.Value = 0;

            }
            // Adding any control other than these two hides the customer info panel, which is
            // looked up by name among the direct children only.
            if (!(e.Control is CustInfoPanelCtrl) && !(e.Control is CurrentDataFileCtrl))
            {
                Control[] c = pnlRight.Controls.Find("CustInfoPanelCtrl", false);
                if (c.Length > 0)
                {
                    c[0].Visible = false;
                }
            }
        }


        /// <summary>
        /// Acts only when the screen bounds are at most 800 wide and at most 600 tall, and the form
        /// is both wider than 798 and taller than 594. On an 800x600 screen a 1008x714 window
        /// becomes 798x594 and moves to the working area's top-left corner. A window 1008 wide but
        /// 500 tall is left unchanged.
        /// </summary>
        public void GetScreenRes800by600()
        {
            bool needToSizeIt = false;
            Rectangle r = Screen.FromControl(this).Bounds;
            if (r.Height <= 600 && r.Width <= 800)
            {
                needToSizeIt = true;
            }
            else
            {
                needToSizeIt = false;
            }

            if (needToSizeIt)
            {
                if (this.Width > 798 && this.Height > 594)
                {
                    this.Width = 798;
                    this.Height = 594;
                    Screen screen = Screen.FromControl(this);
                    this.Top = screen.WorkingArea.Top;
                    this.Left = screen.WorkingArea.Left;
                }
            }
        }

        /// <summary>
        /// Disabling both panels also acts as the "calculation running" flag that OnClosing checks,
        /// so each LockMe needs a matching UnLockMe or the window cannot be closed.
        /// </summary>
        public void LockMe()
        {
            this.pnlLeft.Enabled = false;
            this.pnlRight.Enabled = false;
        }

        public void UnLockMe()
        {
            this.pnlLeft.Enabled = true;
            this.pnlRight.Enabled = true;
        }

        /// <summary>
        /// Closing is cancelled while either panel is disabled, meaning LockMe has been called
        /// without UnLockMe.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (!pnlLeft.Enabled || !pnlRight.Enabled)
            {

                DMIMessageBox.Show(this, "Calculation running.");
                e.Cancel = true;
                return;

            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Reads the horizontal DPI from a temporary Button's Graphics and maps it to a reference
        /// height: 96 or less gives 714, up to 120 gives 615, up to 144 gives 560, and above that
        /// 500. At 120 DPI (125% scaling) the result is 615. The final return is reached only when
        /// no comparison holds, such as for NaN.
        /// </summary>
        private int SetScreenHeight()
        {
            Graphics g;
            Button b= new Button();
            g = b.CreateGraphics();
                
            
            if (g.DpiX <= 96.2)
            {
                return 714;
            }
            if (g.DpiX <= 120.000)
            {
                return 615;
            }
            if (g.DpiX <= 144.00)
            {
                return 560;
            }
            if (g.DpiX > 144)
            {
                return 500;
            }
            return 714;
        }

        /// <summary>
        /// Removing any control other than the two panel types shows the customer info panel again.
        /// The exception is a FileInfoMaintenanceCtrl in EXTERNALNONDMI mode, which leaves it
        /// hidden.
        /// </summary>
        private void pnlRight_ControlRemoved(object sender, ControlEventArgs e)
        {

            if (!(e.Control is CustInfoPanelCtrl) && !(e.Control is CurrentDataFileCtrl))
            {
                if (e.Control is FileInfoMaintenanceCtrl)
                {
                    FileInfoMaintenanceCtrl fimc = (FileInfoMaintenanceCtrl)e.Control;
                    if (fimc.Mode == FileMaintMode.EXTERNALNONDMI)
                        return;
                }
                Control[] c = pnlRight.Controls.Find("CustInfoPanelCtrl", false);
                if (c.Length > 0)
                {
                    c[0].Visible = true;
                }
            }
        }

        /// <summary>
        /// Removing with a new delegate instance works because delegates compare equal when they
        /// share a target and method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                Microsoft.Win32.SystemEvents.DisplaySettingsChanged -=
                new EventHandler(SystemEvents_DisplaySettingsChanged);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pnlLeft's equal minimum and maximum width fix it at 159. The Splitter uses its default
        /// Left dock. Controls are added Fill-first because docking is laid out from the last-added
        /// control, so pnlLeft and the splitter claim their strips before pnlRight fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mainform2));
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.SpltrMenu = new System.Windows.Forms.Splitter();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.IrsHelpDesc = new System.Windows.Forms.Label();
            this.edtexpiration = new System.Windows.Forms.Label();
            this.pnlRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlLeft
            // 
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.MaximumSize = new System.Drawing.Size(159, 0);
            this.pnlLeft.MinimumSize = new System.Drawing.Size(159, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(159, 714);
            this.pnlLeft.TabIndex = 0;
            // 
            // SpltrMenu
            // 
            this.SpltrMenu.BackColor = System.Drawing.Color.FromArgb(17, 57, 117);
            this.SpltrMenu.Location = new System.Drawing.Point(159, 0);
            this.SpltrMenu.Name = "SpltrMenu";
            this.SpltrMenu.Size = new System.Drawing.Size(6, 714);
            this.SpltrMenu.TabIndex = 1;
            this.SpltrMenu.TabStop = false;
            this.SpltrMenu.Paint += new System.Windows.Forms.PaintEventHandler(this.SpltrMenu_Paint);
            // 
            // pnlRight
            // 
            this.pnlRight.Controls.Add(this.IrsHelpDesc);
            this.pnlRight.Controls.Add(this.edtexpiration);
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRight.Location = new System.Drawing.Point(165, 0);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new System.Drawing.Size(843, 714);
            this.pnlRight.TabIndex = 2;
            this.pnlRight.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.pnlRight_ControlAdded);
            this.pnlRight.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.pnlRight_ControlRemoved);
            this.pnlRight.Resize += new System.EventHandler(this.pnlRight_Resize);
            // 
            // IrsHelpDesc
            // 
            this.IrsHelpDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.IrsHelpDesc.Location = new System.Drawing.Point(8, 9);
            this.IrsHelpDesc.Name = "IrsHelpDesc";
            this.IrsHelpDesc.Size = new System.Drawing.Size(825, 17);
            this.IrsHelpDesc.TabIndex = 8;
            // 
            // edtexpiration
            // 
            this.edtexpiration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edtexpiration.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.edtexpiration.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edtexpiration.ForeColor = System.Drawing.Color.Red;
            this.edtexpiration.Location = new System.Drawing.Point(8, 643);
            this.edtexpiration.Name = "edtexpiration";
            this.edtexpiration.Size = new System.Drawing.Size(825, 62);
            this.edtexpiration.TabIndex = 7;
            // 
            // Mainform2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(1008, 714);
            this.Controls.Add(this.pnlRight);
            this.Controls.Add(this.SpltrMenu);
            this.Controls.Add(this.pnlLeft);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(253, 187);
            this.Name = "Mainform2";
            this.Text = "InterestNet";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Mainform2_HelpRequested);
            this.MouseHover += new System.EventHandler(this.Mainform2_MouseHover);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Mainform2_MouseMove);
            this.pnlRight.ResumeLayout(false);
            this.ResumeLayout(false);
        }


        public bool FatalError
        {
            get { return _fatalError; }
            set { _fatalError = value; }
        }


        /// <summary>
        /// ProcessCode is 1 when an existing window was activated, 2 when an empty window was
        /// reused, 3 when a new window loaded its file, -1 when the load failed, and 0 otherwise.
        /// With a name given, each window is checked first for a case-insensitive name match and
        /// then for an empty fileName. An empty window therefore stops the scan before later
        /// windows are checked for a match. With no name, the first existing window is activated.
        /// </summary>
        public static Mainform2 CreateTopLevelWindow(ref string fileName,
            bool SwitchOrReplace, Mainform2 curr, out int ProcessCode)
        {
            string caller = "";
            ProcessCode = 0;
            Mainform2 rvalue = null;
            if (fileName != null && fileName.Length > 0)
            {
                Mainform2 form;
                foreach (Form f in MultiSDIApplication.Application.formCollection)
                {
                    form = (Mainform2)f;
                    if (string.Compare(form.FileName, fileName, true) == 0)
                    {
                        form.Activate();
                        ProcessCode = 1;
                        rvalue = form;
                        // Skips all loading; control goes straight to the splash cleanup and the
                        // InstanceCount reset.
                        goto Exit1;
                    }
                    if (form.fileName == null)
                    {
                        // Forces the switch path and loads into the empty window instead of
                        // creating a new one.
                        SwitchOrReplace = true;
                        form.Activate();
                        curr = form;
                        ProcessCode = 2;
                        break;
                    }

                }
            }
            else if (MultiSDIApplication.Application.formCollection.Count > 0)
            {
                Mainform2 form;
                foreach (Form f in MultiSDIApplication.Application.formCollection)
                {

                    form = (Mainform2)f;
                    form.Activate();
                    ProcessCode = 1;
                    rvalue = form;
                    goto Exit1;

                }
            }


            // A -5 result is not reported as -1 here, although the new-window path below does
            // report it as -1. On success ProcessCode keeps whatever the scan set, 2 or 0.
            if (SwitchOrReplace)
            {
                curr.OpenFile(ref fileName);
                if (_processcode < 0 && _processcode != -5)
                {
                    ProcessCode = -1;
                }
                rvalue = curr;
            }
            else
            {
                int fid = System.DateTime.Now.Millisecond;
                // "closeme.dmi" is a marker name: the splash is suppressed and the new window is
                // marked fatal, so it is given Tag "Close Me" instead of being shown.
                if (fileName == "closeme.dmi")
                    IntNetAppObj.Instance.CallWho = "nosplash";
                Mainform2 newForm = new Mainform2();
                SplashCallBack.CallBack("Initialization Complete", out caller);
                // The splash reply is read as a number; below 100 the splash is told to end here,
                // and caller is set so the cleanup after Exit1 does not send "EndIt" a second
                // time.
                int cb = Convert.ToInt32(caller);
                if (cb < 100)
                {
                    SplashCallBack.CallBack("EndIt", out caller);
                    caller = "119";

                }
                if (fileName == "closeme.dmi")
                {
                    newForm._fatalError = true;

                }
                if (!newForm._fatalError)
                {
                    MultiSDIApplication.Application.AddTopLevelForm(newForm);
                    newForm.FormID = fid;
                    newForm.Show();
                    newForm.GetScreenRes800by600();
                    // Pumps pending messages so the shown window lays out and paints before the
                    // file load blocks the UI thread.
                    System.Windows.Forms.Application.DoEvents();
                    // The load runs only when the wait cursor is not currently active, and the
                    // cursor it had before is put back afterwards.
                    if (newForm.Cursor != Cursors.WaitCursor)
                    {
                        Cursor cCache = newForm.Cursor;
                        newForm.OpenFile(ref fileName);
                        newForm.Cursor = cCache;
                    }
                    if (_processcode < 0)
                    {
                        ProcessCode = -1;
                    }
                    else
                    {
                        ProcessCode = 3;
                    }
                    // Raised after the first load attempt, whether or not it succeeded.
                    newForm.afterFirstFileLoad.Invoke();


                  
                }
                else
                {
                    newForm.Tag = "Close Me";
                }

                rvalue = newForm;
            }
        Exit1: ;
            // caller stays empty on every path except new-window creation, so the splash is ended
            // here for the activate and switch cases.
            if (caller == "")
            {
                SplashCallBack.CallBack("EndIt", out caller);
            }
            IntNetAppObj.Instance.InstanceCount = 0;
            return rvalue;
        }

        /// <summary>
        /// A file may be open in at most two windows; with two or more already open this returns
        /// null. hasCustomText reflects the last matching window. If that title already carries
        /// "[2]", fileCount resets to 0 so the new window gets no suffix. For example, one plain
        /// a.dmi window gives fileCount 1 and the title "InterestNet (a.dmi[2])".
        /// </summary>
        public static Mainform2 CreateCopyOfTopLevelWindow(string fileName,
            bool SwitchOrReplace, Mainform2 curr, out int ProcessCode)
        {
            ProcessCode = 0;
            int fileCount = 0;
            if (fileName != null && fileName.Length > 0)
            {
                bool hasCustomText = false;
                foreach (Form f in MultiSDIApplication.Application.formCollection)
                {
                    Mainform2 form = (Mainform2)f;
                    if (string.Compare(form.FileName, fileName, true) == 0)
                    {
                        fileCount++;
                        hasCustomText = form.Text.Contains("[2]");

                    }

                }
                if (fileCount > 1)
                {
                    return null;
                }
                if (hasCustomText)
                    fileCount = 0;
            }
            int fid = System.DateTime.Now.Millisecond;
            Mainform2 newForm = new Mainform2();
            if (!newForm._fatalError)
            {
                MultiSDIApplication.Application.AddTopLevelForm(newForm);
                // Unlike CreateTopLevelWindow, the file is loaded before Show.
                newForm.OpenFileCopy(fileName, fileCount);
                newForm.FormID = fid;
                newForm.Show();
                newForm.GetScreenRes800by600();
                // The 10-pixel offset keeps the copy from sitting exactly over the window it
                // duplicates.
                newForm.Top = newForm.Top + 10;
                newForm.Left = newForm.Left + 10;
                if (_processcode < 0)
                {
                    ProcessCode = -1;
                }
                else
                {
                    ProcessCode = 3;
                }
                newForm.Activate();
            }
            else
            {
                newForm.Close();
            }

            return newForm;
        }

        /// <summary>
        /// ProcessDatafile takes the path by ref, so the stored name and the caller's variable both
        /// end up with any value it writes back. A missing extension, including an empty name,
        /// switches to the recent-file loop below. An extension other than .DMI only shows a
        /// message and leaves fileName unchanged.
        /// </summary>
        public void OpenFile(ref string fileName)
        {

            string ext = Path.GetExtension(fileName);
            string userFile;
            if (ext != null && ext.Length > 0)
            {
                if (ext.ToUpper() == fileType)
                {
                    _processcode = FormNavigation.ProcessDatafile(ref fileName);
                    // -5 and -2001 return without a message; other nonzero codes show a message
                    // chosen by the code before returning.
                    if (_processcode == -5)
                    {
                        return;
                    }
                    else if (_processcode != 0)
                    {
                        if (_processcode == 101)
                        {
                            DMIMessageBox.Show(this, "The file cannot be opened, because it is being used by another process.",
                                 "CANNOT OPEN FILE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (_processcode == 209)
                        {
                            DMIMessageBox.Show(this, 
                                "E-mail attachments cannot be opened with InterestNet" + 
                                ".  Please save the file to a hard disk and try again.",
                                "CANNOT OPEN FILE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (_processcode == 210)
                        {
                            DMIMessageBox.Show(this, "Access to select file location has been denied. ", "CANNOT OPEN FILE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (_processcode == -2001)
                        {
                            return;
                        }
                        else if (_processcode == -9978 || (_processcode == -2 && IntNetAppObj.Instance.NVersion == 0))
                        {
                            DMIMessageBox.Show(this, "The selected data file was created in a version of InterestNet" +
                                " other than the Free version and cannot be opened.",
                                 "Access Prohibited", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        }
                        else
                        {
                            DMIMessageBox.Show(this, "An error occurred attempting to open the selected file.  "
                                + "Please make sure the correct file was selected.  "
                                + "If the problem persists, contact Support for assistance and provide the following error code: " + _processcode.ToString(),
                                 "Unable to Open File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        return;
                    }
                    this.fileName = fileName;
                    this.Text = "InterestNet (" + this.fileName + ")";
                }
                else
                {
                    DMIMessageBox.Show(this, "The selected file, " + fileName +
                        " is an invalid file type.  Valid file types must have a DMI extension (ie, *.DMI).",
                        "Open File", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                // Each pass asks LoadLatestFile for a path. An empty result ends the method with
                // no file. -9978 shows the version message, removes the path from the recent list
                // and retries. -2 removes it silently and retries. Any other nonzero code shows
                // the generic error and returns. 0 breaks out and records the file.
                while (true)
                {
                    userFile = FormNavigation.LoadLatestFile();
                    if (userFile.Length > 0)
                    {
                        _processcode = FormNavigation.ProcessDatafile(ref userFile);
                        if (_processcode == -9978)
                        {
                            DMIMessageBox.Show(this, "The selected data file was created in a version of InterestNet" +
                                " other than the Free version and cannot be opened.",
                                 "Access Prohibited", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            RemoveFileFromList(userFile);

                            continue;
                        }
                        if (_processcode != 0)
                        {
                            if (_processcode != -2)
                            {
                                DMIMessageBox.Show(this, "An error occurred attempting to open the selected file.  "
                                    + "Please make sure the correct file was selected.  "
                                    + "If the problem persists, contact Support for assistance and provide the following error code: "
                                    + _processcode.ToString(), "Unable to Open File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            else
                            {
                                RemoveFileFromList(userFile);
                                continue;
                            }
                        }
                        else
                            break;
                    }
                    else
                        return;
                }
                this.fileName = userFile;
                this.Text = "InterestNet (" + userFile + ")";
            }
        }
        /// <summary>
        /// Finds the recent-file row by a three-part key (5, "recentFile", path), so the
        /// StartupData table's primary key must have those three columns. The deletion is saved by
        /// writing a copy of the whole startup DataSet, which includes the deleted row state, to
        /// IntNetStartup.dat under SysData. AcceptChanges runs even when the update returns
        /// nonzero. Any exception shows a message and returns false.
        /// </summary>
        private bool RemoveFileFromList(string path)
        {
            bool retval;
            IntNetAppObj i = IntNetAppObj.Instance;
            try
            {
                if (i.Startup.Tables["StartupData"].Rows.Contains(new object[] { 5, "recentFile", path }))
                {
                    i.Startup.Tables["StartupData"].Rows.Find(new object[] { 5, "recentFile", path }).Delete();
                }
                retval = true;
                if (!retval)
                    return retval;
                DataSet d = ((DataSet)i.Startup).Copy();
                int comparison;
                using (UpdateIndexedTable adapter = new UpdateIndexedTable(i.SysData + @"\IntNetStartup.dat", d, "StartupData"))
                {
                    comparison = adapter.Update(vdbDataLayer.IRPW, vdbDataLayer.BCPW);
                }
                if (comparison != 0)
                    MessageBox.Show("Error Updating Database");
                ((DataSet)i.Startup).AcceptChanges();
            } 
 
            catch (Exception ex)
            {
                DMIMessageBox.Show(this, "Unable to delete file " + path +
                    " Exception Message " + ex.Message, "File Delete", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;

            }
            return retval;
        }
 
           

        /// <summary>
        /// Every nonzero load code gets the generic message, with no special cases as in OpenFile.
        /// A null name has a null extension, so nothing happens. An empty extension fails the .DMI
        /// test and shows the file-type message.
        /// </summary>
        public void OpenFileCopy(string fileName, int copynumber)
        {
            string ext = Path.GetExtension(fileName);
            if (ext != null)
            {
                if (ext.ToUpper() == fileType)
                {
                    _processcode = FormNavigation.ProcessDatafile(ref fileName);
                    if (_processcode != 0)
                    {
                        DMIMessageBox.Show(this, 
                            "An error occurred attempting to open the selected file.  " +
                            "Please make sure the correct file was selected.  " +
                            "If the problem persists, contact Support for assistance and " +
                            "provide the following error code: " + _processcode.ToString(),
                            "Unable to Open File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    this.fileName = fileName;
                    // The suffix is added only when copynumber is 1, giving "[2]"; 0 leaves the
                    // title unmarked.
                    this.Text = "InterestNet (" + this.fileName + 
                        (copynumber == 1 ? "[" + (copynumber + 1).ToString() + "]" : "") + ")";
                }
                else
                {
                    DMIMessageBox.Show(this, "The selected file, " + fileName +
                        " is an invalid file type.  " +
                        "Valid file types must have a DMI extension (ie, *.DMI).",
                        "Open File", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Also read by the creation methods to match windows by file, comparing without regard to
        /// case.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public bool OneTime
        {
            get { return _oneTime; }
            set { _oneTime = value; }
        }

        public int FormID { get => _formID; set => _formID = value; }
    }
}
