/*
 * Starts the program as a single-instance Windows Forms application built on the Visual Basic
 * application framework. Main installs a handler for unhandled UI-thread exceptions, then runs the
 * lazily created MultiSDIApplication. The first launch and every later launch both go through
 * CreateTopLevelWindow. That method is gated by an InstanceCount of 99 held in a shared singleton,
 * so once the flag is set it returns null without opening a window. Forms passed to
 * AddTopLevelForm are tracked in formCollection. Activating a form makes it MainForm, and closing
 * one hands MainForm to another open form or kills the helper processes.
 */
using System;
using Microsoft.VisualBasic.ApplicationServices;
using System.Windows.Forms;
using System.Threading;
using System.Collections.ObjectModel;
using ProductLicensingForms;
using Microsoft.VisualBasic;

namespace InterestNet
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			// Subscribed before Run, so exceptions on the UI thread reach this handler.
			Application.ThreadException += App_ThreadException;

			Application.EnableVisualStyles();

			try
			{
				MultiSDIApplication.Application.Run(args);
			}
			catch (Exception ex)
			{
				DataUtil.TraceWrite(ex);
				MessageBox.Show("Unexpected Error: " + ex.Message);
			}
		}

		static void App_ThreadException(Object sender, ThreadExceptionEventArgs e)
		{
			string message = "A problem has occurred in this application:\n\n\t" + e.Exception.Message + "\n\nWould you like to continue the application so that\nyou can save your work?";
			DataUtil.TraceWrite(e.Exception);

			// Yes returns and keeps the application running; any other answer exits.
			if (Convert.ToInt32(MessageBox.Show(message, "Unexpected Error.", MessageBoxButtons.YesNo)) == (int)DialogResult.Yes)
			{
				return;
			}

			Application.Exit();
		}
	}

	class MultiSDIApplication : WindowsFormsApplicationBase
	{
		static MultiSDIApplication application;
		public FormCollection formCollection;
		internal static MultiSDIApplication Application
		{
			get
			{
				if (application == null)
				{
					application = new MultiSDIApplication();
				}


				return application;
			}
		}

		public MultiSDIApplication()
		{
			// With this set, a second launch raises OnStartupNextInstance in the running process
			// instead of starting a new one.
			IsSingleInstance = true;
			// The application ends when the last open form closes, not when MainForm closes.
			ShutdownStyle = ShutdownMode.AfterAllFormsClose;
			formCollection = new FormCollection();
		}

		protected override void OnCreateMainForm()
		{

			MainForm = CreateTopLevelWindow(this.CommandLineArgs);
		}

		private Mainform2 CreateTopLevelWindow(ReadOnlyCollection<string> args)
		{
			if (InterestNetSingleton.IntNetAppObj.Instance.InstanceCount == 99 )
			{
				return null;
			}
			InterestNetSingleton.IntNetAppObj.Instance.InstanceCount = 99;

			int errorId = 0;
			// Only the first argument is used; it is null when there are no arguments.
			string strCommandLineOrFullPath = args.Count > 0 ? args[0] : null;
			Mainform2 mainform = Mainform2.CreateTopLevelWindow(ref strCommandLineOrFullPath, false, null, out errorId);

			return mainform;
		}

		protected override void OnStartupNextInstance(StartupNextInstanceEventArgs e)
		{
			CreateTopLevelWindow(e.CommandLine);
		}

		public void AddTopLevelForm(Form form)
		{
			formCollection.Add(form);
			form.Activated += Form_Activated;
			form.FormClosed += Form_FormClosed;

			// The first registered form becomes MainForm.
			if (OpenForms.Count == 1)
			{
				MainForm = form;
			}
		}

		void Form_Activated(object sender, EventArgs e)
		{
			// MainForm follows the most recently activated form.
			MainForm = (Form)sender;
		}

		void Form_FormClosed(object sender, FormClosedEventArgs e)
		{
			// DayCounterForm is disposed whenever a form closes while other forms remain open.
			if (OpenForms.Count > 0)
			{
				if (InterestNetSingleton.IntNetAppObj.Instance.DayCounterForm != null)
				{
					if (InterestNetSingleton.IntNetAppObj.Instance.DayCounterForm.IsDisposed == false)
					{
						InterestNetSingleton.IntNetAppObj.Instance.DayCounterForm.Dispose();
					}
				}
			}
			formCollection.Remove((Form)sender);

			// When the closed form was MainForm and others remain, MainForm moves to the first
			// open one; otherwise the help and LanteVio processes are killed if still running.
			if ((Form)sender == MainForm && OpenForms.Count > 0)
			{
				MainForm = OpenForms[0];
			}
			else
			{
				if (InterestNetSingleton.IntNetAppObj.Instance.HelpSystem != null)
				{
					if (InterestNetSingleton.IntNetAppObj.Instance.HelpSystem.HasExited == false)
					{
						InterestNetSingleton.IntNetAppObj.Instance.HelpSystem.Kill();
					}
				}

				if (InterestNetSingleton.IntNetAppObj.Instance.LanteVio != null)
				{
					if (InterestNetSingleton.IntNetAppObj.Instance.LanteVio.HasExited == false)
					{
						InterestNetSingleton.IntNetAppObj.Instance.LanteVio.Kill();
					}
				}
			}

			// Detaching both handlers leaves the closed form holding no delegates to this object.
			Form form = (Form)sender;
			form.Activated -= Form_Activated;
			form.FormClosed -= Form_FormClosed;
		}
	}
}
