/*
 * Counts the rows of the loaded tbltrinfo table per page, using each row's ipage value, and
 * reports every page that holds more than 16 rows. Each such page goes to the error panel along
 * with the text line where that page starts. The pages are also collected into a report, and the
 * user is then asked whether to go on. Go returns "Stop" only when the user answers No, and "OK"
 * otherwise.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace GALDANEX
{
	internal class cStep00910
	{
		private int FileNumber = -1;

		private cConfiguration UC;

		private Form1Main ParentForm;

		/// <summary>
		/// Set only when the user declines to continue. Go never clears it, so once it is set every
		/// later call on this instance returns "Stop".
		/// </summary>
		private bool ErrorsDetected;

		private System.Data.DataTable tbltrinfo;

		// Step 9.1
		public cStep00910(Form1Main parentform, cConfiguration uc)
		{
			UC = uc;
			ParentForm = parentform;
		}

		// See if any pages have more than 16 processed transactions

		public string Go(int fileNumber, ref string TextFile, UIErrSp FpS, string lcid)
		{
            FileNumber = fileNumber;

			tbltrinfo = App.Data.LoadTblsDataSet.Tables["tbltrinfo"];
			// Determine number of pages for processing loop

			int lnpgcnt = 0;
			foreach (System.Data.DataRow row in tbltrinfo.Rows)
			{
				int lnpage = App.VALInt(row["ipage"]);
				// Keeps the highest page number seen. With pages 1, 3 and 2 it ends at 3, and an
				// empty table leaves it at 0.
				lnpgcnt = (lnpage > lnpgcnt) ? lnpage : lnpgcnt;
			}

			// Set up tally array of processed transactions per page

			var iPages = new int[lnpgcnt + 1];
            // The tally array has lnpgcnt + 1 slots so the highest page is a valid index. Page 3
            // needs indexes 0 to 3, and slot 0 counts rows whose ipage reads as 0.
            foreach (System.Data.DataRow row in tbltrinfo.Rows)
			{
				int lnpage = App.VALInt(row["ipage"]);
				iPages[lnpage]++;
			}

			// Check for more than 16 transactions for each page, produce error report rpt_step9.1

			System.Data.DataTable crstemp = new System.Data.DataTable();
			crstemp.TableName = "crstemp";
			crstemp.Columns.Add("ipage", System.Type.GetType("System.Int32"));
			crstemp.Columns.Add("pgcnt", System.Type.GetType("System.Int32"));
			// Slot 0 is checked too, and the progress bar advances once per slot.
			for (int i = 0; i < lnpgcnt + 1; i++)
			{
				ParentForm.DoProgressBar2(i, lnpgcnt + 1);

				// The limit is strict: a page with exactly 16 rows passes and one with 17 is
				// reported.
				if (iPages[i] > 16)
				{
					crstemp.Rows.Add(i, iPages[i]);
				}
			}

			// Handle any errors found

			if (crstemp.Rows.Count > 0)
			{
				System.Data.DataTable crsError = crstemp.Clone();
				crsError.TableName = "crsError";
				string lctext;
				int iLine;
				foreach (System.Data.DataRow row in crstemp.Rows)
				{
					crsError.ImportRow(row);
					lctext = "Page=" + App.VALInt(row["ipage"]).ToString() + ", Count=" + App.VALInt(row["pgcnt"]).ToString();
                    // Ties the error to the line where this page begins in TextFile, so the panel
                    // can point at it.
                    iLine = App.GetLineOfPage(App.VALInt(row["ipage"]), TextFile);

					FpS.ErrSet(UIErrSp.ErrTag.ErrTag_TransactionCountHigh, lctext, iLine, 0, fileNumber + 1, App.VALInt(row["ipage"]));
                    // The status string is refreshed after each reported page.
                    ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp13Step00910, App.Data.ErrorDataSet);
				}

                DataSet errorDataSet = new DataSet("step00910");
                errorDataSet.Tables.Add(crsError);
                ShowStep910ErrorReport(errorDataSet);

                // Answering Yes leaves ErrorsDetected false, and processing goes on despite the
                // report.
                DialogResult dlgResult = MessageBox.Show(UC.ParentHandle, "The errors should be corrected.  However, you may continue with processing if desired.  Press the YES button to continue or the NO button to abort.", "Ignore Errors?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

				if (dlgResult == DialogResult.No)
				{
					ErrorsDetected = true;
				}
			}

            // Runs whether or not errors were found, so this step's group is always shown in the
            // status.
            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp13Step00910, App.Data.ErrorDataSet);

            if (ErrorsDetected)
            {
				return "Stop";
			}
			else
			{
				return "OK";
			}
		}

		private void ShowStep910ErrorReport(DataSet ds)
		{
			App.Reports.Add(new Report(ParentForm, ds, "Reports\\rpt_00910.rpt", "High Transaction Count Per Page", UIErrSp.ErrGrp.Grp13Step00910));
		}
    }
}
