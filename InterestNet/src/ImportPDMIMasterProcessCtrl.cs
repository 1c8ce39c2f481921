/*
 * A WinForms panel for importing a PDMI master file. It collects an IDRS employee number and a
 * terminal session ID, and lets the user pick a service center and an endpoint. LoadControl fills
 * the lists and fields from the IntNetAppObj singleton and its Startup data, and it has to run
 * before the user presses Process. On Process, btnProcess_Click first may upgrade the current data
 * file's version and then validates the inputs. It then does one of three things: a license
 * conversion, a sizing-reset request, or storing the credentials in the singleton and raising the
 * process event. IC must be assigned before Process is clicked, because that handler reads _IC.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DMICustomMessageBox;
using DataVdb;
using InterestNetSingleton;
using TypedDataSets;
using static InterestNet.IRSGetData.IRSWebServiceCenter;


namespace InterestNet
{
    /// <summary>
    /// The control owns no import logic itself; the actual work is left to subscribers of process,
    /// closeAndOpenSingleMod and showHelpDoc.
    /// </summary>
    public class ImportPDMIMasterProcessCtrl : UserControl
    {
        public delegate void CloseAndOpenSingleModDlgt();
        public delegate bool ProcessDlgt();
        public delegate void ShowHelpDocDlgt();

        /// <summary>
        /// Raised only on the ordinary Process path; a true result then triggers
        /// closeAndOpenSingleMod.
        /// </summary>
        public event ProcessDlgt process;
        public event ShowHelpDocDlgt showHelpDoc;
        public event CloseAndOpenSingleModDlgt closeAndOpenSingleMod;

        /// <summary>
        /// Supplied by the host through IC; read by btnProcess_Click for the data file, the main
        /// form and the menu.
        /// </summary>
        private IntNetCtrls _IC;
        private IntNetAppObj _ind;
        /// <summary>
        /// Replaced on every LoadControl call and disposed in Dispose.
        /// </summary>
        public ImportPDMIMasterFile _ipdmi;

        private IContainer components;
        private Panel pnlDevOpts;
        private TextBox txtEmpNo;
        private TextBox txtTermSessID;
        private Button btnHelp;
        private Button btnProcess;
        private Label lblEmpNo;
        private Label lblTermSessID;
        private CheckBox chkExpRaw;
        private Panel pnlIRSControls;
        private Button btnRedactDump;
        private Label lblServiceCenter;
        public ComboBox cmbServiceCenters;
        public ComboBox cmbEndpoints;
        private Label lblDev;

        /// <summary>
        /// Exactly ten digits: "0123456789" passes, "123456789" fails.
        /// </summary>
        private string regxEmpNumCheck = "^\\d{10}$";
        /// <summary>
        /// Anchored only at the start, so any text that begins with four letters, digits or
        /// underscores passes; with MaxLength 4, typed input must be exactly four such characters,
        /// so "AB1" fails.
        /// </summary>
        private string regxTempIDCheck = "^\\w{4}";
        
        public ImportPDMIMasterProcessCtrl()
        {
            InitializeComponent();
            _ind = IntNetAppObj.Instance;
        }
        
        //public properties
        public bool ShowDevelopmentOptions
        {
            get { return pnlDevOpts.Visible; }
            // btnRedactDump sits in pnlIRSControls rather than pnlDevOpts, so its visibility is
            // tied here to the development options.
            set { pnlDevOpts.Visible = value; btnRedactDump.Visible = value; }
        }
        public bool ShowIRSControls
        {
            get { return pnlIRSControls.Visible; }
            set { pnlIRSControls.Visible = value; }
        }
        public bool ShowExportRaw
        {
            get { return chkExpRaw.Visible; }
            set { chkExpRaw.Visible = value;}
        }
        public IntNetCtrls IC
        {
            get
            {
                return _IC;
            }
            set
            {
                _IC = value;
            }
        }
        public bool EnableProcessButton
        {
            get { return btnProcess.Enabled; }
            set { btnProcess.Enabled = value; }
        }
        public string EmployeeNumber
        {
            get
            {
                return this.txtEmpNo.Text;
            }
        }
        public string TerminalSessionID
        {
            get
            {
                return this.txtTermSessID.Text;
            }
        }

        /// <summary>
        /// Null when no endpoint is selected; the items are DataRowView because the list is bound
        /// to a DataTable in LoadControl.
        /// </summary>
        public DataRowView Server
        {
            get
            {
                DataRowView dataRowView = (DataRowView)cmbEndpoints.SelectedItem;
                return dataRowView;
            }
        }

        public bool ExportToRaw
        {
            get
            {
                return this.chkExpRaw.Checked;
            }
        }
        
        
        //Load Control
        public void LoadControl()
        {
            TabForEnter2.ControlSet(this);

            // Takes the first Startup row with ItemType 3 and ItemDesc 'ExpandModule' and throws
            // if there is none; cmbServiceCenters_SelectedIndexChanged writes back into this same
            // row.
            var modResult = _ind.Startup.StartupData.Select("ItemType=3 and ItemDesc= 'ExpandModule'")[0]["ItemData"].ToString();
            

            this.cmbServiceCenters.ValueMember = "LAPID";
            this.cmbServiceCenters.DisplayMember = "LAPName";
            this.cmbServiceCenters.DataSource = new IRSGetData.IRSWebServiceCenter().ServiceCenters();
            // A stored "1" maps to "LAP28"; any other value, such as one saved earlier by the
            // selection handler, is used directly as the LAPID.
            cmbServiceCenters.SelectedValue = modResult=="1"? "LAP28": modResult;
            // On the first call, subscribing only after DataSource and SelectedValue are set keeps
            // those initial selection changes from overwriting the stored value.
            cmbServiceCenters.SelectedIndexChanged += cmbServiceCenters_SelectedIndexChanged;

            var dr = new IRSGetData.IRSWebServiceCenter().GetEndpoints();
            this.cmbEndpoints.ValueMember = "Endpoint";
            this.cmbEndpoints.DisplayMember = "Name";
            this.cmbEndpoints.DataSource = dr;
            // Preselects the first endpoint whose Production column is "1"; at least one such row
            // must exist, or FirstOrDefault yields null and the indexer throws.
            cmbEndpoints.SelectedValue = dr.AsEnumerable().FirstOrDefault(s => s["Production"].ToString() == "1")["Endpoint"].ToString();

            if (_ipdmi == null)
            {
                _ipdmi = new ImportPDMIMasterFile();
            }
            else
            {
                _ipdmi.Dispose();
                GC.Collect();
                _ipdmi = new ImportPDMIMasterFile();
            }
            // Feature 102 or 104 prefills both fields from the import object's employee data.
            if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
            {
                _ipdmi.SetEmployee();
                txtEmpNo.Text = _ipdmi.EmployeeNumber;
                txtTermSessID.Text = _ipdmi.TerminalSessionID;
            }
            // Values saved in the singleton by an earlier Process override the prefill when they
            // have the expected lengths, 4 and 10.
            if (_ind.TerminalSessionID.Length == 4 && _ind.EmployeeNumber.Length == 10)
            {
                txtTermSessID.Text = _ind.TerminalSessionID;
                txtEmpNo.Text = _ind.EmployeeNumber;
            }
        }
        
        
 


        //Events
        void cmbServiceCenters_SelectedIndexChanged(object sender, EventArgs e)
        {
            var serverId = cmbServiceCenters.SelectedValue.ToString();
            // Stores the chosen LAPID in the in-memory ExpandModule row, so the next LoadControl
            // selects it again.
            this._ind.Startup.StartupData.Select("ItemType=3 and ItemDesc= 'ExpandModule'")[0]["ItemData"] = serverId;
        }
        private void btnProcess_Click(object sender, EventArgs e)
        {
            if (_IC.DMIGeneral != null)
            {
                // Warns only when three conditions all hold: the file's FileInfo nVersion is 0,
                // the application's NVersion is above 0, and the import targets the current file.
                // Answering No aborts the whole click.
                if (_IC.DMIGeneral.FileInfo[0].nVersion == 0 && _ind.NVersion > 0 && _IC.ImportPDMIFileDef.Destination == ImportDestination.CurrentFile)
                {
                    if (DMIMessageBox.Show(_IC.MainFrm, "This data file was created by InterestNet Free.  Importing module data will make this file inaccessible to InterestNet Free.  Do you wish to continue?", "Custom Interest table Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        return;
                    }
                    else
                    {
                        // Setting the version leaves FileInfo with a pending change, which the
                        // GetChanges check then saves to the data file; any nonzero return code
                        // stops the import.
                        _IC.DMIGeneral.FileInfo[0].nVersion = 8;
                        DataSet pDSA;
                        DataSet pDSO;
                        int nRetVal;
                        if (_IC.DMIGeneral.FileInfo.GetChanges() != null)
                        {
                            pDSA = _IC.DMIGeneral;
                            pDSO = _IC.DMIGeneral;
                            nRetVal = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref pDSO, ref pDSA, "FileInfo");
                            if (nRetVal != 0)
                            {
                                DMIMessageBox.Show(_IC.MainFrm, "An error occurred while updating current data file.  Please contact support.  Error code: " + nRetVal.ToString(), "File Update Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }
                }
            }


            // Format checks run only with feature 102 or 104; under other feature sets the text
            // goes on unchecked.
            if (_ind.Features.Contains(102)|| _ind.Features.Contains(104) )
            {
                Match Emp = Regex.Match(this.txtEmpNo.Text, regxEmpNumCheck);
                
                if (!Emp.Success)
                {
                    DMIMessageBox.Show(this, "Invalid Employee Number", "Cannot Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtEmpNo.Focus();
                    return;
                }
                
                Match Termn = Regex.Match(this.txtTermSessID.Text, regxTempIDCheck);
                if (!Termn.Success)
                {
                    DMIMessageBox.Show(this, "Invalid Terminal Session ID", "Connot Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtTermSessID.Focus();
                    return;
                }
                
            }
            // Employee number "9999999999" with session ID "ADV1" (case-insensitive) starts a
            // conversion instead of an import. Feature 102 is tested first, so a feature list
            // holding both 102 and 104 takes this branch.
            if (_ind.Features.Contains(102)  && txtEmpNo.Text == "9999999999" && txtTermSessID.Text.ToUpper() == "ADV1")
            {
                
                DialogResult dr = DMIMessageBox.Show(_IC.MainFrm, "Convert current system (IRS Field) to an IRS Advanced System?  Click YES to confirm or NO to cancel the conversion.", "Confirm System Conversion...", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.No)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "The conversion has been canceled, please re-enter valid Emp # and TSID before proceding.", "Conversion Canceled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    LoadControl();
                    return;
                }
                // The license code is captured inside the using block, before LicenseProcessing is
                // disposed. A failed conversion reloads the fields; a failed license check returns
                // without reloading.
                int nCustCode = 0;
                using (LicenseProcessing objLP = new LicenseProcessing(_IC))
                {
                    bool bConversionSuccess = objLP.IRSVersionConversion();
                    if (bConversionSuccess==false)
                    {
                        LoadControl();
                        return;
                    }
                    
                    
                    int nLicVerify = objLP.VerifyLicense();
                    if (nLicVerify < 0)
                    {
                        
                        DMIMessageBox.Show(_IC.MainFrm, "Error verifying license. Contact support.", "License Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    nCustCode = objLP.CustomCode;

                }

                // Reads CustomFeatures.dat into Startup with the data layer in read-only mode,
                // then rebuilds the feature list from the DecCustom rows matching the new license
                // code.
                vdbDataLayer.ReadOnly = true;
                vdbDataLayer.LoadVDBtoDS(_ind.Startup, _ind.CommonData + "\\CustomFeatures.dat");
                vdbDataLayer.ReadOnly = false;
                var features = new List<int>();
                foreach (DataRow row in _ind.Startup.DecCustom.Select("CustCode =" + nCustCode))
                {
                    Startup.DecCustomRow tmpRow = (Startup.DecCustomRow)row;
                    features.Add(tmpRow.Feature);
                }
                _ind.Features = features;
                // The reload must follow the feature change, so the prefill and validation rules
                // in LoadControl use the new features; the menu is then reset to match.
                LoadControl();
                _IC.MainformMenu.MenuResetIRS();
                // This branch turns the development options on; the matching 104 branch turns them
                // off.
                ShowDevelopmentOptions = true;
                DMIMessageBox.Show(_IC.MainFrm, "The conversion has been successful, please re-enter valid Emp # and TSID before proceding.", "Conversion Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (_ind.Features.Contains(104) && txtEmpNo.Text == "9999999999" && txtTermSessID.Text.ToUpper() == "ADV1")
            {
                DialogResult dr = DMIMessageBox.Show(_IC.MainFrm, "Convert current system (IRS Advanced) to an IRS Field System?  Click YES to confirm or NO to cancel the conversion.", "Confirm System Conversion...", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.No)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "The conversion has been canceled, please re-enter valid Emp # and TSID before proceding.", "Conversion Canceled");
                    LoadControl();
                    return;
                }
                int nCustCode = 0;
                using (LicenseProcessing objLP = new LicenseProcessing(_IC))
                {
                    bool bConversionSuccess = objLP.IRSVersionConversion();
                    if (bConversionSuccess == false)
                    {
                        LoadControl();
                        return;
                    }

                    
                    int nLicVerify = objLP.VerifyLicense();
                    if (nLicVerify < 0)
                    {
                        
                        DMIMessageBox.Show(_IC.MainFrm, "Error verifying license. Contact support.", "License Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    nCustCode = objLP.CustomCode;
                }

                vdbDataLayer.ReadOnly = true;
                vdbDataLayer.LoadVDBtoDS(_ind.Startup, _ind.CommonData + "\\CustomFeatures.dat");
                vdbDataLayer.ReadOnly = false;
                var features = new List<int>();
                foreach (DataRow row in _ind.Startup.DecCustom.Select("CustCode =" + nCustCode))
                {
                    Startup.DecCustomRow tmpRow = (Startup.DecCustomRow)row;
                    features.Add(tmpRow.Feature);
                }
                _ind.Features = features;
                LoadControl();
                _IC.MainformMenu.MenuResetIRS();
                ShowDevelopmentOptions = false;
                DMIMessageBox.Show(_IC.MainFrm, "The conversion has been successful, please re-enter valid Emp # and TSID before proceding.", "Conversion Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (txtEmpNo.Text == "9999999999" && txtTermSessID.Text.ToUpper() == "DFSZ")
            {
                DMIMessageBox.Show(_IC.MainFrm, "To return to default sizing, exit the system now.", "Reset Default Sizing", MessageBoxButtons.OK, MessageBoxIcon.Information);
                _ind.ResetSizing = true;
                return;
            }
            else
                {
                // The typed values are saved before process is raised, which lets a later
                // LoadControl restore them through its length check.
                _ind.TerminalSessionID = txtTermSessID.Text;
                _ind.EmployeeNumber = txtEmpNo.Text;
                {
                    // process is invoked directly and requires a subscriber; closeAndOpenSingleMod
                    // is optional and is checked for null.
                    if (process() == true)
                    {
                        if (closeAndOpenSingleMod != null)
                        {
                            closeAndOpenSingleMod();
                        }
                        
                    }
                }
                
            }
        }
        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Invoked directly, so the host must subscribe before Help is clicked.
            showHelpDoc();
        }
        private void txtEmpNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Blocks every non-digit key, except control keys such as Backspace.
            if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }
        private void btnRedactDump_Click(object sender, EventArgs e)
        {
            // Launches IMFUtility.exe from the application base directory only if the file exists;
            // otherwise the click does nothing.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\IMFUtility.exe"))
            {
                Process.Start(AppDomain.CurrentDomain.BaseDirectory + "\\IMFUtility.exe");
            }
        }

        /// <summary>
        /// Enables Process for the "9999999999" plus "ADV1" or "DFSZ" combinations, even when the
        /// host has disabled it. It never disables the button and runs only when the session ID
        /// changes, so those values must be typed in order: employee number first.
        /// </summary>
        private void txtTermSessID_TextChanged(object sender, EventArgs e)
        {
            if (txtEmpNo.Text == "9999999999")
            {
                if ((txtTermSessID.Text.ToUpper() == "ADV1" || txtTermSessID.Text.ToUpper()=="DFSZ"))
                {
                    btnProcess.Enabled = true;
                }
            }
        }
        //Dispose
        protected override void Dispose(bool disposing)
        {
            // Disposed whatever the value of disposing is, since LoadControl creates a new import
            // object on each call.
            if (_ipdmi != null)
            {
                _ipdmi.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All input controls, pnlDevOpts included, sit inside pnlIRSControls, while btnProcess is
        /// added directly to the control, so hiding the IRS controls leaves Process visible. The
        /// MaxLength values of 10 and 4 match the two validation patterns.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlDevOpts = new Panel();
            this.cmbEndpoints = new ComboBox();
            this.lblDev = new Label();
            this.txtEmpNo = new TextBox();
            this.txtTermSessID = new TextBox();
            this.btnHelp = new Button();
            this.btnProcess = new Button();
            this.lblEmpNo = new Label();
            this.lblTermSessID = new Label();
            this.chkExpRaw = new CheckBox();
            this.pnlIRSControls = new Panel();
            this.lblServiceCenter = new Label();
            this.cmbServiceCenters = new ComboBox();
            this.btnRedactDump = new Button();
            this.pnlDevOpts.SuspendLayout();
            this.pnlIRSControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlDevOpts
            // 
            this.pnlDevOpts.Controls.Add(this.cmbEndpoints);
            this.pnlDevOpts.Controls.Add(this.lblDev);
            this.pnlDevOpts.Location = new Point(10, 3);
            this.pnlDevOpts.Name = "pnlDevOpts";
            this.pnlDevOpts.Size = new Size(135, 54);
            this.pnlDevOpts.TabIndex = 1;
            // 
            // cmbEndpoints
            // 
            this.cmbEndpoints.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbEndpoints.DropDownWidth = 120;
            this.cmbEndpoints.FormattingEnabled = true;
            this.cmbEndpoints.Location = new Point(3, 20);
            this.cmbEndpoints.Name = "cmbEndpoints";
            this.cmbEndpoints.Size = new Size(120, 21);
            this.cmbEndpoints.TabIndex = 12;
            // 
            // lblDev
            // 
            this.lblDev.AutoSize = true;
            this.lblDev.Location = new Point(4, 3);
            this.lblDev.Name = "lblDev";
            this.lblDev.Size = new Size(109, 13);
            this.lblDev.TabIndex = 8;
            this.lblDev.Text = "Development Options";
            // 
            // txtEmpNo
            // 
            this.txtEmpNo.Location = new Point(10, 91);
            this.txtEmpNo.MaxLength = 10;
            this.txtEmpNo.Name = "txtEmpNo";
            this.txtEmpNo.Size = new Size(124, 20);
            this.txtEmpNo.TabIndex = 2;
            this.txtEmpNo.KeyPress += new KeyPressEventHandler(this.txtEmpNo_KeyPress);
            // 
            // txtTermSessID
            // 
            this.txtTermSessID.Location = new Point(140, 91);
            this.txtTermSessID.MaxLength = 4;
            this.txtTermSessID.Name = "txtTermSessID";
            this.txtTermSessID.Size = new Size(67, 20);
            this.txtTermSessID.TabIndex = 3;
            this.txtTermSessID.TextChanged += new EventHandler(this.txtTermSessID_TextChanged);
            // 
            // btnHelp
            // 
            this.btnHelp.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnHelp.Location = new Point(213, 88);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new Size(37, 25);
            this.btnHelp.TabIndex = 4;
            this.btnHelp.Text = "?";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
            // 
            // btnProcess
            // 
            this.btnProcess.Location = new Point(637, 88);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new Size(64, 25);
            this.btnProcess.TabIndex = 5;
            this.btnProcess.Text = "Process";
            this.btnProcess.UseVisualStyleBackColor = true;
            this.btnProcess.Click += new EventHandler(this.btnProcess_Click);
            // 
            // lblEmpNo
            // 
            this.lblEmpNo.AutoSize = true;
            this.lblEmpNo.Location = new Point(12, 72);
            this.lblEmpNo.Name = "lblEmpNo";
            this.lblEmpNo.Size = new Size(122, 13);
            this.lblEmpNo.TabIndex = 6;
            this.lblEmpNo.Text = "IDRS Employee Number";
            // 
            // lblTermSessID
            // 
            this.lblTermSessID.AutoSize = true;
            this.lblTermSessID.Location = new Point(143, 72);
            this.lblTermSessID.Name = "lblTermSessID";
            this.lblTermSessID.Size = new Size(101, 13);
            this.lblTermSessID.TabIndex = 7;
            this.lblTermSessID.Text = "Terminal Session ID";
            // 
            // chkExpRaw
            // 
            this.chkExpRaw.AutoSize = true;
            this.chkExpRaw.Location = new Point(333, 91);
            this.chkExpRaw.Name = "chkExpRaw";
            this.chkExpRaw.Size = new Size(160, 17);
            this.chkExpRaw.TabIndex = 8;
            this.chkExpRaw.Text = "Export Raw Data for Testing";
            this.chkExpRaw.UseVisualStyleBackColor = true;
            // 
            // pnlIRSControls
            // 
            this.pnlIRSControls.Controls.Add(this.lblServiceCenter);
            this.pnlIRSControls.Controls.Add(this.cmbServiceCenters);
            this.pnlIRSControls.Controls.Add(this.btnRedactDump);
            this.pnlIRSControls.Controls.Add(this.pnlDevOpts);
            this.pnlIRSControls.Controls.Add(this.chkExpRaw);
            this.pnlIRSControls.Controls.Add(this.txtEmpNo);
            this.pnlIRSControls.Controls.Add(this.lblTermSessID);
            this.pnlIRSControls.Controls.Add(this.txtTermSessID);
            this.pnlIRSControls.Controls.Add(this.lblEmpNo);
            this.pnlIRSControls.Controls.Add(this.btnHelp);
            this.pnlIRSControls.Location = new Point(3, 0);
            this.pnlIRSControls.Name = "pnlIRSControls";
            this.pnlIRSControls.Size = new Size(579, 126);
            this.pnlIRSControls.TabIndex = 0;
            // 
            // lblServiceCenter
            // 
            this.lblServiceCenter.AutoSize = true;
            this.lblServiceCenter.Location = new Point(330, 26);
            this.lblServiceCenter.Name = "lblServiceCenter";
            this.lblServiceCenter.Size = new Size(116, 13);
            this.lblServiceCenter.TabIndex = 11;
            this.lblServiceCenter.Text = "Select Service Center :";
            // 
            // cmbServiceCenters
            // 
            this.cmbServiceCenters.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbServiceCenters.FormattingEnabled = true;
            this.cmbServiceCenters.Location = new Point(452, 23);
            this.cmbServiceCenters.Name = "cmbServiceCenters";
            this.cmbServiceCenters.Size = new Size(117, 21);
            this.cmbServiceCenters.TabIndex = 10;
            // 
            // btnRedactDump
            // 
            this.btnRedactDump.Location = new Point(499, 88);
            this.btnRedactDump.Name = "btnRedactDump";
            this.btnRedactDump.Size = new Size(69, 25);
            this.btnRedactDump.TabIndex = 9;
            this.btnRedactDump.Text = "IMF Utility";
            this.btnRedactDump.UseVisualStyleBackColor = true;
            this.btnRedactDump.Click += new EventHandler(this.btnRedactDump_Click);
            // 
            // ImportPDMIMasterProcessCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlIRSControls);
            this.Controls.Add(this.btnProcess);
            this.Name = "ImportPDMIMasterProcessCtrl";
            this.Size = new Size(735, 129);
            this.pnlDevOpts.ResumeLayout(false);
            this.pnlDevOpts.PerformLayout();
            this.pnlIRSControls.ResumeLayout(false);
            this.pnlIRSControls.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
