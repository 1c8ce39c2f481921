/*
 * Finds transcript transactions that appear to offset each other across modules and groups them
 * into cross-reference research rows. The caller assigns the transcript table through SortedTrans
 * before calling GetXRefResearch. That method walks every row that has cross-reference data and a
 * listed transaction code, and looks for rows in other modules with the paired opposite code and
 * an amount that cancels it. Any row that DMIProc flags with a transaction type, duplicate or date
 * value is left out on either side. Each row with at least one match yields a numbered group in a
 * freshly created XRefResearch table.
 */
#region Using Directives

using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using TypedDataSets;
using System.Security.AccessControl;
using System.Security.Principal;

#endregion

namespace InterestNet 
{
    public sealed class XrefResearch : IDisposable
	{		
		// Flag: Has Dispose already been called? 
		bool disposed = false;

		IntNetCtrls _IC;
		InterestNetSingleton.IntNetAppObj _ind;

		AccAnalData.XRefResearchDataTable _xrefs;
		dsModule.TranscriptDataTable _txns;
		/// <summary>
		/// Last group number handed out; it is never reset, so a second GetXRefResearch call on the
		/// same instance continues numbering where the first stopped.
		/// </summary>
		int _xrefNo;

        public XrefResearch(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;            
        }

        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in 
            // Dispose(bool disposing) below.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the flag; the class holds nothing to release.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        ~XrefResearch() 
		{           
			Dispose(false);
		}

		/// <summary>
		/// Must be set before GetXRefResearch, since the loop there enumerates this table directly
		/// and throws on null.
		/// </summary>
		public dsModule.TranscriptDataTable SortedTrans
		{
			set {_txns = value;}
			get {return _txns;}
		}

		public AccAnalData.XRefResearchDataTable GetXRefResearch()
		{
			_xrefs = new AccAnalData.XRefResearchDataTable();						

			foreach (dsModule.TranscriptRow t in _txns)
			{
                var omLoads = new List<OMLoad>();

				// Rows whose cross-reference tax ID, tax type, year, month and module description
				// are all empty or zero carry nothing to research.
				if (t.XrefTaxID.Length == 0 && t.XrefTaxType == 0 && t.XrefYR == 0 && t.XrefMO == 0
					&& t.XrefModDesc.Length == 0)
					continue;

				// This list holds exactly the thirteen codes handled by the switch below, so its
				// default branch is not reached.
				if (!DataUtil.InList(t.TranCD, 836, 716, 830, 710, 820, 700, 824, 706, 826, 850, 730, 856, 736))
					continue;

                int txnType = 0;
                int duplicateCheck = 0;
                int dateCheck = 0;
                int checkCount = 0;

                // With no DMIProc loaded no values are checked, so every row passes these
                // three checks.
                if (_IC.DMIProc != null)
                {
                    // Each lookup takes the first TranVal row for this module and transaction with
                    // either of two value codes; a nonzero value from any of the three lookups
                    // excludes the row.
                    var rows = _IC.DMIProc.TranVal.Select("ModNo=" + t.ModNo + " and TxnNo=" + t.TxnNo + " and ValCD in (6173,5159)");

                    if (rows.Count() > 0)
                    {
                        txnType = Convert.ToInt32(rows[0]["sValue"]);
                        checkCount += 1;
                    }

                    rows = _IC.DMIProc.TranVal.Select("ModNo=" + t.ModNo + " and TxnNo=" + t.TxnNo + " and ValCD in (6176,5170)");

                    if (rows.Count() > 0)
                    {
                        duplicateCheck = Convert.ToInt32(rows[0]["sValue"]);
                        checkCount += 1;
                    }

                    rows = _IC.DMIProc.TranVal.Select("ModNo=" + t.ModNo + " and TxnNo=" + t.TxnNo + " and ValCD in (6177,5171)");

                    if (rows.Count() > 0)
                    {
                        // Slashes are removed before conversion, so a value such as "1/2" becomes
                        // 12, and only an all-zero value lets the row through.
                        dateCheck = Convert.ToInt32(rows[0]["sValue"].ToString().Replace("/", ""));
                        checkCount += 1;
                    }
                }

                if (txnType != 0 || duplicateCheck != 0 || dateCheck != 0)
                    continue;

                var oppCD = 0;
                var oppCDAlt = 0;

                // Maps the code to its opposite: 716/836, 710/830, 700/820, 730/850 and 736/856
                // pair both ways, 824 and 826 both map to 706, and 706 accepts either 824 or its
                // alternate 826. The alternate is 0 for every other code.
                switch (t.TranCD)
                {
                    case 716:
                        oppCD = 836;
                        oppCDAlt = 0;
                        break;

                    case 830:
                        oppCD = 710;
                        oppCDAlt = 0;
                        break;

                    case 710:
                        oppCD = 830;
                        oppCDAlt = 0;
                        break;

                    case 820:
                        oppCD = 700;
                        oppCDAlt = 0;
                        break;

                    case 700:
                        oppCD = 820;
                        oppCDAlt = 0;
                        break;

                    case 824:
                        oppCD = 706;
                        oppCDAlt = 0;
                        break;

                    case 706:
                        oppCD = 824;
                        oppCDAlt = 826;
                        break;

                    case 826:
                        oppCD = 706;
                        oppCDAlt = 0;
                        break;

                    case 730:
                        oppCD = 850;
                        oppCDAlt = 0;
                        break;

                    case 736:
                        oppCD = 856;
                        oppCDAlt = 0;
                        break;

                    case 836:
                        oppCD = 716;
                        oppCDAlt = 0;
                        break;

                    case 850:
                        oppCD = 730;
                        oppCDAlt = 0;
                        break;

                    case 856:
                        oppCD = 736;
                        oppCDAlt = 0;
                        break;

                    default:
                        oppCD = oppCDAlt = 0;
                        break;
                }
					
				// Scans the whole table ordered by RefNo, so matches are collected in RefNo order;
				// the current row itself is excluded by the module check below.
				foreach (System.Data.DataRow dr in _txns.Select("", "RefNo"))
				{
					dsModule.TranscriptRow ot = (dsModule.TranscriptRow) dr;

				    if (ot.ModNo == t.ModNo)
				        continue;

				    if (ot.TranCD != oppCD && ot.TranCD != oppCDAlt)
				        continue;

				    // The amounts must cancel to within a cent: 150.00 against -150.00 sums to 0
				    // and passes, while 150.00 against -149.98 leaves 0.02 and is skipped.
				    if (Math.Abs(t.TxnAMT + ot.TxnAMT) >= .01)
				        continue;

				    // Reset so values found for an earlier candidate do not carry over into this
				    // candidate's checks.
				    txnType = 0;
				    duplicateCheck = 0;
				    dateCheck = 0;
				    checkCount = 0;

				    if (_IC.DMIProc != null)
				    {
				        var rows = _IC.DMIProc.TranVal.Select("ModNo=" + ot.ModNo + " and TxnNo=" + ot.TxnNo + " and ValCD in (6173,5159)");

				        if (rows.Count() > 0)
				        {
				            txnType = Convert.ToInt32(rows[0]["sValue"]);
				            checkCount += 1;
				        }

				        rows = _IC.DMIProc.TranVal.Select("ModNo=" + ot.ModNo + " and TxnNo=" + ot.TxnNo + " and ValCD in (6176,5170)");

				        if (rows.Count() > 0)
				        {
				            duplicateCheck = Convert.ToInt32(rows[0]["sValue"]);
				            checkCount += 1;
				        }

				        rows = _IC.DMIProc.TranVal.Select("ModNo=" + ot.ModNo + " and TxnNo=" + ot.TxnNo + " and ValCD in (6177,5171)");

				        if (rows.Count() > 0)
				        {
				            dateCheck = Convert.ToInt32(rows[0]["sValue"].ToString().Replace("/", ""));
				            checkCount += 1;
				        }
				    }

				    if (txnType != 0 || duplicateCheck != 0 || dateCheck != 0)
				        continue;

				    var omLoad = new OMLoad();

				    omLoad.ModNo = ot.ModNo;
				    omLoad.TxnNo = ot.TxnNo;
				    omLoads.Add(omLoad);
                }
				
				// A group is one row for t with third value 1, followed by one row per match with
				// 0, all sharing the new group number. The second value is 1 for codes above 800
				// and 2 otherwise. Matches take it from oppCD, so an 826 matched to a 706 is
				// written with 1 because 824 is above 800. When both rows of a pair carry
				// cross-reference data, the pair is found again from the other side and gets a
				// second group.
				if (omLoads.Count > 0)
				{
					_xrefNo++;
					_xrefs.AddXRefResearchRow(_xrefNo, t.TranCD > 800 ? 1 : 2, 1, t.ModNo, t.TxnNo);

					foreach (OMLoad o in omLoads)
					{				
						_xrefs.AddXRefResearchRow(_xrefNo, oppCD > 800 ? 1 : 2, 0, o.ModNo, o.TxnNo);
					}					
				}

			}

			return _xrefs;
		}

		/// <summary>
		/// Module and transaction number of one matching row, held until its group is written.
		/// </summary>
		class OMLoad
		{
			public int ModNo;
			public int TxnNo;
		}
	}
}
