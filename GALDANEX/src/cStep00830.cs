/*
 * Checks that each transaction in tbltrinfo has a cycle listed in the Cycles table and reports the
 * ones that do not. For each transaction Go looks up its module (tempmod) in modata to get the tax
 * type and period. A missing module logs an error and stops the step at once. Unknown cycles are
 * collected in crscycle; each is then logged through FpS at its line on the page and listed in the
 * rpt_00830 report, and the step returns "Stop".
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace GALDANEX
{
    class cStep00830
    {
        cConfiguration UC;
        Form1Main ParentForm;
        int FileNumber = -1;
        /// <summary>
        /// lncode and lnamount hold text taken straight from tbltrinfo. All these per-row values
        /// are overwritten for each transaction before they are used.
        /// </summary>
        string lccycle = "";
        string lncode = "";
        string lnamount = "";
        string lcdln = "";
        int lnperiod;
        int lncycle;
        int lnmod;
        int lnpage;
        string lctaxtype = "";
        DataTable crscycle;
        DataTable tbltrinfo;
        DataTable modata;
        bool ErrorsDetected;

        // Constructors
        public cStep00830(Form1Main parentform, cConfiguration uc)
        {
            UC = uc;
            ParentForm = parentform;
        }

        public String Go(int fileNumber, ref String TextFile, UIErrSp FpS, String lcid)
        {
            FileNumber = fileNumber;

            // crscycle collects the invalid-cycle rows that are reported after the loop.
            DataSet crscycleDataSet = App.InitStep00830DataSet();
            crscycle = crscycleDataSet.Tables["crscycle"];

            DataSet tblDataSet = App.Data.LoadTblsDataSet;
            tbltrinfo = tblDataSet.Tables["tbltrinfo"];
            DataSet tpsDataSet = App.Data.TPSDataSet;
            modata = tpsDataSet.Tables["modata"];

            // The Cycles table is read once, before the loop; a load failure escapes Go as
            // SystemException.
            DataTable cycles = GetCyclesTable();

            foreach (DataRow drtrinfo in tbltrinfo.Rows)
            {
                ParentForm.DoProgressBar2(tbltrinfo.Rows.IndexOf(drtrinfo), tbltrinfo.Rows.Count);  
                lccycle = drtrinfo["ccycle"].ToString().Trim();
                // Only the last six characters are kept and their leading numeric part is parsed,
                // so "201805" gives 201805.
                lccycle = App.Right(lccycle, 6);
                lncycle = App.getNumericPortionLeft(lccycle);  // Left format allows parsing of NonLien-01/01/2018-Sorted (possible naming from scoring)
                lnmod = App.VALInt(drtrinfo["tempmod"]);
                lnpage = App.VALInt(drtrinfo["ipage"]);
                lncode = drtrinfo["ccode"].ToString();
                lnamount = drtrinfo["amount"].ToString();
                lcdln = drtrinfo["dln"].ToString();
                
                // Bail when there is no module record in modata for tempmod
                bool ismodfound = false;
                // The first modata row with a matching RecMod supplies the tax type and period
                // used in the error text.
                foreach (DataRow drmodata in modata.Rows)
                {
                    if (App.VALInt(drmodata["RecMod"]) == lnmod)
                    {
                        lctaxtype = drmodata["modtype"].ToString();
                        lnperiod = App.VALInt(drmodata["modper"]);
                        ismodfound = true;
                        break;
                    }
                }
                if (!ismodfound)
                {
                    MessageBox.Show(ParentForm, "Module number " + lnmod.ToString() + " is not found in the modata table.  This problem may be a result of cumulative errors from previous steps in error processing. Please correct all errors in prior steps and then reprocess the transcript file. If this error persists, please contact QUAMERA for assistance.", "DMITPC Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    string strmessage = "Module: " + lnmod.ToString();
                    FpS.ErrSet(UIErrSp.ErrTag.ErrTag_ModNumNotFoundInModData, strmessage, 0, 0, fileNumber + 1, (int)drtrinfo["ipage"]);
                    ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp11Step00830, App.Data.ErrorDataSet);
                    return "Stop"; // Don't do anything else with that file.
                }

                // Check for correct cycle in cycles
                // search cycles DataTable for lncycle
                bool lcexist = false;
                // Linear search comparing CycleNo and the parsed cycle as integers. When no row
                // matches, a row is added to crscycle whose values must follow its column order,
                // as read back below.
                foreach (DataRow drcycles in cycles.Rows)
                {
                    if (App.VALInt(drcycles["CycleNo"]) == lncycle) { lcexist = true; break; }
                }
                // Check for nonexistent cycle
                if (!lcexist)
                {
                    // add to invalid cycles list
                    crscycle.Rows.Add(
                                        new object[] {
                                        lnpage,
                                        lncode,
                                        lnamount,
                                        lccycle,
                                        100,
                                        lcdln,
                                        lctaxtype,
                                        lnperiod
                                        });
                }
            }
            // Any invalid cycle always ends the step with "Stop". The user only gets an OK box,
            // not the continue-or-abort choice of steps 00510 and 00850.
            if (crscycle.Rows.Count > 0)
            {
                // Clone copies only the columns; each error row is then imported into this table
                // for the rpt_00830 report.
                DataTable crs = crscycle.Clone();
                crs.TableName = "crsError";

                foreach (DataRow dr in crscycle.Rows)
                {
                    crs.ImportRow(dr);
                    string strmessage = "  \"" + dr["ccycle"].ToString() + "\",  Period=" + App.VALInt(dr["period"]).ToString() + ", Taxtype=" + dr["taxtype"].ToString()
                                        + ", Page=" + dr["pageno"].ToString() + ", dln=" + dr["dln"].ToString() + ", trcode=" + dr["trcode"].ToString()
                                        + ", ccycle=" + dr["ccycle"].ToString() + ", amount=" + dr["amount"].ToString();
                    // The row's dln, cycle and transaction code are the texts LineOfTextOnPage
                    // looks for on that page to place the error.
                    string[] txtLines = { dr["dln"].ToString(), dr["ccycle"].ToString(), dr["trcode"].ToString() };
                    int plne = App.LineOfTextOnPage(App.VALInt(dr["pageno"]), TextFile, txtLines);
                    // The direct (int) cast requires pageno to hold a boxed int.
                    FpS.ErrSet(UIErrSp.ErrTag.ErrTag_InvalidTransactionCycle, strmessage, plne, 0, FileNumber + 1, (int)dr["pageno"]);

                    ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp11Step00830, App.Data.ErrorDataSet);
                }

                DataSet ds1 = new DataSet("step00830");
                ds1.Tables.Add(crs);
                ShowStep830ErrorReport(ds1);

                MessageBox.Show(UC.ParentHandle, "The cycle errors must be corrected before continuing with processing.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                ErrorsDetected = true;
            }
            // On error the step returns before this final refresh, but the status string was
            // already updated for each logged error.
            if (ErrorsDetected) return "Stop";
            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp11Step00830, App.Data.ErrorDataSet);
            return "OK";
        }

        private void ShowStep830ErrorReport(DataSet ds)
        {
            App.Reports.Add(new Report(ParentForm, ds, "Reports\\rpt_00830.rpt", "Invalid Transaction Cycles", UIErrSp.ErrGrp.Grp11Step00830));
        }

        /// <summary>
        /// Reads the whole Cycles table. Any failure is rethrown as SystemException carrying
        /// errMessage and the exception text, so it escapes Go.
        /// </summary>
        public DataTable GetCyclesTable()
        {
            DataTable cyclestbl;

            String errMessage = "";
            String connString;
            try
            {
                connString = UC.GetStaticInDataBaseConnString();
                dataAccess.pw = ParentForm.PW;
                DataSet ds = dataAccess.getDataSet("SELECT * FROM Cycles", connString, ref errMessage);
                cyclestbl = ds.Tables[0];
                cyclestbl.TableName = "cycles";
                return cyclestbl;
            }
            catch (Exception ex)
            {
                String message = errMessage + "\n" + ex.Message + "\n" + "Program \"Step00830\" could not load cycles DataTable";
                throw new SystemException(message);
            }
        }
    }
} // eof
