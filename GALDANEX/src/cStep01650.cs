/*
 * Checks and converts the transaction values in the shared trdata table for the modules of one ID,
 * then compares each module's ASED with a date taken from its transactions. Date-type codes are
 * validated first: empty values are dropped, and malformed ones become crserr rows that produce a
 * report and a "Stop" result. Remaining rows for the ID are converted by the ValForm of their code
 * into TrVal, TrDate or kept text, and empty results are deleted. Finally the last code 5039
 * transaction per module is joined with tr000000 and module data, and differing ASEDs are reported
 * with a choice to continue or stop.
 */
using System;
using System.Collections;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GALDANEX
{
    internal class cStep01650
    {
        int FileNumber = -1;
        cConfiguration UC;
        Form1Main ParentForm;
        int lncode;
        int i;
        string lctmp = "";
        int lntmp;
        int lnsign;
        int lnval;
        string lcfile = "";
        string lcformat = "";
        string lcpath = "";
        int lnrecmod;
        int lnlastmod;
        string lcformname = "";
        int lnanswer;
        /// <summary>
        /// Copy of the lcid passed to Go; module and modata rows are filtered by it.
        /// </summary>
        string lcidno = "";
        bool llokaydate;
        bool llerr;
        /// <summary>
        /// Set by format errors or by the user declining to continue after the ASED report, and
        /// never cleared, so a later Go on the same instance also returns "Stop".
        /// </summary>
        bool ErrorsDetected;

        public cStep01650(Form1Main parentform, cConfiguration uc)
        {
            this.UC = uc;
            this.ParentForm = parentform;
        }

        public string Go(int fileNumber, ref string TextFile, UIErrSp FpS, string lcid)
        {
            this.FileNumber = fileNumber;
            DataTable myDataTable;
            DataTable valCodesTable;
            string tMsg = "";
            string sqlString, lcMsg;
            DataSet tDS;
            try
            {
                sqlString = UC.GetStaticInDataBaseConnString();
                dataAccess.pw = ParentForm.PW;
                // Only codes 4000 to 5999 whose ValForm starts with D are loaded here; these are
                // the codes whose TrChar values get the date checks in the first loop.
                var lSQL = "SELECT * FROM valcodes where LEFT(valform,1)='D' AND ValCD >= 4000 AND ValCD <= 5999";
                tDS = dataAccess.getDataSet(lSQL, sqlString, ref tMsg);
                myDataTable = tDS.Tables[0];
                myDataTable.TableName = "crstmp";
            }
            catch (Exception ex)
            {
                lcMsg = tMsg + "\n" + ex.Message + "\n" + "Program \"cStep01650\" could not load crstmp DataTable";
                throw new SystemException(lcMsg);
            }
            try
            {
                tMsg = "";
                sqlString = UC.GetStaticInDataBaseConnString();
                dataAccess.pw = ParentForm.PW;

                // This second list also takes code 6274 and all ValForm values, and it feeds the
                // code-to-ValForm lookup used when converting rows.
                var lSQL = "SELECT ValCD, ValForm FROM valcodes where " +
                           "(ValCD >= 4000 AND ValCD <= 5999) OR ValCD = 6274";
                tDS = dataAccess.getDataSet(lSQL, sqlString, ref tMsg);
                valCodesTable = tDS.Tables[0];
                valCodesTable.TableName = "valcodes";
            }
            catch (Exception ex)
            {
                lcMsg = tMsg + "\n" + ex.Message + "\n" + "Program \"cStep01650\" could not load valcodes DataTable";
                throw new SystemException(lcMsg);
            }
            // The Step01650 tables are taken from App.Data only after this call, so the references
            // below point to whatever it sets up.
            App.InitStep01650DataSet();
            DataTable crserr = App.Data.Step01650DataSet.Tables["crserr"];
            DataTable crstmpmods = App.Data.Step01650DataSet.Tables["crstmpmodsabc"];
            DataTable crs1650mods = App.Data.Step01650DataSet.Tables["crs1650mods"];
            DataTable crs1650txns = App.Data.Step01650DataSet.Tables["crs1650txns"];
            DataTable crs1650txns2 = App.Data.Step01650DataSet.Tables["crs1650txns2"];
            DataTable crs1650txns3 = App.Data.Step01650DataSet.Tables["crs1650txns3"];
            DataTable crs1650final = App.Data.Step01650DataSet.Tables["crs1650final"];
            DataTable trData = App.Data.TPSDataSet.Tables["trdata"];
            DataTable modata = App.Data.TPSDataSet.Tables["modata"];
            DataTable tr000000 = App.Data.TPSDataSet.Tables["tr000000"];
            DataTable module = App.Data.TPSDataSet.Tables["module"];
            DataView dv;

            // Committing trdata here turns rows added by earlier steps into unchanged rows, so
            // Delete in the loops below only marks them; deleting a newly added row would remove
            // it at once and break the foreach over trData.Rows.
            trData.AcceptChanges();

            lcidno = lcid;
            // Single quotes in the ID are doubled so the filter expression stays a valid string
            // literal, and a null ID is treated as empty.
            var dvs = modata.Select("IdNo='" + (lcidno ?? "").Replace("'", "''") + "'");
            foreach (var row in dvs)
            {
                crstmpmods.ImportRow(row);
            }
            // The nesting is date code, then module of this ID, then every trdata row, so the
            // inner scan runs once per code and module pair.
            foreach (DataRow mydt1 in myDataTable.Rows)
            {
                this.ParentForm.DoProgressBar2(myDataTable.Rows.IndexOf(mydt1), myDataTable.Rows.Count);
                lncode = App.VALInt(mydt1["ValCD"]);
                foreach (DataRow mydt2 in crstmpmods.Rows)
                {
                    lnrecmod = App.VALInt(mydt2["RecMod"]);
                    foreach (DataRow mydt3 in trData.Rows)
                    {
                        if (App.VALInt(mydt3["TrCode"]) == lncode && App.VALInt(mydt3["RecMod"]) == lnrecmod)
                        {
                            lctmp = mydt3["TrChar"].ToString().Trim();
                            // Empty, all-zero and single-zero values count as no date, and the
                            // else branch deletes the row; anything else must be exactly eight
                            // characters.
                            if ((lctmp != "") && (lctmp != "00000000") && (lctmp != "0"))
                            {
                                llerr = false;
                                if (lctmp.Length != 8)
                                {
                                    llerr = true;
                                }
                                if (!llerr)
                                {
                                    // The value is first read as two, two and four characters: the
                                    // test string is the last four, then the first two, then the
                                    // pair TPSSubstring takes from offset 2, and check_date
                                    // decides if it is valid.
                                    string newDate = App.Right(lctmp, 4) + App.Left(lctmp, 2) + App.TPSSubstring(lctmp, 2, 2);
                                    llokaydate = App.check_date(newDate);
                                    if (!llokaydate)
                                    {
                                        // If that fails, the value is tried as written; when that
                                        // passes, TrChar is rewritten as the pair from offset 4,
                                        // the last two characters and then the first four.
                                        newDate = lctmp;
                                        llokaydate = App.check_date(newDate);
                                        if (!llokaydate)
                                        {
                                            llerr = true;
                                        }
                                        else
                                        {
                                            mydt3["TrChar"] = App.TPSSubstring(lctmp, 4, 2) + App.Right(lctmp, 2) + App.Left(lctmp, 4);
                                        }
                                    }
                                }
                                // Each invalid value adds one crserr row per tr000000 row with the
                                // same module and transaction and per module row with the same
                                // RecMod; with no such tr000000 row nothing is recorded. The
                                // trdata row itself stays.
                                if (llerr == true)
                                {
                                    foreach (DataRow mydt7 in tr000000.Rows)
                                    {
                                        if (App.VALInt(mydt7["rec_mod"]) == App.VALInt(mydt3["RecMod"]) && App.VALInt(mydt7["rec_tran"]) == App.VALInt(mydt3["RecTran"]))
                                        {
                                            foreach (DataRow mydt6 in module.Rows)
                                            {
                                                if (App.VALInt(mydt6["RecMod"]) == App.VALInt(mydt3["RecMod"]))
                                                {
                                                    // The Yr/Mo text pads months below 10 with a leading
                                                    // zero, so TaxYear 2020 and taxmonth 3 give
                                                    // "2020/03".
                                                    object[] v = { mydt6["IdNo"].ToString(),
                                                        App.VALInt(mydt6["TaxType"]),
                                                                 App.VALInt(mydt6["TaxYear"]) + "/" + ((App.VALInt(mydt6["taxmonth"]) < 10) ? "0" + mydt6["taxmonth"].ToString() : mydt6["taxmonth"].ToString()),
                                                                 App.VALInt(mydt3["RecTran"]),
                                                                 mydt1["ValDesc"].ToString(),
                                                                 App.VALInt(mydt7["code"]),
                                                                 Convert.ToDateTime(mydt7["date"]).ToString("MM/dd/yyyy"),
                                                                 App.VALDecimal(mydt7["amount"]),
                                                                 mydt3["TrChar"].ToString(),
                                                                 App.VALInt(mydt7["imageflpg"]) };
                                                    crserr.Rows.Add(v);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Marks the row deleted; it stays in the collection until the
                                // AcceptChanges below.
                                mydt3.Delete();
                            }
                        }
                    }
                    // Runs after each module pass, so rows deleted in that pass are gone before
                    // the next module's scan reads their columns, which a deleted row would
                    // refuse.
                    trData.AcceptChanges();
                }
            }
            {
                // Maps each ValCD to its ValForm; Hashtable.Add throws on a repeated key, so the
                // query must return each code once.
                var hT = new Hashtable();
                foreach (DataRow mydt10 in valCodesTable.Rows)
                {
                    {
                        Hashtable withBlock = hT;
                        withBlock.Add(App.VALInt(mydt10["ValCD"]), mydt10["ValForm"].ToString());
                    }
                }
                foreach (DataRow mydt8 in trData.Rows)
                {
                    ParentForm.DoProgressBar2(trData.Rows.IndexOf(mydt8), trData.Rows.Count);
                    // Only rows whose module belongs to this ID are converted; rows of other
                    // modules are left as they are.
                    var foundMod = crstmpmods.Select("RecMod=" + App.VALInt(mydt8["RecMod"]));
                    if (foundMod.Length > 0)
                    {
                        // Every such row's TrCode must be in the lookup, because a missing key
                        // returns null and ToString on it throws.
                        var lcform1 = hT[mydt8["TrCode"]].ToString();
                        lncode = App.VALInt(mydt8["TrCode"]);
                        if (App.Left(lcform1, 1) == "N")
                        {
                            if (App.VALInt(mydt8["TrCode"]) == 4001)
                            {
                                // The DLN keeps only its text with hyphens removed, so
                                // "12-345-678" becomes "12345678", and a value that ends up empty
                                // deletes the row.
                                var tmpDLN = mydt8["TrChar"].ToString().Trim();
                                mydt8["TrChar"] = tmpDLN.Replace("-", "");
                                if (mydt8["TrChar"].ToString() == "")
                                {
                                    mydt8.Delete();
                                }
                            }
                            else
                            {
                                // The text moves into TrVal and TrChar is cleared; a value
                                // converting to zero deletes the row.
                                mydt8["TrVal"] = App.ConvertTrCharToTrVal(mydt8["TrChar"]);
                                mydt8["TrChar"] = "";
                                if (App.VALDouble(mydt8["TrVal"]) == 0.0)
                                {
                                    mydt8.Delete();
                                }
                            }
                        }
                        else if (App.Left(lcform1, 1) == "I")
                        {
                            mydt8["TrVal"] = App.ConvertTrCharToTrVal(mydt8["TrChar"]);
                            mydt8["TrChar"] = "";
                            if (App.VALDouble(mydt8["TrVal"]) == 0.0)
                            {
                                mydt8.Delete();
                            }
                        }
                        else if (App.Left(lcform1, 1) == "D")
                        {
                            // The date text is split into the first two characters, the pair from
                            // offset 2 and the last four, joined with slashes and parsed with
                            // DateTime.Parse under the current culture; a parse failure falls back
                            // to DateTime.MinValue and the row is then deleted.
                            var lcValue = App.Left(mydt8["TrChar"].ToString().Trim(), 2) + "/"
                                        + App.TPSSubstring(mydt8["TrChar"].ToString().Trim(), 2, 2) + "/"
                                        + App.Right(mydt8["TrChar"].ToString().Trim(), 4);
                            try
                            {
                                mydt8["TrDate"] = DateTime.Parse(lcValue);
                            }
                            catch
                            {
                                mydt8["TrDate"] = DateTime.MinValue;
                            }
                            mydt8["TrChar"] = "";
                            if (Convert.ToDateTime(mydt8["TrDate"]) == DateTime.MinValue)
                            {
                                mydt8.Delete();
                            }
                        }
                        else
                        {
                            // Text codes are deleted when empty, except the ten listed codes,
                            // which are kept even with no text.
                            if ((lncode != 5052) &&
                                (lncode != 5053) &&
                                (lncode != 5093) &&
                                (lncode != 5094) &&
                                (lncode != 5095) &&
                                (lncode != 5101) &&
                                (lncode != 5110) &&
                                (lncode != 5148) &&
                                (lncode != 5231) &&
                                (lncode != 5232)
                                && mydt8["TrChar"].ToString() == "")
                            {
                                mydt8.Delete();
                            }
                        }
                    }
                }
                // Purges all rows deleted during conversion before the error check and the later
                // sort.
                trData.AcceptChanges();
                {
                    if (crserr.Rows.Count > 0)
                    {
                        // The report copy is a clone named crsError, and ImportRow copies each
                        // error row into it.
                        DataTable newcrserr = crserr.Clone();
                        newcrserr.TableName = "crsError";
                        foreach (DataRow mydt in crserr.Rows)
                        {
                            newcrserr.ImportRow(mydt);
                            string[] s = { mydt["pipecode"].ToString(), mydt["cvalue"].ToString() };
                            // The label and value are passed as search strings so the error can
                            // point at the line of that page in TextFile where they appear.
                            var LineNum = App.LineOfTextOnPage(App.VALInt(mydt["txnpgno"]), TextFile, s);
                            object[] myError = { " Page ",
                                                     App.VALInt(mydt["txnpgno"]), ", ID# ",
                                                     mydt["id_no"].ToString(), ", Type ",
                                                     App.VALInt(mydt["taxtype"]), ", Yr/Mo ",
                                                     App.VALInt(mydt["taxyrmo"]), ", Code ",
                                                     mydt["trancode"], ", Date ", mydt["cdate"].ToString(),
                                                     ", Amount ", App.VALDecimal(mydt["amount"]), ", Label ",
                                                     mydt["pipecode"].ToString(), ", Value ", mydt["cvalue"].ToString() };
                            var s2 = string.Concat(myError);

                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_TranscriptAndValueDateErrors, s2, LineNum, 0,
                                FileNumber + 1, App.VALInt(mydt["txnpgno"]));

                            // Status is refreshed after each error only while the total is under
                            // 10, then once after the loop: 3 errors give 4 updates, and 12 errors
                            // give 1.
                            if (crserr.Rows.Count < 10)
                                ParentForm.UserStatusString =
                                    FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp18Step01650, App.Data.ErrorDataSet);
                        }
                        ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp18Step01650, App.Data.ErrorDataSet);

                        DataSet myDataSet = new DataSet("step01650");
                        myDataSet.Tables.Add(newcrserr);
                        ShowStep1650ErrorReport(myDataSet);
                        // The message box waits for the user before the step is marked as stopped,
                        // and the ASED checks below are then skipped.
                        MessageBox.Show((IWin32Window)this.UC.ParentHandle,
                                         "These errors must be corrected prior to continuing processing.",
                                              "Error?", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        ErrorsDetected = true;
                    }

                    if (!ErrorsDetected)
                    {
                        // One crs1650mods row is made per module of this ID and per modata row
                        // with the same RecMod, with a zero-padded Yr/Mo text such as "2020/03"
                        // and the modata page and ASED.
                        foreach (DataRow mod in module.Rows)
                        {
                            foreach (DataRow trdt in modata.Rows)
                            {
                                if (App.VALInt(mod["RecMod"]) == App.VALInt(trdt["RecMod"]) && mod["IdNo"].ToString().Trim() == lcid)
                                {
                                    object[] s = { App.VALInt(mod["RecMod"]),
                                                     mod["IdNo"].ToString().Trim(),
                                                                     App.VALInt(mod["TaxType"]),
                                                                                     App.VALInt(mod["TaxYear"]),
                                                                                             App.VALInt(mod["TaxMonth"]),
                                                                                                     mod["TaxYear"].ToString() + '/'
                                                                                                                     + ((App.VALInt(mod["TaxMonth"]) < 10) ? "0" + mod["TaxMonth"].ToString() : mod["TaxMonth"].ToString()),
                                                                                                                                     App.VALInt(trdt["Page"]),
                                                                                                                                             Convert.ToDateTime(trdt["Ased"]) };
                                    crs1650mods.Rows.Add(s);
                                }
                            }
                        }

                        // ToTable builds a new table sorted by module and then by descending
                        // transaction number; only the local trData variable switches to it, and
                        // the dataset's trdata table keeps its order.
                        var DVarray = trData.DefaultView;
                        DVarray.Sort = "RecMod ASC, RecTran DESC";
                        var sortByFieldNames = new string[trData.Columns.Count];
                        for (int i = 0; i < sortByFieldNames.Length; i++)
                            sortByFieldNames[i] = trData.Columns[i].ColumnName;
                        trData = DVarray.ToTable(false, sortByFieldNames);
                        foreach (DataRow mydt9 in trData.Rows)
                        {
                            foreach (DataRow mydt10 in module.Rows)
                            {
                                // Collects the code 5039 rows of this ID's modules; within each
                                // module they arrive highest transaction number first.
                                if (App.VALInt(mydt9["RecMod"]) == App.VALInt(mydt10["RecMod"]) && mydt10["IdNo"].ToString().Trim() == lcidno && App.VALInt(mydt9["TrCode"]) == 5039)
                                {
                                    object[] s = { App.VALInt(mydt9["RecMod"]), App.VALInt(mydt9["RecTran"]), App.VALInt(mydt9["TrCode"]), Convert.ToDateTime(mydt9["TrDate"]) };
                                    crs1650txns.Rows.Add(s);
                                }
                            }
                        }
                        // Keeps only the first row of each run of equal RecMod, which after the
                        // sort is the highest transaction number per module; since lnlastmod
                        // starts at 0, a module numbered 0 is never kept.
                        lnlastmod = 0;
                        foreach (DataRow mydt12 in crs1650txns.Rows)
                        {
                            if (App.VALInt(mydt12["RecMod"]) != lnlastmod)
                            {
                                object[] s = {
                        App.VALInt(mydt12["RecMod"]),
                        App.VALInt(mydt12["RecTran"]),
                        App.VALInt(mydt12["TrCode"]),
                        Convert.ToDateTime(mydt12["TrDate"]) };
                                crs1650txns2.Rows.Add(s);
                                lnlastmod = App.VALInt(mydt12["RecMod"]);
                            }
                        }
                        if (crs1650txns2.Rows.Count > 0)
                        {
                            foreach (DataRow mydt13 in crs1650txns2.Rows)
                            {
                                foreach (DataRow mydt14 in tr000000.Rows)
                                {
                                    // Module and transaction numbers are folded into one number,
                                    // so module 3 with transaction 12 gives 3000012; this equals a
                                    // pair match while transaction numbers stay below 1000000.
                                    if ((App.VALInt(mydt13["RecMod"]) * 1000000 + App.VALInt(mydt13["RecTran"])) == (App.VALInt(mydt14["rec_mod"]) * 1000000 + App.VALInt(mydt14["rec_tran"])))
                                    {
                                        // Values go in by column position, with the kept 5039 date
                                        // third, followed by the tr000000 code, date, amount and
                                        // page.
                                        object[] s = {
                            App.VALInt(mydt13["RecMod"]),
                            App.VALInt(mydt13["RecTran"]),
                            Convert.ToDateTime(mydt13["TrDate"]),
                            App.VALInt(mydt14["code"]),
                            Convert.ToDateTime(mydt14["date"]),
                            App.VALDouble(mydt14["amount"]),
                            App.VALInt(mydt14["imageflpg"])
                        };
                                        crs1650txns3.Rows.Add(s);
                                    }
                                }
                            }
                            dv = crs1650mods.DefaultView;
                            // TaxYrMo is text, so the sort compares characters; the zero-padded
                            // month keeps text order equal to date order, with "2020/10" before
                            // "2020/09" when descending.
                            dv.Sort = "IdNo ASC, TaxType ASC, TaxYrMo DESC";
                            sortByFieldNames = new string[crs1650mods.Columns.Count];
                            for (int i = 0; i < sortByFieldNames.Length; i++)
                                sortByFieldNames[i] = crs1650mods.Columns[i].ColumnName;
                            crs1650mods = dv.ToTable(false, sortByFieldNames);
                            var hIdNo = "";
                            var hTxType = 0;
                            var hTxrYrMo = "";
                            var hModPg = 0;
                            var hModASED = DateTime.MinValue;
                            foreach (DataRow mydt16 in crs1650txns3.Rows)
                            {
                                var blnfound = false;
                                // The first crs1650mods row with the same RecMod supplies the
                                // module fields; when a module has several modata rows, the sort
                                // decides which one is used.
                                foreach (DataRow mydt15 in crs1650mods.Rows)
                                {
                                    if (App.VALInt(mydt15["RecMod"]) == App.VALInt(mydt16["RecMod"]))
                                    {
                                        blnfound = true;
                                        hIdNo = mydt15["IdNo"].ToString();
                                        hTxType = App.VALInt(mydt15["TaxType"]);
                                        hTxrYrMo = mydt15["TaxYrMo"].ToString();
                                        hModPg = App.VALInt(mydt15["ModPage"]);
                                        hModASED = Convert.ToDateTime(mydt15["ModAsed"]);
                                        break;
                                    }
                                }
                                // A transaction with no matching module gets blank module fields
                                // and DateTime.MinValue as its module ASED, so it is reported
                                // below unless its own ASED is also DateTime.MinValue.
                                if (!blnfound)
                                {
                                    hIdNo = "";
                                    hTxType = 0;
                                    hTxrYrMo = "";
                                    hModPg = 0;
                                    hModASED = DateTime.MinValue;
                                }
                                object[] s1 = {
                                      hIdNo,
                                      hTxType,
                                      hTxrYrMo,
                                      hModPg,
                                      hModASED,
                                      App.VALInt(mydt16["RecTran"]),
                                      App.VALInt(mydt16["TrCode"]),
                                      Convert.ToDateTime(mydt16["Txndate"]),
                                      mydt16["Amount"].ToString(),
                                      Convert.ToDateTime(mydt16["TxnAsed"]),
                                      App.VALInt(mydt16["TxnPgno"]) };
                                crs1650final.Rows.Add(s1);
                            }
                            DataTable newtab = crs1650final.Clone();
                            foreach (DataRow mydt in crs1650final.Rows)
                            {
                                // Only rows whose module ASED and transaction ASED differ are kept
                                // for the report.
                                if (Convert.ToDateTime(mydt["ModAsed"]) != Convert.ToDateTime(mydt["TxnAsed"]))
                                {
                                    newtab.ImportRow(mydt);
                                }
                            }
                            dv = newtab.DefaultView;
                            // The report rows are ordered by ID, type and ascending Yr/Mo text.
                            dv.Sort = "IdNo ASC, TaxType ASC, TaxYrMo ASC";
                            sortByFieldNames = new string[newtab.Columns.Count];
                            for (int i = 0; i < sortByFieldNames.Length; i++)
                                sortByFieldNames[i] = newtab.Columns[i].ColumnName;
                            newtab = dv.ToTable(false, sortByFieldNames);
                            if (newtab.Rows.Count > 0)
                            {
                                DataTable newAsedErr = newtab.Clone();
                                newAsedErr.TableName = "crsError";
                                foreach (DataRow mydt17 in newtab.Rows)
                                {
                                    newAsedErr.ImportRow(mydt17);
                                    object[] s2 = {
                                        "Tax ID:",
                        mydt17["IdNo"],
                        ", Type:",
                        mydt17["TaxType"],
                        ", Year/Month:",
                        mydt17["TaxYrMo"],
                        ", Page:",
                        mydt17["ModPage"],
                        ", Module ASED:",
                        string.Format("{0:MM/dd/yyyy}",
                        mydt17["ModAsed"]),
                        "  VS.  Code:",
                        mydt17["TrCode"],
                        ", Date:",
                        string.Format("{0:MM/dd/yyyy}", mydt17["Txndate"]), ", Amount:", mydt17["Amount"], ", Page:", mydt17["TxnPgno"], ", Transaction ASED:", string.Format("{0:MM/dd/yyyy}", mydt17["TxnAsed"])
                    };
                                    string s2conc = string.Concat(s2);
                                    // The error points at the line for the module's page in
                                    // TextFile.
                                    var LineNum = App.GetLineOfPage(App.VALInt(mydt17["ModPage"]), TextFile);
                                    FpS.ErrSet(UIErrSp.ErrTag.ErrTag_ASEDComparisonError, s2conc, LineNum, 0, FileNumber + 1, (int)mydt17["ModPage"]);

                                    // As with the format errors, status is refreshed per row only
                                    // for fewer than 10 rows, then once after the loop.
                                    if (newtab.Rows.Count < 10)
                                        ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp19Step01650ASED, App.Data.ErrorDataSet);
                                }
                                ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp19Step01650ASED, App.Data.ErrorDataSet);
                                DataSet myDataSet = new DataSet("step01650ASED");
                                myDataSet.Tables.Add(newAsedErr);
                                ShowStep1650ASEDErrorReport(myDataSet);
                                // The ASED mismatch lets the user choose: Yes keeps the result
                                // "OK", and No marks the step as stopped.
                                var result = MessageBox.Show((IWin32Window)this.UC.ParentHandle,
                                                     "The ASED in the module header is different" +
                                                              " from the ASED associated with the last" +
                                                                   " transaction having ASED information.  " +
                                                                        "These should be researched and corrected" +
                                                                              " if necessary.  Press the YES button to" +
                                                                                    " continue or the NO button to abort.",
                                                                                   "Continue?",
                                                                                          MessageBoxButtons.YesNo,
                                                                                                 MessageBoxIcon.Exclamation);

                                if (result == DialogResult.No) ErrorsDetected = true;
                            }
                        }
                    }
                    // This final refresh runs whether or not errors were found.
                    ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp19Step01650ASED, App.Data.ErrorDataSet);
                    if (ErrorsDetected) return "Stop"; else return "OK";
                }
            }
        }

        /// <summary>
        /// Builds a report from the crsError table with the rpt_01650 layout and its title, and
        /// queues it in App.Reports under the same error group used for the status updates.
        /// </summary>
        public void ShowStep1650ErrorReport(DataSet ds)
        {
            Report rpt = new Report(ParentForm, ds, @"Reports\rpt_01650.rpt", "Additional Transcript Information Format Errors", UIErrSp.ErrGrp.Grp18Step01650);

            App.Reports.Add(rpt);
        }

        /// <summary>
        /// Builds the ASED comparison report from its crsError table and queues it in App.Reports
        /// under the ASED error group.
        /// </summary>
        private void ShowStep1650ASEDErrorReport(DataSet ds)
        {
            Report rpt = new Report(ParentForm, ds, @"Reports\rpt_ased.rpt", "Module and Transaction ASED Comparison", UIErrSp.ErrGrp.Grp19Step01650ASED);

            App.Reports.Add(rpt);
        }

    }
}
