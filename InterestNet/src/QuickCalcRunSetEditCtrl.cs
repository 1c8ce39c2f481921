/*
 * Adds, edits or copies one quick calc run set header row and, when copying, can duplicate the
 * source's detail rows. The host sets Mode, ModuleRow, QCTable, QuckCalcNo and the run values
 * before Load, which fills the list box and combo boxes and copies either the module row or the
 * stored header row into the controls. Only after that does Load attach DataHasChanged to the
 * inputs, and DataHasChanged keeps dependent controls enabled or visible as the user edits. Save
 * copies the controls into a header row through UpdateQChdrRow, checks that it is unique in
 * QCTable, adds it when it is new, and raises SaveRunSet and then Close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Globalization;

using IxdaRix;
using DMICustomMessageBox;
using InterestNetSingleton;

namespace InterestNet
{
	/// <summary>
	/// Quick Calc Run Set Add/Edit/Copy System Control (MDI child only)
	/// </summary>
	public partial class QuickCalcRunSetEditCtrl : UserControl
	{
		/// <summary>
		/// The host subscribes to these events; they are raised directly, with no null check, by
		/// save, cancel and validation.
		/// </summary>
		public delegate void SaveRunSetDlgt();
		public delegate void CloseDlgt();
		public delegate void CancelExitDlgt(UserControl ctrl);

		public event SaveRunSetDlgt SaveRunSet;
		public event CloseDlgt Close;
		public event CancelExitDlgt CancelExit;

		/// <summary>
		/// Set on any edit and in Add and Copy modes from the start;
		/// QuickCalcRunSetEditCtrl_Validating reads it to ask whether to save, and a successful
		/// save or cancel clears it.
		/// </summary>
		private bool _dataChanged;

		private TypedDataSets.dsModule.ModuleRow _modrow;
		/// <summary>
		/// _qcrow is the row being written, either new or the stored row in Edit mode;
		/// _qchdrCopyrow is the source row and is set only in Copy mode.
		/// </summary>
		private TypedDataSets.dsQuickCalc.QuickCalcsHdrRow _qcrow, _qchdrCopyrow;

		private TypedDataSets.dsQuickCalc.QuickCalcsHdrDataTable _qcTbl;

		private QCRunSetEditMode _mode;
		private InterestNetSingleton.IntNetAppObj _ind;
		private int _runToDate;
		private int _runMeth, _qcNo;
		private IntNetCtrls _IC;

		/// <summary>
		/// Sycstem Control Constructor
		/// </summary>
		/// <param name="IC">Container Form Object</param>
		public QuickCalcRunSetEditCtrl(IntNetCtrls IC)
		{
			InitializeComponent();

			ButtonIconsizer.SizeIcons(this);

			TabForEnter2.ControlSet(this);

            ToolTip tt = new ToolTip();
            tt.SetToolTip(btnSave, "Save changes and close");
			tt.SetToolTip(btnCancel,"Cancel changes and close");

			// _qcTbl starts as an empty table; the host's QCTable value replaces it before Load
			// searches it by key.
			_ind = InterestNetSingleton.IntNetAppObj.Instance;
			_qcTbl = new TypedDataSets.dsQuickCalc.QuickCalcsHdrDataTable();
			_IC = IC;
		}

		/// <summary>
		/// Read/Write property to hold the RunToDate
		/// </summary>
		[System.ComponentModel.Category("Appearance"),
				Description("Holds the to RunDate")]	
		public int RunToDate
		{
			set
			{
				_runToDate = value;
			}
			get
			{
				return _runToDate;
			}
		}

		/// <summary>
		/// Read/Write property to hold the Run Method
		/// </summary>
		[System.ComponentModel.Category("Appearance"),
				Description("Holds the Run Method")]	
		public int RunMeth
		{
			set
			{
				_runMeth = value;
			}
			get
			{
				return _runMeth;
			}
		}

		/// <summary>
		/// Read/Write property to hold the QC Header Table
		/// </summary>
		[System.ComponentModel.Category("Appearance"),
				Description("Holds the QC Header Table")]	
		public TypedDataSets.dsQuickCalc.QuickCalcsHdrDataTable QCTable
		{
			set
			{
				_qcTbl = value;
			}
			get
			{
				return _qcTbl;
			}
		}

		/// <summary>
		/// Read/Write property to hold the Module Row (of the current module)
		/// </summary>
		[System.ComponentModel.Category("Appearance"),
				Description("Holds the Module Row")]	
		public TypedDataSets.dsModule.ModuleRow ModuleRow
		{
			set
			{
				_modrow = value;
			}
			get
			{
				return _modrow;
			}
		}

		/// <summary>
		/// Read/Write property to hold the Quick Calc No (Edit Mode)
		/// </summary>
		[System.ComponentModel.Category("Appearance"),
				Description("Holds QC No")]	
		public int QuckCalcNo
		{
			set
			{
				_qcNo = value;
			}
			get
			{
				return _qcNo;
			}
		}

		/// <summary>
		/// Read/Write property to hold the mode combo: QCRunSetEditMode.Add/Edit/Copy
		/// </summary>
		[System.ComponentModel.Category("Appearance"),
				Description("Holds the current mode")]	
		public QCRunSetEditMode Mode
		{
			set
			{
				_mode = value;
			}
			get
			{
				return _mode;
			}
		}

		/// <summary>
		/// Quick Calc Run Set Add/Edit/Copy Load Event
		/// </summary>
		/// <param name="sender">Object that sent the event</param>
		/// <param name="e">Contains Event data</param>
		private void QuickCalcRunSetEditCtrl_Load(object sender, System.EventArgs e)
		{
		
			// Both data sources must be bound before any SelectedValue below is set, or those
			// assignments would have no items to match.
			LoadIssueList();
			LoadMeths();

			btnSave.Enabled = false;
			
			// In Add mode the GATT and LCU values come from the module row and both group boxes
			// stay disabled until Override is chosen.
			if(_mode == QCRunSetEditMode.Add)
			{
				_qcrow = _qcTbl.NewQuickCalcsHdrRow();
				rbAnal.Checked = true;
				lblIssDesc.Text = "Issues";
				rbOpen.Checked = true;
				rbUseModSet.Checked = true;
				gbGATT.Enabled = false;
				gbLCU.Enabled = false;

				txtDesc.Visible = false;

				cbGattOn.Checked = (_modrow.GattOn == 1);
				cbHotOn.Checked = (_modrow.HotOn == 1);
				ddbGattDt.IntDateYYYYMMDD = _modrow.GattDT;
				ntbGATTAmt.Text = _modrow.GattAmount.ToString("#,#.00");
				ddbHotDt.IntDateYYYYMMDD = _modrow.HotDT;
				ntbHotAmt.Text = _modrow.HotAmount.ToString("#,#.00");
				cbResetHot.Checked = (_modrow.ResetHot == 1);
				if(cbResetHot.Checked)
				{
					ddbHot2Dt.IntDateYYYYMMDD = _modrow.Hot2DT;
					lblHot2Dt.Visible = true;
					ddbHot2Dt.Visible = true;
				}
				else 
				{
					ddbHot2Dt.IntDateYYYYMMDD = 0;
					lblHot2Dt.Visible = false;
					ddbHot2Dt.Visible = false;
				}
				// Combo values are matched against the MethNo column bound in LoadMeths.
				cmbGattMeth.SelectedValue = _modrow.GattMeth;
				cmbHotMeth.SelectedValue = _modrow.HotMeth;

				// Issue numbers 2 and 3 disable the open/closed choice; the same check appears in
				// Copy, Edit and DataHasChanged, so a change to that rule must be made in all four
				// places.
				if(rbAnal.Checked)
				{
					if((int)lbIssues.SelectedValue == 3 || (int)lbIssues.SelectedValue == 2)
					{
						pnlOpnCls.Enabled = false;
					}
					else 
					{
						pnlOpnCls.Enabled = true;
					}
				}

				// A new row counts as changed at once, so Save is enabled and leaving the control
				// asks whether to save.
				btnSave.Enabled = true;
				_dataChanged = true;
			}
			else if(_mode == QCRunSetEditMode.Copy)
			{
				// The source row comes from QCTable by module number and QuckCalcNo; a fresh row
				// receives the copied values later in UpdateQChdrRow.
				_qchdrCopyrow = _qcTbl.FindByModNoQCNo(_modrow.ModNo,_qcNo);
				_qcrow = _qcTbl.NewQuickCalcsHdrRow();
				rbAnal.Checked = (_qchdrCopyrow.IssType == 1);
				rbOther.Checked = (_qchdrCopyrow.IssType == 2);
				rbOpen.Checked = (_qchdrCopyrow.IssOpen == 1);
				rbClosed.Checked = (_qchdrCopyrow.IssOpen == 0);
				// Setting these raises rbUseModSet_CheckedChanged, wired by the designer, which
				// enables or disables both group boxes.
				rbUseModSet.Checked = (_qchdrCopyrow.OverHG == 0);
				rbOvrrdModSet.Checked = (_qchdrCopyrow.OverHG == 1);
				lblIssDesc.Text = (rbAnal.Checked) ? "Issues" : "Description";

				lbIssues.Visible = rbAnal.Checked;
				txtDesc.Visible = rbOther.Checked;

				if(lbIssues.Visible)
				{
					lbIssues.SelectedValue = _qchdrCopyrow.IssNo;
				}
				else 
				{
					txtDesc.Text = _qchdrCopyrow.RunSetDesc;
				}

				pnlOpnCls.Visible = rbAnal.Checked;
				lblStatute.Visible = rbAnal.Checked;

				// With Override chosen the stored row's GATT and LCU values are shown; otherwise
				// the module's are shown, so switching the choice later does not reload the other
				// source.
				if(rbOvrrdModSet.Checked)
				{
					cbGattOn.Checked = (_qchdrCopyrow.GattOn == 1);
					cbHotOn.Checked = (_qchdrCopyrow.HotOn == 1);
					ddbGattDt.IntDateYYYYMMDD = _qchdrCopyrow.GattDT;
					ntbGATTAmt.Text = _qchdrCopyrow.GattAmount.ToString("#,#.00");
					ddbHotDt.IntDateYYYYMMDD = _qchdrCopyrow.HotDT;
					ntbHotAmt.Text = _qchdrCopyrow.HotAmount.ToString("#,#.00");
					cbResetHot.Checked = (_qchdrCopyrow.ResetHot == 1);
					if(cbResetHot.Checked)
					{
						ddbHot2Dt.IntDateYYYYMMDD = _qchdrCopyrow.Hot2DT;
						ddbHot2Dt.Visible = true;
						lblHot2Dt.Visible = true;
					}
					else 
					{
						ddbHot2Dt.IntDateYYYYMMDD = 0;
						ddbHot2Dt.Visible = false;
						lblHot2Dt.Visible = false;
					}
					cmbGattMeth.SelectedValue = _qchdrCopyrow.GattMeth;
					cmbHotMeth.SelectedValue = _qchdrCopyrow.HotMeth;
					// These calls run after all values are set, because each one reads checkbox,
					// date or method values to decide what is enabled.
					cbGATTChanged();
					cbLCUChanged();
					cbResetLCUChanged();
				}
				else 
				{
					cbGattOn.Checked = (_modrow.GattOn == 1);
					cbHotOn.Checked = (_modrow.HotOn == 1);
					ddbGattDt.IntDateYYYYMMDD = _modrow.GattDT;
					ntbGATTAmt.Text = _modrow.GattAmount.ToString("#,#.00");
					ddbHotDt.IntDateYYYYMMDD = _modrow.HotDT;
					ntbHotAmt.Text = _modrow.HotAmount.ToString("#,#.00");
					cbResetHot.Checked = (_modrow.ResetHot == 1);
					if(cbResetHot.Checked)
					{
						ddbHot2Dt.IntDateYYYYMMDD = _modrow.Hot2DT;
						ddbHot2Dt.Visible = true;
						lblHot2Dt.Visible = true;
					}
					else 
					{
						ddbHot2Dt.IntDateYYYYMMDD = 0;
						ddbHot2Dt.Visible = false;
						lblHot2Dt.Visible = false;
					}
					cmbGattMeth.SelectedValue = _modrow.GattMeth;
					cmbHotMeth.SelectedValue = _modrow.HotMeth;
					cbGATTChanged();
					cbLCUChanged();
					cbResetLCUChanged();
				}

				if(rbAnal.Checked)
				{
					if((int)lbIssues.SelectedValue == 3 || (int)lbIssues.SelectedValue == 2)
					{
						pnlOpnCls.Enabled = false;
					}
					else 
					{
						pnlOpnCls.Enabled = true;
					}
				}

				btnSave.Enabled = true;
				_dataChanged = true;

			}
			else if(_mode == QCRunSetEditMode.Edit)
			{
				// Edit changes the found row in place; unlike Add and Copy, Save stays disabled
				// until the user changes something.
				_qcrow = _qcTbl.FindByModNoQCNo(_modrow.ModNo,_qcNo);
				rbAnal.Checked = (_qcrow.IssType == 1);
				rbOther.Checked = (_qcrow.IssType == 2);
				rbOpen.Checked = (_qcrow.IssOpen == 1);
				rbClosed.Checked = (_qcrow.IssOpen == 0);
				rbUseModSet.Checked = (_qcrow.OverHG == 0);
				rbOvrrdModSet.Checked = (_qcrow.OverHG == 1);
				lblIssDesc.Text = (rbAnal.Checked) ? "Issues" : "Description";
				lbIssues.Visible = rbAnal.Checked;
				txtDesc.Visible = rbOther.Checked;

				if(lbIssues.Visible)
				{
					lbIssues.SelectedValue = _qcrow.IssNo;
				}
				else
				{
					txtDesc.Text =_qcrow.RunSetDesc;
				}

				pnlOpnCls.Visible = rbAnal.Checked;
				lblStatute.Visible = rbAnal.Checked;
				
				if(rbOvrrdModSet.Checked)
				{
					cbGattOn.Checked = (_qcrow.GattOn == 1);
					cbHotOn.Checked = (_qcrow.HotOn == 1);
					ddbGattDt.IntDateYYYYMMDD = _qcrow.GattDT;
					ntbGATTAmt.Text = _qcrow.GattAmount.ToString("#,#.00");
					ddbHotDt.IntDateYYYYMMDD = _qcrow.HotDT;
					ntbHotAmt.Text = _qcrow.HotAmount.ToString("#,#.00");
					cbResetHot.Checked = (_qcrow.ResetHot == 1);
					if(cbResetHot.Checked)
					{
						ddbHot2Dt.IntDateYYYYMMDD = _qcrow.Hot2DT;
						ddbHot2Dt.Visible = true;
						lblHot2Dt.Visible = true;
					}
					else 
					{
						ddbHot2Dt.IntDateYYYYMMDD = 0;
						ddbHot2Dt.Visible = false;
						lblHot2Dt.Visible = false;
					}
					cmbGattMeth.SelectedValue = _qcrow.GattMeth;
					cmbHotMeth.SelectedValue = _qcrow.HotMeth;
					cbGATTChanged();
					cbLCUChanged();
					cbResetLCUChanged();
				}
				else 
				{
					cbGattOn.Checked = (_modrow.GattOn == 1);
					cbHotOn.Checked = (_modrow.HotOn == 1);
					ddbGattDt.IntDateYYYYMMDD = _modrow.GattDT;
					ntbGATTAmt.Text = _modrow.GattAmount.ToString("#,#.00");
					ddbHotDt.IntDateYYYYMMDD = _modrow.HotDT;
					ntbHotAmt.Text = _modrow.HotAmount.ToString("#,#.00");
					cbResetHot.Checked = (_modrow.ResetHot == 1);
					if(cbResetHot.Checked)
					{
						ddbHot2Dt.IntDateYYYYMMDD = _modrow.Hot2DT;
						ddbHot2Dt.Visible = true;
						lblHot2Dt.Visible = true;
					}
					else 
					{
						ddbHot2Dt.IntDateYYYYMMDD = 0;
						ddbHot2Dt.Visible = false;
						lblHot2Dt.Visible = false;
					}
					cmbGattMeth.SelectedValue = _modrow.GattMeth;
					cmbHotMeth.SelectedValue = _modrow.HotMeth;
					cbGATTChanged();
					cbLCUChanged();
					cbResetLCUChanged();
				}

				if(rbAnal.Checked)
				{
					if((int)lbIssues.SelectedValue == 3 || (int)lbIssues.SelectedValue == 2)
					{
						pnlOpnCls.Enabled = false;
					}
					else 
					{
						pnlOpnCls.Enabled = true;
					}
				}

			}
			
			// Handlers are attached only now so that filling the controls above does not run
			// DataHasChanged; date boxes reach it through their DmiInvalidDate handlers instead.
			rbAnal.CheckedChanged += new System.EventHandler(DataHasChanged);
			rbOther.CheckedChanged += new System.EventHandler(DataHasChanged);
			rbOpen.CheckedChanged += new System.EventHandler(DataHasChanged);
			rbClosed.CheckedChanged += new System.EventHandler(DataHasChanged);
			rbOvrrdModSet.CheckedChanged += new System.EventHandler(DataHasChanged);
			rbUseModSet.CheckedChanged += new System.EventHandler(DataHasChanged);
			cbGattOn.CheckedChanged += new System.EventHandler(DataHasChanged);
			cbHotOn.CheckedChanged += new System.EventHandler(DataHasChanged);
			txtDesc.TextChanged += new System.EventHandler(DataHasChanged);
			lbIssues.SelectedValueChanged += new System.EventHandler(DataHasChanged);
			cmbGattMeth.SelectedValueChanged += new System.EventHandler(DataHasChanged);
			ntbGATTAmt.TextChanged += new System.EventHandler(DataHasChanged);
			ntbHotAmt.TextChanged += new System.EventHandler(DataHasChanged);
			cmbHotMeth.SelectedValueChanged += new System.EventHandler(DataHasChanged);
			cbResetHot.CheckedChanged += new System.EventHandler(DataHasChanged);
		}

		/// <summary>
		/// Control setup for data changed events
		/// </summary>
		/// <param name="sender">Object that sent the event</param>
		/// <param name="e">Contains Event data</param>
		private void DataHasChanged(object sender, System.EventArgs e)
		{
			// Any change enables Save, then the sender picks which dependent controls are
			// refreshed; matching is by control Name, so renaming a control silently stops its
			// refresh.
			btnSave.Enabled = true;
			_dataChanged = true;

			if(sender is RadioButton)
			{
				RadioButton cb = (RadioButton)sender;
				// Switching issue type swaps the issues list for the description box and shows the
				// statute panel only for Analysis.
				if(cb.Name == "rbAnal" || cb.Name == "rbOther")
				{
					lblIssDesc.Text = (rbAnal.Checked) ? "Issues" : "Description";
					lbIssues.Visible = rbAnal.Checked;
					txtDesc.Visible = rbOther.Checked;
					pnlOpnCls.Visible = rbAnal.Checked;
					lblStatute.Visible = rbAnal.Checked;
					if((int)lbIssues.SelectedValue == 3 || (int)lbIssues.SelectedValue == 2)
					{
						pnlOpnCls.Enabled = false;
					}
					else 
					{
						pnlOpnCls.Enabled = true;
					}
				}
				else if(cb.Name == "rbOvrrdModSet" || cb.Name == "rbUseModSet")
				{
					gbGATT.Enabled = rbOvrrdModSet.Checked;
					if(gbGATT.Enabled)
					{
						cbGATTChanged();
					}
					gbLCU.Enabled = rbOvrrdModSet.Checked;
					if(gbLCU.Enabled)
					{
						cbLCUChanged();
					}
				}
			}
			else if(sender is CheckBox)
			{
				CheckBox cb = (CheckBox)sender;
				if(cb.Name == "cbGattOn")
				{
					cbGATTChanged();
				}
				else if(cb.Name == "cbHotOn")
				{
					cbLCUChanged();
				}
				else if(cb.Name == "cbResetHot")
				{
					cbResetLCUChanged();
				}
			}
			else if(sender is IxdaRix.DMIDateBox)
			{
				IxdaRix.DMIDateBox db = (IxdaRix.DMIDateBox)sender;
				if(db.Name == "ddbHotDt")
				{
					cbLCUChanged();
				}
			}
			else if(sender is ListBox)
			{
				if((int)lbIssues.SelectedValue == 3 || (int)lbIssues.SelectedValue == 2)
				{
					pnlOpnCls.Enabled = false;
				}
				else 
				{
					pnlOpnCls.Enabled = true;
				}
			}

		}

		/// <summary>
		/// Control setup for GATT change events
		/// </summary>
		private void cbGATTChanged()
		{
			// The GATT date, amount and method inputs are usable only while GATT interest is on;
			// gbGATT being disabled overrides this.
			ddbGattDt.Enabled = cbGattOn.Checked;
			ntbGATTAmt.Enabled = cbGattOn.Checked;
			cmbGattMeth.Enabled = cbGattOn.Checked;
		}

		/// <summary>
		/// Control setup for LCU change events
		/// </summary>
		private void cbLCUChanged()
		{
			ddbHotDt.Enabled = cbHotOn.Checked;
			// LCU method value 3 disables the amount input even when LCU is on.
			ntbHotAmt.Enabled = (cbHotOn.Checked && (int)cmbHotMeth.SelectedValue != 3);
			cmbHotMeth.Enabled = cbHotOn.Checked;
			string strHotDT = ddbHotDt.Text.Trim();
			int intHotDt = ddbHotDt.IntDateYYYYMMDD;
			// A full date in MM/DD/YYYY form is turned into a YYYYMMDD integer as year*10000 +
			// month*100 + day and compared with the reset cutoff shown on cbResetHot; partial or
			// blank text disables the reset checkbox.
			if(strHotDT.Length == 10)
			{
				intHotDt = Convert.ToInt32(strHotDT.Substring(6,4))*10000 + Convert.ToInt32(strHotDT.Substring(0,2))*100 + Convert.ToInt32(strHotDT.Substring(3,2));
				cbResetHot.Enabled = (cbHotOn.Checked && (intHotDt < 19971231));
			}
			else 
			{
				cbResetHot.Enabled = false;
			}
			// The second date is shown whenever reset is checked but can be edited only while LCU
			// is also on.
			ddbHot2Dt.Enabled = (cbHotOn.Checked && cbResetHot.Checked);
			ddbHot2Dt.Visible = cbResetHot.Checked;
			lblHot2Dt.Visible = ddbHot2Dt.Visible;

		}

		/// <summary>
		/// Control setup for LCU reset date change events
		/// </summary>
		private void cbResetLCUChanged()
		{
			if(cbResetHot.Checked)
			{
				lblHot2Dt.Visible = true;
				ddbHot2Dt.Visible = true;
				ddbHot2Dt.Enabled = true;
				// Focus moves to the second date so the user enters it right after checking reset.
				ddbHot2Dt.Focus();
			}
			else 
			{
				// Unchecking reset clears the second date to 0, which UpdateQChdrRow then saves as
				// Hot2DT.
				ddbHot2Dt.DmiDateTimePreEdit = DateTime.MinValue;
				ddbHot2Dt.IntDateYYYYMMDD = 0;
				lblHot2Dt.Visible = false;
				ddbHot2Dt.Visible = false;
				ddbHot2Dt.Enabled = false;
			}
		}

		/// <summary>
		/// Loads the Methods Combo Box
		/// </summary>
		private void LoadMeths()
		{
			// The combo boxes keep the lists assigned from myMeths after the using block disposes
			// it.
			using(GATTnHOTTmeths myMeths = new GATTnHOTTmeths())
			{
				cmbGattMeth.DataSource = myMeths.GATTMeths;
				cmbGattMeth.ValueMember = "MethNo";
				cmbGattMeth.DisplayMember = "sDesc";

				cmbHotMeth.DataSource = myMeths.HotMeths;
				cmbHotMeth.ValueMember = "MethNo";
				cmbHotMeth.DisplayMember = "sDesc";
			}
		}

		/// <summary>
		/// Loads the Issues List Box
		/// </summary>
		private void LoadIssueList()
		{
			// Issues are built in a fixed order: CLAIM, then MAXIMUM VALUE, then ZERO BALANCE,
			// then every other issue. Each query's rows are appended to dtIssues, so the list
			// shows them in that order.
			var claimIssues =
			from issrow in _ind.StaticINData.IssueList
			where issrow.IssueDesc == "CLAIM"
			select new
			{
				IssueNo = issrow.IssueNo,
				IssueDesc = issrow.IssueDesc

			};

			DataTable dtIssues = new DataTable();

			using(LinqHelper myLinq = new LinqHelper())
			{
				dtIssues = myLinq.LINQToDataTable(claimIssues);
			}

			var maxIssues =
				from issrow in _ind.StaticINData.IssueList
				where issrow.IssueDesc == "MAXIMUM VALUE"
				select new
				{
					IssueNo = issrow.IssueNo,
					IssueDesc = issrow.IssueDesc

				};
			using(LinqHelper myLinq = new LinqHelper())
			{
				dtIssues.Merge(myLinq.LINQToDataTable(maxIssues));
			}

			var zeroIssue = 
				from issrow in _ind.StaticINData.IssueList
				where issrow.IssueDesc == "ZERO BALANCE"
				select new
				{
					IssueNo = issrow.IssueNo,
					IssueDesc = issrow.IssueDesc

				};
			using(LinqHelper myLinq = new LinqHelper())
			{
				dtIssues.Merge(myLinq.LINQToDataTable(zeroIssue));
			}

			var otherIssues =
				from issrow in _ind.StaticINData.IssueList
				where issrow.IssueDesc != "CLAIM" &&
				issrow.IssueDesc != "ZERO BALANCE" &&
				issrow.IssueDesc != "MAXIMUM VALUE"
				select new
				{
					IssueNo = issrow.IssueNo,
					IssueDesc = issrow.IssueDesc

				};
			using(LinqHelper myLinq = new LinqHelper())
			{
				dtIssues.Merge(myLinq.LINQToDataTable(otherIssues));
			}

			lbIssues.DataSource = dtIssues;
			lbIssues.ValueMember = "IssueNo";
			lbIssues.DisplayMember = "IssueDesc";
			// Choosing the first item means SelectedValue holds an issue number when Load reads
			// it.
			if(lbIssues.Items.Count > 0) lbIssues.SelectedIndex = 0;
		}



		/// <summary>
		/// Gets the next quick calc no.
		/// </summary>
		/// <returns>No for the next quick calc</returns>
		private int GetNewCalcNo()
		{
			// RNG is given _qcTbl and its QCNo column; its result becomes the new row's QCNo.
			RNG rand = new RNG(1,1,99999999,_qcTbl,"QCNo");
			return rand.getNo();
		}

		/// <summary>
		/// Save event
		/// </summary>
		/// <param name="sender">Object that sent the event</param>
		/// <param name="e">Contains Event data</param>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The row is filled before validation, so a failed check returns with _qcrow
				// already changed; in Add and Copy modes the row is not yet in _qcTbl and is not
				// added.
				UpdateQChdrRow();
				if(_mode != QCRunSetEditMode.Edit)
				{
					// Type 2 (Other) runs need a description that is neither a reserved issue name
					// nor already used in this module.
					if(_qcrow.IssType == 2)
					{
						if(_qcrow.RunSetDesc.Length == 0)
						{
                            DMIMessageBox.Show(this, "A description is required before saving.", "Missing Description", MessageBoxButtons.OK, MessageBoxIcon.Information);
							txtDesc.Focus();
							return;
						}
						// The LIKE filter matches any issue description that begins with the
						// entered text, so entering "CLA" is rejected because of "CLAIM"; single
						// quotes are doubled to keep the filter expression valid.
						if(_ind.StaticINData.IssueList.Select("IssueDesc like '" + _qcrow.RunSetDesc.Replace("'","''") + "%'").Length > 0)
						{
							DMIMessageBox.Show(this,"The description entered is reserved for run sets associated with the Analysis type.  Please enter another description.","Invalid Description", MessageBoxButtons.OK, MessageBoxIcon.Information);
							txtDesc.Focus();
							return;
						}
						if(_qcTbl.Select("ModNo=" + _modrow.ModNo + " and RunSetDesc = '" + _qcrow.RunSetDesc.Replace("'","''") + "'").Length > 0)
						{
							DMIMessageBox.Show(this,"The description entered matches one already in existence.  It must be unique.","Duplicate Description", MessageBoxButtons.OK, MessageBoxIcon.Information);
							txtDesc.Focus();
							return;
						}
					}
					else 
					{
						// Analysis runs must be unique by issue number and open flag within the
						// module; the new row is not yet in _qcTbl, so no self-match is possible.
						if(_qcTbl.Select("ModNo=" + _modrow.ModNo + " and IssNo = " + _qcrow.IssNo + " and IssOpen = " + _qcrow.IssOpen + " and IssType=1").Length > 0)
						{
							DMIMessageBox.Show(this,"The issue and statute combination is already in existence.  It must be unique.","Duplicate Issue/Statute", MessageBoxButtons.OK, MessageBoxIcon.Information);
							txtDesc.Focus();
							return;
						}
					}
				}
				else 
				{
					if(_qcrow.IssType == 2)
					{
						if(_qcrow.RunSetDesc.Length == 0)
						{
                            DMIMessageBox.Show(this, "A description is required before saving.", "Missing Description");
							txtDesc.Focus();
							return;
						}
						if(_ind.StaticINData.IssueList.Select("IssueDesc like '" + _qcrow.RunSetDesc.Replace("'","''") + "%'").Length > 0)
						{
							DMIMessageBox.Show(this,"The description entered is reserved for run sets associated with the Analysis type.  Please enter another description.","Invalid Description", MessageBoxButtons.OK, MessageBoxIcon.Information);
							txtDesc.Focus();
							return;
						}
						// In Edit mode the row is already in the table, so its own QCNo is
						// excluded from the duplicate search.
						if(_qcTbl.Select("ModNo=" + _modrow.ModNo + " and RunSetDesc = '" + _qcrow.RunSetDesc.Replace("'","''") + "' and QCNo<>" + _qcrow.QCNo).Length > 0)
						{
							DMIMessageBox.Show(this,"The description entered matches one already in existence.  It must be unique.","Duplicate Description", MessageBoxButtons.OK, MessageBoxIcon.Information);
							txtDesc.Focus();
							return;
						}
					}
					else 
					{
						if(_qcTbl.Select("ModNo=" + _modrow.ModNo + " and IssNo = " + _qcrow.IssNo + " and IssOpen = " + _qcrow.IssOpen + " and IssType=1 and QCNo<>" + _qcrow.QCNo).Length > 0)
						{
							DMIMessageBox.Show(this,"The issue and statute combination is already in existence.  It must be unique.","Duplicate Issue/Statute", MessageBoxButtons.OK, MessageBoxIcon.Information);
							txtDesc.Focus();
							return;
						}
					}
				}
			}
			catch(Exception ex)
			{
				DataUtil.TraceWrite(ex);
				DMIMessageBox.Show(this, "Error saving run set. " + ex.Message, "Invalid Description", MessageBoxButtons.OK, MessageBoxIcon.Information);
				txtDesc.Focus();
				return;
			}
			
			if(_mode != QCRunSetEditMode.Edit)
			{
				// Only Add and Copy rows are new; an edited row is already in the table.
				_qcTbl.AddQuickCalcsHdrRow(_qcrow);
			}

			// Detail rows are copied only while the quick calc screen's SaveEnabled is false; each
			// copy keeps the source's transaction settings under the new module and QCNo.
			if((_mode == QCRunSetEditMode.Copy) && !_IC.QuickCalc.SaveEnabled)
			{
				int intModCopy = _qchdrCopyrow.ModNo;
				int intQCCopy = _qchdrCopyrow.QCNo;
				DataRow[] qcDetRow = _IC.DMIQuickCalc.QuickCalcsDet.Select("ModNo=" + intModCopy  + " and QCNo=" + intQCCopy);
				foreach(DataRow qcrow in qcDetRow)
				{
					TypedDataSets.dsQuickCalc.QuickCalcsDetRow qcdetRowCopy = (TypedDataSets.dsQuickCalc.QuickCalcsDetRow)qcrow;
					TypedDataSets.dsQuickCalc.QuickCalcsDetRow NewRow = _IC.DMIQuickCalc.QuickCalcsDet.NewQuickCalcsDetRow();
					NewRow.ModNo = _qcrow.ModNo;
					NewRow.QCNo =_qcrow.QCNo;
					NewRow.TxnNo = qcdetRowCopy.TxnNo;
					NewRow.ExclCD = qcdetRowCopy.ExclCD;
					NewRow.AdjDT = qcdetRowCopy.AdjDT;
					NewRow.SuspDT = qcdetRowCopy.SuspDT;
					NewRow.Include = qcdetRowCopy.Include;
					NewRow.Override = qcdetRowCopy.Override;
					_IC.DMIQuickCalc.QuickCalcsDet.AddQuickCalcsDetRow(NewRow);
				}
			}

			_dataChanged = false;
			// SaveRunSet is raised before SaveEnabled is cleared and Close is raised.
			SaveRunSet();
			_IC.QuickCalc.SaveEnabled = false;
			Close();
		}

		/// <summary>
		/// Update method Quick calc header row
		/// </summary>
		private void UpdateQChdrRow()
		{
			_qcrow.ModNo = _modrow.ModNo;
			if(_mode != QCRunSetEditMode.Edit)
			{
				// Add and Copy take a fresh number, and _qcNo follows it so the key check below
				// and later host reads use the new key.
				_qcrow.QCNo = GetNewCalcNo();
				_qcNo = _qcrow.QCNo;
			}
			// Analysis rows use the selected issue's description; the open or closed suffix is
			// added at the end of this method.
			_qcrow.RunSetDesc = (rbAnal.Checked) ? _ind.StaticINData.IssueList.FindByIssueNo((int)lbIssues.SelectedValue).IssueDesc : txtDesc.Text;
			_qcrow.RunToDT = _runToDate;
			_qcrow.RunMeth = _runMeth;
			_qcrow.OverHG = (rbOvrrdModSet.Checked) ? 1 : 0;
			_qcrow.GattOn = (cbGattOn.Checked) ? 1 : 0;
			_qcrow.GattDT = ddbGattDt.IntDateYYYYMMDD;
			// NumberStyles.Any accepts the group separators that the "#,#.00" format in Load puts
			// into the amount.
			_qcrow.GattAmount = double.Parse(ntbGATTAmt.Text, System.Globalization.NumberStyles.Any);
			_qcrow.GattMeth = (int)cmbGattMeth.SelectedValue;
			_qcrow.HotOn = (cbHotOn.Checked) ? 1 : 0;
			_qcrow.HotDT = ddbHotDt.IntDateYYYYMMDD;
			_qcrow.HotAmount = double.Parse(ntbHotAmt.Text, System.Globalization.NumberStyles.Any);
			_qcrow.HotMeth = (int)cmbHotMeth.SelectedValue;
			_qcrow.ResetHot = (cbResetHot.Checked) ? 1 : 0;
			_qcrow.Hot2DT = ddbHot2Dt.IntDateYYYYMMDD;
			_qcrow.IssType = (rbAnal.Checked) ? 1 : 2;
			// Other rows store issue number 0 so they never match the Analysis uniqueness check.
			_qcrow.IssNo = (rbAnal.Checked) ? (int)lbIssues.SelectedValue : 0;
			_qcrow.IssOpen = (rbOpen.Checked) ? 1 : 0;
			
			// When the row with this key in the quick calc data set is still Added and _qcrow
			// shows as Modified, its changes are accepted and it is marked Added again, so it
			// still counts as a new row.
			if((_IC.DMIQuickCalc.QuickCalcsHdr.FindByModNoQCNo(_qcrow.ModNo,_qcNo) != null) && (_IC.DMIQuickCalc.QuickCalcsHdr.FindByModNoQCNo(_qcrow.ModNo,_qcNo).RowState == DataRowState.Added)
							&& (_qcrow.RowState == DataRowState.Modified))
			{
				_qcrow.AcceptChanges();
				_qcrow.SetAdded();
			}

			// The suffix is added only when the open/closed panel is enabled and the type is
			// Analysis; for example an open CLAIM issue is saved as "CLAIM (Open)". The base text
			// comes from the issue list each time, so a repeat save does not add a second suffix.
			if(pnlOpnCls.Enabled)
			{
				if(_qcrow.IssOpen == 1)
				{
					_qcrow.RunSetDesc += (rbAnal.Checked) ? " (Open)" : "";
				}
				else 
				{
					_qcrow.RunSetDesc += (rbAnal.Checked) ? " (Closed)" : "";
				}
			}

		}

		/// <summary>
		/// Cancel event
		/// </summary>
		/// <param name="sender">Object that sent the event</param>
		/// <param name="e">Contains Event data</param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Confirmation is asked only when Save is enabled, which stands for unsaved edits.
			if(btnSave.Enabled)
			{
				DialogResult res = MessageBox.Show("All outstanding changes will be canceled. Continue?","Cancel Changes", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
				if(res == DialogResult.Cancel)
				{
					return;
				}
			}
			_dataChanged = false;
			Close();
		}

		/// <summary>
		/// Check dirty again.
		/// </summary>
		/// <param name="sender">Object that sent the event</param>
		/// <param name="e">Contains Event data</param>
		private void QuickCalcRunSetEditCtrl_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// During a data reload the unsaved-changes prompt is skipped.
			if(_IC.MainFrm.DataReload)
			{
				return;
			}
			QuickCalcRunSetEditCtrl ctrl = (QuickCalcRunSetEditCtrl)sender;
			
			if(_dataChanged)
			{
                DialogResult ret = MessageBox.Show(this, "Changes have been made to this Quick Calc Run Set. Save?", "Unsaved Changes", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);
				if(ret == DialogResult.Cancel)
				{
					// Cancel keeps the user here: the host is told through CancelExit and
					// validation is cancelled so focus stays on this control.
					CancelExit(ctrl);
					e.Cancel = true;
					ctrl.Focus();
					return;
				}

				else if(ret == DialogResult.Yes)
				{
					// A save that fails a check returns early and leaves _dataChanged set.
					btnSave_Click(sender,e);
				}
				else 
				{
					_dataChanged = false;
					Close();
				}
			}
		}

		/// <summary>
		/// Use Module settings setup
		/// </summary>
		/// <param name="sender">Object that sent the event</param>
		/// <param name="e">Contains Event data</param>
		private void rbUseModSet_CheckedChanged(object sender, System.EventArgs e)
		{
			// Runs during Load too, since it is wired by the designer, and decides whether the
			// GATT and LCU group boxes are editable.
			gbGATT.Enabled = !rbUseModSet.Checked;
			gbLCU.Enabled = !rbUseModSet.Checked;
		}

		/// <summary>
		/// Validiating the second LCU date in the control box
		/// </summary>
		/// <param name="sender">Object that sent the event</param>
		/// <param name="e">Contains Event data</param>
		private void ddbHot2Dt_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
		{
			// The date box reports "OK" when its entry is valid; any other message is shown and
			// focus returns to the box.
			if(e.Message != "OK")
			{
				DMIMessageBox.Show("Reset Date Error: " + e.Message, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				ddbHot2Dt.Focus();
				return;
			}
			// A blank second date (0) is allowed; a non-zero one before the reset cutoff is
			// cleared back to blank.
			if(ddbHot2Dt.IntDateYYYYMMDD != 0)
			{
				if(ddbHot2Dt.IntDateYYYYMMDD < 19980101)
				{
					MessageBox.Show(this,"The LCU (Large Corporete Underpayment) date 2 must be later than 12/31/1997", "LCU Interest Date Two", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					ddbHot2Dt.DmiDateTimePreEdit = DateTime.MinValue;
					ddbHot2Dt.IntDateYYYYMMDD = 0;
					ddbHot2Dt.Focus();
				}
			}
			// The sender is a DMIDateBox other than ddbHotDt, so DataHasChanged only enables Save
			// and marks the data changed.
			DataHasChanged(sender, null);
		}

		/// <summary>
		/// Validiating the LCU date in the control box
		/// </summary>
		/// <param name="sender">Object that sent the event</param>
		/// <param name="e">Contains Event data</param>
		private void ddbHotDt_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
		{
			if(e.Message != "OK")
			{
				DMIMessageBox.Show("LCU Date Error: " + e.Message, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				ddbHotDt.Focus();
				return;
			}

			// DataHasChanged calls cbLCUChanged for this box, so a new LCU date updates whether
			// reset is allowed.
			DataHasChanged(sender, null);

		}

		/// <summary>
		/// Validiating the GATT date in the control box
		/// </summary>
		/// <param name="sender">Object that sent the event</param>
		/// <param name="e">Contains Event data</param>
		private void ddbGattDt_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
		{
			if(e.Message != "OK")
			{
				DMIMessageBox.Show("GATT Date Error: " + e.Message, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				ddbGattDt.Focus();
				return;
			}
			DataHasChanged(sender, null);
		}

		/// <summary>
		/// Check dirty again.
		/// </summary>
		/// <param name="sender">Object that sent the event</param>
		/// <param name="e">Contains Event data</param>
		private void ntbGATTAmt_TextChanged(object sender, System.EventArgs e)
		{
			// Wired by the designer, so it also runs when Load sets the amount text; it marks the
			// data changed but does not enable Save.
			_dataChanged = true;
			
		}

	}
}
