/*
 * Saves and restores the sixteen objects held in a shared SizeHolder as SOAP-serialized rows of
 * the SizeClasses table in a typed Startup dataset, each row keyed by its object's ToString()
 * value. The caller sets Startup and SysData first. LoadClasses walks every stored row and
 * deserializes it into whichever holder field's key it matches. UpdateClasses clears the whole
 * table, writes it to IntNetStartup.dat under the SysData folder, re-adds one row per non-null
 * field and writes again. Data-layer error codes appear in a message box owned by the holder's
 * form.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Soap;

namespace SystemSizingControl
{
    public sealed class SizeClassMaint : IDisposable
    {
        #region Class instance variables
        /// <summary>
        /// Shared with the caller, who sees each object LoadClasses replaces through this same
        /// holder. Its _frm owns the error dialogs.
        /// </summary>
        private SizeHolder _holder;
        private TypedDataSets.Startup _startup;
        private string _sysData;
        #endregion

        #region IDisposable implementation
        /// <summary>
        /// Set by the first Dispose(bool) call so repeat calls skip the body; disposing releases
        /// nothing.
        /// </summary>
        private bool disposed = false;
        #endregion

        #region constructor
        public SizeClassMaint(SizeHolder holder)
        {
            this._holder = holder;
        }
        #endregion

        #region Disposer
        /// <summary>
        /// Must be set before LoadClasses or UpdateClasses. Both read its SizeClasses table and
        /// throw NullReferenceException, outside any catch, when it is null.
        /// </summary>
        public TypedDataSets.Startup Startup
        {
            get
            {
                return this._startup;
            }
            set
            {
                this._startup = value;
            }
        }

        /// <summary>
        /// Folder holding IntNetStartup.dat. The code inserts the backslash, so D:\Sys yields
        /// D:\Sys\IntNetStartup.dat.
        /// </summary>
        public string SysData
        {
            get
            {
                return this._sysData;
            }
            set
            {
                this._sysData = value;
            }
        }

        /// <summary>
        /// SuppressFinalize keeps the finalizer from calling Dispose(false) again after an explicit
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        // Use C# destructor syntax for finalization code.
        ~SizeClassMaint()
        {
            // Simply Call Dispose explicitly, this could promote
            // a managed resource to the generational heap and 
            // thereby extend its life.
            this.Dispose(false);
        }

        #endregion

        #region methods
        /// <summary>
        /// SoapFormatter reads from a stream, so the stored classData bytes are copied into a
        /// MemoryStream sized to them.
        /// </summary>
        private Stream GetClass(TypedDataSets.Startup.SizeClassesRow dr)
        {
            Stream xmlStream = new MemoryStream(dr.classData.Length);
            xmlStream.Write(dr.classData, 0, dr.classData.Length);
            // The Write leaves the position at the end; rewinding lets Deserialize read from the
            // first byte instead of hitting an empty read.
            xmlStream.Position = 0;
            return xmlStream;
        }

        /// <summary>
        /// Each row's classID is compared with the ToString() value of each holder field in a fixed
        /// else-if order, and the first match receives the deserialized object. Every one of those
        /// fields must be non-null beforehand. A null field throws inside the comparison chain, the
        /// catch swallows it, and no field later in the chain can be loaded from that row. A row
        /// matching no key is ignored.
        /// </summary>
        public void LoadClasses()
        {
            // Unlike the per-row work, a null Startup here is not caught.
            foreach (TypedDataSets.Startup.SizeClassesRow dr in this._startup.SizeClasses)
            {
                // Any exception, from bad bytes, a failed cast or a null field, only skips the
                // current row; the remaining rows are still processed.
                try
                {
                    // ************************************************************
                    // Load Txn Grid widths
                    // ************************************************************
                    if (dr.classID == this._holder.txnWidths.ToString())
                    {
                        var soapForm = new SoapFormatter();
                        // The cast throws before assignment if the stored object is another type,
                        // so txnWidths keeps its prior value.
                        this._holder.txnWidths = (TranGridColumnsWidths)soapForm.Deserialize(this.GetClass(dr));
                    }

                    else if (dr.classID == this._holder.modWidths.ToString())
                    {
                        var soapForm = new SoapFormatter();
                        // After a replacement, later rows are compared against the loaded object's
                        // ToString(). A loaded object whose ToString() differs from the original's
                        // changes which rows it can match.
                        this._holder.modWidths = (ModGridColumnWidths)soapForm.Deserialize(this.GetClass(dr));
                    }

                    else if (dr.classID == this._holder.multiWiths.ToString())
                    {
                        var soapForm = new SoapFormatter();
                        // If two rows carry the same key, each is deserialized in table order and
                        // the last one wins.
                        this._holder.multiWiths = (MultiGridColumnWidths)soapForm.Deserialize(this.GetClass(dr));
                    }

                    else if (dr.classID == this._holder.calcWiths.ToString())
                    {
                        var soapForm = new SoapFormatter();
                        this._holder.calcWiths = (CalcGridColumnWidths)soapForm.Deserialize(this.GetClass(dr));
                    }

                    // ************************************************************
                    // Load Compare Grid Widths
                    // ************************************************************
                    else if (dr.classID == this._holder.MatchWidths.ToString())
                    {
                        var soapForm = new SoapFormatter();
                        // MatchWidths, OneWidths and TwoWidths are distinct types, so each row's
                        // bytes must hold the exact type its key points to or the cast fails.
                        this._holder.MatchWidths = (CompareFilesMatch)soapForm.Deserialize(this.GetClass(dr));
                    }

                    else if (dr.classID == this._holder.OneWidths.ToString())
                    {
                        var soapForm = new SoapFormatter();
                        this._holder.OneWidths = (CompareFilesOne)soapForm.Deserialize(this.GetClass(dr));
                    }

                    else if (dr.classID == this._holder.TwoWidths.ToString())
                    {
                        var soapForm = new SoapFormatter();
                        this._holder.TwoWidths = (CompareFilesTwo)soapForm.Deserialize(this.GetClass(dr));
                    }

                    else if (dr.classID == this._holder.compSpltPos.ToString())
                    {
                        var soapForm = new SoapFormatter();
                        this._holder.compSpltPos = (CompSplitterPos)soapForm.Deserialize(this.GetClass(dr));
                    }

                    // ************************************************************
                    // Load Model Test Result Grid widths
                    // ************************************************************
                    else if (dr.classID == this._holder.TopWidths.ToString())
                    {
                        var soapForm = new SoapFormatter();
                        this._holder.TopWidths = (ModResTop)soapForm.Deserialize(this.GetClass(dr));
                    }

                    else if (dr.classID == this._holder.BotWidths.ToString())
                    {
                        var soapForm = new SoapFormatter();
                        this._holder.BotWidths = (ModResBot)soapForm.Deserialize(this.GetClass(dr));
                    }

                    else if (dr.classID == this._holder.controlSizer.ToString())
                    {
                        var soapForm = new SoapFormatter();
                        // controlSizer is tested after BotWidths and before TopQCGrid, the same
                        // order UpdateClasses uses when adding rows.
                        this._holder.controlSizer = (ControlSizes)soapForm.Deserialize(this.GetClass(dr));
                    }

                    // ************************************************************
                    // Load Design Review Grid widths
                    // ************************************************************
                    else if (dr.classID == this._holder.TopQCGrid.ToString())
                    {
                        var soapForm = new SoapFormatter();
                        // A row matching an earlier branch never reaches this one. If two fields
                        // had equal ToString() values, such rows would load only into the first.
                        this._holder.TopQCGrid = (QCGridsTop)soapForm.Deserialize(this.GetClass(dr));
                    }

                    else if (dr.classID == this._holder.BotQCGrid.ToString())
                    {
                        var soapForm = new SoapFormatter();
                        this._holder.BotQCGrid = (QCGridsBot)soapForm.Deserialize(this.GetClass(dr));
                    }

                    else if (dr.classID == this._holder.EstPayGridSize.ToString())
                    {
                        var soapForm = new SoapFormatter();
                        this._holder.EstPayGridSize = (EstPayGrids)soapForm.Deserialize(this.GetClass(dr));
                    }

                    // ************************************************************
                    // Search Result and Easy Grid Widths
                    // ************************************************************
                    else if (dr.classID == this._holder.SearchRsltWs.ToString())
                    {
                        var soapForm = new SoapFormatter();
                        this._holder.SearchRsltWs = (SearchRsltWidths)soapForm.Deserialize(this.GetClass(dr));
                    }

                    else if (dr.classID == this._holder.EasyGridWidths.ToString())
                    {
                        var soapForm = new SoapFormatter();
                        // EasyGridWidths is last in the chain, so a null in any earlier field
                        // keeps its row from loading.
                        this._holder.EasyGridWidths = (EasyGridColumnWidths)soapForm.Deserialize(this.GetClass(dr));
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Rebuilds the table from the holder rather than updating rows in place. After
        /// AcceptChanges, every row is marked deleted and written out, whatever its ClassID,
        /// including keys no holder field produces. One row per non-null field is then added and
        /// the table is written again. With ResetDefault true, each object is reset by SetDefault
        /// first. Example: 20 stored rows and 3 null fields give count 20, a first write, 13 added
        /// rows and a second write.
        /// </summary>
        public void UpdateClasses(bool ResetDefault)
        {
            // Remove 'IsDirty'
            this._startup.SizeClasses.AcceptChanges();

            int count = 0;
            // Select() without a filter returns all current rows, so count ends as the number of
            // rows stored before the call.
            foreach (DataRow dr in this._startup.SizeClasses.Select())
            {
                dr.Delete();
                // Delete after AcceptChanges marks each row Deleted instead of removing it from
                // the table outright.
                count++;
            }
            // An empty table skips the first write. count is then reused for the data layer's
            // return code, and any nonzero value is reported.
            if (count > 0)
            {
                using (var l = new DataVdb.UpdateIndexedTable(this._sysData + @"\IntNetStartup.dat", this._startup,
                    "SizeClasses"))
                {
                    count = l.Update(DataVdb.vdbDataLayer.IRPW, DataVdb.vdbDataLayer.BCPW);
                    if (count != 0)
                    {
                        MessageBox.Show(this._holder._frm, "Error updating Database.  Error code: " + count.ToString(),
                            "Update Startup Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            // Null fields are skipped here without error, unlike in LoadClasses, so a null field
            // ends the call with no stored row for it.
            if (this._holder.txnWidths != null)
            {
                // SetDefault runs on the holder's own object, not a copy, so the caller sees the
                // reset after the call.
                if (ResetDefault) this._holder.txnWidths.SetDefault();
                var outStream = new MemoryStream();
                var soapForm = new SoapFormatter();
                // Each block uses a fresh MemoryStream and SoapFormatter; ToArray then copies just
                // the written bytes into classData.
                soapForm.Serialize(outStream, this._holder.txnWidths);
                var profDr = this._startup.SizeClasses.NewSizeClassesRow();
                // The key written here is the same ToString() value LoadClasses compares against.
                // The object's ToString() must therefore stay stable between a save and the next
                // load.
                profDr.classID = this._holder.txnWidths.ToString();
                profDr.classData = outStream.ToArray();
                // Rows are added in the same order as the LoadClasses chain; the later blocks
                // differ only in the field they store.
                this._startup.SizeClasses.AddSizeClassesRow(profDr);
            }

            if (this._holder.modWidths != null)
            {
                if (ResetDefault) this._holder.modWidths.SetDefault();
                var outStream = new MemoryStream();
                var soapForm = new SoapFormatter();
                soapForm.Serialize(outStream, this._holder.modWidths);
                var profDr = this._startup.SizeClasses.NewSizeClassesRow();
                profDr.classID = this._holder.modWidths.ToString();
                profDr.classData = outStream.ToArray();
                this._startup.SizeClasses.AddSizeClassesRow(profDr);
            }

            if (this._holder.multiWiths != null)
            {
                if (ResetDefault) this._holder.multiWiths.SetDefault();
                var outStream = new MemoryStream();
                var soapForm = new SoapFormatter();
                soapForm.Serialize(outStream, this._holder.multiWiths);
                var profDr = this._startup.SizeClasses.NewSizeClassesRow();
                profDr.classID = this._holder.multiWiths.ToString();
                profDr.classData = outStream.ToArray();
                this._startup.SizeClasses.AddSizeClassesRow(profDr);
            }

            if (this._holder.calcWiths != null)
            {
                if (ResetDefault) this._holder.calcWiths.SetDefault();
                var outStream = new MemoryStream();
                var soapForm = new SoapFormatter();
                soapForm.Serialize(outStream, this._holder.calcWiths);
                var profDr = this._startup.SizeClasses.NewSizeClassesRow();
                profDr.classID = this._holder.calcWiths.ToString();
                profDr.classData = outStream.ToArray();
                this._startup.SizeClasses.AddSizeClassesRow(profDr);
            }

            // Each block is independent, so one null field does not stop the fields after it from
            // being stored.
            if (this._holder.MatchWidths != null)
            {
                if (ResetDefault) this._holder.MatchWidths.SetDefault();
                var outStream = new MemoryStream();
                var soapForm = new SoapFormatter();
                soapForm.Serialize(outStream, this._holder.MatchWidths);
                var profDr = this._startup.SizeClasses.NewSizeClassesRow();
                profDr.classID = this._holder.MatchWidths.ToString();
                profDr.classData = outStream.ToArray();
                this._startup.SizeClasses.AddSizeClassesRow(profDr);
            }

            if (this._holder.OneWidths != null)
            {
                if (ResetDefault) this._holder.OneWidths.SetDefault();
                var outStream = new MemoryStream();
                var soapForm = new SoapFormatter();
                soapForm.Serialize(outStream, this._holder.OneWidths);
                var profDr = this._startup.SizeClasses.NewSizeClassesRow();
                profDr.classID = this._holder.OneWidths.ToString();
                profDr.classData = outStream.ToArray();
                this._startup.SizeClasses.AddSizeClassesRow(profDr);
            }

            if (this._holder.TwoWidths != null)
            {
                if (ResetDefault) this._holder.TwoWidths.SetDefault();
                var outStream = new MemoryStream();
                var soapForm = new SoapFormatter();
                soapForm.Serialize(outStream, this._holder.TwoWidths);
                var profDr = this._startup.SizeClasses.NewSizeClassesRow();
                profDr.classID = this._holder.TwoWidths.ToString();
                profDr.classData = outStream.ToArray();
                this._startup.SizeClasses.AddSizeClassesRow(profDr);
            }

            if (this._holder.compSpltPos != null)
            {
                if (ResetDefault) this._holder.compSpltPos.SetDefault();
                var outStream = new MemoryStream();
                var soapForm = new SoapFormatter();
                soapForm.Serialize(outStream, this._holder.compSpltPos);
                var profDr = this._startup.SizeClasses.NewSizeClassesRow();
                profDr.classID = this._holder.compSpltPos.ToString();
                profDr.classData = outStream.ToArray();
                this._startup.SizeClasses.AddSizeClassesRow(profDr);
            }

            if (this._holder.TopWidths != null)
            {
                if (ResetDefault) this._holder.TopWidths.SetDefault();
                var outStream = new MemoryStream();
                var soapForm = new SoapFormatter();
                soapForm.Serialize(outStream, this._holder.TopWidths);
                var profDr = this._startup.SizeClasses.NewSizeClassesRow();
                profDr.classID = this._holder.TopWidths.ToString();
                profDr.classData = outStream.ToArray();
                this._startup.SizeClasses.AddSizeClassesRow(profDr);
            }

            if (this._holder.BotWidths != null)
            {
                if (ResetDefault) this._holder.BotWidths.SetDefault();
                var outStream = new MemoryStream();
                var soapForm = new SoapFormatter();
                soapForm.Serialize(outStream, this._holder.BotWidths);
                var profDr = this._startup.SizeClasses.NewSizeClassesRow();
                profDr.classID = this._holder.BotWidths.ToString();
                profDr.classData = outStream.ToArray();
                this._startup.SizeClasses.AddSizeClassesRow(profDr);
            }

            // controlSizer is stored between BotWidths and TopQCGrid, matching its place in
            // LoadClasses.
            if (this._holder.controlSizer != null)
            {
                if (ResetDefault) this._holder.controlSizer.SetDefault();
                var outStream = new MemoryStream();
                var soapForm = new SoapFormatter();
                soapForm.Serialize(outStream, this._holder.controlSizer);
                var profDr = this._startup.SizeClasses.NewSizeClassesRow();
                profDr.classID = this._holder.controlSizer.ToString();
                profDr.classData = outStream.ToArray();
                this._startup.SizeClasses.AddSizeClassesRow(profDr);
            }

            if (this._holder.TopQCGrid != null)
            {
                if (ResetDefault) this._holder.TopQCGrid.SetDefault();
                var outStream = new MemoryStream();
                var soapForm = new SoapFormatter();
                soapForm.Serialize(outStream, this._holder.TopQCGrid);
                var profDr = this._startup.SizeClasses.NewSizeClassesRow();
                profDr.classID = this._holder.TopQCGrid.ToString();
                profDr.classData = outStream.ToArray();
                this._startup.SizeClasses.AddSizeClassesRow(profDr);
            }

            if (this._holder.BotQCGrid != null)
            {
                if (ResetDefault) this._holder.BotQCGrid.SetDefault();
                var outStream = new MemoryStream();
                var soapForm = new SoapFormatter();
                soapForm.Serialize(outStream, this._holder.BotQCGrid);
                var profDr = this._startup.SizeClasses.NewSizeClassesRow();
                profDr.classID = this._holder.BotQCGrid.ToString();
                profDr.classData = outStream.ToArray();
                this._startup.SizeClasses.AddSizeClassesRow(profDr);
            }

            // SetDefault is called only when ResetDefault is true; otherwise the current values
            // are stored as they are.
            if (this._holder.EstPayGridSize != null)
            {
                if (ResetDefault) this._holder.EstPayGridSize.SetDefault();
                var outStream = new MemoryStream();
                var soapForm = new SoapFormatter();
                soapForm.Serialize(outStream, this._holder.EstPayGridSize);
                var profDr = this._startup.SizeClasses.NewSizeClassesRow();
                profDr.classID = this._holder.EstPayGridSize.ToString();
                profDr.classData = outStream.ToArray();
                this._startup.SizeClasses.AddSizeClassesRow(profDr);
            }

            if (this._holder.SearchRsltWs != null)
            {
                if (ResetDefault) this._holder.SearchRsltWs.SetDefault();
                var outStream = new MemoryStream();
                var soapForm = new SoapFormatter();
                soapForm.Serialize(outStream, this._holder.SearchRsltWs);
                var profDr = this._startup.SizeClasses.NewSizeClassesRow();
                profDr.classID = this._holder.SearchRsltWs.ToString();
                profDr.classData = outStream.ToArray();
                this._startup.SizeClasses.AddSizeClassesRow(profDr);
            }

            // This is the last field stored; after it the table holds only rows for non-null
            // fields.
            if (this._holder.EasyGridWidths != null)
            {
                if (ResetDefault) this._holder.EasyGridWidths.SetDefault();
                var outStream = new MemoryStream();
                var soapForm = new SoapFormatter();
                soapForm.Serialize(outStream, this._holder.EasyGridWidths);
                var profDr = this._startup.SizeClasses.NewSizeClassesRow();
                profDr.classID = this._holder.EasyGridWidths.ToString();
                profDr.classData = outStream.ToArray();
                this._startup.SizeClasses.AddSizeClassesRow(profDr);
            }

            // This write is unconditional. It runs even when no field was non-null and nothing was
            // added.
            using (var lu = new DataVdb.UpdateIndexedTable(this._sysData + @"\IntNetStartup.dat", this._startup,
                "SizeClasses"))
            {
                // Any nonzero return from Update is treated as an error code and shown in a modal
                // box owned by the holder's form. The method itself reports nothing to its caller.
                count = lu.Update(DataVdb.vdbDataLayer.IRPW, DataVdb.vdbDataLayer.BCPW);
                if (count != 0)
                {
                    MessageBox.Show(this._holder._frm, "Error updating Database.  Error code: " + count.ToString(),
                        "Update Startup Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion
    }
}
