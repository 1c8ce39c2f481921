/*
 * A Windows Forms user control meant as a base class: it stores settable references and strings,
 * offers overridable hooks that do nothing by default, and disposes its own component container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SOLTrackingPlugInLib
{
    public class SOLTrackingPlugIn: UserControl
    {
        private System.Windows.Forms.Form _mainForm;
        private System.ComponentModel.IContainer components;
        private string pw;
        private string _itemTag;
        private string _fileName;
        private string _destination;
        /// <summary>
        /// Starts true, so TPSScreenFormating reads true until a caller sets it.
        /// </summary>
        private bool _tpsScrnFormating = true;
        /// <summary>
        /// Protected so derived controls can set it; outside callers only read it through
        /// DataChanged.
        /// </summary>
        protected bool _dataChanged;

        public SOLTrackingPlugIn()
        {
            InitializeComponent();
        }

        public System.Windows.Forms.Form MainForm
        {
          get { return _mainForm; }
          set { _mainForm = value; }
        }

        public string PW
        {
            get { return pw; }
            set { pw = value; }
        }

        public string ItemTag
        {
            get { return _itemTag; }
            set { _itemTag = value; }
        }

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public bool TPSScreenFormating
        {
            get { return _tpsScrnFormating; }
            set { _tpsScrnFormating = value; }
        }

        public bool DataChanged { get { return _dataChanged; } }

        /// <summary>
        /// By default it reports success without saving anything; derived controls override it to
        /// save their changes.
        /// </summary>
        public virtual bool SaveChanges() { return true; }

        public virtual void LoadThis() { }

        public virtual void MainFormShown() { }

        public virtual void MainformClosing() { }


        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the container; the base cleanup runs either way.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that Dispose later releases and turns on font-based autoscaling.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
