/*
 * Converts one legacy case archive into the newer database format and puts the result at the
 * original path. ConvertFile copies the archive to a working file and reads INFO_V600.TXT,
 * MODMAIN.TXT, NETTINS.TXT, DAT_INDX.TXT, AASDATA.TXT, the per-module MD and MC files and the
 * decimal-rate files into the eleven in-memory datasets this object owns. Along the way it
 * registers a new Identifier in INLocalRW.dat. It then creates the new file holding dsGeneral and
 * dsModule, adds each other non-empty dataset through AddDataSet and UpdateDataSets, and moves the
 * new file onto the original name. The expected order is: construct with the path, set IC, call
 * ConvertFile once, read the Tmp properties if needed, then Dispose.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using ComponentAce.Compression.ZipForge;
using System.Collections.Generic;

using System.Threading;

using ComponentAce.Compression.Archiver;
using System.Text;
using System.Diagnostics;
using DataVdb;
namespace InterestNet
{
    /// <summary>
    /// Reads a legacy case archive into in-memory typed datasets and writes them to a new database
    /// file. It then swaps that file in for the original.
    /// </summary>
    public class LoadFendeNex: IDisposable
    {
        /// <summary>
        /// Guards Dispose(bool) so that the datasets are disposed at most once. A second Dispose
        /// call finds it true and does nothing.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Every working path is derived from this one. ConvertFile appends "converting" for the
        /// working copy, "temp" for the new database and "BKUP" for the backup, and the finished
        /// database is moved back onto this exact path.
        /// </summary>
        private String _filePath;
        /// <summary>
        /// Each of these datasets starts empty in the constructor and receives the converted rows.
        /// Nothing in this class clears them, so a second ConvertFile call on the same object would
        /// add to rows left by the first.
        /// </summary>
        private TypedDataSets.dsGeneral _TmpGeneral;
        /// <summary>
        /// Besides Module rows, this dataset collects TIN, NetTINs, RestrictedModRng, ModComm,
        /// Transcript, SOLProfileExt, SOLProfileTxns and PenaltySummary rows. It is one of the two
        /// datasets the new file is created with.
        /// </summary>
        private TypedDataSets.dsModule _TmpModule;
        /// <summary>
        /// Receives the calculation rows of penalty 101001 and their fuel, payment, credit,
        /// existing-penalty, withholding, disaster-relief and Schedule A child rows.
        /// </summary>
        private TypedDataSets.dsPenEstPayCorp _TmpPenEstPayCorp;
        /// <summary>
        /// Receives the calculation rows of penalty 101002 and the same kinds of child rows as the
        /// corporate set, with Schedule AI in place of Schedule A.
        /// </summary>
        private TypedDataSets.dsPenEstPayInd _TmpPenEstPayInd;
        /// <summary>
        /// Receives penalties 102001 and 103001 to 103005. Each calculation row brings
        /// tax-adjustment, total-tax, interest-computation and existing-penalty child rows.
        /// </summary>
        private TypedDataSets.dsPenFraud _TmpPenFraud;
        /// <summary>
        /// Receives penalties 104001 to 104003 with notice, credit, daily-liability, designation
        /// and form-detail child rows, plus the 1014 and 1015 form tables.
        /// </summary>
        private TypedDataSets.dsPenFTD _TmpPenFTD;
        /// <summary>
        /// Receives penalties 100001 to 100003 with assessment, payment, existing, notice,
        /// installment and bankruptcy child rows.
        /// </summary>
        private TypedDataSets.dsPenFTFP _TmpPenFTFP;
        /// <summary>
        /// Collects the processing tables: TINVal from MODMAIN.TXT, and TranVal, ModVal, ModStatus,
        /// ModNotice, MFStat, Abstract, Liability, Ret11Abstract and StateRed from each module's MD
        /// file. It is the only dataset that may be saved in chunks.
        /// </summary>
        private TypedDataSets.dsProc _TmpProc;
        /// <summary>
        /// Holds QuickCalcsHdr rows from table 1013 and QuickCalcsDet rows from table 1011 of each
        /// MD file, linked by module and QCNo.
        /// </summary>
        private TypedDataSets.dsQuickCalc _TmpQuickCalc;
        /// <summary>
        /// Holds Review, PeriodList, GeneralTasks, ModuleTasks and UserSelectionSettings rows built
        /// from AASDATA.TXT and completed from the TaskDecode list.
        /// </summary>
        private TypedDataSets.dsAcctAnal _TmpAcctAnal;
        /// <summary>
        /// Holds DecIntTbls header rows from DECINTTBLS.TXT and InterestTbls rate rows from each
        /// matching INT entry in the archive.
        /// </summary>
        private TypedDataSets.CustInt _TmpCustInt;
        /// <summary>
        /// Set only through the IC property. Within this class it is read only when AddDataSet
        /// shows an error message, where it supplies the owner window.
        /// </summary>
        private IntNetCtrls _IC;
        /// <summary>
        /// The release number read from INFO_V600.TXT, as a double. Module conversion compares it
        /// with 6.5 to pick the jurisdiction column, so 6.25 takes the abbreviation path and 6.5
        /// takes the code path.
        /// </summary>
        private double _fileVersion;
        /// <summary>
        /// Application object that supplies the SysData and CommonData folders, the JurInt lookup
        /// tables, and the INLocalRW dataset that ConvertFile replaces.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _AppObj;

        /// <summary>
        /// Only the path is stored here. Nothing is read until ConvertFile.
        /// </summary>
        public LoadFendeNex(string filepath)
        {
            _filePath = filepath;
            // Only empty typed datasets are created here. No file is opened, so construction
            // cannot fail on a bad path.
            _TmpGeneral = new TypedDataSets.dsGeneral();
            _TmpModule = new TypedDataSets.dsModule();
            _TmpPenEstPayCorp = new TypedDataSets.dsPenEstPayCorp();
            _TmpPenEstPayInd = new TypedDataSets.dsPenEstPayInd();
            _TmpPenFraud = new TypedDataSets.dsPenFraud();
            _TmpPenFTD = new TypedDataSets.dsPenFTD();
            _TmpPenFTFP = new TypedDataSets.dsPenFTFP();
            _TmpProc = new TypedDataSets.dsProc();
            _TmpQuickCalc = new TypedDataSets.dsQuickCalc();
            _TmpAcctAnal = new TypedDataSets.dsAcctAnal();
            _TmpCustInt = new TypedDataSets.CustInt();
            // Cached once. ConvertFile also reads IntNetAppObj.Instance directly in several
            // places, and both routes go through the same Instance property.
            _AppObj = InterestNetSingleton.IntNetAppObj.Instance;
            
        }

        //IDisposable implementation:
        public void Dispose()
        {
            // The managed datasets are released here. SuppressFinalize then keeps the finalizer
            // from running later, since nothing is left for it to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The datasets are disposed only on an explicit Dispose call. The finalizer path only
        /// marks the object disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // A repeated call, or a finalizer after an explicit Dispose, falls through without
            // touching the datasets again.
            if (!this.disposed)
            {
                if (disposing)
                {

                    // The objects handed out by the Tmp properties are these same instances, so
                    // callers must be done with them before Dispose.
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
                }
                // Set on both paths, so the finalizer path also marks the object as disposed.
                this.disposed = true;
            }
        }
        /// <summary>
        /// Runs only when Dispose was never called. It passes false, so the datasets, which are
        /// managed objects, are left to their own collection.
        /// </summary>
        ~LoadFendeNex()
        {
            // Do not re-create Dispose clean-up code here.
            Dispose(false);
        }  

        //End IDisposable implementation
        
        public IntNetCtrls IC
        {
            // Returns null until a caller assigns it. Nothing in this class creates one.
            get {return _IC;}
            // AddDataSet reads MainFrm from this object on its error paths, so IC must be set
            // before ConvertFile reaches the dataset writes.
            set {_IC = value;}
        }

        #region Exposed Datasets

        /// <summary>
        /// Returns the live dataset, not a copy. After ConvertFile it holds one FileInfo row, one
        /// DBInfo row and the TblInfo rows reloaded from the new file.
        /// </summary>
        public TypedDataSets.dsGeneral TmpGeneral
        {
            get
            {
                return _TmpGeneral;
            }
        }

        /// <summary>
        /// After a successful ConvertFile this holds the converted module data even though it has
        /// already been written to the new file.
        /// </summary>
        public TypedDataSets.dsModule TmpModule
        {
            get
            {
                return _TmpModule;
            }
        }
        
        /// <summary>
        /// Rows appear here only for module files whose 1000 table lists penalty 101001 and whose
        /// calculation table exists.
        /// </summary>
        public TypedDataSets.dsPenEstPayCorp TmpPenEstPayCorp
        {
            get
            {
                return _TmpPenEstPayCorp;
            }
        }
        
        /// <summary>
        /// Rows appear here only for penalty 101002 entries whose calculation table exists in the
        /// module file.
        /// </summary>
        public TypedDataSets.dsPenEstPayInd TmpPenEstPayInd
        {
            get
            {
                return _TmpPenEstPayInd;
            }
        }
        
        /// <summary>
        /// Rows appear here for penalties 102001 and 103001 to 103005.
        /// </summary>
        public TypedDataSets.dsPenFraud TmpPenFraud
        {
            get
            {
                return _TmpPenFraud;
            }
        }
        
        /// <summary>
        /// Rows appear here only for FTD penalties whose calculation table has no F19ROFTTyp
        /// column.
        /// </summary>
        public TypedDataSets.dsPenFTD TmpPenFTD
        {
            get
            {
                return _TmpPenFTD;
            }
        }
        
        /// <summary>
        /// Rows appear here for penalties 100001 to 100003.
        /// </summary>
        public TypedDataSets.dsPenFTFP TmpPenFTFP
        {
            get
            {
                return _TmpPenFTFP;
            }
        }
        
        /// <summary>
        /// Most of these tables are filled row for row; TINVal, TranVal and ModVal skip rows whose
        /// full key already exists.
        /// </summary>
        public TypedDataSets.dsProc TmpProc
        {
            get
            {
                return _TmpProc;
            }
        }
        
        /// <summary>
        /// Header and detail rows come from MD tables 1013 and 1011 respectively.
        /// </summary>
        public TypedDataSets.dsQuickCalc TmpQuickCalc
        {
            get
            {
                return _TmpQuickCalc;
            }
        }
        
        /// <summary>
        /// Filled only when AASDATA.TXT exists and loads with code 0.
        /// </summary>
        public TypedDataSets.dsAcctAnal TmpAcctAnal
        {
            get
            {
                return _TmpAcctAnal;
            }
        }
        
        /// <summary>
        /// Filled only when the archive holds DECINTTBLS.TXT and INT entries that appear in the
        /// archive listing.
        /// </summary>
        public TypedDataSets.CustInt TmpCustInt
        {
            get
            {
                return _TmpCustInt;
            }
        }
        #endregion

        #region File Processing

        /// <summary>
        /// Returns 0 on success. Failures return a negative code built from a step base plus the
        /// inner code, or -9999 for any exception.
        /// </summary>
        public int ConvertFile(ComputationCSharpToC.ProgressCallbackDelegate CompProgBar)
        {
            // Progress runs from 0 to 100 in steps of 10 through the method, and only the sixth
            // and seventh arguments change. This first call sits outside the try, so a null
            // callback throws straight to the caller.
            CompProgBar("", 0, 0, 0, 0, 0, 100, "");
            // No backup of the original is kept when feature 102 or 104 is enabled.
            bool backUpFile = (InterestNetSingleton.IntNetAppObj.Instance.Features.Contains(102) || InterestNetSingleton.IntNetAppObj.Instance.Features.Contains(104)) ? false : true;
            // Example: "C:\\cases\\case1.dmi" gives "C:\\cases\\case1.dmiconverting". Every reader
            // below is given this path, never _filePath.
            String tmpZip = _filePath + "converting";
            // All reading works on this copy and the original is left untouched until the end.
            // Only the success path deletes the copy; every earlier return leaves it on disk. The
            // overwrite flag lets a later run reuse the same name.
            File.Copy(_filePath, tmpZip,true);
            // The new database is built under this name, e.g. "case1.dmitemp", and is moved onto
            // _filePath only in the final step.
            String tmpZip2 = _filePath + "temp";

            // A placeholder. LoadInfoV600 assigns a fresh table through the ref parameter once the
            // info file is found.
            DataTable infoTable = new DataTable();
            // The info read and the release check run outside the try below. An exception here,
            // such as a short date field in INFO_V600.TXT, reaches the caller instead of being
            // turned into -9999.
            int returnCd = LoadInfoV600(tmpZip, ref infoTable);
            // Codes from LoadInfoV600 (-1, -40 or -42) are passed on without a step base, unlike
            // the later steps.
            if (returnCd != 0) return returnCd;

            // Files older than release 6 are refused with -50 before any data is read.
            if (Convert.ToDouble(infoTable.Rows[0]["nRelease"]) < 6)
            {
                return -50;
            }
            // Read a second time from the same cell. It is kept for the jurisdiction choice in the
            // module loop.
            _fileVersion = Convert.ToDouble(infoTable.Rows[0]["nRelease"]);
            // Keys and values are both the boxed module number from F10RecMod. The per-module pass
            // below walks this table, so a module absent from MODMAIN table 1000 never has its MD
            // or MC file read.
            Hashtable hashModList = new Hashtable();

            // Everything from the module read to the final file swap runs inside this try, so any
            // exception below ends as -9999 through the catch at the end.
            try
            {

            #region MainModule Files

            // DoesFileExist returns CheckZipForFile's code; 0 means the entry is present. Without
            // MODMAIN.TXT no modules are created, hashModList stays empty and the per-module pass
            // does nothing.
            returnCd = DoesFileExist(tmpZip, "MODMAIN.TXT");
            if (returnCd == 0)
            {
                // The loader names each table by its record number, such as "1000" or "1040", and
                // those names drive the branches below.
                DataSet tempDS = new DataSet();
                returnCd = DataUtil.ldIntNetDataSet(ref tempDS, tmpZip, "MODMAIN.TXT", InterestNetSingleton.IntNetAppObj.Instance.CommonData);
                // Each step reports failure as its own base plus the inner code. Here a loader
                // result of -3 gives -63. The other bases are -70, -100, -110, -120, -30, -80,
                // -90, -600, -620, -700, -750, -200 and -400.
                if (returnCd != 0)
                    return -60 + returnCd;

                // Indexing table "1000" throws when the loader produced no such table, and that
                // exception ends the conversion as -9999.
                int cnt = tempDS.Tables["1000"].Rows.Count;

                // Tables are visited in the loader's order. Only 1000, 1001, 1002, 1010 and 1040
                // are used; any other table in MODMAIN.TXT is ignored.
                foreach (DataTable dtbl in tempDS.Tables)
                {
                    if (dtbl.TableName.ToString() == "1000")
                    {
                        foreach (DataRow drow in dtbl.Rows)
                        {
                            // Hashtable.Add throws on a repeated module number. The catch at the
                            // end then turns this into -9999, so module numbers must be unique in
                            // table 1000.
                            hashModList.Add(drow["F10RecMod"], drow["F10RecMod"]);

                            // The row is filled completely before AddModuleRow at the end of this
                            // loop, so the mappings below can overwrite earlier choices.
                            TypedDataSets.dsModule.ModuleRow newModuleRow = _TmpModule.Module.NewModuleRow();
                            // The (int) casts here and throughout unbox the cell, so the loader
                            // must store these columns as Int32. Any other stored type throws
                            // InvalidCastException, which becomes -9999.
                            newModuleRow.ModNo = (int)drow["F10RecMod"];
                            // Releases before 6.5 hold a jurisdiction abbreviation in F17Juris.
                            // Later ones hold the code itself in F22JurCD.
                            if (_fileVersion < 6.5)
                            {
                                int JurCD = 0;
                                // ConvertJurisToJurCD looks the abbreviation up in JurisDef and
                                // sets JurCD only on a match.
                                if (ConvertJurisToJurCD(drow["F17Juris"].ToString(), out JurCD))
                                    newModuleRow.JurCD = (int)JurCD;
                                else
                                    newModuleRow.JurCD = 1;   //Default to federal level;
                            }
                            else
                            {
                                // Release 6.5 and later files store the numeric code, which is
                                // taken as it stands with no lookup.
                                newModuleRow.JurCD = (int)drow["F22JurCD"];
                            }
                            // Single quotes are stripped from every stored ID, here and in the
                            // TIN, TINVal and RestrictedModRng tables.
                            newModuleRow.IDNo = drow["F11IDNo"].ToString().Replace("'", "");
                            // The stored tax type passes through DataUtil.CheckTaxType first, and
                            // the STB remap below switches on the value it returns.
                            newModuleRow.TaxType = DataUtil.CheckTaxType((int)drow["F12TaxType"]);
                            newModuleRow.TaxYear = (int)drow["F13TaxYr"];
                            newModuleRow.TaxMonth = (int)drow["F14TaxMo"];
                            newModuleRow.ModStatus = (int)drow["F15ModStat"];
                            newModuleRow.ViewSel = (int)drow["F16ViewSel"];
                            // This is only the starting interest table number. The lookup below
                            // may replace it with a jurisdiction-prefixed number.
                            newModuleRow.IntNo = (int)drow["F18IntCopy"];

                            // An interest table number below 100000 that is not in DecIntTbls is
                            // first retried with the jurisdiction prefix, as JurCD * 1000 + IntNo.
                            // If that is also missing, the module falls back to table 1 of its
                            // jurisdiction. Example: JurCD 2 and IntNo 5 try 2005, and end as 2001
                            // when 2005 is unknown. Numbers of 100000 and above are kept as they
                            // stand.
                            if (newModuleRow.IntNo < 100000)
                                if (InterestNetSingleton.IntNetAppObj.Instance.JurInt.DecIntTbls.FindByIntNo(newModuleRow.IntNo) == null)
                                {
                                    int tmp = (int)newModuleRow.JurCD * 1000 + (int)newModuleRow.IntNo;
                                    if (InterestNetSingleton.IntNetAppObj.Instance.JurInt.DecIntTbls.FindByIntNo(tmp) == null)
                                    {
                                        newModuleRow.IntNo = (int)newModuleRow.JurCD * 1000 + 1;
                                    }
                                    else
                                    {
                                        newModuleRow.IntNo = tmp;
                                    }
                                }
                            // The remaining MODMAIN fields are copied without conversion.
                            newModuleRow.DataSrc = (int)drow["F19DataSrc"];
                            newModuleRow.ModDesc = drow["F20ModDesc"].ToString();
                            // TCList matters later: in the PeriodList cleanup, modules with TCList
                            // 1 lose their review period rows and module tasks.
                            newModuleRow.TCList = (int)drow["F21ListCd"];
                            newModuleRow.TxnSOL = (int)drow["F23TxnSOL"];

                            // This runs after the interest table mapping above, so a JurCD 1
                            // module whose description contains "STB" ends with JurCD 2 and IntNo
                            // 2002, whatever was chosen before. Its tax type is remapped from 2, 3
                            // and 1, and any other value becomes 52099.
                            if (newModuleRow.JurCD == 1 && newModuleRow.ModDesc.ToUpper().Contains("STB"))
                            {
                                newModuleRow.JurCD = 2;
                                newModuleRow.IntNo = 2002;
                                switch (newModuleRow.TaxType)
                                {
                                    case 2:
                                        newModuleRow.TaxType = 52001;
                                        break;
                                    case 3:
                                        newModuleRow.TaxType = 52002;
                                        break;
                                    case 1:
                                        newModuleRow.TaxType = 52003;
                                        break;
                                    default:
                                        newModuleRow.TaxType = 52099;
                                        break;

                                }

                            }

                            // A repeated ModNo cannot reach this call, because hashModList.Add
                            // above throws first for the same number.
                            _TmpModule.Module.AddModuleRow(newModuleRow);

                        }
                    }
                    else if (dtbl.TableName.ToString() == "1001")       //Taxpayer
                    {
                        // Table 1001 holds the primary taxpayers, keyed by F10idno.
                        foreach (DataRow drow in dtbl.Rows)
                        {
                            // Only the first row for an ID is kept. Whichever of the taxpayer
                            // (1001) and spouse (1002) tables is processed first decides the name
                            // and the UserAdded value.
                            if (_TmpModule.TIN.FindByIDNo(drow["F10idno"].ToString().Replace("'", "")) == null)
                            {
                                // IDNo is stored with single quotes removed, the same form the
                                // lookup above used, so the duplicate check and the stored key
                                // agree.
                                TypedDataSets.dsModule.TINRow newTINRow = _TmpModule.TIN.NewTINRow();
                                newTINRow.IDNo = drow["F10idno"].ToString().Replace("'", "");
                                newTINRow.TPName = drow["F11tpname"].ToString();
                                // UserAdded comes from the file for taxpayers. Spouse rows always
                                // get 1.
                                newTINRow.UserAdded = (int)drow["F12addcd"];
                                _TmpModule.TIN.AddTINRow(newTINRow);
                            }
                        }
                    }
                    else if (dtbl.TableName.ToString() == "1002")       //Spouse
                    {
                        // Table 1002 holds spouses, keyed by F10sidno.
                        foreach (DataRow drow in dtbl.Rows)
                        {
                            if (_TmpModule.TIN.FindByIDNo(drow["F10sidno"].ToString().Replace("'", "")) == null)
                            {
                                TypedDataSets.dsModule.TINRow newTINRow = _TmpModule.TIN.NewTINRow();
                                newTINRow.IDNo = drow["F10sidno"].ToString().Replace("'", "");
                                newTINRow.TPName = drow["F11stpname"].ToString();
                                // A fixed 1, since the spouse table carries no added-code column
                                // in this read.
                                newTINRow.UserAdded = 1;
                                _TmpModule.TIN.AddTINRow(newTINRow);
                            }
                        }
                    }
                    else if (dtbl.TableName.ToString() == "1010")   //TIN val
                    {
                        // Table 1010 holds validation values per taxpayer ID.
                        foreach (DataRow drow in dtbl.Rows)
                        {
                            // The row is built before the duplicate check. When a matching row
                            // exists, this new row is never added and is simply dropped.
                            TypedDataSets.dsProc.TINValRow newTINValRow = _TmpProc.TINVal.NewTINValRow();
                            newTINValRow.IDNo = drow["F10TIN"].ToString().Replace("'", "");
                            newTINValRow.ValCD = (int)drow["F11ValCD"];
                            newTINValRow.sValue = drow["F12Value"].ToString();
                            // F13Year is stored in Period.
                            newTINValRow.Period = (int)drow["F13Year"];

                            // A row is added only when no existing row has the same IDNo, ValCD,
                            // sValue and Period.
                            if (_TmpProc.TINVal.FindByIDNoValCDsValuePeriod(newTINValRow.IDNo,
                                newTINValRow.ValCD,
                                newTINValRow.sValue,
                                newTINValRow.Period) == null)
                            {
                                _TmpProc.TINVal.AddTINValRow(newTINValRow);
                            }
                        }
                    }
                    else if (dtbl.TableName.ToString() == "1040")   //RestrictedModel
                    {
                        // Table 1040 holds restricted module ranges, each pairing two TINs with
                        // their types, periods and statuses.
                        foreach (DataRow drow in dtbl.Rows)
                        {
                            // Unlike TINVal, these rows are added without a duplicate check.
                            TypedDataSets.dsModule.RestrictedModRngRow newRestrictedModRngRow = _TmpModule.RestrictedModRng.NewRestrictedModRngRow();
                            newRestrictedModRngRow.GroupNo = (int)drow["F10group"];
                            newRestrictedModRngRow.Tin1 = drow["F11tin_1"].ToString().Replace("'", "");
                            newRestrictedModRngRow.Type1 = (int)drow["F12type_1"];
                            newRestrictedModRngRow.StartPer1 = (int)drow["F13stper_1"];
                            newRestrictedModRngRow.EndPer1 = (int)drow["F14enper_1"];
                            newRestrictedModRngRow.Status1 = (int)drow["F15stat_1"];
                            newRestrictedModRngRow.Tin2 = drow["F16tin_2"].ToString().Replace("'", "");
                            newRestrictedModRngRow.Type2 = (int)drow["F17type_2"];
                            newRestrictedModRngRow.StartPer2 = (int)drow["F18stper_2"];
                            newRestrictedModRngRow.EndPer2 = (int)drow["F19enper_2"];
                            newRestrictedModRngRow.Status2 = (int)drow["F20stat_2"];
                            // JurCD is taken from the range row itself, not from the module
                            // jurisdiction mapping above, so the STB remap does not touch it.
                            newRestrictedModRngRow.JurCD = (int)drow["F21JurCd"];

                            _TmpModule.RestrictedModRng.AddRestrictedModRngRow(newRestrictedModRngRow);
                        }
                    }
                }
            }
            #endregion


            // Progress 10 of 100, after the main module file.
            CompProgBar("", 0, 0, 0, 0, 10, 100, "");   //Progress Bar

            #region NetTIN files
            // NETTINS.TXT is optional. When absent, NetTINs stays empty and conversion goes on.
            returnCd = DoesFileExist(tmpZip, "NETTINS.TXT");
            if (returnCd == 0)
            {
                DataSet tempDS = new DataSet();
                // NETTINS.TXT has its own loader, and its -1 result is treated as "nothing to
                // load" below.
                returnCd = DataUtil.ldIntNetDataSetNetTINS(ref tempDS, tmpZip, "NETTINS.TXT", InterestNetSingleton.IntNetAppObj.Instance.CommonData);
                // A loader result of -1 is treated like an empty file and skipped. Any other
                // nonzero result ends the conversion as -70 plus that code, e.g. -2 gives -72.
                if (returnCd == 0)
                {
                    // The netting TINs are read from the loader's table "1000".
                    foreach (DataRow drow in tempDS.Tables["1000"].Rows)
                    {
                        TypedDataSets.dsModule.NetTINsRow newNetTINsRow = _TmpModule.NetTINs.NewNetTINsRow();

                        newNetTINsRow.SerialNo = drow["F10SerNo"].ToString();
                        newNetTINsRow.cTIN = drow["F11CTin"].ToString();
                        // ExpDT is kept as the integer found in F12ExpDate, with no date
                        // conversion.
                        newNetTINsRow.ExpDT = (int)drow["F12ExpDate"];

                        _TmpModule.NetTINs.AddNetTINsRow(newNetTINsRow);
                    }
                }
                else if (returnCd != -1)
                {
                    return -70 + returnCd;
                }
            }
            #endregion


            // Progress 20 of 100.
            CompProgBar("", 0, 0, 0, 0, 20, 100, "");   //Progress Bar

            #region Process/Module DAT concatenated to MODAIN.TXT

            // Receives the trimmed DAT_INDX.TXT text, which ends up as FileInfo.PSecW.
            String internalCounter = "";
            // A missing DAT_INDX.TXT is not an error. internalCounter stays empty and is stored as
            // PSecW below.
            returnCd = LoadDat_Indx(tmpZip, ref internalCounter);
            if (returnCd != 0)
                return -100 + returnCd;
            #endregion

            #region LocalRW dataset

            // A fresh dataset is loaded from SysData every time, so rows added to the
            // application's earlier INLocalRW object in memory are not carried over.
            TypedDataSets.dsLocalRW tmpLocalRW = new TypedDataSets.dsLocalRW();
            // The local registry has to be loaded before a new Identifier can be drawn against its
            // FileNumbers table.
            returnCd = vdbDataLayer.LoadVDBtoDS((DataSet)tmpLocalRW, _AppObj.SysData + @"\INLocalRW.dat");
            if (returnCd != 0)
                return -110 + returnCd;
            // The application-wide object is replaced at once, before any row is added. The rows
            // below therefore become visible to the rest of the application even if the file
            // update later fails.
            _AppObj.INLocalRW = tmpLocalRW;
            
            // Get new Serial Number
            RNG rng = new RNG(100, 1, 99999999, (DataTable)_AppObj.INLocalRW.FileNumbers, "Identifier");
            // This one number becomes the file's Identifier in FileNumbers, in FileDefaults and in
            // FileInfo (tmpFileInfoCopy.Identifier below), so all three agree. The Identifier read
            // from INFO_V600.TXT is not used.
            int ident = rng.getNo();
            // Only drops the reference; the generator is not used again.
            rng = null;
            // The new Identifier is recorded in FileNumbers in memory. The Update call below
            // writes it to INLocalRW.dat.
            TypedDataSets.dsLocalRW.FileNumbersRow newFileNumberRow = _AppObj.INLocalRW.FileNumbers.NewFileNumbersRow();
            newFileNumberRow.Identifier = ident;
            _AppObj.INLocalRW.FileNumbers.AddFileNumbersRow(newFileNumberRow);

            // Fixed start values for a converted file: current module 1, ShowFilter 4, DeleteCnt
            // 0, and the flags ViewAll, NettingOn, RMMulti and RMSingle set to 1. Only the three
            // dates come from the info file.
            TypedDataSets.dsLocalRW.FileDefaultsRow newFileDefaultsRow = _AppObj.INLocalRW.FileDefaults.NewFileDefaultsRow();
            newFileDefaultsRow.Identifier = ident;
            newFileDefaultsRow.CurrModNo = 1;
            newFileDefaultsRow.ViewAll = 1;
            newFileDefaultsRow.ShowFilter = 4;
            newFileDefaultsRow.NettingOn = 1;
            newFileDefaultsRow.RMMulti = 1;
            newFileDefaultsRow.RMSingle = 1;
            // CreateDT is the YYYYMMDD integer LoadInfoV600 built from the info file's date text.
            newFileDefaultsRow.CreateDT = (int)infoTable.Rows[0]["CreationDT"];
            newFileDefaultsRow.DeleteCnt = 0;
            // The names differ: RunToMulti takes RunToNet and RunToSingle takes RunToMod.
            newFileDefaultsRow.RunToMulti = (int)infoTable.Rows[0]["RunToNet"];
            newFileDefaultsRow.RunToSingle = (int)infoTable.Rows[0]["RunToMod"];
            _AppObj.INLocalRW.FileDefaults.AddFileDefaultsRow(newFileDefaultsRow);

            // The update runs on a copy. _AppObj.INLocalRW is switched to that copy only when the
            // write succeeds.
            DataSet tmpLocalRW_DS = ((DataSet)_AppObj.INLocalRW).Copy();

            // Names the only two tables that UpdateIndexedTable writes back to INLocalRW.dat.
            string[] datTables = new string[2];
            datTables[0] = "FileDefaults";
            datTables[1] = "FileNumbers";

            // Only the FileDefaults and FileNumbers tables are written back to INLocalRW.dat. This
            // happens before the new data file exists, and no later return in this method removes
            // these rows.
            using (UpdateIndexedTable dataLocalRW = new UpdateIndexedTable(_AppObj.SysData + @"\INLocalRW.dat", tmpLocalRW_DS, datTables))
            {
                // The IRPW and OIRPW values of vdbDataLayer are passed through to the update
                // unchanged.
                returnCd = dataLocalRW.Update(vdbDataLayer.IRPW, vdbDataLayer.OIRPW);
                if (returnCd != 0)
                {
                    // On this return _AppObj.INLocalRW is still the freshly loaded dataset, now
                    // carrying the two new rows in memory only.
                    return -120 + returnCd;
                }

                // Swapped in only when Update returned 0. The using block then disposes the
                // updater.
                _AppObj.INLocalRW = (TypedDataSets.dsLocalRW)tmpLocalRW_DS;
            }

#endregion

            #region FileInfo.dat
            //Add General Information, Versions, inituser, dataset location
            TypedDataSets.dsGeneral.FileInfoRow tmpFileInfoCopy = _TmpGeneral.FileInfo.NewFileInfoRow();
            // nVersion comes from the first CSV field of INFO_V600.TXT.
            tmpFileInfoCopy.nVersion = (int)infoTable.Rows[0]["nVersion"];
            // nRelease was parsed to a double, so this is that double's own text. For example, a
            // stored 6.50 comes back as "6.5" before the normalisation below.
            string tmpRel = infoTable.Rows[0]["nRelease"].ToString();

            // The release number is normalised to a fixed form. "6" becomes "6.0000" and "6.5"
            // becomes "6.5000". Longer values keep their first three characters and pad the rest
            // to three digits, so "6.25" becomes "6.2005".
            tmpFileInfoCopy.nRelease = tmpRel.Length > 3 ? tmpRel.Substring(0, 3) + tmpRel.Substring(3).PadLeft(3, '0') : tmpRel.Length > 1 ? tmpRel + "000" : tmpRel + ".0000";
            // FileType, CreationDT, ModCount and ModSource are copied as the integers LoadInfoV600
            // produced.
            tmpFileInfoCopy.FileType = (int)infoTable.Rows[0]["FileType"];
            tmpFileInfoCopy.CreationDT = (int)infoTable.Rows[0]["CreationDT"];
            tmpFileInfoCopy.ModCount = (int)infoTable.Rows[0]["ModCount"];
            tmpFileInfoCopy.ModSource = (int)infoTable.Rows[0]["ModSource"];
            tmpFileInfoCopy.ClientName = infoTable.Rows[0]["ClientName"].ToString();
            // Double quotes are removed a second time; LoadInfoV600 already stripped them from
            // this field.
            tmpFileInfoCopy.UserInit = infoTable.Rows[0]["UserInit"].ToString().Replace("\"", "");
            tmpFileInfoCopy.UserName = infoTable.Rows[0]["UserName"].ToString();
            tmpFileInfoCopy.UserOffice = infoTable.Rows[0]["UserOffice"].ToString();
            // "@@" marks a line break in the legacy text and becomes "\n\r". The same mapping is
            // applied to review, transcript, SOL and module comments.
            tmpFileInfoCopy.UserComments = infoTable.Rows[0]["UserComments"].ToString().Replace("@@", "\n\r");
            // The same run-to dates were also written into FileDefaults above.
            tmpFileInfoCopy.RunToNet = (int)infoTable.Rows[0]["RunToNet"];
            tmpFileInfoCopy.RunToMod = (int)infoTable.Rows[0]["RunToMod"];
            tmpFileInfoCopy.Identifier = ident;
            // LastUser and FileName are copied without change. FileName also feeds the client-name
            // fallback just below.
            tmpFileInfoCopy.LastUser = infoTable.Rows[0]["LastUser"].ToString();
            tmpFileInfoCopy.FileName = infoTable.Rows[0]["FileName"].ToString();
            // An empty client name falls back to the file name, upper-cased, with every ".DMI"
            // removed. Example: "case1.dmi" becomes "CASE1".
            if (tmpFileInfoCopy.ClientName.Length == 0)
            {
                tmpFileInfoCopy.ClientName = tmpFileInfoCopy.FileName.ToUpper().Replace(".DMI", "");
            }
            // An empty string when DAT_INDX.TXT was absent.
            tmpFileInfoCopy.PSecW = internalCounter;

            // This single FileInfo row makes _TmpGeneral qualify for the write list below.
            _TmpGeneral.FileInfo.AddFileInfoRow(tmpFileInfoCopy);

#endregion

            // The info table is not read after this point.
            infoTable.Dispose();

            // Progress 30 of 100.
            CompProgBar("", 0, 0, 0, 0, 30, 100, "");   //Progress Bar

            #region AcctAnal file

            // This result carries into the checks below. Nonzero means AASDATA.TXT is absent.
            returnCd = DoesFileExist(tmpZip, "AASDATA.TXT");

            // Stays empty when AASDATA.TXT is absent. Its tables are named 1006 to 1009 by the
            // loader.
            DataSet dsIRPData = new DataSet();

            if (returnCd == 0)
            {
                // AASDATA.TXT has its own loader. A result of -1 is treated below like an empty
                // file.
                returnCd = DataUtil.ldIntNetDataSetAAS(ref dsIRPData, tmpZip, "AASDATA.TXT", InterestNetSingleton.IntNetAppObj.Instance.CommonData);
                // returnCd carries into the check below. It stays nonzero when AASDATA.TXT is
                // absent, and stays -1 when the loader treats the file as empty. In both cases the
                // whole accounting-analysis block is skipped.
                if (returnCd != 0 && returnCd != -1)
                {
                    // The step base is -30, so a loader result of -2 gives -32.
                    return -30 + returnCd;
                }
            }


            if (returnCd == 0)
            {
                // Only TaskOrder, TaskDecode and StatusDecode are loaded from the shared file.
                TypedDataSets.AccAnalData aaData = new TypedDataSets.AccAnalData();
                // TaskDecode from the shared SysDataAAS.dat supplies the full task list used to
                // fill in tasks the legacy file did not store.
                returnCd = vdbDataLayer.LoadVDBtoDS((DataSet)aaData, _AppObj.CommonData + @"\SysDataAAS.dat", "TaskOrder", "TaskDecode", "StatusDecode");
                // Uses the same -30 base as the AASDATA loader, so a caller cannot tell these two
                // failures apart by base alone.
                if (returnCd != 0)
                {
                    return -30 + returnCd;
                }

                // Collects table names only so they can be sorted before processing.
                List<String> dsOrder = new List<string>();

                foreach (DataTable dt in dsIRPData.Tables)
                {
                    dsOrder.Add(dt.TableName);
                }
                // Table names are sorted so the AAS tables are handled in order 1006, 1007, 1008,
                // 1009. Review rows (1006) must exist before the 1008 and 1009 passes walk
                // _TmpAcctAnal.Review. PeriodList rows (1007) must exist before the 1009 pass
                // selects them by ReviewNo. Processing in dataset order instead could run those
                // passes against empty tables.
                dsOrder.Sort();
                // Debug.Print compiles only into DEBUG builds and has no effect on the conversion.
                Debug.Print("Count " + dsOrder.Count.ToString());
                foreach (string table in dsOrder)
                {
                    if (table == "1006")
                    {
                        // Table 1006 holds one row per review.
                        foreach (DataRow dcrow in dsIRPData.Tables["1006"].Rows)
                        {
                            // Rows with review number 0 are dropped. The PeriodList, GeneralTasks
                            // and ModuleTasks tables below drop a row only when all of their key
                            // fields are 0.
                            if ((int)dcrow["F10RevNo"] == 0)
                                continue;
                            TypedDataSets.dsAcctAnal.ReviewRow newReviewRow = _TmpAcctAnal.Review.NewReviewRow();
                            // ReviewNo keys every later GeneralTasks, ModuleTasks and PeriodList
                            // lookup for this review.
                            newReviewRow.ReviewNo = (int)dcrow["F10RevNo"];
                            newReviewRow.ReviewDesc = dcrow["F11RevDesc"].ToString();
                            newReviewRow.Comment = dcrow["F12Comment"].ToString().Replace("@@", "\n\r");
                            // StartDT, EndDT, QADT and RunToDT are copied as stored integers with
                            // no reformatting.
                            newReviewRow.StartDT = (int)dcrow["F13StartDt"];
                            newReviewRow.EndDT = (int)dcrow["F14EndDt"];
                            newReviewRow.ReviewerName = dcrow["F15RevName"].ToString();
                            newReviewRow.QAName = dcrow["F16QAName"].ToString();
                            newReviewRow.QADT = (int)dcrow["F17QADt"];
                            newReviewRow.RunToDT = (int)dcrow["F18RunTo"];
                            newReviewRow.ViewMod = (int)dcrow["F19ViewMod"];
                            // PDFPath is copied as text.
                            newReviewRow.PDFPath = dcrow["F20PDFPath"].ToString();
                            _TmpAcctAnal.Review.AddReviewRow(newReviewRow);
                        }
                    }
                    else if (table == "1007")
                    {
                        // Table 1007 lists which modules belong to which review.
                        foreach (DataRow pdrow in dsIRPData.Tables["1007"].Rows)
                        {
                            // A row with review 0 but a nonzero module is kept even though review
                            // 0 rows were dropped from 1006; the cleanup pass later removes it
                            // only if its module is missing or has TCList 1.
                            if ((int)pdrow["F10RevNo"] == 0 && (int)pdrow["F15AAMod"] == 0)
                                continue;

                            TypedDataSets.dsAcctAnal.PeriodListRow newPeriodListRow = _TmpAcctAnal.PeriodList.NewPeriodListRow();
                            newPeriodListRow.ReviewNo = (int)pdrow["F10RevNo"];
                            newPeriodListRow.ModNo = (int)pdrow["F15AAMod"];
                            // Only the review and module numbers are kept from this table.
                            _TmpAcctAnal.PeriodList.AddPeriodListRow(newPeriodListRow);
                        }
                    }
                    else if (table == "1008")
                    {
                        // Table 1008 holds review-level task statuses.
                        foreach (DataRow gtdrow in dsIRPData.Tables["1008"].Rows)
                        {
                            // Dropped only when both review and task number are 0. A task row for
                            // review 0 with a real task number is kept.
                            if ((int)gtdrow["F10RevNo"] == 0 && (int)gtdrow["F11TaskNo"] == 0)
                                continue;
                            TypedDataSets.dsAcctAnal.GeneralTasksRow newGeneralTasksRow = _TmpAcctAnal.GeneralTasks.NewGeneralTasksRow();
                            newGeneralTasksRow.ReviewNo = (int)gtdrow["F10RevNo"];
                            newGeneralTasksRow.TaskNo = (int)gtdrow["F11TaskNo"];
                            // StatCD and StatSource come from F12StatCD and F14StatSrc.
                            newGeneralTasksRow.StatCD = (int)gtdrow["F12StatCD"];
                            newGeneralTasksRow.StatSource = (int)gtdrow["F14StatSrc"];
                            _TmpAcctAnal.GeneralTasks.AddGeneralTasksRow(newGeneralTasksRow);
                        }

                        // Every review gets a GeneralTasks row for each TaskDecode task of TypeCD
                        // 1 or 3. Tasks the file lacked are added with the fixed values 1 and 0.
                        foreach (TypedDataSets.dsAcctAnal.ReviewRow newGeneralTasksRow in _TmpAcctAnal.Review)
                        {
                            // The TaskDecode filter runs once per review, returning every task of
                            // type 1 or 3.
                            foreach (DataRow taskRow in ((DataTable)aaData.TaskDecode).Select("TypeCD in (1,3)"))
                            {
                                TypedDataSets.AccAnalData.TaskDecodeRow taskDecodeRow = (TypedDataSets.AccAnalData.TaskDecodeRow)taskRow;
                                // Tasks already present from the file keep their stored status;
                                // only missing tasks are added.
                                if (_TmpAcctAnal.GeneralTasks.FindByReviewNoTaskNo(newGeneralTasksRow.ReviewNo, taskDecodeRow.TaskNo) == null)
                                {
                                    _TmpAcctAnal.GeneralTasks.AddGeneralTasksRow(newGeneralTasksRow.ReviewNo, taskDecodeRow.TaskNo, 1, 0);
                                }
                            }

                            // Status is copied from task 40 to 41, from 50 to 51 and 52, and from
                            // 350 to 351. Each FindBy must return a row. If TaskDecode does not
                            // supply these task numbers, the null result throws and the conversion
                            // ends as -9999.
                            int val40 = _TmpAcctAnal.GeneralTasks.FindByReviewNoTaskNo(newGeneralTasksRow.ReviewNo, 40).StatCD;
                            int val40s = _TmpAcctAnal.GeneralTasks.FindByReviewNoTaskNo(newGeneralTasksRow.ReviewNo, 40).StatSource;
                            _TmpAcctAnal.GeneralTasks.FindByReviewNoTaskNo(newGeneralTasksRow.ReviewNo, 41).StatCD = val40;
                            _TmpAcctAnal.GeneralTasks.FindByReviewNoTaskNo(newGeneralTasksRow.ReviewNo, 41).StatSource = val40s;

                            // Task 50 is read before 51 or 52 is written, so both receive task
                            // 50's stored status.
                            int val50 = _TmpAcctAnal.GeneralTasks.FindByReviewNoTaskNo(newGeneralTasksRow.ReviewNo, 50).StatCD;
                            int val50s = _TmpAcctAnal.GeneralTasks.FindByReviewNoTaskNo(newGeneralTasksRow.ReviewNo, 50).StatSource;
                            _TmpAcctAnal.GeneralTasks.FindByReviewNoTaskNo(newGeneralTasksRow.ReviewNo, 51).StatCD = val50;
                            _TmpAcctAnal.GeneralTasks.FindByReviewNoTaskNo(newGeneralTasksRow.ReviewNo, 52).StatCD = val50;
                            _TmpAcctAnal.GeneralTasks.FindByReviewNoTaskNo(newGeneralTasksRow.ReviewNo, 51).StatSource = val50s;
                            _TmpAcctAnal.GeneralTasks.FindByReviewNoTaskNo(newGeneralTasksRow.ReviewNo, 52).StatSource = val50s;

                            // The same copy for task 350 to 351. A missing 350 or 351 row throws
                            // just as for 40 and 50.
                            int val350 = _TmpAcctAnal.GeneralTasks.FindByReviewNoTaskNo(newGeneralTasksRow.ReviewNo, 350).StatCD;
                            int val350s = _TmpAcctAnal.GeneralTasks.FindByReviewNoTaskNo(newGeneralTasksRow.ReviewNo, 350).StatSource;
                            _TmpAcctAnal.GeneralTasks.FindByReviewNoTaskNo(newGeneralTasksRow.ReviewNo, 351).StatCD = val350;
                            _TmpAcctAnal.GeneralTasks.FindByReviewNoTaskNo(newGeneralTasksRow.ReviewNo, 351).StatSource = val350s;
                        }

                    }
                    else if (table == "1009")
                    {
                        // Table 1009 holds module-level task statuses per review.
                        foreach (DataRow amtdrow in dsIRPData.Tables["1009"].Rows)
                        {
                            // Dropped only when review, module and task are all 0.
                            if ((int)amtdrow["F10RevNo"] == 0 && (int)amtdrow["F11AAMod"] == 0 && (int)amtdrow["F12TaskNo"] == 0)
                                continue;
                            TypedDataSets.dsAcctAnal.ModuleTasksRow newModuleTasksRow = _TmpAcctAnal.ModuleTasks.NewModuleTasksRow();
                            // StatCD and StatSource come from F13StatCd and F15StatSrc.
                            newModuleTasksRow.ReviewNo = (int)amtdrow["F10RevNo"];
                            newModuleTasksRow.ModNo = (int)amtdrow["F11AAMod"];
                            newModuleTasksRow.TaskNo = (int)amtdrow["F12TaskNo"];
                            newModuleTasksRow.StatCD = (int)amtdrow["F13StatCd"];
                            newModuleTasksRow.StatSource = (int)amtdrow["F15StatSrc"];
                            _TmpAcctAnal.ModuleTasks.AddModuleTasksRow(newModuleTasksRow);
                        }

                        // The 1009 pass relies on Review and PeriodList, which the sorted order
                        // filled earlier.
                        foreach (TypedDataSets.dsAcctAnal.ReviewRow newModTasksRow in _TmpAcctAnal.Review)
                        {
                            // Each module listed for a review gets every TypeCD 2 task, and then
                            // task 341 takes the status of task 340. Both tasks must therefore
                            // exist for every listed module.
                            foreach (DataRow periodListRow in _TmpAcctAnal.PeriodList.Select("ReviewNo=" + newModTasksRow.ReviewNo.ToString()))
                            {
                                // The Select result is typed as DataRow, so it is cast back to the
                                // typed PeriodList row for its ModNo.
                                TypedDataSets.dsAcctAnal.PeriodListRow periodListDataRow = (TypedDataSets.dsAcctAnal.PeriodListRow)periodListRow;

                                // Type 2 tasks are the per-module ones. The filter runs again for
                                // each module of each review.
                                foreach (DataRow taskRow in ((DataTable)aaData.TaskDecode).Select("TypeCD in (2)"))
                                {
                                    TypedDataSets.AccAnalData.TaskDecodeRow taskDecodeRow = (TypedDataSets.AccAnalData.TaskDecodeRow)taskRow;
                                    // The lookup takes the module number third, while the add call
                                    // below takes it last, after the two fixed values 1 and 0.
                                    if (_TmpAcctAnal.ModuleTasks.FindByReviewNoTaskNoModNo(newModTasksRow.ReviewNo, taskDecodeRow.TaskNo, periodListDataRow.ModNo) == null)
                                    {
                                        _TmpAcctAnal.ModuleTasks.AddModuleTasksRow(newModTasksRow.ReviewNo, taskDecodeRow.TaskNo, 1, 0, periodListDataRow.ModNo);
                                    }
                                }


                                // FindBy returns null when task 340 or 341 is absent for this
                                // module, and the .StatCD access then throws, ending the
                                // conversion as -9999.
                                int val340 = _TmpAcctAnal.ModuleTasks.FindByReviewNoTaskNoModNo(newModTasksRow.ReviewNo, 340, periodListDataRow.ModNo).StatCD;
                                int val340s = _TmpAcctAnal.ModuleTasks.FindByReviewNoTaskNoModNo(newModTasksRow.ReviewNo, 340, periodListDataRow.ModNo).StatSource;
                                _TmpAcctAnal.ModuleTasks.FindByReviewNoTaskNoModNo(newModTasksRow.ReviewNo, 341, periodListDataRow.ModNo).StatCD = val340;
                                _TmpAcctAnal.ModuleTasks.FindByReviewNoTaskNoModNo(newModTasksRow.ReviewNo, 341, periodListDataRow.ModNo).StatSource = val340s;
                            }
                        }

                    }
                }
                // This indexes the first Review row. If the file produced no review rows, this
                // throws and the conversion ends as -9999.
                _TmpAcctAnal.UserSelectionSettings.AddUserSelectionSettingsRow(_TmpAcctAnal.Review[0].ReviewNo);


            }


            #endregion

            // Progress 40 of 100.
            CompProgBar("", 0, 0, 0, 0, 40, 100, "");   //Progress Bar

            #region Load Module DATs
            // Hashtable enumeration has no set order, so modules are processed, and their rows
            // appended, in an order unrelated to module number or file order.
            foreach (DictionaryEntry de in hashModList)
            {
                // Module files are named from the module number padded to six digits. Module 42
                // reads MD000042.TXT and MC000042.TXT.
                String modFile = "MD" + hashModList[de.Key].ToString().PadLeft(6, '0') + ".TXT";
                String modCommFile = "MC" + hashModList[de.Key].ToString().PadLeft(6, '0') + ".TXT";
                // Maps penalty number to calculation table number for this module only; a new one
                // is made per module.
                Hashtable hash = new Hashtable();

                // Filled by LoadMCFile with the standard and internal parts of the module comment.
                String stdComment = "", intComment = "";

                // LoadMCFile returns 0 with both comments empty when the MC file is absent. A
                // ModComm row is added only when one of the two comments has text.
                returnCd = LoadMCFile(tmpZip, modCommFile, ref stdComment, ref intComment);
                // Step base -80, so an extraction failure of -3 becomes -83.
                if (returnCd != 0)
                    return -80 + returnCd;

                if (stdComment.Length > 0 || intComment.Length > 0)
                {
                    // At most one ModComm row per module, keyed by ModNo.
                    TypedDataSets.dsModule.ModCommRow newModCommRow = _TmpModule.ModComm.NewModCommRow();
                    newModCommRow.ModNo = (int)hashModList[de.Key];
                    newModCommRow.ExternalComm = stdComment.Replace("@@", "\n\r");
                    newModCommRow.InternalComm = intComment.Replace("@@", "\n\r");
                    _TmpModule.ModComm.AddModCommRow(newModCommRow);
                }

                // A fresh dataset per module, so table names such as "1000" refer to this MD file
                // only.
                DataSet tempDS = new DataSet();
                // modFile is already a string; ToString returns the same text.
                returnCd = DataUtil.ldIntNetDataSet(ref tempDS, tmpZip, modFile.ToString(), InterestNetSingleton.IntNetAppObj.Instance.CommonData);
                // -1 from the loader means the MD file has nothing to load. The module keeps its
                // main-table fields, and its detail tables and penalties are skipped.
                if (returnCd == -1 || returnCd == 0)
                {
                }
                else
                {
                    return -90 + returnCd;
                }

                // Only a full load (0) reaches the detail tables. A -1 leaves the module with its
                // main fields only.
                if (returnCd == 0)
                {

                    // Inside an MD file the numbers mean something else: 1000 is penalty summaries
                    // and 1010 is module detail, not the MODMAIN tables of the same names.
                    foreach (DataTable dtbl in tempDS.Tables)
                    {
                        // Table 1010 supplies the detail fields of the module row.
                        if (dtbl.TableName.ToString() == "1010")
                        {
                            foreach (DataRow drow in dtbl.Rows)
                            {
                                int tmp = (int)hashModList[de.Key];
                                // tmp is the module number, the same one used to name this MD
                                // file.
                                TypedDataSets.dsModule.ModuleRow moduleRow = _TmpModule.Module.FindByModNo(tmp);
                                // Table 1010 only fills in fields of the module row created from
                                // MODMAIN.TXT. A module number with no such row is ignored.
                                if (moduleRow != null)
                                {
                                    moduleRow.GattOn = (int)drow["F10gatton"];
                                    moduleRow.GattDT = (int)drow["F11gattdt"];
                                    moduleRow.GattAmount = Convert.ToDouble(drow["F12gattamt"]);
                                    moduleRow.HotOn = (int)drow["F13hoton"];
                                    moduleRow.HotDT = (int)drow["F14hotdt"];
                                    moduleRow.HotAmount = Convert.ToDouble(drow["F15hotamt"]);
                                    moduleRow.GattMeth = (int)drow["F16gattmth"];
                                    moduleRow.ResetHot = (int)drow["F18resetht"];
                                    moduleRow.Hot2DT = (int)drow["F19hot2dt"];
                                    moduleRow.NetOverDT = (int)drow["F20dnetov"];
                                    moduleRow.NetUnderDT = (int)drow["F21dnetun"];
                                    moduleRow.OtherDT = (int)drow["F29otherdt"];
                                    // TaxStatus, ClaimOf, ClaimStatus and IRSTaxStatus are kept as
                                    // text.
                                    moduleRow.TaxStatus = drow["F30TaxStat"].ToString();
                                    moduleRow.ASED = (int)drow["F31ASED"];
                                    moduleRow.RDD = (int)drow["F32RDD"];
                                    moduleRow.AAReviewDT = (int)drow["F33AARevDt"];
                                    moduleRow.ArchiveStatus = (int)drow["F34ArcStat"];
                                    moduleRow.NetPotUnder = Convert.ToDouble(drow["F35NetPUnd"]);
                                    moduleRow.NetPotOver = Convert.ToDouble(drow["F36NetPOvr"]);
                                    moduleRow.ComputedBal = Convert.ToDouble(drow["F37CompBal"]);
                                    moduleRow.LastRunDT = (int)drow["F38LstRnDt"];
                                    moduleRow.ClaimDT = (int)drow["F39ClmDt"];
                                    moduleRow.ClaimOf = drow["F40ClmOf"].ToString();
                                    moduleRow.ClaimAllowedDT = (int)drow["F41ClmAll"];
                                    moduleRow.ClaimStatus = drow["F42ClmStat"].ToString();
                                    moduleRow.IRSTaxStatus = drow["F43IRSTax"].ToString();
                                }
                            }
                        }
                        else if (dtbl.TableName.ToString() == "1012")
                        {
                            foreach (DataRow drow in dtbl.Rows)
                            {
                                // Table 1012 holds the module's transcript, one row per
                                // transaction.
                                TypedDataSets.dsModule.TranscriptRow newTransCriptRow = _TmpModule.Transcript.NewTranscriptRow();
                                newTransCriptRow.ModNo = (int)hashModList[de.Key];
                                // TxnNo is the transaction number within the module.
                                // Cross-reference, SOL and penalty child rows use it to point back
                                // here.
                                newTransCriptRow.TxnNo = (int)drow["F10rectran"];
                                newTransCriptRow.Added = (int)drow["F11added"];
                                newTransCriptRow.TranCD = (int)drow["F12code"];
                                newTransCriptRow.TxnDT = (int)drow["F13date"];
                                newTransCriptRow.TxnAMT = Convert.ToDouble(drow["F14amount"]);
                                newTransCriptRow.Excluded = (int)drow["F15exclude"];
                                newTransCriptRow.AdjDT = (int)drow["F16adjdt"];
                                newTransCriptRow.SuspDT = (int)drow["F17suspdt"];
                                newTransCriptRow.CancelTxnNo = (int)drow["F18cancel"];
                                newTransCriptRow.RefNo = (int)drow["F19idnum"];
                                newTransCriptRow.TranType = (int)drow["F20trantyp"];
                                newTransCriptRow.XrefTaxID = drow["F21xtaxid"].ToString();
                                newTransCriptRow.XrefYR = (int)drow["F22xyr"];
                                newTransCriptRow.XrefMO = (int)drow["F23xmo"];
                                // The cross-reference tax type goes through the same CheckTaxType
                                // call as the module tax type, but the STB remap is not applied
                                // here.
                                newTransCriptRow.XrefTaxType = DataUtil.CheckTaxType((int)drow["F24xtypeno"]);
                                newTransCriptRow.XrefModDesc = drow["F25xmoddsc"].ToString();
                                newTransCriptRow.XrefTxnNo = (int)drow["F26xrectrn"];
                                newTransCriptRow.ExcludeCD = (int)drow["F27excode"];
                                newTransCriptRow.ReduceGATT = (int)drow["F28gattred"];
                                newTransCriptRow.SuspCD = (int)drow["F29suspcd"];
                                newTransCriptRow.StatExpDT = (int)drow["F32statexp"];
                                newTransCriptRow.DMIAdded = (int)drow["F35dmiadd"];
                                // The transcript and SOL comments take the "@@" line-break
                                // mapping; AbbrComment does not.
                                newTransCriptRow.Comment = drow["F36comment"].ToString().Replace("@@", "\n\r");
                                newTransCriptRow.AbbrComment = drow["F37abbrcom"].ToString();
                                newTransCriptRow.DataSrce = (int)drow["F38datasrc"];
                                newTransCriptRow.SOLStartDT = (int)drow["F39SOLStDt"];
                                newTransCriptRow.SOLStartAMT = Convert.ToDouble(drow["F40SOLStAm"]);
                                newTransCriptRow.IRSSOL = (int)drow["F41IRSSOL"];
                                newTransCriptRow.SOLComment = drow["F42SOLComm"].ToString().Replace("@@", "\n\r");
                                newTransCriptRow.PaymentRefund = Convert.ToDouble(drow["F43PmRfAmt"]);
                                // Negative transaction, adjustment and suspension dates are stored
                                // as 0.
                                if (newTransCriptRow.TxnDT < 0)
                                    newTransCriptRow.TxnDT = 0;
                                if (newTransCriptRow.AdjDT < 0)
                                    newTransCriptRow.AdjDT = 0;
                                if (newTransCriptRow.SuspDT < 0)
                                    newTransCriptRow.SuspDT = 0;

                                // Rows are added in file order with no duplicate check.
                                _TmpModule.Transcript.AddTranscriptRow(newTransCriptRow);
                            }
                        }
                        else if (dtbl.TableName.ToString() == "1018")
                        {
                            foreach (DataRow drow in dtbl.Rows)
                            {
                                // Table 1018 holds one SOL profile extension per transaction.
                                TypedDataSets.dsModule.SOLProfileExtRow newSOLProfileExt = _TmpModule.SOLProfileExt.NewSOLProfileExtRow();
                                newSOLProfileExt.ModNo = (int)hashModList[de.Key];
                                newSOLProfileExt.TxnNo = (int)drow["F10RecTran"];
                                newSOLProfileExt.SPGATTAMT = Convert.ToDouble(drow["F11SPGttAm"]);
                                newSOLProfileExt.SPStatusCD = (int)drow["F12SPStat"];
                                newSOLProfileExt.SPEndDT = (int)drow["F13SPEndDt"];
                                _TmpModule.SOLProfileExt.AddSOLProfileExtRow(newSOLProfileExt);
                            }

                        }
                        else if (dtbl.TableName.ToString() == "1019")
                        {
                            foreach (DataRow drow in dtbl.Rows)
                            {
                                // Table 1019 lists profile transactions under a main transaction,
                                // linked by TxnNo and ProfileTxnNo.
                                TypedDataSets.dsModule.SOLProfileTxnsRow newSOLProfileTxns = _TmpModule.SOLProfileTxns.NewSOLProfileTxnsRow();
                                newSOLProfileTxns.ModNo = (int)hashModList[de.Key];
                                newSOLProfileTxns.TxnNo = (int)drow["F10RecTran"];
                                newSOLProfileTxns.ProfileTxnNo = (int)drow["F11TxnNo"];
                                newSOLProfileTxns.ProfileAMT = Convert.ToDouble(drow["F12Amount"]);
                                newSOLProfileTxns.ProfileSuspDT = (int)drow["F13SuspDt"];
                                newSOLProfileTxns.ProfileAdjDT = (int)drow["F14AdjDt"];
                                _TmpModule.SOLProfileTxns.AddSOLProfileTxnsRow(newSOLProfileTxns);

                            }
                        }
                        else if (dtbl.TableName == "1000")
                        {
                            // Table 1000 of an MD file lists the module's penalties.
                            foreach (DataRow drow in dtbl.Rows)
                            {
                                // Each summary row is added before its calculation table is
                                // checked. The penalty pass below deletes it again when that table
                                // is missing.
                                TypedDataSets.dsModule.PenaltySummaryRow newPenaltySummary = _TmpModule.PenaltySummary.NewPenaltySummaryRow();
                                newPenaltySummary.ModNo = (int)hashModList[de.Key];
                                // PenNo selects the branch of the penalty pass below, e.g. 104002
                                // goes to the FTD branch.
                                newPenaltySummary.PenNo = (int)drow["F10PenNo"];
                                newPenaltySummary.RetDueDT = (int)drow["F12RetDue"];
                                newPenaltySummary.RunToDT = (int)drow["F13ThruDt"];
                                newPenaltySummary.ExtRetDueDT = (int)drow["F14ExtDt"];
                                newPenaltySummary.RetRecDT = (int)drow["F15RetRecd"];
                                _TmpModule.PenaltySummary.AddPenaltySummaryRow(newPenaltySummary);
                                // Each penalty number may appear only once per module, because
                                // Hashtable.Add throws on a repeat.
                                hash.Add(drow["F10PenNo"], drow["F11CalcTbl"]);
                            }
                        }
                        else if (dtbl.TableName == "1001")
                        {
                            // A row with ValCD 5016 that is directly followed by another 5016 row
                            // with the same F10RecTran is relabelled 5015, and the follower is
                            // skipped. Example: rows (5016, txn 7), (5016, txn 7), (5016, txn 9)
                            // become 5015, 5016, 5016. This must run before the TranVal loop
                            // below, because ValCD is part of that loop's duplicate key: a pair
                            // with equal values keeps both rows only once they differ in code.
                            int grp = 0;
                            //remove second table5005's in pair
                            for (int i = 0; i < dtbl.Rows.Count; i++)
                            {
                                // Detection uses Convert.ToInt32, which accepts any numeric cell,
                                // while the TranVal loop below still uses strict (int) casts.
                                if (Convert.ToInt32(dtbl.Rows[i]["F11ValCD"]) == 5016)
                                {
                                    grp = (int)dtbl.Rows[i]["F10RecTran"];
                                    if (i + 1 < dtbl.Rows.Count)
                                    {
                                        if (Convert.ToInt32(dtbl.Rows[i + 1]["F11ValCD"]) == 5016 && Convert.ToInt32(dtbl.Rows[i + 1]["F10RecTran"]) == grp)
                                        {
                                            // The change is made in the loaded table itself, so
                                            // the TranVal loop below reads 5015 for this row.
                                            dtbl.Rows[i]["F11ValCD"] = 5015;
                                            // Skips the follower, so a third 5016 row for the same
                                            // transaction starts a new check of its own.
                                            i++;
                                        }
                                    }
                                }
                            }

                            // By now the table holds the relabelled codes, and rows are added in
                            // file order.
                            foreach (DataRow drow in dtbl.Rows)
                            {
                                // ModNo comes from the module entry, not from the row. MD rows
                                // carry no module number of their own.
                                TypedDataSets.dsProc.TranValRow newTranVal = _TmpProc.TranVal.NewTranValRow();
                                newTranVal.ModNo = (int)hashModList[de.Key];
                                newTranVal.TxnNo = (int)drow["F10RecTran"];
                                newTranVal.ValCD = (int)drow["F11ValCD"];
                                newTranVal.sValue = drow["F12Value"].ToString();
                                newTranVal.OrigVal = drow["F13OrigVal"].ToString();

                                // Duplicates are judged on ModNo, TxnNo, ValCD and sValue. OrigVal
                                // does not take part, so the first row's OrigVal is the one kept.
                                if (_TmpProc.TranVal.FindByModNoTxnNoValCDsValue(newTranVal.ModNo,
                                    newTranVal.TxnNo,
                                    newTranVal.ValCD,
                                    newTranVal.sValue) == null)
                                {
                                    _TmpProc.TranVal.AddTranValRow(newTranVal);
                                }
                            }
                        }
                        else if (dtbl.TableName == "1002")
                        {
                            foreach (DataRow drow in dtbl.Rows)
                            {
                                // Table 1002 holds module-level validation values.
                                TypedDataSets.dsProc.ModValRow newModValRow = _TmpProc.ModVal.NewModValRow();
                                newModValRow.ModNo = (int)hashModList[de.Key];
                                newModValRow.ValCD = (int)drow["F10ValCD"];
                                newModValRow.sValue = drow["F11Value"].ToString();

                                // Duplicates are judged on module, code and value, so the same
                                // code may appear with different values.
                                if (_TmpProc.ModVal.FindByModNoValCDsValue(newModValRow.ModNo, newModValRow.ValCD, newModValRow.sValue) == null)
                                {
                                    _TmpProc.ModVal.AddModValRow(newModValRow);
                                }
                            }
                        }
                        else if (dtbl.TableName == "1003")
                        {
                            foreach (DataRow drow in dtbl.Rows)
                            {
                                // Table 1003 holds module status history, added without a
                                // duplicate check.
                                TypedDataSets.dsProc.ModStatusRow newModStatus = _TmpProc.ModStatus.NewModStatusRow();
                                newModStatus.ModNo = (int)hashModList[de.Key];
                                newModStatus.StatCD = (int)drow["F10StatCD"];
                                newModStatus.StatCYC = (int)drow["F11StatCyc"];
                                newModStatus.StatDT = (int)drow["F12StatDt"];
                                newModStatus.StatAMT = Convert.ToDouble(drow["F13StatAmt"]);
                                newModStatus.CycleDelay = (int)drow["F14CycDel"];
                                newModStatus.NextNoticeNo = (int)drow["F15NxNotNo"];
                                newModStatus.BalCycleDelay = (int)drow["F16BalCycD"];
                                newModStatus.DPSCD = drow["F17DPSCD"].ToString();
                                newModStatus.TMIACD = drow["F18TMIACD"].ToString();
                                newModStatus.StatCDCounter = (int)drow["F19Counter"];
                                _TmpProc.ModStatus.AddModStatusRow(newModStatus);
                            }
                        }
                        else if (dtbl.TableName == "1004")
                        {
                            foreach (DataRow drow in dtbl.Rows)
                            {
                                // Table 1004 holds module notices.
                                TypedDataSets.dsProc.ModNoticeRow newModNotice = _TmpProc.ModNotice.NewModNoticeRow();
                                newModNotice.ModNo = (int)hashModList[de.Key];
                                newModNotice.NotType = drow["F10NotType"].ToString();
                                newModNotice.NotAOCD = (int)drow["F11NotAOCD"];
                                newModNotice.NotCYC = (int)drow["F12NotCyc"];
                                newModNotice.NotSrceCD = drow["F13NotScCD"].ToString();
                                newModNotice.NotAMT = Convert.ToDouble(drow["F14NotAmt"]);
                                newModNotice.NotSuppCD = (int)drow["F15NotSpCD"];
                                newModNotice.SecTDASelCD = drow["F16STDASCD"].ToString();
                                newModNotice.DisChkReasCD = (int)drow["F17DCKRCD"];
                                newModNotice.UnallowCD = drow["F18UnallCD"].ToString();
                                newModNotice.NonFilerCD = drow["F19NonFICD"].ToString();
                                newModNotice.NotCDCounter = (int)drow["F20Counter"];
                                _TmpProc.ModNotice.AddModNoticeRow(newModNotice);
                            }

                        }
                        else if (dtbl.TableName == "1005")
                        {
                            foreach (DataRow drow in dtbl.Rows)
                            {
                                // Table 1005 holds master-file status rows.
                                TypedDataSets.dsProc.MFStatRow newMFStat = _TmpProc.MFStat.NewMFStatRow();
                                newMFStat.ModNo = (int)hashModList[de.Key];
                                newMFStat.MFStatCD = (int)drow["F10MFStCD"];
                                newMFStat.MFStatCYC = (int)drow["F11MFStCyc"];
                                newMFStat.MFStatDT = (int)drow["F12MFStDt"];
                                newMFStat.MFStatAMT = Convert.ToDouble(drow["F13MFStAmt"]);
                                newMFStat.MFStatIND = drow["F14MFStInd"].ToString();
                                newMFStat.MFSelCD = (int)drow["F15MFSelCD"];
                                newMFStat.MFStatAOCD = drow["F16MFStACD"].ToString();
                                newMFStat.MFExtDT = (int)drow["F17MFExtDt"];
                                newMFStat.MFStatCDCounter = (int)drow["F18Counter"];
                                newMFStat.MFOther = drow["F19MFOther"].ToString();

                                _TmpProc.MFStat.AddMFStatRow(newMFStat);

                            }

                        }
                        else if (dtbl.TableName == "1006")
                        {
                            foreach (DataRow drow in dtbl.Rows)
                            {
                                // Table 1006 holds abstracts. AbstNo is kept as text.
                                TypedDataSets.dsProc.AbstractRow newAbstract = _TmpProc.Abstract.NewAbstractRow();
                                newAbstract.ModNo = (int)hashModList[de.Key];
                                newAbstract.TxnNo = (int)drow["F10RecTran"];
                                newAbstract.AbstNo = drow["F11AbstNum"].ToString();
                                newAbstract.AbstAMT = Convert.ToDouble(drow["F12AbstAmt"]);
                                newAbstract.AbstCounter = (int)drow["F13Counter"];
                                _TmpProc.Abstract.AddAbstractRow(newAbstract);
                            }

                        }
                        else if (dtbl.TableName == "1007")
                        {
                            foreach (DataRow drow in dtbl.Rows)
                            {
                                // Table 1007 holds liabilities per transaction.
                                TypedDataSets.dsProc.LiabilityRow newLiability = _TmpProc.Liability.NewLiabilityRow();
                                newLiability.ModNo = (int)hashModList[de.Key];
                                newLiability.TxnNo = (int)drow["F10RecTran"];
                                newLiability.LiabCNT = (int)drow["F11LiabCnt"];
                                newLiability.LiabDT = (int)drow["F12LiabDt"];
                                newLiability.LiabAMT = Convert.ToDouble(drow["F13LiabAmt"]);

                                _TmpProc.Liability.AddLiabilityRow(newLiability);
                            }
                        }
                        else if (dtbl.TableName == "1008")
                        {
                            foreach (DataRow drow in dtbl.Rows)
                            {
                                // Table 1008 holds the Ret11 abstract rows per transaction.
                                TypedDataSets.dsProc.Ret11AbstractRow newRet11Abstract = _TmpProc.Ret11Abstract.NewRet11AbstractRow();
                                newRet11Abstract.ModNo = (int)hashModList[de.Key];
                                newRet11Abstract.TxnNo = (int)drow["F10RecTran"];
                                newRet11Abstract.IRSNo = (int)drow["F11IRSNum"];
                                newRet11Abstract.NumLoc = (int)drow["F12NumLoc"];
                                newRet11Abstract.IRSAMT = Convert.ToDouble(drow["F13IRSAmt"]);
                                newRet11Abstract.TxnCounter = (int)drow["F14Counter"];

                                _TmpProc.Ret11Abstract.AddRet11AbstractRow(newRet11Abstract);
                            }
                        }
                        else if (dtbl.TableName == "1009")
                        {
                            foreach (DataRow drow in dtbl.Rows)
                            {
                                // Table 1009 holds state reductions per transaction; StateCD and
                                // PrimSecCD are text.
                                TypedDataSets.dsProc.StateRedRow newStateRed = _TmpProc.StateRed.NewStateRedRow();
                                newStateRed.ModNo = (int)hashModList[de.Key];
                                newStateRed.TxnNo = (int)drow["F10RecTran"];
                                newStateRed.StateCD = drow["F11StateCD"].ToString();
                                newStateRed.CredRedAMT = Convert.ToDouble(drow["F12CRAmt"]);
                                newStateRed.PrimSecCD = drow["F13PrSecCD"].ToString();
                                newStateRed.TxnCounter = (int)drow["F14Counter"];
                                _TmpProc.StateRed.AddStateRedRow(newStateRed);
                            }
                        }
                        else if (dtbl.TableName == "1013")
                        {
                            foreach (DataRow drow in dtbl.Rows)
                            {
                                // Table 1013 holds QuickCalc headers, one per QCNo.
                                TypedDataSets.dsQuickCalc.QuickCalcsHdrRow newQCHdr = _TmpQuickCalc.QuickCalcsHdr.NewQuickCalcsHdrRow();
                                newQCHdr.ModNo = (int)hashModList[de.Key];
                                newQCHdr.QCNo = (int)drow["F10QCNum"];
                                newQCHdr.RunSetDesc = drow["F11RunDesc"].ToString();
                                newQCHdr.RunToDT = (int)drow["F12RunToDt"];
                                newQCHdr.RunMeth = (int)drow["F13RunMeth"];
                                newQCHdr.OverHG = (int)drow["F14OverHG"];

                                // The header carries its own GATT and HOT settings, separate from
                                // those on the module row.
                                newQCHdr.GattOn = (int)drow["F15GattOn"];
                                newQCHdr.GattDT = (int)drow["F16GattDt"];
                                newQCHdr.GattAmount = Convert.ToDouble(drow["F17GattAmt"]);
                                newQCHdr.GattMeth = (int)drow["F18GattMth"];
                                newQCHdr.HotOn = (int)drow["F19HotOn"];
                                newQCHdr.HotDT = (int)drow["F20HotDt"];
                                newQCHdr.HotAmount = Convert.ToDouble(drow["F21HotAmt"]);
                                newQCHdr.HotMeth = (int)drow["F22HotMth"];
                                newQCHdr.ResetHot = (int)drow["F23ResetHt"];
                                newQCHdr.Hot2DT = (int)drow["F24Hot2Dt"];

                                // The Iss fields are copied as stored.
                                newQCHdr.IssType = (int)drow["F25IssType"];
                                newQCHdr.IssNo = (int)drow["F26IssNum"];
                                newQCHdr.IssOpen = (int)drow["F27IssOpen"];

                                _TmpQuickCalc.QuickCalcsHdr.AddQuickCalcsHdrRow(newQCHdr);

                            }
                        }
                        else if (dtbl.TableName == "1011")
                        {

                            foreach (DataRow drow in dtbl.Rows)
                            {
                                // Table 1011 holds the transaction lines of each QuickCalc, tied
                                // to the header by QCNo.
                                TypedDataSets.dsQuickCalc.QuickCalcsDetRow newQCDetRow = _TmpQuickCalc.QuickCalcsDet.NewQuickCalcsDetRow();
                                newQCDetRow.ModNo = (int)hashModList[de.Key];
                                newQCDetRow.QCNo = (int)drow["F10QCNum"];
                                newQCDetRow.TxnNo = (int)drow["F11rectran"];
                                newQCDetRow.ExclCD = (int)drow["F12exclcd"];
                                newQCDetRow.AdjDT = (int)drow["F13adjdt"];
                                newQCDetRow.SuspDT = (int)drow["F14suspdt"];
                                newQCDetRow.Include = (int)drow["F15include"];
                                newQCDetRow.Override = (int)drow["F16OverRd"];

                                _TmpQuickCalc.QuickCalcsDet.AddQuickCalcsDetRow(newQCDetRow);
                            }
                        }
                    }

                    // hash maps each penalty number in this module's 1000 table to the name of the
                    // table that holds its calculations. Each branch below reads the child table
                    // numbers from that calculation row. A child table is copied only when its
                    // number is above zero and the module file actually has a table by that name.
                    // Penalty numbers outside the listed branches are left as summary rows only.
                    foreach (DictionaryEntry g in hash)
                    {
                        // Keys come from the F10PenNo cells. The cast needs Int32, as elsewhere.
                        int penNo = (int)g.Key;
                        // The value is the F11CalcTbl cell, which names the calculation table in
                        // this MD file. E.g. 1020 means tempDS.Tables["1020"].
                        int val = (int)g.Value;
                        // Used only to find the summary row that may need deleting.
                        int irpModNo = (int)hashModList[de.Key];
                        if (penNo == 104001 || penNo == 104002 || penNo == 104003)          //FTD
                        {
                            // The calculation table is looked up by the number's text, e.g. 1020
                            // becomes "1020".
                            if (!tempDS.Tables.Contains(val.ToString()))
                            {
                                // When the calculation table named for this penalty is absent, the
                                // summary row added for it is removed. The penalty is then written
                                // with no calculation rows.
                                TypedDataSets.dsModule.PenaltySummaryRow penSummary = _TmpModule.PenaltySummary.FindByModNoPenNo(irpModNo, penNo);
                                if (penSummary != null)
                                {
                                    // The summary row was added in this run and is still in the
                                    // Added state, so Delete removes it from the table at once.
                                    penSummary.Delete();
                                    // AcceptChanges commits every pending row in PenaltySummary,
                                    // not only this deletion, so all rows of that table end up
                                    // Unchanged.
                                    _TmpModule.PenaltySummary.AcceptChanges();
                                }
                            }
                            else if (!tempDS.Tables[val.ToString()].Columns.Contains("F19ROFTTyp"))
                            {
                                // This loop runs only when the calculation table has no F19ROFTTyp
                                // column. A table that has that column adds no FTD rows at all,
                                // and its summary row stays.
                                foreach (DataRow drow in tempDS.Tables[val.ToString()].Rows)
                                {
                                    // Each calculation row names up to five child tables by
                                    // number. A number of 0 or below means the row has none of
                                    // that kind.
                                    int tmpCalcNo = (int)drow["F11CalcNo"];
                                    int notTab = (int)drow["F17NotTbl"];
                                    int creditTab = (int)drow["F18CredTbl"];
                                    int desgTab = (int)drow["F19DesgTbl"];
                                    int dailyTab = (int)drow["F21DailyTb"];
                                    int formTab = (int)drow["F24FormTb"];

                                    // One PenFTDCalc row per calculation row, keyed by module,
                                    // penalty and CalcNo.
                                    TypedDataSets.dsPenFTD.PenFTDCalcRow newPenFTDCalc = _TmpPenFTD.PenFTDCalc.NewPenFTDCalcRow();
                                    newPenFTDCalc.ModNo = (int)hashModList[de.Key];
                                    newPenFTDCalc.PenNo = penNo;
                                    newPenFTDCalc.CalcNo = tmpCalcNo;
                                    newPenFTDCalc.CalcDesc = drow["F12CalcDsc"].ToString();
                                    newPenFTDCalc.ElecDep = (int)drow["F13ElecDep"];
                                    newPenFTDCalc.DepStat = (int)drow["F14DepStat"];
                                    newPenFTDCalc.StateCD = drow["F15State"].ToString();
                                    newPenFTDCalc.TotalTax = Convert.ToDouble(drow["F16TotTax"]);
                                    newPenFTDCalc.PeriodCD = (int)drow["F20PerCD"];
                                    newPenFTDCalc.Waive = (int)drow["F23Waive"];

                                    _TmpPenFTD.PenFTDCalc.AddPenFTDCalcRow(newPenFTDCalc);

                                    // Notices are tied to this calculation through tmpCalcNo.
                                    if (notTab > 0 && tempDS.Tables.Contains(notTab.ToString()))
                                    {
                                        int counter1 = 0;
                                        foreach (DataRow notRow in tempDS.Tables[notTab.ToString()].Rows)
                                        {
                                            counter1++;
                                            TypedDataSets.dsPenFTD.PenFTDNoticeRow newPenFTDNotice = _TmpPenFTD.PenFTDNotice.NewPenFTDNoticeRow();
                                            newPenFTDNotice.ModNo = (int)hashModList[de.Key];
                                            newPenFTDNotice.PenNo = penNo;
                                            newPenFTDNotice.CalcNo = tmpCalcNo;
                                            newPenFTDNotice.NoticeDT = (int)notRow["F10NotDt"];
                                            newPenFTDNotice.ImmPay = (int)notRow["F11ImmPay"];
                                            newPenFTDNotice.NoticeAMT = Convert.ToDouble(notRow["F12Amt"]);
                                            // Counter numbers the notices from 1 within each
                                            // calculation, in file order. The FTFP notice,
                                            // installment and bankruptcy tables and both
                                            // disaster-relief tables do the same.
                                            newPenFTDNotice.Counter = counter1;

                                            _TmpPenFTD.PenFTDNotice.AddPenFTDNoticeRow(newPenFTDNotice);
                                        }
                                    }
                                    // Credits record the transaction, the override date and the
                                    // avoidance flag.
                                    if (creditTab > 0 && tempDS.Tables.Contains(creditTab.ToString()))
                                    {
                                        foreach (DataRow creditRow in tempDS.Tables[creditTab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenFTD.PenFTDCreditRow newPenFTDCredit = _TmpPenFTD.PenFTDCredit.NewPenFTDCreditRow();
                                            newPenFTDCredit.ModNo = (int)hashModList[de.Key];
                                            newPenFTDCredit.PenNo = penNo;
                                            newPenFTDCredit.CalcNo = tmpCalcNo;
                                            newPenFTDCredit.TxnNo = (int)creditRow["F10RecTran"];
                                            newPenFTDCredit.OverDT = (int)creditRow["F11OverDt"];
                                            newPenFTDCredit.Avoidance = (int)creditRow["F12Avoid"];

                                            _TmpPenFTD.PenFTDCredit.AddPenFTDCreditRow(newPenFTDCredit);
                                        }
                                    }
                                    // Daily liabilities hold a date and an amount per row.
                                    if (dailyTab > 0 && tempDS.Tables.Contains(dailyTab.ToString()))
                                    {
                                        foreach (DataRow dailyLiab in tempDS.Tables[dailyTab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenFTD.PenFTDLiabilityRow newPenFTDLiability = _TmpPenFTD.PenFTDLiability.NewPenFTDLiabilityRow();
                                            newPenFTDLiability.ModNo = (int)hashModList[de.Key];
                                            newPenFTDLiability.PenNo = penNo;
                                            newPenFTDLiability.CalcNo = tmpCalcNo;
                                            newPenFTDLiability.LiabDT = (int)dailyLiab["F10LiabDt"];
                                            newPenFTDLiability.LiabAMT = Convert.ToDouble(dailyLiab["F11Amt"]);

                                            _TmpPenFTD.PenFTDLiability.AddPenFTDLiabilityRow(newPenFTDLiability);
                                        }
                                    }
                                    // Designation rows may be merged, depending on ShortInd, as
                                    // described below.
                                    if (desgTab > 0 && tempDS.Tables.Contains(desgTab.ToString()))
                                    {
                                        foreach (DataRow desgRow in tempDS.Tables[desgTab.ToString()].Rows)
                                        {
                                            // Rows with a nonzero ShortInd that share module,
                                            // penalty, calculation, credit transaction, due date
                                            // and period end are merged into one row, with amounts
                                            // summed. Example: two such rows of 100 and 50 become
                                            // one row of 150. Rows with ShortInd 0 are added one
                                            // for one.
                                            if ((int)desgRow["F12ShrtInd"] != 0)
                                            {
                                                // Looks for an existing designation with the same
                                                // six key values among rows added so far.
                                                TypedDataSets.dsPenFTD.PenFTDDesgRow tmpPenFTDDesg = _TmpPenFTD.PenFTDDesg.FindByModNoPenNoCalcNoCreditTxnNoLiabDueDTLiabPerEndDT(
                                                    (int)hashModList[de.Key],
                                                    penNo,
                                                    tmpCalcNo,
                                                    (int)desgRow["F10RecTran"],
                                                    (int)desgRow["F11LiabDue"],
                                                    (int)desgRow["F15LiabEnd"]);
                                                if (tmpPenFTDDesg == null)
                                                {
                                                    TypedDataSets.dsPenFTD.PenFTDDesgRow newPenFTDDesg = _TmpPenFTD.PenFTDDesg.NewPenFTDDesgRow();
                                                    newPenFTDDesg.ModNo = (int)hashModList[de.Key];
                                                    newPenFTDDesg.PenNo = penNo;
                                                    newPenFTDDesg.CalcNo = tmpCalcNo;
                                                    newPenFTDDesg.CreditTxnNo = (int)desgRow["F10RecTran"];
                                                    newPenFTDDesg.LiabDueDT = (int)desgRow["F11LiabDue"];
                                                    newPenFTDDesg.ShortInd = (int)desgRow["F12ShrtInd"];
                                                    newPenFTDDesg.HardAMT = (int)desgRow["F13HardAmt"];
                                                    newPenFTDDesg.Amount = Convert.ToDouble(desgRow["F14Amount"]);
                                                    newPenFTDDesg.LiabPerEndDT = (int)desgRow["F15LiabEnd"];

                                                    _TmpPenFTD.PenFTDDesg.AddPenFTDDesgRow(newPenFTDDesg);

                                                }
                                                else
                                                {
                                                    // Only the amount grows. ShortInd, HardAMT and the
                                                    // other fields keep the first row's values.
                                                    tmpPenFTDDesg.Amount += Convert.ToDouble(desgRow["F14Amount"]);
                                                }
                                            }
                                            else
                                            {
                                                // ShortInd 0 rows skip the lookup and are added
                                                // directly.
                                                TypedDataSets.dsPenFTD.PenFTDDesgRow newPenFTDDesg = _TmpPenFTD.PenFTDDesg.NewPenFTDDesgRow();
                                                newPenFTDDesg.ModNo = (int)hashModList[de.Key];
                                                newPenFTDDesg.PenNo = penNo;
                                                newPenFTDDesg.CalcNo = tmpCalcNo;
                                                newPenFTDDesg.CreditTxnNo = (int)desgRow["F10RecTran"];
                                                newPenFTDDesg.LiabDueDT = (int)desgRow["F11LiabDue"];
                                                newPenFTDDesg.ShortInd = (int)desgRow["F12ShrtInd"];
                                                newPenFTDDesg.HardAMT = (int)desgRow["F13HardAmt"];
                                                newPenFTDDesg.Amount = Convert.ToDouble(desgRow["F14Amount"]);
                                                newPenFTDDesg.LiabPerEndDT = (int)desgRow["F15LiabEnd"];

                                                _TmpPenFTD.PenFTDDesg.AddPenFTDDesgRow(newPenFTDDesg);

                                            }
                                        }
                                    }
                                    // Form details hold the employment tax form amounts for this
                                    // calculation.
                                    if (formTab > 0 && tempDS.Tables.Contains(formTab.ToString()))
                                    {
                                        foreach (DataRow formDetailRow in tempDS.Tables[formTab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenFTD.PenFTDFormDetailRow newPenFTDFormDetail = _TmpPenFTD.PenFTDFormDetail.NewPenFTDFormDetailRow();
                                            newPenFTDFormDetail.ModNo = (int)hashModList[de.Key];
                                            newPenFTDFormDetail.PenNo = penNo;
                                            newPenFTDFormDetail.CalcNo = tmpCalcNo;
                                            newPenFTDFormDetail.TotalWages = Convert.ToDouble(formDetailRow["F10TotWage"]);
                                            newPenFTDFormDetail.TaxWithheld = Convert.ToDouble(formDetailRow["F11TaxWith"]);
                                            newPenFTDFormDetail.AdjWithheld = Convert.ToDouble(formDetailRow["F12AdjWith"]);
                                            newPenFTDFormDetail.TaxableWages = Convert.ToDouble(formDetailRow["F13SSWage"]);
                                            newPenFTDFormDetail.SSTips = Convert.ToDouble(formDetailRow["F14SSTips"]);
                                            newPenFTDFormDetail.MedWages = Convert.ToDouble(formDetailRow["F15MedWage"]);
                                            newPenFTDFormDetail.NonTaxWages = (int)formDetailRow["F16NoTax"];
                                            newPenFTDFormDetail.AdjSick = Convert.ToDouble(formDetailRow["F17AdjSick"]);
                                            newPenFTDFormDetail.AdjFraction = Convert.ToDouble(formDetailRow["F18AdjFrac"]);
                                            newPenFTDFormDetail.AdjOther = Convert.ToDouble(formDetailRow["F19AdjOth"]);
                                            newPenFTDFormDetail.EICPayments = Convert.ToDouble(formDetailRow["F20EIC"]);
                                            newPenFTDFormDetail.ApplyOverpay = (int)formDetailRow["F21OverApp"];
                                            newPenFTDFormDetail.VoucherAMT = Convert.ToDouble(formDetailRow["F22PayAmt"]);
                                            newPenFTDFormDetail.BackupWith = Convert.ToDouble(formDetailRow["F23BckWith"]);
                                            newPenFTDFormDetail.AdjTips = Convert.ToDouble(formDetailRow["F24AdjTips"]);
                                            newPenFTDFormDetail.AdjSSMed = Convert.ToDouble(formDetailRow["F25AdjSSMD"]);
                                            newPenFTDFormDetail.AddFedTax = Convert.ToDouble(formDetailRow["F26AddFed"]);
                                            newPenFTDFormDetail.AddSSMed = Convert.ToDouble(formDetailRow["F27AddSSMD"]);
                                            newPenFTDFormDetail.EmpFPExNo = (int)formDetailRow["F28NoEmFPE"];
                                            newPenFTDFormDetail.EmpPExNo = (int)formDetailRow["F29NoEmPE"];
                                            newPenFTDFormDetail.ExWagesPd = Convert.ToDouble(formDetailRow["F30ExWgsPd"]);
                                            newPenFTDFormDetail.CobraPd = Convert.ToDouble(formDetailRow["F31CBRPmts"]);
                                            newPenFTDFormDetail.CobraNo = (int)formDetailRow["F32NoEmCBR"];
                                            newPenFTDFormDetail.QQEmpPExNo = (int)formDetailRow["F33NoQEmPd"];
                                            newPenFTDFormDetail.QQExWagesPd = Convert.ToDouble(formDetailRow["F34ExWgPdM"]);

                                            _TmpPenFTD.PenFTDFormDetail.AddPenFTDFormDetailRow(newPenFTDFormDetail);
                                        }
                                    }


                                }

                                //Must be done after the Desg table because need to GetName/Phone
                                if (tempDS.Tables.Contains("1014"))
                                {
                                    // Table 1014 is read by its fixed name, not through the
                                    // calculation row. It runs once for each qualifying FTD
                                    // penalty, so with FTD1 and FTD2 in one module each 1014 row
                                    // is added twice, once per PenNo.
                                    foreach (DataRow generalRow in tempDS.Tables["1014"].Rows)
                                    {
                                        TypedDataSets.dsPenFTD.PenFTDFormGeneralRow newPenFTDFormGeneral = _TmpPenFTD.PenFTDFormGeneral.NewPenFTDFormGeneralRow();
                                        newPenFTDFormGeneral.ModNo = (int)hashModList[de.Key];
                                        newPenFTDFormGeneral.PenNo = penNo;

                                        newPenFTDFormGeneral.CompanyName = generalRow["F10CoName"].ToString();
                                        newPenFTDFormGeneral.TradeName = generalRow["F11TrName"].ToString();
                                        newPenFTDFormGeneral.Addr1 = generalRow["F12Addr1"].ToString();
                                        newPenFTDFormGeneral.Addr2 = generalRow["F13Addr2"].ToString();
                                        newPenFTDFormGeneral.City = generalRow["F14City"].ToString();
                                        newPenFTDFormGeneral.State = generalRow["F15State"].ToString();
                                        // ZIP codes longer than five characters keep only the
                                        // first five, so "12345-6789" becomes "12345".
                                        newPenFTDFormGeneral.Zip = generalRow["F16Zip"].ToString().Length > 5 ? generalRow["F16Zip"].ToString().Substring(0, 5) : generalRow["F16Zip"].ToString();
                                        newPenFTDFormGeneral.DiffStateCD = generalRow["F17DiffST"].ToString();
                                        newPenFTDFormGeneral.DiffAddr = (int)generalRow["F18DiffAdd"];
                                        newPenFTDFormGeneral.LastFiling = (int)generalRow["F19LastFil"];
                                        newPenFTDFormGeneral.FinalWageDT = (int)generalRow["F20FinDate"];
                                        newPenFTDFormGeneral.Seasonal = (int)generalRow["F21Season"];
                                        newPenFTDFormGeneral.NumEmp = (int)generalRow["F22NumEmp"];
                                        newPenFTDFormGeneral.Designee = (int)generalRow["F23Desig"];
                                        newPenFTDFormGeneral.DesgName = generalRow["F24DesName"].ToString();
                                        newPenFTDFormGeneral.DesgPhone = generalRow["F25DesPhon"].ToString();
                                        newPenFTDFormGeneral.DesgPIN = generalRow["F26DesPIN"].ToString();
                                        newPenFTDFormGeneral.SignName = generalRow["F27SigName"].ToString();
                                        newPenFTDFormGeneral.SignTitle = generalRow["F28SigTit"].ToString();
                                        newPenFTDFormGeneral.SignPhone = generalRow["F29SigPhon"].ToString();
                                        newPenFTDFormGeneral.PaidPrep = (int)generalRow["F30PaidPre"];
                                        newPenFTDFormGeneral.PPFirm = generalRow["F31PPFirm"].ToString();
                                        newPenFTDFormGeneral.PPAddr = generalRow["F32PPAddr"].ToString();
                                        newPenFTDFormGeneral.PPCity = generalRow["F33PPCity"].ToString();
                                        newPenFTDFormGeneral.PPState = generalRow["F34PPSt"].ToString();
                                        // Unlike Zip above, the preparer ZIP code is stored
                                        // without shortening.
                                        newPenFTDFormGeneral.PPZip = generalRow["F35PPZip"].ToString();
                                        newPenFTDFormGeneral.PPEIN = generalRow["F36PPEIN"].ToString();
                                        newPenFTDFormGeneral.PPPhone = generalRow["F37PPPhon"].ToString();
                                        newPenFTDFormGeneral.PPSSN = generalRow["F38PPSSN"].ToString();
                                        newPenFTDFormGeneral.PPSelfEmp = (int)generalRow["F39PPSelf"];
                                        newPenFTDFormGeneral.PPName = generalRow["F40PPName"].ToString();

                                        _TmpPenFTD.PenFTDFormGeneral.AddPenFTDFormGeneralRow(newPenFTDFormGeneral);
                                    }
                                }
                                if (tempDS.Tables.Contains("1015"))
                                {
                                    // Table 1015 holds the designation letter details and, like
                                    // 1014, is added once per qualifying FTD penalty.
                                    foreach (DataRow desgRow in tempDS.Tables["1015"].Rows)
                                    {
                                        TypedDataSets.dsPenFTD.PenFTDDesgLetterRow newPenFTDDesgLetter = _TmpPenFTD.PenFTDDesgLetter.NewPenFTDDesgLetterRow();
                                        newPenFTDDesgLetter.ModNo = (int)hashModList[de.Key];
                                        newPenFTDDesgLetter.PenNo = penNo;
                                        newPenFTDDesgLetter.TPName = desgRow["F10TPName"].ToString();
                                        newPenFTDDesgLetter.Addr1 = desgRow["F11Addr1"].ToString();
                                        newPenFTDDesgLetter.Addr2 = desgRow["F12Addr2"].ToString();
                                        newPenFTDDesgLetter.City = desgRow["F13City"].ToString();
                                        newPenFTDDesgLetter.State = desgRow["F14State"].ToString();
                                        // The taxpayer and IRS ZIP codes in the letter are stored
                                        // without shortening.
                                        newPenFTDDesgLetter.Zip = desgRow["F15Zip"].ToString();
                                        newPenFTDDesgLetter.Phone = desgRow["F16Phone"].ToString();
                                        newPenFTDDesgLetter.LetterDT = (int)desgRow["F17LettDt"];
                                        newPenFTDDesgLetter.IRSAddr1 = desgRow["F18IRSAdd1"].ToString();
                                        newPenFTDDesgLetter.IRSAddr2 = desgRow["F19IRSAdd2"].ToString();
                                        newPenFTDDesgLetter.IRSCity = desgRow["F20IRSCity"].ToString();
                                        newPenFTDDesgLetter.IRSState = desgRow["F21IRSSt"].ToString();
                                        newPenFTDDesgLetter.IRSZip = desgRow["F22IRSZip"].ToString();
                                        newPenFTDDesgLetter.Signor = desgRow["F23Signor"].ToString();
                                        newPenFTDDesgLetter.SignTitle = desgRow["F24SigTit"].ToString();
                                        newPenFTDDesgLetter.NoticeDT = (int)desgRow["F25NotDt"];

                                        _TmpPenFTD.PenFTDDesgLetter.AddPenFTDDesgLetterRow(newPenFTDDesgLetter);

                                    }
                                }

                            }
                        }
                        else if (penNo == 101001)           //FTF
                        {

                            // Penalty 101001 fills the corporate estimated-payment dataset.
                            if (!tempDS.Tables.Contains(val.ToString()))
                            {
                                TypedDataSets.dsModule.PenaltySummaryRow penSummary = _TmpModule.PenaltySummary.FindByModNoPenNo(irpModNo, penNo);
                                if (penSummary != null)
                                {
                                    penSummary.Delete();
                                    _TmpModule.PenaltySummary.AcceptChanges();
                                }
                            }
                            else
                            {
                                // Each calculation row yields one PenEstCorpCalc row keyed by
                                // module and penalty. The child rows carry only the module number
                                // with a transaction or quarter, and no calculation number.
                                foreach (DataRow fpRow in tempDS.Tables[val.ToString()].Rows) //should only have 1
                                {
                                    // tmpCalcNo here holds the fuel table number from F18FuelTb,
                                    // not a calculation number.
                                    int tmpCalcNo = (int)fpRow["F18FuelTb"];
                                    int Pay1Tab = (int)fpRow["F30Pay1Tb"];
                                    int Pay2Tab = (int)fpRow["F31Pay2Tb"];
                                    int Pay3Tab = (int)fpRow["F32Pay3Tb"];
                                    int Pay4Tab = (int)fpRow["F33Pay4Tb"];
                                    int Pay5Tab = (int)fpRow["F34Pay5Tb"];
                                    int Pay6Tab = (int)fpRow["F48Pay6Tb"];
                                    int ElecTab = (int)fpRow["F37CETb"];
                                    int ExistTab = (int)fpRow["F38ExistTb"];
                                    int ExcepTab = (int)fpRow["F39ExcpTb"];
                                    int WithTab = (int)fpRow["F40WithTb"];
                                    int DisReliefTab = (int)fpRow["F55DRTb"];

                                    // PenNo is 101001 on every row added in this branch.
                                    TypedDataSets.dsPenEstPayCorp.PenEstCorpCalcRow newPenEstCorpCalc = _TmpPenEstPayCorp.PenEstCorpCalc.NewPenEstCorpCalcRow();
                                    newPenEstCorpCalc.ModNo = (int)hashModList[de.Key];
                                    newPenEstCorpCalc.PenNo = penNo;
                                    newPenEstCorpCalc.AssessDT = (int)fpRow["F11AssDt"];
                                    newPenEstCorpCalc.AutoCompute = (int)fpRow["F12AutoCom"];
                                    newPenEstCorpCalc.CurrentTax = Convert.ToDouble(fpRow["F13CurrTax"]);
                                    newPenEstCorpCalc.LargeCorp = (int)fpRow["F14LrgCorp"];
                                    newPenEstCorpCalc.PHCTax = Convert.ToDouble(fpRow["F15PHCTax"]);
                                    newPenEstCorpCalc.OverrideFuel = (int)fpRow["F16OvrFuel"];
                                    newPenEstCorpCalc.OverFuelAMT = Convert.ToDouble(fpRow["F17OFuelam"]);
                                    newPenEstCorpCalc.OtherCredit = Convert.ToDouble(fpRow["F19OthCred"]);
                                    newPenEstCorpCalc.PriorTax = Convert.ToDouble(fpRow["F20PYrTax"]);
                                    newPenEstCorpCalc.ExcNo = (int)fpRow["F21ExcNo"];
                                    newPenEstCorpCalc.ExcAMT1 = Convert.ToDouble(fpRow["F22ExcAmt1"]);
                                    newPenEstCorpCalc.ExcAMT2 = Convert.ToDouble(fpRow["F23ExcAmt2"]);
                                    newPenEstCorpCalc.ExcAMT3 = Convert.ToDouble(fpRow["F24ExcAmt3"]);
                                    newPenEstCorpCalc.ExcAMT4 = Convert.ToDouble(fpRow["F25ExcAmt4"]);
                                    // Amounts run 1 to 4 and then 6, with no 5. The overpayment,
                                    // override-withholding and due-date groups follow the same
                                    // pattern, while payment tables run 1 to 6.
                                    newPenEstCorpCalc.ExcAMT6 = Convert.ToDouble(fpRow["F46ExcAmt6"]);
                                    newPenEstCorpCalc.OverPayAMT1 = Convert.ToDouble(fpRow["F26OPyAmt1"]);
                                    newPenEstCorpCalc.OverPayAMT2 = Convert.ToDouble(fpRow["F27OPyAmt2"]);
                                    newPenEstCorpCalc.OverPayAMT3 = Convert.ToDouble(fpRow["F28OPyAmt3"]);
                                    newPenEstCorpCalc.OverPayAMT4 = Convert.ToDouble(fpRow["F29OPyAmt4"]);
                                    newPenEstCorpCalc.OverPayAMT6 = Convert.ToDouble(fpRow["F47OPyAmt6"]);
                                    newPenEstCorpCalc.OverrideCE = (int)fpRow["F35OvrCE"];
                                    newPenEstCorpCalc.OverCEAmt = Convert.ToDouble(fpRow["F36OCEAmt"]);
                                    newPenEstCorpCalc.OverWithAMT1 = Convert.ToDouble(fpRow["F41WithOv1"]);
                                    newPenEstCorpCalc.OverWithAMT2 = Convert.ToDouble(fpRow["F42WithOv2"]);
                                    newPenEstCorpCalc.OverWithAMT3 = Convert.ToDouble(fpRow["F43WithOv3"]);
                                    newPenEstCorpCalc.OverWithAMT4 = Convert.ToDouble(fpRow["F44WithOv4"]);
                                    newPenEstCorpCalc.OverWithAMT6 = Convert.ToDouble(fpRow["F45WithOv6"]);
                                    newPenEstCorpCalc.MonthsInPeriod = (int)fpRow["F49MonPer"];
                                    newPenEstCorpCalc.InstDueDT1 = (int)fpRow["F50Per1Dt"];
                                    newPenEstCorpCalc.InstDueDT2 = (int)fpRow["F51Per2Dt"];
                                    newPenEstCorpCalc.InstDueDT3 = (int)fpRow["F52Per3Dt"];
                                    newPenEstCorpCalc.InstDueDT4 = (int)fpRow["F53Per4Dt"];
                                    newPenEstCorpCalc.InstDueDT6 = (int)fpRow["F54Per6Dt"];
                                    newPenEstCorpCalc.FormYR = (int)fpRow["F56FormYr"];
                                    newPenEstCorpCalc.AssetsBillion = (int)fpRow["F57AssBill"];
                                    newPenEstCorpCalc.ShortType = (int)fpRow["F58ShrtTyp"];


                                    // The corporate calculation row is added before any of its
                                    // child rows.
                                    _TmpPenEstPayCorp.PenEstCorpCalc.AddPenEstCorpCalcRow(newPenEstCorpCalc);

                                    // Fuel rows hold only module and transaction numbers.
                                    if (tmpCalcNo > 0 && tempDS.Tables.Contains(tmpCalcNo.ToString()))
                                    {
                                        foreach (DataRow fuelRow in tempDS.Tables[tmpCalcNo.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayCorp.PenEstCorpFuelRow newPenEstCorpFuel = _TmpPenEstPayCorp.PenEstCorpFuel.NewPenEstCorpFuelRow();
                                            newPenEstCorpFuel.ModNo = (int)hashModList[de.Key];
                                            newPenEstCorpFuel.TxnNo = (int)fuelRow["F10RecTran"];

                                            _TmpPenEstPayCorp.PenEstCorpFuel.AddPenEstCorpFuelRow(newPenEstCorpFuel);
                                        }
                                    }
                                    if (Pay1Tab > 0 && tempDS.Tables.Contains(Pay1Tab.ToString()))
                                    {
                                        foreach (DataRow payRow in tempDS.Tables[Pay1Tab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow newPenEstCorpPayment = _TmpPenEstPayCorp.PenEstCorpPayments.NewPenEstCorpPaymentsRow();
                                            newPenEstCorpPayment.ModNo = (int)hashModList[de.Key];
                                            // Quarter takes the payment table's position, 1
                                            // through 6 for Pay1Tab through Pay6Tab. The same
                                            // holds in the FTP branch.
                                            newPenEstCorpPayment.Quarter = 1;
                                            newPenEstCorpPayment.TxnNo = (int)payRow["F10RecTran"];

                                            _TmpPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(newPenEstCorpPayment);
                                        }
                                    }
                                    if (Pay2Tab > 0 && tempDS.Tables.Contains(Pay2Tab.ToString()))
                                    {
                                        foreach (DataRow payRow in tempDS.Tables[Pay2Tab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow newPenEstCorpPayment = _TmpPenEstPayCorp.PenEstCorpPayments.NewPenEstCorpPaymentsRow();
                                            newPenEstCorpPayment.ModNo = (int)hashModList[de.Key];
                                            newPenEstCorpPayment.Quarter = 2;
                                            newPenEstCorpPayment.TxnNo = (int)payRow["F10RecTran"];

                                            _TmpPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(newPenEstCorpPayment);
                                        }
                                    }
                                    if (Pay3Tab > 0 && tempDS.Tables.Contains(Pay3Tab.ToString()))
                                    {
                                        foreach (DataRow payRow in tempDS.Tables[Pay3Tab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow newPenEstCorpPayment = _TmpPenEstPayCorp.PenEstCorpPayments.NewPenEstCorpPaymentsRow();
                                            newPenEstCorpPayment.ModNo = (int)hashModList[de.Key];
                                            newPenEstCorpPayment.Quarter = 3;
                                            newPenEstCorpPayment.TxnNo = (int)payRow["F10RecTran"];

                                            _TmpPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(newPenEstCorpPayment);
                                        }
                                    }
                                    if (Pay4Tab > 0 && tempDS.Tables.Contains(Pay4Tab.ToString()))
                                    {
                                        foreach (DataRow payRow in tempDS.Tables[Pay4Tab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow newPenEstCorpPayment = _TmpPenEstPayCorp.PenEstCorpPayments.NewPenEstCorpPaymentsRow();
                                            newPenEstCorpPayment.ModNo = (int)hashModList[de.Key];
                                            newPenEstCorpPayment.Quarter = 4;
                                            newPenEstCorpPayment.TxnNo = (int)payRow["F10RecTran"];

                                            _TmpPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(newPenEstCorpPayment);
                                        }
                                    }
                                    if (Pay5Tab > 0 && tempDS.Tables.Contains(Pay5Tab.ToString()))
                                    {
                                        foreach (DataRow payRow in tempDS.Tables[Pay5Tab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow newPenEstCorpPayment = _TmpPenEstPayCorp.PenEstCorpPayments.NewPenEstCorpPaymentsRow();
                                            newPenEstCorpPayment.ModNo = (int)hashModList[de.Key];
                                            newPenEstCorpPayment.Quarter = 5;
                                            newPenEstCorpPayment.TxnNo = (int)payRow["F10RecTran"];

                                            _TmpPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(newPenEstCorpPayment);
                                        }
                                    }
                                    if (Pay6Tab > 0 && tempDS.Tables.Contains(Pay6Tab.ToString()))
                                    {
                                        foreach (DataRow payRow in tempDS.Tables[Pay6Tab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow newPenEstCorpPayment = _TmpPenEstPayCorp.PenEstCorpPayments.NewPenEstCorpPaymentsRow();
                                            newPenEstCorpPayment.ModNo = (int)hashModList[de.Key];
                                            newPenEstCorpPayment.Quarter = 6;
                                            newPenEstCorpPayment.TxnNo = (int)payRow["F10RecTran"];

                                            _TmpPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(newPenEstCorpPayment);
                                        }
                                    }
                                    // Electronic credit rows hold only module and transaction
                                    // numbers.
                                    if (ElecTab > 0 && tempDS.Tables.Contains(ElecTab.ToString()))
                                    {
                                        foreach (DataRow eleRow in tempDS.Tables[ElecTab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayCorp.PenEstCorpCredElecRow newPenEstCorpCredElec = _TmpPenEstPayCorp.PenEstCorpCredElec.NewPenEstCorpCredElecRow();
                                            newPenEstCorpCredElec.ModNo = (int)hashModList[de.Key];
                                            newPenEstCorpCredElec.TxnNo = (int)eleRow["F10RecTran"];
                                            _TmpPenEstPayCorp.PenEstCorpCredElec.AddPenEstCorpCredElecRow(newPenEstCorpCredElec);
                                        }
                                    }
                                    // Existing-penalty rows hold only module and transaction
                                    // numbers.
                                    if (ExistTab > 0 && tempDS.Tables.Contains(ExistTab.ToString()))
                                    {
                                        foreach (DataRow exisRow in tempDS.Tables[ExistTab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayCorp.PenEstCorpExistPenRow newPenEstCorpExistPen = _TmpPenEstPayCorp.PenEstCorpExistPen.NewPenEstCorpExistPenRow();
                                            newPenEstCorpExistPen.ModNo = (int)hashModList[de.Key];
                                            newPenEstCorpExistPen.TxnNo = (int)exisRow["F10RecTran"];

                                            _TmpPenEstPayCorp.PenEstCorpExistPen.AddPenEstCorpExistPenRow(newPenEstCorpExistPen);
                                        }
                                    }
                                    // Withholding rows hold only module and transaction numbers.
                                    if (WithTab > 0 && tempDS.Tables.Contains(WithTab.ToString()))
                                    {
                                        foreach (DataRow withRow in tempDS.Tables[WithTab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayCorp.PenEstCorpWithRow newPenEstCorpWith = _TmpPenEstPayCorp.PenEstCorpWith.NewPenEstCorpWithRow();
                                            newPenEstCorpWith.ModNo = (int)hashModList[de.Key];
                                            newPenEstCorpWith.TxnNo = (int)withRow["F10RecTran"];
                                            _TmpPenEstPayCorp.PenEstCorpWith.AddPenEstCorpWithRow(newPenEstCorpWith);
                                        }
                                    }

                                    // Disaster-relief periods are numbered from 1 in file order
                                    // through counter.
                                    if (DisReliefTab > 0 && tempDS.Tables.Contains(DisReliefTab.ToString()))
                                    {
                                        int counter = 0;
                                        foreach (DataRow disRow in tempDS.Tables[DisReliefTab.ToString()].Rows)
                                        {
                                            counter++;
                                            TypedDataSets.dsPenEstPayCorp.PenEstCorpDisReliefRow newPenEstCorpDisRelief = _TmpPenEstPayCorp.PenEstCorpDisRelief.NewPenEstCorpDisReliefRow();
                                            newPenEstCorpDisRelief.ModNo = (int)hashModList[de.Key];
                                            newPenEstCorpDisRelief.StartDT = (int)disRow["F10StartDt"];
                                            newPenEstCorpDisRelief.EndDT = (int)disRow["F11EndDt"];
                                            newPenEstCorpDisRelief.Counter = counter;

                                            _TmpPenEstPayCorp.PenEstCorpDisRelief.AddPenEstCorpDisReliefRow(newPenEstCorpDisRelief);
                                        }
                                    }
                                    // The exception table feeds Schedule A, one row per table row.
                                    if (ExcepTab > 0 && tempDS.Tables.Contains(ExcepTab.ToString()))
                                    {
                                        foreach (DataRow excRow in tempDS.Tables[ExcepTab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayCorp.PenEstCorpSchedARow newPenEstCorpSchedA = _TmpPenEstPayCorp.PenEstCorpSchedA.NewPenEstCorpSchedARow();
                                            newPenEstCorpSchedA.ModNo = (int)hashModList[de.Key];
                                            newPenEstCorpSchedA.ATaxEx = (int)excRow["F10ATaxEx"];
                                            newPenEstCorpSchedA.AOptSel = (int)excRow["F11AOptSel"];
                                            newPenEstCorpSchedA.ATaxIncP1 = Convert.ToDouble(excRow["F12ATaxP1"]);
                                            newPenEstCorpSchedA.ATaxIncP2 = Convert.ToDouble(excRow["F13ATaxP2"]);
                                            newPenEstCorpSchedA.ATaxIncP3 = Convert.ToDouble(excRow["F14ATaxP3"]);
                                            newPenEstCorpSchedA.ATaxIncP4 = Convert.ToDouble(excRow["F15ATaxP4"]);
                                            newPenEstCorpSchedA.APSCorp = (int)excRow["F16APSCorp"];
                                            newPenEstCorpSchedA.AAMTP1 = Convert.ToDouble(excRow["F17AAMTP1"]);
                                            newPenEstCorpSchedA.AAMTP2 = Convert.ToDouble(excRow["F18AAMTP2"]);
                                            newPenEstCorpSchedA.AAMTP3 = Convert.ToDouble(excRow["F19AAMTP3"]);
                                            newPenEstCorpSchedA.AAMTP4 = Convert.ToDouble(excRow["F20AAMTP4"]);
                                            newPenEstCorpSchedA.ACredP1 = Convert.ToDouble(excRow["F21ACredP1"]);
                                            newPenEstCorpSchedA.ACredP2 = Convert.ToDouble(excRow["F22ACredP2"]);
                                            newPenEstCorpSchedA.ACredP3 = Convert.ToDouble(excRow["F23ACredP3"]);
                                            newPenEstCorpSchedA.ACredP4 = Convert.ToDouble(excRow["F24ACredP4"]);
                                            newPenEstCorpSchedA.STaxIncA1 = Convert.ToDouble(excRow["F25STaxA1"]);
                                            newPenEstCorpSchedA.STaxIncA2 = Convert.ToDouble(excRow["F26STaxA2"]);
                                            newPenEstCorpSchedA.STaxIncA3 = Convert.ToDouble(excRow["F27STaxA3"]);
                                            newPenEstCorpSchedA.STaxIncA4 = Convert.ToDouble(excRow["F28STaxA4"]);
                                            newPenEstCorpSchedA.STaxIncB1 = Convert.ToDouble(excRow["F29STaxB1"]);
                                            newPenEstCorpSchedA.STaxIncB2 = Convert.ToDouble(excRow["F30STaxB2"]);
                                            newPenEstCorpSchedA.STaxIncB3 = Convert.ToDouble(excRow["F31STaxB3"]);
                                            newPenEstCorpSchedA.STaxIncB4 = Convert.ToDouble(excRow["F32STaxB4"]);
                                            newPenEstCorpSchedA.STaxIncC1 = Convert.ToDouble(excRow["F33STaxC1"]);
                                            newPenEstCorpSchedA.STaxIncC2 = Convert.ToDouble(excRow["F34STaxC2"]);
                                            newPenEstCorpSchedA.STaxIncC3 = Convert.ToDouble(excRow["F35STaxC3"]);
                                            newPenEstCorpSchedA.STaxIncC4 = Convert.ToDouble(excRow["F36STaxC4"]);
                                            newPenEstCorpSchedA.STaxIncD1 = Convert.ToDouble(excRow["F37STaxD1"]);
                                            newPenEstCorpSchedA.STaxIncD2 = Convert.ToDouble(excRow["F38STaxD2"]);
                                            newPenEstCorpSchedA.STaxIncD3 = Convert.ToDouble(excRow["F39STaxD3"]);
                                            newPenEstCorpSchedA.STaxIncD4 = Convert.ToDouble(excRow["F40STaxD4"]);
                                            newPenEstCorpSchedA.STaxIncE1 = Convert.ToDouble(excRow["F41STaxE1"]);
                                            newPenEstCorpSchedA.STaxIncE2 = Convert.ToDouble(excRow["F42STaxE2"]);
                                            newPenEstCorpSchedA.STaxIncE3 = Convert.ToDouble(excRow["F43STaxE3"]);
                                            newPenEstCorpSchedA.STaxIncE4 = Convert.ToDouble(excRow["F44STaxE4"]);
                                            newPenEstCorpSchedA.STaxIncF1 = Convert.ToDouble(excRow["F45STaxF1"]);
                                            newPenEstCorpSchedA.STaxIncF2 = Convert.ToDouble(excRow["F46STaxF2"]);
                                            newPenEstCorpSchedA.STaxIncF3 = Convert.ToDouble(excRow["F47STaxF3"]);
                                            newPenEstCorpSchedA.STaxIncF4 = Convert.ToDouble(excRow["F48STaxF4"]);
                                            newPenEstCorpSchedA.STaxIncG1 = Convert.ToDouble(excRow["F49STaxG1"]);
                                            newPenEstCorpSchedA.STaxIncG2 = Convert.ToDouble(excRow["F50STaxG2"]);
                                            newPenEstCorpSchedA.STaxIncG3 = Convert.ToDouble(excRow["F51STaxG3"]);
                                            newPenEstCorpSchedA.STaxIncG4 = Convert.ToDouble(excRow["F52STaxG4"]);
                                            // Column F53 is not read. The S AMT amounts start at
                                            // F54.
                                            newPenEstCorpSchedA.SAMTP1 = Convert.ToDouble(excRow["F54SAMTP1"]);
                                            newPenEstCorpSchedA.SAMTP2 = Convert.ToDouble(excRow["F55SAMTP2"]);
                                            newPenEstCorpSchedA.SAMTP3 = Convert.ToDouble(excRow["F56SAMTP3"]);
                                            newPenEstCorpSchedA.SAMTP4 = Convert.ToDouble(excRow["F57SAMTP4"]);
                                            newPenEstCorpSchedA.SCredP1 = Convert.ToDouble(excRow["F58SCredP1"]);
                                            newPenEstCorpSchedA.SCredP2 = Convert.ToDouble(excRow["F59SCredP2"]);
                                            newPenEstCorpSchedA.SCredP3 = Convert.ToDouble(excRow["F60SCredP3"]);
                                            newPenEstCorpSchedA.SCredP4 = Convert.ToDouble(excRow["F61SCredP4"]);
                                            newPenEstCorpSchedA.SReqInstP1 = Convert.ToDouble(excRow["F62SRInsP1"]);
                                            newPenEstCorpSchedA.SReqInstP2 = Convert.ToDouble(excRow["F63SRInsP2"]);
                                            newPenEstCorpSchedA.SReqInstP3 = Convert.ToDouble(excRow["F64SRInsP3"]);
                                            newPenEstCorpSchedA.SReqInstP4 = Convert.ToDouble(excRow["F65SRInsP4"]);
                                            newPenEstCorpSchedA.AOthTaxP1 = Convert.ToDouble(excRow["F66AOTaxP1"]);
                                            newPenEstCorpSchedA.AOthTaxP2 = Convert.ToDouble(excRow["F67AOTaxP2"]);
                                            newPenEstCorpSchedA.AOthTaxP3 = Convert.ToDouble(excRow["F68AOTaxP3"]);
                                            newPenEstCorpSchedA.AOthTaxP4 = Convert.ToDouble(excRow["F69AOTaxP4"]);
                                            newPenEstCorpSchedA.SOthTaxP1 = Convert.ToDouble(excRow["F70SOTaxP1"]);
                                            newPenEstCorpSchedA.SOthTaxP2 = Convert.ToDouble(excRow["F71SOTaxP2"]);
                                            newPenEstCorpSchedA.SOthTaxP3 = Convert.ToDouble(excRow["F72SOTaxP3"]);
                                            newPenEstCorpSchedA.SOthTaxP4 = Convert.ToDouble(excRow["F73SOTaxP4"]);
                                            newPenEstCorpSchedA.SExtraP1 = Convert.ToDouble(excRow["F74SExtrP1"]);
                                            newPenEstCorpSchedA.SExtraP2 = Convert.ToDouble(excRow["F75SExtrP2"]);
                                            newPenEstCorpSchedA.SExtraP3 = Convert.ToDouble(excRow["F76SExtrP3"]);
                                            newPenEstCorpSchedA.SExtraP4 = Convert.ToDouble(excRow["F77SExtrP4"]);
                                            newPenEstCorpSchedA.AExtraP1 = Convert.ToDouble(excRow["F78AExtrP1"]);
                                            newPenEstCorpSchedA.AExtraP2 = Convert.ToDouble(excRow["F79AExtrP2"]);
                                            newPenEstCorpSchedA.AExtraP3 = Convert.ToDouble(excRow["F80AExtrP3"]);
                                            newPenEstCorpSchedA.AExtraP4 = Convert.ToDouble(excRow["F81AExtrP4"]);

                                            _TmpPenEstPayCorp.PenEstCorpSchedA.AddPenEstCorpSchedARow(newPenEstCorpSchedA);
                                        }
                                    }

                                }
                            }
                        }
                        else if (penNo == 101002)     //FTP
                        {
                            // Penalty 101002 fills the individual estimated-payment dataset.
                            if (!tempDS.Tables.Contains(val.ToString()))
                            {
                                TypedDataSets.dsModule.PenaltySummaryRow penSummary = _TmpModule.PenaltySummary.FindByModNoPenNo(irpModNo, penNo);
                                if (penSummary != null)
                                {
                                    penSummary.Delete();
                                    _TmpModule.PenaltySummary.AcceptChanges();
                                }
                            }
                            else
                            {
                                foreach (DataRow fpRow in tempDS.Tables[val.ToString()].Rows) //should only have 1
                                {
                                    // The individual layout keeps the fuel table in F66FuelTb and
                                    // the exception table in F57ExcpTb, not at the corporate
                                    // positions F18 and F39.
                                    int tmpCalcNo = (int)fpRow["F66FuelTb"];
                                    int Pay1Tab = (int)fpRow["F30Pay1Tb"];
                                    int Pay2Tab = (int)fpRow["F31Pay2Tb"];
                                    int Pay3Tab = (int)fpRow["F32Pay3Tb"];
                                    int Pay4Tab = (int)fpRow["F33Pay4Tb"];
                                    int Pay5Tab = (int)fpRow["F34Pay5Tb"];
                                    int Pay6Tab = (int)fpRow["F48Pay6Tb"];
                                    int ElecTab = (int)fpRow["F37CETb"];
                                    int ExistTab = (int)fpRow["F38ExistTb"];
                                    int ExcepTab = (int)fpRow["F57ExcpTb"];
                                    int WithTab = (int)fpRow["F40WithTb"];
                                    int DisReliefTab = (int)fpRow["F55DRTb"];

                                    // PenNo is 101002 on every row added in this branch.
                                    TypedDataSets.dsPenEstPayInd.PenEstIndCalcRow newPenEstIndCalc = _TmpPenEstPayInd.PenEstIndCalc.NewPenEstIndCalcRow();
                                    newPenEstIndCalc.ModNo = (int)hashModList[de.Key];
                                    newPenEstIndCalc.PenNo = penNo;
                                    newPenEstIndCalc.AssessDT = (int)fpRow["F11AssDt"];
                                    newPenEstIndCalc.AutoCompute = (int)fpRow["F12AutoCom"];
                                    newPenEstIndCalc.CurrentTax = Convert.ToDouble(fpRow["F13CurrTax"]);
                                    // AGIExceed, NoPYSH, MarrSep, NRAlien, Dead and DeathDT exist
                                    // only in the individual layout.
                                    newPenEstIndCalc.AGIExceed = (int)fpRow["F14AGIExc"];
                                    newPenEstIndCalc.NoPYSH = (int)fpRow["F15NoPYSH"];
                                    newPenEstIndCalc.MarrSep = (int)fpRow["F16MarrSep"];
                                    newPenEstIndCalc.NRAlien = (int)fpRow["F17NRAlien"];
                                    newPenEstIndCalc.Dead = (int)fpRow["F18Dead"];
                                    newPenEstIndCalc.DeathDT = (int)fpRow["F19DeathDt"];
                                    newPenEstIndCalc.PriorTax = Convert.ToDouble(fpRow["F20PYrTax"]);
                                    newPenEstIndCalc.ExcNo = (int)fpRow["F21ExcNo"];
                                    newPenEstIndCalc.ExcAMT1 = Convert.ToDouble(fpRow["F22ExcAmt1"]);
                                    newPenEstIndCalc.ExcAMT2 = Convert.ToDouble(fpRow["F23ExcAmt2"]);
                                    newPenEstIndCalc.ExcAMT3 = Convert.ToDouble(fpRow["F24ExcAmt3"]);
                                    newPenEstIndCalc.ExcAMT4 = Convert.ToDouble(fpRow["F25ExcAmt4"]);
                                    newPenEstIndCalc.ExcAMT6 = Convert.ToDouble(fpRow["F46ExcAmt6"]);
                                    newPenEstIndCalc.OverPayAMT1 = Convert.ToDouble(fpRow["F26OPyAmt1"]);
                                    newPenEstIndCalc.OverPayAMT2 = Convert.ToDouble(fpRow["F27OPyAmt2"]);
                                    newPenEstIndCalc.OverPayAMT3 = Convert.ToDouble(fpRow["F28OPyAmt3"]);
                                    newPenEstIndCalc.OverPayAMT4 = Convert.ToDouble(fpRow["F29OPyAmt4"]);
                                    newPenEstIndCalc.OverPayAMT6 = Convert.ToDouble(fpRow["F47OPyAmt6"]);
                                    newPenEstIndCalc.OverrideCE = (int)fpRow["F35OvrCE"];
                                    newPenEstIndCalc.OverCEAmt = Convert.ToDouble(fpRow["F36OCEAmt"]);
                                    // In the individual layout F39 is the Farmer flag, while in
                                    // the corporate layout it holds the exception table number.
                                    newPenEstIndCalc.Farmer = (int)fpRow["F39Farmer"];
                                    newPenEstIndCalc.OverWithAMT1 = Convert.ToDouble(fpRow["F41WithOv1"]);
                                    newPenEstIndCalc.OverWithAMT2 = Convert.ToDouble(fpRow["F42WithOv2"]);
                                    newPenEstIndCalc.OverWithAMT3 = Convert.ToDouble(fpRow["F43WithOv3"]);
                                    newPenEstIndCalc.OverWithAMT4 = Convert.ToDouble(fpRow["F44WithOv4"]);
                                    newPenEstIndCalc.OverWithAMT6 = Convert.ToDouble(fpRow["F45WithOv6"]);
                                    newPenEstIndCalc.MonthsInPeriod = (int)fpRow["F49MonPer"];
                                    newPenEstIndCalc.InstDueDT1 = (int)fpRow["F50Per1Dt"];
                                    newPenEstIndCalc.InstDueDT2 = (int)fpRow["F51Per2Dt"];
                                    newPenEstIndCalc.InstDueDT3 = (int)fpRow["F52Per3Dt"];
                                    newPenEstIndCalc.InstDueDT4 = (int)fpRow["F53Per4Dt"];
                                    newPenEstIndCalc.InstDueDT6 = (int)fpRow["F54Per6Dt"];
                                    newPenEstIndCalc.FormYR = (int)fpRow["F56FormYr"];
                                    newPenEstIndCalc.WaiveEntire = (int)fpRow["F58WaivEnt"];
                                    newPenEstIndCalc.WaivePart = (int)fpRow["F59WaivPrt"];
                                    newPenEstIndCalc.WithPaidDT = (int)fpRow["F60WHPdDt"];
                                    newPenEstIndCalc.JointRet = (int)fpRow["F61JntRet"];
                                    newPenEstIndCalc.OtherTax = Convert.ToDouble(fpRow["F62OthTax"]);
                                    newPenEstIndCalc.EICredit = Convert.ToDouble(fpRow["F63EICrd"]);
                                    newPenEstIndCalc.CTCredit = Convert.ToDouble(fpRow["F64CTCrd"]);
                                    newPenEstIndCalc.OverFuelAMT = Convert.ToDouble(fpRow["F65OFuelAm"]);
                                    newPenEstIndCalc.HealthCredit = Convert.ToDouble(fpRow["F67HICrd"]);
                                    newPenEstIndCalc.NoPrevRet = (int)fpRow["F68NPYrRet"];
                                    newPenEstIndCalc.SmallBusiness = (int)fpRow["F69SmBus"];

                                    // The individual calculation row is added before its child
                                    // rows.
                                    _TmpPenEstPayInd.PenEstIndCalc.AddPenEstIndCalcRow(newPenEstIndCalc);

                                    // Fuel rows for individuals hold only module and transaction
                                    // numbers.
                                    if (tmpCalcNo > 0 && tempDS.Tables.Contains(tmpCalcNo.ToString()))
                                    {
                                        foreach (DataRow fuelRow in tempDS.Tables[tmpCalcNo.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayInd.PenEstIndFuelRow newPenEstIndFuel = _TmpPenEstPayInd.PenEstIndFuel.NewPenEstIndFuelRow();
                                            newPenEstIndFuel.ModNo = (int)hashModList[de.Key];
                                            newPenEstIndFuel.TxnNo = (int)fuelRow["F10RecTran"];

                                            _TmpPenEstPayInd.PenEstIndFuel.AddPenEstIndFuelRow(newPenEstIndFuel);
                                        }
                                    }
                                    // Quarter is set from the table position, 1 through 6, exactly
                                    // as in the corporate branch.
                                    if (Pay1Tab > 0 && tempDS.Tables.Contains(Pay1Tab.ToString()))
                                    {
                                        foreach (DataRow payRow in tempDS.Tables[Pay1Tab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayInd.PenEstIndPaymentsRow newPenEstIndPayment = _TmpPenEstPayInd.PenEstIndPayments.NewPenEstIndPaymentsRow();
                                            newPenEstIndPayment.ModNo = (int)hashModList[de.Key];
                                            newPenEstIndPayment.Quarter = 1;
                                            newPenEstIndPayment.TxnNo = (int)payRow["F10RecTran"];

                                            _TmpPenEstPayInd.PenEstIndPayments.AddPenEstIndPaymentsRow(newPenEstIndPayment);
                                        }
                                    }
                                    if (Pay2Tab > 0 && tempDS.Tables.Contains(Pay2Tab.ToString()))
                                    {
                                        foreach (DataRow payRow in tempDS.Tables[Pay2Tab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayInd.PenEstIndPaymentsRow newPenEstIndPayment = _TmpPenEstPayInd.PenEstIndPayments.NewPenEstIndPaymentsRow();
                                            newPenEstIndPayment.ModNo = (int)hashModList[de.Key];
                                            newPenEstIndPayment.Quarter = 2;
                                            newPenEstIndPayment.TxnNo = (int)payRow["F10RecTran"];

                                            _TmpPenEstPayInd.PenEstIndPayments.AddPenEstIndPaymentsRow(newPenEstIndPayment);
                                        }
                                    }
                                    if (Pay3Tab > 0 && tempDS.Tables.Contains(Pay3Tab.ToString()))
                                    {
                                        foreach (DataRow payRow in tempDS.Tables[Pay3Tab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayInd.PenEstIndPaymentsRow newPenEstIndPayment = _TmpPenEstPayInd.PenEstIndPayments.NewPenEstIndPaymentsRow();
                                            newPenEstIndPayment.ModNo = (int)hashModList[de.Key];
                                            newPenEstIndPayment.Quarter = 3;
                                            newPenEstIndPayment.TxnNo = (int)payRow["F10RecTran"];

                                            _TmpPenEstPayInd.PenEstIndPayments.AddPenEstIndPaymentsRow(newPenEstIndPayment);
                                        }
                                    }
                                    if (Pay4Tab > 0 && tempDS.Tables.Contains(Pay4Tab.ToString()))
                                    {
                                        foreach (DataRow payRow in tempDS.Tables[Pay4Tab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayInd.PenEstIndPaymentsRow newPenEstIndPayment = _TmpPenEstPayInd.PenEstIndPayments.NewPenEstIndPaymentsRow();
                                            newPenEstIndPayment.ModNo = (int)hashModList[de.Key];
                                            newPenEstIndPayment.Quarter = 4;
                                            newPenEstIndPayment.TxnNo = (int)payRow["F10RecTran"];

                                            _TmpPenEstPayInd.PenEstIndPayments.AddPenEstIndPaymentsRow(newPenEstIndPayment);
                                        }
                                    }
                                    if (Pay5Tab > 0 && tempDS.Tables.Contains(Pay5Tab.ToString()))
                                    {
                                        foreach (DataRow payRow in tempDS.Tables[Pay5Tab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayInd.PenEstIndPaymentsRow newPenEstIndPayment = _TmpPenEstPayInd.PenEstIndPayments.NewPenEstIndPaymentsRow();
                                            newPenEstIndPayment.ModNo = (int)hashModList[de.Key];
                                            newPenEstIndPayment.Quarter = 5;
                                            newPenEstIndPayment.TxnNo = (int)payRow["F10RecTran"];

                                            _TmpPenEstPayInd.PenEstIndPayments.AddPenEstIndPaymentsRow(newPenEstIndPayment);
                                        }
                                    }
                                    if (Pay6Tab > 0 && tempDS.Tables.Contains(Pay6Tab.ToString()))
                                    {
                                        foreach (DataRow payRow in tempDS.Tables[Pay6Tab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayInd.PenEstIndPaymentsRow newPenEstIndPayment = _TmpPenEstPayInd.PenEstIndPayments.NewPenEstIndPaymentsRow();
                                            newPenEstIndPayment.ModNo = (int)hashModList[de.Key];
                                            newPenEstIndPayment.Quarter = 6;
                                            newPenEstIndPayment.TxnNo = (int)payRow["F10RecTran"];

                                            _TmpPenEstPayInd.PenEstIndPayments.AddPenEstIndPaymentsRow(newPenEstIndPayment);
                                        }
                                    }
                                    // Electronic credits, existing penalties and withholding rows
                                    // each keep just the transaction number.
                                    if (ElecTab > 0 && tempDS.Tables.Contains(ElecTab.ToString()))
                                    {
                                        foreach (DataRow eleRow in tempDS.Tables[ElecTab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayInd.PenEstIndCredElecRow newPenEstIndCredElec = _TmpPenEstPayInd.PenEstIndCredElec.NewPenEstIndCredElecRow();
                                            newPenEstIndCredElec.ModNo = (int)hashModList[de.Key];
                                            newPenEstIndCredElec.TxnNo = (int)eleRow["F10RecTran"];
                                            _TmpPenEstPayInd.PenEstIndCredElec.AddPenEstIndCredElecRow(newPenEstIndCredElec);
                                        }
                                    }
                                    if (ExistTab > 0 && tempDS.Tables.Contains(ExistTab.ToString()))
                                    {
                                        foreach (DataRow exisRow in tempDS.Tables[ExistTab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayInd.PenEstIndExistPenRow newPenEstIndExistPen = _TmpPenEstPayInd.PenEstIndExistPen.NewPenEstIndExistPenRow();
                                            newPenEstIndExistPen.ModNo = (int)hashModList[de.Key];
                                            newPenEstIndExistPen.TxnNo = (int)exisRow["F10RecTran"];

                                            _TmpPenEstPayInd.PenEstIndExistPen.AddPenEstIndExistPenRow(newPenEstIndExistPen);
                                        }
                                    }

                                    if (WithTab > 0 && tempDS.Tables.Contains(WithTab.ToString()))
                                    {
                                        foreach (DataRow withRow in tempDS.Tables[WithTab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayInd.PenEstIndWithRow newPenEstIndWith = _TmpPenEstPayInd.PenEstIndWith.NewPenEstIndWithRow();
                                            newPenEstIndWith.ModNo = (int)hashModList[de.Key];
                                            newPenEstIndWith.TxnNo = (int)withRow["F10RecTran"];

                                            _TmpPenEstPayInd.PenEstIndWith.AddPenEstIndWithRow(newPenEstIndWith);
                                        }
                                    }

                                    // Disaster-relief periods are numbered from 1 in file order.
                                    if (DisReliefTab > 0 && tempDS.Tables.Contains(DisReliefTab.ToString()))
                                    {
                                        int counter = 0;
                                        foreach (DataRow disRow in tempDS.Tables[DisReliefTab.ToString()].Rows)
                                        {
                                            counter++;
                                            TypedDataSets.dsPenEstPayInd.PenEstIndDisReliefRow newPenEstIndDisRelief = _TmpPenEstPayInd.PenEstIndDisRelief.NewPenEstIndDisReliefRow();
                                            newPenEstIndDisRelief.ModNo = (int)hashModList[de.Key];
                                            newPenEstIndDisRelief.StartDT = (int)disRow["F10StartDt"];
                                            newPenEstIndDisRelief.EndDT = (int)disRow["F11EndDt"];
                                            newPenEstIndDisRelief.Counter = counter;

                                            _TmpPenEstPayInd.PenEstIndDisRelief.AddPenEstIndDisReliefRow(newPenEstIndDisRelief);
                                        }
                                    }
                                    // The exception table feeds Schedule AI, one row per table
                                    // row.
                                    if (ExcepTab > 0 && tempDS.Tables.Contains(ExcepTab.ToString()))
                                    {
                                        foreach (DataRow excRow in tempDS.Tables[ExcepTab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenEstPayInd.PenEstIndSchedAIRow newPenEstIndSchedAI = _TmpPenEstPayInd.PenEstIndSchedAI.NewPenEstIndSchedAIRow();
                                            newPenEstIndSchedAI.ModNo = (int)hashModList[de.Key];
                                            newPenEstIndSchedAI.EstateTrust = (int)excRow["F10EstTrst"];
                                            newPenEstIndSchedAI.TaxIncP1 = Convert.ToDouble(excRow["F11TaxP1"]);
                                            newPenEstIndSchedAI.TaxIncP2 = Convert.ToDouble(excRow["F12TaxP2"]);
                                            newPenEstIndSchedAI.TaxIncP3 = Convert.ToDouble(excRow["F13TaxP3"]);
                                            newPenEstIndSchedAI.TaxIncP4 = Convert.ToDouble(excRow["F14TaxP4"]);
                                            newPenEstIndSchedAI.DedP1 = Convert.ToDouble(excRow["F15DedP1"]);
                                            newPenEstIndSchedAI.DedP2 = Convert.ToDouble(excRow["F16DedP2"]);
                                            newPenEstIndSchedAI.DedP3 = Convert.ToDouble(excRow["F17DedP3"]);
                                            newPenEstIndSchedAI.DedP4 = Convert.ToDouble(excRow["F18DedP4"]);
                                            newPenEstIndSchedAI.StanDedP1 = Convert.ToDouble(excRow["F19StDedP1"]);
                                            newPenEstIndSchedAI.StanDedP2 = Convert.ToDouble(excRow["F20StDedP2"]);
                                            newPenEstIndSchedAI.StanDedP3 = Convert.ToDouble(excRow["F21StDedP3"]);
                                            newPenEstIndSchedAI.StanDedP4 = Convert.ToDouble(excRow["F22StDedP4"]);
                                            newPenEstIndSchedAI.CredP1 = Convert.ToDouble(excRow["F23CredP1"]);
                                            newPenEstIndSchedAI.CredP2 = Convert.ToDouble(excRow["F24CredP2"]);
                                            newPenEstIndSchedAI.CredP3 = Convert.ToDouble(excRow["F25CredP3"]);
                                            newPenEstIndSchedAI.CredP4 = Convert.ToDouble(excRow["F26CredP4"]);
                                            newPenEstIndSchedAI.ReqInstP1 = Convert.ToDouble(excRow["F27RInsP1"]);
                                            newPenEstIndSchedAI.ReqInstP2 = Convert.ToDouble(excRow["F28RInsP2"]);
                                            newPenEstIndSchedAI.ReqInstP3 = Convert.ToDouble(excRow["F29RInsP3"]);
                                            newPenEstIndSchedAI.ReqInstP4 = Convert.ToDouble(excRow["F30RInsP4"]);
                                            newPenEstIndSchedAI.SelfP1 = Convert.ToDouble(excRow["F31SelfP1"]);
                                            newPenEstIndSchedAI.SelfP2 = Convert.ToDouble(excRow["F32SelfP2"]);
                                            newPenEstIndSchedAI.SelfP3 = Convert.ToDouble(excRow["F33SelfP3"]);
                                            newPenEstIndSchedAI.SelfP4 = Convert.ToDouble(excRow["F34SelfP4"]);
                                            newPenEstIndSchedAI.SSWageP1 = Convert.ToDouble(excRow["F35SSWgP1"]);
                                            newPenEstIndSchedAI.SSWageP2 = Convert.ToDouble(excRow["F36SSWgP2"]);
                                            newPenEstIndSchedAI.SSWageP3 = Convert.ToDouble(excRow["F37SSWgP3"]);
                                            newPenEstIndSchedAI.SSWageP4 = Convert.ToDouble(excRow["F38SSWgP4"]);
                                            newPenEstIndSchedAI.OthTaxP1 = Convert.ToDouble(excRow["F39OthTxP1"]);
                                            newPenEstIndSchedAI.OthTaxP2 = Convert.ToDouble(excRow["F40OthTxP2"]);
                                            newPenEstIndSchedAI.OthTaxP3 = Convert.ToDouble(excRow["F41OthTxP3"]);
                                            newPenEstIndSchedAI.OthTaxP4 = Convert.ToDouble(excRow["F42OthTxP4"]);
                                            newPenEstIndSchedAI.DedOverP1 = Convert.ToDouble(excRow["F43ADOvP1"]);
                                            newPenEstIndSchedAI.DedOverP2 = Convert.ToDouble(excRow["F44ADOvP2"]);
                                            newPenEstIndSchedAI.DedOverP3 = Convert.ToDouble(excRow["F45ADOvP3"]);
                                            newPenEstIndSchedAI.DedOverP4 = Convert.ToDouble(excRow["F46ADOvP4"]);
                                            newPenEstIndSchedAI.DedOverIndP1 = (int)excRow["F47ADOIP1"];
                                            newPenEstIndSchedAI.DedOverIndP2 = (int)excRow["F48ADOIP2"];
                                            newPenEstIndSchedAI.DedOverIndP3 = (int)excRow["F49ADOIP3"];
                                            newPenEstIndSchedAI.DedOverIndP4 = (int)excRow["F50ADOIP4"];
                                            newPenEstIndSchedAI.ExOverP1 = Convert.ToDouble(excRow["F51ExmOvP1"]);
                                            newPenEstIndSchedAI.ExOverP2 = Convert.ToDouble(excRow["F52ExmOvP2"]);
                                            newPenEstIndSchedAI.ExOverP3 = Convert.ToDouble(excRow["F53ExmOvP3"]);
                                            newPenEstIndSchedAI.ExOverP4 = Convert.ToDouble(excRow["F54ExmOvP4"]);
                                            newPenEstIndSchedAI.ExemOverIndP1 = (int)excRow["F55ExmIP1"];
                                            newPenEstIndSchedAI.ExemOverIndP2 = (int)excRow["F56ExmIP2"];
                                            newPenEstIndSchedAI.ExemOverIndP3 = (int)excRow["F57ExmIP3"];
                                            newPenEstIndSchedAI.ExemOverIndP4 = (int)excRow["F58ExmIP4"];
                                            newPenEstIndSchedAI.ExemQty = (int)excRow["F59ExmQty"];
                                            newPenEstIndSchedAI.FileStatus = (int)excRow["F60FlStat"];

                                            _TmpPenEstPayInd.PenEstIndSchedAI.AddPenEstIndSchedAIRow(newPenEstIndSchedAI);
                                        }
                                    }

                                }
                            }
                        }
                        else if (penNo == 102001 || penNo == 103001 || penNo == 103002 
                               || penNo == 103003 || penNo == 103004 || penNo == 103005)    //103001 ESP, 103003 ESC, 102001 PH1, 103004 CA, 103005 QR
                        {
                            // The shared fraud branch serves 102001 and 103001 to 103005 alike.
                            // Rows differ only by PenNo.
                            if (!tempDS.Tables.Contains(val.ToString()))
                            {
                                TypedDataSets.dsModule.PenaltySummaryRow penSummary = _TmpModule.PenaltySummary.FindByModNoPenNo(irpModNo, penNo);
                                if (penSummary != null)
                                {
                                    penSummary.Delete();
                                    _TmpModule.PenaltySummary.AcceptChanges();
                                }
                            }
                            else
                            {
                                // There may be several calculation rows, each with its own CalcNo
                                // and child tables.
                                foreach (DataRow fraudRow in tempDS.Tables[val.ToString()].Rows)
                                {
                                    // adjTab, totTab, intTab and existTab name the child tables by
                                    // number, with 0 meaning none.
                                    int tmpCalcNo = (int)fraudRow["F11CalcNo"];
                                    int adjTab = (int)fraudRow["F19AdjTb"];
                                    int totTab = (int)fraudRow["F23TotTxTb"];
                                    int intTab = (int)fraudRow["F24ICTTb"];
                                    int existTab = (int)fraudRow["F25ExistTb"];

                                    // One PenFraudCalc row per calculation row, keyed by module,
                                    // penalty and CalcNo.
                                    TypedDataSets.dsPenFraud.PenFraudCalcRow newPenFraudCalc = _TmpPenFraud.PenFraudCalc.NewPenFraudCalcRow();
                                    newPenFraudCalc.ModNo = (int)hashModList[de.Key];
                                    newPenFraudCalc.PenNo = penNo;
                                    newPenFraudCalc.CalcNo = tmpCalcNo;
                                    newPenFraudCalc.AutoCompute = (int)fraudRow["F12AutoCom"];
                                    newPenFraudCalc.On = (int)fraudRow["F13On"];
                                    // PenRate and OverRate are doubles; the override flags are
                                    // integers.
                                    newPenFraudCalc.PenRate = Convert.ToDouble(fraudRow["F14PenRate"]);
                                    newPenFraudCalc.AssessDT = (int)fraudRow["F15PnAssDt"];
                                    newPenFraudCalc.OverAdj = (int)fraudRow["F16OvrAdj"];
                                    newPenFraudCalc.OverAdjAMT = Convert.ToDouble(fraudRow["F17OAdjAmt"]);
                                    newPenFraudCalc.OverAdjDT = (int)fraudRow["F18OAdjDt"];
                                    newPenFraudCalc.IntCompDT = (int)fraudRow["F20IntCmDt"];
                                    newPenFraudCalc.OverTax = (int)fraudRow["F21OvrTTax"];
                                    newPenFraudCalc.OverTaxAMT = Convert.ToDouble(fraudRow["F22OTaxAmt"]);
                                    newPenFraudCalc.OverrideRate = (int)fraudRow["F26OvRdRt"];
                                    newPenFraudCalc.OverRate = Convert.ToDouble(fraudRow["F27OverRt"]);

                                    // The fraud calculation row is added before its child rows.
                                    _TmpPenFraud.PenFraudCalc.AddPenFraudCalcRow(newPenFraudCalc);

                                    // Tax-adjustment rows link transactions to this calculation.
                                    if (adjTab > 0 && tempDS.Tables.Contains(adjTab.ToString()))
                                    {
                                        foreach (DataRow adjRow in tempDS.Tables[adjTab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenFraud.PenFraudTaxAdjRow newPenFraudTaxAdj = _TmpPenFraud.PenFraudTaxAdj.NewPenFraudTaxAdjRow();
                                            newPenFraudTaxAdj.ModNo = (int)hashModList[de.Key];
                                            newPenFraudTaxAdj.PenNo = penNo;
                                            newPenFraudTaxAdj.CalcNo = tmpCalcNo;
                                            newPenFraudTaxAdj.TxnNo = (int)adjRow["F10RecTran"];

                                            _TmpPenFraud.PenFraudTaxAdj.AddPenFraudTaxAdjRow(newPenFraudTaxAdj);

                                        }

                                    }
                                    // Total-tax rows link transactions to this calculation.
                                    if (totTab > 0 && tempDS.Tables.Contains(totTab.ToString()))
                                    {
                                        foreach (DataRow totRow in tempDS.Tables[totTab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenFraud.PenFraudTotalTaxRow newPenFraudTotalTax = _TmpPenFraud.PenFraudTotalTax.NewPenFraudTotalTaxRow();
                                            newPenFraudTotalTax.ModNo = (int)hashModList[de.Key];
                                            newPenFraudTotalTax.PenNo = penNo;
                                            newPenFraudTotalTax.CalcNo = tmpCalcNo;
                                            newPenFraudTotalTax.TxnNo = (int)totRow["F10RecTran"];

                                            _TmpPenFraud.PenFraudTotalTax.AddPenFraudTotalTaxRow(newPenFraudTotalTax);
                                        }
                                    }
                                    // Interest-computation rows link transactions to this
                                    // calculation.
                                    if (intTab > 0 && tempDS.Tables.Contains(intTab.ToString()))
                                    {
                                        foreach (DataRow intRow in tempDS.Tables[intTab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenFraud.PenFraudIntCompRow newPenFraudIntComp = _TmpPenFraud.PenFraudIntComp.NewPenFraudIntCompRow();
                                            newPenFraudIntComp.ModNo = (int)hashModList[de.Key];
                                            newPenFraudIntComp.PenNo = penNo;
                                            newPenFraudIntComp.CalcNo = tmpCalcNo;
                                            newPenFraudIntComp.TxnNo = (int)intRow["F10RecTran"];

                                            _TmpPenFraud.PenFraudIntComp.AddPenFraudIntCompRow(newPenFraudIntComp);
                                        }
                                    }
                                    // Existing-penalty rows link transactions to this calculation.
                                    if (existTab > 0 && tempDS.Tables.Contains(existTab.ToString()))
                                    {
                                        foreach (DataRow exisRow in tempDS.Tables[existTab.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenFraud.PenFraudExistRow newPenFraudExist = _TmpPenFraud.PenFraudExist.NewPenFraudExistRow();
                                            newPenFraudExist.ModNo = (int)hashModList[de.Key];
                                            newPenFraudExist.PenNo = penNo;
                                            newPenFraudExist.CalcNo = tmpCalcNo;
                                            newPenFraudExist.TxnNo = (int)exisRow["F10RecTran"];

                                            _TmpPenFraud.PenFraudExist.AddPenFraudExistRow(newPenFraudExist);
                                        }
                                    }

                                }
                            }
                        }
                        else if (penNo == 100001 || penNo == 100002 || penNo == 100003)
                        {
                            // Penalties 100001 to 100003 fill the FTFP dataset.
                            if (!tempDS.Tables.Contains(val.ToString()))
                            {
                                TypedDataSets.dsModule.PenaltySummaryRow penSummary = _TmpModule.PenaltySummary.FindByModNoPenNo(irpModNo, penNo);
                                if (penSummary != null)
                                {
                                    penSummary.Delete();
                                    _TmpModule.PenaltySummary.AcceptChanges();
                                }
                            }
                            else
                            {
                                foreach (DataRow ftfpRow in tempDS.Tables[val.ToString()].Rows)
                                {
                                    // Six child table numbers are read from each calculation row.
                                    int tmpCalcNo = (int)ftfpRow["F11CalcNo"];
                                    int AssTable = (int)ftfpRow["F22AssTb"];
                                    int NotTable = (int)ftfpRow["F23NotTb"];
                                    int PayTable = (int)ftfpRow["F24PayTb"];
                                    int ExistTable = (int)ftfpRow["F25ExistTb"];
                                    int BankTable = (int)ftfpRow["F27BankTb"];
                                    int InstTable = (int)ftfpRow["F28InstTb"];

                                    // One PenFTFPCalc row per calculation row, keyed by module,
                                    // penalty and CalcNo.
                                    TypedDataSets.dsPenFTFP.PenFTFPCalcRow newPenFTFPCalc = _TmpPenFTFP.PenFTFPCalc.NewPenFTFPCalcRow();
                                    newPenFTFPCalc.ModNo = (int)hashModList[de.Key];
                                    newPenFTFPCalc.PenNo = penNo;
                                    newPenFTFPCalc.CalcNo = tmpCalcNo;
                                    newPenFTFPCalc.AutoCompute = (int)ftfpRow["F12AutoCom"];
                                    newPenFTFPCalc.On = (int)ftfpRow["F13On"];
                                    newPenFTFPCalc.InstAgrmt = (int)ftfpRow["F14InsAgre"];
                                    newPenFTFPCalc.FraudInd = (int)ftfpRow["F17Fraud"];
                                    newPenFTFPCalc.IncTaxReturn = (int)ftfpRow["F18IncRet"];
                                    newPenFTFPCalc.OverAssess = (int)ftfpRow["F19OvrAss"];
                                    newPenFTFPCalc.OverAssessAMT = Convert.ToDouble(ftfpRow["F20OAssAmt"]);
                                    newPenFTFPCalc.OverAssessDT = (int)ftfpRow["F21OAssDt"];
                                    newPenFTFPCalc.BankAgrmt = (int)ftfpRow["F26BankAgr"];

                                    // The FTFP calculation row is added before its child rows.
                                    _TmpPenFTFP.PenFTFPCalc.AddPenFTFPCalcRow(newPenFTFPCalc);
                                    // Assessment rows link transactions to this calculation.
                                    if (AssTable > 0 && tempDS.Tables.Contains(AssTable.ToString()))
                                    {
                                        foreach (DataRow assRow in tempDS.Tables[AssTable.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenFTFP.PenFTFPAssessRow newPenFTFPAssess = _TmpPenFTFP.PenFTFPAssess.NewPenFTFPAssessRow();
                                            newPenFTFPAssess.ModNo = (int)hashModList[de.Key];
                                            newPenFTFPAssess.PenNo = penNo;
                                            newPenFTFPAssess.CalcNo = tmpCalcNo;
                                            newPenFTFPAssess.TxnNo = (int)assRow["F10RecTran"];

                                            _TmpPenFTFP.PenFTFPAssess.AddPenFTFPAssessRow(newPenFTFPAssess);
                                        }
                                    }
                                    // Payment rows link transactions to this calculation.
                                    if (PayTable > 0 && tempDS.Tables.Contains(PayTable.ToString()))
                                    {
                                        foreach (DataRow payRow in tempDS.Tables[PayTable.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenFTFP.PenFTFPPayRow newPenFTFPPay = _TmpPenFTFP.PenFTFPPay.NewPenFTFPPayRow();
                                            newPenFTFPPay.ModNo = (int)hashModList[de.Key];
                                            newPenFTFPPay.PenNo = penNo;
                                            newPenFTFPPay.CalcNo = tmpCalcNo;
                                            newPenFTFPPay.TxnNo = (int)payRow["F10RecTran"];

                                            _TmpPenFTFP.PenFTFPPay.AddPenFTFPPayRow(newPenFTFPPay);
                                        }
                                    }
                                    // Existing rows link transactions to this calculation.
                                    if (ExistTable > 0 && tempDS.Tables.Contains(ExistTable.ToString()))
                                    {
                                        foreach (DataRow exisRow in tempDS.Tables[ExistTable.ToString()].Rows)
                                        {
                                            TypedDataSets.dsPenFTFP.PenFTFPExistRow newPenFTFPExist = _TmpPenFTFP.PenFTFPExist.NewPenFTFPExistRow();
                                            newPenFTFPExist.ModNo = (int)hashModList[de.Key];
                                            newPenFTFPExist.PenNo = penNo;
                                            newPenFTFPExist.CalcNo = tmpCalcNo;
                                            newPenFTFPExist.TxnNo = (int)exisRow["F10RecTran"];

                                            _TmpPenFTFP.PenFTFPExist.AddPenFTFPExistRow(newPenFTFPExist);
                                        }

                                    }
                                    // Notices keep the assessment date, the levy and jeopardy
                                    // flags and the penalty amount, numbered from 1.
                                    if (NotTable > 0 && tempDS.Tables.Contains(NotTable.ToString()))
                                    {
                                        int counter1 = 0;
                                        foreach (DataRow notRow in tempDS.Tables[NotTable.ToString()].Rows)
                                        {
                                            counter1++;
                                            TypedDataSets.dsPenFTFP.PenFTFPNoticeRow newPenFTFPNotice = _TmpPenFTFP.PenFTFPNotice.NewPenFTFPNoticeRow();
                                            newPenFTFPNotice.ModNo = (int)hashModList[de.Key];
                                            newPenFTFPNotice.PenNo = penNo;
                                            newPenFTFPNotice.CalcNo = tmpCalcNo;
                                            newPenFTFPNotice.AssessDT = (int)notRow["F10AssDt"];
                                            newPenFTFPNotice.Levy = (int)notRow["F11Levy"];
                                            newPenFTFPNotice.Jeopardy = (int)notRow["F12Jprdy"];
                                            newPenFTFPNotice.PenAMT = Convert.ToDouble(notRow["F13PenAmt"]);
                                            newPenFTFPNotice.Counter = counter1;

                                            _TmpPenFTFP.PenFTFPNotice.AddPenFTFPNoticeRow(newPenFTFPNotice);
                                        }
                                    }
                                    // Installment periods keep begin and end dates, numbered from
                                    // 1.
                                    if (InstTable > 0 && tempDS.Tables.Contains(InstTable.ToString()))
                                    {
                                        int counter1 = 0;
                                        foreach (DataRow instRow in tempDS.Tables[InstTable.ToString()].Rows)
                                        {
                                            counter1++;
                                            TypedDataSets.dsPenFTFP.PenFTFPInstallRow newPenFTFPInstall = _TmpPenFTFP.PenFTFPInstall.NewPenFTFPInstallRow();
                                            newPenFTFPInstall.ModNo = (int)hashModList[de.Key];
                                            newPenFTFPInstall.PenNo = penNo;
                                            newPenFTFPInstall.CalcNo = tmpCalcNo;
                                            newPenFTFPInstall.BegDT = (int)instRow["F10BegDt"];
                                            newPenFTFPInstall.EndDT = (int)instRow["F11EndDt"];
                                            newPenFTFPInstall.Counter = counter1;

                                            _TmpPenFTFP.PenFTFPInstall.AddPenFTFPInstallRow(newPenFTFPInstall);
                                        }

                                    }
                                    // Bankruptcy periods keep begin and end dates, numbered from
                                    // 1.
                                    if (BankTable > 0 && tempDS.Tables.Contains(BankTable.ToString()))
                                    {
                                        int counter1 = 0;
                                        foreach (DataRow bankRow in tempDS.Tables[BankTable.ToString()].Rows)
                                        {
                                            counter1++;
                                            TypedDataSets.dsPenFTFP.PenFTFPBankruptRow newPenFTFPBankrupt = _TmpPenFTFP.PenFTFPBankrupt.NewPenFTFPBankruptRow();
                                            newPenFTFPBankrupt.ModNo = (int)hashModList[de.Key];
                                            newPenFTFPBankrupt.PenNo = penNo;
                                            newPenFTFPBankrupt.CalcNo = tmpCalcNo;
                                            newPenFTFPBankrupt.BegDT = (int)bankRow["F10BegDt"];
                                            newPenFTFPBankrupt.EndDT = (int)bankRow["F11EndDt"];
                                            newPenFTFPBankrupt.Counter = counter1;

                                            _TmpPenFTFP.PenFTFPBankrupt.AddPenFTFPBankruptRow(newPenFTFPBankrupt);
                                        }

                                    }
                                }

                            }
                        }
                    }
                }
            }
            #endregion

	
            // Progress 50 of 100.
            CompProgBar("", 0, 0, 0, 0, 50, 100, "");   //Progress Bar

            #region Process Decimal Rates

            // Starts true and becomes false when DECINTTBLS.TXT is absent, which skips the whole
            // custom-rate block.
            bool addTableCustInt = true;
            bool updateTableCustInt = false;
            // Set when CustInt.VISF is missing from CommonData, so that an empty one is created
            // after the rates are read.
            bool createCustDec = false;
            ZipForge decIntZip = null;
            // The zip object is created with vdbDataLayer.BCPW, the same value the other readers
            // in this class pass.
            decIntZip = DataUtil.CreateNewZipObject(DataVdb.vdbDataLayer.BCPW);
            if (decIntZip == null)
            {
                // -500 means no zip object could be created for the rate pass.
                return -500;
            }
            // The decimal-rate pass opens the working copy, not the original.
            decIntZip.FileName = tmpZip;
            // retry counts failed opens; openFile records whether one succeeded.
            int retry = 0;
            bool openFile = false;
            // The copy is opened for exclusive read-write access. Up to 20 attempts are made, one
            // second apart, so a file still held elsewhere gets about 20 seconds to become free.
            while (retry < 20)
            {
                try
                {
                    // FileShare.None asks for exclusive use. A handle still held elsewhere makes
                    // this throw, which the catch turns into a retry.
                    decIntZip.OpenArchive(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                    openFile = true;
                    break;

                }
                catch
                {
                    retry++;
                    // Sleep blocks the calling thread, so a window on this thread stops responding
                    // for up to about 20 seconds.
                    Thread.Sleep(1000);
                }
            }
            // One more attempt is made after the retries only so that its exception can be logged.
            // The result is -510 whether or not this attempt opens the archive.
            if (!openFile)
            {
                try
                {
                    decIntZip.OpenArchive(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                }
                catch(Exception ex)
                {
                    DataUtil.LogZipForgeEx(ex);
                    decIntZip.CloseArchive();
                }
                // -510 means the working copy could not be opened exclusively.
                return -510;
            }

            // One item object is reused by FindFirst and FindNext, which fill it with each entry's
            // details.
            ArchiveItem decIntItem = new ArchiveItem();
            try
            {
                // Without DECINTTBLS.TXT the archive is closed and custom interest tables are
                // skipped altogether.
                if (!decIntZip.FindFirst("DECINTTBLS.TXT", ref decIntItem))
                {
                    //No DecInt tables
                    addTableCustInt = false;
                    decIntZip.CloseArchive();
                }
            }
            catch(Exception ex)
            {
               DataUtil.LogZipForgeEx(ex);
                decIntZip.CloseArchive();
                // -530 means the search for DECINTTBLS.TXT itself threw.
                return -530;
            }

            if (addTableCustInt)                  //DecInt Table: Get and Add to CustInt dataset
            {
                //Get IntXXX files - first create file listing
                DataTable dtIntFiles = new DataTable();
                // A small lookup table of rate-file names with their archive write date and time.
                dtIntFiles.Columns.Add("FileName", Type.GetType("System.String"));
                dtIntFiles.Columns.Add("FileDate", Type.GetType("System.Int32"));
                dtIntFiles.Columns.Add("FileTime", Type.GetType("System.Int32"));
                // Committed while still empty, so only the rows added below are new.
                dtIntFiles.AcceptChanges();
                try
                {
                    // The listing records the archive write time of every INT???_*.TXT entry, for
                    // example INT002_2005.TXT. Only entries in this listing are loaded below.
                    if (decIntZip.FindFirst("INT???_*.TXT", ref decIntItem))
                    {
                        // Runs at least once after a successful FindFirst, then continues while
                        // FindNext finds another match.
                        do
                        {
                            DataRow newRow = dtIntFiles.NewRow();
                            // Names are upper-cased so the Select below, which builds names from
                            // "INT" and ".TXT", matches them exactly.
                            newRow["FileName"] = decIntItem.FileName.ToString().ToUpper();
                            // The date is packed as year * 10000 + month * 100 + day, so month 3,
                            // day 7 adds 307 to year * 10000. The time is hour * 100 + minute, so
                            // 14:05 becomes 1405.
                            newRow["FileDate"] = decIntItem.LastWriteTime.Year * 10000 + decIntItem.LastWriteTime.Month * 100 + decIntItem.LastWriteTime.Day;
                            newRow["FileTime"] = decIntItem.LastWriteTime.Hour * 100 + decIntItem.LastWriteTime.Minute;
                            dtIntFiles.Rows.Add(newRow);
                        } while (decIntZip.FindNext(ref decIntItem));
                    }
                }
                catch(Exception ex)
                {
                    // A failure during listing is only logged. Rows found before the failure stay,
                    // and any rate file missing from the listing is skipped below.
                    DataUtil.LogZipForgeEx(ex);
                }

                // Commits the listing rows; the table is only read from now on.
                dtIntFiles.AcceptChanges();
                // The archive must be closed here, because the loaders below open the same file on
                // their own.
                decIntZip.CloseArchive();

                DataSet dtTmp = new DataSet();
                // DECINTTBLS.TXT lists one header per custom table, with JurCD and IntNo among its
                // columns. Step base -600.
                returnCd = DataUtil.ldIntNetDataSet(ref dtTmp, tmpZip, "DECINTTBLS.TXT", InterestNetSingleton.IntNetAppObj.Instance.CommonData);
                if (returnCd != 0)
                    return -600 + returnCd;

                // CustInt.VISF is created in CommonData only when it does not already exist there.
                if (!System.IO.File.Exists(_AppObj.CommonData + "\\CustInt.VISF"))
                {
                    createCustDec = true;
                }
                // Only the loader's first table is read; each row is one custom interest table.
                foreach (DataRow dr in dtTmp.Tables[0].Rows)
                {
                    // The entry name is built from the jurisdiction padded to three digits and the
                    // table number. JurCD 2 with IntNo 2005 gives INT002_2005.TXT.
                    String tmpName = "INT" + dr["JurCD"].ToString().PadLeft(3, '0') + "_" + dr["IntNo"].ToString() + ".TXT";

                    // Checks that the INT entry named by this header exists before any listing
                    // lookup.
                    returnCd = DataUtil.CheckZipForFile(ref decIntZip, tmpName);
                    if (returnCd == 0)
                    {
                        // Kept so that every rate row below is stamped with this table's number.
                        int intNo = (int)dr["IntNo"];
                        // Single quotes wrap the name in the filter expression. Names built here
                        // contain only letters, digits, "_" and ".".
                        DataRow[] drFileDate = dtIntFiles.Select("FileName = '" + tmpName + "'");
                        // A rate table is loaded only when its entry was found in the listing,
                        // because its write date and time are stored with the table header.
                        if (drFileDate.Length > 0)
                        {
                            DataSet dsDec = new DataSet();
                            // Step base -620 for the individual rate files.
                            returnCd = DataUtil.ldIntNetDataSet(ref dsDec, tmpZip, tmpName, InterestNetSingleton.IntNetAppObj.Instance.CommonData);
                            if (returnCd != 0)
                                return -620 + returnCd;

                            // Rate rows are added in BegDate order.
                            DataRow[] drDecInt = dsDec.Tables[0].Select("", "BegDate", DataViewRowState.CurrentRows);
                            TypedDataSets.CustInt.DecIntTblsRow newDecIntTRow = _TmpCustInt.DecIntTbls.NewDecIntTblsRow();
                            newDecIntTRow.JurCD = (int)dr["JurCD"];
                            newDecIntTRow.IntNo = (int)dr["IntNo"];
                            newDecIntTRow.HdrUnd = dr["HdrUnd"].ToString();
                            newDecIntTRow.HdrLCU = dr["HdrLCU"].ToString();
                            newDecIntTRow.HdrOvr = dr["HdrOvr"].ToString();
                            newDecIntTRow.HdrGATT = dr["HdrGATT"].ToString();
                            newDecIntTRow.CalcOff = dr["CalcOff"].ToString();
                            // The (double) casts unbox, so Diff1 to Diff4 must be stored as Double
                            // by the loader.
                            newDecIntTRow.Diff1 = (double)dr["Diff1"];
                            newDecIntTRow.Diff2 = (double)dr["Diff2"];
                            newDecIntTRow.Diff3 = (double)dr["Diff3"];
                            newDecIntTRow.Diff4 = (double)dr["Diff4"];
                            newDecIntTRow.ByQtr = (int)dr["ByQtr"];
                            newDecIntTRow.sDesc = dr["Desc"].ToString();
                            newDecIntTRow.Comm = dr["Comm"].ToString();
                            newDecIntTRow.SpecCDs = dr["SpecCDs"].ToString();
                            // Write date and time come from the archive listing, packed as
                            // described above.
                            newDecIntTRow.IntFileDate = (int)drFileDate[0]["FileDate"];
                            newDecIntTRow.IntFileTime = (int)drFileDate[0]["FileTime"];
                            _TmpCustInt.DecIntTbls.AddDecIntTblsRow(newDecIntTRow);

                            foreach (DataRow decIntRow in drDecInt)
                            {
                                TypedDataSets.CustInt.InterestTblsRow newInterestTRow = _TmpCustInt.InterestTbls.NewInterestTblsRow();
                                // IntNo comes from the header row, not from the rate file, so
                                // every rate row joins to the header just added.
                                newInterestTRow.IntNo = intNo;
                                newInterestTRow.BegDate = (int)decIntRow["BegDate"];
                                newInterestTRow.EndDate = (int)decIntRow["EndDate"];
                                newInterestTRow.Est = (int)decIntRow["Est"];
                                newInterestTRow.RUnder = (double)decIntRow["RUnder"];
                                newInterestTRow.RLCU = (double)decIntRow["RLCU"];
                                newInterestTRow.ROver = (double)decIntRow["ROver"];
                                newInterestTRow.RGATT = (double)decIntRow["RGATT"];
                                newInterestTRow.CompCD = (int)decIntRow["CompCD"];
                                newInterestTRow.DaysCD = (int)decIntRow["DaysCD"];
                                newInterestTRow.CompOP = (int)decIntRow["CompOP"];

                                _TmpCustInt.InterestTbls.AddInterestTblsRow(newInterestTRow);
                            }
                        }
                    }
                }

                if (createCustDec)
                {
                    // Creates the missing CustInt.VISF in CommonData. Step base -700.
                    returnCd = DataVdb.vdbDataLayer.CreateNewCustIntVISF(_AppObj.CommonData + "\\CustInt.VISF", true);
                    if (returnCd != 0)
                        return -700 + returnCd;                   
                }
                if (updateTableCustInt)                             //Update CommData/CustInt.VISF, if necessary
                {
                    DataSet VISFDataSet = _AppObj.CustInt;
                    returnCd = DataVdb.vdbDataLayer.SaveVISFDataChanges(_AppObj.CommonData + "\\CustInt.VISF", ref VISFDataSet);
                    if (returnCd != 0)
                        return -750 + returnCd;
                }

            }
            #endregion

            #region Complete DataSet Creation

            // Progress 60 of 100.
            CompProgBar("", 0, 0, 0, 0, 60, 100, "");   //Progress Bar

            //Create DBInfo
            TypedDataSets.dsGeneral.DBInfoRow newDBInfoRow = _TmpGeneral.DBInfo.NewDBInfoRow();
            // LastPack is today's date as year * 10000 + month * 100 + day.
            newDBInfoRow.LastPack = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
            // A new file starts with both counters at 1.
            newDBInfoRow.AccessCnt = 1;
            newDBInfoRow.UpdateCnt = 1;
            _TmpGeneral.DBInfo.AddDBInfoRow(newDBInfoRow);
            // DBInfo, and later TblInfo, are committed before saving, while every other table
            // keeps its rows in the Added state.
            _TmpGeneral.DBInfo.AcceptChanges();

            ////Determine needed DataSets for VDB creation
            ArrayList listOfDS = new ArrayList();
            // A dataset is written only when its key table has rows. dsProc is written when any
            // of its tables has rows; all of them are still Added, so HasChanges tells.
            if (_TmpGeneral.Tables.Count > 0 && _TmpGeneral.Tables["FileInfo"].Rows.Count > 0)
                listOfDS.Add(_TmpGeneral.DataSetName);
            // Each check below names the table that must have rows for its dataset to be written.
            if (_TmpModule.Tables.Count > 0 && _TmpModule.Tables["Module"].Rows.Count > 0)
                listOfDS.Add(_TmpModule.DataSetName);
            // HasChanges is true when any dsProc table has Added rows, so one non-empty table is
            // enough.
            if (_TmpProc.Tables.Count > 0 && _TmpProc.HasChanges())
                listOfDS.Add(_TmpProc.DataSetName);
            if (_TmpPenEstPayCorp.Tables.Count > 0 && _TmpPenEstPayCorp.Tables["PenEstCorpCalc"].Rows.Count > 0)
                listOfDS.Add(_TmpPenEstPayCorp.DataSetName);
            if (_TmpPenEstPayInd.Tables.Count > 0 && _TmpPenEstPayInd.Tables["PenEstIndCalc"].Rows.Count > 0)
                listOfDS.Add(_TmpPenEstPayInd.DataSetName);
            if (_TmpPenFraud.Tables.Count > 0 && _TmpPenFraud.Tables["PenFraudCalc"].Rows.Count > 0)
                listOfDS.Add(_TmpPenFraud.DataSetName);
            if (_TmpPenFTD.Tables.Count > 0 && _TmpPenFTD.Tables["PenFTDCalc"].Rows.Count > 0)
                listOfDS.Add(_TmpPenFTD.DataSetName);
            if (_TmpPenFTFP.Tables.Count > 0 && _TmpPenFTFP.Tables["PenFTFPCalc"].Rows.Count > 0)
                listOfDS.Add(_TmpPenFTFP.DataSetName);
            if (_TmpQuickCalc.Tables.Count > 0 && _TmpQuickCalc.Tables["QuickCalcsHdr"].Rows.Count > 0)
                listOfDS.Add(_TmpQuickCalc.DataSetName);
            if (_TmpAcctAnal.Tables.Count > 0 && _TmpAcctAnal.Tables["Review"].Rows.Count > 0)
                listOfDS.Add(_TmpAcctAnal.DataSetName);
            // The custom-rate dataset is written only when at least one header row was added.
            if (_TmpCustInt.Tables.Count > 0 && _TmpCustInt.Tables["DecIntTbls"].Rows.Count > 0)
                listOfDS.Add(_TmpCustInt.DataSetName);
#endregion

            // Progress 70 of 100.
            CompProgBar("", 0, 0, 0, 0, 70, 100, "");   //Progress Bar

            #region DataSet cleanup
            // This cleanup runs after listOfDS is built, so it cannot change which datasets are
            // written. Select returns a snapshot array, which lets rows be deleted while looping.
            foreach (DataRow prow in _TmpAcctAnal.PeriodList.Select())      //Cleanup orphaned Period List
            {
                // The Select result is typed as DataRow, so it is cast back to reach ModNo and
                // ReviewNo.
                TypedDataSets.dsAcctAnal.PeriodListRow periodRow = (TypedDataSets.dsAcctAnal.PeriodListRow)prow;
                // PeriodList rows whose module no longer exists are deleted.
                if (_TmpModule.Module.FindByModNo(periodRow.ModNo) == null)
                {
                    // The row is still Added, so Delete removes it from the table; continue skips
                    // the TCList check, which would have nothing to look up.
                    periodRow.Delete();
                    continue;
                }

                // For modules with TCList 1, the review's ModuleTasks for that module are deleted
                // along with the period row.
                if (_TmpModule.Module.FindByModNo(periodRow.ModNo).TCList == 1)
                {
                    // Matches this review and module by a filter string built from the two
                    // numbers.
                    foreach (DataRow mtrow in _TmpAcctAnal.ModuleTasks.Select("ReviewNo=" + periodRow.ReviewNo.ToString() + " and ModNo=" + periodRow.ModNo.ToString()))
                    {
                        TypedDataSets.dsAcctAnal.ModuleTasksRow mtdrow = (TypedDataSets.dsAcctAnal.ModuleTasksRow)mtrow;
                        // Like the period rows, these module task rows are Added, so Delete
                        // removes them outright.
                        mtdrow.Delete();

                    }
                    // Removed after its module tasks, which the filter above found through this
                    // row's numbers.
                    periodRow.Delete();
                }
            }
            #endregion

            #region Create Vdb file
            // Filled by CreateNewVdb with the file's initial table list, as TblName and UpdateCnt
            // columns.
            DataTable dtTableInfo = new DataTable();
            ArrayList createTables = new ArrayList();
            // These names select which datasets' tables the new file is created with.
            createTables.Add("dsGeneral");
            createTables.Add("dsModule");
            // The new file is created holding the dsGeneral and dsModule tables. Every other
            // dataset is added later through AddDataSet.
            returnCd = DataVdb.vdbDataLayer.CreateNewVdb(tmpZip2, true, createTables, ref dtTableInfo);
            if (returnCd != 0)
            {
                // Step base -200, so a create failure of -5 gives -205.
                return -200 + returnCd;
            }
            // The table list returned by the create call seeds TblInfo before any dataset is
            // saved.
            foreach (DataRow drow in dtTableInfo.Rows)
            {
                // One TblInfo row per table the new file already holds, copied with its update
                // count.
                TypedDataSets.dsGeneral.TblInfoRow newTblInfoRow = _TmpGeneral.TblInfo.NewTblInfoRow();
                newTblInfoRow.TblName = drow["TblName"].ToString();
                newTblInfoRow.UpdateCnt = (int)drow["UpdateCnt"];
                _TmpGeneral.TblInfo.AddTblInfoRow(newTblInfoRow);
            }
            // Committed so that these rows describe the file as created rather than pending
            // changes.
            _TmpGeneral.TblInfo.AcceptChanges();
            // dsGen is a second reference to _TmpGeneral, not a copy. AddDataSet reloads TblInfo
            // into it, and every UpdateDataSets call receives it, so whatever those calls load
            // into dsGen is also in _TmpGeneral.
            DataSet dsGen = _TmpGeneral;

            // Progress 80 of 100.
            CompProgBar("", 0, 0, 0, 0, 80, 100, "");   //Progress Bar
            #endregion

            #region Add tables to file
            // Holds the upper-cased dataset name for the switch.
            String dsToUpper;
            // listOfDS holds DataSetName values. The switch compares them upper-cased, so name
            // case does not matter.
            foreach (string ds in listOfDS)
            {
                // ToUpper lets the case labels match however DataSetName is cased.
                dsToUpper = ds.ToUpper();
                switch (dsToUpper)
                {
                    case "DSGENERAL":
                        {
                            // dsGeneral is saved while also being passed as the TblInfo source,
                            // since dsGen is the same object.
                            returnCd = UpdateDataSets(_TmpGeneral, tmpZip2, dsGen, "");     //Add general table  
                            break;
                        }
                    case "DSMODULE":
                        {
                            // dsModule already has tables in the new file, so it needs no
                            // AddDataSet call first.
                            returnCd = UpdateDataSets(_TmpModule, tmpZip2, dsGen, "");     //Add module table  
                            break;
                        }
                    case "DSPENFTD":
                        {
                            // AddDataSet creates this dataset's tables in the new file and reloads
                            // TblInfo into dsGen before the rows are saved.
                            returnCd = AddDataSet("dsPenFTD", dsGen, tmpZip2);
                            returnCd = UpdateDataSets(_TmpPenFTD, tmpZip2, dsGen, "");     //Add FTD table  
                            break;
                        }
                    case "DSPENESTPAYCORP":
                        {
                            returnCd = AddDataSet("dsPenEstPayCorp", dsGen, tmpZip2);
                            returnCd = UpdateDataSets(_TmpPenEstPayCorp, tmpZip2, dsGen, "");     //Add EPC table  
                            break;
                        }
                    case "DSPENESTPAYIND":
                        {
                            returnCd = AddDataSet("dsPenEstPayInd", dsGen, tmpZip2);
                            returnCd = UpdateDataSets(_TmpPenEstPayInd, tmpZip2, dsGen, "");     //Add EPI table  
                            break;
                        }
                    case "DSPENFRAUD":
                        {
                            returnCd = AddDataSet("dsPenFraud", dsGen, tmpZip2);
                            returnCd = UpdateDataSets(_TmpPenFraud, tmpZip2, dsGen, "");     //Add penFraud table  
                            break;
                        }
                    case "DSPENFTFP":
                        {
                            returnCd = AddDataSet("dsPenFTFP", dsGen, tmpZip2);
                            returnCd = UpdateDataSets(_TmpPenFTFP, tmpZip2, dsGen, "");     //Add FTFP table  
                            break;
                        }
                    case "DSPROC":
                        {
                            ArrayList tablesToUpdate = new ArrayList();
                            // The dsProc tables are created once in the new file, then saved table
                            // by table below.
                            returnCd = AddDataSet("dsProc", dsGen, tmpZip2);
                            // Each dsProc table is saved on its own. Empty tables are skipped.
                            foreach (DataTable dt in _TmpProc.Tables)
                            {
                                if (dt.Rows.Count == 0)
                                    continue;
                                // Tables under 10000 rows are saved whole, by table name, straight
                                // from _TmpProc.
                                if (dt.Rows.Count > 0 && dt.Rows.Count < 10000)
                                {
                                    
                                    returnCd = UpdateDataSets(_TmpProc, tmpZip2, dsGen, dt.TableName); // Break apart datasets, can't update/save large changes
                                    if (returnCd != 0)
                                    {
                                        return returnCd;
                                    }
                                    else
                                        continue;
                                }

                                // Tables of 10000 rows or more are saved in chunks. The empty
                                // clone takes a chunk of imported rows, and the chunk is flushed
                                // once it holds 10001 rows. Example: 25000 rows are saved as
                                // 10001, 10001 and 4998. A table of exactly 10000 rows also takes
                                // this path, as one chunk.
                                DataSet tmpProc = _TmpProc.Clone();
                                // Counts rows in the current chunk. The check runs before each
                                // import, so a chunk reaches 10001 rows before it is flushed.
                                int count = 0;

                                foreach (DataRow row in dt.Rows)
                                {
                                    if (count > 10000)
                                    {
                                        // Saves the full chunk to the named table of the new file.
                                        returnCd = UpdateDataSets(tmpProc, tmpZip2, dsGen, dt.TableName); // Break apart datasets, can't update/save large changes
                                        if (returnCd != 0)
                                        {
                                            return returnCd;
                                        }
                                        // Clear drops the saved rows, so the next chunk carries
                                        // only new Added rows.
                                        tmpProc.Clear();
                                        count = 0;
                                        // DoEvents lets the window process messages between chunk
                                        // saves.
                                        System.Windows.Forms.Application.DoEvents();
                                        // The table just saved is loaded back into tmpProc and
                                        // cleared again, so the next chunk starts from an empty
                                        // table.
                                        returnCd = vdbDataLayer.LoadVDBtoDS(tmpProc, tmpZip2, dt.TableName);
                                        if (returnCd != 0)
                                        {
                                            return returnCd;
                                        }
                                        tmpProc.Clear();
                                        System.Windows.Forms.Application.DoEvents();
                                    }
                                    // Counted before the import, so the first row of a chunk makes
                                    // count 1.
                                    count++;

                                    // ImportRow keeps the source row's state, so imported rows
                                    // stay Added just as they were in _TmpProc.
                                    tmpProc.Tables[dt.TableName].ImportRow(row);
                                }

                                System.Windows.Forms.Application.DoEvents();
                                // Saves the last chunk, which holds whatever rows remain after the
                                // final flush.
                                returnCd = UpdateDataSets(tmpProc, tmpZip2, dsGen, dt.TableName);
                                if (returnCd != 0)
                                {
                                    return returnCd;
                                }
                            }
                            break;
                        }
                    case "DSQUICKCALC":
                        {
                            returnCd = AddDataSet("dsQuickCalc", dsGen, tmpZip2);
                            returnCd = UpdateDataSets(_TmpQuickCalc, tmpZip2, dsGen, "");     //Add quickcalc table  
                            break;
                        }
                    case "DSACCTANAL":
                        {
                            returnCd = AddDataSet("dsAcctAnal", dsGen, tmpZip2);
                            returnCd = UpdateDataSets(_TmpAcctAnal, tmpZip2, dsGen, "");     //Add QA table  
                            break;
                        }
                    // The custom-rate dataset's DataSetName upper-cases to "CUSTINT", with no "DS"
                    // prefix.
                    case "CUSTINT":
                        {
                            returnCd = AddDataSet("CustInt", dsGen, tmpZip2);
                            returnCd = UpdateDataSets(_TmpCustInt, tmpZip2, dsGen, "");     //Add Custom Interest table  
                            break;
                        }
                }
                // The first nonzero result from a dataset stops the conversion. The original and
                // tmpZip2 are left in place.
                if (returnCd != 0)
                    return returnCd;
            }
            #endregion

            #region Replace Old file with new file

            // False when feature 102 or 104 is present, as worked out at the start of the method.
            if (backUpFile)
            {
                // This path equals _filePath + "BKUP". While that name exists, the next counter is
                // appended to the string already built, so the candidates run x.BKUP, x.BKUP2,
                // x.BKUP23, x.BKUP234 and so on.
                String bkupPath = tmpZip.Substring(0, tmpZip.Length - "converting".Length) + "BKUP";
                // Starts at 1 and is raised before its first use, so the first suffix appended is
                // "2".
                int bkupCount = 1;
                while(true)
                {
                    // Stops at the first name not yet on disk.
                    if(!System.IO.File.Exists(bkupPath))
                        break;
                    bkupCount ++;
                    bkupPath += bkupCount.ToString();
                }
                // The original is moved to the backup name, so the Delete of _filePath below then
                // finds nothing to delete. File.Delete does not throw for a missing file. Without
                // a backup, the Delete removes the original before tmpZip2 takes its name.
                System.IO.File.Move(_filePath, bkupPath);
            }
            // The working copy is deleted only here, on the success path.
            System.IO.File.Delete(tmpZip);
            // With a backup this finds nothing, because the original was moved; without one it
            // removes the original file.
            System.IO.File.Delete(_filePath);
            // The new database built in tmpZip2 takes the original file's name only after every
            // earlier step has returned 0.
            System.IO.File.Move(tmpZip2, _filePath);

            // Progress 100 of 100, reported only after the new file is in place.
            CompProgBar("", 0, 0, 0, 0, 100, 100, "");   //Progress Bar
            // Set explicitly; returnCd may still hold a nonzero value from earlier optional steps.
            returnCd = 0;
            #endregion

            }
            catch (Exception e)
            {
                // Any exception inside the try becomes -9999. That includes missing columns, bad
                // casts, duplicate keys and file errors during the final replace.
                Trace.Write("ConvertDataError:  " + e.Message.ToString() + "\n\nStack:  " + e.StackTrace.ToString());
                // The exception also goes to the application's own trace helper, after the
                // Trace.Write above.
                DataUtil.TraceWrite(e);
                // Every exception in the try gives this one code, so the caller learns nothing
                // about which step failed.
                returnCd = -9999;

            }
            
            // Returns 0, a step code set before the catch, or -9999.
            return returnCd;
        }

        /// <summary>
        /// Returns CheckZipForFile's code, and callers treat 0 as present. Returns -1 after showing
        /// a message when no zip object can be created.
        /// </summary>
        private int DoesFileExist(string convertname, string DataFile)
        {
            // Holds CheckZipForFile's result, which callers compare with 0.
            int returnCd = 0;
            ZipForge convertZFR = null;
            // A zip object is created per check, with the same BCPW value as the other readers.
            convertZFR = DataUtil.CreateNewZipObject(DataVdb.vdbDataLayer.BCPW);
            if(convertZFR == null)
            {
                // The message box appears even though the caller only sees -1.
                MessageBox.Show("An error occurred creating a zip object.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return -1;
            }

            // Only the file name is set; CheckZipForFile does the actual lookup.
            convertZFR.FileName = convertname.ToString();
            returnCd = DataUtil.CheckZipForFile(ref convertZFR, DataFile);
            // The zip object is disposed before returning, so the archive is not held open for the
            // loader calls that follow.
            convertZFR.Dispose();

            return returnCd;
        }
        /// <summary>
        /// Adds one dataset's tables to the new file and then reloads TblInfo from it into dsGen.
        /// In ConvertFile, dsGen is _TmpGeneral itself.
        /// </summary>
        private int AddDataSet(string dataSetName, DataSet dsGen, string tempname)
        {
            // The add call takes a list, so the single name is wrapped in one.
            ArrayList tmpAL = new ArrayList();
            tmpAL.Add(dataSetName);
            int returnCd = 0;
            // Creates the tables of the named dataset inside the new file.
            returnCd = vdbDataLayer.AddDataSetToVDB(tempname, tmpAL);
            if (returnCd != 0)
            {
                // _IC.MainFrm is the message box owner, so IC must be set before ConvertFile
                // reaches this point.
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Error initializing Processing Tables - return code: " + returnCd.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return returnCd;
            }
            // Reloading TblInfo refreshes dsGen with the tables just added, ready for the
            // following save.
            returnCd = vdbDataLayer.LoadVDBtoDS(dsGen, tempname, "TblInfo");
            if (returnCd != 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Data file error: " + returnCd.ToString() + " Call support.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return returnCd;
            }
            return returnCd;
        }
        /// <summary>
        /// Saves one named table when tableName is given, otherwise the whole dataset. Failures
        /// come back as -400 plus the inner code.
        /// </summary>
        private int UpdateDataSets(DataSet ds, string tempname, DataSet dsWithTblInfo, string tableName)
        {
            // The inner result, or 0 when the save succeeds.
            int returnCd = 0;

            // ReadOnly is a setting on vdbDataLayer itself, not on this object. It is switched off
            // before every save.
            vdbDataLayer.ReadOnly = false;

            // A non-empty name saves only that table; the dsProc path always passes one.
            if (tableName.Length > 0)
            {
                // The TblInfo dataset is passed by ref beside the data.
                returnCd = vdbDataLayer.SaveDataChanges(tempname, ref ds, ref dsWithTblInfo, tableName);
            }
            else
            {
                // With no table name, every table of the dataset is saved in one call.
                returnCd = vdbDataLayer.SaveDataChanges(tempname, ref ds, ref dsWithTblInfo);
            }

            // Step base -400. The dsProc path returns this value directly, so its failures appear
            // as -400 plus the inner code.
            if (returnCd != 0)
                return -400 + returnCd;
            return returnCd;
        }
        /// <summary>
        /// Returns false and leaves JurCD 0 when the abbreviation is not in JurisDef. The caller
        /// then defaults the module to jurisdiction 1.
        /// </summary>
        private bool ConvertJurisToJurCD(string juris, out int JurCD)
        {
            // Set before the lookup, so a miss leaves 0 in the out parameter.
            JurCD = 0;
            // The filter is built from the abbreviation as given.
            if (_AppObj.JurInt.JurisDef.Select("Abbr='" + juris + "'").Length > 0)
            {
                // The first matching JurisDef row supplies the code.
                JurCD = (int)_AppObj.JurInt.JurisDef.Select("Abbr='" + juris.ToUpper() + "'")[0]["JurCD"];
                return true;
            }
            return false;
        }
        /// <summary>
        /// A missing DAT_INDX.TXT returns 0 with an empty result. The text found is trimmed and has
        /// double quotes removed.
        /// </summary>
        private int LoadDat_Indx(string zipFile, ref string result)
        {
            // Cleared first, so every early return leaves an empty result.
            result = "";
            int returnCd = 0;
            ZipForge decIntZip = null;
            // Returns -1 when no zip object can be made; ConvertFile adds the -100 base.
            decIntZip = DataUtil.CreateNewZipObject(DataVdb.vdbDataLayer.BCPW);
            if (decIntZip == null)
            {
                return -1;
            }
            decIntZip.FileName = zipFile.ToString();
            // A negative code means the entry is absent, which is treated as success with no text.
            returnCd = DataUtil.CheckZipForFile(ref decIntZip, "DAT_INDX.TXT");
            // Disposed before the read below, which opens the archive on its own.
            decIntZip.Dispose();

            if (returnCd < 0)
            {
                // A missing DAT_INDX.TXT is not an error.
                return 0;
            }
            // The file is read with the last argument true first. An empty result is read again
            // with it false. A result of "PW" is read again with OBCPW, and if that still gives
            // "PW" the method returns -42.
            string sRet = LoadCSVDataFunc.LoadFileInZipToString(zipFile, "DAT_INDX.TXT", vdbDataLayer.BCPW, false, true);
            if (sRet.Length == 0)
                sRet = LoadCSVDataFunc.LoadFileInZipToString(zipFile, "DAT_INDX.TXT", vdbDataLayer.BCPW, false, false);
            else
                if (sRet.Trim() == "PW")
                {
                    sRet = LoadCSVDataFunc.LoadFileInZipToString(zipFile, "DAT_INDX.TXT", vdbDataLayer.OBCPW, false, false);
                    if (sRet.Length > 0 && sRet.Trim() == "PW")
                    {
                        return -42;
                    }                    
                }
            // Example: "  \"AB12\"  " gives AB12 after trimming and quote removal.
            result = sRet.Trim().Replace("\"", "");
            return 0;
        }
        /// <summary>
        /// Reads the single CSV line of INFO_V600.TXT into a one-row table. Returns -40 when the
        /// file is missing and -42 when both keys give "PW".
        /// </summary>
        public int LoadInfoV600(string zipfile, ref DataTable dtInfo)
        {
            // Holds the presence check result.
            int returnCd = 0;
            ZipForge decIntZip = null;
            // A zip object is created with BCPW only to check that the info entry exists.
            decIntZip = DataUtil.CreateNewZipObject(DataVdb.vdbDataLayer.BCPW);
            if (decIntZip == null)
            {
                return -1;
            }
            decIntZip.FileName = zipfile.ToString();
            returnCd = DataUtil.CheckZipForFile(ref decIntZip, "INFO_V600.TXT");
            // Disposed before the string read, which opens the archive again by itself.
            decIntZip.Dispose();
            if (returnCd < 0)
            {
                // -40 means INFO_V600.TXT is missing; ConvertFile returns it as it stands.
                return -40;
            }
            // A new table replaces whatever the caller passed by ref.
            dtInfo = new DataTable();
            dtInfo.Columns.Add("nVersion", typeof(int));
            // nRelease is a double, which lets ConvertFile compare it with 6 and 6.5.
            dtInfo.Columns.Add("nRelease", typeof(double));
            dtInfo.Columns.Add("FileType", typeof(int));
            dtInfo.Columns.Add("CreationDT", typeof(int));
            dtInfo.Columns.Add("ModCount", typeof(int));
            dtInfo.Columns.Add("ModSource", typeof(int));
            dtInfo.Columns.Add("ClientName", typeof(string));
            dtInfo.Columns.Add("UserInit", typeof(string));
            dtInfo.Columns.Add("UserName", typeof(string));
            dtInfo.Columns.Add("UserOffice", typeof(string));
            dtInfo.Columns.Add("UserComments", typeof(string));
            dtInfo.Columns.Add("RunToNet", typeof(int));
            dtInfo.Columns.Add("RunToMod", typeof(int));
            // Identifier is read as text here, but ConvertFile replaces it with a new number.
            dtInfo.Columns.Add("Identifier", typeof(string));
            dtInfo.Columns.Add("LastUser", typeof(string));
            dtInfo.Columns.Add("FileName", typeof(string));

            // Read with BCPW and the last argument true first; the fallbacks below follow the same
            // pattern as LoadDat_Indx.
            string sRet = LoadCSVDataFunc.LoadFileInZipToString(zipfile, "INFO_V600.TXT", vdbDataLayer.BCPW, false, true);
            if (sRet.Length == 0)
                sRet = LoadCSVDataFunc.LoadFileInZipToString(zipfile, "INFO_V600.TXT", vdbDataLayer.BCPW, false, false);
            else
                if (sRet.Trim() == "PW")
                {
                    sRet = LoadCSVDataFunc.LoadFileInZipToString(zipfile, "INFO_V600.TXT", vdbDataLayer.OBCPW, false, false);
                    if (sRet.Length > 0 && sRet.Trim() == "PW")
                    {
                        return -42;
                    }                    
                }
            // The line must hold at least 16 fields. Fewer fields throw from the index reads
            // below.
            string[] retVal = DataUtil.ParseCSVstring(sRet);

            DataRow newRow = dtInfo.NewRow();
            // Convert.ToInt32 on text throws FormatException for non-numeric fields. The caller is
            // outside its try here, so the exception reaches ConvertFile's caller.
            newRow["nVersion"] = Convert.ToInt32(retVal[0]);
            newRow["nRelease"] = Convert.ToDouble(retVal[1]);
            newRow["FileType"] = Convert.ToInt32(retVal[2]);
            // Dates arrive in MM?DD?YYYY layout, with any separator at positions 2 and 5. They
            // become a YYYYMMDD integer, so "12/31/YYYY" gives YYYY1231. RunToNet and RunToMod use
            // the same layout.
            newRow["CreationDT"] = Convert.ToInt32(retVal[3].Substring(6, 4) + retVal[3].Substring(0, 2) + retVal[3].Substring(3, 2));
            newRow["ModCount"] = Convert.ToInt32(retVal[4]);
            newRow["ModSource"] = Convert.ToInt32(retVal[5]);
            // Text fields have double quotes removed.
            newRow["ClientName"] = retVal[6].Replace("\"", "");
            newRow["UserInit"] = retVal[7].Replace("\"", "");
            newRow["UserName"] = retVal[8].Replace("\"", "");
            newRow["UserOffice"] = retVal[9].Replace("\"", "");
            newRow["UserComments"] = retVal[10].Replace("\"", "");
            newRow["RunToNet"] = Convert.ToInt32(retVal[11].Substring(6, 4) + retVal[11].Substring(0, 2) + retVal[11].Substring(3, 2));
            newRow["RunToMod"] = Convert.ToInt32(retVal[12].Substring(6, 4) + retVal[12].Substring(0, 2) + retVal[12].Substring(3, 2));
            newRow["Identifier"] = retVal[13].Replace("\"", "");
            newRow["LastUser"] = retVal[14].Replace("\"", "");
            newRow["FileName"] = retVal[15].Replace("\"", "");

            // Exactly one row is added, and ConvertFile reads Rows[0].
            dtInfo.Rows.Add(newRow);
            // Committed so the row is Unchanged; it is only read afterwards.
            dtInfo.AcceptChanges();

            return 0;
        }
        /// <summary>
        /// Splits a module comment file into its standard and internal parts. A missing or empty
        /// file returns 0 with both parts empty. Returns -2 when both keys give "PW", or the zip
        /// error when the file cannot be extracted.
        /// </summary>
        public int LoadMCFile(string zipfile, string fileName, ref string standardComment, ref string internalComment)
        {
            // Holds the presence check result and, later, the extraction result.
            int returnCd = 0;
            // Both parts start empty so every early return hands back empty comments.
            standardComment = internalComment = "";
            ZipForge decIntZip = null;
            decIntZip = DataUtil.CreateNewZipObject(DataVdb.vdbDataLayer.BCPW);
            if (decIntZip == null)
            {
                return -1;
            }
            decIntZip.FileName = zipfile.ToString();
            // A negative result means the MC file is absent for this module.
            returnCd = DataUtil.CheckZipForFile(ref decIntZip, fileName);
            if (returnCd < 0)
            {
                // Disposed on every exit path from here on.
                decIntZip.Dispose();
                return 0;
            }

            // Read first with BCPW and the last argument true, then retried as in the other
            // readers.
            string comment = LoadCSVDataFunc.LoadFileInZipToString(zipfile, fileName, vdbDataLayer.BCPW, false, true);
            if (comment.Length == 0)
                comment = LoadCSVDataFunc.LoadFileInZipToString(zipfile, fileName, vdbDataLayer.BCPW, false, false);
            else
                if (comment.Trim() == "PW")
                {
                    comment = LoadCSVDataFunc.LoadFileInZipToString(zipfile, fileName, vdbDataLayer.OBCPW, false, false);
                    if (comment.Length > 0 && comment.Trim() == "PW")
                    {
                        decIntZip.Dispose();
                        return -2;
                    }                    
                }
            // An empty comment file counts as no comment.
            if (comment.Length == 0)
            {
                decIntZip.Dispose();
                return 0;
            }

            // Only the first 50 characters, or the whole trimmed text when it is shorter, are
            // checked for characters above 127. Such a character makes the method re-extract the
            // raw bytes and decode them in mode 'D' as UTF-8.
            String tmpComment = comment.Length > 50 ? comment.Substring(0, 50) : comment.Trim();
            bool unicode = false;

            foreach (char t in tmpComment)
            {
                if (t > 127)
                {
                    unicode = true;
                    break;
                }
            }

            if (unicode)
            {
                // Reopens the MC entry so the raw bytes can be extracted.
                returnCd = DataUtil.OpenZipForFile(ref decIntZip, fileName);
                if (returnCd < 0)
                {
                    decIntZip.Dispose();
                    return returnCd;
                }

                // Sized from the zip object's Size for the opened entry.
                byte[] outBuff = new byte[decIntZip.Size];
                // A one-byte placeholder; FCDU_ProcessData replaces it through ref with its output
                // buffer.
                byte[] outBuffnoPad = new byte[1];
                try
                {
                    // The entry is named in upper case for the extraction.
                    decIntZip.ExtractToBuffer(fileName.ToUpper(), outBuff, (int)decIntZip.Size);
                }
                catch{
                    // -3 means the raw extraction threw, after the archive is closed.
                    decIntZip.CloseArchive();
                    decIntZip.Dispose();
                    return -3;
                }
                decIntZip.CloseArchive();
                char mode = 'D';  //default to old mode
                FCDU.Fcdu fcduMode = new FCDU.Fcdu();
                // The raw bytes pass through Fcdu.FCDU_ProcessData with mode 'D'. Its output
                // buffer, not outBuff, is what gets decoded as UTF-8.
                fcduMode.FCDU_ProcessData(outBuff, ref outBuffnoPad, mode);
                UTF8Encoding UTF8 = new UTF8Encoding();
                comment = UTF8.GetString(outBuffnoPad);
                // The decoded buffer must hold a '\0' terminator. Everything from the first one on
                // is cut off.
                int x = comment.IndexOf('\0');
                comment = comment.Remove(x);
            }

            // The internal part runs from the first <IC#!> marker to one character before the last
            // one, with the 6-character marker then removed. A length of exactly 6 means the two
            // markers enclose nothing.
            if (comment.Contains("<IC#!>"))
            {
                // start is the first marker and end is the last, so nested or extra markers in
                // between stay in the internal text.
                int start = comment.IndexOf("<IC#!>");
                int end = comment.LastIndexOf("<IC#!>");
                // Example: "<IC#!>abc~<IC#!>xyz" gives start 0 and end 10. The substring of length
                // 9 is "<IC#!>abc", which becomes "abc" after the marker is cut.
                internalComment = comment.Substring(start, end - start - 1);
                if (internalComment.Length == 6)
                {
                    internalComment = "";
                }
                else
                {
                    // Cuts the 6-character opening marker.
                    internalComment = internalComment.Substring(6);
                }

                // When the internal part comes first, the standard part is the text after the
                // closing marker. Otherwise it is the text before the opening marker.
                if (start == 0)
                {
                    // A total length of end + 4 gives an empty standard part. Any other length
                    // takes the text from end + 6, six being the marker's length.
                    if (comment.Length == end + 4)
                    {
                        standardComment = "";
                    }
                    else
                    {
                        // In the example above, Substring(16) gives "xyz".
                        standardComment = comment.Substring(end + 6);
                    }
                }
                else
                {
                    // Example: "xyz<IC#!>abc~<IC#!>" gives start 3, so the standard part is "xyz".
                    standardComment = comment.Substring(0, start);
                }
            }
            else
            {
                // With no marker the whole comment is the standard part, and the internal part
                // stays empty.
                standardComment = comment;
            }

            // The zip object is disposed before the normal return as well.
            decIntZip.Dispose();
            return 0;
        }

        #endregion
    }
    
}
