/*
 * Builds report tables from the module rows in IntNetCtrls.DMIModule: one class for module
 * comments and one for transcript status. Each class keeps the IntNetCtrls passed to its
 * constructor and reads lookup tables from the IntNetAppObj singleton. Callers run PrepartData,
 * which calls LoadReportTable, and then read RptDet. LoadReportTable projects module rows into
 * masked IDs and names, year/month text and descriptions, then merges them into a typed TransData
 * table through LinqHelper and names it "1". When DMIModule.Module has no rows, a message box is
 * shown on the main form and PrepartData returns false.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DMICustomMessageBox;
using TypedDataSets;
using System.Linq.Expressions;
using InterestNetSingleton;

namespace InterestNet
{
    /// <summary>
    /// Builds the module comments report: one row per module with its status text plus the external
    /// and internal comments found in ModComm.
    /// </summary>
    class PrepModuleComments:IDisposable
    {
        // Flag: Has Dispose already been called?
        bool disposed;

        /// <summary>
        /// _ind supplies the static lookup tables and TxnSOLDesc; _IC supplies the module data and
        /// the main form used as the message box owner.
        /// </summary>
        IntNetAppObj _ind;
        IntNetCtrls _IC;

        /// <summary>
        /// _report is rebuilt on each LoadReportTable call; _rptDet receives it, or null, when
        /// PrepartData runs.
        /// </summary>
        TransData.ModuleCommentsDataTable _report;
        DataTable _rptDet;

        #region start disposal pattern

        /// <summary>
        /// Only stores references; no data is read until PrepartData runs.
        /// </summary>
        public PrepModuleComments(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = IntNetAppObj.Instance;
        }
        
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }
        // C# destructor syntax for finalization code.
        ~PrepModuleComments()
        {
            // Pass false as the param.
            Dispose(false);
        }

        // If disposing equals true, dispose all managed 
        // and unmanaged resources.
        private void Dispose(Boolean disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                
                disposed = true;
            }
        }
        #endregion
        #region public methods
        /// <summary>
        /// Must run before RptDet is read; false means LoadReportTable returned null after already
        /// showing the user a message.
        /// </summary>
        public Boolean PrepartData() 
        {
            
            _rptDet = LoadReportTable();
            
            if (_rptDet == null)
            {
                return false;
            }
            else 
            {
                return true;
            }    
        }

        /// <summary>
        /// Null until PrepartData has run and found data.
        /// </summary>
        public DataTable RptDet 
        { 
            get{ return _rptDet;}
        }
        #endregion

        #region private methods
        private DataTable LoadReportTable()
        {
            // Deferred query over every Module row. Each IDNo needs a TIN row, each TaxType a
            // TaxType row and each JurCD a JurisDef row, because the found row's field is read
            // directly. TypeDesc adds ModDesc only when it is not empty: sDesc "A" with ModDesc
            // "B" gives "A - B". yrmon pads the month to two digits, so month 4 becomes "/04",
            // which keeps text ordering on yrmon in month order within a year.
            var ModuleHeaders = _IC.DMIModule.Module.Select(mhrow => new {
                                                                            mhrow.ModNo,
                                                                            IDNo = DataUtil.MaskTin(mhrow.IDNo),
                                                                            taxpayer = DataUtil.MaskTPName(_IC.DMIModule.TIN.FindByIDNo(mhrow.IDNo).TPName),
                                                                            yrmon = mhrow.TaxYear.ToString() + "/" + mhrow.TaxMonth.ToString().PadLeft(2, '0'),
                                                                            TypeDesc = _ind.StaticINData.TaxType.FindByTaxType(mhrow.TaxType).sDesc + (mhrow.ModDesc.Length > 0 ? " - " + mhrow.ModDesc : ""),
                                                                            JurAbbr = _ind.JurInt.JurisDef.FindByJurCD(mhrow.JurCD).Abbr
                                                                        });

            // Count() runs the whole projection, with all its lookups, once; the merge below runs
            // it again.
            if (ModuleHeaders.Count() > 0)
            {
                // Pairs each header with every Module row and keeps only pairs with the same
                // ModNo, so each header picks up its module's TaxType, ModStatus and TxnSOL. The
                // sort uses the masked IDNo and the padded yrmon text.
                var GroupQueryMStatus = ModuleHeaders
                                                           .SelectMany(mhrow => _IC.DMIModule.Module, (mhrow, mdrow) => new { mhrow, mdrow })
                                                           .Where(a => a.mhrow.ModNo == a.mdrow.ModNo)
                                                           .OrderBy(a => a.mhrow.IDNo)
                                                           .ThenBy(a => a.mdrow.TaxType)
                                                           .ThenBy(a => a.mhrow.yrmon)
                                                           .Select(a => new
                                                               {
                                                                   c = 1,
                                                                   a.mhrow.ModNo,
                                                                   a.mhrow.IDNo, 
                                                                   a.mhrow.taxpayer, 
                                                                   a.mhrow.yrmon,
                                                                   a.mhrow.TypeDesc, 
                                                                   a.mhrow.JurAbbr, 
                                                                   a.mdrow.ModStatus, 
                                                                   MStatus = (a.mdrow.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(a.mdrow.ModStatus).StatDesc),
                                                                   cmemo = string.Empty,
                                                                   cintmemo = string.Empty
                                            });

                _report = new TransData.ModuleCommentsDataTable();
                using (LinqHelper Helper = new LinqHelper())
                {
                    // Merge puts each anonymous property into the column of the same name, so
                    // renaming a property changes where its value lands.
                    _report.Merge(Helper.LINQToDataTable(GroupQueryMStatus));
                }
                // Marks the merged rows unchanged before the memo columns are written below.
                _report.AcceptChanges();

                foreach(TransData.ModuleCommentsRow row in _report)
                {
                    // Modules without a ModComm row keep the empty memo values from the
                    // projection.
                    if (_IC.DMIModule.ModComm.FindByModNo(row.ModNo) != null)
                    {
                        row.cmemo = _IC.DMIModule.ModComm.FindByModNo(row.ModNo).ExternalComm;
                        row.cintmemo = _IC.DMIModule.ModComm.FindByModNo(row.ModNo).InternalComm;
                    }
                }

                _report.TableName = "1";

                // Even with no rows, the table is still returned after the message, so PrepartData
                // returns true in this case.
                if (_report.Rows.Count == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "There is no data available for the selected report.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    
                }
                return _report;

            }
            else
            {
                // An empty Module table gives null, which PrepartData turns into false.
                DialogResult Result = DMIMessageBox.Show(_IC.MainFrm, "Please choose a module from the lower listbox before attempting to view this report."
                                                , "Missing Module Selection", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }  
        }
        #endregion
    }

    /// <summary>
    /// Builds the transcript status report from every module row, with rows whose JurCD is 1 placed
    /// ahead of all other rows.
    /// </summary>
    class PrepTranscriptStatus : IDisposable
    {
        private bool disposed;

        private IntNetAppObj _ind;
        private IntNetCtrls _IC;

        private TransData.TxnStatusRptDataTable _report;
        private DataTable _rptDet;
        #region start disposal pattern

        /// <summary>
        /// Only stores references; nothing is read until PrepartData runs.
        /// </summary>
        public PrepTranscriptStatus(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = IntNetAppObj.Instance;
        }
        
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }
        // C# destructor syntax for finalization code.
        ~PrepTranscriptStatus()
        {
            // Pass false as the param.
            Dispose(false);
        }

        // If disposing equals true, dispose all managed 
        // and unmanaged resources.
        private void Dispose(Boolean disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                
                disposed = true;
            }
        }
        #endregion
        #region public methods
        /// <summary>
        /// Must run before RptDet is read; false means no module rows were found and the user has
        /// already been told.
        /// </summary>
        public Boolean PrepartData() 
        {
            
            _rptDet = LoadReportTable();
            
            if (_rptDet == null)
            {
                return false;
            }
            else 
            {
                return true;
            }    
        }

        /// <summary>
        /// Null until PrepartData has run and found data.
        /// </summary>
        public DataTable RptDet 
        { 
            get{ return _rptDet;}
        }
        #endregion

        #region private methods
        private DataTable LoadReportTable()
        {
            // A new table on each call, so repeated PrepartData calls do not accumulate rows.
            _report = new TransData.TxnStatusRptDataTable();

            // Takes only rows with JurCD equal to 1 and sorts them numerically by raw IDNo,
            // TaxType, TaxYear and TaxMonth before masking. The taxpayer text joins the masked ID
            // and masked name with " - ". The TaxType, TaxYear, TaxMonth and lookup rules are the
            // same as in the module comments report.
            var GroupQStateNYOnly =
                                _IC.DMIModule.Module.Where(mdrow => (mdrow.JurCD == 1))
                                        .OrderBy(mdrow => mdrow.IDNo)
                                        .ThenBy(mdrow => mdrow.TaxType)
                                        .ThenBy(mdrow => mdrow.TaxYear)
                                        .ThenBy(mdrow => mdrow.TaxMonth)
                                        .Select(mdrow => new {
                                            c = 1,
                                            mdrow.ModNo, 
                                            IDNo = DataUtil.MaskTin(mdrow.IDNo),
                                            taxpayer = DataUtil.MaskTin(mdrow.IDNo) + " - " + DataUtil.MaskTPName(_IC.DMIModule.TIN.FindByIDNo(mdrow.IDNo).TPName),
                                            yrmon = mdrow.TaxYear.ToString() + "/" + mdrow.TaxMonth.ToString().PadLeft(2,'0'),
                                            mdrow.TaxType, 
                                            TypeDesc = _ind.StaticINData.TaxType.FindByTaxType(mdrow.TaxType).sDesc + (mdrow.ModDesc.Length > 0 ? " - " + mdrow.ModDesc : ""), 
                                            mdrow.ModStatus, 
                                            MStatus = (mdrow.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(mdrow.ModStatus).StatDesc), 
                                            jurabbr = _ind.JurInt.JurisDef.FindByJurCD(mdrow.JurCD).Abbr
                                        });

            if (GroupQStateNYOnly.Count() > 0)
            {
                // Merged first, so these rows come before the rows with any other JurCD in the
                // finished table.
                using (LinqHelper Helper = new LinqHelper())
                {
                    _report.Merge(Helper.LINQToDataTable(GroupQStateNYOnly));
                }
            }

            // Uses the same projection as above for the remaining JurCD values. Together, the two
            // queries cover every Module row exactly once.
            var GroupQAllOtherStates = 
                                _IC.DMIModule.Module.Where(mdrow => (mdrow.JurCD != 1))
                                        .OrderBy(mdrow => mdrow.IDNo)
                                        .ThenBy(mdrow => mdrow.TaxType)
                                        .ThenBy(mdrow => mdrow.TaxYear)
                                        .ThenBy(mdrow => mdrow.TaxMonth)
                                        .Select(mdrow => new {
                                            c = 1,
                                            mdrow.ModNo, 
                                            IDNo = DataUtil.MaskTin(mdrow.IDNo),
                                            taxpayer = DataUtil.MaskTin(mdrow.IDNo) + " - " + DataUtil.MaskTPName(_IC.DMIModule.TIN.FindByIDNo(mdrow.IDNo).TPName),
                                            yrmon = mdrow.TaxYear.ToString() + "/" + mdrow.TaxMonth.ToString().PadLeft(2,'0'),
                                            mdrow.TaxType, 
                                            TypeDesc = _ind.StaticINData.TaxType.FindByTaxType(mdrow.TaxType).sDesc + (mdrow.ModDesc.Length > 0 ? " - " + mdrow.ModDesc : ""), 
                                            mdrow.ModStatus, 
                                            MStatus = (mdrow.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(mdrow.ModStatus).StatDesc), 
                                            jurabbr = _ind.JurInt.JurisDef.FindByJurCD(mdrow.JurCD).Abbr
                                        });

            // Skipping the merge for an empty group leaves _report unchanged; each Count() runs
            // that query's lookups, and the merge runs them again.
            if (GroupQAllOtherStates.Count() > 0)
            { 
                using (LinqHelper Helper=new LinqHelper())
                {
                    _report.Merge(Helper.LINQToDataTable(GroupQAllOtherStates));
                } 
            }

            // Both groups were empty, so null is returned and PrepartData reports false.
            if (_report.Count == 0)
            {
                DMIMessageBox.Show(_IC.MainFrm,"There is no data available for the selected report.","No Data",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                return null;
            }
            // Both report classes give their returned table the name "1".
            _report.TableName = "1";

            return _report;    
        }
        #endregion
    }
}
