/*
 * Builds a collapsible side menu as a WinForms user control. The menu comes from an in-memory
 * DataTable of items, each with a parent id, a level and flags. Assigning MenuTable reloads the
 * saved expand and collapse state through MenuStateMaint and builds nested docked panels of
 * LabelGradient headers and items. It then collapses them according to _ind.NVersion. Header
 * clicks switch a panel between its MinimumSize and MaximumSize and record the result in
 * _sh.menuState, and leaf clicks raise ItemSelected and move a colour highlight. The control also
 * keeps a tutorial video link label, a second link label, penalty marker icons and the Easy
 * Interest enable/disable set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using InterestNetSingleton;
using SystemSizingControl;
using IxdaRix;
using InterestNet.Properties;

namespace InterestNet
{
    public partial class InterestNetMenu : UserControl
    {
        #region Dalegates/Events
        /// <summary>
        /// Raised by lg_Click for leaf items. The returned bool decides whether the clicked item
        /// becomes the highlighted current item. With several subscribers, C# keeps only the last
        /// handler's return value.
        /// </summary>
        public event ItemSelectedDlgt ItemSelected;
        /// <summary>
        /// Raised by lb_Click with the list box's Name, which is the menu ItemName it was built
        /// from, and its SelectedValue.
        /// </summary>
        public event DataSelectedDlgt DataSelected;
        /// <summary>
        /// Raised by both a click on the logo panel and a double-click on the logo picture.
        /// </summary>
        public event NewInstSameFileDlgt NewInstSamefile;
        public event AutoCheckForUpdatesDlgt autoCheck;
        public delegate bool ItemSelectedDlgt(string ItemName);
        public delegate void DataSelectedDlgt(string ItemName, object DataObject);
        public delegate void NewInstSameFileDlgt();
        public delegate string AutoCheckForUpdatesDlgt(string selection);
        #endregion

        #region Variables
        /// <summary>
        /// Backing field for MenuTable. It is only set through that property's setter, which
        /// rebuilds the whole menu from it.
        /// </summary>
        private DataTable _menuTable;
        /// <summary>
        /// Gets every ListBox that LoadMidMenu creates for rows flagged ListBox. It is exposed
        /// through ListBoses.
        /// </summary>
        private List<ListBox> _listBoxes = new List<ListBox>();
        /// <summary>
        /// Stays false while the constructor and the MenuTable setter build and collapse the
        /// panels. This keeps pnlMain_SizeChanged from resetting list padding during that work. The
        /// setter turns it on as its last step.
        /// </summary>
        private bool checkSize;
        bool _fileSelect;
        /// <summary>
        /// Holds the name of the item that is highlighted. It starts as "none".
        /// </summary>
        CurrentSelection current;
        InterestNetSingleton.IntNetAppObj _ind;
        /// <summary>
        /// A mutable holder so that the selected name can be replaced in place by both lg_Click and
        /// SetCurrentItem.
        /// </summary>
        private class CurrentSelection
        {
            public string Item = "none";
        }
        /// <summary>
        /// Read in lg_Click right after ItemSelected returns. While it is true, a successful
        /// selection does not move the highlight.
        /// </summary>
        bool modalReturn = false;
        /// <summary>
        /// Replaced with a new StateHolder each time a non-null table is assigned to MenuTable. Its
        /// menuState records, per header name, a collapsed flag and a panel size.
        /// </summary>
        StateHolder _sh;
        /// <summary>
        /// Copied from MenuStateMaint.MSExists during the MenuTable setter. When true, CloseMid and
        /// CloseTop restore the recorded state instead of forcing the default collapse.
        /// </summary>
        bool _msExists = false;
        /// <summary>
        /// One shared tooltip for both link labels. SetLabel, SetLogo and RemoveVideo update its
        /// text for each label.
        /// </summary>
        ToolTip tooltip1 = null;
        #endregion

        #region Enums
        /// <summary>
        /// PenaltyFlag maps each value to the ItemName of the penalty menu item that MenuLoad adds
        /// under Penalties.
        /// </summary>
        public enum Penalties
        {
            EstPay,
            FailPF,
            FailDpt,
            AccRelated
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The order of the steps matters. The designer controls, above all masterLabel, must exist
        /// before the item factories read its size. _ind must be set before MenuLoad reads its
        /// feature list. tooltip1 must exist before the MenuTable setter reaches SetLogo.
        /// </summary>
        public InterestNetMenu()
        {
            InitializeComponent();
            // Created before MenuTable is assigned, because SetLogo → SetVideoAsync → SetLabel
            // calls SetToolTip on it during the build.
            tooltip1 = new ToolTip();
            tooltip1.AutoPopDelay = 5000;
            tooltip1.InitialDelay = 1000;
            tooltip1.ReshowDelay = 500;
            tooltip1.ShowAlways = true;
            // Must precede MenuLoad, which reads Features and GTVirtualUser to decide which rows
            // to add.
            _ind = IntNetAppObj.Instance;
            checkSize = false;
            // This one assignment runs the whole build: state load, LoadMenu, the collapse passes
            // and the link labels.
            MenuTable = MenuLoad();
            // Created only after the build. Nothing on the build path reads current.
            current = new CurrentSelection();           
            // A separate tooltip with default delays, used only for the logo picture.
            ToolTip t = new ToolTip();
            t.SetToolTip(pictureBox1, "Double clicking the Logo will open an additional instance on the current file.");
        }
        #endregion

        #region Properties
        public string SetCurrentItem
        {
            set
            {
                // The literal checks below are case-sensitive. Callers must pass the upper-case
                // forms, for example "SINGLEMOD" and not the ItemName "SingleMod". SetSelected
                // itself matches names without regard to case. Any other value is only stored, and
                // the existing highlight stays where it is.
                current.Item = value;
                // "SELECTFILE" removes every highlight and sets none.
                if (current.Item == "SELECTFILE")
                {
                    ClearMenuSelect(this);
                }
                // Clearing first matters. SetSelected saves the label's current colours as the
                // ones to restore, so it must see the label's normal colours.
                if (current.Item == "SINGLEMOD")
                {
                    ClearMenuSelect(this);
                    SetMenuItem(this);
                }
                if (current.Item == "EASYINT")
                {
                    // EASYINT is re-highlighted only when NVersion is MenuVersion.EI.
                    if (_ind.NVersion == (int)MenuVersion.EI)
                    {
                        ClearMenuSelect(this);
                        SetMenuItem(this);
                    }
                }
            }
            get
            {
                return current.Item;
            }
        }
        /// <summary>
        /// _sh is a new object after every MenuTable assignment, for example after MenuResetIRS. A
        /// reference taken earlier keeps the previous state holder.
        /// </summary>
        public StateHolder SH
        {
            get
            {
                return _sh;
            }
        }
        public bool ModalReturn
        {
            get
            {
                return modalReturn;
            }
            set
            {
                modalReturn = value;
            }
        }
        /// <summary>
        /// Text of the italic label in the bottom message panel.
        /// </summary>
        public string ReleaseLable
        {
            set
            {
                label1.Text = value;
            }
            get
            {
                return label1.Text;
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the menu from a freshly built table. MenuLoad reads the feature flags again, so
        /// rows gated by them can change.
        /// </summary>
        public void MenuResetIRS()
        {
            // This also removes masterLabel from pnlMain. The field still refers to it, so the
            // item factories keep taking their sizes from it.
            pnlMain.Controls.Clear();
            MenuTable = MenuLoad();
        }

        #region Menu Resize
        /// <summary>
        /// When the size of the panel changes we need to remove scroll bars and adjust the padding.
        /// Hacking it to make it look good.
        /// </summary>
        private void pnlMain_SizeChanged(object sender, EventArgs e)
        {
            // Ignored until the MenuTable setter has finished building and collapsing.
            if (checkSize)
            {
                Panel p = (Panel)sender;
                // Only an exact match with MaximumSize counts as fully expanded. Any other size,
                // including a partial height, takes the scroll padding path.
                if (p.Size == p.MaximumSize)
                {
                    ResetPanelsNoScroll(sender as Control);
                }
                else
                {
                    ResetPanelsScroll(sender as Control);
                }
            }
        }
        /// <summary>
        /// Recursive.
        /// If there is a child control to the LabelGradient then we need to set the panel padding.
        /// </summary>
        private void ResetPanelsNoScroll(Control c)
        {
            // Walks the whole control tree below c depth first and applies resetNoScroll to each
            // control.
            foreach (Control c1 in c.Controls)
            {
                resetNoScroll(c1);
                if (c.HasChildren)
                {
                    ResetPanelsNoScroll(c1);
                }
            }
        }
        /// <summary>
        /// If child control is a list box we need to set the panel that the list box is docked in to have no padding.
        /// </summary>
        private void resetNoScroll(Control c)
        {
            // A ListBox's parent is the inner panel that LoadMidMenu creates around it. Setting
            // its padding to 0 undoes the 12 pixels of right padding given there.
            if (c is ListBox)
            {
                c.Parent.Padding = new Padding(0, 0, 0, 0);
            }
        }
        /// <summary>
        /// Recursive.
        /// If there is a child control to the LabelGradient then we need to set the panel padding.
        /// </summary>
        private void ResetPanelsScroll(Control c)
        {
            foreach (Control c1 in c.Controls)
            {
                resetScroll(c1);
                if (c.HasChildren)
                {
                    ResetPanelsScroll(c1);
                }
            }
        }
        /// <summary>
        /// If child control is a list box we need to set the panel that the list box is docked in to not have no padding.
        /// </summary>
        private void resetScroll(Control c)
        {
            if (c is ListBox)
            {
                // Restores the 12 pixels of right padding that LoadMidMenu gives the panel holding
                // each ListBox.
                c.Parent.Padding = new Padding(0, 0, 12, 0);
            }
        }
        #endregion

        #region Menu Collapse
        /// <summary>
        /// Recursive, Called first to close top level menu items.
        /// </summary>
        private void CloseBottomlevel(Control c)
        {
            // The first collapse pass the MenuTable setter runs, before the version-specific pass.
            // It applies CloseMenu to every control in the tree.
            foreach (Control c1 in c.Controls)
            {
                CloseMenu(c1);
                if (c.HasChildren)
                {
                    CloseBottomlevel(c1);
                }
            }
        }

        private void CloseMenu(Control c)
        {
            // Acts only on mid headers that have children. It loads their recorded state and, when
            // that state is collapsed, cuts the holding panel down to the header's own height.
            if (c is LabelGradient)
            {
                LabelGradient lg = (LabelGradient)c;
                // masterLabel is skipped because it is the only LabelGradient built without a Tag.
                // Every other label gets one from LoadMenu, LoadMidMenu or LoadBottomMenu.
                if (lg.Name != "masterLabel")
                {
                    if (lg.Tag.ToString() == "MidHasChildren")
                    {
                        // If a state is recorded for this name, this sets lg.State and resizes a
                        // panel from it. If none is recorded, lg.State keeps its value.
                        MenuStateControl(c, c.Name, MenuStateAction.get);
                        // lg.State is true when the item is collapsed, as lg_Click sets it.
                        if (lg.State)
                        {
                            lg.Parent.Height = lg.Height;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Recursive, called secondly to collapse mid level items 
        /// </summary>
        private void CloseMidlevel(Control c)
        {
            // The collapse pass for every version except MenuVersion.EI. It applies CloseMid to
            // every control in the tree.
            foreach (Control c1 in c.Controls)
            {
                CloseMid(c1);
                if (c.HasChildren)
                {
                    CloseMidlevel(c1);
                }
            }
        }
        /// <summary>
        /// With no saved state, this collapses each mid panel to its header and leaves top sections
        /// open. With saved state, it reapplies the recorded collapsed flag to both header kinds.
        /// </summary>
        private void CloseMid(Control c)
        {
            if (c is LabelGradient)
            {
                LabelGradient lg = (LabelGradient)c;
                // With no saved state, defaults are applied and then recorded, so the next
                // MenuStateControl get finds an entry.
                if (!_msExists)
                {
                    if (lg.Tag != null)
                    {
                        if (lg.Tag.ToString() == "MidHasChildren")
                        {
                            Panel p = (Panel)lg.Parent;
                            Panel pp = (Panel)p.Parent;
                            p.Size = p.MinimumSize;
                            // The section is resized to one header height per child control.
                            // Example: the Import/Export section holds its header and two mid
                            // panels. That gives 3 × 17 = 51 with a 17-pixel header, one row for
                            // the header and one for each collapsed mid panel.
                            pp.Size = new Size(pp.MinimumSize.Width, pp.MinimumSize.Height * pp.Controls.Count);
                            MenuStateControl(c, c.Name, MenuStateAction.set);
                        }
                    }
                    if (lg.Tag != null)
                    {
                        if (lg.Tag.ToString() == "TopHasChildren")
                        {
                            // Top sections are marked expanded and recorded at their current size.
                            // Only their mid panels were collapsed.
                            lg.State = false;
                            MenuStateControl(c, c.Name, MenuStateAction.set);
                            return;
                        }
                    }
                }
                else
                {
                    // This branch is taken when MenuStateMaint found saved state.
                    if (lg.Tag != null)
                    {
                        if (lg.Tag.ToString() == "TopHasChildren" || lg.Tag.ToString() == "MidHasChildren")
                        {
                            // The get call has already resized the panel from the saved size. Only
                            // a collapsed flag then forces the header-only MinimumSize. The other
                            // branch assigns the panel its own size, so the restored size stays.
                            MenuStateControl(c, c.Name, MenuStateAction.get);
                            if (lg.State)
                            {
                                Panel p = (Panel)lg.Parent;
                                p.Size = p.MinimumSize;
                            }
                            else
                            {
                                Panel p = (Panel)lg.Parent;
                                p.Size = lg.Parent.Size;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Recursive, called lastly to collapse top level menu items.
        /// </summary>
        private void CloseTopLevel(Control c)
        {
            // The collapse pass used only under MenuVersion.EI. It applies CloseTop to every
            // control in the tree.
            foreach (Control c1 in c.Controls)
            {
                CloseTop(c1);
                if (c.HasChildren)
                {
                    CloseTopLevel(c1);
                }
            }
        }
        /// <summary>
        /// Differs from CloseMid only when no state is saved. Here both mid panels and top sections
        /// are cut to their headers and marked collapsed before being recorded.
        /// </summary>
        private void CloseTop(Control c)
        {
            if (c is LabelGradient)
            {
                LabelGradient lg = (LabelGradient)c;
                if (!_msExists)
                {
                    if (lg.Tag != null)
                    {
                        // Unlike CloseMid, the enclosing section is set to its header-only
                        // minimum, not to one row per child.
                        if (lg.Tag.ToString() == "MidHasChildren")
                        {
                            Panel p = (Panel)lg.Parent;
                            Panel pp = (Panel)p.Parent;
                            p.Size = p.MinimumSize;
                            pp.Size = new Size(pp.MinimumSize.Width, pp.MinimumSize.Height);
                            // Under MenuVersion.EI every mid and top section starts collapsed to its header,
                            // and that is recorded as the state.
                            lg.State = true;
                            MenuStateControl(c, c.Name, MenuStateAction.set);
                        }
                    }
                    if (lg.Tag != null)
                    {
                        if (lg.Tag.ToString() == "TopHasChildren")
                        {
                            // The section shrinks to its MinimumSize, the header height that
                            // LoadMidMenu set.
                            Panel p = (Panel)lg.Parent;
                            p.Size = p.MinimumSize;
                            lg.State = true;
                            MenuStateControl(c, c.Name, MenuStateAction.set);
                            return;
                        }
                    }
                }
                else
                {
                    // Same restore path as in CloseMid. A collapsed flag forces MinimumSize, and
                    // any other flag keeps the size that the get call restored.
                    if (lg.Tag != null)
                    {
                        if (lg.Tag.ToString() == "TopHasChildren" || lg.Tag.ToString() == "MidHasChildren")
                        {
                            MenuStateControl(c, c.Name, MenuStateAction.get);
                            if (lg.State)
                            {
                                Panel p = (Panel)lg.Parent;
                                p.Size = p.MinimumSize;
                            }
                            else
                            {
                                Panel p = (Panel)lg.Parent;
                                p.Size = lg.Parent.Size;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Penalty flag set and reset
        /// <summary>
        /// Uses the current penalty flags to set the penalty marker on menu items. 
        /// </summary>
        public void PenaltyFlag(Penalties ptype, bool On)
        {
            string name;
            // Maps the enum to the label Name that MenuLoad gave the matching item.
            switch (ptype)
            {
                case Penalties.EstPay:
                    name = "EstPay";
                    break;
                case Penalties.FailPF:
                    name = "FailPF";
                    break;
                case Penalties.FailDpt:
                    name = "FailDpt";
                    break;
                // AccRelated and any value outside the four members both map to "AccRelated".
                default:
                    name = "AccRelated";
                    break;
            }
            if (On)
            {
                SetPenaltyFlag(this, name, true);
            }
            else
            {
                SetPenaltyFlag(this, name, false);
            }
        }
        /// <summary>
        /// Recursive 
        /// </summary>
        private void SetPenaltyFlag(Control c, string name, bool On)
        {
            // Walks the whole tree depth first, so the penalty label is found inside any section
            // panel.
            foreach (Control c1 in c.Controls)
            {
                SetFlag(c1, name, On);
                if (c.HasChildren)
                {
                    SetPenaltyFlag(c1, name, On);
                }
            }
        }
        /// <summary>
        /// Changes only the LabelGradient whose Name matches exactly.
        /// </summary>
        private void SetFlag(Control c, string name, bool On)
        {
            if (c is LabelGradient)
            {
                LabelGradient lg = (LabelGradient)c;
                if (c.Name == name)
                {
                    if (On)
                    {
                        // The marker icon is resized by ButtonIconsizer and drawn at the
                        // bottom-right of the label.
                        lg.Image = ButtonIconsizer.PenaltyResizer(Resources.penaltyCheckred);
                        lg.ImageAlign = ContentAlignment.BottomRight;
                        // Padding of 10 on the right edge.
                        lg.Padding = new Padding(0, 0, 10, 0);
                    }
                    else
                    {
                        // Turning off clears only the image. The alignment and padding set when it
                        // was turned on stay.
                        lg.Image = null;
                    }
                }
            }
        }
        #endregion

        #region YouTube Channel Logo And Link
        /// <summary>
        /// Runs the video label setup at once, on the calling thread, defaulting to the channel
        /// link. Then it sets up the second link label unless the GTVU feature is present.
        /// </summary>
        private void SetLogo()
        {
            SetVideoAsync(Videos.DMIYouTubeChannel,false);
            // With GTVU, lblLinkIn keeps its designer state: no text or image, no click handler
            // and EffectOn false.
            if(_ind.Features.Contains(IntNetAppSingleton.intFeatures.GTVU))
            {
                return; // Don't Show Linked In.
            }
            // Linked In
            lblLinkIn.Image = ButtonIconsizer.LIesizer(Resources.linkedin_logo);
            lblLinkIn.ImageAlign = ContentAlignment.MiddleLeft;
            // The leading spaces keep the text clear of the icon, which is aligned MiddleLeft like
            // the text.
            lblLinkIn.Text = "       Contoso on LinkedIn";
            lblLinkIn.TextAlign = ContentAlignment.MiddleLeft;
            // SetLogo runs on each MenuTable assignment, and each run attaches this handler again.
            lblLinkIn.Click += new EventHandler(lblLinkIn_Click);
            lblLinkIn.Cursor = Cursors.Hand;
            tooltip1.SetToolTip(lblLinkIn, "Go to Contoso's LinkedIn page");
            lblLinkIn.EffectOn = true;
        }
        /// <summary>
        /// Disables the label, asks the shell to open the Resources.LinkedIn string, then pauses
        /// half a second on this thread before enabling it again.
        /// </summary>
        void lblLinkIn_Click(object sender, EventArgs e)
        {
            lblLinkIn.Enabled = false;
            System.Diagnostics.Process.Start(Resources.LinkedIn);
            Thread.Sleep(500);
            lblLinkIn.Enabled = true;
        }

        /// <summary>
        /// Disables the label and moves the check-and-open work onto a BackgroundWorker. The
        /// clicked label is passed as the argument. bgw_RunWorkerCompleted enables it again.
        /// </summary>
        void lblyoutube_Click(object sender, EventArgs e)
        {
            lblyoutube.Enabled = false;
            LabelLinks ll = (LabelLinks)sender;
            using (BackgroundWorker bgw = new BackgroundWorker())
            {
                bgw.DoWork += new DoWorkEventHandler(bgw_DoWork);
                bgw.RunWorkerAsync(ll);
                bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgw_RunWorkerCompleted);
            }
        }
        /// <summary>
        /// Waits half a second before enabling the video label again.
        /// </summary>
        void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Thread.Sleep(500);
            lblyoutube.Enabled = true;
        }
        /// <summary>
        /// Checks the label's Tag with DMIVideoControl before opening it. On the first failure it
        /// reloads the video list, rereads the Tag through ReSetVideo and tries once more. A second
        /// failure, or a failed reload, shows an error box and opens nothing. Tag holds the link
        /// string that SetVideoAsync or ReSetVideo stored.
        /// </summary>
        void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            LabelLinks ll = (LabelLinks)e.Argument;
            DMIVideoControl vc = new DMIVideoControl();
            vc.UseProxy = _ind.UseProxy;
            int retryCnt = 0;
            string exc;

            // The channel link is checked with TestForChannel and the tutorial links with
            // TestForVideo. Otherwise the two loops have the same retry shape.
            if (ll.Vid == Videos.DMIYouTubeChannel)
            {
                while(!vc.TestForChannel(ll.Tag.ToString(),out exc))
                {
                    // retryCnt allows exactly one reload. Trace: the first test fails with
                    // retryCnt 0, so the list is reloaded and retryCnt becomes 1. If the second
                    // test also fails, this error box ends the work.
                    if(retryCnt>0)
                    {
                        MessageBox.Show("Error varifing channel (" + exc + ")","Channel Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                        return;
                    }
                    if(!vc.GetDMIVideos(true))
                    {
                       MessageBox.Show("Error processing channel load (" + vc.ErrorMessage + ")", "Channel Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                       return;
                    }
                    // Refreshes lblyoutube.Tag from the reloaded list. ll is that same label, so
                    // the next test reads the refreshed value.
                    ReSetVideo(ll.Vid);
                    retryCnt++;
                }
                // Reached only after a test passes. Opens the link through the shell and returns
                // before the tutorial path.
                System.Diagnostics.Process.Start(ll.Tag.ToString());
                return;
            }

            while (!vc.TestForVideo(ll.Tag.ToString(),out exc))
            {
                if (retryCnt > 0)
                {
                    MessageBox.Show("Error verifying videos (" + exc + ")", "Video Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (!vc.GetDMIVideos(true))
                {
                    MessageBox.Show("Error processing videos load (" + vc.ErrorMessage + ")", "Video Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                ReSetVideo(ll.Vid);
                retryCnt++;
            }
            // Reached only after TestForVideo passes for the current Tag.
            System.Diagnostics.Process.Start(ll.Tag.ToString());
        }
        /// <summary>
        /// Puts the video label back to an inert state: no image, text, click handler, hand cursor,
        /// Tag or tooltip. With async true, the Text, Cursor and tooltip changes go through Invoke
        /// to the label's thread. The other properties are set directly.
        /// </summary>
        public void RemoveVideo(bool async)
        {
            lblyoutube.Image = null;
            if (async) lblyoutube.Invoke(new MethodInvoker(() => lblyoutube.Text = ""));
            else lblyoutube.Text = "";
            lblyoutube.EffectOn = false;
            // A new delegate for the same method and target compares equal, so this detaches the
            // handler SetVideoAsync attached. If none is attached, it does nothing.
            lblyoutube.Click -= new EventHandler(lblyoutube_Click);
            if(async) lblyoutube.Invoke(new MethodInvoker(() => lblyoutube.Cursor = System.Windows.Forms.Cursors.Arrow));
            else lblyoutube.Cursor = System.Windows.Forms.Cursors.Arrow;
            // A null Tag is what SetVideoAsync's channel short-cut tests for.
            lblyoutube.Tag = null;
            if(async)lblyoutube.Invoke(new MethodInvoker(() => tooltip1.SetToolTip(lblyoutube, "")));
            else tooltip1.SetToolTip(lblyoutube, "");
        }
        /// <summary>
        /// Runs SetVideoAsync(_vid, true) on a BackgroundWorker, so callers return before any video
        /// list reload.
        /// </summary>
        public void SetVideo(Videos _vid)
        {
            using (BackgroundWorker bgw = new BackgroundWorker())
            {
                bgw.DoWork += new DoWorkEventHandler(bwsv_DoWork);
                bgw.RunWorkerAsync(_vid);
            }
        }
        /// <summary>
        /// Worker entry for SetVideo. It passes async true so that UI property changes are
        /// marshalled with Invoke.
        /// </summary>
        public void bwsv_DoWork(object sender, DoWorkEventArgs e)
        {
            Videos vid = (Videos)e.Argument;
            SetVideoAsync(vid,true);
        }
        public void SetVideoAsync(Videos _vid, bool async)
        {
            // Video links are shown only when NVersion is MenuVersion.EI or MenuVersion.IRS. Otherwise the label is
            // left as it is.
            if(_ind.NVersion != (int)MenuVersion.EI && _ind.NVersion != (int)MenuVersion.IRS) return;
            // If the channel link is already showing and the channel is asked for again, this
            // leaves the label as it is.
            if (lblyoutube.Tag != null && lblyoutube.Tag.ToString() ==
                _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.DMIYouTubeChannel).URL && _vid ==
                Videos.DMIYouTubeChannel) return;
            // With no video list loaded, the label is left as it was. RemoveVideo is not called.
            if (_ind.CommonSettings.DMIVideos == null || _ind.CommonSettings.DMIVideos.Count == 0) return;

            // Clears the old link, handler and tooltip first, so the click handler attached below
            // is the only one.
            RemoveVideo(async);
            bool search = true;
            // Runs at most twice. A requested tutorial that is missing from the list, even after
            // CheckForUpdate reloads it, switches _vid to the channel and loops once more. The
            // channel branch never sets search. Each found case uses continue with search false,
            // which ends the loop like a break. Example: FTD is requested but not found, so the
            // second pass shows the channel link.
            while (search)
            {
                search = false;
                lblyoutube.Image = ButtonIconsizer.SNResizer(Resources.YouTube_social_icon_red_128px);
                lblyoutube.ImageAlign = ContentAlignment.MiddleLeft;
                lblyoutube.EffectOn = true;

                if (_vid == Videos.EasyInterest)
                {
                    if (_ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.EasyInterest) == null)
                        if (!CheckForUpdate(_vid))
                        {
                            // Falls back to the channel entry when the tutorial is still missing
                            // after the reload.
                            _vid = Videos.DMIYouTubeChannel;
                            search = true;
                            continue;
                        }
                    lblyoutube.Tag = _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.EasyInterest).URL;
                    lblyoutube.Vid = _vid;
                    SetLabel(async, "Easy Interst Tutorial", "Easy Interest Tutorial on YouTube");
                    continue;
                }
                if (_vid == Videos.SingleModule)
                {
                    if (_ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.SingleModule) == null)
                        if (!CheckForUpdate(_vid))
                        {
                            _vid = Videos.DMIYouTubeChannel;
                            search = true;
                            continue;
                        }
                    lblyoutube.Tag = _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.SingleModule).URL;
                    lblyoutube.Vid = _vid;
                    SetLabel(async, "Single Module Tutorial", "Single Module Tutorial on YouTube");
                    continue;
                }
                if (_vid == Videos.MultiModule)
                {
                    if (_ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.MultiModule) == null)
                        if (!CheckForUpdate(_vid))
                        {
                            _vid = Videos.DMIYouTubeChannel;
                            search = true;
                            continue;
                        }
                    lblyoutube.Tag = _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.MultiModule).URL;
                    lblyoutube.Vid = _vid;
                    SetLabel(async, "Multi Module Tutorial", "Multi Module Tutorial on YouTube");
                    continue;
                }
                if (_vid == Videos.EstimatedPay)
                {
                    if (_ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.EstimatedPay) == null)
                        if (!CheckForUpdate(_vid))
                        {
                            _vid = Videos.DMIYouTubeChannel;
                            search = true;
                            continue;
                        }
                    lblyoutube.Tag = _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.EstimatedPay).URL;
                    lblyoutube.Vid = _vid;
                    SetLabel(async, "Estimated Payment", "Estimated Payment Penalty Tutorial on YouTube");
                    continue;
                }
                if (_vid == Videos.FTFFTP)
                {
                    if (_ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.FTFFTP) == null)
                        if (!CheckForUpdate(_vid))
                        {
                            _vid = Videos.DMIYouTubeChannel;
                            search = true;
                            continue;
                        }
                    lblyoutube.Tag = _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.FTFFTP).URL;
                    lblyoutube.Vid = _vid;
                    SetLabel(async, "Failure To File/Pay", "Failure to File/Pay Penalty Tutorial on YouTube");
                    continue;
                }
                if (_vid == Videos.FTD)
                {
                    if (_ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.FTD) == null)
                        if (!CheckForUpdate(_vid))
                        {
                            _vid = Videos.DMIYouTubeChannel;
                            search = true;
                            continue;
                        }
                    lblyoutube.Tag = _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.FTD).URL;
                    lblyoutube.Vid = _vid;
                    SetLabel(async, "Failure To Deposit", "Failure to Deposit Penalty Tutorial on YouTube");
                    continue;
                }
                if (_vid == Videos.AccuracyRelated)
                {
                    if (_ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.AccuracyRelated) == null)
                        if (!CheckForUpdate(_vid))
                        {
                            _vid = Videos.DMIYouTubeChannel;
                            search = true;
                            continue;
                        }
                    lblyoutube.Tag = _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.AccuracyRelated).URL;
                    lblyoutube.Vid = _vid;
                    SetLabel(async, "Accuracy Related", "Accuracy Related Penalty Tutorial on YouTube");
                    continue;
                }
                // The channel entry is read without a null check or reload. It is the fallback for
                // every tutorial.
                if (_vid == Videos.DMIYouTubeChannel)
                {
                    lblyoutube.Tag = _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.DMIYouTubeChannel).URL;
                    lblyoutube.Vid = _vid;
                    SetLabel(async, "Contoso YouTube Channel", "Contoso Ltd. on YouTube");
                }
            }
            // These steps run whichever branch filled the label, so the label always ends up
            // clickable with a hand cursor.
            lblyoutube.TextAlign = ContentAlignment.MiddleLeft;
            lblyoutube.Click += new EventHandler(lblyoutube_Click);
            if (async) lblyoutube.Invoke(new MethodInvoker(() => lblyoutube.Cursor = Cursors.Hand));
            else lblyoutube.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Sets the visible text, with leading spaces for the icon, and the tooltip. When called
        /// off the UI thread, both go through Invoke.
        /// </summary>
        private void SetLabel(bool async, string text, string tooltip)
        {
            if (async)
            {
                lblyoutube.Invoke(new MethodInvoker(() => lblyoutube.Text = "       " + text));
                lblyoutube.Invoke(new MethodInvoker(() => tooltip1.SetToolTip(lblyoutube, tooltip)));
            }
            else
            {
                lblyoutube.Text = "       " + text;
                tooltip1.SetToolTip(lblyoutube, tooltip);
            }
        }

        /// <summary>
        /// Reloads the video list with a new DMIVideoControl that uses the app's proxy setting.
        /// Then it looks up the requested video's name in _ind.CommonSettings.DMIVideos. Returns
        /// false when the reload fails, after showing an error box, or when the name is still not
        /// found.
        /// </summary>
        public bool CheckForUpdate(Videos _vid)
        {
            DMIVideoControl vc = new DMIVideoControl();
            vc.UseProxy = _ind.UseProxy;
            if (!vc.GetDMIVideos(true))
            {
                MessageBox.Show("Error processing channel load (" + vc.ErrorMessage + ")", "Channel Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // GetVidString turns the enum into the id string that FindByVideoID expects.
            if (_ind.CommonSettings.DMIVideos.FindByVideoID(GetVidString(_vid)) != null)
                 return true;
            return false;
        }

        /// <summary>
        /// Maps each Videos member to its VideoNames id.
        /// </summary>
        private string GetVidString(Videos _vid)
        {
            switch (_vid)
            {
                case Videos.AccuracyRelated:
                    return VideoNames.AccuracyRelated;
                case Videos.DMIYouTubeChannel:
                    return VideoNames.DMIYouTubeChannel;
                case Videos.EasyInterest:
                    return VideoNames.EasyInterest;
                case Videos.EstimatedPay:
                    return VideoNames.EstimatedPay;
                case Videos.FTD:
                    return VideoNames.FTD;
                case Videos.FTFFTP:
                    return VideoNames.FTFFTP;
                case Videos.MultiModule:
                    return VideoNames.MultiModule;
                case Videos.SingleModule:
                    return VideoNames.SingleModule;
            }
            // Any member not listed above gets the literal "unknown".
            return "unknown";
        }

        /// <summary>
        /// Called to set the current vid link based on current menu selection.
        /// </summary>
        /// <param name="_vid"></param>
        public void ReSetVideo(Videos _vid)
        {
            // Same version gate as SetVideoAsync: outside MenuVersion.EI and MenuVersion.IRS the
            // Tag is left unchanged.
            if (_ind.NVersion != (int)MenuVersion.EI && _ind.NVersion != (int)MenuVersion.IRS) return;
            if (lblyoutube.Tag != null && lblyoutube.Tag.ToString() == _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.DMIYouTubeChannel).URL && _vid == Videos.DMIYouTubeChannel) return;
            // Only the Tag is changed here. Text, image, tooltip and click handler stay as
            // SetVideoAsync left them. A member not listed below leaves Tag null.
            lblyoutube.Tag = null;
            if (_vid == Videos.EasyInterest)
            {
                lblyoutube.Tag = _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.EasyInterest).URL;
                return;
            }
            if (_vid == Videos.SingleModule)
            {
                lblyoutube.Tag = _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.SingleModule).URL;
                return;
            }
            if (_vid == Videos.MultiModule)
            {
                lblyoutube.Tag = _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.MultiModule).URL;
                return;
            }
            if (_vid == Videos.EstimatedPay)
            {
                lblyoutube.Tag = _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.EstimatedPay).URL;
                return;
            }
            if (_vid == Videos.FTFFTP)
            {
                lblyoutube.Tag = _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.FTFFTP).URL;
                return;
            }
            if (_vid == Videos.FTD)
            {
                lblyoutube.Tag = _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.FTD).URL;
                return;
            }
            if (_vid == Videos.AccuracyRelated)
            {
                lblyoutube.Tag = _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.AccuracyRelated).URL;
                return;
            }
            if (_vid == Videos.DMIYouTubeChannel)
            {
                lblyoutube.Tag = _ind.CommonSettings.DMIVideos.FindByVideoID(VideoNames.DMIYouTubeChannel).URL;
                return;
            }
        }
        #endregion

        #region Menu Loading
        private DataTable MenuTable
        {
            get
            {
                return (_menuTable);
            }
            set
            {
                // if a value is provided then use that table...can be completely custam....
                _menuTable = value;
                // Assigning null only stores the table and builds nothing.
                if (_menuTable != null)
                {
                    // A fresh state holder per load, filled by MenuStateMaint from _ind.SysData
                    // and _ind.Startup.
                    _sh = new StateHolder();
                    _sh.menuState = new MenuState();
                    using (MenuStateMaint msm = new MenuStateMaint(_sh))
                    {
                        msm.SysData = _ind.SysData;
                        msm.Startup = _ind.Startup;
                        msm.LoadClasses();
                        // Read before the collapse passes, which choose between restoring the
                        // loaded state and applying defaults.
                        this._msExists = msm.MSExists;
                    }
                    // The collapse passes below walk the controls that LoadMenu creates, so it
                    // must run first.
                    LoadMenu();
                    // Runs in every version, before the version-specific pass.
                    CloseBottomlevel(pnlMain);
                    // MenuVersion.EI and MenuVersion.IRS show the link labels. EI collapses both
                    // levels, and IRS and all other versions collapse only the mid level.
                    if (_ind.NVersion == (int)MenuVersion.EI)
                    {
                        SetLogo();
                        CloseTopLevel(pnlMain);
                    }
                    else if(_ind.NVersion == (int)MenuVersion.IRS)
                    {
                        SetLogo();
                        CloseMidlevel(pnlMain);
                    }
                    else
                    {
                        // Outside MenuVersion.EI and MenuVersion.IRS, SetLogo is not called and
                        // both link labels are hidden.
                        lblyoutube.Visible = false;
                        lblLinkIn.Visible = false;
                        CloseMidlevel(pnlMain);
                    }
                    // Turned on only now, so pnlMain_SizeChanged ignores the resizing done during
                    // the build.
                    checkSize = true;
                }
            }
        }
        /// <summary>
        /// The live list of generated list boxes, not a copy.
        /// </summary>
        public List<ListBox> ListBoses
        {
            get
            {
                return(_listBoxes);
            }
        }
        public bool FileSelect
        {
            set
            {
                _fileSelect = value;
                // SelectFile is a top item with no children, so it sits directly in pnlMain and
                // can be found by name. Under MenuVersion.EI it is drawn double height, for example 34
                // rather than 17. Height 0 hides it.
                if (_fileSelect) pnlMain.Controls["SelectFile"].Height = _ind.NVersion != (int)MenuVersion.EI ? masterLabel.Height : masterLabel.Height * 2;
                else pnlMain.Controls["SelectFile"].Height = 0;
            }
            get
            {
                return (_fileSelect);
            }
        }

        /// <summary>
        /// Builds the top level. Each top item with children gets its own docked section panel with
        /// its header on top. A childless top item is docked straight into pnlMain.
        /// </summary>
        private void LoadMenu()
        {
            // Rows are added in descending ItemId. A control added later with DockStyle.Top is
            // docked first and so sits above the earlier ones. This makes the menu read in
            // ascending id order from the top.
            foreach (DataRow rowTL in _menuTable.Select("ItemLevel=0", "ItemId desc "))
            {
                // If the top level item has children load them.
                if ((bool)rowTL["HasChildren"])
                {
                    // this is where we create the top level panel we need for each "section" as I call them.
                    Panel pnlTL = new Panel();
                    // Added to pnlMain before LoadMidMenu runs, which sets its height and its
                    // MaximumSize and MinimumSize.
                    pnlMain.Controls.Add(pnlTL);
                    pnlTL.Dock = DockStyle.Top;

                    // create and add the top level item to the panel we just created.
                    LabelGradient lgTL = TopLevelItem(rowTL["ItemName"].ToString(), rowTL["ItemText"].ToString());
                    // The tag values steer lg_Click and the collapse passes. "TopHasChildren"
                    // makes a click expand or collapse the section.
                    lgTL.Tag = "TopHasChildren";
                    lgTL.Click += new EventHandler(lg_Click);
                    // If the mid items are not to be inside a list box.
                    if (!(bool)rowTL["ListBox"])
                    {
                        // A top row flagged ListBox gets a header but no mid items. None of
                        // MenuLoad's rows set that flag.
                        DataRow[] dr = _menuTable.Select("ParentId=" + rowTL["ItemId"].ToString(), "ItemId desc");
                        if (dr.Length > 0) LoadMidMenu(dr, pnlTL);
                    }
                    // Added after its children, so it is docked above them as the section header.
                    pnlTL.Controls.Add(lgTL);
                }
                else
                {
                    // A childless top item is a selectable leaf. lg_Click sends it to the
                    // selection branch.
                    LabelGradient lgTL = TopLevelItem(rowTL["ItemName"].ToString(), rowTL["ItemText"].ToString());
                    lgTL.Tag = "TopNoChildren";
                    lgTL.Click += new EventHandler(lg_Click);
                    // Added directly to pnlMain. This is why FileSelect can find "SelectFile" by
                    // name there.
                    pnlMain.Controls.Add(lgTL);
                }
            }
        }
        /// <summary>
        /// The most recently clicked label, kept as a field and overwritten on every click.
        /// </summary>
        LabelGradient lg;
        /// <summary>
        /// One click handler for every generated label. The Tag chooses between toggling a top
        /// section, toggling a mid panel and selecting an item.
        /// </summary>
        private void lg_Click(object sender, EventArgs e)
        {
            // The value that current.Item is reset to after Check for Updates is chosen.
            object x = "none";
            lg = (LabelGradient)sender;

            // this is the top level expand collapse
            if (lg.Tag.ToString() == "TopHasChildren")
            {
                Panel pnlL = (Panel)lg.Parent;
                // A section at its MinimumSize shows only its header, so this click expands it.
                if (pnlL.Size == pnlL.MinimumSize)
                {
                    lg.State = false;
                    int _listBoxH = 0;
                    int _nonListBoxH = 0;
                    bool lbx = false;
                    // Sums the heights of the section's children. Sub-panels and list boxes count
                    // into _listBoxH. Other controls, except this header, count into _nonListBoxH.
                    foreach (Control c in pnlL.Controls)
                    {
                        if (c is Panel || c is ListBox)
                        {
                            _listBoxH += c.Height;
                            lbx = true;
                        }
                        else if (c.Name != lg.Name)
                        {
                            _nonListBoxH += c.Height;
                        }
                    }
                    // Holding any sub-panel means some children may be collapsed, so the height is
                    // summed instead of taking MaximumSize. Example with a 17-pixel header:
                    // Import/Export with both mid panels collapsed gives 0 + 34 + 17 = 51.
                    if (lbx)
                    {
                        pnlL.Height = _nonListBoxH + _listBoxH + lg.Height;
                    }
                    else
                    {
                        // Without sub-panels every child is a single label, so the stored maximum
                        // fits. For Penalties that is 4 × 17 + 17 = 85.
                        pnlL.Size = pnlL.MaximumSize;
                    }
                }
                else
                {
                    pnlL.Size = pnlL.MinimumSize;
                    lg.State = true;
                }
                // The section is recorded under the header's name, with the section panel's size.
                MenuStateControl(lg, lg.Name, MenuStateAction.set);
                // Looks one level down for mid headers inside sub-panels and records their state
                // too. For a mid header, MenuStateControl stores the enclosing section's size.
                foreach (Control p in pnlL.Controls)
                {
                    foreach (Control c in p.Controls)
                    {
                        if (c is LabelGradient && c.Name != lg.Name) 
                        {
                            LabelGradient lbtn = (LabelGradient)c;
                            // Here lbtn.Parent.Parent is pnlL itself, so the section keeps the
                            // height just set.
                            lbtn.Parent.Parent.Height = pnlL.Height;
                            MenuStateControl(lbtn, lbtn.Name, MenuStateAction.set);
                            
                        }
                    }
                }
            }
            // this is the 2nd level expand collapse
            else if (lg.Tag.ToString() == "MidHasChildren")
            {
                // Toggles a mid panel between header-only and its full stored size, then resizes
                // the enclosing section to fit.
                Panel pnl = (Panel)lg.Parent;
                if (pnl.Size == pnl.MinimumSize)
                {
                    pnl.Size = pnl.MaximumSize;
                    lg.State = false;
                    
                }
                else
                {
                    pnl.Size = pnl.MinimumSize;
                    lg.State = true;
                }
                // The enclosing section must grow or shrink with the mid panel. Its height becomes
                // the sum of all its children.
                Panel p = (Panel)pnl.Parent;
                int i = 0;
                // Example with 17-pixel rows: expanding Import to header plus 4 items gives 85.
                // With the section header at 17 and a collapsed Export panel at 17, the section
                // becomes 119.
                foreach (Control c1 in p.Controls)
                {
                    i += c1.Height;
                }
                p.Height = i;
                MenuStateControl(lg, lg.Name, MenuStateAction.set);
                // Records every sibling mid header with the new section size, so each entry holds
                // the same section height.
                foreach (Control pp in p.Controls)
                {
                    foreach (Control c in pp.Controls)
                    {
                        if (c is LabelGradient && c.Name != lg.Name)
                        {
                            LabelGradient lbtn = (LabelGradient)c;
                            lbtn.Parent.Parent.Height = p.Height;
                            MenuStateControl(lbtn, lbtn.Name, MenuStateAction.set);
                        }
                    }
                }
            }
            // its a menu selection.
            else
            {
                // Clicking the item that is already current does nothing. Help and DayCntr are
                // exceptions and raise the event again. Names are compared without regard to case.
                if (current.Item.ToUpper() != lg.Name.ToString().ToUpper() || current.Item.ToUpper() == "HELP" || current.Item.ToUpper() == "DayCntr".ToUpper() )
                {
                    // Raised directly. The handler's return value decides whether the selection
                    // sticks.
                    bool good = ItemSelected(lg.Name);
                    // While ModalReturn is true, the highlight and current selection are left as
                    // they are.
                    if (modalReturn == false)
                    {
                        if (good)
                        {
                            // DayCntr, Help and DFSanitizer never become current and never take
                            // the highlight. They can therefore be opened over the current item.
                            if (lg.Name.ToString().ToUpper() != "DayCntr".ToUpper())
                                if(lg.Name.ToString().ToUpper() != "Help".ToUpper())
                                    if (lg.Name.ToString().ToUpper() != "DFSanitizer".ToUpper())
                                    {
                                        // Clearing runs before setting, so SetSelected saves the
                                        // label's normal colours and not the highlight.
                                        current.Item = lg.Name.ToString();
                                        ClearMenuSelect(this);
                                        // SelectFile becomes current but is left without a
                                        // highlight.
                                        if(lg.Name.ToUpper() != "SELECTFILE")SetMenuItem(this);
                                    }
                        }
                    }
                }
                // a little reminder hot fix.
                if (current.Item == "CheckforUpds")
                {
                    // Resetting to "none" lets the next Check for Updates click raise ItemSelected
                    // again. The highlight stays on its label until the next ClearMenuSelect.
                    current.Item = x.ToString();
                }                

            }
        }

        /// <summary>
        /// Adds a section's mid-level entries to pnlL and sizes it. p sums each entry's height and
        /// _menuH keeps a header height. Each entry is a list box with a header, a collapsible
        /// panel of bottom items, or a single label.
        /// </summary>
        private void LoadMidMenu(DataRow[] MidItems, Panel pnlL)
        {
            int p = 0;
            int _menuH = 0;
            foreach (DataRow rowTLC in MidItems)
            {
                // A list box entry is an outer panel holding the header and an inner padded panel
                // around the ListBox.
                if ((bool)rowTLC["ListBox"])
                {
                    Panel pnlLBBack = new Panel();
                    pnlL.Controls.Add(pnlLBBack);
                    pnlLBBack.Dock = DockStyle.Top;

                    LabelGradient lgLIST = MidLevelItem(rowTLC["ItemName"].ToString(), rowTLC["ItemText"].ToString());
                    lgLIST.Tag = "MidHasChildren";
                    lgLIST.Click += new EventHandler(lg_Click);
                    // The header height. It becomes the entry's collapsed height and is used later
                    // for the section header.
                    _menuH = lgLIST.Height;
                    
                    ListBox lb = DataListBox(rowTLC["ItemName"].ToString());
                    Panel pnl=new Panel();
                    // 12 pixels of right padding, which resetNoScroll and resetScroll later switch
                    // off and on.
                    pnl.Padding = new Padding(0, 0, 12, 0);
                    pnl.Dock = DockStyle.Top;
                    // The list starts at the size DataListBox gives it, one masterLabel width by
                    // one masterLabel height.
                    pnl.Size = lb.Size;
                    pnl.Controls.Add(lb);
                    _listBoxes.Add(lb);
                    lb.Click += new EventHandler(lb_Click);
                    // The full height is list plus header.
                    pnlLBBack.Height = lb.Height + _menuH;
                    pnlLBBack.Controls.Add(pnl);
                    p += pnlLBBack.Height;
                    // The header is added after the list panel, so it docks above it.
                    pnlLBBack.Controls.Add(lgLIST);
                    // The fully open size becomes MaximumSize, and MinimumSize is header-only.
                    // lg_Click and the collapse passes use these as the two states.
                    pnlLBBack.MaximumSize = pnlLBBack.Size;
                    pnlLBBack.MinimumSize = new Size(pnlLBBack.Width, _menuH);
                }
                else if ((bool)rowTLC["HasChildren"])
                {
                    // this is the 2nd level expand/collapse panel
                    Panel pnlMC = new Panel();
                    pnlL.Controls.Add(pnlMC);
                    pnlMC.Dock = DockStyle.Top;
                    // 2nd level item that has 3rd level items they expand/collapse for these items.
                    LabelGradient lgTLC = MidLevelItem(rowTLC["ItemName"].ToString(), rowTLC["ItemText"].ToString());
                    lgTLC.Tag = "MidHasChildren";
                    lgTLC.Click += new EventHandler(lg_Click);
                    _menuH = lgTLC.Height;
                    // Bottom items are children of this mid row, found by ParentId and added in
                    // descending id so they read in ascending order.
                    DataRow[] drc = _menuTable.Select("ParentId=" + rowTLC["ItemId"].ToString(), "ItemId desc");
                    if (drc.Length > 0)
                    {
                        // One row for the header plus one per child. Example: 4 children at 17
                        // gives 85.
                        pnlMC.Height = _menuH + (_menuH * drc.Length);
                        LoadBottomMenu(drc, pnlMC);
                        // If no children are found, the panel keeps its default height and adds
                        // nothing to p.
                        p += pnlMC.Height;
                    }

                    // Added after the bottom items so the header docks on top of them.
                    pnlMC.Controls.Add(lgTLC);
                    pnlMC.MaximumSize = pnlMC.Size;
                    pnlMC.MinimumSize = new Size(pnlMC.Width, _menuH);
                }
                else
                {
                    // just a 2nd level ...no children...
                    LabelGradient lgTLC = MidLevelItem(rowTLC["ItemName"].ToString(), rowTLC["ItemText"].ToString());
                    // A childless mid item is selectable and docks straight into the section
                    // panel.
                    lgTLC.Tag = "MidNoChildren";
                    lgTLC.Click += new EventHandler(lg_Click);
                    pnlL.Controls.Add(lgTLC);
                    p += lgTLC.Height;
                    _menuH = lgTLC.Height;
                }
            }
            // Adds one header height for the section's own top label. Penalties with four mid
            // labels at 17 gives 68 + 17 = 85.
            pnlL.Height = p + _menuH;

            // The built height becomes the section's expanded maximum. Its minimum is a single
            // header row.
            pnlL.MaximumSize = pnlL.Size;
            pnlL.MinimumSize = new Size(pnlL.Width, _menuH);
        }
        private void pnlB_WhatIsUp()
        {
            MessageBox.Show("Something");
        }

        /// <summary>
        /// Forwards a click on a generated list box to DataSelected.
        /// </summary>
        private void lb_Click(object sender, EventArgs e)
        {
            ListBox _lb = (ListBox)sender;
            DataSelected(_lb.Name, _lb.SelectedValue);
        }

        
        /// <summary>
        /// Adds the leaf labels under a mid panel, in the order given, which is descending id.
        /// </summary>
        private void LoadBottomMenu(DataRow[] bottomItems, Panel pnlB)
        {
            foreach (DataRow dr in bottomItems)
            {
                LabelGradient lgBC = BottomLevelItem(dr["ItemName"].ToString(), dr["ItemText"].ToString());
                // "Bottom" is not one of the header tags, so lg_Click treats these labels as
                // selectable items.
                lgBC.Tag = "Bottom";
                lgBC.Click += new EventHandler(lg_Click);
                pnlB.Controls.Add(lgBC);
                // Under MenuVersion.EI, six import and export leaves are built disabled. ImpB48
                // and ImpIDRS are not in the list and stay enabled.
                if (_ind.NVersion == (int)MenuVersion.EI)
                {
                    // The comparison ignores case, so "IMPF48" and "IMPNET" match the ItemNames
                    // ImpF48 and ImpNet.
                    if (lgBC.Name.ToUpper() == "ExpF48".ToUpper() ||
                        lgBC.Name.ToUpper() == "ExpMCSV".ToUpper() ||
                        lgBC.Name.ToUpper() == "IMPF48".ToUpper() ||
                        lgBC.Name.ToUpper() == "IMPNET".ToUpper() ||
                        lgBC.Name.ToUpper() == "ImpMod".ToUpper() ||
                        lgBC.Name.ToUpper() == "ExpMod".ToUpper())
                    {
                        lgBC.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a top-level header. Every size is taken from masterLabel, and DockStyle.Top
        /// stretches the width to the parent.
        /// </summary>
        private LabelGradient TopLevelItem(string _name, string _text)
        {
            if (_ind.NVersion == (int)MenuVersion.EI)
            {
                // Under MenuVersion.EI, SelectFile and EasyInt are double-height headers with a 14 pt font.
                // FileSelect restores the same double height.
                if (_name == "SelectFile" || _name == "EasyInt")
                {
                    return new LabelGradient
                    {
                        BorderStyle3D = Border3DStyle.RaisedInner,
                        BorderStyle3DOn = true,
                        Dock = DockStyle.Top,
                        Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))),
                        ForeColor = Color.White,
                        GradientColorOne = Color.FromArgb(0, 0, 64),
                        GradientColorTwo = Color.Gray,
                        HoverGradientColorOne = Color.FromArgb(0, 0, 64),
                        HoverGradientColorTwo = Color.FromArgb(192, 255, 192),
                        HoverOn = true,
                        Location = new System.Drawing.Point(0, 0),
                        Name = _name,
                        Size = new System.Drawing.Size(masterLabel.Width, masterLabel.Height * 2),
                        TextAlign = ContentAlignment.MiddleLeft,
                        Text = _text
                    };
                }
            }
            // The normal top header is one masterLabel height, with a 9.75 pt font.
            return new LabelGradient
            {
                BorderStyle3D = Border3DStyle.RaisedInner,
                BorderStyle3DOn = true,
                Dock = DockStyle.Top,
                Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))),
                ForeColor = Color.White,
                GradientColorOne = Color.FromArgb(0, 0, 64),
                GradientColorTwo = Color.Gray,
                HoverGradientColorOne = Color.FromArgb(0, 0, 64),
                HoverGradientColorTwo = Color.FromArgb(192, 255, 192),
                HoverOn = true,
                Location = new System.Drawing.Point(0, 0),
                Name = _name,
                Size = new System.Drawing.Size(masterLabel.Width, masterLabel.Height),
                Text = _text
            };
        }
        /// <summary>
        /// Creates a mid-level item one masterLabel high. Its Location is overridden by
        /// DockStyle.Top once it is added to a panel.
        /// </summary>
        private LabelGradient MidLevelItem(string _name, string _text)
        {
            return new LabelGradient
            {
                BorderStyle3D = Border3DStyle.Flat,
                Dock = DockStyle.Top,
                Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))),
                GradientColorOne = Color.Silver,
                GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical,
                HoverGradientColorOne = Color.FromArgb(192, 255, 192),
                HoverGradientColorTwo = Color.Silver,
                HoverGradientMode = LinearGradientMode.Horizontal,
                HoverOn = true,
                Location = new System.Drawing.Point(0, masterLabel.Height + 1),
                Name = _name,
                Size = new System.Drawing.Size(masterLabel.Width, masterLabel.Height),
                Text = _text
            };
        }
        /// <summary>
        /// Creates a leaf item with the same size and font as a mid item but different gradient
        /// colours. Dock overrides its Location too.
        /// </summary>
        private LabelGradient BottomLevelItem(string _name, string _text)
        {
            return new LabelGradient
            {
                BorderStyle3D = Border3DStyle.Flat,
                Dock = DockStyle.Top,
                Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))),
                GradientMode = LinearGradientMode.Vertical,
                HoverGradientColorOne = Color.FromArgb(192, 255, 192),
                HoverGradientColorTwo = Color.FromArgb(192, 255, 192),
                HoverGradientMode = LinearGradientMode.Horizontal,
                HoverOn = true,
                Location = new System.Drawing.Point(0, masterLabel.Height * 2),
                Name = _name,
                Size = new System.Drawing.Size(masterLabel.Width, masterLabel.Height),
                Text = _text,
            };
        }
        /// <summary>
        /// Creates a ListBox named after the menu row. lb_Click passes that name on as the
        /// DataSelected item name.
        /// </summary>
        private ListBox DataListBox(string _name)
        {
            return new ListBox
            {
                Dock = DockStyle.Fill,
                Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))),
                FormattingEnabled = true,
                ItemHeight = 14,
                Location = new System.Drawing.Point(0, masterLabel.Height),
                Name = _name,
                ScrollAlwaysVisible = true,
                Size = new System.Drawing.Size(masterLabel.Width, masterLabel.Height),
            };
        }
        #endregion
        #region Menu Table
        /// <summary>
        /// Fills the menu table. The columns are ItemId, ItemName, ItemText, ItemLevel, ParentId,
        /// HasChildren and ListBox, and level-0 rows use ParentId 0. Display order follows ItemId
        /// and not insertion order. ImpB48 (37) shows last under Import, and DFSanitizer (36) shows
        /// after PWCurrent, TranProc and SOLWIN.
        /// </summary>
        private DataTable MenuLoad()
        {
            // The table has ItemId as primary key, so adding a duplicate id throws. The two rows
            // with id 15 are in exclusive branches.
            DataTable _menu = BuildMenuTbl();
            _menu.Rows.Add(new object[] { 1, "SelectFile", "Select File", 0, 0, false, false });
            _menu.Rows.Add(new object[] { 2, "EasyInt", "Easy Interest", 0, 0, false, false });
            _menu.Rows.Add(new object[] { 3, "ComplexInt", "Complex Interest", 0, 0, true, false });
            _menu.Rows.Add(new object[] { 4, "SingleMod", "Single Module", 1, 3, false, false });
            _menu.Rows.Add(new object[] { 5, "MultMod", "Multi-Module", 1, 3, false, false });
            _menu.Rows.Add(new object[] { 6, "Penalties", "Penalties", 0, 0, true, false });
            _menu.Rows.Add(new object[] { 7, "EstPay", "Estimated Payment", 1, 6, false, false });
            _menu.Rows.Add(new object[] { 8, "FailPF", "Failure to File/Pay", 1, 6, false, false });
            _menu.Rows.Add(new object[] { 9, "FailDpt", "Failure to Deposit", 1, 6, false, false });
            _menu.Rows.Add(new object[] { 10, "AccRelated", "Accuracy-Related", 1, 6, false, false });
            _menu.Rows.Add(new object[] { 11, "ImpExp", "Import/Export", 0, 0, true, false });
            _menu.Rows.Add(new object[] { 12, "Imp", "Import", 1, 11, true, false });
            _menu.Rows.Add(new object[] { 13, "ImpMod", "  Modules", 2, 12, false, false });
            // Without the IRS and IRSVU features, Import gets the FIN48 and B48 entries.
            if (!_ind.Features.Contains(IntNetAppSingleton.intFeatures.IRS) && !_ind.Features.Contains(IntNetAppSingleton.intFeatures.IRSVU))
            {
                _menu.Rows.Add(new object[] { 14, "ImpF48", "  Modules from FIN48", 2, 12, false, false });
                _menu.Rows.Add(new object[] { 37, "ImpB48", "  Transactions from B48", 2, 12, false, false });
            }
            // ImpIDRS gets one of two captions. It is left out entirely when neither IRS, IRSVU
            // nor TPS is present.
            if (_ind.Features.Contains(IntNetAppSingleton.intFeatures.IRS) || _ind.Features.Contains(IntNetAppSingleton.intFeatures.IRSVU))
            {
                _menu.Rows.Add(new object[] { 15, "ImpIDRS", "  IDRS/Master File", 2, 12, false, false });
            }
            else if (_ind.Features.Contains(IntNetAppSingleton.intFeatures.TPS))
            {
                _menu.Rows.Add(new object[] { 15, "ImpIDRS", "  PDMI File", 2, 12, false, false });
            }
            _menu.Rows.Add(new object[] { 16, "ImpNet", "  Prior Netting Adjustments", 2, 12, false, false });
            _menu.Rows.Add(new object[] { 18, "Exp", "Export", 1, 11, true, false });
            _menu.Rows.Add(new object[] { 19, "ExpMod", "  Modules", 2, 18, false, false });
            if (!_ind.Features.Contains(IntNetAppSingleton.intFeatures.IRS) && !_ind.Features.Contains(IntNetAppSingleton.intFeatures.IRSVU))
            {
                _menu.Rows.Add(new object[] { 20, "ExpF48", "  Modules to FIN48 Base Case", 2, 18, false, false });
            }
            _menu.Rows.Add(new object[] { 21, "ExpMCSV", "  Export Modules to .CSV File", 2, 18, false, false });
            _menu.Rows.Add(new object[] { 22, "Utils", "Utilities", 0, 0, true, false });
            _menu.Rows.Add(new object[] { 23, "IntRates", "Interest Rates", 1, 22, false, false });
            _menu.Rows.Add(new object[] { 24, "Search", "Search", 1, 22, false, false });
            _menu.Rows.Add(new object[] { 25, "CompFile", "Compare Files", 1, 22, false, false });
            _menu.Rows.Add(new object[] { 26, "DayCntr", "Day Counter", 1, 22, false, false });
            _menu.Rows.Add(new object[] { 27, "PWCurrent", "Password Protect Current File", 1, 22, false, false });
            _menu.Rows.Add(new object[] { 36, "DFSanitizer", "Data File Sanitizer", 1, 22, false, false });
            // Transcript Processing and SOL Tracking appear only with TPS and without IRS or
            // IRSVU.
            if (!_ind.Features.Contains(IntNetAppSingleton.intFeatures.IRS) && !_ind.Features.Contains(IntNetAppSingleton.intFeatures.IRSVU) && _ind.Features.Contains(IntNetAppSingleton.intFeatures.TPS))
            {
                _menu.Rows.Add(new object[] { 32, "TranProc", "Transcript Processing", 1, 22, false, false });
                _menu.Rows.Add(new object[] { 33, "SOLWIN", "SOL Tracking", 1, 22, false, false });
            }
            _menu.Rows.Add(new object[] { 28, "Help", "Help", 0, 0, false, false });
            _menu.Rows.Add(new object[] { 29, "SysInfo", "System Information", 0, 0, true, false });
            // Check for Updates is left out only when GTVirtualUser is true and the GTVU feature
            // is present.
            if (!_ind.GTVirtualUser || !_ind.Features.Contains(IntNetAppSingleton.intFeatures.GTVU)) _menu.Rows.Add(new object[] { 30, "CheckforUpds", "Check for Updates", 1, 29, false, false });
            _menu.Rows.Add(new object[] { 31, "SysOpt", "Options", 1, 29, false, false });
            if (!_ind.Features.Contains(IntNetAppSingleton.intFeatures.IRS) && !_ind.Features.Contains(IntNetAppSingleton.intFeatures.IRSVU))
            {
                _menu.Rows.Add(new object[] { 34, "LicRenew", "Renew License", 1, 29, false, false });
            }
            _menu.Rows.Add(new object[] { 35, "About", "About", 1, 29, false, false });
            return (_menu);
        }

        /// <summary>
        /// Creates the empty schema that MenuLoad fills. ItemId is the primary key.
        /// </summary>
        private DataTable BuildMenuTbl()
        {
            DataTable _tbl = new DataTable("MainMenu");
            _tbl.Columns.Add("ItemId", typeof(int));
            _tbl.Columns.Add("ItemName", typeof(string));
            _tbl.Columns.Add("ItemText", typeof(string));
            _tbl.Columns.Add("ItemLevel", typeof(int));
            _tbl.Columns.Add("ParentId", typeof(int));
            _tbl.Columns.Add("HasChildren", typeof(bool));
            _tbl.Columns.Add("ListBox", typeof(bool));
            _tbl.PrimaryKey = new DataColumn[] { _tbl.Columns["ItemId"] };
            return (_tbl);
        }

        #endregion

        #region Logo
        /// <summary>
        /// Raises NewInstSamefile directly.
        /// </summary>
        private void pnlLogo_Click(object sender, EventArgs e)
        {
            NewInstSamefile();
        }
        #endregion

        #region Easy Interest Stuff
        /// <summary>
        /// When an Easy Interest file is opened all menu options not currently available will be turned off.
        /// </summary>
        public void SetForEasyInterest(bool EasyInt)
        {
            if(EasyInt)
            {
                TurnOff(this);
            }else{
                TurnOn(this);
            }
        }

        /// <summary>
        /// Disables the fixed set of names in TurnOffLable anywhere in the control tree. Names not
        /// in that set keep their state.
        /// </summary>
        private void TurnOff(Control c)
        {
            foreach (Control c1 in c.Controls)
            {
                TurnOffLable(c1);
                if (c1.HasChildren)
                {
                    TurnOff(c1);
                }
            } 
        }

        /// <summary>
        /// Enables the same set of names. It also enables ImpMod, ImpF48, ImpNet, ExpMod, ExpF48
        /// and ExpMCSV, the names LoadBottomMenu disables under MenuVersion.EI.
        /// </summary>
        private void TurnOn(Control c)
        {
            foreach (Control c1 in c.Controls)
            {
                TurnOnLable(c1);
                if (c1.HasChildren)
                {
                    TurnOn(c1);
                }
            } 
        }
        #endregion
        #region Set Menu Item
        /// <summary>
        /// Walks the whole tree and undoes the highlight on every label that has it.
        /// </summary>
        private void ClearMenuSelect(Control c)
        {
            foreach (Control c1 in c.Controls)
            {
                ClearColor(c1);
                if (c1.HasChildren)
                {
                    ClearMenuSelect(c1);
                }
            }
        }
        /// <summary>
        /// A label counts as highlighted when its first gradient colour equals itemOpenColor. It
        /// gets back the single saved pair oneHold and twoHold, so at most one highlighted label is
        /// expected.
        /// </summary>
        private void ClearColor(Control c)
        {
            if (c is LabelGradient)
            {
                LabelGradient lg = (LabelGradient)c;
                if (lg.GradientColorOne == itemOpenColor)
                {
                    lg.GradientColorOne = oneHold;
                    lg.GradientColorTwo = twoHold;
                }
            }
        }
        /// <summary>
        /// Walks the whole tree and highlights every label whose name matches current.Item,
        /// ignoring case.
        /// </summary>
        private void SetMenuItem(Control c)
        {
            foreach (Control c1 in c.Controls)
            {
                SetSelected(c1);
                if (c1.HasChildren)
                {
                    SetMenuItem(c1);
                }
            }    
        }
        /// <summary>
        /// Saves the label's colours before replacing them. ClearMenuSelect must run first, or the
        /// saved pair would be the highlight colours themselves.
        /// </summary>
        private void SetSelected(Control c)
        {
            if (c is LabelGradient)
            {
                LabelGradient lg = (LabelGradient)c;
                if (lg.Name.ToUpper() == current.Item.ToUpper())
                {
                    oneHold = lg.GradientColorOne;
                    twoHold = lg.GradientColorTwo;
                    lg.GradientColorOne = itemOpenColor;
                    lg.GradientColorTwo = Color.White;
                }
            }
        }
        #endregion
        #region Turn On/Off Menu Item
        /// <summary>
        /// oneHold and twoHold hold the gradient colours of the highlighted label as they were
        /// before highlighting. ClearColor restores them.
        /// </summary>
        Color oneHold;
        Color twoHold;
        Color itemOpenColor = Color.FromArgb(255, 189, 49);
        /// <summary>
        /// Disables a label only when its Name is one of the sixteen listed.
        /// </summary>
        private void TurnOffLable(Control c)
        {
            if (c is LabelGradient)
            {
                switch (c.Name)
                {
                    case "SingleMod":
                        c.Enabled = false;
                        break;
                    case "MultMod":
                        c.Enabled = false;
                        break;
                    case "EstPay":
                        c.Enabled = false;
                        break;
                    case "FailPF":
                        c.Enabled = false;
                        break;
                    case "FailDpt":
                        c.Enabled = false;
                        break;
                    case "AccRelated":
                        c.Enabled = false;
                        break;
                    case "ImpMod":
                        c.Enabled = false;
                        break;
                    case "ImpF48":
                        c.Enabled = false;
                        break;
                    case "ImpIDRS":
                        c.Enabled = false;
                        break;
                    case "ImpNet":
                        c.Enabled = false;
                        break;
                    case "ExpMod":
                        c.Enabled = false;
                        break;
                    case "ExpMCSV":
                        c.Enabled = false;
                        break;
                    case "ExpF48":
                        c.Enabled = false;
                        break;
                    case "Search":
                        c.Enabled = false;
                        break;
                    case "TranProc":
                        c.Enabled = false;
                        break;
                    case "CompFile":
                        c.Enabled = false;
                        break;
                }
            }
        }
        /// <summary>
        /// Enables the same sixteen names that TurnOffLable disables.
        /// </summary>
        private void TurnOnLable(Control c)
        {
            if (c is LabelGradient)
            {
                switch (c.Name)
                {
                    case "SingleMod":
                        c.Enabled = true;
                        break;
                    case "MultMod":
                        c.Enabled = true;
                        break;
                    case "EstPay":
                        c.Enabled = true;
                        break;
                    case "FailPF":
                        c.Enabled = true;
                        break;
                    case "FailDpt":
                        c.Enabled = true;
                        break;
                    case "AccRelated":
                        c.Enabled = true;
                        break;
                    case "ImpMod":
                        c.Enabled = true;
                        break;
                    case "ImpF48":
                        c.Enabled = true;
                        break;
                    case "ImpIDRS":
                        c.Enabled = true;
                        break;
                    case "ImpNet":
                        c.Enabled = true;
                        break;
                    case "ExpMod":
                        c.Enabled = true;
                        break;
                    case "ExpF48":
                        c.Enabled = true;
                        break;
                    case "ExpMCSV":
                        c.Enabled = true;
                        break;
                    case "Search":
                        c.Enabled = true;
                        break;
                    case "TranProc":
                        c.Enabled = true;
                        break;
                    case "CompFile":
                        c.Enabled = true;
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Detaches itself while NewInstSamefile runs and attaches again after it returns.
        /// </summary>
        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            this.pictureBox1.DoubleClick -= new System.EventHandler(this.pictureBox1_DoubleClick);
            NewInstSamefile();
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
        }
        #region Menu Collapse / Expand Record Keeping
        /// <summary>
        /// Reads or writes one header's entry in _sh.menuState, keyed by name. The stored flag is
        /// lg.State, which lg_Click sets true on collapse. For a top header the stored size is its
        /// own section panel. For a mid header it is the enclosing section.
        /// </summary>
        private void MenuStateControl(Control ctrl, string name, MenuStateAction action)
        {
            LabelGradient lg = (LabelGradient)ctrl;
            if (action == MenuStateAction.get)
            {
                // With no entry for this name, nothing changes.
                MenuState.MenuItemStatus mss = _sh.menuState.GetMenuState(name);
                if (mss != null)
                {
                    lg.State = mss.expand;
                    // The size is restored to the same panel the set branch measured. A top
                    // header's grandparent is pnlMain, so its own panel is resized. Otherwise the
                    // grandparent section is resized.
                    if (ctrl.Parent.Parent is Panel)
                    {
                        if (ctrl.Parent.Parent.Name == "pnlMain") ctrl.Parent.Size = mss.controlSize;
                        else ctrl.Parent.Parent.Size = mss.controlSize;
                    }
                }
            }
            else if (action == MenuStateAction.set)
            {
                // The header's parent and grandparent are cast to Panel. Every header that
                // lg_Click and the collapse passes record sits in a panel inside another panel.
                Panel pp = (Panel)lg.Parent;
                Panel ppp = (Panel)pp.Parent;
                // Mirrors the get branch. Top headers store their own panel's size, and mid
                // headers store the enclosing section's size.
                if (ppp.Name == "pnlMain")
                {
                    _sh.menuState.SetMenuState(name, lg.State, pp.Size);
                }
                else
                {
                    _sh.menuState.SetMenuState(name, lg.State, ppp.Size);
                }
            }
        }
        #endregion
    }
}
