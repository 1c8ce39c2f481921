/*
 * Brings the local read-write database INLocalRW.dat up to the release of the running assembly.
 * ConvertINLocalRW makes sure the SystemVersion table exists and loads the database into the typed
 * dsLocalRW set. It then compares the stored release with the assembly version and, for older
 * data, applies one-time option changes before saving the new release back. It returns 0 when
 * nothing needed doing or every step succeeded, and a distinct negative code for each step that
 * failed. The shared application object supplies the data folder and the feature list, and
 * receives the updated backup flag.
 */
#region Using Directives

using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataVdb;
using QUAMERACustomMessageBox;
using TypedDataSets;

#endregion

namespace InterestNet.DataProcessingLib
{
    public class SystemDataConverter : IDisposable
    {
        private readonly IntNetCtrls _IC;
        private readonly InterestNetSingleton.IntNetAppObj _ind;
        private bool disposed;

        public SystemDataConverter(IntNetCtrls IC)
        {
            _ind = InterestNetSingleton.IntNetAppObj.Instance;

            _IC = IC;
        }

        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in 
            // Dispose(bool disposing) below.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only records that disposal happened; the class holds nothing to release, so the
        /// disposing argument is not consulted.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!disposed)
                disposed = true;
        }

        ~SystemDataConverter()
        {
            Dispose(false);
        }

        /// <summary>
        /// Returns 0 on success or when the data is already current, -2 if the SystemVersion table
        /// cannot be added, -3 if the typed load fails, -4 if the old backup folder cannot be
        /// deleted and -5 if saving fails.
        /// </summary>
        public int ConvertINLocalRW()
        {
            var assemblyName = new System.Reflection.AssemblyName(
                System.Reflection.Assembly.GetExecutingAssembly().FullName);
            string release = assemblyName.Version.Major + "." + assemblyName.Version.Minor + "." +
                             assemblyName.Version.Build;
            string[] newRelease = release.Split('.');

            int newMajor = Convert.ToInt32(newRelease[0]);
            int newMinor = Convert.ToInt32(newRelease[1]);
            int newBuild = Convert.ToInt32(newRelease[2]);

            // Packs the version into one comparable integer: 7.1.6 gives 7*1000000 + 1*1000 + 6 =
            // 7001006. The ordering holds only while minor and build stay below 1000.
            int newVersion = newMajor * 1000000 + newMinor * 1000 + newBuild;

            //Verify dsLocalRW has SystemVersion table
            var ds = new DataSet();
            // Loaded into an untyped DataSet first so the tables actually present in the file can
            // be checked before the typed load below.
            int res = vdbDataLayer.LoadVDBtoDS(ds, _ind.SysData + "\\INLocalRW.dat");

            if (ds.Tables.Contains("SystemVersion") == false)
            {
                string sql =
                    @"CREATE TABLE [SystemVersion]
						(
						[CurrentRelease] varchar(100) NOT NULL ENCRYPTED
						);


						ALTER TABLE [SystemVersion]
						ADD
						CONSTRAINT [Primary Key] PRIMARY KEY ([CurrentRelease]);";

                res = vdbDataLayer.AddTableToDB(_ind.SysData + "\\INLocalRW.dat", "SystemVersion", sql, false);

                if (res != 0)
                {
                    QUAMERAMessageBox.Show(_IC.MainFrm, "Error adding SystemVersion table to LocalRW database",
                        "Data Error");
                    return -2;
                }
            }

            var dsRW = new dsLocalRW();
            res = vdbDataLayer.LoadVDBtoDS(dsRW, _ind.SysData + "\\INLocalRW.dat");

            if (res != 0)
                return -3;

            //See what version this data was acutally created under by the SystemVersion.Current release.
            string priorRelease = dsRW.SystemVersion.Count > 0 ? dsRW.SystemVersion[0].CurrentRelease : "1.0.0";

            // The stored release must have at least three dot-separated numeric parts, or the
            // conversions below throw.
            string[] oldRelease = priorRelease.Split('.');

            int oldMajor = Convert.ToInt32(oldRelease[0]);
            int oldMinor = Convert.ToInt32(oldRelease[1]);
            int oldBuild = Convert.ToInt32(oldRelease[2]);

            int oldVersion = oldMajor * 1000000 + oldMinor * 1000 + oldBuild;

            if (oldVersion < newVersion)
            {
                // One-time step for data older than 7.1.6 (7001006) when feature 102 or 104 is
                // present: option 1040 is switched off and the DMIfileBackups folder under the
                // backup location for that option is removed.
                if (oldVersion < 7001006)
                    if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
                    {
                        dsLocalRW.SystemOptionsRow sor = dsRW.SystemOptions.FindByOptionCode(1040);
                        sor.OptionValue = 0;

                        dsLocalRW.FileBackupLocationRow frow = dsRW.FileBackupLocation.FindByOptionCode(1040);

                        if (frow != null)
                            try
                            {
                                if (Directory.Exists(frow.Location + "\\DMIfileBackups"))
                                    Directory.Delete(frow.Location + "\\DMIfileBackups", true);
                            }
                            catch (Exception ex)
                            {
                                DataUtil.TraceWrite(ex);

                                // Returning here skips writing the new release, so nothing is
                                // saved and the same step runs again on the next conversion.
                                return -4;
                            }
                        // Reads back the value that was just set to 0, so the flag always ends up
                        // false on this path.
                        _ind.DMIBackups = dsRW.SystemOptions.FindByOptionCode(1040).OptionValue == 1;
                    }

                // Storing the running release means a later run compares equal versions and skips
                // every upgrade step.
                if (dsRW.SystemVersion.Count == 0)
                {
                    dsLocalRW.SystemVersionRow svRow = dsRW.SystemVersion.NewSystemVersionRow();
                    svRow.CurrentRelease = release;
                    dsRW.SystemVersion.AddSystemVersionRow(svRow);
                }
                else
                    dsRW.SystemVersion[0].CurrentRelease = release;

                if (dsRW.GetChanges() != null)
                {
                    res = 0;

                    // Writes back only the SystemVersion, SystemOptions and FileBackupLocation
                    // tables; the update object is disposed before its result is checked.
                    using (var vdbUp = new UpdateIndexedTable(_ind.SysData + "\\INLocalRW.dat", dsRW,
                        new[] { "SystemVersion", "SystemOptions", "FileBackupLocation" }))
                        res = vdbUp.Update(vdbDataLayer.IRPW, vdbDataLayer.BCPW);

                    if (res != 0)
                    {
                        QUAMERAMessageBox.Show(
                            "An error occurred saving default options.  Please contact Support and provide the following error code: " +
                            res, "Database Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return -5;
                    }
                }
            }

            return 0;
        }
    }
}
