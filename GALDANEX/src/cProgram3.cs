/*
 * Turns the plain text of one report into rows of the crstext2 table, then removes unwanted rows;
 * Go does all of this as one fixed sequence of passes. Go splits the text into lines and finds the
 * first line containing "TAX P". It copies three things into crstext2: the nearest PAGE NO line at
 * or above that point, the ACCOUNT NO line pair, and the detail lines from that point on. Later
 * passes work only on those rows: they flag transaction lines, move the code, reverse flag, date,
 * cycle, amount and DLN into their own columns, and rewrite known label variants. A last pass
 * lists the rows under PERIODIC LIABILITY in crsdelete and removes them from crstext2. Go returns
 * "OK" when finished, or "STOP" before any row is added.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using VistaDB.DDA;
using FarPoint.Win.Spread;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;

namespace GALDANEX
{
    class cProgram3
    {
        cConfiguration UC;
        /// <summary>
        /// Set from the fileNumber argument each time Go runs.
        /// </summary>
        private int FileNumber = -1;
        /// <summary>
        /// Holds the row text being inspected; each pass of Go reloads it before use, so its value
        /// never carries from one pass into the next.
        /// </summary>
        private string ln = "";
        /// <summary>
        /// Owner window for the stop message box, and the target of the progress updates during
        /// transaction detection.
        /// </summary>
        Form1Main ParentForm;
        /// <summary>
        /// Tax ID supplied at construction; it only appears in the stop message when no module data
        /// is found.
        /// </summary>
        private string lcID = "";
        /// <summary>
        /// Working table of report lines; Go fetches it from InitProgram3DataSet and leaves it
        /// public so the caller can read the parsed rows after Go returns.
        /// </summary>
        public DataTable crstext2;
        /// <summary>
        /// Rows chosen for removal: page, account, formatted period, form, line text and the
        /// crstext2 row index stored in irecno.
        /// </summary>
        public DataTable crsdelete;

        /// <summary>
        /// Only stores its arguments; Go has to be called before crstext2 or crsdelete hold
        /// anything.
        /// </summary>
        public cProgram3(Form1Main parentform, cConfiguration uc, string lcid)
        {
            this.UC = uc;
            ParentForm = parentform;
            lcID = lcid;
        }


        /// <summary>
        /// Runs every parsing pass in order over the text passed by reference. Each pass depends on
        /// the columns filled by the passes before it, so the passes must not be reordered.
        /// </summary>
        public string Go(int fileNumber, ref string TextFile, UIErrSp FpS)
        {
            FileNumber = fileNumber;
            int i, k, i2;
            string lcTax, lcData, lcDataPart;
            int li;
            // The two tables are fetched fresh on every call, and the public fields are pointed at
            // them before any parsing starts.
            DataSet lcdsAllPrograms = GALDANEX.App.InitProgram3DataSet();
            crstext2 = lcdsAllPrograms.Tables["crstext2"];
            crsdelete = lcdsAllPrograms.Tables["crsdelete"];
            string[] lcResult;
            bool lcIsAlpha;
            string lcString, lcDigit, lcString2, lcDateCode, lca;

            // Split the lines of this file up
           string lcText = TextFile;
            // Splitting on '\n' alone leaves a trailing '\r' on CRLF lines; the Trim applied as
            // each row is added removes it.
            lcResult = lcText.Split('\n');
            // Find the line with the tax period
            li = -1;
            // Matching on upper case finds "TAX P" in any letter case. Only the first hit counts,
            // and its index li is where the detail lines begin.
            for (i = 0; i < lcResult.Length; i++)
            {
                if (lcResult[i].ToUpper().Contains("TAX P"))
                {
                    li = i;
                    break;
                }
            }
            // Without a tax period line there is nothing to parse, so the user is warned and the
            // caller gets "STOP".
            if (li == -1)
            {
                MessageBox.Show(ParentForm, "The current Tax ID (" + lcID + ") text file does not contain any module data.  Processing stopped.", "QUAMERA Transcript Processing System", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return "STOP";
            }

            // Add the New Page Marker
            for (i = li; i > -1; i--)
            {
                // IndexOf with a count of 7 throws on strings shorter than 7 characters, hence the
                // length check. The backward search adds only the closest PAGE NO line found
                // within the first 7 characters of a line.
                if (lcResult[i].Length >= 7)
                {
                    if (lcResult[i].IndexOf("PAGE NO", 0, 7) > -1)
                    {
                        // Header rows are added with ltranline false and MarkDelete false, and
                        // with the one-based source line number (i + 1) beside the trimmed
                        // upper-case text.
                        crstext2.Rows.Add(new object[] { false, "", "", "", "", "", "", lcResult[i].Trim().ToUpper(), false, (i + 1) });
						break;
                    }
                }
            }
           
            // Add the Page Break Lines
            for (i = Math.Max(i, 0); i < lcResult.Length; i++)
            {
                if (lcResult[i].Length >= 10)
                {
                    // The ACCOUNT NO line and the line right after it both become header rows;
                    // only the first such pair is taken.
                    if (lcResult[i].IndexOf("ACCOUNT NO", 0, 10) > -1)
                    {
                        crstext2.Rows.Add(new object[] { false, "", "", "", "", "", "", lcResult[i].Trim().ToUpper(), false, (i + 1) });
                        i = i + 1;
                        crstext2.Rows.Add(new object[] { false, "", "", "", "", "", "", lcResult[i].Trim().ToUpper(), false, (i + 1) });
                        break;
                    }
                }
            }
			
            // Now begin the detail lines
            for (i = li; i < lcResult.Length; i++)
            {
                // Detail rows run from the tax period line to the end of the text. Lines
                // containing "1042 LIABILITY AMOUNTS" are dropped, and so are lines containing
                // "******", unless those also contain "ON NEXT".
                if (lcResult[i].Contains("1042 LIABILITY AMOUNTS") == false)
                {
                    if ((lcResult[i].Contains("******") == false) || (lcResult[i].Contains("ON NEXT") == true))
                    {
                        crstext2.Rows.Add(new object[] { false, "", "", "", "", "", "", lcResult[i].Trim().ToUpper(), false, (i + 1) });
                    }
                }
            }
			
            // Now establish if the current records are transaction records
            foreach (DataRow dr in crstext2.Rows)
            {
                // Reports the row index against the row count so the main form can update its
                // second progress bar.
                ParentForm.DoProgressBar2(crstext2.Rows.IndexOf(dr), crstext2.Rows.Count);
                ln = (dr["clines"]).ToString();
                // The column tests below index up to position 12, so rows shorter than 13
                // characters are never flagged as transactions.
                if (ln.Length >= 13)
                {

                    string lcFirstFive = GALDANEX.App.TPSSubstring(ln, 0, 5);
                    string lcFirstFour = GALDANEX.App.TPSSubstring(ln, 0, 4);
                    // First layout test, on fixed columns: position 3 is 'R' or blank, positions 4
                    // to 9 and 11 are non-blank, and position 12 is '-', blank or '.'. For
                    // example, "150 01152024 ..." passes with a blank at 3 and at 12.
                    if (((ln[3] == 'R' || ln[3] == ' ')) && ln[4] != ' ' && ln[5] != ' ' && ln[6] != ' ' && ln[7] != ' ' && ln[8] != ' ' && ln[9] != ' ' && ln[11] != ' ' && (ln[12] == '-' || ln[12] == ' ' || ln[12] == '.'))
                    {
                        // Rows whose first five characters (or first four, for "CORR") match one
                        // of these labels are kept out even when the layout test passes. The
                        // continue skips the second test for rows already flagged.
                        if (lcFirstFive != "NET R" && lcFirstFive != "CORRE" && lcFirstFive != "PEN C" && lcFirstFive != "REQ D" && lcFirstFive != "SHORT" && lcFirstFive != "TOT M" && lcFirstFive != "MFTRA" && lcFirstFive != "FTD P" && lcFirstFive != "FTD I" && lcFirstFive != "FTD A" && lcFirstFive != "COBRA" && lcFirstFour != "CORR")
                        {
                            dr["ltranline"] = true;
                            continue;
                        }
                    }
                    // Second layout test, for rows of at least 27 characters: position 3 is 'R' or
                    // blank, position 26 is '-' or blank, and there are commas at positions 15 and
                    // 19.
                    if (ln.Length >= 27)
                    {
                        if (((ln[3] == 'R' || ln[3] == ' ')) && (ln[26] == '-' || ln[26] == ' '))
                        {
                            if (ln[15] == ',' && ln[19] == ',')
                            {
                                dr["ltranline"] = true;
                            }
                        }
                    }
                }
            }
			
            // Process the transaction records

            string lcTC = "";
            string lcRC = "";
            string lcCD = "";
            string lcDate = "";
            string lcDLN = "";
            string lcAmt = "";
            // Splits the leading transaction code and reverse flag off every flagged row;
            // unflagged rows pass through unchanged.
            foreach (DataRow dr in crstext2.Rows)
            {
                lcTC = "";
                lcRC = "";
                ln = (dr["clines"]).ToString();
                if (System.Convert.ToBoolean(dr["ltranline"]))
                {
                    lcTC = GALDANEX.App.TPSSubstring(ln, 0, 3);
                    lcTC = lcTC.Replace('O', '0');
                    lcTC = lcTC.Replace('L', '1');
                    lcTC = lcTC.Replace('I', '1');
                    lcTC = lcTC.Replace('Z', '2');
                    lcTC = lcTC.Replace('S', '5');
                    lcTC = lcTC.Replace('Q', '0');
                    lcTC = lcTC.Replace('G', '6');
                    // The fourth character is stored as the reverse flag; the layout tests only
                    // accept 'R' or a blank there.
                    lcRC = GALDANEX.App.TPSSubstring(ln, 3, 1);
                    dr["ctrancode"] = lcTC;
                    dr["creverse"] = lcRC;
                    // Drops the code and flag characters, so the next pass finds the date at the
                    // start of clines.
                    dr["clines"] = GALDANEX.App.TPSSubstring(dr["clines"].ToString(), 4).Trim();
                }
            }

            // Runs after the code pass, so the eight characters taken here are the date that
            // followed the code and flag.
            foreach (DataRow dr in crstext2.Rows)
            {
                lcDate = "";
                lcTC = "";
                lcDLN = "";
                lcAmt = "";
                ln = (dr["clines"]).ToString();
                if (System.Convert.ToBoolean(dr["ltranline"]))
                {
                    lcDate = GALDANEX.App.TPSSubstring(ln, 0, 8);
                    lcDate = lcDate.Replace('O', '0');
                    lcDate = lcDate.Replace('L', '1');
                    lcDate = lcDate.Replace('I', '1');
                    lcDate = lcDate.Replace('Z', '2');
                    lcDate = lcDate.Replace('S', '5');
                    lcDate = lcDate.Replace('Q', '0');
                    lcDate = lcDate.Replace('G', '6');
                    dr["cdate"] = lcDate;
                    // Removes the date, leaving the rest of the line for the cycle, amount and DLN
                    // parsing below.
                    dr["clines"] = GALDANEX.App.TPSSubstring(dr["clines"].ToString(), 8).Trim();
                }
            }
			
            // Second pass to decipher lines with DLNs and Amounts
            for (int l = 0; l < crstext2.Rows.Count; l++)
            {
                ln = (crstext2.Rows[l]["clines"]).ToString();
                if (System.Convert.ToBoolean(crstext2.Rows[l]["ltranline"]))
                {
                    // Code 150 rows carry the amount and cycle on this row and the DLN on the row
                    // below. All other codes carry DLN, cycle and amount on one line, parsed from
                    // the right in the else branch.
                    if (crstext2.Rows[l]["ctrancode"].ToString() == "150")
                    {
                        // Either fixed phrase is cut out of the text before the last-token split,
                        // so the phrase's words are not taken as the cycle.
                        li = ln.IndexOf("PAYMENT WITH RETURN");
                        if (li > -1)
                        {
                            crstext2.Rows[l]["clines"] = GALDANEX.App.TPSSubstring(ln, 0, li - 1) + GALDANEX.App.TPSSubstring(ln, li + 20 - 1);
                        }
                        li = ln.IndexOf("WTHLDNG TAX CREDIT POSTED WITH RETURN");
                        if (li > -1)
                        {
                            crstext2.Rows[l]["clines"] = GALDANEX.App.TPSSubstring(ln, 0, li - 1) + GALDANEX.App.TPSSubstring(ln, li + 37);
                        }
                        ln = (crstext2.Rows[l]["clines"]).ToString().Trim();
                        // The last space-separated token is taken as the cycle; li stays at that
                        // space so that, at the end of this step, the text before it becomes the
                        // amount.
                        li = ln.LastIndexOf(' ');
                        lcTax = GALDANEX.App.TPSSubstring(ln, li + 1).Trim();
                        lcTax = lcTax.Replace('O', '0');
                        lcTax = lcTax.Replace('L', '1');
                        lcTax = lcTax.Replace('I', '1');
                        lcTax = lcTax.Replace('Z', '2');
                        lcTax = lcTax.Replace('S', '5');
                        lcTax = lcTax.Replace('Q', '0');
                        lcTax = lcTax.Replace('G', '6');
                        bool lcPrefixDone = false;
                        // An "E2" or "E3" prefix is removed from the cycle, leaving the characters
                        // after it.
                        if (lcTax[0] == 'E')
                        {
                            if ((lcTax[1] == '2' || lcTax[1] == '3'))
                            {
                                lcTax = GALDANEX.App.TPSSubstring(lcTax, 2);
                                lcPrefixDone = true;
                            }
                        }
                        // A three-character prefix with 'E' in the middle is removed only for the
                        // listed first/third pairs. For example, "2E2202405" becomes "202405".
                        if (lcPrefixDone == false && lcTax[1] == 'E')
                        {
                            if ((lcTax[0] == '2' && lcTax[2] == '2') || (lcTax[0] == '4' && lcTax[2] == '2') || (lcTax[0] == '5' && lcTax[2] == '2') || (lcTax[0] == '1' && lcTax[2] == '2') || (lcTax[0] == '5' && lcTax[2] == '3'))
                            {
                                lcTax = GALDANEX.App.TPSSubstring(lcTax, 3);
                                lcPrefixDone = true;
                            }
                        }
                        // When no E prefix was removed, a leading '$' is removed. Otherwise a
                        // token of 7 or 9 characters starting with 1 to 5 loses its first two
                        // characters.
                        if (lcPrefixDone == false)
                        {
                            if (lcTax[0] == '$')
                                lcTax = GALDANEX.App.TPSSubstring(lcTax, 1);
                            
                            else if ((lcTax[0] == '5') || (lcTax[0] == '2' || lcTax[0] == '3' || lcTax[0] == '4' || lcTax[0] == '1'))
                            {
                                if (lcTax.Length == 7 || lcTax.Length == 9)
                                {
                                    lcTax = GALDANEX.App.TPSSubstring(lcTax, 2);
                                }
                            }
                        }
                        lcDataPart = "";
                        // Cycles longer than 6 characters are reduced to 6. An 8-character value
                        // ending in 01 to 08 keeps its first six and saves the suffix: "20240508"
                        // gives cycle "202405" and part "08". Other values keep their last six, so
                        // "20240599" gives "240599".
                        if (lcTax.Length > 6)
                        {
                            if (lcTax.Length == 8)
                            {
                                lcData = GALDANEX.App.Right(lcTax, 2);
                                if (lcData == "01" || lcData == "02" || lcData == "03" || lcData == "04" || lcData == "05" || lcData == "06" || lcData == "07" || lcData == "08")
                                {
                                    lcDataPart = GALDANEX.App.Right(lcTax, 2);
                                    lcTax = GALDANEX.App.Left(lcTax, 6);
                                }
                                else
                                    lcTax = GALDANEX.App.Right(lcTax, 6);

                            }
                            else
                                    lcTax = GALDANEX.App.Right(lcTax, 6);
                        }
                        // The cycle is stored, and clines keeps only the text before the cycle
                        // token; that text is the amount parsed next.
                        crstext2.Rows[l]["ccycle"] = lcTax;
                        crstext2.Rows[l]["clines"] = GALDANEX.App.Left((ln.Trim()), li).Trim();
						
                        // Process the Amount
                        lca = crstext2.Rows[l]["clines"].ToString().Trim();
                        lca = lca.Replace('O', '0');
                        lca = lca.Replace('L', '1');
                        lca = lca.Replace('I', '1');
                        lca = lca.Replace('Z', '2');
                        lca = lca.Replace('S', '5');
                        lca = lca.Replace('Q', '0');
                        lca = lca.Replace(",", "");
                        lca = lca.Replace(" ", "");
                        lca = lca.Replace('G', '6');
                        lcIsAlpha = false;
                        // If no character after the first is anything but a blank or '-', the
                        // amount becomes "0.00".
                        for (i = 1; i < lca.Length; i++)
                        {
                            if (lca[i] != ' ' && lca[i] != '-')
                            {
                                lcIsAlpha = true;
                            }
                        }
                        if (lcIsAlpha == false)
                        {
                            lca = "0.00";
                        }
                        // li is one past the decimal point. More than two digits after the point
                        // are cut back to two, and a trailing minus is kept: "1234.567-" gives li
                        // 5, keeps "1234.56", then appends "-".
                        li = lca.IndexOf(".") + 1;
                        if (li > 0 && (lca.Length - li) > 2)
                        {
                            lca = GALDANEX.App.Left(lca, li + 2) + (lca.EndsWith("-") ? "-" : "");
                        }
                        crstext2.Rows[l]["camt"] = lca;
                        // clines is cleared once the amount is out. It only gets a
                        // "CYCLE-DATE-CODE" note, such as "CYCLE-DATE-CODE08", when an 8-character
                        // cycle had a 01 to 08 suffix.
                        crstext2.Rows[l]["clines"] = "";
                        if (lcDataPart != "")
                        {
                            crstext2.Rows[l]["clines"] = "CYCLE-DATE-CODE" + lcDataPart.ToString();
                        }
						
                        // Increment by one to process the DLN
                        l = l + 1;
						
                        // Now get the DLNs out
                        if (((GALDANEX.App.Left(crstext2.Rows[l]["clines"].ToString(), 4) == "RCC-")))
                        {
                            lcString = crstext2.Rows[l]["clines"].ToString();
                            char[] delimiters = { ' ' };
                            string[] parts = lcString.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                            if (parts.Length > 1)
                            {
                                // The DLN mapping also turns '!' into 1, which the other fields do
                                // not.
                                lcDLN = parts[1];
                                lcDLN = lcDLN.Replace('O', '0');
                                lcDLN = lcDLN.Replace('L', '1');
                                lcDLN = lcDLN.Replace('I', '1');
                                lcDLN = lcDLN.Replace('Z', '2');
                                lcDLN = lcDLN.Replace('S', '5');
                                lcDLN = lcDLN.Replace('Q', '0');
                                lcDLN = lcDLN.Replace('!', '1');
                                lcDLN = lcDLN.Replace('G', '6');
                                // The remaining tokens, all except the DLN token at index 1, are
                                // rejoined with single spaces and left in the DLN row's clines.
                                StringBuilder sb = new StringBuilder();
                                for (i = 0; i < parts.Count(); i++)
                                {
                                    if (i !=  1)
                                    {
                                        sb.Append(parts[i] + " ");      
                                    }
                                }                                
                                crstext2.Rows[l]["clines"] = sb.ToString().Trim();
                                // l steps back to the transaction row, so cdln lands there, capped
                                // at 17 characters, and the loop's own increment revisits the DLN
                                // row next.
                                l = l - 1;
                                crstext2.Rows[l]["cdln"] = GALDANEX.App.Left(lcDLN.ToString(), 17);
                            }
                        }
                        else
                        {
                            // Without the "RCC-" marker, the first 17 characters of the next row
                            // are the DLN, and the text after them stays in that row.
                            lcDLN = GALDANEX.App.Left(crstext2.Rows[l]["clines"].ToString(), 17);
                            lcDLN = lcDLN.Replace('O', '0');
                            lcDLN = lcDLN.Replace('L', '1');
                            lcDLN = lcDLN.Replace('I', '1');
                            lcDLN = lcDLN.Replace('Z', '2');
                            lcDLN = lcDLN.Replace('S', '5');
                            lcDLN = lcDLN.Replace('Q', '0');
                            lcDLN = lcDLN.Replace('!', '1');
                            lcDLN = lcDLN.Replace('G', '6');
                            lcString = crstext2.Rows[l]["clines"].ToString();
                            crstext2.Rows[l]["clines"] = (GALDANEX.App.Right(lcString.Trim(), (lcString.Trim().Length) - 17)).Trim();
                            l = l - 1;
                            crstext2.Rows[l]["cdln"] = GALDANEX.App.Left(lcDLN.ToString(), 17);
                        }
                    }
                    else
                    {
                        // Non-150 transaction rows are parsed from the end of the line: DLN first,
                        // then cycle, then amount.
                        ln = (crstext2.Rows[l]["clines"]).ToString().Trim();
                        lcString2 = "";
                        lcDateCode = "";
                        // A line ending in either fixed phrase has no DLN token. A fixed zero
                        // string is used as the DLN and the phrase is cut off.
                        if (GALDANEX.App.Right(ln, 19) == "PAYMENT WITH RETURN")
                        {
                            lcDLN = "00000000000000";
                            crstext2.Rows[l]["clines"] = GALDANEX.App.Left(ln.Trim(), (ln.Trim().Length) - 19);
                        }
                        else if (GALDANEX.App.Right(ln, 37) == "WTHLDNG TAX CREDIT POSTED WITH RETURN")
                        {
                            lcDLN = "00000000000000";
                            crstext2.Rows[l]["clines"] = GALDANEX.App.Left(ln.Trim(), (ln.Trim().Length) - 37);
                        }
                        else
                        {
                            // A single letter or digit standing alone at the end, after a blank,
                            // is dropped before the DLN is located.
                            if ((GALDANEX.App.IsAlpha(GALDANEX.App.Right(ln.Trim(), 1)) || GALDANEX.App.IsNumeric(GALDANEX.App.Right(ln.Trim(), 1))) && (GALDANEX.App.TPSSubstring(ln, (ln.Trim().Length) - 2, 1) == " "))
                            {
                                crstext2.Rows[l]["clines"] = GALDANEX.App.Left(ln.Trim(), (ln.Trim().Length) - 2);
                                ln = crstext2.Rows[l]["clines"].ToString();
                            }
                            // lcSpaceLength is the length of the last token. A token of 17 to 19
                            // characters is taken whole as the DLN; otherwise the last 17
                            // characters of the line are used.
                            int lcLength = ln.Trim().Length;
                            int lcLastSpace = ln.Trim().LastIndexOf(' ');
                            int lcSpaceLength = lcLength - lcLastSpace - 1;
                            if (lcSpaceLength >= 17 && lcSpaceLength <= 19 )
                            {
                                lcDLN = GALDANEX.App.TPSSubstring(ln.Trim(), lcLastSpace).Trim();
                                crstext2.Rows[l]["clines"] = GALDANEX.App.Left(ln.Trim(), lcLastSpace);
                            }
                            else
                            {
                                lcDLN = GALDANEX.App.Right(ln.Trim(), 17);
                                crstext2.Rows[l]["clines"] = GALDANEX.App.Left(ln.Trim(), (ln.Trim().Length) - 17).Trim();
                            }
                            lcDLN = lcDLN.Replace('O', '0');
                            lcDLN = lcDLN.Replace('L', '1');
                            lcDLN = lcDLN.Replace('I', '1');
                            lcDLN = lcDLN.Replace('Z', '2');
                            lcDLN = lcDLN.Replace('S', '5');
                            lcDLN = lcDLN.Replace('Q', '0');
                            lcDLN = lcDLN.Replace('!', '1');
                            lcDLN = lcDLN.Replace('G', '6');
                        }
                        // Every branch above sets lcDLN, and only its first 17 characters are
                        // stored.
                        crstext2.Rows[l]["cdln"] = GALDANEX.App.Left(lcDLN.ToString(), 17);
                        ln = (crstext2.Rows[l]["clines"]).ToString().Trim();
                        // When 9 characters or fewer remain, all of them (minus dashes) form the
                        // cycle and the amount text is set to "0.00". Otherwise the last token,
                        // without dashes and dots, is the cycle and the text before it is the
                        // amount.
                        if (ln.Length <= 9)
                        {
                            lcDigit = ln.Replace("-", "").Trim();
                            crstext2.Rows[l]["clines"] = "0.00";
                        }
                        else
                        {
                            li = ln.LastIndexOf(' ');
                            if (li == -1) li = 0;
                            lcDigit = GALDANEX.App.TPSSubstring(ln, li + 1);
                            lcDigit = lcDigit.Replace("-", "").Replace(".", "");
                            crstext2.Rows[l]["clines"] = GALDANEX.App.Left(ln.Trim(), li).Trim();
                        }
                        lcDigit = lcDigit.Replace('O', '0');
                        lcDigit = lcDigit.Replace('L', '1');
                        lcDigit = lcDigit.Replace('I', '1');
                        lcDigit = lcDigit.Replace('Z', '2');
                        lcDigit = lcDigit.Replace('S', '5');
                        lcDigit = lcDigit.Replace('Q', '0');
                        lcDigit = lcDigit.Replace('G', '6');
                        lcDataPart = "";
                        // Same cycle reduction as for code 150 rows: longer than 6 characters
                        // becomes 6, and a 01 to 08 suffix on 8 characters is saved for the note.
                        if (lcDigit.Length > 6)
                        {
                            if (lcDigit.Length == 8)
                            {
                                lcString = GALDANEX.App.Right(lcDigit, 2);
                                if (lcString == "01" || lcString == "02" || lcString == "03" || lcString == "04" || lcString == "05" || lcString == "06" || lcString == "07" || lcString == "08")
                                {
                                    lcDataPart = GALDANEX.App.Right(lcDigit, 2);
                                    lcDigit = GALDANEX.App.Left(lcDigit, 6);
                                }
                                else
                                    lcDigit = GALDANEX.App.Right(lcDigit, 6);

                            }
                            else
                                    lcDigit = GALDANEX.App.Right(lcDigit, 6);

                        }
                        crstext2.Rows[l]["ccycle"] = lcDigit.ToString();
                        ln = (crstext2.Rows[l]["clines"]).ToString().Trim();
                        lcDateCode = "";
                        // A trailing "-S" or "-M" is a marker; only the letter is cut, so the
                        // amount keeps its trailing '-'.
                        if ((GALDANEX.App.Right(ln, 2) == "-S") || (GALDANEX.App.Right(ln, 2) == "-M"))
                        {
                            lcDateCode = GALDANEX.App.Right(ln.TrimEnd(), 1);
                            crstext2.Rows[l]["clines"] = GALDANEX.App.Left(ln.Trim(), (ln.Trim().Length) - 1);
                        }
                        lca = (crstext2.Rows[l]["clines"]).ToString().Trim();
                        lca = lca.Replace('O', '0');
                        lca = lca.Replace('L', '1');
                        lca = lca.Replace('I', '1');
                        lca = lca.Replace('Z', '2');
                        lca = lca.Replace('S', '5');
                        lca = lca.Replace('Q', '0');
                        lca = lca.Replace(",", "");
                        lca = lca.Replace(" ", "");
                        lca = lca.Replace('G', '6');
                        lcIsAlpha = false;
                        // The amount becomes "0.00" when nothing but blanks or dashes remain.
                        for (i = 0; i < lca.Length; i++)
                        {
                            lcString = GALDANEX.App.TPSSubstring(lca, i, 1);
                            if (lcString != " " && lcString != "-")
                            {
                                lcIsAlpha = true;
                            }
                        }
                        if (lcIsAlpha == false)
                        {
                            lca = "0.00";
                        }
                        // S becomes the split-between-modules note and M the same-day note; a
                        // cycle suffix adds "CYCLE-DATE-CODE" plus its two digits after it.
                        if (lcDateCode != "")
                        {
                            if (lcDateCode == "S")
                                lcDateCode = "PAYMENT SPLIT BETWEEN MODULES";
                            else
                                lcDateCode = "MULTIPLE PAYMENTS SAME DAY";
                            if (lcString2 == "")
                            {
                                lcString2 = lcDateCode;
                            }
                            else
                            {
                                lcString2 = lcString2 + " " + lcDateCode;
                            }
                        }
                        if (lcDataPart != "")
                        {
                            if (lcString2 != "")
                            {
                                lcString2 = lcString2 + " CYCLE-DATE-CODE" + lcDataPart;
                            }
                            else
                            {
                                lcString2 = "CYCLE-DATE-CODE" + lcDataPart;
                            }
                        }
                        crstext2.Rows[l]["camt"] = lca.ToString();
                        // clines on a parsed transaction row ends up holding only these notes, or
                        // an empty string when there are none.
                        crstext2.Rows[l]["clines"] = lcString2.ToString();
                    }
                }
            }
			
            // Establish Condition Codes
            for (k = 0; k < crstext2.Rows.Count; k++)
            {
                // This chain rewrites at most one known label variant per row, since only the
                // first matching branch runs; transaction rows emptied above match none of them.
                ln = (crstext2.Rows[k]["clines"]).ToString().Trim();
                if ((ln.Contains("TAX PERIOD")) && (ln.Contains("PAGE NO") == false))
                {
                    // Both tax period forms are normalized to begin with "* TAX PERIOD". Lines
                    // that also contain "PAGE NO" are left alone.
                    if (GALDANEX.App.Left(ln, 11) == "*TAX PERIOD")
                    {
                        crstext2.Rows[k]["clines"] = "* " + GALDANEX.App.TPSSubstring(ln, 1).Trim();
                    }
                    else if (GALDANEX.App.Left(ln, 10) == "TAX PERIOD")
                    {
                        crstext2.Rows[k]["clines"] = "* " + ln.Trim();
                    }
                }
                else if (GALDANEX.App.Left(ln, 10) == "F MOD BAL-")
                {
                    // Lines whose label begins mid-word get the missing leading letter back: "F
                    // MOD BAL-" becomes "MF MOD BAL-", and "CRUED INTEREST-" becomes "ACRUED
                    // INTEREST-".
                    crstext2.Rows[k]["clines"] = "M" + ln.Trim();
                }
                else if (GALDANEX.App.Left(ln, 15) == "CRUED INTEREST-")
                {
                    crstext2.Rows[k]["clines"] = "A" + ln.Trim();
                }
                else if ((GALDANEX.App.Left(ln, 2) == "MS") && (ln.Contains("ARDI") || (ln.Contains("ASED"))))
                {
                    crstext2.Rows[k]["clines"] = "F" + ln.Trim();
                }
                else if (GALDANEX.App.Left(ln, 3) == "EMS")
                {
                    crstext2.Rows[k]["clines"] = "F" + (GALDANEX.App.TPSSubstring(ln, 1)).Trim();
                }
                else if (GALDANEX.App.Left(ln, 8) == "M -STAT-")
                {
                    // Every listed prefix ending in "STAT-" is replaced by "MF STAT-", keeping the
                    // text after the prefix. The delete pass ends a run on "MF STAT".
                    crstext2.Rows[k]["clines"] = "MF STAT-" + (GALDANEX.App.TPSSubstring(ln, 8)).Trim();
                }
                else if (GALDANEX.App.Left(ln, 5) == "STAT-")
                {
                    crstext2.Rows[k]["clines"] = "MF STAT-" + (GALDANEX.App.TPSSubstring(ln, 5)).Trim();
                }
                else if (GALDANEX.App.Left(ln, 8) == "ME STAT-")
                {
                    crstext2.Rows[k]["clines"] = "MF STAT-" + (GALDANEX.App.TPSSubstring(ln, 8)).Trim();
                }
                else if (GALDANEX.App.Left(ln, 8) == "IF STAT-")
                {
                    crstext2.Rows[k]["clines"] = "MF STAT-" + (GALDANEX.App.TPSSubstring(ln, 8)).Trim();
                }
                else if (GALDANEX.App.Left(ln, 9) == ".IF STAT-")
                {
                    crstext2.Rows[k]["clines"] = "MF STAT-" + (GALDANEX.App.TPSSubstring(ln, 9)).Trim();
                }
                else if (GALDANEX.App.Left(ln, 8) == "1F STAT-")
                {
                    crstext2.Rows[k]["clines"] = "MF STAT-" + (GALDANEX.App.TPSSubstring(ln, 8)).Trim();
                }
                else if (GALDANEX.App.Left(ln, 8) == "YF STAT-")
                {
                    crstext2.Rows[k]["clines"] = "MF STAT-" + (GALDANEX.App.TPSSubstring(ln, 8)).Trim(); 
                }
                else if (GALDANEX.App.Left(ln, 9) == "M1F STAT-")
                {
                    crstext2.Rows[k]["clines"] = "MF STAT-" + (GALDANEX.App.TPSSubstring(ln, 9)).Trim();
                }
                else if (GALDANEX.App.Left(ln, 7) == "F STAT-")
                {
                    crstext2.Rows[k]["clines"] = "MF STAT-" + (GALDANEX.App.TPSSubstring(ln, 7)).Trim();
                }
                else if (GALDANEX.App.Left(ln, 9) == ",IF STAT-")
                {
                    crstext2.Rows[k]["clines"] = "MF STAT-" + (GALDANEX.App.TPSSubstring(ln, 9)).Trim();
                }
                else if (GALDANEX.App.Left(ln, 9) == "'IF STAT-")
                {
                    crstext2.Rows[k]["clines"] = "MF STAT-" + (GALDANEX.App.TPSSubstring(ln, 9)).Trim();
                }
                else if (GALDANEX.App.Left(ln, 9) == "V1F STAT-")
                {
                    crstext2.Rows[k]["clines"] = "MF STAT-" + (GALDANEX.App.TPSSubstring(ln, 9)).Trim();
                }
                else if (GALDANEX.App.Left(ln, 9) == "NIF STAT-")
                {
                    crstext2.Rows[k]["clines"] = "MF STAT-" + (GALDANEX.App.TPSSubstring(ln, 9)).Trim();
                }
                else if (GALDANEX.App.Left(ln, 11) == "ET RCVD DT-")
                {
                    crstext2.Rows[k]["clines"] = "R" + ln.Trim();
                }
                else if (GALDANEX.App.Left(ln, 5) == "XREF ")
                {
                    // "XREF " with a blank becomes "XREF-", and "REF-" gets a leading X.
                    crstext2.Rows[k]["clines"] = "XREF-" + (GALDANEX.App.TPSSubstring(ln, 5)).Trim();
                }
                else if (GALDANEX.App.Left(ln, 4) == "REF-")
                {
                    crstext2.Rows[k]["clines"] = "X" + ln.Trim();
                }
                else if (ln.Contains("% INT DT-") && ln.Contains("2% INT DT-") == false)
                {
                    // Inserts a 2 before "% INT DT-" unless "2% INT DT-" is already present, so
                    // "ABC % INT DT-" becomes "ABC 2% INT DT-".
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("% INT DT-")) + "2" + GALDANEX.App.TPSSubstring(ln, ln.IndexOf("% INT DT-"));
                }
                else if (ln.Contains("CYCLE3") && ln.Contains("NAME CONT") == false)
                {
                    // Each listed variant, including any blank or dash it contains, is replaced by
                    // plain "CYCLES"; "CYC1E5-0102" becomes "CYCLES0102". Rows containing "NAME
                    // CONT" are excluded.
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("CYCLE3")) + "CYCLES" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("CYCLE3") + 6));
                }
                else if (ln.Contains("CYC1E5 -") && ln.Contains("NAME CONT") == false)
                {
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("CYC1E5 -")) + "CYCLES" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("CYC1E5 -") + 8));
                }
                else if (ln.Contains("CYC1E5-") && ln.Contains("NAME CONT") == false)
                {
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("CYC1E5-")) + "CYCLES" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("CYC1E5-") + 7));
                }
                else if (ln.Contains("CYCLE_-") && ln.Contains("NAME CONT") == false)
                {
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("CYCLE_-")) + "CYCLES" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("CYCLE_-") + 7));
                }

                else if (ln.Contains("CYCTE5-") && ln.Contains("NAME CONT") == false)
                {
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("CYCTE5-")) + "CYCLES" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("CYCTE5-") + 7));
                }
                else if (ln.Contains("CYCTES-") && ln.Contains("NAME CONT") == false)
                {
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("CYCTES-")) + "CYCLES" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("CYCTES-") + 7));
                }
                else if (ln.Contains("CYCLES -") && ln.Contains("NAME CONT") == false)
                {
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("CYCLES -")) + "CYCLES" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("CYCLES -") + 8));
                }
                else if (ln.Contains("CYCIES -") && ln.Contains("NAME CONT") == false)
                {
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("CYCIES -")) + "CYCLES" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("CYCIES -") + 8));
                }
                else if (ln.Contains("CYCIES-") && ln.Contains("NAME CONT") == false)
                {
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("CYCIES-")) + "CYCLES" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("CYCIES-") + 7));
                }
                else if (ln.Contains("HC") && ln.Contains("0C"))
                {
                    // On rows with "HC", the first "0C" becomes "DC". Otherwise, on rows that
                    // already hold "DC", "8700" becomes "870D".
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("0C")) + "DC" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("0C") + 2));
                }
                else if (ln.Contains("HC") && ln.Contains("DC") && ln.Contains("8700"))
                {
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("8700")) + "870D" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("8700") + 4));
                }
                else if (ln.Contains("CO-") && ln.Contains("SRC-"))
                {
                    // On rows containing "SRC-", the first "CO-", "C0-" or "'CD-" becomes "CD-".
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("CO-")) + "CD-" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("CO-") + 3));
                }
                else if (ln.Contains("C0-") && ln.Contains("SRC-"))
                {
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("C0-")) + "CD-" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("C0-") + 3));
                }
                else if (ln.Contains("'CD-") && ln.Contains("SRC-"))
                {
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("'CD-")) + "CD-" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("'CD-") + 4));
                }
            }
            // Separate loop because it depends on the first: "ACRUED INTEREST-" only exists after
            // the "CRUED INTEREST-" rewrite above, and this pass can then fix the date label on
            // the same row.
            for (k = 0; k < crstext2.Rows.Count; k++)
            {
                ln = (crstext2.Rows[k]["clines"]).ToString().Trim();
                // Variants on interest lines become "CSED-"; on penalty lines "P.SED-" and
                // "R-SED-" become "RSED-".
                if (ln.Contains("ACRUED INTEREST-") && ln.Contains("-SED-"))
                {
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("-SED-")) + "CSED-" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("-SED-") + 5));
                }
                else if (ln.Contains("ACRUED INTEREST-") && ln.Contains("C-CED-"))
                {
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("C-CED-")) + "CSED-" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("C-CED-") + 6));
                }
                else if (ln.Contains("ACRUED INTEREST-") && ln.Contains("OSED-"))
                {
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("OSED-")) + "CSED-" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("OSED-") + 5));
                }
                else if (ln.Contains("ACRUED INTEREST-") && ln.Contains("CEED-"))
                {
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("CEED-")) + "CSED-" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("CEED-") + 5));
                }
                else if (ln.Contains("ACCRUED PENALTY-") && ln.Contains("P.SED-"))
                {
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("P.SED-")) + "RSED-" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("P.SED-") + 6));
                }
                else if (ln.Contains("ACCRUED PENALTY-") && ln.Contains("R-SED-"))
                {
                    crstext2.Rows[k]["clines"] = GALDANEX.App.Left(ln, ln.IndexOf("R-SED-")) + "RSED-" + GALDANEX.App.TPSSubstring(ln, (ln.IndexOf("R-SED-") + 6));
                }
            }
			
            // Deal with delete line issues 
            bool lcFlag = false;
            // Page, account, period and form context is carried forward row by row and copied into
            // every crsdelete entry. lcFlag is true while inside a run that is being removed.
            int lcPage = 0;
            string lcAcc = "";
            string lcForm = "";
            lcString = "";
            string lcString3;
            for (k = 0; k < crstext2.Rows.Count; k++)
            {
                lcString3 = (crstext2.Rows[k]["clines"]).ToString().Trim().ToUpper();
                i = k;
                if (GALDANEX.App.Left(lcString3, 8) == "PAGE NO-")
                {
                    // Page number is read from the four characters after "PAGE NO-" via VALInt.
                    lcPage = GALDANEX.App.VALInt(GALDANEX.App.TPSSubstring(lcString3, 8, 4));
                }
                else if (GALDANEX.App.Left(lcString3, 10) == "ACCOUNT NO")
                {
                    lcAcc = GALDANEX.App.TPSSubstring(lcString3, 11, 11).Trim();
                }
                else if (lcString3.Contains("*BMF MCC "))
                {
                    // These three kinds of lines are skipped without being recorded and without
                    // ending an active run.
                    continue;
                }
                else if ((lcString3.Contains("NAME CONT-") && lcString3.Contains("CYCLE")))
                {
                    continue;
                }
                else if (lcString3.Contains("ON NEXT"))
                {
                    continue;
                }
                else if ((lcString3.Contains("TAX PERIOD")) && (lcString3.Contains("PAGE NO") == false))
                {
                    // The form comes from characters 13 to 14 of the tax period line.
                    lcForm = GALDANEX.App.TPSSubstring(lcString3, 13, 2).Trim();
                    // If a '*' appears after the first character, the period is the six characters
                    // ending before it; otherwise it is the first six of the text from position
                    // 15. Either way it is reformatted, so "202412" becomes "2024/12".
                    if (lcString3.IndexOf('*', 1) > -1)
                    {
                        lcString = GALDANEX.App.Right(GALDANEX.App.TPSSubstring(lcString3, 0, lcString3.IndexOf('*', 1) - 1), 6);
                    }
                    else
                    {
                        lcString = GALDANEX.App.TPSSubstring(lcString3, 15, 20).Trim();
                        lcString = GALDANEX.App.Left(lcString, 6);
                    }
                    lcString = GALDANEX.App.Left(lcString, 4) + "/" + GALDANEX.App.Right(lcString, 2);
                }
                else if (lcString3.Contains("PERIODIC LIABILITY"))
                {
                    // A PERIODIC LIABILITY line is recorded itself and starts a run; every later
                    // non-header row is recorded until a transaction row or an "MF STAT" row ends
                    // the run.
                    crsdelete.Rows.Add(new object[] { lcPage, lcAcc, lcString, lcForm, lcString3, i });
                    lcFlag = true;
                }
                else if (System.Convert.ToBoolean(crstext2.Rows[k]["ltranline"]))
                {
                    lcFlag = false;
                    continue;
                }
                else if (lcString3.Contains("MF STAT"))
                {
                    lcFlag = false;
                    continue;
                }
                else if (lcFlag == true)
                {
                    crsdelete.Rows.Add(new object[] { lcPage, lcAcc, lcString, lcForm, lcString3, i });
                }
            }
            if (crsdelete.Rows.Count > 0)
            {
                foreach (DataRow dr in crsdelete.Rows)
                {
                    // irecno holds the crstext2 row index captured when the entry was added, so
                    // the matching row is flagged for deletion.
                    i = GALDANEX.App.VALInt(dr["irecno"]);
                    for (k = 0; k < crstext2.Rows.Count; k++)
                    {
                        if (k == i)
                        {
                            crstext2.Rows[k]["MarkDelete"] = true;
                        }
                    }
                }
				
            }
            // Deleting from the end keeps lower indexes valid, because deleting a row that is
            // still in the Added state removes it from the collection at once.
            for (i2 = (crstext2.Rows.Count - 1); i2 > 0; i2--)
            {
                if (System.Convert.ToBoolean(crstext2.Rows[i2]["MarkDelete"]))
                {
                    crstext2.Rows[i2].Delete();
                }
            }
            // Commits the remaining added and modified rows, so the caller sees crstext2 with no
            // pending changes.
            crstext2.AcceptChanges();
            return "OK";
        }

    }
}
