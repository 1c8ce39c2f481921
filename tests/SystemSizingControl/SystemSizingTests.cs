/*
 * Checks that window sizes and menu state written into the startup file through the maintenance
 * classes come back when a fresh holder loads that file. Each test gets its own temporary
 * directory, the constructor creates a startup file in it, and Dispose removes the directory. Read
 * stands in for a program start by loading the file into a typed Startup set. SaveSizes stands in
 * for a close by writing a holder's sizes into that set.
 */
using System;
using System.Drawing;
using System.IO;
using DataVdb;
using SystemSizingControl;
using Xunit;

namespace Tests
{
    public class SystemSizingTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ssc" + Guid.NewGuid().ToString("N"));

        public SystemSizingTests()
        {
            Directory.CreateDirectory(_dir);
            // The data layer keeps these passwords in static properties, so they must be set
            // before the startup file is created or read.
            vdbDataLayer.IRPW = "InterestNet-System"; vdbDataLayer.BCPW = "InterestNet-Client";
            vdbDataLayer.CRPW = "InterestNet-Help"; vdbDataLayer.OPW = "f48-old";
            Assert.Equal(0, new createStartup(_dir + "\\IntNetStartup.dat", "StartupData").CreateStartupFile());
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        // As 013's GetOrSetStartup reads the file.
        private TypedDataSets.Startup Read()
        {
            var st = new TypedDataSets.Startup();
            Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(st, _dir + "\\IntNetStartup.dat"));
            // Marks the loaded rows unchanged, so anything the maintenance classes write
            // afterwards shows up as a change against what the file held.
            st.AcceptChanges();
            return st;
        }

        // As 013's FormNav load makes every holder before reading the stored sizes.
        private static SizeHolder NewHolder()
        {
            var sh = new SizeHolder();
            // Fills every public field except _frm with a new instance from its parameterless
            // constructor, so the holder has no null parts.
            foreach (var f in typeof(SizeHolder).GetFields())
                if (f.Name != "_frm") f.SetValue(sh, Activator.CreateInstance(f.FieldType));
            return sh;
        }

        private void SaveSizes(SizeHolder sh, TypedDataSets.Startup st)
        {
            using (var m = new SizeClassMaint(sh)) { m.SysData = _dir; m.Startup = st; m.UpdateClasses(false); }
        }

        [Fact]
        public void SizesSavedOnCloseReadBackOnNextStart()
        {
            SizeHolder sh = NewHolder();
            sh.txnWidths.DescWidth = 333f;
            sh.controlSizer.SetContolSize("pnlTop", new Size(10, 20));
            SaveSizes(sh, Read());
            sh.controlSizer.SetContolSize("pnlTop", new Size(30, 40));
            SaveSizes(sh, Read()); // a second close replaces the rows already stored

            SizeHolder back = NewHolder();
            using (var m = new SizeClassMaint(back)) { m.Startup = Read(); m.LoadClasses(); }
            Assert.Equal(333f, back.txnWidths.DescWidth);
            Assert.Equal(new Size(30, 40), back.controlSizer.GetControlSize("pnlTop"));
            // The row count after two saves shows that the second close did not add a second set
            // of rows.
            Assert.Equal(16, Read().SizeClasses.Count);
        }

        [Fact]
        public void MenuStateSavedAfterSizesReadsBack()
        {
            TypedDataSets.Startup st = Read();
            // The same Startup set takes the sizes and then the menu state, so the second write
            // must work on a set the first write has already changed.
            SaveSizes(NewHolder(), st);
            var sh = new StateHolder { menuState = new MenuState() };
            sh.menuState.SetMenuState("lgModules", true, new Size(200, 90));
            using (var m = new MenuStateMaint(sh)) { m.SysData = _dir; m.Startup = st; m.UpdateClasses(false); }

            var back = new StateHolder { menuState = new MenuState() };
            using (var m = new MenuStateMaint(back))
            {
                m.Startup = Read();
                m.LoadClasses();
                Assert.True(m.MSExists);
            }
            MenuState.MenuItemStatus s = back.menuState.GetMenuState("lgModules");
            Assert.True(s.expand);
            Assert.Equal(new Size(200, 90), s.controlSize);
        }
    }
}
