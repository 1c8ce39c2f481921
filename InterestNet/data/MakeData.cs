// Built by mcs and run by InterestNet.csproj after the build, in bin/, with this folder as argument. Makes under
// MimeLix/CommonCentralData/, the tree that belongs under CommonApplicationData, the data files the program reads
// and does not create itself: StaticINData.dat, JurInt.VISF, CustomFeatures.dat, Goyanur.DLK, GoyanurB.DLK and
// DMI.SAC and SysDataAAS.dat, each from the .sql file of the same name (DMI.SAC from DMISAC.sql); vtbltypes.txt, the
// field definitions (table 1000) of the vertical text files of version 6 client files, which SOL processing asks to be
// there (no definitions: none of those files ships); and GALDANEX/TPSInternalData.dat, the
// transcript plug-in's own tables, and MimeLix/CommonLocalData/IntNet/IRS/IN_WebServEP.dat, the IRS service endpoints,
// with the system password the program (and, handed on, the plug-in) opens them with (from updateInf.dll in bin/,
// given to this program as it is signed with the build key).
using System;
using System.IO;
using System.Linq;
using VistaDB.Provider;

static class MakeData
{
    static string password;

    /// <summary>Creates the database file and runs the script (its "--" comment lines left out) in it.</summary>
    static void Make(string file, string sqlFile)
    {
        string sql = string.Join("\n", File.ReadAllLines(sqlFile).Where(l => !l.TrimStart().StartsWith("--")));
        File.Delete(file);
        using (var conn = new VistaDBConnection("Data Source = '" + file + "'"))
        using (var cmd = new VistaDBCommand("CREATE DATABASE \"" + file + "\", PASSWORD \"" + password + "\", PAGE SIZE 8, LCID 1033, CASE SENSITIVE false;\n" + sql, conn))
        {
            cmd.ExecuteNonQuery();
        }
    }

    static void Main(string[] args)
    {
        string src = args[0] + "/";
        var passwords = new processINF.SerialLoaderRO(".");
        if (!passwords.Unload())
            throw new InvalidOperationException("updateInf.dll gives no passwords to this program");
        password = passwords.sIR;
        string central = "MimeLix/CommonCentralData/";
        Directory.CreateDirectory(central);
        Make(central + "StaticINData.dat", src + "StaticINData.sql");
        Make(central + "JurInt.VISF", src + "JurInt.sql");
        Make(central + "CustomFeatures.dat", src + "CustomFeatures.sql");
        Make(central + "Goyanur.DLK", src + "Goyanur.sql");
        Make(central + "GoyanurB.DLK", src + "GoyanurB.sql");
        Make(central + "DMI.SAC", src + "DMISAC.sql");
        Make(central + "SysDataAAS.dat", src + "SysDataAAS.sql");
        File.WriteAllLines(central + "vtbltypes.txt", new[] { "0", "T1000" });
        Directory.CreateDirectory(central + "GALDANEX");
        Make(central + "GALDANEX/TPSInternalData.dat", src + "TPSInternalData.sql");
        Directory.CreateDirectory("MimeLix/CommonLocalData/IntNet/IRS");
        Make("MimeLix/CommonLocalData/IntNet/IRS/IN_WebServEP.dat", src + "IN_WebServEP.sql");
    }
}
