using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace InterestRatesPlugInLib
{
    public class InterestRatePlugIn : UserControl
    {
        Form _mainForm;
        string pw;
        string _itemTag;
        string _fileName;
        bool _HostRun;
        protected bool _dataChanged;
        Size _repSize;
        Point _repPoint;
        bool _custIntModified;
        bool _bIntRatesImported;
        bool _irs;
        private IContainer components;

        public InterestRatePlugIn()
        {
            InitializeComponent();
        }

        public Form MainForm
        {
            get
            {
                return _mainForm;

            }
            set
            {
                _mainForm = value;

            }

        }

        public string PW
        {
            get
            {
                return pw;
            }
            set
            {
                pw = value;
            }
        }

        public Size ReportSize
        {
            get
            {
                return _repSize;
            }
            set
            {
                _repSize = value;
            }
        }
        public Point RepPoint
        {
            get
            {
                return _repPoint;
            }
            set
            {
                _repPoint = value;
            }

        }

        public bool CustIntModified
        {
            get
            {
                return _custIntModified;
            }
            set
            {
                _custIntModified = value;
            }
        }

        public bool bIntRatesImported
        {
            get
            {
                return _bIntRatesImported;
            }
            set
            {
                _bIntRatesImported = value;
            }
        }

        public bool IRS
        {
            get
            {
                return _irs;
            }
            set
            {
                _irs = value;
            }
        }
        public String ItemTag
        {
            get
            {
                return _itemTag;
            }
            set
            {
                _itemTag = value;
            }

        }
        public String FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }

        public bool HostRun
        {
            get
            {
                return _HostRun;
            }
            set
            {
                _HostRun = value;
            }

        }

        public bool DataChanged
        {
            get
            {
                return _dataChanged;
            }
        }

        public virtual bool SaveChanges()
        {
            return true;
        }
        public virtual void LoadThis(INObject aSysVars)
        {
        }
        public virtual void MainFormShown()
        {
        }
        public virtual bool MainformClosing()
        {
            return false;
        }

        public virtual void INLoad()
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }


    }
}
