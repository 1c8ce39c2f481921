/*
 * Keeps one MenuState object, held in a shared StateHolder, in step with one row of the
 * SizeClasses table of a typed Startup dataset. The row stores the object as SOAP-serialized bytes
 * under its ToString() value. The caller sets Startup and SysData first. LoadClasses then replaces
 * the holder's menuState with the stored copy. UpdateClasses deletes the stored row, writes the
 * table to IntNetStartup.dat, adds a fresh serialized row and writes again, showing any data-layer
 * error code in a message box owned by the holder's form.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Soap;

namespace SystemSizingControl
{
    /// <summary>
    /// MenuStateMaint takes data from instance variable <tt>SysData</tt> and 
    /// <tt>Startup</tt> to retrieve and store MenuState instance variable values.
    /// </summary>
    public sealed class MenuStateMaint : IDisposable
    {
        #region Class instance variables
        private StateHolder _holder;
        private TypedDataSets.Startup _startup;
        private string _sysData;
        #endregion

        #region IDisposable implementation
        private bool disposed = false;
        #endregion

        #region constructor
        public MenuStateMaint(StateHolder holder)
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
        ~MenuStateMaint()
        {
            // Simply Call Dispose explicitly, this could promote
            // a managed resource to the generational heap and 
            // thereby extend its life.
            this.Dispose(false);
        }

        #endregion

        #region methods
        private Stream GetClass(TypedDataSets.Startup.SizeClassesRow dr)
        {
            Stream xmlStream = new MemoryStream(dr.classData.Length);
            xmlStream.Write(dr.classData, 0, dr.classData.Length);
            // The Write leaves the position at the end, so rewinding lets Deserialize read from
            // the first byte.
            xmlStream.Position = 0;
            return xmlStream;
        }

        /// <summary>
        /// True only when the last LoadClasses found the matching row and the loaded MenuState
        /// reports at least one control.
        /// </summary>
        private bool _msExists;
        public bool MSExists
        {
            get
            {
                return this._msExists;
            }
        }
        public void LoadClasses()
        {
            this._msExists = false;
            foreach (TypedDataSets.Startup.SizeClassesRow dr in this._startup.SizeClasses)
            {
                // Any exception from a null menuState, bad bytes or a failed cast is swallowed for
                // this row. A failure before the assignment leaves the holder's menuState
                // unchanged.
                try
                {
                    // The key is the current object's ToString() value, so menuState must already
                    // hold an instance. After a match, later rows are compared against the loaded
                    // object's ToString().
                    if (dr.classID == this._holder.menuState.ToString())
                    {
                        var soapForm = new SoapFormatter();
                        this._holder.menuState = (MenuState)soapForm.Deserialize(this.GetClass(dr));
                        if (this._holder.menuState.ControlCount > 0)
                        {
                            this._msExists = true;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// AcceptChanges first marks every row Unchanged, so the only pending row states afterwards
        /// are the deletion and the addition made here. With ResetDefault true, SetDefault resets
        /// the holder's own object before it is stored, so both the memory copy and the saved copy
        /// hold defaults.
        /// </summary>
        public void UpdateClasses(bool ResetDefault)
        {
            // Remove 'IsDirty'
            this._startup.SizeClasses.AcceptChanges();

            int count = 0;
            if (this._holder.menuState != null)
            { 
                // Single quotes are doubled to escape them inside the filter literal; a key of A'B
                // becomes ClassID = 'A''B'.
                foreach (DataRow dr in this._startup.SizeClasses.Select("ClassID = '" + this._holder.menuState.ToString().Replace("'", "''") + "'"))
                {
                    dr.Delete();
                    count++;
                }
            }
            // The first write happens only if a stored row was deleted. count is then reused for
            // the data layer's return code, and any nonzero value is shown as an error.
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

            if (this._holder.menuState != null)
            {
                if (ResetDefault) this._holder.menuState.SetDefault();
                var outStream = new MemoryStream();
                var soapForm = new SoapFormatter();
                soapForm.Serialize(outStream, this._holder.menuState);
                var profDr = this._startup.SizeClasses.NewSizeClassesRow();
                profDr.classID = this._holder.menuState.ToString();
                profDr.classData = outStream.ToArray();
                this._startup.SizeClasses.AddSizeClassesRow(profDr);
            }

            // The second write runs only when the table holds a current row whose ClassID is the
            // literal MenuState. If menuState's ToString() returns anything else, the new row is
            // added in memory but this method does not write it.
            if (this._startup.SizeClasses.Select("ClassID='MenuState'").Length > 0)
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
        }
        #endregion
    }
}
