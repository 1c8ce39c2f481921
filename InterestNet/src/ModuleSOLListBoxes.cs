/*
 * Builds five fixed lookup tables for selection lists, each with a Code and an sDesc column, and
 * exposes them as properties. All rows are added in the constructor; only ActiveArchive can be
 * replaced afterward. Disposal releases nothing and only sets a flag.
 */
using System;
using System.Data;

namespace InterestNet
{
    public sealed class ModuleSOLListBoxes : IDisposable 
    {
        /// <summary>
        /// Only records that Dispose ran; the class holds nothing to release.
        /// </summary>
        private Boolean disposed = false;
        
        private DataTable _taxStatus;
        private DataTable _usrDefASED;
        private DataTable _actArc;
        private DataTable _claimOf;
        private DataTable _claimStatus;

        public ModuleSOLListBoxes()
        {
            // For tax status the code and the displayed text are the same string, so a selected
            // value can be saved as shown.
            _taxStatus = new DataTable();
            _taxStatus.Columns.Add("Code", typeof(System.String));
            _taxStatus.Columns.Add("sDesc", typeof(System.String));
            //3.0.0.0 changes below values to match VB6 strings
            _taxStatus.Rows.Add(new object[] { "Open",  "Open" });
            _taxStatus.Rows.Add(new object[] { "Exam",  "Exam" });
            _taxStatus.Rows.Add(new object[] { "Appeal", "Appeal" });
            _taxStatus.Rows.Add(new object[] { "Claim",  "Claim"  });
            _taxStatus.Rows.Add(new object[] { "Fed Ct", "Fed Ct" });
            _taxStatus.Rows.Add(new object[] { "Dis Ct", "Dis Ct" });
            _taxStatus.Rows.Add(new object[] { "Tax Ct", "Tax Ct" });

            _taxStatus.Rows.Add(new object[] { "Closed", "Closed"  });
            _taxStatus.Rows.Add(new object[] { "Unknown", "Unknown" });

            // Marks the added rows as Unchanged, so the table starts with no pending changes.
            _taxStatus.AcceptChanges();

            _usrDefASED = new DataTable();
            _usrDefASED.Columns.Add("Code", typeof(System.String));
            _usrDefASED.Columns.Add("sDesc", typeof(System.String));
            // The leading empty row gives the list a blank choice.
            _usrDefASED.Rows.Add(new object[] { "", "" });
            _usrDefASED.Rows.Add(new object[] { "Open", "Open" });
            _usrDefASED.Rows.Add(new object[] { "Open/CB", "Open/CB" });
            _usrDefASED.Rows.Add(new object[] { "Closed", "Closed" });
            _usrDefASED.Rows.Add(new object[] { "TEFRA", "TEFRA" });  
          
            _usrDefASED.AcceptChanges();
            
            // Unlike the other tables, Code here is an integer: 0 for Active and 1 for Archive.
            _actArc = new DataTable();
            _actArc.Columns.Add("Code", typeof(System.Int32));
            _actArc.Columns.Add("sDesc", typeof(System.String));
            _actArc.Rows.Add(new object[] { 0, "Active" });
            _actArc.Rows.Add(new object[] { 1, "Archive" });
            _actArc.AcceptChanges();

            // Claim Of and Claim Status boxes
            _claimOf = new DataTable();
            _claimOf.Columns.Add("Code", typeof(System.String));
            _claimOf.Columns.Add("sDesc", typeof(System.String));
            _claimOf.Rows.Add(new object[] { "n/a", "n/a" });
            _claimOf.Rows.Add(new object[] { "Under", "Under" });
            _claimOf.Rows.Add(new object[] { "Over", "Over" });
            _claimOf.Rows.Add(new object[] { "Both", "Both" });

            _claimStatus = new DataTable();
            _claimStatus.Columns.Add("Code", typeof(System.String));
            _claimStatus.Columns.Add("sDesc", typeof(System.String));
            _claimStatus.Rows.Add(new object[] { "n/a", "n/a" });
            _claimStatus.Rows.Add(new object[] { "Open", "Open" });
            _claimStatus.Rows.Add(new object[] { "Allow Full", "Allow Full" });
            _claimStatus.Rows.Add(new object[] { "Partail", "Partail" });
            _claimStatus.Rows.Add(new object[] { "Partial Dead", "Partial Dead" });

        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both Dispose and the finalizer only set the flag.
        /// </summary>
        private void Dispose(Boolean disposing)
        {
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        ~ModuleSOLListBoxes()
        {
            Dispose(false);
        }

        public DataTable TaxStatus
        {
            get { return _taxStatus; }
        }

        public DataTable UsrDefASED
        {
            get { return _usrDefASED; }
        }

        /// <summary>
        /// The only table with a setter, so a caller can swap in its own Active/Archive list.
        /// </summary>
        public DataTable ActiveArchive
        {
            get { return _actArc; }
            set { _actArc = value; }
        }
        // Claim Of and Claim Status boxes
        public DataTable ClaimOf { get { return _claimOf; } }
        public DataTable ClaimStatus { get { return _claimStatus; } }
    }
}
