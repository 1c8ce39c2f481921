/*
 * Lays out three rows of link labels. SetLink stores each link's row number in its Tag and wires
 * every link to one shared click handler, which raises Clicked with the link's current text and
 * that row. Because the caption is passed as the option, renaming a link changes what handlers
 * receive. LoadControl re-enables every link, and AfterValidateClick replays a held-up click
 * through the same path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace InterestNet
{
    /// <summary>
    /// Options bar under the module screens: three rows of links (module options, transaction
    /// options, other options). A click raises Clicked with the link's caption and its row
    /// (0, 1 or 2); the penalty screens derive from this control, rename the links they use and
    /// hide the rest.
    /// </summary>
    public class ModuleOptionsCtrl : UserControl
    {
        /// <summary>
        /// selectedOption is the link's current Text; groupID is the row number from its Tag.
        /// </summary>
        public delegate void OptionClickedDlgt(string selectedOption, int groupID);
        public event OptionClickedDlgt Clicked;

        /// <summary>
        /// Row numbers passed to Clicked by the failure to file or pay screen.
        /// </summary>
        public enum EnumModuleOptions
        {
            FTFP_Module = 0,
            FTFP_Power = 1,
            FTFP_Other = 2
        }

        public ModuleOptionsCtrl()
        {
            InitializeComponent();
            ButtonIconsizer.SetFontSize(this);
        }

        /// <summary>
        /// True while Quick Calcs is open, which disables its link.
        /// </summary>
        public bool QuickCalcDisable
        {
            // Inverted: the property is true when the link is disabled.
            get { return !linkLblQuickCalcs.Enabled; }
            set { linkLblQuickCalcs.Enabled = !value; }
        }

        /// <summary>
        /// Called when a module's data has been loaded: every option is offered again.
        /// </summary>
        public void LoadControl()
        {
            // Only LinkLabels are re-enabled; row captions are untouched. This also re-enables
            // Quick Calcs, so QuickCalcDisable becomes false.
            foreach (Control c in pnlModTranOptions.Controls)
            {
                if (c is LinkLabel)
                    c.Enabled = true;
            }
        }

        /// <summary>
        /// Repeats a click on one of this control's links that was held up while an open option
        /// panel asked to save its changes.
        /// </summary>
        public void AfterValidateClick(Control ctrl)
        {
            LinkLabel link = ctrl as LinkLabel;
            // A link that is no longer enabled or visible, or that belongs to another control, is
            // ignored, so the held-up click is dropped.
            if (link != null && link.Parent == pnlModTranOptions && link.Enabled && link.Visible)
                OnOptionClicked(link);
        }

        private void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnOptionClicked((LinkLabel)sender);
        }

        private void OnOptionClicked(LinkLabel link)
        {
            if (Clicked != null)
                Clicked(link.Text, Convert.ToInt32(link.Tag));
        }

        private System.ComponentModel.IContainer components = null;
        protected Panel panel1;
        /// <summary>
        /// Public so that hosts can pass its links back; AfterValidateClick accepts only controls
        /// whose parent is this panel.
        /// </summary>
        public Panel pnlModTranOptions;
        protected Label lblModOptions;
        protected LinkLabel linkLblModAdd;
        protected LinkLabel linkLblModEdit;
        protected LinkLabel linkLblModCopy;
        protected LinkLabel linkLblModDelete;
        protected LinkLabel linkLblModSOL;
        protected LinkLabel linkLblModProcInfo;
        protected Label lblTransOptions;
        protected LinkLabel linkLblTransComm;
        protected LinkLabel linkLblTransExclude;
        protected LinkLabel linkLblTransXRef;
        protected LinkLabel linkLblTransSOL;
        protected LinkLabel linkLblTransAdvanced;
        protected LinkLabel linkLblTransProcInfo;
        protected Label lblOtherOptions;
        protected LinkLabel linkLblDayCount;
        protected LinkLabel linkLblReports;
        protected LinkLabel linkLblQuickFactor;
        protected LinkLabel linkLblQuickCalcs;
        protected LinkLabel linkLblProcCodes;
        protected LinkLabel linkLblAcctAnalysis;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rows sit at tops 5, 28 and 51, with links every 100 pixels from x=130. The inner panel
        /// is 1000 wide inside an 843-wide panel, and tab order runs 0-20 across the rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.pnlModTranOptions = new Panel();
            this.lblModOptions = new Label();
            this.linkLblModAdd = new LinkLabel();
            this.linkLblModEdit = new LinkLabel();
            this.linkLblModCopy = new LinkLabel();
            this.linkLblModDelete = new LinkLabel();
            this.linkLblModSOL = new LinkLabel();
            this.linkLblModProcInfo = new LinkLabel();
            this.lblTransOptions = new Label();
            this.linkLblTransComm = new LinkLabel();
            this.linkLblTransExclude = new LinkLabel();
            this.linkLblTransXRef = new LinkLabel();
            this.linkLblTransSOL = new LinkLabel();
            this.linkLblTransAdvanced = new LinkLabel();
            this.linkLblTransProcInfo = new LinkLabel();
            this.lblOtherOptions = new Label();
            this.linkLblDayCount = new LinkLabel();
            this.linkLblReports = new LinkLabel();
            this.linkLblQuickFactor = new LinkLabel();
            this.linkLblQuickCalcs = new LinkLabel();
            this.linkLblProcCodes = new LinkLabel();
            this.linkLblAcctAnalysis = new LinkLabel();
            this.panel1.SuspendLayout();
            this.pnlModTranOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // row 0: module options
            // 
            SetRowLabel(this.lblModOptions, "lblModOptions", "Module Options:", 5, 0);
            SetLink(this.linkLblModAdd, "linkLblModAdd", "Add Module", 130, 5, 1, 0);
            SetLink(this.linkLblModEdit, "linkLblModEdit", "Edit Module", 230, 5, 2, 0);
            SetLink(this.linkLblModCopy, "linkLblModCopy", "Copy Module", 330, 5, 3, 0);
            SetLink(this.linkLblModDelete, "linkLblModDelete", "Delete Module", 430, 5, 4, 0);
            SetLink(this.linkLblModSOL, "linkLblModSOL", "Module SOL", 530, 5, 5, 0);
            SetLink(this.linkLblModProcInfo, "linkLblModProcInfo", "Processing Info", 630, 5, 6, 0);
            // 
            // row 1: transaction options
            // 
            SetRowLabel(this.lblTransOptions, "lblTransOptions", "Transaction Options:", 28, 7);
            SetLink(this.linkLblTransComm, "linkLblTransComm", "Comments", 130, 28, 8, 1);
            SetLink(this.linkLblTransExclude, "linkLblTransExclude", "Exclude", 230, 28, 9, 1);
            SetLink(this.linkLblTransXRef, "linkLblTransXRef", "Cross References", 330, 28, 10, 1);
            SetLink(this.linkLblTransSOL, "linkLblTransSOL", "Transaction SOL", 430, 28, 11, 1);
            SetLink(this.linkLblTransAdvanced, "linkLblTransAdvanced", "Advanced", 530, 28, 12, 1);
            SetLink(this.linkLblTransProcInfo, "linkLblTransProcInfo", "Processing Info", 630, 28, 13, 1);
            // 
            // row 2: other options
            // 
            SetRowLabel(this.lblOtherOptions, "lblOtherOptions", "Other Options:", 51, 14);
            SetLink(this.linkLblDayCount, "linkLblDayCount", "Day Counter", 130, 51, 15, 2);
            SetLink(this.linkLblReports, "linkLblReports", "Reports", 230, 51, 16, 2);
            SetLink(this.linkLblQuickFactor, "linkLblQuickFactor", "Quick Factor", 330, 51, 17, 2);
            SetLink(this.linkLblQuickCalcs, "linkLblQuickCalcs", "Quick Calcs", 430, 51, 18, 2);
            SetLink(this.linkLblProcCodes, "linkLblProcCodes", "Processing Codes", 530, 51, 19, 2);
            SetLink(this.linkLblAcctAnalysis, "linkLblAcctAnalysis", "Account Analysis", 630, 51, 20, 2);
            // 
            // pnlModTranOptions
            // 
            this.pnlModTranOptions.Controls.AddRange(new Control[] {
                this.lblModOptions, this.linkLblModAdd, this.linkLblModEdit, this.linkLblModCopy,
                this.linkLblModDelete, this.linkLblModSOL, this.linkLblModProcInfo,
                this.lblTransOptions, this.linkLblTransComm, this.linkLblTransExclude, this.linkLblTransXRef,
                this.linkLblTransSOL, this.linkLblTransAdvanced, this.linkLblTransProcInfo,
                this.lblOtherOptions, this.linkLblDayCount, this.linkLblReports, this.linkLblQuickFactor,
                this.linkLblQuickCalcs, this.linkLblProcCodes, this.linkLblAcctAnalysis });
            this.pnlModTranOptions.Location = new Point(0, 0);
            this.pnlModTranOptions.Name = "pnlModTranOptions";
            this.pnlModTranOptions.Size = new Size(1000, 74);
            this.pnlModTranOptions.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnlModTranOptions);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(843, 74);
            this.panel1.TabIndex = 0;
            // 
            // ModuleOptionsCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ModuleOptionsCtrl";
            this.Size = new Size(843, 74);
            this.pnlModTranOptions.ResumeLayout(false);
            this.pnlModTranOptions.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private static void SetRowLabel(Label l, string name, string text, int top, int tabIndex)
        {
            l.AutoSize = true;
            l.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            l.Location = new Point(7, top);
            l.Name = name;
            l.TabIndex = tabIndex;
            l.Text = text;
        }

        /// <summary>
        /// The Tag carries the row number that OnOptionClicked reports. Every link shares
        /// link_LinkClicked.
        /// </summary>
        private void SetLink(LinkLabel l, string name, string text, int left, int top, int tabIndex, int group)
        {
            l.AutoSize = true;
            l.Location = new Point(left, top);
            l.Name = name;
            l.TabIndex = tabIndex;
            l.TabStop = true;
            l.Tag = group;
            l.Text = text;
            l.LinkClicked += new LinkLabelLinkClickedEventHandler(this.link_LinkClicked);
        }
    }
}
