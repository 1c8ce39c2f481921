/*
 * Builds the parameter grid of the account analysis control and reacts to its review and module
 * selectors. LoadParamters copies the system defaults into a private table. It then fills one grid
 * row for each setting whose task is configured for the current service provider, and attaches the
 * change and combo close-up handlers. Those handlers write each edit back into the private table
 * and save the whole table to the local data file at once. The comment columns of the task grids
 * keep their full text in the cell Tag behind a placeholder, the tip handlers show that Tag on
 * hover, and the review handlers switch, add and delete reviews after offering to save or discard
 * unsaved edits.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using InterestNet;
using InterestNetSingleton;
using System.Linq;
using DataVdb;
using FarPoint;
using QUAMERACustomMessageBox;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using TypedDataSets;

namespace InterestNet
{
    public partial class AccountAnalysisCtrl : System.Windows.Forms.UserControl
    {
        #region Form Level
        /// <summary>
        /// Load the system defaults
        /// </summary>
        private void LoadParamters()
        {

            // Fills sprdParams with up to eleven settings rows. Each row holds the hidden
            // parameter code in column 0, a fixed hidden slot number from 0 to 10 in column 1, the
            // locked task and setting descriptions in columns 2 and 3, and the editable value in
            // column 4. The cell type of column 4 matches the field the value is stored in. The
            // change handlers use column 0 to find the setting and the column 4 cell type to
            // choose the field, so the two must stay in step.
            PreSetGrid(sprdParams,sprdParams_Sheet1);
            int i = 0;
            NumberCellType numberTypeParam = new NumberCellType();
            numberTypeParam.DecimalPlaces = 0;
            numberTypeParam.MaximumValue = 9999;
            numberTypeParam.MinimumValue = 0;
            numberTypeParam.ShowSeparator = false;
            CheckBoxCellType checkBoxTypeParam = new CheckBoxCellType();
            DateTimeCellType dateTypeParam = new DateTimeCellType();
            dateTypeParam.DateTimeFormat = FarPoint.Win.Spread.CellType.DateTimeFormat.UserDefined;
            // If either of the two feature codes is present, dates show a four-digit year;
            // otherwise they show a two-digit year.
            if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
            {
                dateTypeParam.UserDefinedFormat = "MM/dd/yyyy";
            }
            else
            {
                dateTypeParam.UserDefinedFormat = "MM/dd/yy";
            }
            // Amount cells accept values up to plus or minus 99,999,999,999.99, show a comma group
            // separator, and display negatives in red with a leading sign.
            NumberCellType decimalTypeParam = new NumberCellType();
            decimalTypeParam.NegativeRed = true;
            decimalTypeParam.NegativeFormat = FarPoint.Win.Spread.CellType.NegativeFormat.Sign;
            decimalTypeParam.MaximumValue = 99999999999.99;
            decimalTypeParam.MinimumValue = -99999999999.99;
            decimalTypeParam.Separator = ",";
            decimalTypeParam.ShowSeparator = true;
            TextCellType textTypeParam = new TextCellType();

            // Edits go into this private table, built by merging the loaded defaults into a new
            // table, so GetChanges and AcceptChanges in the handlers track only this grid's edits.
            _systemDefaults = new AccAnalData.SystemDefaultsDataTable();
            _systemDefaults.Merge(_accAnalData.SystemDefaults);
            _systemDefaults.FindByParameter((int)enSystemDefaultsCodes.ScreenAmt1);

            // Starts with room for all eleven possible rows; the count is cut down to the rows
            // actually written at the end.
            sprdParams_Sheet1.RowCount = 11;

            // Columns 0 and 1 hold lookup keys only and stay hidden; the visible widths are taken
            // from sizer controls on the form.
            sprdParams_Sheet1.Columns[0].Visible = false;
            sprdParams_Sheet1.Columns[1].Visible = false;
            sprdParams_Sheet1.Columns[2].Width = (float)this.col200h20sizer.Width;
            sprdParams_Sheet1.Columns[3].Width = (float)this.col210sizer.Width;
            sprdParams_Sheet1.Columns[4].Width = (float)this.col154sizer.Width;

            sprdParams_Sheet1.Columns[1].Locked = true;
            // i is the next free row. Each block below writes at row i and advances i only when
            // its setting qualifies, so skipped settings leave no gaps. Some blocks require the
            // task order entry for _serviceProvider to have a nonzero Order; others require only
            // that the entry exists.
            if (_accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider, _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ScreenAmt1)).TaskNo).Order != 0)
            {
                sprdParams_Sheet1.Cells[i, 0].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ScreenAmt1)).Parameter;
                sprdParams_Sheet1.Cells[i, 1].Value = 0;
                sprdParams_Sheet1.Cells[i, 2].Value = _accAnalData.TaskDecode.FindByTaskNo(_systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ScreenAmt1)).TaskNo).TaskDesc;
                sprdParams_Sheet1.Cells[i, 3].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ScreenAmt1)).Description;
                // ScreenAmt1 is a money amount, so it is kept in FloatValue and right-aligned.
                sprdParams_Sheet1.Cells[i, 4].CellType = decimalTypeParam;
                sprdParams_Sheet1.Cells[i, 4].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ScreenAmt1)).FloatValue;
                sprdParams_Sheet1.Cells[i, 4].HorizontalAlignment = CellHorizontalAlignment.Right;
                this.sprdParams_Sheet1.Cells[i, 2].Locked = true;
                this.sprdParams_Sheet1.Cells[i, 3].Locked = true;
                i++;
            }
            if (_accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider, _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ReportHdr2)).TaskNo) != null)
            {
                sprdParams_Sheet1.Cells[i, 0].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ReportHdr2)).Parameter;
                sprdParams_Sheet1.Cells[i, 1].Value = 1;
                sprdParams_Sheet1.Cells[i, 2].Value = _accAnalData.TaskDecode.FindByTaskNo(_systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ReportHdr2)).TaskNo).TaskDesc;
                sprdParams_Sheet1.Cells[i, 3].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ReportHdr2)).Description;
                // Header text is edited as free text and kept in StringValue.
                sprdParams_Sheet1.Cells[i, 4].CellType = textTypeParam;
                sprdParams_Sheet1.Cells[i, 4].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ReportHdr2)).StringValue;                
                sprdParams_Sheet1.Cells[i, 4].HorizontalAlignment = CellHorizontalAlignment.Left;
                this.sprdParams_Sheet1.Cells[i, 2].Locked = true;
                this.sprdParams_Sheet1.Cells[i, 3].Locked = true;
                i++;
                
            }
            if (_accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider, _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ReportHdr3)).TaskNo) != null)
            {
                sprdParams_Sheet1.Cells[i, 0].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ReportHdr3)).Parameter;
                sprdParams_Sheet1.Cells[i, 1].Value = 2;
                sprdParams_Sheet1.Cells[i, 2].Value = _accAnalData.TaskDecode.FindByTaskNo(_systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ReportHdr3)).TaskNo).TaskDesc;
                sprdParams_Sheet1.Cells[i, 3].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ReportHdr3)).Description;
                sprdParams_Sheet1.Cells[i, 4].CellType = textTypeParam;
                sprdParams_Sheet1.Cells[i, 4].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ReportHdr3)).StringValue;
                sprdParams_Sheet1.Cells[i, 4].HorizontalAlignment = CellHorizontalAlignment.Left;
                this.sprdParams_Sheet1.Cells[i, 2].Locked = true;
                this.sprdParams_Sheet1.Cells[i, 3].Locked = true;
                i++;
                
            }
            if (_accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider, _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.PrepName)).TaskNo) != null)
            {
                sprdParams_Sheet1.Cells[i, 0].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.PrepName)).Parameter;
                sprdParams_Sheet1.Cells[i, 1].Value = 3;
                sprdParams_Sheet1.Cells[i, 2].Value = _accAnalData.TaskDecode.FindByTaskNo(_systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.PrepName)).TaskNo).TaskDesc;
                sprdParams_Sheet1.Cells[i, 3].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.PrepName)).Description;
                sprdParams_Sheet1.Cells[i, 4].CellType = textTypeParam;
                sprdParams_Sheet1.Cells[i, 4].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.PrepName)).StringValue;
                sprdParams_Sheet1.Cells[i, 4].HorizontalAlignment = CellHorizontalAlignment.Left;
                this.sprdParams_Sheet1.Cells[i, 2].Locked = true;
                this.sprdParams_Sheet1.Cells[i, 3].Locked = true;
                i++;
                
            }
            if (_accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider, _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.PrepNum)).TaskNo) != null)
            {
                sprdParams_Sheet1.Cells[i, 0].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.PrepNum)).Parameter;
                sprdParams_Sheet1.Cells[i, 1].Value = 4;
                sprdParams_Sheet1.Cells[i, 2].Value = _accAnalData.TaskDecode.FindByTaskNo(_systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.PrepNum)).TaskNo).TaskDesc;
                sprdParams_Sheet1.Cells[i, 3].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.PrepNum)).Description;
                sprdParams_Sheet1.Cells[i, 4].CellType = textTypeParam;
                sprdParams_Sheet1.Cells[i, 4].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.PrepNum)).StringValue;               
                sprdParams_Sheet1.Cells[i, 4].HorizontalAlignment = CellHorizontalAlignment.Left;
                this.sprdParams_Sheet1.Cells[i, 2].Locked = true;
                this.sprdParams_Sheet1.Cells[i, 3].Locked = true;
                i++;
                
            }
            if (_accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider, _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.SOLSelectOpt)).TaskNo).Order != 0)
            {
                // Combo items map to stored values by position: the item at index n has ItemData
                // "n". The stored IntValue therefore doubles as the index into termOptions and
                // must be 0 or 1. For example, IntValue 1 shows the second option, and picking the
                // first option later stores 0 through sprdParams_ComboCloseUp.
                string[] termOptions = new string[]{"Show all transactions",
                             "Only transaction with current expiration" };

                string[] termOptionsData = new string[]{ "0","1"};
                TTComboBoxCellType initializeTerm = new TTComboBoxCellType();
                initializeTerm.Items = termOptions;
                initializeTerm.ItemData = termOptionsData;
                initializeTerm.AutoSearch = FarPoint.Win.AutoSearch.MultipleCharacter;
                sprdParams_Sheet1.Cells[i, 0].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.SOLSelectOpt)).Parameter;
                sprdParams_Sheet1.Cells[i, 1].Value = 5;
                sprdParams_Sheet1.Cells[i, 2].Value = _accAnalData.TaskDecode.FindByTaskNo(_systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.SOLSelectOpt)).TaskNo).TaskDesc;
                sprdParams_Sheet1.Cells[i, 3].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.SOLSelectOpt)).Description;
                sprdParams_Sheet1.Cells[i, 4].CellType = initializeTerm;
                sprdParams_Sheet1.Cells[i, 4].Value = termOptions[_systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.SOLSelectOpt)).IntValue];
                sprdParams_Sheet1.Cells[i, 4].HorizontalAlignment = CellHorizontalAlignment.Left;
                this.sprdParams_Sheet1.Cells[i, 2].Locked = true;
                this.sprdParams_Sheet1.Cells[i, 3].Locked = true;
                i++;
                
            }
            if (_accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider, _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.CompareMods)).TaskNo) != null)
            {
                sprdParams_Sheet1.Cells[i, 0].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.CompareMods)).Parameter;
                sprdParams_Sheet1.Cells[i, 1].Value = 6;
                sprdParams_Sheet1.Cells[i, 2].Value = _accAnalData.TaskDecode.FindByTaskNo(_systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.CompareMods)).TaskNo).TaskDesc;
                sprdParams_Sheet1.Cells[i, 3].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.CompareMods)).Description;
                // The check box is shown checked only when IntValue is 1; sprdParams_Change writes
                // back 1 or 0.
                sprdParams_Sheet1.Cells[i, 4].CellType = checkBoxTypeParam;
                sprdParams_Sheet1.Cells[i, 4].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.CompareMods)).IntValue == 1;
                sprdParams_Sheet1.Cells[i, 4].HorizontalAlignment = CellHorizontalAlignment.Left;
                this.sprdParams_Sheet1.Cells[i, 2].Locked = true;
                this.sprdParams_Sheet1.Cells[i, 3].Locked = true;
                // Its Related Task cell spans this row and the next two, the settings 1040 and 1080 of the same task.
                sprdParams_Sheet1.AddSpanCell(i, 2, 3, 1);
                i++;
                
            }
            if (_accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider, _systemDefaults.FindByParameter((int)enSystemDefaultsCodes.CompareTxns).TaskNo).Order != 0)
            {
                sprdParams_Sheet1.Cells[i, 0].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.CompareTxns)).Parameter;
                sprdParams_Sheet1.Cells[i, 1].Value = 7;
                sprdParams_Sheet1.Cells[i, 2].Value = _accAnalData.TaskDecode.FindByTaskNo(_systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.CompareTxns)).TaskNo).TaskDesc;
                sprdParams_Sheet1.Cells[i, 3].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.CompareTxns)).Description;
                sprdParams_Sheet1.Cells[i, 4].CellType = checkBoxTypeParam;                
                sprdParams_Sheet1.Cells[i, 4].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.CompareTxns)).IntValue == 1;
                sprdParams_Sheet1.Cells[i, 4].HorizontalAlignment = CellHorizontalAlignment.Left;
                this.sprdParams_Sheet1.Cells[i, 2].Locked = true;
                this.sprdParams_Sheet1.Cells[i, 3].Locked = true;
                i++;
                
            }
            if (_accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider, _systemDefaults.FindByParameter((int)enSystemDefaultsCodes.ModNettStat).TaskNo).Order != 0)
            {
                sprdParams_Sheet1.Cells[i, 0].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ModNettStat)).Parameter;
                sprdParams_Sheet1.Cells[i, 1].Value = 8;
                sprdParams_Sheet1.Cells[i, 2].Value = _accAnalData.TaskDecode.FindByTaskNo(_systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ModNettStat)).TaskNo).TaskDesc;
                sprdParams_Sheet1.Cells[i, 3].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ModNettStat)).Description;
                sprdParams_Sheet1.Cells[i, 4].CellType = checkBoxTypeParam;
                sprdParams_Sheet1.Cells[i, 4].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ModNettStat)).IntValue == 1;
                sprdParams_Sheet1.Cells[i, 4].HorizontalAlignment = CellHorizontalAlignment.Left;
                this.sprdParams_Sheet1.Cells[i, 2].Locked = true;
                this.sprdParams_Sheet1.Cells[i, 3].Locked = true;
                i++;
                
            }
            // ReportHdr1 is looked up through SysDefParams rather than enSystemDefaultsCodes, and
            // it takes slot 9 after the other settings.
            if (_accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider, _systemDefaults.FindByParameter((int)SysDefParams.ReportHdr1).TaskNo).Order != 0)
            {
                sprdParams_Sheet1.Cells[i, 0].Value = _systemDefaults.FindByParameter((int)SysDefParams.ReportHdr1).Parameter;
                sprdParams_Sheet1.Cells[i, 1].Value = 9;
                sprdParams_Sheet1.Cells[i, 2].Value = _accAnalData.TaskDecode.FindByTaskNo(_systemDefaults.FindByParameter((int)SysDefParams.ReportHdr1).TaskNo).TaskDesc;
                sprdParams_Sheet1.Cells[i, 3].Value = _systemDefaults.FindByParameter((int)SysDefParams.ReportHdr1).Description;
                sprdParams_Sheet1.Cells[i, 4].CellType = textTypeParam;
                sprdParams_Sheet1.Cells[i, 4].Value = _systemDefaults.FindByParameter((int)SysDefParams.ReportHdr1).StringValue;
                sprdParams_Sheet1.Cells[i, 4].HorizontalAlignment = CellHorizontalAlignment.Left;
                this.sprdParams_Sheet1.Cells[i, 2].Locked = true;
                this.sprdParams_Sheet1.Cells[i, 3].Locked = true;
                i++;
            }
            if (_accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider, _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ScreenAmt2)).TaskNo).Order != 0)
            {
                sprdParams_Sheet1.Cells[i, 0].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ScreenAmt2)).Parameter;
                sprdParams_Sheet1.Cells[i, 1].Value = 10;
                sprdParams_Sheet1.Cells[i, 2].Value = _accAnalData.TaskDecode.FindByTaskNo(_systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ScreenAmt2)).TaskNo).TaskDesc;
                sprdParams_Sheet1.Cells[i, 3].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ScreenAmt2)).Description;
                sprdParams_Sheet1.Cells[i, 4].CellType = decimalTypeParam;
                sprdParams_Sheet1.Cells[i, 4].Value = _systemDefaults.FindByParameter((int)(enSystemDefaultsCodes.ScreenAmt2)).FloatValue;
                sprdParams_Sheet1.Cells[i, 4].HorizontalAlignment = CellHorizontalAlignment.Right;
                this.sprdParams_Sheet1.Cells[i, 2].Locked = true;
                this.sprdParams_Sheet1.Cells[i, 3].Locked = true;
                i++;
            }
            
            // Trims the sheet to the rows written. If only ScreenAmt1, PrepName and CompareMods
            // qualify, i ends at 3 and rows 3 to 10 are dropped.
            sprdParams_Sheet1.RowCount = i;
            sprdParams_Sheet1.ColumnHeader.Rows[0].Height = (float)col200h20sizer.Height;
            // Every remaining row is centred vertically and given the same height as the header
            // row.
            foreach (FarPoint.Win.Spread.Row r in sprdParams_Sheet1.Rows)
            {
                r.VerticalAlignment = CellVerticalAlignment.Center;
                r.Height = (float)this.col200h20sizer.Height;
            }

            // Edits in the grid reach _systemDefaults only through these two handlers.
            sprdParams.Change += new ChangeEventHandler(sprdParams_Change);
            sprdParams.ComboCloseUp += new EditorNotifyEventHandler(sprdParams_ComboCloseUp);


        }

        private void sprdParams_ComboCloseUp(object sender, EditorNotifyEventArgs e)
        {
            // Only the value column carries a combo. The ItemData string of the chosen item
            // becomes the stored IntValue of the setting whose code sits in column 0 of the same
            // row.
            if (e.Column == 4)
            {
                FarPoint.Win.FpCombo fcb = (FarPoint.Win.FpCombo)e.EditingControl;
                int ind = Convert.ToInt32(fcb.ItemData[fcb.SelectedIndex]);
                _systemDefaults.FindByParameter((int)sprdParams_Sheet1.Cells[e.Row,0].Value).IntValue = Convert.ToInt32(fcb.ItemData[fcb.SelectedIndex]);

                // GetChanges returns null when no row has changed, for example when the stored
                // item is picked again, and then nothing is written.
                if (_systemDefaults.GetChanges() != null)
                {

                    // A copy goes into the temporary DataSet because a DataTable can belong to
                    // only one DataSet; adding _systemDefaults itself would tie it to ds.
                    DataSet ds = new DataSet();
                    ds.Tables.Add(_systemDefaults.Copy());
                    // The whole SystemDefaults table is written to AASLocalRW.dat in the
                    // SysDataAAS folder. A nonzero return code means the write failed, and the
                    // user is shown an error.
                    using (UpdateIndexedTable uit = new UpdateIndexedTable(_ind.SysDataAAS + "\\AASLocalRW.dat", ds, "SystemDefaults"))
                    {
                        int rt = uit.Update(vdbDataLayer.IRPW, vdbDataLayer.OIRPW);
                        if (rt != 0) { QUAMERAMessageBox.Show(_IC.MainFrm, "Error saving parameters.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand); }
                    }
                    ds.Dispose();
                    // AcceptChanges runs whether or not the save succeeded, so the next GetChanges
                    // sees only later edits.
                    _systemDefaults.AcceptChanges();
                }
            }
        }
        /// <summary>
        /// Unboxes a cell value as a double. Null, or a value boxed as any other type, fails the
        /// cast and yields 0.
        /// </summary>
        private double GetCellDouble(object val)
        {
            double rtn;
            try
            {
                rtn = (double)val;
            }
            catch
            {
                rtn = 0;
            }
            return rtn;
        }
        /// <summary>
        /// Returns the value's text, or an empty string when the value is null.
        /// </summary>
        private string GetCellString(object val)
        {
            string rtn;
            try
            {
                rtn = val.ToString();
            }
            catch
            {
                rtn = "";
            }
            return rtn;
        }
        /// <summary>
        /// Chooses the storage field from the cell type in column 4. Number cells write FloatValue,
        /// text cells write StringValue, date cells write an integer date through
        /// DataUtil.DateTimeToIntDate, and check boxes write 1 or 0 into IntValue. The setting is
        /// found by the parameter code in hidden column 0.
        /// </summary>
        private void sprdParams_Change(object sender, ChangeEventArgs e)
        {
            

            if (sprdParams_Sheet1.Cells[e.Row, 4].CellType is NumberCellType)
            {
                _systemDefaults.FindByParameter((int)sprdParams_Sheet1.Cells[e.Row,0].Value).FloatValue = GetCellDouble(sprdParams_Sheet1.Cells[e.Row, 4].Value);
            }
            if (sprdParams_Sheet1.Cells[e.Row, 4].CellType is TextCellType)
            {
                _systemDefaults.FindByParameter((int)sprdParams_Sheet1.Cells[e.Row, 0].Value).StringValue = GetCellString(sprdParams_Sheet1.Cells[e.Row, 4].Value); ;
            }
            if (sprdParams_Sheet1.Cells[e.Row, 4].CellType is DateTimeCellType)
            {
                _systemDefaults.FindByParameter((int)sprdParams_Sheet1.Cells[e.Row, 0].Value).IntValue = DataUtil.DateTimeToIntDate((DateTime)sprdParams_Sheet1.Cells[e.Row, 4].Value);
            }
            if (sprdParams_Sheet1.Cells[e.Row, 4].CellType is CheckBoxCellType)
            {
                // Checked stores 1 and unchecked stores 0, matching the IntValue == 1 test used
                // when the grid is filled.
                _systemDefaults.FindByParameter((int)sprdParams_Sheet1.Cells[e.Row, 0].Value).IntValue = (bool)sprdParams_Sheet1.Cells[e.Row, 4].Value ? 1 : 0;
            }
            // Uses the same save sequence as sprdParams_ComboCloseUp: copy into a temporary
            // DataSet, write AASLocalRW.dat, report a nonzero return, then accept the changes.
            if (_systemDefaults.GetChanges() != null)
            {

                DataSet ds = new DataSet();
                ds.Tables.Add(_systemDefaults.Copy());
                
                using (UpdateIndexedTable uit = new UpdateIndexedTable(_ind.SysDataAAS + "\\AASLocalRW.dat", ds, "SystemDefaults"))
                {
                    int rt = uit.Update(vdbDataLayer.IRPW, vdbDataLayer.OIRPW);
                    if (rt != 0) { QUAMERAMessageBox.Show(_IC.MainFrm, "Error saving parameters.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand); }
                }
                ds.Dispose();
                _systemDefaults.AcceptChanges();
            }

        }
        /// <summary>
        /// On hover over the GC_COMMENTS column, shows the full comment text kept in the cell Tag;
        /// the visible cell holds only the placeholder set in _reviewModSelect_selectMod. Other
        /// columns, and a missing or empty Tag, show no tip.
        /// </summary>
        private void sprdModTasks_TextTipFetch(object sender, TextTipFetchEventArgs e)
        {
            FpSpread spd = (FpSpread)sender;
            if (e.Column == (int)enGridColumns.GC_COMMENTS && spd.ActiveSheet.Cells[e.Row, e.Column].Tag != null && spd.ActiveSheet.Cells[e.Row, e.Column].Tag.ToString().Length > 0)
            {
                e.TipText = spd.ActiveSheet.Cells[e.Row, e.Column].Tag.ToString();
                e.ShowTip = true;
                e.WrapText = true;
            }
            else
            {
                e.ShowTip = false;
            }
        }
        /// <summary>
        /// Applies the same Tag-based tip rule to sprdWPTasks, keyed on the GC_WP_COMMENTS column.
        /// </summary>
        private void sprdWPTasks_TextTipFetch(object sender, TextTipFetchEventArgs e)
        {
            FpSpread spd = (FpSpread)sender;
            if (e.Column == (int)enGridColumns.GC_WP_COMMENTS && spd.ActiveSheet.Cells[e.Row, e.Column].Tag != null && spd.ActiveSheet.Cells[e.Row, e.Column].Tag.ToString().Length > 0)
            {
                e.TipText = spd.ActiveSheet.Cells[e.Row, e.Column].Tag.ToString();
                e.ShowTip = true;
                e.WrapText = true;
            }
            else
            {
                e.ShowTip = false;
            }
        }
        /// <summary>
        /// sprdStrtTasks uses the same column index and the same Tag rule as sprdWPTasks.
        /// </summary>
        private void sprdStrtTasks_TextTipFetch(object sender, TextTipFetchEventArgs e)
        {
            //show tip for judgmental required comments
            FpSpread spd = (FpSpread)sender;
            if (e.Column == (int)enGridColumns.GC_WP_COMMENTS && spd.ActiveSheet.Cells[e.Row, e.Column].Tag != null && spd.ActiveSheet.Cells[e.Row, e.Column].Tag.ToString().Length > 0)
            {
                e.TipText = spd.ActiveSheet.Cells[e.Row, e.Column].Tag.ToString();
                e.ShowTip = true;
                e.WrapText = true;
            }
            else
            {
                e.ShowTip = false;
            }

        }
        #endregion

        #region reviewSelect
        /// <summary>
        /// Switches the control to another review and does nothing when ReviewNo is already
        /// current. When the save button is enabled, the user chooses first: Yes saves, No discards
        /// through btnCancel_Click, and Cancel keeps the current review.
        /// </summary>
        private void _reviewSelect_selectReview(int ReviewNo)
        {
            

            if (_currentReviewNo != ReviewNo)
            {
                if (btnSave.Enabled)
                {
                    DialogResult answer = QUAMERAMessageBox.Show(this, "The current analysis data has changed.  Save? ", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (answer == DialogResult.Yes)
                    {
                        //y using shortcut code to trigger save
                        object sender = new object();
                        sender = "Not Closing";
                        btnSave_Click(sender, null);
                    }
                    else if (answer == DialogResult.No)
                    {
                        //y using shortcut code to trigger cancel
                        object sender = new object();
                        sender = "Not Closing";
                        btnCancel_Click(sender, null);
                    }
                    else//'cancel
                    {
                        
                        // Cancel puts the combo back on the current review and returns without
                        // loading. If resetting the combo raises this handler again, the equality
                        // check at the top makes that call do nothing.
                        _reviewSelect.cmbReviewList.SelectedValue = _currentReviewNo;
                        return;
                    }
                }
                // The chosen review already exists, so _newReview is cleared before LoadReview
                // receives it.
                _currentReviewNo = ReviewNo;
                _newReview = false;

                LoadReview(_newReview);
            }
        }

        /// <summary>
        /// Deletes the current review together with its task and period rows. Confirmation is asked
        /// only when PartialReviewExistsInControl returns true; otherwise the deletion goes ahead
        /// at once.
        /// </summary>
        private void _reviewSelect_DeleteReview()
        {
            DialogResult answer = DialogResult.Yes;

            if (PartialReviewExistsInControl())
            {
                answer = QUAMERAMessageBox.Show(this, "Continuing will delete this reivew from the current QUAMERA file.  Continue?", "Delete Review", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else
            {
                answer = DialogResult.Yes;
            }
            if (answer == DialogResult.Yes)
            {

                // Select returns an array, so deleting rows inside the loop does not disturb the
                // enumeration. The module task, general task and period rows of the review are
                // deleted first, and the review row last.
                foreach (DataRow r in _IC.DMIAcctAnal.ModuleTasks.Select("ReviewNo = " + _currentReviewNo.ToString()))
                {
                    dsAcctAnal.ModuleTasksRow mt = (dsAcctAnal.ModuleTasksRow)r;
                    mt.Delete();
                }

                foreach (DataRow r in _IC.DMIAcctAnal.GeneralTasks.Select("ReviewNo = " + _currentReviewNo.ToString()))
                {
                    dsAcctAnal.GeneralTasksRow gt = (dsAcctAnal.GeneralTasksRow)r;
                    gt.Delete();
                }

                foreach (DataRow r in _IC.DMIAcctAnal.PeriodList.Select("ReviewNo=" + _currentReviewNo.ToString()))
                {
                    dsAcctAnal.PeriodListRow pl = (dsAcctAnal.PeriodListRow)r;
                    pl.Delete();
                }

                _IC.DMIAcctAnal.Review.FindByReviewNo(_currentReviewNo).Delete();

                // Falls back to the first review still present; Select with CurrentRows skips the
                // rows just marked deleted. If no review is left, the number stays -1 and
                // _newReview stays true, so a blank review is loaded.
                _currentReviewNo = -1;
                _newReview = true;
                foreach (DataRow r in _IC.DMIAcctAnal.Review.Select("", "", DataViewRowState.CurrentRows))
                {
                    dsAcctAnal.ReviewRow rv = (dsAcctAnal.ReviewRow)r;
                    _currentReviewNo = rv.ReviewNo;
                    _newReview = false;
                    break;
                }

                UpdateUserSelectionSettings();

                LoadReview(_newReview);
                //y shortcut code to save parameters but not to close
                object sender=new object();
                sender = "NotClosing";
                // btnSave_Click runs with a string sender after the new review is loaded. The
                // save, add and remove buttons are then disabled, and DataChanged is raised only
                // when a blank review was loaded.
                btnSave_Click(sender, null);
                btnSave.Enabled = false;
                btnAdd.Enabled = false;
                btnRemove.Enabled = false;
                if (_newReview == true)
                {
                    this.DataChanged();
                }
            }
        }

        private void _reviewSelect_AddReview()
        {
            // Starts a new blank review. The save prompt appears only when the save button is
            // enabled and PartialReviewExistsInControl returns true; Cancel returns without
            // loading.
            if (btnSave.Enabled && PartialReviewExistsInControl())
            {
                DialogResult answer = QUAMERAMessageBox.Show(this, "Current review has unsaved changes.  Save changes?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                object sender = "NotClosing";
                if (answer == DialogResult.Yes)
                {
                    btnSave_Click(sender, null);
                }
                else if (answer == DialogResult.No)
                {
                    btnCancel_Click(sender, null);
                }
                else
                {
                    return;
                }
            }

            // LoadReview is given true so a blank review is loaded. Afterwards the save, add and
            // remove buttons are disabled, and DataChanged runs if _newReview is still true.
            _newReview = true;
            LoadReview(_newReview);

            btnSave.Enabled = false;
            btnAdd.Enabled = false;
            btnRemove.Enabled = false;
            if (_newReview == true)
            {
                this.DataChanged();
            }
        }

        private void _reviewModSelect_selectMod(int ModNo)
        {
            // Rebuilds the module task grid for one module. _selectedModtasks is emptied, then
            // filled only when _selectedMods has any entry, using the rows of _modTasks for ModNo
            // sorted by Order; otherwise the grid is bound to an empty table.
            sprdModTasks.SuspendLayout();
            _selectedModtasks.Clear();

            if (_selectedMods.Count() > 0)
            {
                foreach (DataRow dr in _modTasks.Select("ModNo=" + ModNo.ToString(), "Order"))
                {
                    AccAnalData.ModTaskListRow mt = (AccAnalData.ModTaskListRow)dr;
                    // ImportRow keeps each row's RowState, so AcceptChanges after the loop marks
                    // all copied rows as unchanged.
                    _selectedModtasks.ImportRow(mt);

                }
                _selectedModtasks.AcceptChanges();
            }

            sprdModTasks.DataSource = _selectedModtasks;

            // Moves each comment into the cell Tag and shows a fixed placeholder in its place;
            // sprdModTasks_TextTipFetch reads the Tag back as the hover tip. This must run after
            // the DataSource is set, because the comment values only appear once the grid is
            // bound.
            foreach (FarPoint.Win.Spread.Row r in sprdModTasks_Sheet1.Rows)
            {
                sprdModTasks_Sheet1.Cells[r.Index, (int)enGridColumns.GC_COMMENTS].Tag = sprdModTasks_Sheet1.Cells[r.Index, (int)enGridColumns.GC_COMMENTS].Value.ToString();
                sprdModTasks_Sheet1.Cells[r.Index, (int)enGridColumns.GC_COMMENTS].Value = "< ? >                                                           ";
            }
            FormatTaskGrid(sprdModTasks_Sheet1,sprdModTasks);
            // setModuleSelect runs only while the module tasks tab is selected and ModNo is not 0.
            if (tbAAS.SelectedTab == ModuleTasks && ModNo != 0)
            {
                setModuleSelect(ModNo);
            }

            // Restores the previously active row and scrolls it to the vertical centre.
            // ResumeLayout comes after all these changes, so the grid lays out once.
            sprdModTasks_Sheet1.ActiveRowIndex = _currentModTaskRow;
            sprdModTasks.ShowRow(0, _currentModTaskRow, VerticalPosition.Center);
            sprdModTasks.ResumeLayout();


        }

        private void SetReviewSelect()
        {
            // Refills the review selector. Loading stays true for the whole setup and is cleared
            // at the end. The reviewer and QA names come from the current review row, so
            // _currentReviewNo must match a row in Review.
            _reviewSelect.Loading = true;
            // Works on a merged copy, so the date prefixes added below change only the combo's
            // table and not _IC.DMIAcctAnal.Review.
            _reviews = new dsAcctAnal.ReviewDataTable();
            _reviews.Merge(_IC.DMIAcctAnal.Review);
            _reviewSelect.ReviewName = _reviews.FindByReviewNo(_currentReviewNo).ReviewerName;
            _reviewSelect.QAName = _reviews.FindByReviewNo(_currentReviewNo).QAName;
            foreach (DataRow dr in _reviews.Select("", "", DataViewRowState.CurrentRows))
            {
                dsAcctAnal.ReviewRow rv = (dsAcctAnal.ReviewRow)dr;

                DateTime dtt = DataUtil.IntDateToDateTime(rv.StartDT);
                // Each description becomes the start date as a short date string, followed by " -
                // " and the old description when that is not empty. An empty description leaves
                // the date alone.
                rv.ReviewDesc = dtt.ToShortDateString() + (rv.ReviewDesc.Length > 0 ? " - " + rv.ReviewDesc : "");
                
            }
            // AcceptChanges commits the new descriptions and removes any rows merged in as
            // deleted, which the loop above skipped.
            _reviews.AcceptChanges();

            // The combo displays ReviewDesc and uses ReviewNo as its value, so SelectedValue can
            // be set directly to the current review number.
            _reviewSelect.cmbReviewList.DataSource = _reviews;
            _reviewSelect.cmbReviewList.ValueMember = "ReviewNo";
            _reviewSelect.cmbReviewList.DisplayMember = "ReviewDesc";
            _reviewSelect.cmbReviewList.SelectedValue = _currentReviewNo;

            UpdateUserSelectionSettings();

            _reviewSelect.Update();

            _reviewSelect.Loading = false;
        }
        #endregion
    }
    // end of control class
}
