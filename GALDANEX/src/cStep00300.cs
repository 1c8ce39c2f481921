/*
 * Turns the tbltemp2 rows that belong to one taxpayer identifier into coded rows of the tinval
 * table in App.Data.TPSDataSet. Go trims the identifier and returns at once if tinval already
 * holds a row whose ctin equals it, so an identifier is loaded only once. Otherwise each matching
 * tbltemp2 row appends a run of rows of the form (record number, identifier, numeric code, value,
 * 0), with record numbers continuing from tinval's current row count. Text values have spaces
 * replaced by '^', and empty or zero values are mostly skipped. Go returns "OK" on both of its
 * return paths.
 */
using System;
using System.Data;

namespace GALDANEX
{
    class cStep00300
    {
        #region Variables
        private cConfiguration UC;
        private Form1Main ParentForm;
        private int FileNumber = -1;
        /// <summary>
        /// The data set reference is read once, when this object is constructed.
        /// </summary>
        private DataSet dsTPS = App.Data.TPSDataSet;
        private bool ErrorsDetected = false;
        private int lnrecno = 0;
        private string lcval;
        private string lcfs;
        private string lcfsyr;
        private string idname;
        #endregion
        public cStep00300(Form1Main parentform, cConfiguration uc)
        {

            UC = uc;
            ParentForm = parentform;
        }

        /* 1. validate ctin1 - if invalid error and quit
        * 2. PREPARE F 1040, 1041, 1065, OR 1120 ONE RECORD TO FOLLOW
        */
        public string Go(int fileNumber, ref string TextFile, string ctaxid)
        {


            FileNumber = fileNumber;
            DataTable tabletinval = dsTPS.Tables["tinval"];
            DataTable tbltmp2 = App.Data.Program2DataSet.Tables["tbltemp2"];   // Form2006

            // uparse TIN, lctin may be passed from Step00201
            ctaxid = ctaxid.Trim();



            {

                /* EMPLOYER IDENTIFICATION NUMBER                       */
                /* +-----------‡-----------‡-----------‡------------¢   */
                /* | 2 PREFIX  ‡ 7 SEQUENCE‡ No. CODE  ‡  3 SUFFIX  | 1 */
                /* ¢-----------‡-----------‡-----------‡------------«   */
                /* |12/23/16 - REMOVE THE PREFIX INSERT                  */
                /* ¢-----------------------------------------------â   */

                foreach (DataRow tinrow in tabletinval.Rows)
                {
                    // The match is exact against the trimmed identifier, so a stored ctin with
                    // extra spaces does not count as present.
                    if (tinrow["ctin"].ToString() == ctaxid)
                        return "OK";
                }



                // Record numbers continue after the existing rows. With 10 rows already in tinval,
                // the first row added here is numbered 11.
                lnrecno = tabletinval.Rows.Count;
                foreach (DataRow tblrow in tbltmp2.Rows)         // Form2006
                {
                    ParentForm.DoProgressBar2(tbltmp2.Rows.IndexOf(tblrow), tbltmp2.Rows.Count);
                    // Every tbltemp2 row with this identifier is converted, so two matching rows
                    // append two full sets of records.
                    if (tblrow["id_no"].ToString().Trim() == ctaxid)   // Form2006
                    {
                        lcval = tblrow["idname"].ToString().Trim();      // Form2006
                                                                         // 12/23/16 attempt to parse the name

                        int lnyr = 0;
                        // A leading four-digit year is split off only when it lies in 1900 to 2199
                        // and a space follows it, as in "2016 3 EXAMPLE TRUST".
                        if (App.IsNumeric(App.Left(lcval, 4)))    // Form2006
                            lnyr = App.VALInt(App.Left(lcval, 4));     // Form2006
                        if (lnyr >= 1900 && lnyr <= 2199 && App.TPSSubstring(lcval, 4, 1) == " ") // Form2006
                        {
                            string lcyear = App.Left(lcval, 4);    // Form2006
                            // From here lcval no longer holds the year, even when no sequence
                            // digit follows and so no year record is written.
                            lcval = App.TPSSubstring(lcval, 5).Trim();   // Form2006
                            // Continuing the example, "3 EXAMPLE TRUST" yields sequence "3" and
                            // leaves "EXAMPLE TRUST" as the name.
                            if (App.IsNumeric(App.Left(lcval, 1)) && App.TPSSubstring(lcval, 1, 1) == " ")  // Form2006
                            {
                                string lcseq = App.Left(lcval, 1);    // Form2006
                                lcval = App.TPSSubstring(lcval, 2).Trim();   // Form2006

                                // Codes 4037 and 4038 are written as a pair, and only when both
                                // the year and the sequence digit were found. The example gives
                                // records 11 and 12.
                                tabletinval.Rows.Add(lnrecno + 1, ctaxid, 4037, lcyear, 0);
                                tabletinval.Rows.Add(lnrecno + 2, ctaxid, 4038, lcseq, 0);
                                lnrecno += 2;

                            }

                        }



                        // The name row, code 6000, is written for every matching row, even when
                        // the name is empty. With the example its value is "EXAMPLE^TRUST" and its
                        // record number is 13.
                        lcval = lcval.Replace(' ', '^');                // Form2006 replace white space with ^
                        lnrecno++;
                        tabletinval.Rows.Add(lnrecno, ctaxid, 6000, lcval, 0);

                        /* RUN DATE */
                        lcval = App.GetNumberic(tblrow["rundate"].ToString());
                        // Reads the run date as MM?DD?YYYY. It takes the last four characters
                        // times 10000, plus the first two times 100, plus characters 3 and 4. So
                        // "01/25/2016" gives 20160125, stored as text; this replaces the value set
                        // on the line above.
                        lcval = (10000 * App.VALInt(App.Right(tblrow["rundate"].ToString(), 4)) + 100 * App.VALInt(App.Left(tblrow["rundate"].ToString(), 2)) + App.VALInt(App.TPSSubstring(tblrow["rundate"].ToString(), 3, 2))).ToString().Trim();   // Form2006
                        // A sum of 0 means every part read as zero, and then no run date record is
                        // added.
                        if (lcval != "0")
                        {
                            lnrecno++;
                            tabletinval.Rows.Add(lnrecno, ctaxid, 4006, lcval, 0);
                        }

                        /* IdType */
                        lcval = tblrow["idtype"].ToString().Trim();     // Form2006
                        if (lcval != "")
                        {
                            lnrecno++;
                            tabletinval.Rows.Add(lnrecno, ctaxid, 4007, lcval, 0);
                        }
                        /* Mailing Address Line 1 */
                        lcval = tblrow["mailaddr1"].ToString().Trim();   // Form2006
                        lcval = lcval.Replace(' ', '^');
                        if (lcval != "")
                        {
                            lnrecno++;
                            tabletinval.Rows.Add(lnrecno, ctaxid, 4009, lcval, 0);
                        }

                        /* Mailing Address Line 2 */
                        lcval = tblrow["mailaddr2"].ToString().Trim();    // Form2006
                        lcval = lcval.Replace(' ', '^');
                        if (lcval != "")
                        {
                            lnrecno++;
                            // Both mailing address lines use code 4009, so they are told apart
                            // only by their order and record numbers.
                            tabletinval.Rows.Add(lnrecno, ctaxid, 4009, lcval, 0);
                        }

                        /* Mailing City */
                        lcval = tblrow["mailcity"].ToString().Trim();       // Form2006
                        lcval = lcval.Replace(' ', '^');
                        if (lcval != "")
                        {
                            lnrecno++;
                            tabletinval.Rows.Add(lnrecno, ctaxid, 4010, lcval, 0);
                        }

                        /* Mailing State/Prov */
                        lcval = tblrow["mailstate"].ToString().Trim();    // Form2006
                        lcval = lcval.Replace(' ', '^');
                        if (lcval != "")
                        {
                            lnrecno++;
                            tabletinval.Rows.Add(lnrecno, ctaxid, 4011, lcval, 0);
                        }

                        /* Mailing ZIP/Postal Code */
                        lcval = tblrow["mailzip"].ToString().Trim();       // Form2006
                        // Only the App.GetNumberic form of the ZIP is stored, and it is skipped
                        // when that form is "0".
                        lcval = App.GetNumberic(lcval);
                        if (lcval != "0")
                        {
                            lnrecno++;
                            tabletinval.Rows.Add(lnrecno, ctaxid, 4012, lcval, 0);
                        }

                        /* Mailing Postal Code Code */
                        lcval = tblrow["mailcycle"].ToString().Trim();      // Form2006
                        // Unlike the text fields, this value is neither '^'-encoded nor compared
                        // with the empty string. Only the exact value "0" is skipped.
                        if (lcval != "0")
                        {
                            lnrecno++;
                            tabletinval.Rows.Add(lnrecno, ctaxid, 4013, lcval, 0);
                        }


                        /* Location Address Line 1 */
                        lcval = tblrow["locaddr1"].ToString().Trim();       // Form2006
                        lcval = lcval.Replace(' ', '^');
                        if (lcval != "")
                        {
                            lnrecno++;
                            tabletinval.Rows.Add(lnrecno, ctaxid, 4014, lcval, 0);
                        }

                        /* Location Address Line 2 */
                        lcval = tblrow["locaddr2"].ToString().Trim();       // Form2006
                        lcval = lcval.Replace(' ', '^');
                        if (lcval != "")
                        {
                            lnrecno++;
                            // As with the mailing address, both location lines share one code,
                            // 4014.
                            tabletinval.Rows.Add(lnrecno, ctaxid, 4014, lcval, 0);
                        }
                        /* Event City */
                        lcval = tblrow["loccity"].ToString().Trim();       // Form2006
                        lcval = lcval.Replace(' ', '^');
                        if (lcval != "")
                        {
                            lnrecno++;
                            tabletinval.Rows.Add(lnrecno, ctaxid, 4016, lcval, 0);
                        }

                        /* Event State/Prov */
                        lcval = tblrow["locstate"].ToString().Trim();       // Form2006
                        lcval = lcval.Replace(' ', '^');
                        if (lcval != "")
                        {
                            lnrecno++;
                            tabletinval.Rows.Add(lnrecno, ctaxid, 4017, lcval, 0);
                        }

                        /* Event ZIP/Postal Code */
                        lcval = tblrow["loczip"].ToString().Trim();         // Form2006
                        lcval = App.GetNumberic(lcval);
                        if (lcval != "0")
                        {
                            lnrecno++;
                            tabletinval.Rows.Add(lnrecno, ctaxid, 4018, lcval, 0);
                        }


                    }

                }
                // This is reached both when matching rows were converted and when none matched, so
                // "OK" does not mean anything was added.
                return "OK";
            }


        }
    }
}
