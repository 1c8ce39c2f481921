/*
 * Builds the DataTables that report code reads through each class's dtDet property. PrepFacts
 * copies the fact rows of the run output chosen by NettingOn and ConsolidateOn, keeps those whose
 * RunSet equals ModNo, and stacks up to three blocks of them, tagged by RPT, into one table; Lcu,
 * Gatt and JurCD decide which blocks beyond the first are added. prep_ftdDesgLtrRpt copies the
 * single designation-letter row for the current module and penalty number and adds converted
 * dates, the TIN and a tax-period line. In both classes the inputs must be in place before the
 * prepare method is called, and a false result means dtDet is null.
 */
using System;
using System.Data;
using System.Linq;
using TypedDataSets;
using DMICustomMessageBox;

namespace InterestNet
{
    /// <summary>
    /// Set the flag and number properties, call PrepartData, then read dtDet; the properties are
    /// only read while PrepartData runs, so changing them afterwards has no effect until it is
    /// called again.
    /// </summary>
    public class PrepFacts : IDisposable
    {
        /// <summary>
        /// Only records that Dispose ran; neither Dispose path releases anything.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// True adds the RPT 2 block in LoadReportTable and makes that block's Rate1 come from
        /// Rate2 instead of the fixed 99.999999 value.
        /// </summary>
        private bool _lcu = false;
        /// <summary>
        /// True also adds the RPT 2 block and makes that block's Rate3 come from Rate4 instead of
        /// the fixed 99.999999 value.
        /// </summary>
        private bool _gatt = false;
        /// <summary>
        /// Compared with each fact row's RunSet; rows of any other run set are left out of every
        /// block.
        /// </summary>
        private int _modNo = 0;
        /// <summary>
        /// Only the value 1 adds the RPT 3 block.
        /// </summary>
        private int _jurCD = 0;
        private IntNetCtrls _IC;
        private DataTable _rptDet = null;
        /// <summary>
        /// With netting off the plain TRFact table is used whatever ConsolidateOn says; TRFact10 is
        /// used only when both flags are true.
        /// </summary>
        private bool _nettingOn;
        private bool _consolidateOn;

        public PrepFacts(IntNetCtrls IC)
        {
            _IC = IC;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Indicate that the instance has been disposed.
                disposed = true;
            }
        }

        ~PrepFacts()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        public bool Lcu
        {
            get { return _lcu; }
            set { _lcu = value; }
        }

        public bool Gatt
        {
            get { return _gatt; }
            set { _gatt = value; }
        }

        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }

        public int JurCD
        {
            get { return _jurCD; }
            set { _jurCD = value; }
        }
        public bool NettingOn
        {
            get { return _nettingOn; }
            set { _nettingOn = value; }
        }

        public bool ConsolidateOn
        {
            get { return _consolidateOn; }
            set { _consolidateOn = value; }
        }

        /// <summary>
        /// Null until PrepartData succeeds, and null again after a run that found no rows.
        /// </summary>
        public DataTable dtDet
        {
            get { return _rptDet; }
        }
        /// <summary>
        /// Returns false only when LoadReportTable found no matching rows, and by then the user has
        /// already seen the no-data message box.
        /// </summary>
        public bool PrepartData()
        {
            _rptDet = LoadReportTable();
            if (_rptDet == null)
            {
                return false;
            }
            return true;
        }

        private DataTable LoadReportTable()
        {
            // Starts from an empty typed table and merges the chosen run output into it, so the
            // queries below read this table rather than _IC's.
            RunCompsOut.TRFactDataTable dtf = new RunCompsOut.TRFactDataTable();
            if (_nettingOn == false)
            {
                dtf.Merge(_IC.RunCompsOut.TRFact);
            }
            else
            {
                //  Consolidate is turned off when netting is off
                if (_consolidateOn == false)
                {
                    dtf.Merge(_IC.RunCompsOut.TRFact);
                }
                else
                {
                    dtf.Merge(_IC.RunCompsOut.TRFact10);
                }
            }                
            using (DataTable dt = new DataTable())
            {
                {
                    // SN is false when a row's TestCD is 1, 3 or 11 and true for any other code:
                    // TestCD 3 gives 0 and so false, TestCD 5 gives 1 and so true.
                    int[] testcodelist = new int[] { 1, 3, 11 };

                    // Block RPT 1 takes rates and factors 3 and 1 as they are, ordered by FromDT,
                    // with the integer From and To dates converted to DateTime.
                    var tran0 = from tr0 in dtf.Where(factrow => factrow.RunSet == _modNo)
                                orderby tr0.FromDT
                                select new
                                {
                                    RI = 1,
                                    RPT = 1,
                                    tr0.EstCD,
                                    FromDT = DataUtil.IntDateToDateTime(tr0.FromDT),
                                    ToDT = DataUtil.IntDateToDateTime(tr0.ToDT),
                                    tr0.NoDays,
                                    tr0.BreakYN,
                                    tr0.Rate3,
                                    tr0.Fact3,
                                    tr0.CumFact3,
                                    tr0.Rate1,
                                    tr0.Fact1,
                                    tr0.CumFact1,
                                    SN = (testcodelist.Contains(tr0.TestCD) ? 0 : 1) != 0
                                };
                    var q0 = tran0.AsEnumerable();
                    using (LinqHelper ht = new LinqHelper())
                    {
                        // Every block uses the same anonymous property names, so each merge puts
                        // its rows into the same columns of dt instead of adding new ones.
                        dt.Merge(ht.LINQToDataTable(q0));
                    }

                    // Block RPT 2 moves columns 4 and 2 into the Rate3/Fact3/CumFact3 and
                    // Rate1/Fact1/CumFact1 slots. Example: Lcu true and Gatt false gives Rate1
                    // from Rate2 but Rate3 fixed at 99.999999, while Fact3 and CumFact3 still come
                    // from Fact4 and CumFact4.
                    if ( _lcu == true || _gatt == true)    { 
                        var tran1 = from tr0 in dtf.Where(factrow => factrow.RunSet == _modNo)
                            orderby tr0.FromDT
                            select new
                            {
                                RI = 1,
                                RPT = 2,
                                tr0.EstCD,
                                FromDT = DataUtil.IntDateToDateTime(tr0.FromDT),
                                ToDT = DataUtil.IntDateToDateTime(tr0.ToDT),
                                tr0.NoDays,
                                tr0.BreakYN,
                                Rate3 = _gatt == true ?  tr0.Rate4 : 99.999999,
                                Fact3 = tr0.Fact4,
                                CumFact3 = tr0.CumFact4,
                                Rate1 = _lcu == true ? tr0.Rate2 : 99.999999,
                                Fact1 = tr0.Fact2,
                                CumFact1 = tr0.CumFact2,
                                SN = (testcodelist.Contains(tr0.TestCD) ? 0 : 1) != 0 
                            };
                        var q1 = tran1.AsEnumerable();
                        using (LinqHelper ht = new LinqHelper())
                        {
                            dt.Merge(ht.LINQToDataTable(q1));
                        }
                    }
                    
                    // Block RPT 3 moves columns 5 and 6 into the same slots; it does not depend on
                    // the RPT 2 block, so with Lcu, Gatt and JurCD 1 all set the table holds three
                    // rows for each matching fact row, one per RPT value.
                    if (_jurCD == 1)
                    {                    
                         var tran2 = from tr0 in dtf.Where(factrow => factrow.RunSet == _modNo)
                            orderby tr0.FromDT
                            select new
                            {
                                RI = 1,
                                RPT = 3,
                                tr0.EstCD,
                                FromDT = DataUtil.IntDateToDateTime(tr0.FromDT),
                                ToDT = DataUtil.IntDateToDateTime(tr0.ToDT),
                                tr0.NoDays,
                                tr0.BreakYN,
                                Rate3 = tr0.Rate5,
                                Fact3 = tr0.Fact5,
                                CumFact3= tr0.CumFact5,
                                Rate1 = tr0.Rate6,
                                Fact1 = tr0.Fact6,
                                CumFact1 = tr0.CumFact6,
                                SN = (testcodelist.Contains(tr0.TestCD) ? 0 : 1) != 0 
                            };
                        var q2 = tran2.AsEnumerable();
                        using (LinqHelper ht = new LinqHelper())
                        {
                            dt.Merge(ht.LINQToDataTable(q2));
                        }
                    }
                }

                // Zero rows means no fact row had RunSet equal to ModNo; the message is shown here
                // and null returned so PrepartData reports failure.
                if (dt.Rows.Count == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "There is no data available for the selected report.", "No Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return null;
                }
                dt.TableName = "1";
                return dt;
            }
        }
    }

    /// <summary>
    /// Call PrepareData, then read dtDet, which holds one row when a letter exists for the ModNo
    /// and PenaltyNo currently in FTDPenaltyGeneralCtrl.
    /// </summary>
    internal class prep_ftdDesgLtrRpt : IDisposable
    {
        private bool disposed = false;
        private IntNetCtrls _IC;
        private DataTable _rptDet = null;
        private InterestNetSingleton.IntNetAppObj _ind;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Indicate that the instance has been disposed.
                disposed = true;
            }
        }

        ~prep_ftdDesgLtrRpt()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        public DataTable dtDet
        {
            get { return _rptDet; }
        }

        public prep_ftdDesgLtrRpt(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        public bool PrepareData()
        {
            CreateRptTable();
            if (_rptDet == null) { return false; }
            return true;
        }

        private void CreateRptTable()
        {
            // Clone copies only the structure, so the table starts empty with the letter table's
            // columns.
            _rptDet = _IC.DMIPenFTD.PenFTDDesgLetter.Clone();
            dsPenFTD.PenFTDDesgLetterRow dr = _IC.DMIPenFTD.PenFTDDesgLetter.FindByModNoPenNo(_IC.FTDPenaltyGeneralCtrl.ModNo, _IC.FTDPenaltyGeneralCtrl.PenaltyNo);
            // No letter for this module and penalty pair leaves dtDet null, which PrepareData
            // turns into false.
            if (dr == null) { _rptDet = null; return; }
            _rptDet.ImportRow(dr);
            // The extra columns are added after the import, so the imported row holds DBNull in
            // each of them until filled below.
            _rptDet.Columns.Add("LetDateTime", typeof(DateTime));
            _rptDet.Columns.Add("NotDateTime", typeof(DateTime));
            _rptDet.Columns.Add("TIN", typeof(String));
            _rptDet.Columns.Add("ModInfo", typeof(String));
            // LetterDT and NoticeDT must hold integers, not DBNull, for these casts; a value of
            // zero or less leaves the matching DateTime column as DBNull.
            if ((int)_rptDet.Rows[0]["LetterDT"] > 0)
            {
                _rptDet.Rows[0]["LetDateTime"] = DataUtil.IntDateToDateTime((int)_rptDet.Rows[0]["LetterDT"]);
            }
            if ((int)_rptDet.Rows[0]["NoticeDT"] > 0)
            {
                _rptDet.Rows[0]["NotDateTime"] = DataUtil.IntDateToDateTime((int)_rptDet.Rows[0]["NoticeDT"]);
            }
            _rptDet.Rows[0]["TIN"] = _IC.FTDPenaltyGeneralCtrl.TIN;
            // This default stays when the module or its tax type cannot be found.
            _rptDet.Rows[0]["ModInfo"] = "Tax Period:  Unknown";
            dsModule.ModuleRow mr = _IC.DMIModule.Module.FindByModNo(_IC.FTDPenaltyGeneralCtrl.ModNo);
            if (mr != null)
            {

                TypedDataSets.StaticINData.TaxTypeRow trt = _ind.StaticINData.TaxType.FindByTaxType(mr.TaxType);
                if (trt != null)
                {
                    // The month is padded to two digits, so TaxMonth 3 prints as 03 after the year
                    // and a slash.
                    _rptDet.Rows[0]["ModInfo"] = "Tax Period:  " + trt.sDesc + "  " + mr.TaxYear.ToString() + "/" + mr.TaxMonth.ToString().PadLeft(2, '0');
                }
            }
            _rptDet.TableName = "1";
            // Marks the imported and edited row as unchanged.
            _rptDet.AcceptChanges();
        }
    }
}
