/*
 * Lays out the individual estimated-payment penalty screen, works out installment due dates,
 * builds the default penalty records from module transcript rows, and then saves or discards the
 * edits. SetDefaultPenaltyInd drives the setup: it clears the filer flags and sets a 12-month
 * period. It then calls SetSeptYear, SetFormYearsInd and SetInstallmentDatesInd in that order, and
 * uses the resulting _calcInstDate fields to sort payment rows into installments before writing
 * calc and penalty summary rows. _formYear, shared by most methods, picks grid row counts, label
 * texts, panel heights and which cells the transaction filters answer to. Part2TxnFilter and
 * Part4TxnFilter set _txnType, _quarterSelect and the reload flags that ReloadSpread later acts on
 * and clears.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using DataVdb;
using TypedDataSets;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using DMICustomMessageBox;

#endregion

namespace InterestNet
{
    public sealed partial class EstimatedPaySpreadProcessing
    {
        #region Methods

        /// <summary>
        /// Saves the size of the grid.
        /// </summary>

        public void SaveGridSizeInd()
        {
            // SettingSize is true while ResizePart1GridInd applies stored heights; returning here
            // keeps a call made during that work from writing those same heights back.
            if (SettingSize)
            {
                return; 
            }

            // The top panel has one stored height for every form year, so it is saved before the
            // year test.
            _IC.MainFrm.SH.EstPayGridSize.PnlTopHeight235 = _estPayForm.pnlTopHolder.Height;

            // The pnlSp1 height goes to one of three stored slots by form year. The 2009 test and
            // the 2003-to-2008-or-2010-onward test both use PnlSp1Height161, the 1994-to-2002
            // range uses PnlSp1Height65, and 1993 or earlier uses PnlSp1Height49.
            // ResizePart1GridInd reads these slots back when it restores the layout.
            if (_formYear == 2009)
            {
                _IC.MainFrm.SH.EstPayGridSize.PnlSp1Height161 = _estPayForm.pnlSp1.Height;
            }
            else if (DataUtil.Between(_formYear, 2003, 2008) ||
                     _formYear >= 2010)
            {
                _IC.MainFrm.SH.EstPayGridSize.PnlSp1Height161 = _estPayForm.pnlSp1.Height;
            }
            else if (DataUtil.Between(_formYear, 1994, 2002))
            {
                _IC.MainFrm.SH.EstPayGridSize.PnlSp1Height65 = _estPayForm.pnlSp1.Height;
            }
            else if (_formYear <= 1993)
            {
                _IC.MainFrm.SH.EstPayGridSize.PnlSp1Height49 = _estPayForm.pnlSp1.Height;
            }
        }

        /// <summary>
        /// Resizes the part1 grid ind.
        /// </summary>

        private void ResizePart1GridInd()
        {
            // Raised first so SaveGridSizeInd ignores calls while the heights below are being set.
            SettingSize = true;
            _estPayForm.pnlTopHolder.Height = _IC.MainFrm.SH.EstPayGridSize.PnlTopHeight235;

            // Farmer layout: 2009 gets six rows, every other year from 1994 gets five, and 1993 or
            // earlier gets four. For example, a farmer in 2009 sets six rows here and the != 2009
            // test below keeps it. A farmer in 2000 skips this pair and takes five rows from the
            // inner block.
            if (_penEstIndCalc.Farmer == 1)
            {
                if (_formYear == 2009)
                {
                    _part1GridRowQty = 6;
                }
                else if (_formYear >= 2010)
                {
                    _part1GridRowQty = 5;
                }

                if (_formYear >= 1994)
                {
                    if (_formYear != 2009)
                    {
                        _part1GridRowQty = 5;
                    }
                    // Every farmer year from 1994 shares the PnlSp1Height65 slot and puts the
                    // Reasons for Filing text on lblPart1, matching PositionGridsInd, which keeps
                    // sprPart1 in pnlSp1 for farmers.
                    _estPayForm.pnlSp1.Height = _IC.MainFrm.SH.EstPayGridSize.PnlSp1Height65;
                    _estPayForm.lblPart1.Text = "Part I - Reasons for Filing";
                }
                else if (_formYear <= 1993)
                {
                    _part1GridRowQty = 4;
                    _estPayForm.pnlSp1.Height = _IC.MainFrm.SH.EstPayGridSize.PnlSp1Height49;
                    _estPayForm.lblPart1.Text = "Part I - Reasons for Filing";
                }
            }
            else if (_formYear == 2009)
            {
                // Non-farmer 2009 has six Reasons for Filing rows against five for the other years
                // from 2003; both use the PnlSp1Height161 slot.
                _part1GridRowQty = 6;
                _estPayForm.pnlSp1.Height = _IC.MainFrm.SH.EstPayGridSize.PnlSp1Height161;
                // From 2003 on, PositionGridsInd moves sprPart2 into pnlSp1 for non-farmers, so
                // the Reasons for Filing text goes on lblPart2 to match that swapped order.
                _estPayForm.lblPart2.Text = "Part II - Reasons for Filing.  Check the applicable boxes.  If none apply, do not file Form 2210.";
            }
            else if (DataUtil.Between(_formYear, 2003, 2008) ||
                     _formYear >= 2010)
            {
                _part1GridRowQty = 5;
                _estPayForm.pnlSp1.Height = _IC.MainFrm.SH.EstPayGridSize.PnlSp1Height161;
                _estPayForm.lblPart2.Text = "Part II - Reasons for Filing.  Check the applicable boxes.  If none apply, do not file Form 2210.";
            }
            else if (DataUtil.Between(_formYear, 1994, 2002))
            {
                // Before 2003 the parts keep their plain order, so the text goes on lblPart1, with
                // the PnlSp1Height65 or PnlSp1Height49 slot chosen by year.
                _part1GridRowQty = 5;
                _estPayForm.pnlSp1.Height = _IC.MainFrm.SH.EstPayGridSize.PnlSp1Height65;
                _estPayForm.lblPart1.Text = "Part I - Reasons for Filing";
            }
            else if (_formYear <= 1993)
            {
                _part1GridRowQty = 4;
                _estPayForm.pnlSp1.Height = _IC.MainFrm.SH.EstPayGridSize.PnlSp1Height49;
                _estPayForm.lblPart1.Text = "Part I - Reasons for Filing";
            }

            _estPayForm.sprPart1_Sheet1.Rows.Count = _part1GridRowQty;
            // Cleared when the method finishes; from then on SaveGridSizeInd stores sizes again.
            SettingSize = false;
        }

        /// <summary>
        /// Resizes the part2 grid ind.
        /// </summary>

        private void ResizePart2GridInd()
        {
            // Part 2 row counts by form year are 10 from 2003, 14 for 2002, 13 for 1998–2001, and
            // 12 for 1994–1997 and for 1993 or earlier. These layouts fix which cell coordinates
            // Part2TxnFilter answers to.
            if (_formYear >= 2003)
            {
                _part2GridRowQty = 10;
                // lblPart1 is also written by ResizePart1GridInd, so whichever of the two methods
                // runs later sets its final text. For a farmer from 2003 they write different
                // texts to this label; for a non-farmer from 2003 they write to different labels.
                _estPayForm.lblPart1.Text = "Part I Required Annual Payment";
            }
            else if (_formYear == 2002)
            {
                _part2GridRowQty = 14;
                // Before 2003 the Required Annual Payment text sits on lblPart2, the plain part
                // order that PositionGridsInd keeps for those years.
                _estPayForm.lblPart2.Text = "Part II - Required Annual Payment";
            }
            else if (InList(_formYear, new int[] { 1998, 1999, 2000, 2001 }))
            {
                _part2GridRowQty = 13;
                _estPayForm.lblPart2.Text = "Part II - Required Annual Payment";
            }
            else if (InList(_formYear, new int[] { 1994, 1995, 1996, 1997 }))
            {
                _part2GridRowQty = 12;
                _estPayForm.lblPart2.Text = "Part II - Required Annual Payment";
            }
            else if (_formYear <= 1993)
            {
                _part2GridRowQty = 12;
                _estPayForm.lblPart2.Text = "Part II - All Filers Must Complete This Part";
            }
            _estPayForm.sprPart2_Sheet1.Rows.Count = _part2GridRowQty;
        }

        /// <summary>
        /// Resizes the part2 installment grid ind.
        /// </summary>

        private void ResizePart2InstallmentGridInd()
        {
            // The installment grid has one fixed layout with no form-year test: the label is
            // shown, and the panel height and row count are both set to 15.
            _estPayForm.lblPart4.Visible = true;
            _estPayForm.pnlPart4.Height = 15;
            _part4GridRowQty = 15;
            _estPayForm.sprPart4_Sheet1.Rows.Count = _part4GridRowQty;
        }

        /// <summary>
        /// Sets the installment dates ind.
        /// </summary>
        /// <remarks>Rule: For most taxpayers, the amount of each installment is 25% of the required annual payment.  To determine the required annual payment, the taxpayer may use the Required Annual Payment Worksheet included in the instructions as a guide. However, the final determination of the required annual payment is subject to adjustment by the Internal Revenue Service.
        /// (See Prob. P51 for filers with annualized income.)</remarks>

        private void SetInstallmentDatesInd()
        {
            // Every date starts at DateTime.MinValue, which marks an installment that does not
            // exist. Later steps overwrite only the dates that apply, and the payment bands and
            // calc row in SetDefaultPenaltyInd use whatever is left.
            _calcInstDate1 = DateTime.MinValue;
            _calcInstDate2 = DateTime.MinValue;
            _calcInstDate3 = DateTime.MinValue;
            _calcInstDate4 = DateTime.MinValue;
            _calcInstDate6 = DateTime.MinValue;
            int d;

            // Each due date is the 15th of the month a fixed number of months after _taxYearStart,
            // and the 15th exists in every month. Installment 1 is five months on when _NRAlian is
            // 1, the full period (_perMonths) on when _farmFish is 1, and otherwise three months
            // on. A period starting in month 1 gives month 4, day 15.
            if (_NRAlian == 1)
            {
                _calcInstDate1 = new DateTime(_taxYearStart.AddMonths(5).Year, _taxYearStart.AddMonths(5).Month, 15);
            }
            else if (_farmFish == 1)
            {
                _calcInstDate1 = new DateTime(_taxYearStart.AddMonths(_perMonths).Year, _taxYearStart.AddMonths(_perMonths).Month, 15);
            }
            else
            {
                _calcInstDate1 = new DateTime(_taxYearStart.AddMonths(3).Year, _taxYearStart.AddMonths(3).Month, 15);
            }

            // A date equal to the first fixed literal is replaced by the second. Dates 1 to 4 each
            // get this check, but _calcInstDate6 does not. The invariant culture keeps the
            // month/day order of the literals independent of the machine's regional settings.
            if (_calcInstDate1 == DateTime.Parse("09/15/2001", CultureInfo.InvariantCulture))
            {
                _calcInstDate1 = DateTime.Parse("09/24/2001", CultureInfo.InvariantCulture);
            }

            // Installment 2 is absent for a four-month period. Otherwise it is eight months on for
            // _NRAlian, four months on for a five-month period, and five months on for all others,
            // so a 12-month period starting in month 1 puts it in month 6.
            if (_perMonths == 4)
            {
                _calcInstDate2 = DateTime.MinValue;
            }
            else
            {
                d = (_NRAlian == 1) ? 8 : (_perMonths == 5) ? 4 : 5;
                _calcInstDate2 = new DateTime(_taxYearStart.AddMonths(d).Year, _taxYearStart.AddMonths(d).Month, 15);
            }

            // A _farmFish filer has a single installment at the end of the period, so dates 2, 3
            // and 4 are each cleared after being computed.
            if (_farmFish == 1)
            {
                _calcInstDate2 = DateTime.MinValue;
            }

            if (_calcInstDate2 == DateTime.Parse("09/15/2001", CultureInfo.InvariantCulture))
            {
                _calcInstDate2 = DateTime.Parse("09/24/2001", CultureInfo.InvariantCulture);
            }

            // Installment 3 needs at least seven months. Its offset is the whole period for
            // _NRAlian, six months for a 7-month period, seven for an 8-month period and eight for
            // 9 months or more. A 12-month period starting in month 1 gives month 9.
            if (_perMonths < 7)
            {
                _calcInstDate3 = DateTime.MinValue;
            }
            else
            {
                if (_NRAlian == 1)
                {
                    d = _perMonths;
                }
                else if (_perMonths == 7)
                {
                    d = 6;
                }
                else if (_perMonths == 8)
                {
                    d = 7;
                }
                else
                {
                    d = 8;
                }

                _calcInstDate3 = new DateTime(_taxYearStart.AddMonths(d).Year, _taxYearStart.AddMonths(d).Month, 15); 
            }

            if (_farmFish == 1)
            {
                _calcInstDate3 = DateTime.MinValue;
            }

            if (_calcInstDate3 == DateTime.Parse("09/15/2001", CultureInfo.InvariantCulture))
            {
                _calcInstDate3 = DateTime.Parse("09/24/2001", CultureInfo.InvariantCulture);
            }

            // Installment 4 needs at least ten months and never applies to _NRAlian. It falls the
            // full period length after the start, so a 12-month period starting in month 1 gives
            // month 1 of the next year.
            if (_perMonths < 10 || _NRAlian == 1)
            {
                _calcInstDate4 = DateTime.MinValue;
            }
            else
            {
                d = _perMonths;
                _calcInstDate4 = new DateTime(_taxYearStart.AddMonths(d).Year, _taxYearStart.AddMonths(d).Month, 15);
            }

            if (_farmFish == 1)
            {
                _calcInstDate4 = DateTime.MinValue;
            }

            if (_calcInstDate4 == DateTime.Parse("09/15/2001", CultureInfo.InvariantCulture))
            {
                _calcInstDate4 = DateTime.Parse("09/24/2001", CultureInfo.InvariantCulture);
            }

            // _calcInstDate6 is set to the 1st of month 10 of _septYear only when some installment
            // falls on the 15th of month 9 of that year and both _septYear and _formYear have
            // reached _startOfDeferredPeriod. _septYear must be a valid year (1 to 9999) or these
            // DateTime constructors throw ArgumentOutOfRangeException. The fixed-literal
            // replacement above runs first, so a replaced date is compared in its new form.
            if ((_calcInstDate1 == new DateTime(_septYear, 9, 15)) ||
                (_calcInstDate2 == new DateTime(_septYear, 9, 15)) ||
                (_calcInstDate3 == new DateTime(_septYear, 9, 15)) ||
                (_calcInstDate4 == new DateTime(_septYear, 9, 15)))
            {
                if (_septYear >= _startOfDeferredPeriod && _formYear >= _startOfDeferredPeriod)
                {
                    _calcInstDate6 = new DateTime(_septYear, 10, 1);
                }
            }

            // _defper records which installment hit the month 9 date, as its number plus one: 2
            // for installment 1 up to 5 for installment 4. The tests run in order, so the
            // highest-numbered match wins; without a deferred date it is 0.
            if (_calcInstDate6 != DateTime.MinValue)
            {
                if (_calcInstDate1 == new DateTime(_septYear, 9, 15))
                {
                    _defper = 2;
                }
                if (_calcInstDate2 == new DateTime(_septYear, 9, 15))
                {
                    _defper = 3;
                }
                if (_calcInstDate3 == new DateTime(_septYear, 9, 15))
                {
                    _defper = 4;
                }
                if (_calcInstDate4 == new DateTime(_septYear, 9, 15))
                {
                    _defper = 5;
                }
            }
            else
            {
                _defper = 0;
            }

            // Any of dates 1 to 4 and 6 on or after noIntstDate and before nextPeriod is moved to
            // nextPeriod; for example, the 15th of noIntstDate's month becomes nextPeriod.
            // DateTime.MinValue lies before this window, so absent installments stay absent. This
            // runs after _defper is chosen, so _defper reflects the dates before the move.
            DateTime noIntstDate = new DateTime(2020, 4, 1);
            DateTime nextPeriod = new DateTime(2020, 7, 15);
        
            if (_calcInstDate1 >= noIntstDate && _calcInstDate1 < nextPeriod)
            {
                _calcInstDate1 = nextPeriod;
            }

            if (_calcInstDate2 >= noIntstDate && _calcInstDate2 < nextPeriod)
            {
                _calcInstDate2 = nextPeriod;
            }

            if (_calcInstDate3 >= noIntstDate && _calcInstDate3 < nextPeriod)
            {
                _calcInstDate3 = nextPeriod;
            }

            if (_calcInstDate4 >= noIntstDate && _calcInstDate4 < nextPeriod)
            {
                _calcInstDate4 = nextPeriod;
            }

            if (_calcInstDate6 >= noIntstDate && _calcInstDate6 < nextPeriod)
            {
                _calcInstDate6 = nextPeriod;
            }
        }

        /// <summary>
        /// Positions the grids ind.
        /// </summary>

        private void PositionGridsInd()
        {
            if (_penEstIndCalc.Farmer == 1)
            {
                if (_estPayForm.pnlSp1.Controls.Contains(_estPayForm.sprPart2))
                {
                    _estPayForm.pnlSp1.Controls.Remove(_estPayForm.sprPart2);
                    _estPayForm.pnlSp2.Controls.Remove(_estPayForm.sprPart1);
                    _estPayForm.pnlSp1.Controls.Add(_estPayForm.sprPart1);
                    _estPayForm.pnlSp2.Controls.Add(_estPayForm.sprPart2);
                }
            }
            else if (_formYear >= 2003)
            {
                if (_estPayForm.pnlSp1.Controls.Contains(_estPayForm.sprPart1))
                {
                    _estPayForm.pnlSp1.Controls.Remove(_estPayForm.sprPart1);
                    _estPayForm.pnlSp2.Controls.Remove(_estPayForm.sprPart2);
                    _estPayForm.pnlSp1.Controls.Add(_estPayForm.sprPart2);
                    _estPayForm.pnlSp2.Controls.Add(_estPayForm.sprPart1);
                }
            }
            else
            {
                if (_estPayForm.pnlSp1.Controls.Contains(_estPayForm.sprPart2))
                {
                    _estPayForm.pnlSp1.Controls.Remove(_estPayForm.sprPart2);
                    _estPayForm.pnlSp2.Controls.Remove(_estPayForm.sprPart1);
                    _estPayForm.pnlSp1.Controls.Add(_estPayForm.sprPart1);
                    _estPayForm.pnlSp2.Controls.Add(_estPayForm.sprPart2);
                }
            }
        }

        /// <summary>
        /// Sets the default penalty ind.
        /// </summary>

        private void SetDefaultPenaltyInd()
        {
            // The Ind dataset is created on demand so that the row adds below always have a
            // target.
            if (_IC.DMIPenEstPayInd == null)
            {
                _IC.DMIPenEstPayInd = new dsPenEstPayInd();
            }

            // Each non-excluded TranCD 766 row for this module gets a PenEstIndFuel row. Rows with
            // a TranVal entry of "253" under value code 6239 or 5076 are skipped, a check made
            // only when _IC.DMIProc is not null.
            foreach (DataRow row in _IC.DMIModule.Transcript.Select("ModNo=" + _modNo.ToString() + " and TranCD=766 and Excluded = 0"))
            {
                dsModule.TranscriptRow txnRow = (dsModule.TranscriptRow)row;

                if (_IC.DMIProc != null)
                {
                    if (_IC.DMIProc.TranVal.FindByModNoTxnNoValCDsValue(_modNo, txnRow.TxnNo, 6239, "253") != null)
                    {
                        continue;
                    }

                    if (_IC.DMIProc.TranVal.FindByModNoTxnNoValCDsValue(_modNo, txnRow.TxnNo, 5076, "253") != null)
                    {
                        continue;
                    }
                }

                _IC.DMIPenEstPayInd.PenEstIndFuel.AddPenEstIndFuelRow(_modNo, txnRow.TxnNo);
            }

            // Filer flags are reset before SetInstallmentDatesInd runs because _NRAlian and
            // _farmFish pick its branches. With both at 0 and a 12-month period, the offsets are
            // 3, 5, 8 and 12 months.
            _dateOfDeath = DateTime.MinValue;
            _NRAlian = 0;
            _farmFish = 0;
            _noPriorRet = 0;

            // The default is a 12-month period, as for corporations; a period length left from
            // an earlier module is not carried over. The start is the end minus the period length
            // plus one day. For example, an end of 31 Dec 2019 gives a start of 1 Jan 2019.
            _perMonths = 12;
            _taxYearStart = _taxYearEnd.AddMonths(-_perMonths).AddDays(1);
            // Order matters here. SetSeptYear runs before SetInstallmentDatesInd, which reads
            // _septYear. SetFormYearsInd(1) reads the period fields set above and sets the
            // _formYear that SetInstallmentDatesInd also uses.
            SetSeptYear();
            SetFormYearsInd(1);

            // _formYears is the same list object that SetFormYearsInd refilled in place, so the
            // data source is cleared first to make the combo box bind to it again. SetByMethodCode
            // is raised around these assignments and lowered after.
            _estPayProc.SetByMethodCode = true;
            _estPayProc.cmbFormYears.DataSource = null;
            _estPayProc.cmbFormYears.DataSource = _formYears;
            _estPayProc.cmbFormYears.Text = _formYear.ToString();
            _estPayProc.SetByMethodCode = false;

            SetInstallmentDatesInd();

            // With _tcList at 0, each non-excluded payment row (TranCD 430, 660, 610 or 5010) is
            // placed in an installment by its date, allowing seven days past each due date. On or
            // before date 1 plus 7 is installment 1, date 1 plus 8 to date 2 plus 7 is installment
            // 2, and so on. A payment 8 days after date 1 lands in installment 2.
            if (_tcList == 0)
            {
                foreach (DataRow row in _IC.DMIModule.Transcript.Select("ModNo =" + _modNo.ToString() + " and TranCD in (430,660,610,5010) and Excluded=0"))
                {
                    dsModule.TranscriptRow txnRow = (dsModule.TranscriptRow)row;

                    if (DataUtil.IntDateToDateTime(txnRow.TxnDT) <= _calcInstDate1.AddDays(7))
                    {
                        _IC.DMIPenEstPayInd.PenEstIndPayments.AddPenEstIndPaymentsRow(_modNo, 1, txnRow.TxnNo);
                    }
                    else if (DataUtil.Between(DataUtil.IntDateToDateTime(txnRow.TxnDT), _calcInstDate1.AddDays(8), _calcInstDate2.AddDays(7)))
                    {
                        _IC.DMIPenEstPayInd.PenEstIndPayments.AddPenEstIndPaymentsRow(_modNo, 2, txnRow.TxnNo);
                    }
                    else if (DataUtil.Between(DataUtil.IntDateToDateTime(txnRow.TxnDT), _calcInstDate2.AddDays(8), _calcInstDate3.AddDays(7)))
                    {
                        _IC.DMIPenEstPayInd.PenEstIndPayments.AddPenEstIndPaymentsRow(_modNo, 3, txnRow.TxnNo);
                    }
                    else if (DataUtil.Between(DataUtil.IntDateToDateTime(txnRow.TxnDT), _calcInstDate3.AddDays(8), _calcInstDate4.AddDays(7)))
                    {
                        _IC.DMIPenEstPayInd.PenEstIndPayments.AddPenEstIndPaymentsRow(_modNo, 4, txnRow.TxnNo);
                    }
                    else
                    {
                        // Number 5 takes payments past the last band, including any whose band
                        // ends at a missing installment: DateTime.MinValue plus seven days lies
                        // before any real transaction date. Part4TxnFilter uses the same number 5
                        // as the quarter for row 14.
                        _IC.DMIPenEstPayInd.PenEstIndPayments.AddPenEstIndPaymentsRow(_modNo, 5, txnRow.TxnNo);
                    }
                }
            }

            // Elective credit rows (TranCD 710, 716) and withholding rows (TranCD 806) are
            // attached for every non-excluded transaction, whatever _tcList holds.
            foreach (DataRow row in _IC.DMIModule.Transcript.Select("ModNo =" + _modNo.ToString() + " and TranCD in (710,716) and Excluded=0"))
            {
                dsModule.TranscriptRow txnRow = (dsModule.TranscriptRow)row;

                _IC.DMIPenEstPayInd.PenEstIndCredElec.AddPenEstIndCredElecRow(_modNo, txnRow.TxnNo);
            }

            foreach (DataRow row in _IC.DMIModule.Transcript.Select("ModNo =" + _modNo.ToString() + " and TranCD in (806) and Excluded=0"))
            {
                dsModule.TranscriptRow txnRow = (dsModule.TranscriptRow)row;

                _IC.DMIPenEstPayInd.PenEstIndWith.AddPenEstIndWithRow(_modNo, txnRow.TxnNo);
            }

            // When _tcList is 0, tax on file is the sum of every non-excluded TranCD 150 row.
            // Otherwise it is the amount of the first TranCD 5000 row in TxnFiltered ordered by
            // RefNo, and the loop stops there. It stays 0.0 when no matching row exists.
            double totalTaxOnFile = 0.0d;
            if (_tcList == 0)
            {
                foreach (DataRow row in _IC.DMIModule.Transcript.Select("TranCD=150 and Excluded=0 and ModNo=" + _modNo.ToString()))
                {
                    dsModule.TranscriptRow txnRow = (dsModule.TranscriptRow)row;

                    totalTaxOnFile += txnRow.TxnAMT;
                }
            }
            else
            {
                foreach (DataRow row in TxnFiltered.Select("ModNo=" + _modNo.ToString(), "RefNo"))
                {
                    dsModule.TranscriptRow txnRow = (dsModule.TranscriptRow)row;

                    if (txnRow.TranCD == 5000)
                    {
                        totalTaxOnFile += txnRow.TxnAMT;
                        break;
                    }
                }
            }

            // The calc row stores the installment dates as integer dates, including
            // _calcInstDate6, along with the form year and period length, so all of these must be
            // final by this point.
            dsPenEstPayInd.PenEstIndCalcRow newPenEstIndCalcRow = _IC.DMIPenEstPayInd.PenEstIndCalc.NewPenEstIndCalcRow();

            newPenEstIndCalcRow.ModNo = _modNo;
            // The default calc row records the 12-month period set above.
            newPenEstIndCalcRow.PenNo = 101002;
            newPenEstIndCalcRow.CurrentTax = totalTaxOnFile;
            newPenEstIndCalcRow.InstDueDT1 = DataUtil.DateTimeToIntDate(_calcInstDate1);
            newPenEstIndCalcRow.InstDueDT2 = DataUtil.DateTimeToIntDate(_calcInstDate2);
            newPenEstIndCalcRow.InstDueDT3 = DataUtil.DateTimeToIntDate(_calcInstDate3);
            newPenEstIndCalcRow.InstDueDT4 = DataUtil.DateTimeToIntDate(_calcInstDate4);
            newPenEstIndCalcRow.InstDueDT6 = DataUtil.DateTimeToIntDate(_calcInstDate6);
            newPenEstIndCalcRow.FormYR = _formYear;
            newPenEstIndCalcRow.MonthsInPeriod = _perMonths;

            _IC.DMIPenEstPayInd.PenEstIndCalc.AddPenEstIndCalcRow(newPenEstIndCalcRow);

            // The summary row for this module and PenNo 101002 is added when absent. When it
            // already exists, only its RetDueDT and RunToDT are refreshed from _returnDue and
            // _runTo, and its other columns keep their values.
            if (_penaltySummary.FindByModNoPenNo(_modNo, 101002) == null)
            {
                dsModule.PenaltySummaryRow newPenaltySummaryRow = _penaltySummary.NewPenaltySummaryRow();
                newPenaltySummaryRow.ModNo = _modNo;
                newPenaltySummaryRow.PenNo = 101002;
                newPenaltySummaryRow.RetDueDT = DataUtil.DateTimeToIntDate(_returnDue);
                newPenaltySummaryRow.RunToDT = DataUtil.DateTimeToIntDate(_runTo);
                _penaltySummary.AddPenaltySummaryRow(newPenaltySummaryRow);
            }
            else
            {
                _penaltySummary.FindByModNoPenNo(_modNo, 101002).RetDueDT = DataUtil.DateTimeToIntDate(_returnDue);
                _penaltySummary.FindByModNoPenNo(_modNo, 101002).RunToDT = DataUtil.DateTimeToIntDate(_runTo);
            }
        }

        /// <summary>
        /// Sets the form years ind.
        /// </summary>
        /// <param name="code">The code.</param>

        private void SetFormYearsInd(int code)
        {
            // Exactly one of the four blocks below applies when _perMonths is 12 or less: a
            // 12-month period ending in month 12 uses the end year, and every other period uses
            // the start year. Each year is capped at _maxFormYear. When _perMonths exceeds 12 no
            // block applies, the list stays empty, and _defaultFormYear keeps its old value. Code
            // 1 also moves _formYear to the chosen year.
            int formYear = 0;
            bool rangeBase = false;

            _formYears.Clear();

            if (_perMonths == 12 && _taxYearEnd.Month == 12)
            {
                _defaultFormYear = _taxYearEnd.Year;
                formYear = Math.Min(_maxFormYear, _defaultFormYear);
                _formYears.Add(formYear);

                if (code == 1)
                {
                    _formYear = formYear;
                }
            }

            // A 12-month period ending in month 6, for example, starts in the previous calendar
            // year and takes that year.
            if (_perMonths == 12 && _taxYearEnd.Month != 12)
            {
                _defaultFormYear = _taxYearStart.Year;
                formYear = Math.Min(_maxFormYear, _defaultFormYear);
                _formYears.Add(formYear);

                if (code == 1)
                {
                    _formYear = formYear;
                }
            }

            // rangeBase is set only for a short period that stays within one calendar year; code 2
            // uses it to offer the prior year as well.
            if (_perMonths < 12 && _taxYearEnd.Year == _taxYearStart.Year)
            {
                _defaultFormYear = _taxYearStart.Year;
                formYear = Math.Min(_maxFormYear, _defaultFormYear);
                _formYears.Add(formYear);
                rangeBase = true;

                if (code == 1)
                {
                    _formYear = formYear;
                }
            }

            if (_perMonths < 12 && _taxYearStart.Year != _taxYearEnd.Year)
            {
                _defaultFormYear = _taxYearStart.Year;
                formYear = Math.Min(_maxFormYear, _defaultFormYear);
                _formYears.Add(formYear);

                if (code == 1)
                {
                    _formYear = formYear;
                }
            }

            // Code 2 leaves _formYear alone and keeps the year stored on _penEstIndCalc in the
            // list. When rangeBase holds and _formYear equals the default, it also adds the year
            // before. The list is then sorted ascending so the combo box shows years in order.
            if (code == 2)                                              // if set by method code = true
            {
                if (!_formYears.Contains(_penEstIndCalc.FormYR))
                {
                    _formYears.Add(_penEstIndCalc.FormYR);
                }

                if (rangeBase == true)
                {
                    if (_formYear == _defaultFormYear)
                    {
                        _formYears.Add(_formYear - 1);
                    }
                }

                _formYears.Sort();
            }
        }

        /// <summary>
        /// Reloads the spread.
        /// </summary>
        /// <param name="cancel">if set to <c>true</c> [cancel].</param>

        public void ReloadSpread(bool cancel)
        {
            // Pending grid reloads run only when not cancelling. PenNo 101001 uses the loaders
            // without the Ind suffix; any other penalty uses the Ind loaders.
            if (!cancel)
            {
                if (_penNo == 101001)
                {
                    if (reloadSpread1) { LoadPart1Grid(); }
                    if (reloadSpread2) { LoadPart2Grid(); }
                    if (reloadSpread4) { LoadPart2InstallmentGrid(); }
                }
                else
                {
                    if (reloadSpread1) { LoadPart1GridInd(); }
                    if (reloadSpread2) { LoadPart2GridInd(); }
                    if (reloadSpread4) { LoadPart2InstallmentGridInd(); }
                }
            }
            // The flags are cleared in both cases, so a cancel drops the reloads that
            // Part2TxnFilter or Part4TxnFilter requested.
            reloadSpread1 = false;
            reloadSpread2 = false;
            reloadSpread4 = false;
        }

        /// <summary>
        /// Part2s the txn filter.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="col">The col.</param>
        /// <returns></returns>

        public int[] Part2TxnFilter(int row, int col)
        {
            // Returns the transaction codes that may be picked for a part 2 cell and sets _txnType
            // and _quarterSelect, which TxnType and QuarterSelect expose. Which cell coordinates
            // match depends on _formYear, because the part 2 row layout changes by year as set in
            // ResizePart2GridInd.
            _quarterSelect = 0;
            // An unmatched cell gets this empty array. _txnType then keeps the value from an
            // earlier call, while _quarterSelect is back to 0.
            int[] tcList = new int[0] { };

            // PenNo 101001 ignores the cell and always offers the fuelCred codes.
            if (_penNo == 101001)
            {
                _quarterSelect = 0;
                _txnType = PenTranType.fuelCred;
                tcList = new int[] { 766, 5005, 5010 };
            }
            else if (_formYear >= 2003)
            {
                if (row == 5 && col == 6)
                {
                    tcList = new int[] { 806, 5005, 5010 };
                    _txnType = PenTranType.withholding;
                }
                else if (row == 2 && col == 6)
                {
                    _quarterSelect = 0;
                    _txnType = PenTranType.fuelCred;
                    tcList = new int[] { 766, 5005, 5010 };
                }
            }
            else if (_formYear == 2002)
            {
                if (row == 5 && col == 4)
                {
                    tcList = new int[] { 766, 5005, 5010 };
                    _txnType = PenTranType.fuelCred;
                }
                else if (row == 10 && col == 6)
                {
                    tcList = new int[] { 806, 5005, 5010 };
                    _txnType = PenTranType.withholding;
                }
            }
            else if (InList(_formYear, new int[] { 1998, 1999, 2000, 2001 }))
            {
                if (row == 5 && col == 4)
                {
                    tcList = new int[] { 766, 5005, 5010 };
                    _txnType = PenTranType.fuelCred;
                }
                else if (row == 9 && col == 6)
                {
                    tcList = new int[] { 806, 5005, 5010 };
                    _txnType = PenTranType.withholding;
                }
            }
            else if (_formYear <= 1997)
            {
                if (row == 4 && col == 4)
                {
                    tcList = new int[] { 766, 5005, 5010 };
                    _txnType = PenTranType.fuelCred;
                } 
                else if (row == 8 && col == 6)
                {
                    tcList = new int[] { 806, 5005, 5010 };
                    _txnType = PenTranType.withholding;
                }
            }

            // Both reload flags are set even when the list is empty, so ReloadSpread refreshes the
            // part 2 and installment grids after any call.
            reloadSpread2 = true;
            reloadSpread4 = true;

            return tcList;
        }

        /// <summary>
        /// Gets the type of the TXN.
        /// </summary>
        /// <value>The type of the TXN.</value>

        public PenTranType TxnType
        {
            // Holds the type set by the most recent Part2TxnFilter or Part4TxnFilter call.
            get { return _txnType; }
        }

        /// <summary>
        /// Gets the quarter select.
        /// </summary>
        /// <value>The quarter select.</value>

        public int QuarterSelect
        {
            // This is 0 from Part2TxnFilter and Part4TxnFilter rows 5 and 6, 1 for row 4 and 5 for
            // row 14.
            get { return _quarterSelect; }
        }

        /// <summary>
        /// Part4s the txn filter.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns></returns>
        public int[] Part4TxnFilter(int row)
        {
            // Works like Part2TxnFilter for the installment grid but is keyed by row only. Rows
            // other than 4, 5, 6 and 14 return an empty array and leave _txnType and
            // _quarterSelect as they were.
            int[] tcList = new int[0] { };

            if (row == 4) // Estimated payment
            {
                _quarterSelect = 1; // Q1L1 + ...
                _txnType = PenTranType.payment;
                // The payment list always has four entries: 660, 610, 430 and 0 when _tcList is 0,
                // otherwise 5010 followed by three zeros. These are the codes SetDefaultPenaltyInd
                // sorts into installments.
                tcList = new int[] { _tcList == 0 ? 660 : 5010, _tcList == 0 ? 610 : 0, _tcList == 0 ? 430 : 0, 0 };
            }
            else if (row == 5) // Elective credit
            {
                _quarterSelect = 0;
                _txnType = PenTranType.electCred;
                tcList = new int[] { 710, 716, 5005, 5010 };
            }
            else if (row == 6) // Withholding
            {
                _quarterSelect = 0;
                _txnType = PenTranType.withholding;
                tcList = new int[] { 806, 5005, 5010 };
            }
            else if (row == 14) // Estimated payment after last installment date
            {
                // Quarter 5 matches installment number 5, the band SetDefaultPenaltyInd gives to
                // payments after the last installment window.
                _quarterSelect = 5;
                _txnType = PenTranType.payAftrLastInst;
                tcList = new int[] { _tcList == 0 ? 660 : 5010, _tcList == 0 ? 610 : 0, _tcList == 0 ? 430 : 0, 0 };
            }

            // Withholding also has a cell in the part 2 grid (see Part2TxnFilter), so for PenNo
            // 101002 that grid is flagged for reload too.
            if (_penNo == 101002 && row == 6)
            {
                reloadSpread2 = true;
            }
            reloadSpread4 = true;

            return tcList;
        }

        /// <summary>
        /// Saves the changes.
        /// </summary>
        public void SaveChanges()
        {
            // _penaltySummary is merged in first so that its edits count among the module changes
            // checked and saved just below.
            _IC.DMIModule.PenaltySummary.Merge(_penaltySummary);

            // The general dataset is passed by reference to every save, and TblInfo is reloaded
            // into it after a new dataset is added to the file.
            DataSet ds = _IC.DMIGeneral;

            if (_IC.DMIModule != null)
            {
                // The module is written only when it has pending changes. A failing return code is
                // shown but does not stop the Corp and Ind saves.
                if (_IC.DMIModule.GetChanges() != null)
                {
                    DataSet dataSet = _IC.DMIModule;
                    int returnCode = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref dataSet, ref ds);
                    if (returnCode != 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "Error Updating Penalty Summary Data", "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            if (_IC.DMIPenEstPayCorp != null && _IC.DMIPenEstPayCorp.GetChanges() != null)
            {
                // A CheckTableExists result of 0 leads to adding dsPenEstPayCorp to the data file
                // before it is saved. If that add fails, the method returns at once, skipping the
                // Ind save and leaving Save and Cancel enabled.
                if (vdbDataLayer.CheckTableExists(_IC.CurrentDataFile.FilePath, _IC.DMIPenEstPayCorp.PenEstCorpCalc.TableName, false) == 0)
                {
                    ArrayList arrayList = new ArrayList();
                    arrayList.Add("dsPenEstPayCorp");

                    int returnCode = vdbDataLayer.AddDataSetToVDB(_IC.CurrentDataFile.FilePath, arrayList);

                    if (returnCode != 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "Error initializing Estimated Penalty Corp - return code: " + returnCode.ToString(), "Database Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // TblInfo is reloaded into the general dataset after the add, so the save
                    // below works from TblInfo as it now stands in the file.
                    returnCode = vdbDataLayer.LoadVDBtoDS(ds, _IC.CurrentDataFile.FilePath, "TblInfo");

                    if (returnCode != 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "Data file error: " + returnCode.ToString() + " Call support.", "Update Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                DataSet dataSet = _IC.DMIPenEstPayCorp;
                int returnCode2 = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref dataSet, ref ds);
                if (returnCode2 != 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "Error Updating PenEstPayCorp Data", "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // The estimated payment penalty is flagged in the menu only after the Corp
                    // data saves successfully.
                    _IC.MainformMenu.PenaltyFlag(InterestNetMenu.Penalties.EstPay, true);
                }
            }

            // The Ind dataset goes through the same add, reload and save steps as the Corp one.
            if (_IC.DMIPenEstPayInd != null && _IC.DMIPenEstPayInd.GetChanges() != null)
            {
                if (vdbDataLayer.CheckTableExists(_IC.CurrentDataFile.FilePath, _IC.DMIPenEstPayInd.PenEstIndCalc.TableName, false) == 0)
                {
                    ArrayList arrayList = new ArrayList();
                    arrayList.Add("dsPenEstPayInd");

                    int returnCode = vdbDataLayer.AddDataSetToVDB(_IC.CurrentDataFile.FilePath, arrayList);

                    if (returnCode != 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "Error initializing Estimated Penalty Ind - return code: " + returnCode.ToString(), "Database Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    returnCode = vdbDataLayer.LoadVDBtoDS(ds, _IC.CurrentDataFile.FilePath, "TblInfo");

                    if (returnCode != 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "Data file error: " + returnCode.ToString() + " Call support.", "Update Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                DataSet dataSet = _IC.DMIPenEstPayInd;
                int returnCode2 = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref dataSet, ref ds);

                if (returnCode2 != 0)
                {
                    MessageBox.Show(_IC.MainFrm, "Error Updating PenEstPayInd Data.", "Update Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    _IC.MainformMenu.PenaltyFlag(InterestNetMenu.Penalties.EstPay, true); 
                }
            }

            // Reached after all saves, including those whose errors were only shown; only the two
            // early returns skip this.
            _estPayForm.CancelEnabled = false;
            _estPayForm.SaveEnabled = false;
        }

        /// <summary>
        /// Cancels the changes.
        /// </summary>
        /// <param name="OnExit">if set to <c>true</c> [on exit].</param>
        public void CancelChanges(bool OnExit)
        {
            // The module's penalty summary is rolled back for both penalty types, and then the
            // Corp or the Ind dataset, chosen by _penNo.
            _IC.DMIModule.PenaltySummary.RejectChanges();

            if (_penNo == 101001)
            {
                if (_IC.DMIPenEstPayCorp != null)
                {
                    _IC.DMIPenEstPayCorp.RejectChanges();
                }
            }
            else
            {
                if (_IC.DMIPenEstPayInd != null)
                {
                    _IC.DMIPenEstPayInd.RejectChanges();
                }
            }

            // Disaster relief edits are rejected only while that form exists and is not disposed,
            // since its table is reached through the form.
            if (_IC.DisasterReliefPeriods != null &&
                !_IC.DisasterReliefPeriods.IsDisposed)
            {
                _IC.DisasterReliefPeriods.DisasterRelief.RejectChanges();
            }

            // The screen is reloaded through LoadPenalty(true) only when not exiting.
            if (!OnExit)
            {
                LoadPenalty(true);
            }

            _estPayForm.CancelEnabled = false;

            // Save is disabled only when a summary row for this module and penalty exists after
            // the rollback; otherwise it keeps its current state.
            if (_IC.DMIModule.PenaltySummary.FindByModNoPenNo(_modNo, _penNo) != null)
            {
                _estPayForm.SaveEnabled = false;
            }

            if (_IC.DisasterReliefPeriods != null && _IC.DisasterReliefPeriods.Visible)
            {
                // While the disaster relief form is visible, the handler for its button is called
                // with a null sender and null event arguments.
                _estPayProc.btnDistrRlf_Click(null, null);
            }
        }
        #endregion

        /// <summary>
        /// Saves the run to date.
        /// </summary>
        public RunToErrors ValidateAndSaveRunToDate()
        {
            // The run-to date is copied to _penalty only when a penalty is loaded and the picker's
            // value differs, and Save and Cancel are then enabled. Nothing is written to the data
            // file here.
            if (_penalty != null && _penalty.RunToDT != _estPayForm.ddbRunTo.IntDateYYYYMMDD)
            {
                _penalty.RunToDT = _estPayForm.ddbRunTo.IntDateYYYYMMDD;

                _estPayForm.SaveEnabled = true;
                _estPayForm.CancelEnabled = true;
            }

            // Returns ValidDate on every path; no check here rejects a date.
            return RunToErrors.ValidDate;
        }
    }
}
