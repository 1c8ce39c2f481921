/*
 * Builds module rows for one ID (cidcurr) from modata and then copies module descriptions onto
 * them. Go loads the TaxType table through UC's static-input connection string and rethrows any
 * load failure as SystemException. It adds a module row for each modata row with that IdNo whose
 * ModType matches a TaxType entry, filling the remaining fields with defaults. A second pass
 * copies non-empty moddesc values from tbltemp1 to the module rows whose RecMod equals tempmod.
 * Failures in either pass are shown in a message box and make Go return "Stop".
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace GALDANEX
{
    class cStep00710
    {
        cConfiguration UC;
        Form1Main ParentForm;
        int FileNumber = -1;
        DataTable modata;    
        DataTable tbltemp1;    
        DataTable TaxType;
        DataTable module;
        bool ErrorsDetected;

        // Constructors
        public cStep00710(Form1Main parentform, cConfiguration uc)
        {
            UC = uc;
            ParentForm = parentform;
        }

        /// <summary>
        /// Only modata rows whose IdNo equals cidcurr produce module rows; all others are skipped.
        /// </summary>
        public String Go(int fileNumber, ref String TextFile, UIErrSp FpS, String cidcurr)
        {
            FileNumber = fileNumber;

            DataSet tpsDataSet = App.Data.TPSDataSet;
            modata = tpsDataSet.Tables["modata"];    
            module = tpsDataSet.Tables["module"];  
            DataSet tblDataSet = App.Data.LoadTblsDataSet;
            tbltemp1 = tblDataSet.Tables["tbltemp1"];

            // load TaxType
            String errMessage = "";

            String connString;
            try
            {
                connString = UC.GetStaticInDataBaseConnString();
                dataAccess.pw = ParentForm.PW;
                DataSet ds = dataAccess.getDataSet("SELECT * FROM TaxType", connString, ref errMessage);
                TaxType = ds.Tables[0];
                TaxType.TableName = "TaxType";
            }
            catch (Exception ex)
            {
                String message = errMessage + "\n" + ex.Message + "\n" + "Program \"cStep00710\" could not load TaxType DataTable";
                throw new SystemException(message);
            }

            // error could occur with different dbs.  So all actions here in error catchers
            foreach (DataRow drtype in modata.Rows)
            {
                ParentForm.DoProgressBar2(modata.Rows.IndexOf(drtype), modata.Rows.Count);  
                // Every TaxType row is checked and the loop never breaks, so a modata row whose
                // type appears on several TaxType rows adds one module row per match.
                foreach (DataRow dr in TaxType.Rows)
                {
                    // Both types are compared as integers through VALInt, not as text.
                    if (App.VALInt(drtype["ModType"]) == App.VALInt(dr["TaxType"]))
                    {
                        // Any exception while adding is shown in a message box and sets
                        // ErrorsDetected, but the loops go on with the next row.
                        try
                        {
                            if (drtype["IdNo"].ToString() == cidcurr)
                            {
                                // These positional values must follow module's column order.
                                // ModPer's text is split into its first four and last two
                                // characters, so 201812 gives "2018" and "12". WMODPIP takes the
                                // last three characters of the matching TaxType row's DefIntTbl.
                                module.Rows.Add(new object[] {  
                                            drtype["RecMod"],
                                            drtype["IdNo"],
                                            drtype["ModType"],
                                            (App.Left((drtype["ModPer"]).ToString(), 4)),  
                                            (App.Right((drtype["ModPer"]).ToString(), 2)), 
                                            0,                              // "taxow",
                                            false,                          // "selected",
                                            DateTime.MinValue,              // "asend",
                                            0.00,                           // "unchbal",
                                            false,                          // "PauOrig"
                                            DateTime.MinValue,              // PauOrigDate
                                            0.00,                           // PauOrigAmt
                                            DateTime.MinValue,              // UpgLast
                                            DateTime.MinValue,              // UpgNext
                                            DateTime.MinValue,              // FinalFiled
                                            DateTime.MinValue,              // 2IncFiled
                                            DateTime.MinValue,              // SubDfnd
                                            false,                          // bool lbelgibleelf
                                            0,                              // int lnPersonalID
                                            drtype["MstrClno"],
                                            drtype["ImageFlNam"],
                                            drtype["Page"],
                                            0,
                                            DateTime.MinValue,
                                            DateTime.MinValue,
                                            DateTime.MinValue,
                                            "FED", // WFORMNAMEID
                                            (App.Right(dr["DefIntTbl"].ToString(), 3)), // WMODPIP
                                            DateTime.MinValue, // WMODEXPRPAST
                                            0, // cycle number
                                            "" // hbacomment
                                });
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ParentForm, "Error filling module table!\n" + ex.Message, "DMITPC Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            ErrorsDetected = true;
                        }
                    }
                }
            }
            // This pass runs only after all module rows exist. One try covers the whole pass, so a
            // single failure ends it for every remaining tbltemp1 row.
            try
            {
                foreach (DataRow dr2 in tbltemp1.Rows)
                {
                    if (dr2["moddesc"].ToString().Length > 0)
                    {
                        // The filter is built by concatenation, so an empty tempmod gives
                        // "RecMod=", which Select rejects with an exception that the catch below
                        // reports.
                        DataRow[] dr3s = module.Select("RecMod=" + dr2["tempmod"].ToString());
                        if (dr3s.Count() > 0)
                        {
                            foreach (DataRow dr3 in dr3s)
                            {
                                // Every module row with that RecMod gets the description.
                                dr3["ModDesc"] = dr2["moddesc"];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ParentForm, "Error updating module desc!\n" + ex.Message, "DMITPC Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ErrorsDetected = true;
            }
            if (ErrorsDetected) return "Stop"; else return "OK";
        }
    }
}
