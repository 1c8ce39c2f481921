/*
 * Shows interest-rate tables as a plug-in screen inside a host program, lets the user pick a
 * standard or custom table, and sends every change through modal dialogs. The host calls LoadThis,
 * which fills a SysWide object and calls INLoad. INLoad reads the tables, builds the decode
 * snapshot and the grid columns, and loads the combo through LoadDataTables and LoadJurCombobox.
 * Each combo selection goes through cmbIntTbl_SelectedIndexChanged, which sets _IntNo, _JurCD and
 * the header strings before LoadGrid fills the grid. The dialogs receive the shared data sets by
 * reference and call back into frmIntAEC_ReloadIntScreen or RateChange_RefreshGrid to refresh the
 * screen. The radio state decides which set every lookup reads, and MainformClosing runs the
 * close-time sync.
 */
using InterestRatesPlugInLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace InterestRateControl
{
    public class InterestRates : InterestRatePlugIn
    {
        #region Class Variables
        /// <summary>
        /// Column indexes of the rate grid. Columns 0 to 8 are shown, and 9 to 12 hold raw keys
        /// that stay hidden. BuildGrid's switch and LoadGrid's cell writes both depend on these
        /// numbers, so they must stay in step.
        /// </summary>
        private const int _ColStartDate = 0;
        private const int _ColEndDate = 1;
        private const int _ColUnderpay = 2;
        private const int _ColLCU = 3;
        private const int _ColOverpay = 4;
        private const int _ColGATT = 5;
        private const int _ColEstimate = 6;
        private const int _ColCompMethDesc = 7;
        private const int _ColDayCountDesc = 8;
        private const int _ColStartDateInt = 9;
        private const int _ColCompCodeUnder = 10;
        private const int _ColCompCodeOver = 11;
        /// <summary>
        /// Besides naming column 12, this constant is compared against computation codes and
        /// jurisdiction codes elsewhere in the class. Changing its value would change those tests
        /// as well as the column.
        /// </summary>
        private const int _ColDayCount = 12;

        /// <summary>
        /// A new SysWide is made on each LoadThis call. It is passed to every dialog, by reference
        /// to the rate dialog, and to the close-time sync, so it carries shared state both ways.
        /// </summary>
        private SysWide _SysVars;

        /// <summary>
        /// The host object is kept so that InterestRates_FormClosing can hand it to the sync step.
        /// </summary>
        private INObject _IN;
        private int _prodNo;
        /// <summary>
        /// Header texts of the current table, trimmed. A blank LCU or GATT header hides that column
        /// in LoadGrid and picks the HdrFlag value in the report.
        /// </summary>
        private string _HdrUnd;
        private string _HdrLCU;
        private string _HdrOvr;
        private string _HdrGATT;
        private int _IntByQtr;
        /// <summary>
        /// Jurisdiction code of the selected table. It defaults to 1, is the first half of every
        /// IntComp and IntDYYR key, and is given to the add, edit and options dialogs.
        /// </summary>
        private int _JurCD;
        /// <summary>
        /// Flag string for the options dialog. It is seeded by SetSpecCodesValue and then replaced
        /// by whatever the dialog sends back through frmIntSpecCodes_sendSpec.
        /// </summary>
        private string _SpecCodes;
        /// <summary>
        /// Current table number. 0 means no table, and the table and rate guards test for it. The
        /// placeholder row described in LoadDataTables sets it to 1001.
        /// </summary>
        private int _IntNo;

        /// <summary>
        /// Holds copies of IntComp, IntDYYR and JurisDef taken from the standard set. Custom and
        /// standard tables are decoded with the same copies.
        /// </summary>
        private DataSet _dsIntDecodes;
        /// <summary>
        /// Standard tables. Under DMIMAIN61 this is the same object as _dsCustInt, so writes to one
        /// are seen through the other.
        /// </summary>
        private DataSet _dsJurInt;
        private DataSet _dsCustInt;
        /// <summary>
        /// Ordered list of the tables shown in the combo. LoadDataTables rebuilds it on every call,
        /// and LoadJurCombobox reads it in that order.
        /// </summary>
        private InterestRateControl.DataSets.JurInt.DecIntTblsDataTable _dtDecIntSorted;
        /// <summary>
        /// These starting widths are replaced in the constructor by the sizes of the designer sizer
        /// labels.
        /// </summary>
        private int _ColWidthDates = 77;
        private int _ColWidthRates = 64;
        private int _ColWidthEst = 30;
        private int _ColWidthCompMeth = 242;
        private int _ColWidthCompMeth48 = 262;
        private int _ColWidthDayCnt = 75;

        /// <summary>
        /// Data source of the combo, with IntNo as value and DisplayValue as text. A new table is
        /// made on each reload, and btnTblDel_Click reads its row count after a delete.
        /// </summary>
        private DataTable _dtIntTblsCombo;
        private ReportingUtils.Rpt_Utils Rpt_Utils;
        private ToolTip TT;
        private string _release;
        /// <summary>
        /// True while INLoad sets the radios, so that both CheckedChanged handlers return at once
        /// and do not reload.
        /// </summary>
        private bool _loading;
        #endregion
        /// <summary>
        /// Forms in this list are closed and disposed when the screen closes, unless they are
        /// already disposed.
        /// </summary>
        public System.Collections.Generic.List<System.Windows.Forms.Form> Reports = new List<Form>();
        #region Constructors
        public InterestRates()
        {
            // InitializeComponent must run first, because it creates the sizer labels that are
            // read next.
            InitializeComponent();

            // The widths come from labels whose sizes scale with the form's font. The column
            // widths set in BuildGrid therefore follow the same scaling as the rest of the layout.
            _ColWidthDates   = col77h20sizer.Width;
            _ColWidthRates   = col64sizer.Width;
            _ColWidthEst     = col30ch30sizer.Width;
            _ColWidthCompMeth = col242sizer.Width;
            _ColWidthCompMeth48 = col262sizer.Width;
            _ColWidthDayCnt  = col75sizer.Width;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Set from the host in LoadThis and read-only to callers.
        /// </summary>
        public int ProdNo
        {
            get
            {
                return _prodNo;
            }
        }
        /// <summary>
        /// Stored as given. The report takes its release text from SysWide instead.
        /// </summary>
        public String Release
        {
            get
            {
                return _release;
            }
            set
            {
                _release = value;
            }
        }
        #endregion
        #region Standard Data Methods
        /// <summary>
        /// Entry point from the host. It copies the host's data sets into local SysWide copies,
        /// adjusts the layout to the calling system, loads the stored passwords once per process
        /// and then loads the screen.
        /// </summary>
        public override void LoadThis(INObject IN)
        {
            // Kept for the sync in InterestRates_FormClosing. It must be set before the close path
            // runs.
            _IN = IN;

            _SysVars = new SysWide();

            // The same ProdNo is copied into SysWide further down, and radioCustom_CheckedChanged
            // tests it there.
            _prodNo = IN.ProdNo;
            _SysVars.CallSys = IN.CallSys;

            // Merge copies the host's rows into new typed sets, so edits here do not change the
            // host's objects until the sync on close.
            _SysVars.JurInt = new InterestRateControl.DataSets.JurInt();
            _SysVars.JurInt.Merge((DataSet)IN.JurInt);

            // Custom tables use the same JurInt typed schema as the standard ones, so one lookup
            // code path serves both.
            _SysVars.CustInt = new InterestRateControl.DataSets.JurInt();
            _SysVars.CustInt.Merge((DataSet)IN.CustInt);

            _SysVars.CurrentFileCustInt = new InterestRateControl.DataSets.JurInt();
            // Unlike JurInt and CustInt, this host value may be null. The typed set is then left
            // empty.
            if (IN.CurrentFileCustInt != null)
                _SysVars.CurrentFileCustInt.Merge((DataSet)IN.CurrentFileCustInt);

            // Only QUAMERA48 passes modules, general data, tax types and a current table number.
            // INLoad later uses CurrentIntNo to reselect the host's table.
            if (_SysVars.CallSys == CallIngSystem.QUAMERA48)
            {
                _SysVars.CurrentModules = new InterestRateControl.DataSets.dsModule();
                if (IN.CurrentModules != null)
                    _SysVars.CurrentModules.Merge((DataSet)IN.CurrentModules);

                _SysVars.CurrentGeneral = new InterestRateControl.DataSets.dsGeneral();
                if (IN.CurrentGeneral != null)
                    _SysVars.CurrentGeneral.Merge((DataSet)IN.CurrentGeneral);

                _SysVars.TaxTypes = new InterestRateControl.DataSets.JurInt.TaxTypeDataTable();
                _SysVars.TaxTypes.Merge((DataTable)IN.TaxTypes);

                _SysVars.CurrentIntNo = IN.CurrentIntNo;
            }
            else if (_SysVars.CallSys == CallIngSystem.DMIMAIN)
            {
                // Unlike the other branches, this keeps the host's table object itself instead of
                // merging its rows into a new set.
                _SysVars.dtJurDMI48 = (DataTable)IN.CurrentModules;
                // DMIMAIN has no filler panel to the right of the grid.
                pnlGrdFill.Parent.Controls.Remove(pnlGrdFill);
            }
            else if (_SysVars.CallSys == CallIngSystem.DMIMAIN61)
            {
                // DMIMAIN61 edits one file. INLoad reads both the standard and the custom tables
                // from it.
                _SysVars.JurIntEditFile = this.FileName;
            }

            // These host values are copied as they come. sNRFile starts empty and is cleared again
            // if the close-time sync fails.
            _SysVars.ProdNo             = IN.ProdNo;
            _SysVars.sAppData           = IN.sAppData;
            _SysVars.sNRFile            = "";
            _SysVars.sPathIN            = IN.sPathIN;
            _SysVars.sRoot              = IN.sRoot;
            _SysVars.ExecutingAssemblyVersion = IN.ExecutingAssemblyVersion;
            _SysVars.currentDMIfile     = IN.currentDMIfile;
            _SysVars.LicenseValid       = IN.LicenseValid;
            _SysVars.NVersion           = IN.NVersion;

            // Resets the per-table state, so nothing from a previous table survives into the new
            // load.
            _HdrUnd = _HdrLCU = _HdrOvr = _HdrGATT = "";
            _IntByQtr = 0;
            _JurCD = 1;
            _IntNo = 0;

            // The reporting helper is tied to the host form.
            Rpt_Utils = new ReportingUtils.Rpt_Utils(MainForm);

            TT = new ToolTip();
            FpV4.Reset(fpMainGrd);

            processINF.SerialLoaderRO IOLoad;

            // Copy PW's from IN file
            if (vdbDataLayer.IRPW == null)
            {
                // Passwords are read only while IRPW is still null. After a successful read the
                // next LoadThis skips this block.
                IOLoad = new processINF.SerialLoaderRO();
                if (IOLoad.Unload())
                {
                    vdbDataLayer.OldDMI = IOLoad.ODMI;
                    vdbDataLayer.CRPW = IOLoad.s;
                    vdbDataLayer.OPW = IOLoad.os;
                    vdbDataLayer.IRPW = IOLoad.sIR;
                    vdbDataLayer.OIRPW = IOLoad.osIR;
                    vdbDataLayer.BCPW = IOLoad.sBC;
                    vdbDataLayer.OBCPW = IOLoad.osBC;

                    IOLoad = null;
                }
                else
                {
                    // On failure the method returns before INLoad. The screen stays empty and IRPW
                    // stays null, so the next LoadThis tries the read again.
                    QUAMERACustomMessageBox.QUAMERAMessageBox.Show(
                        this,
                        "Critical system component is either corrupt or missing.  Please contract support or assistance.");
                    return;
                }
            }

            // INLoad runs only after the password fields are set, or were already set.
            INLoad();

            // When not run from the host, the close button is hidden.
            if (HostRun == false)
                btnClose.Visible = false;
        }
        /// <summary>
        /// Reloads everything from disk: the tables, the decodes and the combo. It then reselects
        /// the host's current table under QUAMERA48.
        /// </summary>
        public override void INLoad()
        {
            // _loading stops the radio CheckedChanged handlers from reloading while the radios are
            // set below.
            _loading = true;

            // These assignments would normally fire the CheckedChanged handlers. _loading, set
            // above, makes the handlers return at once.
            radioStandard.Checked = true;
            radioCustom.Checked = false;

            // A new set is read on every call and replaces what the previous load held in
            // _dsJurInt.
            _dsJurInt = new DataSet();

            int retVal = 0;

            // If the edit file is missing under DMIMAIN61, nothing is loaded, retVal stays 0 and
            // the screen shows no tables.
            if (_SysVars.CallSys == CallIngSystem.DMIMAIN61 && File.Exists(_SysVars.JurIntEditFile))
            {
                // The same file provides both sets under DMIMAIN61.
                retVal = vdbDataLayer.LoadVDBtoDS(_dsJurInt, _SysVars.JurIntEditFile);
                // Under DMIMAIN61 the standard and custom references point to the same data set.
                _dsCustInt = _dsJurInt;
            }

            if (_SysVars.CallSys != CallIngSystem.DMIMAIN61)
            {
                // The other hosts read the standard tables from JurInt.VISF in the sAppData
                // folder. The custom tables come from the host through SysWide.
                retVal = vdbDataLayer.LoadVDBtoDS(_dsJurInt, _SysVars.sAppData + "\\JurInt.VISF");
            }

            // A negative return from LoadVDBtoDS is treated as a load failure and closes the host
            // form.
            if (retVal < 0)
            {
                QUAMERACustomMessageBox.QUAMERAMessageBox.Show(
                    this, "An error occurred in loading the standard Interest Tables.  Please contact support providing the following error code:  " + retVal.ToString(), "Error on Load", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                MainForm.Close();
                return;
            }

            if (_SysVars.CallSys == CallIngSystem.DMIMAIN61)
            {
                // DMIMAIN61 works on a single file, so there is nothing to switch to and nothing
                // to import.
                pnlRadioBtns.Visible = false;
                btnImport.Visible = false;
            }
            else
            {
                // _dsCustInt becomes the same object as SysWide.CustInt. Changes the dialogs make
                // through _dsCustInt are therefore held by _SysVars, which the close-time sync is
                // given.
                _dsCustInt = _SysVars.CustInt;
            }

            _dsIntDecodes = new DataSet();

            if (_dsJurInt.Tables.Count > 0)
            {
                // The decode tables are copies, so the lookups use a snapshot taken at load time.
                _dsIntDecodes.Tables.Add(_dsJurInt.Tables["IntComp"].Copy());
                _dsIntDecodes.Tables.Add(_dsJurInt.Tables["IntDYYR"].Copy());
                _dsIntDecodes.Tables.Add(_dsJurInt.Tables["JurisDef"].Copy());
            }

            // Marks the copied decode rows as unchanged.
            _dsIntDecodes.AcceptChanges();

            if (_SysVars.CallSys == CallIngSystem.DMIMAIN)
            {
                // DMIMAIN takes its panel colours from SysWide. Every other host gets a fixed
                // grey.
                pnlHdr.BackColor = _SysVars.colorDark1;
                pnlRateGrid.BackColor = _SysVars.colorDark1;
                pnlTblMaint.BackColor = _SysVars.colorLight1;
                pnlFtr.BackColor = _SysVars.colorDark1;
                pnlGrdFill.BackColor = _SysVars.colorDark1;
                panel1.BackColor = _SysVars.colorDark1;
            }
            else
            {
                pnlHdr.BackColor = Color.Gainsboro;
                pnlRateGrid.BackColor = Color.Gainsboro;
                pnlTblMaint.BackColor = Color.Gainsboro;
                pnlFtr.BackColor = Color.Gainsboro;
                pnlGrdFill.BackColor = Color.Gainsboro;
                // Only hosts other than DMIMAIN force the table and footer panels visible. DMIMAIN
                // keeps the designer setting.
                pnlTblMaint.Visible = true;
                pnlFtr.Visible = true;
            }

            if (_dsJurInt.Tables.Count != 0)
            {
                // LoadDataTables fills the combo before BuildGrid sets up columns, and the grid is
                // filled only after both have run.
                LoadDataTables();

                BuildGrid();

                if (cmbIntTbl.Items.Count > 0)
                {
                    // Rebinding usually leaves index 0 selected already, so assigning 0 need not
                    // raise the event. The handler is called directly so that the grid loads
                    // anyway.
                    cmbIntTbl.SelectedIndex = 0;
                    cmbIntTbl_SelectedIndexChanged(null, null);
                    fpMainGrd.Enabled = true;
                }
                else
                {
                    _IntNo = 0;
                    fpMainGrd.Enabled = false;
                }
            }

            // _loading is cleared before the reselect below, so that checking Custom there reloads
            // the combo.
            _loading = false;

            // The host's current table is looked for first among the standard tables and then
            // among the custom ones. If it is found in neither, the screen goes back to standard.
            if (_SysVars.CallSys == CallIngSystem.QUAMERA48)
            {
                bool bFound = false;
                // The lookup runs against the combo's own data source, so it only finds tables
                // that LoadDataTables listed under the current radio state and IRS filter.
                DataTable dt = (DataTable)cmbIntTbl.DataSource;
                if (dt.Select("IntNo=" + _SysVars.CurrentIntNo.ToString()).Length > 0)
                {
                    // Setting SelectedValue raises SelectedIndexChanged, which is attached again
                    // at this point, and that reloads the grid for this table.
                    cmbIntTbl.SelectedValue = _SysVars.CurrentIntNo;
                    bFound = true;
                }
                else
                {
                    // Checking Custom here reloads the combo through radioCustom_CheckedChanged,
                    // because _loading is already false. That is why the data source is read again
                    // below.
                    radioCustom.Checked = true;
                    dt = (DataTable)cmbIntTbl.DataSource;
                    if (dt.Select("IntNo=" + _SysVars.CurrentIntNo.ToString()).Length > 0)
                    {
                        cmbIntTbl.SelectedValue = _SysVars.CurrentIntNo;
                        bFound = true;
                    }
                }
                if (bFound == false)
                {
                    radioStandard.Checked = true;
                }
            }
        }

        private void InterestRates_Load(object sender, EventArgs e)
        {
        }

        #endregion
        #region Event Handlers
        /// <summary>
        /// Callback from the table dialog after Add (A), Copy (C), Edit (E) or Delete (D). Nothing
        /// is refreshed when the save failed.
        /// </summary>
        private void frmIntAEC_ReloadIntScreen(string action, bool saveSuccess, int intNo)
        {
            if (!saveSuccess)
                return;

            // The action codes are the same letters the table buttons pass to InterestRateAEC.
            switch (action)
            {
                case "A":
                case "C":
                    // The Click handlers are unhooked while the radio state is forced to Custom.
                    radioCustom.Click -= new EventHandler(radioCustom_Click);
                    radioStandard.Click -= new EventHandler(radioStandard_Click);
                    if (!radioCustom.Checked)
                    {
                        // Because _loading is false here, this assignment runs
                        // radioCustom_CheckedChanged, which loads the custom list. LoadDataTables
                        // below then builds it again.
                        radioCustom.Checked = true;
                        radioStandard.Checked = false;
                    }
                    LoadDataTables();
                    // _IntNo is set after the list is rebuilt, so the check below compares the
                    // combo against the number the dialog returned.
                    _IntNo = intNo;
                    // If the combo already shows the new IntNo, setting SelectedValue would not
                    // fire the change event, so the handler is called directly.
                    if (cmbIntTbl.SelectedValue is int && (int)cmbIntTbl.SelectedValue == _IntNo)
                    {
                        cmbIntTbl_SelectedIndexChanged(cmbIntTbl, null);
                    }
                    else
                    {
                        cmbIntTbl.SelectedValue = _IntNo;
                    }
                    radioCustom.Click += new EventHandler(radioCustom_Click);
                    radioStandard.Click += new EventHandler(radioStandard_Click);
                    break;
                case "E":
                    // Edit leaves the radio state as it is, so the list rebuilt is the one on
                    // display.
                    _IntNo = intNo;
                    LoadDataTables();
                    if (cmbIntTbl.SelectedValue is int && (int)cmbIntTbl.SelectedValue == _IntNo)
                    {
                        cmbIntTbl_SelectedIndexChanged(cmbIntTbl, null);
                    }
                    else
                    {
                        cmbIntTbl.SelectedValue = _IntNo;
                    }
                    break;
                case "D":
                    // After a delete, the cursor goes to the first table in the rebuilt list.
                    LoadDataTables();
                    if (cmbIntTbl.Items.Count > 0)
                    {
                        cmbIntTbl.SelectedIndex = 0;
                        cmbIntTbl_SelectedIndexChanged(null, null);
                        fpMainGrd.Enabled = true;
                    }
                    else
                    {
                        _IntNo = 0;
                        fpMainGrd.Enabled = false;
                    }
                    break;
            }
        }
        /// <summary>
        /// Add needs a selected table, because the new table takes its jurisdiction from the
        /// current _JurCD.
        /// </summary>
        protected void btnTblAdd_Click(object sender, EventArgs e)
        {
            if (_IntNo == 0) {
                QUAMERACustomMessageBox.QUAMERAMessageBox.Show(this, "Select an Interest Table belonging to the Jurisdiction to which a new table is to  be added prior to clicking Add.", "Unknown Jurisdiction", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // "S" or "C" tells the dialog which set the selected table belongs to.
            String s = (radioStandard.Checked ? "S" : "C");
            // The dialog receives both table sets and the decodes by reference, with the current
            // table and jurisdiction. It reports back through ReloadIntScreen.
            InterestRateAEC f = new InterestRateAEC("A", ref _dsJurInt, ref _dsCustInt, _SysVars, ref _dsIntDecodes, _IntNo, _JurCD, s);
            f.Text = "Add Table";
            f.ReloadIntScreen += new InterestRateAEC.ReloadInterestRate(frmIntAEC_ReloadIntScreen);
            // Centres the dialog on the host form. For example, with the form at X 100 and 900
            // wide and the dialog 400 wide, X is 100 + 450 - 200 = 350.
            f.Location = new Point(MainForm.Location.X + MainForm.Width / 2 - f.Width / 2, MainForm.Location.Y + MainForm.Height / 2 - f.Height / 2);
            f.StartPosition = FormStartPosition.Manual;

            f.IRS = IRS;

            // DMIMAIN gets fin48.ico and every other host QUAMERA1.ico, both read from sRoot. A
            // missing icon file throws here.
            f.Icon = _SysVars.CallSys == CallIngSystem.DMIMAIN ? new Icon(_SysVars.sRoot + "\\fin48.ico") : new Icon(_SysVars.sRoot + "\\QUAMERA1.ico");
            DialogResult by = f.ShowDialog();
            if (by == DialogResult.OK)
            {
                // CustIntModified depends only on the dialog's result. The screen refresh comes
                // from the callback.
                CustIntModified = true;
            }
        }
        protected void btnTblEdit_Click(object sender, EventArgs e)
        {
            if (_IntNo == 0)
            {
                // This guard shows the standard MessageBox, while the other table guards use the
                // custom message box.
                MessageBox.Show("Select an Interest Table prior to clicking Edit.", "Unknown Table", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            String s = (radioStandard.Checked ? "S" : "C");
            // Edit is passed the same state as Add. Only the action letter and the caption differ.
            InterestRateAEC f = new InterestRateAEC("E", ref _dsJurInt, ref _dsCustInt, _SysVars, ref _dsIntDecodes, _IntNo, _JurCD, s);
            f.Text = "Edit Table";
            f.ReloadIntScreen += new InterestRateAEC.ReloadInterestRate(frmIntAEC_ReloadIntScreen);
            f.Location = new Point(MainForm.Location.X + MainForm.Width / 2 - f.Width / 2, MainForm.Location.Y + MainForm.Height / 2 - f.Height / 2);
            f.StartPosition = FormStartPosition.Manual;

            f.IRS = IRS;

            f.Icon = _SysVars.CallSys == CallIngSystem.DMIMAIN ? new Icon(_SysVars.sRoot + "\\fin48.ico") : new Icon(_SysVars.sRoot + "\\QUAMERA1.ico");
            DialogResult by = f.ShowDialog();
            if (by == DialogResult.OK)
            {
                CustIntModified = true;
            }
        }
        protected void btnTblCopy_Click(object sender, EventArgs e)
        {
            if (_IntNo == 0)
            {
                QUAMERACustomMessageBox.QUAMERAMessageBox.Show(this, "Select an Interest Table prior to clicking Copy.", "Unknown Table", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            String s = (radioStandard.Checked ? "S" : "C");
            // Copy is also enabled for standard tables. After a successful save the callback
            // switches the screen to Custom and selects the number the dialog returns.
            InterestRateAEC f = new InterestRateAEC("C", ref _dsJurInt, ref _dsCustInt, _SysVars, ref _dsIntDecodes, _IntNo, _JurCD, s);
            f.Text = "Copy Table";
            f.ReloadIntScreen += new InterestRateAEC.ReloadInterestRate(frmIntAEC_ReloadIntScreen);
            f.Location = new Point(MainForm.Location.X + MainForm.Width / 2 - f.Width / 2, MainForm.Location.Y + MainForm.Height / 2 - f.Height / 2);
            f.StartPosition = FormStartPosition.Manual;

            f.IRS = IRS;

            f.Icon = _SysVars.CallSys == CallIngSystem.DMIMAIN ? new Icon(_SysVars.sRoot + "\\fin48.ico") : new Icon(_SysVars.sRoot + "\\QUAMERA1.ico");
            DialogResult by = f.ShowDialog();
            if (by == DialogResult.OK)
            {
                CustIntModified = true;
            }
        }
        protected void btnTblDel_Click(object sender, EventArgs e)
        {
            if (_IntNo == 0)
            {
                QUAMERACustomMessageBox.QUAMERAMessageBox.Show(this, "Select an Interest Table prior to clicking Delete.", "Unknown Table", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            String s = (radioStandard.Checked ? "S" : "C");
            // Delete is guarded only by _IntNo. LoadDataTables disables the button for standard
            // lists and when there is no real table.
            InterestRateAEC f = new InterestRateAEC("D", ref _dsJurInt, ref _dsCustInt, _SysVars, ref _dsIntDecodes, _IntNo, _JurCD, s);
            f.Text = "Delete Table";
            f.ReloadIntScreen += new InterestRateAEC.ReloadInterestRate(frmIntAEC_ReloadIntScreen);
            f.Location = new Point(MainForm.Location.X + MainForm.Width / 2 - f.Width / 2, MainForm.Location.Y + MainForm.Height / 2 - f.Height / 2);
            f.StartPosition = FormStartPosition.Manual;

            f.IRS = IRS;

            f.Icon = _SysVars.CallSys == CallIngSystem.DMIMAIN ? new Icon(_SysVars.sRoot + "\\fin48.ico") : new Icon(_SysVars.sRoot + "\\QUAMERA1.ico");
            DialogResult by = f.ShowDialog();
            if(by == DialogResult.OK)
            {
                CustIntModified = true;
            }
            // After a delete that leaves no custom tables, the screen falls back to the standard
            // list.
            if(_dtIntTblsCombo.Rows.Count == 0)
            {
                radioCustom.Checked = false;
                radioStandard.Checked = true;
                return;
            }
        }
        protected void btnClose_Click(object sender, EventArgs e)
        {
            MainForm.Close();
        }
        private void btnRateEdit_Click(object sender, EventArgs e)
        {
            // The rate dialogs need both a table and an active row, because the start date is read
            // from the grid.
            if (_IntNo == 0 || fpMainGrd_Sheet1.RowCount == 0)
            {
                QUAMERACustomMessageBox.QUAMERAMessageBox.Show(this, "An interest table must be selected prior to this action.", "Select Table", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // The active row's hidden start date tells the dialog which period to edit.
            int nextStartDate = (int)fpMainGrd_Sheet1.Cells[Convert.ToInt32(fpMainGrd_Sheet1.ActiveRowIndex), _ColStartDateInt].Value;

            // The rate dialog is given _dsCustInt and not the standard set. LoadDataTables enables
            // the rate buttons only for custom lists and under DMIMAIN61.
            IntRatesAddEdit f = new IntRatesAddEdit("E", ref _SysVars, _JurCD, nextStartDate, ref _dsCustInt, ref _dsIntDecodes, _IntNo);
            f.Text = "Edit Interest Rates";
            // RateChange_RefreshGrid redraws the grid and puts the cursor back on the changed
            // period.
            f.RefreshGrid += new IntRatesAddEdit.RefreshRateGrid(RateChange_RefreshGrid);
            f.Location = new Point(MainForm.Location.X + MainForm.Width / 2 - f.Width / 2, MainForm.Location.Y + MainForm.Height / 2 - f.Height / 2);
            f.StartPosition = FormStartPosition.Manual;

            f.Icon = _SysVars.CallSys == CallIngSystem.DMIMAIN ? new Icon(_SysVars.sRoot + "\\fin48.ico") : new Icon(_SysVars.sRoot + "\\QUAMERA1.ico");
            f.IRS = IRS;

            DialogResult by = f.ShowDialog();
            if(by == DialogResult.OK)
            {
                CustIntModified = true;
            }
        }
        private void btnRateAdd_Click(object sender, EventArgs e)
        {
            // Add has no _IntNo or row guard and passes 0 as the start date. It depends on the
            // button being enabled only when a real table is listed.
            IntRatesAddEdit f = new IntRatesAddEdit("A", ref _SysVars, _JurCD, 0, ref _dsCustInt, ref _dsIntDecodes, _IntNo);
            f.Text = "Add Interest Rates";
            f.RefreshGrid += new IntRatesAddEdit.RefreshRateGrid(RateChange_RefreshGrid);
            f.Location = new Point(MainForm.Location.X + MainForm.Width / 2 - f.Width / 2, MainForm.Location.Y + MainForm.Height / 2 - f.Height / 2);
            f.StartPosition = FormStartPosition.Manual;

            f.Icon = _SysVars.CallSys == CallIngSystem.DMIMAIN ? new Icon(_SysVars.sRoot + "\\fin48.ico") : new Icon(_SysVars.sRoot + "\\QUAMERA1.ico");
            f.IRS = IRS;

            DialogResult by = f.ShowDialog();
            if (by == DialogResult.OK)
            {
                CustIntModified = true;
            }
        }
        private void btnRateDel_Click(object sender, EventArgs e)
        {
            // The last period of a table cannot be deleted here. Deleting the table is the way to
            // remove it.
            if(fpMainGrd_Sheet1.Rows.Count == 1)
            {
                QUAMERACustomMessageBox.QUAMERAMessageBox.Show(this, "The last interest rate record in the table may not be deleted.  Delete the table instead.", "Invalid Selection", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // The hidden start-date column identifies the period to delete, so the row must still
            // be active when the button is clicked.
            int nextStartDate = (int)fpMainGrd_Sheet1.Cells[fpMainGrd_Sheet1.ActiveRowIndex, _ColStartDateInt].Value;
            
            IntRatesAddEdit f = new IntRatesAddEdit("D", ref _SysVars, _JurCD, nextStartDate, ref _dsCustInt, ref _dsIntDecodes, _IntNo);
            f.Text = "Confirm Deletion";
            f.RefreshGrid += new IntRatesAddEdit.RefreshRateGrid(RateChange_RefreshGrid);
            f.Location = new Point(MainForm.Location.X + MainForm.Width / 2 - f.Width / 2, MainForm.Location.Y + MainForm.Height / 2 - f.Height / 2);
            f.StartPosition = FormStartPosition.Manual;

            f.Icon = _SysVars.CallSys == CallIngSystem.DMIMAIN ? new Icon(_SysVars.sRoot + "\\fin48.ico") : new Icon(_SysVars.sRoot + "\\QUAMERA1.ico");
            f.IRS = IRS;

            DialogResult by = f.ShowDialog();
            if (by == DialogResult.OK)
            {
                CustIntModified = true;
            }
        }
        /// <summary>
        /// Called back by the rate add/edit/delete dialog. It rebuilds the grid from the custom set
        /// only, so it assumes the table being changed is a custom one. It then puts the cursor
        /// back on the period that starts on BegDate.
        /// </summary>
        void RateChange_RefreshGrid(int BegDate, string Action)
        {
            // The view filters to the current table and sorts by BegDate before copying. LoadGrid
            // relies on this order when it marks the last row as open-ended.
            DataTable dtNew = new DataView(_dsCustInt.Tables["InterestTbls"], "IntNo = " + _IntNo.ToString(), "BegDate", DataViewRowState.CurrentRows).ToTable();

            // Headers and _JurCD are not reloaded here, so column visibility and decodes follow
            // the table already selected.
            LoadGrid(dtNew);

            // After an add or edit, the cursor goes to the period whose start date the dialog
            // passed back.
            int currentDate = BegDate;

            // After a delete, BegDate no longer exists. The cursor moves to the next later period,
            // or failing that to the nearest earlier one.
            if (Action == "D")
            {
                DataView dv = new DataView(_dsCustInt.Tables["InterestTbls"], "IntNo = " + _IntNo.ToString() + "AND BegDate >= " + BegDate.ToString(), "BegDate", DataViewRowState.CurrentRows);

                if (dv.Count > 0)
                {
                    // For example, if periods start at A < B < C and B is deleted, the cursor goes
                    // to C. If C is deleted, the earlier lookup below picks B.
                    currentDate = Convert.ToInt32(dv[0]["BegDate"]);
                }
                else
                {
                    // This branch runs only when no later period remains. The earlier lookup
                    // relies on at least one row being left, which the delete button guards by
                    // refusing to remove the last rate row.
                    DataView dv1 = new DataView(_dsCustInt.Tables["InterestTbls"], "IntNo = " + _IntNo.ToString() + "AND BegDate < " + BegDate.ToString(), "BegDate desc", DataViewRowState.CurrentRows);
                    currentDate = Convert.ToInt32(dv1[0]["BegDate"]);
                    dv1.Dispose();
                }

                dv.Dispose();
            }

            // If no grid row matches currentDate, rowCounter stays 0 and the first row becomes
            // active.
            int rowCounter = 0;

            // Matches on the hidden start-date column, which holds the raw integer and not the
            // formatted text.
            for (int i = 0; i < fpMainGrd_Sheet1.Rows.Count; i++)
            {
                if (Convert.ToInt32(fpMainGrd_Sheet1.Cells[i, _ColStartDateInt].Value) == currentDate)
                {
                    rowCounter = i;
                    break;
                }
            }

            fpMainGrd_Sheet1.ActiveRowIndex = rowCounter;
            // Scrolls so that the chosen row is the top row in view.
            fpMainGrd.SetViewportTopRow(0, fpMainGrd_Sheet1.ActiveRowIndex);
        }
        /// <summary>
        /// Rebuilds the sorted table list for whichever radio button is checked, rebinds the combo
        /// and sets which buttons are enabled. It returns the number of real tables found; the
        /// placeholder row added when there are none is not counted.
        /// </summary>
        private int LoadDataTables()
        {
            int returnValue = 0;

            // A new typed table is made on each call, so rows from the previous radio state do not
            // remain.
            _dtDecIntSorted = new InterestRateControl.DataSets.JurInt.DecIntTblsDataTable();

            if (radioStandard.Checked)
            {
                // When IRS is set, only jurisdiction 1 is listed. Otherwise every jurisdiction is
                // listed, grouped in AlphaSort order.
                if (IRS == true)
                {
                    // The IRS ? "JurCD=1" : "" test is always true inside this branch, so the
                    // filter is always JurCD=1.
                    DataTable dtTemp = new DataView(_dsJurInt.Tables["DecIntTbls"], IRS == true ? "JurCD=1" : "", "JurCD,IntNo", DataViewRowState.CurrentRows).ToTable();
                    // Merging into the typed table keeps its schema, which LoadJurCombobox reads
                    // by column name.
                    _dtDecIntSorted.Merge(dtTemp);
                }
                else
                {
                    // JurisDef is copied into a typed table so that an extra AlphaSort key can be
                    // added without touching the shared decode data.
                    InterestRateControl.DataSets.JurInt.JurisDefDataTable dt = new InterestRateControl.DataSets.JurInt.JurisDefDataTable();
                    // The merge copies rows from the standard JurisDef into a fresh table, so the
                    // AlphaSort column added next exists only here.
                    dt.Merge(_dsJurInt.Tables["JurisDef"]);
                    dt.Columns.Add("AlphaSort", typeof(string));
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Codes 1 and 2 get zero-padded numeric keys, while the rest are keyed on
                        // their abbreviation padded to four characters. For example, JurCD 1 gives
                        // "0001" and Abbr "NY" gives "NY  ". This keeps the two numeric codes
                        // together and apart from the lettered ones.
                        if ((int)dr["JurCD"] == 1 || (int)dr["JurCD"] == 2)
                        {
                            dr["AlphaSort"] = dr["jurCD"].ToString().PadLeft(4, '0');
                        }
                        else
                        {
                            dr["AlphaSort"] = dr["Abbr"].ToString().PadRight(4, ' ');
                        }

                    }
                    // The tables are appended one jurisdiction at a time in AlphaSort order and by
                    // IntNo within each jurisdiction. The combo shows them in this order unless
                    // the custom sort is applied later.
                    foreach (DataRow drJurisdiction in dt.Select(string.Empty, "AlphaSort"))
                    {
                        InterestRateControl.DataSets.JurInt.JurisDefRow jurRow = (InterestRateControl.DataSets.JurInt.JurisDefRow)drJurisdiction;
                        // A table whose JurCD has no row in JurisDef is never imported, so it does
                        // not appear in the list.
                        foreach (DataRow dr in _dsJurInt.Tables["DecIntTbls"].Select("JurCD=" + jurRow.JurCD.ToString(), "IntNo"))
                        {
                            // ImportRow copies the row into the typed table while the source set
                            // is left as it was.
                            _dtDecIntSorted.ImportRow(dr);
                        }
                    }
                }
            }
            else
            {
                if (IRS == true)
                {
                    // Same as the standard IRS case, but reading the custom set.
                    DataTable dtTemp = new DataView(_dsCustInt.Tables["DecIntTbls"], IRS == true ? "JurCD=1" : "", "jurCD,IntNo", DataViewRowState.CurrentRows).ToTable();
                    _dtDecIntSorted.Merge(dtTemp);
                }
                else
                {
                    InterestRateControl.DataSets.JurInt.JurisDefDataTable dt = new InterestRateControl.DataSets.JurInt.JurisDefDataTable();
                    // Custom tables are still grouped by the standard JurisDef list, so a custom
                    // table must use a jurisdiction defined in the standard data.
                    dt.Merge(_dsJurInt.Tables["JurisDef"]);
                    dt.Columns.Add("AlphaSort", typeof(string));
                    foreach (DataRow dr in dt.Rows)
                    {
                        if ((int)dr["JurCD"] == 1 || (int)dr["JurCD"] == 2)
                        {
                            dr["AlphaSort"] = dr["jurCD"].ToString().PadLeft(4, '0');
                        }
                        else
                        {
                            dr["AlphaSort"] = dr["Abbr"].ToString().PadRight(4, ' ');
                        }

                    }
                    foreach (DataRow drJurisdiction in dt.Select(string.Empty, "AlphaSort"))
                    {
                        InterestRateControl.DataSets.JurInt.JurisDefRow jurRow = (InterestRateControl.DataSets.JurInt.JurisDefRow)drJurisdiction;
                        // Only custom tables whose JurCD appears in the standard JurisDef are
                        // imported into the list.
                        foreach (DataRow dr in _dsCustInt.Tables["DecIntTbls"].Select("JurCD=" + jurRow.JurCD.ToString() , "IntNo"))
                        {
                            _dtDecIntSorted.ImportRow(dr);
                        }
                    }
                }
            }

            // Passing radioCustom.Checked makes custom lists sort alphabetically by their display
            // text, while standard lists keep jurisdiction order.
            returnValue = LoadJurCombobox(radioCustom.Checked);
            // When there are no tables, one placeholder row is added so the combo is never empty.
            // Its IntNo of 1001 is what selection handlers will then read.
            if (returnValue == 0)
            {
                _dtIntTblsCombo.Rows.Add(new object[] { 1001, "No Custom Interest Tables Exist" });
            }
                        
            // The handler is detached while the data source is swapped, because rebinding fires
            // SelectedIndexChanged against a half-built list. Callers select the first item and
            // invoke the handler themselves afterwards.
            cmbIntTbl.SelectedIndexChanged -= new EventHandler(cmbIntTbl_SelectedIndexChanged);
            // The data source is cleared first because a bound combo does not allow Items.Clear.
            cmbIntTbl.DataSource = null;
            cmbIntTbl.Items.Clear();
            cmbIntTbl.DataSource = _dtIntTblsCombo;
            // DisplayMember and ValueMember are set after binding, so SelectedValue returns the
            // IntNo column.
            cmbIntTbl.DisplayMember = "DisplayValue";
            cmbIntTbl.ValueMember = "IntNo";
            cmbIntTbl.SelectedIndexChanged += new EventHandler(cmbIntTbl_SelectedIndexChanged);
            

            // Standard tables are read-only here except for Edit and Copy. DMIMAIN61 edits a
            // file-based set, so it always takes the full-maintenance branch.
            if (radioStandard.Checked  && _SysVars.CallSys != CallIngSystem.DMIMAIN61)
            {
                // For a standard list only Edit and Copy are enabled, and the rate buttons are
                // disabled.
                btnTblAdd.Enabled = false;
                btnTblDel.Enabled = false;
                btnTblEdit.Enabled = true;
                btnTblCopy.Enabled = true;

                btnRateAdd.Enabled = false;
                btnRateEdit.Enabled = false;
                btnRateDel.Enabled = false;
            }
            else
            {
                btnTblAdd.Enabled = true;
                // Every action except Add needs at least one real table. Because returnValue
                // excludes the placeholder row, the placeholder cannot be edited or deleted.
                btnTblDel.Enabled = (returnValue > 0 ? true : false);
                btnTblCopy.Enabled = (returnValue > 0 ? true : false);
                btnTblEdit.Enabled = (returnValue > 0 ? true : false);

                btnRateAdd.Enabled = (returnValue > 0 ? true : false);
                btnRateEdit.Enabled = (returnValue > 0 ? true : false);
                btnRateDel.Enabled = (returnValue > 0 ? true : false);
            }

            return returnValue;
        }
        /// <summary>
        /// Builds the IntNo/DisplayValue pairs for the combo from _dtDecIntSorted, keeping its
        /// order unless sortCustom is set.
        /// </summary>
        private int LoadJurCombobox(bool sortCustom)
        {
            // A new table is made on each call. LoadDataTables binds it to the combo and adds the
            // placeholder row when needed.
            _dtIntTblsCombo = new DataTable();
            _dtIntTblsCombo.Columns.Add("IntNo", System.Type.GetType("System.Int32"));
            _dtIntTblsCombo.Columns.Add("DisplayValue", System.Type.GetType("System.String"));

            // Select() with no filter returns the rows in the order LoadDataTables imported them,
            // which is the jurisdiction order unless sorted below.
            foreach(DataRow dr in _dtDecIntSorted.Select())
            {
                StringBuilder sb = new StringBuilder();
                // Rows.Find needs JurisDef in the decode set to have a primary key on JurCD. If no
                // jurisdiction is found, the text starts with the description alone.
                DataRow drJurisDef = _dsIntDecodes.Tables["JurisDef"].Rows.Find((int)dr["JurCD"]);
                if (drJurisDef != null)
                {
                    sb.Append(drJurisDef["Abbr"].ToString());
                    // A three-letter abbreviation is followed by " - " and any other length by "
                    // - ". This roughly aligns the dashes when the combo is shown in a fixed-width
                    // font.
                    if ((sb.ToString().Trim().Length) == 3)
                       sb.Append(" - "); 
                    else
                       sb.Append("  - ");
                }
                // Under DMIMAIN61 the IntNo is appended so that tables with the same description
                // can be told apart.
                sb.Append(dr["sDesc"].ToString() + (_SysVars.CallSys == CallIngSystem.DMIMAIN61 ? " - " + dr["IntNo"].ToString() : ""));
                DataRow newRow = _dtIntTblsCombo.NewRow();
                // For example, Abbr "ABC" with sDesc "Base" gives "ABC - Base". Under DMIMAIN61,
                // with IntNo 7, the text becomes "ABC - Base - 7".
                newRow["IntNo"] = dr["IntNo"];
                newRow["DisplayValue"] = sb.ToString();
                _dtIntTblsCombo.Rows.Add(newRow);
            }

            if (sortCustom)
            {
                // The sort copies rows into a clone, then clears the original and merges the copy
                // back, so the rows reach the bound table in sorted order.
                DataTable dtTemp = _dtIntTblsCombo.Clone();
                // Sorting by DisplayValue orders custom tables by abbreviation first, because the
                // abbreviation leads the text.
                foreach (DataRow row in _dtIntTblsCombo.Select("", "DisplayValue"))
                {
                    dtTemp.ImportRow(row);
                }
                _dtIntTblsCombo.Clear();
                _dtIntTblsCombo.Merge(dtTemp);
            }
            _dtIntTblsCombo.AcceptChanges();
            // The count is taken before any placeholder row is added, so it counts only real
            // tables.
            return _dtIntTblsCombo.Rows.Count;
        }
        /// <summary>
        /// Makes the combo's value the current table. It loads the column headers, the quarterly
        /// flag and the jurisdiction from DecIntTbls, then fills the grid.
        /// </summary>
        protected void cmbIntTbl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When the placeholder is selected, _IntNo becomes 1001. Find then returns null, which
            // resets the headers and sets _JurCD to 1, and the grid comes up empty.
            _IntNo = Convert.ToInt32(cmbIntTbl.SelectedValue.ToString());
            // The handler never reads sender or e, so code can call it with nulls after rebinding
            // the combo.
            DataRow drDecIntTbl = null;
            if (radioStandard.Checked == true)
            {
                // Standard and custom tables are separate sets, so the lookup must follow the
                // radio state in force when the combo was loaded.
                drDecIntTbl = _dsJurInt.Tables["DecIntTbls"].Rows.Find(_IntNo);
            }
            else
            {
                drDecIntTbl = _dsCustInt.Tables["DecIntTbls"].Rows.Find(_IntNo);
            }

            if (drDecIntTbl == null)
            {
                // With no matching row, the comment label is cleared and every header is blank.
                // The grid then hides both optional columns.
                lblComm.Text = "";
                _HdrUnd = "";
                _HdrLCU = "";
                _HdrOvr = "";
                _HdrGATT = "";
                _IntByQtr = 0;
                _JurCD = 1;
            }
            else
            {
                // Headers are trimmed, so a header made only of spaces counts as blank in the
                // Length tests of LoadGrid and the report.
                lblComm.Text = drDecIntTbl["Comm"].ToString();
                _HdrUnd = drDecIntTbl["HdrUnd"].ToString().Trim();
                _HdrLCU = drDecIntTbl["HdrLCU"].ToString().Trim();
                _HdrOvr = drDecIntTbl["HdrOvr"].ToString().Trim();
                _HdrGATT = drDecIntTbl["HdrGATT"].ToString().Trim();
                _IntByQtr = Convert.ToInt32(drDecIntTbl["ByQtr"]);
                // _JurCD is the key used later to decode the computation and day-count codes in
                // LoadGrid and in the report. It must be set before LoadGrid runs.
                _JurCD = Convert.ToInt32(drDecIntTbl["JurCD"]);
            }

            DataTable dtIntTbl;

            if (radioStandard.Checked == true)
            {
                // ToTable gives a detached copy in BegDate order. The grid is filled from this
                // copy, not from the live table.
                dtIntTbl = new DataView(_dsJurInt.Tables["InterestTbls"], "IntNo = " + _IntNo.ToString(), "BegDate", DataViewRowState.CurrentRows).ToTable();
            }
            else
            {
                dtIntTbl = new DataView(_dsCustInt.Tables["InterestTbls"], "IntNo = " + _IntNo.ToString(), "BegDate", DataViewRowState.CurrentRows).ToTable();
            }

            LoadGrid(dtIntTbl);
        }
        /// <summary>
        /// Fills the grid with one row per rate period in BegDate order, then hides the LCU and
        /// GATT columns when their headers are blank and recentres the grid.
        /// </summary>
        private void LoadGrid(DataTable dtInterestTbl)
        {
            // Rows are cleared first, so a null table leaves an empty grid.
            fpMainGrd_Sheet1.Rows.Count = 0;

            if (dtInterestTbl == null)
                return;

            foreach (DataRow dr in dtInterestTbl.Rows)
            {
                // Adds one row at the end. The new row's index is then the count minus one.
                fpMainGrd_Sheet1.Rows.Add(fpMainGrd_Sheet1.RowCount, 1);
                int rowNo = fpMainGrd_Sheet1.RowCount - 1;

                string val = "";
                 
                val = dr["BegDate"].ToString();
                // Dates are stored as yyyymmdd integers and shown as mm/dd/yyyy. For example,
                // 20080115 becomes "01/15/2008". A value shorter than 8 digits would throw here.
                fpMainGrd_Sheet1.Cells[rowNo, _ColStartDate].Value = val.Substring(4, 2) + '/' + val.Substring(6, 2) + '/' + val.Substring(0, 4);
                val = dr["EndDate"].ToString();
                // The last period is open-ended, so its end date is shown as dots whatever value
                // is stored.
                if(dtInterestTbl.Rows.IndexOf(dr) == (dtInterestTbl.Rows.Count - 1))
                {
                    fpMainGrd_Sheet1.Cells[rowNo, _ColEndDate].Value = " . . . ";
                }
                else
                {
                    fpMainGrd_Sheet1.Cells[rowNo, _ColEndDate].Value = val.Substring(4, 2) + '/' + val.Substring(6, 2) + '/' + val.Substring(0, 4);
                }
                // These are direct casts, so a null or non-double value in the rate columns throws
                // instead of showing blank.
                fpMainGrd_Sheet1.Cells[rowNo, _ColUnderpay].Value = (Double)dr["RUnder"];
                fpMainGrd_Sheet1.Cells[rowNo, _ColLCU].Value = (Double)dr["RLCU"];
                fpMainGrd_Sheet1.Cells[rowNo, _ColOverpay].Value = (Double)dr["ROver"];
                fpMainGrd_Sheet1.Cells[rowNo, _ColGATT].Value = (Double)dr["RGATT"];

                // Any non-zero Est value shows as "Y".
                fpMainGrd_Sheet1.Cells[rowNo, _ColEstimate].Value = (Convert.ToInt32(dr["Est"]) == 0 ? "N" : "Y");

                // CompCD decodes the underpayment method and CompOP the overpayment method. Both
                // raw codes are kept in hidden columns below.
                int _compUnder = Convert.ToInt32(dr["CompCD"]);
                int _compOver = Convert.ToInt32(dr["CompOP"]);


                StringBuilder sb = new StringBuilder();
                // The constant _ColDayCount has the value 12. Computation codes 12 and 13 are
                // given fixed text, and all other codes are looked up per jurisdiction in IntComp.
                if (_compUnder == _ColDayCount)
                {
                    sb.Append("Cal. Quarterly Comp.");
                }
                else if (_compUnder == 13)
                {
                    sb.Append("Cal. Annual Comp.");
                }
                else
                {
                    // The key order, jurisdiction then code, has to match the primary key of
                    // IntComp in the decode set.
                    object[] objArray = new object[2];
                    objArray[0] = _JurCD;
                    objArray[1] = _compUnder;
                    // IntComp is keyed on (JurCD, code). An unknown code adds nothing, so that
                    // half of the text is left blank.
                    DataRow drComp = _dsIntDecodes.Tables["IntComp"].Rows.Find(objArray);
                    if (drComp != null)
                    {
                        sb.Append(drComp["sDesc"].ToString());
                    }
                }
                
                // The overpayment method is shown after a slash and in parentheses. For example:
                // "Cal. Annual Comp. / (Cal. Quarterly Comp.)".
                if (_compOver == _ColDayCount)
                {
                    sb.Append(" / (Cal. Quarterly Comp.)");
                }
                else if (_compOver == 13)
                {
                    sb.Append(" / (Cal. Annual Comp.)");
                }
                else
                {
                    object[] objArray = new object[2];
                    objArray[0] = _JurCD;
                    objArray[1] = _compOver;
                    DataRow drComp = _dsIntDecodes.Tables["IntComp"].Rows.Find(objArray);
                    if (drComp != null)
                    {
                        sb.Append(" / (" + drComp["sDesc"].ToString() + ")");
                    }
                }

                fpMainGrd_Sheet1.Cells[rowNo, _ColCompMethDesc].Value = sb.ToString();

                // The day-count code is decoded per jurisdiction in the same way, through the
                // IntDYYR key.
                int daysRule = Convert.ToInt32(dr["DaysCD"]);
                object[] o = new object[2];
                o[0] = _JurCD;
                o[1] = daysRule;
                DataRow drDayRule =  _dsIntDecodes.Tables["IntDYYR"].Rows.Find(o);

                string myDaysRule;
                if(drDayRule != null)
                {
                    // The day-count text is reduced to a short label. A description containing
                    // "365" is checked first, so it wins over "360", and anything else becomes
                    // "Actual".
                    if(drDayRule["sDesc"].ToString().Contains("365"))
                    {
                        myDaysRule = "365";
                    }
                    else if(drDayRule["sDesc"].ToString().Contains("360"))
                    {
                        myDaysRule = "360";
                    }
                    else
                    {
                        myDaysRule = "Actual";
                    }
                }
                else
                {
                    myDaysRule = "unknown";
                }

                fpMainGrd_Sheet1.Cells[rowNo, _ColDayCountDesc].Value = myDaysRule.ToString();

                // These hidden columns keep the raw keys. The rate dialogs read the start date
                // back from the active row to find the period to edit or delete.
                fpMainGrd_Sheet1.Cells[rowNo, _ColStartDateInt].Value = (int)dr["BegDate"];

                // The raw codes are kept with each row.
                fpMainGrd_Sheet1.Cells[rowNo, _ColCompCodeUnder].Value = _compUnder;
                fpMainGrd_Sheet1.Cells[rowNo, _ColCompCodeOver].Value = _compOver; 
                fpMainGrd_Sheet1.Cells[rowNo, _ColDayCount].Value = daysRule;

            }

            if(dtInterestTbl.Rows.Count > 0)
            {
                // The position is reset first, because the shifts below are relative (+=) and
                // would otherwise build up on every reload.
                fpMainGrd.Location = new Point(6,5);
                if(_SysVars.CallSys == CallIngSystem.DMIMAIN)
                {
                    // DMIMAIN gets a fixed position and size first, and the column shifts below
                    // are applied on top of them.
                    fpMainGrd.Location = new Point(3,5);
                    fpMainGrd.Size = new Size(798,420);
                }

                // With 64-pixel rate columns, hiding both columns narrows the grid by 128 and
                // moves it right by 64, keeping it centred. Hiding one column narrows it by 64 and
                // moves it by 32.
                if(_HdrLCU.Length == 0 && _HdrGATT.Length == 0)
                {
                    // For example, with a 784-pixel grid at Left 6, hiding both columns gives a
                    // width of 656 and a Left of 70.
                    fpMainGrd.ActiveSheet.Columns[_ColLCU].Visible = false;
                    fpMainGrd.ActiveSheet.Columns[_ColGATT].Visible = false;
                    // Width is reduced on every load that hides columns and is never restored
                    // here, so each reload of such a table narrows the grid further.
                    fpMainGrd.Width += -_ColWidthRates * 2;
                    fpMainGrd.Left += _ColWidthRates ;
                }
                else if(_HdrLCU.Length == 0)
                {
                    fpMainGrd.ActiveSheet.Columns[_ColLCU].Visible = false;
                    fpMainGrd.ActiveSheet.Columns[_ColGATT].Visible = true;
                    fpMainGrd.Width += -_ColWidthRates;
                    fpMainGrd.Left += _ColWidthRates/2;
                }
                else if(_HdrGATT.Length == 0)
                {
                    fpMainGrd.ActiveSheet.Columns[_ColLCU].Visible = true;
                    fpMainGrd.ActiveSheet.Columns[_ColGATT].Visible = false;
                    fpMainGrd.Width += -_ColWidthRates;
                    fpMainGrd.Left += _ColWidthRates / 2;
                }
                else
                {
                    fpMainGrd.ActiveSheet.Columns[_ColLCU].Visible = true;
                    fpMainGrd.ActiveSheet.Columns[_ColGATT].Visible = true;
                }

                if (_SysVars.CallSys == CallIngSystem.DMIMAIN)
                {
                    // Runs after column visibility is set, because DPIGridResize adds up only the
                    // visible column widths.
                    DPIGridResize();
                }

            }
            // The grid is display-only. All changes go through the dialogs.
            fpMainGrd_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.ReadOnly;

            if(fpMainGrd_Sheet1.RowCount > 0)
            {
                // The newest period, which is the last row by BegDate, becomes active and is
                // scrolled into view.
                fpMainGrd_Sheet1.ActiveRowIndex = fpMainGrd_Sheet1.RowCount - 1;
                fpMainGrd.SetViewportTopRow(0, fpMainGrd.ActiveSheet.ActiveRowIndex);
            }
        }
        /// <summary>
        /// Sets up the grid's 13 columns once, at load: headers, styles and widths. Columns 9 to 12
        /// are hidden key columns used by code, not by the user.
        /// </summary>
        private void BuildGrid()
        {
            // The horizontal bar is always shown and the vertical bar never, so the rows scroll
            // only through SetViewportTopRow and the keyboard.
            fpMainGrd.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Always;
            fpMainGrd.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            fpMainGrd.BorderStyle = BorderStyle.Fixed3D;
            
            fpMainGrd_Sheet1.ColumnHeaderVisible = true;
            // Blank auto text leaves headers empty except where text is set in the switch below,
            // so the hidden columns have no header text.
            fpMainGrd_Sheet1.ColumnHeaderAutoText = FarPoint.Win.Spread.HeaderAutoText.Blank;
            fpMainGrd_Sheet1.RowHeaderVisible = false;
            fpMainGrd_Sheet1.GrayAreaBackColor = Color.White;
            // The count must reach _ColDayCount (12), because LoadGrid writes to that column.
            fpMainGrd_Sheet1.Columns.Count = 13;
            // Rows are cleared here as well as in LoadGrid, so the grid starts empty until a table
            // is selected.
            fpMainGrd_Sheet1.Rows.Count = 0;
            fpMainGrd_Sheet1.RowHeaderColumnCount = 0;

            FontFamily fontStyle = new FontFamily("Arial");
            Font gridFont = new Font(fontStyle, 8, FontStyle.Regular, GraphicsUnit.Point);
            
            FontFamily fontStyle2 = new FontFamily("Verdana");
            Font headerFont = new Font(fontStyle2, 8, FontStyle.Regular, GraphicsUnit.Point);

            fpMainGrd_Sheet1.ColumnHeaderRowCount = 1;
            // This height is replaced at the end of the method by the scaled sizer label's height.
            fpMainGrd_Sheet1.ColumnHeader.Rows[0].Height = 30;

            FarPoint.Win.Spread.CellType.TextCellType tctVal = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.NumberCellType ncVal = new FarPoint.Win.Spread.CellType.NumberCellType();
            // Rate columns use this number cell type through StyleRight.
            ncVal.DecimalPlaces = 4;
            ncVal.FixedPoint = true;
            ncVal.MinimumValue = 0;
            // Rates are shown with four fixed decimals and limited to 0 through 999.9999.
            ncVal.MaximumValue = 999.9999;

            // Whole-number cell type for the hidden key columns. LoadGrid and
            // RateChange_RefreshGrid read the start date back from there.
            FarPoint.Win.Spread.CellType.NumberCellType ncStart = new FarPoint.Win.Spread.CellType.NumberCellType();
            ncStart.DecimalPlaces = 0;
            
            // The styles are stored by name on the grid, and columns refer to them through
            // StyleName.
            FarPoint.Win.Spread.NamedStyle styleCenter = new FarPoint.Win.Spread.NamedStyle("StyleCenter");
            styleCenter.HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            styleCenter.VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            styleCenter.Font = gridFont;
            styleCenter.BackColor = Color.White;
            styleCenter.ForeColor = Color.Black;
            styleCenter.CellType = tctVal;
            styleCenter.Border = new FarPoint.Win.LineBorder(Color.Gray, 0);
            fpMainGrd.NamedStyles.Add(styleCenter);
            FarPoint.Win.Spread.NamedStyle styleRight = new FarPoint.Win.Spread.NamedStyle("StyleRight");
            styleRight.HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
            styleRight.VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            styleRight.Font = gridFont;
            styleRight.BackColor = Color.White;
            styleRight.ForeColor = Color.Black;
            styleRight.CellType = ncVal;
            styleRight.Border = new FarPoint.Win.LineBorder(Color.Gray, 0);
            fpMainGrd.NamedStyles.Add(styleRight);

            FarPoint.Win.Spread.NamedStyle styleLeft = new FarPoint.Win.Spread.NamedStyle("StyleLeft");
            styleLeft.HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            styleLeft.VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            styleLeft.Font = gridFont;
            styleLeft.BackColor = Color.White;
            styleLeft.ForeColor = Color.Black;
            styleLeft.CellType = tctVal;
            styleLeft.Border = new FarPoint.Win.LineBorder(Color.Gray, 0);
            fpMainGrd.NamedStyles.Add(styleLeft);


            // Every column, hidden ones included, gets the same header colour, alignment and font
            // before its own settings.
            foreach (FarPoint.Win.Spread.Column col in (IEnumerable)fpMainGrd_Sheet1.Columns)
            {
                fpMainGrd_Sheet1.ColumnHeader.Cells.Get(0, col.Index).BackColor = Color.WhiteSmoke;
                fpMainGrd_Sheet1.ColumnHeader.Cells[0, col.Index].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
                fpMainGrd_Sheet1.ColumnHeader.Cells[0, col.Index].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Bottom;
                fpMainGrd_Sheet1.ColumnHeader.Cells[0, col.Index].Font = headerFont;

                switch (col.Index)
                {
                    case _ColStartDate:
                        fpMainGrd_Sheet1.ColumnHeader.Cells[0, col.Index].Text = "Start Date";
                        fpMainGrd_Sheet1.Columns[col.Index].StyleName = "StyleCenter";
                        // Widths come from the scaled fields set in the constructor and not from
                        // fixed numbers.
                        fpMainGrd_Sheet1.Columns[col.Index].Width = _ColWidthDates;
                        break;
                    case _ColEndDate:
                        fpMainGrd_Sheet1.ColumnHeader.Cells[0, col.Index].Text = "End Date";
                        fpMainGrd_Sheet1.Columns[col.Index].StyleName = "StyleCenter";
                        fpMainGrd_Sheet1.Columns[col.Index].Width = _ColWidthDates;
                        break;
                    case _ColUnderpay:
                        fpMainGrd_Sheet1.ColumnHeader.Cells[0, col.Index].Text = "Underpay";
                        fpMainGrd_Sheet1.Columns[col.Index].StyleName = "StyleRight";
                        fpMainGrd_Sheet1.Columns[col.Index].Width = _ColWidthRates;
                        break;
                    case _ColLCU:
                        fpMainGrd_Sheet1.ColumnHeader.Cells[0, col.Index].Text = "LCU";
                        fpMainGrd_Sheet1.Columns[col.Index].StyleName = "StyleRight";
                        fpMainGrd_Sheet1.Columns[col.Index].Width = _ColWidthRates;
                        break;
                    case _ColOverpay:
                        fpMainGrd_Sheet1.ColumnHeader.Cells[0, col.Index].Text = "Overpay";
                        fpMainGrd_Sheet1.Columns[col.Index].StyleName = "StyleRight";
                        fpMainGrd_Sheet1.Columns[col.Index].Width = _ColWidthRates;
                        break;
                    case _ColGATT:
                        fpMainGrd_Sheet1.ColumnHeader.Cells[0, col.Index].Text = "GATT";
                        fpMainGrd_Sheet1.Columns[col.Index].StyleName = "StyleRight";
                        fpMainGrd_Sheet1.Columns[col.Index].Width = _ColWidthRates;
                        break;
                    case _ColEstimate:
                        fpMainGrd_Sheet1.ColumnHeader.Cells[0, col.Index].Text = "Est";
                        fpMainGrd_Sheet1.Columns[col.Index].CellType = tctVal;
                        fpMainGrd_Sheet1.Columns[col.Index].StyleName = "StyleCenter";
                        fpMainGrd_Sheet1.Columns[col.Index].Width = _ColWidthEst;
                        break;
                    case _ColCompMethDesc:
                        fpMainGrd_Sheet1.ColumnHeader.Cells[0, col.Index].Text = "Computation Method Underpay/(Overpay)";
                        // QUAMERA48 gets left alignment with the narrower width; every other host
                        // gets centred text with the wider width.
                        fpMainGrd_Sheet1.Columns[col.Index].StyleName = ( _SysVars.CallSys == CallIngSystem.QUAMERA48 ? "StyleLeft" : "StyleCenter");
                        fpMainGrd_Sheet1.Columns[col.Index].Width = (_SysVars.CallSys == CallIngSystem.QUAMERA48 ? _ColWidthCompMeth : _ColWidthCompMeth48);
                        break;
                    case _ColDayCountDesc:
                        fpMainGrd_Sheet1.ColumnHeader.Cells[0, col.Index].Text = "Day Calculation";
                        fpMainGrd_Sheet1.Columns[col.Index].StyleName = "StyleCenter";
                        fpMainGrd_Sheet1.Columns[col.Index].Width = _ColWidthDayCnt;
                        break;
                    case _ColStartDateInt:
                        // Hidden key columns get no header text or width. Only their cell type and
                        // visibility are set.
                        fpMainGrd_Sheet1.Columns[col.Index].CellType = ncStart;
                        fpMainGrd_Sheet1.Columns[col.Index].Visible = false;
                        break;
                    case _ColCompCodeUnder:
                        fpMainGrd_Sheet1.Columns[col.Index].CellType = ncStart;
                        fpMainGrd_Sheet1.Columns[col.Index].Visible = false;
                        break;
                    case _ColCompCodeOver:
                        fpMainGrd_Sheet1.Columns[col.Index].CellType = ncStart;
                        fpMainGrd_Sheet1.Columns[col.Index].Visible = false;
                        break;
                    case _ColDayCount:
                        fpMainGrd_Sheet1.Columns[col.Index].CellType = ncStart;
                        fpMainGrd_Sheet1.Columns[col.Index].Visible = false;
                        break;
                }
            }
            // Heights come from designer labels, as the widths did in the constructor, so they
            // scale with the form's font scaling.
            fpMainGrd_Sheet1.ColumnHeader.Rows[0].Height = col30ch30sizer.Height;

            foreach (FarPoint.Win.Spread.Row row in (IEnumerable)fpMainGrd_Sheet1.Rows)
            {
                // Row height follows the 20-pixel sizer label, scaled like the widths.
                row.Height = col77h20sizer.Height;
            }
        }

        #endregion
        #region Button Handlers
        private void btnCloseHdr_Click(object sender, EventArgs e)
        {
            MainForm.Close();
        }
        /// <summary>
        /// Builds the header and detail tables for the rate report of the selected table and runs
        /// it. It stops with a message if the table has no periods.
        /// </summary>
        private void btnRptView_Click(object sender, EventArgs e)
        {
            // The report helper is given this control twice.
            SetReportRunInterestSystem rpt = new SetReportRunInterestSystem(this, this);
            rpt.Release = _SysVars.ExecutingAssemblyVersion;


            // GetHdrTable fills dtHdr. Row 0 is then written directly, so that row must exist.
            rpt.GetHdrTable();
            InterestRateControl.DataSets.AnalyzeReportsData.HdrDataTable dtHdr = rpt.dtHdr;

            dtHdr.Columns.Add("HdrFlag", System.Type.GetType("System.String"));
            dtHdr.Columns.Add("HdrUnder", System.Type.GetType("System.String"));
            dtHdr.Columns.Add("HdrLCU", System.Type.GetType("System.String"));
            dtHdr.Columns.Add("HdrOver", System.Type.GetType("System.String"));
            dtHdr.Columns.Add("HdrGATT", System.Type.GetType("System.String"));

            //Main Header Info
            dtHdr.Rows[0]["Hdr1"] = "Interest Rate Table: " + cmbIntTbl.Text;
            dtHdr.Rows[0]["Foot3"] = dtHdr.Rows[0]["Foot3"].ToString().Replace("2007", "2008");
            // The trimmed header fields are passed to the report so that its column titles match
            // the screen.
            dtHdr.Rows[0]["HdrUnder"] = _HdrUnd;
            dtHdr.Rows[0]["HdrLCU"] = _HdrLCU;
            dtHdr.Rows[0]["HdrOver"] = _HdrOvr;
            dtHdr.Rows[0]["HdrGATT"] = _HdrGATT;
            // HdrFlag tells the report which optional rate columns to show, following the same
            // blank-header rule the grid uses.
            if (_HdrLCU.Length > 0 && _HdrGATT.Length > 0)
            {
                dtHdr.Rows[0]["HdrFlag"] = "ALL";
            }
            else if (_HdrLCU.Length > 0)
            {
                dtHdr.Rows[0]["HdrFlag"] = "LCU";
            }
            else if (_HdrGATT.Length > 0)
            {
                dtHdr.Rows[0]["HdrFlag"] = "GATT";
            }
            else
            {
                dtHdr.Rows[0]["HdrFlag"] = "NONE";
            }

            dtHdr.AcceptChanges();

            //Columns Table
            DataTable dt = new DataTable();

            // Detail columns the report reads, one row per rate period.
            dt.Columns.Add("RptLink", System.Type.GetType("System.Int32"));
            dt.Columns.Add("Date_Range", System.Type.GetType("System.String"));
            dt.Columns.Add("Est", System.Type.GetType("System.String"));
            dt.Columns.Add("RUnder", System.Type.GetType("System.Double"));
            dt.Columns.Add("RLCU", System.Type.GetType("System.Double"));
            dt.Columns.Add("ROver", System.Type.GetType("System.Double"));
            dt.Columns.Add("RGATT", System.Type.GetType("System.Double"));
            dt.Columns.Add("DYYR", System.Type.GetType("System.String"));
            dt.Columns.Add("INTCMP", System.Type.GetType("System.String"));

            DataTable dtTemp;
            if (radioStandard.Checked == true)
            {
                // Filtered and sorted the same way as the grid, so the report lists periods in
                // BegDate order.
                dtTemp = new DataView(_dsJurInt.Tables["InterestTbls"], "IntNo = " + _IntNo.ToString(), "BegDate", DataViewRowState.CurrentRows).ToTable();
            }
            else
            {
                dtTemp = new DataView(_dsCustInt.Tables["InterestTbls"], "IntNo = " + _IntNo.ToString(), "BegDate", DataViewRowState.CurrentRows).ToTable();
            }

            foreach (DataRow dr in dtTemp.Rows)
            {
                DataRow newRow = dt.NewRow();

                // Every detail row links to header 1.
                newRow["RptLink"] = 1;
                // The same yyyymmdd-to-mm/dd/yyyy conversion as the grid, joined as a range. For
                // example: "01/01/2008 - 03/31/2008". Unlike the grid, the last period shows its
                // stored end date.
                newRow["Date_Range"] = dr["BegDate"].ToString().Substring(4, 2) + '/' + dr["BegDate"].ToString().Substring(6, 2) + '/' + dr["BegDate"].ToString().Substring(0, 4) + " - " + dr["EndDate"].ToString().Substring(4, 2) + '/' + dr["EndDate"].ToString().Substring(6, 2) + '/' + dr["EndDate"].ToString().Substring(0, 4);
                // Here only a value of 1 counts as estimated, while the grid treats any non-zero
                // value as "Y".
                newRow["Est"] = Convert.ToInt32(dr["Est"]) == 1 ? "Y" : "N";
                newRow["RUnder"] = Convert.ToDouble(dr["RUnder"]);
                newRow["RLCU"] = Convert.ToDouble(dr["RLCU"]);
                newRow["ROver"] = Convert.ToDouble(dr["ROver"]);
                newRow["RGATT"] = Convert.ToDouble(dr["RGATT"]);

                // The day-count lookup uses the same jurisdiction key as LoadGrid, taken from the
                // selected table.
                object[] o = new object[2];
                o[0] = _JurCD;
                o[1] = Convert.ToInt32(dr["DaysCD"]);
                DataRow drDy = _dsIntDecodes.Tables["IntDYYR"].Rows.Find(o);

                if (drDy != null)
                {
                    // The report shows the full day-count description rather than the short
                    // 365/360/Actual label used on screen.
                    newRow["DYYR"] = drDy["sDesc"].ToString();
                }
                else
                {
                    newRow["DYYR"] = "unknown";
                }

                StringBuilder sb = new StringBuilder();
                // The computation text is built with the same rules as in LoadGrid, so the two
                // must change together to stay in agreement.
                if (Convert.ToInt32(dr["CompCD"]) == _ColDayCount)
                {
                    sb.Append("Cal. Quarterly Comp.");
                }
                else if (Convert.ToInt32(dr["CompCD"]) == 13)
                {
                    sb.Append("Cal. Annual Comp.");
                }
                else
                {
                    object[] objArray = new object[2];
                    objArray[0] = _JurCD;
                    objArray[1] = Convert.ToInt32(dr["CompCD"]);

                    DataRow drComp = _dsIntDecodes.Tables["IntComp"].Rows.Find(objArray);
                    if (drComp != null)
                    {
                        sb.Append(drComp["sDesc"].ToString());
                    }
                }

                if (Convert.ToInt32(dr["CompOP"]) == _ColDayCount)
                {
                    sb.Append(" / (Cal. Quarterly Comp.)");
                }
                else if (Convert.ToInt32(dr["CompOP"]) == 13)
                {
                    sb.Append(" / (Cal. Annual Comp.)");
                }
                else
                {
                    object[] objArray = new object[2];
                    objArray[0] = _JurCD;
                    objArray[1] = Convert.ToInt32(dr["CompOP"]);

                    DataRow drComp = _dsIntDecodes.Tables["IntComp"].Rows.Find(objArray);
                    if (drComp != null)
                    {
                        sb.Append(" / (" + drComp["sDesc"].ToString() + ")");
                    }
                }

                newRow["INTCMP"] = sb.ToString();

                dt.Rows.Add(newRow);
            }

            // The detail table name and RptLink value of 1 are what the report definition links
            // on, so they must stay matched to it.
            dt.TableName = "1";
            dt.AcceptChanges();

            // The empty check runs after both tables are built, and both are disposed before the
            // method returns.
            if (dt.Rows.Count < 1)
            {
                QUAMERACustomMessageBox.QUAMERAMessageBox.Show(this, "There is no interest rate data available in the selected table.", "No Data to Report", MessageBoxButtons.OK, MessageBoxIcon.Information);

                dt.Dispose();
                dtHdr.Dispose();

                return;
            }

            rpt.SetCopyRight = ReportingUtils.ReportCopyright.InterestNet;
            rpt.ReportTitle = "Interest Rate Table: " + cmbIntTbl.Text;
            // The detail table is handed over only when it has rows.
            rpt.dtDet = dt;

            // The report file is looked for in the root folder first, then in its Reports
            // subfolder.
            if (File.Exists(_SysVars.sRoot + "\\Rpt_InterestRates.rpt"))
            {
                rpt.ReportFileName = _SysVars.sRoot + "\\Rpt_InterestRates.rpt";
            }
            else
            {
                rpt.ReportFileName = _SysVars.sRoot + "\\Reports\\Rpt_InterestRates.rpt";
            }
            
            // No output panel is given before RunReport is called.
            rpt.ReportOutPanel = null;
            rpt.RunReport();
        }
        /// <summary>
        /// Opens the import dialog. ReSetData reloads the whole screen through INLoad when the
        /// dialog signals that tables were reset.
        /// </summary>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            // Importing is blocked when the host passed LicenseValid as false.
            if (_SysVars.LicenseValid == false)
            {
                QUAMERACustomMessageBox.QUAMERAMessageBox.Show(this, "The license for this system has expired. Please contact Support in order to obtain a valid system license.", "License Expired", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The import dialog works on the same SysWide instance and reports its result through
            // it.
            IntRates_Import rates = new IntRates_Import(_SysVars);

            rates.Text = "Import Table";
            rates.Location = new Point(MainForm.Location.X + MainForm.Width / 2 - rates.Width / 2, MainForm.Location.Y + MainForm.Height / 2 - rates.Height / 2);
            // ReSetData makes the dialog's reset signal a full INLoad.
            rates.IntRatesReSet += new IntRates_Import.dIntRatesReSet(ReSetData);
            rates.StartPosition = FormStartPosition.Manual;
            // The Query host uses the entry assembly's icon. Hosts not listed keep the dialog's
            // default icon.
            if (_SysVars.CallSys == CallIngSystem.DMIMAIN)
            { 
                rates.Icon = new Icon(_SysVars.sRoot + "\\fin48.ico");
            }
            else if (_SysVars.CallSys == CallIngSystem.QUAMERA48)
            {
                rates.Icon = new Icon(_SysVars.sRoot + "\\QUAMERA1.ico");
            }
            else if (_SysVars.CallSys == CallIngSystem.Query)
            {
                rates.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);
            }
            // Modal, so the flag read below reflects the finished import.
            rates.ShowDialog();
            
            // The import result is read back from the shared SysWide object after the modal dialog
            // closes.
            bIntRatesImported = _SysVars.bIntRatesImported;
        }
        private void ReSetData()
        {
            // A full reload resets the radios to Standard and rebuilds the decodes and the grid
            // columns.
            INLoad();
        }

        #endregion
        #region Radio Button Events
        /// <summary>
        /// Empty handlers. frmIntAEC_ReloadIntScreen still detaches and reattaches them around its
        /// forced radio change.
        /// </summary>
        private void radioStandard_Click(object sender, EventArgs e)
        {
        }
        private void radioCustom_Click(object sender, EventArgs e)
        {
        }

        #endregion
        #region Button Events
        /// <summary>
        /// Routes to the same handler as the Import button, license check included.
        /// </summary>
        private void btnImpIcon_Click(object sender, EventArgs e)
        {
            btnImport_Click(sender, e);
        }

        /// <summary>
        /// Routes to the same report handler as the Report button.
        /// </summary>
        private void btnPrintIcon_Click(object sender, EventArgs e)
        {
            btnRptView_Click(sender, e);
        }

        private void frmIntSpecCodes_sendSpec(string strSpec)
        {
            // Keeps the string the options dialog sends back until SetSpecCodesValue seeds it
            // again.
            _SpecCodes = strSpec;
        }

        private void btnOptionIcon_Click(object sender, EventArgs e)
        {
            // The default for the current jurisdiction is seeded on every click, so the dialog
            // never opens with a string sent back earlier.
            SetSpecCodesValue();

            // The fourth argument is true for IntNo values of 100000 and above.
            IntRatesSpecCodes f = new IntRatesSpecCodes(_JurCD, _SpecCodes, _SysVars, _IntNo >= 100000);
            f.sendSpec += new IntRatesSpecCodes.SendSpecCode(frmIntSpecCodes_sendSpec);
            f.Location = new Point(MainForm.Location.X + MainForm.Width / 2 - f.Width / 2, MainForm.Location.Y + MainForm.Height / 2 - f.Height / 2);
            f.StartPosition = FormStartPosition.Manual;
            f.Icon = _SysVars.CallSys == CallIngSystem.DMIMAIN ? new Icon(_SysVars.sRoot + "\\fin48.ico") : new Icon(_SysVars.sRoot + "\\QUAMERA1.ico");
            f.ShowDialog();
        }
        private bool ShowOptionsButton()
        {
            // _ColDayCount is 12 here. This is the jurisdiction list that SetSpecCodesValue also
            // handles.
            if(_JurCD == _ColDayCount || _JurCD == 15 || _JurCD == 17 || _JurCD == 37 || _JurCD == 38 || _JurCD == 41 || _JurCD == 46 || _JurCD == 47 || _JurCD == 48)
            {
                // True for exactly the jurisdictions given a non-zero default in
                // SetSpecCodesValue.
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Seeds _SpecCodes with a fixed 25-character flag string per jurisdiction. Any
        /// jurisdiction not listed gets all zeros. The list must match ShowOptionsButton.
        /// </summary>
        private void SetSpecCodesValue()
        {
            // The switch is on a copy of the current jurisdiction.
            int _checkJurCD = _JurCD;
            switch (_checkJurCD)
            {
                // Each listed jurisdiction returns at once, so the all-zero assignment after the
                // switch runs only for the others.
                case _ColDayCount:
                    _SpecCodes = "0100000000000000000000000";
                    return;
                case 15:
                    _SpecCodes = "0000000010000000000000000";
                    return;
                case 17:
                    _SpecCodes = "0000000000100000000000000";
                    return;
                case 37:
                    _SpecCodes = "0000010000000000000000000";
                    return;
                case 38:
                    _SpecCodes = "0001000000000000000000000";
                    return;
                case 41:
                    _SpecCodes = "0000100100000000000000000";
                    return;
                case 46:
                    _SpecCodes = "1000000000000000000000000";
                    return;
                case 47:
                    _SpecCodes = "0010000000000000000000000";
                    return;
                case 48:
                    _SpecCodes = "0000001000000000000000000";
                    return;
            }
            _SpecCodes = "0000000000000000000000000";
        }
        #endregion
        #region Misc Events
        /// <summary>
        /// Runs the close-time work. Returning true only for DMIMAIN tells the host how to treat
        /// the close.
        /// </summary>
        public override bool MainformClosing()
        {
            // The close work runs before the host is told how to treat the close.
            InterestRates_FormClosing();

            return _SysVars.CallSys == CallIngSystem.DMIMAIN;
        }
        private void InterestRates_FormClosing()
        {
            // The sync runs for QUAMERA48 only. Other hosts receive no write-back from this
            // method.
            if (_SysVars.CallSys == CallIngSystem.QUAMERA48)
            {
                // Under QUAMERA48, custom tables are written back through SyncInterestTables on
                // close. If that fails, sNRFile is cleared after the error is shown.
                using (SyncInterestTables syncTables = new SyncInterestTables())
                {
                    // SysWide is assigned before InitializeSyncTables, which receives the host
                    // object and form.
                    syncTables.SysWide = _SysVars;
                    syncTables.InitializeSyncTables(_IN, MainForm);
                    // A return of 0 means success. Any other value is shown to the user as the
                    // error code.
                    int retVal = syncTables.SynCustomInterestTables();
                    if (retVal != 0)
                    {
                        QUAMERACustomMessageBox.QUAMERAMessageBox.Show(this, "An error occurred in synchronizing Interest Rate tables.  Please contact support providing the following error code:  " + retVal.ToString(), "Sync Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        _SysVars.sNRFile = "";
                    }
                }
            }


            // Report windows opened from this screen are closed and disposed together with it.
            // Ones already disposed are skipped.
            int FormCount = Reports.Count;
            // The count is read once before the loop. Each entry is then checked for disposal
            // before it is closed.
            for (int i = 0; i < FormCount; i++)
            {
                Form f = Reports[i];
                if (!f.IsDisposed)
                {
                    f.Close();
                    f.Dispose();
                }
            }
        }
        #endregion

        /// <summary>
        /// Ignored during INLoad, which sets both radios itself, and when the button is being
        /// unchecked, so the reload runs once per switch.
        /// </summary>
        private void radioStandard_CheckedChanged(object sender, EventArgs e)
        {
            if (_loading)
                return;

            if (!radioStandard.Checked)
                return;

            // Rebuilds the standard list and sets the buttons for the standard state.
            LoadDataTables();

            // The first table is selected and shown. An empty list clears _IntNo and disables the
            // grid.
            if (cmbIntTbl.Items.Count > 0)
            {
                cmbIntTbl.SelectedIndex = 0;
                cmbIntTbl_SelectedIndexChanged(null, null);
                fpMainGrd.Enabled = true;
            }
            else
            {
                _IntNo = 0;
                fpMainGrd.Enabled = false;
            }
        }

        /// <summary>
        /// Switching to custom is refused, and standard is restored, for NVersion 0 and for
        /// QUAMERA48 unless ProdNo is 100.
        /// </summary>
        private void radioCustom_CheckedChanged(object sender, EventArgs e)
        {
            if (_loading)
                return;

            if (!radioCustom.Checked)
                return;

            // With NVersion 0, custom tables are refused and the screen goes back to the standard
            // list.
            if (_SysVars.NVersion == 0)
            {
                QUAMERACustomMessageBox.QUAMERAMessageBox.Show(this,
                    "Free version of InterestNet may not use or create custom interest rate tables, in to do this you must upgrade to $99 version.",
                    "Custom Interest Tables", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
                // Setting Standard here fires radioStandard_CheckedChanged, which reloads the
                // standard list.
                radioStandard.Checked = true;
                radioStandard.Focus();
                return;
            }

            // QUAMERA48 with any ProdNo but 100 returns to standard without a message.
            if (_SysVars.CallSys == CallIngSystem.QUAMERA48 && _SysVars.ProdNo != 100)
            {
                radioStandard.Checked = true;
                radioStandard.Focus();
                return;
            }

            int returnValue = LoadDataTables();

            if (returnValue > 0)
            {
                cmbIntTbl.SelectedIndex = 0;
                cmbIntTbl_SelectedIndexChanged(null, null);
                fpMainGrd.Enabled = true;
                // These repeat the enabling that LoadDataTables already did for a list with real
                // tables.
                btnTblDel.Enabled = true;
                btnTblEdit.Enabled = true;
                btnTblCopy.Enabled = true;
            }
            else
            {
                // The placeholder row is always present when there are no tables, so index 0 is
                // valid here too.
                cmbIntTbl.SelectedIndex = 0;
                cmbIntTbl_SelectedIndexChanged(null, null);
                btnTblAdd.Enabled = true;
                // With only the placeholder listed, Add is the one table action left enabled.
                btnTblDel.Enabled = false;
                btnTblEdit.Enabled = false;
                btnTblCopy.Enabled = false;
            }
        }

        /// <summary>
        /// Resizes and recentres the grid for DPI values other than 96. The width is the sum of the
        /// visible columns plus the scroll bar and a margin of 0.6%. The height is about 73% of the
        /// control's height.
        /// </summary>
        protected void DPIGridResize()
        {
            // Nothing is done when no form is open or the first open form is at 96 DPI.
            if (Application.OpenForms.Count == 0 || Application.OpenForms[0].CreateGraphics().DpiX == 96f) return;

            // The width starts from the vertical scroll bar's width, and each visible column is
            // added to it.
            float width;
            width = fpMainGrd.VerticalScrollBar.Size.Width;
            foreach (FarPoint.Win.Spread.Column c in (IEnumerable)fpMainGrd.ActiveSheet.Columns)
            {
                if (c.Visible) width += c.Width;
            }
            // For example, visible columns of 700 and a 17-pixel bar give 717, plus 0.6% of a
            // 784-pixel grid (rounded to 5), so 722.
            fpMainGrd.Width = Convert.ToInt32((width)) + Convert.ToInt32(fpMainGrd.Width * 0.006);
            // For example, a control 657 high gives a grid of 480, because the cast drops the
            // fraction of 480.73.
            fpMainGrd.Height = (int)(this.Height * 0.731707);
            // Centres the grid by integer division. For example, a control 908 wide and a grid 722
            // wide put the grid 93 pixels past the control's Left.
            fpMainGrd.Left = this.Left + Convert.ToInt32(((this.Width - fpMainGrd.Width) / 2));
        }



        #region Designer

        #region Designer Declarations

        /// <summary>
        /// Container for designer components. Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// A DropDownList, so the user can choose only tables from the bound list.
        /// </summary>
        protected System.Windows.Forms.ComboBox cmbIntTbl;
        protected System.Windows.Forms.Label lblComm;
        protected System.Windows.Forms.Panel pnlTblMaint;
        protected System.Windows.Forms.Button btnTblDel;
        protected System.Windows.Forms.Button btnTblAdd;
        protected System.Windows.Forms.Button btnTblCopy;
        protected System.Windows.Forms.Button btnTblEdit;
        protected System.Windows.Forms.Button btnImport;
        protected System.Windows.Forms.Panel pnlRateGrid;
        /// <summary>
        /// The rate grid, filled only by LoadGrid and read-only once loaded.
        /// </summary>
        protected FarPoint.Win.Spread.FpSpread fpMainGrd;
        protected FarPoint.Win.Spread.SheetView fpMainGrd_Sheet1;
        protected System.Windows.Forms.Panel pnlFtr;
        protected System.Windows.Forms.Button btnClose;
        protected System.Windows.Forms.Button btnRateDel;
        protected System.Windows.Forms.Button btnRptView;
        protected System.Windows.Forms.Button btnRateAdd;
        protected System.Windows.Forms.Button btnRateEdit;
        protected System.Windows.Forms.Panel pnlHdr;
        protected System.Windows.Forms.Label lblHdr;
        protected System.Windows.Forms.Panel pnlRadioBtns;
        /// <summary>
        /// The designer wires both CheckedChanged and Click handlers for these two radios.
        /// </summary>
        protected System.Windows.Forms.RadioButton radioCustom;
        protected System.Windows.Forms.RadioButton radioStandard;
        /// <summary>
        /// These sizer labels serve as measures only. The constructor and BuildGrid read their
        /// scaled sizes as column widths and row heights.
        /// </summary>
        private System.Windows.Forms.Label col262sizer;
        private System.Windows.Forms.Label col77h20sizer;
        private System.Windows.Forms.Label col64sizer;
        private System.Windows.Forms.Label col75sizer;
        private System.Windows.Forms.Label col242sizer;
        private System.Windows.Forms.Label col30ch30sizer;
        /// <summary>
        /// DMIMAIN removes this panel from its parent in LoadThis.
        /// </summary>
        protected System.Windows.Forms.Panel pnlGrdFill;
        protected System.Windows.Forms.Panel panel1;
        #endregion

        #region Designer Methods

        /// <summary>
        /// Disposes designer components before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer gives the grid 11 columns and its own widths, and BuildGrid later replaces
        /// them with 13 columns and widths from the sizer labels, so grid column changes belong in
        /// BuildGrid. The event wiring for the radios, buttons and combo is also done here.
        /// </summary>
        private void InitializeComponent()
        {
            FarPoint.Win.Spread.TipAppearance tipAppearance1 = new FarPoint.Win.Spread.TipAppearance();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType1 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType2 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType3 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType4 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.BevelBorder bevelBorder1 = new FarPoint.Win.BevelBorder(FarPoint.Win.BevelBorderType.Lowered);
            this.pnlRadioBtns = new System.Windows.Forms.Panel();
            this.radioCustom = new System.Windows.Forms.RadioButton();
            this.radioStandard = new System.Windows.Forms.RadioButton();
            this.btnImport = new System.Windows.Forms.Button();
            this.pnlTblMaint = new System.Windows.Forms.Panel();
            this.btnTblDel = new System.Windows.Forms.Button();
            this.btnTblAdd = new System.Windows.Forms.Button();
            this.btnTblCopy = new System.Windows.Forms.Button();
            this.btnTblEdit = new System.Windows.Forms.Button();
            this.lblComm = new System.Windows.Forms.Label();
            this.cmbIntTbl = new System.Windows.Forms.ComboBox();
            this.pnlRateGrid = new System.Windows.Forms.Panel();
            this.fpMainGrd = new FarPoint.Win.Spread.FpSpread();
            this.fpMainGrd_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.col262sizer = new System.Windows.Forms.Label();
            this.col77h20sizer = new System.Windows.Forms.Label();
            this.col64sizer = new System.Windows.Forms.Label();
            this.col75sizer = new System.Windows.Forms.Label();
            this.col242sizer = new System.Windows.Forms.Label();
            this.col30ch30sizer = new System.Windows.Forms.Label();
            this.btnRptView = new System.Windows.Forms.Button();
            this.pnlFtr = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnRateDel = new System.Windows.Forms.Button();
            this.btnRateAdd = new System.Windows.Forms.Button();
            this.btnRateEdit = new System.Windows.Forms.Button();
            this.pnlHdr = new System.Windows.Forms.Panel();
            this.lblHdr = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlGrdFill = new System.Windows.Forms.Panel();
            this.pnlRadioBtns.SuspendLayout();
            this.pnlTblMaint.SuspendLayout();
            this.pnlRateGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpMainGrd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpMainGrd_Sheet1)).BeginInit();
            this.pnlFtr.SuspendLayout();
            this.pnlHdr.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlRadioBtns
            // 
            this.pnlRadioBtns.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlRadioBtns.Controls.Add(this.radioCustom);
            this.pnlRadioBtns.Controls.Add(this.radioStandard);
            this.pnlRadioBtns.Location = new System.Drawing.Point(6, 19);
            this.pnlRadioBtns.Name = "pnlRadioBtns";
            this.pnlRadioBtns.Size = new System.Drawing.Size(201, 21);
            this.pnlRadioBtns.TabIndex = 0;
            // 
            // radioCustom
            // 
            this.radioCustom.AutoSize = true;
            this.radioCustom.Location = new System.Drawing.Point(117, 1);
            this.radioCustom.Name = "radioCustom";
            this.radioCustom.Size = new System.Drawing.Size(60, 17);
            this.radioCustom.TabIndex = 1;
            this.radioCustom.TabStop = true;
            this.radioCustom.Text = "Custom";
            this.radioCustom.UseVisualStyleBackColor = true;
            this.radioCustom.CheckedChanged += new System.EventHandler(this.radioCustom_CheckedChanged);
            this.radioCustom.Click += new System.EventHandler(this.radioCustom_Click);
            // 
            // radioStandard
            // 
            this.radioStandard.AutoSize = true;
            this.radioStandard.Location = new System.Drawing.Point(22, 1);
            this.radioStandard.Name = "radioStandard";
            this.radioStandard.Size = new System.Drawing.Size(68, 17);
            this.radioStandard.TabIndex = 0;
            this.radioStandard.TabStop = true;
            this.radioStandard.Text = "Standard";
            this.radioStandard.UseVisualStyleBackColor = true;
            this.radioStandard.CheckedChanged += new System.EventHandler(this.radioStandard_CheckedChanged);
            this.radioStandard.Click += new System.EventHandler(this.radioStandard_Click);
            // 
            // btnImport
            // 
            this.btnImport.BackColor = System.Drawing.SystemColors.Control;
            this.btnImport.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.btnImport.Location = new System.Drawing.Point(672, 24);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(60, 25);
            this.btnImport.TabIndex = 0;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // pnlTblMaint
            // 
            this.pnlTblMaint.BackColor = System.Drawing.SystemColors.Control;
            this.pnlTblMaint.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlTblMaint.CausesValidation = false;
            this.pnlTblMaint.Controls.Add(this.btnTblDel);
            this.pnlTblMaint.Controls.Add(this.btnTblAdd);
            this.pnlTblMaint.Controls.Add(this.btnTblCopy);
            this.pnlTblMaint.Controls.Add(this.btnTblEdit);
            this.pnlTblMaint.Location = new System.Drawing.Point(395, 19);
            this.pnlTblMaint.Name = "pnlTblMaint";
            this.pnlTblMaint.Size = new System.Drawing.Size(127, 62);
            this.pnlTblMaint.TabIndex = 2;
            // 
            // btnTblDel
            // 
            this.btnTblDel.BackColor = System.Drawing.SystemColors.Control;
            this.btnTblDel.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.btnTblDel.Location = new System.Drawing.Point(63, 31);
            this.btnTblDel.Name = "btnTblDel";
            this.btnTblDel.Size = new System.Drawing.Size(57, 25);
            this.btnTblDel.TabIndex = 3;
            this.btnTblDel.Text = "Delete";
            this.btnTblDel.UseVisualStyleBackColor = true;
            this.btnTblDel.Click += new System.EventHandler(this.btnTblDel_Click);
            // 
            // btnTblAdd
            // 
            this.btnTblAdd.BackColor = System.Drawing.SystemColors.Control;
            this.btnTblAdd.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.btnTblAdd.Location = new System.Drawing.Point(4, 31);
            this.btnTblAdd.Name = "btnTblAdd";
            this.btnTblAdd.Size = new System.Drawing.Size(57, 25);
            this.btnTblAdd.TabIndex = 2;
            this.btnTblAdd.Text = "Add";
            this.btnTblAdd.UseVisualStyleBackColor = true;
            this.btnTblAdd.Click += new System.EventHandler(this.btnTblAdd_Click);
            // 
            // btnTblCopy
            // 
            this.btnTblCopy.BackColor = System.Drawing.SystemColors.Control;
            this.btnTblCopy.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.btnTblCopy.Location = new System.Drawing.Point(63, 3);
            this.btnTblCopy.Name = "btnTblCopy";
            this.btnTblCopy.Size = new System.Drawing.Size(57, 25);
            this.btnTblCopy.TabIndex = 1;
            this.btnTblCopy.Text = "Copy";
            this.btnTblCopy.UseVisualStyleBackColor = true;
            this.btnTblCopy.Click += new System.EventHandler(this.btnTblCopy_Click);
            // 
            // btnTblEdit
            // 
            this.btnTblEdit.BackColor = System.Drawing.SystemColors.Control;
            this.btnTblEdit.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.btnTblEdit.Location = new System.Drawing.Point(4, 3);
            this.btnTblEdit.Name = "btnTblEdit";
            this.btnTblEdit.Size = new System.Drawing.Size(57, 25);
            this.btnTblEdit.TabIndex = 0;
            this.btnTblEdit.Text = "Edit";
            this.btnTblEdit.UseVisualStyleBackColor = true;
            this.btnTblEdit.Click += new System.EventHandler(this.btnTblEdit_Click);
            // 
            // lblComm
            // 
            this.lblComm.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblComm.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.lblComm.Location = new System.Drawing.Point(6, 86);
            this.lblComm.Name = "lblComm";
            this.lblComm.Size = new System.Drawing.Size(365, 71);
            this.lblComm.TabIndex = 2;
            // 
            // cmbIntTbl
            // 
            this.cmbIntTbl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIntTbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.cmbIntTbl.FormattingEnabled = true;
            this.cmbIntTbl.Location = new System.Drawing.Point(6, 60);
            this.cmbIntTbl.Name = "cmbIntTbl";
            this.cmbIntTbl.Size = new System.Drawing.Size(365, 23);
            this.cmbIntTbl.TabIndex = 5;
            this.cmbIntTbl.SelectedIndexChanged += new System.EventHandler(this.cmbIntTbl_SelectedIndexChanged);
            // 
            // pnlRateGrid
            // 
            this.pnlRateGrid.BackColor = System.Drawing.SystemColors.Control;
            this.pnlRateGrid.Controls.Add(this.fpMainGrd);
            this.pnlRateGrid.Controls.Add(this.col262sizer);
            this.pnlRateGrid.Controls.Add(this.col77h20sizer);
            this.pnlRateGrid.Controls.Add(this.col64sizer);
            this.pnlRateGrid.Controls.Add(this.col75sizer);
            this.pnlRateGrid.Controls.Add(this.col242sizer);
            this.pnlRateGrid.Controls.Add(this.col30ch30sizer);
            this.pnlRateGrid.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlRateGrid.ForeColor = System.Drawing.Color.Black;
            this.pnlRateGrid.Location = new System.Drawing.Point(0, 0);
            this.pnlRateGrid.Name = "pnlRateGrid";
            this.pnlRateGrid.Size = new System.Drawing.Size(784, 420);
            this.pnlRateGrid.TabIndex = 3;
            // 
            // fpMainGrd
            // 
            this.fpMainGrd.AccessibleDescription = "fpMainGrd, Sheet1, Row 0, Column 0, ";
            this.fpMainGrd.BackColor = System.Drawing.SystemColors.Control;
            this.fpMainGrd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fpMainGrd.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.fpMainGrd.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Always;
            this.fpMainGrd.Location = new System.Drawing.Point(0, 0);
            this.fpMainGrd.Name = "fpMainGrd";
            this.fpMainGrd.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fpMainGrd.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.fpMainGrd_Sheet1});
            this.fpMainGrd.Size = new System.Drawing.Size(784, 420);
            this.fpMainGrd.TabIndex = 0;
            tipAppearance1.BackColor = System.Drawing.SystemColors.Info;
            tipAppearance1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            tipAppearance1.ForeColor = System.Drawing.SystemColors.InfoText;
            this.fpMainGrd.TextTipAppearance = tipAppearance1;
            this.fpMainGrd.SetActiveViewport(0, -1, -1);
            // 
            // fpMainGrd_Sheet1
            // 
            this.fpMainGrd_Sheet1.Reset();
            this.fpMainGrd_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
            this.fpMainGrd_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.fpMainGrd_Sheet1.ColumnCount = _ColCompCodeOver;
            this.fpMainGrd_Sheet1.RowCount = 0;
            this.fpMainGrd_Sheet1.RowHeader.ColumnCount = 0;
            this.fpMainGrd_Sheet1.ActiveColumnIndex = -1;
            this.fpMainGrd_Sheet1.ActiveRowIndex = -1;
            this.fpMainGrd_Sheet1.ColumnFooter.Columns.Default.Resizable = true;
            this.fpMainGrd_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "Start Date";
            this.fpMainGrd_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "End Date";
            this.fpMainGrd_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "Underpay";
            this.fpMainGrd_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "LCU";
            this.fpMainGrd_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "Overpay";
            this.fpMainGrd_Sheet1.ColumnHeader.Cells.Get(0, 5).Value = "GATT";
            this.fpMainGrd_Sheet1.ColumnHeader.Cells.Get(0, 6).Value = "Est";
            this.fpMainGrd_Sheet1.ColumnHeader.Cells.Get(0, 7).Value = "Computation Method [Underpay / Overpay]";
            this.fpMainGrd_Sheet1.ColumnHeader.Cells.Get(0, 8).Value = "Day Calculation";
            this.fpMainGrd_Sheet1.ColumnHeader.Cells.Get(0, 9).Value = "CMUP";
            this.fpMainGrd_Sheet1.ColumnHeader.Cells.Get(0, _ColCompCodeUnder).Value = "CMOP";
            this.fpMainGrd_Sheet1.ColumnHeader.Columns.Default.Resizable = true;
            this.fpMainGrd_Sheet1.ColumnHeader.DefaultStyle.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.fpMainGrd_Sheet1.ColumnHeader.DefaultStyle.Locked = false;
            this.fpMainGrd_Sheet1.ColumnHeader.DefaultStyle.NoteIndicatorColor = System.Drawing.Color.Red;
            this.fpMainGrd_Sheet1.ColumnHeader.DefaultStyle.Parent = "HeaderDefault";
            this.fpMainGrd_Sheet1.Columns.Default.Resizable = true;
            this.fpMainGrd_Sheet1.Columns.Get(0).Font = new System.Drawing.Font("Arial", 8.25F);
            this.fpMainGrd_Sheet1.Columns.Get(0).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpMainGrd_Sheet1.Columns.Get(0).Label = "Start Date";
            this.fpMainGrd_Sheet1.Columns.Get(0).Width = 79F;
            this.fpMainGrd_Sheet1.Columns.Get(1).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpMainGrd_Sheet1.Columns.Get(1).Label = "End Date";
            this.fpMainGrd_Sheet1.Columns.Get(1).Width = 79F;
            numberCellType1.DecimalPlaces = 4;
            this.fpMainGrd_Sheet1.Columns.Get(2).CellType = numberCellType1;
            this.fpMainGrd_Sheet1.Columns.Get(2).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpMainGrd_Sheet1.Columns.Get(2).Label = "Underpay";
            this.fpMainGrd_Sheet1.Columns.Get(2).Width = 70F;
            numberCellType2.DecimalPlaces = 4;
            this.fpMainGrd_Sheet1.Columns.Get(3).CellType = numberCellType2;
            this.fpMainGrd_Sheet1.Columns.Get(3).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpMainGrd_Sheet1.Columns.Get(3).Label = "LCU";
            this.fpMainGrd_Sheet1.Columns.Get(3).Width = 55F;
            numberCellType3.DecimalPlaces = 4;
            this.fpMainGrd_Sheet1.Columns.Get(4).CellType = numberCellType3;
            this.fpMainGrd_Sheet1.Columns.Get(4).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpMainGrd_Sheet1.Columns.Get(4).Label = "Overpay";
            this.fpMainGrd_Sheet1.Columns.Get(4).Width = 70F;
            numberCellType4.DecimalPlaces = 4;
            this.fpMainGrd_Sheet1.Columns.Get(5).CellType = numberCellType4;
            this.fpMainGrd_Sheet1.Columns.Get(5).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpMainGrd_Sheet1.Columns.Get(5).Label = "GATT";
            this.fpMainGrd_Sheet1.Columns.Get(5).Width = 55F;
            this.fpMainGrd_Sheet1.Columns.Get(6).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpMainGrd_Sheet1.Columns.Get(6).Label = "Est";
            this.fpMainGrd_Sheet1.Columns.Get(6).Width = 34F;
            this.fpMainGrd_Sheet1.Columns.Get(7).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpMainGrd_Sheet1.Columns.Get(7).Label = "Computation Method [Underpay / Overpay]";
            this.fpMainGrd_Sheet1.Columns.Get(7).Width = 274F;
            this.fpMainGrd_Sheet1.Columns.Get(8).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpMainGrd_Sheet1.Columns.Get(8).Label = "Day Calculation";
            this.fpMainGrd_Sheet1.Columns.Get(8).Width = 99F;
            this.fpMainGrd_Sheet1.Columns.Get(9).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.fpMainGrd_Sheet1.Columns.Get(9).Label = "CMUP";
            this.fpMainGrd_Sheet1.Columns.Get(_ColCompCodeUnder).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.fpMainGrd_Sheet1.Columns.Get(_ColCompCodeUnder).Label = "CMOP";
            this.fpMainGrd_Sheet1.DefaultStyle.Border = bevelBorder1;
            this.fpMainGrd_Sheet1.DefaultStyle.Locked = false;
            this.fpMainGrd_Sheet1.DefaultStyle.NoteIndicatorColor = System.Drawing.Color.Red;
            this.fpMainGrd_Sheet1.DefaultStyle.Parent = "DataAreaDefault";
            this.fpMainGrd_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.fpMainGrd_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // col262sizer
            // 
            this.col262sizer.Location = new System.Drawing.Point(392, 89);
            this.col262sizer.Name = "col262sizer";
            this.col262sizer.Size = new System.Drawing.Size(262, 20);
            this.col262sizer.TabIndex = 5;
            this.col262sizer.Text = "label1";
            // 
            // col77h20sizer
            // 
            this.col77h20sizer.Location = new System.Drawing.Point(294, 156);
            this.col77h20sizer.Name = "col77h20sizer";
            this.col77h20sizer.Size = new System.Drawing.Size(77, 20);
            this.col77h20sizer.TabIndex = 1;
            this.col77h20sizer.Text = "label1";
            // 
            // col64sizer
            // 
            this.col64sizer.Location = new System.Drawing.Point(354, 200);
            this.col64sizer.Name = "col64sizer";
            this.col64sizer.Size = new System.Drawing.Size(64, 20);
            this.col64sizer.TabIndex = 2;
            this.col64sizer.Text = "label1";
            // 
            // col75sizer
            // 
            this.col75sizer.Location = new System.Drawing.Point(478, 141);
            this.col75sizer.Name = "col75sizer";
            this.col75sizer.Size = new System.Drawing.Size(75, 20);
            this.col75sizer.TabIndex = 6;
            this.col75sizer.Text = "label1";
            // 
            // col242sizer
            // 
            this.col242sizer.Location = new System.Drawing.Point(425, 267);
            this.col242sizer.Name = "col242sizer";
            this.col242sizer.Size = new System.Drawing.Size(242, 20);
            this.col242sizer.TabIndex = 4;
            this.col242sizer.Text = "label1";
            // 
            // col30ch30sizer
            // 
            this.col30ch30sizer.Location = new System.Drawing.Point(281, 244);
            this.col30ch30sizer.Name = "col30ch30sizer";
            this.col30ch30sizer.Size = new System.Drawing.Size(30, 30);
            this.col30ch30sizer.TabIndex = 3;
            this.col30ch30sizer.Text = "label1";
            // 
            // btnRptView
            // 
            this.btnRptView.BackColor = System.Drawing.SystemColors.Control;
            this.btnRptView.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.btnRptView.Location = new System.Drawing.Point(560, 24);
            this.btnRptView.Name = "btnRptView";
            this.btnRptView.Size = new System.Drawing.Size(60, 25);
            this.btnRptView.TabIndex = 3;
            this.btnRptView.Text = "Report";
            this.btnRptView.UseVisualStyleBackColor = true;
            this.btnRptView.Click += new System.EventHandler(this.btnRptView_Click);
            // 
            // pnlFtr
            // 
            this.pnlFtr.BackColor = System.Drawing.SystemColors.Control;
            this.pnlFtr.Controls.Add(this.btnClose);
            this.pnlFtr.Controls.Add(this.btnRateDel);
            this.pnlFtr.Controls.Add(this.btnRateAdd);
            this.pnlFtr.Controls.Add(this.btnRateEdit);
            this.pnlFtr.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFtr.Location = new System.Drawing.Point(0, 595);
            this.pnlFtr.Name = "pnlFtr";
            this.pnlFtr.Size = new System.Drawing.Size(908, 62);
            this.pnlFtr.TabIndex = 4;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.btnClose.Location = new System.Drawing.Point(672, 14);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 28);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnRateDel
            // 
            this.btnRateDel.BackColor = System.Drawing.SystemColors.Control;
            this.btnRateDel.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.btnRateDel.Location = new System.Drawing.Point(468, 14);
            this.btnRateDel.Name = "btnRateDel";
            this.btnRateDel.Size = new System.Drawing.Size(85, 28);
            this.btnRateDel.TabIndex = 3;
            this.btnRateDel.Text = "Delete";
            this.btnRateDel.UseVisualStyleBackColor = true;
            this.btnRateDel.Click += new System.EventHandler(this.btnRateDel_Click);
            // 
            // btnRateAdd
            // 
            this.btnRateAdd.BackColor = System.Drawing.SystemColors.Control;
            this.btnRateAdd.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.btnRateAdd.Location = new System.Drawing.Point(376, 14);
            this.btnRateAdd.Name = "btnRateAdd";
            this.btnRateAdd.Size = new System.Drawing.Size(85, 28);
            this.btnRateAdd.TabIndex = 1;
            this.btnRateAdd.Text = "Add";
            this.btnRateAdd.UseVisualStyleBackColor = true;
            this.btnRateAdd.Click += new System.EventHandler(this.btnRateAdd_Click);
            // 
            // btnRateEdit
            // 
            this.btnRateEdit.BackColor = System.Drawing.SystemColors.Control;
            this.btnRateEdit.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.btnRateEdit.Location = new System.Drawing.Point(284, 14);
            this.btnRateEdit.Name = "btnRateEdit";
            this.btnRateEdit.Size = new System.Drawing.Size(85, 28);
            this.btnRateEdit.TabIndex = 0;
            this.btnRateEdit.Text = "Edit";
            this.btnRateEdit.UseVisualStyleBackColor = true;
            this.btnRateEdit.Click += new System.EventHandler(this.btnRateEdit_Click);
            // 
            // pnlHdr
            // 
            this.pnlHdr.Controls.Add(this.btnImport);
            this.pnlHdr.Controls.Add(this.btnRptView);
            this.pnlHdr.Controls.Add(this.pnlTblMaint);
            this.pnlHdr.Controls.Add(this.pnlRadioBtns);
            this.pnlHdr.Controls.Add(this.lblHdr);
            this.pnlHdr.Controls.Add(this.lblComm);
            this.pnlHdr.Controls.Add(this.cmbIntTbl);
            this.pnlHdr.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHdr.Location = new System.Drawing.Point(0, 0);
            this.pnlHdr.Name = "pnlHdr";
            this.pnlHdr.Size = new System.Drawing.Size(908, 175);
            this.pnlHdr.TabIndex = 2;
            // 
            // lblHdr
            // 
            this.lblHdr.AutoSize = true;
            this.lblHdr.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.lblHdr.Location = new System.Drawing.Point(5, 4);
            this.lblHdr.Name = "lblHdr";
            this.lblHdr.Size = new System.Drawing.Size(100, 13);
            this.lblHdr.TabIndex = 0;
            this.lblHdr.Text = "Interest Rates";
            this.lblHdr.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnlGrdFill);
            this.panel1.Controls.Add(this.pnlRateGrid);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 175);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(908, 420);
            this.panel1.TabIndex = 6;
            // 
            // pnlGrdFill
            // 
            this.pnlGrdFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGrdFill.Location = new System.Drawing.Point(784, 0);
            this.pnlGrdFill.Name = "pnlGrdFill";
            this.pnlGrdFill.Size = new System.Drawing.Size(124, 420);
            this.pnlGrdFill.TabIndex = 5;
            // 
            // InterestRates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlFtr);
            this.Controls.Add(this.pnlHdr);
            this.Name = "InterestRates";
            this.Size = new System.Drawing.Size(908, 657);
            this.Load += new System.EventHandler(this.InterestRates_Load);
            this.pnlRadioBtns.ResumeLayout(false);
            this.pnlRadioBtns.PerformLayout();
            this.pnlTblMaint.ResumeLayout(false);
            this.pnlRateGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fpMainGrd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpMainGrd_Sheet1)).EndInit();
            this.pnlFtr.ResumeLayout(false);
            this.pnlHdr.ResumeLayout(false);
            this.pnlHdr.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
