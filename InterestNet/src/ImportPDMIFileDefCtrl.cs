/*
 * Collects the new file's details and a source .pdmi path for an import from a master file. It
 * reuses the inherited file-info form with its save, cancel and date fields hidden. It reports to
 * its owner through two events. enableProcessing is raised with FileName on any edit of the six
 * text fields, and with PDMIPath once a usable .pdmi file is picked. destinationChange is raised
 * when the add-to-current or create-new choice changes. The owner reads Destination and
 * PDMIFilePath, and can toggle the text fields or the path row through two properties.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using TypedDataSets;
using DMICustomMessageBox;
using eFeatures = InterestNet.Features;

namespace InterestNet
{
    public partial class ImportPDMIFileDefCtrl : FileInfoMaintenanceCtrl
    {
        public delegate void EnableProcessingDlgt(FileDefSender sentBy);
        private EnableProcessingDlgt enableProcessingDlgt = null;
        public event EnableProcessingDlgt enableProcessing
        {
            add { enableProcessingDlgt += value; }
            remove { enableProcessingDlgt -= value; }
        }
        private bool _fileFilesEnabled;
        private bool _pdmiPathVisible;
        public delegate void DestinationChangeDlgt();
        private DestinationChangeDlgt destinationChangeDlgt = null;
        public event DestinationChangeDlgt destinationChange
        {
            add { destinationChangeDlgt += value; }
            remove { destinationChangeDlgt -= value; }
        }

        public ImportPDMIFileDefCtrl()
        {
            InitializeComponent();
            btnFileCancel.Visible = false;
            btnFileSave.Visible = false;
            lblTask.Left = 12;
            lblTask.Text = "Import From Master File";
            // The radio handlers are attached here rather than in the designer file, so they
            // already exist when Load checks rbCreateNew.
            rbAddToCurrent.CheckedChanged += rbAddToCurrent_CheckedChanged;
            rbCreateNew.CheckedChanged += rbCreateNew_CheckedChanged;
            txtCreated.Visible = false;
            lblCreated.Visible = false;
            txtModified.Visible = false;
            lblModified.Visible = false;
        }

        public ImportDestination Destination
        {
            get
            {
                // Only a checked add-to-current button gives CurrentFile; if neither button is
                // checked the result is NewFile.
                if (rbAddToCurrent.Checked)
                    return ImportDestination.CurrentFile;
                return ImportDestination.NewFile;
            }
        }
        
        private void rbAddToCurrent_CheckedChanged(object sender, EventArgs e)
        {
            // With no current file path, the choice is pushed back to create-new. Unchecking
            // rbAddToCurrent re-enters this handler through the else branch, and checking
            // rbCreateNew runs its own handler, so destinationChange is still raised even though
            // the choice was refused.
            if ((_IC.CurrentDataFile.FilePath == null) && rbAddToCurrent.Checked)
            {
                rbAddToCurrent.Checked = false;
                rbCreateNew.Checked = true;
                DMIMessageBox.Show(this, "Current file unavailable", "No File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
                destinationChangeDlgt();
        }
        /// <summary>
        /// A normal switch fires CheckedChanged on both buttons, one unchecking and one checking,
        /// so subscribers hear destinationChange from each handler and must tolerate repeats.
        /// </summary>
        private void rbCreateNew_CheckedChanged(object sender, EventArgs e)
        {
            destinationChangeDlgt();
        }

        /// <summary>
        /// Hidden from designer serialization so the designer writes no value for it into
        /// InitializeComponent; the setter enables or disables the six file-info text boxes
        /// together.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool EnableFileFields
        {
            get { return _fileFilesEnabled; }
            set
            {
                _fileFilesEnabled = value;
                txtClientName.Enabled = _fileFilesEnabled;
                txtComments.Enabled = _fileFilesEnabled;
                txtFileName.Enabled = _fileFilesEnabled;
                txtInitials.Enabled = _fileFilesEnabled;
                txtName.Enabled = _fileFilesEnabled;
                txtOffice.Enabled = _fileFilesEnabled;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PDMIPathVisible
        {
            get { return _pdmiPathVisible; }
            set
            {
                _pdmiPathVisible = value;
                lblPdmi.Visible = _pdmiPathVisible;
                txtPDMIfilePath.Visible = _pdmiPathVisible;
                btnFindFile.Visible = _pdmiPathVisible;
            }
        }

        /// <summary>
        /// The box is read-only and filled only by btnFindFile_Click, which stores the path before
        /// its checks run, so this can hold a path that never raised enableProcessing.
        /// </summary>
        public string PDMIFilePath
        {
            get { return txtPDMIfilePath.Text; }
        }

        protected override void FileInfoMaintenanceCtrl_Load(object sender, EventArgs e)
        {
            TabForEnter2.ControlSet(this);
            lblTask.Text = "Import From Master File";
            // The fields are cleared before the TextChanged handlers are attached, so clearing
            // them raises no enableProcessing event.
            txtFileName.Text = "";
            txtClientName.Text = "";
            txtComments.Text = "";
            txtInitials.Text = "";
            txtName.Text = "";
            txtOffice.Text = "";
            dsGeneral.FileInfoDataTable _fIDT = new dsGeneral.FileInfoDataTable();
            // _fIRow is replaced by a detached row from a fresh table, tied to no loaded data.
            _fIRow = _fIDT.NewFileInfoRow();
            txtFileName.TextChanged += new System.EventHandler(CtrlTextChanged);
            txtClientName.TextChanged += new System.EventHandler(CtrlTextChanged);
            txtInitials.TextChanged += new System.EventHandler(CtrlTextChanged);
            txtName.TextChanged += new System.EventHandler(CtrlTextChanged);
            txtOffice.TextChanged += new System.EventHandler(CtrlTextChanged);
            txtComments.TextChanged += new System.EventHandler(CtrlTextChanged);
            // Set last, after the handlers exist, so Load ends by raising destinationChange for
            // the create-new default when it was not already checked.
            rbCreateNew.Checked = true;
        }

        /// <summary>
        /// The empty body means the base class's validating logic does not run for this control.
        /// </summary>
        protected override void FileInfoMaintenanceCtrl_Validating(object sender, CancelEventArgs e)
        {
        }

        protected override void CtrlTextChanged(object sender, System.EventArgs e)
        {
            base.CtrlTextChanged(sender, e);
            // Every text box reports FileDefSender.FileName, whichever one changed.
            enableProcessingDlgt(FileDefSender.FileName);
        }

        private void btnFindFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.Reset();
            openFileDlg.AddExtension = true;  // include .pdmi
            openFileDlg.CheckPathExists = true;
            openFileDlg.CheckFileExists = true;
            openFileDlg.DefaultExt = "PDMI";
            openFileDlg.Filter = "Processed Data File (*.PDMI)|*.PDMI";
            openFileDlg.Title = "Open Processed Data File";
            //  Get the Multi Sites folder and the username to determine if the files were loaded from Multi Sites
            //  Multi Sites, store a local copy of the files from the server on the client's computer in a folder 
            //  the same as the username. Strip off the username folder and replace it with Client so that the files
            //  will automatically be saved in the right folder.
            if (InterestNetSingleton.IntNetAppObj.Instance.Features.Contains((int)eFeatures.DownloadComponents))
            {
                string localPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string userName = Environment.UserDomainName;
                // Every occurrence of "." plus the domain name is removed from the Personal folder
                // path. For example, D:\Docs.CORP with domain CORP gives D:\Docs, and the dialog
                // then opens in D:\Docs\_Client if that folder exists.
                string MSFolder = localPath.Replace("." + userName, "");
                if (Directory.Exists(MSFolder + "\\_Client"))
                    openFileDlg.InitialDirectory = MSFolder + "\\_Client"; 
            }
            DialogResult dlgrslt = openFileDlg.ShowDialog();
            if (dlgrslt == DialogResult.OK)
            {
                txtPDMIfilePath.Text = openFileDlg.FileName;
                // The owner is told only when the path is non-empty, the file exists and its
                // upper-cased extension contains PDMI; for example, report.pdmi gives .PDMI and
                // passes.
                if (txtPDMIfilePath.Text.Length > 0)
                    if (File.Exists(txtPDMIfilePath.Text))
                        if (Path.GetExtension(txtPDMIfilePath.Text).ToUpper().Contains("PDMI"))
                            enableProcessingDlgt(FileDefSender.PDMIPath);
            }
        }

        private void txtFileName_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter is marked handled so later KeyDown processing ignores it; focus moves to
            // _IC.ImportIRSQueryDef only when a file name has been typed, and otherwise the key
            // does nothing.
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                if (txtFileName.Text.Length > 0)
                {
                    _IC.ImportIRSQueryDef.Focus();
                }
            }
        }
    }
}
