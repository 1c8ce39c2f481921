using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Answers the modal windows that open while it runs: a file dialog with the given path typed in (or the name
    /// it proposes) and its Open or Save button, any other (a message box, Mono's overwrite question) with Yes.
    /// </summary>
    internal sealed class DialogAnswers : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 100 };
        public readonly List<string> Seen = new List<string>();

        public DialogAnswers(string path = null)
        {
            _timer.Tick += (s, e) =>
            {
                Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (d == null) return;
                Seen.Add(d.Text);
                Func<Control, IEnumerable<Control>> all = null;
                all = c => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(k => all(k)));
                ComboBox name = all(d).OfType<ComboBox>().FirstOrDefault(b => b.DropDownStyle == ComboBoxStyle.DropDown);
                if (name == null) { d.DialogResult = DialogResult.Yes; return; }
                if (path != null) name.Text = path;
                all(d).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save").PerformClick();
            };
            _timer.Start();
        }

        public void Dispose() => _timer.Dispose();

        /// <summary>Presses the form's button and answers what opens until the form closes (its job done).</summary>
        public static List<string> PressAndWait(Form form, string button)
        {
            using (var answers = new DialogAnswers())
            {
                ((Button)form.Controls.Find(button, true)[0]).PerformClick();
                for (int i = 0; i < 600 && !form.IsDisposed && form.Visible; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
                return answers.Seen;
            }
        }
    }

    /// <summary>002 DataSourceUtil's "Create copy": the copy's name proposed for a file that is itself a copy.</summary>
    public class CopyNameTests
    {
        [Fact]
        public void ACopysCopyIsProposedUnderTheNextFreeNameAndTheSourceStays()
        {
            using (var cf = new ClientFiles())
            {
                string source = cf.Make("Client - Copy.DMI", (m, p) => { });
                DataSourceUtil.Form1 form;
                using (new DialogAnswers(source))
                    form = new DataSourceUtil.Form1();
                using (form)
                {
                    form.Show();
                    Assert.Equal(Path.Combine(cf.Dir, "Client - Copy (2).DMI"), form.Controls.Find("txtBoxCopyName", true)[0].Text);
                    DialogAnswers.PressAndWait(form, "btnProcess");
                    Assert.True(File.Exists(source));
                    Assert.True(File.Exists(Path.Combine(cf.Dir, "Client - Copy (2).DMI")));
                }
            }
        }

        [Fact]
        public void TheSourcePickedAsItsOwnCopyIsNotLost()
        {
            using (var cf = new ClientFiles())
            {
                string source = cf.Make("Client.DMI", (m, p) => { });
                DataSourceUtil.Form1 form;
                using (new DialogAnswers(source))
                    form = new DataSourceUtil.Form1();
                using (form)
                {
                    form.Show();
                    form.Controls.Find("txtBoxCopyName", true)[0].Text = source;
                    // Mono's overwrite question opens inside the answering timer's tick, so another timer answers it.
                    using (var yes = new Timer { Interval = 100, Enabled = true })
                    {
                        yes.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().Name == "MessageBoxForm").ToList()) f.DialogResult = DialogResult.Yes; };
                        DialogAnswers.PressAndWait(form, "btnProcess");
                    }
                    Assert.Equal("John Smith", ClientFiles.Load(new TypedDataSets.dsGeneral(), source).FileInfo[0].ClientName);
                }
            }
        }
    }
}
