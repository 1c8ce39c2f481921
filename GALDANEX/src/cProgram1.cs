/*
 * Normalizes a line-based text file and then checks the page and account numbering in it. Go hands
 * the whole text by ref through a fixed series of passes: character cleanup, removal of ROA and
 * blank lines, and label and digit repairs. GetPageNos then fills the PageNoAccNo table of
 * Program1DataSet with one row per page label and attaches account numbers to those rows.
 * ValidatePageNo marks gaps in that table, ValidateAccNo copies unmatched accounts into the Acc
 * table, and the two report methods read both tables to raise UIErrSp errors and queue reports, so
 * this order must hold.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;




namespace GALDANEX
{
    /// <summary>
    /// One instance carries FileNumber and Program1DataSet across the steps of Go, so rows added to
    /// its tables stay there for the life of the instance.
    /// </summary>
    class cProgram1
    {

        /// <summary>
        /// Supplies ParentHandle as the owner window for the page-error confirmation prompt in Go.
        /// </summary>
        cConfiguration UC;
        public Form1Main ParentForm;
        string ErrMsg = "";
        /// <summary>
        /// Set from GetPageNos; true when any PAGE NO- field still had non-numeric characters after
        /// the letter-to-digit mapping.
        /// </summary>
        bool ErrorsDetected ;
        DataRow[] er;
        /// <summary>
        /// Stays -1 until Go stores the caller's file number; error entries receive it plus one.
        /// </summary>
        int FileNumber = -1;

        /// <summary>
        /// Shared by the validation steps: GetPageNos fills PageNoAccNo, ValidatePageNo writes gap
        /// values into it, ValidateAccNo adds unmatched accounts to Acc, and the two report methods
        /// read both tables.
        /// </summary>
        public DataSet Program1DataSet = App.InitProgram1DataSet();

        public cProgram1(Form1Main parentform, cConfiguration uc)
        {
            UC = uc;
            ParentForm = parentform;
        }



        /// <summary>
        /// Returns "OK" when every check passes, "STOP" when a check halts processing, or a failure
        /// text built from Checkpoint, the exception message and its inner exception.
        /// </summary>
        public string Go(int fileNumber, ref string TextFile, UIErrSp FpS, string Tin)
        {
            FileNumber = fileNumber;
            string ret = "OK";
            // Checkpoint names the step in progress for the failure text; the four passes before
            // DeleteROADateLines all report under the ReplaceTabs() label.
            string Checkpoint = "";
            try
            {
                Checkpoint = "ReplaceTabs()";
                ReplaceTabs(ref TextFile);
                ReplaceRCCValuesContainingF(ref TextFile);
                ReplaceMISCValuesContainingF(ref TextFile);
                ReplaceAsciiValueGreaterThan127WithSpace(ref TextFile);
                Checkpoint = "DeleteROADateLines()";
                // DeleteROADateLines joins lines with \n\r, so RemoveBlankLines must follow: its
                // per-line Trim strips those \r characters.
                DeleteROADateLines(ref TextFile);
                Checkpoint = "RemoveBlankLines()";
                RemoveBlankLines(ref TextFile);
                Checkpoint = "DeleteSFRFromTrancode150()";
                // Also strips any remaining \r and turns "SFR 150..." lines into plain "150..."
                // lines.
                DeleteSFRFromTrancode150(ref TextFile);

                Checkpoint = "CorrectPAGENO()";
                // Both label repairs must run before GetPageNos, which only recognizes lines
                // beginning exactly with PAGE NO- and ACCOUNT NO.
                FixPageNo(ref TextFile);

                Checkpoint = "CorrectPAGENO()";
                FixPageNoAccount(ref TextFile);

                Checkpoint = "GetPageNos()";
                // A non-numeric page field stops processing here, after the status text is
                // refreshed and before any gap check.
                ErrorsDetected = GetPageNos(ref TextFile, FpS, FileNumber);
                ParentForm.UserStatusString = FpS.Update( Tin, UIErrSp.ErrGrp.Grp1Page, App.Data.ErrorDataSet);
                if (ErrorsDetected)
                    return "STOP";

                Checkpoint = "ValidatePageNo()";
                ErrMsg = ValidatePageNo();

                Checkpoint = "ReportPageNoError()";
                ReportPageNoError(ref TextFile, FpS);
                // When gaps were found the user decides: Yes clears ErrMsg and continues to the
                // account checks, No leaves it set so Go returns STOP.
                if (ErrMsg != "")
                {
                    DialogResult yn = MessageBox.Show(UC.ParentHandle,"Are the potential errors shown on the Page Number Errors report valid?  If so, press the YES button to continue or the NO button to abort processing.", "Valid Errors?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (yn == DialogResult.Yes)
                        ErrMsg = "";
                }
                ParentForm.UserStatusString = FpS.Update(Tin, UIErrSp.ErrGrp.Grp1Page, App.Data.ErrorDataSet );
                if (ErrMsg != "")
                    return "STOP";


                Checkpoint = "ValidateAccNo()";
                // Needs the account numbers GetPageNos attached to the page rows; its message is
                // tested only after the errors have been reported.
                ErrMsg = ValidateAccNo();
                
                Checkpoint = "ReportPageNoError()";
                ReportAccNoError(ref TextFile, FpS);

                ParentForm.UserStatusString = FpS.Update(Tin, UIErrSp.ErrGrp.Grp2AccountNumber, App.Data.ErrorDataSet);

                if (ErrMsg != "")
                    return "STOP";

                ParentForm.UserStatusString = FpS.Update(Tin, UIErrSp.ErrGrp.Grp2AccountNumber, App.Data.ErrorDataSet);
                return ret;
            }
            catch (Exception ex)
            {
                ret = Checkpoint + " Failed! : " + ex.Message + " : " + ex.InnerException;
                return ret;
            }
        }


        /// <summary>
        /// Raises one IncorrectAccountCode error per Acc row, quoting the account number and giving
        /// the row's page. If any rows exist, it also queues the Tax ID Errors report over a copy
        /// of them.
        /// </summary>
        void ReportAccNoError(ref string TextFile, UIErrSp FpS)
        {
            string AccNo = "";
            int Count = 0;
            int PageNo = 0;
            int AccountNoLine = 0;

            string[] textp = TextFile.Split('\n');

            DataSet RptSet = new DataSet(Program1DataSet.DataSetName);
            DataTable dt = new DataTable(Program1DataSet.Tables["Acc"].TableName);
            // Clone copies only the Acc schema. The rows are imported one by one below, so the
            // report holds its own copy.
            dt = Program1DataSet.Tables["Acc"].Clone();

            foreach (DataRow rr in Program1DataSet.Tables["Acc"].Rows)
            {
                AccountNoLine = 0;
                AccNo = rr["AccNo"].ToString();
                Count = App.VALInt(rr["Count"].ToString());
                PageNo = App.VALInt(rr["PageNo"].ToString());
                // The search for the ACCOUNT NO line starts two lines below the line recorded for
                // the row's page label.
                AccountNoLine = GetPageNoLineOfAccError(App.VALInt(rr["PageNo"])) + 2;
                int lcP = App.HoneOn(textp, "ACCOUNT NO", AccountNoLine, 3);
                string accno1 = "\"" + AccNo.ToString() + "\"";
                FpS.ErrSet(UIErrSp.ErrTag.ErrTag_IncorrectAccountCode, accno1, lcP, 0, FileNumber + 1, Convert.ToInt32(rr["PageNo"]));
                dt.ImportRow(rr);
            }

            if (dt.Rows.Count > 0)
            {
                RptSet.Tables.Add(dt);
                App.Reports.Add(new Report(ParentForm, RptSet, "Reports\\rpt_tids.rpt", "Tax ID Errors", UIErrSp.ErrGrp.Grp2AccountNumber));
            }
        }

        /// <summary>
        /// Returns the recorded line index of the first PageNoAccNo row for page p. When nothing
        /// matches, pn[0] throws, and Go turns that into its failure text.
        /// </summary>
        int GetPageNoLineOfAccError(int p)
        {
            DataRow[] pn = Program1DataSet.Tables["PageNoAccNo"].Select("PageNo=" + p.ToString());

            return App.VALInt(pn[0]["PageNoLine"]);
        }


        /// <summary>
        /// Turns each row that ValidatePageNo marked into an on-screen error, then queues the Page
        /// Number Errors report over the same rows when there are any.
        /// </summary>
        void ReportPageNoError(ref string TextFile, UIErrSp FpS)
        {

            // Matches only rows that ValidatePageNo gave a PageGapError value: the next page
            // found, or 1 when page 1 itself is missing.
            DataRow[] er = Program1DataSet.Tables["PageNoAccNo"].Select("PageGapError<>''");
            int PageNo = 0;
            int PageGapError = 0;
            string Acc = "";
            int PageNoLine = 0;
            int PageGapLine = 0;

            foreach (DataRow r in er)
            {
                PageNo = App.VALInt(r["PageNo"].ToString());
                PageGapError = App.VALInt(r["PageGapError"].ToString());
                Acc = r["AccNo"].ToString();
                PageNoLine = App.VALInt(r["PageNoLine"]);
                // Looks up the line of the page that follows the gap; PageGapLine is updated only
                // when exactly one row carries that page number.
                DataRow[] pg = Program1DataSet.Tables["PageNoAccNo"].Select("PageNo=" + PageGapError.ToString());

                if (pg.Length == 1)
                    PageGapLine = App.VALInt(pg[0]["PageNoLine"]);
                string[] p1 = TextFile.Split('\n');
                if (PageGapError == 1)
                {
                    string ErrDbg = "1-" + (PageNoLine + 1).ToString();
                    string Desc = "first good page is " + PageNo.ToString();
                    int lineP1 = App.HoneOn(p1,"PAGE NO-0001",1,10);
                    FpS.ErrSet(UIErrSp.ErrTag.ErrTag_NoPage1, Desc, lineP1, 0, FileNumber + 1, 1);
                }
                else
                {
                    int sPN = 0;
                    int sPGL = 0;
                    string ErrDbg = (PageNoLine + 1).ToString() + "-" + PageGapLine.ToString();
                    string Desc = "Page " + PageNo.ToString() + ", Next Page " + PageGapError.ToString();
                    int lineP;
                    if (PageGapError - PageNo == 2)
                    {
                        lineP = PageNoLine + ((PageGapLine - PageNoLine) / 2);
                        sPN = App.HoneOn(p1, "PAGE NO-" + PageNo.ToString(), lineP, 10);
                        sPGL = 0;
                    }
                    else
                    {
                        sPN = PageNoLine;
                        sPGL = PageGapLine;
                    }
                    FpS.ErrSet(UIErrSp.ErrTag.ErrTag_PageGap, Desc, sPN, sPGL, FileNumber + 1, PageNo);
                }
            }
            {
                DataSet RptSet = new DataSet(Program1DataSet.DataSetName);
                {
                    DataTable dt = new DataTable(Program1DataSet.Tables["PageNoAccNo"].TableName);
                    {
                        // Clone copies the PageNoAccNo schema without rows; only the marked rows
                        // are imported.
                        dt = Program1DataSet.Tables["PageNoAccNo"].Clone();
                        foreach (DataRow rr in er)
                        {
                            dt.ImportRow(rr);
                        }
                        if (dt.Rows.Count > 0)
                        {
                            RptSet.Tables.Add(dt);
                            App.Reports.Add(new Report(ParentForm, RptSet, "Reports\\rpt_page.rpt", "Page Number Errors", UIErrSp.ErrGrp.Grp1Page));
                        }
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Flags each page row whose account number equals none of the FileName values in
        /// Form1Main.OCRDataFiles and appends it to Acc. Returns a message when at least one row
        /// was flagged.
        /// </summary>
        string ValidateAccNo()
        {
            System.Collections.ArrayList arrObjErr = new System.Collections.ArrayList();
            bool found = false;
            string AccNo = "";
            string tID = "";
            string lret = "";
            string PN = "";
            int ValidationErrorCount = 0;
            string Validationlret = "";

            foreach (DataRow r in Program1DataSet.Tables["PageNoAccNo"].Rows)
            {
                AccNo = r["AccNo"].ToString().Trim();
                PN = r["PageNo"].ToString().Trim();
                found = false;
 
                // Comparison is exact string equality and only AccNo is trimmed. An account number
                // repeated on several pages is checked, and flagged, once per page row.
                foreach (SelectedFileList sf in Form1Main.OCRDataFiles)
                {
                    tID = sf.FileName;
                    if(tID == AccNo)
                        found = true;
                }

                if (found == false)
                {
                    Validationlret = "Account number errors detected";
                    ValidationErrorCount++;
                    // ValidationErrorCount numbers the flagged rows 1, 2, 3 in table order; the
                    // page text and the account line are copied from the page row.
                    Program1DataSet.Tables["Acc"].Rows.Add(new object[]{AccNo, ValidationErrorCount, PN, r["AccNoLine"]});
                }
 
            }

            return Validationlret;
        }

        /// <summary>
        /// Compares each page row with the one after it and writes any gap into the earlier row's
        /// PageGapError. The first row is treated as page 1 whatever it holds.
        /// </summary>
        string ValidatePageNo()
        {
            int lpg = 0;
            int Expected = 1;
            bool error = false;

            // With fewer than two rows the loop never runs and no error is reported.
            for (int ix = 0; ix < Program1DataSet.Tables["PageNoAccNo"].Rows.Count - 1; ix++)
            {
                lpg = App.VALInt(Program1DataSet.Tables["PageNoAccNo"].Rows[ix + 1]["PageNo"].ToString());
                if (lpg != Expected + 1)
                {
                    error = true;
                    // Worked cases for the first pair: pages 1 then 3 store 3 on the first row
                    // ("Page 1, Next Page 3"), while pages 2 then 3 store 1, which
                    // ReportPageNoError reports as a missing page 1.
                    if (ix == 0 && Expected == 1 && lpg != 2)
                    {
                        int cpage = App.VALInt(Program1DataSet.Tables["PageNoAccNo"].Rows[ix]["PageNo"].ToString());
                        if (cpage == 1 && lpg != 2)
                            Program1DataSet.Tables["PageNoAccNo"].Rows[ix]["PageGapError"] = lpg;
                        else
                            Program1DataSet.Tables["PageNoAccNo"].Rows[ix]["PageGapError"] = Expected;
                    }
                    else
                        Program1DataSet.Tables["PageNoAccNo"].Rows[ix]["PageGapError"] = lpg;
                }
                // Expected becomes the page just read, so later checks compare against the actual
                // previous page. Pages 1, 2, 3, 6, 7 mark only the row for page 3, with gap value
                // 6.
                Expected = lpg;
            }
            if (error)
                return "Page Error(s) detected!";
            else
                return "";
        }

        /// <summary>
        /// Makes two passes over the text. The first records every PAGE NO- line in PageNoAccNo and
        /// repairs misread digits in its four-character page field. The second carries the last
        /// page seen down the text and attaches each ACCOUNT NO value to that page's rows. Returns
        /// true if any page field is still non-numeric.
        /// </summary>
        bool GetPageNos(ref string TextFile, UIErrSp FpS, int FileNumber)
        {
            System.Text.StringBuilder TextFile1 = new System.Text.StringBuilder();
            string[] text = TextFile.Split('\n');
            bool ret = false;
            int i = 0;
            string str;
            string str2;
            string strFind = "";
            int pN;
            for (i = 0; i < text.Length; i++)
            {
                // The prefix test runs on the trimmed line without upper-casing, so only
                // upper-case PAGE NO- labels are picked up.
                if (App.TPSSubstring(text[i].Trim(), 0, 8) == "PAGE NO-")
                {
                    str = text[i].ToUpper().Trim();
                    str = App.TPSSubstring(str, 8, 4);

                    str2 = str;

                    // Letters that resemble digits are mapped: 00I2 becomes 0012 and 0O5S becomes
                    // 0055. The line is rebuilt only when the mapping changed something.
                    str = str.Replace('O', '0');
                    str = str.Replace('I', '1');
                    str = str.Replace('L', '1');
                    str = str.Replace('Z', '2');
                    str = str.Replace('S', '5');
                    str = str.Replace('Q', '0');
                    str = str.Replace('G', '6');
                    if (App.IsNumeric(str) == false)
                    {
                        // The error is located at line index i; the bad page still gets a row
                        // below.
                        FpS.ErrSet(UIErrSp.ErrTag.ErrTag_PageNumberHasNonNumericChars, "", i, 0, FileNumber + 1, 0);
                        ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp1Page, App.Data.ErrorDataSet);
                        ret = true;
                    }
                    strFind = "";
                    if (str2 != str)
                    {
                        strFind = App.TPSSubstring(text[i].Trim(), 0, 8) + str + App.TPSSubstring(text[i].Trim(), 12);
                        TextFile1.Append(strFind + "\n");
                        // Each page label adds one row holding the cleaned page text and the line
                        // index i, which later locates errors on that page.
                        Program1DataSet.Tables["PageNoAccNo"].Rows.Add(new Object[] { str.Trim(), "", "", i, 0 });
                    }
                    else
                    {
                        TextFile1.Append(text[i] + "\n");
                        Program1DataSet.Tables["PageNoAccNo"].Rows.Add(new Object[] { str.Trim(), "", "", i, 0 });
                    }
                }
                else
                {
                    TextFile1.Append(text[i] + "\n");
                }
            }
            TextFile = TextFile1.ToString().Trim();
            string[] text1 = TextFile.Split('\n');
            int ThisPage = 0;
            string ThisAccNo = "";
            TextFile1 = new System.Text.StringBuilder();
            for (i = 0; i < text1.Length; i++)
            {
                if (App.TPSSubstring(text1[i].Trim(), 0, 8) == "PAGE NO-")
                {
                    // ThisPage holds the numeric value of the most recent page label, so an
                    // ACCOUNT NO line belongs to the page above it.
                    ThisPage = App.getNumericPortion(App.TPSSubstring(text1[i].ToUpper().Trim(), 8, 4));
                }
                if (App.TPSSubstring(text1[i].Trim(), 0, 10) == "ACCOUNT NO")
                {
                    // Reads 11 characters starting after "ACCOUNT NO" and one separator character,
                    // then applies the same letter-to-digit mapping as page numbers.
                    ThisAccNo = App.TPSSubstring(text1[i].ToUpper(), 11, 11).Trim();
                    ThisAccNo = ThisAccNo.Replace('O', '0');
                    ThisAccNo = ThisAccNo.Replace('I', '1');
                    ThisAccNo = ThisAccNo.Replace('L', '1');
                    ThisAccNo = ThisAccNo.Replace('Z', '2');
                    ThisAccNo = ThisAccNo.Replace('S', '5');
                    ThisAccNo = ThisAccNo.Replace('Q', '0');
                    ThisAccNo = ThisAccNo.Replace('G', '6');

                    if (ThisAccNo != App.TPSSubstring(text1[i], 11, 11).Trim())
                        text1[i] = App.TPSSubstring(text1[i].Trim(), 0, 11) + ThisAccNo + App.TPSSubstring(text1[i].Trim(), 22);

                    // Every row with the same numeric page receives the account and its line; if a
                    // page has several ACCOUNT NO lines, the last one wins.
                    foreach (DataRow dr in Program1DataSet.Tables["PageNoAccNo"].Rows)
                    {
                        pN = App.getNumericPortion(dr["PageNo"].ToString());
                        if (pN.ToString() == ThisPage.ToString())
                        {
                            dr["AccNo"] = ThisAccNo.Trim();
                            dr["AccNoLine"] = i;
                        }
                    }
                }
            }
            foreach (string s in text1)
                TextFile1.Append(s + "\n");
            TextFile = TextFile1.ToString().Trim();

            return ret;
        }
        /// <summary>
        /// Rewrites PAGE MO, PAGE M0 and PAGE N0, and the same three ACCOUNT forms, to the NO
        /// spelling when the label starts at index 0 or 1. The checks run in a fixed order, so only
        /// the first form found on a line is replaced, though every occurrence of it on that line
        /// is.
        /// </summary>
        void FixPageNoAccount(ref string TextFile)
        {
            System.Text.StringBuilder TextFile1 = new System.Text.StringBuilder();
            string[] text = TextFile.Split('\n');
            int pgnotype1 = 0;

            int pgnotype2 = 0;
            int pgnotype3 = 0;
            int accounttype1 = 0;
            int accounttype2 = 0;
            int accounttype3 = 0;
            int IndexOff = -1;
            for (int i = 0; i < text.Length; i++)
            {
                IndexOff = text[i].IndexOf("PAGE MO", 0);
                // Index 1 allows for a single stray character before the label.
                if (IndexOff == 0 || IndexOff == 1)
                {
                    pgnotype1++;
                    text[i] = text[i].Replace("PAGE MO", "PAGE NO");
                }
                else
                {
                    IndexOff = text[i].IndexOf("PAGE M0", 0);
                    if (IndexOff == 0 || IndexOff == 1)
                    {
                        pgnotype2++;
                        text[i] = text[i].Replace("PAGE M0", "PAGE NO");
                    }
                    else
                    {
                        IndexOff = text[i].IndexOf("PAGE N0", 0);
                        if (IndexOff == 0 || IndexOff == 1)
                        {
                            pgnotype3++;
                            text[i] = text[i].Replace("PAGE N0", "PAGE NO");
                        }
                        else
                        {
                            IndexOff = text[i].IndexOf("ACCOUNT MO", 0);
                            if (IndexOff == 0 || IndexOff == 1)
                            {
                                accounttype1++;
                                text[i] = text[i].Replace("ACCOUNT MO", "ACCOUNT NO");
                            }
                            else
                            {
                                IndexOff = text[i].IndexOf("ACCOUNT M0", 0);
                                if (IndexOff == 0 || IndexOff == 1)
                                {
                                    accounttype2++;
                                    text[i] = text[i].Replace("ACCOUNT M0", "ACCOUNT NO");
                                }
                                else
                                {
                                    IndexOff = text[i].IndexOf("ACCOUNT N0", 0);
                                    if (IndexOff == 0 || IndexOff == 1)
                                    {
                                        accounttype3++;
                                        text[i] = text[i].Replace("ACCOUNT N0", "ACCOUNT NO");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            foreach (string s in text)
                TextFile1.Append(s + "\n");
            TextFile = TextFile1.ToString().Trim();
        }
        /// <summary>
        /// Forces the first character to P when AGE NO- is found from index 1 onward, so RAGE
        /// NO-0003 becomes PAGE NO-0003. A line that starts with AGE NO- is left as is.
        /// </summary>
        void FixPageNo(ref string TextFile)
        {
            System.Text.StringBuilder TextFile1 = new System.Text.StringBuilder();
            int errors = 0;
            string[] text = TextFile.Split('\n');
            for (int i = 0; i < text.Length; i++)
            {
                // The empty-line check matters because IndexOf with start index 1 throws on an
                // empty string.
                if (text[i] != "" && text[i].IndexOf("AGE NO-", 1) > -1)
                {
                    if (App.TPSSubstring(text[i], 0, 1) != "P")
                    {
                        TextFile1.Append("P" + App.TPSSubstring(text[i], 1) + "\n");
                        errors++;
                    }
                    else
                    {
                        TextFile1.Append(text[i] + "\n");
                    }
                }
                else
                {
                    TextFile1.Append(text[i] + "\n");
                }
            }

            TextFile = TextFile1.ToString().Trim();
        }

        /// <summary>
        /// Trims every line and drops the empty ones, which also removes the \r characters added by
        /// DeleteROADateLines.
        /// </summary>
        void RemoveBlankLines(ref string TextFile)
        {
            string[] text = TextFile.Split('\n');
            System.Text.StringBuilder TextFile1 = new System.Text.StringBuilder();
            int removed = 0;
            for (int i = 0; i < text.Length; i++)
            {
                text[i] = text[i].Trim();
                if (text[i] == "")
                {
                    removed++;
                }
                else
                {
                    TextFile1.Append(text[i] + "\n");

                }
            }
            TextFile = TextFile1.ToString().Trim();

        }

        /// <summary>
        /// Each tab becomes five spaces, so every character after a tab moves four positions to the
        /// right; the whole text is then trimmed.
        /// </summary>
        public void ReplaceTabs(ref string TextFile)
        {
            // Replace tabs with spaces
            System.Text.StringBuilder TextFile1 = new System.Text.StringBuilder();
            int tabs = 0;
            foreach (char wat in TextFile)
            {
                if (wat == (char)Strings.Asc(Constants.vbTab))
                {
                    tabs++;
                    TextFile1.Append("     ");
                }
                else
                {
                    TextFile1.Append(wat);
                }
            }
            TextFile = TextFile1.ToString().Trim();
            return;
        }

        /// <summary>
        /// Drops every line starting with ROA or R0A. The space-and-four-numeric-characters test
        /// only decides which counter is raised, so a line that fails it is dropped too. The
        /// remaining lines are joined with \n\r.
        /// </summary>
        public void DeleteROADateLines(ref string TextFile)
        {
            System.Collections.ArrayList arrOBJErr = new System.Collections.ArrayList();
            string[] text = TextFile.Split('\n');
            int ataL = 0, atAL = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i].IndexOf("ROA", 0) == 0)
                {
                    if (App.TPSSubstring(text[i], 3, 1) == " " && App.IsNumeric(App.TPSSubstring(text[i], 4, 4)))
                    {
                        ataL++;
                        
                    }
                }
                else if (text[i].IndexOf("R0A", 0) == 0)
                {
                    if (App.TPSSubstring(text[i], 3, 1) == " " && App.IsNumeric(App.TPSSubstring(text[i], 4, 4)))
                    {
                        atAL++;
                        
                    }
                }
                else
                {
                    arrOBJErr.Add(text[i]);
                }
            }
            System.Text.StringBuilder TextFile1 = new System.Text.StringBuilder();
            foreach (var s in arrOBJErr)
                TextFile1.Append(s + "\n\r");

            TextFile = TextFile1.ToString().Trim();
        }

        /// <summary>
        /// Strips \r from every line, then replaces a line beginning with "SFR " whose trimmed rest
        /// starts with 150 by that rest, so "SFR  150 01152020" becomes "150 01152020".
        /// </summary>
        public void DeleteSFRFromTrancode150(ref string TextFile)
        {
            
            string[] text = TextFile.Split('\n');
            for (int ix = 0; ix < text.Length; ix++)
            {
                text[ix] = text[ix].Replace("\r", "");
            }
            int foundit = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i].IndexOf("SFR ", 0) == 0)
                {
                    if (App.TPSSubstring(text[i],4).Trim().IndexOf("150", 0) == 0)
                    {
                        text[i] = App.TPSSubstring(text[i],4).Trim();
                        foundit++;
                    }
                }
            }
            System.Text.StringBuilder TextFile1 = new System.Text.StringBuilder();
            foreach (var s in text)
                TextFile1.Append(s + "\n");

            TextFile = TextFile1.ToString().Trim();
 
        }

        /// <summary>
        /// Maps four listed character codes to a hyphen and any other character above 127 to a
        /// space. Each character maps to exactly one, so positions hold until the final trim.
        /// </summary>
        public void ReplaceAsciiValueGreaterThan127WithSpace(ref string TextFile)
        {
            System.Text.StringBuilder TextFile1 = new System.Text.StringBuilder();
            foreach (char ch in TextFile)
            {
                if ((int)ch == 8212 || (int)ch == 8211 || (int)ch == 150 || (int)ch == 151)
                    TextFile1.Append("-");
                else if ((int)ch > 127)
                    TextFile1.Append(" ");
                else
                    TextFile1.Append(ch);
            }
            TextFile = TextFile1.ToString().Trim();
        }
        /// <summary>
        /// Replaces F with # in up to ten characters after the first RCC- on a line, stopping at a
        /// space, so "RCC-1F2 F" becomes "RCC-1#2 F". The text is rebuilt and trimmed only when
        /// something changed.
        /// </summary>
        public void ReplaceRCCValuesContainingF(ref string TextFile)
        {

            int n = 0;
            string[] lines = TextFile.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                int RCCindex = lines[i].IndexOf("RCC-", 0);
                if ((lines[i] != "") && RCCindex != -1)
                {
                    for (int j = 1; j <= 10; j++)
                    {
                        string c = App.TPSSubstring(lines[i], RCCindex + 3 + j, 1);
                        if (c == " ")
                            break;
                        else if (c == "F")
                        {
                            System.Text.StringBuilder sb = new System.Text.StringBuilder(lines[i]);
                            sb[RCCindex + 3 + j] = '#';
                            lines[i] = sb.ToString();
                            n++;
                        }
                    }
                }
            }
            if (n > 0)
            {
                System.Text.StringBuilder w = new System.Text.StringBuilder();
                foreach (string s in lines)
                    w.Append(s + "\n");
                TextFile = w.ToString().Trim();
            }
        }
        /// <summary>
        /// Replaces F with # in up to twenty characters after the first MISC- on a line, with j
        /// also kept below the line length minus four. "MISC-F1F" (length 8) becomes "MISC-#1#"
        /// because j stops at 4.
        /// </summary>
        public void ReplaceMISCValuesContainingF(ref string TextFile)
        {

            int n = 0;
            string[] lines = TextFile.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                int RCCindex = lines[i].IndexOf("MISC-", 0);
                if ((lines[i] != "") && RCCindex != -1)
                {
                    int lsmt = lines[i].Length - 4;
                    for (int j = 1; j <= 20; j++)
                    {
                        string c = App.TPSSubstring(lines[i], RCCindex + 4 + j, 1);
                        if (j >= lsmt)
                            break;
                        else if (c == "F")
                        {
                            System.Text.StringBuilder sb = new System.Text.StringBuilder(lines[i]);
                            sb[RCCindex + 4 + j] = '#';
                            lines[i] = sb.ToString();
                            n++;
                        }
                    }
                }
            }
            if (n > 0)
            {
                System.Text.StringBuilder w = new System.Text.StringBuilder();
                foreach (string s in lines)
                    w.Append(s + "\n");
                TextFile = w.ToString().Trim();
            }
        }
    }
}
