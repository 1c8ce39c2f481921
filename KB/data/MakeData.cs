// Built by mcs and run by KB.csproj after the build, in bin/HelpSystem/, with this folder as argument. Makes under
// MimeLix/, the tree that belongs under CommonApplicationData: CommonLocalData/IntNet/LocalSettings.dit from
// LocalSettings.sql; CommonCentralData/HelpSystemData/Data/KBHelpGen.dit, KBHelpPrv.dit and KBHelpIRS.dit (tables made
// by DataVdb.KBFuncs.CreateNewVdb, rows from KBHelp.sql); and HelpSystemData/KBHelp/<folder>/<name>.pdf from each
// KBHelp/<folder>/<name>.txt (pages split at lines "---"; a page's first line is its title).
using System;
using System.IO;
using System.Linq;
using VistaDB.Provider;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

static class MakeData
{
    /// <summary>Runs a script of the .sql files (their "--" comment lines left out) in the database file.</summary>
    static void Run(string file, string sql)
    {
        sql = string.Join("\n", sql.Split('\n').Where(l => !l.TrimStart().StartsWith("--")));
        using (var conn = new VistaDBConnection("Data Source = '" + file + "'"))
        using (var cmd = new VistaDBCommand(sql, conn))
        {
            if (File.Exists(file)) conn.Open();
            cmd.ExecuteNonQuery();
        }
    }

    static void Main(string[] args)
    {
        string src = args[0] + "/";
        string local = "MimeLix/CommonLocalData/IntNet/";
        string central = "MimeLix/CommonCentralData/HelpSystemData/";
        Directory.CreateDirectory(local);
        Directory.CreateDirectory(central + "Data");

        File.Delete(local + "LocalSettings.dit");
        Run(local + "LocalSettings.dit", "CREATE DATABASE \"" + local + "LocalSettings.dit\", PAGE SIZE 8, LCID 1033, CASE SENSITIVE false;\n"
            + File.ReadAllText(src + "LocalSettings.sql"));

        foreach (string name in new[] { "Gen", "Prv", "IRS" })
        {
            string file = central + "Data/KBHelp" + name + ".dit";
            if (DataVdb.KBFuncs.CreateNewVdb(file, true, 1) != 0) throw new Exception("Cannot create " + file);
            Run(file, File.ReadAllText(src + "KBHelp.sql"));
        }

        foreach (string txt in Directory.GetFiles(src + "KBHelp", "*.txt", SearchOption.AllDirectories))
        {
            var builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            foreach (string text in File.ReadAllText(txt).Split(new[] { "---\n" }, StringSplitOptions.None))
            {
                PdfPageBuilder page = builder.AddPage(PageSize.Letter);
                double y = 720;
                foreach (string line in text.Split('\n').Where(l => l.Trim().Length > 0))
                {
                    page.AddText(line, y == 720 ? 18 : 11, new PdfPoint(72, y), font);
                    y -= 24;
                }
            }
            string pdf = central + txt.Substring(src.Length, txt.Length - src.Length - 4) + ".pdf";
            Directory.CreateDirectory(Path.GetDirectoryName(pdf));
            File.WriteAllBytes(pdf, builder.Build());
        }
    }
}
