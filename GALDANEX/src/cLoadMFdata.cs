/*
 * Reads the text lines of the crstext2 table in order and turns each MF STAT line into a row of
 * the tdmfstat table, checking it along the way. State carries from line to line: PAGE NO- sets
 * the current page, and ACCOUNT NO sets the account, which must have a rundate in tbltemp2. Each
 * TAX PERIOD line starts a new module number, continuing from the highest RecMod already in the
 * module table, and each MF STAT line is the next transaction in that module. Bad codes, dates and
 * unknown cycles are recorded through the FpS error object and as crserror rows, which are shown
 * as a report before the user decides whether to continue.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace GALDANEX
{
    internal class cLoadMFdata
    {
        private cConfiguration UC;
        private Form1Main ParentForm;
        /// <summary>
        /// Zero-based file index given to Go; error positions pass it plus one.
        /// </summary>
        private int FileNumber = -1;
        /// <summary>
        /// Set by an exception during the scan or by the user declining to continue; Go returns
        /// Stop when it is true.
        /// </summary>
        private bool ErrorsDetected;
        private bool lldateokay;
        /// <summary>
        /// Date written into each tdmfstat row; 01/01/1900 is stored when the date text fails the
        /// check.
        /// </summary>
        private DateTime lddate = DateTime.MinValue;
        private bool llerror;
        private int lnanswer;
        /// <summary>
        /// Current module number: seeded from the highest RecMod in the module table and
        /// incremented on each TAX PERIOD line.
        /// </summary>
        private int lntempmod;
        private int lncycle;
        /// <summary>
        /// Transaction number within the current module: reset to 0 on TAX PERIOD and incremented
        /// on each MF STAT line, so a module's first transaction is 1.
        /// </summary>
        private int lntemptran;
        private int lnpage;
        private string lcstring;
        private string lcsubstr;
        private string lccode;
        private string lcdate;
        private string lcvalue;
        private string lctemp;
        private string lcaccno;
        private string lcrundate;
        private string lccycle;
        private string lcformname;
        private string lcpath;

        public cLoadMFdata(Form1Main parentform, cConfiguration uc)
        {
            UC = uc;
            ParentForm = parentform;
        }

        /// <summary>
        /// Returns "Stop" if an account number has no rundate entry in tbltemp2, if the scan ends
        /// on an exception, or if the user chooses not to ignore the errors found; otherwise it
        /// returns "OK".
        /// </summary>
        public string Go(int fileNumber, ref string TextFile, UIErrSp FpS)
        {
            FileNumber = fileNumber;
            DataTable modtbl = ParentForm.dsTPS.Tables["module"];

            DataSet temppacket = App.InitLoadMFDataSet();
            DataTable crstext2 = App.Data.Program3DataSet.Tables["crstext2"];
            DataTable tbltemp2 = App.Data.Program2DataSet.Tables["tbltemp2"];
            DataTable mfstat = App.Data.TPSDataSet.Tables["tdmfstat"];
            // GetCyclesTable is called outside the try block, so a failure to load cycles leaves
            // Go as an exception instead of returning Stop.
            DataTable cycles = GetCyclesTable();
            DataTable crserror = temppacket.Tables["crserror"];
            int i;
            int x = 0;

            lntempmod = 0;
            // With an empty module table the count starts at 0, so the first TAX PERIOD gives
            // module 1; otherwise it continues after the largest RecMod, found with the MAX
            // aggregate in a DataTable.Select filter.
            if (modtbl.Rows.Count > 0)
            {
                DataRow[] modrows = modtbl.Select("RecMod=MAX(RecMod)");
                lntempmod = App.VALInt(modrows[0]["RecMod"]);
            }


            try
            {
                for (x = 0; x < crstext2.Rows.Count; x++)
                {
                    ParentForm.DoProgressBar2(x, crstext2.Rows.Count);
                    lcstring = crstext2.Rows[x]["clines"].ToString();
                    if (App.Left(lcstring, 8) == "PAGE NO-")
                    {
                        lnpage = App.VALInt(App.TPSSubstring(lcstring, 8, 4));
                    }

                    if (App.Left(lcstring, 10) == "ACCOUNT NO")
                    {
                        // The account number is the 12 characters after the first NO in the line,
                        // trimmed; the ACCOUNT NO prefix guarantees IndexOf finds one.
                        i = crstext2.Rows[x]["clines"].ToString().IndexOf("NO") + 2;
                        lcaccno = App.TPSSubstring(crstext2.Rows[x]["clines"].ToString(), i, 12).Trim();
                        bool llrunyearfound = false;
                        string strrunno = "";

                        // Takes the first tbltemp2 row whose id_no equals the account text
                        // exactly.
                        foreach (DataRow rowrd in tbltemp2.Rows)
                        {
                            if (rowrd["id_no"].ToString() == lcaccno)
                            {
                                llrunyearfound = true;
                                strrunno = rowrd["rundate"].ToString().Trim();
                                break;
                            }
                        }


                        if (llrunyearfound)
                        {
                            // Joins the four characters at offset 6, the first two characters and
                            // the two at offset 3 of the rundate text, so 01/15/2020 gives
                            // 20200115.
                            lcrundate = App.TPSSubstring(strrunno, 6, 4) + App.Left(strrunno, 2) + App.TPSSubstring(strrunno, 3, 2);
                        }
                        else
                        {
                            // An unmatched account stops the load at once: the error is recorded,
                            // the user is told, and Go returns Stop without the crserror report,
                            // the AcceptChanges calls or the final status update below.
                            int ln99 = App.VALInt(crstext2.Rows[x]["LineNumber"].ToString());
                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_AccountNumber, " '" + lcaccno + "' ", ln99 - 1, 0, FileNumber + 1, lnpage);
                            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp6MFDataError, App.Data.ErrorDataSet);
                            MessageBox.Show(UC.ParentHandle, "There is a problem with the Account number, '" + lcaccno + "' on page " + App.TPSSubstring(lnpage.ToString(), 0) + ".  This must be corrected before proceeding.  If the problem cannot be determined, please call QUAMERA for assistance.", "DMITPC Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return "Stop";
                        }
                    }


                    // The PAGE NO- exclusion keeps a header line that carries both texts from
                    // counting as a new module.
                    if (lcstring.Contains("TAX PERIOD") && !lcstring.Contains("PAGE NO-"))
                    {
                        lntempmod += 1;
                        lntemptran = 0;
                    }

                    if (App.Left(lcstring, 8) == "MF STAT-")
                    {
                        lntemptran += 1;
                        // lcsubstr is the text after the eight-character MF STAT- prefix: its
                        // first two characters are the code, the eight at offset 3 are the date,
                        // and everything from offset 12 holds the value and the cycle.
                        lcsubstr = App.TPSSubstring(lcstring, 8);
                        lccode = App.Left(lcsubstr, 2).Trim();
                        lccode = lccode.Replace('O', '0');
                        lccode = lccode.Replace('L', '1');
                        lccode = lccode.Replace('I', '1');
                        lccode = lccode.Replace('Z', '2');
                        lccode = lccode.Replace('S', '5');
                        lccode = lccode.Replace('Q', '0');
                        lccode = lccode.Replace('G', '6');


                        llerror = false;
                        // A code that is still not numeric after the mapping is error type 100 in
                        // crserror; the line is still processed and its row still goes into
                        // tdmfstat.
                        if (!App.IsNumeric(lccode))
                        {
                            llerror = true;
                        }

                        if (llerror)
                        {
                            int ln99 = App.VALInt(crstext2.Rows[x]["LineNumber"].ToString());
                            crserror.Rows.Add(lcaccno, lntempmod, lntemptran, lccode, 0, lnpage, 100, lcstring);
                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_CharFoundInMFCode, "", ln99 - 1, 0, FileNumber + 1, lnpage);
                            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp6MFDataError, App.Data.ErrorDataSet);
                        }

                        lcdate = App.TPSSubstring(lcsubstr, 3, 8);
                        lcdate = lcdate.Replace('O', '0');
                        lcdate = lcdate.Replace('L', '1');
                        lcdate = lcdate.Replace('I', '1');
                        lcdate = lcdate.Replace('Z', '2');
                        lcdate = lcdate.Replace('S', '5');
                        lcdate = lcdate.Replace('Q', '0');
                        lcdate = lcdate.Replace('G', '6');


                        // The eight-character date is checked as its last four characters, then
                        // its first two, then the two at offset 2, and the same pieces are joined
                        // with slashes for DateTime.Parse, so 01152020 is checked as 20200115 and
                        // parsed from 01/15/2020; a failed check is error type 300.
                        lldateokay = App.check_date(App.Right(lcdate, 4) + App.Left(lcdate, 2) + App.TPSSubstring(lcdate, 2, 2));

                        if (!lldateokay)
                        {
                            int ln99 = App.VALInt(crstext2.Rows[x]["LineNumber"].ToString());
                            crserror.Rows.Add(lcaccno, lntempmod, lntemptran, lccode, 0, lnpage, 300, lcstring);
                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_InvalidDate, "", ln99 - 1, 0, FileNumber + 1, lnpage);
                            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp6MFDataError, App.Data.ErrorDataSet);
                            lddate = DateTime.Parse("01/01/1900");
                        }
                        else
                        {
                            lddate = DateTime.Parse(App.Left(lcdate, 2) + "/" + App.TPSSubstring(lcdate, 2, 2) + "/" + App.Right(lcdate, 4));
                        }

                        lctemp = App.TPSSubstring(lcsubstr, 12).Trim();


                        // The value and the cycle come from one of four layouts; here a line with
                        // a space and no EXT DT- prefix or NOTICE DO- marker ends in the
                        // six-character cycle, with the value before it.
                        if (lctemp.Contains(" ") && App.Left(lctemp, 7) != "EXT DT-" && !lctemp.Contains("NOTICE DO-"))
                        {
                            lccycle = App.Right(lctemp, 6);
                            lccycle = lccycle.Replace('O', '0');
                            lccycle = lccycle.Replace('L', '1');
                            lccycle = lccycle.Replace('I', '1');
                            lccycle = lccycle.Replace('Z', '2');
                            lccycle = lccycle.Replace('S', '5');
                            lccycle = lccycle.Replace('Q', '0');
                            lccycle = lccycle.Replace('G', '6');
                            lncycle = App.VALInt(lccycle);
                            lcvalue = App.Left(lctemp, lctemp.Length - 6).Trim();
                        }
                        else if (App.Left(lctemp, 7) == "EXT DT-")
                        {
                            // An EXT DT- line longer than 15 characters ends in the cycle; a
                            // shorter one has its cycle on the following line, and advancing x
                            // makes the outer loop skip that line. The value is the first 15
                            // characters in both cases.
                            if (lctemp.Length > 15)
                            {
                                lccycle = App.Right(lctemp, 6);
                            }
                            else
                            {
                                x += 1;
                                lccycle = crstext2.Rows[x]["clines"].ToString().Trim();
                            }
                            lcvalue = App.Left(lctemp, 15);
                            lccycle = lccycle.Replace('O', '0');
                            lccycle = lccycle.Replace('L', '1');
                            lccycle = lccycle.Replace('I', '1');
                            lccycle = lccycle.Replace('Z', '2');
                            lccycle = lccycle.Replace('S', '5');
                            lccycle = lccycle.Replace('Q', '0');
                            lccycle = lccycle.Replace('G', '6');
                            lncycle = App.VALInt(lccycle);
                        }
                        else
                        {
                            // A NOTICE DO- line with a five-space gap has its value before the gap
                            // and the cycle in its last six characters; any other line is wholly
                            // the value, with the cycle on the next line, again consumed by
                            // advancing x.
                            if (lctemp.Contains("NOTICE DO-") && lctemp.Contains("     "))
                            {
                                lcvalue = App.Left(lctemp, lctemp.IndexOf("     ")).Trim();
                                lccycle = App.Right(lctemp, 6);
                                lccycle = lccycle.Replace('O', '0');
                                lccycle = lccycle.Replace('L', '1');
                                lccycle = lccycle.Replace('I', '1');
                                lccycle = lccycle.Replace('Z', '2');
                                lccycle = lccycle.Replace('S', '5');
                                lccycle = lccycle.Replace('Q', '0');
                                lccycle = lccycle.Replace('G', '6');
                                lncycle = App.VALInt(lccycle);
                            }
                            else
                            {
                                lcvalue = lctemp;
                                x += 1;
                                // If the MF STAT line is the last row, this index is out of range
                                // and the catch ends the scan with Stop.
                                lccycle = crstext2.Rows[x]["clines"].ToString();
                                lccycle = lccycle.Replace('O', '0');
                                lccycle = lccycle.Replace('L', '1');
                                lccycle = lccycle.Replace('I', '1');
                                lccycle = lccycle.Replace('Z', '2');
                                lccycle = lccycle.Replace('S', '5');
                                lccycle = lccycle.Replace('Q', '0');
                                lccycle = lccycle.Replace('G', '6');
                                lncycle = App.VALInt(lccycle);
                            }
                        }

                        bool lldifferentcycle = false;
                        // lldifferentcycle becomes true when the cycle number matches a CycleNo in
                        // the Cycles table; no match is error type 200.
                        foreach (DataRow rowcy in cycles.Rows)
                        {
                            if (App.VALInt(rowcy["CycleNo"]) == lncycle)
                            {
                                lldifferentcycle = true;
                                break;
                            }
                        }

                        if (!lldifferentcycle)
                        {
                            // After a cycle is read from the next line, x has advanced, so this
                            // LineNumber belongs to the cycle line rather than the MF STAT line.
                            int ln99 = App.VALInt(crstext2.Rows[x]["LineNumber"].ToString());
                            crserror.Rows.Add(lcaccno, lntempmod, lntemptran, lccode, lncycle, lnpage, 200, lcstring);
                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_CycleNotKnown, "", ln99 - 1, 0, FileNumber + 1, lnpage);
                            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp6MFDataError, App.Data.ErrorDataSet);
                        }


                        // The row is added whatever errors were found above, with the module, the
                        // mapped code, the cycle, the parsed or 1900 date, the transaction number
                        // and the value; the zero, empty and null arguments fill the remaining
                        // columns.
                        mfstat.Rows.Add(lntempmod, App.VALInt(lccode), lncycle, lddate, 0, "", 0, "", null, lntemptran, lcvalue);

                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception ends the scan at row x; the rows loaded before it are kept, the
                // error handling below still runs, and the step returns "Stop".
                MessageBox.Show("LoadMFdata: " + ex.Message + "  RowIdx = " + x);
                ErrorsDetected = true;

            }

            // AcceptChanges marks the added rows as unchanged, so later change tracking on these
            // tables starts from this loaded state.
            crserror.AcceptChanges();
            mfstat.AcceptChanges();

            if (crserror.Rows.Count > 0)
            {
                DataSet DsMis = new DataSet("MFDataErrorDS");
                // The errors are copied into a new DataSet: Clone gives the same schema without
                // rows, replacing the empty table created first, and ImportRow copies each error
                // row.
                DataTable difgmisc = new DataTable(crserror.TableName);

                difgmisc = crserror.Clone();
                foreach (DataRow lmrow in crserror.Rows)
                {
                    difgmisc.ImportRow(lmrow);
                }

                DsMis.Tables.Add(difgmisc);
                ShowMFDataErrorsReport(DsMis);
                // The report is raised before the question so the user can review the errors; No
                // makes Go return Stop, while Yes leaves the result to whether an exception ended
                // the scan.
                DialogResult liResult = MessageBox.Show(UC.ParentHandle, "The errors should be corrected.  However, you may continue with processing if desired.  Press the YES button to continue or the NO button to abort.", "Ignore Errors?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (liResult == DialogResult.No)
                {
                    ErrorsDetected = true;
                }


            }

            // The error status is refreshed once more after the scan, whether or not any errors
            // were found.
            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp6MFDataError, App.Data.ErrorDataSet);

            if (ErrorsDetected)
            {
                return "Stop";
            }
            else
            {
                return "OK";
            }

        }

        /// <summary>
        /// Loads every row of the Cycles table using the connection string from the configuration;
        /// any failure is rethrown as a SystemException carrying the built SQL text and the
        /// original message.
        /// </summary>
        private DataTable GetCyclesTable()
        {
            DataTable returnTable;
            string sqlBuild = "";
            string dbConnString;
            string dbCommand;
            DataSet temppacket;

            try
            {
                dbConnString = UC.GetStaticInDataBaseConnString();
                dataAccess.pw = ParentForm.PW;

                dbCommand = "SELECT * FROM Cycles";
                temppacket = dataAccess.getDataSet(dbCommand, dbConnString, ref sqlBuild);
                returnTable = temppacket.Tables[0];
                // Renamed to cycles so the table has a fixed name whatever name the query result
                // carried.
                returnTable.TableName = "cycles";
                return returnTable;

            }
            catch (Exception ex)
            {
                string errmsg = sqlBuild + "\n" + ex.Message + "\nProgram \"LoadMFdata\" could not load cycles DataTable";
                throw new System.SystemException(errmsg);
            }

        }

        /// <summary>
        /// Adds a report over the error DataSet, with the rpt_mfdata layout and the MF data error
        /// group, to App.Reports.
        /// </summary>
        private void ShowMFDataErrorsReport(DataSet ds)
        {
            App.Reports.Add(new Report(ParentForm, ds, "Reports\\rpt_mfdata.rpt", "MF Data Errors", UIErrSp.ErrGrp.Grp6MFDataError));
        }

    }
}
