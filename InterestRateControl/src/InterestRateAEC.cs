/*
 * Runs a modal dialog that adds, edits, copies or deletes one interest-rate table. Each table is a
 * summary row in DecIntTbls plus dated rate rows in InterestTbls. The constructor stores the
 * action code and the caller's standard, custom and decode datasets. Load fills the jurisdiction
 * combo and the text boxes from those datasets. Save branches on the action, changes rows in
 * memory, writes the dataset to a VISF file through vdbDataLayer, then raises ReloadIntScreen and
 * closes. The spec-code string is state shared by Load, the combo handler and the options dialog
 * callback, and Save writes it into the summary row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using IxdaRix;
using InterestRateControl.DataSets;
using InterestRatesPlugInLib;

namespace InterestRateControl
{
    /// <summary>
    /// The dialog ends with DialogResult.OK after a save whose file write returned 0. It ends with
    /// Cancel after a failed write or the Cancel button. Validation failures leave it open.
    /// </summary>
    public class InterestRateAEC : Form
    {
        #region Event Declarations

        /// <summary>
        /// Raised once for each completed Save with the action code, whether the file write
        /// returned 0, and a table number: the new number for A and C, the existing one for E and
        /// D. It is invoked without a null check, so a handler must be attached before the user can
        /// press Save.
        /// </summary>
        public event ReloadInterestRate ReloadIntScreen;
        
        #endregion

        #region "Public Class Properties"

        /// <summary>
        /// Gets or sets whether the system or a jurisdiction is using this control.  IRS = System Default (i.e. jurInt)
        /// </summary>
        public bool IRS
        {
            // When true, add mode lists only JurCD 1, and Load does not add the extra JurCD 1
            // entry when copying a jurisdiction-2 table.
            get { return _irs; }
            set { _irs = value; }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Source of the JurisDef rows, looked up by JurCD with Rows.Find, so that table needs a
        /// primary key on JurCD.
        /// </summary>
        private DataSet _dsDecodes;
        private DataSet _dsStandard;
        /// <summary>
        /// Standard and custom datasets are the caller's own DataSet objects, so rows added or
        /// deleted here are visible to the caller after the dialog closes.
        /// </summary>
        private DataSet _dsCustom;
        /// <summary>
        /// Points at either _dsStandard or _dsCustom, chosen by the file selector. Load, edit,
        /// delete and the copy source read through it. Add and copy targets are instead chosen by
        /// CallSys.
        /// </summary>
        private DataSet _dsVISF;
        /// <summary>
        /// Table number being edited, copied or deleted. In add mode it is only read when the
        /// options dialog is opened.
        /// </summary>
        private int _IntNo;
        /// <summary>
        /// Current jurisdiction. The combo handler may change it in add and copy modes, and Save
        /// uses it for new rows and duplicate checks.
        /// </summary>
        private int _jurCD;
        /// <summary>
        /// One of "A", "E", "C" or "D" after trimming. Save's switch has no default, so any other
        /// code does nothing after the abbreviation checks.
        /// </summary>
        private string _Action;
        private SysWide _SysVars;
        /// <summary>
        /// A 25-character string that is always replaced as a whole. It comes from the stored row
        /// in Load, from SetSpecCodesValue, or from the options dialog.
        /// </summary>
        private string _SpecCodes;
        private string _TblDesc;
        private string _TblAbbr;
        /// <summary>
        /// Upper-cased and trimmed. Only the value "S" is ever tested, and anything else means the
        /// custom file.
        /// </summary>
        private string _IntFileSelected;
        private bool _irs;
        /// <summary>
        /// Keeps the jurisdiction the dialog was opened with. The combo handler uses it to allow a
        /// copy to change jurisdiction only from JurCD 2.
        /// </summary>
        private int _sourceJurCD;

        #endregion

        #region Delegates

        /// <summary>
        /// Signature of ReloadIntScreen: the action code, whether the write succeeded, and the
        /// affected table number.
        /// </summary>
        public delegate void ReloadInterestRate(string action, bool saveSuccess, int intNo);

        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// Controls must exist before the panel colours and button visibility below are set, so
        /// InitializeComponent runs first.
        /// </summary>
        public InterestRateAEC(string Action, ref DataSet dsStandInt, ref DataSet dsCustInt, SysWide oSys, ref DataSet dsDecodes, int intNo, int jurCD, string intFileSelected)
        {
            InitializeComponent();
            _dsDecodes = dsDecodes;
            this._IntNo = intNo;

            // this is the DMI jurCD
            this._jurCD = jurCD;
            this._sourceJurCD = jurCD;
            this._Action = Action.Trim();
            _SysVars = oSys;
            _dsStandard = dsStandInt;
            _dsCustom = dsCustInt;
            // "s" and " S" both become "S" here, so they select the standard dataset on the next
            // line.
            _IntFileSelected = intFileSelected.ToUpper().Trim();
            _dsVISF = (_IntFileSelected == "S" ? _dsStandard : _dsCustom);
            // Default spec-code string, kept for add mode until Save or a jurisdiction change
            // replaces it.
            this._SpecCodes = "0000000000000000000000000";
            _TblAbbr = "";
            _TblDesc = "";

            // Only the DMI calling system recolours the two panels. Other systems keep the
            // designer's Control colour.
            if (_SysVars.CallSys == CallIngSystem.DMI)
            {
                this.panel3.BackColor = _SysVars.colorDark1;
                this.panel2.BackColor = _SysVars.colorDark1;
            }

            // Hidden until Load decides from the jurisdiction whether options apply.
            this.btnOptions.Visible = false;
        }

        #endregion

        #region Form Event Handlers

        /// <summary>
        /// Builds the jurisdiction list and fills the fields. Edit, delete and copy show a fixed
        /// short list built from the table's own jurisdiction. Add shows the full sorted
        /// jurisdiction list.
        /// </summary>
        private void InterestRateAEC_Load(object sender, EventArgs e)
        {
            // Every non-add action needs the existing summary row, found by _IntNo in the dataset
            // chosen by the file selector.
            if (this._Action != "A")
            {
                // could be E(edit) D(delete) or C(copy)
                // load the interest table values from the dec into the form
                System.Data.DataRow intDecRow = _dsVISF.Tables["DecIntTbls"].Rows.Find(this._IntNo);

                // A missing summary row closes the dialog at once. The return stops Load from
                // touching the missing row, and ReloadIntScreen is not raised.
                if (intDecRow == null)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(this, "An error occurred in locating the Interest Table Summary Record.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.Close();
                    return;
                }

                // Edit saves _SpecCodes back unchanged unless the options dialog replaces it, so
                // reading it here keeps the stored options.
                _SpecCodes = intDecRow["SpecCDs"].ToString().Trim();
                _TblAbbr = intDecRow["sDesc"].ToString().Trim();
                _TblDesc = intDecRow["Comm"].ToString().Trim();

                // load the jurisdiction control with their jurisdiction
                // decode table
                System.Data.DataRow jurDecRow = _dsDecodes.Tables["JurisDef"].Rows.Find(_jurCD);

                // Same handling when the table's jurisdiction has no JurisDef row.
                if (jurDecRow == null)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(this, "An error occurred in locating the Jurisdiction Abbreviation.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.Close();
                    return;
                }

                // A small local table is bound instead of JurisDef so that only the allowed
                // jurisdictions can be picked. For edit and delete that is just the table's own
                // jurisdiction.
                DataTable newJur = new DataTable();
                newJur.Columns.Add("Abbr", Type.GetType("System.String"));
                newJur.Columns.Add("JurCD", Type.GetType("System.Int32"));

                //21484
                if (((IRS == false) && (_jurCD == 2 && (_Action == "C"))))
                {
                    // can just add the system interest rates, and the jur record,
                    // can't use any other jurisdictions at this time. for effective date purposes
                    
                    DataRow sysDecRow = _dsDecodes.Tables["JurisDef"].Rows.Find(1);

                    // When a jurisdiction-2 table is copied outside IRS mode, the JurCD 1 row is
                    // listed first. The combo handler accepts a change only for copies whose
                    // source is JurCD 2. Rows.Find(1) expects JurisDef to hold a JurCD 1 row.
                    DataRow newRowSys = newJur.NewRow();
                    newRowSys["Abbr"] = sysDecRow["Abbr"];
                    newRowSys["JurCD"] = sysDecRow["JurCD"];
                    newJur.Rows.Add(newRowSys);
                }

                DataRow newRowJur = newJur.NewRow();
                newRowJur["Abbr"] = jurDecRow["Abbr"];
                newRowJur["JurCD"] = jurDecRow["JurCD"];
                newJur.Rows.Add(newRowJur);

                // AcceptChanges leaves the two rows in the Unchanged state before binding.
                newJur.AcceptChanges();
                // Detaching the handler keeps DataSource and SelectedValue assignments from
                // running the jurisdiction-change logic. It is reattached once the selection is
                // set.
                this.cmbjuris.SelectedIndexChanged -= new EventHandler(this.cmbjuris_SelectedIndexChanged);
                this.cmbjuris.DataSource = newJur;
                this.cmbjuris.DisplayMember = "Abbr";
                this.cmbjuris.ValueMember = "JurCD";
                this.cmbjuris.SelectedValue = _jurCD;
                this.cmbjuris.SelectedIndexChanged += new EventHandler(this.cmbjuris_SelectedIndexChanged);

                this.txtDesc.Text = _TblDesc;
                this.txtAbbr.Text = _TblAbbr;

                // Delete mode shows the fields read-only and relabels Save as Delete. The Delete
                // branch of Save is what runs when it is pressed.
                if (this._Action == "D")
                {
                    this.btnSave.Text = "Delete";
                    this.txtDesc.Enabled = false;
                    this.txtAbbr.Enabled = false;

                    // if it's standard always disable save unless it's netstate
                    if(_IntFileSelected == "S")
                    {
                        // Under any system other than NET, a table from the standard file cannot
                        // be deleted here, so the button is disabled.
                        if (_SysVars.CallSys != CallIngSystem.NET)
                            this.btnSave.Enabled = false;
                    }
                }
                else if (this._Action == "E")
                {
                    // editing - show options button if applicable
                    this.btnOptions.Visible = ShowOptionsButton();

                    // if it's standard always disable save unless it's netstate
                    if (_IntFileSelected == "S")
                    {
                        // Same rule for edits: outside NET the standard file is read-only in this
                        // dialog.
                        if (_SysVars.CallSys != CallIngSystem.NET)
                            this.btnSave.Enabled = false;
                    }
                }
            }
            else
            {
                // adding
                JurInt.JurisDefDataTable newJur = new JurInt.JurisDefDataTable();
                // Merging into a new typed table gives a copy that can take an extra column
                // without adding AlphaSort to the shared JurisDef table.
                newJur.Merge(_dsDecodes.Tables["JurisDef"]);
                newJur.Columns.Add("AlphaSort", typeof(string));

                foreach (DataRow dr in newJur.Rows)
                {
                    // JurCD 1 and 2 get keys "0001" and "0002". Other rows get their abbreviation
                    // padded to four characters, such as "AB  ". The two numeric keys therefore
                    // sort ahead of letter abbreviations.
                    if ((int)dr["JurCD"] == 1 || (int)dr["JurCD"] == 2)
                    {
                        // force the InterNet and NetState entries to the top of the list
                        dr["AlphaSort"] = dr["jurCD"].ToString().PadLeft(4, '0');
                    }
                    else
                    {
                        dr["AlphaSort"] = dr["Abbr"].ToString().PadRight(4, ' ');
                    }
                }

                // In IRS mode the filter "JurCD=1" leaves a single entry. Otherwise the empty
                // filter keeps every row, and all rows are sorted by AlphaSort before being copied
                // to a plain table for binding.
                DataTable newJur2 = new DataView(newJur, (IRS ? "JurCD=1" : ""), "AlphaSort", DataViewRowState.CurrentRows).ToTable();
                this.cmbjuris.SelectedIndexChanged -= new EventHandler(this.cmbjuris_SelectedIndexChanged);
                this.cmbjuris.DataSource = newJur2;
                this.cmbjuris.DisplayMember = "Abbr";
                this.cmbjuris.ValueMember = "JurCD";
                this.cmbjuris.SelectedValue = _jurCD;
                this.cmbjuris.SelectedIndexChanged += new EventHandler(this.cmbjuris_SelectedIndexChanged);

                // show options button if applicable
                this.btnOptions.Visible = ShowOptionsButton();
            }
        }

        /// <summary>
        /// Cancelling closes without raising ReloadIntScreen, so the caller only learns of it
        /// through DialogResult.Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion

        #region Data Saving and Deleting
        
        /// <summary>
        /// Validates the abbreviation, then runs the branch for _Action. Each branch that gets past
        /// validation writes its file, raises ReloadIntScreen, sets DialogResult and closes. Early
        /// returns leave the dialog open with nothing saved.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The abbreviation is placed inside single quotes in the DataTable.Select filters
            // below, so a quote in it would break those filter strings.
            if (this.txtAbbr.Text.Contains("'"))
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Single quote characters are not permitted in Abbreviated Description.", "Invalid Character", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.txtAbbr.Focus();
                return;
            }

            // Delete ignores the text boxes, so the required-entry check applies to the other
            // three actions only.
            if ((this._Action != "D") && (0 == this.txtAbbr.Text.Trim().Length))
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Please enter an Abbreviated Description prior to saving.", "Required Entry", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.txtAbbr.Focus();
                return;
            }

            // Stays true unless the file write returns non-zero. The event and DialogResult both
            // report this value.
            bool success = true;
            int retVal = 0;
            int nextIntTableNo;
            int nextTableInDS;

            switch (this._Action)
            {
                // Add creates a new table from the jurisdiction's default template. It gets one
                // rate row whose rates are zero.
                case "A":    // Adding a new interest rate table

                    // first validate the data they entered
                    if (this.txtAbbr.Text.Trim().Length == 0 || this.txtDesc.Text.Trim().Length == 0)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(this, "Please enter an Abbreviation and a Description for this new interest table.", "Add Table", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // get the next int no
                    if (_SysVars.CallSys == CallIngSystem.NET)
                    {
                        // NET numbers tables as jurisdiction times 1000 plus a counter, taking the
                        // first free slot. For JurCD 41 with 41001 and 41002 already in the
                        // standard table, the loop stops at 41003.
                        nextTableInDS = 1;

                        while (true)
                        {
                            // we can have up to 999 tables for a jurisdiction in netstate.
                            nextIntTableNo = (_jurCD * 1000) + nextTableInDS;

                            if (_dsStandard.Tables["DecIntTbls"].Select("IntNo=" + nextIntTableNo).Length > 0)
                            {
                                nextTableInDS++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Other systems take the number from RNG, built over the custom table's
                        // IntNo column. The RNG object is disposed right after use.
                        RNG nextNo = new RNG(10, 100000, 99999999, _dsCustom.Tables["DecIntTbls"], "IntNo");
                        nextIntTableNo = nextNo.getNo();
                        nextNo.Dispose();
                    }

                    // check to see if interest abbreviated description is already in use
                    DataRow[] stAbbrRows = _dsStandard.Tables["DecIntTbls"].Select("sDesc = '" + txtAbbr.Text.Trim() + "' And JurCD = " + _jurCD.ToString(), "", DataViewRowState.CurrentRows);
                    DataRow[] cuAbbrRows = _dsCustom.Tables["DecIntTbls"].Select("sDesc = '" + txtAbbr.Text.Trim() + "' And JurCD = " + _jurCD.ToString(), "", DataViewRowState.CurrentRows);

                    // A table in either file with the same trimmed abbreviation and the same
                    // jurisdiction blocks the add. No rows have been added yet at this point.
                    if (stAbbrRows.Length > 0 || cuAbbrRows.Length > 0)
                    {
                        MessageBox.Show("The Abbreviated Description entered is already assigned to another table within the same jurisdiction.  Please change to a unique description.", "Duplicate", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.txtAbbr.Focus();
                        return;
                    }

                    // first load the static file to determine which interest rate
                    // table is used as the default interest table for this jurisdiction
                    DataSet dsStatic = new DataSet();
                    // The static data file in sPathIN names the default table for each
                    // jurisdiction. A non-zero return aborts before any dataset is changed.
                    retVal = vdbDataLayer.LoadVDBtoDS(dsStatic, _SysVars.sPathIN.ToString() + "\\StaticINData.dat", "TaxType"); 

                    if (retVal != 0)
                    {
                        MessageBox.Show("An error occurred in determining the default Interest Table for the selected Jurisdiction.  Please contact support for assistance providing the following error code:  " + retVal.ToString(), "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    DataRow[] staticRows;

                    // The first TaxType row for the jurisdiction supplies DefIntTbl, the number of
                    // the template table.
                    staticRows = dsStatic.Tables["TaxType"].Select("JurCD = " + this._jurCD.ToString());
                    string defInt = staticRows[0]["DefIntTbl"].ToString();

                    dsStatic.Dispose();
                    
                    // find the interest table based on the default interest table from the static data file
                    DataRow[] intRows = _dsStandard.Tables["InterestTbls"].Select("IntNo = " + defInt, "BegDate", DataViewRowState.CurrentRows);
                    // The template summary row and its rate rows come from the standard dataset.
                    // The rate rows are sorted by BegDate, so intRows[0] is the earliest period.
                    DataRow decRow = _dsStandard.Tables["DecIntTbls"].Rows.Find(defInt);

                    // determine the spec codes for the selecte jurisdiction
                    this.SetSpecCodesValue();

                    // now save the new interest tables to VISF
                    // and add to dataset
                    if (_SysVars.CallSys == CallIngSystem.NET)
                    {
                        // Under NET, a missing template summary row falls back to empty headers
                        // and ByQtr 0. CalcOff and the Diff fields always start cleared.
                        System.Data.DataRow newDecRow = _dsStandard.Tables["DecIntTbls"].NewRow();
                        newDecRow["JurCD"] = _jurCD;
                        newDecRow["IntNo"] = nextIntTableNo;
                        newDecRow["HdrUnd"] = ((decRow != null) ? decRow["HdrUnd"] : "");
                        newDecRow["HdrLCU"] = ((decRow != null) ? decRow["HdrLCU"] : "");
                        newDecRow["HdrOvr"] = ((decRow != null) ? decRow["HdrOvr"] : "");
                        newDecRow["HdrGATT"] = ((decRow != null) ? decRow["HdrGATT"] : "");
                        newDecRow["CalcOff"] = "0";
                        newDecRow["Diff1"] = 0;
                        newDecRow["Diff2"] = 0;
                        newDecRow["Diff3"] = 0;
                        newDecRow["Diff4"] = 0;
                        newDecRow["ByQtr"] = ((decRow != null) ? decRow["ByQtr"] : 0);
                        newDecRow["sDesc"] = this.txtAbbr.Text.Trim();
                        newDecRow["Comm"] = this.txtDesc.Text.ToString();
                        newDecRow["SpecCDs"] = _SpecCodes;
                        // Packs today's date as a yyyymmdd integer, matching the stored
                        // IntFileDate form.
                        newDecRow["IntFileDate"] = ((DateTime.Now.Year * 10000) + (DateTime.Now.Month * 100) + (DateTime.Now.Day));
                        // Packs the time as hhmm, so 14:05 gives 1405.
                        newDecRow["IntFileTime"] = ((DateTime.Now.Hour * 100) + (DateTime.Now.Minute));
                        _dsStandard.Tables["DecIntTbls"].Rows.Add(newDecRow);

                        // create the interest rates
                        System.Data.DataRow newIntRow = _dsStandard.Tables["InterestTbls"].NewRow();
                        newIntRow["IntNo"] = nextIntTableNo;
                        // Without template rate rows, NET uses the literal start date and code 1
                        // for the three compounding columns. Otherwise it uses the template's
                        // earliest row.
                        newIntRow["BegDate"] = ((intRows.Length > 0) ? intRows[0]["BegDate"] : 19540101);
                        newIntRow["EndDate"] = 20991231;
                        newIntRow["Est"] = 0;
                        newIntRow["RUnder"] = 0;
                        newIntRow["RLCU"] = 0;
                        newIntRow["ROver"] = 0;
                        newIntRow["RGATT"] = 0;
                        newIntRow["CompCD"] = ((intRows.Length > 0) ? intRows[0]["CompCD"] : 1);
                        newIntRow["DaysCD"] = ((intRows.Length > 0) ? intRows[0]["DaysCD"] : 1);
                        newIntRow["CompOP"] = ((intRows.Length > 0) ? intRows[0]["CompOP"] : 1);
                        _dsStandard.Tables["InterestTbls"].Rows.Add(newIntRow);
                    }
                    else
                    {
                        // Non-NET systems add the new table to the custom dataset. The template
                        // values come from the standard dataset.
                        System.Data.DataRow newDecRow = _dsCustom.Tables["DecIntTbls"].NewRow();
                        newDecRow["JurCD"] = _jurCD;
                        newDecRow["IntNo"] = nextIntTableNo;
                        newDecRow["HdrUnd"] = decRow["HdrUnd"];
                        newDecRow["HdrLCU"] = decRow["HdrLCU"];
                        newDecRow["HdrOvr"] = decRow["HdrOvr"];
                        newDecRow["HdrGATT"] = decRow["HdrGATT"];
                        newDecRow["CalcOff"] = "0";
                        newDecRow["Diff1"] = 0;
                        newDecRow["Diff2"] = 0;
                        newDecRow["Diff3"] = 0;
                        newDecRow["Diff4"] = 0;
                        newDecRow["ByQtr"] = decRow["ByQtr"];
                        newDecRow["sDesc"] = this.txtAbbr.Text.Trim();
                        newDecRow["Comm"] = this.txtDesc.Text.ToString();
                        newDecRow["SpecCDs"] = _SpecCodes;
                        newDecRow["IntFileDate"] = ((DateTime.Now.Year * 10000) + (DateTime.Now.Month * 100) + (DateTime.Now.Day));
                        newDecRow["IntFileTime"] = ((DateTime.Now.Hour * 100) + (DateTime.Now.Minute));
                        _dsCustom.Tables["DecIntTbls"].Rows.Add(newDecRow);

                        // create the interest rates
                        System.Data.DataRow newIntRow = _dsCustom.Tables["InterestTbls"].NewRow();
                        newIntRow["IntNo"] = nextIntTableNo;
                        newIntRow["BegDate"] = intRows[0]["BegDate"];
                        newIntRow["EndDate"] = 20991231;
                        newIntRow["Est"] = 0;
                        newIntRow["RUnder"] = 0;
                        newIntRow["RLCU"] = 0;
                        newIntRow["ROver"] = 0;
                        newIntRow["RGATT"] = 0;
                        newIntRow["CompCD"] = intRows[0]["CompCD"];
                        newIntRow["DaysCD"] = intRows[0]["DaysCD"];
                        newIntRow["CompOP"] = intRows[0]["CompOP"];
                        _dsCustom.Tables["InterestTbls"].Rows.Add(newIntRow);
                    }

                    // 19320 - set the update flags
                    if (_SysVars.CallSys == CallIngSystem.DMI)
                    {
                        // Stamps the running assembly version into the first VersionControl row of
                        // _SysVars.CustInt for DMI or INT. NET changes no version row.
                        _SysVars.CustInt.VersionControl[0].DMI48 = _SysVars.ExecutingAssemblyVersion;
                    }
                    else if (_SysVars.CallSys == CallIngSystem.INT)
                    {
                        _SysVars.CustInt.VersionControl[0].IntNet = _SysVars.ExecutingAssemblyVersion;
                    } 

                    // NET writes the standard dataset to JurIntEditFile. Other systems write the
                    // custom dataset to CustInt.VISF under sAppData, including VersionControl.
                    if (_SysVars.CallSys == CallIngSystem.NET)
                    {
                        // now save the new interest tables to VISF
                        retVal = vdbDataLayer.SaveVISFDataChanges(_SysVars.JurIntEditFile, ref _dsStandard, new string[] { "DecIntTbls", "InterestTbls" });
                    }
                    else
                    {
                        // part A, only saving custint?! and versioncontrol
                        retVal = vdbDataLayer.SaveVISFDataChanges(_SysVars.sAppData + "\\CustInt.VISF", ref _dsCustom, new string[] { "DecIntTbls", "InterestTbls", "VersionControl" });
                    }

                    // A failed write keeps the added rows in memory but reports failure through
                    // the event and DialogResult.
                    if (retVal != 0)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(this, "An error occurred in adding the new Interest Table.  Please contact support with the following error code:  " + retVal.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        success = false;
                    }

                    // The event carries the new table number so the caller can select it after
                    // reloading.
                    ReloadIntScreen(this._Action, success, nextIntTableNo);
                    this.DialogResult = (success == false ? DialogResult.Cancel : DialogResult.OK);
                    this.Close();
                    return;

                // Edit's duplicate check excludes the table's own IntNo, so saving with an
                // unchanged abbreviation passes.
                case "E":

                    // first validate the data they entered
                    stAbbrRows = _dsStandard.Tables["DecIntTbls"].Select("sDesc = '" + txtAbbr.Text.Trim() + "' And JurCD = " + _jurCD.ToString() + " And IntNo <> " + this._IntNo.ToString(), "", DataViewRowState.CurrentRows);
                    cuAbbrRows = _dsCustom.Tables["DecIntTbls"].Select("sDesc = '" + txtAbbr.Text.Trim() + "' And JurCD = " + _jurCD.ToString() + " And IntNo <> " + this._IntNo.ToString(), "", DataViewRowState.CurrentRows);

                    if (stAbbrRows.Length > 0 || cuAbbrRows.Length > 0)
                    {
                        MessageBox.Show("The Abbreviated Description entered is already assigned to another table within the same jurisdiction.  Please change to a unique description.", "Duplicate", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.txtAbbr.Focus();
                        return;
                    }

                    // Edit changes the existing summary row in place. JurCD, IntNo, headers and
                    // rate rows are left as they are.
                    decRow = _dsVISF.Tables["DecIntTbls"].Rows.Find(this._IntNo);
                    decRow["sDesc"] = txtAbbr.Text.Trim();
                    decRow["Comm"] = this.txtDesc.Text.ToString();
                    decRow["SpecCDs"] = _SpecCodes;
                    decRow["IntFileDate"] = ((DateTime.Now.Year * 10000) + (DateTime.Now.Month * 100) + (DateTime.Now.Day));
                    decRow["IntFileTime"] = ((DateTime.Now.Hour * 100) + (DateTime.Now.Minute));

                    //21582
                    if (_SysVars.CallSys == CallIngSystem.INT)
                    {
                        _SysVars.CustInt.VersionControl[0].IntNet = _SysVars.ExecutingAssemblyVersion;
                    }
                    //21582
                    else if (_SysVars.CallSys == CallIngSystem.DMI)
                    {
                        _SysVars.CustInt.VersionControl[0].DMI48 = _SysVars.ExecutingAssemblyVersion;
                    }

                    // NET writes whichever dataset holds the row to JurIntEditFile. Other systems
                    // write JurInt.VISF or CustInt.VISF under sAppData, and only the custom file
                    // includes VersionControl.
                    if (_SysVars.CallSys == CallIngSystem.NET)
                    {
                        retVal = vdbDataLayer.SaveVISFDataChanges(_SysVars.JurIntEditFile, ref _dsVISF, new string[] { "DecIntTbls", "InterestTbls" });
                    }
                    else
                    {
                        string fileSelected = (_IntFileSelected == "S" ? "JurInt.VISF" : "CustInt.VISF");
                        retVal = vdbDataLayer.SaveVISFDataChanges(_SysVars.sAppData + "\\" + fileSelected, ref _dsVISF, (_IntFileSelected == "S" ? new string[] { "DecIntTbls", "InterestTbls" } : new string[] { "DecIntTbls", "InterestTbls", "VersionControl" }));
                    }

                    if (retVal != 0)
                    {
                        MessageBox.Show("An error occurred in updating the selected Interest Table.  Please contact support with the following error code:  " + retVal.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        success = false;
                    }

                    ReloadIntScreen(this._Action, success, this._IntNo);
                    this.DialogResult = (success == false ? DialogResult.Cancel : DialogResult.OK);
                    this.Close();
                    return;
                // Copy duplicates an existing table under a new number, keeping every rate period.
                // The jurisdiction may differ only when the source is JurCD 2.
                case "C":

                    // get the next int no
                    if (_SysVars.CallSys == CallIngSystem.NET)
                    {
                        // Same numbering as add. A copy moved to JurCD 1 gets a number from 1001
                        // up.
                        nextTableInDS = 1;

                        while (true)
                        {
                            // we can have up to 999 tables for a jurisdiction in netstate.
                            nextIntTableNo = (_jurCD * 1000) + nextTableInDS;

                            if (_dsStandard.Tables["DecIntTbls"].Select("IntNo=" + nextIntTableNo).Length > 0)
                            {
                                nextTableInDS++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        RNG nextNo = new RNG(10, 100000, 99999999, _dsCustom.Tables["DecIntTbls"], "IntNo");
                        nextIntTableNo = nextNo.getNo();
                        nextNo.Dispose();
                    }

                    // check to see if interest abbreviated description is already in use
                    stAbbrRows = _dsStandard.Tables["DecIntTbls"].Select("sDesc = '" + txtAbbr.Text.Trim() + "' And JurCD = " + _jurCD.ToString(), "", DataViewRowState.CurrentRows);
                    cuAbbrRows = _dsCustom.Tables["DecIntTbls"].Select("sDesc = '" + txtAbbr.Text.Trim() + "' And JurCD = " + _jurCD.ToString(), "", DataViewRowState.CurrentRows);

                    if (stAbbrRows.Length > 0 || cuAbbrRows.Length > 0)
                    {
                        MessageBox.Show("The Abbreviated Description entered is already assigned to another table within the same jurisdiction.  Please change to a unique description.", "Duplicate", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.txtAbbr.Focus();
                        return;
                    }

                    // The source rows come from the file the table was opened from. New rows go to
                    // the standard dataset under NET and to the custom dataset otherwise, whatever
                    // the source.
                    intRows = _dsVISF.Tables["InterestTbls"].Select("IntNo = " + this._IntNo, "BegDate", DataViewRowState.CurrentRows);
                    decRow = _dsVISF.Tables["DecIntTbls"].Rows.Find(this._IntNo);

                    // now save the new interest tables to VISF
                    // and add to dataset
                    if (_SysVars.CallSys == CallIngSystem.NET )
                    {                        
                        // Every summary field is copied, including CalcOff and the Diff values.
                        // Only the jurisdiction, number, abbreviation, description, spec codes and
                        // time stamp are new.
                        System.Data.DataRow newDecRow = _dsStandard.Tables["DecIntTbls"].NewRow();
                        newDecRow["JurCD"] = _jurCD;
                        newDecRow["IntNo"] = nextIntTableNo;
                        newDecRow["HdrUnd"] = decRow["HdrUnd"];
                        newDecRow["HdrLCU"] = decRow["HdrLCU"];
                        newDecRow["HdrOvr"] = decRow["HdrOvr"];
                        newDecRow["HdrGATT"] = decRow["HdrGATT"];
                        newDecRow["CalcOff"] = decRow["CalcOff"];
                        newDecRow["Diff1"] = decRow["Diff1"];
                        newDecRow["Diff2"] = decRow["Diff2"];
                        newDecRow["Diff3"] = decRow["Diff3"];
                        newDecRow["Diff4"] = decRow["Diff4"];
                        newDecRow["ByQtr"] = decRow["ByQtr"];
                        newDecRow["sDesc"] = this.txtAbbr.Text.Trim();
                        newDecRow["Comm"] = this.txtDesc.Text.ToString();
                        newDecRow["SpecCDs"] = _SpecCodes;
                        newDecRow["IntFileDate"] = ((DateTime.Now.Year * 10000) + (DateTime.Now.Month * 100) + (DateTime.Now.Day));
                        newDecRow["IntFileTime"] = ((DateTime.Now.Hour * 100) + (DateTime.Now.Minute));
                        _dsStandard.Tables["DecIntTbls"].Rows.Add(newDecRow);

                        // create the interest rates
                        foreach (DataRow intRow in intRows)
                        {
                            // One new rate row is created for each source period, in BegDate
                            // order, with all rates and codes copied.
                            System.Data.DataRow newIntRow = _dsStandard.Tables["InterestTbls"].NewRow();
                            newIntRow["IntNo"] = nextIntTableNo;
                            newIntRow["BegDate"] = intRow["BegDate"];
                            newIntRow["EndDate"] = intRow["EndDate"];
                            newIntRow["Est"] = intRow["Est"];
                            newIntRow["RUnder"] = intRow["RUnder"];
                            newIntRow["RLCU"] = intRow["RLCU"];
                            newIntRow["ROver"] = intRow["ROver"];
                            newIntRow["RGATT"] = intRow["RGATT"];
                            newIntRow["CompCD"] = intRow["CompCD"];
                            newIntRow["DaysCD"] = intRow["DaysCD"];
                            newIntRow["CompOP"] = intRow["CompOP"];
                            _dsStandard.Tables["InterestTbls"].Rows.Add(newIntRow);
                        }
                    }
                    else
                    {
                        System.Data.DataRow newDecRow = _dsCustom.Tables["DecIntTbls"].NewRow();
                        newDecRow["JurCD"] = _jurCD;
                        newDecRow["IntNo"] = nextIntTableNo;
                        newDecRow["HdrUnd"] = decRow["HdrUnd"];
                        newDecRow["HdrLCU"] = decRow["HdrLCU"];
                        newDecRow["HdrOvr"] = decRow["HdrOvr"];
                        newDecRow["HdrGATT"] = decRow["HdrGATT"];
                        newDecRow["CalcOff"] = decRow["CalcOff"];
                        newDecRow["Diff1"] = decRow["Diff1"];
                        newDecRow["Diff2"] = decRow["Diff2"];
                        newDecRow["Diff3"] = decRow["Diff3"];
                        newDecRow["Diff4"] = decRow["Diff4"];
                        newDecRow["ByQtr"] = decRow["ByQtr"];
                        newDecRow["sDesc"] = this.txtAbbr.Text.Trim();
                        newDecRow["Comm"] = this.txtDesc.Text.ToString();
                        newDecRow["SpecCDs"] = _SpecCodes;
                        newDecRow["IntFileDate"] = ((DateTime.Now.Year * 10000) + (DateTime.Now.Month * 100) + (DateTime.Now.Day));
                        newDecRow["IntFileTime"] = ((DateTime.Now.Hour * 100) + (DateTime.Now.Minute));
                        _dsCustom.Tables["DecIntTbls"].Rows.Add(newDecRow);

                        // create the interest rates
                        foreach (DataRow intRow in intRows)
                        {
                            System.Data.DataRow newIntRow = _dsCustom.Tables["InterestTbls"].NewRow();
                            newIntRow["IntNo"] = nextIntTableNo;
                            newIntRow["BegDate"] = intRow["BegDate"];
                            newIntRow["EndDate"] = intRow["EndDate"];
                            newIntRow["Est"] = intRow["Est"];
                            newIntRow["RUnder"] = intRow["RUnder"];
                            newIntRow["RLCU"] = intRow["RLCU"];
                            newIntRow["ROver"] = intRow["ROver"];
                            newIntRow["RGATT"] = intRow["RGATT"];
                            newIntRow["CompCD"] = intRow["CompCD"];
                            newIntRow["DaysCD"] = intRow["DaysCD"];
                            newIntRow["CompOP"] = intRow["CompOP"];
                            _dsCustom.Tables["InterestTbls"].Rows.Add(newIntRow);
                        }
                    }

                    // 19320 - set update flags
                    if (_SysVars.CallSys == CallIngSystem.DMI)
                    {
                        _SysVars.CustInt.VersionControl[0].DMI48 = _SysVars.ExecutingAssemblyVersion;
                    }
                    else if (_SysVars.CallSys == CallIngSystem.INT)
                    {
                        _SysVars.CustInt.VersionControl[0].IntNet = _SysVars.ExecutingAssemblyVersion;
                    } 

                    if (_SysVars.CallSys == CallIngSystem.NET)
                    {
                        // now save the new interest tables to VISF
                        retVal = vdbDataLayer.SaveVISFDataChanges(_SysVars.JurIntEditFile, ref _dsStandard, new string[] { "DecIntTbls", "InterestTbls" });
                    }
                    else
                    {
                        // part A, only saving custint?! and versioncontrol
                        retVal = vdbDataLayer.SaveVISFDataChanges(_SysVars.sAppData + "\\CustInt.VISF", ref _dsCustom, new string[] { "DecIntTbls", "InterestTbls", "VersionControl" });
                    }

                    if (retVal != 0)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(this, "An error occurred in copying the Interest Table.  Please contact support with the following error code:  " + retVal.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        success = false;
                    }

                    ReloadIntScreen(this._Action, success, nextIntTableNo);
                    this.DialogResult = (success == false ? DialogResult.Cancel : DialogResult.OK);
                    this.Close();
                    return;
                // Delete first refuses tables still in use, then asks for confirmation, marks the
                // rows deleted and writes the file.
                case "D":

                    // INT checks the modules of the current session. Other systems check the
                    // jurisdiction setup table, and only when it is loaded.
                    if (_SysVars.CallSys == CallIngSystem.INT)
                    {
                        // check current session data
                        int totalRows = _SysVars.CurrentModules.Module.Select("IntNo=" + this._IntNo).Length;

                        if (totalRows > 0)
                        {
                            DMICustomMessageBox.DMIMessageBox.Show(this, "The selected interest rate table cannot be deleted, it is currently assigned to " + totalRows.ToString() + " module(s) in the current client data file.  These modules must be assigned a different interest rate table before you can delete the selected table.", "Interest Table in Use", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                    }
                    else
                    {
                        // check jurisdictional setup data
                        if (_SysVars.dtJurDMI48 != null)
                        {
                            if (_SysVars.dtJurDMI48.Select("IntNo = " + this._IntNo, "", DataViewRowState.CurrentRows).Length > 0)
                            {
                                DMICustomMessageBox.DMIMessageBox.Show(this, "The selected interest rate table is currently assigned to a jurisdiction in the current client data file and cannot be deleted.", "Interest Rate Table", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                    }

                    // MessageBoxDefaultButton.Button2 makes No the default, so pressing Enter
                    // cancels the deletion.
                    DialogResult verifyDelete = DMICustomMessageBox.DMIMessageBox.Show(this, "Once a table is deleted, it may not be recalled.\r\n \r\n Proceed with the deletion?", "Confirm Deletion", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                    // Answering No leaves the dialog open and the rows untouched.
                    if (verifyDelete == DialogResult.No)
                    {
                        return;
                    }

                    // remove the specified table from the dataset
                    decRow = _dsVISF.Tables["DecIntTbls"].Rows.Find(this._IntNo);
                    // Rows are only marked deleted here. Selecting with CurrentRows afterwards
                    // still finds the rate rows, because they are separate rows not yet deleted.
                    decRow.Delete();

                    DataRow[] delRows = _dsVISF.Tables["InterestTbls"].Select("IntNo = " + this._IntNo, "", DataViewRowState.CurrentRows);

                    foreach (DataRow y in delRows)
                    {
                        y.Delete();
                    }

                    //21582
                    if (_SysVars.CallSys == CallIngSystem.INT)
                    {
                        _SysVars.CustInt.VersionControl[0].IntNet = _SysVars.ExecutingAssemblyVersion;
                    }
                    //21582
                    else if (_SysVars.CallSys == CallIngSystem.DMI)
                    {
                        _SysVars.CustInt.VersionControl[0].DMI48 = _SysVars.ExecutingAssemblyVersion;
                    }

                    // NET writes the changed dataset to JurIntEditFile.
                    if (_SysVars.CallSys == CallIngSystem.NET)
                    {
                        retVal = vdbDataLayer.SaveVISFDataChanges(_SysVars.JurIntEditFile, ref _dsVISF, new string[] { "DecIntTbls", "InterestTbls" });
                    }
                    else
                    {
                        // Outside NET the Delete button is disabled in Load for standard tables,
                        // so this path writes the custom dataset to CustInt.VISF together with
                        // VersionControl.
                        string filenm = "CustInt.VISF";

                        retVal = vdbDataLayer.SaveVISFDataChanges(_SysVars.sAppData + "\\" + filenm, ref _dsVISF, (filenm == "JurInt.VISF" ? new string[] { "DecIntTbls", "InterestTbls" } : new string[] { "DecIntTbls", "InterestTbls", "VersionControl" }));

                    }

                    if (retVal != 0)
                    {
                        MessageBox.Show("An error occurred in deleting the selected Interest Table.  Please contact support with the following error code:  " + retVal.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        success = false;
                    }

                    // Reports the deleted table's own number so the caller can drop it from its
                    // list.
                    ReloadIntScreen(this._Action, success, this._IntNo);
                    this.DialogResult = (success == false ? DialogResult.Cancel : DialogResult.OK);
                    this.Close();
                    return;
            }
        }

        #endregion

        #region Load and Manage Options

        /// <summary>
        /// Sets the spec codes as a string given the jurCD.
        /// </summary>
        private void SetSpecCodesValue()
        {

            // determine the spec codes for the selecte jurisdiction
            switch (_jurCD)
            {
                // Jurisdictions with a fixed preset get their own 25-character string. These nine
                // cases match those in ShowOptionsButton, so the Options button shows exactly for
                // jurisdictions with a preset.
                case 12: // Colorado
                    this._SpecCodes = "0100000000000000000000000";
                    break;
                case 41:  // Nevada
                    this._SpecCodes = "0000100100000000000000000";
                    break;
                case 46:   // Ohio
                    this._SpecCodes = "1000000000000000000000000";
                    break;
                case 47:    // Oklahoma
                    this._SpecCodes = "0010000000000000000000000";
                    break;
                case 38:
                    this._SpecCodes = "0001000000000000000000000";
                    break;
                case 48:
                    this._SpecCodes = "0000001000000000000000000";
                    break;

                case 37:
                    this._SpecCodes = "0000010000000000000000000";
                    break;

                case 15:
                    this._SpecCodes = "0000000010000000000000000";
                    break;

                case 17:
                    this._SpecCodes = "0000000000100000000000000";
                    break;

                // Any other jurisdiction gets the default string, so switching away from a preset
                // jurisdiction drops the earlier codes.
                default:
                    this._SpecCodes = "0000000000000000000000000";
                    break;
            }
        }

        /// <summary>
        /// Applies a combo selection to _jurCD only in add mode, or in copy mode from JurCD 2. For
        /// other modes it leaves the combo's value and _jurCD out of step.
        /// </summary>
        private void cmbjuris_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selIndex = 0;

            // Check for selection
            selIndex = Convert.ToInt32(cmbjuris.SelectedValue.ToString());

            // Selecting the current jurisdiction again changes nothing, so the spec codes are not
            // reset.
            if (selIndex == this._jurCD)
            {
                return;
            }

            // the jurisdiction may only be changed when adding or copying
            bool editState = ((this._Action == "A" || this._Action == "C") ? true : false);

            // Edit and delete keep the table's jurisdiction.
            if (editState == false)
            {
                return;
            }

            // a copy may only change jurisdiction when made from jurisdiction 2
            if (this._Action == "C" && this._sourceJurCD != 2)
            {
                return;
            }

            // Switching jurisdiction resets the spec codes to that jurisdiction's preset and shows
            // or hides Options to match.
            this._jurCD = Convert.ToInt32(cmbjuris.SelectedValue.ToString());
            this.SetSpecCodesValue();
            this.btnOptions.Visible = ShowOptionsButton();
        }

        /// <summary>
        /// Determines whether the options button applies to the current jurCD.
        /// </summary>
        private bool ShowOptionsButton()
        {
            // True for the nine jurisdictions that have a preset in SetSpecCodesValue, false for
            // every other JurCD.
            switch (_jurCD)
            {
                case 12:    // Colorado
                case 41:    // Nevada
                case 46:    // Ohio
                case 47:    // Oklahoma
                case 48:
                case 38:
                case 37:
                case 15:
                case 17:

                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Opens the options dialog for the current jurisdiction and spec codes. Results come back
        /// only through sendSpec into _SpecCodes.
        /// </summary>
        private void btnOptions_Click(object sender, EventArgs e)
        {
            // The last argument is true when _IntNo is 100000 or more. NET-numbered tables such as
            // 41003 stay below that.
            IntRatesSpecCodes frmIntSpecCodes = new IntRatesSpecCodes(this._jurCD, this._SpecCodes, this._SysVars, this._IntNo >= 100000);
            frmIntSpecCodes.sendSpec += new IntRatesSpecCodes.SendSpecCode(this.frmIntSpecCodes_sendSpec);
            int tempLoc = this.Location.Y;

            // Moves the dialog down from this form's top by an amount chosen by jurisdiction. A
            // form at Y 200 with JurCD 38 places it at 253, and any unlisted jurisdiction adds 69.
            tempLoc += (_jurCD == 41 ? 10 : _jurCD == 12 ? 38 : _jurCD == 38 ? 53 : _jurCD == 37 || _jurCD == 17 ? 61 : 69);

            frmIntSpecCodes.Location = new System.Drawing.Point(this.Location.X, tempLoc);
            frmIntSpecCodes.StartPosition = FormStartPosition.Manual;

            // The icon file is loaded from sRoot, and which file depends on whether the caller is
            // DMI.
            frmIntSpecCodes.Icon = (_SysVars.CallSys == CallIngSystem.DMI ? new System.Drawing.Icon(_SysVars.sRoot + "\\fin48.ico") : new System.Drawing.Icon(_SysVars.sRoot + "\\DMI1.ico"));
            
            frmIntSpecCodes.ShowDialog();
        }

        /// <summary>
        /// Replaces the whole spec-code string with what the options dialog sent, without checking
        /// length or content.
        /// </summary>
        private void frmIntSpecCodes_sendSpec(string strSpec)
        {
            _SpecCodes = strSpec;
        }

        #endregion
                
        #region Form Input Validation

        /// <summary>
        /// Typed quotes are swallowed here. Text that arrives another way, such as pasting, is
        /// caught by the check at the start of Save.
        /// </summary>
        private void txtAbbr_KeyPress(object sender, KeyPressEventArgs e)
        {
            // dont allow single quote
            if (e.KeyChar.ToString() == "'")
            {
                e.Handled = true;
            }
        }
        #endregion

        #region Designer Generated Code

        /// <summary>
        /// Container for designer components, disposed together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ComboBox cmbjuris;
        private Label lblJur;
        private TextBox txtDesc;
        private Label lblDesc;
        private Label lblAbbr;
        private Panel panel2;
        private TextBox txtAbbr;
        private Button btnCancel;
        private Button btnSave;
        private Button btnOptions;
        private Panel panel3;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only on an explicit dispose, then lets the base Form
            // release its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and wires the Click, KeyPress, SelectedIndexChanged
        /// and Load handlers. The constructor calls it before using any control.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOptions = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.txtAbbr = new System.Windows.Forms.TextBox();
            this.lblAbbr = new System.Windows.Forms.Label();
            this.txtDesc = new System.Windows.Forms.TextBox();
            this.lblDesc = new System.Windows.Forms.Label();
            this.cmbjuris = new System.Windows.Forms.ComboBox();
            this.lblJur = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOptions
            // 
            this.btnOptions.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnOptions.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.btnOptions.Location = new System.Drawing.Point(259, 28);
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(68, 26);
            this.btnOptions.TabIndex = 7;
            this.btnOptions.Text = "Options";
            this.btnOptions.UseVisualStyleBackColor = false;
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnSave);
            this.panel2.Location = new System.Drawing.Point(2, 285);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(353, 56);
            this.panel2.TabIndex = 6;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.btnCancel.Location = new System.Drawing.Point(193, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 26);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnSave.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.btnSave.Location = new System.Drawing.Point(65, 12);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(85, 26);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // txtAbbr
            // 
            this.txtAbbr.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.txtAbbr.Location = new System.Drawing.Point(23, 247);
            this.txtAbbr.MaxLength = 40;
            this.txtAbbr.Name = "txtAbbr";
            this.txtAbbr.Size = new System.Drawing.Size(304, 21);
            this.txtAbbr.TabIndex = 5;
            this.txtAbbr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAbbr_KeyPress);
            // 
            // lblAbbr
            // 
            this.lblAbbr.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.lblAbbr.Location = new System.Drawing.Point(22, 192);
            this.lblAbbr.Name = "lblAbbr";
            this.lblAbbr.Size = new System.Drawing.Size(317, 42);
            this.lblAbbr.TabIndex = 4;
            this.lblAbbr.Text = "Abbreviated Description - This appears in the jurisdiction selection box on the \'U" +
    "pdate Interest Rates\' screen.";
            // 
            // txtDesc
            // 
            this.txtDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.txtDesc.Location = new System.Drawing.Point(22, 84);
            this.txtDesc.MaxLength = 250;
            this.txtDesc.Multiline = true;
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDesc.Size = new System.Drawing.Size(305, 93);
            this.txtDesc.TabIndex = 3;
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.lblDesc.Location = new System.Drawing.Point(22, 65);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(71, 13);
            this.lblDesc.TabIndex = 2;
            this.lblDesc.Text = "Description";
            // 
            // cmbjuris
            // 
            this.cmbjuris.AllowDrop = true;
            this.cmbjuris.BackColor = System.Drawing.Color.White;
            this.cmbjuris.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbjuris.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.cmbjuris.FormattingEnabled = true;
            this.cmbjuris.Location = new System.Drawing.Point(24, 33);
            this.cmbjuris.Name = "cmbjuris";
            this.cmbjuris.Size = new System.Drawing.Size(71, 23);
            this.cmbjuris.TabIndex = 1;
            this.cmbjuris.SelectedIndexChanged += new System.EventHandler(this.cmbjuris_SelectedIndexChanged);
            // 
            // lblJur
            // 
            this.lblJur.AutoSize = true;
            this.lblJur.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.lblJur.Location = new System.Drawing.Point(22, 15);
            this.lblJur.Name = "lblJur";
            this.lblJur.Size = new System.Drawing.Size(70, 13);
            this.lblJur.TabIndex = 0;
            this.lblJur.Text = "Jurisdiction";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.Control;
            this.panel3.Controls.Add(this.btnOptions);
            this.panel3.Controls.Add(this.lblJur);
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Controls.Add(this.cmbjuris);
            this.panel3.Controls.Add(this.txtAbbr);
            this.panel3.Controls.Add(this.lblDesc);
            this.panel3.Controls.Add(this.lblAbbr);
            this.panel3.Controls.Add(this.txtDesc);
            this.panel3.Location = new System.Drawing.Point(8, 9);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(355, 343);
            this.panel3.TabIndex = 1;
            // 
            // InterestRateAEC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Navy;
            this.ClientSize = new System.Drawing.Size(371, 379);
            this.ControlBox = false;
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InterestRateAEC";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "  ";
            this.Load += new System.EventHandler(this.InterestRateAEC_Load);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
