/*
 * Builds the List of Penalties report for the modules in ModuleList. RunTool walks each module's
 * transcript rows and sorts each row into one of eight penalty groups by transaction code. Each
 * match adds a row to a ListPenalties table, and a module with no matches gets one placeholder row
 * instead. The rows are then sorted, tagged and handed to SetReportRun, which renders list_pen.rpt
 * into PnlOpt. ModuleList, PnlOpt and RunTo must be set before RunTool is called; a null
 * ModuleList throws at the first foreach.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DMICustomMessageBox;
using System.Linq;
using System.Data;
using ReportingUtils;
using TypedDataSets;

namespace InterestNet
{
    public class AATListPen : IDisposable
    {
        /// <summary>
        /// Checked and set only by Dispose(bool). No resources are released, so the flag is all
        /// that disposal changes.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Source of the module, transcript, processing and general data sets, and of the main form
        /// that the report runner is built on.
        /// </summary>
        private IntNetCtrls _IC;
      
        /// <summary>
        /// Shared application object that supplies static tax type data, the report root folder and
        /// the version string.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;
        private RunColumn _run;
        private Panel _pnlOpt;
        /// <summary>
        /// Module numbers are processed in list order. Each number must exist in the Module table,
        /// because the FindByModNo result is dereferenced without a check.
        /// </summary>
        private List<int> _moduleList;
        /// <summary>
        /// Integer date that DataUtil.IntDateToDateTime converts for the "Computed Through"
        /// heading.
        /// </summary>
        private int _runTo;
        private AccAnalData.ListPenaltiesDataTable _listPen;
      

        public AATListPen(IntNetCtrls IC)
        {
            _IC = IC;
            
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sets the flag on the first call only; later calls and the finalizer find it already set.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Indicate that the instance has been disposed.
                disposed = true;
            }
        }

        /// <summary>
        /// Runs only if Dispose was never called, since Dispose calls GC.SuppressFinalize.
        /// </summary>
        ~AATListPen()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        #region Properties

        // If call allows to be run for either Statements or general reports
        // Reports written for Statements must:
        // 1 - Have reports assigned to module with type code (rptType = 4)
        // 2 - Have 'AAS' in subtype code (xsubType)
        // See ReportUpd.aspx to assign subtype
        //------------------------------
        public RunColumn Run
        {
            get { return _run; }
            set { _run = value; }
        }
        public Panel PnlOpt
        {
            get { return _pnlOpt; }
            set { _pnlOpt = value; }
        }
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
        #endregion

        /// <summary>
        /// Fills _listPen from scratch, runs the report and returns true. No path in the method
        /// returns false.
        /// </summary>
        public bool RunTool()
        {
            _listPen = new AccAnalData.ListPenaltiesDataTable();
            foreach (int mNo in _moduleList)
            {

                dsModule.ModuleRow aModrow = _IC.DMIModule.Module.FindByModNo(mNo);
                dsModule.TranscriptDataTable aTran = new dsModule.TranscriptDataTable();
                // Copies only this module's transcript rows, sorted by RefNo, into a typed table.
                // Both the Select calls and the TranscriptRow casts below then see this module
                // alone.
                aTran.Merge(new DataView(_IC.DMIModule.Transcript, "ModNo=" + mNo.ToString(), 
                                                                                "RefNo", DataViewRowState.CurrentRows).ToTable()); 

                // rcc stays empty unless the module has a transaction code 150 row with a matching
                // TranVal value. Whatever it holds is stamped on every row for the module,
                // including the placeholder row.
                string rcc = "";
                //
                //  Check if return completed by Department
                //
                var trows = aTran.Select("TranCD=150");
                if (trows.Count() > 0)
                {
                    // Only the first code 150 row in RefNo order is used.
                    int txNo = (int)trows[0]["TxnNo"];
                    // Without processing data the lookup is skipped and rcc stays empty, so the
                    // report still runs.
                    if (_IC.DMIProc != null)
                    {
                        // The first TranVal row whose ValCD is 5005 or 6031 supplies the trimmed
                        // sValue.
                        var drows = _IC.DMIProc.TranVal.Select("ModNo=" + mNo.ToString() + " and TxnNo=" + txNo.ToString() + " and ValCD in(5005, 6031)");
                        if (drows.Count() > 0)
                        {
                            rcc = drows[0]["sValue"].ToString().Trim();
                        }
                    }
                }
                // Counts the penalty rows added for this module; a count of zero triggers the
                // placeholder row below.
                int j = 0;
                // Only transcript rows with Added equal to 0 are classified.
                foreach (DataRow r in aTran.Select("Added=0"))
                {
                    dsModule.TranscriptRow aTran0 = (dsModule.TranscriptRow)r;
                    // The group checks run in order and the first list containing TranCD wins. gr
                    // becomes the pen_grp value 1 to 8, and a code found in no list leaves gr at
                    // 0, so that row is skipped. Example: TranCD 171 is not in the first list but
                    // is in the second, giving gr 2 and "Estimated Tax Penalties".
                    int gr = 0;
                    string aDesc = "";
                    //
                    //	Table black filled in as documentation for rows
                    //
                                                    
                    if (InList(aTran0.TranCD, new int[] {160,161,163,166,167, 234,235,238,239}))//	100	Delinquency Penalties 5566
                    {
                        gr = 1;
                        aDesc = "Delinquency Penalties";
                    }
                    else if (InList(aTran0.TranCD, new int[] { 170, 171,176, 177}))//	200	Estimated Tax Penalties 5572
                    {
                        gr = 2;
                        aDesc = "Estimated Tax Penalties";
                    }
                    else if (InList(aTran0.TranCD, new int[] { 180,181,186, 187 })) //	300	Deposit Penalties 5573
                    {
                        gr = 3;
                        aDesc = "Deposit Penalties";
                    }
                    else if (InList(aTran0.TranCD, new int[] { 270,271,276,277}))  	// 400 Failure To Pay Penalties 5567, 5575
                    {
                        gr = 4;
                        aDesc = "Failure To Pay Penalties";
                    }
                    else if (InList(aTran0.TranCD, new int[] { 280,281, 286, 287})) //	500	Bad Check Penalties 5568
                    {
                        gr = 5;
                        aDesc = "Bad Check Penalties";
                    }
                    else if (InList(aTran0.TranCD, new int[] { 310,311})) //	600 Failure to Report Tip Income Penalties 5576
                    {
                        gr = 6;
                        aDesc = "Failure to Report Tip Income Penalties";
                    }
                    else if (InList(aTran0.TranCD, new int[] { 320,321,350,351 }))  //	700	Fraud and Negligence Penalties 5577, 5578
                    {
                        gr = 7;
                        aDesc = "Fraud and Negligence Penalties";
                    }
                    else if (InList(aTran0.TranCD, new int[] { 200,201,240,241,243,246,360}))  //	900	Other Penalties 5569,5570, 5571
                    {
                        gr = 8;
                        aDesc = "Other Penalties";
                    }

                    else
                    {
                        gr = 0;
                        aDesc = "";
                    }

                    // Only transcript rows that matched a group produce report rows.
                    if(gr != 0)
                    {
                        j++;

                        AccAnalData.ListPenaltiesRow newRow = _listPen.NewListPenaltiesRow();

                        newRow.ModNo = mNo;
                        newRow.IDNo = aModrow.IDNo;
                        newRow.taxtype = aModrow.TaxType;
                        // FindByTaxType is dereferenced, so the module's tax type must exist in
                        // the static tax type table.
                        newRow.ctaxtype = _ind.StaticINData.TaxType.FindByTaxType(aModrow.TaxType).sDesc;
                        // Zero-padding the month makes the string sort in calendar order. Month 3
                        // becomes "/03", so it sorts before "/11".
                        newRow.yrmon = aModrow.TaxYear.ToString() + "/"
                                    + aModrow.TaxMonth.ToString().PadLeft(2, '0');
                        newRow.moddesc = aModrow.ModDesc;
                        newRow.pen_grp = gr;
                        newRow.grp_desc = aDesc;
                        newRow.refno = aTran0.RefNo;
                        newRow.TranCD = aTran0.TranCD;
                        newRow.tcdesc = DataUtil.TranCodeFiter(aTran0.TranCD).sDesc;
                        // TxnDT is converted from the transcript's integer date. A converted value
                        // of DateTime.MinValue is nulled further down.
                        newRow.TxnDT = DataUtil.IntDateToDateTime(aTran0.TxnDT);
                        newRow.TxnAMT = aTran0.TxnAMT;
                        newRow.rcc = rcc;
                        _listPen.AddListPenaltiesRow(newRow);
                    }
                }
                // The placeholder row has pen_grp 0, refno 0 and TranCD 0. TxnDT is never set, so
                // it stays null and prints blank.
                if(j == 0)
                {
                    AccAnalData.ListPenaltiesRow newRow = _listPen.NewListPenaltiesRow();

                    newRow.ModNo = mNo;
                    newRow.IDNo = aModrow.IDNo;
                    newRow.taxtype = aModrow.TaxType;
                    newRow.ctaxtype = _ind.StaticINData.TaxType.FindByTaxType(aModrow.TaxType).sDesc;
                    newRow.yrmon = aModrow.TaxYear.ToString() + "/"
                                    + aModrow.TaxMonth.ToString().PadLeft(2, '0');
                    newRow.moddesc = aModrow.ModDesc;
                    newRow.pen_grp = 0;
                    newRow.grp_desc = "<< No Penalty Transactions >>";
                    newRow.refno = 0;
                    newRow.TranCD = 0;
                    newRow.tcdesc = "";
                    newRow.TxnAMT = 0.00;
                    newRow.rcc = rcc;
                    _listPen.AddListPenaltiesRow(newRow);
                }
            }
            // Reached with zero rows only when ModuleList is empty. A single row with ModNo -99
            // and every other field unset keeps the detail table from being empty.
            if (_listPen.Count == 0)
            {
                AccAnalData.ListPenaltiesRow newRow = _listPen.NewListPenaltiesRow();
                newRow.ModNo = -99;
                _listPen.AddListPenaltiesRow(newRow);
            }

            // Commits the added rows so the copy made below starts with no pending changes.
            _listPen.AcceptChanges();
            AccAnalData.ListPenaltiesDataTable aTran1 = new AccAnalData.ListPenaltiesDataTable();
            // Copies the rows sorted by IDNo, taxtype, yrmon, moddesc and pen_grp, so each
            // module's rows print together in penalty group order.
            aTran1.Merge(new DataView(_listPen, "", "IDNo,taxtype,yrmon,moddesc,pen_grp",
            DataViewRowState.CurrentRows).ToTable());


            


            // RptLink is not part of the typed table; it is added to the copy only and set to 1 on
            // every row.
            aTran1.Columns.Add("RptLink", typeof(int));
            foreach (AccAnalData.ListPenaltiesRow r in aTran1)
            {
                r["RptLink"] = 1;
                // A TxnDT equal to DateTime.MinValue is replaced with null so the date prints
                // blank.
                if (!r.IsTxnDTNull() && r.TxnDT == DateTime.MinValue)
                    r.SetTxnDTNull();
            }
            // The detail table is named "1" before it is assigned to the runner's dtDet.
            aTran1.TableName = "1";
            aTran1.AcceptChanges();


            SetReportRun runner = new SetReportRun(_IC.MainFrm);
            runner.ReleaseString = _ind.ExecutingAssemblyVersion;
            // GetHdrTable is called before the heading fields below are assigned.
            runner.GetHdrTable(); // get default values for heading constructs ClientName, AN, STATESEAL
            runner.dtDet = aTran1;
            runner.ReportTitle = "List of Penalties Report";
            runner.ReportFileName = _ind.Root + "\\list_pen.rpt";
            runner.ReportOutPanel = _pnlOpt;
            runner.HDR1 = _IC.DMIGeneral.FileInfo[0].ClientName;
            runner.HDR2 = "List of Penalties Report";
            // The cutoff date in the heading comes from RunTo.
            runner.HDR3 = "(Computed Through " + DataUtil.IntDateToDateTime(_runTo).ToShortDateString();
            
            runner.SetCopyRight = ReportCopyright.RptDMI2003_2019;
           
            runner.RunReport();
            
            // The runner is disposed only after RunReport returns.
            runner.Dispose();
            return true;
        }

        /// <summary>
        /// Linear search of the array using LINQ Contains.
        /// </summary>
        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }
    }
}
