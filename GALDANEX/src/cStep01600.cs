/*
 * Fills the shared trdata table with transaction rows drawn from three sources. A tmppipe row
 * whose pipecode equals an sLabel in the pipecodes table becomes a row carrying that entry's
 * ValCD. The three XREF labels get fixed codes instead. Each tbltrinfo row adds a cycle row, a DLN
 * row and sometimes a code row. cStep01650 then checks and converts these rows.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GALDANEX
{
    internal class cStep01600
    {
        int FileNumber = -1;
        cConfiguration UC;
        Form1Main ParentForm;
        bool ErrorsDetected;
        /// <summary>
        /// These hold the current tbltrinfo row's values during the last loop of Go and are
        /// overwritten on each pass, so nothing carries from one row to the next.
        /// </summary>
        string lccode = "";
        string lccycle = "";
        string lcdln = "";
        int lnrecmod;
        int lnrectran;
        public cStep01600(Form1Main parentform, cConfiguration uc)
        {
            this.UC = uc;
            this.ParentForm = parentform;
        }

        /// <summary>
        /// Appends to trdata without clearing it, so running it twice for one file adds every row
        /// twice.
        /// </summary>
        public string Go(int fileNumber, ref string TextFile, UIErrSp FpS, string lcid)
        {
            this.FileNumber = fileNumber;
            DataTable myDataTable;
            string tMsg = "";
            string sqlString, lcMsg;
            try
            {
                tMsg = "";
                sqlString = UC.GetInternalDataBaseConnString();
                dataAccess.pw = ParentForm.PW;
                // The pipecodes list comes from the internal database, sorted by ValCD; tMsg is
                // passed by reference so any message it receives is kept for the error text below.
                myDataTable = dataAccess.getDataSet("SELECT * FROM pipecodes order by ValCD",
                                                        sqlString, ref tMsg).Tables[0];
            }
            catch (Exception ex)
            {
                // Any failure in the connection lookup, query or table access is rethrown as a
                // SystemException that combines tMsg, the original message and a fixed note.
                lcMsg = tMsg + "\n" + ex.Message + "\n" + "Program \"LoadTbls\" could not load Pipecodes DataTable";
                throw new SystemException(lcMsg);
            }
            DataTable myTempPipeTable = App.Data.LoadTblsDataSet.Tables["tmppipe"];
            DataTable trData = App.Data.TPSDataSet.Tables["trdata"];
            DataTable tbltrinfo = App.Data.LoadTblsDataSet.Tables["tbltrinfo"];
            int cnt1, cnt2;
            foreach (DataRow RowPipe in myTempPipeTable.Rows)
            {
                this.ParentForm.DoProgressBar2(myTempPipeTable.Rows.IndexOf(RowPipe), myTempPipeTable.Rows.Count);
                // Every tmppipe row is checked against every pipecodes row, so a label listed
                // twice in pipecodes adds two trdata rows, and a label not listed adds none.
                foreach (DataRow RowdtPipe in myDataTable.Rows)
                {
                    if (RowPipe["pipecode"].ToString() == RowdtPipe["sLabel"].ToString())
                    {
                        cnt1 = App.VALInt(RowPipe["tempmod"]);
                        cnt2 = App.VALInt(RowPipe["temptran"]);
                        // Values go in by column position: module, transaction, the matched ValCD,
                        // the trimmed cvalue, 0.0 and DateTime.MinValue.
                        object[] v = { App.VALInt(RowPipe["tempmod"]),
                                        App.VALInt(RowPipe["temptran"]),
                                             App.VALInt(RowdtPipe["ValCD"]),
                                                 RowPipe["cvalue"].ToString().Trim(), 0.0,
                                                 DateTime.MinValue };
                        trData.Rows.Add(v);
                    }
                }
            }
            // Add XREF ruls
            foreach (DataRow RowPipe in myTempPipeTable.Rows)
            {
                int tmpCode = 0;
                // Only the three exact XREF labels set a code; any other label leaves tmpCode at 0
                // and the row is skipped by the test below.
                switch (RowPipe["pipecode"].ToString())
                {
                    case "XREF TIN":
                        tmpCode = 5169;
                        break;
                    case "XREF TYPE":
                        tmpCode = 5170;
                        break;
                    case "XREF TAX PERIOD":
                        tmpCode = 5171;
                        break;
                    default:
                        break;
                }

                if (tmpCode > 0)
                {
                    object[] v = { App.VALInt(RowPipe["tempmod"]),
                                        App.VALInt(RowPipe["Temptran"]),
                                             tmpCode,
                                                 RowPipe["cvalue"].ToString().Trim(), 0.0,
                                                 DateTime.MinValue};
                    trData.Rows.Add(v);
                }
            }

            foreach (DataRow tbltrinfoRow in tbltrinfo.Rows)
            {
                lccode = tbltrinfoRow["ccode"].ToString();
                lnrecmod = App.VALInt(tbltrinfoRow["tempmod"]);
                lnrectran = App.VALInt(tbltrinfoRow["temptran"]);
                lccycle = tbltrinfoRow["ccycle"].ToString();
                lcdln = tbltrinfoRow["dln"].ToString();
                {
                    // Every tbltrinfo row yields a code 4000 row with the trimmed cycle and a code
                    // 4001 row with the trimmed DLN, even when those values are empty.
                    object[] v = { lnrecmod,
                                        lnrectran, 4000,
                                                 lccycle.Trim(), 0.0,
                                                 DateTime.MinValue};
                    trData.Rows.Add(v);
                }
                {
                    object[] v = { lnrecmod,
                                        lnrectran, 4001,
                                            lcdln.Trim(), 0.0,
                                                 DateTime.MinValue };
                    trData.Rows.Add(v);
                }
                // A 4002 row is added only when the trimmed ccode is four characters ending in R:
                // "123R" qualifies, while "12R" and "123X" do not.
                if ((lccode.Trim().Length == 4) && App.Right(lccode.Trim(), 1) == "R")
                {
                    object[] v = { lnrecmod,
                                        lnrectran, 4002,
                                                 lccode.Trim(), 0.0,
                                                 DateTime.MinValue };
                    trData.Rows.Add(v);
                }
            }
            if (ErrorsDetected) return "Stop"; else return "OK";
        }
    }
}
