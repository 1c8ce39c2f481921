/*
 * Runs a one-time conversion of the customer interest data held by the IntNetAppObj singleton. If
 * CustInt has no VersionControl rows, every DecIntTbls row with JurCD 1 is moved to JurCD 2 and
 * given the header and calculation settings of JurInt row 2001. It then creates a VersionControl
 * table in CustInt.VISF, records version strings, and saves the whole data set back to that file.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using TypedDataSets;
using DataVdb;
using InterestNetSingleton;

namespace InterestNet
{
    public sealed class ConvertCustInt : IDisposable
    {
        bool disposed = false;
        IntNetAppObj _ind;

        public ConvertCustInt()
        {
            _ind = IntNetAppObj.Instance;
        }
        public int ConvertJurCD1To2()
        {
            // An empty VersionControl table means the conversion has not run yet; once a row is
            // saved, later calls skip everything and return 0.
            if (_ind.CustInt.VersionControl.Count() == 0)
            {
                TypedDataSets.JurInt.DecIntTblsRow jintJr = _ind.JurInt.DecIntTbls.FindByIntNo(2001);
                foreach (DataRow dr in _ind.CustInt.DecIntTbls.Select("JurCD = 1"))
                {
                    TypedDataSets.CustInt.DecIntTblsRow dec = (TypedDataSets.CustInt.DecIntTblsRow)dr;
                    dec.JurCD = 2;
                    // If JurInt has no row 2001, only JurCD changes.
                    if (jintJr != null) {
                        dec.HdrLCU = jintJr.HdrLCU;
                        dec.HdrGATT = jintJr.HdrGATT;
                        dec.CalcOff = jintJr.CalcOff;
                        dec.Diff1 = jintJr.Diff1;
                        dec.Diff2 = jintJr.Diff2;
                        dec.Diff3 = jintJr.Diff3;
                        dec.Diff4 = jintJr.Diff4;
                        dec.ByQtr = jintJr.ByQtr;
                    }
                }
                int retVal = 0;
                string createSql = "CREATE TABLE VersionControl (IntNet VarChar(10) NOT NULL ENCRYPTED, DMI48 VarChar(10) NOT NULL ENCRYPTED) " +
                    "ALTER TABLE [VersionControl] ADD CONSTRAINT [VersionControlIndex] PRIMARY KEY ( [IntNet], [DMI48] );";
                retVal = vdbDataLayer.AddTableToDB(_ind.CommonData + @"\CustInt.VISF", "VersionControl", createSql, false);
                // The version row is added only when table creation returns 0, but the save below
                // runs either way.
                if (retVal == 0)
                {
                    TypedDataSets.CustInt.VersionControlRow row = _ind.CustInt.VersionControl.NewVersionControlRow();
                    row.IntNet = "7.0";
                    row.DMI48 = "1.6.0";
                    _ind.CustInt.VersionControl.AddVersionControlRow(row);
                }
                DataSet dsSave = _ind.CustInt;
                retVal = vdbDataLayer.SaveVISFDataChanges(_ind.CommonData + @"\CustInt.VISF", ref dsSave);
                // A nonzero save result goes back to the caller.
                if (retVal != 0) { return retVal; } 
            }
            return 0;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ConvertCustInt()
        {
            Dispose(false);
        }
        /// <summary>
        /// Only sets the disposed flag; Dispose and the finalizer both come here.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }
    }
}
