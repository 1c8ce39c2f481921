/*
 * Two private builders for an IRS 945 report produce in-memory DataTables. Create945Main only
 * defines an empty schema of mixed Int32, Double, String and DateTime columns.
 * Create945VoucherAndAddRec defines a smaller schema and fills exactly one row from the instance
 * fields _IC.FTDPenaltyGeneralCtrl, _drFormDet and _drFormGen. Those fields must be populated
 * before that method runs, because it reads them directly without null checks. Both tables carry
 * an Int32 rpt_link column, and the voucher row sets it to 1.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TypedDataSets;
namespace InterestNet
{
    partial class prep_ftdIRSForms : IDisposable
    {
        /// <summary>
        /// Returns a table with columns only and no rows, so whatever fills it must add rows
        /// itself. The columns include line1 as Int32, line2 through line7 as Double, thirteen
        /// Double columns line8a to line8m, header and address strings, designee and signer fields,
        /// two DateTime columns and the preparer (pp) strings.
        /// </summary>
        private DataTable Create945Main()
        {
            var dt945Main = new DataTable();

            // Column types are resolved by name through Type.GetType; Country alone uses typeof,
            // which yields the same string type.
            dt945Main.Columns.Add("rpt_link", Type.GetType("System.Int32"));
            dt945Main.Columns.Add("line1", Type.GetType("System.Int32"));
            dt945Main.Columns.Add("line2", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line3", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line4", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line5", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line6", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line7", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line7apply", Type.GetType("System.String"));
            dt945Main.Columns.Add("line7ref", Type.GetType("System.String"));

            dt945Main.Columns.Add("semiweekly", Type.GetType("System.String"));
            dt945Main.Columns.Add("monthdep", Type.GetType("System.String"));

            // These Double columns run from line8a to line8m, thirteen in all, one for each letter
            // a through m.
            dt945Main.Columns.Add("line8a", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line8b", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line8c", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line8d", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line8e", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line8f", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line8g", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line8h", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line8i", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line8j", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line8k", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line8l", Type.GetType("System.Double"));
            dt945Main.Columns.Add("line8m", Type.GetType("System.Double"));

            dt945Main.Columns.Add("cmpnyname", Type.GetType("System.String")); //Header1
            dt945Main.Columns.Add("TradeName", Type.GetType("System.String")); //Header2xx
            dt945Main.Columns.Add("Country", typeof(string));                          //Header3xx
            dt945Main.Columns.Add("Address1", Type.GetType("System.String"));  //Header4
            dt945Main.Columns.Add("Address2", Type.GetType("System.String"));
            dt945Main.Columns.Add("City", Type.GetType("System.String"));
            dt945Main.Columns.Add("State", Type.GetType("System.String"));
            dt945Main.Columns.Add("ZIP", Type.GetType("System.String"));
            dt945Main.Columns.Add("StateCodeA", Type.GetType("System.String"));
            dt945Main.Columns.Add("StateCodeB", Type.GetType("System.String"));
            dt945Main.Columns.Add("DiffAddr", Type.GetType("System.String")); //Line6
            dt945Main.Columns.Add("LastFiling", Type.GetType("System.String")); //Line8
            dt945Main.Columns.Add("DtLastWage", Type.GetType("System.DateTime")); //Line8
            dt945Main.Columns.Add("ThirdPrtDy", Type.GetType("System.String")); //Line9
            dt945Main.Columns.Add("ThirdPrtDn", Type.GetType("System.String")); //Lin10

            dt945Main.Columns.Add("DesgName", Type.GetType("System.String")); //Designee
            dt945Main.Columns.Add("DesPhnArea", Type.GetType("System.String")); //DesPhn,
            dt945Main.Columns.Add("DesPhn", Type.GetType("System.String")); //DesPhn,
            dt945Main.Columns.Add("DesPIN1", Type.GetType("System.String")); //DesPIN,
            dt945Main.Columns.Add("DesPIN2", Type.GetType("System.String")); //DesPIN,
            dt945Main.Columns.Add("DesPIN3", Type.GetType("System.String")); //DesPIN,
            dt945Main.Columns.Add("DesPIN4", Type.GetType("System.String")); //DesPIN,
            dt945Main.Columns.Add("DesPIN5", Type.GetType("System.String")); //DesPIN,
            dt945Main.Columns.Add("SignorName", Type.GetType("System.String"));
            dt945Main.Columns.Add("SignorTit", Type.GetType("System.String"));
            dt945Main.Columns.Add("TodaysDate", Type.GetType("System.DateTime"));
            dt945Main.Columns.Add("EmpTaxID", Type.GetType("System.String"));
            dt945Main.Columns.Add("calendaryr", Type.GetType("System.Int32"));

            dt945Main.Columns.Add("PPFirm", Type.GetType("System.String"));
            dt945Main.Columns.Add("ppaddr", Type.GetType("System.String"));
            dt945Main.Columns.Add("ppcityst", Type.GetType("System.String"));
            dt945Main.Columns.Add("ppzip", Type.GetType("System.String"));
            dt945Main.Columns.Add("ppein", Type.GetType("System.String"));
            dt945Main.Columns.Add("ppphone", Type.GetType("System.String"));
            dt945Main.Columns.Add("ppssn", Type.GetType("System.String"));
            dt945Main.Columns.Add("ppselfemp", Type.GetType("System.String"));
            dt945Main.Columns.Add("ppname", Type.GetType("System.String"));

            // The table has no rows at this point, so AcceptChanges leaves nothing pending and the
            // empty table is returned as is.
            dt945Main.AcceptChanges();
            return dt945Main;
        }


        /// <summary>
        /// Builds the voucher table and adds its single row. It splits the TIN, splits the voucher
        /// amount into dollars and cents, spreads the first four letters of the company name over
        /// four columns, and joins the address into two lines whose layout depends on the tax year.
        /// </summary>
        private DataTable Create945VoucherAndAddRec()
        {
            var dt945Main = new DataTable();

            dt945Main.Columns.Add("rpt_link", Type.GetType("System.Int32"));
            dt945Main.Columns.Add("TaxId1", Type.GetType("System.String"));
            dt945Main.Columns.Add("TaxId2", Type.GetType("System.String"));
            dt945Main.Columns.Add("PayDollar", Type.GetType("System.Double"));
            dt945Main.Columns.Add("PaymtCents", Type.GetType("System.String"));
            dt945Main.Columns.Add("BusName", Type.GetType("System.String"));

            dt945Main.Columns.Add("CmpyNm4L1", Type.GetType("System.String"));
            dt945Main.Columns.Add("CmpyNm4L2", Type.GetType("System.String"));
            dt945Main.Columns.Add("CmpyNm4L3", Type.GetType("System.String"));
            dt945Main.Columns.Add("CmpyNm4L4", Type.GetType("System.String"));
            dt945Main.Columns.Add("addr1", Type.GetType("System.String"));
            dt945Main.Columns.Add("addr2", Type.GetType("System.String"));
            dt945Main.AcceptChanges();
            // The year of the tax period end decides, further down, whether Country is printed in
            // the second address line.
            int intReportYear = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year;
            var dr945Main = dt945Main.NewRow();
            dr945Main["rpt_link"] = 1;
            // TaxId1 takes the first two characters, and TaxId2 takes everything from index 3 on,
            // so the character at index 2 is dropped. For example, "12-3456789" gives "12" and
            // "3456789". A TIN of three characters or fewer leaves TaxId2 unset, and one of two or
            // fewer leaves both unset.
            if (_IC.FTDPenaltyGeneralCtrl.TIN.Length > 2)
            { dr945Main["TaxId1"] = _IC.FTDPenaltyGeneralCtrl.TIN.Substring(0, 2); }
            if (_IC.FTDPenaltyGeneralCtrl.TIN.Length > 3)
            { dr945Main["TaxId2"] = _IC.FTDPenaltyGeneralCtrl.TIN.Substring(3); }

            // The amount is formatted to exactly two decimals with group separators. For 1234.56
            // this gives "1,234.56", whose last two characters, "56", are the cents.
            string strPage2PayAmt = _drFormDet.VoucherAMT.ToString("#,#0.00;(#,#0.00)");
            string strTemp = strPage2PayAmt.Substring(strPage2PayAmt.Length - 2, 2);
            // The two cent digits are parsed and scaled to a fraction, so "56" becomes 0.56.
            double cents = Convert.ToDouble(strTemp);
            double dc = cents / 100;
            // Subtracting the cent fraction leaves the whole-dollar part in PayDollar, so 1234.56
            // becomes about 1234.00, while PaymtCents keeps the text "56".
            dr945Main["PayDollar"] = _drFormDet.VoucherAMT - dc; ;
            dr945Main["PaymtCents"] = strTemp;
            dr945Main["BusName"] = _drFormGen.CompanyName;
            // Each of the four letters is taken one at a time; a shorter or empty CompanyName is
            // padded with spaces, so the letters it lacks are left blank.
            string CmpyNm4 = _drFormGen.CompanyName.PadRight(4);
            dr945Main["CmpyNm4L1"] = CmpyNm4.Substring(0, 1);
            dr945Main["CmpyNm4L2"] = CmpyNm4.Substring(1, 1);
            dr945Main["CmpyNm4L3"] = CmpyNm4.Substring(2, 1);
            dr945Main["CmpyNm4L4"] = CmpyNm4.Substring(3, 1);
            // Addr1 and Addr2 are joined with one space, so an empty Addr2 still leaves a trailing
            // space.
            dr945Main["addr1"] = _drFormGen.Addr1 + " " + _drFormGen.Addr2;

            // For tax years 2013 and later, Country is placed between State and Zip. Earlier years
            // print City, State and Zip only.
            if(intReportYear >= 2013)
            {
                dr945Main["addr2"] = _drFormGen.City + ", " + _drFormGen.State + " " + _drFormGen.Country + " " + _drFormGen.Zip;
            }
            else
            {
                dr945Main["addr2"] = _drFormGen.City + ", " + _drFormGen.State + " " + _drFormGen.Zip;
            }
            

            // The row is only part of the table once it is added, and the second AcceptChanges
            // marks it Unchanged rather than Added.
            dt945Main.Rows.Add(dr945Main);
            dt945Main.AcceptChanges();
        
            return dt945Main;
        }
    }
}
