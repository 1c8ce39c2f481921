/*
 * Cleans and checks the run date of each row in the tbltemp2 table of App.Data.Program2DataSet,
 * then reports the rows whose date fails. Go first rewrites look-alike letters in each non-empty
 * rundate and flags a failing date with err1 = 100. Only after the whole table is scanned does it
 * copy the flagged rows into a crsError table, log each one through the UIErrSp object and queue a
 * report. When any row is flagged the user chooses whether to go on, and the result, "OK" or
 * "Stop", tells the caller whether processing continues.
 */
using System;
using System.Windows.Forms;
using System.Data;


namespace GALDANEX
{
    class cStep00205
    {

        #region Variables
        private cConfiguration UC;
        private Form1Main ParentForm;
        private int FileNumber = -1;
        string lcdate;
        string lctmp;
        string lcpath;
        string lcformname;
        bool llanswer;
        /// <summary>
        /// Set only when the user answers No to the continue prompt. While it is true, Go returns
        /// "Stop".
        /// </summary>
        bool ErrorsDetected = false;

        #endregion Variables

        /// <summary>
        /// 
        /// </summary>
        /// <param name="parentform"></param>
        /// <param name="uc"></param>
        public cStep00205(Form1Main parentform, cConfiguration uc)
        {

            UC = uc;
            ParentForm = parentform;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="fileNumber"></param>
        /// <param name="TextFile"></param>
        /// <param name="FpS"></param>
        /// <returns></returns>
        public string Go(int fileNumber, ref string TextFile, UIErrSp FpS)
        {
            FileNumber = fileNumber;

            DataTable tbl1 = App.Data.Program2DataSet.Tables["tbltemp2"];    // Form2006


            foreach (DataRow tblrow in tbl1.Rows)
            {
                // Progress is the row's position against the row count. IndexOf scans the row
                // collection, so each call costs time in proportion to the table size.
                ParentForm.DoProgressBar2(tbl1.Rows.IndexOf(tblrow), tbl1.Rows.Count);

                string ContentsOfCell = tblrow["rundate"].ToString();
                // Empty run dates are neither cleaned nor checked, so they never get err1 = 100
                // here.
                if (ContentsOfCell.Length > 0)
                {
                    lctmp = ContentsOfCell;
                    // Upper-case letters that look like digits become those digits, so a read
                    // value of "O1/25/2O1S" becomes "01/25/2015". Lower-case letters are left as
                    // they are, because Replace with a char is case-sensitive.
                    lctmp = lctmp.Replace('O', '0');
                    lctmp = lctmp.Replace('L', '1');
                    lctmp = lctmp.Replace('I', '1');
                    lctmp = lctmp.Replace('Z', '2');
                    lctmp = lctmp.Replace('S', '5');
                    lctmp = lctmp.Replace('Q', '0');
                    lctmp = lctmp.Replace('G', '6');
                    // The cleaned text is written back only when a replacement changed it, so the
                    // row is left untouched when no look-alike letter was found.
                    if (lctmp != ContentsOfCell)
                        tblrow["rundate"] = lctmp;
                    // Rearranges MM/DD/YYYY into YYYYMMDD, e.g. "01/25/2016" becomes "20160125".
                    // This is built from lctmp, the text after the letter replacements.
                    lcdate = App.TPSSubstring(lctmp, 6, 4) + App.TPSSubstring(lctmp, 0, 2) + App.TPSSubstring(lctmp, 3, 2);
                    llanswer = App.check_date(lcdate);
                    // The Select below reads err1 = 100 as its marker. A row whose date passes
                    // keeps whatever err1 it already had.
                    if (!llanswer) tblrow["err1"] = 100;


                }


            }


            {
                DataTable crsErrorTable = new DataTable();
                crsErrorTable = tbl1.Clone();
                crsErrorTable.TableName = "crsError";
                {
                    // Picks every row whose err1 equals 100, including any that held that value
                    // before this loop ran.
                    DataRow[] rows = tbl1.Select("err1=100", "");
                    foreach (DataRow row in rows)
                    {
                        crsErrorTable.ImportRow(row);

                        int lnrecnum = App.VALInt(row["LineNumber"]);
                        string lcmsg = row["rundate"].ToString();


                        // The cast unboxes pageno, so that column must hold Int32 values or the
                        // cast throws. The file number is passed one-based.
                        FpS.ErrSet(UIErrSp.ErrTag.ErrTag_StartDateIsBad, lcmsg, lnrecnum, 0, FileNumber + 1, (int)row["pageno"]);

                        // The status line is refreshed after each logged error and once more after
                        // the loop.
                        ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp7Step00205, App.Data.ErrorDataSet);



                    }
                    ///---------------------------------------------------------
                    if (crsErrorTable.Rows.Count > 0)
                    {

                        {
                            DataSet ds = new DataSet("step00205");

                            ds.Tables.Add(crsErrorTable);
                            ShowStep205ErrorReport(ref TextFile, FpS, ds);


                            DialogResult DialogAnswer = MessageBox.Show(UC.ParentHandle,
                                 "The errors should be corrected.  However, you may continue with processing if desired.  Press the YES button to continue or the NO button to abort.", "Ignore Errors?",
                                 MessageBoxButtons.YesNo,
                                 MessageBoxIcon.Warning);
                            // Only No stops processing. Any other answer leaves ErrorsDetected as
                            // it was.
                            if (DialogAnswer == DialogResult.No) ErrorsDetected = true;
                        }
                    }

                    ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp7Step00205, App.Data.ErrorDataSet);

                    if (ErrorsDetected)
                        return "Stop";
                    return "OK";

                }

            }
        }


        /// <summary>
        /// Adds a Report to App.Reports, built from ds, the rpt_00205 template path, a title and
        /// this step's error group. Showing it is left to whatever reads App.Reports.
        /// </summary>
        void ShowStep205ErrorReport(ref string TextFile, UIErrSp FpS, DataSet ds)
        {
            App.Reports.Add(new Report(ParentForm, ds, "Reports\\rpt_00205.rpt", "Invalid run date", UIErrSp.ErrGrp.Grp7Step00205));

            return;
        }


    }
}
