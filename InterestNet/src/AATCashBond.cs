/*
 * Builds and runs a cross reference report that lists each selected module's TC 640 transcript
 * rows, plus any TC 680 rows posted on the same date as one of them. RunTool walks _moduleList and
 * copies each module's transcript rows out of the shared module dataset. For each matching
 * transaction it looks up block and designation codes in the processing dataset's TranVal table.
 * Matches become RepCode 2 detail rows through postdetails, while a module with no TC 640 rows
 * gets a single RepCode 1 summary row instead. The detail rows are then numbered per module and
 * the table is handed to SetReportRun.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using InterestNetSingleton;
using FarPoint.Win.Spread;
using TypedDataSets;
using System.Linq;
using ReportingUtils;


namespace InterestNet
{
    public class AATCashBond : IDisposable
    {
        /// <summary>
        /// Guards Dispose(bool) so that its body runs only once.
        /// </summary>
        private bool disposed = false;
        private IntNetCtrls _IC;
        private IntNetAppObj _ind;
        
        private RunColumn _run;
        private Panel _pnlOpt;
        /// <summary>
        /// Module numbers processed by RunTool, in the order rows are produced for them; it is
        /// enumerated directly, so it must be set before RunTool is called.
        /// </summary>
        private List<int> _moduleList;
        private int _runTo;

        public AATCashBond(IntNetCtrls IC)
        {
            this._IC = IC;
            // _ind is the application-wide singleton that supplies the static lookup tables, the
            // install root and the version string used for the report.
            this._ind = IntNetAppObj.Instance;
        }

        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Private implementation of Dispose pattern.
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // Only the flag is set and nothing else is released, so the finalizer and Dispose have
            // the same effect.
            disposed = true;
        }
        ~AATCashBond()
        {
            Dispose(false);
        }
        #region Property Set and Get

        public RunColumn Run
        {
            set { _run = value; }
            get { return _run; }
        }
        public Panel PnlOpt
        {
             set { _pnlOpt = value; }
             get { return _pnlOpt; }
        }
        public List<int> ModuleList
        {
            get { return _moduleList;}
            set { _moduleList = value; }
        }
        public int RunTo
        { 
            get { return _runTo;}
            set { _runTo = value;}
        }
        #endregion
        #region Code to Run the Tool

        public bool RunTool()
        {
            #region Results Used for Reporting Building

            // dtResults collects both row kinds: RepCode 1 is a per-module summary with zeroed
            // transaction fields, and RepCode 2 is one transaction detail row.
            DataTable dtResults = new DataTable();
            dtResults.TableName = "1";

            dtResults.Columns.Add("RptLink", typeof(int));
            dtResults.Columns.Add("RepCode", typeof(int));
            dtResults.Columns.Add("Code2Cnt", typeof(int));
            dtResults.Columns.Add("Code2Tot", typeof(int));

            dtResults.Columns.Add("rec_mod", typeof(int));
            dtResults.Columns.Add("id_no", typeof(string));
            dtResults.Columns.Add("taxtype", typeof(int));
            dtResults.Columns.Add("ctaxtype", typeof(string));
            dtResults.Columns.Add("yrmon", typeof(string));
            dtResults.Columns.Add("moddesc", typeof(string));

            dtResults.Columns.Add("RecTran", typeof(int));
            dtResults.Columns.Add("TranCode", typeof(int));
            dtResults.Columns.Add("TCDesc", typeof(string));
            dtResults.Columns.Add("IdNum", typeof(int));
            dtResults.Columns.Add("TranDate", typeof(int));
            dtResults.Columns.Add("Amount", typeof(double));
            dtResults.Columns.Add("SuspDate", typeof(int));
            dtResults.Columns.Add("AdjDate", typeof(int));
            dtResults.Columns.Add("BlkCode", typeof(string));
            dtResults.Columns.Add("DesigCode", typeof(string));
            dtResults.Columns.Add("NegConf", typeof(string));
            dtResults.Columns.Add("Excluded", typeof(int));
            #endregion

            // Any module number missing from the Module table stops the whole run with a message
            // and returns false, so no report is produced even for modules already processed.
            foreach (int modno in _moduleList)
            {
                // Get the module info
               TypedDataSets.dsModule.ModuleRow drMod = _IC.DMIModule.Module.FindByModNo(modno);

                if (drMod == null)
                {
                    System.Windows.Forms.MessageBox.Show("recmod = " + Convert.ToString(modno) + "NOT FOUND!");
                    return false;
                }


                string id_no = drMod.IDNo;
                int taxtype = drMod.TaxType;
                // The tax type must exist in the static TaxType table, because the lookup result
                // is dereferenced without a null check.
                string ctaxtype = _ind.StaticINData.TaxType.FindByTaxType(taxtype).sDesc;
                // The month is left-padded to two digits, so month 3 becomes "03" after the year
                // and a slash.
                string yrmon = drMod.TaxYear + "/" + drMod.TaxMonth.ToString().PadLeft(2, '0');
                string moddesc = drMod.ModDesc;

                #region Results Used for Reporting Building

                // drNewRow is the module summary row. It is added to dtResults only when the
                // module has no TC 640 rows; otherwise it serves as the source of the module
                // columns that postdetails copies into each detail row.
                DataRow drNewRow = dtResults.NewRow();
                drNewRow["RptLink"] = 1;
                drNewRow["RepCode"] = 1;
                drNewRow["Code2Cnt"] = 0;
                drNewRow["Code2Tot"] = 0;
                drNewRow["rec_mod"] = modno;
                drNewRow["id_no"] = id_no;
                drNewRow["taxtype"] = taxtype;
                drNewRow["ctaxtype"] = ctaxtype;
                drNewRow["yrmon"] = yrmon;
                drNewRow["moddesc"] = moddesc;
                drNewRow["RecTran"] = 0;
                drNewRow["TranCode"] = 0;
                drNewRow["TCDesc"] = "";
                drNewRow["IdNum"] = 0;
                drNewRow["TranDate"] = 0;
                drNewRow["Amount"] = 0;
                drNewRow["SuspDate"] = 0;
                drNewRow["AdjDate"] = 0;
                drNewRow["BlkCode"] = "";
                drNewRow["DesigCode"] = "";
                drNewRow["NegConf"] = "<<Module Does Not Have Any TC 640 Transactions>>";
                drNewRow["Excluded"] = 0;



                DataTable dtResultsDetail = new DataTable();
                // Clone copies the column schema but no rows, so detail rows built here share
                // dtResults' layout and can later be merged into it.
                dtResultsDetail = dtResults.Clone();

                #endregion

                // A module with no transcript rows only shows a message; no summary or detail row
                // is added for it, and processing continues with the next module.
                if (_IC.DMIModule.Transcript.Select("ModNo=" + modno.ToString()).Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show("recmod = " + Convert.ToString(modno) + "NOT LOADED!");
                }
                else
                {

                    // copy the module's transcript rows into a table of the same structure
                    // so we can work on them separately
                    TypedDataSets.dsModule.TranscriptDataTable dt = new TypedDataSets.dsModule.TranscriptDataTable();
                    foreach (TypedDataSets.dsModule.TranscriptRow drTRANSCRIPT in _IC.DMIModule.Transcript.Select("ModNo=" + modno.ToString()))  //-- Fill transcript clone
                    {
                        dt.ImportRow(drTRANSCRIPT); 
                    }
                    // AcceptChanges marks the imported copies as unchanged; the copy is only read
                    // afterwards.
                    dt.AcceptChanges();

                    // cbcnt counts the module's TC 640 rows and decides below whether the summary
                    // row or the detail rows are written.
                    int cbcnt = 0;
                    foreach (TypedDataSets.dsModule.TranscriptRow drTran in dt)
                    {
                        if (drTran.TranCD == 640)
                        {

                            int txnno = drTran.TxnNo;
                            cbcnt = cbcnt + 1;

                            // A transaction code missing from the static table is reported as
                            // "Unknown" instead of failing.
                            TypedDataSets.StaticINData.TranCodeRow drTranCodes = _ind.StaticINData.TranCode.FindByTranCD(drTran.TranCD);
                            string TCDesc;

                            if (drTranCodes != null)
                                TCDesc = drTranCodes.sDesc;
                            else
                                TCDesc = "Unknown";

                            //get the block code
                            string strvalda;
                            // Without a processing dataset, or with an empty TranVal table, the
                            // block code is left empty.
                            if (_IC.DMIProc != null && _IC.DMIProc.TranVal.Count > 0)
                            {
                                // When several TranVal rows match either value code, only the
                                // first is used.
                                DataRow[] trvald = _IC.DMIProc.TranVal.Select("ModNo=" + modno.ToString() + " and TxnNo=" + txnno + " AND (ValCD = 4001 OR ValCD = 6027)");

                                if (trvald.Count() > 0)
                                 {
                                    TypedDataSets.dsProc.TranValRow trvaldr = (TypedDataSets.dsProc.TranValRow)trvald[0];
                                    string strvald = trvaldr.sValue;
                                    // The block code is the three characters starting at index 8
                                    // of sValue, so a matched value must be at least 11 characters
                                    // long.
                                    strvalda = strvald.Substring(8,3);
                                }
                                else
                                {
                                    strvalda = "";
                                }
                            }
                            else
                            {
                                strvalda = "";
                            }



                            //get the designation code
                            string strvalo;
                            if (_IC.DMIProc != null && _IC.DMIProc.TranVal.Count > 0)
                            {
                                DataRow[] trvald2 = _IC.DMIProc.TranVal.Select("ModNo=" + modno.ToString() + " and TxnNo=" + txnno + " AND (ValCD = 5043 OR ValCD = 6165)");
                                
                                if (trvald2.Count() > 0)
                                {
                                    TypedDataSets.dsProc.TranValRow trvalg = (TypedDataSets.dsProc.TranValRow)trvald2[0];
                                    // Unlike the block code, the designation code is the whole
                                    // sValue.
                                    strvalo = trvalg.sValue;
                                }
                                else
                                {
                                    strvalo = "";
                                }
                            }
                            else
                            {
                                strvalo = "";
                            }
                                

                            drNewRow["NegConf"] = "Cash Bonds Exist (see details below)";
                            
                            // postdetails appends one RepCode 2 row for this transaction to
                            // dtResultsDetail.
                            postdetails(ref dtResultsDetail, drTran, drNewRow, TCDesc, strvalda, strvalo);

                        }
                    }

                    if (cbcnt > 0)
                    {
                        int cbsusps = 0;

                        // build table to check of suspensions exist already
                        DataView dv = new DataView(dtResultsDetail);
                        // Holds the distinct TranDate values of the TC 640 detail rows, and a TC
                        // 680 row is reported only when its TxnDT equals one of them. For example,
                        // TC 640 rows on dates A and B and TC 680 rows on dates B and C add only
                        // the TC 680 row on B.
                        DataTable dtCBConditions = dv.ToTable("TranDates", true, "TranDate");


                        // This second pass runs over the same copied rows, so TC 680 detail rows
                        // are appended after all TC 640 detail rows and before sorting.
                        foreach (TypedDataSets.dsModule.TranscriptRow drTran in dt)
                        {
                            int TranDate = drTran.TxnDT;
                            if (drTran.TranCD == 680)
                            {
                                bool conditionfound = false;
                                foreach (DataRow dr in dtCBConditions.Rows)
                                {
                                    if ((int)dr["TranDate"] == TranDate)
                                    {
                                        conditionfound = true;
                                        break;
                                    }
                                }


                                if (conditionfound)
                                {
                                    int txnno = drTran.TxnNo;

                                    cbsusps = cbsusps + 1;

                                    TypedDataSets.StaticINData.TranCodeRow drTranCodes = _ind.StaticINData.TranCode.FindByTranCD(drTran.TranCD);
                                    string TCDesc;

                                    if (drTranCodes != null)
                                        TCDesc = drTranCodes.sDesc;
                                    else
                                        TCDesc = "Unknown";

                                    //get the block code
                                    string strvalda;
                                    // Block and designation codes are looked up exactly as for TC
                                    // 640 rows.
                                    if (_IC.DMIProc != null && _IC.DMIProc.TranVal.Count > 0)
                                    {
                                        
                                 DataRow[] trvald = _IC.DMIProc.TranVal.Select("ModNo=" + modno.ToString() + " and TxnNo=" + txnno + " AND (ValCD = 4001 OR ValCD = 6027)");

                                         if (trvald.Count() > 0)
                                        {
                                  TypedDataSets.dsProc.TranValRow trvaldr = (TypedDataSets.dsProc.TranValRow)trvald[0];

                                            string strvald = trvaldr.sValue;
                                            strvalda = strvald.Substring(8, 3);
                                        }
                                        else
                                        {
                                            strvalda = "";
                                        }
                                    }
                                    else
                                    {
                                        strvalda = "";
                                    }

                                    //get the designation code
                                    string strvalo;
                                    if (_IC.DMIProc != null && _IC.DMIProc.TranVal.Count > 0)
                                    {
                                 DataRow[] trvald2 = _IC.DMIProc.TranVal.Select("ModNo=" + modno.ToString() + " and TxnNo=" + txnno + " AND (ValCD = 5043 OR ValCD = 6165)");

                                          if (trvald2.Count() > 0)
                                        {
                                                                             TypedDataSets.dsProc.TranValRow trvalg = (TypedDataSets.dsProc.TranValRow)trvald2[0];

                                            strvalo = trvalg.sValue;
                                        }
                                        else
                                        {
                                            strvalo = "";
                                        }
                                    }
                                    else
                                    {
                                        strvalo = "";
                                    }
                                

                                    drNewRow["NegConf"] = "Cash Bonds Exist (see details below)";
                                    
                                    postdetails(ref dtResultsDetail, drTran, drNewRow, TCDesc, strvalda, strvalo);

                                }
                            }
                        }
                    }

                    // Add module row if no cash bond tran exist
                    if (cbcnt == 0)
                    {

                        // The summary row keeps the note set when it was created, saying the
                        // module has no TC 640 transactions.
                        dtResults.Rows.Add(drNewRow);

                    }

                    if (cbcnt > 0)
                    {
                        // Detail rows are sorted by IdNum, which postdetails fills from the
                        // transcript RefNo, so a module's TC 640 and TC 680 rows interleave in
                        // reference order.
                        DataView dv2 = new DataView(dtResultsDetail, "", "IDNum", DataViewRowState.CurrentRows);
                        DataTable dtResultsDetail2 = dv2.ToTable();

                        // Neither table has a primary key, so Merge appends the sorted detail rows
                        // to dtResults.
                        dtResults.Merge(dtResultsDetail2);

                    }
                }



            }

            // number the detail rows of each module
            foreach (int samemod in _moduleList)
            {
                // Each detail row gets its position and the module's total. For example, a module
                // with three RepCode 2 rows gets Code2Cnt 1, 2, 3 and Code2Tot 3, while summary
                // rows keep 0 and 0.
                int codecount = 0;
                foreach (DataRow smrowz in dtResults.Rows)
                {
                    if ((int)(smrowz["rec_mod"]) == samemod && (int)(smrowz["RepCode"]) == 2)
                    {
                     codecount = codecount + 1;
                    }
                }

                int g = 1;
                // Positions follow row order in dtResults, which within a module is the IdNum
                // order set before the merge.
                foreach (DataRow smrow in dtResults.Rows)
                {
                    if ((int)(smrow["rec_mod"]) == samemod && (int)(smrow["RepCode"]) == 2)
                    {
                        smrow["Code2Cnt"] = g;
                        smrow["Code2Tot"] = codecount;
                        g = g + 1;
                   }
                }
            }

            SetReportRun srr;

            // Create new ReportRun and set standard parameters
            srr = new SetReportRun(_IC.MainFrm);
            srr.ReleaseString = this._ind.ExecutingAssemblyVersion;
            // GetHdrTable is called before dtHdr is read; hdr must then hold at least one row,
            // since Rows[0] is read directly.
            srr.GetHdrTable();
            srr.dtDet = dtResults;

            AnalyzeReportsData.HdrDataTable hdr = srr.dtHdr;
            AnalyzeReportsData.HdrRow drHdr = (AnalyzeReportsData.HdrRow)hdr.Rows[0];

            srr.ReportTitle = "Cross Reference Analysis Report";
            // The report layout file is taken from the application root supplied by the singleton.
            srr.ReportFileName = _ind.Root + "\\crTool_21.rpt";
            srr.ReportOutPanel = this._pnlOpt;

            srr.HDR1 = " Report of any TC 640/680*";
            // The second header line uses the first FileInfo row's file name, so at least one
            // FileInfo row must exist.
            srr.HDR2 = _IC.DMIGeneral.FileInfo[0].FileName;
            srr.SetCopyRight = ReportCopyright.IN_2010;

            // The report is run with the settings above, then srr is disposed and RunTool returns
            // true.
            srr.RunReport();

            srr.Dispose();
            return true;
        }







        /// <summary>
        /// Builds one RepCode 2 detail row from a transcript row. Module columns come from the
        /// summary row drNewRow, transaction columns from dr, and the description, block and
        /// designation codes from the arguments. RefNo fills IdNum, which later orders the details.
        /// The row is added to dtResultsDetail, and the method always returns 0.
        /// </summary>
        private int postdetails(ref DataTable dtResultsDetail, TypedDataSets.dsModule.TranscriptRow dr, DataRow drNewRow, string tcdesc, string blockcode, string desigcode)
        {
            DataRow nr1 = dtResultsDetail.NewRow();
            nr1["RptLink"] = 1;
            nr1["RepCode"] = 2;
            nr1["Code2Cnt"] = 0;
            nr1["Code2Tot"] = 0;
            nr1["rec_mod"] = drNewRow["rec_mod"];
            nr1["id_no"] = drNewRow["id_no"];
            nr1["taxtype"] = drNewRow["taxtype"];
            nr1["ctaxtype"] = drNewRow["ctaxtype"];
            nr1["yrmon"] = drNewRow["yrmon"];
            nr1["moddesc"] = drNewRow["moddesc"];
            nr1["TranCode"] = dr.TranCD;
            nr1["TCDesc"] = tcdesc;
            nr1["IdNum"] = dr.RefNo;
            nr1["TranDate"] = dr.TxnDT;
            nr1["Amount"] = dr.TxnAMT;
            nr1["SuspDate"] = dr.SuspDT;
            nr1["AdjDate"] = dr.AdjDT;
            nr1["BlkCode"] = blockcode;
            nr1["DesigCode"] = desigcode;
            nr1["NegConf"] = "";
            nr1["Excluded"] = dr.Excluded;

            dtResultsDetail.Rows.Add(nr1);


            return 0;

        }



        #endregion
    }
}
