/*
 * Opens a DMI data file, converting it first when the data layer reports -2 on open and conversion
 * is allowed, and loads each section into temporary typed DataSets before handing copies to the
 * shared IntNetCtrls object. ProcessOpen drives the whole flow: open the batch, turn a numeric
 * FileInfo release value into text, load sections in a fixed order, run a DataConverter pass after
 * each group, stamp the file version, close the batch, then replace the controls' datasets and
 * register the file's identifier in the local file store. A failure stops the run and leaves a
 * stage-specific negative value in ErrorCode. This object owns the temporary sets and frees them
 * in Dispose, which is why the controls receive Copy() results.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using TypedDataSets;

namespace InterestNet
{
  /// <summary>
  /// Callers set ConvertVertical if needed, call ProcessOpen once, read ErrorCode and
  /// FileConverted, and then dispose the object.
  /// </summary>
  public sealed class OpenDMIFile : IDisposable
  {
    private bool disposed = false;

    /// <summary>
    /// Receives the loaded datasets at the end of ProcessOpen; its main form's bounds also position
    /// the progress window.
    /// </summary>
    public IntNetCtrls _IC;
    private string _FileName;
    /// <summary>
    /// Zero means success. Other values are a data-layer or converter result shifted by a stage
    /// offset: the raw value for the first open, -1000 for conversion, -1500 for the reopen, -2000
    /// for DataConverter, -3000 for closing, -4000 for the identifier save, -5000 for the local
    /// store, and -10000 to -22000 for the section loads. -10003 and -9978 are fixed codes.
    /// </summary>
    public int ErrorCode = 0;

    /// <summary>
    /// Working sets filled from the file. They belong to this object and are freed in Dispose; only
    /// copies of them reach _IC.
    /// </summary>
    private dsGeneral _TmpGeneral;
    private dsModule _TmpModule;
    private dsPenEstPayCorp _TmpPenEstPayCorp;
    private dsPenEstPayInd _TmpPenEstPayInd;
    private dsPenFraud _TmpPenFraud;
    private dsPenFTD _TmpPenFTD;
    private dsPenFTFP _TmpPenFTFP;
    private dsProc _TmpProc;
    private dsQuickCalc _TmpQuickCalc;
    private dsAcctAnal _TmpAcctAnal;
    private CustInt _TmpCustInt;

    /// <summary>
    /// Must be true before ProcessOpen for a file that needs conversion; otherwise the open stops
    /// with the -2 result in ErrorCode.
    /// </summary>
    private bool _convertVertical;
    /// <summary>
    /// Set only after the file has been converted and then reopened without error.
    /// </summary>
    private bool _fileConverted;
    /// <summary>
    /// Created inside ProcessOpen, so it stays null when that method never ran; Dispose checks for
    /// that.
    /// </summary>
    private CalcStatus CS;

    private const string prepMsg = "Converting v6.x DMI file....Please Wait";

    /// <summary>
    /// Only allocates empty typed sets; nothing is read from the file until ProcessOpen.
    /// </summary>
    public OpenDMIFile(IntNetCtrls objIC, string sFileName)
    {
      _IC = objIC;
      _FileName = sFileName;
      _TmpGeneral = new dsGeneral();
      _TmpModule = new dsModule();
      _TmpPenEstPayCorp = new dsPenEstPayCorp();
      _TmpPenEstPayInd = new dsPenEstPayInd();
      _TmpPenFraud = new dsPenFraud();
      _TmpPenFTD = new dsPenFTD();
      _TmpPenFTFP = new dsPenFTFP();
      _TmpProc = new dsProc();
      _TmpQuickCalc = new dsQuickCalc();
      _TmpAcctAnal = new dsAcctAnal();
      _TmpCustInt = new CustInt();
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The finalizer passes false, and then only the flag is set, because the managed sets may
    /// already have been finalized. The flag makes repeated calls harmless.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (!this.disposed)
      {
        if (disposing)
        {
          _TmpGeneral.Dispose();
          _TmpModule.Dispose();
          _TmpPenEstPayCorp.Dispose();
          _TmpPenEstPayInd.Dispose();
          _TmpPenFraud.Dispose();
          _TmpPenFTD.Dispose();
          _TmpPenFTFP.Dispose();
          _TmpProc.Dispose();
          _TmpQuickCalc.Dispose();
          _TmpAcctAnal.Dispose();
          _TmpCustInt.Dispose();

          if (CS != null)
          {
            CS.Dispose();
          }
        }
        this.disposed = true;
      }
    }

    ~OpenDMIFile()
    {
      Dispose(false);
    }

    public bool ConvertVertical
    {
      get { return _convertVertical; }
      set { _convertVertical = value; }
    }

    public bool FileConverted
    {
      get { return _fileConverted; }
    }

    /// <summary>
    /// Returns nothing. The outcome is in ErrorCode, and the method returns at the first failing
    /// stage. Sections load in a fixed order because later DataConverter passes reuse _TmpGeneral
    /// and _TmpModule, and the file version read in the first pass decides how the penalty sections
    /// are loaded.
    /// </summary>
    public void ProcessOpen()
    {
      int iRetValue, Cnt;

      _fileConverted = false;

      // The progress callback PCD goes to the file converter and is also used here to report the
      // later stages.
      CS = new CalcStatus(_IC.MainFrm.Top, _IC.MainFrm.Left, _IC.MainFrm.Height, _IC.MainFrm.Width); 
      ComputationCSharpToC.ProgressCallbackDelegate PCD = CS.ReportProgressEventHandler;

      // The batch must be writable, because FileInfo may be altered and saved and the file version
      // is updated before closing.
      DataVdb.vdbDataLayer.ReadOnly = false;

      iRetValue = DataVdb.vdbDataLayer.OpenVDBBatch(_FileName);
      if (iRetValue != 0)
      {
        // Only a -2 result, while the application's NVersion is non-zero, can lead to conversion;
        // any other failure ends the open with the raw code.
        if (!(iRetValue == -2 && 
            InterestNetSingleton.IntNetAppObj.Instance.NVersion != 0))
        {
          ErrorCode = iRetValue;
          return;
        }
        else
        {
          if (!_convertVertical)
          {
            ErrorCode = iRetValue;
            return;
          }
        }

        CS.Show();
        CS.launchPrepScreen(prepMsg, true);

        using (LoadFendeNex lvf = new LoadFendeNex(_FileName))
        {
          lvf.IC = _IC;
          // The converter rewrites the file named by _FileName and reports through PCD; a non-zero
          // result is shifted by -1000.
          iRetValue = lvf.ConvertFile(PCD);
          if (iRetValue != 0)
          {
            ErrorCode = iRetValue - 1000;
            return;
          }
        }

        PCD("", 0, 0, 0, 0, 110, 100, "");

        // The converted file is opened again so that the loads below read the new format.
        iRetValue = DataVdb.vdbDataLayer.OpenVDBBatch(_FileName);
        if (iRetValue != 0)
        {
          ErrorCode = iRetValue - 1500;
          return;
        }

        _fileConverted = true;
      }

      {
        using (dsGeneral dSGeneral = new dsGeneral())
        {
          // FileInfo is read first into a scratch set, so its nRelease column type can be checked
          // before the typed load.
          iRetValue = DataVdb.vdbDataLayer.LoadVDBtoDS(dSGeneral, _FileName, "FileInfo");
          if (iRetValue != 0)
          {
            DataVdb.vdbDataLayer.CloseVDBBatch();
            ErrorCode = iRetValue - 10000;
            return;
          }

          if (dSGeneral.Tables.Count == 0)
          {
            DataVdb.vdbDataLayer.CloseVDBBatch();
            ErrorCode = -10003;
            return;
          }
          else
          {
            // When nRelease is stored as a double, the first row is kept in _TmpGeneral with
            // nRelease turned into a padded string, and the column is then changed to text.
            if (dSGeneral.Tables["FileInfo"].Columns["nRelease"].DataType.ToString() == "System.Double")
            {
              DataRow mDataRow = dSGeneral.Tables["FileInfo"].Rows[0];
              dsGeneral.FileInfoRow FIR = _TmpGeneral.FileInfo.NewFileInfoRow();
              FIR.nVersion = (int)mDataRow["nVersion"];
              string sTemp = mDataRow["nRelease"].ToString();
              // For example, 7 becomes "7.0000", and 7.1 (three characters) becomes "7.1000".
              if (sTemp.Length == 1)
              {
                FIR.nRelease = sTemp + ".0000";
              }
              else
              {
                if (sTemp.Length > 1 && sTemp.Length == 3)
                {
                  FIR.nRelease = sTemp + "000";
                }
                else
                {
                  if (sTemp.Length > 3)
                  {
                    // For example, "7.12" keeps "7.1" and left-pads the rest, "2", to "002", which
                    // gives "7.1002".
                    FIR.nRelease = (sTemp.Substring(0, 3)) + sTemp.Substring(3).PadLeft(3, '0');
                  }
                }
              }
              FIR.FileType = (int)mDataRow["FileType"];
              FIR.CreationDT = (int)mDataRow["CreationDT"];
              FIR.ModCount = (int)mDataRow["ModCount"];
              FIR.ModSource = (int)mDataRow["ModSource"];
              FIR.ClientName = mDataRow["ClientName"].ToString();
              FIR.UserInit = mDataRow["UserInit"].ToString();
              FIR.UserName = mDataRow["UserName"].ToString();
              FIR.UserOffice = mDataRow["UserOffice"].ToString();
              FIR.UserComments = mDataRow["UserComments"].ToString();
              FIR.RunToNet = (int)mDataRow["RunToNet"];
              FIR.RunToMod = (int)mDataRow["RunToMod"];
              FIR.Identifier = (int)mDataRow["Identifier"];
              FIR.LastUser = mDataRow["LastUser"].ToString();
              FIR.FileName = mDataRow["FileName"].ToString();
              FIR.PSecW = mDataRow["PSecW"].ToString();
              // Older files may lack this column, so it is copied only when present.
              if (dSGeneral.Tables["FileInfo"].Columns.Contains("EasyInterestFile"))
              {
                FIR.EasyInterestFile = (int)mDataRow["EasyInterestFile"];
              }
              _TmpGeneral.FileInfo.AddFileInfoRow(FIR);

              // The table is emptied and the column retyped after the row was captured above, so
              // the saved row is the only copy of the original values.
              string sStmt = "truncate table fileInfo;\r\n\r\n                ALTER TABLE [FileInfo] ALTER COLUMN [nRelease] VARCHAR(10)  NOT NULL ENCRYPTED;";

              Cnt = DataVdb.vdbDataLayer.AddPKtoTable(_FileName, sStmt, true);
              if (Cnt != 0)
              {
                DataVdb.vdbDataLayer.CloseVDBBatch();
                ErrorCode = Cnt - 10000;
                return;
              }

              // The same set is passed as both the changes and the original, and only the FileInfo
              // table is written, putting the captured row back under the new column type.
              if (_TmpGeneral.GetChanges() != null)
              {
                DataSet dsChanges = _TmpGeneral;
                DataSet dsOriginal = _TmpGeneral;
                Cnt = DataVdb.vdbDataLayer.SaveDataChanges(_FileName, ref dsChanges, ref dsOriginal, "FileInfo");
                if (Cnt != 0)
                {
                  DataVdb.vdbDataLayer.CloseVDBBatch();
                  ErrorCode = Cnt - 10000;
                  return;
                }
              }
            }
            // A file with a non-zero nVersion is refused, code -9978, when the application's
            // NVersion is zero. The check reads the scratch row, not _TmpGeneral.
            if (InterestNetSingleton.IntNetAppObj.Instance.NVersion == 0 && (int)dSGeneral.Tables["FileInfo"].Rows[0]["nVersion"] > 0)
            {
              ErrorCode = -9978;
              iRetValue = DataVdb.vdbDataLayer.CloseVDBBatch();
              return;
            }
          }
        }

        // Fills every table that dsGeneral defines. The DataConverter passes below all read this
        // set.
        iRetValue = LoadDataSet(_TmpGeneral, _FileName);
        if (iRetValue != 0)
        {
          DataVdb.vdbDataLayer.CloseVDBBatch();
          ErrorCode = iRetValue - 10000;
          return;
        }

        using (DataConverter DC = new DataConverter(_FileName, _IC))
        {
          DC.LoadDataSet(_TmpGeneral);
          iRetValue = DC.ConvertData();
          // Cnt now holds the file version reported by the converter. It decides, further down,
          // whether the penalty sections load into an untyped set.
          Cnt = DC.FileVersion;
          if (iRetValue != 0)
          {
            ErrorCode = iRetValue - 2000;
            iRetValue = DataVdb.vdbDataLayer.CloseVDBBatch();
            return;
          }
        }
      }

      {
        iRetValue = LoadDataSet(_TmpCustInt, _FileName);
        if (iRetValue != 0)
        {
          DataVdb.vdbDataLayer.CloseVDBBatch();
          ErrorCode = iRetValue - 22000;
          return;
        }

        iRetValue = LoadDataSet(_TmpModule, _FileName);
        if (iRetValue != 0)
        {
          DataVdb.vdbDataLayer.CloseVDBBatch();
          ErrorCode = iRetValue - 11000;
          return;
        }

        // Second pass: the converter sees the general, CustInt and module data together.
        using (DataConverter DC = new DataConverter(_FileName, _IC))
        {
          DC.LoadDataSet(_TmpGeneral);
          DC.LoadDataSet(_TmpCustInt);
          DC.LoadDataSet(_TmpModule);
          iRetValue = DC.ConvertData();
          if (iRetValue != 0)
          {
            ErrorCode = iRetValue - 2000;
            iRetValue = DataVdb.vdbDataLayer.CloseVDBBatch();
            return;
          }
        }
      }

      {
        DataSet _TmpPenFTD2 = new DataSet("tempDS");
        // For file versions below 7000001, an untyped set is built with only the typed set's table
        // names and no columns, and the file is read into it. The typed set stays empty and both
        // go to the converter. At 7000001 or later, the temporary set has no tables and the typed
        // set is loaded directly.
        if (Cnt < 7000001)
        {
          for (int tCnt = 0; tCnt < _TmpPenFTD.Tables.Count; tCnt++)
          {
            _TmpPenFTD2.Tables.Add(_TmpPenFTD.Tables[tCnt].TableName);
          }
        }

        iRetValue = LoadDataSet((Cnt < 7000001 ? _TmpPenFTD2 : _TmpPenFTD), _FileName);
        if (iRetValue != 0)
        {
          DataVdb.vdbDataLayer.CloseVDBBatch();
          ErrorCode = iRetValue - 12000;
          return;
        }

        // The converter gets the general data, the typed set and the untyped set, whichever of the
        // two was actually filled.
        using (DataConverter DC = new DataConverter(_FileName, _IC))
        {
          DC.LoadDataSet(_TmpGeneral);
          DC.LoadDataSet(_TmpPenFTD);
          DC.LoadDataSet(_TmpPenFTD2);
          iRetValue = DC.ConvertData();
          if (iRetValue != 0)
          {
            ErrorCode = iRetValue - 2000;
            iRetValue = DataVdb.vdbDataLayer.CloseVDBBatch();
            return;
          }
        }
        // The untyped set is needed only for this converter pass.
        _TmpPenFTD2.Dispose();
        _TmpPenFTD2 = null;
      }

      {
        // Same version-dependent loading as the FTD section, for the corporate estimated-payment
        // tables.
        DataSet _TmpPenEstPayCorp2 = new DataSet("tempDS");
        if (Cnt < 7000001)
        {
          for (int tCnt = 0; tCnt < _TmpPenEstPayCorp.Tables.Count; tCnt++)
          {
            _TmpPenEstPayCorp2.Tables.Add(_TmpPenEstPayCorp.Tables[tCnt].TableName);
          }
        }

        iRetValue = LoadDataSet((Cnt < 7000001 ? _TmpPenEstPayCorp2 : _TmpPenEstPayCorp), _FileName);
        if (iRetValue != 0)
        {
          DataVdb.vdbDataLayer.CloseVDBBatch();
          ErrorCode = iRetValue - 13000;
          return;
        }

        using (DataConverter DC = new DataConverter(_FileName, _IC))
        {
          DC.LoadDataSet(_TmpGeneral);
          DC.LoadDataSet(_TmpPenEstPayCorp);
          DC.LoadDataSet(_TmpPenEstPayCorp2);
          iRetValue = DC.ConvertData();
          if (iRetValue != 0)
          {
            ErrorCode = iRetValue - 2000;
            iRetValue = DataVdb.vdbDataLayer.CloseVDBBatch();
            return;
          }
        }
        _TmpPenEstPayCorp2.Dispose();
        _TmpPenEstPayCorp2 = null;
      }

      {
        // Same pattern again, for the individual estimated-payment tables.
        DataSet _TmpPenEstPayInd2 = new DataSet("tempDS");
        if (Cnt < 7000001)
        {
          for (int tCnt = 0; tCnt < _TmpPenEstPayInd.Tables.Count; tCnt++)
          {
            _TmpPenEstPayInd2.Tables.Add(_TmpPenEstPayInd.Tables[tCnt].TableName);
          }
        }

        iRetValue = LoadDataSet((Cnt < 7000001 ? _TmpPenEstPayInd2 : _TmpPenEstPayInd), _FileName);
        if (iRetValue != 0)
        {
          DataVdb.vdbDataLayer.CloseVDBBatch();
          ErrorCode = iRetValue - 14000;
          return;
        }

        using (DataConverter DC = new DataConverter(_FileName, _IC))
        {
          DC.LoadDataSet(_TmpGeneral);
          DC.LoadDataSet(_TmpPenEstPayInd);
          DC.LoadDataSet(_TmpPenEstPayInd2);
          iRetValue = DC.ConvertData();
          if (iRetValue != 0)
          {
            ErrorCode = iRetValue - 2000;
            iRetValue = DataVdb.vdbDataLayer.CloseVDBBatch();
            return;
          }
        }
        _TmpPenEstPayInd2.Dispose();
        _TmpPenEstPayInd2 = null;
      }

      {
        // Same pattern for FTFP. Fraud and Proc are then loaded within this block before its
        // temporary set is freed.
        DataSet _TmpPenFTFP2 = new DataSet("tempDS");
        if (Cnt < 7000001)
        {
          for (int tCnt = 0; tCnt < _TmpPenFTFP.Tables.Count; tCnt++)
          {
            _TmpPenFTFP2.Tables.Add(_TmpPenFTFP.Tables[tCnt].TableName);
          }
        }

        iRetValue = LoadDataSet((Cnt < 7000001 ? _TmpPenFTFP2 : _TmpPenFTFP), _FileName);
        if (iRetValue != 0)
        {
          DataVdb.vdbDataLayer.CloseVDBBatch();
          ErrorCode = iRetValue - 15000;
          return;
        }

        using (DataConverter DC = new DataConverter(_FileName, _IC))
        {
          DC.LoadDataSet(_TmpGeneral);
          DC.LoadDataSet(_TmpPenFTFP);
          DC.LoadDataSet(_TmpPenFTFP2);
          iRetValue = DC.ConvertData();
          if (iRetValue != 0)
          {
            ErrorCode = iRetValue - 2000;
            iRetValue = DataVdb.vdbDataLayer.CloseVDBBatch();
            return;
          }
        }

        iRetValue = LoadDataSet(_TmpPenFraud, _FileName);
        if (iRetValue != 0)
        {
          DataVdb.vdbDataLayer.CloseVDBBatch();
          ErrorCode = iRetValue - 16000;
          return;
        }

        iRetValue = LoadDataSet(_TmpProc, _FileName);
        if (iRetValue != 0)
        {
          DataVdb.vdbDataLayer.CloseVDBBatch();
          ErrorCode = iRetValue - 17000;
          return;
        }

        // This pass gets the general, module and Proc data, not the penalty sets.
        using (DataConverter DC = new DataConverter(_FileName, _IC))
        {
          DC.LoadDataSet(_TmpGeneral);
          DC.LoadDataSet(_TmpModule);
          DC.LoadDataSet(_TmpProc);
          iRetValue = DC.ConvertData();
          if (iRetValue != 0)
          {
            ErrorCode = iRetValue - 2000;
            iRetValue = DataVdb.vdbDataLayer.CloseVDBBatch();
            return;
          }
        }
        _TmpPenFTFP2.Dispose();
        _TmpPenFTFP2 = null;
      }

      {
        // QuickCalc and AcctAnal are loaded as-is, with no converter pass.
        iRetValue = LoadDataSet(_TmpQuickCalc, _FileName);
        if (iRetValue != 0)
        {
          DataVdb.vdbDataLayer.CloseVDBBatch();
          ErrorCode = iRetValue - 18000;
          return;
        }

        iRetValue = LoadDataSet(_TmpAcctAnal, _FileName);
        if (iRetValue != 0)
        {
          DataVdb.vdbDataLayer.CloseVDBBatch();
          ErrorCode = iRetValue - 21000;
          return;
        }
      }

      {
        using (DataConverter DC = new DataConverter(_FileName, _IC))
        {
          // The version stamp is written while the batch is still open, before it is closed below.
          DC.UpdateFileVersion(_TmpGeneral);
        }

        // Closing can fail on its own, and that is reported with offset -3000 before any of _IC's
        // data is touched.
        iRetValue = DataVdb.vdbDataLayer.CloseVDBBatch();
        if (iRetValue != 0)
        {
          ErrorCode = iRetValue - 3000;
          return;
        }

        PCD("", 0, 0, 0, 0, 120, 100, "");

        // Clean up and Transfer Data
        if (!(_IC.DMIGeneral == null))
        {
          // All datasets held by the controls are released, including the RunComps sets, which are
          // not refilled here, so nothing from a previously open file survives.
          _IC.DMIGeneral.Dispose();
          _IC.DMIGeneral = null;
        }
        if (!(_IC.DMIModule == null))
        {
          _IC.DMIModule.Dispose();
          _IC.DMIModule = null;
        }
        if (!(_IC.DMIPenFTD == null))
        {
          _IC.DMIPenFTD.Dispose();
          _IC.DMIPenFTD = null;
        }
        if (!(_IC.DMIPenEstPayCorp == null))
        {
          _IC.DMIPenEstPayCorp.Dispose();
          _IC.DMIPenEstPayCorp = null;
        }
        if (!(_IC.DMIPenEstPayInd == null))
        {
          _IC.DMIPenEstPayInd.Dispose();
          _IC.DMIPenEstPayInd = null;
        }
        if (!(_IC.DMIPenFTFP == null))
        {
          _IC.DMIPenFTFP.Dispose();
          _IC.DMIPenFTFP = null;
        }
        if (!(_IC.DMIPenFraud == null))
        {
          _IC.DMIPenFraud.Dispose();
          _IC.DMIPenFraud = null;
        }
        if (!(_IC.DMIProc == null))
        {
          _IC.DMIProc.Dispose();
          _IC.DMIProc = null;
        }
        if (!(_IC.DMIQuickCalc == null))
        {
          _IC.DMIQuickCalc.Dispose();
          _IC.DMIQuickCalc = null;
        }
        if (!(_IC.DMIAcctAnal == null))
        {
          _IC.DMIAcctAnal.Dispose();
          _IC.DMIAcctAnal = null;
        }
        if (!(_IC.DMICustInt == null))
        {
          _IC.DMICustInt.Dispose();
          _IC.DMICustInt = null;
        }
        if (!(_IC.RunCompsIn == null))
        {
          _IC.RunCompsIn.Dispose();
          _IC.RunCompsIn = null;
        }
        if (!(_IC.RunCompsOut == null))
        {
          _IC.RunCompsOut.Dispose();
          _IC.RunCompsOut = null;
        }
        if (!(_IC.RunCompsPrimaryOut == null))
        {
          _IC.RunCompsPrimaryOut.Dispose();
          _IC.RunCompsPrimaryOut = null;
        }

        // Each section is copied so that disposing this object leaves the controls' data intact. A
        // section whose tables have no rows becomes null.
        _IC.DMIGeneral = (DataSetContainsData(_TmpGeneral) ? (dsGeneral)_TmpGeneral.Copy() : null);
        _IC.DMIModule = (DataSetContainsData(_TmpModule) ? (dsModule)_TmpModule.Copy() : null);
        _IC.DMIPenFTD = (DataSetContainsData(_TmpPenFTD) ? (dsPenFTD)_TmpPenFTD.Copy() : null);
        _IC.DMIPenEstPayCorp = (DataSetContainsData(_TmpPenEstPayCorp) ? (dsPenEstPayCorp)_TmpPenEstPayCorp.Copy() : null);
        _IC.DMIPenEstPayInd = (DataSetContainsData(_TmpPenEstPayInd) ? (dsPenEstPayInd)_TmpPenEstPayInd.Copy() : null);
        _IC.DMIPenFTFP = (DataSetContainsData(_TmpPenFTFP) ? (dsPenFTFP)_TmpPenFTFP.Copy() : null);
        _IC.DMIPenFraud = (DataSetContainsData(_TmpPenFraud) ? (dsPenFraud)_TmpPenFraud.Copy() : null);
        _IC.DMIProc = (DataSetContainsData(_TmpProc) ? (dsProc)_TmpProc.Copy() : null);
        _IC.DMIQuickCalc = (DataSetContainsData(_TmpQuickCalc) ? (dsQuickCalc)_TmpQuickCalc.Copy() : null);
        _IC.DMIAcctAnal = (DataSetContainsData(_TmpAcctAnal) ? (dsAcctAnal)_TmpAcctAnal.Copy() : null);
        _IC.DMICustInt = (DataSetContainsData(_TmpCustInt) ? (CustInt)_TmpCustInt.Copy() : null);

        // Identifier and stored file name come from the first FileInfo row of the copied general
        // set.
        int LIdentifier = _IC.DMIGeneral.FileInfo[0].Identifier;
        string sDMIGenFileName = _IC.DMIGeneral.FileInfo[0].FileName;
        string sFileName = Path.GetFileNameWithoutExtension(_FileName);

        // Case and surrounding spaces are ignored. For example, "Client" stored for Client.dmi
        // matches, but a file copied to "Client2.dmi" does not and receives a new identifier.
        if (sDMIGenFileName.ToUpper().Trim() != sFileName.ToUpper().Trim())
        {
          // RNG is given the local FileNumbers table and its Identifier column; getNo supplies the
          // new identifier.
          RNG rNo = new RNG(100, 1, 99999999, InterestNetSingleton.IntNetAppObj.Instance.INLocalRW.FileNumbers, "Identifier");
          int fNo = rNo.getNo();
          rNo = null;

          _IC.DMIGeneral.FileInfo[0].Identifier = fNo;
          _IC.DMIGeneral.FileInfo[0].FileName = sFileName;
          DataSet dsGeneralChanges = _IC.DMIGeneral;
          // The batch is already closed, so the changed FileInfo is saved by file name through the
          // controls' copy.
          Cnt = DataVdb.vdbDataLayer.SaveDataChanges(_FileName, ref dsGeneralChanges, ref dsGeneralChanges);
          if (Cnt != 0)
          {
            ErrorCode = Cnt - 4000;
            return;
          }

          LIdentifier = fNo;
        }

        {
          bool bSaveWrittenFile = false;
          // New rows go into the live INLocalRW tables first, so the copy made below includes
          // them. If writing fails, the live tables still hold them unsaved.
          if (InterestNetSingleton.IntNetAppObj.Instance.INLocalRW.FileNumbers.FindByIdentifier(LIdentifier) == null)
          {
            TypedDataSets.dsLocalRW.FileNumbersRow FNRow = InterestNetSingleton.IntNetAppObj.Instance.INLocalRW.FileNumbers.NewFileNumbersRow();
            FNRow.Identifier = LIdentifier;
            InterestNetSingleton.IntNetAppObj.Instance.INLocalRW.FileNumbers.AddFileNumbersRow(FNRow);
            bSaveWrittenFile = true;
          }

          if (InterestNetSingleton.IntNetAppObj.Instance.INLocalRW.FileDefaults.FindByIdentifier(LIdentifier) == null)
          {
            TypedDataSets.dsLocalRW.FileDefaultsRow FDRow = InterestNetSingleton.IntNetAppObj.Instance.INLocalRW.FileDefaults.NewFileDefaultsRow();
            FDRow.Identifier = LIdentifier;
            // For example, modules numbered 3 and 5 with no module 1 give CurrModNo 3. With module
            // 1 present, or no modules at all, it is 1.
            if (_IC.DMIModule != null && _IC.DMIModule.Module.FindByModNo(1) == null && _IC.DMIModule.Module.Count > 0)
            {
              FDRow.CurrModNo = _IC.DMIModule.Module[0].ModNo;
            }
            else
            {
              FDRow.CurrModNo = 1;
            }
            FDRow.ViewAll = 1;
            FDRow.ShowFilter = 4;
            FDRow.NettingOn = 1;
            FDRow.RMMulti = 1;
            FDRow.RMSingle = 1;
            FDRow.CreateDT = _IC.DMIGeneral.FileInfo[0].CreationDT;
            FDRow.DeleteCnt = 0;
            FDRow.RunToMulti = _IC.DMIGeneral.FileInfo[0].RunToNet;
            FDRow.RunToSingle = _IC.DMIGeneral.FileInfo[0].RunToMod;
            InterestNetSingleton.IntNetAppObj.Instance.INLocalRW.FileDefaults.AddFileDefaultsRow(FDRow);
            bSaveWrittenFile = true;
          }

          if (bSaveWrittenFile)
          {
            // Only the FileDefaults and FileNumbers tables are written to INLocalRW.dat in the
            // SysData folder, using the two password values from the data layer.
            DataSet _INLocalRW = InterestNetSingleton.IntNetAppObj.Instance.INLocalRW.Copy();
            string[] sTables = new string[2];
            sTables[0] = "FileDefaults";
            sTables[1] = "FileNumbers";

            using (DataVdb.UpdateIndexedTable UIT = new DataVdb.UpdateIndexedTable(InterestNetSingleton.IntNetAppObj.Instance.SysData + "\\INLocalRW.dat", _INLocalRW, sTables))
            {
              iRetValue = UIT.Update(DataVdb.vdbDataLayer.IRPW, DataVdb.vdbDataLayer.OIRPW);
              if (iRetValue != 0)
              {
                ErrorCode = iRetValue - 5000;
                return;
              }
              else
              {
                // The written copy replaces the application's INLocalRW only after the update
                // succeeds.
                InterestNetSingleton.IntNetAppObj.Instance.INLocalRW = (dsLocalRW)_INLocalRW;
              }
            }
          }

          // Final progress stage, reported after everything has been stored.
          PCD("", 0, 0, 0, 0, 130, 100, "");
        }
      }
    }

    /// <summary>
    /// Collects every table name the set defines and asks the data layer to fill those tables from
    /// the file, passing the data layer's return value through. A set with no tables sends an empty
    /// name list.
    /// </summary>
    private int LoadDataSet(DataSet ds, string file)
    {
      string[] sTable = new string[ds.Tables.Count];
      int Cnt = 0;
      foreach (DataTable dTable in ds.Tables)
      {
        sTable[Cnt++] = dTable.TableName;
      }
      return DataVdb.vdbDataLayer.LoadVDBtoDS(ds, file, sTable);
    }

    /// <summary>
    /// True as soon as any table has at least one row. A set with no tables, or with only empty
    /// tables, gives false.
    /// </summary>
    private bool DataSetContainsData(DataSet ds)
    {
      bool bReturn = false;
      foreach (DataTable DT in ds.Tables)
      {
        if (DT.Rows.Count > 0)
        {
          bReturn = true;
          break;
        }
      }
      return bReturn;
    }
  }
}
