/*
 * Validates and normalizes cross-reference values for one input file. It reads pipe-code rows from
 * the tmppipe table and parses each XREF- or X-MFT value into a tax id, a type number and a tax
 * period. The parsed parts, with an err1 flag of 200 or 0, go onto the tbltrinfo row found by its
 * (tempmod, temptran) key. Rows whose type number is absent from the database TaxType table are
 * flagged too, and when any row is flagged the errors are joined with tbltemp1, recorded through
 * UIErrSp, reported, and the user decides whether to stop. Every row carrying cross-reference data
 * then becomes separate XREF TIN, XREF TYPE and XREF TAX PERIOD pipe rows, and raw rows with
 * pipecode exactly XREF- are deleted. Go returns "Stop" when the user chose not to continue,
 * otherwise "OK".
 */
using System;
using System.Data;
using System.Linq;
using System.Data.OleDb;

namespace GALDANEX
{
    class cStep01310
    {
        cConfiguration UC;
        Form1Main ParentForm;
        /// <summary>
        /// Set only when the user answers No to the error prompt, and never cleared inside Go. A No
        /// in one call therefore makes later calls on the same instance return "Stop" too.
        /// </summary>
        private Boolean ErrorsDetected;
        private int FileNumber = -1;

        /// <summary>
        /// Scratch state shared by every branch of the pipe-row loop in Go. The ln fields hold
        /// parsed numbers and the lc fields hold their text forms. The numeric fields, lcxrtaxid
        /// and the record key are reset after each processed row. The text forms lcxrtypeno,
        /// lcxryear and lcxrmo are set only by the parse branches, so a value no branch matches
        /// leaves them as the previous row set them.
        /// </summary>
        private int lnxrtypeno = 0;
        private int lnxryear=0;
        private int lnxrmo = 0;
        private int lnrecmod = 0;
        private int lnrectran = 0;
        private int lnanswer = 0;
        private string lcpipe = "";
        private string lccode="";
        private string lcvalue = "";
        private string lcxrtaxid = "";
        private string lcpath = "";
        private Boolean llerror;
        private string lcformname = "";
        private string lcxryear = "";
        private string lcxrmo = "";
        private string lcxrtypeno = "";

        public cStep01310(Form1Main parentform, cConfiguration uc)
        {
            UC = uc;
            ParentForm = parentform;
        }

        /// <summary>
        /// fileNumber is zero-based and is reported to UIErrSp as fileNumber + 1. TextFile is
        /// searched to turn each error into a line number on its page. The loaded tbltrinfo and
        /// tmppipe tables are changed in place, and the result is "Stop" or "OK".
        /// </summary>
        public string Go(int fileNumber, ref string TextFile, UIErrSp FpS, string lcid)
        {
            System.Data.DataTable dt = App.Data.LoadTblsDataSet.Tables["tbltrinfo"];
            // ParentDS and tn refer to the same tbltrinfo table as dt, not to copies.
            DataTable ParentDS = dt;
            DataTable tn = dt;
            DataTable spdata = App.Data.LoadTblsDataSet.Tables["tmppipe"];
            FileNumber = fileNumber;
            String[] datarow;
            DataRow mfrow;
            string[] xrefrow;
            DataRow xrefrows;
            string[] lowerRow;
            String[] mf;
            String[] xref;
            DataRow xrrow;
            String[] XrefType;
            String[] XrefTriple;
            String[] xreftypeXreftaxid;
            String[] adrXreftaxid;
            String[] adrType;
            String[] adrs;
            String[] adr;
            String[] addressrow;
            string[] expired;

            // The (tempmod, temptran) key lets Rows.Find locate a row below. Setting it throws if
            // the existing rows repeat a pair.
            dt.PrimaryKey = new DataColumn[2] { tn.Columns["tempmod"], tn.Columns["temptran"] };


            // Clears the cross-reference columns of every 971 row first. A 971 row with no XREF-
            // pipe entry is then left with no values, and the rows that do have one are written
            // again by the loop below.
            foreach (DataRow row in dt.Rows)
            {
                if (row["ccode"].ToString().Trim() == "971")
                {
                    row["xr_taxid"] = "";
                    row["xr_typeno"] = 0;
                    row["xr_year"] = 0;
                    row["xr_mo"] = 0;
                }
            }


            // Process the mftitle and xreftype and xrefdln.
            spdata.AcceptChanges();

            //  init and extract to string array
            spdata.AcceptChanges();
            lnxryear = 0;
            lnxrmo = 0;
            lnrecmod = 0;
            lnrectran = 0;
            lcxrtaxid = "";
            lnxrtypeno = 0;
            // Each pipe row takes at most one of three paths. The first handles exact XREF- rows
            // with ccode 971 or 971R and ends in continue. The second handles pipe codes starting
            // with X-MFT, and the third handles any other pipe code starting with XREF-.
            foreach (DataRow spcrsrow in spdata.Rows)
            {
                ParentForm.DoProgressBar2(spdata.Rows.IndexOf(spcrsrow),spdata.Rows.Count);
                // Compares the trimmed pipe code, so only an exact XREF- matches here, while the
                // third branch matches any code that starts with XREF-.
                if (spcrsrow["pipecode"].ToString().Trim() == "XREF-" && (spcrsrow["ccode"].ToString().Trim() == "971" || spcrsrow["ccode"].ToString().Trim() == "971R"))
                {
                    lcpipe = spcrsrow["pipecode"].ToString();
                    lcvalue = spcrsrow["cvalue"].ToString();
                    lccode = spcrsrow["ccode"].ToString();
                    lnrecmod = App.VALInt(spcrsrow["tempmod"]);
                    lnrectran = App.VALInt(spcrsrow["temptran"]);
                    llerror = false;
                    lcvalue = lcvalue.Replace("O", "0");
                    lcvalue = lcvalue.Replace("L", "1");
                    lcvalue = lcvalue.Replace("I", "1");
                    lcvalue = lcvalue.Replace("Z", "2");
                    lcvalue = lcvalue.Replace("S", "5");
                    lcvalue = lcvalue.Replace("Q", "0");
                    lcvalue = lcvalue.Replace("G", "6");

                    // The parse is chosen by total length. At 20 or more characters the value is
                    // split into tax id, type and period; at 17 to 19 into tax id and period; at
                    // 10 to 16 it is a tax id only. Shorter non-empty values match no branch here.
                    if (lcvalue == "")
                    {
                        lcxrtaxid = "";
                        lnxrtypeno = 0;
                        lnxryear = 0;
                        lnxrmo = 0;
                        lcxrtypeno = "";
                        lcxryear = "";
                        lcxrmo = "";
                    }
                    else if (lcvalue.Length >= 20)
                    {
                        // Split on single spaces keeps empty entries, so two adjacent spaces shift
                        // the type and period into the wrong slots. The period part is read as its
                        // first four characters for the year and its last two for the month, for
                        // example 202303 gives 2023 and 3.
                        mf = lcvalue.Split(' ');
                        lcxrtaxid = mf[0];
                        lnxrtypeno = mf.Length > 1 ? App.VALInt(mf[1]) : 0;
                        lnxryear = mf.Length > 2 ? App.VALInt(App.Left(mf[2], 4)) : 0;
                        lnxrmo = mf.Length > 2 ? App.VALInt(App.Right(mf[2], 2)) : 0;

                        lcxrtypeno = mf.Length > 1 ? mf[1] : "";
                        lcxryear = mf.Length > 2 ? App.Left(mf[2], 4) : "";
                        lcxrmo = mf.Length > 2 ? App.Right(mf[2], 2) : "";
                    }
                    else if(lcvalue.Length >= 17)
                    {
                        mf = lcvalue.Split(' ');
                        lcxrtaxid = mf[0];
                        lnxryear = mf.Length > 1 ? App.VALInt(App.Left(mf[1],4)) : 0;
                        lnxrmo = mf.Length > 1 ? App.VALInt(App.Right(mf[1],2)) : 0;
                        lcxrtypeno = "";
                        lcxryear = mf.Length > 1 ? App.Left(mf[1], 4) : "";
                        lcxrmo = mf.Length > 1 ? App.Right(mf[1], 2) : "";
                    }
                    else if(lcvalue.Length>= 10)
                    {
                        mf = lcvalue.Split(' ');
                        lcxrtaxid = mf[0];
                        lcxrtypeno = "";
                        lcxryear = "";
                        lcxrmo = "";
                    }

                    // In this branch a tax id may hold digits, hyphens, V and W; any other
                    // character sets the error flag.
                    for(int i = 0; i < lcxrtaxid.Length; i++)
                    {
                        if (!App.IsNumeric(lcxrtaxid[i].ToString()))
                        {
                            if(lcxrtaxid[i].ToString() != "-" && lcxrtaxid[i].ToString() != "V" && lcxrtaxid[i].ToString() != "W")
                            {
                                llerror = true;
                                break;
                            }
                        }
                    }

                    // Only the tax-id-plus-period and tax-id-only shapes are validated here. A
                    // value that also carries a type number gets only the character check above.
                    if (lcxrtaxid.Length > 0 && lcxrtypeno.Length == 0 && lcxryear.Length > 0 && lcxrmo.Length > 0)
                    {
                        // The expected length is tax id, one space, year digits, and the month
                        // counted as two digits. For example, 12-3456789 202303 gives 10 + 1 + 4 +
                        // 2 = 17, which equals the value length, so the text must be zero-padded
                        // exactly.
                        if(lcxrtaxid.Length + 1 + lnxryear.ToString().Length + (lnxrmo < 10 ? lnxrmo.ToString().Length + 1 : lnxrmo.ToString().Length) != lcvalue.Length)
                        {
                            llerror = true;
                        }
                        // The year must be from 1954 up to the current calendar year, and the
                        // month from 1 to 12.
                        if (!(lnxryear >= 1954 && lnxryear <= DateTime.Now.Year && lnxrmo >= 1 && lnxrmo <= 12))
                        {
                            llerror = true;
                        }
                    }
                    else if (lcxrtaxid.Length > 0 && lcxrtypeno.Length == 0 && lcxryear.Length == 0 && lcxrmo.Length == 0)
                    {
                        if (lcxrtaxid.Length != lcvalue.Length)
                        {
                            llerror = true;
                        }
                    }
                    else if (lcxrtaxid.Length == 0 && lcxrtypeno.Length == 0 && lcxryear.Length > 0 && lcxrmo.Length > 0)
                    {
                        // This shape cannot arise from the parses of this branch and is kept as a
                        // length and range check on a period-only value.
                        if (lnxryear.ToString().Length + (lnxrmo < 10 ? lnxrmo.ToString().Length + 1 : lnxrmo.ToString().Length)
                            != lcvalue.Length)
                        {
                            llerror = true;
                        }
                        if (!(lnxryear >= 1954 && lnxryear <= DateTime.Now.Year && lnxrmo >= 1 && lnxrmo <= 12))
                        {
                            llerror = true;
                        }
                    }

                    // Rows.Find returns null when no tbltrinfo row has this tempmod and temptran,
                    // so every processed pipe row needs a matching row or the assignment below
                    // throws.
                    xrrow = dt.Rows.Find(new object[] { lnrecmod, lnrectran });
                    xrrow["xr_taxid"] = lcxrtaxid;
                    xrrow["xr_typeno"] = lnxrtypeno;
                    xrrow["xr_year"] = lnxryear;
                    xrrow["xr_mo"] = lnxrmo;
                    xrrow["xrs_typeno"] = lcxrtypeno;
                    xrrow["xrs_year"] = lcxryear;
                    xrrow["xrs_mo"] = lcxrmo;
                    // 200 marks a cross-reference error. Writing 0 clears a flag the row may have
                    // had, though the tax type check after the loop can set it again.
                    xrrow["err1"] = llerror ? 200 : 0;

                    lnxryear = 0;
                    lnxrmo = 0;
                    lnrecmod = 0;
                    lnrectran = 0;
                    lcxrtaxid = "";
                    lnxrtypeno = 0;
                    continue;
                }

                // X-MFT rows carry only a type number of one or two characters. Only xr_typeno is
                // written to the matching tbltrinfo row, and its other columns are left as they
                // are.
                if (App.Left(spcrsrow["pipecode"].ToString(), 5) == "X-MFT")
                {
                    lcpipe = spcrsrow["pipecode"].ToString();
                    lcvalue = spcrsrow["cvalue"].ToString();
                    lccode = spcrsrow["ccode"].ToString();
                    lnrecmod = App.VALInt(spcrsrow["tempmod"]);
                    lnrectran = App.VALInt(spcrsrow["temptran"]);
                    llerror = false;
                    lcvalue = lcvalue.Replace("O", "0");
                    lcvalue = lcvalue.Replace("L", "1");
                    lcvalue = lcvalue.Replace("I", "1");
                    lcvalue = lcvalue.Replace("Z", "2");
                    lcvalue = lcvalue.Replace("S", "5");
                    lcvalue = lcvalue.Replace("Q", "0");
                    lcvalue = lcvalue.Replace("G", "6");
             
                    if (lcvalue.Length >= 1 && lcvalue.Length <= 2)
                    {
                        mf = lcvalue.Split(' ');
                        lcxrtaxid = "";
                        lnxrtypeno = App.VALInt(mf[0]);
                        lnxryear = 0;
                        lnxrmo = 0;

                        lcxrtypeno = mf[0];
                        lcxryear = "";
                        lcxrmo = "";
                    }

                    if (lcxrtaxid.Length == 0 && lcxrtypeno.Length > 0 && lcxryear.Length == 0 && lcxrmo.Length == 0)
                    {
                        if ((lnxrtypeno < 10 ? lnxrtypeno.ToString().Length + 1 : lnxrtypeno.ToString().Length) != lcvalue.Length)
                        {
                            llerror = true;
                        }
                    }
                    ////============End of MFT settings.=================

                    mfrow = dt.Rows.Find(new object[] { lnrecmod, lnrectran });
                    // The row must exist under the (tempmod, temptran) key, as in the other
                    // branches.
                    mfrow["xr_typeno"] = lnxrtypeno;

                    lnxryear = 0;
                    lnxrmo = 0;
                    lnrecmod = 0;
                    lnrectran = 0;
                    lcxrtaxid = "";
                    lnxrtypeno = 0;
                }

                else if (App.Left(spcrsrow["pipecode"].ToString(), 5) == "XREF-")
                {
                    lcpipe = spcrsrow["pipecode"].ToString();
                    lcvalue = spcrsrow["cvalue"].ToString();
                    // An exact value of 971, compared before letter substitution, is treated as
                    // empty. It is also blanked in tmppipe itself, so the stored pipe value no
                    // longer holds it.
                    if (lcvalue == "971")
                    {
                        lcvalue = "";
                        spcrsrow["cvalue"] = "";
                    }
                    lccode = spcrsrow["ccode"].ToString();
                    lnrecmod = App.VALInt(spcrsrow["tempmod"]);
                    lnrectran = App.VALInt(spcrsrow["temptran"]);
                    llerror = false;
                    lcvalue = lcvalue.Replace("O", "0");
                    lcvalue = lcvalue.Replace("L", "1");
                    lcvalue = lcvalue.Replace("I", "1");
                    lcvalue = lcvalue.Replace("Z", "2");
                    lcvalue = lcvalue.Replace("S", "5");
                    lcvalue = lcvalue.Replace("Q", "0");
                    lcvalue = lcvalue.Replace("G", "6");

                    // Parse by total length, with each band tested only after the longer bands
                    // fail. Twenty or more characters give tax id, type and period; 17 to 19 give
                    // tax id and period; 13 to 16 give tax id and type; 10 to 12 give a tax id
                    // alone. Seven to nine give type and period, three to six give a period alone,
                    // and one or two give a type alone.
                    if (lcvalue == "")
                    {
                        lcxrtaxid = "";
                        lnxrtypeno = 0;
                        lnxryear = 0;
                        lnxrmo = 0;
                        lcxrtypeno = "";
                        lcxryear = "";
                        lcxrmo = "";
                    }
                    else if (lcvalue.Length >= 20)
                    {
                        XrefTriple = lcvalue.Split(' ');
                        lcxrtaxid = XrefTriple[0];
                        lnxrtypeno = XrefTriple.Length > 1 ? App.VALInt(XrefTriple[1]) : 0;
                        lnxryear = XrefTriple.Length > 2 ? App.VALInt(App.Left(XrefTriple[2], 4)) : 0;
                        lnxrmo = XrefTriple.Length > 2 ? App.VALInt(App.Right(XrefTriple[2], 2)) : 0;

                        lcxrtypeno = XrefTriple.Length > 1 ? XrefTriple[1] : "";
                        lcxryear = XrefTriple.Length > 2 ? App.Left(XrefTriple[2], 4) : "";
                        lcxrmo = XrefTriple.Length > 2 ? App.Right(XrefTriple[2], 2) : "";
                    }
                    else if (lcvalue.Length >= 17)
                    {                       
                        // This band alone drops empty entries, so extra spaces between tax id and
                        // period do not shift the period slot. The length checks below still count
                        // the original spacing.
                        xref = lcvalue.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                        lcxrtaxid = xref[0];
                        lnxrtypeno = 0;
                        lnxryear = xref.Length > 1 ? App.VALInt(App.Left(xref[1], 4)) : 0;
                        lnxrmo = xref.Length > 1 ? App.VALInt(App.Right(xref[1], 2)) : 0;
 
                        lcxrtypeno = "";
                        lcxryear = xref.Length > 1 ? App.Left(xref[1], 4) : "";
                        lcxrmo = xref.Length > 1 ? App.Right(xref[1], 2) : "";
                    }
                    else if (lcvalue.Length >= 13)
                    {
                        XrefType = lcvalue.Split(' ');
                        lcxrtaxid = XrefType[0];
                        lnxrtypeno = XrefType.Length > 1 ? App.VALInt(XrefType[1]) : 0;
                        lnxryear = 0;
                        lnxrmo = 0;

                        lcxrtypeno = XrefType.Length > 1 ? XrefType[1] : "";
                        lcxryear = "";
                        lcxrmo = "";
                    }
                    else if (lcvalue.Length >= 10)
                    {
                        xreftypeXreftaxid = lcvalue.Split(' ');
                        lcxrtaxid = xreftypeXreftaxid[0];
                        lnxrtypeno = 0;
                        lnxryear = 0;
                        lnxrmo = 0;

                        lcxrtypeno = "";
                        lcxryear = "";
                        lcxrmo = "";
                    }
                    else if (lcvalue.Length >= 7 && lcvalue.Length <= 9)
                    {
                        // For example, 05 202303 (9 characters) gives type 5, year 2023 and month
                        // 3.
                        XrefTriple = lcvalue.Split(' ');
                        lcxrtaxid = "";
                        lnxrtypeno = App.VALInt(XrefTriple[0]);
                        lnxryear = XrefTriple.Length > 1 ? App.VALInt(App.Left(XrefTriple[1], 4)) : 0;
                        lnxrmo = XrefTriple.Length > 1 ? App.VALInt(App.Right(XrefTriple[1], 2)) : 0;

                        lcxrtypeno = XrefTriple[0];
                        lcxryear = XrefTriple.Length > 1 ? App.Left(XrefTriple[1], 4) : "";
                        lcxrmo = XrefTriple.Length > 1 ? App.Right(XrefTriple[1], 2) : "";
                    }
                    else if (lcvalue.Length >= 3 && lcvalue.Length <= 6)
                    {
                        // The single token is read as a period. 202303 gives 2023 and 3, but 2023
                        // gives year 2023 and month 23, which fails the month range check below.
                        adrXreftaxid = lcvalue.Split(' ');
                        lcxrtaxid = "";
                        lnxrtypeno = 0;
                        lnxryear = App.VALInt(App.Left(adrXreftaxid[0], 4));
                        lnxrmo = App.VALInt(App.Right(adrXreftaxid[0], 2));

                        lcxrtypeno = "";
                        lcxryear = App.Left(adrXreftaxid[0], 4);
                        lcxrmo = App.Right(adrXreftaxid[0], 2);
                    }
                    else if (lcvalue.Length >= 1 && lcvalue.Length <= 2)
                    {
                        adrType = lcvalue.Split(' ');
                        lcxrtaxid = "";
                        lnxrtypeno = App.VALInt(adrType[0]);
                        lnxryear = 0;
                        lnxrmo = 0;

                        lcxrtypeno = adrType[0];
                        lcxryear = "";
                        lcxrmo = "";
                    }

                    // Here a tax id may contain only digits and hyphens; V and W are errors in
                    // this branch.
                    for(int i = 0; i < lcxrtaxid.Length; i++)
                    {
                        if (!App.IsNumeric(lcxrtaxid[i].ToString()))
                        {
                            if(lcxrtaxid[i].ToString() != "-")
                            {
                                llerror = true;
                                break;
                            }
                        }
                    }

                    // Each shape rebuilds the expected text length from the parsed parts and
                    // compares it with the value. A type under 10 counts as two characters, so it
                    // must be zero-padded, and the parts are separated by single spaces. For
                    // example, 12-3456789 05 202303 gives 10 + 1 + 2 + 1 + 4 + 2 = 20.
                    if (lcxrtaxid.Length > 0 && lcxrtypeno.Length > 0 && lcxryear.Length > 0 && lcxrmo.Length > 0)
                    {
                        // Saves the tax id character result on its own, because the zero-period
                        // rule below replaces llerror entirely.
                        bool lltaxiderror = llerror;
                        if(lcxrtaxid.Length + 1 
                            + (lnxrtypeno < 10 ? lnxrtypeno.ToString().Length + 1 : lnxrtypeno.ToString().Length)
                            + 1 
                            + lnxryear.ToString().Length 
                            + (lnxrmo < 10 ? lnxrmo.ToString().Length + 1 : lnxrmo.ToString().Length)
                            != lcvalue.Length)
                        {
                            llerror = true;
                        }
                        // Type 1 with a zero year and month is accepted. Its length is checked
                        // again against the period text, and tax id errors are kept.
                        if (!(lnxryear >= 1954 && lnxryear <= DateTime.Now.Year && lnxrmo >= 1 && lnxrmo <= 12))
                        {
                            // A zero year turns into a single digit through ToString. Without this
                            // recount, a value like 12-3456789 01 000000 would always fail the
                            // first length check. The text lengths give 10 + 1 + 2 + 1 + 4 + 2 =
                            // 20, so it passes unless the tax id had bad characters.
                            if (lnxryear == 0 && lnxrmo == 0 && lnxrtypeno == 1)
                            {
                                llerror = lltaxiderror
                                    || lcxrtaxid.Length + 1
                                    + (lnxrtypeno < 10 ? lnxrtypeno.ToString().Length + 1 : lnxrtypeno.ToString().Length)
                                    + 1 + lcxryear.Length + lcxrmo.Length != lcvalue.Length;
                            }
                            else
                            {
                                llerror = true;
                            }
                        }
                    }
                    else if (lcxrtaxid.Length == 0 && lcxrtypeno.Length > 0 && lcxryear.Length > 0 && lcxrmo.Length > 0)
                    {
                        if ((lnxrtypeno < 10 ? lnxrtypeno.ToString().Length + 1 : lnxrtypeno.ToString().Length)
                            + 1
                            + lnxryear.ToString().Length
                            + (lnxrmo < 10 ? lnxrmo.ToString().Length + 1 : lnxrmo.ToString().Length)
                            != lcvalue.Length)
                        {
                            llerror = true;
                        }
                        if (!(lnxryear >= 1954 && lnxryear <= DateTime.Now.Year && lnxrmo >= 1 && lnxrmo <= 12))
                        {
                            // The same zero-period rule without a tax id: 01 000000 gives 2 + 1 +
                            // 4 + 2 = 9, which equals the value length.
                            if (lnxryear == 0 && lnxrmo == 0 && lnxrtypeno == 1)
                            {
                                llerror = (lnxrtypeno < 10 ? lnxrtypeno.ToString().Length + 1 : lnxrtypeno.ToString().Length)
                                    + 1 + lcxryear.Length + lcxrmo.Length != lcvalue.Length;
                            }
                            else
                            {
                                llerror = true;
                            }
                        }
                    }
                    else if (lcxrtaxid.Length > 0 && lcxrtypeno.Length == 0 && lcxryear.Length > 0 && lcxrmo.Length > 0)
                    {
                        if(lcxrtaxid.Length + 1
                            + lnxryear.ToString().Length
                            + (lnxrmo < 10 ? lnxrmo.ToString().Length + 1 : lnxrmo.ToString().Length)
                            != lcvalue.Length)
                        {
                            llerror = true;
                        }
                        if (!(lnxryear >= 1954 && lnxryear <= DateTime.Now.Year && lnxrmo >= 1 && lnxrmo <= 12))
                        {
                            llerror = true;
                        }
                    }
                    else if (lcxrtaxid.Length > 0 && lcxrtypeno.Length > 0 && lcxryear.Length == 0 && lcxrmo.Length == 0)
                    {
                        // Tax id and type, for example 12-3456789 05 gives 10 + 1 + 2 = 13.
                        if (lcxrtaxid.Length + 1
                            + (lnxrtypeno < 10 ? lnxrtypeno.ToString().Length + 1 : lnxrtypeno.ToString().Length)
                            != lcvalue.Length)
                        {
                            llerror = true;
                        }
                    }
                    else if (lcxrtaxid.Length > 0 && lcxrtypeno.Length == 0 && lcxryear.Length == 0 && lcxrmo.Length == 0)
                    {
                        if (lcxrtaxid.Length != lcvalue.Length)
                        {
                            llerror = true;
                        }
                    }
                    else if (lcxrtaxid.Length == 0 && lcxrtypeno.Length > 0 && lcxryear.Length == 0 && lcxrmo.Length == 0)
                    {
                        // A type alone must be two characters, so 05 passes and 5 fails because 1
                        // + 1 = 2 does not equal 1.
                        if ((lnxrtypeno < 10 ? lnxrtypeno.ToString().Length + 1 : lnxrtypeno.ToString().Length) != lcvalue.Length)
                        {
                            llerror = true;
                        }
                    }
                    else if (lcxrtaxid.Length == 0 && lcxrtypeno.Length == 0 && lcxryear.Length > 0 && lcxrmo.Length > 0)
                    {
                        // A period alone must be four year digits plus a two-digit month. 202303
                        // passes with 4 + 2 = 6, while 2023 fails both the length and the month
                        // range.
                        if (lnxryear.ToString().Length
                            + (lnxrmo < 10 ? lnxrmo.ToString().Length + 1 : lnxrmo.ToString().Length)
                            != lcvalue.Length)
                        {
                            llerror = true;
                        }
                        if (!(lnxryear >= 1954 && lnxryear <= DateTime.Now.Year && lnxrmo >= 1 && lnxrmo <= 12))
                        {
                            llerror = true;
                        }
                    }

                    // Same write-back as the 971 branch. The row must exist under the key, and
                    // err1 is overwritten with this row's result.
                    xrefrows = dt.Rows.Find(new object[] { lnrecmod, lnrectran });
                    xrefrows["xr_taxid"] = lcxrtaxid;
                    xrefrows["xr_typeno"] = lnxrtypeno;
                    xrefrows["xr_year"] = lnxryear;
                    xrefrows["xr_mo"] = lnxrmo;
                    xrefrows["xrs_typeno"] = lcxrtypeno;
                    xrefrows["xrs_year"] = lcxryear;
                    xrefrows["xrs_mo"] = lcxrmo;
                    xrefrows["err1"] = llerror ? 200 : 0;

                    lnxryear = 0;
                    lnxrmo = 0;
                    lnrecmod = 0;
                    lnrectran = 0;
                    lcxrtaxid = "";
                    lnxrtypeno=0;
                }
            }

            //============ Prepare to see if the (Prog) Tax type exists.
            string fmsg = "";
            // The TaxType table is read whole from the database named by UC. Any failure is
            // rethrown with the data layer's message, so Go stops before flagging or reporting
            // anything.
            string lcmaster;
            DataSet ds3022;
            DataTable dt3022;
            try
            {
                lcmaster = UC.GetStaticInDataBaseConnString();
                dataAccess.pw = ParentForm.PW;
                ds3022 = dataAccess.getDataSet("SELECT * FROM TaxType", lcmaster, ref fmsg);
                dt3022 = ds3022.Tables[0];
                dt3022.TableName = "TaxType";
            }
            catch (Exception ex)
            {
                string msg = fmsg + "\n" + ex.Message + "\nProgram \"cStep01310\" could not load TaxType DataTable";
                throw new System.SystemException(msg);
            }

            foreach (DataRow drow in dt.Rows)
            {
                // Only rows with a non-zero type number are checked. The lookup is a linear scan
                // of TaxType, comparing both sides as integers.
                if (App.VALInt(drow["xr_typeno"] == null ? "0" : drow["xr_typeno"]) != 0)
                {
                    bool taxtypefound = false;
                    foreach (DataRow dr3022 in dt3022.Rows)
                    {
                        if (App.VALInt(dr3022["TaxType"]) == App.VALInt(drow["xr_typeno"]))
                        {
                            taxtypefound = true;
                            break;
                        }
                    }
                    if (!taxtypefound)
                    {
                        // An unknown type marks the row as an error even when its parse passed.
                        drow["err1"] = 200;
                    }
                }
            } //============= End of Check if Tax Type of Prog file is in the master tax list.

            //================= Prepare for Cross Reference (Read in the datatable values into the dataset.
            DataSet ds = App.InitStep01310DataSet();

            DataTable crs = ds.Tables["crsxrError"];
            DataTable crsx = ds.Tables["crsreplace"];
            System.Data.DataTable tbl1 = App.Data.LoadTblsDataSet.Tables["tbltemp1"];
            // Each flagged row is joined with every tbltemp1 row sharing its tempmod. It yields
            // one error row per match, and none if tbltemp1 has no such row.
            foreach (DataRow xrerr in dt.Select("err1=200"))
            {
                foreach (DataRow drow1 in tbl1.Select("tempmod=" + xrerr["tempmod"].ToString()))
                {
                    // ccode, dln and cdate are the text that App.LineOfTextOnPage looks for on the
                    // row's page of TextFile. The line it returns is stored as the error's line
                    // number.
                    expired = new string[] { xrerr["ccode"].ToString(), xrerr["dln"].ToString(), xrerr["cdate"].ToString() };
                    // The values are added by position, so their order must match the columns of
                    // the crsxrError table built by App.InitStep01310DataSet.
                    int lnanwer = App.LineOfTextOnPage(App.VALInt(xrerr["ipage"]), TextFile, expired);
                    //id_no,modtype,modper

                    crs.Rows.Add(
                        App.VALInt(xrerr["tempmod"])//1
                        , App.VALInt(xrerr["temptran"])//2
                        , xrerr["ccode"].ToString()//3
                        , xrerr["accno"].ToString()//4
                        , xrerr["cdate"].ToString()//5
                        , xrerr["amount"].ToString()//6
                        , xrerr["ccycle"].ToString()//7
                        , xrerr["dln"].ToString()//8
                        , App.VALInt(xrerr["ipage"])//9
                        , xrerr["xr_taxid"].ToString()//10
                        , xrerr["xrs_typeno"].ToString()//11
                        , xrerr["xrs_year"].ToString()//12
                        , xrerr["xrs_mo"].ToString()//13
                        , drow1["id_no"].ToString()//14
                        , drow1["modtype"].ToString()//15
                        , drow1["modper"].ToString()//16
                        , lnanwer//17
                        );
                }
            }//============= End Result is crs contains all the Cross Reference errors.

            if (crs.Rows.Count > 0)
            {
                // Clone copies the columns but no rows. The copy is renamed crsError and filled
                // row by row, so the report gets its own table.
                DataTable f_024 = crs.Clone();
                f_024.TableName = "crsError";
                foreach (DataRow crsRow in crs.Rows)
                {
                    f_024.ImportRow(crsRow);
                    string e_024 = "";
                    int o_024 = App.VALInt(crsRow["LineNumber"]);
                    // Each error is recorded with an empty message, its line number, a one-based
                    // file number and its page.
                    FpS.ErrSet(UIErrSp.ErrTag.ErrTag_XREFInformationError, e_024, o_024, 0, fileNumber + 1, App.VALInt(crsRow["ipage"]));
                    // With fewer than 10 errors the status is refreshed after each one; otherwise
                    // only once after the loop.
                    if (crs.Rows.Count < 10)
                        ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp15Step01310, App.Data.ErrorDataSet);
                }

                ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp15Step01310, App.Data.ErrorDataSet);
                DataSet step_01310_DS = new DataSet("step01310");
                step_01310_DS.Tables.Add(f_024);
                ShowStep1310ErrorReport(step_01310_DS);

                // The errors do not block processing by themselves. Only a No answer sets
                // ErrorsDetected, and the tmppipe rewrite below still runs before Go returns
                // "Stop".
                System.Windows.Forms.DialogResult iRet1 = System.Windows.Forms.MessageBox.Show(
                    UC.ParentHandle,
                    "The errors should be corrected.  However, you may continue with processing if desired.  Press the YES button to continue or the NO button to abort.",
                    "Ignore Errors?",
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Warning);
                if (iRet1 == System.Windows.Forms.DialogResult.No)
                {
                    ErrorsDetected = true;
                }
            } //======== End the error checking.

            foreach (DataRow xrefRow in dt.Rows)
            {
                // Only rows holding some cross-reference data are copied to crsreplace. The eight
                // values are added by position and must match that table's columns.
                if (xrefRow["xr_taxid"].ToString() != "" || App.VALInt(xrefRow["xr_typeno"]) != 0 || App.VALInt(xrefRow["xr_year"]) != 0 || App.VALInt(xrefRow["xr_mo"]) != 0)
                {
                    crsx.Rows.Add(
                        xrefRow["xr_taxid"].ToString()
                        , App.VALInt(xrefRow["xr_typeno"])
                        , App.VALInt(xrefRow["xr_year"])
                        , App.VALInt(xrefRow["xr_mo"])
                        , App.VALInt(xrefRow["tempmod"])
                        , App.VALInt(xrefRow["temptran"])
                        , xrefRow["ccode"].ToString()
                        , App.VALInt(xrefRow["LineNumberPage"])
                        );
                }
            }
            int lcanwsewer = 0;
            foreach (DataRow rr in crsx.Rows) 
            {
                lccode = rr["ccode"].ToString().Trim();
                lnrecmod = App.VALInt(rr["tempmod"]);
                lnrectran = App.VALInt(rr["temptran"]);
                lcxrtaxid = rr["xr_taxid"].ToString().Trim();
                lnxrtypeno = App.VALInt(rr["xr_typeno"]);
                // Combines month and year into one number that is non-zero when either is set. For
                // example, year 2023 and month 3 give 3 * 10000 + 2023 = 32023, which only drives
                // the test below.
                lnxryear = App.VALInt(rr["xr_mo"]) * 10000 + App.VALInt(rr["xr_year"]);
                // The period text is the year, a slash and a zero-padded month, for example
                // 2023/03; the year itself is not padded.
                lcxryear = App.VALInt(rr["xr_year"]).ToString() + "/" + (App.VALInt(rr["xr_mo"]) < 10 ? "0" : "") + App.VALInt(rr["xr_mo"]).ToString().Trim();
                lcanwsewer = App.VALInt(rr["LineNumber"]);

                // Each part present becomes its own tmppipe row with the record key, code, a fixed
                // pipe code, the value and the line number, added by position to tmppipe's
                // columns.
                if (lcxrtaxid != "")
                {
                    spdata.Rows.Add(
                        lnrecmod
                        , lnrectran
                        , lccode
                        , "XREF TIN"
                        , lcxrtaxid
                        , lcanwsewer
                        );
                }
                if (lnxrtypeno != 0)
                {
                    spdata.Rows.Add(
                        lnrecmod
                        , lnrectran
                        , lccode
                        , "XREF TYPE"
                        , lnxrtypeno.ToString().Trim()
                        , lcanwsewer
                        );
                }
                if (lnxryear != 0)
                {
                    spdata.Rows.Add(
                        lnrecmod
                        , lnrectran
                        , lccode
                        , "XREF TAX PERIOD"
                        , lcxryear.ToString()
                        , lcanwsewer
                        );
                }
            }
            spdata.AcceptChanges();
            // Committing first turns the new rows into unchanged rows, so Delete only marks each
            // selected row and the next AcceptChanges removes it. The filter matches an exact pipe
            // code of XREF- only, so the new XREF TIN, XREF TYPE and XREF TAX PERIOD rows stay.
            foreach(DataRow xdel in spdata.Select("pipecode='XREF-'"))
            {
                xdel.Delete();
            }
            
            spdata.AcceptChanges();

            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp15Step01310, App.Data.ErrorDataSet);

            // Stop is returned whenever ErrorsDetected is set, including from an earlier call on
            // this instance.
            if (ErrorsDetected) return "Stop";
            return "OK";
        }

        private void ShowStep1310ErrorReport(DataSet ds)
        {
            // Queues the report file with the error dataset under the step's error group. Its
            // table name crsError is the one set on the cloned table in Go.
            App.Reports.Add(new Report(ParentForm, ds, "Reports\\rpt_01310.rpt", "Cross Reference Information Errors", UIErrSp.ErrGrp.Grp15Step01310));
        }

    }  // end class cStep01310

}
