/*
 * Builds one of several licensing dialog screens at run time and passes data in and out through a
 * shared LicenseDataObject. A caller hands SetForm an object whose IN_ members pick the screen
 * (FT_ 1 to 7) and supply titles, paths, agreement text and the serial-number table. SetForm
 * copies these into properties, disposes any earlier panels and dispatches to a Make_ method,
 * which picks a layout for callingApp.F48 or for the other calling app. A layout either creates
 * panels and controls in code (SetFormTop plus a content method) or hosts a prebuilt user control
 * docked to fill the form. User actions write results back through setters that mirror into the
 * object's OUT_ members, and the key-entry screen checks a 20-character key against the serial
 * table before it sets DialogResult.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using InterestNet;

namespace ProductLicensingForms
{
    public partial class ProductLicensingForm : Form
    {
        #region delegate
        public delegate void ShowAgreementdlgt();
        /// <summary>
        /// Raised by btAgree_Click when the About screen's agreement button is pressed. The
        /// subscriber decides how the agreement is shown; with no subscriber the click does
        /// nothing, because the handler checks for null first.
        /// </summary>
        public event ShowAgreementdlgt showAgreement;
        #endregion
        #region object properties
        /// <summary>
        /// Screen selector copied from IN_FormType in SetForm. Going by the Make_ method each value
        /// calls: 1 install type, 2 agreement, 3 remote data path, 4 and 5 key entry, 6 About, 7
        /// view agreement. SetFormTop, SetFormEnterLicKeyContent and the Activated handler branch
        /// on it again, so a new value must be handled in each of them.
        /// </summary>
        private int FT_;

        /// <summary>
        /// Shared in/out record: screens read the IN_ members and results go to the OUT_ members.
        /// The LicenseType, UserSerialNumber, UserLicenseKey, UserAgreed and DataPath setters all
        /// write into it, so it must be assigned (SetForm does this first) before any of those
        /// setters run; while it is null they would throw.
        /// </summary>
        private LicenseDataObject LDO;
        private string _WindowTitleText = "Product Licensing Form";
        private string _ProductTitleText = "INIT";
        private string _ProductVersionText = "INIT";
        private string _CopyrightInfo = "INIT";
        private string _UserSerialNumber = "";
        private string _UserLicenseKey = "";
        private string _DataPath = "C:\\MimeLix\\InterestNet";
        /// <summary>
        /// Starts as 0 and is replaced in the constructor; every layout decision compares it with
        /// callingApp.F48, and all other values get the non-F48 look.
        /// </summary>
        private callingApp _callingAppId = 0;
        private bool _InitialInstall = true;
        private System.Drawing.Icon _icon = null;
        private bool _rendanorHelpDesk = false;
        /// <summary>
        /// 0 and 8 are the two values the install-type radio buttons write; for any other value
        /// SetFormInstallTypeContent leaves both buttons unchecked.
        /// </summary>
        private int _LicenseType = 0;
        private bool _UserAgreed = false;
        /// <summary>
        /// Copied from IN_SerialNumberList. GetKeyData only tests this field for null; the rows it
        /// matches against come from the table passed in as its argument.
        /// </summary>
        private DataTable  _SerialNumberList = null;
        
        private string _LicenseAgreementText = "";
        private string _DefaultKey = "";
        /// <summary>
        /// Displayed on the renewal screen (form type 5) only when DateTime.TryParse accepts the
        /// matching IN_ value.
        /// </summary>
        private string _CurrentLicExpireDate = "";
        /// <summary>
        /// Stored as a yyyymmdd integer by ProcessUserLicenseKey; a date of 15 March 2027 becomes
        /// 20270315. 0 means no key has been accepted.
        /// </summary>
        private int _LicenseExpirationDate = 0;
        /// <summary>
        /// SystemVersion1, SystemVersion2 and KeyAlgorithm are each set from one key digit or from
        /// the matching table row by ProcessUserLicenseKey, and reset to 0 by the Cancel handler.
        /// </summary>
        private int _SystemVersion1 = 0;
        private int _SystemVersion2 = 0;
        private int _KeyAlgorithm = 0;
        /// <summary>
        /// Screen coordinates written to Left and Top when a screen is built; the designer sets
        /// StartPosition to Manual, so the form opens at these coordinates rather than at one the
        /// system picks.
        /// </summary>
        private int _FORMX = 0;
        private int _FORMY = 0;
        /// <summary>
        /// Characters allowed per key box. Four boxes of 5 give the 20 characters
        /// ProcessUserLicenseKey insists on, and the auto-advance and arrow-key code compare the
        /// caret position against this value.
        /// </summary>
        private int TBLength = 5;
        /// <summary>
        /// NumbeValue, BackSpaceFlag and ControlKey are set by UserSerialKeyELK on KeyDown and read
        /// by HandleKeyELK on the KeyPress that follows for the same keystroke. NumbeValue is true
        /// for digit keys and for Backspace.
        /// </summary>
        private bool NumbeValue;
        private bool BackSpaceFlag;
        private bool ControlKey;
        #endregion object properties

        #region Methods

        /// <summary>
        /// The designer setup only sets form-level properties and the Activated handler; no panels
        /// or screen controls exist until SetForm builds them.
        /// </summary>
        public ProductLicensingForm()
        {
            InitializeComponent();
            // Default calling app. To get the F48 layouts, set CallingApp after construction and
            // before SetForm, because the builders read this field while they create controls.
            _callingAppId = callingApp.QUAMERAIntNet; 
	
        } 

        /// <summary>
        /// Main entry point: configures the form for one screen from the values in ldo. Call it
        /// before showing the form; the screen is built here, not on load.
        /// </summary>
        public void SetForm(ref LicenseDataObject ldo)
        {
            // LDO is assigned before the property copies below because DataPath and LicenseType
            // write into it.
            if (ldo == null)
                LDO = new LicenseDataObject();
            else
                LDO = ldo;

            FT_ = ldo.IN_FormType;
            // The copies go through the properties, so DataPath and LicenseType also set
            // OUT_DataPath and OUT_LicenseType to the incoming values; a screen that never changes
            // them still reports the caller's values back.
            this.DataPath = ldo.IN_DataPath;
            this.LicenseType = ldo.IN_LicenseType;
            this.ProductTitleText = ldo.IN_ProductTitleText;
            this.SerialNumberList = ldo.IN_SerialNumberList;
            this.LicenseAgreementText = ldo.IN_LicenseAgreementText;
            this.DefaultKey = ldo.IN_DefaultKey;
            this.CurrentLicExpireDate = ldo.IN_CurrentLicExpireDate;
            this.FORMY = ldo.IN_FORMY;
            this.FORMX = ldo.IN_FORMX;
            this.ProductVersionText = ldo.IN_ReleaseVersionText;
            this.CopyrightInfo = ldo.IN_CopyrightInfo;

            // Disposes the panels and agreement box left by an earlier build before the switch
            // creates new ones; on the first call none exist and nothing happens.
            ClearForm();
            // Values 4 and 5 share one builder, which checks IN_FormType again to add the
            // expiration row and hide the free-version box for 5. Any value outside 1 to 7 leaves
            // the form with no content.
            switch (FT_)
            {
                case 1:
                    Make_SELECT_INSTALL_TYPE();
                    break;
                case 2:
                    Make_SOFTWARE_LIC_AGREEMENT();
                    break;
                case 3:
                    Make_REMOTE_DATA_PATH();
                    break;
                case 4:
                    Make_ENTER_LIC_KEY();
                    break;
                case 5:
                    Make_ENTER_LIC_KEY();
                    break;
                case 6:
                    Make_VIEW_ABOUT();
                    break;
                case 7:
                    Make_VIEW_AGREEMENT();
                    break;
            }
        }

        /// <summary>
        /// The install-type and remote-path screens are built in code for both calling apps; the
        /// other screens host a prebuilt user control chosen by calling app.
        /// </summary>
        private void Make_SELECT_INSTALL_TYPE()
        {
            WindowTitleText = "Select Install Type";
            // Layout is suspended while many controls are added and moved, then resumed once at
            // the end; the other Make_ methods follow the same pattern.
            this.SuspendLayout();
            SetFormInstallTypeContent();
            this.ResumeLayout();
        }

        /// <summary>
        /// Hosts the calling app's key-entry control. The shared handlers further down work on
        /// whatever ELK1 to ELK4 and btELK1 point to, which the chosen builder sets.
        /// </summary>
        private void Make_ENTER_LIC_KEY()
        {
            WindowTitleText = "Enter License Key";
            this.SuspendLayout();
            if (this._callingAppId == callingApp.F48)
            {
                SetFormEnterLicKeyContentF48();
            }
            else
            {
                SetFormEnterLicKeyContentIN7();
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Hosts the agreement control for the calling app; the agree and cancel handlers record
        /// the choice before the form closes.
        /// </summary>
        private void Make_SOFTWARE_LIC_AGREEMENT()
        {
            WindowTitleText = "Software Licensing Agreement";
            this.SuspendLayout();

            if (this._callingAppId == callingApp.F48)
            {
                SetFormSoftwareLicAgreementContentF48();
            }
            else
            {
                SetFormSoftwareLicAgreementContentIN7();
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// The remote-path screen lets the user re-enter DataPath; only the Save button commits a
        /// new value.
        /// </summary>
        private void Make_REMOTE_DATA_PATH()
        {
            WindowTitleText = "Remote Data Path";
            this.SuspendLayout();
            SetFormRemoteDataPathContent();
            this.ResumeLayout();
        }

        /// <summary>
        /// The About screen (form type 6) reads installed version, serial, engine and data path
        /// from the IN_ members.
        /// </summary>
        private void Make_VIEW_ABOUT()
        {
            WindowTitleText = "About";
            this.SuspendLayout();
            if (this._callingAppId == callingApp.F48)
            {
                SetFormViewAboutF48();
            }
            else
            {
                SetFormViewAboutIN7();
            }
            this.ResumeLayout();

        }

        /// <summary>
        /// Read-only display of the agreement text; unlike the other screens it turns the control
        /// box back on.
        /// </summary>
        private void Make_VIEW_AGREEMENT()
        {
            WindowTitleText = "License Agreement";
            this.SuspendLayout();
            if (this._callingAppId == callingApp.F48)
            {
                SetFormViewAgreementF48();
            }
            else
            {
                SetFormViewAgreementIN7();
            }
            this.ResumeLayout();
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Setting the title also sets the form's caption through Text.
        /// </summary>
        public string WindowTitleText
        {
            get
            {
                return _WindowTitleText;
            }
            set
            {
                _WindowTitleText = value;
                this.Text = value;
            }

        }

        /// <summary>
        /// ProductTitleText and ProductVersionText are read only while a screen is built, so
        /// changing them afterwards does not update the labels.
        /// </summary>
        public string ProductTitleText
        {
            get
            {
                return _ProductTitleText;
            }
            set
            {
                _ProductTitleText = value;
            }
        }

        public string ProductVersionText
        {
            get
            {
                return _ProductVersionText;
            }
            set
            {
                _ProductVersionText = value;

            }
        }

        /// <summary>
        /// A null assignment is ignored and the previous text (initially "INIT") stays.
        /// </summary>
        public string CopyrightInfo
        {
            get
            {
                return _CopyrightInfo;
            }
            set
            {
                if (value != null)
                {
                    _CopyrightInfo = value;

                }
            }
        }

        /// <summary>
        /// Writes through to LDO.OUT_LicenseType, so the radio buttons and agreement buttons report
        /// each change to the caller immediately.
        /// </summary>
        public int LicenseType
        {
            get
            {
                return _LicenseType;
            }
            set
            {
                _LicenseType = value;
                LDO.OUT_LicenseType = value;
            }
        }

        /// <summary>
        /// Mirrors into LDO.OUT_SerialNumber; CheckSerialNumber and ProcessUserLicenseKey set it to
        /// the matched serial or to an empty string.
        /// </summary>
        public string UserSerialNumber
        {
            get
            {
                return _UserSerialNumber;
            }
            set
            {
                _UserSerialNumber = value;
                LDO.OUT_SerialNumber = value;
            }
        }

        /// <summary>
        /// Mirrors into LDO.OUT_UserLicenseKey; btELK1_Click sets it to the four boxes joined
        /// without dashes.
        /// </summary>
        public string UserLicenseKey
        {
            get
            {
                return _UserLicenseKey;
            }
            set
            {
                _UserLicenseKey = value;
                LDO.OUT_UserLicenseKey = value;
            }
        }

        /// <summary>
        /// Mirrors into LDO.OUT_UserAgreed. The agreement screen's two buttons both close with
        /// DialogResult.OK, so this value is the only record of which one was pressed.
        /// </summary>
        public bool UserAgreed
        {
            get
            {
                return _UserAgreed;
            }
            set
            {
                _UserAgreed = value;
                LDO.OUT_UserAgreed = value;
            }
        }

        /// <summary>
        /// Mirrors into LDO.OUT_DataPath. btRDP2_Click assigns it only after
        /// System.IO.Directory.Exists accepts the typed path.
        /// </summary>
        public string DataPath
        {
            get
            {
                return _DataPath;
            }
            set
            {
                _DataPath = value;
                LDO.OUT_DataPath = value;
            }
        }

        public bool InitialInstall
        {
            get
            {
                return _InitialInstall;
            }
            set
            {
                _InitialInstall = value;
            }
        }

        /// <summary>
        /// GetKeyData shows a data-access error and returns -1 while this is null.
        /// </summary>
        public DataTable SerialNumberList
        {
            get
            {
                return _SerialNumberList;
            }
            set
            {
                _SerialNumberList = value;
            }
        }
        
        /// <summary>
        /// Shown by the agreement screens; filled from IN_LicenseAgreementText in SetForm.
        /// </summary>
        public string LicenseAgreementText
        {
            get
            {
                return _LicenseAgreementText;
            }
            set
            {
                _LicenseAgreementText = value;
            }
        }

        /// <summary>
        /// Pre-fills the four key boxes, five characters each, when SetFormEnterLicKeyContent
        /// builds the code-made key screen.
        /// </summary>
        public string DefaultKey
        {
            get
            {
                return _DefaultKey;
            }
            set
            {
                _DefaultKey = value;
            }
        }

        public int LicenseExpirationDate
        {
            get
            {
                return _LicenseExpirationDate;
            }
            set
            {
                _LicenseExpirationDate = value;
            }
        }

        public int SystemVersion1
        {
            get
            {
                return _SystemVersion1;
            }
            set
            {
                _SystemVersion1 = value;
            }
        }
       
        public int SystemVersion2
        {
            get
            {
                return _SystemVersion2;
            }
            set
            {
                _SystemVersion2 = value;
            }
        }
        
        public int KeyAlgorithm
        {
            get
            {
                return _KeyAlgorithm;
            }
            set
            {
                _KeyAlgorithm = value;
            }
        }

        public int FORMX
        {
            get
            {
                return _FORMX;
            }
            set
            {
                _FORMX = value;
            }
        }
        public int FORMY
        {
            get
            {
                return _FORMY;
            }
            set
            {
                _FORMY = value;
            }
        }
        /// <summary>
        /// Copied from IN_CurrentLicExpireDate; the key builders use the IN_ value directly for the
        /// expiration row.
        /// </summary>
        public string CurrentLicExpireDate
        {
            get
            {
                return _CurrentLicExpireDate;
            }
            set
            {
                _CurrentLicExpireDate = value;
            }
        }


        /// <summary>
        /// Must be set before SetForm: every builder, SetFormTop and panelIcon_Paint read it, and a
        /// later change does not rebuild controls already made.
        /// </summary>
        public callingApp CallingApp
        {
            get
            {
                return _callingAppId;
            }
            set
            {
                _callingAppId = value;
            }
        }

        /// <summary>
        /// Write-only. A null value is stored but leaves the form's current icon in place.
        /// </summary>
        public System.Drawing.Icon DMIIcon
        {
            set
            {
                _icon = value;
                if (_icon != null)
                {
                    this.Icon = _icon;
                }
            }
        }

        /// <summary>
        /// Switches the About screens to alternate contact text and link; read only while those
        /// screens are built.
        /// </summary>
        public bool IRSHelpDesk
        {
            get
            {
                return _rendanorHelpDesk;
            }
            set
            {
                _rendanorHelpDesk = value;
            }
        }

        #endregion Properties

        #region Form Panels Content

        private void SetFormTop()
        {
            // Fresh header controls on each build; the designer declares these fields but never
            // creates them.
            pictureBox1 = new System.Windows.Forms.PictureBox();
            ProductReleaselabel = new System.Windows.Forms.Label();
            ProductTitleTextLabel = new System.Windows.Forms.Label();
            CopyrightInfoText = new System.Windows.Forms.Label();
            TMLabel = new System.Windows.Forms.Label();

            this.Left = FORMX;
            this.Top = FORMY;

            // Replaces panel1 and panel2 and resets the client size, so all the panel-relative
            // positions below use the new sizes.
            CreateFormPanels();

            int startY = 4;

            this.ControlBox = false;

            // Form types 4, 5 and 6 show the painted logo panel; the others show ProductTitleText
            // in a label. The same three-way test is repeated below for the trademark, release
            // label and rule positions and must stay in step with this one.
            if (FT_ == 6 || FT_ == 4 || FT_ == 5)
            {
                panelIcon = new Panel();
                panelIcon.Paint += new PaintEventHandler(panelIcon_Paint);
                panelIcon.Size = new System.Drawing.Size((_callingAppId == callingApp.F48) ? 143: 139, (_callingAppId == callingApp.F48) ? 60:60);
                panel1.Controls.Add(this.panelIcon);
                // Centers the logo: on a 494-pixel panel with the 139-pixel logo, Left is (494 -
                // 139) / 2 = 177.
                panelIcon.Location = new Point((panel1.Width - panelIcon.Width) / 2, startY);
            }
            else
            {
                panel1.Controls.Add(this.ProductTitleTextLabel);
                ProductTitleTextLabel.AutoSize = true;
                if (this._callingAppId == callingApp.F48)
                {
                    this.ProductTitleTextLabel.Font = new System.Drawing.Font("Verdana", 20F);
                }
                else
                {
                    this.ProductTitleTextLabel.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
                }
                this.ProductTitleTextLabel.Name = "ProductTitleTextLabel";
                this.ProductTitleTextLabel.Text = this.ProductTitleText;
                // Centering uses the label's Width, so it relies on AutoSize having sized the
                // label from the text and font assigned above.
                ProductTitleTextLabel.Left = (panel1.Width - ProductTitleTextLabel.Width) / 2; ;
                ProductTitleTextLabel.Top = startY;
            }

            // F48 uses its own fixed colours; the other calling app uses the system control colour
            // for the form and both panels and a tool-window border.
            if (this._callingAppId == callingApp.F48)
            {
                this.BackColor = Color.FromArgb(16, 45, 80);
                this.panel1.BackColor = Color.FromArgb(236, 233, 216);
                this.panel2.BackColor = Color.FromArgb(209, 202, 163);
            }
            else
            {
                this.BackColor = SystemColors.Control;
                this.panel1.BackColor = SystemColors.Control;
                this.panel2.BackColor = SystemColors.Control;
                this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            }

            panel1.Controls.Add(this.TMLabel);
            TMLabel.AutoSize = true;
            this.TMLabel.Font = new System.Drawing.Font("Symbol", 5.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.TMLabel.Name = "TMLabel";
            this.TMLabel.Size = new System.Drawing.Size(18, 10);
            // The trademark label sits 7 pixels below the title label's top, at the right edge of
            // the logo or of the title.
            this.TMLabel.Top = ProductTitleTextLabel.Top + 7;
            if (FT_ == 6 || FT_ == 4 || FT_ == 5)
            {
                this.TMLabel.Left = panelIcon.Left + panelIcon.Width;
            }
            else
            {
                this.TMLabel.Left = ProductTitleTextLabel.Left + ProductTitleTextLabel.Width;
            }

            // Only F48 sets trademark text; for the other calling app the label is added with no
            // text.
            if (this._callingAppId == callingApp.F48)
            {
                TMLabel.Text = "TM";
            }
            // The About screen (6) gets no release label.
            if (FT_ != 6)
            {
                panel1.Controls.Add(this.ProductReleaselabel);
                this.ProductReleaselabel.AutoSize = true;
                this.ProductReleaselabel.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
                this.ProductReleaselabel.Name = "ProductReleaselabel";
                this.ProductReleaselabel.Size = new System.Drawing.Size(125, 15);
                this.ProductReleaselabel.TabIndex = 0;
                this.ProductReleaselabel.Text = this.ProductVersionText;
                if (FT_ == 6 || FT_ == 4 || FT_ == 5)
                {
                    // Placed 20 pixels to the right of the logo and 6 pixels above its bottom:
                    // with panel 494 and logo 139, Left is 177 + 139 + 20 = 336 and Top is 60 - 6
                    // = 54.
                    this.ProductReleaselabel.Left = ((panel1.Width - panelIcon.Width) / 2) + panelIcon.Width + 20;
                    this.ProductReleaselabel.Top = panelIcon.Height - 6;

                }
                else
                {
                    this.ProductReleaselabel.Left = ((panel1.Width - ProductTitleTextLabel.Width) / 2) + ProductTitleTextLabel.Width + 20;
                    this.ProductReleaselabel.Top = ProductTitleTextLabel.Height - 6;
                }
            }

            panel1.Controls.Add(this.pictureBox1);
            this.pictureBox1.BackColor = (this._callingAppId == callingApp.F48) ? Color.Black : Color.Red;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Height = (this._callingAppId == callingApp.F48) ? 2 : 2;
            // The rule spans 99 percent of the panel: 494 * 0.99 = 489.06, truncated to 489, so
            // Left becomes (494 - 489) / 2 = 2.
            this.pictureBox1.Width = (int)(panel1.Width * 0.99);
            if (FT_ == 6 || FT_ == 4 || FT_ == 5)
            {
                // The rule goes 8 pixels below the logo or title, whichever this form type shows.
                this.pictureBox1.Top = startY + (panelIcon.Height) + 8;
            }
            else
            {
                this.pictureBox1.Top = startY + ProductTitleTextLabel.Height + 8;
            }
            this.pictureBox1.Left = (panel1.Width - pictureBox1.Width) / 2;
            // Only the constructor's default calling app gets this extra 14-point name label under
            // the rule; it is not kept in a field, so nothing else can reach it.
            if (_callingAppId == callingApp.QUAMERAIntNet)
            {
                System.Windows.Forms.Label label = new Label();
                label.AutoSize = true;
                label.Text = "InterestNet";
                label.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 14F, FontStyle.Bold);
                label.Visible = true;
                panel1.Controls.Add(label);
                label.Left = (panel1.Width - label.Width) / 2;
                label.Top = pictureBox1.Top + pictureBox1.Height + 4;
            }
            panel1.Controls.Add(this.CopyrightInfoText);
            this.CopyrightInfoText.AutoSize = true;

            if (this._callingAppId == callingApp.F48)
            {
                this.CopyrightInfoText.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            }
            else
            {
                this.CopyrightInfoText.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F, FontStyle.Bold);
            }
            this.CopyrightInfoText.Name = "CopyrightInfoText";
            this.CopyrightInfoText.Size = new System.Drawing.Size(107, 15);
            this.CopyrightInfoText.TabIndex = 3;
            this.CopyrightInfoText.Text = CopyrightInfo;
            this.CopyrightInfoText.Left = (panel1.Width - CopyrightInfoText.Width) / 2;
            this.CopyrightInfoText.Top = this.pictureBox1.Top + this.pictureBox1.Height + ((_callingAppId == callingApp.QUAMERAIntNet) ? 30 : 4 );
        }

        /// <summary>
        /// Redraws the logo bitmap at a fixed size on every paint: 143x60 for F48 and 139x60
        /// otherwise, matching the panel sizes set in SetFormTop, so both places must change
        /// together.
        /// </summary>
        void panelIcon_Paint(object sender, PaintEventArgs e)
        {
            if (CallingApp == callingApp.F48)
            {
                System.Drawing.Bitmap image = ProductLicensingForms.Properties.Resources.dmilogo1;
                e.Graphics.DrawImage(image, 0, 0, 143, 60);
            }
            else
            {
                System.Drawing.Bitmap image = ProductLicensingForms.Properties.Resources.QUAMERAForInterestNetMainscreen2;
                e.Graphics.DrawImage(image, 0, 0, 139, 60);
            }
        }

        /// <summary>
        /// Builds the install-type screen: an instruction line, two radio buttons that set
        /// LicenseType to 0 or 8, a borderless note box, and Continue/Cancel buttons in panel2 that
        /// close the form through their DialogResult.
        /// </summary>
        private void SetFormInstallTypeContent()
        {
            InstructionsSIT = new System.Windows.Forms.Label();
            rbSIT1 = new System.Windows.Forms.RadioButton();
            rbSIT2 = new System.Windows.Forms.RadioButton();
            NoteStatementSIT = new System.Windows.Forms.TextBox();
            btSIT1 = new System.Windows.Forms.Button();
            btSIT2 = new System.Windows.Forms.Button();

            SetFormTop();

            InstructionsSIT.Text = "Select the type of installation to be performed.";
            InstructionsSIT.AutoSize = true;
            if (this._callingAppId == callingApp.F48)
            {
                InstructionsSIT.Font = new System.Drawing.Font("Verdana", 12F);
            }
            else
            {
                InstructionsSIT.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Italic);
            }
            panel1.Controls.Add(InstructionsSIT);
            InstructionsSIT.Top = CopyrightInfoText.Top + CopyrightInfoText.Height + 20;
            InstructionsSIT.Left = (panel1.Width - InstructionsSIT.Width) / 2;


            panel1.Controls.Add(rbSIT1);
            panel1.Controls.Add(rbSIT2);

            rbSIT1.Text = "Install the Demonstration System";
            rbSIT1.AutoSize = true;
            rbSIT1.TabIndex = 0;
            rbSIT1.TabStop = true;
            rbSIT1.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            rbSIT1.UseVisualStyleBackColor = true;
            rbSIT1.Top = InstructionsSIT.Top + InstructionsSIT.Height + 20;
            rbSIT1.CheckedChanged += new System.EventHandler(this.rb1SIT_CheckedChanged);

            rbSIT2.Text = "Install a licensed version of InterestNet";
            rbSIT2.AutoSize = true;
            rbSIT2.TabIndex = 0;
            rbSIT2.TabStop = true;
            rbSIT2.Font = new System.Drawing.Font("Arial", 9F);
            rbSIT2.UseVisualStyleBackColor = true;
            rbSIT2.Top = rbSIT1.Top + rbSIT1.Height + 2;
            // Both radio buttons get the Left of the wider one, so they line up and are centered
            // as a block.
            int Tempwidth = (rbSIT1.Width > rbSIT2.Width) ? rbSIT1.Width : rbSIT2.Width;
            rbSIT2.Left = (panel1.Width - Tempwidth) / 2;
            rbSIT1.Left = (panel1.Width - Tempwidth) / 2;
            rbSIT2.CheckedChanged += new System.EventHandler(this.rb2SIT_CheckedChanged);

            // Setting Checked to true raises that button's CheckedChanged handler, which writes
            // LicenseType again; for values other than 0 and 8 neither handler runs, because both
            // buttons stay unchecked.
            if (this.LicenseType == 0)
            {
                this.rbSIT1.Checked = true;
                this.rbSIT2.Checked = false;
            }
            else if (this.LicenseType == 8)
            {
                this.rbSIT1.Checked = false;
                this.rbSIT2.Checked = true;
            }
            else
            {
                this.rbSIT1.Checked = false;
                this.rbSIT2.Checked = false;
            }

            this.panel1.Controls.Add(this.NoteStatementSIT);
            this.NoteStatementSIT.AutoSize = true;
            this.NoteStatementSIT.Multiline = true;
            this.NoteStatementSIT.WordWrap = true;
            this.NoteStatementSIT.TextAlign = HorizontalAlignment.Center;
            this.NoteStatementSIT.BorderStyle = BorderStyle.None;
            // The note box takes the panel colour and no border, so it reads like a wrapped label.
            this.NoteStatementSIT.BackColor = this.panel1.BackColor;
            this.NoteStatementSIT.Text = "NOTE: You must have purchased a license key from QUAMERA to install the licensed version of InterestNet.";
            if (this._callingAppId == callingApp.F48)
            {
                this.NoteStatementSIT.Font = new System.Drawing.Font("Verdana", 9F);
            }
            else
            {
                this.NoteStatementSIT.Font = new System.Drawing.Font("Arial", 9F,FontStyle.Italic);
            }
            this.NoteStatementSIT.Top = rbSIT2.Top + rbSIT2.Height + 25;
            this.NoteStatementSIT.Width = (int)(panel1.Width * 0.8);
            this.NoteStatementSIT.Height = 40;
            this.NoteStatementSIT.Left = (panel1.Width - this.NoteStatementSIT.Width) / 2;

            this.panel2.Controls.Add(this.btSIT1);
            this.panel2.Controls.Add(this.btSIT2);

            btSIT2.TabIndex = 0;
            btSIT2.AutoSize = true;
            btSIT2.UseVisualStyleBackColor = true;
            // Cancel closes with DialogResult.Cancel and its click handler resets LicenseType to
            // 0.
            btSIT2.DialogResult = DialogResult.Cancel;
            btSIT2.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            btSIT2.Text = "Cancel";
            btSIT2.Top = (panel2.Height - btSIT1.Height) / 2;
            btSIT2.Width = 80;
            // The button pair is right-aligned: Continue ends 15 pixels from panel2's right edge
            // and Cancel sits 5 pixels to its left. With width 494, Cancel is at 314 and Continue
            // at 399.
            btSIT2.Left = panel2.Width - 80 - 5 - 80 - 15;
            btSIT2.Click += new System.EventHandler(this.bt2SIT_Click);

            btSIT1.TabIndex = 0;
            btSIT1.AutoSize = true;
            btSIT1.UseVisualStyleBackColor = true;
            // Continue closes with DialogResult.OK; LicenseType already holds the radio choice, so
            // its click handler has nothing to do.
            btSIT1.DialogResult = DialogResult.OK;
            btSIT1.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            btSIT1.Text = "Continue";
            btSIT1.Top = (panel2.Height - btSIT1.Height) / 2;
            btSIT1.Width = 80;
            btSIT1.Left = panel2.Width - 80 - 15;
            btSIT1.Click += new System.EventHandler(this.bt1SIT_Click);

            // Restores the caller's value after the Checked assignments above may have run the
            // handlers, so LicenseType and OUT_LicenseType end up equal to IN_LicenseType.
            LicenseType = LDO.IN_LicenseType;
        }

        /// <summary>
        /// Code-built key-entry screen: an optional expiration row, instructions, four 5-character
        /// boxes separated by painted dashes, and Next/Cancel buttons. The boxes are wired to the
        /// same handlers as the hosted-control versions and are pre-filled from DefaultKey.
        /// </summary>
        private void SetFormEnterLicKeyContent()
        {
            InstructionsELK = new System.Windows.Forms.Label();
            ELK1 = new MyTextBox();
            ELK2 = new MyTextBox();
            ELK3 = new MyTextBox();
            ELK4 = new MyTextBox();
            btELK1 = new System.Windows.Forms.Button();
            btELK2 = new System.Windows.Forms.Button();
            Dash1 = new System.Windows.Forms.PictureBox();
            Dash2 = new System.Windows.Forms.PictureBox();
            Dash3 = new System.Windows.Forms.PictureBox();

            // Layout constants in pixels: box width 55, dash width 8, dash height 2, gap 4.
            int defaultWidth = 55;
            int dasharea = 8;
            int dashheight = 2;
            int spacer = 4;
            int tempTop = 0;
            SetFormTop();
            tempTop = this.CopyrightInfoText.Top + this.CopyrightInfoText.Height + 40;

            DateTime tempDate = new DateTime();
            // TryParse uses the current culture; a null or unparseable date leaves _parse false
            // and the expiration row is not created.
            bool _parse = DateTime.TryParse(LDO.IN_CurrentLicExpireDate, out tempDate);

            // Only the renewal form type (5) shows the current expiration date.
            if (LDO.IN_FormType == 5)
            {
                if (_parse)
                {
                    ExpireDateLabel = new System.Windows.Forms.Label();
                    ExpireDateText = new System.Windows.Forms.TextBox();
                    panel1.Controls.Add(this.ExpireDateLabel);
                    this.ExpireDateLabel.Text = "Current License Expiration Date:";
                    this.ExpireDateLabel.AutoSize = true;
                    this.ExpireDateLabel.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
                    this.ExpireDateLabel.Top = this.CopyrightInfoText.Top + this.CopyrightInfoText.Height + 23;
                    this.ExpireDateLabel.Left = this.panel1.Width - ExpireDateLabel.Width - 15 - ExpireDateText.Width - 80;
                    this.panel1.Controls.Add(this.ExpireDateText);
                    ExpireDateText.Multiline = true;
                    ExpireDateText.ReadOnly = true;
                    if (this._callingAppId == callingApp.QUAMERAIntNet)
                    {
                        ExpireDateText.BackColor = System.Drawing.SystemColors.Control;
                    }
                    else
                    {
                        ExpireDateText.BackColor = System.Drawing.Color.FromArgb(209, 202, 163);
                    }
                    ExpireDateText.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
                    ExpireDateText.Width = 91;
                    ExpireDateText.Top = this.CopyrightInfoText.Top + this.CopyrightInfoText.Height + 20; ;
                    ExpireDateText.Left = this.ExpireDateLabel.Left + this.ExpireDateLabel.Width + 5;
                    ExpireDateText.Text = LDO.IN_CurrentLicExpireDate;
                    // The instructions move to 20 pixels below the read-only date box.
                    tempTop = this.ExpireDateText.Top + this.ExpireDateText.Height + 20;
                }
            }

            panel1.Controls.Add(InstructionsELK);
            InstructionsELK.Text = "Enter License Number provided by QUAMERA below:";
            InstructionsELK.AutoSize = true;
            if (this._callingAppId == callingApp.F48)
            {
                InstructionsELK.Font = new System.Drawing.Font("Verdana", 9F);
            }
            else
            {
                InstructionsELK.Font = new System.Drawing.Font("Arial", 9F);
            }
            InstructionsELK.Top = tempTop;
            InstructionsELK.Left = (int)((double)(panel1.Width - InstructionsELK.Width) / 2);

            System.Drawing.Font LicKeyFont = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);

            panel1.Controls.Add(ELK1);
            ELK1.Text = "";
            ELK1.Font = LicKeyFont;
            InstructionsELK.AutoSize = true;
            ELK1.Width = defaultWidth;
            ELK1.Height = 20;
            // MaxLength stops keyboard entry at five characters per box; it does not limit text
            // assigned from code, such as by the paste handlers.
            ELK1.MaxLength = this.TBLength;
            ELK1.Top = InstructionsELK.Top + InstructionsELK.Height + 25;
            // Centers the whole row of four 55-pixel boxes, three 8-pixel dashes and six 4-pixel
            // gaps, 268 pixels in all; on a 494-pixel panel ELK1.Left is (494 - 268) / 2 = 113.
            ELK1.Left = (panel1.Width - ((defaultWidth * 4) + (dasharea * 3) + (6 * spacer))) / 2;
            ELK1.TextChanged +=new EventHandler(ELK1_TextChanged);
            ELK1.KeyDown +=new KeyEventHandler(ELK1_KeyDown);
            ELK1.KeyPress +=new KeyPressEventHandler(ELK1_KeyPress);
            ELK1.Pasted +=new EventHandler<ClipboardEventArgs>(ELK1_Pasted);
            ELK1.GotFocus +=new EventHandler(ELK1_GotFocus);
            ELK1.TabIndex = 0;    
            ELK1.TabStop = true;


            panel1.Controls.Add(Dash1);
            Dash1.BackColor = Color.Black;
            Dash1.Height = dashheight;
            Dash1.Width = dasharea;
            // Each dash is a 2-pixel black bar at half the box height, 4 pixels right of the box
            // before it.
            Dash1.Top = ELK1.Top + (ELK1.Height / 2);
            Dash1.Left = ELK1.Left + ELK1.Width + spacer;

            panel1.Controls.Add(ELK2);
            ELK2.Text = "";
            ELK2.Font = LicKeyFont;
            InstructionsELK.AutoSize = true;
            ELK2.Width = defaultWidth;
            ELK2.Height = 20;
            ELK2.MaxLength = this.TBLength;
            ELK2.Top = ELK1.Top;
            // The next box starts after the dash and one more gap: dash at 113 + 55 + 4 = 172,
            // ELK2 at 172 + 8 + 4 = 184.
            ELK2.Left = Dash1.Left + dasharea + spacer;
            ELK2.TextChanged += new EventHandler(ELK2_TextChanged);
            ELK2.KeyDown += new KeyEventHandler(ELK2_KeyDown);
            ELK2.KeyPress += new KeyPressEventHandler(ELK2_KeyPress);
            ELK2.GotFocus += new EventHandler(ELK2_GotFocus);
            ELK2.TabIndex = 2;    
            ELK2.TabStop = true;
            ELK2.Pasted += new EventHandler<ClipboardEventArgs>(ELK2_Pasted);;

            panel1.Controls.Add(Dash2);
            Dash2.BackColor = Color.Black;
            Dash2.Height = dashheight;
            Dash2.Width = dasharea;
            Dash2.Top = ELK2.Top + (ELK2.Height / 2);
            Dash2.Left = ELK2.Left + ELK2.Width + spacer;

            panel1.Controls.Add(ELK3);
            ELK3.Text = "";
            ELK3.Font = LicKeyFont;
            InstructionsELK.AutoSize = true;
            ELK3.Width = defaultWidth;
            ELK3.Height = 20;
            ELK3.MaxLength = this.TBLength;
            ELK3.Top = ELK1.Top;
            ELK3.Left = Dash2.Left + dasharea + spacer;
            ELK3.TextChanged += new EventHandler(ELK3_TextChanged);
            ELK3.KeyDown += new KeyEventHandler(ELK3_KeyDown);
            ELK3.KeyPress += new KeyPressEventHandler(ELK3_KeyPress);
            ELK3.GotFocus += new EventHandler(ELK3_GotFocus);
            ELK3.TabIndex = 3;    
            ELK3.TabStop = true;
            ELK3.Pasted += new EventHandler<ClipboardEventArgs>(ELK3_Pasted);;

            panel1.Controls.Add(Dash3);
            Dash3.BackColor = Color.Black;
            Dash3.Height = dashheight;
            Dash3.Width = dasharea;
            Dash3.Top = ELK3.Top + (ELK3.Height / 2);
            Dash3.Left = ELK3.Left + ELK3.Width + spacer;

            panel1.Controls.Add(ELK4);
            ELK4.Text = "";
            ELK4.Font = LicKeyFont;
            InstructionsELK.AutoSize = true;
            ELK4.Width = defaultWidth;
            ELK4.Height = 20;
            ELK4.MaxLength = this.TBLength;
            ELK4.Top = ELK1.Top;
            ELK4.Left = Dash3.Left + dasharea + spacer;
            ELK4.TextChanged += new EventHandler(ELK4_TextChanged);
            ELK4.KeyDown += new KeyEventHandler(ELK4_KeyDown);
            ELK4.KeyPress += new KeyPressEventHandler(ELK4_KeyPress);
            ELK4.GotFocus += new EventHandler(ELK4_GotFocus);
            ELK4.TabIndex = 4;    
            ELK4.TabStop = true;
            ELK4.Pasted +=new EventHandler<ClipboardEventArgs>(ELK4_Pasted);;
            
            panel2.Controls.Add(btELK2);
            btELK2.AutoSize = true;
            btELK2.UseVisualStyleBackColor = true;
            btELK2.DialogResult = DialogResult.Cancel;
            btELK2.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            btELK2.Text = "Cancel";
            btELK2.Top = (panel2.Height - btELK2.Height) / 2;
            btELK2.Width = 80;
            btELK2.Left = panel2.Width - 80 - 5 - 80 - 15;
            btELK2.Click += new System.EventHandler(this.btELK2_Click);
            btELK2.TabIndex = 6;
            btELK2.TabStop = true;
            panel2.Controls.Add(btELK1);
            btELK1.AutoSize = true;
            btELK1.UseVisualStyleBackColor = true;
            // Next has DialogResult.None, so clicking it does not close the form by itself;
            // ProcessUserLicenseKey sets the form's DialogResult to OK once a key passes every
            // check.
            btELK1.DialogResult = DialogResult.None;
            btELK1.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            btELK1.Text = "Next >";
            btELK1.Top = (panel2.Height - btELK1.Height) / 2;
            btELK1.Width = 80;
            btELK1.Left = panel2.Width - 80 - 15;
            btELK1.Click += new System.EventHandler(this.btELK1_Click);
            btELK1.TabIndex = 5;
            btELK1.TabStop = true;

            // Spreads DefaultKey over the boxes five characters at a time: indices 0-4 go to ELK1,
            // 5-9 to ELK2, 10-14 to ELK3 and 15-19 to ELK4. Characters past index 19 are dropped,
            // and a shorter key leaves later boxes partly or wholly empty. Each append raises
            // TextChanged, which can move focus forward.
            if ((DefaultKey != "") && (DefaultKey != null))
            {
                int Length = DefaultKey.Length;
                for (int i = 0; i < Length; i++)
                {
                    if ((i < 5) && (i > -1))
                    {

                        ELK1.Text += DefaultKey.Substring(i, 1);
                    }
                    if ((i < 10) && (i > 4))
                    {
                        ELK2.Text += DefaultKey.Substring(i, 1);
                    }
                    if ((i < 15) && (i > 9))
                    {
                        ELK3.Text += DefaultKey.Substring(i, 1);
                    }
                    if ((i < 20) && (i > 14))
                    {
                        ELK4.Text += DefaultKey.Substring(i, 1);
                    }
                }
            }

        }

        /// <summary>
        /// Hosts the prebuilt F48 key-entry control instead of building one. It points the form's
        /// ELK and button fields at the control's children so the shared handlers act on them,
        /// fills the header text, and shows the expiration row only on a renewal with a parseable
        /// date.
        /// </summary>
        private void SetFormEnterLicKeyContentF48()
        {
            F48EnterKeyCtrl ctrl = new F48EnterKeyCtrl();
        
            // These fields must reference the hosted control's boxes, because the key handlers,
            // ProcessUserSerialNumberELK and btELK1_Click read ELK1 to ELK4 directly.
            ELK1 = ctrl.ELK1;
            ELK2 = ctrl.ELK2;
            ELK3 = ctrl.ELK3;
            ELK4 = ctrl.ELK4;
            btELK1 = ctrl.btELK1;
            btELK2 = ctrl.btELK2;

            ctrl.ProductReleaselabel.Text = this.ProductVersionText;
            ctrl.CopyrightInfoText.Text = CopyrightInfo;

            DateTime tempDate = new DateTime();
            bool _parse = DateTime.TryParse(LDO.IN_CurrentLicExpireDate, out tempDate);
            // Expiration row shown only for form type 5 with a date DateTime.TryParse accepts;
            // otherwise the label and box are hidden.
            if (LDO.IN_FormType == 5 && _parse != false)
            {
                ctrl.ExpireDateText.Text = LDO.IN_CurrentLicExpireDate;
            }
            else 
            {
                ctrl.ExpireDateText.Visible = false;
                ctrl.lbl_expiration.Visible = false;
            }



            ctrl.ELK1.TextChanged += new EventHandler(this.ELK1_TextChanged);
            ctrl.ELK1.KeyDown += new KeyEventHandler(this.ELK1_KeyDown);
            ctrl.ELK1.KeyPress +=new KeyPressEventHandler(this.ELK1_KeyPress);
            ctrl.ELK1.Pasted += new EventHandler<ClipboardEventArgs>(this.ELK1_Pasted);
            ctrl.ELK1.GotFocus += new EventHandler(this.ELK1_GotFocus);
            ctrl.ELK2.TextChanged += new EventHandler(this.ELK2_TextChanged);
            ctrl.ELK2.KeyDown += new KeyEventHandler(this.ELK2_KeyDown);
            ctrl.ELK2.KeyPress += new KeyPressEventHandler(this.ELK2_KeyPress);
            ctrl.ELK2.GotFocus += new EventHandler(this.ELK2_GotFocus);
            ctrl.ELK2.Pasted += new EventHandler<ClipboardEventArgs>(this.ELK2_Pasted);
            ctrl.ELK3.TextChanged += new EventHandler(this.ELK3_TextChanged);
            ctrl.ELK3.KeyDown += new KeyEventHandler(this.ELK3_KeyDown);
            ctrl.ELK3.KeyPress += new KeyPressEventHandler(this.ELK3_KeyPress);
            ctrl.ELK3.GotFocus += new EventHandler(this.ELK3_GotFocus);
            ctrl.ELK3.Pasted += new EventHandler<ClipboardEventArgs>(this.ELK3_Pasted);
            ctrl.ELK4.TextChanged += new EventHandler(this.ELK4_TextChanged);
            ctrl.ELK4.KeyDown += new KeyEventHandler(this.ELK4_KeyDown);
            ctrl.ELK4.KeyPress += new KeyPressEventHandler(this.ELK4_KeyPress);
            ctrl.ELK4.GotFocus += new EventHandler(this.ELK4_GotFocus);
            ctrl.ELK4.Pasted += new EventHandler<ClipboardEventArgs>(this.ELK4_Pasted);
            // Each button has two Click handlers that run in subscription order: btELK2_Click
            // clears the outputs before btELK2_Click2 closes, and btELK1_Click checks the key and
            // writes LDO before btELK1_Click2 hides the form, disposes the hosted control and
            // closes.
            ctrl.btELK2.Click += new EventHandler(this.btELK2_Click);
            ctrl.btELK2.Click += new EventHandler(this.btELK2_Click2);
            ctrl.btELK1.Click += new EventHandler(this.btELK1_Click);
            ctrl.btELK1.Click += new EventHandler(this.btELK1_Click2);

            // Form Size includes the border and caption, so the control's size is scaled up by
            // fixed factors before Dock Fill stretches the control over the client area; a 500x400
            // control gives a 507x436 form, since the cast truncates.
            double height = (ctrl.Height) * 1.09;
            double width = (ctrl.Width) * 1.015;
            this.Size = new Size((int)width, (int)height) ;
            this.Controls.Add(ctrl);
            ctrl.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Same wiring as the F48 version for the non-F48 calling app, plus the free-version
        /// checkbox; the scale factors here turn a 500x400 control into a 500x440 form.
        /// </summary>
        private void SetFormEnterLicKeyContentIN7()
        {
            InterestNetEnterKeyCtrl ctrl = new InterestNetEnterKeyCtrl();

            ELK1 = ctrl.ELK1;
            ELK2 = ctrl.ELK2;
            ELK3 = ctrl.ELK3;
            ELK4 = ctrl.ELK4;
            btELK1 = ctrl.btELK1;
            btELK2 = ctrl.btELK2;
            // chkFreeVer is assigned only by this builder; btELK1_Click treats a null checkbox as
            // unchecked.
            chkFreeVer = ctrl.chkFreeVer;


            ctrl.ProductReleaselabel.Text = this.ProductVersionText;
            ctrl.CopyrightInfoText.Text = CopyrightInfo;

            DateTime tempDate = new DateTime();
            bool _parse = DateTime.TryParse(LDO.IN_CurrentLicExpireDate, out tempDate);
            if (LDO.IN_FormType == 5 && _parse != false)
            {
                ctrl.ExpireDateText.Text = LDO.IN_CurrentLicExpireDate;
            }
            else
            {
                ctrl.ExpireDateText.Visible = false;
                ctrl.lbl_expiration.Visible = false;
            }

            ctrl.ELK1.TextChanged += new EventHandler(this.ELK1_TextChanged);
            ctrl.ELK1.KeyDown += new KeyEventHandler(this.ELK1_KeyDown);
            ctrl.ELK1.KeyPress += new KeyPressEventHandler(this.ELK1_KeyPress);
            ctrl.ELK1.Pasted += new EventHandler<ClipboardEventArgs>(this.ELK1_Pasted);
            ctrl.ELK1.GotFocus += new EventHandler(this.ELK1_GotFocus);
            ctrl.ELK2.TextChanged += new EventHandler(this.ELK2_TextChanged);
            ctrl.ELK2.KeyDown += new KeyEventHandler(this.ELK2_KeyDown);
            ctrl.ELK2.KeyPress += new KeyPressEventHandler(this.ELK2_KeyPress);
            ctrl.ELK2.GotFocus += new EventHandler(this.ELK2_GotFocus);
            ctrl.ELK2.Pasted += new EventHandler<ClipboardEventArgs>(this.ELK2_Pasted);
            ctrl.ELK3.TextChanged += new EventHandler(this.ELK3_TextChanged);
            ctrl.ELK3.KeyDown += new KeyEventHandler(this.ELK3_KeyDown);
            ctrl.ELK3.KeyPress += new KeyPressEventHandler(this.ELK3_KeyPress);
            ctrl.ELK3.GotFocus += new EventHandler(this.ELK3_GotFocus);
            ctrl.ELK3.Pasted += new EventHandler<ClipboardEventArgs>(this.ELK3_Pasted);
            ctrl.ELK4.TextChanged += new EventHandler(this.ELK4_TextChanged);
            ctrl.ELK4.KeyDown += new KeyEventHandler(this.ELK4_KeyDown);
            ctrl.ELK4.KeyPress += new KeyPressEventHandler(this.ELK4_KeyPress);
            ctrl.ELK4.GotFocus += new EventHandler(this.ELK4_GotFocus);
            ctrl.ELK4.Pasted += new EventHandler<ClipboardEventArgs>(this.ELK4_Pasted);
            ctrl.btELK2.Click += new EventHandler(this.btELK2_Click);
            ctrl.btELK2.Click += new EventHandler(this.btELK2_Click2);
            ctrl.btELK1.Click += new EventHandler(this.btELK1_Click);
            ctrl.btELK1.Click += new EventHandler(this.btELK1_Click2);

            double height = (ctrl.Height) * 1.1;
            double width = (ctrl.Width) * 1.0;
            this.Size = new Size((int)width, (int)height);
            this.Controls.Add(ctrl);
            ctrl.Dock = DockStyle.Fill;

            // The renewal form type (5) hides the free-version checkbox and never wires its
            // handler, so the boxes cannot be disabled there.
            if (LDO.IN_FormType == 5)
            {
                ctrl.chkFreeVer.Visible = false;
            }
            else
            {
                ctrl.chkFreeVer.CheckedChanged += new EventHandler(chkFreeVer_CheckedChanged);
            }

        }

        /// <summary>
        /// Reaches the hosted key control through Controls[0], which holds because
        /// SetFormEnterLicKeyContentIN7 adds that control to the form before anything else.
        /// </summary>
        private void chkFreeVer_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chkFreeVer = ((CheckBox)sender);
            InterestNetEnterKeyCtrl ctrl = ((InterestNetEnterKeyCtrl)Controls[0]);

            if (chkFreeVer.Checked == true)
            {
                // Checking the box clears and disables all four key boxes, so the free-version
                // path in btELK1_Click runs with no partial key; unchecking re-enables them but
                // leaves them empty.
                ctrl.ELK1.Text = "";
                ctrl.ELK1.Enabled = false;
                ctrl.ELK2.Text = "";
                ctrl.ELK2.Enabled = false;
                ctrl.ELK3.Text = "";
                ctrl.ELK3.Enabled = false;
                ctrl.ELK4.Text = "";
                ctrl.ELK4.Enabled = false;
            }
            else
            {
                ctrl.ELK1.Enabled = true;
                ctrl.ELK2.Enabled = true;
                ctrl.ELK3.Enabled = true;
                ctrl.ELK4.Enabled = true;
            }

        }
        /// <summary>
        /// Second Click handler on Next: it hides the form, disposes the hosted control at
        /// Controls[0] and closes. Because it was subscribed second, btELK1_Click has already
        /// written the results to LDO.
        /// </summary>
        private void btELK1_Click2(object sender, EventArgs e)
        {
            this.Hide();
            this.Controls[0].Dispose();
            this.Close();
        }

        /// <summary>
        /// Second Click handler on Cancel; btELK2_Click has already cleared the outputs.
        /// </summary>
        private void btELK2_Click2(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Same splitting as ELK1_Pasted: a paste into any box fills all four from the start.
        /// </summary>
        private void ELK4_Pasted(object sender, ClipboardEventArgs e)
        {
            if (e.ClipboardText.Length > 5)
            {
                string temp = e.ClipboardText.Replace("-", "");
                StringBuilder sb = new StringBuilder();
                int count = 0;
                for (int i = 0; i < temp.Length; i++)
                {
                    sb.Append(temp[i]);
                    // (i + 1) % 5 == 0 marks the 5th, 10th, 15th and 20th characters kept after
                    // dash removal, each closing one group.
                    if ((i + 1) % 5 == 0)
                    {
                        count++;
                        switch (count)
                        {
                            case 1:
                                ELK1.Text = sb.ToString();
                                sb.Clear();
                                break;
                            case 2:
                                ELK2.Text = sb.ToString();
                                sb.Clear();
                                break;
                            case 3:
                                ELK3.Text = sb.ToString();
                                sb.Clear();
                                break;
                            case 4:
                                ELK4.Text = sb.ToString();
                                sb.Clear();
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same splitting as ELK1_Pasted.
        /// </summary>
        private void ELK3_Pasted(object sender, ClipboardEventArgs e)
        {
            if (e.ClipboardText.Length > 5)
            {
                string temp = e.ClipboardText.Replace("-", "");
                StringBuilder sb = new StringBuilder();
                int count = 0;
                for (int i = 0; i < temp.Length; i++)
                {
                    sb.Append(temp[i]);
                    if ((i + 1) % 5 == 0)
                    {
                        count++;
                        switch (count)
                        {
                            case 1:
                                ELK1.Text = sb.ToString();
                                sb.Clear();
                                break;
                            case 2:
                                ELK2.Text = sb.ToString();
                                sb.Clear();
                                break;
                            case 3:
                                ELK3.Text = sb.ToString();
                                sb.Clear();
                                break;
                            case 4:
                                ELK4.Text = sb.ToString();
                                sb.Clear();
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same splitting as ELK1_Pasted.
        /// </summary>
        private void ELK2_Pasted(object sender, ClipboardEventArgs e)
        {
            if (e.ClipboardText.Length > 5)
            {
                string temp = e.ClipboardText.Replace("-", "");
                StringBuilder sb = new StringBuilder();
                int count = 0;
                for (int i = 0; i < temp.Length; i++)
                {
                    sb.Append(temp[i]);
                    if ((i + 1) % 5 == 0)
                    {
                        count++;
                        switch (count)
                        {
                            case 1:
                                ELK1.Text = sb.ToString();
                                sb.Clear();
                                break;
                            case 2:
                                ELK2.Text = sb.ToString();
                                sb.Clear();
                                break;
                            case 3:
                                ELK3.Text = sb.ToString();
                                sb.Clear();
                                break;
                            case 4:
                                ELK4.Text = sb.ToString();
                                sb.Clear();
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits a pasted key over the four boxes. Only clipboard text longer than 5 characters is
        /// handled here. Dashes are removed, then every fifth character closes a group, so
        /// "ABCDE-FGHIJ-KLMNO-PQRST" yields ABCDE, FGHIJ, KLMNO and PQRST in ELK1 to ELK4. A
        /// trailing group shorter than 5 is discarded, groups after the fourth are ignored, and
        /// boxes whose group is never reached keep their old text.
        /// </summary>
        private void ELK1_Pasted(object sender, ClipboardEventArgs e)
        {
            if (e.ClipboardText.Length > 5)
            {
                string temp = e.ClipboardText.Replace("-", "");
                StringBuilder sb = new StringBuilder();
                int count = 0;
                for (int i = 0; i < temp.Length; i++)
                {
                    sb.Append(temp[i]);
                    if ((i + 1) % 5 == 0)
                    {
                        count++;
                        switch (count)
                        {
                            case 1:
                                // Assigning Text raises TextChanged, so ProcessUserSerialNumberELK
                                // runs for each filled box and may move focus on.
                                ELK1.Text = sb.ToString();
                                sb.Clear();
                                break;
                            case 2:
                                ELK2.Text = sb.ToString();
                                sb.Clear();
                                break;
                            case 3:
                                ELK3.Text = sb.ToString();
                                sb.Clear();
                                break;
                            case 4:
                                ELK4.Text = sb.ToString();
                                sb.Clear();
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Code-built agreement screen: the header without release and trademark labels, a
        /// read-only scrolling box with LicenseAgreementText, an instruction block, and
        /// Cancel/Agree buttons whose click handlers set UserAgreed.
        /// </summary>
        private void SetFormSoftwareLicAgreementContent()
        {
            Instructions1SLA = new System.Windows.Forms.Label();
            LicTextSLA = new System.Windows.Forms.TextBox();
            Instructions2SLA = new System.Windows.Forms.Label();
            btSLA1 = new System.Windows.Forms.Button();
            btSLA2 = new System.Windows.Forms.Button();

            SetFormTop();
            // Grows the client area 180 pixels past CreateFormPanels's height, then moves panel2
            // down and stretches panel1 to fit. For the non-F48 app the height is 365 + 180 = 545,
            // panel2.Top = 545 - 12 - 60 = 473 and panel1.Height = 545 - 60 - 24 = 461.
            this.ClientSize = new System.Drawing.Size((this._callingAppId == callingApp.F48) ? 506 : 518, ((this._callingAppId == callingApp.F48) ? 308 : 365) + 180);
            if (this._callingAppId == callingApp.F48)
            {
                this.panel2.Top = this.ClientSize.Height - 6 - panel2.Height;
            }
            else
            {
                this.panel2.Top = this.ClientSize.Height - 12 - panel2.Height;
            }

            if (this._callingAppId == callingApp.F48)
            {
                this.panel1.Height = this.ClientSize.Height - panel2.Height - 12;
            }
            else
            {
                this.panel1.Height = this.ClientSize.Height - panel2.Height - 24;
            }

            ProductReleaselabel.Visible = false;
            TMLabel.Visible = false;
            panel1.Controls.Add(Instructions1SLA);
            Instructions1SLA.Text = "Software Licensing Agreement:";
            Instructions1SLA.AutoSize = true;
            Instructions1SLA.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            Instructions1SLA.Top = CopyrightInfoText.Top + CopyrightInfoText.Height + 10;
            // Left edge of a block 90 percent of the panel wide, centered: 494 * 0.9 = 444.6,
            // truncated to 444, gives (494 - 444) / 2 = 25. The text box and second instruction
            // label use the same margin.
            Instructions1SLA.Left = (int)((double)(panel1.Width - (int)(panel1.Width * 0.9)) / 2);
            panel1.Controls.Add(LicTextSLA);
            LicTextSLA.Multiline = true;
            LicTextSLA.ReadOnly = true;
            LicTextSLA.BackColor = System.Drawing.Color.White;
            LicTextSLA.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            LicTextSLA.Width = (int)(panel1.Width * 0.9);
            // The agreement box takes 60 percent of the enlarged panel's height, and the second
            // instruction label follows 10 pixels below it.
            LicTextSLA.Height = (int)(panel1.Height * 0.6);
            LicTextSLA.Top = Instructions1SLA.Top + Instructions1SLA.Height + 5;
            LicTextSLA.Left = (int)((double)(panel1.Width - LicTextSLA.Width) / 2);
            LicTextSLA.TabIndex = 0;
            LicTextSLA.TabStop = true;
            LicTextSLA.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            LicTextSLA.Text = LicenseAgreementText;
            panel1.Controls.Add(Instructions2SLA);
            Instructions2SLA.Text = "Please read the software licensing agreement before proceeding.\nSelecting Agree implies that you have read and agree with the\nSoftware licensing agreement as stated above.";
            Instructions2SLA.AutoSize = true;
            Instructions2SLA.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            Instructions2SLA.Top = LicTextSLA.Top + LicTextSLA.Height + 10;
            Instructions2SLA.Left = (int)((double)(panel1.Width - (int)(panel1.Width * 0.9)) / 2); ;
            this.panel2.Controls.Add(this.btSLA1);
            btSLA1.AutoSize = true;
            btSLA1.UseVisualStyleBackColor = true;
            // Cancel and Agree both close with DialogResult.OK, so the dialog result cannot tell
            // them apart; callers must read UserAgreed or OUT_UserAgreed.
            btSLA1.DialogResult = DialogResult.OK;
            btSLA1.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            btSLA1.Text = "Cancel";
            btSLA1.Top = (panel2.Height - btSLA1.Height) / 2;
            btSLA1.Left = panel2.Width - 80 - 5 - 80 - 15;
            btSLA1.Width = 80;
            btSLA1.Click += new EventHandler(this.btSLA1_Click);
            btSLA1.TabIndex = 5;
            btSLA1.TabStop = true;
            // The Activated handler also focuses btSLA1 for form type 2, so Cancel ends up focused
            // when the form is shown.
            this.btSLA1.Focus();
            this.panel2.Controls.Add(this.btSLA2);
            btSLA2.AutoSize = true;
            btSLA2.UseVisualStyleBackColor = true;
            btSLA2.DialogResult = DialogResult.OK;
            btSLA2.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            btSLA2.Text = "Agree";
            btSLA2.Top = (panel2.Height - btSLA1.Height) / 2;
            btSLA2.Width = 80;
            btSLA2.Left = panel2.Width - 80 - 15;
            btSLA2.Click += new EventHandler(this.btSLA2_Click);
            btSLA2.TabIndex = 6;
            btSLA2.TabStop = true;


        }

        private void SetFormSoftwareLicAgreementContentF48()
        {
            F48SoftwareLicAgreeCtrl ctrl = new F48SoftwareLicAgreeCtrl();

            btSLA1 = ctrl.btSLA1;
            btSLA2 = ctrl.btSLA2;

            ctrl.CopyrightInfoText.Text = CopyrightInfo;
            ctrl.licTextSLA.Text = LicenseAgreementText ;
                   
            double height = (ctrl.Height) * 1.06;
            double width = (ctrl.Width) * 1.01;
            this.Size = new Size((int)width, (int)height);
            this.Controls.Add(ctrl);
            ctrl.Dock = DockStyle.Fill;

            // Control Events

            ctrl.licTextSLA.SelectionStart = 0;
            // With the line above, this puts the caret at the start of the agreement with nothing
            // selected.
            ctrl.licTextSLA.SelectionLength = 0;

            // Each button records the choice through btSLA1_Click or btSLA2_Click and then closes
            // through CloseClick; the record runs first because it was subscribed first.
            ctrl.btSLA1.Click += new EventHandler(btSLA1_Click);
            ctrl.btSLA2.Click += new EventHandler(btSLA2_Click);
            ctrl.btSLA1.Click += new EventHandler(CloseClick);
            ctrl.btSLA2.Click += new EventHandler(CloseClick);
        }

        /// <summary>
        /// Non-F48 counterpart of the F48 agreement builder, with its own scale factors (1.1
        /// height, 1.0 width).
        /// </summary>
        private void SetFormSoftwareLicAgreementContentIN7()
        {
            SoftwareLicAgreeCtrl ctrl = new SoftwareLicAgreeCtrl();

            btSLA1 = ctrl.btSLA1;
            btSLA2 = ctrl.btSLA2;

            ctrl.CopyrightInfoText.Text = CopyrightInfo;
            ctrl.licTextSLA.Text = LicenseAgreementText;

            double height = (ctrl.Height) * 1.1;
            double width = (ctrl.Width) * 1.0;
            this.Size = new Size((int)width, (int)height);
            this.Controls.Add(ctrl);
            ctrl.Dock = DockStyle.Fill;

            // Control Events

            ctrl.licTextSLA.SelectionStart = 0;
            ctrl.licTextSLA.SelectionLength = 0;

            ctrl.btSLA1.Click += new EventHandler(btSLA1_Click);
            ctrl.btSLA2.Click += new EventHandler(btSLA2_Click);
            ctrl.btSLA1.Click += new EventHandler(CloseClick);
            ctrl.btSLA2.Click += new EventHandler(CloseClick);
        }

        private void CloseClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Code-built remote-data-path screen: an explanation box, a path text box seeded from
        /// DataPath with a Browse button, an example line, a help line, and Back/Cancel/Save
        /// buttons. The form's DialogResult tells the caller which button closed it (Retry, Cancel
        /// or OK).
        /// </summary>
        private void SetFormRemoteDataPathContent()
        {
            Instructions1RDP = new System.Windows.Forms.TextBox();
            Instructions2RDP = new System.Windows.Forms.Label();
            Instructions3RDP = new System.Windows.Forms.Label();
            Instructions4RDP = new System.Windows.Forms.Label();
            PathTextBox = new System.Windows.Forms.TextBox();
            btFdRDP = new System.Windows.Forms.Button();
            btRDP1 = new System.Windows.Forms.Button();
            btRDP2 = new System.Windows.Forms.Button();
            btRDP3 = new System.Windows.Forms.Button();
            FolderDialog = new FolderBrowserDialog();


            SetFormTop();


            panel1.Controls.Add(Instructions1RDP);
            Instructions1RDP.Text = "The system is not able to establish a connection to the shared " +
                                    "databases where they were previously set." +
                                    "  There may be a network problem or the shared data may have" +
                                    " been moved.  You may try again later or attempt to re-establish the path now.";
            Instructions1RDP.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            Instructions1RDP.Top = CopyrightInfoText.Top + CopyrightInfoText.Height + 20;
            // Left edge of the 90-percent-wide explanation block, 25 pixels on a 494-pixel panel;
            // the box is borderless, read-only and panel-coloured, so it reads as wrapped text.
            Instructions1RDP.Left = (int)(((double)(panel1.Width - ((int)(panel1.Width * 0.9)))) / 2);
            Instructions1RDP.Width = (int)(panel1.Width * 0.9);
            Instructions1RDP.Height = 60;
            Instructions1RDP.ReadOnly = true;
            Instructions1RDP.AutoSize = true;
            Instructions1RDP.Multiline = true;
            Instructions1RDP.WordWrap = true;
            Instructions1RDP.TextAlign = HorizontalAlignment.Left;
            Instructions1RDP.BorderStyle = BorderStyle.None;
            Instructions1RDP.BackColor = panel1.BackColor;


            panel1.Controls.Add(Instructions2RDP);
            Instructions2RDP.Text = "Data Path:";
            Instructions2RDP.AutoSize = true;
            Instructions2RDP.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            Instructions2RDP.Top = Instructions1RDP.Top + Instructions1RDP.Height + 35;
            Instructions2RDP.Left = 30;

            panel1.Controls.Add(PathTextBox);
            // Seeded with the current DataPath; typing here changes nothing until Save passes its
            // existence check.
            PathTextBox.Text = DataPath;
            PathTextBox.Multiline = false;
            PathTextBox.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 10F);
            PathTextBox.AutoSize = true;
            PathTextBox.Width = (int)(panel1.Width * 0.55);
            // The text box is raised 6 pixels so it lines up with the "Data Path:" label beside
            // it.
            PathTextBox.Top = Instructions2RDP.Top - 6;
            PathTextBox.Left = Instructions2RDP.Left + Instructions2RDP.Width + 4;
            PathTextBox.TabIndex = 0;
            PathTextBox.TabStop = true;

            panel1.Controls.Add(btFdRDP);
            this.btFdRDP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            btFdRDP.Text = "Browse";
            btFdRDP.AutoSize = true;
            // Browse is 7 percent of the panel wide: 494 * 0.07 = 34.58, truncated to 34.
            btFdRDP.Width = (int)(panel1.Width * 0.07);
            btFdRDP.Height = 16;
            btFdRDP.Top = PathTextBox.Top;
            btFdRDP.Left = PathTextBox.Left + PathTextBox.Width + 5;
            btFdRDP.Click += new EventHandler(btFdRDP_Click);
            btFdRDP.TabIndex = 6;
            btFdRDP.TabStop = true;



            panel1.Controls.Add(Instructions3RDP);
            Instructions3RDP.Text = "Example: Z:" + "\\" + "MimeLix" + "\\" + "Shared";
            Instructions3RDP.AutoSize = true;
            Instructions3RDP.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            Instructions3RDP.Top = btFdRDP.Top + btFdRDP.Height + 1;
            Instructions3RDP.Left = PathTextBox.Left;


            panel1.Controls.Add(Instructions4RDP);
            Instructions4RDP.Text = "If you are having difficulties in setting the data path contact your\nsystem administrator or QUAMERA for further assistance.";
            Instructions4RDP.TextAlign = ContentAlignment.TopCenter;
            Instructions4RDP.AutoSize = true;
            Instructions4RDP.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            Instructions4RDP.Top = Instructions3RDP.Top + Instructions3RDP.Height + 20;
            Instructions4RDP.Left = (int)(((double)(panel1.Width - ((int)(panel1.Width * 0.9)))) / 2);


            panel2.Controls.Add(btRDP1);
            btRDP1.AutoSize = true;
            btRDP1.UseVisualStyleBackColor = true;
            // Back closes with DialogResult.Retry; its click handler is empty, so the caller tells
            // it apart only by that result. LDO decides whether it is enabled and visible.
            btRDP1.DialogResult = DialogResult.Retry;
            btRDP1.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            btRDP1.Text = "< Back";
            btRDP1.Top = (panel2.Height - btRDP1.Height) / 2;
            btRDP1.Width = 80;
            // Three right-aligned 80-pixel buttons with 5-pixel gaps on a 494-pixel strip: Back at
            // 494 - 265 = 229, Cancel at 229 + 85 = 314, Save at 314 + 85 = 399, ending 15 pixels
            // from the right edge.
            btRDP1.Left = panel2.Width - 240 - 10 - 15;
            btRDP1.Click += new EventHandler(btRDP1_Click);
            btRDP1.TabIndex = 5;
            btRDP1.TabStop = true;
            btRDP1.Enabled = LDO.IN_RDP_BackButton_Enabled;
            btRDP1.Visible = LDO.IN_RDP_BackButton_Visible;



            panel2.Controls.Add(btRDP3);
            btRDP3.AutoSize = true;
            btRDP3.UseVisualStyleBackColor = true;
            btRDP3.DialogResult = DialogResult.Cancel;
            btRDP3.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            btRDP3.Text = "Cancel";
            btRDP3.Top = (panel2.Height - btRDP1.Height) / 2;
            btRDP3.Width = 80;
            btRDP3.Left = btRDP1.Left + 80 + 5;
            btRDP3.Click += new EventHandler(btRDP3_Click);
            btRDP3.TabIndex = 6;
            btRDP3.TabStop = true;

            panel2.Controls.Add(btRDP2);
            btRDP2.AutoSize = true;
            btRDP2.UseVisualStyleBackColor = true;
            // Save closes with OK unless btRDP2_Click resets DialogResult to None for a missing
            // folder.
            btRDP2.DialogResult = DialogResult.OK;
            btRDP2.Font = new System.Drawing.Font("Arial", 9F);
            btRDP2.Text = "Save";
            btRDP2.Top = (panel2.Height - btRDP1.Height) / 2;
            btRDP2.Width = 80;
            btRDP2.Left = btRDP3.Left + 80 + 5;

            btRDP2.Click += new EventHandler(btRDP2_Click);
            btRDP2.TabIndex = 6;
            btRDP2.TabStop = true;

            btRDP2.Focus();

        }

        /// <summary>
        /// Code-built About screen: two borderless contact text boxes and a link, then label/value
        /// rows for version, serial, optional engine and optional data path, an OK button, and for
        /// the default calling app a View Agreement button that raises showAgreement.
        /// </summary>
        private void SetFormViewAbout()
        {
            QUAMERA_INFO1 = new System.Windows.Forms.TextBox();
            QUAMERA_INFO2 = new System.Windows.Forms.TextBox();
            llbwebsite = new System.Windows.Forms.LinkLabel();

            Lbl_Version = new System.Windows.Forms.Label();
            Lbl_SerialNumber = new System.Windows.Forms.Label();
            Lbl_CompEngine = new System.Windows.Forms.Label();
            Lbl_DataPath = new System.Windows.Forms.Label();

            Info_Version = new System.Windows.Forms.Label();
            Info_SerialNumber = new System.Windows.Forms.Label();
            Info_CompEngine = new System.Windows.Forms.Label();
            Info_DataPath = new System.Windows.Forms.Label();

            btClose = new System.Windows.Forms.Button();
            btAgree = new System.Windows.Forms.Button();

            SetFormTop();

            panel1.Controls.Add(QUAMERA_INFO1);
            QUAMERA_INFO1.Multiline = true;
            QUAMERA_INFO1.ReadOnly = true;

            QUAMERA_INFO1.TextAlign = HorizontalAlignment.Left;
            QUAMERA_INFO1.BackColor = panel1.BackColor;
            QUAMERA_INFO1.BorderStyle = BorderStyle.None;
            QUAMERA_INFO1.Width = (int)(panel1.Width * 0.5);
            QUAMERA_INFO1.Height = (this._callingAppId == callingApp.F48) ? 43 : 55;
            QUAMERA_INFO1.Top = CopyrightInfoText.Top + CopyrightInfoText.Height + 15;
            QUAMERA_INFO1.Left = (int)(panel1.Width * 0.3);
            QUAMERA_INFO1.TabIndex = 0;
            QUAMERA_INFO1.TabStop = true;
            QUAMERA_INFO1.AutoSize = true;
            QUAMERA_INFO1.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            // IRSHelpDesk switches the first contact box to alternate text; the second box and the
            // link are filled only when it is false.
            if (this._rendanorHelpDesk)
            {
                QUAMERA_INFO1.Text = "\r\nPhone: (555) 010-0100\r\n" + "RENDANOR Help Desk";
            }
            else
            {
                QUAMERA_INFO1.Text = "Example Software, Inc.\r\n" +
                                 "100 Example Street, Suite 100\r\n" +
                                 "Springfield, ST 00000";
            }
            // Select(0, 0) clears any selection so the read-only contact text is not shown
            // highlighted.
            QUAMERA_INFO1.Select(0, 0);


            panel1.Controls.Add(QUAMERA_INFO2);
            QUAMERA_INFO2.Multiline = true;
            QUAMERA_INFO2.ReadOnly = true;
            
            QUAMERA_INFO2.TextAlign = HorizontalAlignment.Left;
            QUAMERA_INFO2.BackColor = panel1.BackColor;
            QUAMERA_INFO2.BorderStyle = BorderStyle.None;
            QUAMERA_INFO2.Width = (int)(panel1.Width * 0.5);
            QUAMERA_INFO2.Height = 15;
            QUAMERA_INFO2.Top = QUAMERA_INFO1.Top + QUAMERA_INFO1.Height;
            QUAMERA_INFO2.Left = (int)(panel1.Width * 0.3) + 3;
            QUAMERA_INFO2.TabIndex = 0;
            QUAMERA_INFO2.TabStop = true;
            QUAMERA_INFO2.AutoSize = true;
            QUAMERA_INFO2.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);

            panel1.Controls.Add(llbwebsite);
            llbwebsite.LinkColor = Color.Black;
            llbwebsite.Location = new System.Drawing.Point(144, 230);
            llbwebsite.Name = "llblwebsite";
            llbwebsite.Size = new System.Drawing.Size(292, 18);
            llbwebsite.Left = (int)(panel1.Width * 0.3);
            llbwebsite.Top = QUAMERA_INFO2.Top + QUAMERA_INFO2.Height;
            llbwebsite.TabIndex = 15;
            llbwebsite.TabStop = true;
            llbwebsite.Text = "linkLabel1";
            llbwebsite.AutoSize = true;
            llbwebsite.LinkClicked +=new LinkLabelLinkClickedEventHandler(llbwebsite_LinkClicked);
            llbwebsite.Visible = true;
            // With IRSHelpDesk set, the link keeps its placeholder text and the second contact box
            // stays empty.
            if (!this._rendanorHelpDesk)
            {
                QUAMERA_INFO2.Text = "Phone: (555) 010-0200";
                llbwebsite.Text = "http://www.vendor.example";
            }


            panel1.Controls.Add(Lbl_Version);
            // A maximum height of 15 keeps each auto-sized row on one line; width 0 means no width
            // limit.
            Lbl_Version.MaximumSize = new Size(0, 15);
            Lbl_Version.AutoSize = true;
            Lbl_Version.Text = "Version:";
            Lbl_Version.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            Lbl_Version.Top = QUAMERA_INFO2.Top + QUAMERA_INFO2.Height + 15;
            Lbl_Version.Left = (int)(panel1.Width * 0.05);

            panel1.Controls.Add(Info_Version);
            Info_Version.MaximumSize = new Size(0, 15);
            Info_Version.AutoSize = true;
            Info_Version.Text = LDO.IN_ReleaseVersionText;
            Info_Version.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            Info_Version.Top = QUAMERA_INFO2.Top + QUAMERA_INFO2.Height + 15;
            Info_Version.Left = (int)(panel1.Width * 0.3);


            panel1.Controls.Add(Lbl_SerialNumber);
            Lbl_SerialNumber.MaximumSize = new Size(0, 15);
            Lbl_SerialNumber.AutoSize = true;
            Lbl_SerialNumber.Text = "Serial Number:";
            Lbl_SerialNumber.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            Lbl_SerialNumber.Top = Lbl_Version.Top + Lbl_Version.Height;
            Lbl_SerialNumber.Left = (int)(panel1.Width * 0.05);

            panel1.Controls.Add(Info_SerialNumber);
            Info_SerialNumber.MaximumSize = new Size(0, 15);
            Info_SerialNumber.AutoSize = true;
            Info_SerialNumber.Text = LDO.IN_SerialNumberInstalled;
            Info_SerialNumber.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            Info_SerialNumber.Top = Lbl_Version.Top + Lbl_Version.Height;
            Info_SerialNumber.Left = (int)(panel1.Width * 0.3);


            // The engine and data-path rows are added only when their IN_ values are not empty
            // strings.
            if (LDO.IN_CompEngine != "")
            {
                panel1.Controls.Add(Lbl_CompEngine);
                Lbl_CompEngine.MaximumSize = new Size(0, 15);
                Lbl_CompEngine.AutoSize = true;
                Lbl_CompEngine.Text = "Computation Engine:";
                Lbl_CompEngine.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
                Lbl_CompEngine.Top = Lbl_SerialNumber.Top + Lbl_SerialNumber.Height;
                Lbl_CompEngine.Left = (int)(panel1.Width * 0.05);

                panel1.Controls.Add(Info_CompEngine);
                Info_CompEngine.MaximumSize = new Size(0, 15);
                Info_CompEngine.AutoSize = true;
                Info_CompEngine.Text = LDO.IN_CompEngine;
                Info_CompEngine.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
                Info_CompEngine.Top = Info_SerialNumber.Top + Info_SerialNumber.Height;
                Info_CompEngine.Left = (int)(panel1.Width * 0.3);
            }

            if (LDO.IN_DataPathInstalled != "")
            {
                panel1.Controls.Add(Lbl_DataPath);
                Lbl_DataPath.Text = "Data Path:";
                Lbl_DataPath.AutoSize = true;
                Lbl_DataPath.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
                Lbl_DataPath.Top = Lbl_CompEngine.Top + Lbl_CompEngine.Height;
                Lbl_DataPath.Left = (int)(panel1.Width * 0.05);

                panel1.Controls.Add(Info_DataPath);
                Info_DataPath.Text = LDO.IN_DataPathInstalled;
                Info_DataPath.AutoSize = true;
                Info_DataPath.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
                Info_DataPath.Top = Info_CompEngine.Top + Info_CompEngine.Height;
                Info_DataPath.Left = (int)(panel1.Width * 0.3);
            }
            // After all rows are placed, the version and serial rows, and the engine row for the
            // default calling app, are each moved down by their own height.
            Lbl_Version.Top += Lbl_Version.Height;
            Info_Version.Top += Lbl_Version.Height;

            Lbl_SerialNumber.Top += Lbl_SerialNumber.Height;
            Info_SerialNumber.Top += Lbl_SerialNumber.Height;

            if (_callingAppId == callingApp.QUAMERAIntNet)
            {
                Lbl_CompEngine.Top += Lbl_CompEngine.Height;
                Info_CompEngine.Top += Lbl_CompEngine.Height;
            }

            panel2.Controls.Add(btClose);
            btClose.AutoSize = true;
            btClose.UseVisualStyleBackColor = true;
            // OK closes with DialogResult.Cancel; its click handler is empty.
            btClose.DialogResult = DialogResult.Cancel;

            btClose.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            btClose.Text = "OK";
            btClose.Top = (panel2.Height - btClose.Height) / 2;
            btClose.Width = 80;
            btClose.Left = panel2.Width - btClose.Width - 15;
            btClose.Click += new EventHandler(this.btClose_Click);
            btClose.TabIndex = 6;
            btClose.TabStop = true;
            btClose.Focus();

            // Only the default calling app gets the View Agreement button; its click raises
            // showAgreement instead of changing this form.
            if (_callingAppId == callingApp.QUAMERAIntNet)
            {
                panel2.Controls.Add(btAgree);
                btAgree.AutoSize = true;
                btAgree.UseVisualStyleBackColor = true;

                btAgree.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
                btAgree.Text = "View Agreement";
                btAgree.Top = (panel2.Height - btAgree.Height) / 2;
                btAgree.Width = 80;
                btAgree.Left = 15;
                btAgree.Click += new EventHandler(this.btAgree_Click);
                btAgree.TabIndex = 7;
                btAgree.TabStop = true;
            }
        }

        /// <summary>
        /// Passes the link label's text to Process.Start, so the text must be something the shell
        /// can open.
        /// </summary>
        private void llbwebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(llbwebsite.Text);
        }

        /// <summary>
        /// Hosts the F48 About control, positions the form at FORMX/FORMY and fills its text and
        /// installed values from LDO.
        /// </summary>
        private void SetFormViewAboutF48()
        {
            this.Left = FORMX;
            this.Top = FORMY;

            F48AboutCtrl ctrl = new F48AboutCtrl();
           
            ctrl.CopyrightInfoText.Text = CopyrightInfo;

            ctrl.QUAMERA_INFO01.Text = "Example Software, Inc.\r\n" +
                                        "100 Example Street, Suite 100\r\n" +
                                        "Springfield, ST 00000";

            ctrl.QUAMERA_INFO02.Text = "Phone: (555) 010-0200\r\n";

            ctrl.llblwebsite.Text = "http://www.vendor.example";

            ctrl.info_version.Text = LDO.IN_ReleaseVersionText;

            ctrl.info_SerialNumber.Text = LDO.IN_SerialNumberInstalled;

            ctrl.info_systemConfig.Text = LDO.IN_DataPathInstalled;

            double height = (ctrl.Height) * 1.09;
            double width = (ctrl.Width) * 1.015;
            this.Size = new Size((int)width, (int)height);
            this.Controls.Add(ctrl);
            ctrl.Dock = DockStyle.Fill;

            // Control Events
            ctrl.btnClose.Click += new EventHandler(this.btnClose_Click);
            // The Activated handler focuses btClose for form type 6, so the field must point at
            // the hosted control's button.
            this.btClose = ctrl.btnClose;

            
        }

        /// <summary>
        /// Hosts the non-F48 About control; IRSHelpDesk chooses between two sets of contact text
        /// and link, and the control's View Agreement button raises showAgreement through
        /// btAgree_Click.
        /// </summary>
        private void SetFormViewAboutIN7()
        {
            this.Left = FORMX;
            this.Top = FORMY;

            InterestNetAboutCtrl ctrl = new InterestNetAboutCtrl();

            ctrl.CopyrightInfoText.Text = CopyrightInfo;
            if (this._rendanorHelpDesk)
            {
                ctrl.QUAMERA_INFO01.Text = "\r\nPhone: (555) 010-0100\r\n" + "RENDANOR Help Desk";
            }
            else
            {
                ctrl.QUAMERA_INFO01.Text = "Example Software, Inc.\r\n" +
                                            "100 Example Street, Suite 100\r\n" +
                                            "Springfield, ST 00000";
            }
            if (this._rendanorHelpDesk)
            {
                ctrl.QUAMERA_INFO02.Text = "Customer Support Office";
                ctrl.llblwebsite.Text = "https://portal.helpdesk.example/Pages/default.aspx";
            }
            else
            {
                ctrl.QUAMERA_INFO02.Text = "Phone: (555) 010-0200\r\n";
                ctrl.llblwebsite.Text = "http://www.vendor.example";
            }

            ctrl.info_systemConfig.Text = LDO.IN_DataPathInstalled;

            ctrl.info_version.Text = LDO.IN_ReleaseVersionText;

            ctrl.info_SerialNumber.Text= LDO.IN_SerialNumberInstalled;

            ctrl.info_Compengin.Text = LDO.IN_CompEngine;
                       
            double height = (ctrl.Height) * 1.1;
            double width = (ctrl.Width) * 1.0;
            this.Size = new Size((int)width, (int)height);
            this.Controls.Add(ctrl);
            ctrl.Dock = DockStyle.Fill;

            // Control Events
            ctrl.btnClose.Click += new EventHandler(this.btnClose_Click);
            ctrl.btmViewAgree.Click += new EventHandler(this.btAgree_Click);
            this.btClose = ctrl.btnClose;


        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Does nothing when no one has subscribed to showAgreement.
        /// </summary>
        private void btAgree_Click(object sender, EventArgs e)
        {
            if (showAgreement != null)
            {
                showAgreement();
            }

        }

        /// <summary>
        /// Code-built agreement viewer: it clears the form itself, sets a 700x400 client area, and
        /// fills it with one panel and a read-only scrolling text box. With a 6-pixel margin the
        /// panel is 688x388 and the text box 676x376.
        /// </summary>
        private void SetFormViewAgreement()
        {
            ClearForm();
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.BackColor = Color.FromArgb(0, 0, 100);
            this.ControlBox = true;
            if (this._callingAppId == callingApp.F48)
            {
                this.BackColor = Color.FromArgb(16, 45, 80);
            }
            else
            {
                this.BackColor = SystemColors.Control;
            }
            int width = 700;
            if (this._callingAppId == callingApp.F48)
            {
                width = 700;
            }
            int height = 400;
            if (this._callingAppId == callingApp.F48)
            {
                height = 400;
            }
            int Spacer = 12;
            Spacer = 6;
            this.ClientSize = new Size(width, height);
            int dpnwidth = width - (2 * Spacer);
            int dpnheight = height - (2 * Spacer);
            int dpn1Top = Spacer;
            int dpn1Left = Spacer;

            this.panel1 = new System.Windows.Forms.Panel();

            this.SuspendLayout();
            
            if (this._callingAppId == callingApp.F48)
            {
                this.panel1.BackColor = Color.FromArgb(209, 202, 163);
            }
            else
            {
                this.panel1.BackColor = SystemColors.Control;
                this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            }
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(dpnwidth, dpnheight);
            this.panel1.Top = dpn1Top;
            this.panel1.Left = dpn1Left;
            this.Controls.Add(this.panel1);
            // A new text box is created on each build; ClearForm disposes the previous one through
            // this field.
            AgreementText = new System.Windows.Forms.TextBox();
            this.panel1.Controls.Add(this.AgreementText);
            this.AgreementText.Margin = new System.Windows.Forms.Padding(30);
            this.AgreementText.ScrollBars = ScrollBars.Both;
            this.AgreementText.BackColor = System.Drawing.Color.White;
            this.AgreementText.Text = LDO.IN_LicenseAgreementText;
            this.AgreementText.AutoSize = true;
            this.AgreementText.Font = new System.Drawing.Font((this._callingAppId == callingApp.F48) ? "Verdana" : "Arial", 9F);
            this.AgreementText.Top = Spacer;
            this.AgreementText.Left = Spacer;
            this.AgreementText.Width = panel1.Width - (2 * Spacer);
            this.AgreementText.Height = panel1.Height - (2 * Spacer);
            this.AgreementText.Multiline = true;
            this.AgreementText.ReadOnly = true;

            this.AgreementText.SelectionStart = 0;
            this.AgreementText.SelectionLength = 0;
            // Each click clears the selection, so clicking in the agreement leaves nothing
            // highlighted.
            this.AgreementText.Click += new EventHandler(AgreementText_Click);


        }

        /// <summary>
        /// Hosts the F48 agreement viewer with a tool-window border and the control box on, and
        /// places the caret at the top of the text.
        /// </summary>
        private void SetFormViewAgreementF48()
        {
            this.ControlBox = true;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.BackColor = SystemColors.Control;
            F48ViewAgreementCtrl ctrl = new F48ViewAgreementCtrl();
            ctrl.AgreementText.Text = LicenseAgreementText;

            double height = (ctrl.Height) * 1.06;
            double width = (ctrl.Width) * 1.01;
            this.Size = new Size((int)width, (int)height);
            this.Controls.Add(ctrl);
            ctrl.Dock = DockStyle.Fill;


            // Control Events
            ctrl.AgreementText.SelectionStart = 0;
            ctrl.AgreementText.SelectionLength = 0;
        }

        /// <summary>
        /// Non-F48 counterpart with the 1.1 and 1.0 scale factors.
        /// </summary>
        private void SetFormViewAgreementIN7()
        {
            this.ControlBox = true;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.BackColor = SystemColors.Control;
            ViewAgreementCtrl ctrl = new ViewAgreementCtrl();
            ctrl.AgreementText.Text = LicenseAgreementText;
    
            double height = (ctrl.Height) *1.1;
            double width = (ctrl.Width) * 1.00;
            this.Size = new Size((int)width, (int)height);
            this.Controls.Add(ctrl);
            ctrl.Dock = DockStyle.Fill;

            // Control Events
            ctrl.AgreementText.SelectionStart = 0;
            ctrl.AgreementText.SelectionLength = 0;

        }


        #endregion Form Panels Content

        #region Panels Content Event Handlers

        /// <summary>
        /// rbSIT1 and rbSIT2 each write LicenseType only when becoming checked, so the value
        /// follows the selected button and the change reaches OUT_LicenseType at once.
        /// </summary>
        private void rb1SIT_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSIT1.Checked)
            {
                LicenseType = 0;
            }
        }

        private void rb2SIT_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSIT2.Checked)
            {
                LicenseType = 8;
            }
        }

        /// <summary>
        /// Continue closes through its DialogResult.OK; LicenseType already holds the radio choice.
        /// </summary>
        private void bt1SIT_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Cancelling the install-type screen reports LicenseType 0, whichever button was selected.
        /// </summary>
        private void bt2SIT_Click(object sender, EventArgs e)
        {
            LicenseType = 0;
        }
        /// <summary>
        /// All four boxes share UserSerialKeyELK on KeyDown, which sets the flags the KeyPress
        /// handler reads next.
        /// </summary>
        private void ELK1_KeyDown(object sender, KeyEventArgs e)
        {
            UserSerialKeyELK(e);
        }

        private void ELK2_KeyDown(object sender, KeyEventArgs e)
        {
            UserSerialKeyELK(e);
        }
        private void ELK3_KeyDown(object sender, KeyEventArgs e)
        {
            UserSerialKeyELK(e);
        }
        private void ELK4_KeyDown(object sender, KeyEventArgs e)
        {
            UserSerialKeyELK(e);
        }
        /// <summary>
        /// The box number is passed along, but HandleKeyELK decides moves from ActiveControl and
        /// the caret position.
        /// </summary>
        private void ELK1_KeyPress(object sender, KeyPressEventArgs e)
        {
            HandleKeyELK(1, e);
        }
        private void ELK2_KeyPress(object sender, KeyPressEventArgs e)
        {
            HandleKeyELK(2, e);
        }
        private void ELK3_KeyPress(object sender, KeyPressEventArgs e)
        {
            HandleKeyELK(3, e);
        }
        private void ELK4_KeyPress(object sender, KeyPressEventArgs e)
        {
            HandleKeyELK(4, e);
        }
        /// <summary>
        /// Each box's TextChanged runs the auto-advance check for that box.
        /// </summary>
        private void ELK1_TextChanged(object sender, EventArgs e)
        {
            ProcessUserSerialNumberELK(1);
        }
        private void ELK2_TextChanged(object sender, EventArgs e)
        {
            ProcessUserSerialNumberELK(2);
        }
        private void ELK3_TextChanged(object sender, EventArgs e)
        {
            ProcessUserSerialNumberELK(3);
        }
        private void ELK4_TextChanged(object sender, EventArgs e)
        {
            ProcessUserSerialNumberELK(4);
        }
        /// <summary>
        /// Cancel on the key screen clears the serial, key, expiration, version and algorithm
        /// outputs in the properties and in LDO, so the caller receives empty results.
        /// </summary>
        private void btELK2_Click(object sender, EventArgs e)
        {
            UserSerialNumber = "";
            LicenseExpirationDate = 0;
            SystemVersion1 = 0;
            SystemVersion2 = 0;
            KeyAlgorithm = 0;
            UserLicenseKey = "";
            LDO.OUT_SerialNumber = UserSerialNumber;
            LDO.OUT_LicenseExpirationDate = LicenseExpirationDate;
            LDO.OUT_SystemVersion1 = SystemVersion1;
            LDO.OUT_SystemVersion2 = SystemVersion2;
            LDO.OUT_KeyAlgorithm = KeyAlgorithm;

        }
        /// <summary>
        /// Next on the key screen. With the free-version box checked it skips the boxes altogether;
        /// otherwise it joins the four boxes and passes them to ProcessUserLicenseKey, which shows
        /// its own message boxes and, when every check passes, fills the properties and sets
        /// DialogResult OK.
        /// </summary>
        private void btELK1_Click(object sender, EventArgs e)
        {
            // Free-version path: writes literal output values straight to LDO, reads no key and
            // accepts the dialog at once.
            if((chkFreeVer != null) && (chkFreeVer.Checked == true))
            {
                LDO.OUT_SerialNumber = "999999999999";
                LDO.OUT_LicenseExpirationDate = 20251231;
                LDO.OUT_SystemVersion1 = 0;
                LDO.OUT_SystemVersion2 = 9;
                LDO.OUT_KeyAlgorithm = 0;

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                return;
            }


            // Boxes are joined with no separator, so any short or empty box makes the result
            // shorter than 20 and fails the length check.
            UserLicenseKey = ELK1.Text + ELK2.Text + ELK3.Text + ELK4.Text;

            if (ProcessUserLicenseKey(UserLicenseKey) == "")
            {
                // Copies the properties into LDO's OUT_ members; once the length check has passed,
                // a rejected key leaves them at the empty string and zeros that
                // ProcessUserLicenseKey reset them to.
                LDO.OUT_SerialNumber = UserSerialNumber;
                LDO.OUT_LicenseExpirationDate = LicenseExpirationDate;
                LDO.OUT_SystemVersion1 = SystemVersion1;
                LDO.OUT_SystemVersion2 = SystemVersion2;
                LDO.OUT_KeyAlgorithm = KeyAlgorithm;
                this.Focus();
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// Selecting everything on focus lets typing replace a box's contents instead of being
        /// blocked by MaxLength.
        /// </summary>
        private void ELK1_GotFocus(object sender, EventArgs e)
        {
            ELK1.SelectAll();
        }
        private void ELK2_GotFocus(object sender, EventArgs e)
        {
            ELK2.SelectAll();
        }
        private void ELK3_GotFocus(object sender, EventArgs e)
        {
            ELK3.SelectAll();
        }
        private void ELK4_GotFocus(object sender, EventArgs e)
        {
            ELK4.SelectAll();
        }
        /// <summary>
        /// Declining the agreement reports UserAgreed false and LicenseType 0.
        /// </summary>
        private void btSLA1_Click(object sender, EventArgs e)
        {
            UserAgreed = false;
            LicenseType = 0;
        }

        /// <summary>
        /// Agreeing reports UserAgreed true and restores LicenseType to the caller's
        /// IN_LicenseType.
        /// </summary>
        private void btSLA2_Click(object sender, EventArgs e)
        {
            UserAgreed = true;

            LicenseType = LDO.IN_LicenseType;
        }

        private void btFdRDP_Click(object sender, EventArgs e)
        {
            ShowPathDialogRDP();

        }
        /// <summary>
        /// Back closes with DialogResult.Retry; nothing else happens here.
        /// </summary>
        private void btRDP1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// A button's DialogResult is copied to the form before its Click handlers run, so setting
        /// None here keeps the form open after the warning when the folder does not exist.
        /// DataPath, and with it OUT_DataPath, changes only when the folder exists.
        /// </summary>
        private void btRDP2_Click(object sender, EventArgs e)
        {
            if (System.IO.Directory.Exists(PathTextBox.Text))
            {
                DataPath = PathTextBox.Text;
            }
            else
            {
                this.DialogResult = DialogResult.None;
                MessageBox.Show("The path does not exist.\n" +
                    "Try again.", "Incorrect Data Path", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Cancel closes through DialogResult.Cancel and leaves DataPath unchanged.
        /// </summary>
        private void btRDP3_Click(object sender, EventArgs e)
        {


        }
        private void btClose_Click(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// See the Click wiring in SetFormViewAgreement: any selection made by clicking is cleared.
        /// </summary>
        private void AgreementText_Click(object sender, EventArgs e)
        {
            AgreementText.SelectionLength = 0;
        }

        #endregion Panels Content Event Handlers

        #region EnterLicKey

        /// <summary>
        /// Moves focus forward once the caret in a box reaches TBLength (5): from ELK1 to ELK2,
        /// ELK2 to ELK3, ELK3 to ELK4. In ELK4 it moves on to Next only when all four boxes hold 20
        /// characters in total.
        /// </summary>
        private void ProcessUserSerialNumberELK(int box)
        {
            int _T = 0;

            if (box == 1 && ELK1.SelectionStart >= TBLength)
                ELK2.Focus();
            if (box == 2 && ELK2.SelectionStart >= TBLength)
                ELK3.Focus();
            if (box == 3 && ELK3.SelectionStart >= TBLength)
                ELK4.Focus();
            if (box == 4 && ELK4.SelectionStart >= TBLength)
            {
                _T = ELK1.Text.Length + ELK2.Text.Length + ELK3.Text.Length + ELK4.Text.Length;
                if (_T == 20)
                {
                    btELK1.Focus();
                }
            }

        }
        /// <summary>
        /// KeyDown half of the key filter. Left at position 0 of ELK2 to ELK4 moves to the previous
        /// box, and Right at position 5 of ELK1 to ELK3 moves to the next. It also sets the flags
        /// that HandleKeyELK reads on the KeyPress that follows.
        /// </summary>
        private void UserSerialKeyELK(System.Windows.Forms.KeyEventArgs e)
        {
            BackSpaceFlag = false;
            

            ControlKey = false;
            // ControlKey is true for any Ctrl combination, so copy and paste shortcuts bypass the
            // digit filter in HandleKeyELK.
            if (e.Control)
            {
                ControlKey = true;
                System.Console.WriteLine("Ctrl");
            }

            if (e.KeyCode == System.Windows.Forms.Keys.Left)
            {

                if ((this.ActiveControl == ELK2) && (ELK2.SelectionStart <= 0))
                {
                    ELK1.Focus();

                }
                else if ((this.ActiveControl == ELK3) && (ELK3.SelectionStart <= 0))
                {
                    ELK2.Focus();
                }
                else if ((this.ActiveControl == ELK4) && (ELK4.SelectionStart <= 0))
                {
                    ELK3.Focus();

                }
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Right)
            {
                if ((this.ActiveControl == ELK1) && (ELK1.SelectionStart >= this.TBLength))
                {

                    ELK2.Focus();
                }
                else if ((this.ActiveControl == ELK2) && (ELK2.SelectionStart >= this.TBLength))
                {
                    ELK3.Focus();
                }
                else if ((this.ActiveControl == ELK3) && (ELK3.SelectionStart >= this.TBLength))
                {
                    ELK4.Focus();
                }

            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Back)
            {
                NumbeValue = true;
                BackSpaceFlag = true;
            }
            else if ((((int)(e.KeyCode) >= 48) && ((int)(e.KeyCode) <= 57)))
            {
                NumbeValue = true;
            }
            else if ((((int)(e.KeyCode) >= 96) && ((int)(e.KeyCode) <= 105)))
            {
                NumbeValue = true;
            }
            else
                NumbeValue = false;

        }

        /// <summary>
        /// KeyPress half of the key filter; it runs after UserSerialKeyELK for the same key.
        /// Backspace is let through and, at position 0 of ELK2 to ELK4, moves focus to the previous
        /// box. Ctrl combinations are left alone; any other character is discarded unless
        /// NumbeValue is set, so typed input is digits only while pasted text is not filtered here.
        /// </summary>
        private void HandleKeyELK(int box, KeyPressEventArgs e)
        {
            if (BackSpaceFlag)
            {
                e.Handled = false;
                if ((this.ActiveControl == ELK2) && (ELK2.SelectionStart <= 0))
                {
                    ELK1.Focus();
                }
                else if ((this.ActiveControl == ELK3) && (ELK3.SelectionStart <= 0))
                {
                    ELK2.Focus();
                }
                else if ((this.ActiveControl == ELK4) && (ELK4.SelectionStart <= 0))
                {
                    ELK3.Focus();
                }
            }
            else if (ControlKey)
            {
                System.Console.WriteLine("Ctrl-C");
            }
            else
                e.Handled = !(NumbeValue);
        }

        /// <summary>
        /// Exact, case-sensitive linear search. On a match it sets UserSerialNumber, which mirrors
        /// to LDO, and returns true; on no match, including an empty array, it clears
        /// UserSerialNumber and returns false.
        /// </summary>
        public bool CheckSerialNumber(string sn, string[] SerialNumberList)
        {
            foreach (string sn1 in SerialNumberList)
            {
                if (sn == sn1)
                {
                    UserSerialNumber = sn;
                    return true;
                }
            }
            UserSerialNumber = "";
            return false;
        }

        #endregion Enter License Key

        #region RemoteDataPath

        /// <summary>
        /// Opens the folder picker at the current DataPath without a new-folder button; only an OK
        /// result copies the chosen folder into the text box, and Save still has to check it.
        /// </summary>
        private void ShowPathDialogRDP()
        {
            FolderDialog.SelectedPath = DataPath;
            FolderDialog.ShowNewFolderButton = false;
            FolderDialog.Description = "Choose remote data folder";
            DialogResult result = FolderDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                PathTextBox.Text = FolderDialog.SelectedPath;
            }
        }

        #endregion Remote Data Path

        #region ProductLicKeyUtilities

        /// <summary>
        /// Checks a joined 20-character key. GetKeyData finds a matching serial and pulls out an
        /// MM/DD/YY expiration and two version digits; the date must be real and between 19980101
        /// and 20501231, and each digit must appear in its IN_FuncVer array. Failures show a
        /// message box and leave the outputs empty; success fills the properties and sets
        /// DialogResult OK.
        /// </summary>
        public string ProcessUserLicenseKey(string Key)
        {
            // Exactly 20 characters are needed, which every GetKeyData table index (0 to 19)
            // relies on.
            if (Key.Length != 20)
            {
                MessageBox.Show("All fields must be entered exactly as given by QUAMERA." +
                    "\nAll fields are not complete.  Try again.", "Incomplete License Number", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return "";
            }
            string SN = "", XPirDate = "";
            int SysVer1 = 0, SysVer2 = 0;
            // Results are reset first, so a key rejected at a later step leaves an empty serial
            // and zero dates and versions, not values from an earlier attempt.
            UserSerialNumber = "";
            LicenseExpirationDate = 0;
            SystemVersion1 = 0;
            SystemVersion2 = 0;

            int KeyAlgorithm1 = GetKeyData(Key, LDO.IN_SerialNumberList, ref SN, ref XPirDate, ref SysVer1, ref SysVer2);
            // An empty SN means GetKeyData matched no serial row or found no table.
            if (SN == "")
            {
                MessageBoxInvalidKey();
                return "";
            }

            int e = 0;
            // XPirDate has the form MM/DD/YY from GetKeyData. Two-digit years above 54 map to 19xx
            // and the rest to 20xx. For "03/15/27": year 27 becomes 2027, month 03, day 15, and e
            // = 2027 * 10000 + 3 * 100 + 15 = 20270315.
            int expirationYear = Convert.ToInt32(XPirDate.Substring(6, 2));
            expirationYear = expirationYear > 54 ? (1900 + expirationYear) : (2000 + expirationYear);
            int expirationMonth = Convert.ToInt32(XPirDate.Substring(0, 2));
            int expirationDay = Convert.ToInt32(XPirDate.Substring(3, 2));
            bool _valid = false;
            try
            {
                // The DateTime constructor throws for impossible dates such as month 13 or 30
                // February; the empty catch leaves _valid false and e at 0, which the range test
                // below rejects.
                DateTime date = new DateTime(expirationYear, expirationMonth, expirationDay);
                e = (expirationYear * 10000) + (expirationMonth * 100) + expirationDay;
                _valid = true;
            }
            catch
            {
            }
            // Accepted range is 1 January 1998 to 31 December 2050 in yyyymmdd form.
            if ((e < 19980101) || (e > 20501231) || (_valid == false))
            {
                MessageBoxInvalidKey();
                return "";
            }

            bool v1OK = false, v2OK = false;
            // Both version digits must be listed in their IN_FuncVer arrays; an empty array
            // rejects every key.
            for (int i = 0; i < LDO.IN_FuncVer1.Length; i++)
            {
                if (LDO.IN_FuncVer1[i] == SysVer1)
                {
                    v1OK = true;
                    break;
                }
            }
            for (int i = 0; i < LDO.IN_FuncVer2.Length; i++)
            {
                if (LDO.IN_FuncVer2[i] == SysVer2)
                {
                    v2OK = true;
                    break;
                }
            }
            if ((v1OK == false) || (v2OK == false))
            {
                MessageBoxInvalidKey();
                return "";
            }

            // Commits the results only after every check has passed; the setters mirror the serial
            // into LDO.
            UserSerialNumber = SN;
            LicenseExpirationDate = e;
            SystemVersion1 = SysVer1;
            SystemVersion2 = SysVer2;
            KeyAlgorithm = KeyAlgorithm1;
            // Accepting the key: Next has DialogResult.None, so this assignment is what ends the
            // modal dialog with OK.
            this.DialogResult = DialogResult.OK;
            return "";
        }

        private void MessageBoxDataAccessError()
        {
            MessageBox.Show("There was a error while processing the license data.\n" +
                "If the problem persists, contact your system administrator or QUAMERA for assistance.",
                "Data Access Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void MessageBoxInvalidKey()
        {
            MessageBox.Show("The License Number entered is invalid. Please verify the license number and click Next again. " +
                "If the problem persists contact your system administrator or QUAMERA for assistance.",
                "License Number Invalid", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Finds which of ten character-position layouts turns the key into a known serial. For
        /// each table row i it builds a 12-character candidate from the key positions listed in
        /// serAlg row i and compares it with each row's "Serial" column. On the first match it
        /// fills Sn, XPirDate, SysVer1 and SysVer2 from that row's positions and returns i + 1.
        /// </summary>
        private int GetKeyData(string Key, System.Data.DataTable SerialNumbers, ref string Sn, ref string XPirDate, ref int SysVer1, ref int SysVer2)
        {
            // With no table it reports a data-access error and returns -1, leaving the ref outputs
            // as the caller set them.
            if (SerialNumberList == null)
            {
                MessageBoxDataAccessError();
                return -1;
            }
            int rtn = 0;
            // Each table has ten rows, one per trial of the loop below, and every entry is a
            // zero-based index into the 20-character key (all lie between 0 and 19). serAlg lists
            // 12 positions per row, pirAlg 6, and cpAlg and vr1Alg one each.
            int[,] serAlg = new int[,] {
                 {0,2,11,14,17,13,8,3,19,9,6,16}
                ,{15,0,12,13,8,5,10,3,1,19,7,18}
                ,{11,5,8,18,7,0,1,4,10,16,14,19}
                ,{7,12,1,11,14,6,15,17,18,3,5,13}
                ,{3,0,5,6,16,10,7,12,14,1,13,8}
                ,{8,14,3,5,12,6,10,16,7,4,18,2}
                ,{19,16,7,2,8,3,1,10,15,9,5,6}
                ,{17,18,12,2,10,11,19,6,14,7,3,1}
                ,{19,7,10,4,13,15,5,0,17,3,1,9}
                ,{12,2,18,9,15,13,17,3,7,8,11,16}
            };
            int[,] pirAlg = new int[,] { 
                 {10,4,7,15,18,1}
                ,{4,14,17,11,6,16}
                ,{6,9,12,3,17,13}
                ,{16,19,4,10,2,9}
                ,{18,2,9,17,11,4}
                ,{9,13,17,11,19,0}
                ,{0,11,14,17,13,12}
                ,{13,8,9,4,0,16}
                ,{12,16,6,8,18,11}
                ,{6,19,4,14,1,5}
            };
            int[,] cpAlg = new int [,] {
                 {12}
                ,{9}
                ,{2}
                ,{0}
                ,{15}
                ,{1}
                ,{18}
                ,{15}
                ,{14}
                ,{10}
            };
            int[,] vr1Alg = new int[,]{
                 {5}
                ,{2}
                ,{15}
                ,{8}
                ,{19}
                ,{15}
                ,{4}
                ,{5}
                ,{2}
                ,{0}
            };
            int i;
            // Trials run in row order 0 to 9 and stop at the first row whose candidate equals some
            // serial value; the return is 1 to 10 for a match and 0 when none matches, with Sn
            // left unchanged.
            for (i = 0; i < 10; i++)
            {
                StringBuilder testSn = new StringBuilder();
                for (int j = 0; j < 12; j++)
                {
                    testSn.Append(Key.Substring(serAlg[i, j], 1));
                }
                foreach (System.Data.DataRow row0 in SerialNumbers.Rows)
                {
                    // Plain string equality, so case and padding in the Serial column must match
                    // the key characters exactly.
                    if (testSn.ToString() == row0["Serial"].ToString())
                    {
                        rtn = i + 1;

                        StringBuilder testXPirDate = new StringBuilder();
                        for (int k = 0; k < 6; k++)
                        {
                            testXPirDate.Append(Key.Substring(pirAlg[i, k], 1));
                            // A slash goes after the 2nd and 4th characters, giving the
                            // 8-character MM/DD/YY shape that ProcessUserLicenseKey slices at
                            // offsets 0, 3 and 6.
                            if ((k == 1) || (k == 3))
                            {
                                testXPirDate.Append("/");
                            }
                        }

                        Sn = row0["Serial"].ToString();
                        XPirDate = testXPirDate.ToString();
                        // Each version is one key character converted to its digit value.
                        SysVer1 = Convert.ToInt32(Key.Substring(cpAlg[i, 0], 1).ToString());
                        SysVer2 = Convert.ToInt32(Key.Substring(vr1Alg[i, 0], 1).ToString());
                        return rtn;
                    }
                }
            }
            return rtn;

        }

        #endregion Product Lic Key Utilities
        #region CreateFormPanels
        /// <summary>
        /// Resets the client area and creates the two stacked panels used by the code-built
        /// screens. F48 uses a 506x308 client, a 6-pixel margin and a 48-pixel button strip; the
        /// other app uses 518x365, 12 and 60. Both give 494-pixel panels: panel1 is 248 or 281
        /// high, and panel2 starts at 254 or 293.
        /// </summary>
        public void CreateFormPanels()
        {
            ClientSize = new System.Drawing.Size((this._callingAppId == callingApp.F48) ? 506 : 518, (this._callingAppId == callingApp.F48) ? 308 : 365);

            int dpnwidth = ((this._callingAppId == callingApp.F48) ? 506 : 518) - (2 * ((this._callingAppId == callingApp.F48) ? 6 : 12));
            // panel1 height is the client height minus the button strip and both margins: 365 - 60
            // - 24 = 281 for the non-F48 app.
            int dpnheight = ((this._callingAppId == callingApp.F48) ? 308 : 365) - ((this._callingAppId == callingApp.F48) ? 48 : 60) - (2 * ((this._callingAppId == callingApp.F48) ? 6 : 12));
            int dpn1Top = (this._callingAppId == callingApp.F48) ? 6 : 12;
            // panel2 starts right below panel1: 12 + 281 = 293, so with its 60-pixel height it
            // ends 12 pixels above the client bottom.
            int dpn2Top = ((this._callingAppId == callingApp.F48) ? 6 : 12) + dpnheight;
            int dpn1Left = (this._callingAppId == callingApp.F48) ? 6 : 12;
            int dpn2Left = (this._callingAppId == callingApp.F48) ? 6 : 12;

            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();

            this.SuspendLayout();
            // These colours are overwritten by SetFormTop, which runs right after this method on
            // every code-built screen.
            this.panel1.BackColor = System.Drawing.Color.FromArgb(239, 235, 223);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(dpnwidth, dpnheight);
            this.panel1.Top = dpn1Top;
            this.panel1.Left = dpn1Left;
            this.panel1.TabIndex = 0;
            this.panel2.BackColor = System.Drawing.Color.FromArgb(213, 204, 165);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(dpnwidth, (this._callingAppId == callingApp.F48) ? 48 : 60);
            this.panel2.TabIndex = 1;
            this.panel2.Top = dpn2Top;
            this.panel2.Left = dpn2Left;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.ResumeLayout();
        }
        #endregion Create Form panels

        #region ClearForm
        /// <summary>
        /// Disposes panel1, panel2 and the agreement text box if they exist; disposing a control
        /// also removes it from its parent. Hosted user controls added straight to the form are not
        /// touched here.
        /// </summary>
        public void ClearForm()
        {
            if (panel1 != null)
            {
                panel1.Dispose();
            }
            if (panel2 != null)
            {
                panel2.Dispose();
            }
            if (this.AgreementText != null)
            {
                this.AgreementText.Enabled = false;
                this.AgreementText.Visible = false;
                this.AgreementText.Dispose();
            }
        }
        #endregion Clear Form


        /// <summary>
        /// Runs on every activation, not only the first, so each time the form regains focus the
        /// key screen (4) returns to ELK1, the agreement screen (2) to Cancel, and About (6) to its
        /// close button. Type 5 gets no focus change here.
        /// </summary>
        private void ProductLicensingForm_Activated(object sender, EventArgs e)
        {
            if (this.FT_ == 4)
            {
                this.ELK1.Focus();
            }

            if (this.FT_ == 2)
            {
                this.btSLA1.Focus();
            }

            if (this.FT_ == 7)
            {
                this.Focus();
            }

            if (this.FT_ == 6)
            {
                this.btClose.Focus();
            }
        }



    }
}
