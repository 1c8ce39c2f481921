/*
 * Compares each selected module of the open InterestNet data with its matching module in a second
 * .DMI file that the user picks, then prints a report of the differences. RunTool drives the whole
 * run. It reads three report switches from the system defaults table and loads the second file.
 * For each module number it posts module-level rows (RepCode 1) through PostNewDataRow and, when
 * enabled, transaction SOL rows (RepCode 2) through PostTxnDetails. Both helpers copy their key
 * columns from one template row built per module, and ConvertStat turns a netting status code into
 * display text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

using FarPoint.Win.Spread;
using ReportingUtils;
using TypedDataSets;
using InterestNetSingleton;
using DMICustomMessageBox;




namespace InterestNet
{ 
    /// <summary>
    /// This class determines if the data which is in a second database is identical
    /// to the data in the current database.
    /// </summary>
    /// 
    /// 1> Determine the set of Modules in the Selection Set
    ///    Modules which are encountered in either files
    /// 2> Determine the # of Fields which are different
    ///    Investigate Differences at Transaction Level
    /// 3> Report Fields with Meaningful Data Differences
    /// 
    public class AATCompNetStatusSOL : IDisposable
    {
        #region Private Variables

        // dispose var
        private bool disposed = false;

        // Interest Net App 
        private IntNetCtrls _IC;

        // Global Singleton
        private IntNetAppObj _ind;

        // Parameter to establish the type of run to be performed
        private RunColumn _run;

        // Pass the Panel for Fast Efficient Printing
        private Panel _pnlOpt;

        // Module Number List to process
        private List<int> _moduleList;

        /// <summary>
        /// Parameter Used to establish from which File the Run was mode:
        ///   0 - From the AAT
        ///   1 - From the Module Collection
        /// </summary>
        private int _runTo;

        // Systems Defaults Table - Used for Generic Settings in the System
        private AccAnalData.SystemDefaultsDataTable _systemDefaults;

        // Container for Retrieved File from Second Database
        private FileDataAndID _compFl;


        #endregion



        #region Constructors

        /// <summary>
        /// Only captures the controls object and the singleton instance; nothing is read from
        /// either until RunTool runs.
        /// </summary>
        public AATCompNetStatusSOL(IntNetCtrls IC)
        {
            // _IC supplies the owner form for message boxes, the current module dataset and the
            // current file name shown in the report.
            this._IC = IC;

            // The singleton gives RunTool the static tax type and transaction code tables, the
            // version string and the root folder that holds the report layout.
            this._ind = IntNetAppObj.Instance;
        }


        #endregion




        #region IDisposable COntrol 

        /// <summary>
        /// The finalizer is suppressed because Dispose(true) has already run the same cleanup path.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Only the disposed flag is set here; a second call finds it true and skips the block.
            if (!disposed)
            {
                disposed = true;
            }
        }

        /// <summary>
        /// Runs only if Dispose was never called, and passes false as the standard pattern does for
        /// finalizer calls.
        /// </summary>
        ~AATCompNetStatusSOL()
        {
            Dispose(false);
        }

        #endregion




        #region Public Properties


        public RunColumn Run
        {
            get { return _run; }
            set { _run = value; }
        }


        /// <summary>
        /// At the end of RunTool this panel is handed to the report runner as its output target.
        /// </summary>
        public Panel PnlOpt
        {
            get { return _pnlOpt; }
            set { _pnlOpt = value; }
        }


        /// <summary>
        /// Each number must exist in the current file's Module table, because a missing one makes
        /// RunTool stop and return false before any report is produced.
        /// </summary>
        public List<int> ModuleList
        {
            get { return _moduleList; }
            set { _moduleList = value; }
        }


        public int RunTo
        {
            get { return _runTo; }
            set { _runTo = value; }
        }


        /// <summary>
        /// RunTool reads the netting status, module compare and transaction compare switches from
        /// this table with FindByParameter, so it must be set and must hold those three parameters
        /// before the run.
        /// </summary>
        public AccAnalData.SystemDefaultsDataTable SystemDefaults
        {
            get { return _systemDefaults; }
            set { _systemDefaults = value; }
        }



        #endregion   // Public Properties







        #region Public Run Method


        /// <summary>
        /// This is the main analysis tool method to Compare two modules
        /// by looking at the fields in the top level module.
        /// 
        /// The second file selected is accessed and then the "old" data is compared 
        /// against the "current" in the environment.  A report is generated with 
        /// Summary Lines which describes differences between the two versions of the
        /// Module / Transcript Data.  Additional detail or supporting information is
        /// provided as needed to support the discovery.
        /// 
        /// This method accesses the Second Environment via the Open 
        /// </summary>
        /// <returns></returns>
        public bool RunTool()
        {
            // Open OpenFileDialog for Selecting the Comparison File
            OpenFileDialog ofd = new OpenFileDialog();

            // The dialog accepts only existing files, filtered to the DMI extension, and adds the
            // extension when the user types a name without one.
            ofd.AddExtension = true;
            ofd.CheckPathExists = true;
            ofd.CheckFileExists = true;
            ofd.DefaultExt = "DMI";
            ofd.Filter = "InterestNet Files (*.DMI)|*.DMI";
            ofd.Title = "Open InterestNet File for Comparision";
             
            // Initialize the Dialog to Display
            DialogResult fdr = ofd.ShowDialog();

            // If NO Open File Not Selected
            if (fdr != DialogResult.OK)
            {
                // A cancelled dialog is reported to the user and ends the run with false; no
                // report is produced.
                DMIMessageBox.Show(this._IC.MainFrm,
                    "Comparison File not selected.", "Selection Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

                return false;
            }

            // Proceed Only if the File Exist
            if (!System.IO.File.Exists(ofd.FileName))
                return false;

            // Path to the File
            string pathDataFile = ofd.FileName;

            // Data File Name - Simple Data File Name w/o Path Down 
            string currDataName =
                pathDataFile.Substring(pathDataFile.LastIndexOf("\\") + 1);

            // Load Accounting Analysis Setup - Global Values
            bool NSReportChecked = (this._systemDefaults.FindByParameter((int)SysDefParams.ModNettStat).IntValue == 1);
            // Each switch is on only when its stored IntValue is exactly 1: NSReportChecked gates
            // the netting status comparison, ModReportChecked gates the module SOL and claim
            // fields, and TranReportChecked gates the transaction comparison.
            bool ModReportChecked = (this._systemDefaults.FindByParameter((int)SysDefParams.CompareMods).IntValue == 1);
            // The module-level comparison still runs when TranReportChecked is off; this switch
            // only decides whether transactions are compared.
            bool TranReportChecked = (this._systemDefaults.FindByParameter((int)SysDefParams.CompareTxns).IntValue == 1);

            // Open Second Interest Net File for Comparison
            using (OpenDMIFileForImport odmi =
                    new OpenDMIFileForImport(this._IC, pathDataFile))
            {
                // Set before ProcessOpen, the call that loads the file, so that call sees the
                // flag.
                odmi.LoadForFileSelection = false;

                // The loaded data is kept in _compFl and is still used after the using block ends;
                // every later lookup in the second file queries _compFl.module.
                this._compFl = odmi.ProcessOpen();

                // A null result, a missing module set or an empty Module table all count as a
                // failed open, so the user is told and the run ends with false.
                if (this._compFl == null || _compFl.module == null
                    || _compFl.module.Module.Count == 0)
                {
                    // The message uses the main form as its owner before the run returns false.
                    DMIMessageBox.Show(this._IC.MainFrm,
                        "Error opening InterestNet Data file.");

                    return false;
                }
            }

            //--------------------------------------------------
            // Results Table for the Report Details
            //--------------------------------------------------
            DataTable dtResultsMGR = new DataTable();

            // dtResultsMGR and each per-module subset share this column layout. RepCode 1 marks a
            // module-level row and RepCode 2 marks a transaction row. Columns ending in _A hold
            // values from the current file and columns ending in _B hold values from the
            // comparison file.
            dtResultsMGR.TableName = "1";
            dtResultsMGR.Columns.Add("RptLink", typeof(int));
            dtResultsMGR.Columns.Add("RepCode", typeof(int));
            dtResultsMGR.Columns.Add("CurrFile_A", typeof(string));
            dtResultsMGR.Columns.Add("CompFile_B", typeof(string));
            // These two columns hold the position of a transaction row within its module and that
            // module's number of transaction rows; they are filled only after all modules are
            // processed.
            dtResultsMGR.Columns.Add("Code2Cnt", typeof(int));
            dtResultsMGR.Columns.Add("Code2Tot", typeof(int));
            dtResultsMGR.Columns.Add("rec_mod", typeof(int));
            dtResultsMGR.Columns.Add("id_no", typeof(string));
            dtResultsMGR.Columns.Add("taxtype", typeof(int));
            dtResultsMGR.Columns.Add("ctaxtype", typeof(string));
            dtResultsMGR.Columns.Add("yrmon", typeof(string));
            dtResultsMGR.Columns.Add("moddesc", typeof(string));
            dtResultsMGR.Columns.Add("FieldName", typeof(string));
            dtResultsMGR.Columns.Add("File_A_Value", typeof(string));
            dtResultsMGR.Columns.Add("File_B_Value", typeof(string));
            // The transaction columns stay zero or empty on module-level rows.
            dtResultsMGR.Columns.Add("RecTran", typeof(int));
            dtResultsMGR.Columns.Add("TranCode", typeof(int));
            dtResultsMGR.Columns.Add("TCDesc", typeof(string));
            dtResultsMGR.Columns.Add("IdNum", typeof(int));
            dtResultsMGR.Columns.Add("TranDate", typeof(int));
            dtResultsMGR.Columns.Add("Amount", typeof(double));
            dtResultsMGR.Columns.Add("SuspDate", typeof(int));
            dtResultsMGR.Columns.Add("AdjDate", typeof(int));
            dtResultsMGR.Columns.Add("Excluded", typeof(int));
            // On transaction rows these columns are filled from StatExpDT, SOLStartDT, SOLStartAMT
            // and IRSSOL of the transaction in each file.
            dtResultsMGR.Columns.Add("SOLDate_A", typeof(int));
            dtResultsMGR.Columns.Add("SOLStDate_A", typeof(int));
            dtResultsMGR.Columns.Add("SOLAmt_A", typeof(double));
            dtResultsMGR.Columns.Add("IRSSOL_A", typeof(int));
            dtResultsMGR.Columns.Add("SOLDate_B", typeof(int));
            dtResultsMGR.Columns.Add("SOLStDate_B", typeof(int));
            dtResultsMGR.Columns.Add("SOLAmt_B", typeof(double));
            dtResultsMGR.Columns.Add("IRSSOL_B", typeof(int));

            
            // Iterate All Modules in the List and Compare Fields
            foreach (int recMod in this._moduleList)
            {
                // Locate Module in the Current Database based on Module Number
                TypedDataSets.dsModule.ModuleRow drMain_CurrFile_A =
                    this._IC.DMIModule.Module.FindByModNo(recMod);

                // If Current File Module Not Found - This is a Fatal Error
                if (drMain_CurrFile_A == null)
                {
                    // If a module number from ModuleList is absent from the current file, the
                    // whole run stops with false, the rows already collected are discarded and no
                    // report is shown.
                    MessageBox.Show(
                        "recmod = " + Convert.ToString(recMod) + "NOT FOUND!");

                    return false;
                }

                // Module Information :
                //    Collect Identification and Keying Information

                string idNo_CurrFile_A = drMain_CurrFile_A.IDNo;

                // The key fields read here are copied onto every row posted for this module.
                int taxType_CurrFile_A = drMain_CurrFile_A.TaxType;

                // The tax type code is turned into its description through the static tax type
                // table.
                string taxTypeDesc_CurrFile_A =
                    this._ind.StaticINData.TaxType.FindByTaxType(
                        taxType_CurrFile_A).sDesc;

                // The month is padded to two digits, so month 3 appears as "03" after the slash
                // and month 11 stays "11".
                string yearMonth_CurrFile_A =
                    drMain_CurrFile_A.TaxYear.ToString() + "/" +
                    drMain_CurrFile_A.TaxMonth.ToString().PadLeft(2, '0');

                string modDesc_CurrFile_A = drMain_CurrFile_A.ModDesc;


                //--------------------------------------------------
                // Setup Capture Record for the Results
                //--------------------------------------------------

                // Construct the dtResults Row with Fixed Fields Set
                DataRow drNewRow = dtResultsMGR.NewRow();

                // drNewRow is a template. It is created from dtResultsMGR but added to it only
                // when the module has no transcript rows; otherwise the helpers copy its key
                // columns into new rows.
                drNewRow["RptLink"] = 1;
                // PostNewDataRow copies this RepCode 1 onto every row it builds from the template.
                drNewRow["RepCode"] = 1;
                // currDataName is the text after the last backslash, so "dir\Old.DMI" gives
                // "Old.DMI". A name with no backslash is kept whole, because LastIndexOf returns
                // -1 and the substring starts at 0.
                drNewRow["CurrFile_A"] = this._IC.DMIGeneral.FileInfo[0].FileName;
                drNewRow["CompFile_B"] = currDataName.ToString();
                // These are zero here; only RepCode 2 rows get real counts in the numbering pass.
                drNewRow["Code2Cnt"] = 0;
                drNewRow["Code2Tot"] = 0;
                drNewRow["rec_mod"] = recMod;
                drNewRow["id_no"] = idNo_CurrFile_A;
                drNewRow["taxtype"] = taxType_CurrFile_A;
                drNewRow["ctaxtype"] = taxTypeDesc_CurrFile_A;
                drNewRow["yrmon"] = yearMonth_CurrFile_A;
                drNewRow["moddesc"] = modDesc_CurrFile_A;

                // Initialize Default Values for Accessed Fields from Main Rec
                drNewRow["FieldName"] = "";
                // The empty defaults let the template be posted unchanged as a complete row.
                drNewRow["File_A_Value"] = "";
                drNewRow["File_B_Value"] = "";


                // Set Comparision Record as Default 0
                drNewRow["RecTran"] = 0; 
                drNewRow["TranCode"] = 0;
                drNewRow["TCDesc"] = "";
                drNewRow["IdNum"] = 0;
                drNewRow["TranDate"] = 0;
                drNewRow["Amount"] = 0;
                drNewRow["SuspDate"] = 0;
                drNewRow["AdjDate"] = 0;
                drNewRow["Excluded"] = 0;

                // SOL columns stay zero on module-level rows; only PostTxnDetails fills them.
                drNewRow["SOLDate_A"] = 0;
                drNewRow["SOLStDate_A"] = 0;
                drNewRow["SOLAmt_A"] = 0;
                drNewRow["IRSSOL_A"] = 0;

                drNewRow["SOLDate_B"] = 0;
                drNewRow["SOLStDate_B"] = 0;
                drNewRow["SOLAmt_B"] = 0;
                drNewRow["IRSSOL_B"] = 0;


                //--------------------------------------------------------
                // Instantiate Duplicate Table for DOCUMENT Return Tables
                //--------------------------------------------------------
                DataTable dtResults_SubSet = new DataTable();

                // Clone copies the column layout without any rows, so the subset starts empty for
                // each module and collects only this module's transaction rows. The table created
                // on the line above is replaced.
                dtResults_SubSet = dtResultsMGR.Clone();


                //--------------------
                // Modules
                //--------------------

                // Current File Accessed from User Defined DS
                TypedDataSets.dsModule.TranscriptDataTable dt_taxm =
                    new TypedDataSets.dsModule.TranscriptDataTable();

                // Load the TAXM data Based on the Module:
                //    Note that the Select Can use filters, etc if needed
                foreach (System.Data.DataRow dr in
                        this._IC.DMIModule.Transcript.Select("ModNo=" + recMod))
                {
                    // Select on the typed Transcript table returns typed rows, so the cast holds.
                    TypedDataSets.dsModule.TranscriptRow r27 = (TypedDataSets.dsModule.TranscriptRow)dr;

                    // ImportRow copies the row into dt_taxm and leaves the current file's
                    // Transcript table untouched. When a module has no transcript rows, the
                    // template row is posted as it is and every comparison for that module is
                    // skipped.
                    dt_taxm.ImportRow(r27);
                }


                // Dynamically Flag Reports to be Executed
                if (dt_taxm.Count == 0)
                {
                    // Post Record in the Results
                    dtResultsMGR.Rows.Add(drNewRow);
                }
                else
                {
                    //Locate Module in the Comparison File
                    //
                    //  Match on:    
                    //   1)ID Number
                    //   2)Tax Type
                    //   3)Tax Year
                    //   4)Tax Month
                    //   5)ModuleDescription

                    TypedDataSets.dsModule.ModuleRow drMain_CompFile_B = null;

                    // This maps the current module number to the matching module number in the
                    // comparison file; the transaction loop reads it to find that module's
                    // transactions in file B.
                    Hashtable tranItems = new Hashtable();

                    // Single quotes in IDNo and ModDesc are doubled so they stay literal inside
                    // the filter, and a null value becomes an empty string. When several rows
                    // match, the first one is used.
                    System.Data.DataRow[] foundModule =
                                this._compFl.module.Module.Select(
                                    "IDNo = '" + (idNo_CurrFile_A ?? "").Replace("'", "''") + "'" +
                                    " AND TaxType = " + taxType_CurrFile_A +
                                    "AND TaxYear = " + drMain_CurrFile_A.TaxYear.ToString() +
                                    " AND TaxMonth = " + drMain_CurrFile_A.TaxMonth.ToString() +
                                    "AND ModDesc = '" + (modDesc_CurrFile_A ?? "").Replace("'", "''") + "'");

                    // When nothing matches, tranItems stays empty and drMain_CompFile_B stays
                    // null. That branch posts "Module not present In Comparison File" and skips
                    // every field and transaction check for the module.
                    if (foundModule.Count() > 0)
                    {
                        // Select on the typed Module table returns typed rows, so the cast holds.
                        drMain_CompFile_B =
                                (TypedDataSets.dsModule.ModuleRow)foundModule[0];

                        // Add recmodA and recmodB to Hash Table
                        tranItems.Add(recMod, drMain_CompFile_B.ModNo);
                    }

                    // Instantiate The Comparision Dataset 
                    DataSet ds_current_comparison = new DataSet();

                    // If Section B Data File Module Not Found
                    if (drMain_CompFile_B == null)
                    {
                        // Post Record to Report
                        PostNewDataRow(ref dtResultsMGR, drNewRow,
                                        "Module not present In Comparison File",
                                        "", "");
                    }
                    else
                    {
                        //-------------------------
                        // Check Netting Fields
                        //-------------------------

                        // Netting Fields - Year A
                        int taxstatus_Curr_A = drMain_CurrFile_A.ModStatus;


                        // Netting Fields - Year B
                        int taxstatus_Comp_B = drMain_CompFile_B.ModStatus;


                        //---------------------------
                        // Check SOL Fields
                        //---------------------------

                        string TaxStatus_Curr_A = drMain_CurrFile_A.TaxStatus;
                        // These are the module-level SOL and claim fields from both files. Each
                        // pair is compared below, and a differing pair produces one RepCode 1 row
                        // carrying both values as text when ModReportChecked is on.
                        int ASED_Curr_A = drMain_CurrFile_A.ASED;
                        int RDD_Curr_A = drMain_CurrFile_A.RDD;
                        int AAReviewDT_Curr_A = drMain_CurrFile_A.AAReviewDT;
                        int ArchiveStatus_Curr_A = drMain_CurrFile_A.ArchiveStatus;
                        double NetPotUnder_Curr_A = drMain_CurrFile_A.NetPotUnder;
                        double NetPotOver_Curr_A = drMain_CurrFile_A.NetPotOver;
                        double ComputedBal_Curr_A = drMain_CurrFile_A.ComputedBal;
                        int LastRunDT_Curr_A = drMain_CurrFile_A.LastRunDT;
                        int ClaimDT_Curr_A = drMain_CurrFile_A.ClaimDT;
                        string ClaimOf_Curr_A = drMain_CurrFile_A.ClaimOf;
                        int ClaimAllowedDT_Curr_A = drMain_CurrFile_A.ClaimAllowedDT;
                        string ClaimStatus_Curr_A = drMain_CurrFile_A.ClaimStatus;

                        string TaxStatus_Comp_B = drMain_CompFile_B.TaxStatus;
                        int ASED_Comp_B = drMain_CompFile_B.ASED;
                        int RDD_Comp_B = drMain_CompFile_B.RDD;
                        int AAReviewDT_Comp_B = drMain_CompFile_B.AAReviewDT;
                        int ArchiveStatus_Comp_B = drMain_CompFile_B.ArchiveStatus;
                        double NetPotUnder_Comp_B = drMain_CompFile_B.NetPotUnder;
                        double NetPotOver_Comp_B = drMain_CompFile_B.NetPotOver;
                        double ComputedBal_Comp_B = drMain_CompFile_B.ComputedBal;
                        int LastRunDT_Comp_B = drMain_CompFile_B.LastRunDT;
                        int ClaimDT_Comp_B = drMain_CompFile_B.ClaimDT;
                        string ClaimOf_Comp_B = drMain_CompFile_B.ClaimOf;
                        int ClaimAllowedDT_Comp_B = drMain_CompFile_B.ClaimAllowedDT;
                        string ClaimStatus_Comp_B = drMain_CompFile_B.ClaimStatus;

                        //----------------------------
                        // Document Differences
                        //----------------------------

                        if (taxstatus_Curr_A != taxstatus_Comp_B)
                        {
                            // Flipping Netting Cursor
                            if (NSReportChecked is true)
                            {
                                //--------------
                                // Post Date
                                //-------------- 

                                string A_TranStat = ConvertStat(taxstatus_Curr_A);
                                // The comparison above uses the raw status integers; ConvertStat
                                // turns them into text only for the report.
                                string B_TranStat = ConvertStat(taxstatus_Comp_B);

                                // Post Record to Report
                                PostNewDataRow(ref dtResultsMGR, drNewRow,
                                               "Module Netting Status", A_TranStat, B_TranStat);
                            }
                        }



                        // Strings are compared with !=, so a null and an empty string count as
                        // different.
                        if (TaxStatus_Curr_A != TaxStatus_Comp_B)
                        {
                            // The row is posted only when ModReportChecked is on, but the
                            // difference still affects the choice of summary row below.
                            if (ModReportChecked is true)
                            {
                                // Post Record to Report
                                PostNewDataRow(ref dtResultsMGR, drNewRow,
                                               "Tax Status", TaxStatus_Curr_A, TaxStatus_Comp_B);
                            }
                        }


                        // Dates are compared and printed as plain integers.
                        if (ASED_Curr_A != ASED_Comp_B)
                        {
                            if (ModReportChecked is true)
                            {
                                // Post Record to Report
                                PostNewDataRow(ref dtResultsMGR, drNewRow,
                                               "ASED Date",
                                               ASED_Curr_A.ToString(), ASED_Comp_B.ToString());
                            }
                        }


                        if (RDD_Curr_A != RDD_Comp_B)
                        {
                            if (ModReportChecked is true)
                            {
                                // Post Record to Report
                                PostNewDataRow(ref dtResultsMGR, drNewRow,
                                               "Return Due Date",
                                               RDD_Curr_A.ToString(), RDD_Comp_B.ToString());
                            }
                        }


                        if (AAReviewDT_Curr_A != AAReviewDT_Comp_B)
                        {
                            if (ModReportChecked is true)
                            {
                                // Post Record to Report
                                PostNewDataRow(ref dtResultsMGR, drNewRow, "DMI Review Date",
                                               AAReviewDT_Curr_A.ToString(), AAReviewDT_Comp_B.ToString());
                            }
                        }


                        // Archive status 0 prints as Active and any other value prints as Archive,
                        // so two different non-zero codes both print as Archive.
                        if (ArchiveStatus_Curr_A != ArchiveStatus_Comp_B)
                        {
                            if (ModReportChecked is true)
                            {
                                // Post Post Record to Report
                                PostNewDataRow(ref dtResultsMGR, drNewRow,
                                               "Archive Status",
                                                ((ArchiveStatus_Curr_A == 0) ? "Active" : "Archive"),
                                                ((ArchiveStatus_Comp_B == 0) ? "Active" : "Archive"));
                            }
                        }


                        // The three amounts are compared through DataUtil.CompareDoubles rather
                        // than with !=.
                        if (!DataUtil.CompareDoubles(NetPotUnder_Curr_A, NetPotUnder_Comp_B))
                        {
                            if (ModReportChecked is true)
                            {
                                // Post Record to Report
                                PostNewDataRow(ref dtResultsMGR, drNewRow,
                                               "Underpay Netting Potential",
                                               NetPotUnder_Curr_A.ToString(), NetPotUnder_Comp_B.ToString());
                            }
                        }


                        if (!DataUtil.CompareDoubles(NetPotOver_Curr_A, NetPotOver_Comp_B))
                        {
                            if (ModReportChecked is true)
                            {
                                // Post Record to Report
                                PostNewDataRow(ref dtResultsMGR, drNewRow,
                                               "Overpay Netting Potential",
                                               NetPotOver_Curr_A.ToString(), NetPotOver_Comp_B.ToString());
                            }
                        }


                        if (!DataUtil.CompareDoubles(ComputedBal_Curr_A, ComputedBal_Comp_B))
                        {
                            if (ModReportChecked is true)
                            {
                                // Post Record to Report
                                PostNewDataRow(ref dtResultsMGR, drNewRow,
                                               "Computed Balance",
                                               ComputedBal_Curr_A.ToString(), ComputedBal_Comp_B.ToString());
                            }
                        }


                        if (LastRunDT_Curr_A != LastRunDT_Comp_B)
                        {
                            if (ModReportChecked is true)
                            {
                                // Post Record to Report
                                PostNewDataRow(ref dtResultsMGR, drNewRow,
                                               "Last Run Date",
                                               LastRunDT_Curr_A.ToString(), LastRunDT_Comp_B.ToString());
                            }
                        }


                        if (ClaimDT_Curr_A != ClaimDT_Comp_B)
                        {
                            if (ModReportChecked is true)
                            {
                                // Post Record to Report
                                PostNewDataRow(ref dtResultsMGR, drNewRow,
                                               "Claim Date",
                                               ClaimDT_Curr_A.ToString(), ClaimDT_Comp_B.ToString());
                            }
                        }


                        // ClaimOf and ClaimStatus are strings and go into the report unchanged.
                        if (ClaimOf_Curr_A != ClaimOf_Comp_B)
                        {
                            if (ModReportChecked is true)
                            {
                                // Post Record to Report
                                PostNewDataRow(ref dtResultsMGR, drNewRow,
                                               "Claim Of",
                                               ClaimOf_Curr_A, ClaimOf_Comp_B);
                            }
                        }


                        if (ClaimAllowedDT_Curr_A != ClaimAllowedDT_Comp_B)
                        {
                            if (ModReportChecked is true)
                            {
                                // Post Record to Report
                                PostNewDataRow(ref dtResultsMGR, drNewRow,
                                               "Claim Allowed",
                                               ClaimAllowedDT_Curr_A.ToString(), ClaimAllowedDT_Comp_B.ToString());
                            }
                        }


                        if (ClaimStatus_Curr_A != ClaimStatus_Comp_B)
                        {
                            if (ModReportChecked is true)
                            {
                                // Post Record to Report
                                PostNewDataRow(ref dtResultsMGR, drNewRow,
                                               "Claim Status",
                                               ClaimStatus_Curr_A, ClaimStatus_Comp_B);
                            }
                        }


                        // At most one summary row is chosen here. Branch 1 needs every field equal
                        // and both switches on; branch 2 needs equal netting status with only
                        // NSReportChecked on; branch 3 needs equal module fields with only
                        // ModReportChecked on; branch 4 needs both switches off. Example: with
                        // both switches on and ASED differing, branch 1 fails on ASED, branches 2
                        // and 3 fail on the switches and branch 4 fails too, so only the ASED row
                        // is posted.
                        if ((taxstatus_Curr_A == taxstatus_Comp_B) &&
                            (TaxStatus_Curr_A == TaxStatus_Comp_B) &&
                            (ASED_Curr_A == ASED_Comp_B) &&
                            (RDD_Curr_A == RDD_Comp_B) &&
                            (AAReviewDT_Curr_A == AAReviewDT_Comp_B) &&
                            (ArchiveStatus_Curr_A == ArchiveStatus_Comp_B) &&
                            (NetPotUnder_Curr_A == NetPotUnder_Comp_B) &&
                            (NetPotOver_Curr_A == NetPotOver_Comp_B) &&
                            (ComputedBal_Curr_A == ComputedBal_Comp_B) &&
                            (LastRunDT_Curr_A == LastRunDT_Comp_B) &&
                            (ClaimDT_Curr_A == ClaimDT_Comp_B) &&
                            (ClaimOf_Curr_A == ClaimOf_Comp_B) &&
                            (ClaimAllowedDT_Curr_A == ClaimAllowedDT_Comp_B) &&
                            (ClaimStatus_Curr_A == ClaimStatus_Comp_B) &&
                            (NSReportChecked != false) && (ModReportChecked != false))
                        {
                            // Post Record to Report
                            PostNewDataRow(ref dtResultsMGR, drNewRow,
                                           "No Differences in Netting Status / SOL Fields",
                                            "", "");
                        }
                        else if ((taxstatus_Curr_A == taxstatus_Comp_B) &&
                            (NSReportChecked is true) && (ModReportChecked is false))
                        {
                            // Post Record to Report
                            PostNewDataRow(ref dtResultsMGR, drNewRow,
                                           "No Differences in Netting Status / SOL Fields Not Tested",
                                            "", "");
                        }
                        else if ((TaxStatus_Curr_A == TaxStatus_Comp_B) &&
                            (ASED_Curr_A == ASED_Comp_B) &&
                            (RDD_Curr_A == RDD_Comp_B) &&
                            (AAReviewDT_Curr_A == AAReviewDT_Comp_B) &&
                            (ArchiveStatus_Curr_A == ArchiveStatus_Comp_B) &&
                            (NetPotUnder_Curr_A == NetPotUnder_Comp_B) &&
                            (NetPotOver_Curr_A == NetPotOver_Comp_B) &&
                            (ComputedBal_Curr_A == ComputedBal_Comp_B) &&
                            (LastRunDT_Curr_A == LastRunDT_Comp_B) &&
                            (ClaimDT_Curr_A == ClaimDT_Comp_B) &&
                            (ClaimOf_Curr_A == ClaimOf_Comp_B) &&
                            (ClaimAllowedDT_Curr_A == ClaimAllowedDT_Comp_B) &&
                            (ClaimStatus_Curr_A == ClaimStatus_Comp_B) &&
                            (NSReportChecked is false) && (ModReportChecked is true))
                        {
                            // Post Record to Report
                            PostNewDataRow(ref dtResultsMGR, drNewRow,
                                "Netting Status Not Tested / No Differences in SOL Fields",
                                 "", "");
                        }

                        else if ((NSReportChecked is false) && (ModReportChecked is false))
                        {
                            // Post Record to Report
                            PostNewDataRow(ref dtResultsMGR, drNewRow,
                                "Netting Status / SOL Fields Not Tested", "", "");
                        }


                        //------------------------
                        // Check Transaction Data
                        //
                        //----------------------- 

                        if (TranReportChecked is true)
                        {
                            // Iterate All TXNs 
                            foreach (TypedDataSets.dsModule.TranscriptRow drTxn_A in dt_taxm)
                            {
                                // Current Module Number in Comparison File - Mod Num
                                int mod_No_Comp_file_B = (int)tranItems[drTxn_A.ModNo];

                                // Exec Total Count Fields
                                int TxnNo_A = drTxn_A.TxnNo;
                                // tranItems holds an entry for drTxn_A.ModNo here, because every
                                // row in dt_taxm has ModNo equal to recMod and this branch runs
                                // only after the module was found in file B. Only file A's
                                // transactions are walked, so a transaction that exists only in
                                // file B is never reported.
                                int TranCD_A = drTxn_A.TranCD;
                                int TxnDT_A = drTxn_A.TxnDT;
                                double TxnAMT_A = drTxn_A.TxnAMT;

                                //---------------------------
                                // Fetch the Trancode Desc
                                //---------------------------

                                string tcDesc;

                                // Acquire Transcript Details
                                StaticINData.TranCodeRow tranDetailsRow =
                                    this._ind.StaticINData.TranCode.FindByTranCD(drTxn_A.TranCD);

                                // A transaction code missing from the static table is labelled
                                // "Unknown" instead of stopping the run.
                                if (tranDetailsRow != null)
                                    tcDesc = tranDetailsRow.sDesc;
                                else
                                    tcDesc = "Unknown";

                                // Return Data Row - Instantiate NULL
                                TypedDataSets.dsModule.TranscriptRow dvCurrTxn_Compare = null;

                                // Locate the Data Row in the Comparison File which has the Txn for Test
                                // Match based on:
                                //    1)mod_no in the comparison file ~ Mod No
                                //    2)txn_no 
                                //    3)trancode
                                //    4)trandate
                                //    5)tranamt                                  

                                System.Data.DataRow[] found =
                                    this._compFl.module.Transcript.Select(
                                        "ModNo=" + mod_No_Comp_file_B.ToString() +
                                        " and TxnNo = " + TxnNo_A +
                                        "AND TranCD = " + TranCD_A +
                                        "AND TxnDT = " + TxnDT_A +
                                        "AND TxnAMT = " + TxnAMT_A.ToString());

                                // A match needs the mapped module number, transaction number,
                                // code, date and amount all to be equal, with the amount written
                                // into the filter through ToString. The first match is used; with
                                // none, the transaction is posted with the comment "Transaction
                                // Not in Comparison File" and a null row for B.
                                if (found.Count() > 0)
                                {
                                    // TXN Data Found - Assign and Return
                                    dvCurrTxn_Compare
                                        = (TypedDataSets.dsModule.TranscriptRow)found[0];
                                }


                                // If Cmp File B TXN Data Row Wasn't Found
                                if (dvCurrTxn_Compare == null)
                                {
                                    // Post Post Record to Report
                                    PostTxnDetails(ref dtResults_SubSet, drTxn_A, dvCurrTxn_Compare,
                                                    drNewRow,
                                                   "Transaction Not in Comparison File",
                                                   tcDesc);
                                }
                                else
                                {
                                    // Current Module Data - From the Selected Set
                                    int StatExpDT_A = drTxn_A.StatExpDT;
                                    // For a matched transaction, the four SOL fields of both rows
                                    // are compared, and a row is posted only if at least one
                                    // differs. These rows go into dtResults_SubSet, which is
                                    // merged into dtResultsMGR after the loop, so a module's
                                    // transaction rows follow its module-level rows.
                                    int sol_start_date_A = drTxn_A.SOLStartDT;
                                    double sol_start_amt_A = drTxn_A.SOLStartAMT;
                                    int irs_sol_type_A = drTxn_A.IRSSOL;

                                    // Default Module Data - Used During Comparison 
                                    int StatExpDT_B = dvCurrTxn_Compare.StatExpDT;
                                    int sol_start_date_B = dvCurrTxn_Compare.SOLStartDT;
                                    double sol_start_amt_B = dvCurrTxn_Compare.SOLStartAMT;
                                    int irs_sol_type_B = dvCurrTxn_Compare.IRSSOL;

                                    // Only Post the Transaction if any SOL field differs
                                    if (StatExpDT_A != StatExpDT_B ||
                                        sol_start_date_A != sol_start_date_B ||
                                        !DataUtil.CompareDoubles(sol_start_amt_A, sol_start_amt_B) ||
                                        irs_sol_type_A != irs_sol_type_B)
                                    {
                                        // Post Post Record to Report
                                        PostTxnDetails(ref dtResults_SubSet, drTxn_A, dvCurrTxn_Compare,
                                                       drNewRow, "", tcDesc);
                                    }
                                }

                            }   // End of Compare Txns


                        }   // End of Compare TXNS


                        // Finally Add the Row to the dtResultsMGR Subset a
                        // and Commit the Changes To The dtResultsMGR 
                        dtResultsMGR.Merge(dtResults_SubSet);

                    }   // End of "Module Not Present in Second Data File" Check


                }   // End of "No Data Present in Module and TXN - Must be Supplied" Check


            }   // End of Iterate Modules


            // Iterate and Set Expandable Fields for Tot & Count
            foreach (int recmod in this._moduleList)
            {
                // The numbering pass counts each module's RepCode 2 rows and then walks them again
                // in table order. Example: a module with three transaction rows gets Code2Cnt 1, 2
                // and 3 and Code2Tot 3 on each of them; module-level rows keep 0.
                int count = 0;

                // Iterate the newly created dtResults NewRows which represent data records
                // Collect the total number of rows with matching recmod
                foreach (DataRow dr in dtResultsMGR.Rows)
                {
                    // The casts hold because every row got rec_mod and RepCode from the template.
                    if ((int)dr["rec_mod"] == recmod && (int)dr["RepCode"] == 2)
                    {
                        count += 1;
                    }
                }

                // Numbering starts at 1, so the first transaction row of a module is numbered 1.
                int subcount = 1;

                // Iterate the newly created dtResults NewRows which represent data records
                foreach (DataRow dr in dtResultsMGR.Rows)
                {
                    if ((int)dr["rec_mod"] == recmod && (int)dr["RepCode"] == 2)
                    {
                        // This overwrites the zeros that PostTxnDetails copied from the template.
                        dr["Code2Cnt"] = subcount;
                        dr["Code2Tot"] = count;
                        subcount++;
                    }

                }
            }


            //***********************************************************
            //
            //        Disjointed Logic to Output Analysis Report
            //
            //***********************************************************

            // Setup the Report to Run  (Output 3rd report)
            SetReportRun Exec =
                new SetReportRun(this._IC.MainFrm);

            // The report runner receives the program version, the detail table, the layout file
            // and the output panel before RunReport is called.
            Exec.ReleaseString = this._ind.ExecutingAssemblyVersion;

            // Header and Detail Tables for the Report
            Exec.GetHdrTable();
            // dtResultsMGR, with its numbering filled in, becomes the detail data of the report.
            Exec.dtDet = dtResultsMGR;

            // This read of dtHdr.Rows[0] depends on GetHdrTable having run on the line above.
            TypedDataSets.AnalyzeReportsData.HdrRow hdrRow =
                (TypedDataSets.AnalyzeReportsData.HdrRow)Exec.dtHdr.Rows[0];

            // Report Title
            Exec.ReportTitle = "Module Netting Status / SOL Comparison Report";

            // Dynamic Report File Name
            Exec.ReportFileName =
                this._ind.Root + @"\crTool_35.rpt";

            // The panel taken from PnlOpt receives the report output.
            Exec.ReportOutPanel = this._pnlOpt;


            //**********************//
            // Finish Header Build  //
            //**********************//

            Exec.HDR1 = "Netting Status / SOL Data Comparison Report";
            // HDR2 carries the current file name; the comparison file name reaches the report
            // through the CompFile_B column of each row.
            Exec.HDR2 = this._IC.DMIGeneral.FileInfo[0].FileName;


            int rptLvl = 0;

            // HDR3 records which sections ran: 11 for the module field comparison plus 100 for the
            // transaction comparison. Both on gives "111", only transactions gives "100" and
            // neither gives "0"; the netting status switch adds nothing.
            rptLvl = (ModReportChecked is true) ? 11 : 0;
            rptLvl += (TranReportChecked is true) ? 100 : 0;

            Exec.HDR3 = rptLvl.ToString();


            // Set Copyright Attribute
            Exec.SetCopyRight = ReportCopyright.Spreadsheets_com;

            // Run the Report            
            Exec.RunReport();
            // The runner is disposed only after RunReport returns.
            Exec.Dispose();

            // true means the report was run; every earlier exit from RunTool returns false.
            return true;
        }


        #endregion



        /// <summary>
        /// Portable Method from AppFunc.cs to Record Transaction Entries
        /// </summary>
        /// <returns></returns>
        private int PostTxnDetails(ref System.Data.DataTable dtResultsDetail,
             TypedDataSets.dsModule.TranscriptRow dr, TypedDataSets.dsModule.TranscriptRow dvCurrTxn_Compare,
             System.Data.DataRow drNewRow, string comment, string tcdesc)
        {
            // Construct the dtResults Row with Fixed Fields Set
            DataRow drTxns = dtResultsDetail.NewRow();

            // Builds one RepCode 2 row in dtResultsDetail, which in RunTool is the module's subset
            // table. Key columns come from the template row and transaction columns from the file
            // A row dr. Only the exact comment "Transaction Not in Comparison File" leaves the SOL
            // columns at zero; any other text reads dvCurrTxn_Compare, which must then be
            // non-null. The method returns 0 in every case.
            drTxns["RptLink"] = drNewRow["RptLink"];
            // RepCode is set to 2 rather than copied, so RunTool's numbering pass counts these
            // rows.
            drTxns["RepCode"] = 2;
            drTxns["CurrFile_A"] = drNewRow["CurrFile_A"];
            drTxns["CompFile_B"] = drNewRow["CompFile_B"];
            // These are copied as 0 from the template; RunTool replaces them once all modules are
            // merged.
            drTxns["Code2Cnt"] = drNewRow["Code2Cnt"];
            drTxns["Code2Tot"] = drNewRow["Code2Tot"];
            drTxns["rec_mod"] = drNewRow["rec_mod"];
            drTxns["id_no"] = drNewRow["id_no"];
            drTxns["taxtype"] = drNewRow["taxtype"];
            drTxns["ctaxtype"] = drNewRow["ctaxtype"];
            drTxns["yrmon"] = drNewRow["yrmon"];
            drTxns["moddesc"] = drNewRow["moddesc"];

            // FieldName holds the comment, which is empty for a matched transaction whose SOL
            // fields differ.
            drTxns["FieldName"] = comment;
            drTxns["File_A_Value"] = "";
            drTxns["File_B_Value"] = "";

            // The identity, date and amount columns always come from the file A transaction.
            drTxns["RecTran"] = dr.TxnNo;
            drTxns["TranCode"] = dr.TranCD;
            drTxns["TCDesc"] = tcdesc;
            drTxns["IdNum"] = dr.RefNo;
            drTxns["TranDate"] = dr.TxnDT;
            drTxns["Amount"] = dr.TxnAMT;
            drTxns["SuspDate"] = dr.SuspDT;
            drTxns["AdjDate"] = dr.AdjDT;
            drTxns["Excluded"] = dr.Excluded;


            // This compares against the literal that RunTool passes for an unmatched transaction.
            // If the text changed in only one place, this branch would read fields from the null
            // comparison row.
            if (comment == "Transaction Not in Comparison File")
            {
                drTxns["SOLDate_A"] = 0;
                drTxns["SOLStDate_A"] = 0;
                drTxns["SOLAmt_A"] = 0;
                drTxns["IRSSOL_A"] = 0;

                drTxns["SOLDate_B"] = 0;
                drTxns["SOLStDate_B"] = 0;
                drTxns["SOLAmt_B"] = 0;
                drTxns["IRSSOL_B"] = 0;
            }
            else
            {
                // File A's SOL values go into the _A columns and the matched file B row's values
                // go into the _B columns.
                drTxns["SOLDate_A"] = dr.StatExpDT;
                drTxns["SOLStDate_A"] = dr.SOLStartDT;
                drTxns["SOLAmt_A"] = dr.SOLStartAMT;
                drTxns["IRSSOL_A"] = dr.IRSSOL;

                drTxns["SOLDate_B"] = dvCurrTxn_Compare.StatExpDT;
                drTxns["SOLStDate_B"] = dvCurrTxn_Compare.SOLStartDT;
                drTxns["SOLAmt_B"] = dvCurrTxn_Compare.SOLStartAMT;
                drTxns["IRSSOL_B"] = dvCurrTxn_Compare.IRSSOL;
            }

            // The table passed in is modified in place; dtResultsDetail itself is never
            // reassigned.
            dtResultsDetail.Rows.Add(drTxns);

            return 0;
        }


        /// <summary>
        /// Portable Method from AppFunc.cs to Record SOL Entries
        /// </summary>
        private int PostNewDataRow(ref System.Data.DataTable dtResults, System.Data.DataRow drNewRow,
                    string sDesc, string sVal_A, string sVal_B)
        {
            // Construct the dtResults Row
            DataRow dr = dtResults.NewRow();

            // Builds one module-level row in dtResults from the template's key columns, with sDesc
            // as the label and sVal_A and sVal_B as the two values. All transaction and SOL
            // columns are zeroed. RepCode is copied from the template, which RunTool sets to 1,
            // and the method returns 0 in every case.
            dr["RptLink"] = drNewRow["RptLink"];
            dr["RepCode"] = drNewRow["RepCode"];


            dr["CurrFile_A"] = drNewRow["CurrFile_A"];
            dr["CompFile_B"] = drNewRow["CompFile_B"];
            dr["Code2Cnt"] = drNewRow["Code2Cnt"];
            dr["Code2Tot"] = drNewRow["Code2Tot"];

            dr["rec_mod"] = drNewRow["rec_mod"];
            dr["id_no"] = drNewRow["id_no"];
            dr["taxtype"] = drNewRow["taxtype"];
            dr["ctaxtype"] = drNewRow["ctaxtype"];
            dr["yrmon"] = drNewRow["yrmon"];
            dr["moddesc"] = drNewRow["moddesc"];

            // sDesc names the compared field or carries a summary message; for a summary message
            // both values are passed as empty strings.
            dr["FieldName"] = sDesc;
            dr["File_A_Value"] = sVal_A;
            dr["File_B_Value"] = sVal_B;

            // Set Comparision Record as Default 0
            dr["RecTran"] = 0;
            // The transaction columns are zeroed so a module-level row carries no transaction
            // data.
            dr["TranCode"] = 0;
            dr["TCDesc"] = "";
            dr["IdNum"] = 0;
            dr["TranDate"] = 0;
            dr["Amount"] = 0;
            dr["SuspDate"] = 0;
            dr["AdjDate"] = 0;
            dr["Excluded"] = 0;

            // The SOL columns are zeroed as well; only PostTxnDetails fills them.
            dr["SOLDate_A"] = 0;
            dr["SOLStDate_A"] = 0;
            dr["SOLAmt_A"] = 0;
            dr["IRSSOL_A"] = 0;

            dr["SOLDate_B"] = 0;
            dr["SOLStDate_B"] = 0;
            dr["SOLAmt_B"] = 0;
            dr["IRSSOL_B"] = 0;

            // In RunTool dtResults is dtResultsMGR itself, so these rows are added before the
            // module's transaction subset is merged in.
            dtResults.Rows.Add(dr);

            return 0;
        }


        // Convert Module Status to Description
        private string ConvertStat(int modstat)
        {
            // Maps a netting status code to a display text of the form "X/(Y)".
            string result;

            // Codes 0, 1 and 3 to 10 each have a fixed text; 2, negative values and anything above
            // 10 give "N/A". Example: 6 gives "Use/(Open)" and 9 gives "Closed/(Use)".
            if (modstat == 1) { result = "Unsettled/(Unsettled)"; }
            else if (modstat == 3) { result = "Open/(Open)"; }
            else if (modstat == 6) { result = "Use/(Open)"; }
            else if (modstat == 7) { result = "Open/(Use)"; }
            else if (modstat == 8) { result = "Use/(Use)"; }
            else if (modstat == 4) { result = "Closed/(Open)"; }
            else if (modstat == 5) { result = "Open/(Closed)"; }
            else if (modstat == 0) { result = "Closed/(Closed)"; }
            else if (modstat == 9) { result = "Closed/(Use)"; }
            else if (modstat == 10) { result = "Use/(Closed)"; }
            else { result = "N/A"; }

            return result;
        }

    }

}
