/*
 * Handles the individual estimated-tax penalty screen: it loads stored penalty data, reconciles it
 * with the transcript and module settings, and rebuilds the Part 1, Part 2 and installment grids.
 * LoadPenaltyInd runs first. It finds the calculation row for the current module and penalty,
 * drops saved rows whose transactions are no longer in TxnFiltered, derives the tax-year span,
 * form year and installment dates, and pushes them to the form controls. SetFarmFish, SetNRAlien
 * and SetNoPriorRet then react to the option checkboxes by updating the shared _penEstIndCalc row
 * and reloading the grids that the option affects. Farmer and nonresident-alien options exclude
 * each other: setting one unchecks the other.
 */
#region Using Statements

using DMICustomMessageBox;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using Microsoft.VisualBasic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using TypedDataSets;
using static TypedDataSets.dsModule;
using DataVdb;

#endregion
namespace InterestNet
{
	public sealed partial class EstimatedPaySpreadProcessing
	{
		#region Public Methods
		/// <summary>
		/// Applies the farmer option. It unchecks nonresident alien, recomputes installment dates
		/// and the current-year percentage, drops payment rows for quarters 2 to 4 when farmer is
		/// set, and rebuilds all three grids.
		/// </summary>
		public void SetFarmFish(bool On)
		{

			this._penEstIndCalc.Farmer = On ? 1 : 0;
			// The SetByMethodCode flag brackets the code-driven uncheck, the same pattern this
			// file uses for every checkbox change it makes itself.
			if (this._IC.EstimatedPaymentProc.chkNRAlien.Checked)
			{
				_IC.EstimatedPaymentProc.SetByMethodCode = true;
				_IC.EstimatedPaymentProc.chkNRAlien.Checked = false;
				_IC.EstimatedPaymentProc.chkNRAlien.Refresh();
				_IC.EstimatedPaymentProc.SetByMethodCode = false;
			}

			// Read back from the checkbox, which is unchecked by this point, so the stored
			// nonresident-alien flag ends up 0 whether On is true or false.
			_penEstIndCalc.NRAlien = this._IC.EstimatedPaymentProc.chkNRAlien.Checked ? 1 : 0;

			_farmFish = _penEstIndCalc.Farmer;
			_NRAlian = _penEstIndCalc.NRAlien;

			// Installment dates depend on the farmer and alien flags, so they are recomputed only
			// after both flags are stored.
			SetInstallmentDatesInd();

			_penEstIndCalc.InstDueDT1 = DataUtil.DateTimeToIntDate(_calcInstDate1);
			_penEstIndCalc.InstDueDT2 = DataUtil.DateTimeToIntDate(_calcInstDate2);
			_penEstIndCalc.InstDueDT3 = DataUtil.DateTimeToIntDate(_calcInstDate3);
			_penEstIndCalc.InstDueDT4 = DataUtil.DateTimeToIntDate(_calcInstDate4);
			_penEstIndCalc.InstDueDT6 = DataUtil.DateTimeToIntDate(_calcInstDate6);

			// Counts the non-zero due dates among the five slots (1, 2, 3, 4 and 6), giving 0 to
			// 5. For example, if only DT1 and DT6 are set, the count is 2.
			installmentperiods = 0;
			installmentperiods += _penEstIndCalc.InstDueDT1 > 0 ? 1 : 0;
			installmentperiods += _penEstIndCalc.InstDueDT2 > 0 ? 1 : 0;
			installmentperiods += _penEstIndCalc.InstDueDT3 > 0 ? 1 : 0;
			installmentperiods += _penEstIndCalc.InstDueDT4 > 0 ? 1 : 0;
			installmentperiods += _penEstIndCalc.InstDueDT6 > 0 ? 1 : 0;


			if (this._farmFish == 1)
			{
				// 1.5 is a double, so this is floating-point division and gives about 0.6667
				// rather than integer zero.
				this._curryrpercent = (1 / 1.5);
			}
			else if (this._taxYearStart < DateTime.Parse("01/01/1998", CultureInfo.InvariantCulture))
			{
				this._curryrpercent = .8;
			}
			else
			{
				this._curryrpercent = .9;
			}


			// Farmer mode keeps only the quarter 1, 5 and 6 payment rows for this module. Rows for
			// quarters 2, 3 and 4 are marked deleted, and DataTable.Select leaves deleted rows out
			// of later loads.
			if (_farmFish == 1)
			{

				foreach (DataRow present in _IC.DMIPenEstPayInd.PenEstIndPayments.Select($"ModNo = {_modNo} and Quarter = 2"))
				{
					var delItem = (dsPenEstPayInd.PenEstIndPaymentsRow)present;
					delItem.Delete();
				}

				foreach (DataRow future in _IC.DMIPenEstPayInd.PenEstIndPayments.Select($"ModNo = {_modNo} and Quarter = 3"))
				{
					var delItem = (dsPenEstPayInd.PenEstIndPaymentsRow)future;
					delItem.Delete();
				}

				foreach (DataRow Superceding in _IC.DMIPenEstPayInd.PenEstIndPayments.Select($"ModNo = {_modNo} and Quarter = 4"))
				{
					var delItem = (dsPenEstPayInd.PenEstIndPaymentsRow)Superceding;
					delItem.Delete();
				}
			}

			// Each grid is set up, resized and then loaded, in that order. PositionGridsInd runs
			// last because it lays the grids out after their sizes are known.
			SetUpPart1Grid();
			ResizePart1GridInd();
			LoadPart1GridInd();

			SetUpPart2Grid();
			ResizePart2GridInd();
			LoadPart2GridInd();

			SetUpPart2InstallmentGrid();
			ResizePart2InstallmentGridInd();
			LoadPart2InstallmentGridInd();

			PositionGridsInd();

			// Any option change makes the screen dirty, so Save and Cancel are enabled.
			this._IC.EstimatedPaymentParts124.SaveEnabled = true;
			this._IC.EstimatedPaymentParts124.CancelEnabled = true;

		}

		/// <summary>
		/// Applies the nonresident-alien option. It mirrors SetFarmFish: it clears the farmer
		/// checkbox, recomputes the dates and period count, and drops quarter 4 payments when the
		/// alien flag is set. It reloads only the installment grid and leaves the current-year
		/// percentage unchanged.
		/// </summary>
		public void SetNRAlien(bool On)
		{
			this._penEstIndCalc.NRAlien = On ? 1 : 0;
			if (this._IC.EstimatedPaymentProc.chkFarmFish.Checked)
			{
				this._IC.EstimatedPaymentProc.SetByMethodCode = true;
				this._IC.EstimatedPaymentProc.chkFarmFish.Checked = false;
				this._IC.EstimatedPaymentProc.chkFarmFish.Refresh();
				this._IC.EstimatedPaymentProc.SetByMethodCode = false;
			}
			// The farmer flag follows the checkbox, which is unchecked at this point, so both the
			// stored value and _farmFish become 0.
			this._penEstIndCalc.Farmer = this._IC.EstimatedPaymentProc.chkFarmFish.Checked ? 1 : 0; _farmFish = _penEstIndCalc.Farmer;
			_NRAlian = _penEstIndCalc.NRAlien;

			SetInstallmentDatesInd();

			_penEstIndCalc.InstDueDT1 = DataUtil.DateTimeToIntDate(_calcInstDate1);
			_penEstIndCalc.InstDueDT2 = DataUtil.DateTimeToIntDate(_calcInstDate2);
			_penEstIndCalc.InstDueDT3 = DataUtil.DateTimeToIntDate(_calcInstDate3);
			_penEstIndCalc.InstDueDT4 = DataUtil.DateTimeToIntDate(_calcInstDate4);
			_penEstIndCalc.InstDueDT6 = DataUtil.DateTimeToIntDate(_calcInstDate6);

			installmentperiods = 0;
			installmentperiods += _penEstIndCalc.InstDueDT1 > 0 ? 1 : 0;
			installmentperiods += _penEstIndCalc.InstDueDT2 > 0 ? 1 : 0;
			installmentperiods += _penEstIndCalc.InstDueDT3 > 0 ? 1 : 0;
			installmentperiods += _penEstIndCalc.InstDueDT4 > 0 ? 1 : 0;
			installmentperiods += _penEstIndCalc.InstDueDT6 > 0 ? 1 : 0;

			if (this._NRAlian == 1)
			{
				foreach (DataRow Superceding in this._IC.DMIPenEstPayInd.PenEstIndPayments.Select($"ModNo = {_modNo} and Quarter = 4"))
				{
					var delItem = (dsPenEstPayInd.PenEstIndPaymentsRow)Superceding;
					delItem.Delete();
				}
			}

			LoadPart2InstallmentGridInd();

			this._IC.EstimatedPaymentParts124.SaveEnabled = true;
			this._IC.EstimatedPaymentParts124.CancelEnabled = true;

		}

		/// <summary>
		/// Stores the no-prior-return flag on the calculation row and reloads only the Part 2 and
		/// installment grids. Part 1 and the installment dates do not depend on it here.
		/// </summary>
		public void SetNoPriorRet(bool On)
		{
			this._noPriorRet = On ? 1 : 0;
			this._penEstIndCalc.NoPrevRet = this._noPriorRet;
			LoadPart2GridInd();
			LoadPart2InstallmentGridInd();
			IC.EstimatedPaymentParts124.SaveEnabled = true;
			this._IC.EstimatedPaymentParts124.CancelEnabled = true;
		}

		#region Load Penalty
		/// <summary>
		/// Entry point for the individual penalty screen. It must run before the Set* option
		/// handlers, because it assigns _penEstIndCalc, _taxYearStart and the installment dates
		/// that those handlers read.
		/// </summary>
		public void LoadPenaltyInd()
		{
			// Previous-year multipliers, picked below by the date range of the prior return when
			// converting old AGIExceed records.
			const double prevyearmult7495 = 1.1;
			const double prevyearmult97 = 1d;
			const double prevyearmult98 = 1.05;
			const double prevyearmult01 = 1.12;
			const double prevyearmult0208 = 1.1;
			_penEstIndCalc = _IC.DMIPenEstPayInd.PenEstIndCalc.FindByModNoPenNo(_modNo, _penNo);

			#region clear out any txns that may have been deleted from transcript

			// Each detail table is checked against TxnFiltered. Rows whose transaction is no
			// longer present for this module are deleted, so the sums and grids below see only
			// transactions that still exist.
			foreach (DataRow item1 in _IC.DMIPenEstPayInd.PenEstIndFuel.Select($"ModNo = {_modNo}"))
			{
				var existingTransaction = (dsPenEstPayInd.PenEstIndFuelRow)item1;
				if (TxnFiltered.FindByModNoTxnNo(_modNo, existingTransaction.TxnNo) == null)
				{
					existingTransaction.Delete();
				}
			}

			// Payment rows are checked separately for each quarter from 1 to 6, with the same rule
			// as the other tables.
			foreach (DataRow item2 in _IC.DMIPenEstPayInd.PenEstIndPayments.Select($"ModNo = {_modNo} and Quarter=1"))
			{
				var existingTransaction = (dsPenEstPayInd.PenEstIndPaymentsRow)item2;
				if (TxnFiltered.FindByModNoTxnNo(_modNo, existingTransaction.TxnNo) == null)
				{
					existingTransaction.Delete();
				}
			}

			foreach (DataRow item2 in _IC.DMIPenEstPayInd.PenEstIndPayments.Select($"ModNo = {_modNo} and Quarter=2"))
			{
				var existingTransaction = (dsPenEstPayInd.PenEstIndPaymentsRow)item2;
				if (TxnFiltered.FindByModNoTxnNo(_modNo, existingTransaction.TxnNo) == null)
				{
					existingTransaction.Delete();
				}
			}

			foreach (DataRow item2 in _IC.DMIPenEstPayInd.PenEstIndPayments.Select($"ModNo = {_modNo} and Quarter=3"))
			{
				var existingTransaction = (dsPenEstPayInd.PenEstIndPaymentsRow)item2;
				if (TxnFiltered.FindByModNoTxnNo(_modNo, existingTransaction.TxnNo) == null)
				{
					existingTransaction.Delete();
				}
			}

			foreach (DataRow item2 in _IC.DMIPenEstPayInd.PenEstIndPayments.Select($"ModNo = {_modNo} and Quarter=4"))
			{
				var existingTransaction = (dsPenEstPayInd.PenEstIndPaymentsRow)item2;
				if (TxnFiltered.FindByModNoTxnNo(_modNo, existingTransaction.TxnNo) == null)
				{
					existingTransaction.Delete();
				}
			}

			foreach (DataRow item2 in _IC.DMIPenEstPayInd.PenEstIndPayments.Select($"ModNo = {_modNo} and Quarter=5"))
			{
				var existingTransaction = (dsPenEstPayInd.PenEstIndPaymentsRow)item2;
				if (TxnFiltered.FindByModNoTxnNo(_modNo, existingTransaction.TxnNo) == null)
				{
					existingTransaction.Delete();
				}
			}

			foreach (DataRow item2 in _IC.DMIPenEstPayInd.PenEstIndPayments.Select($"ModNo = {_modNo} and Quarter=6"))
			{
				var existingTransaction = (dsPenEstPayInd.PenEstIndPaymentsRow)item2;
				if (TxnFiltered.FindByModNoTxnNo(_modNo, existingTransaction.TxnNo) == null)
				{
					existingTransaction.Delete();
				}
			}

			foreach (DataRow item1 in _IC.DMIPenEstPayInd.PenEstIndCredElec.Select($"ModNo = {_modNo}"))
			{
				var existingTransaction = (dsPenEstPayInd.PenEstIndCredElecRow)item1;
				if (TxnFiltered.FindByModNoTxnNo(_modNo, existingTransaction.TxnNo) == null)
				{
					existingTransaction.Delete();
				}
			}

			foreach (DataRow item1 in _IC.DMIPenEstPayInd.PenEstIndExistPen.Select($"ModNo = {_modNo}"))
			{
				var existingTransaction = (dsPenEstPayInd.PenEstIndExistPenRow)item1;
				if (TxnFiltered.FindByModNoTxnNo(_modNo, existingTransaction.TxnNo) == null)
				{
					existingTransaction.Delete();
				}
			}

			foreach (DataRow item1 in _IC.DMIPenEstPayInd.PenEstIndWith.Select($"ModNo = {_modNo}"))
			{
				var existingTransaction = (dsPenEstPayInd.PenEstIndWithRow)item1;
				if (TxnFiltered.FindByModNoTxnNo(_modNo, existingTransaction.TxnNo) == null)
				{
				 existingTransaction.Delete();
				}
			}
			#endregion

			_runTo = DateTime.Parse(IntToDate(_penalty.RunToDT), CultureInfo.InvariantCulture);

			// RetDueDT is rewritten only when it differs, as a yyyymmdd integer. For example, 15
			// April 2022 becomes 2022*10000 + 4*100 + 15 = 20220415.
			if (_returnDue != DateTime.Parse(IntToDate(_penalty.RetDueDT), CultureInfo.InvariantCulture))
			{
				_penalty.RetDueDT = (_returnDue.Year * 10000) + (_returnDue.Month * 100) + _returnDue.Day;
			}


			// Works out the last day of the tax month so the tax year ends on a valid date. For
			// example, month 2 in 2021 gives 28, and the tax year ends on 28 February 2021.
			int month = 0;
			if (InList(_module.TaxMonth, new[] {1, 3, 5, 7, 8, 10, 12}))
			{
				month = 31;
			}
			else if (InList(_module.TaxMonth, new[] {4, 6, 9, 11}))
			{
				month = 30;
			}
			else if ((_module.TaxYear % 4) == 0) //leap year divisible by 4.  This will only be calculated by the year prior to 2099, which is fine.
			{
				month = 29;
			}
			else
			{
				month = 28;
			}

			// A zero tax year falls back to 31 December of the current calendar year and ignores
			// TaxMonth.
			if (_module.TaxYear == 0)
			{
				_taxYearEnd = new DateTime(DateTime.Now.Year, 12, 31);
			}
			else
			{				
					_taxYearEnd = new DateTime(_module.TaxYear, _module.TaxMonth, month);
			}

			_perMonths = _penEstIndCalc.MonthsInPeriod;
			_estPayProc.txtMonthsInPeriod.Text = _perMonths.ToString();
			// The tax year starts MonthsInPeriod months before the end, plus one day. For example,
			// an end of 31 December 2021 with 12 months gives a start of 1 January 2021.
			_taxYearStart = _taxYearEnd.AddMonths(_perMonths * -1).AddDays(1);

			DateTime prevReturn = DateTime.MinValue;
			double prevyeartax = 0;
			//perform updates for AGIExceed on records from the old dbase driven system.
			if (_penEstIndCalc.AGIExceed == 1)
			{
				// The prior return is taken as 12 months before the tax-year start, and its date
				// picks the multiplier. For example, a start of 1 January 2003 gives 1 January
				// 2002, which falls in the 2002-or-later range, so the multiplier is 1.1.
				prevReturn = _taxYearStart.AddMonths(-12);
				if (prevReturn < DateTime.Parse("01/01/1994", CultureInfo.InvariantCulture))
				{
					_prevYearPercent = prevyearmult97;
				}
				else if (DataUtil.Between(prevReturn, DateTime.Parse("01/01/1994", CultureInfo.InvariantCulture), DateTime.Parse("12/31/1996", CultureInfo.InvariantCulture)))
				{
					_prevYearPercent = prevyearmult7495;
				}
				else if (DataUtil.Between(prevReturn, DateTime.Parse("01/01/1997", CultureInfo.InvariantCulture), DateTime.Parse("12/31/1997", CultureInfo.InvariantCulture)))
				{
					_prevYearPercent = prevyearmult97;
				}
				else if (DataUtil.Between(prevReturn, DateTime.Parse("01/01/1998", CultureInfo.InvariantCulture), DateTime.Parse("12/31/2000", CultureInfo.InvariantCulture)))
				{
					_prevYearPercent = prevyearmult98;
				}
				else if (DataUtil.Between(prevReturn, DateTime.Parse("01/01/2001", CultureInfo.InvariantCulture), DateTime.Parse("12/31/2001", CultureInfo.InvariantCulture)))
				{
					_prevYearPercent = prevyearmult01;
				}
				else if (prevReturn >= DateTime.Parse("01/01/2002", CultureInfo.InvariantCulture))
				{
					_prevYearPercent = prevyearmult0208;
				}

				// Example: a PriorTax of 1000 with a 1.1 multiplier becomes 1100. The user is
				// shown the old and new values before the row is overwritten.
				prevyeartax = _penEstIndCalc.PriorTax * _prevYearPercent;

				DMIMessageBox.Show(_IC.MainFrm, $@"The system has detected that penalty data exists for this penalty that is from a
version of InterestNet that is 6.06 or earlier.  Due to changes in the penalty data           
layout and the fact that the existing data indicates that the taxpayer's AGI
exceeds the threshold amount, the preceeding year's tax amount must be
adjusted to reflect the {_prevYearPercent * 100}% increase that the old system used to automatically
compensate for.  Please make sure that the data has been adjusted correctly.
'=============================================================='
'Old value:     $'{_penEstIndCalc.PriorTax.ToString("999,999,999,999.99")}
'New value:   $'{(_penEstIndCalc.PriorTax * _prevYearPercent).ToString("999,999,999,999.99")}", "Data Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

				_penEstIndCalc.PriorTax = prevyeartax;
				// AGIExceed is cleared so the conversion is applied only once to this row.
				_penEstIndCalc.AGIExceed = 0;
			}

			SetSeptYear();

			int tform = 0;
			// A zero FormYR is treated as unset. It defaults to the tax-start year, capped at
			// _maxFormYear, and is saved back to the row. A stored year above the maximum sets
			// _noFiles and leaves _formYear as it was.
			if (_penEstIndCalc.FormYR == 0)
			{
				tform = _taxYearStart.Year;
				_formYear = Math.Min(_maxFormYear, tform);
				_penEstIndCalc.FormYR = _formYear;
			}
			else
			{
				if (_penEstIndCalc.FormYR > _maxFormYear )
				{
					_noFiles = true;
				}
				else
				{
					_formYear = _penEstIndCalc.FormYR;
				}
			}

			SetFormYearsInd(2);
			// The combo is rebound by clearing DataSource first, then setting the text, all inside
			// the SetByMethodCode bracket.
			_estPayProc.SetByMethodCode = true;
			_estPayProc.cmbFormYears.DataSource = null;
			_estPayProc.cmbFormYears.DataSource = _formYears;
			_estPayProc.cmbFormYears.Text = _formYear.ToString();
			_estPayProc.SetByMethodCode = false;

			// The option fields are copied from the row before SetInstallmentDatesInd runs,
			// because the dates are computed from them.
			_NRAlian = _penEstIndCalc.NRAlien;
			_farmFish = _penEstIndCalc.Farmer;
			_noPriorRet = _penEstIndCalc.NoPrevRet;

			SetInstallmentDatesInd();

			// A zero first due date means no dates were saved, so all five are filled from the
			// computed dates. Otherwise the stored dates are kept, and the user is only warned if
			// any of them differs from the computed value.
			if (_penEstIndCalc.InstDueDT1 == 0)
			{
				_penEstIndCalc.InstDueDT1 = DateTimeToIntDate(_calcInstDate1);
				_penEstIndCalc.InstDueDT2 = DateTimeToIntDate(_calcInstDate2);
				_penEstIndCalc.InstDueDT3 = DateTimeToIntDate(_calcInstDate3);
				_penEstIndCalc.InstDueDT4 = DateTimeToIntDate(_calcInstDate4);
				_penEstIndCalc.InstDueDT6 = DateTimeToIntDate(_calcInstDate6);
			}
			else
			{
				if ((_penEstIndCalc.InstDueDT1 != DateTimeToIntDate(_calcInstDate1))
				    || (_penEstIndCalc.InstDueDT2 != DateTimeToIntDate(_calcInstDate2))
				    || (_penEstIndCalc.InstDueDT3 != DateTimeToIntDate(_calcInstDate3))
				    || (_penEstIndCalc.InstDueDT4 != DateTimeToIntDate(_calcInstDate4))
				    || (_penEstIndCalc.InstDueDT6 != DateTimeToIntDate(_calcInstDate6))
				   )
				{
					DMIMessageBox.Show(_IC.MainFrm,
						$@"Differences exist between the installment dates that are stored with the penalty data and 
those that are computed from the current module parameters.  Please review and make 
 any changes to the dates to ensure the penalty is computed correctly.", "WARNING", MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation);
				}
			}
			_estPayProc.txtDueDate.DmiDateTimePreEdit = _returnDue;
			_estPayProc.txtDueDate.IntDateYYYYMMDD = DataUtil.DateTimeToIntDate(_returnDue);

			_estPayProc.txtAssementDate.DmiDateTimePreEdit = DateTime.MinValue;
			_estPayProc.txtAssementDate.IntDateYYYYMMDD = _penEstIndCalc.AssessDT;

			_estPayProc.txtDataOfDeath.DmiDateTimePreEdit = DateTime.MinValue;
			_estPayProc.txtDataOfDeath.IntDateYYYYMMDD = _penEstIndCalc.DeathDT;
			// The death date is kept as a DateTime as well as shown in the control.
			_dateOfDeath = DataUtil.IntDateToDateTime(_penEstIndCalc.DeathDT);

			_IC.EstimatedPaymentProc.SetByMethodCode = true;
			// The checkboxes are set inside the SetByMethodCode bracket so they reflect the stored
			// flags.
			_estPayProc.chkNRAlien.Checked = _penEstIndCalc.NRAlien == 1;
			_estPayProc.chkFarmFish.Checked = _penEstIndCalc.Farmer == 1;
			_estPayProc.chkNoPriorRet.Checked = _penEstIndCalc.NoPrevRet == 1;
			_IC.EstimatedPaymentProc.SetByMethodCode = false;

			_estPayProc.txtReturnYear.Text = _taxYearStart.ToShortDateString() + " - " + _taxYearEnd.ToShortDateString();


			// The same current-year percentage choice as in SetFarmFish, except that here the date
			// cutoff is 1 January 1988.
			if (_penEstIndCalc.Farmer == 1)
			{
				_curryrpercent = (1 / 1.5);
			}
			else if (_taxYearStart < DateTime.Parse("01/01/1988", CultureInfo.InvariantCulture))
			{
				_curryrpercent = .8;
			}
			else
			{
				_curryrpercent = .9;
			}
			_exceptioncode = _penEstIndCalc.ExcNo;
			// Exception numbers above 9 count as an override. The override label is shown for
			// those, but not for code 10.
			_exceptionOverride = (_penEstIndCalc.ExcNo > 9);
			_estPayProc.lblExceptionOverride.Visible = _exceptionOverride && !(_exceptioncode == 10);
			_IC.ModOptionEstPenalty.ScheduleAEnabled = _formYear >= 2000;

			// Schedule A is enabled on _modOpt only when the exception is neither 0 nor 10, the
			// form year is 2000 or later, and the period is 12 months.
			if (!InList(_penEstIndCalc.ExcNo, new[] {0, 10}) && _formYear >= 2000 && _perMonths == 12)
			{
				_modOpt.ScheduleAEnabled = true;
			}
			else
			{
				_modOpt.ScheduleAEnabled = false;
			}

			// Fuel-credit rows that still match a transcript transaction are added to the penalty
			// data with the transaction amount taken from TxnFiltered.
			foreach (DataRow item in _IC.DMIPenEstPayInd.PenEstIndFuel.Select($"ModNo={_modNo}"))
			{
				var existingTransaction = (dsPenEstPayInd.PenEstIndFuelRow)item;
				if (TxnFiltered.FindByModNoTxnNo(_modNo,existingTransaction.TxnNo) != null)
				{
					_estPayData.PenaltyFuelCredits.AddPenaltyFuelCreditsRow(existingTransaction.TxnNo, TxnFiltered.FindByModNoTxnNo(_modNo, existingTransaction.TxnNo).TxnAMT);
				}

			}

			// Existing-penalty transaction numbers are collected fresh, then their amounts are
			// summed from TxnFiltered. A negative total shows in parentheses, as the format string
			// requires.
			penexist.Clear();
			foreach (DataRow item in _IC.DMIPenEstPayInd.PenEstIndExistPen.Select($"ModNo={_modNo}"))
			{
				var existingTransaction = (dsPenEstPayInd.PenEstIndExistPenRow)item;
				penexist.Add(existingTransaction.TxnNo);
			}

			double sum=0;
			foreach (var item in penexist)
			{
				sum += TxnFiltered.FindByModNoTxnNo(_modNo, item).TxnAMT;
			}
			penaltiyExistsSum = sum;
			_estPayProc.txtExistingPenalties.Text = penaltiyExistsSum.ToString("#,#0.00;(#,#0.00)", CultureInfo.InvariantCulture);

			this._estPayForm.ddbRunTo.ReadOnly = false;


			// Get the number of installment periods.
			installmentperiods = 0;
			// The period count is rebuilt from the dates now on the row, which may be stored
			// values that differ from the computed ones, before the grids are built in the same
			// order as in SetFarmFish.
			if (this._penEstIndCalc.InstDueDT1 > 0) { this.installmentperiods++; }
			if (this._penEstIndCalc.InstDueDT2 > 0) { this.installmentperiods++; }
			if (this._penEstIndCalc.InstDueDT3 > 0) { this.installmentperiods++; }
			if (this._penEstIndCalc.InstDueDT4 > 0) { this.installmentperiods++; }
			if (this._penEstIndCalc.InstDueDT6 > 0) { this.installmentperiods++; }


			SetUpPart1Grid();
			ResizePart1GridInd();
			LoadPart1GridInd();

			SetUpPart2Grid();
			ResizePart2GridInd();
			LoadPart2GridInd();

			SetUpPart2InstallmentGrid();
			ResizePart2InstallmentGridInd();
			LoadPart2InstallmentGridInd();

			PositionGridsInd();
		}
		#endregion

		#endregion
	}
}
