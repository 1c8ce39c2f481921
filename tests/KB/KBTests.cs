using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using KB;
using O2S.Components.PDFView4NET;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    // 016 KB.EXE and 012 TranscriptDisplay, each started through its own Main (single-instance start) on a thread
    // of this process, as the programs run; a second KB launch is a real process started as 008's HelpSystemControl
    // starts it.
    public class KBTests
    {
        static readonly string Root = AppDomain.CurrentDomain.BaseDirectory;

        // Mono's WindowsFormsSynchronizationContext, through which a second launch's arguments reach the running
        // program, posts through one control made on the first thread that made any control in the process: in the
        // program's own process its UI thread. Here that control is made on the program's thread and put back after.
        static readonly FieldInfo PostControl = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static);

        static Thread Start(Assembly program, params string[] args)
        {
            Thread t = new Thread(() =>
            {
                Control post = new Control();
                post.CreateControl();
                PostControl.SetValue(null, post);
                program.EntryPoint.Invoke(null, new object[] { args });
            }) { IsBackground = true };
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            return t;
        }

        static T WaitFor<T>(Func<T> get, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0) where T : class
        {
            for (int i = 0; i < 300; i++, Thread.Sleep(100))
            {
                T v = get();
                if (v != null) return v;
            }
            throw new TimeoutException("line " + line);
        }

        // On the window's thread. Mono answers InvokeRequired (and so runs Invoke on the calling thread) only once a
        // form is loaded: forms are waited for until then.
        static T On<T>(Control c, Func<T> f) { return (T)c.Invoke(f); }

        static void Unhook(Type program)
        {
            Application.ThreadException -= ErrorHandler(program);
        }

        // The KB data the build made under bin/HelpSystem/MimeLix go where the program reads them.
        static void Install(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
            foreach (string d in Directory.GetDirectories(from)) Install(d, Path.Combine(to, Path.GetFileName(d)));
        }

        // Document shown, its page, the selected tree node and the see-also links on view.
        static string State(PdfViewer kb)
        {
            return On(kb, () =>
            {
                string file = Field<PDFDocument>(kb, "pdfDoc").FilePath ?? "";
                ListBox see = Field<ListBox>(kb, "lstSeeAlso");
                return file.Substring(file.LastIndexOfAny(new[] { '\\', '/' }) + 1) + " p" + (Field<PDFPageView>(kb, "pdfPageView").PageNumber + 1)
                    + " node" + Field<TreeView>(kb, "UlTree").SelectedNode?.Name
                    + " see:" + (see.Visible ? string.Join(",", see.Items.Cast<DataRowView>().Select(r => r["sDesc"])) : "");
            });
        }

        static Process Launch(string args)
        {
            // As HelpSystemControl.ProcessHelpRequest starts the help program.
            Process p = Process.Start(new ProcessStartInfo(Root + @"\HelpSystem\KB.EXE", args));
            if (!p.WaitForExit(30000)) { p.Kill(); throw new TimeoutException("the second KB did not hand over"); }
            return p;
        }

        [Fact]
        public void KBOpensTheDocumentAtItsPageFindsAWordAndASecondLaunchMovesIt()
        {
            object post = PostControl.GetValue(null);
            Install(Path.Combine(Root, "HelpSystem", "MimeLix"), Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MimeLix"));
            Thread ui = Start(typeof(PdfViewer).Assembly, "2", "3", "0");
            PdfViewer kb = WaitFor(() => Application.OpenForms.OfType<PdfViewer>().FirstOrDefault(f => f.InvokeRequired));
            try
            {
                Assert.Equal("Interest.pdf p3 node2 see:", State(kb));
                Assert.Equal("InterestNet Help(Computing Interest,Penalties) Reference(Day Counter)", On(kb, () => string.Join(" ",
                    Field<TreeView>(kb, "UlTree").Nodes.Cast<TreeNode>().Select(n => n.Text + "(" + string.Join(",", n.Nodes.Cast<TreeNode>().Select(c => c.Text)) + ")"))));

                // Search tab: documents whose words hold the text; find in the document: the page that holds it.
                Assert.Equal("Computing Interest,Day Counter", On(kb, () =>
                {
                    Field<TextBox>(kb, "txtSearch").Text = "Interest";
                    Call(kb, "btnSearch_Click", null, EventArgs.Empty);
                    return string.Join(",", Field<ListBox>(kb, "lstSearchResult").Items.Cast<DataRowView>().Select(r => r["sDesc"]));
                }));
                Assert.Equal("True p3", On(kb, () =>
                {
                    Field<PDFPageView>(kb, "pdfPageView").PageNumber = 0;
                    Field<ToolStripTextBox>(kb, "tsTextSch").Text = "quarter";
                    return Call(kb, "FindTextSearch") + " p" + (Field<PDFPageView>(kb, "pdfPageView").PageNumber + 1);
                }));
                // A word not in the document, sought from its page 3; then the one-page Day Counter and find-next there.
                Assert.Equal("False True p1", On(kb, () =>
                {
                    Field<ToolStripTextBox>(kb, "tsTextSch").Text = "days";
                    object first = Call(kb, "FindTextSearch");
                    Call(kb, "UlTree_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(Field<TreeView>(kb, "UlTree").Nodes.Find("6", true)[0], MouseButtons.Left, 1, 0, 0));
                    return first + " " + Call(kb, "FindTextSearch") + " p" + (Field<PDFPageView>(kb, "pdfPageView").PageNumber + 1);
                }));

                Assert.Equal(0, Launch("3 2 0").ExitCode);
                Assert.Equal("Penalties.pdf p2 node3 see:Computing Interest", WaitFor(() => State(kb).StartsWith("Penalties") ? State(kb) : null));

                // An unknown document: the running window stays on its document.
                Launch("99 1 0");
                Thread.Sleep(1500);
                Assert.Equal("Penalties.pdf p2 node3 see:Computing Interest", State(kb));
            }
            finally
            {
                kb.BeginInvoke(new Action(kb.Close));
                ui.Join(10000);
                Unhook(typeof(PdfViewer).Assembly.GetType("KB.KBMain"));
                PostControl.SetValue(null, post);
            }
        }

        [Fact]
        public void TranscriptDisplayLogsAnUnexpectedErrorThroughErrorLogger()
        {
            string log = Path.Combine(Path.GetTempPath(), "evlog" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + log);
            Assembly program = typeof(TranscriptDisplay.ErrorLogger).Assembly;
            object post = PostControl.GetValue(null);
            Thread ui = Start(program);
            Form main = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Transcript Display" && f.InvokeRequired));
            try
            {
                // An error in an event of the window, on its thread.
                main.BeginInvoke(new Action(() =>
                {
                    PaintEventHandler fail = null;
                    fail = (s, e) => { main.Paint -= fail; throw new InvalidOperationException("transcript fault"); };
                    main.Paint += fail;
                    main.Invalidate();
                }));
                Form box = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.InvokeRequired));
                Assert.Equal("An unexpected error occurred.  Please contact support for assistance.",
                    box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                box.Invoke(new Action(() => box.AcceptButton.PerformClick()));
                Assert.Contains(" An unexpected error occurred.System.InvalidOperationException: transcript fault",
                    File.ReadAllText(Directory.GetFiles(Path.Combine(log, "Application")).Single()));
            }
            finally
            {
                main.BeginInvoke(new Action(main.Close));
                ui.Join(10000);
                Unhook(program.GetType("TranscriptDisplay.Program"));
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
                PostControl.SetValue(null, post);
            }
        }
    }
}
