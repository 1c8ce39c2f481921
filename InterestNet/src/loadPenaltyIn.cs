/*
 * Assembles the penalty engine's input set from the module data held on the controls object.
 * LoadPenCompIn finds the module row and indexes the module's current transcript rows by
 * transaction number. It writes the run list, then for each non-deleted CalcNos row adds a main
 * row and sends the calculation to the one family loader its penalty code selects. Last it adds
 * the module, interest rate and transaction code rows. Callers set ModNo, CalcNos, PenaltySummary
 * and the failure to deposit properties before the call. Every row goes in through Add, which
 * zero-fills it, and then Set, which skips absent columns and converts the values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Builds the input set of the penalty engine (PenaltyCompIn) for one module and the
    /// penalty calculations listed in CalcNos: the run list, one main row per calculation with its
    /// dates, the transcript rows linked to each calculation, and the tables of the penalty
    /// families (failure to file / pay, accuracy related and fraud, estimated tax, failure to
    /// deposit), plus the module, interest table and transaction code tables the engine reads.
    /// The caller checks the data before; LoadPenCompIn returns 0, or 9501 when a value cannot be
    /// converted for the engine.
    /// </summary>
    public sealed class loadPenaltyIn : IDisposable
    {
        /// <summary>
        /// Set by the first Dispose so that later calls skip the release step.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Source of the module, transcript and penalty family data sets. Dispose clears it, and a
        /// load after that throws inside the try and returns 9501.
        /// </summary>
        private IntNetCtrls _IC;
        /// <summary>
        /// Application singleton that supplies the custom and jurisdiction interest rate sets and
        /// the static transaction code table read in LoadModule.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;

        /// <summary>
        /// Keeps the caller's controls object and fetches the application singleton once for all
        /// later loads.
        /// </summary>
        public loadPenaltyIn(ref IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        /// <summary>
        /// Releases only the controls reference; the singleton reference stays, and
        /// SuppressFinalize runs on every call.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                _IC = null;
                disposed = true;
            }
            GC.SuppressFinalize(this);
        }

        #region Properties
        /// <summary>
        /// Module whose rows are loaded; every filter, summary lookup and calculation lookup in the
        /// loaders uses it.
        /// </summary>
        public int ModNo { get; set; }
        /// <summary>
        /// Set when an accuracy related calculation has an interest component; read back by the
        /// caller.
        /// </summary>
        public bool IntCompText { get; set; }
        /// <summary>
        /// Fallback due date when the summary row has none, and the due date of every failure to
        /// deposit calculation; an unset DateTime.MinValue becomes 0 through IntDate.
        /// </summary>
        public DateTime RetDueDate { get; set; }
        /// <summary>
        /// Calculations to load, one main row each; deleted rows are skipped. When an interest
        /// component was loaded, LoadModule also reads the first row's PenNo to find the run-to
        /// date.
        /// </summary>
        public PenaltySystemData.CalcNosDataTable CalcNos { get; set; }
        /// <summary>
        /// Optional. With no table, or no row for ModNo and a code, the main row falls back to
        /// RetDueDate and zero dates.
        /// </summary>
        public dsModule.PenaltySummaryDataTable PenaltySummary { get; set; }
        /// <summary>
        /// Failure to deposit settings rows, looked up by module, penalty code and calculation
        /// number.
        /// </summary>
        public dsPenFTD.PenFTDCalcDataTable dtFTDCalcs { get; set; }
        /// <summary>
        /// Untyped credits read by column name (TxnAmt, TxnDate, OverrideDate, TranCode, TxnNo, and
        /// Avoidance when present); every current row goes to each failure to deposit calculation.
        /// </summary>
        public DataTable dtFTDCredits { get; set; }
        public dsPenFTD.PenFTDDesgDataTable dtFTDDesg { get; set; }
        /// <summary>
        /// Makeup dates read by column name (MakeUpDate, and LiabMonth and MakeupType when
        /// present), all current rows taken.
        /// </summary>
        public DataTable dtFTDMakeupDates { get; set; }
        public dsPenFTD.PenFTDNoticeDataTable dtFTDNotice { get; set; }
        /// <summary>
        /// Liabilities read by column name (LiabAmt, PerEnd, DueDate, and LiabType when present),
        /// all current rows taken.
        /// </summary>
        public DataTable dtFTDROFT { get; set; }
        /// <summary>
        /// Period end of the deposit calculation; it also sets the y2k flag, which is 1 when its
        /// year is 2000 or later.
        /// </summary>
        public DateTime PeriodEndFTD { get; set; }
        public int FTDOptimize { get; set; }
        /// <summary>
        /// Compute-through date of failure to deposit calculations, used both in the main row and
        /// in the settings row.
        /// </summary>
        public DateTime RunToFTD { get; set; }
        public int ShortType { get; set; }
        public int ExpectedEarlyTerm { get; set; }
        #endregion

        /// <summary>
        /// Fills ci (whose RunPen the caller set) for the calculations in CalcNos.
        /// </summary>
        public int LoadPenCompIn(ref PenaltyCompIn ci)
        {
            // Any exception, such as a missing column, a failed conversion or a null data set, is
            // traced and reported as 9501. Rows added before the failure stay in ci unaccepted.
            try
            {
                // Without a module row nothing can be loaded, so 9501 comes back before ci is
                // touched.
                dsModule.ModuleRow mod = _IC.DMIModule.Module.FindByModNo(ModNo);
                if (mod == null)
                    return 9501;
                // Current transcript rows of the module keyed by TxnNo. The family loaders resolve
                // their linked TxnNo here, so a link to a deleted row or another module's row is
                // dropped; a repeated number keeps the last row.
                Dictionary<int, dsModule.TranscriptRow> txns = new Dictionary<int, dsModule.TranscriptRow>();
                foreach (DataRow r in _IC.DMIModule.Transcript.Select("ModNo=" + ModNo, "TxnNo", DataViewRowState.CurrentRows))
                    txns[((dsModule.TranscriptRow)r).TxnNo] = (dsModule.TranscriptRow)r;

                // Runs before the loop, so the run rows exist before any calculation rows.
                LoadRunPen(ci);
                // Deleted rows are filtered out because reading a deleted row's columns throws.
                foreach (PenaltySystemData.CalcNosRow c in CalcNos.Rows.Cast<DataRow>().Where(x => x.RowState != DataRowState.Deleted))
                {
                    int pen = c.PenNo, calc = c.CalcNo;
                    LoadPenMain(ci, pen, calc);
                    // Code ranges pick the family: 100001–100003 failure to file or pay, 101001
                    // and 101002 estimated tax, 102001–103005 accuracy related and fraud,
                    // 104001–104003 failure to deposit. Any other code gets only its run and main
                    // rows.
                    if (pen >= 100001 && pen <= 100003)
                        LoadFTFP(ci, txns, pen, calc);
                    else if (pen == 101001 || pen == 101002)
                        LoadEstimated(ci, txns, mod, pen);
                    else if (pen >= 102001 && pen <= 103005)
                        LoadAccuracy(ci, txns, pen, calc);
                    else if (pen >= 104001 && pen <= 104003)
                        LoadFTD(ci, pen, calc);
                }
                // Must follow the loop, because it reads IntCompText, which LoadAccuracy sets
                // while loading.
                LoadModule(ci, mod);
                // Marks every added row unchanged, so ci leaves with no pending changes.
                ci.AcceptChanges();
                return 0;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("loadPenaltyIn: " + ex.Message);
                return 9501;
            }
        }

        #region Helpers
        /// <summary>
        /// Sets a column when the table has it, converting to the column's type; a null value
        /// leaves the default.
        /// </summary>
        private static void Set(DataRow r, string col, object value)
        {
            // A column the target table lacks is skipped without error, which lets one name list
            // serve tables of different shapes. Null and DBNull keep the zero that Add put in.
            if (value == null || value == DBNull.Value || !r.Table.Columns.Contains(col))
                return;
            Type t = r.Table.Columns[col].DataType;
            // A bool becomes 1 or 0 first, so that, for example, true written to a string column
            // is stored as "1" rather than "True".
            if (value is bool && t != typeof(bool))
                value = (bool)value ? 1 : 0;
            // The invariant culture keeps text-to-number and text-to-date conversion independent
            // of regional settings; a value that cannot be converted throws, which surfaces as
            // 9501.
            r[col] = Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Adds a row; every column starts at its type's zero (empty text), because the engine
        /// reads every column of every row.
        /// </summary>
        private static DataRow Add(DataTable t, params object[] colsAndValues)
        {
            DataRow r = t.NewRow();
            foreach (DataColumn c in t.Columns)
            {
                // Auto-increment columns keep their generated value. Reference-type columns other
                // than string stay DBNull.
                if (c.AutoIncrement) continue;
                if (c.DataType == typeof(string)) r[c] = "";
                else if (c.DataType == typeof(DateTime)) r[c] = DateTime.MinValue;
                else if (c.DataType.IsValueType) r[c] = Activator.CreateInstance(c.DataType);
            }
            // Arguments come as name, value pairs; a trailing name without a value is ignored, so
            // Add(t, "a", 1, "b") sets only a.
            for (int i = 0; i + 1 < colsAndValues.Length; i += 2)
                Set(r, (string)colsAndValues[i], colsAndValues[i + 1]);
            t.Rows.Add(r);
            return r;
        }

        /// <summary>
        /// Effective date of a transcript row: the adjusted date when it is positive, otherwise the
        /// transaction date.
        /// </summary>
        private static int TxnDate(dsModule.TranscriptRow t)
        {
            return t.AdjDT > 0 ? t.AdjDT : t.TxnDT;
        }

        /// <summary>
        /// The unset DateTime.MinValue maps to 0, the no-date value the integer date columns use,
        /// instead of being converted as a real date.
        /// </summary>
        private static int IntDate(DateTime d)
        {
            return d == DateTime.MinValue ? 0 : DataUtil.DateTimeToIntDate(d);
        }

        /// <summary>
        /// A null table yields no rows, so optional caller tables can be skipped; only current rows
        /// match, and an empty filter takes them all.
        /// </summary>
        private static IEnumerable<DataRow> Rows(DataTable t, string filter)
        {
            return t == null ? Enumerable.Empty<DataRow>() : t.Select(filter, "", DataViewRowState.CurrentRows);
        }
        #endregion

        #region Run list and main rows
        /// <summary>
        /// The engine computes the penalty codes named in the run list, so every code of CalcNos
        /// gets a run row with the caller's call code.
        /// </summary>
        private void LoadRunPen(PenaltyCompIn ci)
        {
            // The call code comes from the first run row the caller placed, or 1 when there is
            // none.
            object callCode = ci.RunPen.Rows.Count > 0 ? ci.RunPen.Rows[0]["callcode"] : (object)1;
            // Distinct codes, so calculations that share a code share one run row; a code already
            // in the run list is not added again.
            foreach (int pen in CalcNos.Rows.Cast<DataRow>().Where(x => x.RowState != DataRowState.Deleted).Select(x => (int)x["PenNo"]).Distinct())
            {
                if (ci.RunPen.Select("Ptag = " + pen).Length == 0)
                    Add(ci.RunPen, "callcode", callCode, "Ptag", pen);
            }
        }

        /// <summary>
        /// Due, extended due, received and compute through dates of a calculation from the
        /// penalty summary; failure to deposit uses the dates of its screen.
        /// </summary>
        private void LoadPenMain(PenaltyCompIn ci, int pen, int calc)
        {
            dsModule.PenaltySummaryRow ps = PenaltySummary != null ? PenaltySummary.FindByModNoPenNo(ModNo, pen) : null;
            // The due date prefers a positive summary due date, otherwise RetDueDate; the through
            // date is the summary's RunToDT, or 0 without a summary row.
            int due = ps != null && ps.RetDueDT > 0 ? ps.RetDueDT : IntDate(RetDueDate);
            int thru = ps != null ? ps.RunToDT : 0;
            // Failure to deposit replaces only the due and through dates, with RetDueDate and
            // RunToFTD; the extended and received dates still come from the summary.
            if (pen >= 104001 && pen <= 104003)
            {
                due = IntDate(RetDueDate);
                thru = IntDate(RunToFTD);
            }
            Add(ci.penmain, "npencode", pen, "ncalcno", calc, "idue", due, "ithru", thru,
                "iext", ps != null ? ps.ExtRetDueDT : 0, "irec", ps != null ? ps.RetRecDT : 0);
        }

        /// <summary>
        /// One engine transcript row for a transaction linked to a calculation; iAdj tells the
        /// link (1 tax, 2 payment, 3 existing penalty or interest, 4 existing penalty).
        /// </summary>
        private void AddPenTran(PenaltyCompIn ci, dsModule.TranscriptRow t, int pen, int calc, int link)
        {
            // The cross-reference period packs year and month as XrefYR*100+XrefMO, so XrefYR 5
            // and XrefMO 3 give 503.
            Add(ci.PenTransFtm, "PenCode", pen, "PNum", calc, "iAdj", link, "ModNo", t.ModNo, "TxnNo", t.TxnNo, "RefNo", t.RefNo,
                "TranCD", t.TranCD, "TxnDT", t.TxnDT, "Amount", t.TxnAMT, "AdjDate", t.AdjDT, "BlkDate", t.SuspDT,
                "TranType", t.TranType, "Exclude", t.Excluded, "ExcCode", t.ExcludeCD, "GATTRed", t.ReduceGATT,
                "SuspCode", t.SuspCD, "TxnComm", t.Comment, "AbbrComm", t.AbbrComment, "AddedTxn", t.Added,
                "CancelTxn", t.CancelTxnNo, "XrefTIN", t.XrefTaxID, "XrefPeriod", t.XrefYR * 100 + t.XrefMO,
                "XrefTaxType", t.XrefTaxType, "XrefRecNo", t.XrefTxnNo, "DataSrc", t.DataSrce, "StatExp", t.StatExpDT,
                "SOLStDt", t.SOLStartDT, "SOLStAm", t.SOLStartAMT, "IRSSOL", t.IRSSOL, "SOLComm", t.SOLComment,
                "PmRFAmt", t.PaymentRefund);
        }
        #endregion

        #region Penalty families
        /// <summary>
        /// Failure to file or pay. Writes the calculation row with the first installment's dates,
        /// then the notices, the agreement periods, and the linked assessment, payment and existing
        /// transactions.
        /// </summary>
        private void LoadFTFP(PenaltyCompIn ci, Dictionary<int, dsModule.TranscriptRow> txns, int pen, int calc)
        {
            dsPenFTFP d = _IC.DMIPenFTFP;
            // With no failure to file or pay data set, only the run and main rows exist for this
            // calculation.
            if (d == null)
                return;
            // ModNo, PenNo and CalcNo are integers, so the concatenated filter needs no quoting.
            string key = "ModNo=" + ModNo + " and PenNo=" + pen + " and CalcNo=" + calc;
            dsPenFTFP.PenFTFPCalcRow c = d.PenFTFPCalc.FindByModNoPenNoCalcNo(ModNo, pen, calc);
            if (c != null)
            {
                // Only the first installment row supplies InsStDt and InsEdDt; with none, both are
                // 0.
                DataRow inst = Rows(d.PenFTFPInstall, key).FirstOrDefault();
                Add(ci.ftp_calc, "PenNo", pen, "Calcno", calc, "AutoCom", c.AutoCompute, "On", c.On, "IncRet", c.IncTaxReturn,
                    "Fraud", c.FraudInd, "InsAgre", c.InstAgrmt, "InsStDt", inst != null ? inst["BegDT"] : 0,
                    "InsEdDt", inst != null ? inst["EndDT"] : 0, "OvrAss", c.OverAssess, "OAssAmt", c.OverAssessAMT,
                    "OAssDt", c.OverAssessDT, "F26BankAgr", c.BankAgrmt);
            }
            foreach (dsPenFTFP.PenFTFPNoticeRow n in Rows(d.PenFTFPNotice, key))
                Add(ci.ftp_not, "npencode", pen, "ncalcno", calc, "AssDt", n.AssessDT, "Levy", n.Levy, "Jprdy", n.Jeopardy, "PenAmt", n.PenAMT);
            // The agreement type follows the table: installments 1, bankruptcies 2, and
            // suspensions 2 plus their SusType, so SusType 1 gives 3.
            int type = 1;
            foreach (DataTable t in new DataTable[] { d.PenFTFPInstall, d.PenFTFPBankrupt, d.PenFTFPSuspensions })
            {
                foreach (DataRow r in Rows(t, key))
                    Add(ci.ftp_agreements, "npencode", pen, "ncalcno", calc, "ntype", t == d.PenFTFPSuspensions ? 2 + Convert.ToInt32(r["SusType"]) : type,
                        "start", r["BegDT"], "end", r["EndDT"]);
                type++;
            }
            // The link number follows the table: assessments 1, payments 2, existing 3, passed on
            // as AddPenTran's iAdj. A transaction missing from the module's transcript or marked
            // excluded is skipped.
            int link = 1;
            foreach (DataTable t in new DataTable[] { d.PenFTFPAssess, d.PenFTFPPay, d.PenFTFPExist })
            {
                foreach (DataRow r in Rows(t, key))
                {
                    dsModule.TranscriptRow tr;
                    if (!txns.TryGetValue(Convert.ToInt32(r["TxnNo"]), out tr) || tr.Excluded != 0)
                        continue;
                    Add(ci.ftp_asspayexist, "npencode", pen, "ncalcno", calc, "ntype", link, "txnNo", tr.TxnNo, "idate", TxnDate(tr), "namt", tr.TxnAMT);
                    AddPenTran(ci, tr, pen, calc, link);
                }
                link++;
            }
        }

        /// <summary>
        /// Accuracy related and fraud. Writes the calculation row, then the linked tax adjustment,
        /// total tax, interest component and existing penalty transactions.
        /// </summary>
        private void LoadAccuracy(PenaltyCompIn ci, Dictionary<int, dsModule.TranscriptRow> txns, int pen, int calc)
        {
            dsPenFraud d = _IC.DMIPenFraud;
            if (d == null)
                return;
            string key = "ModNo=" + ModNo + " and PenNo=" + pen + " and CalcNo=" + calc;
            dsPenFraud.PenFraudCalcRow c = d.PenFraudCalc.FindByModNoPenNoCalcNo(ModNo, pen, calc);
            if (c != null)
            {
                // The rate sent is OverRate when OverrideRate is 1, otherwise the computed
                // PenRate.
                Add(ci.acc_calc, "PenNo", pen, "Calcno", calc, "AutoCom", c.AutoCompute, "On", c.On,
                    "PenRate", c.OverrideRate == 1 ? c.OverRate : c.PenRate, "PnAssDt", c.AssessDT, "OvrAdj", c.OverAdj,
                    "OAdjAmt", c.OverAdjAMT, "OAdjDt", c.OverAdjDT, "IntCmDt", c.IntCompDT, "OvrTTax", c.OverTax, "OTaxAmt", c.OverTaxAMT);
            }
            // The type follows the table: tax adjustments 1, total tax 2, interest components 3,
            // existing 4. Any interest component that loads sets IntCompText for LoadModule.
            int type = 1;
            foreach (DataTable t in new DataTable[] { d.PenFraudTaxAdj, d.PenFraudTotalTax, d.PenFraudIntComp, d.PenFraudExist })
            {
                foreach (DataRow r in Rows(t, key))
                {
                    dsModule.TranscriptRow tr;
                    if (!txns.TryGetValue(Convert.ToInt32(r["TxnNo"]), out tr) || tr.Excluded != 0)
                        continue;
                    if (t == d.PenFraudIntComp)
                        IntCompText = true;
                    Add(ci.acc_adjtaxitc, "npencode", pen, "ncalcno", calc, "ntype", type, "txnNo", tr.TxnNo, "idate", TxnDate(tr), "namt", tr.TxnAMT);
                    AddPenTran(ci, tr, pen, calc, type);
                }
                type++;
            }
        }

        /// <summary>
        /// Estimated tax: the calculation row and the linked transactions by kind (fuel credit,
        /// payment with its installment quarter, credit elect, existing penalty, withholding).
        /// </summary>
        private void LoadEstimated(PenaltyCompIn ci, Dictionary<int, dsModule.TranscriptRow> txns, dsModule.ModuleRow mod, int pen)
        {
            // Code 101001 reads the corporate set and any other code that reaches here reads the
            // individual one; table names come from the prefix, as in PenEstCorpCalc.
            bool corp = pen == 101001;
            DataSet d = corp ? (DataSet)_IC.DMIPenEstPayCorp : (DataSet)_IC.DMIPenEstPayInd;
            if (d == null)
                return;
            string pre = corp ? "PenEstCorp" : "PenEstInd";
            // Only the first calculation row of the module is used: estimated tax is not filtered
            // by CalcNo, and its linked rows go out with calculation number 1.
            DataRow c = Rows(d.Tables[pre + "Calc"], "ModNo=" + ModNo).FirstOrDefault();
            DataTable other = corp ? (DataTable)ci.estcorp_other : ci.estind_other;
            if (c != null)
            {
                DataTable calc = corp ? (DataTable)ci.estcorp_calc : ci.estind_calc;
                DataRow n = Add(calc, "PenNo", pen);
                Set(n, "AssDt", c["AssessDT"]);
                Set(n, "AutoCom", c["AutoCompute"]);
                Set(n, "CurrTax", c["CurrentTax"]);
                Set(n, "PYrTax", c["PriorTax"]);
                Set(n, "ExcNo", c["ExcNo"]);
                // Quarters 1 to 4 map column by column, followed by the sixth slot.
                for (int i = 1; i <= 4; i++)
                {
                    Set(n, "ExcAmt" + i, c["ExcAMT" + i]);
                    Set(n, "oPyAmt" + i, c["OverPayAMT" + i]);
                    Set(n, "WithOv" + i, c["OverWithAMT" + i]);
                    Set(n, "Per" + i + "Dt", c["InstDueDT" + i]);
                }
                Set(n, "WithOv6", c["OverWithAMT6"]);
                Set(n, "ExcAmt6", c["ExcAMT6"]);
                Set(n, "OPyAmt6", c["OverPayAMT6"]);
                Set(n, "Per6Dt", c["InstDueDT6"]);
                Set(n, "OvrCE", c["OverrideCE"]);
                Set(n, "oCEamt", c["OverCEAmt"]);
                Set(n, "MonPer", c["MonthsInPeriod"]);
                if (corp)
                {
                    Set(n, "LrgCorp", c["LargeCorp"]);
                    Set(n, "PHCTax", c["PHCTax"]);
                    Set(n, "OvrFuel", c["OverrideFuel"]);
                    Set(n, "OFuelam", c["OverFuelAMT"]);
                    Set(n, "OthCred", c["OtherCredit"]);
                    Set(n, "AssBill", c["AssetsBillion"]);
                    // A tax month outside 1–12 falls back to 12, so the period end becomes the
                    // last day of December of TaxYear; a TaxYear of 0 or less sends 0.
                    int m = mod.TaxMonth < 1 || mod.TaxMonth > 12 ? 12 : mod.TaxMonth;
                    Set(n, "perenddate", mod.TaxYear > 0 ? mod.TaxYear * 10000 + m * 100 + DateTime.DaysInMonth(mod.TaxYear, m) : 0);
                }
                else
                {
                    // Each pair is an engine column and a data set column. A source column the
                    // table lacks passes null, so the engine column keeps Add's zero.
                    foreach (string[] map in new string[][] {
                        new[] { "AGIExc", "AGIExceed" }, new[] { "NoPYSH", "NoPYSH" }, new[] { "MarrSep", "MarrSep" }, new[] { "NRAlien", "NRAlien" },
                        new[] { "Dead", "Dead" }, new[] { "DeathDt", "DeathDT" }, new[] { "Farmer", "Farmer" }, new[] { "FormYr", "FormYR" },
                        new[] { "WaivEnt", "WaiveEntire" }, new[] { "WaivPrt", "WaivePart" }, new[] { "WHPdDt", "WithPaidDT" }, new[] { "JntRet", "JointRet" },
                        new[] { "OthTax", "OtherTax" }, new[] { "EICrd", "EICredit" }, new[] { "CTCrd", "CTCredit" }, new[] { "OFuelAm", "OverFuelAMT" },
                        new[] { "HICrd", "HealthCredit" }, new[] { "NPYrRet", "NoPrevRet" } })
                        Set(n, map[0], c.Table.Columns.Contains(map[1]) ? c[map[1]] : null);
                }
            }
            // Each kind pairs a table suffix with its EstPayOtherTypes number, which is used both
            // as ntype and as the link of AddPenTran.
            foreach (object[] kind in new object[][] {
                new object[] { "Fuel", (int)EstPayOtherTypes.fuel }, new object[] { "Payments", (int)EstPayOtherTypes.payment },
                new object[] { "CredElec", (int)EstPayOtherTypes.creditElect }, new object[] { "ExistPen", (int)EstPayOtherTypes.existing },
                new object[] { "With", (int)EstPayOtherTypes.withholding } })
            {
                // A missing table comes back as null, and Rows then yields nothing for that kind.
                DataTable t = d.Tables[pre + (string)kind[0]];
                foreach (DataRow r in Rows(t, "ModNo=" + ModNo))
                {
                    dsModule.TranscriptRow tr;
                    if (!txns.TryGetValue(Convert.ToInt32(r["TxnNo"]), out tr) || tr.Excluded != 0)
                        continue;
                    // The installment quarter is read only where the table has a Quarter column
                    // and the value is not null; otherwise it is 0.
                    int qtr = t.Columns.Contains("Quarter") && r["Quarter"] != DBNull.Value ? Convert.ToInt32(r["Quarter"]) : 0;
                    Add(other, "ntype", kind[1], "nqtr", qtr, "txnNo", tr.TxnNo, "idate", TxnDate(tr), "namt", tr.TxnAMT);
                    AddPenTran(ci, tr, pen, 1, (int)kind[1]);
                }
            }
        }

        /// <summary>
        /// Failure to deposit: the deposit settings, the liabilities, the credits, the
        /// designations, the makeup dates and the notices of the calculation.
        /// </summary>
        private void LoadFTD(PenaltyCompIn ci, int pen, int calc)
        {
            // Without a calculation row there is no settings row, but the lists below still load.
            dsPenFTD.PenFTDCalcRow c = dtFTDCalcs != null ? dtFTDCalcs.FindByModNoPenNoCalcNo(ModNo, pen, calc) : null;
            if (c != null)
                Add(ci.ftd_additional, "convertmo", 0, "deptype", c.DepStat, "elecdep", c.ElecDep, "nenddate", IntDate(PeriodEndFTD),
                    "nthrudate", IntDate(RunToFTD), "optmize", FTDOptimize, "waive", c.Waive, "y2k", PeriodEndFTD.Year >= 2000 ? 1 : 0);
            // Liabilities, credits and makeup dates are not filtered, so each failure to deposit
            // calculation gets all of the caller's rows; liableft starts equal to the liability
            // amount.
            foreach (DataRow r in Rows(dtFTDROFT, ""))
            {
                double amt = Convert.ToDouble(r["LiabAmt"]);
                Add(ci.ftd_roft, "pencode", pen, "ncalcno", calc, "nperend", IntDate(Convert.ToDateTime(r["PerEnd"])), "namt", amt,
                    "ndue", IntDate(Convert.ToDateTime(r["DueDate"])), "ntype", r.Table.Columns.Contains("LiabType") ? r["LiabType"] : 1, "liableft", amt);
            }
            foreach (DataRow r in Rows(dtFTDCredits, ""))
            {
                // Deposits go to the engine as positive amounts.
                double amt = Math.Abs(Convert.ToDouble(r["TxnAmt"]));
                // An override date replaces the transaction date, and hasoverdt records which date
                // was used; navail starts at the full amount.
                bool over = r["OverrideDate"] != DBNull.Value;
                DateTime when = over ? Convert.ToDateTime(r["OverrideDate"]) : Convert.ToDateTime(r["TxnDate"]);
                Add(ci.ftd_credits, "pencode", pen, "ncalcno", calc, "ndate", IntDate(when), "namt", amt, "navail", amt,
                    "iavoid", r.Table.Columns.Contains("Avoidance") ? r["Avoidance"] : 0, "tc", r["TranCode"], "txnNo", r["TxnNo"],
                    "hasoverdt", over ? 1 : 0);
            }
            // Designations and notices are filtered by module, code and calculation; designated
            // amounts are sent as positive values.
            foreach (dsPenFTD.PenFTDDesgRow d in Rows(dtFTDDesg, "ModNo=" + ModNo + " and PenNo=" + pen + " and CalcNo=" + calc))
                Add(ci.ftd_desg, "pencode", pen, "ncalcno", calc, "txnNo", d.CreditTxnNo, "nduedate", d.LiabDueDT, "nenddate", d.LiabPerEndDT,
                    "shortind", d.ShortInd, "specamtind", d.HardAMT, "specamt", Math.Abs(d.Amount));
            foreach (DataRow r in Rows(dtFTDMakeupDates, ""))
                Add(ci.ftd_makeupdates, "nliabmo", r.Table.Columns.Contains("LiabMonth") ? r["LiabMonth"] : 0,
                    "nmakeup", IntDate(Convert.ToDateTime(r["MakeUpDate"])), "ntype", r.Table.Columns.Contains("MakeupType") ? r["MakeupType"] : 1);
            foreach (dsPenFTD.PenFTDNoticeRow n in Rows(dtFTDNotice, "ModNo=" + ModNo + " and PenNo=" + pen + " and CalcNo=" + calc))
                Add(ci.ftd_notice, "pencode", pen, "ncalcno", calc, "ddate", n.NoticeDT, "immpay", n.ImmPay, "namt", n.NoticeAMT);
        }
        #endregion

        #region Module, interest and transaction code tables
        /// <summary>
        /// The module, its interest table (rates also as underpayment rates for estimated tax)
        /// and the transaction codes.
        /// </summary>
        private void LoadModule(PenaltyCompIn ci, dsModule.ModuleRow m)
        {
            // Copies the module row column for column into the engine's module table.
            Add(ci.RunModFtm, "ModNo", m.ModNo, "JurCD", m.JurCD, "IDNo", m.IDNo, "TaxType", m.TaxType, "TaxYear", m.TaxYear,
                "TaxMonth", m.TaxMonth, "ViewSel", m.ViewSel, "IntNo", m.IntNo, "DataSrc", m.DataSrc, "TCList", m.TCList,
                "TCConverted", m.TCConverted, "GattOn", m.GattOn, "GattDT", m.GattDT, "GattAmount", m.GattAmount, "HotOn", m.HotOn,
                "HotDT", m.HotDT, "HotAmount", m.HotAmount, "GattMeth", m.GattMeth, "HotMeth", m.HotMeth, "ResetHot", m.ResetHot,
                "Hot2DT", m.Hot2DT, "NetOverDT", m.NetOverDT, "NetUnderDT", m.NetUnderDT, "OtherDT", m.OtherDT);

            // An IntNo of 100000 or more selects the custom rate set; a smaller one selects the
            // jurisdiction set.
            DataSet rates = m.IntNo >= 100000 ? (DataSet)_ind.CustInt : (DataSet)_ind.JurInt;
            // The engine reads the rate rows' table by its name INTjjj_nnnn: jurisdiction (three digits) and number.
            int jurCD = m.JurCD;
            // A DecIntTbls row for the IntNo adds the DecRate row and replaces the module's
            // jurisdiction code in the table name.
            if (rates != null && rates.Tables.Contains("DecIntTbls"))
            {
                DataRow dec = Rows(rates.Tables["DecIntTbls"], "IntNo=" + m.IntNo).FirstOrDefault();
                if (dec != null)
                {
                    Add(ci.DecRate, "JurCD", dec["JurCD"], "IntNo", m.IntNo, "SpecCDs", dec["SpecCDs"]);
                    jurCD = Convert.ToInt32(dec["JurCD"]);
                }
            }
            // JurCD 7 with IntNo 12 gives INT007_12; PadLeft only widens, so a code of four digits
            // stays as it is.
            string intTable = "INT" + jurCD.ToString().PadLeft(3, '0') + "_" + m.IntNo;
            if (rates != null && rates.Tables.Contains("InterestTbls"))
            {
                // Rate rows in BegDate order; each one is also copied as an underpayment rate row
                // for estimated tax.
                foreach (DataRow r in rates.Tables["InterestTbls"].Select("IntNo=" + m.IntNo, "BegDate", DataViewRowState.CurrentRows))
                {
                    Add(ci.InDatFtm, "IntTable", intTable, "FromDate", r["BegDate"], "ToDate", r["EndDate"], "EstCode", r["Est"],
                        "Rate1", r["RUnder"], "Rate2", r["RLCU"], "Rate3", r["ROver"], "Rate4", r["RGATT"], "CompCode", r["CompCD"],
                        "DaysYr", r["DaysCD"], "CompCdOp", r["CompOP"]);
                    Add(ci.underint, "begdate", r["BegDate"], "enddate", r["EndDate"], "rateUnder", r["RUnder"]);
                }
            }
            // A run settings row is added only when an interest component was loaded. Its run-to
            // date comes from the summary row of the first CalcNos code, or from today.
            if (IntCompText)
            {
                dsModule.PenaltySummaryRow ps = PenaltySummary != null ? PenaltySummary.FindByModNoPenNo(ModNo, CalcNos.Count > 0 ? CalcNos[0].PenNo : 0) : null;
                Add(ci.RunSetFtm, "RunSet", 1, "RunToDate", ps != null ? ps.RunToDT : DataUtil.DateTimeToIntDate(DateTime.Today), "CompMeth", 1, "ModMeth", 1,
                    "OutputDetail", 1, "CTag", 0, "CTest", 0);
            }
            // When static data is loaded, every transaction code row goes to the engine.
            if (_ind.StaticINData != null)
            {
                foreach (StaticINData.TranCodeRow t in _ind.StaticINData.TranCode)
                    Add(ci.TranCodeFtm, "Code", t.TranCD, "DbcrSign", t.DBCR, "TranType", t.TranType, "SuspCode", t.SuspCD,
                        "ProgCode", t.UsedFor, "GattWd", t.GATTWD);
            }
        }
        #endregion
    }
}
