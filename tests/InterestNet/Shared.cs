using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using InterestNet;
using Xunit;

namespace Tests
{
    /// <summary>What the tests share: a row of a table, a field or method of a program's class, a control by its name, a pick in the main menu, answers to its dialogs.</summary>
    static class Shared
    {
        internal static readonly BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>A field of o, declared in its class or a base class.</summary>
        internal static T Field<T>(object o, string name)
        {
            Type t = o.GetType();
            while (t.GetField(name, Any) == null) t = t.BaseType;
            return (T)t.GetField(name, Any).GetValue(o);
        }

        /// <summary>The program's own App_ThreadException, which its start joins to Application.ThreadException.</summary>
        internal static System.Threading.ThreadExceptionEventHandler ErrorHandler(Type program)
        {
            return (System.Threading.ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(System.Threading.ThreadExceptionEventHandler),
                program.GetMethod("App_ThreadException", BindingFlags.NonPublic | BindingFlags.Static));
        }

        /// <summary>Calls a method of o, declared in its class or a base class.</summary>
        internal static object Call(object o, string name, params object[] args)
        {
            Type t = o.GetType();
            while (t.GetMethod(name, Any) == null) t = t.BaseType;
            return t.GetMethod(name, Any).Invoke(o, args);
        }

        /// <summary>The control of that name in c or below it; null where there is none.</summary>
        internal static Control Find(Control c, string name) =>
            c.Name == name ? c : c.Controls.Cast<Control>().Select(k => Find(k, name)).FirstOrDefault(k => k != null);

        /// <summary>The main window's navigation, whose handlers the screens' events reach.</summary>
        internal static object Nav(Mainform2 main) => Field<object>(main, "FormNavigation");

        /// <summary>Picks item in the main menu as a click on it does; false where the program refuses it.</summary>
        internal static bool Menu(Mainform2 main, string item) => (bool)Call(Nav(main), "MainformMenu_SelectionClick", item);

        /// <summary>Multi-Module on the modules with netting on, processed to the end of 2024.</summary>
        internal static MultiModuleProcessingCtrl NettedRun(Mainform2 main, params int[] mods)
        {
            Assert.True(Menu(main, "MultMod"));
            Call(Nav(main), "MultiModuleSelection_UpdateMods", mods.ToList());
            MultiModuleProcessingCtrl proc = main.IC.MultiModuleProcessing;
            proc.RunToDate = 20241231;
            var chk = (CheckBox)Find(proc, "chkNettingOn");
            chk.Checked = true;
            Call(proc, "chkNettingOn_Click", chk, EventArgs.Empty);
            ((Button)Find(proc, "btnProcess")).PerformClick();
            return proc;
        }

        /// <summary>Answers each modal dialog as it opens with OK, handing on its caption and text; until the timer is disposed.</summary>
        internal static Timer AnswerDialogs(Action<string> seen)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (d == null) return;
                seen(d.Text + ": " + d.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(d));
                d.DialogResult = DialogResult.OK;
            };
            timer.Start();
            return timer;
        }

        /// <summary>Adds a row to t: the named values, the other columns 0, empty or (a date that must be given) DateTime.MinValue.</summary>
        internal static DataRow Row(DataTable t, params object[] nv)
        {
            DataRow r = t.NewRow();
            foreach (DataColumn c in t.Columns)
                if (!c.AutoIncrement && (!c.AllowDBNull || c.DataType != typeof(DateTime)))
                    r[c] = c.DataType == typeof(string) ? "" : c.DataType == typeof(DateTime) ? DateTime.MinValue : Convert.ChangeType(0, c.DataType);
            for (int i = 0; i < nv.Length; i += 2)
                r[(string)nv[i]] = nv[i + 1];
            t.Rows.Add(r);
            return r;
        }
    }
}
