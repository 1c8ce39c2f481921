using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TPSPlugInLib
    {
    public class TPSPlugIn : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The flag says whether the new data goes into the current file or a separate one; the
        /// host's handler decides what that means.
        /// </summary>
        public delegate void CreateDMIFile(bool AddToCurrentFile);

        private Form _mainForm;
        private string pw;
        private string _itemTag;
        private string _fileName;
        private string _destination;

        //TPS legal text.
        private TPSData _tpsData;

        //True if the control has changed any data.
        protected bool _dataChanged;

        //True if the document is processing.
        protected bool _processing;

        private System.ComponentModel.IContainer components;

        //True if TPS is to attempt to format the screen text.
        private bool _tpsScrnFormating = true;
        public event CreateDMIFile createDMIFile;

        public TPSPlugIn()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public Form MainForm
        {
            get { return _mainForm; }
            set { _mainForm = value; }
        }

        /// <summary>
        /// This is the password to protect routines and restrict
        /// the user from modifying projects.  The password should
        /// be set by main project.
        /// </summary>
        public string PW
        {
            get { return pw; }
            set { pw = value; }
        }

        /// <summary>
        /// This contains all the fixed strings that might appear on this
        /// form.
        /// </summary>
        public TPSData TPSDataStrings
        {
            get { return _tpsData; }
            set { _tpsData = value; }
        }

        /// <summary>
        /// This is the unique tag of the item displayed in this control.
        /// </summary>
        public string ItemTag
        {
            get { return _itemTag; }
            set { _itemTag = value; }
        }

        /// <summary>
        /// This is the filename of the file to backup to.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        // True if using tps to format the screen
        // text.
        public bool TPSScreenFormating
        {
            get { return _tpsScrnFormating; }
            set { _tpsScrnFormating = value; }
        }

        /// <summary>
        /// Creates a DMI file out of the current file.
        /// </summary>
        /// <param name="AddToCurrentFile"></param>
        public void CreateDMI(bool AddToCurrentFile)
        {
            // The null check keeps the call from throwing when no handler is attached; with no
            // subscriber the request is silently dropped.
            if (createDMIFile != null)
            {
                createDMIFile(AddToCurrentFile);
            }
        }

        /// <summary>
        /// This is set by the routines in this control when the boolean
        /// flag is set to false.  If no data has changed then the main form
        /// will not ask the user if they want to save.  When calling SavedChanges
        /// just set this to false befor you call the function and check the 
        /// DataChanged variable after the call returns.  This variable is 
        /// readonly and may not be set from a client.
        /// </summary>
        public bool DataChanged
        {
            // Only derived controls can change this flag; the host reads it after SaveChanges to
            // decide whether to prompt the user.
            get { return _dataChanged; }
        }

        /// <summary>
        /// Returns true if the document is processing.
        /// </summary>
        public bool Processing
        {
            // Read-only here for the same reason: only the derived control sets _processing.
            get { return _processing; }
        }

        /// <summary>
        /// The base version has nothing to save and reports success. Overrides should return false
        /// only when the save failed, so the caller can keep the document open.
        /// </summary>
        public virtual bool SaveChanges()
        {
            return true;
        }

        //////////////////////////////////////////////////////////////////////
        // This function reloads the control without the need to call the 
        // Load() method.  ie: When a new control is loaded into a control.
        /// <exclude />
        public virtual void LoadControl() { }

        // Called by main form when the TPS report is closing.
        public virtual void TPSReportClosing() { }

        // Called by the main form to allow each control to store their
        // window position.
        public virtual void StoreWindowPos() { }

        // Called by the main form to User's configuration is updated.
        public virtual void UpdateUserConfig()
        {
        }

        /// <summary>
        /// TPSReportClosing runs before the disposing check, so an override is called on both the
        /// Dispose and the finalizer path. An override must not touch managed objects that may
        /// already be gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            TPSReportClosing();
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The base size of 458 by 284 applies until a derived control or the host resizes it.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // TPSPlugIn
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TPSPlugIn";
            this.Size = new System.Drawing.Size(458, 284);
            this.ResumeLayout(false);

        }
    }
}
