/*
 * A user control that collects transaction search criteria (amount and variance, sign, date range,
 * transaction codes and jurisdictions) and exposes them through read-only properties. The host
 * assigns JurSelect and TranCodeSelect, calls LoadControl to bind the two list boxes, and may then
 * call LoadLastSeach to restore an earlier search before reading the properties. Radio-button
 * handlers show, hide or enable the matching inputs. The list-box handlers rebuild _jurs and
 * _tranCodes on every selection change. ReloadParams is shared between the restore routine and the
 * amount handler so that restored values are not overwritten.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxdaRix;
using TypedDataSets;

namespace InterestNet
{
	public class SearchParametersCtrl : UserControl
	{
		List<int> _jurs;
		List<int> _tranCodes;
		SearchTxnData.JurSelectDataTable _jurSelect;
		SearchTxnData.TranCodeSelectDataTable _TranCodeSelect;

		/// <summary>
		/// True only while LoadLastSeach is writing controls; it stops rbAmtAll_CheckedChanged from
		/// zeroing the restored amount and variance.
		/// </summary>
		bool ReloadParams;

		private IContainer components;
		private Label lblHeading;
		private NumericTextBox ntbAmount;
		private NumericTextBox ntbWithin;
		private DMIDateBox dtbFrom;
		private DMIDateBox dtbTo;
		private CheckBox chkPositive;
		private CheckBox chkNegative;
		private Label lblSign;
		private Label lblAmt;
		private Label lblWithin;
		private Label lblDates;
		private Panel pnlAllDates;
		private RadioButton rbDateRange;
		private RadioButton rbAllDates;
		private Panel pnlDateRange;
		private Label lblToDT;
		private Label lblFrmDt;
		private CheckBox chkAdjOnly;
		private Panel pnlAllTranCode;
		private RadioButton rbSpcfyTrnCD;
		private RadioButton rbAllTrnCD;
		private Panel pnlAllJurs;
		private RadioButton rbSpcfyJurs;
		private RadioButton rbAllJurs;
		private Label lblTranSpc;
		private Label lblJurs;
		private ListBox lbTranCodes;
		private ListBox lbJurs;
		private Label lblSelectTrnCD;
		private Label lblSelectJurs;
		private Panel panel1;
		private RadioButton rbAmtSpcfy;
		private RadioButton rbAmtAll;
		private Label lblAmtAll;

		public SearchParametersCtrl()
		{
			InitializeComponent();
			TabForEnter2.ControlSet(this);
			_jurs = new List<int>();
			_tranCodes = new List<int>();
			ntbAmount.AllowNegitiveValues = true;
			ntbWithin.AllowNegitiveValues = true;
		}

		public SearchTxnData.JurSelectDataTable JurSelect
		{ get { return _jurSelect; } set { _jurSelect = value; } }
		public SearchTxnData.TranCodeSelectDataTable TranCodeSelect
		{ get { return _TranCodeSelect; } set { _TranCodeSelect = value; } }
		// returned values
		public double Amount { get { return ntbAmount.doubleValue; } }
		public double Variance { get { return ntbWithin.doubleValue; } }
		public bool Positve { get { return chkPositive.Checked; } }
		public bool Negitive { get { return chkNegative.Checked; } }
		public bool AllDates { get { return rbAllDates.Checked; } }
		/// <summary>
		/// Both dates are read as yyyymmdd integers whether or not All Dates is checked, so callers
		/// should check AllDates first.
		/// </summary>
		public int FromDate { get { return dtbFrom.IntDateYYYYMMDD; } }
		public int ToDate { get { return dtbTo.IntDateYYYYMMDD; } }
		public bool AdjustmentDateOnly { get { return chkAdjOnly.Checked; } }
		public bool AllTranCodes { get { return rbAllTrnCD.Checked; } }
		public bool AllJurisdictions { get { return rbAllJurs.Checked; } }
		/// <summary>
		/// These are live lists that change only on selection changes; choosing All does not clear
		/// them, so callers should check AllTranCodes or AllJurisdictions first.
		/// </summary>
		public List<int> TranCodes { get { return _tranCodes; } }
		public List<int> Jurs { get { return _jurs; } }

		public void LoadControl()
		{
			// Either table missing aborts before any binding, leaving the list boxes without a
			// DataSource.
			if (_jurSelect == null)
			{
				DMICustomMessageBox.DMIMessageBox.Show(this, "Jurisdiction table empty", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if (_TranCodeSelect == null)
			{
				DMICustomMessageBox.DMIMessageBox.Show(this, "Transaction Codes table empty", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			lbJurs.DataSource = _jurSelect;
			lbJurs.ValueMember = "JurCD";
			lbJurs.DisplayMember = "JurName";
			// Selects the row whose JurCD is 1; this raises lbJurs_SelectedIndexChanged, so _jurs
			// starts as that single code.
			lbJurs.SelectedValue = 1; //the value "1" is selected as a default
			lbTranCodes.DataSource = _TranCodeSelect;
			lbTranCodes.ValueMember = "TranCode";
			lbTranCodes.DisplayMember = "TranCodeDesc";

			ntbAmount.Visible = false;
			ntbWithin.Visible = false;
			lblAmt.Visible = false;
			lblWithin.Visible = false;
			ntbAmount.doubleValue = 0;
			// The same amount 0 and variance 999999999999 pair that rbAmtAll_CheckedChanged writes
			// when All is checked.
			ntbWithin.doubleValue = 999999999999;
		}

		public void LoadLastSeach(IntNetCtrls IC)
		{
			if (IC.SearchHolder != null)
			{
				ReloadParams = true;
				ntbAmount.doubleValue = IC.SearchHolder.Amount;
				ntbWithin.doubleValue = IC.SearchHolder.Variance;
				// Checking rbAmtSpcfy unchecks rbAmtAll in the same panel, which fires its
				// handler; ReloadParams is already true, so these restored values survive.
				if (ntbAmount.doubleValue != 0 && ntbWithin.doubleValue != 99999999999)
				{ rbAmtSpcfy.Checked = true; }
				chkPositive.Checked = IC.SearchHolder.Positve;
				chkNegative.Checked = IC.SearchHolder.Negitive;
				rbAllDates.Checked = IC.SearchHolder.AllDates;
				if (!rbAllDates.Checked)
				{
					rbDateRange.Checked = true;
					dtbFrom.IntDateYYYYMMDD = IC.SearchHolder.FromDate;
					dtbTo.IntDateYYYYMMDD = IC.SearchHolder.ToDate;
				}
				chkAdjOnly.Checked = IC.SearchHolder.AdjustmentDateOnly;
				rbAllTrnCD.Checked = IC.SearchHolder.AllTranCodes;
				if (!rbAllTrnCD.Checked)
				{
					rbSpcfyTrnCD.Checked = true;
				}
				rbAllJurs.Checked = IC.SearchHolder.AllJurisdictions;
				if (!rbAllJurs.Checked)
				{
					rbSpcfyJurs.Checked = true;
				}
				// set selected listbox values
				List<int> TranCds = IC.SearchHolder.TranCodes;
				if (rbSpcfyTrnCD.Checked)
				{
					lbTranCodes.ClearSelected();
					// Needs LoadControl to have bound the list boxes first; otherwise DataSource
					// is null here.
					SearchTxnData.TranCodeSelectDataTable tcsel = (SearchTxnData.TranCodeSelectDataTable)lbTranCodes.DataSource;
					for (int i = 0; i < tcsel.Count; i++)
					{
						if (TranCds.Contains(tcsel[i].TranCode))
						{
							// Each SetSelected raises lbTranCodes_SelectedIndexChanged, which
							// rebuilds _tranCodes, so the list matches the restored selection once
							// the loop ends.
							lbTranCodes.SetSelected(i, true);
						}
					}
				}
				List<int> Juris = IC.SearchHolder.Jurs;
				if (rbSpcfyJurs.Checked)
				{
					lbJurs.ClearSelected();
					SearchTxnData.JurSelectDataTable jursel = (SearchTxnData.JurSelectDataTable)lbJurs.DataSource;
					for (int i = 0; i < jursel.Count; i++)
					{
						if (Juris.Contains(jursel[i].JurCD))
						{
							lbJurs.SetSelected(i, true);
						}
					}
				}
				ReloadParams = false;
			}
		}

		/// <summary>
		/// CheckedChanged fires on both buttons of a pair, so each handler acts only when its own
		/// button becomes checked.
		/// </summary>
		private void rbAllDates_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbAllDates.Checked) { pnlDateRange.Enabled = false; }
		}

		private void rbDateRange_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbDateRange.Checked) { pnlDateRange.Enabled = true; }
		}

		private void rbAllTrnCD_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbAllTrnCD.Checked)
			{
				lblSelectTrnCD.Visible = false;
				lbTranCodes.Visible = false;
			}
		}

		private void rbSpcfyTrnCD_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbSpcfyTrnCD.Checked)
			{
				lblSelectTrnCD.Visible = true;
				lbTranCodes.Visible = true;
			}
		}

		private void rbAllJurs_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbAllJurs.Checked)
			{
				lblSelectJurs.Visible = false;
				lbJurs.Visible = false;
			}
		}

		private void rbSpcfyJurs_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbSpcfyJurs.Checked)
			{
				lblSelectJurs.Visible = true;
				lbJurs.Visible = true;
			}
		}

		private void lbTranCodes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebuilt from scratch on every change, so deselection is reflected too. List position
			// i is read as row i of _TranCodeSelect, which holds while the box is bound to that
			// table in row order.
			_tranCodes.Clear();
			if (lbTranCodes.SelectedItems.Count > 0)
			{
				for (int i = 0; i < lbTranCodes.SelectedIndices.Count; i++)
				{
					_tranCodes.Add(_TranCodeSelect[lbTranCodes.SelectedIndices[i]].TranCode);
				}
			}
		}

		private void lbJurs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			_jurs.Clear();
			if (lbJurs.SelectedItems.Count > 0)
			{
				for (int i = 0; i < lbJurs.SelectedIndices.Count; i++)
				{
					// Same index-to-row mapping as the transaction-code handler, using _jurSelect.
					_jurs.Add(_jurSelect[lbJurs.SelectedIndices[i]].JurCD);
				}
			}
		}

		private void SearchParametersCtrl_Load(object sender, System.EventArgs e)
		{
			ntbAmount.Focus();
		}

		private void rbAmtAll_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbAmtAll.Checked)
			{
				ntbAmount.Visible = false;
				ntbWithin.Visible = false;
				lblAmt.Visible = false;
				lblWithin.Visible = false;
				ntbAmount.doubleValue = 0;
				ntbWithin.doubleValue = 999999999999;
			}
			else
			{
				ntbAmount.Visible = true;
				ntbWithin.Visible = true;
				lblAmt.Visible = true;
				lblWithin.Visible = true;
				// When the user picks Specify, both fields reset to 0. During a restore,
				// ReloadParams keeps the loaded values.
				if (!ReloadParams)
				{
					ntbAmount.doubleValue = 0;
					ntbWithin.doubleValue = 0;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Starting state: All is chosen for amount, dates, codes and jurisdictions, both signs are
		/// checked, the date panel is disabled and the list boxes are hidden. rbAmtSpcfy has no
		/// handler, so only rbAmtAll's change event drives the amount fields.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblHeading = new Label();
			this.ntbAmount = new NumericTextBox();
			this.ntbWithin = new NumericTextBox();
			this.dtbFrom = new DMIDateBox();
			this.dtbTo = new DMIDateBox();
			this.chkPositive = new CheckBox();
			this.chkNegative = new CheckBox();
			this.lblSign = new Label();
			this.lblAmt = new Label();
			this.lblWithin = new Label();
			this.lblDates = new Label();
			this.pnlAllDates = new Panel();
			this.rbDateRange = new RadioButton();
			this.rbAllDates = new RadioButton();
			this.pnlDateRange = new Panel();
			this.lblToDT = new Label();
			this.lblFrmDt = new Label();
			this.chkAdjOnly = new CheckBox();
			this.pnlAllTranCode = new Panel();
			this.rbSpcfyTrnCD = new RadioButton();
			this.rbAllTrnCD = new RadioButton();
			this.pnlAllJurs = new Panel();
			this.rbSpcfyJurs = new RadioButton();
			this.rbAllJurs = new RadioButton();
			this.lblTranSpc = new Label();
			this.lblJurs = new Label();
			this.lbTranCodes = new ListBox();
			this.lbJurs = new ListBox();
			this.lblSelectTrnCD = new Label();
			this.lblSelectJurs = new Label();
			this.panel1 = new Panel();
			this.rbAmtSpcfy = new RadioButton();
			this.rbAmtAll = new RadioButton();
			this.lblAmtAll = new Label();
			this.pnlAllDates.SuspendLayout();
			this.pnlDateRange.SuspendLayout();
			this.pnlAllTranCode.SuspendLayout();
			this.pnlAllJurs.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblHeading
			// 
			this.lblHeading.AutoSize = true;
			this.lblHeading.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
			this.lblHeading.Location = new Point(15, 7);
			this.lblHeading.Name = "lblHeading";
			this.lblHeading.Size = new Size(118, 13);
			this.lblHeading.TabIndex = 0;
			this.lblHeading.Text = "Transaction Search";
			// 
			// ntbAmount
			// 
			this.ntbAmount.AllowNegitiveValues = true;
			this.ntbAmount.Currency = true;
			this.ntbAmount.CurrencySymbol = "";
			this.ntbAmount.DecimalPlaces = 2;
			this.ntbAmount.doubleValue = 0D;
			this.ntbAmount.ForeColor = SystemColors.WindowText;
			this.ntbAmount.Location = new Point(194, 40);
			this.ntbAmount.MaxLen = 21;
			this.ntbAmount.Name = "ntbAmount";
			this.ntbAmount.OldVal = null;
			this.ntbAmount.Percent = false;
			this.ntbAmount.Size = new Size(139, 20);
			this.ntbAmount.TabIndex = 1;
			this.ntbAmount.Text = "0.00";
			this.ntbAmount.TextAlign = HorizontalAlignment.Right;
			this.ntbAmount.ValueError = false;
			// 
			// ntbWithin
			// 
			this.ntbWithin.AllowNegitiveValues = true;
			this.ntbWithin.Currency = true;
			this.ntbWithin.CurrencySymbol = "";
			this.ntbWithin.DecimalPlaces = 2;
			this.ntbWithin.doubleValue = 0D;
			this.ntbWithin.ForeColor = SystemColors.WindowText;
			this.ntbWithin.Location = new Point(194, 61);
			this.ntbWithin.MaxLen = 21;
			this.ntbWithin.Name = "ntbWithin";
			this.ntbWithin.OldVal = null;
			this.ntbWithin.Percent = false;
			this.ntbWithin.Size = new Size(139, 20);
			this.ntbWithin.TabIndex = 2;
			this.ntbWithin.Text = "0.00";
			this.ntbWithin.TextAlign = HorizontalAlignment.Right;
			this.ntbWithin.ValueError = false;
			// 
			// dtbFrom
			// 
			this.dtbFrom.BeepOnError = false;
			this.dtbFrom.DmiBlankDateAllowed = true;
			this.dtbFrom.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
			this.dtbFrom.HidePromptOnLeave = false;
			this.dtbFrom.InsertKeyMode = InsertKeyMode.Insert;
			this.dtbFrom.IRSDate = true;
			this.dtbFrom.Location = new Point(10, 21);
			this.dtbFrom.Mask = "00/00/0000";
			this.dtbFrom.MaxLength = 10;
			this.dtbFrom.Name = "dtbFrom";
			this.dtbFrom.PeriodValue = false;
			this.dtbFrom.PromptChar = ' ';
			this.dtbFrom.Size = new Size(100, 20);
			this.dtbFrom.TabIndex = 6;
			this.dtbFrom.TextAlign = HorizontalAlignment.Center;
			this.dtbFrom.ValidatingType = null;
			// 
			// dtbTo
			// 
			this.dtbTo.BeepOnError = false;
			this.dtbTo.DmiBlankDateAllowed = true;
			this.dtbTo.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
			this.dtbTo.HidePromptOnLeave = false;
			this.dtbTo.InsertKeyMode = InsertKeyMode.Insert;
			this.dtbTo.IRSDate = true;
			this.dtbTo.Location = new Point(125, 21);
			this.dtbTo.Mask = "00/00/0000";
			this.dtbTo.MaxLength = 10;
			this.dtbTo.Name = "dtbTo";
			this.dtbTo.PeriodValue = false;
			this.dtbTo.PromptChar = ' ';
			this.dtbTo.Size = new Size(100, 20);
			this.dtbTo.TabIndex = 7;
			this.dtbTo.TextAlign = HorizontalAlignment.Center;
			this.dtbTo.ValidatingType = null;
			// 
			// chkPositive
			// 
			this.chkPositive.AutoSize = true;
			this.chkPositive.Checked = true;
			this.chkPositive.CheckState = CheckState.Checked;
			this.chkPositive.Location = new Point(110, 91);
			this.chkPositive.Name = "chkPositive";
			this.chkPositive.Size = new Size(63, 17);
			this.chkPositive.TabIndex = 3;
			this.chkPositive.Text = "Positive";
			this.chkPositive.UseVisualStyleBackColor = true;
			// 
			// chkNegative
			// 
			this.chkNegative.AutoSize = true;
			this.chkNegative.Checked = true;
			this.chkNegative.CheckState = CheckState.Checked;
			this.chkNegative.Location = new Point(180, 91);
			this.chkNegative.Name = "chkNegative";
			this.chkNegative.Size = new Size(69, 17);
			this.chkNegative.TabIndex = 4;
			this.chkNegative.Text = "Negative";
			this.chkNegative.UseVisualStyleBackColor = true;
			// 
			// lblSign
			// 
			this.lblSign.AutoSize = true;
			this.lblSign.Location = new Point(61, 92);
			this.lblSign.Name = "lblSign";
			this.lblSign.Size = new Size(28, 13);
			this.lblSign.TabIndex = 7;
			this.lblSign.Text = "Sign";
			// 
			// lblAmt
			// 
			this.lblAmt.AutoSize = true;
			this.lblAmt.Location = new Point(145, 43);
			this.lblAmt.Name = "lblAmt";
			this.lblAmt.Size = new Size(43, 13);
			this.lblAmt.TabIndex = 8;
			this.lblAmt.Text = "Amount";
			// 
			// lblWithin
			// 
			this.lblWithin.AutoSize = true;
			this.lblWithin.Location = new Point(145, 61);
			this.lblWithin.Name = "lblWithin";
			this.lblWithin.Size = new Size(37, 13);
			this.lblWithin.TabIndex = 9;
			this.lblWithin.Text = "Within";
			// 
			// lblDates
			// 
			this.lblDates.AutoSize = true;
			this.lblDates.Location = new Point(15, 114);
			this.lblDates.Name = "lblDates";
			this.lblDates.Size = new Size(35, 13);
			this.lblDates.TabIndex = 10;
			this.lblDates.Text = "Dates";
			// 
			// pnlAllDates
			// 
			this.pnlAllDates.BorderStyle = BorderStyle.Fixed3D;
			this.pnlAllDates.Controls.Add(this.rbDateRange);
			this.pnlAllDates.Controls.Add(this.rbAllDates);
			this.pnlAllDates.Location = new Point(64, 114);
			this.pnlAllDates.Name = "pnlAllDates";
			this.pnlAllDates.Size = new Size(117, 39);
			this.pnlAllDates.TabIndex = 5;
			// 
			// rbDateRange
			// 
			this.rbDateRange.AutoSize = true;
			this.rbDateRange.Location = new Point(3, 17);
			this.rbDateRange.Name = "rbDateRange";
			this.rbDateRange.Size = new Size(83, 17);
			this.rbDateRange.TabIndex = 1;
			this.rbDateRange.Text = "Date Range";
			this.rbDateRange.UseVisualStyleBackColor = true;
			this.rbDateRange.CheckedChanged += new System.EventHandler(this.rbDateRange_CheckedChanged);
			// 
			// rbAllDates
			// 
			this.rbAllDates.AutoSize = true;
			this.rbAllDates.Checked = true;
			this.rbAllDates.Location = new Point(3, 1);
			this.rbAllDates.Name = "rbAllDates";
			this.rbAllDates.Size = new Size(67, 17);
			this.rbAllDates.TabIndex = 0;
			this.rbAllDates.TabStop = true;
			this.rbAllDates.Text = "All Dates";
			this.rbAllDates.UseVisualStyleBackColor = true;
			this.rbAllDates.CheckedChanged += new System.EventHandler(this.rbAllDates_CheckedChanged);
			// 
			// pnlDateRange
			// 
			this.pnlDateRange.Controls.Add(this.lblToDT);
			this.pnlDateRange.Controls.Add(this.lblFrmDt);
			this.pnlDateRange.Controls.Add(this.chkAdjOnly);
			this.pnlDateRange.Controls.Add(this.dtbFrom);
			this.pnlDateRange.Controls.Add(this.dtbTo);
			this.pnlDateRange.Enabled = false;
			this.pnlDateRange.Location = new Point(18, 159);
			this.pnlDateRange.Name = "pnlDateRange";
			this.pnlDateRange.Size = new Size(249, 63);
			this.pnlDateRange.TabIndex = 6;
			// 
			// lblToDT
			// 
			this.lblToDT.AutoSize = true;
			this.lblToDT.Location = new Point(115, 3);
			this.lblToDT.Name = "lblToDT";
			this.lblToDT.Size = new Size(46, 13);
			this.lblToDT.TabIndex = 9;
			this.lblToDT.Text = "To Date";
			// 
			// lblFrmDt
			// 
			this.lblFrmDt.AutoSize = true;
			this.lblFrmDt.Location = new Point(-1, 3);
			this.lblFrmDt.Name = "lblFrmDt";
			this.lblFrmDt.Size = new Size(56, 13);
			this.lblFrmDt.TabIndex = 8;
			this.lblFrmDt.Text = "From Date";
			// 
			// chkAdjOnly
			// 
			this.chkAdjOnly.AutoSize = true;
			this.chkAdjOnly.Location = new Point(3, 45);
			this.chkAdjOnly.Name = "chkAdjOnly";
			this.chkAdjOnly.Size = new Size(241, 17);
			this.chkAdjOnly.TabIndex = 8;
			this.chkAdjOnly.Text = "Just consider Adjustment Date in Date Range";
			this.chkAdjOnly.UseVisualStyleBackColor = true;
			// 
			// pnlAllTranCode
			// 
			this.pnlAllTranCode.BorderStyle = BorderStyle.Fixed3D;
			this.pnlAllTranCode.Controls.Add(this.rbSpcfyTrnCD);
			this.pnlAllTranCode.Controls.Add(this.rbAllTrnCD);
			this.pnlAllTranCode.Location = new Point(408, 40);
			this.pnlAllTranCode.Name = "pnlAllTranCode";
			this.pnlAllTranCode.Size = new Size(70, 41);
			this.pnlAllTranCode.TabIndex = 7;
			// 
			// rbSpcfyTrnCD
			// 
			this.rbSpcfyTrnCD.AutoSize = true;
			this.rbSpcfyTrnCD.Location = new Point(3, 20);
			this.rbSpcfyTrnCD.Name = "rbSpcfyTrnCD";
			this.rbSpcfyTrnCD.Size = new Size(60, 17);
			this.rbSpcfyTrnCD.TabIndex = 1;
			this.rbSpcfyTrnCD.Text = "Specify";
			this.rbSpcfyTrnCD.UseVisualStyleBackColor = true;
			this.rbSpcfyTrnCD.CheckedChanged += new System.EventHandler(this.rbSpcfyTrnCD_CheckedChanged);
			// 
			// rbAllTrnCD
			// 
			this.rbAllTrnCD.AutoSize = true;
			this.rbAllTrnCD.Checked = true;
			this.rbAllTrnCD.Location = new Point(3, 2);
			this.rbAllTrnCD.Name = "rbAllTrnCD";
			this.rbAllTrnCD.Size = new Size(36, 17);
			this.rbAllTrnCD.TabIndex = 0;
			this.rbAllTrnCD.TabStop = true;
			this.rbAllTrnCD.Text = "All";
			this.rbAllTrnCD.UseVisualStyleBackColor = true;
			this.rbAllTrnCD.CheckedChanged += new System.EventHandler(this.rbAllTrnCD_CheckedChanged);
			// 
			// pnlAllJurs
			// 
			this.pnlAllJurs.BorderStyle = BorderStyle.Fixed3D;
			this.pnlAllJurs.Controls.Add(this.rbSpcfyJurs);
			this.pnlAllJurs.Controls.Add(this.rbAllJurs);
			this.pnlAllJurs.Location = new Point(408, 174);
			this.pnlAllJurs.Name = "pnlAllJurs";
			this.pnlAllJurs.Size = new Size(70, 43);
			this.pnlAllJurs.TabIndex = 11;
			// 
			// rbSpcfyJurs
			// 
			this.rbSpcfyJurs.AutoSize = true;
			this.rbSpcfyJurs.Location = new Point(3, 21);
			this.rbSpcfyJurs.Name = "rbSpcfyJurs";
			this.rbSpcfyJurs.Size = new Size(60, 17);
			this.rbSpcfyJurs.TabIndex = 1;
			this.rbSpcfyJurs.Text = "Specify";
			this.rbSpcfyJurs.UseVisualStyleBackColor = true;
			this.rbSpcfyJurs.CheckedChanged += new System.EventHandler(this.rbSpcfyJurs_CheckedChanged);
			// 
			// rbAllJurs
			// 
			this.rbAllJurs.AutoSize = true;
			this.rbAllJurs.Checked = true;
			this.rbAllJurs.Location = new Point(3, 3);
			this.rbAllJurs.Name = "rbAllJurs";
			this.rbAllJurs.Size = new Size(36, 17);
			this.rbAllJurs.TabIndex = 0;
			this.rbAllJurs.TabStop = true;
			this.rbAllJurs.Text = "All";
			this.rbAllJurs.UseVisualStyleBackColor = true;
			this.rbAllJurs.CheckedChanged += new System.EventHandler(this.rbAllJurs_CheckedChanged);
			// 
			// lblTranSpc
			// 
			this.lblTranSpc.Location = new Point(338, 40);
			this.lblTranSpc.Name = "lblTranSpc";
			this.lblTranSpc.Size = new Size(63, 36);
			this.lblTranSpc.TabIndex = 13;
			this.lblTranSpc.Text = "Transaction Codes";
			this.lblTranSpc.TextAlign = ContentAlignment.MiddleRight;
			// 
			// lblJurs
			// 
			this.lblJurs.AutoSize = true;
			this.lblJurs.Location = new Point(336, 178);
			this.lblJurs.Name = "lblJurs";
			this.lblJurs.Size = new Size(64, 13);
			this.lblJurs.TabIndex = 15;
			this.lblJurs.Text = "Jurisdictions";
			// 
			// lbTranCodes
			// 
			this.lbTranCodes.FormattingEnabled = true;
			this.lbTranCodes.Location = new Point(484, 40);
			this.lbTranCodes.Name = "lbTranCodes";
			this.lbTranCodes.SelectionMode = SelectionMode.MultiExtended;
			this.lbTranCodes.Size = new Size(232, 108);
			this.lbTranCodes.TabIndex = 10;
			this.lbTranCodes.Visible = false;
			this.lbTranCodes.SelectedIndexChanged += new System.EventHandler(this.lbTranCodes_SelectedIndexChanged);
			// 
			// lbJurs
			// 
			this.lbJurs.FormattingEnabled = true;
			this.lbJurs.Location = new Point(484, 176);
			this.lbJurs.Name = "lbJurs";
			this.lbJurs.SelectionMode = SelectionMode.MultiExtended;
			this.lbJurs.Size = new Size(81, 43);
			this.lbJurs.TabIndex = 12;
			this.lbJurs.Visible = false;
			this.lbJurs.SelectedIndexChanged += new System.EventHandler(this.lbJurs_SelectedIndexChanged);
			// 
			// lblSelectTrnCD
			// 
			this.lblSelectTrnCD.AutoSize = true;
			this.lblSelectTrnCD.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
			this.lblSelectTrnCD.Location = new Point(481, 23);
			this.lblSelectTrnCD.Name = "lblSelectTrnCD";
			this.lblSelectTrnCD.Size = new Size(135, 13);
			this.lblSelectTrnCD.TabIndex = 19;
			this.lblSelectTrnCD.Text = "Select Transaction Code(s)";
			this.lblSelectTrnCD.Visible = false;
			// 
			// lblSelectJurs
			// 
			this.lblSelectJurs.AutoSize = true;
			this.lblSelectJurs.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
			this.lblSelectJurs.Location = new Point(481, 160);
			this.lblSelectJurs.Name = "lblSelectJurs";
			this.lblSelectJurs.Size = new Size(103, 13);
			this.lblSelectJurs.TabIndex = 20;
			this.lblSelectJurs.Text = "Select Jurisdiction(s)";
			this.lblSelectJurs.Visible = false;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.rbAmtSpcfy);
			this.panel1.Controls.Add(this.rbAmtAll);
			this.panel1.Location = new Point(64, 43);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(70, 41);
			this.panel1.TabIndex = 0;
			// 
			// rbAmtSpcfy
			// 
			this.rbAmtSpcfy.AutoSize = true;
			this.rbAmtSpcfy.Location = new Point(3, 20);
			this.rbAmtSpcfy.Name = "rbAmtSpcfy";
			this.rbAmtSpcfy.Size = new Size(60, 17);
			this.rbAmtSpcfy.TabIndex = 1;
			this.rbAmtSpcfy.Text = "Specify";
			this.rbAmtSpcfy.UseVisualStyleBackColor = true;
			// 
			// rbAmtAll
			// 
			this.rbAmtAll.AutoSize = true;
			this.rbAmtAll.Checked = true;
			this.rbAmtAll.Location = new Point(3, 2);
			this.rbAmtAll.Name = "rbAmtAll";
			this.rbAmtAll.Size = new Size(36, 17);
			this.rbAmtAll.TabIndex = 0;
			this.rbAmtAll.TabStop = true;
			this.rbAmtAll.Text = "All";
			this.rbAmtAll.UseVisualStyleBackColor = true;
			this.rbAmtAll.CheckedChanged += new System.EventHandler(this.rbAmtAll_CheckedChanged);
			// 
			// lblAmtAll
			// 
			this.lblAmtAll.AutoSize = true;
			this.lblAmtAll.Location = new Point(17, 49);
			this.lblAmtAll.Name = "lblAmtAll";
			this.lblAmtAll.Size = new Size(43, 13);
			this.lblAmtAll.TabIndex = 22;
			this.lblAmtAll.Text = "Amount";
			// 
			// SearchParametersCtrl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.lblAmtAll);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lblSelectJurs);
			this.Controls.Add(this.lblSelectTrnCD);
			this.Controls.Add(this.lbJurs);
			this.Controls.Add(this.lbTranCodes);
			this.Controls.Add(this.lblJurs);
			this.Controls.Add(this.lblTranSpc);
			this.Controls.Add(this.pnlAllJurs);
			this.Controls.Add(this.pnlAllTranCode);
			this.Controls.Add(this.pnlDateRange);
			this.Controls.Add(this.pnlAllDates);
			this.Controls.Add(this.lblDates);
			this.Controls.Add(this.lblWithin);
			this.Controls.Add(this.lblAmt);
			this.Controls.Add(this.lblSign);
			this.Controls.Add(this.chkNegative);
			this.Controls.Add(this.chkPositive);
			this.Controls.Add(this.ntbWithin);
			this.Controls.Add(this.ntbAmount);
			this.Controls.Add(this.lblHeading);
			this.Name = "SearchParametersCtrl";
			this.Size = new Size(731, 229);
			this.Load += new System.EventHandler(this.SearchParametersCtrl_Load);
			this.pnlAllDates.ResumeLayout(false);
			this.pnlAllDates.PerformLayout();
			this.pnlDateRange.ResumeLayout(false);
			this.pnlDateRange.PerformLayout();
			this.pnlAllTranCode.ResumeLayout(false);
			this.pnlAllTranCode.PerformLayout();
			this.pnlAllJurs.ResumeLayout(false);
			this.pnlAllJurs.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
