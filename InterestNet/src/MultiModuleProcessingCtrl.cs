/*
 * Acts as the input and button strip for a multi-module calculation run: it keeps no results logic
 * of its own but raises events that the host handles, and keeps its controls consistent with that
 * state. The first row of the CompOpts table is shared state; the netting checkbox and the
 * run-method combo write back into it. _requireCompute drives whether Post is enabled and whether
 * Process shows red, and _reportOn and _restrictOn switch modes that lock the other inputs.
 * CompOpts, RunMeths and IC must be set before SetRunMeths or any user click, because those paths
 * use _opts, _runMeths and _IC directly. Every event except licIDs is raised without a null check,
 * so each must have a handler before its action fires.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IxdaRix;
using TypedDataSets;
using DMICustomMessageBox;
using InterestNetSingleton;

namespace InterestNet
{
	public partial class MultiModuleProcessingCtrl : UserControl
	{
		/// <summary>
		/// RestrictedModule's result decides whether the netting checkbox stays usable. RunReports
		/// receives whether calculations are current and returns whether the run was valid.
		/// </summary>
		public delegate bool		RestrictedModuleDlgt();
		public delegate void		ClearResultsDlgt();
		public delegate void		SetNettingDglt(bool netting);
		public delegate void		ProcessCalcDlgt();
		public delegate bool		RunReportsDlgt(bool CalcsRun);
		public delegate void		PostNettingDlgt();
		public delegate void		RemoveNettingDlgt();
		public delegate void        LicIDsDlgt();

		public event RestrictedModuleDlgt RestrictedModule;
		public event ClearResultsDlgt clearResults;
		public event SetNettingDglt SetNetting;
		public event ProcessCalcDlgt Process;
		public event RunReportsDlgt RunReports;
		public event PostNettingDlgt postNetting;
		public event RemoveNettingDlgt removeNetting;
		public event LicIDsDlgt licIDs;
	
		bool					_nettingOn;
		bool					_requireCompute;
		/// <summary>
		/// _opts is row 0 of _cmpOpts, and the NettingOn and RMNo edits made here are written into
		/// it.
		/// </summary>
		MultiModuleData.ComputationOptsDataTable	_cmpOpts;
		MultiModuleData.ComputationOptsRow			_opts;
		/// <summary>
		/// _runMeths is the full list supplied by the host. _runMethSel is the filtered copy bound
		/// to the combo, and SetRunMeths rebuilds it.
		/// </summary>
		dsRunMethods.DecRunMethDataTable			_runMeths = null;
		dsRunMethods.DecRunMethDataTable			_runMethSel = null;
		int						_runToDate;
		int						_RMNo;
		/// <summary>
		/// True while SetRunMeths rebinds the combo, so cmbRunMeth_SelectedValueChanged ignores the
		/// changes that binding raises.
		/// </summary>
		bool					_loading;
		IntNetCtrls				_IC;
		InterestNetSingleton.IntNetAppObj		_ind;
		bool					_nettingLicense;
		/// <summary>
		/// Left positions of the benefit box and label as designed, captured in the constructor.
		/// </summary>
		int						_netBenOrig;
		int						_netBenLblOrig;
		double					_nettingResult;
		double					_netBenResult;
		bool					_reportOn;
		bool					_restrictOn;

		public MultiModuleProcessingCtrl()
		{
			InitializeComponent();
			// These are read right after InitializeComponent, before any host code can move the
			// controls, so NetBenOrig and NetBenLblOrig always report the designer layout.
			this._netBenLblOrig = this.lblNetBen.Left;
			this._netBenOrig = this.txtBenefit.Left;
		}
		public int NetBenOrig { get { return _netBenOrig; } }
		public int NetBenLblOrig { get { return _netBenLblOrig; } }
		
		public MultiModuleData.ComputationOptsDataTable CompOpts
		{
			get
			{
				return this._cmpOpts;
			}
			set
			{
				this._cmpOpts = value;
				if (this._cmpOpts != null)
				{
					// Only the first row is used, and an empty table throws here. Setting Checked
					// in code does not raise Click, so the SetNetting handler is called
					// explicitly; it must be attached before this setter runs.
					this._opts = (MultiModuleData.ComputationOptsRow)this._cmpOpts.Rows[0];
					this.chkNettingOn.Checked = this._opts.NettingOn;
					SetNetting(chkNettingOn.Checked);
				}
			}
		}
		public IntNetCtrls IC
		{
			get
			{
				return _IC;
			}
			set
			{
				this._IC = value;
			}
		}
		public dsRunMethods.DecRunMethDataTable RunMeths
		{
			get
			{
				return this._runMeths;
			}
			set
			{
				this._runMeths = value;
			}
		}
		public int RMNo { get { return _RMNo; } set { this._RMNo = value; } }
		public int RunToDate
		{
			get
			{
				return this._runToDate;
			}
			set
			{
				this._runToDate = value;
				// A zero or negative value is stored but leaves the date box showing whatever it
				// had before.
				if (this._runToDate > 0)
				{
					this.txtRunToDate.DateBox.IntDateYYYYMMDD = this._runToDate;
				}
			}
		}
		public bool PostEnable { get { return this.btnPost.Enabled; } set { this.btnPost.Enabled = value; } }
		public double NettingResult 
		{ 
			get 
			{
				return this._nettingResult;
			}
			set
			{
				this._nettingResult = value;
				// While a recompute is pending, dashes are shown instead of the stale amount; the
				// value itself is still stored.
				if(!_requireCompute)
					FormatAmountsInTextBox(this.txtNetting, this._nettingResult);
				else
				{
					txtNetting.Text = "--------------------";
					txtNetting.ForeColor = System.Drawing.Color.Black;
				}

			}
		}
		public double NetBenResult 
		{
			get
			{
				return _netBenResult;
			}
			set
			{
				_netBenResult = value;
				if(!_requireCompute)
					FormatAmountsInTextBox(this.txtBenefit, this._netBenResult);
				else
				{
					txtBenefit.Text = "--------------------";
					txtBenefit.ForeColor = System.Drawing.Color.Black;
				}
			}
		}
		public bool RequireCompute 
		{ 
			get
			{
				return this._requireCompute;
			}
			set
			{
				// btnReports_Click reads the red Process color set here as its signal that
				// calculations are out of date.
				this._requireCompute = value;
				if (this._requireCompute)
				{
					this.btnPost.Enabled = false;
					this.btnProcess.ForeColor = Color.Red;
				}
				else
				{
					this.btnPost.Enabled = true;
                    this.btnProcess.ForeColor = Color.Black;
				}
			}
		}
		public bool RemovePostEnable { get { return this.btnRemove.Enabled; } set { this.btnRemove.Enabled = value; } }
		public bool NettingOn 
		{ 
			get
			{
				return this._nettingOn;
			}
			set
			{
				this._nettingOn = value;
				// Post, Remove and the benefit display need both netting on and the netting
				// licence; turning netting off hides them regardless of the licence.
				if (this._nettingOn)
				{
					this.btnPost.Visible = _nettingLicense;
					this.btnRemove.Visible = _nettingLicense;
					this.lblNetBen.Visible = _nettingLicense;
					this.txtBenefit.Visible = _nettingLicense;
                }
				else
				{
					this.btnPost.Visible = false;
					this.btnRemove.Visible = false;
					this.lblNetBen.Visible = false;
					this.txtBenefit.Visible = false;
				}
			}
		} 
		public bool NettingLicense { get { return _nettingLicense; } set { _nettingLicense = value; } }
		public bool EnableReportsButton { get { return btnReports.Enabled; } set { btnReports.Enabled = value; } }
		public bool EnableLicenseTaxID { get { return btnLicIDs.Enabled; } set { btnLicIDs.Enabled = value; } }
		public bool LicenseTaxIDVisible 
		{ 
			get 
			{ 
				return btnLicIDs.Visible; 
			} 
			set 
			{
				btnLicIDs.Visible = value; 
			}
		}			

		/// <summary>
		/// Formats the absolute value with digit grouping and two decimals and wraps negatives in
		/// parentheses, so -1234.5 becomes "(1,234.50)" with a red btForeColor. Because the text
		/// always ends in two decimals, the ".00" test resets ForeColor to black only for whole
		/// amounts such as -5 shown as "(5.00)".
		/// </summary>
		private void FormatAmountsInTextBox(System.Object oTextBox, double value)
		{
			BorderColorTextBox oBox = (BorderColorTextBox)oTextBox;

			// Format and set the value in the box
			System.Double dValue = System.Math.Abs(value);
			System.String sVal = dValue.ToString("#,###,###,##0.00");
			if( value < 0 )
				oBox.Text = "(" + sVal + ")";
			else
				oBox.Text = sVal;

			// Set the style of the textbox, changing the color if necessary
			oBox.btForeColor = (value < 0? System.Drawing.Color.Red : System.Drawing.Color.Black);
			
			// Clear the Forced Red color if necessary
			if( sVal.Substring(sVal.Length - 3) == ".00")
                oBox.ForeColor = System.Drawing.Color.Black;
		}
		/// <summary>
		/// Notifies the host first, then records the flag in the saved options, then clears
		/// results.
		/// </summary>
		private void chkNettingOn_Click(object sender, EventArgs e)
		{
			SetNetting(chkNettingOn.Checked);
			this._opts.NettingOn = this.chkNettingOn.Checked;
			clearResults();
		}
		/// <summary>
		/// Filters the run methods to those valid for the named jurisdiction and binds them to the
		/// combo. The first JurisDef row whose sDesc equals jurstr supplies the jurisdiction's
		/// RMNo, and a missing match throws.
		/// </summary>
		public void SetRunMeths(string jurstr)
		{
			_loading = true;
			
			_ind = InterestNetSingleton.IntNetAppObj.Instance;
			
			int jurRMNo = (int)_ind.JurInt.JurisDef.Select("sDesc='" + jurstr + "'")[0]["RMNo"];
			// Returns early when the current filtered list already holds both the jurisdiction's
			// method and a positive current _RMNo, leaving the selection untouched.
			if (_runMethSel != null && _runMethSel.FindByRMNo(jurRMNo) != null && _RMNo > 0 && _runMethSel.FindByRMNo(_RMNo) != null)
			{
				_loading = false;
				return;
			}

			if (_runMethSel != null) _runMethSel.Dispose();
			_runMethSel = new dsRunMethods.DecRunMethDataTable();

			// The match ignores case. Federal or blended names keep RMNo in the 1–1999 range
			// except 11 through 15; all others keep the 2000–3999 range plus 11 through 15, so
			// RMNo 12 appears only in the non-federal list.
			bool fedOnly = (jurstr.ToUpper().Contains("FED") || jurstr.ToUpper().Contains("BLENDED"));
			foreach (dsRunMethods.DecRunMethRow meth in _runMeths)
			{
				if (fedOnly)
				{
					if (DataUtil.Between(meth.RMNo, 1, 1999) && !InList(meth.RMNo, new int[] { 11, 12, 13, 14, 15 })) // Disable NYS methods for federal only
						this._runMethSel.ImportRow(meth);
				}
				else
				{
					if (DataUtil.Between(meth.RMNo, 2000, 3999) || InList(meth.RMNo, new int[] { 11, 12, 13, 14, 15 }) )
						this._runMethSel.ImportRow(meth);
				}
			}
			this._runMethSel.AcceptChanges();

			// Set the default (RMNo) run method to be either stored or standard
			int defaultRMNo = (_opts.IsRMNoNull() ? _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID).RMMulti : _opts.RMNo);
			if (_runMethSel.FindByRMNo(defaultRMNo) != null)
				_RMNo = defaultRMNo;
			else
			{
				// find the first run method for that jurisdiction
				_RMNo = (int)_ind.JurInt.JurisDef.Select("sDesc='" + jurstr + "'")[0]["RMNo"];

			}
			// set that value in the file options that will get saved
			this._opts.RMNo = this._RMNo;

			// Clearing DataSource first forces a full rebind. _loading is still true, so selection
			// changes raised during binding are ignored.
			this.cmbRunMeth.DataSource = null;
			this.cmbRunMeth.DataSource = this._runMethSel;
			this.cmbRunMeth.DisplayMember = "sDesc";
			this.cmbRunMeth.ValueMember = "RMNo";
			cmbRunMeth.SelectedValue = this._RMNo;

			this._loading = false;
		}
		private bool InList(int item, int[] list)
		{
			return list.Contains(item);
		}
		private void btnModRestrictions_Click(object sender, EventArgs e)
		{
			// A true result from the handler disables the netting checkbox, and false re-enables
			// it.
			this.chkNettingOn.Enabled = (RestrictedModule() ? false: true );
		}

		private void btnProcess_Click(object sender, EventArgs e)
		{
			clearResults();
			Process();
		}

		private void btnReports_Click(object sender, EventArgs e)
		{
			DisableForReports();
			// Enters report mode before raising RunReports, passing true only when no recompute is
			// pending. If the handler reports invalid calculations while report mode is on, the
			// second call toggles back out.
			bool calcsValid = RunReports(this.btnProcess.ForeColor != Color.Red);
			if (!calcsValid && _reportOn)
				DisableForReports();
		}

		private void cmbRunMeth_SelectedValueChanged(object sender, EventArgs e)
		{
			// The int cast relies on ValueMember being RMNo, which SetRunMeths sets.
			if (_loading) return;
			_RMNo = (int)this.cmbRunMeth.SelectedValue;
			// set that value for the used method in the file options that will be saved
			this._opts.RMNo = _RMNo;
			
			this.clearResults();
		}

		private void btnPost_Click(object sender, EventArgs e)
		{
			postNetting();
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			removeNetting();
		}
		/// <summary>
		/// Toggles restriction mode. On entry it disables every input and relabels the button Close
		/// in red. On exit it re-enables them, but Post stays off while a recompute is pending and
		/// Reports stays off when netting is checked without a licence.
		/// </summary>
		public void DisableForRestrict()
		{
			string sLblOn = "Module Restrictions";
			string sLblOff = "Close";

			if (!_restrictOn)
			{
				this.cmbRunMeth.Enabled = false;
				this.txtRunToDate.Enabled = false;
				this.btnProcess.Enabled = false;
				this.btnPost.Enabled = false;
				this.btnRemove.Enabled = false;
				this.chkNettingOn.Enabled = false;
				this.btnReports.Enabled = false;

				this.btnModRestrictions.Text = sLblOff;
				this.btnModRestrictions.ForeColor = Color.Red;

				_restrictOn = true;
			}
			else
			{
				this.cmbRunMeth.Enabled = true;
				this.txtRunToDate.Enabled = true;
				this.btnProcess.Enabled = true;
				this.btnPost.Enabled = (this._requireCompute ? false : true);
				this.btnRemove.Enabled = true;
				this.chkNettingOn.Enabled = true;
				this.btnReports.Enabled = (this.chkNettingOn.Checked && !this._nettingLicense ? false : true);

				this.btnModRestrictions.Text = sLblOn;
				this.btnModRestrictions.ForeColor = Color.Black;

				_restrictOn = false;
			}
		}
		/// <summary>
		/// Unlike restriction mode, the Reports button stays enabled here so it can act as Close,
		/// and Module Restrictions is locked instead.
		/// </summary>
		private void DisableForReports()
		{
			// Disables the netting controls while a report is being viewed
			// . This is necessary because to change the settings 1) we'd 
			// . 1st have to take focus away from the report, but 2) the
			// 3) the module's result for netting could change, aka, bad
			string sLblOn = "Reports";
			string sLblOff = "Close";

			if (!this._reportOn)
			{
				this.cmbRunMeth.Enabled = false;
				this.txtRunToDate.Enabled = false;
				this.btnProcess.Enabled = false;
				this.btnPost.Enabled = false;
				this.btnRemove.Enabled = false;
				this.chkNettingOn.Enabled = false;
				this.btnModRestrictions.Enabled = false;

				this.btnReports.Text = sLblOff;
				this.btnReports.ForeColor = Color.Red;

				this._reportOn = true;
			}
			else
			{
				this.cmbRunMeth.Enabled = true;
				this.txtRunToDate.Enabled = true;
				this.btnProcess.Enabled = true;
				this.btnPost.Enabled = (this._requireCompute ? false : true);
				this.btnRemove.Enabled = true;
				this.chkNettingOn.Enabled = true;
				this.btnModRestrictions.Enabled = true;

				this.btnReports.Text = sLblOn;
				this.btnReports.ForeColor = Color.Black;

				this._reportOn = false;
			}
		}

		private void txtRunToDate_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
		{
			// The date box reports "OK" for a valid date; any other message is shown and focus
			// returns to the box.
			if (e.Message != "OK")
			{
				DMIMessageBox.Show(this, "Run to date error: " + e.Message, 
					"Invalid Date", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				this.txtRunToDate.Focus();
			}
			else
			{
				// Only a changed date clears results, stores the new value, reapplies netting
				// through SetNetting and moves focus to Process.
				if (this._runToDate != this.txtRunToDate.DateBox.IntDateYYYYMMDD)
				{
					this.clearResults();
					this._runToDate = this.txtRunToDate.DateBox.IntDateYYYYMMDD;

					this.SetNetting(this.chkNettingOn.Checked);
					this.btnProcess.Focus();
				}
			}
		}

		private void btnLicIDs_Click(object sender, EventArgs e)
		{
			// An NVersion of 0 stops licence handling with a message; licIDs is the one event
			// checked for a handler before it is raised.
			if (_ind.NVersion == 0) {
				string infoMessage = "Free version of InterestNet may not purchase Netting licenses, in order to do this you must upgrade to $99 version.";
				DMIMessageBox.Show(this._IC.MainFrm, infoMessage, "TaxID Licensing", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			if (licIDs != null) licIDs();
		}
	}
}
