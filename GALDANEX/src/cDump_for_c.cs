/*
 * Converts the TPS source tables into flat dump tables, turns each into one text block, passes the
 * blocks to the main form, and packs them into a dated .pdmi zip archive in the result folder. Go
 * does all the work in one fixed sequence. It resets the dump dataset, then copies rows table by
 * table with per-column formatting. It rewrites trdata's TrChar values using format codes read
 * from the valcodes database table, and expands each modata row into coded value rows. Finally it
 * renders each table with App.GetOutputFileString and writes the results. The scratch fields are
 * shared by the loops and are overwritten for every row.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.IO;
using TPSPlugInLib;
using ComponentAce.Compression.ZipForge;

namespace GALDANEX
{
    /// <summary>
    /// Holds the form and configuration references that Go reads from and writes back to; a new
    /// instance needs nothing beyond the constructor before Go is called.
    /// </summary>
    class cDump_for_c
    {
        /// <summary>
        /// Supplies the static connection string, the result folder and the parent window handle
        /// used by Go.
        /// </summary>
        public cConfiguration UC;
        /// <summary>
        /// Receives the rendered strings and file name, and supplies the password, the output
        /// checkbox, SelectedCompany and lcid.
        /// </summary>
        Form1Main ParentForm;
        /// <summary>
        /// Set only when building the .pdmi archive fails, and it decides whether Go returns
        /// "Stop"; Go never resets it, so it stays true for the life of the instance once set.
        /// </summary>
        bool ErrorsDetected = false;
        /// <summary>
        /// This and the fields below are scratch values reused by the loops in Go (i is the
        /// freeze-code loop counter), so each row's values replace the previous row's.
        /// </summary>
        int lncode;
        int lntmp;
        int lnlen;
        int lndec;
        int lnrecmod;
        int lndash = 0;
        int i = 0;
        string lcformat = "";
        string lcfreeze = "";

        /// <summary>
        /// Only stores the two references; no data is touched until Go runs.
        /// </summary>
        public cDump_for_c(Form1Main parentform, cConfiguration uc)
        {
            this.UC = uc;
            this.ParentForm = parentform;
        }

        /// <summary>
        /// Returns "OK" when the output checkbox is unchecked or the archive is written, and "Stop"
        /// when writing the archive failed; it throws SystemException if valcodes cannot be loaded.
        /// </summary>
        public string Go()
        {

            // Runs before the table lookups below, since every dump table is fetched by name from
            // App.Data.DumpDataSet right after this call.
            App.InitDumpDataSet();

            //setup reference to common tables in development dataset
            DataTable crstr = App.Data.DumpDataSet.Tables["crsdumptr000000"];
            // These dump tables are filled with positional Rows.Add calls, so the value order in
            // each Add must match the table's column order.
            DataTable crsmodule = App.Data.DumpDataSet.Tables["crsdumpmodule"];
            DataTable crstrdata = App.Data.DumpDataSet.Tables["crsdumptrdata"];
            DataTable crsmodata = App.Data.DumpDataSet.Tables["crsModVal"];
            DataTable crsTinVal = App.Data.DumpDataSet.Tables["crsTinVal"];
            DataTable crsabstract = App.Data.DumpDataSet.Tables["crsTdAbstract"];
            DataTable crskcreddet = App.Data.DumpDataSet.Tables["crsTdCredred"];
            DataTable crstdmfstat = App.Data.DumpDataSet.Tables["crstdmfstat"];

            //setup reference to common tables in TPS dataset from stagedone program
            DataTable tblTR = App.Data.TPSDataSet.Tables["tr000000"];
            // Source tables read from App.Data.TPSDataSet; the trdata table is also edited in
            // place further down.
            DataTable tblModule = App.Data.TPSDataSet.Tables["module"];
            DataTable tblTrData = App.Data.TPSDataSet.Tables["trdata"];
            DataTable tblModata = App.Data.TPSDataSet.Tables["modata"];
            DataTable tbltinval = App.Data.TPSDataSet.Tables["tinval"];
            DataTable tabledabstractTPS = App.Data.TPSDataSet.Tables["tdabstract"];
            DataTable tabledcredredTPS = App.Data.TPSDataSet.Tables["tdcredred"];
            DataTable tdmfstatTPS = App.Data.TPSDataSet.Tables["tdmfstat"];

            // Removes leftover .fmt files by relative path, so they are looked up in the process's
            // current directory; none of these files is written again by this method.
            if (File.Exists("tinval.fmt"))
                File.Delete("tinval.fmt");
            if (File.Exists("tr000000.fmt"))
                File.Delete("tr000000.fmt");
            if (File.Exists("modval.fmt"))
                File.Delete("modval.fmt");
            if (File.Exists("tranval.fmt"))
                File.Delete("tranval.fmt");
            if (File.Exists("module.fmt"))
                File.Delete("module.fmt");
            if (File.Exists("abstract.fmt"))
                File.Delete("abstract.fmt");
            if (File.Exists("liability.fmt"))
                File.Delete("liability.fmt");
            if (File.Exists("mfstat.fmt"))
                File.Delete("mfstat.fmt");
            if (File.Exists("notice.fmt"))
                File.Delete("notice.fmt");
            if (File.Exists("ret11abstr.fmt"))
                File.Delete("ret11abstr.fmt");
            if (File.Exists("statered.fmt"))
                File.Delete("statered.fmt");
            if (File.Exists("status.fmt"))
                File.Delete("status.fmt");

            //Transactions
            foreach (DataRow dr in tblTR.Rows)
            {
                // Thirty positional values, numbered in the trailing comments; column 28 is filled
                // with a fixed "F" passed through App.DQ rather than a source column.
                DataRowCollection rowsCol = crstr.Rows;
                rowsCol.Add(
                    dr["rec_tran"].ToString(),//1
                    dr["rec_mod"].ToString(),//2  
                    App.TF(dr["rec_source"]),//3
                    dr["code"].ToString(),//4  
                    App.DT1(dr["date"]),//5
                    string.Format("{0:0.00}", dr["amount"]),//6
                    App.TF(dr["use_incl"]),//7  
                    App.DT1(dr["use_adjdat"]),//8
                    App.DT1(dr["use_blkdat"]),//9
                    dr["x_cancel"].ToString(),//10  
                    dr["id_num"].ToString(),//11  
                    dr["tran_type"].ToString(),//12 
                    dr["x_recmod"].ToString(),//13  
                    dr["x_rectran"].ToString(),//14 
                    App.DQ(dr["comment"]),//15 
                    dr["excl_code"].ToString(),//16 
                    dr["carryback"].ToString(),//17 
                    dr["cb_year"].ToString(),//18 
                    dr["susp_code"].ToString(),//19 
                    App.DT1(dr["date_1"]),//20
                    App.DQ(dr["xr_taxid"]),//21 
                    dr["xr_year"].ToString(),//22 
                    dr["xr_mo"].ToString(),//23 
                    dr["xr_typeno"].ToString(),//24 
                    App.DT1(dr["statexpdt"]),//25
                    App.DQ(dr["statover"]),//26 
                    App.DQ(dr["statunder"]),//27 
                    App.DQ("F"),//earned_imp 28 
                    dr["datasrce"].ToString(),//29
                    App.DQ(dr["xr_moddesc"])); //30 
            }

            //Modules
            foreach (DataRow dr in tblModule.Rows)
            {
                // The constant "1" fills a fixed column, and a CopyNo of exactly "002" maps to
                // "1002" while any other value, including empty, maps to "1001".
                DataRowCollection rowsCol = crsmodule.Rows;
                rowsCol.Add(
                                        dr["RecMod"].ToString(),
               App.DQ(dr["IdNo"].ToString()),
               dr["TaxType"].ToString(),
               dr["TaxYear"].ToString(),
               dr["TaxMonth"].ToString(),
               dr["ModStatus"].ToString(),
               App.TF(dr["GattNon"]),
               App.DT1(dr["GattDate"]),
               string.Format("{0:0.00}", dr["GattAmt"]),
               App.TF(dr["HotInt"]),
               App.DT1(dr["HotDate"]),
               string.Format("{0:0.00}", dr["HotAmt"]),
               App.DT1(dr["ReturnDue"]),
               App.DT1(dr["RetFiled"]),
               App.DT1(dr["DnetOver"]),
               App.DT1(dr["DnetUnder"]),
               App.DT1(dr["DnetSusp"]),
               App.TF(dr["ViewSel"]),
               dr["ViewStatCd"].ToString(),
               dr["MstrClno"].ToString(),
               dr["ModStat2"].ToString(),
               App.DT1(dr["DnetOver2"]),
               App.DT1(dr["DnetUnder2"]),
               App.DT1(dr["DnetSusp2"]),
               "1",
               dr["CopyNo"].ToString() == "002" ? "1002" : "1001",
               App.DT1(dr["Otherdate"]),
                dr["DataSrce"].ToString(),
               App.DQ(dr["ModDesc"].ToString())
                 );
            }

            //Tran Data
            //TR Char formatting
            foreach (DataRow dr in tblTrData.Rows)
            {
                // For codes 5005 and 5319 every '#' in TrChar becomes 'F', e.g. "#1#" becomes
                // "F1F"; the (int) unboxing cast requires TrCode to be stored as int, and any
                // other stored type throws InvalidCastException.
                if ((int)dr["TrCode"] == 5005 || (int)dr["TrCode"] == 5319)
                {
                    string origVal = dr["TrChar"].ToString();
                    origVal = origVal.Replace("#", "F");
                    dr["TrChar"] = origVal;
                }
            }
            // Commits the edits so the trdata rows are marked Unchanged; the loops below read the
            // current values in either case.
            tblTrData.AcceptChanges();

            //Get Transcode info  

            DataTable detailDS = new DataTable();
            // Passed by ref so getDataSet can report its own error text, which is then folded into
            // the thrown message.
            string detailError = "";
            try
            {
                string FMT_DBConnString = UC.GetStaticInDataBaseConnString();     //Call plug-in procedure to retrieve the static connection string
                // The password is set on the shared dataAccess before the query runs.
                dataAccess.pw = ParentForm.PW;
                // Loads format rows for value codes 4000 through 5999 plus code 6274; each one may
                // reformat the matching trdata rows below.
                string sqlx = "SELECT * FROM valcodes where (ValCD >= 4000 AND ValCD <= 5999) OR ValCD = 6274";
                DataSet ds2 = dataAccess.getDataSet(sqlx, FMT_DBConnString, ref detailError);
                detailDS = ds2.Tables[0];
                detailDS.TableName = "valcodes";
            }
            catch (Exception e)
            {
                // Any failure, including a result with no tables so that Tables[0] throws, aborts
                // Go with the combined text; no dump output or archive is produced in that case.
                string setErr = detailError + "\n" + e.Message + "\nProgram \"cDump_for_c\" could not load valcodes DataTable";
                throw new SystemException(setErr);
            }



            foreach (DataRow dr in detailDS.Rows)
            {

                lncode = App.VALInt(dr["ValCD"]);
                lcformat = dr["ValForm"].ToString();
                // The filter is built by concatenating the code, and the match count only decides
                // whether any rewriting is attempted.
                DataRow[] rows = tblTrData.Select("TrCode=" + lncode);
                lntmp = rows.Length;

                if (lntmp != 0)
                {
                    //char N
                    if (App.Left(lcformat, 1) == "N")
                    {
                        // Code 4001 is excluded, so its TrChar keeps its stored text; for other N
                        // codes the matching rows get TrVal with two decimals, e.g. 12.5 becomes
                        // "12.50".
                        if (lncode != 4001)
                        {
                            lnlen = App.VALInt(App.TPSSubstring(lcformat, 1, 2));
                            lndec = App.VALInt(App.TPSSubstring(lcformat, lcformat.IndexOf(".") + 1));

                            // Every trdata row is scanned once per matching value code, so the
                            // work grows with codes times rows.
                            foreach (DataRow dr2 in tblTrData.Rows)
                            {
                                if (App.VALInt(dr2["TrCode"]) == lncode)
                                    dr2["trchar"] = string.Format("{0:0.00}", dr2["TrVal"]);
                            }

                        }
                    }

                    //Char I   
                    else if (App.Left(lcformat, 1) == "I")
                    {
                        foreach (DataRow dr2 in tblTrData.Rows)
                        {
                            if (App.VALInt(dr2["TrCode"]) == lncode)
                                dr2["trchar"] = dr2["TrVal"].ToString().Trim();
                        }
                    }

                    //Char D
                    else if (App.Left(lcformat, 1) == "D")
                    {
                        // D format stores TrDate as eight digits in year, month, day order.
                        foreach (DataRow dr2 in tblTrData.Rows)
                        {
                            if (App.VALInt(dr2["TrCode"]) == lncode)
                            {
                                dr2["trchar"] = string.Format("{0:yyyyMMdd}", dr2["TrDate"]);
                            }
                        }
                    }
                    //end Char D

                } //end if
            }
            // Must run after the formatting loops so the rewritten TrChar values are copied;
            // spaces in the quoted text become '^'.
            foreach (DataRow dr in tblTrData.Rows)
            {
                DataRowCollection rowsCol = crstrdata.Rows;
                rowsCol.Add(
                App.VALInt(dr["RecMod"]),
                App.VALInt(dr["RecTran"]),
                App.VALInt(dr["TrCode"]),
                App.DQ(dr["TrChar"]).Replace(" ", "^")
               );
            } //end trdata

            //Modata
            foreach (DataRow dr in tblModata.Rows)
            {
                // Each modata row becomes several code/value rows keyed by RecMod, using codes
                // 4020 to 4036; most are added only when the source value is present or non-zero.
                lnrecmod = App.VALInt(dr["RecMod"]);

                // The page row is added only when Page is non-zero.
                if (App.VALInt(dr["Page"]) != 0)
                {
                    DataRowCollection rowsCol = crsmodata.Rows;
                    rowsCol.Add(lnrecmod, 4020, App.DQ(App.VALInt(dr["page"])));
                }
                // The freeze code is split at its first dash. Characters before the dash go out
                // one row each as code 4022 (trimmed), and characters after it as code 4023 (not
                // trimmed). With no dash, every character goes out as 4022. For "AB-C", lndash is
                // 2 and lnlen is 4, so positions 0 and 1 give 4022 rows and position 3 gives a
                // 4023 row.
                lcfreeze = dr["FrzCd"].ToString().Trim();
                lndash = lcfreeze.IndexOf("-");
                lnlen = lcfreeze.Length;


                // A leading dash (lndash 0) fails both this test and the no-dash test, so only the
                // characters after it are emitted; an empty code emits nothing.
                if (lndash > 0)
                {
                    for (i = 0; i < lndash; i++)
                    {
                        DataRowCollection rowsCol = crsmodata.Rows;
                        rowsCol.Add(lnrecmod, 4022, App.DQ(App.TPSSubstring(lcfreeze, i, 1).Trim()));
                    }

                }
                else if (lndash == -1 && lnlen > 0)
                {
                    for (i = 0; i < lnlen; i++)
                    {
                        DataRowCollection rowsCol = crsmodata.Rows;
                        rowsCol.Add(lnrecmod, 4022, App.DQ(App.TPSSubstring(lcfreeze, i, 1).Trim()));
                    }
                }

                // Skipped when there is no dash, because lndash is -1.
                if (lndash > -1)
                {
                    for (i = lndash + 1; i < lnlen; i++)
                    {
                        DataRowCollection rowsCol = crsmodata.Rows;
                        rowsCol.Add(lnrecmod, 4023, App.DQ(App.TPSSubstring(lcfreeze, i, 1)));
                    }
                }


                // Added only when the numeric left portion is non-zero; a numeric Histdo is padded
                // to two digits, e.g. 5 becomes "05".
                if (App.getNumericPortionLeft(dr["Histdo"].ToString()) != 0)
                {
                    DataRowCollection rowsCol = crsmodata.Rows;
                    rowsCol.Add(lnrecmod, 4024, App.DQ(string.Format("{0:00}", dr["Histdo"])));
                }


                DataRowCollection rowsCol1 = crsmodata.Rows;
                // The module balance row is added for every modata row, even when the balance is
                // zero, unlike the other value codes.
                rowsCol1.Add(lnrecmod, 4025, App.DQ(string.Format("{0:0.00}", dr["ModBal"])));


                // Empty ccorp text is skipped; the quoted value is trimmed after App.DQ.
                if (dr["ccorp"].ToString() != "")
                {
                    DataRowCollection rowsCol = crsmodata.Rows;
                    rowsCol.Add(lnrecmod, 4026, App.DQ(dr["ccorp"]).Trim());
                }

                // A DT1 result of "0" is treated as no date, and the same test gates each date
                // code below.
                if (App.DT1(dr["HotDt"]) != "0")
                {
                    DataRowCollection rowsCol = crsmodata.Rows;
                    rowsCol.Add(lnrecmod, 4027, App.DQ(App.DT1(dr["HotDt"])));
                }

                // Added only when the numeric left portion of GattCd is non-zero.
                if (App.getNumericPortionLeft(dr["GattCd"].ToString()) != 0)
                {
                    DataRowCollection rowsCol = crsmodata.Rows;
                    rowsCol.Add(lnrecmod, 4028, App.DQ(dr["GattCd"]).Trim());
                }


                // Zero accrued interest is skipped; other amounts use two decimals.
                if (App.VALDouble(dr["Accint"]) != 0)
                {
                    DataRowCollection rowsCol = crsmodata.Rows;
                    rowsCol.Add(lnrecmod, 4029, App.DQ(string.Format("{0:0.00}", dr["Accint"])));
                }

                if (App.DT1(dr["AccintDt"]) != "0")
                {
                    DataRowCollection rowsCol = crsmodata.Rows;
                    rowsCol.Add(lnrecmod, 4030, App.DQ(App.DT1(dr["AccintDt"])));
                }

                // Code 4033 is added before 4031 and 4032, so rows reach the table in this Add
                // order rather than in code order.
                if (App.DT1(dr["Csed"]) != "0")
                {
                    DataRowCollection rowsCol = crsmodata.Rows;
                    rowsCol.Add(lnrecmod, 4033, App.DQ(App.DT1(dr["Csed"])));
                }

                if (App.VALDouble(dr["Accpen"]) != 0)
                {
                    DataRowCollection rowsCol = crsmodata.Rows;
                    rowsCol.Add(lnrecmod, 4031, App.DQ(string.Format("{0:0.00}", dr["Accpen"])));
                }

                if (App.DT1(dr["AccpenDt"]) != "0")
                {
                    DataRowCollection rowsCol = crsmodata.Rows;
                    rowsCol.Add(lnrecmod, 4032, App.DQ(App.DT1(dr["AccpenDt"])));
                }

                if (App.DT1(dr["Rsed"]) != "0")
                {
                    DataRowCollection rowsCol = crsmodata.Rows;
                    rowsCol.Add(lnrecmod, 4034, App.DQ(App.DT1(dr["Rsed"])));
                }

                //Ased
                if (App.DT1(dr["Ased"]) != "0")
                {
                    DataRowCollection rowsCol = crsmodata.Rows;
                    rowsCol.Add(lnrecmod, 4035, App.DQ(App.DT1(dr["Ased"])));
                }

                //FirstDate
                if (App.DT1(dr["FirstDate"]) != "0")
                {
                    DataRowCollection rowsCol = crsmodata.Rows;
                    rowsCol.Add(lnrecmod, 4036, App.DQ(App.DT1(dr["FirstDate"])));
                }

                // Spaces in the image file name become '^', matching the treatment of TrChar and
                // StatOther.
                if (dr["ImageFlNam"].ToString() != "")
                {
                    DataRowCollection rowsCol = crsmodata.Rows;
                    rowsCol.Add(lnrecmod, 4021, App.DQ(dr["ImageFlNam"]).Replace(" ", "^").Trim());
                }

            } //end of modata for



            //tinval
            foreach (DataRow dr in tbltinval.Rows)
            {
                // Straight copy of tinval, with the TIN and value passed through App.DQ.
                DataRowCollection rowsCol = crsTinVal.Rows;
                rowsCol.Add(
                 dr["iRecNo"].ToString(),
                 App.DQ(dr["cTin"]),
                 dr["iCode"].ToString(),
                 App.DQ(dr["cValue"]),
                 dr["iPer"].ToString());
            }

            // Abstract rows with amounts formatted to two decimals.
            foreach (DataRow dr in tabledabstractTPS.Rows)
            {
                DataRowCollection rowsCol = crsabstract.Rows;
                rowsCol.Add(dr["ModNo"].ToString(),
                            dr["RecTran"].ToString(),
                            App.DQ(dr["AbstNum"]),
                            string.Format("{0:0.00}", dr["AbstAmt"]),
                            dr["Cntr"].ToString()
                            );
            }

            // Credit rows copied in the same positional style, with state and code values passed
            // through App.DQ.
            foreach (DataRow dr in tabledcredredTPS.Rows)
            {
                DataRowCollection rowsCol = crskcreddet.Rows;
                rowsCol.Add(dr["ModNo"].ToString(),
                            dr["RecTran"].ToString(),
                            App.DQ(dr["StateCd"]),
                            string.Format("{0:0.00}", dr["CrAmt"]),
                            App.DQ(dr["PrsecCd"]),
                            dr["Cntr"].ToString()
                   );
            }

            // Status rows, with spaces in StatOther replaced by '^' after quoting.
            foreach (DataRow dr in tdmfstatTPS.Rows)
            {
                DataRowCollection rowsCol = crstdmfstat.Rows;
                rowsCol.Add(dr["ModNo"].ToString(),
                  dr["StatCd"].ToString(),
                  dr["StatCyc"].ToString(),
                  App.DT1(dr["StatDt"]),
                  string.Format("{0:0.00}", dr["StatAmt"]),
                  App.DQ(dr["StatInd"]),
                  dr["StatAelCd"].ToString(),
                  App.DQ(dr["StatAoCd"]),
                  App.DT1(dr["StateXtDt"]),
                  dr["Cntr"].ToString(),
                  App.DQ(dr["StatOther"]).Replace(" ", "^")
                  );
            }

            // calling function to pick up structured output
            string str000000 = App.GetOutputFileString(crstr);
            // Each dump table becomes one text block; these same strings feed ParentForm, the
            // optional .ftm files and the archive entries.
            string smodule = App.GetOutputFileString(crsmodule);
            string strdata = App.GetOutputFileString(crstrdata);
            string smodata = App.GetOutputFileString(crsmodata);
            string stinval = App.GetOutputFileString(crsTinVal);
            string stdabstract = App.GetOutputFileString(crsabstract);
            string stdcredred = App.GetOutputFileString(crskcreddet);
            string stdmfstat = App.GetOutputFileString(crstdmfstat);

            //pass to main program
            string sliability = "";
            // These four blocks stay empty here, so they are written as empty files and empty
            // archive entries.
            string snotice = "";
            string sret11abstr = "";
            string sstatus = "";
            // ParentForm receives the strings and file name before the checkbox test, so it gets
            // the data even when no file is written.
            TPSData TPSDataStrings = new TPSData();
            TPSDataStrings.str000000 = str000000;
            TPSDataStrings.smodule = smodule;
            TPSDataStrings.strdata = strdata;
            TPSDataStrings.smodata = smodata;
            TPSDataStrings.stinval = stinval;
            TPSDataStrings.stdabstract = stdabstract;
            TPSDataStrings.stdcredred = stdcredred;
            TPSDataStrings.stdmfstat = stdmfstat;
            TPSDataStrings.sliability = sliability;
            TPSDataStrings.snotice = snotice;
            TPSDataStrings.sret11abstr = sret11abstr;
            TPSDataStrings.sstatus = sstatus;
            ParentForm.TPSDataStrings = TPSDataStrings;
            ParentForm.FileName = ParentForm.SelectedCompany;

            // With the checkbox unchecked, Go returns "OK" at this point, writing neither .ftm
            // files nor the archive and showing no message.
            if (!ParentForm.chkOutputFtm.Checked)
                return "OK";


            // The flag match ignores case; if the flag is given more than once, the block below
            // runs once per occurrence.
            string[] ss = Environment.GetCommandLineArgs();
            for (int n = 0; n < ss.Length; n++)
            {
                if (ss[n].ToUpper() == "/OUTPUTFTM")
                {
                    // just a quick interface for testing - output the ftm files in the result folder
                    try
                    {
                        // Existing files in OUTPUTFTM are deleted first, but Directory.GetFiles
                        // lists only files, so subfolders such as the lcid folder survive.
                        string fpath = UC.GetResultFolder() + "\\OUTPUTFTM";
                        if (!Directory.Exists(fpath))
                            Directory.CreateDirectory(fpath);
                        else
                        {
                            string[] files3 = Directory.GetFiles(fpath);
                            // Delete all files from the Directory
                            foreach (string file3 in files3)
                            {
                                File.Delete(file3);
                            }
                        }

                        File.WriteAllText(fpath + "\\tr000000.ftm", str000000);
                        File.WriteAllText(fpath + "\\module.ftm", smodule);
                        File.WriteAllText(fpath + "\\tranval.ftm", strdata);
                        File.WriteAllText(fpath + "\\modval.ftm", smodata);
                        File.WriteAllText(fpath + "\\tinval.ftm", stinval);
                        File.WriteAllText(fpath + "\\abstract.ftm", stdabstract);
                        File.WriteAllText(fpath + "\\statered.ftm", stdcredred);
                        File.WriteAllText(fpath + "\\mfstat.ftm", stdmfstat);
                        File.WriteAllText(fpath + "\\liability.ftm", sliability);
                        File.WriteAllText(fpath + "\\notice.ftm", snotice);
                        File.WriteAllText(fpath + "\\ret11abstr.ftm", sret11abstr);
                        File.WriteAllText(fpath + "\\status.ftm", sstatus);

                        // The same twelve files are written again into a subfolder named after
                        // ParentForm.lcid, after clearing that subfolder's files.
                        fpath = UC.GetResultFolder() + "\\OUTPUTFTM\\" + ParentForm.lcid;
                        if (!Directory.Exists(fpath))
                            Directory.CreateDirectory(fpath);
                        else
                        {
                            string[] files3 = Directory.GetFiles(fpath);
                            // Delete all files from the Directory
                            foreach (string file3 in files3)
                            {
                                File.Delete(file3);
                            }
                        }
                        File.WriteAllText(fpath + "\\tr000000.ftm", str000000);
                        File.WriteAllText(fpath + "\\module.ftm", smodule);
                        File.WriteAllText(fpath + "\\tranval.ftm", strdata);
                        File.WriteAllText(fpath + "\\modval.ftm", smodata);
                        File.WriteAllText(fpath + "\\tinval.ftm", stinval);
                        File.WriteAllText(fpath + "\\abstract.ftm", stdabstract);
                        File.WriteAllText(fpath + "\\statered.ftm", stdcredred);
                        File.WriteAllText(fpath + "\\mfstat.ftm", stdmfstat);
                        File.WriteAllText(fpath + "\\liability.ftm", sliability);
                        File.WriteAllText(fpath + "\\notice.ftm", snotice);
                        File.WriteAllText(fpath + "\\ret11abstr.ftm", sret11abstr);
                        File.WriteAllText(fpath + "\\status.ftm", sstatus);
                    }
                    catch (Exception eee)
                    {
                        // A failure here only shows a message; processing continues to the
                        // archive.
                        MessageBox.Show("Program was started with command line '/OUTPUTFMT' option.  FTM files could not be written!    " + eee.Message);
                    }
                }
            }

            // Writing the processing file.
            string LogFileError = "";
            string pdmiFile = "";
            string stage = "created";
            try
            {
                // The name is result folder, company and today's local date as yyyyMMdd, so a
                // second run on the same day deletes and replaces the file and reports it as
                // "updated".
                pdmiFile = UC.GetResultFolder() + "\\" + ParentForm.SelectedCompany + "_" + string.Format("{0:yyyyMMdd}", DateTime.Now) + ".pdmi";
                if (File.Exists(pdmiFile))
                {
                    File.Delete(pdmiFile);
                    stage = "updated";
                }

                //create and add files to the zip
                ZipForge zipFile = QUAMERAZip.CreateNewZipObjectGALDANEX(ParentForm.PW);
                zipFile.BaseDir = UC.GetResultFolder();
                zipFile.FileName = pdmiFile;
                zipFile.OpenArchive(FileMode.Create, FileAccess.ReadWrite, FileShare.None);

                //Important: Add files to zipfile
                zipFile.AddFromString("tr000000.ftm", str000000);
                zipFile.AddFromString("module.ftm", smodule);
                zipFile.AddFromString("tranval.ftm", strdata);
                zipFile.AddFromString("modval.ftm", smodata);
                zipFile.AddFromString("tinval.ftm", stinval);
                zipFile.AddFromString("abstract.ftm", stdabstract);
                zipFile.AddFromString("statered.ftm", stdcredred);
                zipFile.AddFromString("mfstat.ftm", stdmfstat);
                zipFile.AddFromString("liability.ftm", sliability);
                zipFile.AddFromString("notice.ftm", snotice);
                zipFile.AddFromString("ret11abstr.ftm", sret11abstr);
                zipFile.AddFromString("status.ftm", sstatus);

                // The archive is closed before disposal; an exception earlier in the block skips
                // both calls.
                zipFile.CloseArchive();
                zipFile.Dispose();
            }

            catch (Exception ex)
            {
                // Any failure while building the archive is turned into message text rather than
                // rethrown.
                LogFileError = "Unexpected error occured while creating file \"" + pdmiFile + "\".\n\n" + ex.Message;
            }

            // The error path marks ErrorsDetected; the success path names the file and says
            // whether it was created or updated.
            if (LogFileError != "")
            {
                MessageBox.Show(UC.ParentHandle, LogFileError, "DMITPC Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ErrorsDetected = true;
            }
            else
            {
                //MessageBox
                MessageBox.Show(UC.ParentHandle, "The processing file \"" + Path.GetFileName(pdmiFile) + "\" has been " + stage + " in the " + UC.GetResultFolder() + " files directory.\n\nThis file can be imported into the InterestNet system via the Import From Master File function.", "Processing Completed", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } //end if

            // "Stop" is returned only after an archive failure on this instance; otherwise "OK".
            if (ErrorsDetected == true)
                return "Stop";
            else
                return "OK";
        }

    }
}
