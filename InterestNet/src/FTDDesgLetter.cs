/*
 * Edits one designation letter row, keyed by ModNo and PenaltyNo, in the table the host assigns to
 * dtFTDDesgLtr, and offers the notice dates of dtNotice as choices. IC, both tables and the keys
 * must be set before LoadControl. LoadControl fills the fields with _loading set, so the
 * TextChanged and SelectedIndexChanged handlers don't count that as an edit. Any later edit
 * enables the Save button, which also serves as the unsaved-changes flag. Saving copies the fields
 * into the row, adding the row when it is missing, and raises SaveDesgLetter for the host to
 * persist it. When focus leaves with changes pending, the user chooses to save, discard or stay.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DMICustomMessageBox;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Information for the designation letter of a failure to deposit penalty: taxpayer name and
    /// address, the IRS office address, the notice answered, the letter date and the signer. The
    /// values are kept in the general view's designation letter table, one row per module and
    /// penalty, and saved through it.
    /// </summary>
    public class FTDDesgLetter : UserControl
    {
        public delegate void CancelExitDlgt(UserControl ctrl);
        public delegate void CloseDlgt(Control ctrl);
        public delegate Control FindOptClicked(Point mp);
        public delegate int Save();

        public event FindOptClicked findOpt;
        public event Save SaveDesgLetter;
        public event CancelExitDlgt CancelExit;
        public event CloseDlgt Close;

        private IntNetCtrls _IC;
        private int _modNo, _penaltyNo;
        private bool _loading;
        private dsPenFTD.PenFTDDesgLetterDataTable _dtFTDDesgLtr;
        private dsPenFTD.PenFTDNoticeDataTable _dtNotice;

        public FTDDesgLetter()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            ButtonIconsizer.SetFontSize(this);
            ddbLetterDate.DmiBlankDateAllowed = true;
            // A disabled Save button means there are no pending changes.
            btnLtrSave.Enabled = false;
        }

        public IntNetCtrls IC { get { return _IC; } set { _IC = value; } }
        public int ModNo { get { return _modNo; } set { _modNo = value; } }
        public int PenaltyNo { get { return _penaltyNo; } set { _penaltyNo = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public dsPenFTD.PenFTDDesgLetterDataTable dtFTDDesgLtr { get { return _dtFTDDesgLtr; } set { _dtFTDDesgLtr = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public dsPenFTD.PenFTDNoticeDataTable dtNotice { get { return _dtNotice; } set { _dtNotice = value; } }

        /// <summary>
        /// Shows the letter row of ModNo and PenaltyNo; without one the taxpayer name of the
        /// module is offered and today's date.
        /// </summary>
        public void LoadControl()
        {
            // Suppresses Field_Changed while the fields are filled in code.
            _loading = true;
            cmbNotice.Items.Clear();
            // The blank first item stands for "no notice" and is stored as 0.
            cmbNotice.Items.Add("");
            if (_dtNotice != null)
            {
                // Notice dates are listed oldest first as short dates. Two notices on the same day
                // appear only once.
                foreach (DataRow r in _dtNotice.Select("ModNo=" + _modNo + " and PenNo=" + _penaltyNo, "NoticeDT", DataViewRowState.CurrentRows))
                {
                    string d = DataUtil.IntDateToDateTime(((dsPenFTD.PenFTDNoticeRow)r).NoticeDT).ToShortDateString();
                    if (!cmbNotice.Items.Contains(d)) cmbNotice.Items.Add(d);
                }
            }
            dsPenFTD.PenFTDDesgLetterRow row = _dtFTDDesgLtr != null ? _dtFTDDesgLtr.FindByModNoPenNo(_modNo, _penaltyNo) : null;
            if (row != null)
            {
                txtTPName.Text = row.TPName; txtAddr1.Text = row.Addr1; txtAddr2.Text = row.Addr2;
                txtCity.Text = row.City; txtState.Text = row.State; txtZip.Text = row.Zip; txtPhone.Text = row.Phone;
                txtIRSAddr1.Text = row.IRSAddr1; txtIRSAddr2.Text = row.IRSAddr2; txtIRSCity.Text = row.IRSCity;
                txtIRSState.Text = row.IRSState; txtIRSZip.Text = row.IRSZip;
                txtSignor.Text = row.Signor; txtSignTitle.Text = row.SignTitle;
                ddbLetterDate.IntDateYYYYMMDD = row.LetterDT;
                // A notice date of 0 selects the blank item.
                cmbNotice.SelectedItem = row.NoticeDT > 0 ? DataUtil.IntDateToDateTime(row.NoticeDT).ToShortDateString() : "";
            }
            else
            {
                foreach (TextBox t in new TextBox[] { txtTPName, txtAddr1, txtAddr2, txtCity, txtState, txtZip, txtPhone, txtIRSAddr1, txtIRSAddr2, txtIRSCity, txtIRSState, txtIRSZip, txtSignor, txtSignTitle })
                    t.Text = "";
                dsModule.ModuleRow mr = _IC != null ? _IC.DMIModule.Module.FindByModNo(_modNo) : null;
                if (mr != null)
                {
                    dsModule.TINRow tr = _IC.DMIModule.TIN.FindByIDNo(mr.IDNo);
                    if (tr != null) txtTPName.Text = tr.TPName;
                }
                ddbLetterDate.IntDateYYYYMMDD = DataUtil.DateTimeToIntDate(DateTime.Today);
                // With no saved row, the oldest notice (index 1) is chosen when there is one,
                // otherwise the blank item.
                cmbNotice.SelectedIndex = cmbNotice.Items.Count > 1 ? 1 : 0;
            }
            // Cleared again so the freshly loaded values count as saved.
            btnLtrSave.Enabled = false;
            _loading = false;
        }

        private void Field_Changed(object sender, EventArgs e)
        {
            // Edits made by LoadControl itself are ignored.
            if (_loading) return;
            btnLtrSave.Enabled = true;
        }

        /// <summary>
        /// Needs _dtFTDDesgLtr to be set; btnLtrSave_Click checks this before calling.
        /// </summary>
        private void WriteBack()
        {
            dsPenFTD.PenFTDDesgLetterRow row = _dtFTDDesgLtr.FindByModNoPenNo(_modNo, _penaltyNo);
            bool add = row == null;
            if (add)
            {
                row = _dtFTDDesgLtr.NewPenFTDDesgLetterRow();
                row.ModNo = _modNo;
                row.PenNo = _penaltyNo;
            }
            row.TPName = txtTPName.Text; row.Addr1 = txtAddr1.Text; row.Addr2 = txtAddr2.Text;
            row.City = txtCity.Text; row.State = txtState.Text; row.Zip = txtZip.Text; row.Phone = txtPhone.Text;
            row.IRSAddr1 = txtIRSAddr1.Text; row.IRSAddr2 = txtIRSAddr2.Text; row.IRSCity = txtIRSCity.Text;
            row.IRSState = txtIRSState.Text; row.IRSZip = txtIRSZip.Text;
            row.Signor = txtSignor.Text; row.SignTitle = txtSignTitle.Text;
            row.LetterDT = ddbLetterDate.IntDateYYYYMMDD;
            DateTime nd;
            // Parses the shown short date back into an integer date. The blank item fails TryParse
            // and gives 0. Both directions use the current culture.
            row.NoticeDT = cmbNotice.SelectedItem != null && DateTime.TryParse(cmbNotice.SelectedItem.ToString(), out nd) ? DataUtil.DateTimeToIntDate(nd) : 0;
            // A new row is added only after every field is set.
            if (add) _dtFTDDesgLtr.AddPenFTDDesgLetterRow(row);
        }

        private void btnLtrSave_Click(object sender, EventArgs e)
        {
            if (_dtFTDDesgLtr == null) return;
            WriteBack();
            // The int returned by the handler is not used.
            if (SaveDesgLetter != null) SaveDesgLetter();
            btnLtrSave.Enabled = false;
        }

        private void btnLtrClose_Click(object sender, EventArgs e)
        {
            // Clearing the flag first keeps the validating prompt from asking about changes the
            // user chose to leave.
            btnLtrSave.Enabled = false;
            Close(null);
        }

        private void DateBox_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
            // The date box reports "OK" for a valid entry, which counts as an edit. Any other
            // message is shown and focus returns to the date.
            if (e.Message != "OK")
            {
                DMIMessageBox.Show(this, "Letter Date Error: " + e.Message, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ddbLetterDate.Focus();
                return;
            }
            Field_Changed(sender, e);
        }

        private void FTDDesgLetter_Validating(object sender, CancelEventArgs e)
        {
            // The control under the cursor is looked up before any dialog opens, so Close can be
            // told where the user clicked.
            Control clickedCtrl = findOpt != null ? findOpt(Cursor.Position) : null;
            if (btnLtrSave.Enabled)
            {
                DialogResult result = DMIMessageBox.Show(this, "Save changes?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    btnLtrSave_Click(null, null);
                    Close(clickedCtrl);
                    return;
                }
                if (result == DialogResult.No)
                {
                    btnLtrSave.Enabled = false;
                    Close(clickedCtrl);
                    return;
                }
                // On Cancel the host is told through CancelExit, and the control keeps focus with
                // the change still pending.
                CancelExit(this);
                e.Cancel = true;
                this.Focus();
            }
        }

        /// <summary>
        /// The base call raises Validating, which runs FTDDesgLetter_Validating. Afterwards Cancel
        /// is set back to false, so the focus change goes ahead whatever the handler set.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            e.Cancel = false;
        }

        #region Controls
        private IContainer components = null;
        private Button btnLtrSave, btnLtrClose;
        private TextBox txtTPName, txtAddr1, txtAddr2, txtCity, txtState, txtZip, txtPhone;
        private TextBox txtIRSAddr1, txtIRSAddr2, txtIRSCity, txtIRSState, txtIRSZip, txtSignor, txtSignTitle;
        private IxdaRix.DMIDateBox ddbLetterDate;
        private ComboBox cmbNotice;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every text box made here marks the form dirty when its text changes.
        /// </summary>
        private TextBox NewText(string name, int x, int y, int w)
        {
            TextBox t = new TextBox();
            t.Name = name;
            t.Location = new Point(x, y);
            t.Size = new Size(w, 20);
            t.TextChanged += new EventHandler(this.Field_Changed);
            return t;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.btnLtrSave = new Button();
            this.btnLtrSave.Name = "btnLtrSave";
            this.btnLtrSave.Text = "S";
            this.btnLtrSave.Location = new Point(1, 3);
            this.btnLtrSave.Size = new Size(27, 23);
            this.btnLtrSave.Click += new EventHandler(this.btnLtrSave_Click);
            this.btnLtrClose = new Button();
            this.btnLtrClose.Name = "btnLtrClose";
            this.btnLtrClose.Text = "X";
            this.btnLtrClose.Location = new Point(30, 3);
            this.btnLtrClose.Size = new Size(27, 23);
            this.btnLtrClose.Click += new EventHandler(this.btnLtrClose_Click);
            Label heading = FTDGeneral.NewLabel("lblHeading", "Designation Letter Information", 62, 8);
            heading.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);

            this.txtTPName = NewText("txtTPName", 100, 32, 220);
            this.txtAddr1 = NewText("txtAddr1", 100, 56, 220);
            this.txtAddr2 = NewText("txtAddr2", 100, 80, 220);
            this.txtCity = NewText("txtCity", 100, 104, 120);
            this.txtState = NewText("txtState", 225, 104, 35);
            this.txtZip = NewText("txtZip", 265, 104, 55);
            this.txtPhone = NewText("txtPhone", 100, 128, 120);
            this.txtIRSAddr1 = NewText("txtIRSAddr1", 440, 32, 220);
            this.txtIRSAddr2 = NewText("txtIRSAddr2", 440, 56, 220);
            this.txtIRSCity = NewText("txtIRSCity", 440, 80, 120);
            this.txtIRSState = NewText("txtIRSState", 565, 80, 35);
            this.txtIRSZip = NewText("txtIRSZip", 605, 80, 55);
            this.txtSignor = NewText("txtSignor", 440, 128, 220);
            this.txtSignTitle = NewText("txtSignTitle", 440, 152, 220);
            this.ddbLetterDate = new IxdaRix.DMIDateBox();
            this.ddbLetterDate.Name = "ddbLetterDate";
            this.ddbLetterDate.Location = new Point(100, 152);
            this.ddbLetterDate.Size = new Size(90, 20);
            this.ddbLetterDate.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.DateBox_DmiInvalidDate);
            this.cmbNotice = new ComboBox();
            this.cmbNotice.Name = "cmbNotice";
            this.cmbNotice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbNotice.Location = new Point(440, 104);
            this.cmbNotice.Size = new Size(120, 21);
            this.cmbNotice.SelectedIndexChanged += new EventHandler(this.Field_Changed);

            this.Controls.AddRange(new Control[] { this.btnLtrSave, this.btnLtrClose, heading,
                FTDGeneral.NewLabel("lblTPName", "Taxpayer", 8, 35), this.txtTPName,
                FTDGeneral.NewLabel("lblAddr", "Address", 8, 59), this.txtAddr1, this.txtAddr2,
                FTDGeneral.NewLabel("lblCity", "City/State/Zip", 8, 107), this.txtCity, this.txtState, this.txtZip,
                FTDGeneral.NewLabel("lblPhone", "Phone", 8, 131), this.txtPhone,
                FTDGeneral.NewLabel("lblLetterDate", "Letter Date", 8, 155), this.ddbLetterDate,
                FTDGeneral.NewLabel("lblIRSAddr", "IRS Address", 345, 35), this.txtIRSAddr1, this.txtIRSAddr2,
                FTDGeneral.NewLabel("lblIRSCity", "City/State/Zip", 345, 83), this.txtIRSCity, this.txtIRSState, this.txtIRSZip,
                FTDGeneral.NewLabel("lblNotice", "Notice Date", 345, 107), this.cmbNotice,
                FTDGeneral.NewLabel("lblSignor", "Signer", 345, 131), this.txtSignor,
                FTDGeneral.NewLabel("lblSignTitle", "Title", 345, 155), this.txtSignTitle });
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Gainsboro;
            this.Name = "FTDDesgLetter";
            this.Size = new Size(846, 200);
            this.Validating += new CancelEventHandler(this.FTDDesgLetter_Validating);
            this.ResumeLayout(false);
        }
    }
}
