/*
 * Validates the freeze code (frzcd) of every tbltemp1 row against the DecFreeze table, which is
 * read through UC's static-input connection string, and marks faulty rows in err1. Go first turns
 * underscores into dashes and blanks codes that are only a dash. It then scans each code one
 * character at a time: a digit gives 300, a lower-case letter 400, and a letter whose dashed form
 * is missing from DecFreeze 450. Marked rows are copied in ipage order into a report table and
 * logged through FpS, and the user then chooses to continue or abort; only a NO answer makes Go
 * return "Stop".
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace GALDANEX
{
    class cStep00510
    {
        cConfiguration UC;
        Form1Main ParentForm;
        int FileNumber = -1;
        string lcfrzcd = "";
        int lnlen;
        int i;
        /// <summary>
        /// Once a dash has been read, this stays true for the rest of that code, so every later
        /// letter is looked up with a leading dash instead of a trailing one.
        /// </summary>
        bool llnegative;
        string lcchar = "";
        string lcpath = "";
        bool ErrorsDetected;

        // Constructors
        public cStep00510(Form1Main parentform, cConfiguration uc)
        {
            UC = uc;
            ParentForm = parentform;
        }

        /// <summary>
        /// TextFile is only split into lines to place error messages, and results are written into
        /// the tbltemp1 rows in place. A DecFreeze load failure escapes as SystemException instead
        /// of returning "Stop".
        /// </summary>
        public String Go(int fileNumber, ref String TextFile, UIErrSp FpS)
        {
            FileNumber = fileNumber;

            String TextFileCrLfs = TextFile;
            string[] txtLines = TextFileCrLfs.Split('\n');

            DataSet tblDataSet = App.Data.LoadTblsDataSet;
            DataTable tbltemp1 = tblDataSet.Tables["tbltemp1"];

            // load DecFreeze Table
            String connString;
            DataTable tblfreeze = null;
            String errMessage = "";
            try
            {
                connString = UC.GetStaticInDataBaseConnString();
                dataAccess.pw = ParentForm.PW;
                DataSet ds = dataAccess.getDataSet("SELECT * FROM DecFreeze", connString, ref errMessage);
                tblfreeze = ds.Tables[0];
                tblfreeze.TableName = "DecFreeze";
            }
            catch (Exception ex)
            {
                String message = errMessage + "\n" + ex.Message + "\n" + "Program \"cStep00510\" could not load DecFreeze DataTable";
                throw new SystemException(message);
            }

            // This normalising pass runs before validation so the scan below only meets dashes:
            // "A_B" is stored as "A-B".
            foreach (DataRow drtemp in tbltemp1.Rows)
            {
                String lctempfrzcd = drtemp["frzcd"].ToString();
                if (lctempfrzcd.Contains("_")) drtemp["frzcd"] = lctempfrzcd.Replace('_', '-');
                if (lctempfrzcd.Trim() == "-") drtemp["frzcd"] = "";   /**** Some of the other steps replace frzcd="-" with Blank, so check here. ****/
            }

            foreach (DataRow drtemp1 in tbltemp1.Rows)
            {
                ParentForm.DoProgressBar2(tbltemp1.Rows.IndexOf(drtemp1), tbltemp1.Rows.Count);  
                String lcvalue = drtemp1["frzcd"].ToString();
                if (lcvalue != "")
                {
                    lcfrzcd = lcvalue.Trim();

                    lnlen = lcfrzcd.Length;
                    llnegative = false;

                    // The continue statements only move on to the next character, so one row can
                    // be marked more than once and the last mark stays: for "a1", 'a' sets 400 and
                    // then '1' overwrites it with 300.
                    for (i = 0; i < lnlen; i++)
                    { 
                        lcchar = App.TPSSubstring(lcfrzcd, i,  1);
                        if (App.IsNumeric(lcchar))
                        {
                            drtemp1["err1"] = 300;   // Internal numbers are not allowed.
                            continue;
                        }
                        else if ((lcchar != " ") && (lcchar != "")) 
                        {
                            if (lcchar == "-")
                            {
                                llnegative = true;
                            }
                            else
                            {
                                // A lower-case letter is the only kind of character that differs
                                // from its upper-case form; other symbols equal it and go on to
                                // the DecFreeze lookup.
                                if (lcchar != lcchar.ToUpper()) 
                                { 
                                    drtemp1["err1"] = 400;   // All letters must be upper case.
                                    continue;
                                }
                                else
                                {
                                    if (llnegative) { lcchar = "-" + lcchar; } else { lcchar = lcchar + "-"; }   // always transform to have trailing dash for searching against database
                                    // For "A-B", 'A' is looked up as "A-" and 'B' as "-B".
                                    bool llInDecFreeze = false;
                                    string lcfrcd = "";
                                    // Linear search over every DecFreeze row, using an exact,
                                    // case-sensitive string compare on FrCD; the flag ends true
                                    // only if the loop left through the break.
                                    foreach (DataRow worow in tblfreeze.Rows)
                                    {
                                        
                                            lcfrcd = worow["FrCD"].ToString();
                                            llInDecFreeze = false;
                                            if (lcfrcd == lcchar) { llInDecFreeze = true; break; }
                                    }
                                    if (!llInDecFreeze)
                                    {
                                        drtemp1["err1"] = 450;  // cannot find freezecode in database...  it doesn't exist
                                        continue;
                                    }
                                } // valid
                            } // negative
                        } // not blank
                    } // next character
                }
            }

            DataRow[] tempdrs = { };

            // Collects the rows with any of the three marks, sorted by ipage so the report and the
            // error list follow page order.
            tempdrs = tbltemp1.Select("err1=300 or err1=400 or err1=450", "ipage ASC");
            if (tempdrs.Length > 0)
            {
                DataTable crs = tbltemp1.Clone();
                crs.TableName = "crsError";
                foreach (DataRow dr in tempdrs)
                {
                    crs.ImportRow(dr);
                    int plne = App.VALInt(dr["LineNumber"]);
                    // Looks for the "FZ>" marker starting ten lines before the row's recorded
                    // LineNumber; when HoneOn returns -1, the recorded line is used as the error
                    // position.
                    int fz = App.HoneOn(txtLines, "FZ>", plne - 10, 4);
                    if (fz != -1) { plne = fz; }
                    string strmessage = "Freeze Code \"" + dr["frzcd"].ToString() + "\" not valid.";
                    // FileNumber is passed one-based, and the direct (int) cast requires ipage to
                    // hold a boxed int.
                    FpS.ErrSet(UIErrSp.ErrTag.ErrTag_InvalidFreezeCode, strmessage, plne, 0, FileNumber + 1, (int)dr["ipage"]);
                    ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp10Step00510, App.Data.ErrorDataSet);
                }

                DataSet ds1 = new DataSet("step00510");
                ds1.Tables.Add(crs);
                ShowStep510ErrorReport(ds1);
                // A YES answer leaves ErrorsDetected false, so the step returns "OK" with the
                // errors still logged.
                DialogResult result = MessageBox.Show(UC.ParentHandle, "The errors should be corrected.  However, you may continue with processing if desired.  Press the YES button to continue or the NO button to abort.", "Ignore Errors?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (result == DialogResult.No) ErrorsDetected = true;
            }

            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp10Step00510, App.Data.ErrorDataSet);
            if (ErrorsDetected) return "Stop"; else return "OK";
        }

        private void ShowStep510ErrorReport(DataSet ds)
        {
            App.Reports.Add(new Report(ParentForm, ds, "Reports\\rpt_00510.rpt", "Invalid Freezecode", UIErrSp.ErrGrp.Grp10Step00510));
        }

    }
}
