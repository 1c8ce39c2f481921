/*
 * Drives LanteVio's Form1 on client files made by ClientFiles to check the name proposed for the
 * sanitized copy and that processing keeps the source. Each test builds an empty client file in a
 * temporary directory, shows the form with that file as its argument, reads or overrides the
 * txtBoxCopyName box, presses btnProcess through DialogAnswers.PressAndWait and then inspects the
 * files on disk. The second test aims the copy at the source itself and answers the overwrite
 * question with a timer of its own.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>008 LanteVio (the data file sanitizer) started on a file that is itself a copy: the sanitized copy's name.</summary>
    public class LanteVioCopyNameTests
    {
        [Fact]
        public void ACopysCopyIsProposedUnderTheNextFreeNameAndTheSourceStays()
        {
            using (var cf = new ClientFiles())
            {
                // The source name already ends in " - Copy", so the expected proposal is that same
                // name with " (2)" before the extension, in the same directory.
                string source = cf.Make("Client - Copy.DMI", (m, p) => { });
                using (var form = new LanteVio.Form1(new[] { source }))
                {
                    // The copy name is read only after Show, so the check sees what the shown form
                    // holds.
                    form.Show();
                    string copy = Path.Combine(cf.Dir, "Client - Copy (2).DMI");
                    Assert.Equal(copy, form.Controls.Find("txtBoxCopyName", true)[0].Text);
                    DialogAnswers.PressAndWait(form, "btnProcess");
                    // Both files must exist after processing: the copy is written beside the
                    // source, not in its place.
                    Assert.True(File.Exists(source));
                    Assert.True(File.Exists(copy));
                }
            }
        }

        [Fact]
        public void TheSourcePickedAsItsOwnCopyIsNotLost()
        {
            using (var cf = new ClientFiles())
            {
                string source = cf.Make("Client.DMI", (m, p) => { });
                using (var form = new LanteVio.Form1(new[] { source }))
                {
                    form.Show();
                    // Pointing the copy at the source itself is what makes the program ask whether
                    // to overwrite.
                    form.Controls.Find("txtBoxCopyName", true)[0].Text = source;
                    // Mono's overwrite question opens inside the answering timer's tick, so another timer answers it.
                    using (var yes = new Timer { Interval = 100, Enabled = true })
                    {
                        // Each tick answers Yes to every modal MessageBoxForm then open; ToList
                        // takes a snapshot first, because setting DialogResult closes a modal form
                        // and would change OpenForms while it is walked.
                        yes.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().Name == "MessageBoxForm").ToList()) f.DialogResult = DialogResult.Yes; };
                        DialogAnswers.PressAndWait(form, "btnProcess");
                    }
                    // One FileInfo row, as Make wrote it, shows the file sanitized onto itself
                    // still loads with its data.
                    Assert.Single(ClientFiles.Load(new TypedDataSets.dsGeneral(), source).FileInfo);
                }
            }
        }
    }
}
