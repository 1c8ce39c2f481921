/*
 * Writes the chosen modules to a CSV file in a folder the user picks. The method checks the
 * license date, asks for a folder and, when either feature 102 or 104 is present, requires that
 * folder to lie within the IRS data path. It then copies the selected module rows into a scratch
 * table and sorts them. It writes one S header line, then for each module an M line followed by
 * that module's T transcript lines in TxnNo order. It reads _fileName, _selectedModules, _ind and
 * _IC, so these must be set before the call. It returns 0 on success, -1 on cancel, -2 for an
 * expired license and -4 for a folder outside the IRS data path.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DMICustomMessageBox;
using InterestNetSingleton;

namespace InterestNet
{
    /// <summary>
    /// Object used to export or import one or more modules from .csv or .xls files.
    /// Usage is to create a new importer/exporter, set the parameters of what to export/import, 
    /// and then call the process method
    /// </summary>
    public sealed partial class ImportExportModules : IDisposable
    {
        /// <summary>
        /// Exports .csv files to folder that user picks
        /// </summary>
        public int ProcessModuleCSVExport()
        {
            // check for expired system license
            if (_ind.DateCurrent > _ind.DateExpiration)
            {
                // This check runs before any dialog opens, so nothing is written when the license
                // has expired.
                DMIMessageBox.Show(_IC.MainFrm,
                                   "The license for this system has expired.  Please contact Support in order to obtain a valid system license.",
                                   "License Expired",
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Asterisk);
                return -2;
            }

            // The dialog starts in the folder of the currently open data file.
            FolderBrowserDialog FolderBrowserDialog1 = new FolderBrowserDialog();
            FolderBrowserDialog1.SelectedPath = Path.GetDirectoryName(_IC.CurrentDataFile.FilePath);
            DialogResult dialogResult = FolderBrowserDialog1.ShowDialog();

            // Only Cancel stops the export here; any other result goes on with SelectedPath.
            if (dialogResult == DialogResult.Cancel)
            {
                return -1;
            }

            // IRS users must save files in their explicit IRS data path
            if ((_ind.Features.Contains(102)) || (_ind.Features.Contains(104)))
            {
                // The check ignores case, as Windows paths do; only that folder or ones beneath
                // it pass.
                if (!_ind.InIRSDataPath(FolderBrowserDialog1.SelectedPath))
                {
                    // Both paths are shown in upper case in the message, so it does not matter how
                    // either was typed.
                    DMIMessageBox.Show(_IC.MainFrm,
                        "The selected data path: " + FolderBrowserDialog1.SelectedPath.ToUpper() +
                        "\n\n    does not reside in the default user data path: \n\n" + _ind.IRSDataPath.ToUpper() +
                        "    IRS users can only save data in their user data path.",
                        "Data Path Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);                   
                    return -4;
                }            
            }

            // The name is the folder plus _fileName plus ".CSV"; for example, folder D:\Out and
            // name Export1 give D:\Out\Export1.CSV.
            string filePath = FolderBrowserDialog1.SelectedPath + "\\" + _fileName + ".CSV";

            // The path is kept in the field _exportFilePath, and the writer below opens that field
            // rather than the local variable.
            _exportFilePath = filePath;

            string separator = ",";
            string delimiter = "\"";

            // copy selected modules to exportModulesDataTable
            // prior version of this code made a dyanmic string of module numbers, but this can fail if number of selected modules
            // results in a dynamic string over 8000 char
            TypedDataSets.dsModule.ModuleDataTable exportModulesDataTable = new TypedDataSets.dsModule.ModuleDataTable();
            // Module numbers that are not in the open module table are skipped without notice, so
            // the export can hold fewer modules than were selected.
            foreach (int modno in _selectedModules)
            {                                
                TypedDataSets.dsModule.ModuleRow selectedModuleRow = this._IC.DMIModule.Module.FindByModNo(modno);
                if (selectedModuleRow != null)
                {
                    exportModulesDataTable.ImportRow(selectedModuleRow);
                }               
            }
            // This commits the copied rows, so the CurrentRows select below sees each one as an
            // unchanged row.
            exportModulesDataTable.AcceptChanges();

            // StreamWriter overwrites any file already at this path, and the using block closes it
            // even if a row throws part way through.
            using (StreamWriter sw = new StreamWriter(_exportFilePath))
            {
                // write the S and M lines
                sw.WriteLine(delimiter + "S" + delimiter + separator + DataUtil.FIN48ReleasePatch(_ind.ExecutingAssemblyVersion));
                
                // M lines

                // sort the data, using current rows
                foreach (System.Data.DataRow rawModuleRow in exportModulesDataTable.Select("", "JurCD,IDNo,TaxType,TaxYear,TaxMonth,ModDesc", DataViewRowState.CurrentRows))
                {
                    // Select on a typed table returns typed rows, so the cast succeeds.
                    TypedDataSets.dsModule.ModuleRow c = (TypedDataSets.dsModule.ModuleRow)rawModuleRow;
                    if (c != null)
                    {
                        // xlate data in type columns
                        var tpName = this._IC.DMIModule.TIN.FindByIDNo(c.IDNo) != null ? this._IC.DMIModule.TIN.FindByIDNo(c.IDNo).TPName : "unknown";
                        // Each lookup falls back to "unknown" when the code has no match, so a
                        // missing reference row never stops the export.
                        var taxTypeDesc = this._ind.StaticINData.TaxType.FindByTaxType(c.TaxType) != null
                                              ? this._ind.StaticINData.TaxType.FindByTaxType(c.TaxType).sDesc
                                              : "unknown";
                        var jurCDdesc = this._ind.JurInt.JurisDef.FindByJurCD(c.JurCD) != null
                                            ? this._ind.JurInt.JurisDef.FindByJurCD(c.JurCD).Abbr
                                            : "unknown";

                        // An M line has 20 fields: the tag, then ID, name, tax type, year, month,
                        // description, jurisdiction, six Gatt and Hot fields, the reset group and
                        // two statuses, with no trailing separator.
                        StringBuilder ls = new StringBuilder();
                        ls.Append(delimiter + "M" + delimiter + separator);
                        // write out files data
                        ls.Append(delimiter + c.IDNo + delimiter + separator);
                        ls.Append(delimiter + tpName + delimiter + separator);
                        ls.Append(delimiter + taxTypeDesc + delimiter + separator);
                        ls.Append(c.TaxYear.ToString() + separator);
                        ls.Append(c.TaxMonth.ToString() + separator);
                        ls.Append(delimiter + c.ModDesc + delimiter + separator);
                        ls.Append(delimiter + jurCDdesc + delimiter + separator);
                        // Flag columns become a quoted T when the value is 1 and a quoted F for
                        // any other value.
                        ls.Append(((c.GattOn == 1) ? (delimiter + "T" + delimiter) : (delimiter + "F" + delimiter)) + separator);
                        ls.Append(c.GattDT.ToString() + separator);
                        // Amounts always get two decimals, so 1234.5 is written as 1234.50.
                        ls.Append(c.GattAmount.ToString("0.00") + separator);
                        // Only the value 1 writes New; every other value writes Old.
                        ls.Append(((c.GattMeth == 1) ? (delimiter + "New" + delimiter) : (delimiter + "Old" + delimiter)) + separator);
                        
                        ls.Append(((c.HotOn == 1) ? (delimiter + "T" + delimiter) : (delimiter + "F" + delimiter)) + separator);
                        ls.Append(c.HotDT.ToString() + separator);

                        ls.Append(((c.ResetHot == 1) ? (delimiter + "T" + delimiter) : (delimiter + "F" + delimiter)) + separator);
                        // When ResetHot is 1, this column holds the fixed value 19971231;
                        // otherwise it holds 0.
                        ls.Append(((c.ResetHot == 1) ? "19971231" : "0") + separator);
                        // The second Hot flag is T only when ResetHot is 1 and Hot2DT is above
                        // zero. For example, ResetHot 1 with Hot2DT 0 gives F.
                        ls.Append((((c.ResetHot == 1) && c.Hot2DT > 0) ? (delimiter + "T" + delimiter) : (delimiter + "F" + delimiter)) + separator);
                        ls.Append(c.Hot2DT.ToString() + separator);

                        object oldModStatus = null;
                        object newModStatus = null;

                        // Each status code maps to an old and a new status. For example, 4 gives
                        // Closed then Open, and 9 gives Closed then Use. Code 2 and any code not
                        // listed fall to Unknown for both.
                        switch (c.ModStatus)
                        {
                            case 0:
                                oldModStatus = "Closed";
                                newModStatus = "Closed";
                                break;
                            case 1:
                                oldModStatus = "Unsettled";
                                newModStatus = "Unsettled";
                                break;
                            case 3:
                                oldModStatus = "Open";
                                newModStatus = "Open";
                                break;
                            case 4:
                                oldModStatus = "Closed";
                                newModStatus = "Open";
                                break;
                            case 5:
                                oldModStatus = "Open";
                                newModStatus = "Closed";
                                break;
                            case 6:
                                oldModStatus = "Use";
                                newModStatus = "Open";
                                break;
                            case 7:
                                oldModStatus = "Open";
                                newModStatus = "Use";
                                break;
                            case 8:
                                oldModStatus = "Use";
                                newModStatus = "Use";
                                break;
                            case 9:
                                oldModStatus = "Closed";
                                newModStatus = "Use";
                                break;
                            case 10:
                                oldModStatus = "Use";
                                newModStatus = "Closed";
                                break;
                            default:
                                oldModStatus = "Unknown";
                                newModStatus = "Unknown";
                                break;
                        }

                        ls.Append(delimiter + oldModStatus.ToString() + delimiter + separator); // old module status
                        // The last field has no separator after it, so the line does not end with
                        // a comma.
                        ls.Append(delimiter + newModStatus.ToString() + delimiter); // new module status
                        
                        // The M line is written before its transcript loop, so each module's T
                        // lines come right after it in the file.
                        sw.WriteLine(ls.ToString());
                        // write out transcript for each module
                        foreach (System.Data.DataRow dr in this._IC.DMIModule.Transcript.Select(@"ModNo=" + c.ModNo.ToString(), "TxnNo", DataViewRowState.CurrentRows))
                        {
                            // The rows come from the full transcript table, filtered by this
                            // module's ModNo and ordered by TxnNo.
                            TypedDataSets.dsModule.TranscriptRow tr = (TypedDataSets.dsModule.TranscriptRow)dr;
                            // xlate data in type columns
                            var tranCodeDesc = this._ind.StaticINData.TranCode.FindByTranCD(tr.TranCD) != null
                                                   ? this._ind.StaticINData.TranCode.FindByTranCD(tr.TranCD).sDesc
                                                   : "unknown";
                            var xrefTaxTypeDesc = this._ind.StaticINData.TaxType.FindByTaxType(tr.XrefTaxType) != null
                                                      ? this._ind.StaticINData.TaxType.FindByTaxType(tr.XrefTaxType).sDesc
                                                      : "unknown";
                            // A T line has 16 fields, starting with the T tag and ending with the
                            // unquoted ExcludeCD.
                            StringBuilder ls2 = new StringBuilder();
                            ls2.Append(delimiter + "T" + delimiter + separator);
                            ls2.Append(tr.TranCD.ToString() + separator);
                            ls2.Append(delimiter + tranCodeDesc + delimiter + separator);
                            ls2.Append(tr.TxnNo.ToString() + separator);
                            ls2.Append(tr.RefNo.ToString() + separator);
                            ls2.Append(tr.TxnDT.ToString() + separator);
                            ls2.Append(tr.TxnAMT.ToString("0.00") + separator);
                            ls2.Append(tr.SuspDT.ToString() + separator);
                            // When AdjDT is 0, TxnDT is written in its place, so this column
                            // always has a date.
                            ls2.Append(((tr.AdjDT == 0) ? tr.TxnDT.ToString() : tr.AdjDT.ToString()) + separator);
                            ls2.Append((delimiter + tr.XrefTaxID + delimiter + separator));
                            ls2.Append(tr.XrefYR.ToString() + separator);
                            ls2.Append(tr.XrefMO.ToString() + separator);
                            // A cross-reference tax type of 0 writes an empty quoted field instead
                            // of the lookup result, so "unknown" appears only for nonzero codes
                            // that have no match.
                            ls2.Append(delimiter + (tr.XrefTaxType == 0 ? "" : xrefTaxTypeDesc) + delimiter + separator);
                            ls2.Append(tr.XrefTxnNo.ToString() + separator);
                            ls2.Append((tr.Excluded == 1 ? (delimiter + "T" + delimiter) : (delimiter + "F" + delimiter)) + separator);
                            ls2.Append(tr.ExcludeCD.ToString());

                            sw.WriteLine(ls2.ToString());
                        }
                    }
                }
            }
            // Zero is returned only after the writer has closed, so all lines are flushed to the
            // file by the time the caller sees success.
            return 0;
        }
    }
}
