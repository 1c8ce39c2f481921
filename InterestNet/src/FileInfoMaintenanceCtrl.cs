/*
 * Edits the descriptive fields of one data file's info row in Add, Edit or Copy mode and hands the
 * save to whoever subscribes to Process. Mode, FilePath and IC must be set before the Load event,
 * because Load reads them to fill the text boxes from _IC.DMIGeneral.FileInfo (Edit, Copy) or to
 * start a new row (Add). After loading, any text change enables Save, and the Save button's
 * enabled state doubles as the unsaved-changes flag. Saving copies the boxes into the row, raises
 * Process with the mode, and raises Close only when Process returns zero. Validating asks about
 * unsaved changes before the control is left.
 */
using System;
using System.Windows.Forms;
using QUAMERACustomMessageBox;
using TypedDataSets;
using System.IO;
using System.ComponentModel;
using System.Drawing;

namespace InterestNet
{
  #region FileSaveControl
  ///////////////////////////////////////////////////////////////////////////////////////////
  //A File Info control for the creation, update and deletion of File Info lines
  ///////////////////////////////////////////////////////////////////////////////////////////
  public class FileInfoMaintenanceCtrl : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// A Process handler returns zero on success; any other value keeps the control open with Save
    /// re-enabled so the user can retry.
    /// </summary>
    public delegate int ProcessDlgt(object sender, FileMaintMode mode);
    public delegate void CloseDlgt(object sender);
    public delegate void CancelExitDlgt(UserControl ctrl);
    /// <summary>
    /// Backing fields for the three events, invoked directly by the button and Validating handlers,
    /// so Process and Close need a subscriber before the user can click.
    /// </summary>
    private ProcessDlgt Processdlgt;
    private CloseDlgt Closedlgt;
    private CancelExitDlgt Cancelexitdlgt;
    
    //dataset objects
    TypedDataSets.dsGeneral.FileInfoDataTable _fileInfo;
    /// <summary>
    /// The row being edited: the first row of the merged table in Edit and Copy, a row from
    /// NewFileInfoRow in Add.
    /// </summary>
    protected TypedDataSets.dsGeneral.FileInfoRow _fIRow;
    //create/edit mode flag
    FileMaintMode _mode;
    //file path, file name, client name
    string _filePath;
    /// <summary>
    /// Filled by LoadChanges from the text boxes and exposed through the read-only properties
    /// below, so a Process handler can read the entered values.
    /// </summary>
    string _fileName;
    string _clientName;
    string _useInit;
    string _userName;
    string _userOffice;
    string _userComments;   

    /// <summary>
    /// Supplies the source table (DMIGeneral.FileInfo) and the current data file path, both read by
    /// Load in Edit mode.
    /// </summary>
    protected IntNetCtrls _IC;

    private System.ComponentModel.IContainer components;
    public System.Windows.Forms.Panel pnlFile;
    public System.Windows.Forms.Label lblCmt;
    public System.Windows.Forms.Label lblOf;
    public System.Windows.Forms.Label lblN;
    public System.Windows.Forms.Label lblUI;
    public System.Windows.Forms.Label lblClientName;
    public System.Windows.Forms.Label lblFN;
    public System.Windows.Forms.Label lblTask;
    public FileEditTextBox txtComments;
    public FileEditTextBox txtOffice;
    public FileEditTextBox txtName;
    public FileEditTextBox txtInitials;
    public FileEditTextBox txtClientName;
    public FileEditTextBox txtFileName;
    protected System.Windows.Forms.Panel panel1;
    protected System.Windows.Forms.Button btnFileCancel;
    protected System.Windows.Forms.Button btnFileSave;
    protected System.Windows.Forms.TextBox txtCreated;
    protected System.Windows.Forms.Label lblCreated;
    protected System.Windows.Forms.TextBox txtModified;
    protected System.Windows.Forms.Label lblModified;
   
    /// <summary>
    /// Starts at 7; nothing in this class reads it apart from the NVersion property.
    /// </summary>
    int _nVersion = 7;		

    public FileInfoMaintenanceCtrl()
    {
      // This call is required by the Windows Form Designer.
      InitializeComponent();
      // Runs after InitializeComponent because the buttons must already exist; the empty table
      // keeps FileInfo non-null before Load.
      ButtonIconsizer.SizeIcons(this);
      _fileInfo = new TypedDataSets.dsGeneral.FileInfoDataTable();            

      System.Windows.Forms.ToolTip tip = new ToolTip();
      tip.SetToolTip(btnFileCancel, "Cancel");
      tip.SetToolTip(btnFileSave, "Save");
    }
    //allow the specification of whether this is an add, edit or copy task
    public FileMaintMode Mode
    {
      get { return _mode; }
      set 
      {
        this._mode = value;
        // Values other than these three leave the designer text "Add/Edit/Copy" in place.
        if(_mode == FileMaintMode.Add) 
          lblTask.Text = "Add File";
        if(_mode == FileMaintMode.Edit) 
          lblTask.Text = "Edit File";
        if(_mode == FileMaintMode.Copy)
          lblTask.Text = "Copy File";
      }
    }        
    //the path of the data file
    public string FilePath   
    { 
      get{ return _filePath;}
      set{ _filePath = value;}
    }  
    public int NVersion   
    { 
      get{ return _nVersion;}
      set{ _nVersion = value;}
    }      	
    //the object stores a ref to the main control as a central location
    // for application access
    public IntNetCtrls IC   
    { 
      get{ return _IC;}
      set{ _IC = value;}
    }  

    #region properties
    public string FileName
    {
      get { return _fileName; }
    }
    public string ClienName
    {
      get { return _clientName; }
    }
    public string UserInit
    {
      get { return _useInit; }
    }
    public string UserName
    {
      get { return _userName; }
    }
    public string UserOffice
    {
      get { return _userOffice; }
    }
    public string UserComments
    {
      get { return _userComments; }
    }
    public TypedDataSets.dsGeneral.FileInfoDataTable FileInfo
    {
      get { return _fileInfo; }
      set { _fileInfo = value; }
    }
    #endregion

    #region events and event response methods
    /// <summary>
    /// The add accessor retries until the swap succeeds: it combines the handler into the value it
    /// last read and stores the result only if the field still holds that value, so two concurrent
    /// adds cannot drop one another's handler.
    /// </summary>
    public event ProcessDlgt Process
    {
      add
      {
        ProcessDlgt current = this.Processdlgt;
        ProcessDlgt prev;
        do
        {
          prev = current;
          ProcessDlgt comb = (ProcessDlgt)(Delegate.Combine(prev, value));
          current = System.Threading.Interlocked.CompareExchange(ref this.Processdlgt, comb, prev);
        } while (current != prev);
      }
      remove { this.Processdlgt -= value; }
    }
    public event CloseDlgt Close
    {
      add
      {
        CloseDlgt current = this.Closedlgt;
        CloseDlgt prev;
        do
        {
          prev = current;
          CloseDlgt comb = (CloseDlgt)(Delegate.Combine(prev, value));
          current = System.Threading.Interlocked.CompareExchange(
            ref this.Closedlgt, comb, prev);
        } while (current != prev);
      }
      remove { this.Closedlgt -= value; }
    }
    public event CancelExitDlgt CancelExit
    {
      add
      {
        CancelExitDlgt current = this.Cancelexitdlgt;
        CancelExitDlgt prev;
        do
        {
          prev = current;
          CancelExitDlgt comb = (CancelExitDlgt)
            (Delegate.Combine(prev, value));
          current = System.Threading.Interlocked.CompareExchange(
            ref this.Cancelexitdlgt, comb, prev);
        } while (current != prev);
      }
      remove { this.Cancelexitdlgt -= value; }
    }
    #endregion

    protected virtual void FileInfoMaintenanceCtrl_Load(object sender, System.EventArgs e)
    {
      TabForEnter2.ControlSet(this);

      // Save starts disabled in Edit so that only a real change enables it; indexing [0] needs at
      // least one row in DMIGeneral.FileInfo after the merge.
      if(_mode == FileMaintMode.Edit)
      {
        this.btnFileSave.Enabled = false;
        this._fileInfo.Merge(_IC.DMIGeneral.FileInfo);
        _fIRow = _fileInfo[0];            
        //load input fields with current data
        txtFileName.Text = _fIRow.FileName;
        txtClientName.Text = _fIRow.ClientName;
        txtInitials.Text = _fIRow.UserInit;
        txtName.Text = _fIRow.UserName;
        txtOffice.Text = _fIRow.UserOffice;
        txtComments.Text = _fIRow.UserComments;
        txtCreated.Text = DataUtil.IntDateToDateTime(_fIRow.CreationDT).
          ToShortDateString();
        // The modified date comes from the file system's last write time of the current data file,
        // not from the row.
        txtModified.Text = File.GetLastWriteTime(_IC.CurrentDataFile.FilePath).ToShortDateString();

        // The file name is read-only in Edit, so an existing file keeps its name.
        txtFileName.ReadOnly = true;
        txtClientName.Focus();        
      }
      else if (_mode == FileMaintMode.Copy)
      {
        // Save is enabled at once so a copy can be saved without any edit; the created date shows
        // today and the modified date is hidden.
        this.btnFileSave.Enabled = true;
        //set the filename to the file path split
        _fileName = Path.GetFileNameWithoutExtension(_filePath);
        this._fileInfo.Merge(_IC.DMIGeneral.FileInfo);
        this._fIRow = this._fileInfo[0];    
        //load input fields with current data
        this.txtFileName.Text = this._fIRow.FileName;
        this.txtClientName.Text = this._fIRow.ClientName;
        this.txtInitials.Text = this._fIRow.UserInit;
        this.txtName.Text = this._fIRow.UserName;
        this.txtOffice.Text = this._fIRow.UserOffice;
        this.txtComments.Text = this._fIRow.UserComments;
        this.txtCreated.Text = DateTime.Now.ToShortDateString();
        lblModified.Visible = false;
        txtModified.Visible = false;        
      }
      else if(_mode == FileMaintMode.Add)
      {
        this.btnFileSave.Enabled = true;
        //set the filename to the file path split
        _fileName = Path.GetFileNameWithoutExtension(_filePath);
        // Add discards any table set through FileInfo and starts a fresh table and row.
        this._fileInfo = new TypedDataSets.dsGeneral.FileInfoDataTable();
        this._fIRow = this._fileInfo.NewFileInfoRow();

        this.txtCreated.Text = DateTime.Now.ToShortDateString();
        lblModified.Visible = false;
        txtModified.Visible = false;        
      }
      //if any input field is changed, enable the save button
      txtFileName.TextChanged += new System.EventHandler(this.CtrlTextChanged);
      txtClientName.TextChanged += new System.EventHandler(this.CtrlTextChanged);
      txtInitials.TextChanged += new System.EventHandler(this.CtrlTextChanged);
      txtName.TextChanged += new System.EventHandler(this.CtrlTextChanged);
      txtOffice.TextChanged += new System.EventHandler(this.CtrlTextChanged);
      txtComments.TextChanged += new System.EventHandler(this.CtrlTextChanged);
    }
    //load the form with changed data, change the appropriate information area to-dirty
    public void LoadChanges()
    {
      _fileName = txtFileName.Text;
      // An empty report header falls back to the file name. Upper-casing comes first, so any
      // casing of the extension is stripped, e.g. "smith.dmi" gives "SMITH".
      if(this.txtClientName.Text == "")
        _clientName = this.txtFileName.Text.ToUpper().
          Replace(".DMI", "");
      else
        _clientName = this.txtClientName.Text;
      _useInit = this.txtInitials.Text;
      _userName = this.txtName.Text;
      _userOffice = this.txtOffice.Text;
      _userComments = this.txtComments.Text;
      // Each column is written only when its current value differs from the entered one.
      if(!this._fIRow.FileName.Equals(_fileName))
        this._fIRow.FileName = _fileName;
      if(!this._fIRow.ClientName.Equals(_clientName))
        this._fIRow.ClientName = _clientName;
      if(!this._fIRow.UserInit.Equals(_useInit))
        this._fIRow.UserInit = _useInit;
      if(!this._fIRow.UserName.Equals(_userName))
        this._fIRow.UserName = _userName;
      if(!this._fIRow.UserOffice.Equals(_userOffice))
        this._fIRow.UserOffice = _userOffice;
      if(!this._fIRow.UserComments.Equals(_userComments))
        this._fIRow.UserComments = _userComments;
    }
    /// <summary>
    /// Virtual so a derived control can react to edits as well; enabling Save is what Validating
    /// reads as unsaved changes.
    /// </summary>
    protected virtual void CtrlTextChanged(object sender, System.EventArgs e)
    {
      this.btnFileSave.Enabled = true;
    }  
    private void btnFileCancel_Click(object sender, System.EventArgs e)
    {
      // Closes without copying anything into the row.
      Closedlgt(this);      
    }

    private void btnFileSave_Click(object sender, System.EventArgs e)
    {
      //load all form changes      
      LoadChanges();
      // _fileName was just set by LoadChanges from the file name box, so an empty box shows the
      // message and nothing is saved.
      if(_fileName.Length > 0)
      {
        // Save is disabled while Process runs so a second click cannot start another save;
        // NoServer is set only for the duration of the call.
        btnFileSave.Enabled = false;
        SplashCallBack.NoServer = true;
        int result = Processdlgt(this, _mode);
        SplashCallBack.NoServer = false;
        //processdlgt will return a non-zero on an error
        if(result != 0)
        {
          this.btnFileSave.Enabled = true;
          return;
        }
        // Close is raised only after Process reports success.
        Closedlgt(this);
      }
      else
      {
        QUAMERAMessageBox.Show(this, 
          "Please specify a file name", "Missing Filename" ,MessageBoxButtons.OK, 
          MessageBoxIcon.Information);      
        txtFileName.Focus();
      }
    }
    protected virtual void FileInfoMaintenanceCtrl_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      FileInfoMaintenanceCtrl fimctrl = (FileInfoMaintenanceCtrl)sender;
      // With Save enabled there are unsaved edits. Cancel raises CancelExit and sets e.Cancel so
      // focus stays here; Yes runs the normal save, which closes only if Process succeeds; No
      // raises Close and drops the edits.
      if (btnFileSave.Enabled)
      {
        DialogResult response = 
          MessageBox.Show("Changes have been made to this file's information. Save?",
          "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        if(response == DialogResult.Cancel)
        {
          this.Cancelexitdlgt(fimctrl);          
          e.Cancel = true;
          fimctrl.Focus();
          return;
        }
        else if(response == DialogResult.Yes)
        {
          this.btnFileSave_Click(sender, e);
          return;
        }
        Closedlgt(this);
      }
      else
        Closedlgt(this);
    }

    private void txtFileName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
      // Character code 22 is let through unfiltered; every other key goes to illegalchar, and a
      // true result marks the key handled, so the text box does not insert it.
      if(e.KeyChar == 22)
      {
        return;
      }

      bool handled;
      handled = InterestNetSingleton.IntNetAppObj.Instance.illegalchar(e.KeyChar);
      Console.WriteLine("Handled = " + (handled? "Yes":"No") + " char is "
        + Convert.ToInt32(e.KeyChar));
      e.Handled = handled;
    }

    #region dispose and components
    /// <summary>
    /// Disposes the designer's component container before the base control cleans up.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.pnlFile = new System.Windows.Forms.Panel();
      this.txtModified = new System.Windows.Forms.TextBox();
      this.lblModified = new System.Windows.Forms.Label();
      this.txtCreated = new System.Windows.Forms.TextBox();
      this.lblCreated = new System.Windows.Forms.Label();
      this.lblCmt = new System.Windows.Forms.Label();
      this.lblOf = new System.Windows.Forms.Label();
      this.lblN = new System.Windows.Forms.Label();
      this.lblUI = new System.Windows.Forms.Label();
      this.lblClientName = new System.Windows.Forms.Label();
      this.lblFN = new System.Windows.Forms.Label();
      this.txtComments = new FileEditTextBox();
      this.txtOffice = new FileEditTextBox();
      this.txtName = new FileEditTextBox();
      this.txtInitials = new FileEditTextBox();
      this.txtClientName = new FileEditTextBox();
      this.txtFileName = new FileEditTextBox();
      this.lblTask = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.btnFileCancel = new System.Windows.Forms.Button();
      this.btnFileSave = new System.Windows.Forms.Button();
      this.pnlFile.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnlFile
      // 
      this.pnlFile.BackColor = System.Drawing.SystemColors.Control;
      this.pnlFile.Controls.Add(this.txtModified);
      this.pnlFile.Controls.Add(this.lblModified);
      this.pnlFile.Controls.Add(this.txtCreated);
      this.pnlFile.Controls.Add(this.lblCreated);
      this.pnlFile.Controls.Add(this.lblCmt);
      this.pnlFile.Controls.Add(this.lblOf);
      this.pnlFile.Controls.Add(this.lblN);
      this.pnlFile.Controls.Add(this.lblUI);
      this.pnlFile.Controls.Add(this.lblClientName);
      this.pnlFile.Controls.Add(this.lblFN);
      this.pnlFile.Controls.Add(this.txtComments);
      this.pnlFile.Controls.Add(this.txtOffice);
      this.pnlFile.Controls.Add(this.txtName);
      this.pnlFile.Controls.Add(this.txtInitials);
      this.pnlFile.Controls.Add(this.txtClientName);
      this.pnlFile.Controls.Add(this.txtFileName);
      this.pnlFile.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlFile.Location = new System.Drawing.Point(0, 37);
      this.pnlFile.Name = "pnlFile";
      this.pnlFile.Size = new System.Drawing.Size(623, 301);
      this.pnlFile.TabIndex = 1;
      // 
      // txtModified
      // 
      this.txtModified.Location = new System.Drawing.Point(294, 44);
      this.txtModified.Name = "txtModified";
      this.txtModified.ReadOnly = true;
      this.txtModified.Size = new System.Drawing.Size(75, 20);
      this.txtModified.TabIndex = 16;
      // 
      // lblModified
      // 
      this.lblModified.AutoSize = true;
      this.lblModified.Location = new System.Drawing.Point(216, 48);
      this.lblModified.Name = "lblModified";
      this.lblModified.Size = new System.Drawing.Size(73, 13);
      this.lblModified.TabIndex = 15;
      this.lblModified.Text = "Modified Date";
      // 
      // txtCreated
      // 
      this.txtCreated.Location = new System.Drawing.Point(106, 45);
      this.txtCreated.Name = "txtCreated";
      this.txtCreated.ReadOnly = true;
      this.txtCreated.Size = new System.Drawing.Size(75, 20);
      this.txtCreated.TabIndex = 14;
      // 
      // lblCreated
      // 
      this.lblCreated.AutoSize = true;
      this.lblCreated.Location = new System.Drawing.Point(25, 47);
      this.lblCreated.Name = "lblCreated";
      this.lblCreated.Size = new System.Drawing.Size(72, 13);
      this.lblCreated.TabIndex = 13;
      this.lblCreated.Text = "Creation Date";
      this.lblCreated.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // lblCmt
      // 
      this.lblCmt.AutoSize = true;
      this.lblCmt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblCmt.Location = new System.Drawing.Point(41, 196);
      this.lblCmt.Name = "lblCmt";
      this.lblCmt.Size = new System.Drawing.Size(56, 13);
      this.lblCmt.TabIndex = 12;
      this.lblCmt.Text = "Comments";
      this.lblCmt.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // lblOf
      // 
      this.lblOf.AutoSize = true;
      this.lblOf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblOf.Location = new System.Drawing.Point(62, 167);
      this.lblOf.Name = "lblOf";
      this.lblOf.Size = new System.Drawing.Size(35, 13);
      this.lblOf.TabIndex = 11;
      this.lblOf.Text = "Office";
      this.lblOf.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // lblN
      // 
      this.lblN.AutoSize = true;
      this.lblN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblN.Location = new System.Drawing.Point(62, 136);
      this.lblN.Name = "lblN";
      this.lblN.Size = new System.Drawing.Size(35, 13);
      this.lblN.TabIndex = 10;
      this.lblN.Text = "Name";
      this.lblN.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // lblUI
      // 
      this.lblUI.AutoSize = true;
      this.lblUI.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblUI.Location = new System.Drawing.Point(36, 106);
      this.lblUI.Name = "lblUI";
      this.lblUI.Size = new System.Drawing.Size(61, 13);
      this.lblUI.TabIndex = 9;
      this.lblUI.Text = "User Initials";
      this.lblUI.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // lblClientName
      // 
      this.lblClientName.AutoSize = true;
      this.lblClientName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblClientName.Location = new System.Drawing.Point(20, 75);
      this.lblClientName.Name = "lblClientName";
      this.lblClientName.Size = new System.Drawing.Size(77, 13);
      this.lblClientName.TabIndex = 8;
      this.lblClientName.Text = "Report Header";
      this.lblClientName.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // lblFN
      // 
      this.lblFN.AutoSize = true;
      this.lblFN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblFN.Location = new System.Drawing.Point(43, 21);
      this.lblFN.Name = "lblFN";
      this.lblFN.Size = new System.Drawing.Size(54, 13);
      this.lblFN.TabIndex = 7;
      this.lblFN.Text = "File Name";
      this.lblFN.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // txtComments
      // 
      this.txtComments.Location = new System.Drawing.Point(105, 193);
      this.txtComments.MaxLength = 250;
      this.txtComments.Multiline = true;
      this.txtComments.Name = "txtComments";
      this.txtComments.Size = new System.Drawing.Size(437, 86);
      this.txtComments.TabIndex = 5;
      // 
      // txtOffice
      // 
      this.txtOffice.Location = new System.Drawing.Point(105, 164);
      this.txtOffice.MaxLength = 30;
      this.txtOffice.Name = "txtOffice";
      this.txtOffice.Size = new System.Drawing.Size(200, 20);
      this.txtOffice.TabIndex = 4;
      // 
      // txtName
      // 
      this.txtName.Location = new System.Drawing.Point(106, 133);
      this.txtName.MaxLength = 50;
      this.txtName.Name = "txtName";
      this.txtName.Size = new System.Drawing.Size(437, 20);
      this.txtName.TabIndex = 3;
      // 
      // txtInitials
      // 
      this.txtInitials.Location = new System.Drawing.Point(106, 103);
      this.txtInitials.MaxLength = 4;
      this.txtInitials.Name = "txtInitials";
      this.txtInitials.Size = new System.Drawing.Size(75, 20);
      this.txtInitials.TabIndex = 2;
      // 
      // txtClientName
      // 
      this.txtClientName.Location = new System.Drawing.Point(106, 72);
      this.txtClientName.MaxLength = 50;
      this.txtClientName.Name = "txtClientName";
      this.txtClientName.Size = new System.Drawing.Size(437, 20);
      this.txtClientName.TabIndex = 1;
      // 
      // txtFileName
      // 
      this.txtFileName.Location = new System.Drawing.Point(106, 18);
      this.txtFileName.MaxLength = 50;
      this.txtFileName.Name = "txtFileName";
      this.txtFileName.Size = new System.Drawing.Size(437, 20);
      this.txtFileName.TabIndex = 0;
      this.txtFileName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFileName_KeyPress);
      // 
      // lblTask
      // 
      this.lblTask.AutoSize = true;
      this.lblTask.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblTask.Location = new System.Drawing.Point(75, 10);
      this.lblTask.Name = "lblTask";
      this.lblTask.Size = new System.Drawing.Size(91, 13);
      this.lblTask.TabIndex = 6;
      this.lblTask.Text = "Add/Edit/Copy";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.btnFileCancel);
      this.panel1.Controls.Add(this.btnFileSave);
      this.panel1.Controls.Add(this.lblTask);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(623, 37);
      this.panel1.TabIndex = 2;
      // 
      // btnFileCancel
      // 
      this.btnFileCancel.Image = global::InterestNet.Properties.Resources.CancelSave;
      this.btnFileCancel.Location = new System.Drawing.Point(31, 3);
      this.btnFileCancel.Name = "btnFileCancel";
      this.btnFileCancel.Size = new System.Drawing.Size(26, 26);
      this.btnFileCancel.TabIndex = 23;
      this.btnFileCancel.UseVisualStyleBackColor = true;
      this.btnFileCancel.Click += new System.EventHandler(this.btnFileCancel_Click);
      // 
      // btnFileSave
      // 
      this.btnFileSave.Image = global::InterestNet.Properties.Resources.SaveBlue;
      this.btnFileSave.Location = new System.Drawing.Point(4, 3);
      this.btnFileSave.Name = "btnFileSave";
      this.btnFileSave.Size = new System.Drawing.Size(26, 26);
      this.btnFileSave.TabIndex = 22;
      this.btnFileSave.UseVisualStyleBackColor = true;
      this.btnFileSave.Click += new System.EventHandler(this.btnFileSave_Click);
      // 
      // FileInfoMaintenanceCtrl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.Controls.Add(this.pnlFile);
      this.Controls.Add(this.panel1);
      this.Name = "FileInfoMaintenanceCtrl";
      this.Size = new System.Drawing.Size(623, 338);
      this.Load += new System.EventHandler(this.FileInfoMaintenanceCtrl_Load);
      this.Validating += new System.ComponentModel.CancelEventHandler(this.FileInfoMaintenanceCtrl_Validating);
      this.pnlFile.ResumeLayout(false);
      this.pnlFile.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion
  }  
  #endregion
}
