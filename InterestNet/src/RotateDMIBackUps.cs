/*
 * Moves a temporary file into a rotating set of numbered backup files inside one folder. Rotate
 * probes the names prefix01, prefix02 and so on up to NumberOfBackUpCopies and moves the file into
 * the first missing name. When every slot exists, it lists the prefix-matching files other than
 * the temporary one and overwrites the one with the oldest last-access time. The two DataTables
 * built for that step stay in fields until Dispose releases them.
 */
using System;
using System.IO;
using System.Data;

namespace InterestNet
{
    public sealed class RotateDMIBackUps : IDisposable
    {
        private string _userPath;
        private string _fn;
        private int _cnt;
        private string _tmpName;
        /// <summary>
        /// Starts at 2 and can only be raised to another positive value through the property.
        /// </summary>
        private int numberofbackupcopies;

        private System.Data.DataTable _dtFiles;
        private System.Data.DataTable _dtSorted;

        /// <param name="UserPath">The path to the folder where the files will be backed up.</param>
        /// <param name="fn">The prefix of the numbered backup file names.</param>
        /// <param name="tmpName">The name of the file that is moved into the backup rotation.</param>
        public RotateDMIBackUps(string UserPath, string fn, string tmpName)
        {
            _userPath = UserPath;
            _fn = fn;
            _tmpName = tmpName;
            numberofbackupcopies = 2;
        }

        public int NumberOfBackUpCopies
        {
            get
            {
                return numberofbackupcopies;
            }
            set
            {
                // Zero or negative values are ignored, so the previous count stays in effect.
                if (value > 0)
                {
                    numberofbackupcopies = value;
                }
            }
        }

        #region[ IDisposable Implementation ]

        private bool disposed = false;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer passes false, which skips the managed tables; the flag makes repeated
        /// calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (_dtFiles != null)
                    {
                        _dtFiles.Dispose();
                    }

                    if (_dtSorted != null)
                    {
                        _dtSorted.Dispose();
                    }
                }
                disposed = true;
            }
        }

        ~RotateDMIBackUps()
        {
            Dispose(false);
        }
        #endregion

        /// <summary>This method checks the set number of backup files; if all exist, it overwrites
        /// the least recently accessed one, otherwise it uses the next free number.</summary>
        public void Rotate()
        {
            bool found = false;
            _cnt = 0;
            // With 2 copies, when prefix01 and prefix02 both exist, _cnt reaches 3, exceeds the
            // limit and marks every slot as taken.
            do
            {
                _cnt++;
                if (_cnt > numberofbackupcopies)
                {
                    found = true;
                    break;
                }
            } while (File.Exists(_userPath + @"\" + _fn + _cnt.ToString().PadLeft(2, '0')));

            if (found == true)
            {
                _dtFiles = new DataTable("Files");
                _dtFiles.Columns.Add("FN", typeof(string));
                _dtFiles.Columns.Add("CT", typeof(DateTime));

                DirectoryInfo dirInfo = new DirectoryInfo(_userPath);
                // The wildcard can also match the temporary file and other names sharing the
                // prefix.
                FileInfo[] fileList = dirInfo.GetFiles(_fn + "*");
                foreach (FileInfo info in fileList)
                {
                    _dtFiles.Rows.Add(new object[] { info.Name, info.LastAccessTime });
                }

                // The name is embedded in a RowFilter string literal, so its single quotes are
                // doubled.
                string tName = _tmpName.Replace("'", "''");
                // Ascending sort on CT puts the least recently accessed file in row 0.
                _dtSorted = new DataView(_dtFiles, "FN <>'" + tName + "'", "CT", DataViewRowState.CurrentRows).ToTable("Sorted");

                // Failures, including an empty sorted table, are traced instead of thrown.
                try
                {
                    File.Delete(_userPath + @"\" + _dtSorted.Rows[0]["FN"].ToString());
                    File.Move(_userPath + @"\" + _tmpName, _userPath + @"\" + _dtSorted.Rows[0]["FN"].ToString());
                }
                catch (Exception ex)
                { DataUtil.TraceWrite(ex); }
            }
            else
            {
                try
                {
                    // For example, _cnt 2 becomes the suffix "02".
                    File.Move(_userPath + @"\" + _tmpName, _userPath + @"\" + _fn + _cnt.ToString().PadLeft(2, '0'));
                }
                catch (Exception ex)
                { DataUtil.TraceWrite(ex); }
            }
        }
    }
}
