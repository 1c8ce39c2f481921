/*
 * Applies correction pairs from the OCRErrors table of the internal database to every line of the
 * text, then splits lines where a "150 " record starts mid-line and the fields after it pass date,
 * number and digit checks. Go queries that table twice: once for the ordered list of error numbers
 * that drives the progress bar and once for all rows. Corrected text replaces TextFile through its
 * ref parameter, and the return value stays OK.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace GALDANEX
{
    class cProgram1b
    {

        cConfiguration UC;
        public Form1Main ParentForm;
        int FileNumber = -1;
        /// <summary>
        /// Holds every OCRErrors row; it is reloaded on each Go call and filtered per error number.
        /// </summary>
        System.Data.DataSet Errors = new System.Data.DataSet();
        public cProgram1b(Form1Main parentform, cConfiguration uc)
        {
            UC = uc;
            ParentForm = parentform;
        }
        public string Go(int fileNumber, ref string TextFile)
        {
            FileNumber = fileNumber;
            string ret = "OK";
            string sErr = "";
            string conn = UC.GetInternalDataBaseConnString();
            dataAccess.pw = ParentForm.PW;
            // Error numbers come back distinct and ascending, so corrections with lower numbers
            // run first and later ones see their output. Rows sharing a number are applied in the
            // order Select returns them.
            System.Data.DataTable dtERR = dataAccess.getDataSet("SELECT ErrorNo FROM OCRErrors GROUP BY ErrorNo ORDER BY ErrorNo", conn, ref sErr).Tables[0];
            Errors = dataAccess.getDataSet("SELECT * FROM OCRErrors", conn, ref sErr);
            string[] p1 = TextFile.Split('\n');
            int ec = 0;
            foreach (System.Data.DataRow dr in dtERR.Rows)
            {
                // Progress counts position within the distinct error-number list, not within all
                // correction rows.
                ParentForm.DoProgressBar2(dtERR.Rows.IndexOf(dr), dtERR.Rows.Count);
                System.Data.DataRow[] dr2 = Errors.Tables[0].Select("ErrorNo=" + dr["ErrorNo"]);
                foreach (System.Data.DataRow dr3 in dr2)
                {
                    int No = App.VALInt(dr3["ErrorNo"]);
                    string ErrString = dr3["ErrorString"].ToString().Trim();
                    string Corrstring = dr3["Corrstring"].ToString().Trim();

                    for (int x = 0; x < p1.Length; x++)
                    {
                        // Every line is trimmed for every correction row, matched or not, so the
                        // joined text has no leading or trailing spaces on any line.
                        p1[x] = p1[x].Trim();
                        // An empty ErrString skips the loop, since IndexOf with an empty pattern
                        // always matches and the loop would never end.
                        int z = ErrString.Length == 0 ? -1 : 0;
                        int start = 0;
                        // Each pass replaces only the first match and then searches again in the
                        // corrected line. When the correction string contains its own error string,
                        // the search resumes after the inserted text.
                        while (z != -1)     // continue until no more erroneous patterns are found
                        {
                            z = -1;
                            // INTO is applied only while the upper-cased line still contains "
                            // INTO". The search then targets the first INTO at or after start,
                            // which may lack the space.
                            if ((ErrString == "INTO" && p1[x].ToUpper().IndexOf(" " + ErrString) != -1) || ErrString != "INTO")
                            {
                                // Matching works on the upper-cased line and the result replaces
                                // p1[x], so any line that receives a correction becomes fully
                                // upper-case.
                                string d = p1[x].Trim().ToUpper(); // input string, could be from original file
                                // Math.Min keeps start within the string, so IndexOf does not
                                // throw when the inserted text ended the line.
                                z = d.IndexOf(ErrString, Math.Min(start, d.Length));       // look for pattern

                                if (z != -1)                        // found it
                                {
                                    d = App.TPSSubstring(d, 0, z) + Corrstring + App.TPSSubstring(d, z + ErrString.Length);
                                    ec++;
                                    string dbg = ec + ": ErrNo" + No.ToString() + ":\"" + p1[x] + "\" to \"" + d + "\"";
                                    p1[x] = d;
                                    // Without overlap, restarting at 0 catches matches a
                                    // replacement creates: ErrString AA with Corrstring A turns
                                    // AAAA into AAA, AA, then A. With overlap, ErrString AB and
                                    // Corrstring XAB turn "AB AB" into "XAB AB" (start 3), then
                                    // "XAB XAB" (start 7), then stop.
                                    start = Corrstring.Contains(ErrString) ? z + Corrstring.Length : 0;
                                }
                            }
                        }                                   // now do it again with new input string (d), continue until z=-1                      
                    }
                }
            }

            // Lines are joined with \n only, so the scan below can treat '\n' as the sole line
            // break.
            TextFile = String.Join("\n", p1);

            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                {
                    {
                        {
                            {
                                {
                                    {
                                        {
                                            {
                                                {
                                                    {
                                                        {
                                                            {
                                                                {
                                                                    // Scans character by character. Positions in the
                                                                    // last ten characters are copied without checks,
                                                                    // which also keeps Substring(i, 4) in range.
                                                                    for (int i = 0; i < TextFile.Length; i++)
                                                                    {
                                                                        if (i < TextFile.Length - 10)
                                                                        {
                                                                            // Only a "150 " that does not start a line is a
                                                                            // split candidate; i > 0 keeps TextFile[i - 1] in
                                                                            // range.
                                                                            if (TextFile.Substring(i, 4) == "150 " && i > 0 && TextFile[i - 1] != '\n')
                                                                            {
                                                                                int nlIndex = TextFile.IndexOf('\n', i);
                                                                                if (nlIndex == -1)
                                                                                    nlIndex = TextFile.Length;
                                                                                // The candidate runs from 150 to the end of its
                                                                                // line, or to the end of the text when no newline
                                                                                // follows.
                                                                                string lineAfter150 = TextFile.Substring(i, nlIndex - i);

                                                                                string[] splitLine = lineAfter150.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                                                                                bool verifiedLine = false;
                                                                                // A split needs more than three space-separated
                                                                                // tokens with the second one eight characters long.
                                                                                // The first token is 150 itself, so the second is
                                                                                // the date.
                                                                                if (splitLine.Count() > 3 && splitLine[1].Length == 8)
                                                                                {
                                                                                    verifiedLine = true;

                                                                                    //verify date is numeric
                                                                                    for (int cchr = 0; cchr < 8; cchr++)
                                                                                    {
                                                                                        if (!char.IsDigit(splitLine[1][cchr]))
                                                                                        {
                                                                                            verifiedLine = false;
                                                                                            break;
                                                                                        }
                                                                                    }

                                                                                    //verify date is date
                                                                                    if (verifiedLine)
                                                                                    {
                                                                                        // The date is read as MMDDYYYY: 01152020 gives month
                                                                                        // 1, day 15, year 2020. The DateTime constructor
                                                                                        // throws on values such as 13322020, which rejects
                                                                                        // the line.
                                                                                        int month = Convert.ToInt32(splitLine[1].Substring(0, 2));
                                                                                        int day = Convert.ToInt32(splitLine[1].Substring(2, 2));
                                                                                        int year = Convert.ToInt32(splitLine[1].Substring(4, 4));

                                                                                        try { DateTime d = new DateTime(year, month, day); }
                                                                                        catch { verifiedLine = false; }
                                                                                    }

                                                                                    //verify hours is double
                                                                                    if (verifiedLine)
                                                                                        try { Convert.ToDouble(splitLine[2]); }
                                                                                        catch { verifiedLine = false; }

                                                                                    //verify tax ID is tax ID
                                                                                    if (verifiedLine)
                                                                                    {
                                                                                        // The last six characters of the fourth token must
                                                                                        // be digits. If that token is shorter than six, the
                                                                                        // fifth token is checked instead, and when neither
                                                                                        // is long enough the line is rejected.
                                                                                        if (splitLine.Count() >= 4 && splitLine[3].Length >= 6)
                                                                                        {
                                                                                            string taxidguess = splitLine[3].Substring(splitLine[3].Length - 6);
                                                                                            for (int cchr = 0; cchr < 6; cchr++)
                                                                                            {
                                                                                                if (!char.IsDigit(taxidguess[cchr]))
                                                                                                {
                                                                                                    verifiedLine = false;
                                                                                                    break;
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                        else if (splitLine.Count() >= 5 && splitLine[4].Length >= 6)
                                                                                        {
                                                                                            string taxidguess = splitLine[4].Substring(splitLine[4].Length - 6);
                                                                                            for (int cchr = 0; cchr < 6; cchr++)
                                                                                            {
                                                                                                if (!char.IsDigit(taxidguess[cchr]))
                                                                                                {
                                                                                                    verifiedLine = false;
                                                                                                    break;
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            verifiedLine = false;
                                                                                        }
                                                                                    }
                                                                                }

                                                                                // A verified candidate gets a '\n' before its 150,
                                                                                // so "ABC 150 01152020 7.5 XY123456" becomes "ABC "
                                                                                // followed by a new line starting "150 01152020".
                                                                                if (verifiedLine)
                                                                                {
                                                                                    sb.Append('\n');
                                                                                    sb.Append(TextFile[i]);
                                                                                }
                                                                                else
                                                                                {
                                                                                    sb.Append(TextFile[i]);
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                sb.Append(TextFile[i]);
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            sb.Append(TextFile[i]);
                                                                        }
                                                                    }
                                                                    {
                                                                        string ss = sb.ToString();
                                                                        // The built text grows only by inserted newlines, so
                                                                        // a longer result means at least one split happened;
                                                                        // otherwise TextFile keeps the joined text from
                                                                        // above.
                                                                        if (TextFile.Length < ss.Length)
                                                                        {
                                                                            TextFile = ss;

                                                                        }
                                                                        return ret;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
