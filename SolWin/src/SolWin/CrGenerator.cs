/*
 * Prepares DataSet tables for Crystal Reports layouts of the SOL, SOL DMI, DMI Summary, Data Test
 * and Mail Status reports, and exports finished reports to PDF. processData_SOL_DMI joins the
 * per-period source rows in ds.Tables[1] with the dated amount rows in ds.Tables[2]. It adds a
 * "Joined" working table and a "SOL" table holding one summary row per period plus copies of the
 * alertTable rows, and formats dates and status text through toMMDDYYYY, compareDate and
 * DetermineTAX. getReport then picks the header and detail tables for a report name, reading the
 * SOL table that processData_SOL_DMI adds, fills the header's text columns, renames both tables
 * and exposes them through Hdr and Det. LoadReport binds such tables to a layout loaded from a
 * file, and saveToPdf writes a ReportDocument to disk and releases it.
 */
namespace SolWin
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;
    using CrystalDecisions;

	/// <summary>
	/// Instances keep state between calls: processData_SOL_DMI rewrites CompCode, SetCopyright
	/// rewrites _copyright, getReport sets the tables behind Det and Hdr, and LoadReport replaces
	/// rptDoc.
	/// </summary>
	public class crGenerator
	{
        /// <summary>
        /// Optional company code. processData_SOL_DMI turns null into empty text. Any other value
        /// gains a leading comma and single quotes, and this happens again on each call, so 12
        /// becomes ,'12'.
        /// </summary>
        public string CompCode;

        /// <summary>
        /// Detail table from the last getReport call, renamed to "1". It is the ds table itself,
        /// except for DMI Summary, where it is a filtered copy.
        /// </summary>
        private DataTable _dtDet;
        public DataTable Det { get { return _dtDet; } }
        /// <summary>
        /// Header table from the last getReport call, renamed to "Hdr"; for each handled report it
        /// is ds.Tables[0].
        /// </summary>
        private DataTable _dtHdr;
        public DataTable Hdr { get { return _dtHdr; } }
        
        /// <summary>
        /// getReport returns this document as it stands; LoadReport replaces it with a new document
        /// loaded from a file and bound to data.
        /// </summary>
        private CrystalDecisions.CrystalReports.Engine.ReportDocument rptDoc = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
        /// <summary>
        /// Cutoff used by both passes in processData_SOL_DMI: a Next SOL before it neither becomes
        /// the earliest SOL nor adds its amounts to the sums.
        /// </summary>
        private DateTime dtCutOff = Convert.ToDateTime("07/22/1998");
        /// <summary>
        /// Default footer text. SetCopyright overwrites it at the start of each getReport call, and
        /// getReport then copies it into the header's Foot3 column.
        /// </summary>
        private string _copyright = "Copyright " + (Convert.ToChar(169)).ToString() + " 2001 Contoso Systems, Inc.";

		public crGenerator()
		{
		}

        /// <summary>
        /// Prepares the header and detail tables for selectedReport and returns rptDoc. The three
        /// SOL reports take their details from the SOL table; Data Test and Mail Status use
        /// ds.Tables[0] and ds.Tables[1] directly.
        /// </summary>
        public ReportDocument getReport(ref DataSet ds,string selectedReport,string rptFileName, bool processData)
        {
            // Refreshes _copyright to run from a fixed start year to the current year before Foot3
            // is filled below.
            SetCopyright(2008);
            // Keeps major, minor and build from the product version and drops the revision part,
            // for the ProdVer column.
            System.Version ver = new System.Version(Application.ProductVersion);
            string prodver = ver.Major + "." + ver.Minor + "." + ver.Build;

            DataTable dtDet = null;
            DataTable dtHdr = null;
            

            // ***** SOL ******
            if (selectedReport=="SOL" || selectedReport == "SOL DMI" || selectedReport=="DMI Summary")
            {
                if (processData)
                {
                    // Both branches take the table named "SOL", which processData_SOL_DMI adds to
                    // ds.
                    dtDet = ds.Tables["SOL"];
                    dtDet.TableName = "SOL";
                }

                if (dtDet == null)
                {
                    dtDet = ds.Tables["SOL"];
                }

                if (selectedReport == "DMI Summary")
                {
                    // Keeps the rows flagged "[A]" plus the alert rows copied in with iSec 2.
                    // ToTable builds a new table, so ds's SOL table keeps all of its rows.
                    string FilterAndSort = "A='[A]' OR iSec=2";
                    DataView dtDetView = new DataView(ds.Tables["SOL"], FilterAndSort, null, DataViewRowState.CurrentRows);
                    dtDet = dtDetView.ToTable();
                }

                // The header is the first table in ds; its row 0 must carry DateFrom and DateTo.
                dtHdr = ds.Tables[0];

                // Any exception while filling the header is caught and ignored. getReport still
                // renames and returns the tables, for example when row 0 is missing.
                try
                {

                // The text columns are added once per table, so a second getReport call on the
                // same ds does not add duplicates. Only Hdr1 is checked.
                if (!dtHdr.Columns.Contains("Hdr1"))
                {
                    dtHdr.Columns.Add("Hdr1", System.Type.GetType("System.String"));
                    dtHdr.Columns.Add("Hdr2", System.Type.GetType("System.String"));
                    dtHdr.Columns.Add("Hdr3", System.Type.GetType("System.String"));
                    dtHdr.Columns.Add("Hdr4", typeof(string));
                    dtHdr.Columns.Add("Foot3", typeof(string));
                    dtHdr.Columns.Add("RevRun", typeof(bool));
                    dtHdr.Columns.Add("ProdVer", typeof(string));

                }


                dtHdr.TableName = "Header";
                // Only the calendar day of DateTo is used. Its text is split at the first space
                // and reparsed below, so Hdr2 gets the date without a time.
                DateTime dateTo = Convert.ToDateTime(dtHdr.Rows[0]["DateTo"]);

                dateTo = dateTo.Date;

                string[] arrDateTo = dateTo.ToString().Split(" ".ToCharArray());

                // Both DMI reports get the internal-use suffix; plain SOL replaces the generated
                // title with its full title.
                dtHdr.Rows[0]["Hdr1"] = selectedReport + " Report";
                if (selectedReport == "SOL DMI" || selectedReport == "DMI Summary" )
                {
                    dtHdr.Rows[0]["Hdr1"] += " - INTERNAL USE ONLY";
                }
                

                if (selectedReport == "SOL")
                {
                    dtHdr.Rows[0]["Hdr1"] = "Statute of Limitations (SOL) Overview Report";
                }
                    
                // DateFrom is treated the same way for "Run as of"; a tab separates each label
                // from its date.
                dtHdr.Rows[0]["Hdr2"] = "SOL Window Through\t " + Convert.ToDateTime(arrDateTo[0]).Date.ToString().Split(" ".ToCharArray())[0];
                dtHdr.Rows[0]["Hdr3"] = "Run as of\t " + Convert.ToDateTime(dtHdr.Rows[0]["DateFrom"]).Date.ToString().Split(" ".ToCharArray())[0];
                    dtHdr.Rows[0]["Foot3"] = _copyright;
                dtHdr.Rows[0]["ProdVer"] = "Contoso InterestNet " + prodver;
                dtHdr.Rows[0]["RevRun"] = false;

                    
                }
                catch{}

            }

            // These two reports use the first two tables of ds as they stand, with no header text
            // added.
            if (selectedReport == "Data Test" || selectedReport == "Mail Status")
            {
                ds.Tables[0].TableName = "Header";
                dtHdr = ds.Tables[0];
                ds.Tables[1].TableName = "Details";
                dtDet = ds.Tables[1];
            }

            // selectedReport must be one of the five names handled above, because these lines use
            // both tables. The renames act on the tables inside ds (for DMI Summary only on the
            // header), so ds no longer finds them by their earlier names.
            _dtDet = dtDet;
            _dtDet.TableName = "1";
            _dtHdr = dtHdr;
            _dtHdr.TableName = "Hdr";
            
            return rptDoc;
        }

        public string SetCopyright(int copyRight)
        {
            System.Text.StringBuilder copyText = new System.Text.StringBuilder();
            int cpyStart = copyRight;
            int cpyEnd = DateTime.Now.Year;

            copyText.Append("Copyright " + (Convert.ToChar(169)).ToString() + " ");
            if (cpyStart == cpyEnd)
            {
                copyText.Append(cpyEnd.ToString() + " Contoso Systems, Inc. www.contoso.example");
            }
            else
            {
                copyText.Append(cpyStart.ToString() + "-" + cpyEnd.ToString() + " Contoso Systems, Inc. www.contoso.example");
            }
            
            if (copyText.ToString().Length > 0)
            {
                _copyright = copyText.ToString();
            }

            return _copyright;
        }

 
        /// <summary>
        /// Loads a layout from rptFileName into a fresh rptDoc and binds the tables to the layout's
        /// own table names. The SOL reports use "Header" and "SOL_DMI"; the other two use "Header"
        /// and "Details". Any other name leaves the document loaded with no data bound.
        /// </summary>
        private void LoadReport(DataTable dtHead, DataTable dt, string selectedReport, string rptFileName)
        {
            rptDoc = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            rptDoc.Load(rptFileName);

            switch (selectedReport)
            {
                case "SOL":
                case "SOL DMI":
                case "DMI Summary":
                    rptDoc.Database.Tables["Header"].SetDataSource(dtHead);
                    rptDoc.Database.Tables["SOL_DMI"].SetDataSource(dt);
                    break;
                case "Data Test":
                    rptDoc.Database.Tables["Details"].SetDataSource(dt);
                    rptDoc.Database.Tables["Header"].SetDataSource(dtHead);
                    break;
                case "Mail Status":
                    rptDoc.Database.Tables["Header"].SetDataSource(dtHead);
                    rptDoc.Database.Tables["Details"].SetDataSource(dt);
                    break;
            }
        }

        /// <summary>
        /// Builds a "Joined" table with one row per matched amount row, and a "SOL" table. The SOL
        /// table holds one summary row (iSec 1) per source row with a non-zero Period, then one row
        /// (iSec 2) per alertTable row. ds needs Tables[0] row 0 with DateTime DateFrom and DateTo,
        /// plus tables named Table1, alertTable and Table. It must not already hold tables named
        /// Joined or SOL, and alertTable must not have a ProcDate column, or the Add calls throw.
        /// </summary>
        public void processData_SOL_DMI(ref DataSet ds)
        {
            // Compare Date Range of Dataset to determine Open and Use balance
            DateTime AsOfDate = (DateTime)ds.Tables[0].Rows[0]["DateFrom"];
            // AsOfDate decides whether an amount is open (its SOL is after it) or used; EndOfRange
            // is the latest date that can raise an "[A]" flag.
            DateTime EndOfRange = (DateTime)ds.Tables[0].Rows[0]["DateTo"];

            // Create new Table To hold joined data
            DataTable dtJoined = new DataTable();
            dtJoined.TableName = "Joined";

            // Joined's 31 columns must match the first 31 columns of dtSOL in the same order,
            // because summary rows are filled by copying columns by index.
            dtJoined.Columns.Add("ModNo", System.Type.GetType("System.Int32"));
            dtJoined.Columns.Add("CompCode", System.Type.GetType("System.Int32"));
            dtJoined.Columns.Add("FileCode", System.Type.GetType("System.Int32"));
            dtJoined.Columns.Add("TIN", System.Type.GetType("System.String"));
            dtJoined.Columns.Add("EntityName", System.Type.GetType("System.String"));
            dtJoined.Columns.Add("Tax Type", System.Type.GetType("System.String"));
            dtJoined.Columns.Add("TypeOU", System.Type.GetType("System.String"));

            dtJoined.Columns.Add("Period", System.Type.GetType("System.String"));
            dtJoined.Columns.Add("AA", System.Type.GetType("System.String"));
            dtJoined.Columns.Add("ASED", System.Type.GetType("System.String"));
            dtJoined.Columns.Add("Status", System.Type.GetType("System.String"));
            dtJoined.Columns.Add("Calc Bal", System.Type.GetType("System.Decimal"));
            dtJoined.Columns.Add("TAX", System.Type.GetType("System.String"));
            dtJoined.Columns.Add("IRSTaxCode", System.Type.GetType("System.Int32"));

            dtJoined.Columns.Add("Last Und. Int.", System.Type.GetType("System.String"));
            dtJoined.Columns.Add("Last Over. Int.", System.Type.GetType("System.String"));

            // Next SOL holds the under (payment) date, and "Next  SOL", with two spaces, holds the
            // over (refund) date; they are separate columns.
            dtJoined.Columns.Add("Next SOL", System.Type.GetType("System.String"));
            dtJoined.Columns.Add("Open Payments", System.Type.GetType("System.Decimal"));
            dtJoined.Columns.Add("Use Payments", System.Type.GetType("System.Decimal"));
            dtJoined.Columns.Add("All Under Interest", System.Type.GetType("System.Decimal"));
            dtJoined.Columns.Add("Next  SOL", System.Type.GetType("System.String"));
            dtJoined.Columns.Add("Open Refunds", System.Type.GetType("System.Decimal"));
            dtJoined.Columns.Add("Use Refunds", System.Type.GetType("System.Decimal"));
            dtJoined.Columns.Add("All Over Interest", System.Type.GetType("System.Decimal"));
            dtJoined.Columns.Add("Prior", System.Type.GetType("System.String"));

            dtJoined.Columns.Add("Underpay Potential", System.Type.GetType("System.Decimal"));
            dtJoined.Columns.Add("Overpay Potential", System.Type.GetType("System.Decimal"));
            dtJoined.Columns.Add("Company Name", System.Type.GetType("System.String"));
            dtJoined.Columns.Add("RefNo", System.Type.GetType("System.Int32"));
            dtJoined.Columns.Add("NotProcessed", System.Type.GetType("System.Int32"));
            dtJoined.Columns.Add("ProcDate",System.Type.GetType("System.String"));


            // Joined rows build up over the whole loop. Each period's passes pick out their own
            // rows with a filter instead of clearing the table.
            ds.Tables.Add(dtJoined);

            // new SOL Table
            DataTable dtSOL = new DataTable();
            dtSOL.TableName = "SOL";

            dtSOL.Columns.Add("ModNo",System.Type.GetType("System.Int32"));
            dtSOL.Columns.Add("CompCode",System.Type.GetType("System.Int32"));
            dtSOL.Columns.Add("FileCode",System.Type.GetType("System.Int32"));
            dtSOL.Columns.Add("TIN",System.Type.GetType("System.String"));
            dtSOL.Columns.Add("EntityName",System.Type.GetType("System.String"));
            dtSOL.Columns.Add("Tax Type",System.Type.GetType("System.String"));
            dtSOL.Columns.Add("TypeOU",System.Type.GetType("System.String"));

            dtSOL.Columns.Add("Period",System.Type.GetType("System.String"));
            dtSOL.Columns.Add("AA",System.Type.GetType("System.String"));
            dtSOL.Columns.Add("ASED",System.Type.GetType("System.String"));
            dtSOL.Columns.Add("Status",System.Type.GetType("System.String"));
            dtSOL.Columns.Add("Calc Bal",System.Type.GetType("System.Decimal"));
            dtSOL.Columns.Add("TAX",System.Type.GetType("System.String"));
            dtSOL.Columns.Add("IRSTaxCode",System.Type.GetType("System.Int32"));

            dtSOL.Columns.Add("Last Und. Int.",System.Type.GetType("System.String"));
            dtSOL.Columns.Add("Last Over. Int.",System.Type.GetType("System.String"));

            dtSOL.Columns.Add("Next SOL",System.Type.GetType("System.String"));
            dtSOL.Columns.Add("Open Payments",System.Type.GetType("System.Decimal"));
            dtSOL.Columns.Add("Use Payments",System.Type.GetType("System.Decimal"));
            dtSOL.Columns.Add("All Under Interest",System.Type.GetType("System.Decimal"));
            dtSOL.Columns.Add("Next  SOL",System.Type.GetType("System.String"));
            dtSOL.Columns.Add("Open Refunds",System.Type.GetType("System.Decimal"));
            dtSOL.Columns.Add("Use Refunds",System.Type.GetType("System.Decimal"));
            dtSOL.Columns.Add("All Over Interest",System.Type.GetType("System.Decimal"));
            dtSOL.Columns.Add("Prior",System.Type.GetType("System.String"));

            dtSOL.Columns.Add("Underpay Potential",System.Type.GetType("System.Decimal"));
            dtSOL.Columns.Add("Overpay Potential",System.Type.GetType("System.Decimal"));
            dtSOL.Columns.Add("Company Name",System.Type.GetType("System.String"));
            dtSOL.Columns.Add("RefNo",System.Type.GetType("System.Int32"));
            dtSOL.Columns.Add("NotProcessed", System.Type.GetType("System.Int32"));
            dtSOL.Columns.Add("ProcDate", System.Type.GetType("System.String"));

            // Columns from here on exist only in dtSOL. A, Au and Ao carry the "[A]" flag and
            // which side raised it. The middle columns are filled only for alert rows copied by
            // name. iSec marks summary (1) or alert (2) rows, and iSpacer2 marks a ModNo change
            // among alert rows.
            dtSOL.Columns.Add("A",System.Type.GetType("System.String"));
            dtSOL.Columns.Add("Au",System.Type.GetType("System.Int32"));
            dtSOL.Columns.Add("Ao",System.Type.GetType("System.Int32"));
            dtSOL.Columns.Add("Type", System.Type.GetType("System.String"));
            dtSOL.Columns.Add("SOL",System.Type.GetType("System.String"));
            dtSOL.Columns.Add("Amount",System.Type.GetType("System.Decimal"));
            dtSOL.Columns.Add("Tran Date", System.Type.GetType("System.String"));
            dtSOL.Columns.Add("Cycle", System.Type.GetType("System.String"));
            dtSOL.Columns.Add("Tran Code", System.Type.GetType("System.Int32"));
            dtSOL.Columns.Add("Description", System.Type.GetType("System.String"));
            dtSOL.Columns.Add("SOL Comment", System.Type.GetType("System.String"));
            dtSOL.Columns.Add("iSec", typeof(int));
            dtSOL.Columns.Add("iSpacer2", typeof(int));

            ds.Tables.Add(dtSOL);

            // Amount rows are matched to source rows by ModNo, FileCode and Period; each row
            // carries TypeOU, SOL, Amount and RefNo.
            DataTable dtBW = ds.Tables[2];

            // 3   Create Selection Criteria based on Open and close based on certain dates
            int rowCnt = ds.Tables[1].Rows.Count;
            DataTable dtSource = ds.Tables[1];

            DataRow[] foundRow;

            DataTable dtListProcessedDates = new DataTable();
            using (DataProcess dp = new DataProcess())
            {
                // The processed-dates list is built once from Table1 and passed to every
                // GetLastProcDate lookup below.
                dtListProcessedDates = dp.MakeListProcssedDates(ds.Tables["Table1"]);
            }

            for (int i = 0; i < rowCnt; i++)
            {
                // Source rows with Period 0 produce no joined or summary rows.
                if (Convert.ToInt32(dtSource.Rows[i]["Period"]) != 0)
                {
                    int modNo = Convert.ToInt32(dtSource.Rows[i]["ModNo"]);
                    int fileCode = Convert.ToInt32(dtSource.Rows[i]["FileCode"]);
                    int period = Convert.ToInt32(dtSource.Rows[i]["Period"]);

                    // filterString compares Period exactly against dtBW. loFilterString applies
                    // LIKE to Joined's text Period. For ModNo 3, FileCode 7 and Period 123456, the
                    // second filter reads ModNo=3 AND FileCode=7 AND Period like '123456%'.
                    string filterString = "ModNo=" + modNo.ToString() + " AND FileCode=" + fileCode.ToString() + " AND Period=" + period.ToString();
                    string loFilterString = "ModNo=" + modNo.ToString() + " AND FileCode=" + fileCode.ToString() + " AND Period like '" + period.ToString() + "%'";

                    foundRow = dtBW.Select(filterString);

                    for (int j = 0;j<foundRow.Length;j++)
                    {
                        DataRow myRow = dtJoined.NewRow();
                        myRow["ModNo"] = foundRow[j]["ModNo"];
                        myRow["CompCode"] = foundRow[j]["CompCode"];
                        myRow["FileCode"] = foundRow[j]["FileCode"];
                        myRow["TIN"] = foundRow[j]["TIN"];
                        myRow["EntityName"] = foundRow[j]["EntityName"];
                        myRow["Tax Type"] = foundRow[j]["TaxType"];
                        myRow["TypeOU"] = foundRow[j]["TypeOU"];

                        // A trailing "*" is added when the source row's DescExists is 1; the
                        // direct cast needs that column to hold an int.
                        myRow["Period"] = foundRow[j]["Period"] + ((int)(dtSource.Rows[i]["DescExists"])==1?"*":"");

                        // A DMIAA equal to DateTime.MinValue counts as not processed: AA stays
                        // empty and NotProcessed is 1.
                        if (Convert.ToDateTime(dtSource.Rows[i]["DMIAA"]).ToShortDateString() != DateTime.MinValue.ToShortDateString()) 
                        {
                            myRow["AA"] = toMMDDYYYY(dtSource.Rows[i]["DMIAA"]);
                            myRow["NotProcessed"] = 0;
                        }
                        else 
                        {
                            myRow["NotProcessed"] = 1;
                        }

                        // ASED is stored as MM/DD/YYYY text only when it is set. A MinValue ASED
                        // leaves the column DBNull, which the six-month test near the end of the
                        // loop checks.
                        if (Convert.ToDateTime(dtSource.Rows[i]["ASED"]).ToShortDateString() != DateTime.MinValue.ToShortDateString()) myRow["ASED"] = toMMDDYYYY(dtSource.Rows[i]["ASED"]);
                        myRow["Status"] = dtSource.Rows[i]["TaxStat"];
                        myRow["Calc Bal"] = dtSource.Rows[i]["ModComp"];
						// TAX, Last Und. Int. and Last Over. Int. come from the source row, so
						// every joined row of one period gets the same values.
						myRow["TAX"] = DetermineTAX(ds,dtSource,i);
                        myRow["IRSTaxCode"] = dtSource.Rows[i]["IRSTaxCode"];
                        myRow["Last Und. Int."] = compareDate(dtSource.Rows[i]["IRSUnder"],AsOfDate);
                        myRow["Last Over. Int."] = compareDate(dtSource.Rows[i]["IRSOver"],AsOfDate);

                        // Under rows fill the payment side: an SOL after AsOfDate makes the Amount
                        // an open payment, and any other SOL makes it a used payment.
                        if (myRow["TypeOU"].ToString() == "Under") 
                        {
                            myRow["Next SOL"] = foundRow[j]["SOL"];
                            if (Convert.ToDateTime(foundRow[j]["SOL"]) > AsOfDate)
                            {
                                myRow["Open Payments"] = foundRow[j]["Amount"];
                            }
                            else
                            {
                                myRow["Use Payments"] = foundRow[j]["Amount"];
                            }
                        }
                    myRow["All Under Interest"] = dtSource.Rows[i]["UndInter"];

                        if (myRow["TypeOU"].ToString() == "Over")
                        {
                            myRow["Next  SOL"] = foundRow[j]["SOL"];
                            // Over rows work the same way for refunds. The difference is that an
                            // SOL not after AsOfDate counts as a used refund only if it is also
                            // after a fixed date literal; otherwise neither refund column is set.
                            if (Convert.ToDateTime(foundRow[j]["SOL"]) > AsOfDate)
                            {
                                myRow["Open Refunds"] = foundRow[j]["Amount"];
                            }
                            else if (Convert.ToDateTime(foundRow[j]["SOL"]) > new DateTime(1998,7,22))
                            {
                                myRow["Use Refunds"] = foundRow[j]["Amount"];
                            }
                        }
                    myRow["All Over Interest"] = dtSource.Rows[i]["OverInter"];
                        myRow["Prior"] = (Convert.ToInt32(dtSource.Rows[i]["NetPrior"])==1)?"Y":"N";

                        myRow["Underpay Potential"] = dtSource.Rows[i]["NetUnder"];
                        myRow["Overpay Potential"] = dtSource.Rows[i]["NetOver"];
                        myRow["Company Name"] = dtSource.Rows[i]["CompName"];
                        myRow["RefNo"] = foundRow[j]["RefNo"];

                        // Look up the lastprocessed date inside the DataProcess
                        using (DataProcess dpLPD = new DataProcess())
                        {
                            myRow["ProcDate"] = dpLPD.GetLastProcDate((string)foundRow[j]["TIN"], (int)foundRow[j]["CompCode"], dtListProcessedDates);
                        }

                        dtJoined.Rows.Add(myRow);
                    } // foundRow

    // One summary row per source row is built from the two passes below and then added to dtSOL.
    DataRow dtRow = dtSOL.NewRow();

// Under
                    decimal OpenPayments = 0;
                    decimal UsePayments = 0;
    
    string SQLString = loFilterString + " AND TypeOU='Under'";
    // Under pass: this period's joined rows with TypeOU Under are summed and scanned for their
    // earliest SOL.
    foundRow = dtJoined.Select(SQLString);

            // PrevSOL starts at a year-1900 sentinel meaning no qualifying date yet. underBalance
            // records that some row had a dated SOL. copyrow records that the Under pass already
            // copied the shared columns.
            DateTime PrevSOL = new DateTime(1900,1,1);
            bool underBalance = false;
            bool copyrow = false;
            for (int j = 0; j < foundRow.Length; j++)
            {
                // A row without a dated Next SOL keeps this sentinel, which is before dtCutOff, so
                // its amounts are not summed.
                DateTime SOL = Convert.ToDateTime("01/01/1900");
                if (Convert.ToDateTime(foundRow[j]["Next SOL"]).ToShortDateString() != DateTime.MinValue.ToShortDateString())
                {
                    underBalance = true;
                    SOL = Convert.ToDateTime(foundRow[j]["Next SOL"]);

                    // If the date is less than or equal to the as of
                    // Date we won't be using it.
                    if (SOL > AsOfDate && SOL >= this.dtCutOff)
                    {
                        // Keeps the earliest SOL that is after AsOfDate and on or after the
                        // cutoff. With qualifying SOLs six and two months after AsOfDate, PrevSOL
                        // ends two months after it.
                        if (PrevSOL.Year==1900 || SOL < PrevSOL)
                        {
                            PrevSOL = SOL;
                        }
                    }
                } // != DateTime.MinValue...

                // Amounts count only when their SOL is on or after the cutoff. DBNull cells are
                // skipped, so the open and used sums stay separate.
                if (SOL >= dtCutOff)
                {
                    if (foundRow[j]["Open Payments"] != DBNull.Value) OpenPayments += (decimal)foundRow[j]["Open Payments"];
                    if (foundRow[j]["Use Payments"] != DBNull.Value) UsePayments += (decimal)foundRow[j]["Use Payments"];
                }
                
            }

            // SOLDate is "n/a" when no row had a dated SOL. It is "Closed" when some rows did but
            // none was after both AsOfDate and the cutoff. Otherwise it is the earliest such date
            // as MM/DD/YYYY.
            string SOLDate = "n/a";
            if (underBalance)
            {
                if (PrevSOL.Year==1900) 
                {
                    SOLDate = "Closed";
                }
                else
                {
                    SOLDate = toMMDDYYYY(PrevSOL);
                }
            }

//          SHOW ROWS
            if (foundRow.Length > 0)
            {
                // The shared columns come from the first matching joined row, copied by index; the
                // summed and derived values then overwrite their own columns.
                for (int k = 0; k < dtJoined.Columns.Count; k++)
                {
                    dtRow[k] = foundRow[0][k];
                }

                copyrow = true;

                dtRow["Open Payments"] = OpenPayments;
                dtRow["Use Payments"] = UsePayments;
                dtRow["Next SOL"] = SOLDate;
                // "[A]" with Au 1 is set when the earliest open payment SOL falls on or before
                // EndOfRange.
                if (underBalance && SOLDate != "Closed" && PrevSOL <= EndOfRange)
                {
                    dtRow["A"] = "[A]";
                    dtRow["Au"] = 1;
                }
            }
            
// Over
                    decimal OpenRefunds = 0;
                    decimal UseRefunds = 0;
		    	            
            // The Over pass uses the same LIKE filter as the Under pass, so a joined row whose
            // Period carries the "*" suffix is still matched.
            SQLString = loFilterString + " AND TypeOU='Over'";
            foundRow = dtJoined.Select(SQLString);

            // Over pass: the same steps run on "Next  SOL" and the refund amounts. The flags are
            // reset, but copyrow is kept so the pass knows whether the shared columns were already
            // copied.
            PrevSOL = new DateTime(1900,1,1);
            underBalance = false;
            for (int j = 0;j<foundRow.Length;j++) 
            {
                DateTime SOL = Convert.ToDateTime("01/01/1900");
                if (Convert.ToDateTime(foundRow[j]["Next  SOL"]).ToShortDateString() != DateTime.MinValue.ToShortDateString())
                {
                    underBalance = true;
                    SOL = Convert.ToDateTime(foundRow[j]["Next  SOL"]);
                // If the date is less than or equal to the as of
                // Date we won't be using it.
                    if (SOL > AsOfDate && SOL >= this.dtCutOff)
                    {
                        if (PrevSOL.Year==1900 || SOL < PrevSOL)
                        {
                            PrevSOL = SOL;
                        }
                    }
                
                }//!= DateTime.MinValue.ToShortDateString())                

                if (SOL >= dtCutOff)
                {
                    if (foundRow[j]["Open Refunds"] != DBNull.Value) OpenRefunds += (decimal)foundRow[j]["Open Refunds"];
                    if (foundRow[j]["Use Refunds"] != DBNull.Value) UseRefunds += (decimal)foundRow[j]["Use Refunds"];
                }

            }

            SOLDate = "n/a";
            if (underBalance)
            {
                if (PrevSOL.Year==1900) 
                {
                    SOLDate = "Closed";
                }
                else
                {
                    SOLDate = toMMDDYYYY(PrevSOL);
                }
            }

//          SHOW ROWS
            if (foundRow.Length > 0)
            {
                // With no Under rows, the shared columns come from the first Over row, and the
                // payment side shows zeros and "n/a".
                if (!copyrow)
                {
                    for (int k = 0; k < dtJoined.Columns.Count; k++)
                    {
                        dtRow[k] = foundRow[0][k];
                    }
                    dtRow["Open Payments"] = 0;
                    dtRow["Use Payments"] = 0;
                    dtRow["Next SOL"] = "n/a";
                }

                dtRow["Open Refunds"] = OpenRefunds;
                dtRow["Use Refunds"] = UseRefunds;
                dtRow["Next  SOL"] = SOLDate;

                // The refund side can set "[A]" too, marking Ao 1, so a row may end with both Au
                // and Ao set.
                if (underBalance && SOLDate != "Closed" && PrevSOL <= EndOfRange)
                {
                    dtRow["A"] = "[A]";
                    dtRow["Ao"] = 1;
                }
                
            }
            else if(copyrow)
            {
                // Under rows but no Over rows: the refund side shows zeros and "n/a".
                dtRow["Open Refunds"] = 0;
                dtRow["Use Refunds"] = 0;
                dtRow["Next  SOL"] = "n/a";
            }

            try
            {

            // Turns a joined Period such as "123456*" into "1234/56*". When neither pass matched,
            // Period is still DBNull, its text is empty and Substring throws. Control then goes to
            // the catch block, which fills the row from the source row.
            dtRow["Period"] = dtRow["Period"].ToString().Substring(0,4) + "/" + dtRow["Period"].ToString().Substring(4);
            
            }
            catch
            {
                // Run When there is nothing in JOINED
                dtRow["ModNo"] = dtSource.Rows[i]["ModNo"];
                dtRow["CompCode"] = dtSource.Rows[i]["CompCode"];
                dtRow["FileCode"] = dtSource.Rows[i]["FileCode"];
                dtRow["TIN"] = dtSource.Rows[i]["TIN"];
                dtRow["EntityName"] = dtSource.Rows[i]["EntityName"];
                dtRow["Tax Type"] = dtSource.Rows[i]["TaxType"];

                // Only six characters are used here, four, a slash, then two, plus "*" when
                // DescExists is 1, so 123456 becomes "1234/56".
                dtRow["Period"] = dtSource.Rows[i]["Period"].ToString().Substring(0,4) + "/" + dtSource.Rows[i]["Period"].ToString().Substring(4,2) + ((int)(dtSource.Rows[i]["DescExists"])==1?"*":"");

                if (Convert.ToDateTime(dtSource.Rows[i]["DMIAA"]).ToShortDateString() != DateTime.MinValue.ToShortDateString()) 
                {
                    dtRow["AA"] = toMMDDYYYY(dtSource.Rows[i]["DMIAA"]);
                    dtRow["NotProcessed"] = 0;
                }
                else
                {
                    dtRow["NotProcessed"] = 1;
                }

                if (Convert.ToDateTime(dtSource.Rows[i]["ASED"]).ToShortDateString() != DateTime.MinValue.ToShortDateString()) dtRow["ASED"] = toMMDDYYYY(dtSource.Rows[i]["ASED"]);
                dtRow["Status"] = dtSource.Rows[i]["TaxStat"];
                dtRow["Calc Bal"] = dtSource.Rows[i]["ModComp"];
                dtRow["TAX"] = DetermineTAX(ds,dtSource,i);
                dtRow["IRSTaxCode"] = dtSource.Rows[i]["IRSTaxCode"];
                dtRow["Last Und. Int."] = compareDate(dtSource.Rows[i]["IRSUnder"],AsOfDate);
                dtRow["Last Over. Int."] = compareDate(dtSource.Rows[i]["IRSOver"],AsOfDate);
                dtRow["All Under Interest"] = dtSource.Rows[i]["UndInter"];
                dtRow["All Over Interest"] = dtSource.Rows[i]["OverInter"];
                dtRow["Prior"] = (Convert.ToInt32(dtSource.Rows[i]["NetPrior"])==1)?"Y":"N";
                dtRow["Underpay Potential"] = dtSource.Rows[i]["NetUnder"];
                dtRow["Overpay Potential"] = dtSource.Rows[i]["NetOver"];
                dtRow["Company Name"] = dtSource.Rows[i]["CompName"];
                dtRow["Open Payments"] = 0;
                dtRow["Use Payments"] = 0;
                dtRow["Next SOL"] = "n/a";
                dtRow["Open Refunds"] = 0;
                dtRow["Use Refunds"] = 0;
                dtRow["Next  SOL"] = "n/a";

            }

            // iSec 1 marks a per-period summary row; the alert rows added below get 2.
            dtRow["iSec"] = 1;

                // Look up the lastprocessed date inside the DataProcess
                using (DataProcess dpLPD = new DataProcess())
                {
                    dtRow["ProcDate"] = dpLPD.GetLastProcDate((string)dtSource.Rows[i]["TIN"], (int)dtSource.Rows[i]["CompCode"], dtListProcessedDates);
                }


            // Apart from the SOL dates, a row is flagged "[A]" when ASED plus six months falls
            // after AsOfDate and on or before EndOfRange; Au and Ao are left unchanged. An ASED
            // four months before EndOfRange gives a test date two months after it, so no flag is
            // set.
            if (dtRow["ASED"] != DBNull.Value)
            {
                DateTime testDate = Convert.ToDateTime(dtRow["ASED"]);
                testDate = testDate.AddMonths(6);
                if (testDate <= EndOfRange && testDate > AsOfDate)
                {
                    dtRow["A"] = "[A]";
                }
            }

            dtSOL.Rows.Add(dtRow);
                    
				} // PERIOD > 0
			}


            if (CompCode == null) 
            {
                CompCode = "";
            }
            else
            {
                CompCode = ",'" + CompCode + "'";
            }

            //RPT ALERTTABLE TO SOL
            int alertRows,cnt;
            DataRow mrow;
            // Alert rows are appended after all summary rows. The ProcDate column added here is
            // filled row by row in the copy loop.
            DataTable dtAlert = ds.Tables["alertTable"];
            dtAlert.Columns.Add("ProcDate");

            for(alertRows = 0;alertRows < dtAlert.Rows.Count;alertRows ++)
            {
                mrow = dtSOL.NewRow();
                mrow["iSec"] = 2;

                for (cnt = 0;cnt < dtAlert.Columns.Count;cnt ++)
                {
                    string dCol = dtAlert.Columns[cnt].ColumnName;
                    string cDate = "SOL,Tran Date,Cycle";
                    // Columns whose names appear within "SOL,Tran Date,Cycle" are formatted as
                    // MM/DD/YYYY. This is a substring search, so a name that is part of that text,
                    // such as Tran, is formatted as well.
                    if (cDate.IndexOf(dCol)> -1)
                    {
                        mrow[dCol] = toMMDDYYYY(dtAlert.Rows[alertRows][dCol]);
                    }
                    else if (dCol == "Period")
                    {
                        string perStr;
                        perStr = dtAlert.Rows[alertRows][dCol].ToString();
                        // Alert Periods need at least six characters: 123456 becomes "1234/56".
                        perStr = perStr.Substring(0,4) + "/" + perStr.Substring(4,2);
                        mrow[dCol] = perStr;

                    }
                    else if (dCol == "ProcDate")
                    {
                        // Look up the lastprocessed date inside the DataProcess
                        using (DataProcess dpLPD = new DataProcess())
                        {
                            // The lookup needs the alert row's TIN to hold a string and its
                            // CompCode an int, because both are cast directly.
                            mrow["ProcDate"] = dpLPD.GetLastProcDate((string)dtAlert.Rows[alertRows]["TIN"], (int)dtAlert.Rows[alertRows]["CompCode"], dtListProcessedDates);
                        }
                    }
                    else
                    {
                        // Every other alertTable column is copied by name, so each one must also
                        // exist in dtSOL.
                        mrow[dCol] = dtAlert.Rows[alertRows][dCol];
                    }

                }
                
                
                
                dtSOL.Rows.Add(mrow);
    
            }

            // Sets iSpacer2 to 1 on an alert row whose ModNo differs from the previous alert
            // row's; the first alert row and all summary rows get 0. Alert ModNos 5, 5, 7 give 0,
            // 0, 1. A previous ModNo of 0 is treated like no previous row.
            int ModNoRef = 0;
            foreach (DataRow drf in dtSOL.Rows)
            {
            if ((int)drf["iSec"] == 2)
            {
            if ((int)drf["ModNo"] != ModNoRef && ModNoRef != 0)
            {
                drf["iSpacer2"] = 1;
            }
            else
            {
                drf["iSpacer2"] = 0;
            }
            ModNoRef = (int)drf["ModNo"];
            }
            else
            {
                drf["iSpacer2"] = 0;
            }
            }
        }

        /// <summary>
        /// Formats a date-like value as MM/DD/YYYY text. null and DateTime.MinValue give "", and
        /// text that cannot be read as a date is returned unchanged. The date is the first
        /// space-separated piece of the culture's ToString, split on "/". A one-character first or
        /// second piece gains a leading zero, so "3" becomes "03".
        /// </summary>
        public static string toMMDDYYYY(object theDate)
        {
            if (theDate == null) return "";
            string strRet;
            DateTime dt;
            try
            {
                dt = Convert.ToDateTime(theDate.ToString());
                strRet = dt.ToString().Split(" ".ToCharArray())[0];
            }
            catch
            {
                return theDate.ToString();
            }
            string[] d = strRet.Split('/');
            if (d[0].Length == 1) d[0] = "0" + d[0];
            if (d[1].Length == 1) d[1] = "0" + d[1];
            strRet = String.Join("/",d);
            if (strRet == DateTime.MinValue.ToString("MM/dd/yyyy"))
            {
                strRet = "";
            }

            return strRet;
        }

        /// <summary>
        /// Returns "n/a" for an unset date (MinValue, or null, which Convert turns into MinValue)
        /// and "Closed" for a date before AsOfDate. Any other date, including one equal to
        /// AsOfDate, comes back as MM/DD/YYYY.
        /// </summary>
        public static string compareDate(object theDate, DateTime AsOfDate)
        {
            string retDate = "n/a";
                if (Convert.ToDateTime(theDate).ToShortDateString() != DateTime.MinValue.ToShortDateString())
                {
                    try
                    {
                        DateTime compDate = Convert.ToDateTime(theDate);
                        if (compDate < AsOfDate)
                        {
                            retDate = "Closed";
                        }
                        else
                        {
                            retDate = toMMDDYYYY(compDate);
                        }
                    }
                    catch
                    {
                    }
                }
            return retDate;
        }
        
        /// <summary>
        /// Writes the document as PDF to fileName, then closes and disposes it, ignoring errors
        /// from either step; the document cannot be used afterwards. If the export throws, neither
        /// cleanup step runs.
        /// </summary>
        public void saveToPdf(ReportDocument reportDoc, string fileName)
        {
            reportDoc.ExportToDisk(ExportFormatType.PortableDocFormat, fileName);
            try
            {
                reportDoc.Close();
            }
            catch{}

            try
            {
                reportDoc.Dispose();
            }
            catch{}
        }

        /// <summary>
        /// Picks the TAX text for row i of dt1 by testing rules in a fixed order and returning the
        /// first that holds; DateFrom comes from row 0 of the table named "Table". Columns read by
        /// direct cast (IRSTaxCode, ASED, ASEDGapExists, MaxXRefASED, UnRevTC42X) must hold values
        /// when their rule is reached. The return dates and ASEDExtended may be DBNull.
        /// </summary>
        public string DetermineTAX(DataSet ds, DataTable dt1, int i)
        {
            string myTAX = "";

            DateTime RetRcvdDate = dt1.Rows[i]["RetRcvdDate"] == DBNull.Value ? DateTime.MinValue : (DateTime)dt1.Rows[i]["RetRcvdDate"];
	  		DateTime RetDueDate = dt1.Rows[i]["RetDueDate"] == DBNull.Value ? DateTime.MinValue : (DateTime)dt1.Rows[i]["RetDueDate"];
            // Both return dates are moved 36 months later, and the later result is kept below. For
            // a return received two months after it was due, the received date plus 36 months
            // wins.
            DateTime ASE_RetDue = dt1.Rows[i]["RetDueDate"] != DBNull.Value ? ((DateTime) dt1.Rows[i]["RetDueDate"]).AddMonths(36) : DateTime.MinValue;
            DateTime ASE_RetRcvd = dt1.Rows[i]["RetRcvdDate"] != DBNull.Value ? ((DateTime) dt1.Rows[i]["RetRcvdDate"]).AddMonths(36) : DateTime.MinValue;
            DateTime DateFrom = ds.Tables["Table"].Rows[0]["DateFrom"] != DBNull.Value ? (DateTime) ds.Tables["Table"].Rows[0]["DateFrom"] : DateTime.MinValue;

            DateTime maxASED_RetDue = ASE_RetDue;
            
            if (ASE_RetRcvd > ASE_RetDue)
            {
                maxASED_RetDue = ASE_RetRcvd;
            }

            // ASEDExtended takes the place of ASED only when ASEDGapExists is true.
            DateTime calcASED = dt1.Rows[i]["ASEDExtended"] != DBNull.Value ? (DateTime) dt1.Rows[i]["ASEDExtended"] : DateTime.MinValue;


			int myIRSTaxCode = (int) dt1.Rows[i]["IRSTaxCode"];
				// IRSTaxCode 1 returns the IRSTax text unchanged, before any date rule is tested.
				if (myIRSTaxCode == 1) 
				{
                    myTAX = (string) dt1.Rows[i]["IRSTax"];
				}
				else if ((DateTime)dt1.Rows[i]["ASED"] == DateTime.MinValue)
				{
                    myTAX = "n/a";
				}
				else if (((DateTime)dt1.Rows[i]["ASED"] >= (DateTime) ds.Tables["Table"].Rows[0]["DateFrom"]) && !(Boolean) dt1.Rows[i]["ASEDGapExists"])
				{
                    // An ASED on or after DateFrom with no gap is shown directly. With a gap, the
                    // extended date is tried instead, and after that the later 36-month return
                    // date if it is after DateFrom.
                    myTAX = ((DateTime)dt1.Rows[i]["ASED"]).ToString("MM/dd/yyyy");
				}
				else if (calcASED >= DateFrom && ((bool) dt1.Rows[i]["ASEDGapExists"]))
				{
			        myTAX = calcASED.ToString("MM/dd/yyyy");
		        }
				else if ( maxASED_RetDue > DateFrom)
				{
                    myTAX = maxASED_RetDue.ToString("MM/dd/yyyy");
				}
				else if ((DateTime)dt1.Rows[i]["ASED"] < (DateTime) ds.Tables["Table"].Rows[0]["DateFrom"] &&  (DateTime)dt1.Rows[i]["MaxXRefASED"] > (DateTime) ds.Tables["Table"].Rows[0]["DateFrom"])
				{
					// An ASED before DateFrom is "Open/CB" when MaxXRefASED is after DateFrom,
					// "Closed" when UnRevTC42X is false, and "Unknown" otherwise.
					myTAX = "Open/CB";
				}				
				else if ((DateTime)dt1.Rows[i]["ASED"] < (DateTime) ds.Tables["Table"].Rows[0]["DateFrom"] && !((Boolean) dt1.Rows[i]["UnRevTC42X"]))
				{
					myTAX = "Closed";
				}
				else
				{
					myTAX = "Unknown";
				}
            return myTAX;
        }
    }
}
