/*
 * Builds a netting source report for the current file: it makes sure the Moves9 computation
 * results are loaded, pairs each module in a move with the other module of that move, and records
 * benefit amounts for listed transaction codes in a keyed source table. Report rows, one per
 * module IDNo, then get an "X" in one of six columns r1 to r6 according to the total benefit
 * amount that touches that IDNo. RunReport does all of this in one call and hands the finished
 * table to SetReportRun, using pnlOpt as the output panel, so pnlOpt should be set before
 * RunReport runs.
 */
using System;
using System.Linq;
using System.Reflection; 
using System.Data;
using System.Windows.Forms;
using TypedDataSets;

namespace InterestNet
{
    public class NettingSrouceReport : IDisposable
    {
        bool disposed = false;
        InterestNetSingleton.IntNetAppObj _ind;
        IntNetCtrls _IC;
        System.Windows.Forms.Panel _pnlOpt;
        /// <summary>
        /// Source rows keyed by module, other module and move number; replaced with a new empty
        /// table on every RunReport call.
        /// </summary>
        TypedDataSets.NetLicData.NetSourceDataTable _netSource;
        /// <summary>
        /// One row per module IDNo with a module count and six range columns; replaced on every run
        /// and given an extra RptLink column near the end.
        /// </summary>
        TypedDataSets.NetLicData.NetSrcRptDataTable _report; 

        public NettingSrouceReport(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only records that disposal has happened; no resources are released, and the flag makes
        /// repeated calls from Dispose or the finalizer do nothing further.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Note disposing has been done.
                disposed = true;
            }
        }

        
        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method 
        // does not get called.
        ~NettingSrouceReport()      
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        #endregion

        public System.Windows.Forms.Panel pnlOpt
        {
            get { return _pnlOpt; }
            set { _pnlOpt = value; }
        }

        public void RunReport()
        {

            // run computations as is done in CompsOut
            if (_IC.RunCompsOut.Moves9.Rows.Count == 0)
            {
                using (ComputationCSharpToC compC = new ComputationCSharpToC())
                {

                    // Moves9 is filled by parsing the primary computation output only when it is
                    // empty, so results already loaded are reused; the returned count is not used.
                    int l_Counter = compC.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "Moves9Out");
                }
            }

            // Checked again after the parse attempt, because the primary output may yield no
            // Moves9 rows.
            if (_IC.RunCompsOut.Moves9.Count <= 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "This report cannot be run becuase there are no Netting Results currently available.", "Cannot Run Report");
                return;

            }

            _netSource = new TypedDataSets.NetLicData.NetSourceDataTable();
            _report = new TypedDataSets.NetLicData.NetSrcRptDataTable();

            // Module rows are paired with this file's NetMods rows on ModNo and grouped by IDNo;
            // rpt counts the pairs, so a ModNo listed twice in NetMods counts twice. r1 to r6
            // start as a single space and one of them is overwritten with "X" below.
            var ModCnts =
                (from mdrow in _IC.DMIModule.Module
                 from nmrow in _ind.INLocalRW.NetMods
                 where (mdrow.ModNo == nmrow.ModNo && nmrow.Identifier == _IC.CurrentFileID)
                 group mdrow by mdrow.IDNo
                     into grp
                     select new
                     {
                         grp,
                         modcnt = grp.Count()
                     }
                   
                 into a
                 select new
                 {
                     id_no = a.grp.Key,
                     rpt = a.modcnt,
                     r1 = " ",
                     r2 = " ",
                     r3 = " ",
                     r4 = " ",
                     r5 = " ",
                     r6 = " "
                 }

             );

            using (LinqHelper lh = new LinqHelper())
            {
                this._report.Merge(lh.LINQToDataTable(ModCnts));
            }

            //Create mod table... that has a unique list of the mods in the field of the input files
            var CurMods = (from a in _ind.INLocalRW.NetMods where (a.Identifier == _IC.CurrentFileID )
                           select new { ModNo = a.ModNo }).Distinct();

            // Lowest and highest ModNo per move; the query is deferred, so it is evaluated again
            // each time it is read inside the loop.
            var modcheck = (from mrow in _IC.RunCompsOut.Moves9
                            group mrow by mrow.MoveNo into grp
                            let minMod = grp.Min(g => g.ModNo)
                            let maxMod = grp.Max(g => g.ModNo)

                            select new
                            {
                                moveNo = grp.Key,
                                minMod,
                                maxMod
                            }
                );

            foreach (var mod in CurMods)
            {
                TypedDataSets.RunCompsOut.Moves9Row[] dr = _IC.RunCompsOut.Moves9.Select("ModNo=" + mod.ModNo.ToString()).Cast<TypedDataSets.RunCompsOut.Moves9Row>().ToArray();
                for (int i = 0; i < dr.Length; i++)
                {
                    // Picks the module at the other end of the move. Example: move 7 holds mods 3
                    // and 9; for mod 3, 3 equals minMod so xmod is 9; for mod 9, xmod is 3. A move
                    // with one module gives xmod equal to that module, and with three or more,
                    // every module but the lowest pairs with the lowest.
                    var moves = (from mrow in modcheck
                                 where mrow.moveNo == dr[i].MoveNo
                                 select new { xmod = mod.ModNo != mrow.minMod ? mrow.minMod : mrow.maxMod });

                    string frommod = _IC.DMIModule.Module.FindByModNo(mod.ModNo).IDNo;
                    // ElementAt(0) always finds a row, because dr[i] came from Moves9 and so its
                    // move appears in modcheck.
                    string tomod = _IC.DMIModule.Module.FindByModNo(moves.ElementAt(0).xmod).IDNo;

                    // Only the first Moves9 row for a given module, other module and move is kept;
                    // later rows for the same key are skipped even when their TranCD differs.
                    if (_netSource.FindByModNoxrefmodmoveno(mod.ModNo, moves.ElementAt(0).xmod, dr[i].MoveNo) == null)
                    {
                        // The first two code lists pass 1 and 0 as the fifth and sixth arguments,
                        // the last two pass 0 and 1; codes in no list add no row. BenAmt is stored
                        // unchanged in every case.
                        if (InList(dr[i].TranCD, new int[]{1500 , 1501,
                                1510 , 1511 ,
                                1520,    1521, 
                                1530, 1531, 
                                1560,
                                1590, 1591,
                                1600, 1601, 1610, 1611 , 1620 , 1621 , 1630, 1631,
                                1640, 1641, 1650, 1651 , 1660 , 1661 , 1670, 1671,
                                1680 , 1681}))
                        {
                            _netSource.AddNetSourceRow(mod.ModNo, moves.ElementAt(0).xmod, frommod, tomod, 1, 0, dr[i].BenAmt, dr[i].MoveNo);
                        }
                        else if (InList(dr[i].TranCD, new int[]{1540 , 1541, 
                                1550 , 1551,
                                1570, 
                                1580, 1581,
                                1705}))
                        {
                            _netSource.AddNetSourceRow(mod.ModNo, moves.ElementAt(0).xmod, frommod, tomod, 1, 0, dr[i].BenAmt, dr[i].MoveNo);
                        }
                        else if (InList(dr[i].TranCD, new int[]{1545 , 
                                1555 ,
                                1565, 1700                                
                                }))
                        {
                            _netSource.AddNetSourceRow(mod.ModNo, moves.ElementAt(0).xmod, frommod, tomod, 0, 1, dr[i].BenAmt, dr[i].MoveNo);
                        }

                        else if (InList(dr[i].TranCD, new int[]{ 1505 , 1515, 1525, 1535, 1575}))
                        {
                            _netSource.AddNetSourceRow(mod.ModNo, moves.ElementAt(0).xmod, frommod, tomod, 0, 1, dr[i].BenAmt, dr[i].MoveNo);
                        } 
                    }
                }
            }
            _netSource.AcceptChanges();

            foreach (var dr in _report)
            {
                //group  the result for the report by sum of ben_amt
                double a = (from nsrow in _netSource
                             where nsrow.tin == dr.id_no || nsrow.xreftin == dr.id_no
                             select new
                             {
                                 ben_amt = nsrow.ben_amt
                             }).Sum(g => g.ben_amt);

                // Ranges are tested in order, so if Between includes its bounds a shared boundary
                // such as exactly 2000 lands in the lower column. Example: a sum of 7500 fails the
                // first two tests and marks r3; 60000 reaches the last test and marks r6.
                if (DataUtil.Between(a, 0d, 2000d))
                {
                    dr.r1 = "X";
                }
                else if (DataUtil.Between(a, 2000d, 5000d))
                {
                    dr.r2 = "X";
                }
                else if (DataUtil.Between(a, 5000d, 10000d))
                {
                    dr.r3 = "X";
                }
                else if (DataUtil.Between(a, 10000d, 25000d))
                {
                    dr.r4 = "X";
                }
                else if (DataUtil.Between(a, 25000d, 50000d))
                {
                    dr.r5 = "X";
                }
                else if (a > 50000)
                {
                    dr.r6 = "X";
                }
            }
            _report.AcceptChanges();


            // add rptLink column
            _report.Columns.Add("RptLink", typeof(int));

            foreach (TypedDataSets.NetLicData.NetSrcRptRow dr in this._report)
            {
                dr["RptLink"] = 1;
            }
            _report.TableName = "1";



            SetReportRun rpt = new SetReportRun(_IC.MainFrm);
            rpt.ReleaseString = _ind.ExecutingAssemblyVersion;
            rpt.GetHdrTable();
            rpt.dtDet = _report;

            rpt.ReportTitle = "Netting Test Report";
            rpt.ReportFileName = _ind.Root + "\\rpt_nettest.rpt";
            rpt.ReportOutPanel = this._pnlOpt;

            rpt.HDR1 = "Netting Test Report";
            rpt.HDR2 = _IC.DMIGeneral.FileInfo[0].ClientName;
            rpt.HDR3 = "";
            rpt.SetCopyRight = ReportingUtils.ReportCopyright.daatscc;
            rpt.RunReport();
            rpt.Dispose();

        }
        /// <summary>
        /// Linear search of the given code array.
        /// </summary>
        bool InList(int item, int[] list)
        {
            return (list.Contains(item));
        }
    }
}
