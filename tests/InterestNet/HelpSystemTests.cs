using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using InterestNet;
using InterestNetSingleton;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>The knowledge base (016 KB.EXE) the main program's Help menu starts, and its end with the program.</summary>
    public class HelpSystemTests
    {
        [Fact]
        public void KBStartedFromTheHelpMenuClosesWithTheProgram()
        {
            new InterestNetStartTests();   // the shipped data where the program reads it, the passwords the start sets
            // The help links as a user's machine holds them (016's build writes them under bin/HelpSystem/MimeLix).
            string dit = "/MimeLix/CommonCentralData/HelpSystemData/Data/KBHelpGen.dit", common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            if (!File.Exists(common + dit))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(common + dit));
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HelpSystem") + dit, common + dit);
            }
            Process kb;
            // What opening and closing the file may report (the recent-file list's save) is answered.
            using (new DialogAnswers())
            {
                InterestNetStartTests.NewMain().Dispose();
                IntNetAppObj.Instance.HelpSystem = null;   // as the program starts: no help window yet
                string path = InterestNetStartTests.NewClientFile("HELP");
                Mainform2 main = Mainform2.CreateTopLevelWindow(ref path, false, null, out int code);
                // The program's folder ends in a separator, so KB.EXE started as Root\HelpSystem\KB.EXE finds its
                // assemblies in bin/; this test host's AppDomain.BaseDirectory does not, so they are named to the child.
                Environment.SetEnvironmentVariable("MONO_PATH", AppDomain.CurrentDomain.BaseDirectory);
                try
                {
                    Menu(main, "Help");
                    kb = IntNetAppObj.Instance.HelpSystem;
                    Assert.NotNull(kb);
                    Assert.False(kb.WaitForExit(2000));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MONO_PATH", null);
                    main.Close();
                    File.Delete(path);
                }
            }
            Assert.True(kb.WaitForExit(10000));
        }
    }
}
