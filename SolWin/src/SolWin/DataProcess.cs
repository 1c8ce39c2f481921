/*
 * Loads shared reference tables from an encrypted data file, runs an analysis that fills
 * modification and transaction tables, and reshapes those tables into a report DataSet.
 * GetModDataAndTransactionsAsync must run first: it fills dtMod and dtTrans, which ProcessTables
 * then filters by a date window. ProcessTables calls DropRedundantRecs on its sorted alert table
 * before renaming columns, because that method looks columns up by their earlier names.
 * MakeListProcssedDates builds a per-company table of latest processing dates, and GetLastProcDate
 * reads from that table.
 */
using SoltaZo;
using DataVdb;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace SolWin
{
    public sealed class DataProcess : IDisposable
    {

        #region Disposal

        /// <summary>
        /// Set once by Dispose; the class holds no other resources, so the flag is the only state
        /// disposal changes.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Disposes of resources
        /// </summary>
        public void Dispose()
        {
            // Suppressing finalization after disposing keeps the finalizer from calling
            // Dispose(false) later for an object that is already disposed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes of resources specifically
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {

            // The guard makes repeated calls harmless; both the explicit and finalizer paths only
            // set the flag.
            if (!this.disposed)
            {
                // Set Disposed Flag
                this.disposed = true;
            }
        }

        /// <summary>
        /// Class conclusion
        /// </summary>
        ~DataProcess()
        {
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// Runs synchronously despite its name, and returns 0 on success, the loader's nonzero code
        /// if the data file never loads, or the analysis result otherwise. It shows a message box
        /// on failure, and the ref tables are replaced rather than appended to.
        /// </summary>
        public int GetModDataAndTransactionsAsync(ref DataTable dtQUAMERAFiles, ref DataTable dtMod, ref DataTable dtTrans, object frm)
        {
            string vdbNewPW = PWHolder.sNewPWOther;
            string vdbOldPW = PWHolder.sOldPWOther;
            // Both start nonzero so the load loop runs at least once, and so a thrown analysis
            // leaves result at this value.
            int intRetCode = 9999;
            int result = 9999;
            int intTryCount = 0;
            DataSet ds = new DataSet();
            string fileName = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\MimeLix\\CommonCentralData";
            // Tries the load at most twice and stops as soon as the loader returns 0; the password
            // fields are set again on each pass.
            while (intRetCode != 0 && intTryCount < 2)
            {
                DataVdb.vdbDataLayer.IRPW = vdbNewPW;
                DataVdb.vdbDataLayer.OIRPW = vdbOldPW;
                intRetCode = DataVdb.vdbDataLayer.LoadVDBtoDS(ds, fileName + @"\StaticINData.dat");
                intTryCount++;
            }
            // The shared singleton's reference set is replaced and merged from ds before the
            // status check, so it is refreshed even when the load failed.
            IntNetAppObj IntNetMain = IntNetAppObj.Instance;
            IntNetMain.StaticINData = new TypedDataSets.StaticINData();
            IntNetMain.StaticINData.Merge(ds);
            if (intRetCode != 0)
            {
                MessageBox.Show("Unable to load InterestNet tables.  Error code: " + intRetCode.ToString(), "Error");
                return intRetCode;
            }
            // Fresh tables replace the caller's references through ref before the analysis fills
            // them.
            dtMod = new DataTable();
            dtTrans = new DataTable();
            string strTypeTableFilePath = fileName + @"\vtbltypes.txt";
            SoltaZoMain SoltaZoMainObj = new SoltaZoMain();
            try
            {
                // The three reference tables are taken from the loaded set by name; a missing
                // table is passed as null.
                result = SoltaZoMainObj.SOLAnalysis(ref dtMod, ref dtTrans, ds.Tables["TaxType"], ds.Tables["Cycles"], ds.Tables["TranCode"], strTypeTableFilePath, ref dtQUAMERAFiles, frm);
            }
            catch (Exception ex)
            {
                MessageBox.Show("SOL Analysis failed, Error - " + ex.ToString() + ".", "Error");
                // If SOLAnalysis throws, result was never assigned and still holds its initial
                // value.
                return result;
            }
            if (result != 0)
                return result;
            return 0;
        }

        /// <summary>
        /// Builds a report DataSet with four tables: the date window named "Table", sorted copies
        /// of the mod and transaction data renamed Table1 and Table2, and "alertTable". The alert
        /// rows are transactions whose SOL falls in the window plus synthetic rows for mods whose
        /// ASED plus six months falls in it.
        /// </summary>
        public DataSet ProcessTables(DataTable dtMod, DataTable dtTrans, DateTime dateFrom, DateTime dateTo, DateTime dateSOLStart)
        {
            // Without primary keys, the clones made below carry no key, so Merge appends rows
            // instead of matching and overwriting them by key.
            dtMod.PrimaryKey = null;
            dtTrans.PrimaryKey = null;
            DataTable tran = dtTrans;
            // The date bounds are written into the filter text with the current culture's format;
            // a second, typed filter further down applies the window again with dateSOLStart.
            DataTable dtTransLim = new DataView(tran, "SOL > '" + dateFrom.Date.ToString() + "' and SOL >= '07/22/1998' and SOL <= '" + dateTo.Date.ToString() + "'",
                 "", DataViewRowState.CurrentRows).ToTable();
            dtTransLim.AcceptChanges();

            DataTable dtModAdjusted = dtMod.Clone();
            // Copy carries the data, so shifting ASED below never changes the caller's dtMod.
            DataTable dtModClone = dtMod.Copy();

            dtModAdjusted.Columns.Add("SolComment", Type.GetType("System.String"));

            // Shifting the window back six months selects the mods whose ASED plus six months lies
            // in (dateFrom, dateTo]. For example, a window covering months 7 to 9 picks ASED in
            // months 1 to 3, and an ASED mid-month 2 becomes a SOL mid-month 8.
            DataRow[] dr = dtModClone.Select("ASED > '" + dateFrom.AddMonths(-6) + "' and ASED <= '" + dateTo.AddMonths(-6) + "'");
            foreach (DataRow row in dr)
            {
                row["ASED"] = Convert.ToDateTime(row["ASED"]).AddMonths(6);
                dtModAdjusted.ImportRow(row);
            }
            // Renaming ASED to SOL lets the merge below line these rows up with the transactions'
            // SOL column.
            dtModAdjusted.Columns["ASED"].ColumnName = "SOL";
            DataTable t = dtTrans.Clone();
            t.Columns.Remove("RecTran");
            t.Clear();
            // MissingSchemaAction.Add brings in SolComment and any mod-only columns that the
            // transaction schema lacks.
            t.Merge(dtModAdjusted, true, MissingSchemaAction.Add);
            // Placeholders fill the transaction-only fields because the typed Field<T> reads below
            // throw on DBNull for value types; the ASED rows get these values back as DBNull
            // further down.
            foreach (DataRow myRow in t.Rows)
            {
                myRow["Amount"] = "0";
                myRow["TranDate"] = "1/1/0001 12:00:00 AM";
                myRow["Cycle"] = "1/1/0001 12:00:00 AM";
                myRow["TranCode"] = "0";
                myRow["sDesc"] = "";
                myRow["RefNo"] = "0";
                myRow["TypeOU"] = "Under";
                myRow["SolComment"] = "ASED Date";
            }
            // Dropping RecTran here as well gives both sources the same columns. Transaction rows
            // get a null SolComment from the merge.
            dtTransLim.Columns.Remove("RecTran");
            dtTransLim.Merge(t, true, MissingSchemaAction.Add);

            // Distinct on the anonymous type compares every listed field, so rows that are
            // identical in all these columns collapse into one.
            var transList = dtTransLim.AsEnumerable().Where(q => q.Field<DateTime>("SOL") > dateFrom &&
                        q.Field<DateTime>("SOL") >= dateSOLStart && q.Field<DateTime>("SOL") <= dateTo)
                        .Select(q => new
                        {
                            CompCode = q.Field<int>("CompCode"),
                            FileCode = q.Field<int>("FileCode"),
                            ModNo = q.Field<int>("ModNo"),
                            EntityName = q.Field<string>("EntityName"),
                            TIN = q.Field<string>("TIN"),
                            TaxType = q.Field<string>("TaxType"),
                            Period = q.Field<int>("Period"),
                            TypeOU = q.Field<string>("TypeOU"),
                            SOL = q.Field<DateTime>("SOL"),
                            Amount = q.Field<double>("Amount"),
                            TranDate = q.Field<DateTime>("TranDate"),
                            Cycle = q.Field<DateTime>("Cycle"),
                            TranCode = q.Field<int>("TranCode"),
                            sDesc = q.Field<string>("sDesc"),
                            SolComment = q.Field<string>("SolComment"),
                            CompName = q.Field<string>("CompName"),
                            RefNo = q.Field<int>("RefNo")
                        }).Distinct();
            DataTable tDist = dtTrans.Clone();
            tDist.Columns.Remove("RecTran");
            foreach (var item in transList)
            {
                DataRow Row = tDist.NewRow();
                Row["CompCode"] = item.CompCode;
                Row["FileCode"] = item.FileCode;
                Row["ModNo"] = item.ModNo;
                Row["EntityName"] = item.EntityName;
                Row["TIN"] = item.TIN;
                Row["TaxType"] = item.TaxType;
                Row["Period"] = item.Period;
                Row["TypeOU"] = item.TypeOU;
                Row["SOL"] = item.SOL;
                Row["Amount"] = item.Amount;
                Row["TranDate"] = item.TranDate;
                Row["Cycle"] = item.Cycle;
                Row["TranCode"] = item.TranCode;
                Row["sDesc"] = item.sDesc;
                Row["SolComment"] = item.SolComment;
                Row["CompName"] = item.CompName;
                Row["RefNo"] = item.RefNo;
                tDist.Rows.Add(Row);
            }
            // Only the synthetic ASED rows are matched, so real transactions that happen to have
            // zero amounts keep their values. The date test depends on DateTime.MinValue printing
            // as that text in the current culture.
            foreach (DataRow myRow in tDist.Rows)
            {
                if (myRow["SolComment"].ToString() == "ASED Date")
                {
                    myRow["Amount"] = (myRow["Amount"].ToString() == "0") ? DBNull.Value : myRow["Amount"];
                    myRow["TranDate"] = (myRow["TranDate"].ToString() == "1/1/0001 12:00:00 AM") ? DBNull.Value : myRow["TranDate"];
                    myRow["Cycle"] = (myRow["Cycle"].ToString() == "1/1/0001 12:00:00 AM") ? DBNull.Value : myRow["Cycle"];
                    myRow["TranCode"] = (myRow["TranCode"].ToString() == "0") ? DBNull.Value : myRow["TranCode"];
                    myRow["sDesc"] = (myRow["sDesc"].ToString() == "") ? DBNull.Value : myRow["sDesc"];
                    myRow["RefNo"] = (myRow["RefNo"].ToString() == "0") ? DBNull.Value : myRow["RefNo"];
                }
            }

            // The ordinals only set the display column order.
            tDist.Columns["TIN"].SetOrdinal(4);
            tDist.Columns["RefNo"].SetOrdinal(16);

            tDist.Columns["sDesc"].ColumnName = "Description";
            tDist.Columns["TypeOU"].ColumnName = "Type";
            tDist.TableName = "alertTable";
            // ToTable keeps the source table name, so "alertTable" stays valid for the lookups
            // further down.
            DataTable dtSorted = new DataView(tDist, "", "CompName, TIN, Period, SOL, TranDate, RefNo", DataViewRowState.CurrentRows).ToTable();
            // This must run before SolComment is renamed, because DropRedundantRecs filters on
            // that name and on the already renamed Type.
            DropRedundantRecs(ref dtSorted);
            DataTable pDates = new DataTable("Table");
            pDates.Columns.Add("DateFrom", Type.GetType("System.DateTime"));
            pDates.Columns.Add("DateTo", Type.GetType("System.DateTime"));
            DataRow drNew = pDates.NewRow();
            drNew["DateFrom"] = dateFrom;
            drNew["DateTo"] = dateTo;
            pDates.Rows.Add(drNew);
            DataSet dtProcessed = new DataSet();
            dtProcessed.Tables.Add(pDates);
            // The later lookups by "ModData" and "Transactions" require the incoming tables to
            // have those names; the sorted copies keep them.
            dtMod = new DataView(dtMod, "", "CompName, EntityName, TIN, TaxType, Period", DataViewRowState.CurrentRows).ToTable();
            dtTrans = new DataView(dtTrans, "", "CompName, EntityName, TIN, ModNo, TaxType, Period, RefNo, TranCode", DataViewRowState.CurrentRows).ToTable();
            // Copies are added because a DataTable can belong to only one DataSet.
            dtProcessed.Tables.Add(dtMod.Copy());
            dtProcessed.Tables.Add(dtTrans.Copy());
            dtProcessed.Tables.Add(dtSorted.Copy());
            dtProcessed.Tables["ModData"].TableName = "Table1";
            dtProcessed.Tables["Transactions"].TableName = "Table2";
            dtProcessed.Tables["Table1"].Columns["ModNo"].SetOrdinal(0);
            dtProcessed.Tables["Table1"].Columns["ASED"].SetOrdinal(8);
            dtProcessed.Tables["Table2"].Columns["ModNo"].SetOrdinal(0);
            dtProcessed.Tables["alertTable"].Columns["TaxType"].ColumnName = "Tax Type";
            dtProcessed.Tables["alertTable"].Columns["TranDate"].ColumnName = "Tran Date";
            dtProcessed.Tables["alertTable"].Columns["TranCode"].ColumnName = "Tran Code";
            dtProcessed.Tables["alertTable"].Columns["SolComment"].ColumnName = "SOL Comment";
            dtProcessed.Tables["alertTable"].Columns["CompName"].ColumnName = "Company Name";
            return dtProcessed;
        }

        /// <summary>
        /// Returns one row per distinct CompCode, TIN and EntityName, holding the largest ProcDate
        /// among matching input rows, or 0 when none is above 0. Each distinct key triggers a
        /// Select over the input, so the cost grows with keys times rows.
        /// </summary>
        public DataTable MakeListProcssedDates(DataTable dtModProcDate)
        {
            DataTable dtListLastProcDates = new DataTable();
            dtListLastProcDates.Columns.Add("CompCode", Type.GetType("System.Int32"));
            dtListLastProcDates.Columns.Add("TIN", Type.GetType("System.String"));
            dtListLastProcDates.Columns.Add("ProcDateLast", Type.GetType("System.Int32"));
            dtListLastProcDates.Columns.Add("EntityName", Type.GetType("System.String"));
            foreach (DataRow dr in dtModProcDate.Rows)
            {
                DataRow[] foundRows;
                // Single quotes are doubled so names containing apostrophes stay valid inside the
                // filter string.
                foundRows = dtListLastProcDates.Select("CompCode = '" + dr["CompCode"].ToString() + "' and TIN = '" + dr["TIN"].ToString().Replace("'", "''") +
                    "' and EntityName = '" + dr["EntityName"].ToString().Replace("'", "''") + "'");
                if (foundRows.Length < 1)
                {
                    DataRow drConpany = dtListLastProcDates.NewRow();
                    drConpany["CompCode"] = dr["CompCode"];
                    drConpany["TIN"] = dr["TIN"];
                    drConpany["EntityName"] = dr["EntityName"];
                    dtListLastProcDates.Rows.Add(drConpany);
                }
            }
            foreach (DataRow drComp in dtListLastProcDates.Rows)
            {
                int maxProcDate = 0;
                DataRow[] foundDates = dtModProcDate.Select("CompCode = '" + drComp["CompCode"].ToString() + "' and TIN = '" + drComp["TIN"].ToString().Replace("'", "''")
                     + "' and EntityName = '" + drComp["EntityName"].ToString().Replace("'", "''") + "'");
                foreach (DataRow foundDate in foundDates)
                    if (Convert.ToInt32(foundDate["ProcDate"]) > maxProcDate)
                        maxProcDate = Convert.ToInt32(foundDate["ProcDate"]);
                drComp["ProcDateLast"] = maxProcDate;
            }
            // Every row is still in the Added state, so this view keeps all of them while sorting;
            // AcceptChanges then marks them unchanged.
            dtListLastProcDates = new DataView(dtListLastProcDates, "", "TIN, EntityName, ProcDateLast", DataViewRowState.Added).ToTable();
            dtListLastProcDates.AcceptChanges();
            return dtListLastProcDates;
        }

        /// <summary>
        /// Returns "" for a null table or no match, "n/a" when the stored date is 0, and otherwise
        /// turns a yyyyMMdd integer into MM/dd/yyyy text. Only the first row matching both TIN and
        /// CompCode is used.
        /// </summary>
        public string GetLastProcDate(string TIN, int iCompCode, DataTable ListLastProcDates)
        {
            if (ListLastProcDates == null)
            { return ""; }
            foreach (DataRow drLastDate in ListLastProcDates.Rows)
            {
                // The direct casts expect a non-null string TIN and an int CompCode in each row.
                if (((string)(drLastDate)["TIN"] == TIN) && ((int)(drLastDate)["CompCode"] == iCompCode))
                {
                    int iDate = 0;
                    string strLastProcDate;
                    iDate = (int)(drLastDate)["ProcDateLast"];
                    if (iDate == 0)
                    {
                        strLastProcDate = "n/a";
                        return strLastProcDate;
                    }
                    DateTime formatedDate;
                    // The integer must hold exactly eight digits in yyyyMMdd form, or ParseExact
                    // throws.
                    formatedDate = DateTime.ParseExact(iDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                    string strDate;
                    strDate = String.Format("{0:MM/dd/yyyy}", formatedDate);
                    strLastProcDate = strDate;
                    return strLastProcDate;
                }
            }
            return "";
        }
        /// <summary>
        /// Deletes each synthetic ASED row whose TIN, ModNo and FileCode group also holds a row
        /// with a positive transaction code and type "Under". The ASED row itself never matches,
        /// because its DBNull TranCode fails the conversion and falls back to 0.
        /// </summary>
        public void DropRedundantRecs(ref DataTable dtin)
        {
            int intIn = 0;
            string strIn = "";
            DataRow[] drSOLComment = dtin.Select("SolComment = 'ASED Date'");
            if (drSOLComment.Length > 0)
            {
                foreach (DataRow drRec in drSOLComment)
                {
                    DataRow[] drFilteredRecs = dtin.Select("TIN = '" + drRec["TIN"].ToString() + "' and ModNo = '" + drRec["ModNo"].ToString() + "' and FileCode = '" + drRec["FileCode"].ToString() + "'");
                    foreach (DataRow drTest in drFilteredRecs)
                    {
                        // Any conversion failure counts the row as non-qualifying rather than
                        // stopping the scan.
                        try { intIn = Convert.ToInt32(drTest["TranCode"]); strIn = drTest["Type"].ToString().ToUpper(); }
                        catch { intIn = 0; strIn = ""; }
                        if (intIn > 0 && strIn.ToUpper() == "UNDER")
                        {
                            drRec.Delete();
                            // One qualifying row is enough, so the scan of this group ends once
                            // the ASED row is deleted.
                            break;
                        }
                    }
                }
            }
        }
    }
}
