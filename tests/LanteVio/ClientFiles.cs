using System;
using System.Collections;
using System.Data;
using System.IO;
using DataVdb;
using TypedDataSets;
using Xunit;

namespace Tests
{
    /// <summary>Client files made through 003's data layer, with the local settings file the programs read.</summary>
    public sealed class ClientFiles : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "cf" + Guid.NewGuid().ToString("N"));
        public static readonly string LocalRW = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/MimeLix/CommonLocalData/IntNet/INLocalRW.dat";
        private readonly bool _madeLocalRW;

        public ClientFiles()
        {
            Directory.CreateDirectory(Dir);
            // Set before the programs run, so they do not ask updateInf.dll for the passwords: the build's own
            // (build/UpdateInf), which the machine-wide files the programs share are made with.
            vdbDataLayer.IRPW = "InterestNet-System"; vdbDataLayer.OIRPW = "ir-old";
            vdbDataLayer.BCPW = "InterestNet-Client"; vdbDataLayer.OBCPW = "bc-old";
            vdbDataLayer.CRPW = "InterestNet-Help"; vdbDataLayer.OPW = "f48-old";
            if (!File.Exists(LocalRW))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LocalRW));
                Assert.Equal(0, new CreateINLocalRW(LocalRW).CreateINLocalRWFile());
                _madeLocalRW = true;
            }
        }

        public void Dispose()
        {
            Directory.Delete(Dir, true);
            if (_madeLocalRW) File.Delete(LocalRW);
        }

        public static T Load<T>(T ds, string file) where T : DataSet
        {
            string[] names = new string[ds.Tables.Count];
            for (int i = 0; i < names.Length; i++) names[i] = ds.Tables[i].TableName;
            Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(ds, file, names));
            return ds;
        }

        /// <summary>A client file stored as "Client" (identifier 4242, client John Smith) holding what fill adds.</summary>
        public string Make(string name, Action<dsModule, dsProc> fill)
        {
            string file = Path.Combine(Dir, name);
            var info = new DataTable();
            Assert.Equal(0, vdbDataLayer.CreateNewVdb(file, true, new ArrayList { "dsGeneral", "dsModule", "dsProc", "dsAcctAnal" }, ref info));
            DataSet g = Load(new dsGeneral(), file), m = Load(new dsModule(), file), p = Load(new dsProc(), file);
            dsGeneral.FileInfoRow fi = ((dsGeneral)g).FileInfo.NewFileInfoRow();
            fi.nVersion = 0; fi.FileName = "Client"; fi.Identifier = 4242; fi.ClientName = "John Smith";
            ((dsGeneral)g).FileInfo.AddFileInfoRow(fi);
            fill((dsModule)m, (dsProc)p);
            Assert.Equal(0, vdbDataLayer.SaveDataChanges(file, ref m, ref g));
            Assert.Equal(0, vdbDataLayer.SaveDataChanges(file, ref p, ref g));
            Assert.Equal(0, vdbDataLayer.SaveDataChanges(file, ref g, ref g));
            return file;
        }
    }
}
