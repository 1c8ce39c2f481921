/*
 * Shows a netting benefit as one ticked box among six dollar ranges, with buttons for a source
 * report and for licensing tax IDs. Setting NettingBen stores the value, and when it is non-zero
 * SetBen ticks the range holding its negated amount; ClearBen unticks all six. The boxes are
 * ARCheckBox instances, so clicks do not change them and only this code does. Each button forwards
 * to an event the host subscribes to. The source-report event receives the hidden panel holding
 * the View, Printer and PDF choices, with View selected at start.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AutoUpdate;
using DataVdb;
using ReportingUtils;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
using Microsoft.VisualBasic;

namespace InterestNet
{
    public class AnalResultsNetBenCtrl : UserControl
    {
        #region Fields
        /// <summary>
        /// Handler signature for the source report; the panel passed is pnlOpt, whose radio buttons
        /// hold the output choice.
        /// </summary>
        public delegate void NetSrcRptDlgt(Panel pnlOpt);
        /// <summary>
        /// Handler signature for licensing, raised with no arguments once the version check passes.
        /// </summary>
        public delegate void LicIDsDlgt();

        public event NetSrcRptDlgt netSrcRpt;
        public event LicIDsDlgt licIDs;
        /// <summary>
        /// Holds the last value assigned through NettingBen; it starts at zero, which leaves every
        /// box unticked.
        /// </summary>
        private double _nettingBen = 0.0;
        private TypedDataSets.NetLicData.AnalTINLicStatusDataTable _analTINLicStatus;

        private IContainer components = null;
        private Label lbltitle;
        private Label lblwarning;
        private ARCheckBox chk0to2000;
        private ARCheckBox chk2000to5000;
        private ARCheckBox chk5000to10000;
        private ARCheckBox chk10000to25000;
        private ARCheckBox chk25000to50000;
        private ARCheckBox chk50000plus;
        private Button btmSourceReport;
        private Button btnLicIDs;
        private Label lbl0to2;
        private Label lbl2to5;
        private Label lbl5to10;
        private Label lbl10to25;
        private Label lbl25to50;
        private Label lbl50plus;
        /// <summary>
        /// Invisible from design time on, so the user never sees it; it only carries the output
        /// choice to the source-report handler.
        /// </summary>
        private Panel pnlOpt;
        private RadioButton rdoPDF;
        private RadioButton rdoPrint;
        private RadioButton rdoView;
        #endregion

        #region Properties
        public TypedDataSets.NetLicData.AnalTINLicStatusDataTable AnalTINLicStatus { get => _analTINLicStatus; set => _analTINLicStatus = value; }
        public double NettingBen
        {
            get => _nettingBen; set
            {
                _nettingBen = value;
                // A zero benefit leaves the boxes untouched. SetBen only ever ticks a box and
                // never unticks one, so callers should call ClearBen before setting a new value,
                // or two boxes can end up ticked.
                if (!DataUtil.CompareDoubles(_nettingBen, 0.0))
                {
                    SetBen();
                }
            }
        }

        /// <summary>
        /// Wraps the source report button's Enabled flag, so the host can turn the report off
        /// without reaching the button.
        /// </summary>
        public bool EnableNettingSource
        {
            get => btmSourceReport.Enabled; set => btmSourceReport.Enabled = value;
        }
        #endregion

        public AnalResultsNetBenCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unticks all six range boxes; run it before assigning a new NettingBen, since SetBen only
        /// ticks.
        /// </summary>
        public void ClearBen()
        {
            chk0to2000.Checked = false;
            chk2000to5000.Checked = false;
            chk5000to10000.Checked = false;
            chk10000to25000.Checked = false;
            chk25000to50000.Checked = false;
            chk50000plus.Checked = false;
        }
        private void SetBen()
        {
            // The benefit is negated before testing, so a benefit of -3,500 becomes 3,500 and
            // ticks the $2,000-$5,000 box. Tests run from low to high and stop at the first match,
            // so a value on a shared boundary such as 5,000 goes to whichever earlier range
            // DataUtil.Between accepts.
            if (DataUtil.Between(_nettingBen * -1, 0, 2000))
            {
                chk0to2000.Checked = true;
                return;
            }
            if (DataUtil.Between(_nettingBen * -1, 2000, 5000))
            {
                chk2000to5000.Checked = true;
                return;
            }
            if (DataUtil.Between(_nettingBen * -1, 5000, 10000))
            {
                chk5000to10000.Checked = true;
                return;
            }
            if (DataUtil.Between(_nettingBen * -1, 10000, 25000))
            {
                chk10000to25000.Checked = true;
                return;
            }
            if (DataUtil.Between(_nettingBen * -1, 25000, 50000))
            {
                chk25000to50000.Checked = true;
                return;
            }
            // The top range has no upper bound, so any negated benefit of 50,000 or more, such as
            // -80,000, ticks this box; a positive benefit such as 1,200 becomes -1,200 and fails
            // this test.
            if (_nettingBen * -1 >= 50000)
            {
                chk50000plus.Checked = true;
            }
        }

        private void btmSourceReport_Click(object sender, EventArgs e)
        {
            // The handler receives the hidden panel so it can read which output option (View,
            // Printer or PDF) is selected.
            netSrcRpt(pnlOpt);
        }

        private void btnLicIDs_Click(object sender, EventArgs e)
        {
            // NVersion 0 is treated as the free edition, and licIDs is raised only for other
            // versions.
            if (InterestNetSingleton.IntNetAppObj.Instance.NVersion == 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "The free version of InterestNet may not purchase Netting licenses.  You must upgrade to th $99.00 version to do this.", "TaxID Licensing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            licIDs();
        }

        /// <summary>
        /// Disposes the designer container only when disposing is true, then lets the base
        /// UserControl dispose its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// The six boxes sit in one column at x 377, each beside the label naming its range, and
        /// their tab order runs from the lowest range up.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbltitle = new Label();
            this.lblwarning = new Label();
            this.btmSourceReport = new Button();
            this.btnLicIDs = new Button();
            this.lbl0to2 = new Label();
            this.lbl2to5 = new Label();
            this.lbl5to10 = new Label();
            this.lbl10to25 = new Label();
            this.lbl25to50 = new Label();
            this.lbl50plus = new Label();
            this.pnlOpt = new Panel();
            this.rdoPDF = new RadioButton();
            this.rdoPrint = new RadioButton();
            this.rdoView = new RadioButton();
            this.chk50000plus = new ARCheckBox();
            this.chk25000to50000 = new ARCheckBox();
            this.chk10000to25000 = new ARCheckBox();
            this.chk5000to10000 = new ARCheckBox();
            this.chk2000to5000 = new ARCheckBox();
            this.chk0to2000 = new ARCheckBox();
            this.pnlOpt.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbltitle
            // 
            this.lbltitle.AutoSize = true;
            this.lbltitle.Location = new Point(275, 16);
            this.lbltitle.Name = "lbltitle";
            this.lbltitle.Size = new Size(197, 13);
            this.lbltitle.TabIndex = 0;
            this.lbltitle.Text = "Analysis Results - Netting Benefit Range";
            // 
            // lblwarning
            // 
            this.lblwarning.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.lblwarning.Location = new Point(36, 41);
            this.lblwarning.Name = "lblwarning";
            this.lblwarning.Size = new Size(170, 105);
            this.lblwarning.TabIndex = 1;
            this.lblwarning.Text = "The current netting analysis contains Tax IDs that are not licensed.  In order to see the Netting Benefit details, the Tax IDs must be licensed.";
            this.lblwarning.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btmSourceReport
            // 
            this.btmSourceReport.Location = new Point(561, 91);
            this.btmSourceReport.Name = "btmSourceReport";
            this.btmSourceReport.Size = new Size(174, 23);
            this.btmSourceReport.TabIndex = 8;
            this.btmSourceReport.Text = "Netting Source Report";
            this.btmSourceReport.UseVisualStyleBackColor = true;
            this.btmSourceReport.Click += new EventHandler(this.btmSourceReport_Click);
            // 
            // btnLicIDs
            // 
            this.btnLicIDs.Location = new Point(561, 117);
            this.btnLicIDs.Name = "btnLicIDs";
            this.btnLicIDs.Size = new Size(174, 23);
            this.btnLicIDs.TabIndex = 9;
            this.btnLicIDs.Text = "License Tax IDs";
            this.btnLicIDs.UseVisualStyleBackColor = true;
            this.btnLicIDs.Click += new EventHandler(this.btnLicIDs_Click);
            // 
            // lbl0to2
            // 
            this.lbl0to2.AutoSize = true;
            this.lbl0to2.Location = new Point(311, 46);
            this.lbl0to2.Name = "lbl0to2";
            this.lbl0to2.Size = new Size(64, 13);
            this.lbl0to2.TabIndex = 10;
            this.lbl0to2.Text = "$0 - $2,000 ";
            this.lbl0to2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lbl2to5
            // 
            this.lbl2to5.AutoSize = true;
            this.lbl2to5.Location = new Point(289, 62);
            this.lbl2to5.Name = "lbl2to5";
            this.lbl2to5.Size = new Size(82, 13);
            this.lbl2to5.TabIndex = 11;
            this.lbl2to5.Text = "$2,000 - $5,000";
            this.lbl2to5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lbl5to10
            // 
            this.lbl5to10.AutoSize = true;
            this.lbl5to10.Location = new Point(283, 78);
            this.lbl5to10.Name = "lbl5to10";
            this.lbl5to10.Size = new Size(88, 13);
            this.lbl5to10.TabIndex = 12;
            this.lbl5to10.Text = "$5,000 - $10,000";
            this.lbl5to10.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lbl10to25
            // 
            this.lbl10to25.AutoSize = true;
            this.lbl10to25.Location = new Point(277, 94);
            this.lbl10to25.Name = "lbl10to25";
            this.lbl10to25.Size = new Size(94, 13);
            this.lbl10to25.TabIndex = 13;
            this.lbl10to25.Text = "$10,000 - $25,000";
            this.lbl10to25.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lbl25to50
            // 
            this.lbl25to50.AutoSize = true;
            this.lbl25to50.Location = new Point(277, 111);
            this.lbl25to50.Name = "lbl25to50";
            this.lbl25to50.Size = new Size(94, 13);
            this.lbl25to50.TabIndex = 14;
            this.lbl25to50.Text = "$25,000 - $50,000";
            this.lbl25to50.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lbl50plus
            // 
            this.lbl50plus.AutoSize = true;
            this.lbl50plus.Location = new Point(315, 126);
            this.lbl50plus.Name = "lbl50plus";
            this.lbl50plus.Size = new Size(58, 13);
            this.lbl50plus.TabIndex = 15;
            this.lbl50plus.Text = "$50,000 + ";
            this.lbl50plus.TextAlign = ContentAlignment.MiddleRight;
            // 
            // pnlOpt
            // 
            this.pnlOpt.Controls.Add(this.rdoPDF);
            this.pnlOpt.Controls.Add(this.rdoPrint);
            this.pnlOpt.Controls.Add(this.rdoView);
            this.pnlOpt.Location = new Point(728, 7);
            this.pnlOpt.Name = "pnlOpt";
            this.pnlOpt.Size = new Size(66, 54);
            this.pnlOpt.TabIndex = 16;
            this.pnlOpt.Visible = false;
            // 
            // rdoPDF
            // 
            this.rdoPDF.AutoSize = true;
            this.rdoPDF.Location = new Point(3, 57);
            this.rdoPDF.Name = "rdoPDF";
            this.rdoPDF.Size = new Size(46, 17);
            this.rdoPDF.TabIndex = 2;
            this.rdoPDF.Text = "PDF";
            this.rdoPDF.UseVisualStyleBackColor = true;
            // 
            // rdoPrint
            // 
            this.rdoPrint.AutoSize = true;
            this.rdoPrint.Location = new Point(3, 34);
            this.rdoPrint.Name = "rdoPrint";
            this.rdoPrint.Size = new Size(55, 17);
            this.rdoPrint.TabIndex = 1;
            this.rdoPrint.Text = "Printer";
            this.rdoPrint.UseVisualStyleBackColor = true;
            // 
            // rdoView
            // 
            this.rdoView.AutoSize = true;
            this.rdoView.Checked = true;
            this.rdoView.Location = new Point(3, 11);
            this.rdoView.Name = "rdoView";
            this.rdoView.Size = new Size(48, 17);
            this.rdoView.TabIndex = 0;
            this.rdoView.TabStop = true;
            this.rdoView.Text = "View";
            this.rdoView.UseVisualStyleBackColor = true;
            // 
            // chk50000plus
            // 
            this.chk50000plus.AutoSize = true;
            this.chk50000plus.Location = new Point(377, 126);
            this.chk50000plus.Name = "chk50000plus";
            this.chk50000plus.Size = new Size(15, 14);
            this.chk50000plus.TabIndex = 7;
            this.chk50000plus.TextAlign = ContentAlignment.MiddleRight;
            this.chk50000plus.UseVisualStyleBackColor = true;
            // 
            // chk25000to50000
            // 
            this.chk25000to50000.AutoSize = true;
            this.chk25000to50000.Location = new Point(377, 111);
            this.chk25000to50000.Name = "chk25000to50000";
            this.chk25000to50000.Size = new Size(15, 14);
            this.chk25000to50000.TabIndex = 6;
            this.chk25000to50000.TextAlign = ContentAlignment.MiddleRight;
            this.chk25000to50000.UseVisualStyleBackColor = true;
            // 
            // chk10000to25000
            // 
            this.chk10000to25000.AutoSize = true;
            this.chk10000to25000.Location = new Point(377, 95);
            this.chk10000to25000.Name = "chk10000to25000";
            this.chk10000to25000.Size = new Size(15, 14);
            this.chk10000to25000.TabIndex = 5;
            this.chk10000to25000.TextAlign = ContentAlignment.MiddleRight;
            this.chk10000to25000.UseVisualStyleBackColor = true;
            // 
            // chk5000to10000
            // 
            this.chk5000to10000.AutoSize = true;
            this.chk5000to10000.Location = new Point(377, 79);
            this.chk5000to10000.Name = "chk5000to10000";
            this.chk5000to10000.Size = new Size(15, 14);
            this.chk5000to10000.TabIndex = 4;
            this.chk5000to10000.TextAlign = ContentAlignment.MiddleRight;
            this.chk5000to10000.UseVisualStyleBackColor = true;
            // 
            // chk2000to5000
            // 
            this.chk2000to5000.AutoSize = true;
            this.chk2000to5000.Location = new Point(377, 63);
            this.chk2000to5000.Name = "chk2000to5000";
            this.chk2000to5000.Size = new Size(15, 14);
            this.chk2000to5000.TabIndex = 3;
            this.chk2000to5000.TextAlign = ContentAlignment.MiddleRight;
            this.chk2000to5000.UseVisualStyleBackColor = true;
            // 
            // chk0to2000
            // 
            this.chk0to2000.AutoSize = true;
            this.chk0to2000.Location = new Point(377, 47);
            this.chk0to2000.Name = "chk0to2000";
            this.chk0to2000.Size = new Size(15, 14);
            this.chk0to2000.TabIndex = 2;
            this.chk0to2000.TextAlign = ContentAlignment.MiddleRight;
            this.chk0to2000.UseVisualStyleBackColor = true;
            // 
            // AnalResultsNetBenCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlOpt);
            this.Controls.Add(this.lbl50plus);
            this.Controls.Add(this.lbl25to50);
            this.Controls.Add(this.lbl10to25);
            this.Controls.Add(this.lbl5to10);
            this.Controls.Add(this.lbl2to5);
            this.Controls.Add(this.lbl0to2);
            this.Controls.Add(this.btnLicIDs);
            this.Controls.Add(this.btmSourceReport);
            this.Controls.Add(this.chk50000plus);
            this.Controls.Add(this.chk25000to50000);
            this.Controls.Add(this.chk10000to25000);
            this.Controls.Add(this.chk5000to10000);
            this.Controls.Add(this.chk2000to5000);
            this.Controls.Add(this.chk0to2000);
            this.Controls.Add(this.lblwarning);
            this.Controls.Add(this.lbltitle);
            this.Name = "AnalResultsNetBenCtrl";
            this.Size = new Size(807, 172);
            this.pnlOpt.ResumeLayout(false);
            this.pnlOpt.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }

    /// <summary>
    /// Overriding OnClick with an empty body stops a user click from toggling the box or raising
    /// Click. Only code that sets Checked changes it.
    /// </summary>
    public class ARCheckBox : CheckBox
    {
        protected override void OnClick(System.EventArgs e)
        {
            return;
        }
    }
}
