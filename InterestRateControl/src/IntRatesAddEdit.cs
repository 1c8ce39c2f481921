/*
 * A dialog that adds, edits or deletes one rate period in the InterestTbls table of the caller's
 * custom-interest DataSet and then writes that DataSet to a file. The Load handler sets up the
 * rate boxes and method combos from the table's headers and decodes, and for edit or delete it
 * shows the stored period. btnSave_Click checks the input, changes the rows in place (including
 * the neighbouring period's EndDate) and stamps the DecIntTbls row with the save date and time. It
 * then writes the file chosen by the calling system and raises RefreshGrid only when the save
 * returns 0. The DataSet object is shared with the caller, so row changes stay in memory even when
 * the save fails.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using InterestRatesPlugInLib;

namespace InterestRateControl
{
    /// <summary>
    /// Adds (A), edits (E) or deletes (D) one rate period of the selected interest table. Periods are keyed
    /// on the table and their start date; the period before an added or deleted one has its end date moved so
    /// the periods stay contiguous. The change is saved to the custom table file and the caller's grid is
    /// refreshed through RefreshGrid.
    /// </summary>
    public class IntRatesAddEdit : Form
    {
        /// <summary>
        /// Handlers receive the period's start date as yyyymmdd and the trimmed action letter; for
        /// a delete this is the removed period's start date.
        /// </summary>
        public delegate void RefreshRateGrid(int BegDate, string Action);
        public event RefreshRateGrid RefreshGrid;

        /// <summary>
        /// Compared only with "A" and "D"; any other value takes the edit path in both Load and
        /// Save.
        /// </summary>
        private string _action;
        private SysWide _SysVars;
        private int _jurCD;
        /// <summary>
        /// Start date (yyyymmdd) of the period to edit or delete; for an add, Save uses the entered
        /// date instead.
        /// </summary>
        private int _begDate;
        /// <summary>
        /// Holds the same DataSet object the caller passed, so every row change made here is seen
        /// by the caller.
        /// </summary>
        private DataSet _dsCustInt;
        private DataSet _dsDecodes;
        /// <summary>
        /// Key of the DecIntTbls row and first key column of InterestTbls, so it selects which
        /// table's periods are shown and changed.
        /// </summary>
        private int _intNo;
        private bool _irs;

        public IntRatesAddEdit(string action, ref SysWide sysVars, int jurCD, int begDate, ref DataSet dsCustInt, ref DataSet dsDecodes, int intNo)
        {
            InitializeComponent();
            _action = action.Trim();
            _SysVars = sysVars;
            _jurCD = jurCD;
            _begDate = begDate;
            _dsCustInt = dsCustInt;
            _dsDecodes = dsDecodes;
            _intNo = intNo;

            if (_SysVars.CallSys == CallIngSystem.DMI)
            {
                this.panel1.BackColor = _SysVars.colorDark1;
            }

            TabForEnterInt.ControlSet(this);
        }

        public bool IRS
        {
            get { return _irs; }
            set { _irs = value; }
        }

        private void IntRatesAddEdit_Load(object sender, EventArgs e)
        {
            // The rate boxes take their labels from the table's headers; a rate with no header is not used.
            DataRow decRow = _dsCustInt.Tables["DecIntTbls"].Rows.Find(_intNo);
            // Without a DecIntTbls row, Underpay and Overpay keep default labels while LCU and
            // GATT get an empty header, so those two boxes stay disabled at 0.0000.
            SetRateBox(lblUnder, txtUnder, decRow == null ? "Underpay" : decRow["HdrUnd"].ToString().Trim());
            SetRateBox(lblLCU, txtLCU, decRow == null ? "" : decRow["HdrLCU"].ToString().Trim());
            SetRateBox(lblOver, txtOver, decRow == null ? "Overpay" : decRow["HdrOvr"].ToString().Trim());
            SetRateBox(lblGATT, txtGATT, decRow == null ? "" : decRow["HdrGATT"].ToString().Trim());

            LoadCodes(cmbCompUnder, "IntComp", true);
            LoadCodes(cmbCompOver, "IntComp", true);
            LoadCodes(cmbDays, "IntDYYR", false);

            // Sorted by BegDate ascending, so the last element is the newest period; CurrentRows
            // leaves out rows already marked deleted.
            DataRow[] periods = _dsCustInt.Tables["InterestTbls"].Select("IntNo = " + _intNo.ToString(), "BegDate", DataViewRowState.CurrentRows);
            // Edit and delete show the chosen period; add starts from the newest one's methods with blank rates.
            DataRow src = _action == "A" ? (periods.Length > 0 ? periods[periods.Length - 1] : null) : FindPeriod(_begDate);
            if (src != null)
            {
                // The combos are set before the add path returns, so a new period starts with the
                // newest period's three methods.
                cmbCompUnder.SelectedValue = Convert.ToInt32(src["CompCD"]);
                cmbCompOver.SelectedValue = Convert.ToInt32(src["CompOP"]);
                cmbDays.SelectedValue = Convert.ToInt32(src["DaysCD"]);
            }
            // An add keeps the start date editable and leaves the rate boxes as SetRateBox filled
            // them.
            if (_action == "A")
            {
                return;
            }
            // For edit or delete, a period missing at key (_intNo, _begDate) closes the form
            // before any value is shown.
            if (src == null)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "An error occurred in locating the selected interest rate period.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.Close();
                return;
            }
            txtBegDate.Text = DateText(Convert.ToInt32(src["BegDate"]));
            // The start date is part of the row key, so it cannot be changed when editing or
            // deleting.
            txtBegDate.Enabled = false;
            txtUnder.Text = Convert.ToDouble(src["RUnder"]).ToString("0.0000");
            txtLCU.Text = Convert.ToDouble(src["RLCU"]).ToString("0.0000");
            txtOver.Text = Convert.ToDouble(src["ROver"]).ToString("0.0000");
            txtGATT.Text = Convert.ToDouble(src["RGATT"]).ToString("0.0000");
            // Any non-zero Est value shows as checked; Save writes it back as 1 or 0.
            chkEst.Checked = Convert.ToInt32(src["Est"]) != 0;
            if (_action == "D")
            {
                btnSave.Text = "Delete";
                // On delete every input in the panel is disabled, so the shown values only confirm
                // which period goes.
                foreach (Control c in panel1.Controls)
                {
                    c.Enabled = false;
                }
            }
        }

        /// <summary>
        /// A box with a blank header is disabled and set to 0.0000, so ReadRate still accepts it
        /// and saves 0 (or the stored value after an edit load); a box with a header is cleared for
        /// entry.
        /// </summary>
        private static void SetRateBox(Label lbl, TextBox txt, string header)
        {
            lbl.Text = header;
            txt.Enabled = header.Length > 0;
            txt.Text = header.Length > 0 ? "" : "0.0000";
        }

        /// <summary>
        /// Fills a method combo with the jurisdiction's codes (the second key column of the decode table).
        /// Computation methods also offer the calendar codes 12 and 13, which have no decode row.
        /// </summary>
        private void LoadCodes(ComboBox cmb, string table, bool calendarCodes)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Code", typeof(int));
            dt.Columns.Add("sDesc", typeof(string));
            DataTable decodes = _dsDecodes.Tables[table];
            // The code is taken from the decode table's second primary-key column, so that key
            // needs at least two columns; rows are filtered by jurisdiction and sorted by code.
            string codeCol = decodes.PrimaryKey[1].ColumnName;
            foreach (DataRow r in decodes.Select("JurCD = " + _jurCD.ToString(), codeCol))
            {
                int code = Convert.ToInt32(r[codeCol]);
                // For computation combos any decode rows for 12 or 13 are skipped and both codes
                // are added last with fixed text, so each appears once; the days combo gets the
                // decode rows unchanged.
                if (!calendarCodes || (code != 12 && code != 13))
                {
                    dt.Rows.Add(code, r["sDesc"].ToString());
                }
            }
            if (calendarCodes)
            {
                dt.Rows.Add(12, "Cal. Quarterly Comp.");
                dt.Rows.Add(13, "Cal. Annual Comp.");
            }
            cmb.DataSource = dt;
            cmb.DisplayMember = "sDesc";
            cmb.ValueMember = "Code";
        }

        /// <summary>
        /// Looks up by the compound key (IntNo, BegDate) and returns null when no period starts on
        /// that date.
        /// </summary>
        private DataRow FindPeriod(int begDate)
        {
            return _dsCustInt.Tables["InterestTbls"].Rows.Find(new object[] { _intNo, begDate });
        }

        /// <summary>
        /// Expects an eight-digit yyyymmdd value, e.g. 20010305 gives "03/05/2001".
        /// </summary>
        private static string DateText(int yyyymmdd)
        {
            string val = yyyymmdd.ToString();
            return val.Substring(4, 2) + "/" + val.Substring(6, 2) + "/" + val.Substring(0, 4);
        }

        /// <summary>
        /// Packs a date as yyyymmdd, e.g. 5 March 2001 gives 2001*10000 + 3*100 + 5 = 20010305.
        /// </summary>
        private static int DateValue(DateTime d)
        {
            return d.Year * 10000 + d.Month * 100 + d.Day;
        }

        /// <summary>
        /// Reads a rate box: a number from 0 to 999.9999 as the grid shows it (a box whose header is blank holds
        /// the stored value). Shows the message and returns false for an empty or invalid entry.
        /// </summary>
        private bool ReadRate(TextBox txt, Label lbl, out double rate)
        {
            // Parses with the invariant culture, so the decimal separator is '.'; both ends of the
            // range are accepted.
            if (!double.TryParse(txt.Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out rate) || rate < 0 || rate > 999.9999)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Please enter a valid " + lbl.Text + " rate between 0 and 999.9999.", "Invalid Rate", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txt.Focus();
                return false;
            }
            return true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            DataTable rates = _dsCustInt.Tables["InterestTbls"];
            int begDate = _begDate;
            DataRow row;

            // Deleting the earliest period finds no earlier one, so no EndDate is moved.
            if (_action == "D")
            {
                row = FindPeriod(begDate);
                // The period before the deleted one runs on to the deleted one's end date.
                DataRow[] before = rates.Select("IntNo = " + _intNo.ToString() + " AND BegDate < " + begDate.ToString(), "BegDate desc", DataViewRowState.CurrentRows);
                if (before.Length > 0)
                {
                    before[0]["EndDate"] = row["EndDate"];
                }
                // Only marks the row deleted; the save after this writes the change.
                row.Delete();
            }
            else
            {
                double under, lcu, over, gatt;
                // The checks stop at the first invalid box, so only one message is shown and no
                // row has been changed yet.
                if (!ReadRate(txtUnder, lblUnder, out under) || !ReadRate(txtLCU, lblLCU, out lcu) ||
                    !ReadRate(txtOver, lblOver, out over) || !ReadRate(txtGATT, lblGATT, out gatt))
                {
                    return;
                }

                if (_action == "A")
                {
                    DateTime start;
                    // The mask produces text such as "03/05/2001", and the exact-format parse
                    // rejects incomplete or impossible dates.
                    if (!DateTime.TryParseExact(txtBegDate.Text.Trim(), "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(this, "Please enter a valid Start Date (mm/dd/yyyy).", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtBegDate.Focus();
                        return;
                    }
                    begDate = DateValue(start);
                    // A period starting on the same date would duplicate the row key.
                    if (FindPeriod(begDate) != null)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(this, "An interest rate period already begins on this date.", "Duplicate", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtBegDate.Focus();
                        return;
                    }

                    // The new period ends the day before the next one begins (or where the one it splits ended),
                    // and the period it starts in now ends the day before it.
                    DataRow[] after = rates.Select("IntNo = " + _intNo.ToString() + " AND BegDate > " + begDate.ToString(), "BegDate", DataViewRowState.CurrentRows);
                    DataRow[] before = rates.Select("IntNo = " + _intNo.ToString() + " AND BegDate < " + begDate.ToString(), "BegDate desc", DataViewRowState.CurrentRows);
                    row = rates.NewRow();
                    row["IntNo"] = _intNo;
                    row["BegDate"] = begDate;
                    // Example: new start 20010315 with the next period beginning 20010701 gives
                    // EndDate 20010630; with no later period it takes the earlier period's
                    // EndDate, or 20991231 when the table has no periods.
                    row["EndDate"] = after.Length > 0 ? DateValue(DateTime.ParseExact(after[0]["BegDate"].ToString(), "yyyyMMdd", CultureInfo.InvariantCulture).AddDays(-1))
                                                      : (before.Length > 0 ? before[0]["EndDate"] : 20991231);
                    // This runs after the new row read before[0]["EndDate"]; reversing the order
                    // would give the new row the day-before value instead of the old end date.
                    // With start 20010315 the earlier period now ends 20010314.
                    if (before.Length > 0)
                    {
                        before[0]["EndDate"] = DateValue(start.AddDays(-1));
                    }
                }
                else
                {
                    // Edit changes the existing row found by the original start date; the date box
                    // cannot change it.
                    row = FindPeriod(begDate);
                }

                row["Est"] = chkEst.Checked ? 1 : 0;
                row["RUnder"] = under;
                row["RLCU"] = lcu;
                row["ROver"] = over;
                row["RGATT"] = gatt;
                // The combos are bound to the int Code column, so SelectedValue stores the chosen
                // code.
                row["CompCD"] = cmbCompUnder.SelectedValue;
                row["CompOP"] = cmbCompOver.SelectedValue;
                row["DaysCD"] = cmbDays.SelectedValue;
                // A new row stays Detached until added here; an edited row is already in the table
                // and is skipped.
                if (row.RowState == DataRowState.Detached)
                {
                    rates.Rows.Add(row);
                }
            }

            // The table's file date and time tell the sync which copy of a custom table is newer.
            DataRow decRow = _dsCustInt.Tables["DecIntTbls"].Rows.Find(_intNo);
            // Stored as yyyymmdd using the same packing as the period dates.
            decRow["IntFileDate"] = DateValue(DateTime.Now);
            // Stored as hours*100 + minutes, e.g. 14:05 gives 1405.
            decRow["IntFileTime"] = (DateTime.Now.Hour * 100) + DateTime.Now.Minute;

            int retVal;
            // NET writes only the two rate tables to JurIntEditFile; the other systems write
            // CustInt.VISF under sAppData and also save VersionControl, after stamping this
            // assembly's version into the field for DMI or INT in its first row.
            if (_SysVars.CallSys == CallIngSystem.NET)
            {
                retVal = vdbDataLayer.SaveVISFDataChanges(_SysVars.JurIntEditFile, ref _dsCustInt, new string[] { "DecIntTbls", "InterestTbls" });
            }
            else
            {
                if (_SysVars.CallSys == CallIngSystem.DMI)
                {
                    _SysVars.CustInt.VersionControl[0].DMI48 = _SysVars.ExecutingAssemblyVersion;
                }
                else if (_SysVars.CallSys == CallIngSystem.INT)
                {
                    _SysVars.CustInt.VersionControl[0].IntNet = _SysVars.ExecutingAssemblyVersion;
                }
                retVal = vdbDataLayer.SaveVISFDataChanges(_SysVars.sAppData + "\\CustInt.VISF", ref _dsCustInt, new string[] { "DecIntTbls", "InterestTbls", "VersionControl" });
            }

            // A non-zero return is shown as the error code; the form still closes, with Cancel as
            // its result, and the changed rows stay in the DataSet.
            bool success = retVal == 0;
            if (!success)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "An error occurred in saving the interest rates.  Please contact support with the following error code:  " + retVal.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if (RefreshGrid != null)
            {
                RefreshGrid(begDate, _action);
            }
            this.DialogResult = success ? DialogResult.OK : DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Rows change only inside the Save handler, so cancelling leaves the DataSet untouched.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #region Designer

        private Panel panel1;
        private Label lblBegDate;
        private MaskedTextBox txtBegDate;
        private Label lblUnder;
        private TextBox txtUnder;
        private Label lblLCU;
        private TextBox txtLCU;
        private Label lblOver;
        private TextBox txtOver;
        private Label lblGATT;
        private TextBox txtGATT;
        private CheckBox chkEst;
        private Label lblCompUnder;
        private ComboBox cmbCompUnder;
        private Label lblCompOver;
        private ComboBox cmbCompOver;
        private Label lblDays;
        private ComboBox cmbDays;
        private Button btnSave;
        private Button btnCancel;

        /// <summary>
        /// Label and input pairs are placed by array index, each 30 pixels lower; the first five
        /// inputs (date and rates) are 90 wide and the combos 220, and TabIndex follows the array
        /// order.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.lblBegDate = new Label();
            this.txtBegDate = new MaskedTextBox();
            this.lblUnder = new Label();
            this.txtUnder = new TextBox();
            this.lblLCU = new Label();
            this.txtLCU = new TextBox();
            this.lblOver = new Label();
            this.txtOver = new TextBox();
            this.lblGATT = new Label();
            this.txtGATT = new TextBox();
            this.chkEst = new CheckBox();
            this.lblCompUnder = new Label();
            this.cmbCompUnder = new ComboBox();
            this.lblCompOver = new Label();
            this.cmbCompOver = new ComboBox();
            this.lblDays = new Label();
            this.cmbDays = new ComboBox();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();

            Label[] labels = { lblBegDate, lblUnder, lblLCU, lblOver, lblGATT, lblCompUnder, lblCompOver, lblDays };
            string[] texts = { "Start Date", "Underpay", "LCU", "Overpay", "GATT", "Computation Method Underpay", "Computation Method Overpay", "Day Calculation" };
            Control[] inputs = { txtBegDate, txtUnder, txtLCU, txtOver, txtGATT, cmbCompUnder, cmbCompOver, cmbDays };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Location = new Point(10, 14 + i * 30);
                labels[i].Size = new Size(190, 20);
                labels[i].Text = texts[i];
                inputs[i].Location = new Point(205, 12 + i * 30);
                inputs[i].Size = new Size(i < 5 ? 90 : 220, 20);
                inputs[i].TabIndex = i;
                this.panel1.Controls.Add(labels[i]);
                this.panel1.Controls.Add(inputs[i]);
            }
            this.txtBegDate.Mask = "00/00/0000";
            this.cmbCompUnder.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCompOver.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDays.DropDownStyle = ComboBoxStyle.DropDownList;
            this.chkEst.Location = new Point(310, 42);
            this.chkEst.Size = new Size(110, 20);
            this.chkEst.Text = "Estimated";
            this.chkEst.TabIndex = 8;
            this.panel1.Controls.Add(this.chkEst);
            this.panel1.Location = new Point(5, 5);
            this.panel1.Size = new Size(440, 260);

            this.btnSave.Location = new Point(130, 275);
            this.btnSave.Size = new Size(85, 28);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnCancel.Location = new Point(235, 275);
            this.btnCancel.Size = new Size(85, 28);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(450, 315);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("Verdana", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IntRatesAddEdit";
            this.Load += new EventHandler(this.IntRatesAddEdit_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
