using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace GALDANEX
{
    /// <summary>
    /// Program "LoadTbls": reads the transcript lines cProgram3 left in crstext2 and fills the
    /// module table tbltemp1, the transaction table tbltrinfo and the labelled transaction values
    /// in tmppipe, which steps 00405 onward check and load. Problems are collected in crsmoderrs
    /// and crstranerrs.
    /// </summary>
    internal class cLoadTbls
    {
        private cConfiguration UC;
        private Form1Main ParentForm;
        private int FileNumber = -1;
        private bool ErrorsDetected;
        private int lntempmod;
        private int lntemptran;
        private int lnpage;
        private int lnline;
        private string lcstring;
        private string lcaccno = "";

        // Module header labels and the tbltemp1 column each one fills. The interest and penalty
        // amounts are followed by their date, which goes to the column + "dt".
        private static readonly string[,] ModLabels =
        {
            { "MF MOD BAL-", "modbal" }, { "FZ>", "frzcd" }, { "HIST DO-", "histdo" }, { "CCORP-", "ccorp" },
            { "2% INT DT-", "hotdt" }, { "GATT CD-", "gattcd" }, { "ACRUED INTEREST-", "accint" }, { "CSED-", "csed" },
            { "ACCRUED PENALTY-", "accpen" }, { "RSED-", "rsed" }, { "ASED-", "ased" }
        };

        public cLoadTbls(Form1Main parentform, cConfiguration uc)
        {
            UC = uc;
            ParentForm = parentform;
        }

        /// <summary>
        /// Each TAX PERIOD heading starts a module, numbered as cLoadMFdata numbers them (after the
        /// highest RecMod already loaded); its header lines run up to the first MF STAT- or
        /// transaction line. Transaction lines become tbltrinfo rows; the notes left on a
        /// transaction line and the lines after it hold its labelled values. Returns "Stop" when
        /// errors were found and the user chose not to ignore them.
        /// </summary>
        public string Go(int fileNumber, ref string TextFile, UIErrSp FpS)
        {
            FileNumber = fileNumber;
            DataSet ds = App.Data.LoadTblsDataSet;
            DataTable tbltemp1 = ds.Tables["tbltemp1"];
            DataTable tbltrinfo = ds.Tables["tbltrinfo"];
            DataTable crsmoderrs = ds.Tables["crsmoderrs"];
            DataTable crstranerrs = ds.Tables["crstranerrs"];
            DataTable crstext2 = App.Data.Program3DataSet.Tables["crstext2"];
            DataTable modtbl = ParentForm.dsTPS.Tables["module"];

            DataTable pipecodes;
            string tMsg = "";
            try
            {
                dataAccess.pw = ParentForm.PW;
                pipecodes = dataAccess.getDataSet("SELECT * FROM pipecodes", UC.GetInternalDataBaseConnString(), ref tMsg).Tables[0];
            }
            catch (Exception ex)
            {
                throw new SystemException(tMsg + "\n" + ex.Message + "\nProgram \"LoadTbls\" could not load Pipecodes DataTable");
            }

            lntempmod = 0;
            if (modtbl.Rows.Count > 0)
                lntempmod = App.VALInt(modtbl.Select("RecMod=MAX(RecMod)")[0]["RecMod"]);
            DataRow module = null;
            DataRow tran = null;
            bool llheader = false;

            for (int x = 0; x < crstext2.Rows.Count; x++)
            {
                ParentForm.DoProgressBar2(x, crstext2.Rows.Count);
                DataRow row = crstext2.Rows[x];
                lcstring = row["clines"].ToString();
                lnline = App.VALInt(row["LineNumber"]);
                if (App.Left(lcstring, 8) == "PAGE NO-")
                {
                    lnpage = App.VALInt(App.TPSSubstring(lcstring, 8, 4));
                    continue;
                }
                if (App.Left(lcstring, 10) == "ACCOUNT NO")
                {
                    lcaccno = App.TPSSubstring(lcstring, lcstring.IndexOf("NO") + 2, 12).Trim();
                    continue;
                }
                // Counted exactly as cLoadMFdata counts modules, so tempmod matches its ModNo.
                if (lcstring.Contains("TAX PERIOD") && !lcstring.Contains("PAGE NO-"))
                {
                    if (module != null) CheckModule(module, crsmoderrs);
                    lntempmod += 1;
                    lntemptran = 0;
                    tran = null;
                    llheader = true;
                    // Tax type and period are read as cProgram3 reads them: the type at position
                    // 13, the period in the six characters before the second asterisk.
                    string lcper = lcstring.IndexOf('*', 1) > -1
                        ? App.Right(App.TPSSubstring(lcstring, 0, lcstring.IndexOf('*', 1) - 1), 6)
                        : App.Left(App.TPSSubstring(lcstring, 15, 20).Trim(), 6);
                    module = tbltemp1.Rows.Add(lnpage, lcaccno, App.TPSSubstring(lcstring, 13, 2).Trim(), lcper.Trim(),
                        "", "", "", "", "", "", "", "", "", "", "", "", "", 0, lntempmod, "", "", lnline);
                    continue;
                }
                if (module == null || lcstring.Contains("ON NEXT") || lcstring.Contains("*BMF MCC ") || lcstring.Contains("NAME CONT"))
                    continue;
                if (App.Left(lcstring, 8) == "MF STAT-")
                {
                    // Status lines (and the cycle line cLoadMFdata may take after one) end the
                    // header and belong to no transaction.
                    llheader = false;
                    tran = null;
                    continue;
                }

                if (Convert.ToBoolean(row["ltranline"]))
                {
                    llheader = false;
                    lntemptran += 1;
                    string lccode = (row["ctrancode"].ToString() + row["creverse"].ToString()).Trim();
                    tran = tbltrinfo.Rows.Add(lntempmod, lntemptran, lccode, lcaccno, row["cdate"].ToString(), row["camt"].ToString(), row["ccycle"].ToString(),
                        row["cdln"].ToString(), lnpage, "", 0, 0, 0, "", "", "", 0, lnline);
                    CheckTransaction(tran, row["ctrancode"].ToString(), crstranerrs);
                    // cProgram3 leaves only the transaction's notes in clines.
                    LoadPipes(tran, pipecodes, ds, crstranerrs);
                }
                else if (llheader)
                    LoadHeader(module);
                else if (tran != null)
                    LoadPipes(tran, pipecodes, ds, crstranerrs);
            }
            if (module != null) CheckModule(module, crsmoderrs);

            foreach (DataRow dr in crstranerrs.Rows)
                FpS.ErrSet(App.VALInt(dr["err1"]), dr["comments"].ToString(), App.VALInt(dr["LineNumber"]) - 1, 0, FileNumber + 1, App.VALInt(dr["ipage"]));
            foreach (DataRow dr in crsmoderrs.Rows)
                FpS.ErrSet(UIErrSp.ErrTag.ErrTag_ModError, "Module " + dr["modtype"] + " " + dr["modper"] + ": MF MOD BAL- not found.", App.VALInt(dr["LineNumber"]) - 1, 0, FileNumber + 1, App.VALInt(dr["ipage"]));
            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp4TransactionDetail, App.Data.ErrorDataSet);
            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp5ModError, App.Data.ErrorDataSet);
            if (crstranerrs.Rows.Count + crsmoderrs.Rows.Count > 0)
            {
                DialogResult liResult = MessageBox.Show(UC.ParentHandle, "The errors should be corrected.  However, you may continue with processing if desired.  Press the YES button to continue or the NO button to abort.", "Ignore Errors?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (liResult == DialogResult.No)
                    ErrorsDetected = true;
            }
            return ErrorsDetected ? "Stop" : "OK";
        }

        /// <summary>Position of label in line at or after start, where it begins a word; -1 if none.</summary>
        private static int LabelAt(string line, string label, int start)
        {
            for (int k = line.IndexOf(label, start); k > -1; k = line.IndexOf(label, k + 1))
                if (k == 0 || line[k - 1] == ' ')
                    return k;
            return -1;
        }

        /// <summary>
        /// Header values run from their label to the next label of the line. The freeze codes are
        /// kept whole; of the other values the first word is kept, and the interest and penalty
        /// amounts take the second word as their date.
        /// </summary>
        private void LoadHeader(DataRow module)
        {
            var found = new SortedList<int, int>();
            for (int i = 0; i < ModLabels.GetLength(0); i++)
            {
                int k = LabelAt(lcstring, ModLabels[i, 0], 0);
                if (k > -1 && !found.ContainsKey(k)) found.Add(k, i);
            }
            for (int n = 0; n < found.Count; n++)
            {
                int i = found.Values[n];
                int from = found.Keys[n] + ModLabels[i, 0].Length;
                int to = (n + 1 < found.Count) ? found.Keys[n + 1] : lcstring.Length;
                string value = lcstring.Substring(from, Math.Max(to - from, 0)).Trim();
                string col = ModLabels[i, 1];
                string[] words = value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (col == "frzcd") module[col] = value;
                else if (words.Length > 0) module[col] = words[0];
                if (words.Length > 1 && (col == "accint" || col == "accpen")) module[col + "dt"] = words[1];
            }
            module["LineNumber"] = lnline;
        }

        /// <summary>
        /// Finds the pipecodes labels in the line (crspipes holds their positions; at one position
        /// the longest label wins); the value of a label is the text up to the next label. Text
        /// with no known label is reported as a missing pipecode.
        /// </summary>
        private void LoadPipes(DataRow tran, DataTable pipecodes, DataSet ds, DataTable crstranerrs)
        {
            DataTable crspipes = ds.Tables["crspipes"];
            string line = lcstring.Trim();
            if (line == "")
                return;
            crspipes.Rows.Clear();
            foreach (DataRow p in pipecodes.Rows)
            {
                string label = p["sLabel"].ToString().Trim();
                if (label == "") continue;
                for (int k = LabelAt(line, label, 0); k > -1; k = LabelAt(line, label, k + 1))
                    crspipes.Rows.Add(label, k, k + label.Length, label.Length, 0, lnline);
            }
            var kept = new List<DataRow>();
            foreach (DataRow f in crspipes.Select("", "startpos ASC, lenlabel DESC"))
                if (kept.Count == 0 || (int)f["startpos"] >= (int)kept[kept.Count - 1]["endpos"])
                    kept.Add(f);
            if (kept.Count == 0)
            {
                AddTranError(crstranerrs, tran, UIErrSp.ErrTag.ErrTag_PipeCodeMissing, "'" + line + "'");
                return;
            }
            for (int i = 0; i < kept.Count; i++)
            {
                int from = (int)kept[i]["endpos"];
                int to = (i + 1 < kept.Count) ? (int)kept[i + 1]["startpos"] : line.Length;
                string value = line.Substring(from, to - from).Trim();
                kept[i]["lenvalue"] = value.Length;
                ds.Tables["tmppipe"].Rows.Add(tran["tempmod"], tran["temptran"], tran["ccode"], kept[i]["pipecode"], value, lnline);
            }
        }

        /// <summary>A module whose header gave no balance missed part of its header.</summary>
        private void CheckModule(DataRow module, DataTable crsmoderrs)
        {
            if (module["modbal"].ToString() != "")
                return;
            module["err1"] = 500;
            DataRow dr = crsmoderrs.NewRow();
            foreach (DataColumn c in crsmoderrs.Columns)
                dr[c.ColumnName] = module[c.ColumnName];
            crsmoderrs.Rows.Add(dr);
        }

        /// <summary>
        /// Flags a transaction whose code is not numeric, whose Tax ID is shorter than 10, whose
        /// amount holds characters, or whose DLN is missing (code 150) or not 17 digits and dashes
        /// (a payment posted with the return carries the zero DLN).
        /// </summary>
        private void CheckTransaction(DataRow tran, string trancode, DataTable crstranerrs)
        {
            if (!App.IsNumeric(trancode))
                AddTranError(crstranerrs, tran, UIErrSp.ErrTag.ErrTag_MissingTrancode, "Code '" + trancode + "'");
            if (lcaccno.Length < 10)
                AddTranError(crstranerrs, tran, UIErrSp.ErrTag.ErrTag_AccNumberInCorrect, "ID '" + lcaccno + "'");
            string amount = tran["amount"].ToString().Replace("-", "").Replace(".", "");
            if (amount == "" || !App.IsNumeric(amount))
                AddTranError(crstranerrs, tran, UIErrSp.ErrTag.ErrTag_CharsInAmount, "Amount '" + tran["amount"] + "'");
            string dln = tran["dln"].ToString();
            if (dln == "" && trancode == "150")
                AddTranError(crstranerrs, tran, UIErrSp.ErrTag.ErrTag_DLNMissingTrancode150, "");
            else if (dln != "00000000000000" && (dln.Length != 17 || !App.IsNumeric(dln.Replace("-", ""))))
                AddTranError(crstranerrs, tran, UIErrSp.ErrTag.ErrTag_ProbWithDLNNumber, "DLN '" + dln + "'");
        }

        private void AddTranError(DataTable crstranerrs, DataRow tran, int errtag, string comments)
        {
            crstranerrs.Rows.Add(tran["tempmod"], tran["temptran"], tran["ccode"], tran["accno"], tran["cdate"], tran["amount"], tran["ccycle"], tran["dln"],
                tran["ipage"], tran["xr_taxid"], tran["xr_typeno"], tran["xr_year"], tran["xr_mo"], errtag, comments, lnline);
        }
    }
}
