#pragma warning disable CS0075 // To specify an ambiguous precedence of 'as' and 'is', use parentheses

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DMICustomMessageBox;
using ReportingUtils;

namespace InterestNet
{
    /// <summary>
    /// Builds a gattanalysis table with rows for each module under GATT methods 1, 2 and 3, running
    /// the interest compute once per method. It then adds one summary row and prints the sorted
    /// table as a report. Set ModuleList, RunTo and PnlOpt before RunTool; a null ModuleList throws
    /// in the module loop.
    /// </summary>
    public class AATAnalyzeGattMethods : IDisposable
    {
        private bool disposed = false;

        private Boolean InList(int item, int[] list)
        {
            return list.Contains<int>(item);
        }

        #region private local variables...
        private IntNetCtrls _IC = null;
        private InterestNetSingleton.IntNetAppObj _ind = null;
        private RunColumn _run;
        private Panel _pnlOpt = null;
        private List<int> _moduleList = null;
        /// <summary>
        /// Integer date compared against TxnDT and AdjDT and converted with
        /// DataUtil.IntDateToDateTime.
        /// </summary>
        private int _runTo = 0;
        private TypedDataSets.AccAnalData.gattanalysisDataTable _gattanal = null;
        #endregion

        #region public methods...

        public AATAnalyzeGattMethods(IntNetCtrls IC)
        {
            _IC = IC;
            // 2015/09/08 Because singleton:
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }
        #region Dispose...
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only records that Dispose ran; no field is released here.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!disposed)
            {
                disposed = true;
            }
        }
        ~AATAnalyzeGattMethods()
        {
            Dispose(false);
        }
        #endregion Dispose
        #endregion public methods...

        #region public objects...

        public RunColumn Run
        {
            get { return _run; }
            set { _run = value; }
        }
        public System.Windows.Forms.Panel PnlOpt
        {
            get { return _pnlOpt; }
            set { _pnlOpt = value; }
        }
        public List<int> ModuleList
        {
            get { return _moduleList; }
            set { _moduleList = value; }
        }
        public Int32 RunTo
        {
            get { return _runTo; }
            set { _runTo = value; }
        }

        #endregion public objects...

        #region public booleans...

        /// <summary>
        /// Returns true only after the report has run. Returns false when no row was produced or
        /// when any compute reports a non-zero Success. _gattanal is rebuilt on every call.
        /// </summary>
        public bool RunTool()
        {
            // new table...
            _gattanal = new TypedDataSets.AccAnalData.gattanalysisDataTable();
            // edits pending before the tool ran, put back after each rollback below...
            DataSet pending = _IC.DMIModule.GetChanges();

            // per module loop...
            foreach (Int32 modno in _moduleList)
            {
                // A module number missing from the Module table gives null here, and the next line
                // throws.
                TypedDataSets.dsModule.ModuleRow modrow = _IC.DMIModule.Module.FindByModNo(modno);
                // good YY and MM?
                if (modrow.TaxYear >= 1900 && modrow.TaxYear != 0 && modrow.TaxMonth != 0)
                {
                    // getting our TPSALL 'to date' date...
                    DateTime tpsalldt = new DateTime(modrow.TaxYear, modrow.TaxMonth, 1);

                    // create a new Transcript table...
                    TypedDataSets.dsModule.TranscriptDataTable transcript = new TypedDataSets.dsModule.TranscriptDataTable();
                    // This copy only feeds the count below. The method passes edit the rows in
                    // _IC.DMIModule.Transcript directly.
                    if (_IC.DMIModule.Transcript.Select("ModNo=" + modrow.ModNo.ToString()).Length > 0)
                    {
                        // sort the table by reference number...
                        transcript.Merge(new DataView(_IC.DMIModule.Transcript, "ModNo=" + modrow.ModNo.ToString(), "RefNo", DataViewRowState.CurrentRows).ToTable());
                    }
                    // DMIModule level not computed thru chosen date check...
                    int nonInterest_Count = 0;
                    foreach (TypedDataSets.dsModule.TranscriptRow txnrow in transcript)
                    {
                        if (txnrow.Excluded == 0)
                        {
                            // An adjusted date, when set, replaces the transaction date. Dates are
                            // integers compared numerically, so they must share the format of
                            // _runTo, such as 19950101.
                            Int32 eff_date = txnrow.AdjDT == 0 ? txnrow.TxnDT : txnrow.AdjDT;
                            // If no included transaction falls before the run-to date, the module
                            // gets three zero rows and no compute runs. Otherwise all three
                            // methods are computed.
                            if (eff_date < _runTo) nonInterest_Count++;
                        }
                    }
                    // add the grid row, skip the gatt comps...
                    if (nonInterest_Count == 0)
                    {

                        // 1st row
                        TypedDataSets.AccAnalData.gattanalysisRow gattrow = _gattanal.NewgattanalysisRow();

                        // load grid with tax type ID ...
                        gattrow.tid = modrow.IDNo;

                        // load grid with tax type ...
                        gattrow.taxtype = modrow.TaxType;

                        // load grid with tax type ...
                        gattrow.ctaxtype = _ind.StaticINData.TaxType.FindByTaxType(modrow.TaxType).sDesc;

                        // load grid with Report Run Date...
                        gattrow.dmoddate = tpsalldt;

                        // load grid with module number ...
                        gattrow.rec_mod = modrow.ModNo;

                        //load grid with gatt method...
                        gattrow.gattmeth = 1;

                        // load grid with gatt method description ...
                        gattrow.gattmthdsc = "Retain Character (New)";

                        //load grid with zeroes defint...
                        gattrow.defint = 0.00D;

                        //load grid with zeroes overint...
                        gattrow.overint = 0.00D;

                        //load grid with zeroes totalres...
                        gattrow.totalres = 0.00D;

                        //load grid with zeroes totalres...
                        gattrow.benefit = 0.00D;

                        // load grid with selected run date ...
                        gattrow.runtodate = DataUtil.IntDateToDateTime(_runTo);

                        // load sumsort ... default value of zero, 1 = detail, 0 = summary
                        gattrow.sumsort = 1;

                        // Rows for a module are always appended in method order 1, 2, 3, and the
                        // benefit pass below depends on that order.
                        _gattanal.AddgattanalysisRow(gattrow);

                        // 2nd row
                        gattrow = _gattanal.NewgattanalysisRow();

                        // load grid with tax type ID ...
                        gattrow.tid = modrow.IDNo;

                        // load grid with tax type ...
                        gattrow.taxtype = modrow.TaxType;

                        // load grid with tax type ...
                        gattrow.ctaxtype = _ind.StaticINData.TaxType.FindByTaxType(modrow.TaxType).sDesc;

                        // load grid with Report Run Date...
                        gattrow.dmoddate = tpsalldt;

                        // load grid with module number ...
                        gattrow.rec_mod = modrow.ModNo;

                        //load grid with gatt method...
                        gattrow.gattmeth = 2;

                        // load grid with gatt method description ...
                        gattrow.gattmthdsc = "Do Not Retain Character (Old)";

                        //load grid with zeroes defint...
                        gattrow.defint = 0.00D;

                        //load grid with zeroes overint...
                        gattrow.overint = 0.00D;

                        //load grid with zeroes totalres...
                        gattrow.totalres = 0.00D;

                        //load grid with zeroes totalres...
                        gattrow.benefit = 0.00D;

                        // load grid with selected run date ...
                        gattrow.runtodate = DataUtil.IntDateToDateTime(_runTo);

                        // load sumsort ... default value of zero, 1 = detail, 0 = summary
                        gattrow.sumsort = 1;

                        _gattanal.AddgattanalysisRow(gattrow);

                        // 3rd row
                        gattrow = _gattanal.NewgattanalysisRow();

                        // load grid with tax type ID ...
                        gattrow.tid = modrow.IDNo;

                        // load grid with tax type ...
                        gattrow.taxtype = modrow.TaxType;

                        // load grid with tax type ...
                        gattrow.ctaxtype = _ind.StaticINData.TaxType.FindByTaxType(modrow.TaxType).sDesc;

                        // load grid with Report Run Date...
                        gattrow.dmoddate = tpsalldt;

                        // load grid with module number ...
                        gattrow.rec_mod = modrow.ModNo;

                        //load grid with gatt method...
                        gattrow.gattmeth = 3;

                        // load grid with gatt method description ...
                        gattrow.gattmthdsc = "Super GATT";

                        //load grid with zeroes defint...
                        gattrow.defint = 0.00D;

                        //load grid with zeroes overint...
                        gattrow.overint = 0.00D;

                        //load grid with zeroes totalres...
                        gattrow.totalres = 0.00D;

                        //load grid with zeroes totalres...
                        gattrow.benefit = 0.00D;

                        // load grid with selected run date ...
                        gattrow.runtodate = DataUtil.IntDateToDateTime(_runTo);

                        // load sumsort ... default value of zero, 1 = detail, 0 = summary
                        gattrow.sumsort = 1;

                        _gattanal.AddgattanalysisRow(gattrow);

                    }
                    else
                    {
                        #region
                        // Each pass sets GattMeth to i, rewrites qualifying transactions,
                        // computes, records one row and then rolls the dataset back. That way
                        // every method starts from the same loaded data.
                        for (Int32 i = 1; i <= 3; i++)
                        {

                            string headingindex;
                            switch (i)
                            {
                                case 1:
                                    headingindex = "Retain Character (New)";
                                    break;
                                case 2:
                                    headingindex = "Do Not Retain Character (Old)";
                                    break;
                                default:
                                    headingindex = "Super GATT";
                                    break;
                            }
                            string heading = headingindex;
                            #region gatt method...
                            // set GATTMeth to run...
                            _IC.DMIModule.Module.FindByModNo(modno).GattMeth = i;

                            // interest naught option...
                            #region interest naught...
                            foreach (DataRow tr in _IC.DMIModule.Transcript.Select("ModNo=" + modno.ToString(), "RefNo"))
                            {
                                // Edits go to the dataset rows that the compute below is given,
                                // not to the local copy counted above.
                                TypedDataSets.dsModule.TranscriptRow trannya = (TypedDataSets.dsModule.TranscriptRow)tr;
                                int tranevent = trannya.AdjDT == 0 ? trannya.TxnDT : trannya.AdjDT;
                                // Only transactions whose effective date falls before 19950101 are
                                // rewritten. Later ones keep their loaded TranType and ReduceGATT.
                                if (tranevent < 19950101)
                                {

                                    // This list is the union of the four code groups below. A code
                                    // outside it is left as loaded for every method.
                                    if (DataUtil.InList<Int32>(trannya.TranCD, new int[]
                                {
                                    820, 824, 826, 830, 836, 890, 896,
                                    840, 846, 849, 5020, 1705, 1011}) == true)
                                    {

                                        // ReduceGatt: 1 == FTP, 2 == AgCredit & Disregard, 3 == PMI on Rcm, Note, Payment...
                                        if (DataUtil.InList<Int32>(trannya.TranCD,
                                            new int[] { 820, 824, 826, 830, 836, 890, 896 }) == true)
                                        {
                                            // Methods 1 and 2 both set ReduceGATT to 1 but differ
                                            // in TranType: 12 for method 1, 10 for method 2.
                                            // Method 3 sets ReduceGATT to 0.
                                            if (DataUtil.InList<Int32>(i, new int[] { 1, 2 }) == true)
                                            {
                                                trannya.ReduceGATT = 1;
                                                trannya.TranType = i == 1 ? 12 : 10;
                                            }
                                            else
                                            {
                                                trannya.ReduceGATT = 0;
                                                trannya.TranType = 10;
                                            }
                                        }

                                        if (DataUtil.InList<Int32>(trannya.TranCD,
                                            new int[] { 840, 846, 849, 5020 }) == true)
                                        {
                                            if (DataUtil.InList<Int32>(i, new int[] { 1, 2 }) == true) // gatt 1 or 2...
                                            {
                                                trannya.ReduceGATT = 3;
                                                trannya.TranType = 12;
                                            }
                                            else
                                            {
                                                trannya.ReduceGATT = 0; // no gatt...
                                                trannya.TranType = 10;
                                            }
                                        }

                                        if (trannya.TranCD == 1705)
                                        {
                                            if (DataUtil.InList<Int32>(i, new int[] { 1, 2 }) == true) // gatt 1 or 2...
                                            {
                                                // For 1705 each branch sets only one field. Methods
                                                // 1 and 2 change ReduceGATT and leave TranType
                                                // alone. Method 3 changes TranType and leaves
                                                // ReduceGATT as loaded.
                                                trannya.ReduceGATT = 3;
                                            }
                                            else
                                            {
                                                trannya.TranType = 10; // no gatt...
                                            }
                                        }

                                        if (trannya.TranCD == 1011)
                                        {
                                            if (DataUtil.InList<Int32>(i, new int[] { 1, 2 }) == true) // gatt 1 or 2...
                                            {
                                                // For 1011 only TranType changes, so ReduceGATT
                                                // keeps its loaded value under every method.
                                                trannya.TranType = 60;
                                            }
                                            else
                                            {
                                                trannya.TranType = 62; // no gatt...
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion interest naught
                            #endregion
                            // execute the comp...
                            using (ComputeResults computes = new ComputeResults(_IC, _IC.DMIModule, _ind.StaticINData, _ind.JurInt, _ind.CustInt))
                            {
                                // The compute is built on _IC.DMIModule itself, so it works on the
                                // GattMeth and transaction values just set.
                                computes.ModNo = modno;

                                // comp calc type bid setting...
                                computes.CalcType = CalcTypes.SingleModAnal;

                                // running comps client number, local parm...
                                computes.ClientNumber = _IC.CurrentFileID;

                                // computes setting, shut off progress bar because of loop...
                                computes.ProgressBarOn = false;

                                // computes setting, set the run method as well, used by jurcode and curr type too...
                                computes.RunMethId = _ind.JurInt.JurisDef.FindByJurCD(_IC.DMIModule.Module.FindByModNo(modno).JurCD).RMNo;

                                // computes setting, set run to date...
                                computes.RunToDate = _runTo;

                                // 2014/09/26 CA and TRC override...
                                computes.JurisdictionCode = _IC.DMIModule.Module.FindByModNo(modno).JurCD;

                                // init status error ...
                                ArrayList err = null;

                                // actually execute the interest calc...
                                computes.RunComps(ref err, false);

                                // status error check...
                                if (computes.Success != 0)
                                {
                                    // The dataset is rolled back to its pending edits before
                                    // returning, and no report runs. Rows already added stay in
                                    // _gattanal.
                                    _IC.DMIModule.RejectChanges();
                                    if (pending != null) _IC.DMIModule.Merge(pending);
                                    return false;
                                }
                                else
                                {
                                    TypedDataSets.AccAnalData.gattanalysisRow gattrow = _gattanal.NewgattanalysisRow();

                                    // load grid with tax type ID ...
                                    gattrow.tid = modrow.IDNo;

                                    // load grid with tax type ...
                                    gattrow.taxtype = modrow.TaxType;

                                    // load grid with tax type ...
                                    gattrow.ctaxtype = _ind.StaticINData.TaxType.FindByTaxType(modrow.TaxType).sDesc;

                                    // load grid with Report Run Date...
                                    gattrow.dmoddate = tpsalldt;

                                    // load grid with module number ...
                                    gattrow.rec_mod = modrow.ModNo;

                                    //load grid with gatt method...
                                    gattrow.gattmeth = i;

                                    // load grid with gatt method description ...
                                    gattrow.gattmthdsc = heading;

                                    //load grid with def int...
                                    gattrow.defint = computes.DefInt;

                                    //load grid with over int...
                                    gattrow.overint = computes.OverInt;

                                    //load grid with total results...
                                    gattrow.totalres = computes.NetResult;

                                    //load grid with benefit...
                                    gattrow.benefit = 0.00D;

                                    // load grid with selected run date ...
                                    gattrow.runtodate = DataUtil.IntDateToDateTime(_runTo);

                                    // load sumsort ... default value of zero, 1 = detail, 0 = summary
                                    gattrow.sumsort = 1;
                                    
                                    // After this row is added, the whole DMIModule dataset is
                                    // rolled back, and the edits pending before RunTool started
                                    // are merged back in.
                                    _gattanal.AddgattanalysisRow(gattrow);
                                }
                            }
                            // reject changes set in memory...
                            _IC.DMIModule.RejectChanges();
                            if (pending != null) _IC.DMIModule.Merge(pending);
                        }
                        #region
                        // accept this loads in memory...
                        _gattanal.AcceptChanges();

                        // calc benefit...
                        Double tdefint = 0;
                        // Walks the whole table, earlier modules included, and relies on rows
                        // sitting in order 1, 2, 3 for each module. Method 2's benefit is its
                        // total minus method 1's, and method 3's is its total minus method 2's.
                        // For totals 100, 80 and 70 the benefits are -20 and -10. Method 1 rows
                        // and zero-row modules keep 0.
                        foreach (TypedDataSets.AccAnalData.gattanalysisRow mrow in _gattanal)
                        {
                            if (mrow.gattmeth == 1)
                            {
                                // A method 1 row starts a new module, so the running value resets
                                // here.
                                tdefint = mrow.totalres;
                            }
                            else
                            {
                                mrow.benefit = mrow.totalres - tdefint;
                                tdefint = mrow.totalres;
                            }
                        }
                        #endregion
                        #endregion
                    }
                }
            }
            // nothing?
            if (_gattanal.Count == 0)
            {
                // custom message box show...
                DMIMessageBox.Show(_IC.MainFrm, "There are no records to analyze in the selected modules.", "Missing Data",
                                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            // calc summary stats...
            Double totalbenefit2 = _gattanal.Where(grow => grow.gattmeth == 2).Select(grow => grow.benefit).Sum();
            // These sums cover detail rows only, since the summary row is added afterwards.
            // Zero-row modules add 0.
            Double totalbenefit3 = _gattanal.Where(grow => grow.gattmeth == 3).Select(grow => grow.benefit).Sum();
            Double tinterest2 = _gattanal.Where(grow => grow.gattmeth == 2).Select(grow => grow.totalres).Sum();
            Double tinterest3 = _gattanal.Where(grow => grow.gattmeth == 3).Select(grow => grow.totalres).Sum();

            // The summary row reuses detail columns. defint and overint carry the total benefits
            // of methods 2 and 3, and totalres and benefit carry their total results. cumben2 is
            // the combined benefit: with totals -25 and -10 it is -35. A sumsort of 0 places it
            // ahead of every detail row.
            TypedDataSets.AccAnalData.gattanalysisRow sumrow = _gattanal.NewgattanalysisRow();

            // load grid with tax type ...
            sumrow.ctaxtype = "Super GATT";

            //load grid with gatt method description ...
            sumrow.gattmthdsc = "Do Not Retain Character (Old)";

            //load grid with defint...
            sumrow.defint = totalbenefit2;

            //load grid with overint...
            sumrow.overint = totalbenefit3;

            //load grid with total results...
            sumrow.totalres = tinterest2;

            //load grid with benefit...
            sumrow.benefit = tinterest3;

            // load grid with selected run date ...
            sumrow.runtodate = DataUtil.IntDateToDateTime(_runTo);

            // load sumsort ... default value of zero, 1 = detail, 0 = summary
            sumrow.sumsort = 0;

            // create totalling label...
            sumrow.cumben1 = totalbenefit2;

            //load grid with total results...
            sumrow.cumben2 = totalbenefit2 + totalbenefit3;

            _gattanal.AddgattanalysisRow(sumrow);

            // accept this loads in memory...
            _gattanal.AcceptChanges();

            #region...
            // setup print out...
            TypedDataSets.AccAnalData.gattanalysisDataTable tmpgattanal = new TypedDataSets.AccAnalData.gattanalysisDataTable();

            // sort it!
            tmpgattanal.Merge(new DataView(_gattanal, "", "sumsort,tid,taxtype,dmoddate,gattmeth", DataViewRowState.CurrentRows).ToTable());

            // for report check, if sort exists, or clean up the dates...
            tmpgattanal.Columns.Add("RptLink", typeof(Int32));
            // The sort above puts the summary row first, then each module's rows grouped by tid,
            // taxtype and date, with methods in order 1 to 3. RptLink is added after the merge, so
            // only this print copy has it, and every row gets 1.
            foreach (TypedDataSets.AccAnalData.gattanalysisRow trow in tmpgattanal)
            {

                trow["RptLink"] = 1;
                // Dates equal to DateTime.MinValue are nulled so the report shows them blank. The
                // summary row never sets dmoddate.
                if (!trow.IsdmoddateNull())
                {
                    if (trow.dmoddate == DateTime.MinValue)
                    {
                        trow.SetdmoddateNull();
                    }
                }
                if (!trow.IsruntodateNull())
                {
                    if (trow.runtodate == DateTime.MinValue)
                    {
                        trow.SetruntodateNull();
                    }
                }
            }
            // 5. name the table with a number for relation join...
            tmpgattanal.TableName = "1";
            //load grid and exit...
            tmpgattanal.AcceptChanges();

            #region report...
            // in memory setting...
            SetReportRun setrr = new SetReportRun(_IC.MainFrm);

            // product release string setting...
            setrr.ReleaseString = _ind.ExecutingAssemblyVersion;

            // populate Header table...
            setrr.GetHdrTable();

            // set local grid...
            setrr.dtDet = tmpgattanal;

            // some info is local...
            setrr.ReportTitle = "GATT Method Analysis Report";

            // ServiceProvider 0 selects the dmi layout. Both files are looked up under _ind.Root.
            setrr.ReportFileName = _ind.Root + (_IC.AccountAnalysis.ServiceProvider == 0
                                                ? @"\gatt_analysis_dmi.rpt"
                                                : @"\gatt_analysis.rpt");

            // output radio panel...
            setrr.ReportOutPanel = _pnlOpt;

            // Throws if FileInfo holds no rows.
            setrr.HDR1 = _IC.DMIGeneral.FileInfo[0].ClientName;

            setrr.HDR2 = "GATT Method Analysis Report";

            setrr.HDR3 = "(Computed Through " + DataUtil.IntDateToDateTime(_runTo).ToShortDateString();

            // run tracking setting...
            setrr.SetCopyRight = ReportingUtils.ReportCopyright.General;

            // report on grid...and run thru interest naught...
            setrr.RunReport();

            // been placed out of 'using' scope...and is called independantly...
            setrr.Dispose();
            #endregion
            return true;
            #endregion
        }
        #endregion public booleans...
    }
}
