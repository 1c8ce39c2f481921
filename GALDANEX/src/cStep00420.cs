/*
 * Checks the module type of each row in tbltemp1 against the TaxType values read from a database
 * table, and stops processing when any type is unknown. Go first loads the whole TaxType table,
 * then marks with err1 = 200 every tbltemp1 row whose modtype matches none of its values. It then
 * logs each marked row, queues a report and shows a summary message. That message offers only OK,
 * so any unknown type makes Go return "Stop".
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Data.OleDb;



/// <summary>
//  [cStep00420] Check against QUAMERA's set of valid module codes, not table of valid codes IRM.
/// </summary>
namespace GALDANEX
{
    class cStep00420
    {

        private cConfiguration UC;
        private Form1Main ParentForm;
        bool ErrorsDetected = false;
        private int FileNumber = -1;
        DataTable TaxType;
        int lntype = 0;
        public cStep00420(Form1Main parentform, cConfiguration uc)
        {

            UC = uc;
            ParentForm = parentform;

        }

        public string Go(int fileNumber, ref string TextFile, UIErrSp FpS)
        {
            FileNumber = fileNumber;
            //-------------------------------'
            // Description
            // Validate Module Type
            //
            //-------------------------------'



            string[] lines = TextFile.Split('\n');
            DataSet DS = App.Data.LoadTblsDataSet;
            DataTable tblToTrans = DS.Tables["tbltemp1"];

            string strConn = "";
            try
            {
                string pw2 = UC.GetStaticInDataBaseConnString();
                // The password is set on dataAccess before the query runs.
                dataAccess.pw = ParentForm.PW;

                DataSet modtable = dataAccess.getDataSet("SELECT * FROM TaxType", pw2, ref strConn);

                TaxType = modtable.Tables[0];
                TaxType.TableName = "TaxType";
            }
            catch (Exception oops)
            {
                // A load failure is rethrown as a SystemException whose message begins with the
                // connection string and the original message, so the check never runs without the
                // table.
                string msg3 = strConn + "\n" + oops.Message + "\nProgram \"cStep00420\" could not load TaxType DataTable";
                throw new SystemException(msg3);


            }


            foreach (DataRow tblrow in tblToTrans.Rows)
            {
                ParentForm.DoProgressBar2(tblToTrans.Rows.IndexOf(tblrow), tblToTrans.Rows.Count);

                // Both sides go through App.VALInt, so the comparison is numeric, not textual.
                lntype = App.VALInt(tblrow["modtype"].ToString());
                int ltype = 0;
                bool llfnd = false;

                // This is a linear search through the TaxType rows, and the first equal value ends
                // it.
                foreach (DataRow ModRow in TaxType.Rows)
                {
                    ltype = App.VALInt(ModRow["TaxType"]);
                    if (ltype == lntype)
                    {
                        llfnd = true;
                        break;
                    }
                }
                // A type that is found leaves err1 as it was.
                if (!llfnd)
                    tblrow["err1"] = 200;

            }//for

            {
                // Takes the rows with err1 = 200 in page order, including any that held that value
                // before this call.
                DataRow[] rows = tblToTrans.Select("err1=200", "ipage ASC");
                {
                    if (rows.Length > 0)
                    {

                        DataTable crsErrorTable = tblToTrans.Clone();
                        crsErrorTable.TableName = "crsError";
                        StringBuilder sb00420 = new StringBuilder();
                        sb00420.Append(String.Format("Unknow Tax Type(s) found.\n\n"));
                        foreach (DataRow row in rows)
                        {
                            crsErrorTable.ImportRow(row);
                            int lnrecnum = App.VALInt(row["LineNumber"]);
                            // App.HoneOn is asked for a "TAX PERIOD" line, given the recorded line
                            // number minus ten and 4. A result of -1 keeps the recorded number.
                            int lnlinecnt = App.HoneOn(lines, "TAX PERIOD", lnrecnum - 10, 4);
                            if (lnlinecnt != -1)
                                lnrecnum = lnlinecnt;
                            string lcMsg = "Tax code " + row["modtype"].ToString() + " not known.";
                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_InvalidTaxType, lcMsg, lnrecnum, 0, FileNumber + 1, (int)row["ipage"]);
                            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp9Step00420, App.Data.ErrorDataSet);
                            // Each unknown type adds one line to the message shown after the loop.
                            sb00420.Append(String.Format("Page: {0}  Tax ID: {1} Period: {2} {3}\n", row["ipage"], row["id_no"], row["Modper"], lcMsg));

                        }
                        DataSet ds = new DataSet("step00420");

                        ds.Tables.Add(crsErrorTable);
                        ShowStep420ErrorReport(ds);
                        MessageBox.Show(UC.ParentHandle, sb00420.ToString() + "\nPlease contact QUAMERA support for assistance.", "Unknown Tax Type", MessageBoxButtons.OK, MessageBoxIcon.Stop);

                        // This is set whenever any row is unknown, and the user is given no choice
                        // to continue.
                        ErrorsDetected = true;

                    }
                    ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp9Step00420, App.Data.ErrorDataSet);

                    if (ErrorsDetected)
                        return "Stop";
                    return "OK";
                }

            }

        }

        void ShowStep420ErrorReport(DataSet ds)
        {
            App.Reports.Add(new Report(ParentForm, ds, "Reports\\rpt_00420.rpt", "Tax Type Invalid", UIErrSp.ErrGrp.Grp9Step00420));

            return;
        }



    }
}
