/*
 * Tests of the DataVdb file layer. Each test gets its own temporary folder, and Dispose deletes
 * it. The constructor sets vdbDataLayer's static password fields, so every file is written and
 * read under known values. Most tests build their files with MakeStartup and read them back with
 * Load. The last test runs InterestNetUtils.exe against the machine-wide startup file and puts
 * that file back afterwards.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using DataVdb;
using Xunit;

namespace Tests
{
    public class DataVdbTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" form makes the folder name unique for each test instance, so no two
        /// tests share files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "vdb" + Guid.NewGuid().ToString("N"));

        public DataVdbTests()
        {
            Directory.CreateDirectory(_dir);
            // Every vdbDataLayer call reads these static fields. xUnit builds a new instance for
            // each test, so this resets any passwords a previous test changed.
            vdbDataLayer.IRPW = "InterestNet-System"; vdbDataLayer.OIRPW = "ir-old";
            vdbDataLayer.BCPW = "InterestNet-Client"; vdbDataLayer.OBCPW = "bc-old";
            vdbDataLayer.CRPW = "InterestNet-Help"; vdbDataLayer.OPW = "f48-old";
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Any nonzero status fails the test at the assert. The table comes back null if the file
        /// has no table of that name.
        /// </summary>
        private static DataTable Load(string file, string table)
        {
            var ds = new DataSet();
            Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(ds, file, table));
            return ds.Tables[table];
        }

        /// <summary>
        /// Creates an empty StartupData file, then writes one row through UpdateIndexedTable under
        /// the current IRPW and OIRPW. The file is therefore keyed with whatever IRPW holds at the
        /// time of the call, which the rekey test relies on.
        /// </summary>
        private static string MakeStartup(string file, string reminder)
        {
            Assert.Equal(0, new createStartup(file, "StartupData").CreateStartupFile());
            // The loaded table is used only to reach its DataSet, which carries the file's schema
            // for the row added next.
            DataSet ds = Load(file, "StartupData").DataSet;
            ds.Tables["StartupData"].Rows.Add(6, "UpdateReminder", 1, reminder);
            using (var uit = new UpdateIndexedTable(file, ds, "StartupData"))
                Assert.Equal(0, uit.Update(vdbDataLayer.IRPW, vdbDataLayer.OIRPW));
            return file;
        }

        [Fact]
        public void CreateClassesMakeTheSystemFiles()
        {
            Assert.Equal(0, new createSysDLK(_dir + "\\Sys.DLK", "UserLicenseData").CreateDLK());
            Assert.Equal(0, new createCommonData(_dir + "\\CentralRW.dat", "RunMethToggle").CreateCommonSettingsFile());
            Assert.Equal(0, new CreateAASLocalRW(_dir + "\\AASLocalRW.dat").CreateAASLocalRWFile());
            Assert.Equal(0, new CreateINLocalRW(_dir + "\\INLocalRW.dat").CreateINLocalRWFile());
            Assert.Equal(0, new createLocalResultsRW(_dir + "\\LocalResultRW.dat").CreateLocalResultRWFile());
            Assert.Equal(0, new createStartup(_dir + "\\IntNetStartup.dat", "StartupData").CreateStartupFile());
            // Each newly created file reads back with no rows. INLocalRW's FileDefaults is checked
            // through its Identifier column's default value instead.
            Assert.Empty(Load(_dir + "/Sys.DLK", "UserLicenseData").Rows);
            Assert.Empty(Load(_dir + "/CentralRW.dat", "RunMethToggle").Rows);
            Assert.Empty(Load(_dir + "/AASLocalRW.dat", "SystemDefaults").Rows);
            Assert.Equal("0", Load(_dir + "/INLocalRW.dat", "FileDefaults").Columns["Identifier"].DefaultValue.ToString());
            Assert.Empty(Load(_dir + "/LocalResultRW.dat", "QSum").Rows);
            Assert.Empty(Load(_dir + "/IntNetStartup.dat", "SizeClasses").Rows);
        }

        [Fact]
        public void RowsWrittenThroughUpdateIndexedTableReadBack()
        {
            // Rows[0] is the row MakeStartup added: 6, "UpdateReminder", 1, and the reminder "1".
            DataRow row = Load(MakeStartup(_dir + "/IntNetStartup.dat", "1"), "StartupData").Rows[0];
            Assert.Equal(new object[] { 6, "UpdateReminder", 1, "1" }, row.ItemArray);
        }

        [Fact]
        public void ClientFileRowsSavedReadBackAndCounted()
        {
            string file = _dir + "/client.DMI";
            var tblInfo = new DataTable();
            Assert.Equal(0, vdbDataLayer.CreateNewVdb(file, true, new ArrayList { "dsGeneral", "dsModule" }, ref tblInfo));
            var ds = new DataSet();
            Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(ds, file));
            // general carries copies of only DBInfo and TblInfo, and SaveDataChanges takes it
            // alongside the full set.
            DataSet general = new DataSet();
            general.Tables.Add(ds.Tables["DBInfo"].Copy());
            general.Tables.Add(ds.Tables["TblInfo"].Copy());
            DataRow m = ds.Tables["Module"].NewRow();
            m["ModNo"] = 7; m["IDNo"] = "12-3456789";
            ds.Tables["Module"].Rows.Add(m);
            Assert.Equal(0, vdbDataLayer.SaveDataChanges(file, ref ds, ref general, "Module"));
            Assert.Equal("12-3456789", Load(file, "Module").Rows[0]["IDNo"]);
            // After this one save of the Module table, the test expects its TblInfo row, matched
            // by the upper-case name MODULE, to show an UpdateCnt of 2.
            Assert.Equal(2, Load(file, "TblInfo").Select("TblName = 'MODULE'")[0]["UpdateCnt"]);
            // A rewrite that fails (here the set lacks the named table) leaves the file's rows as they were.
            Assert.Equal(-99, vdbDataLayer.OverWriteTables(file, ref general, "Module"));
            // Both OverWriteTables overloads must return -99 here, and the reload below shows the
            // saved row is still in place.
            Assert.Equal(-99, vdbDataLayer.OverWriteTables(file, ref general, ref general, "Module"));
            Assert.Equal("12-3456789", Load(file, "Module").Rows[0]["IDNo"]);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            string file = MakeStartup(_dir + "/IntNetStartup.dat", "1");
            vdbDataLayer.IRPW = "guess";
            // -47 is the status LoadVDBtoDS returns when the file cannot be opened with the set
            // passwords.
            Assert.Equal(-47, vdbDataLayer.LoadVDBtoDS(new DataSet(), file));
        }

        [Fact]
        public void FileWithTheOldPasswordIsRekeyedOnOpen()
        {
            // The file is written under the old value. Opening it with the current value in IRPW
            // and the old one in OIRPW succeeds. Afterwards neither field holds the current value,
            // and the open is refused. That refusal shows the first open rekeyed the file.
            vdbDataLayer.IRPW = "ir-old";
            string file = MakeStartup(_dir + "/IntNetStartup.dat", "1");
            vdbDataLayer.IRPW = "InterestNet-System";
            Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(new DataSet(), file));
            vdbDataLayer.IRPW = "ir-old"; vdbDataLayer.OIRPW = "other";
            Assert.Equal(-47, vdbDataLayer.LoadVDBtoDS(new DataSet(), file));
        }

        [Fact]
        public void AddFieldToTableFillsExistingRowsOnce()
        {
            string file = MakeStartup(_dir + "/IntNetStartup.dat", "1");
            Assert.Equal(0, vdbDataLayer.AddFieldToTable(file, "StartupData", "Extra", "C10", "it's", false));
            // Adding an existing field name returns 1 and leaves the values alone, so the row
            // keeps "it's" from the first call.
            Assert.Equal(1, vdbDataLayer.AddFieldToTable(file, "StartupData", "Extra", "I", "0", false));
            Assert.Equal("it's", Load(file, "StartupData").Rows[0]["Extra"]);
        }

        private static string RunUtils(string stdin)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InterestNetUtils.exe");
            // Standard input is closed after writing, so the tool's reads come to an end. All
            // output is read before the wait, and the wait gives up after 60 seconds.
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            // MONO_IOMAP=all makes Mono match file paths regardless of case and separator style.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(psi))
            {
                p.StandardInput.Write(stdin);
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(60000));
                return output;
            }
        }

        [Fact]
        public void InterestNetUtilsSwitchesOffTheReminderOrSaysTheFileIsMissing()
        {
            string file = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/MimeLix/CommonLocalData/IntNet/IntNetStartup.dat";
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // The machine's startup file, which the main program's tests share, is put back afterwards.
            byte[] machine = File.Exists(file) ? File.ReadAllBytes(file) : null;
            File.Delete(file);
            Assert.Contains("startup file does not exist", RunUtils("\n"));
            // The tool reads the system password from bin/updateInf.dll, written by build/UpdateInf.
            vdbDataLayer.IRPW = "InterestNet-System";
            MakeStartup(file, "1");
            try
            {
                // Three newlines of input answer the tool. It then leaves the row's ItemData at
                // "0" where MakeStartup wrote "1".
                Assert.Contains("successfully turned off", RunUtils("\n\n\n"));
                Assert.Equal("0", Load(file, "StartupData").Rows[0]["ItemData"]);
            }
            finally { File.Delete(file); if (machine != null) File.WriteAllBytes(file, machine); }
        }
    }
}
