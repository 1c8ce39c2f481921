/*
 * Fills a four-column worksheet table, with one named row per form line, from either a SchACorp
 * row or a SchAInd row chosen by PenNo, using formulas that vary by form year. The caller sets
 * FormYear, PenNo, the matching input row, ExceptionCode and, where needed, IC, then calls
 * CalcScheduleA. CalcScheduleA first rebuilds the zeroed worksheet with LoadSchASpreadLines and
 * the constant lookup table with LoadFlexData. It then scales each column, taxes it through
 * CalcTax against the application's TaxRates table, nets off credits and chains the columns, since
 * each later column subtracts what earlier columns already counted. CalcTax returns its result
 * through the shared _taxAmount field plus an error flag, and any failure ends the run with -1.
 * Results are read back through the SchASpreadLines and FlexData properties, and the individual
 * path also writes computed override amounts back into the SchAInd row.
 */
namespace InterestNet
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Runtime.Remoting;
	using System.Windows.Forms;

	using TypedDataSets;

	using PenaltySystemData = TypedDataSets.PenaltySystemData;
	/// <summary>
	/// Holds the inputs, the shared intermediate amounts and the two generated tables for one
	/// worksheet run. An instance can be reused by setting its properties again and calling
	/// CalcScheduleA, which replaces both tables. It implements IDisposable only through the flag
	/// below, and Dispose releases nothing.
	/// </summary>
	public sealed class PenaltyPayFuncs : IDisposable
	{
		/// <summary>
		/// Read only by Dispose(bool), which uses it to make a second call a no-op; no other member
		/// checks it, so the calculation methods still run after disposal.
		/// </summary>
		private bool disposed = false;

		/// <summary>
		/// Worksheet built by LoadSchASpreadLines, with one row per line name such as "line1" or
		/// "line9c". Each row has four Head fields set from whole numbers and four double Value
		/// fields, and all of them are zero when loaded. CalcScheduleA finds rows with
		/// FindByLineNum, which returns null for a name not loaded for the current PenNo and
		/// FormYear.
		/// </summary>
		private PenaltySystemData.SchASpreadLinesDataTable _schASpreadLines = null;
		/// <summary>
		/// Constant lookup table built by LoadFlexData and searched by year, line and count through
		/// FindByYearlinecount. Only the 101002 branch of CalcScheduleA reads it.
		/// </summary>
		private PenaltySystemData.FlexDataDataTable _flexData = null;
		/// <summary>
		/// Input row for the 101001 path. Besides its typed columns, the code reads the STaxIncE4,
		/// STaxIncF4 and STaxIncG4 columns by name through the row indexer and casts them to
		/// double.
		/// </summary>
		private dsPenEstPayCorp.PenEstCorpSchedARow _schACorp = null;
		/// <summary>
		/// Input row for the 101002 path. Unlike the corporate row it is also written to: the
		/// deduction and exemption override amounts and their indicator flags are set the first
		/// time they are computed.
		/// </summary>
		private dsPenEstPayInd.PenEstIndSchedAIRow _schAInd = null;
		/// <summary>
		/// Form year. It selects which worksheet lines LoadSchASpreadLines creates, which FlexData
		/// rows are read and which formula variant each step uses. Years before 2000 fall through
		/// to the error message in CalcScheduleA.
		/// </summary>
		private int _formYear = 0;
		/// <summary>
		/// Selects the path that reads SchACorp (101001) or SchAInd (101002). Any other value makes
		/// CalcScheduleA show an error and return -1, while LoadSchASpreadLines builds the
		/// individual line set for every value other than 101001.
		/// </summary>
		private int _penNo = 0;
		/// <summary>
		/// Chooses which amounts feed line36 in the 101001 path: 0 gives zero, 1 and 2 each pick
		/// one amount, and any other value takes the smaller of the two. In the line40 step for
		/// 2003 on, only 5 takes the minimum, 1 picks line13 and every other value picks line35.
		/// </summary>
		private int _exceptionCode = 0;
		/// <summary>
		/// Application singleton, fetched at the start of each CalcScheduleA call and used only to
		/// reach the static TaxRates table.
		/// </summary>
		private InterestNetSingleton.IntNetAppObj _ind = null;
		/// <summary>
		/// Tax rate rows that CalcTax filters on CorpInd, TaxYear, an income range and
		/// FilingStatus.
		/// </summary>
		private StaticINData.TaxRatesDataTable _taxRates = null;
		/// <summary>
		/// Owner window passed to every message box that CalcScheduleA and CalcTax show.
		/// </summary>
		private UserControl _ctrl;
		/// <summary>
		/// Host whose EstimatedPaymentParts124._epss object adjusts line40 in the 101001 path for
		/// years after 2002. It must be set before CalcScheduleA runs in that case, or when
		/// ExpectedEarlyTerm is true, because the code dereferences it without a null check.
		/// </summary>
		private IntNetCtrls _IC = null;
		/// <summary>
		/// Per-column taxable amounts handed to CalcTax in the 101001 path: line23c for 2007 and
		/// later, otherwise line4. These four fields keep the last run's values after CalcScheduleA
		/// returns.
		/// </summary>
		private double _taxableAmtOne = 0.0d;
		private double _taxableAmtTwo = 0.0d;
		private double _taxableAmtThree = 0.0d;
		private double _taxableAmtFour = 0.0d;
		/// <summary>
		/// The line40 amount, before multiplying, of the most recent column (one to three) whose
		/// installment multiplier came back as exactly 1.05. Each adjusted column overwrites it.
		/// </summary>
		private double _unadjustedAmount = 0.0d;
		/// <summary>
		/// The amount added by that multiplication, line40 after minus line40 before. For example,
		/// 2000.00 × 1.05 = 2100.00 gives 100.00. Like _unadjustedAmount, it holds only the latest
		/// adjusted column.
		/// </summary>
		private double _increaseAmount = 0.0d;
		/// <summary>
		/// When true, CalcScheduleA reads PerMonths from the _epss object on IC at the start of the
		/// 101001 path, so IC must be set.
		/// </summary>
		private bool _expectedEarlyTerm = false;
		/// <summary>
		/// Output slot of CalcTax. Every CalcTax call resets it to 0, so the caller must copy it
		/// into the worksheet before the next call overwrites it.
		/// </summary>
		private double _taxAmount = 0.0d;
		/// <summary>
		/// Must be set before CalcScheduleA when PenNo is 101001, since that path reads it without
		/// a null check.
		/// </summary>
		public dsPenEstPayCorp.PenEstCorpSchedARow SchACorp
		{
			get
			{
				return _schACorp;
			}
			set
			{
				_schACorp = value;
			}
		}
		/// <summary>
		/// Must be set before CalcScheduleA when PenNo is 101002. CalcScheduleA writes override
		/// amounts and flags back into this row, so the caller sees those changes afterwards.
		/// </summary>
		public dsPenEstPayInd.PenEstIndSchedAIRow SchAInd
		{
			get
			{
				return _schAInd;
			}
			set
			{
				_schAInd = value;
			}
		}
		/// <summary>
		/// Must be set before CalcScheduleA or LoadSchASpreadLines, since both branch on it when
		/// they run.
		/// </summary>
		public int PenNo
		{
			get
			{
				return _penNo;
			}
			set
			{
				_penNo = value;
			}
		}
		/// <summary>
		/// Must be set before CalcScheduleA or LoadSchASpreadLines. Changing it later has no effect
		/// on the worksheet until the next CalcScheduleA call rebuilds it.
		/// </summary>
		public int FormYear
		{
			get
			{
				return _formYear;
			}
			set
			{
				_formYear = value;
			}
		}
		/// <summary>
		/// Read only by the 101001 path of CalcScheduleA; the field above shows how each value maps
		/// to an amount.
		/// </summary>
		public int ExceptionCode
		{
			get
			{
				return _exceptionCode;
			}
			set
			{
				_exceptionCode = value;
			}
		}
		/// <summary>
		/// Required by the 101001 path when FormYear is after 2002 or ExpectedEarlyTerm is true.
		/// </summary>
		public IntNetCtrls IC
		{
			get
			{
				return _IC;
			}
			set
			{
				_IC = value;
			}
		}

		/// <summary>
		/// Null until CalcScheduleA or LoadFlexData runs. Each run assigns a new table, so a
		/// reference taken earlier keeps pointing at the old one.
		/// </summary>
		public PenaltySystemData.FlexDataDataTable FlexData
		{
			get
			{
				return _flexData;
			}
		}

		/// <summary>
		/// Null until CalcScheduleA or LoadSchASpreadLines runs. After a 0 return it holds the
		/// computed worksheet; after a -1 return it holds a partly filled or all-zero one. Each run
		/// assigns a new table.
		/// </summary>
		public PenaltySystemData.SchASpreadLinesDataTable SchASpreadLines
		{
			get
			{
				return _schASpreadLines;
			}
		}

		/// <summary>
		/// Standard dispose entry point: it marks the object disposed and tells the garbage
		/// collector not to run the finalizer.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only flips the flag. The disposing argument is not consulted and no field is cleared, so
		/// the tables and rows stay reachable through the properties.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				this.disposed = true;
			}
		}

		/// <summary>
		/// Runs only if Dispose was never called and does the same flag update, so it releases
		/// nothing either.
		/// </summary>
		~PenaltyPayFuncs()
		{
			Dispose(false);
		}

		/// <summary>
		/// Checked once near the start of the 101001 path; see the field.
		/// </summary>
		public bool ExpectedEarlyTerm
		{
			get
			{
				return _expectedEarlyTerm;
			}
			set
			{
				_expectedEarlyTerm = value;
			}
		}

		/// <summary>
		/// Runs the whole worksheet and returns 0 on success, or -1 when CalcTax finds no tax rate
		/// or when PenNo and FormYear match no supported path; in both failure cases the user has
		/// already seen a message box. Within each column, lines are filled in dependency order,
		/// and later columns read earlier columns' results, so moving a step or a column earlier
		/// breaks the chain. ctrl becomes the owner of the message boxes.
		/// </summary>
		public int CalcScheduleA(UserControl ctrl)
		{
			// Becomes true as soon as any CalcTax call fails. Each CalcTax chain below stops at
			// the first failure and leaves the later columns of that line at zero.
			bool calcError = false;
			double calcAmt = 0.0d;

			// Stored first because CalcTax, called later, needs it as the owner of its message
			// box.
			_ctrl = ctrl;
			_ind = InterestNetSingleton.IntNetAppObj.Instance;
			// CalcTax filters this table, so these two assignments must come before every CalcTax
			// call below.
			_taxRates = _ind.StaticINData.TaxRates;
			// Stages line33 per column in the 101001 path. Both tables are rebuilt just below from
			// the current PenNo and FormYear, which is why those properties must be set before
			// this call.
			var taxableIncome = 0.0d;
			// start by loading our spreadlines
			LoadSchASpreadLines();

			// load my flexdata table
			LoadFlexData();
			if (_formYear >= 2000 && _penNo == 101001)
			{

				// find our perPeriodsFromValue
				if (_expectedEarlyTerm)
				{
					var dummyPerDaysValue = _IC.EstimatedPaymentParts124._epss.PerMonths;
				}
				// The line1 Head values depend on ATaxEx and AOptSel. When ATaxEx is 1, an AOptSel
				// of 2 matches no branch, and any AOptSel outside 0 to 2 also matches none; in
				// those cases every Head stays at the 0 loaded by LoadSchASpreadLines.
				if (_schACorp.ATaxEx == 1)
				{
					if (_schACorp.AOptSel == 0)
					{
						// part 3
						_schASpreadLines.FindByLineNum("line1").HeadOne = 2;
						// With ATaxEx 1 and AOptSel 0, the four Heads are 2, 3, 6 and 9.
						_schASpreadLines.FindByLineNum("line1").HeadTwo = 3;
						_schASpreadLines.FindByLineNum("line1").HeadThree = 6;
						_schASpreadLines.FindByLineNum("line1").HeadFour = 9;
					}
					else if (_schACorp.AOptSel == 1)
					{
						// quarterly
						_schASpreadLines.FindByLineNum("line1").HeadOne = 2;
						// ATaxEx 1 with AOptSel 1 gives 2, 4, 7 and 10, the same set as the
						// AOptSel 1 case without ATaxEx.
						_schASpreadLines.FindByLineNum("line1").HeadTwo = 4;
						_schASpreadLines.FindByLineNum("line1").HeadThree = 7;
						_schASpreadLines.FindByLineNum("line1").HeadFour = 10;
					}
				}
				else if (_schACorp.AOptSel == 0)
				{
					// part 3
					_schASpreadLines.FindByLineNum("line1").HeadOne = 3;
					// Without ATaxEx 1, AOptSel 0 differs from the ATaxEx case only in HeadOne,
					// which is 3 instead of 2.
					_schASpreadLines.FindByLineNum("line1").HeadTwo = 3;
					_schASpreadLines.FindByLineNum("line1").HeadThree = 6;
					_schASpreadLines.FindByLineNum("line1").HeadFour = 9;
				}
				else if (_schACorp.AOptSel == 1)
				{
					// quarterly
					_schASpreadLines.FindByLineNum("line1").HeadOne = 2;
					// Same Heads as the quarterly branch taken when ATaxEx is 1.
					_schASpreadLines.FindByLineNum("line1").HeadTwo = 4;
					_schASpreadLines.FindByLineNum("line1").HeadThree = 7;
					_schASpreadLines.FindByLineNum("line1").HeadFour = 10;
				}
				else if (_schACorp.AOptSel == 2)
				{
					// semi-monthly
					_schASpreadLines.FindByLineNum("line1").HeadOne = 3;
					// AOptSel 2 is only reachable when ATaxEx is not 1; its Heads are 3, 5, 8 and
					// 11.
					_schASpreadLines.FindByLineNum("line1").HeadTwo = 5;
					_schASpreadLines.FindByLineNum("line1").HeadThree = 8;
					_schASpreadLines.FindByLineNum("line1").HeadFour = 11;
				}

				// line3 is 12 divided by each Head, rounded to five places, so Heads 2, 3, 6 and 9
				// give 6, 4, 2 and 1.33333. A Head left at 0 makes the division produce an
				// infinite double rather than throw.
				_schASpreadLines.FindByLineNum("line3").ValueOne = DataUtil.RoundDouble(12.0d / (double)_schASpreadLines.FindByLineNum("line1").HeadOne, 5);
				_schASpreadLines.FindByLineNum("line3").ValueTwo = DataUtil.RoundDouble(12.0d / (double)_schASpreadLines.FindByLineNum("line1").HeadTwo, 5);
				_schASpreadLines.FindByLineNum("line3").ValueThree = DataUtil.RoundDouble(12.0d / (double)_schASpreadLines.FindByLineNum("line1").HeadThree, 5);
				_schASpreadLines.FindByLineNum("line3").ValueFour = DataUtil.RoundDouble(12.0d / (double)_schASpreadLines.FindByLineNum("line1").HeadFour, 5);

				// line4 scales each period's taxable income by line3; for example, an ATaxIncP1 of
				// 50000 with a factor of 6 gives 300000.
				_schASpreadLines.FindByLineNum("line4").ValueOne = _schACorp.ATaxIncP1 * _schASpreadLines.FindByLineNum("line3").ValueOne;
				_schASpreadLines.FindByLineNum("line4").ValueTwo = _schACorp.ATaxIncP2 * _schASpreadLines.FindByLineNum("line3").ValueTwo;
				_schASpreadLines.FindByLineNum("line4").ValueThree = _schACorp.ATaxIncP3 * _schASpreadLines.FindByLineNum("line3").ValueThree;
				_schASpreadLines.FindByLineNum("line4").ValueFour = _schACorp.ATaxIncP4 * _schASpreadLines.FindByLineNum("line3").ValueFour;
				// From 2007 on, an extra amount per column is added into line23c, a row that
				// LoadSchASpreadLines creates only for years outside 2000 to 2006.
				if (_formYear >= 2007)
				{
					// add the extra
					_schASpreadLines.FindByLineNum("line23c").ValueOne = _schASpreadLines.FindByLineNum("line4").ValueOne + _schACorp.AExtraP1;
					_schASpreadLines.FindByLineNum("line23c").ValueTwo = _schASpreadLines.FindByLineNum("line4").ValueTwo + _schACorp.AExtraP2;
					_schASpreadLines.FindByLineNum("line23c").ValueThree = _schASpreadLines.FindByLineNum("line4").ValueThree + _schACorp.AExtraP3;
					_schASpreadLines.FindByLineNum("line23c").ValueFour = _schASpreadLines.FindByLineNum("line4").ValueFour + _schACorp.AExtraP4;
				}

				// The taxable amounts come from line23c when it was filled and from line4
				// otherwise, so this 2007 condition must stay the same as the one above.
				if (_formYear >= 2007)
				{
					_taxableAmtOne = _schASpreadLines.FindByLineNum("line23c").ValueOne;
					_taxableAmtTwo = _schASpreadLines.FindByLineNum("line23c").ValueTwo;
					_taxableAmtThree = _schASpreadLines.FindByLineNum("line23c").ValueThree;
					_taxableAmtFour = _schASpreadLines.FindByLineNum("line23c").ValueFour;
				}
				else
				{
					_taxableAmtOne = _schASpreadLines.FindByLineNum("line4").ValueOne;
					_taxableAmtTwo = _schASpreadLines.FindByLineNum("line4").ValueTwo;
					_taxableAmtThree = _schASpreadLines.FindByLineNum("line4").ValueThree;
					_taxableAmtFour = _schASpreadLines.FindByLineNum("line4").ValueFour;
				}

				// Taxes each column in turn with CorpInd 1 and the row's APSCorp flag. Each
				// success copies _taxAmount into line5 before the next call resets it. The nesting
				// stops at the first failure and leaves the remaining columns at zero.
				calcError = CalcTax(1, _formYear, _taxableAmtOne, _schACorp.APSCorp, 0);
				if (!calcError)
				{
					_schASpreadLines.FindByLineNum("line5").ValueOne = _taxAmount;
					calcError = CalcTax(1, _formYear, _taxableAmtTwo, _schACorp.APSCorp, 0);
					if (!calcError)
					{
						_schASpreadLines.FindByLineNum("line5").ValueTwo = _taxAmount;
						calcError = CalcTax(1, _formYear, _taxableAmtThree, _schACorp.APSCorp, 0);
						if (!calcError)
						{
							_schASpreadLines.FindByLineNum("line5").ValueThree = _taxAmount;
							calcError = CalcTax(1, _formYear, _taxableAmtFour, _schACorp.APSCorp, 0);
							if (!calcError)
							{
								_schASpreadLines.FindByLineNum("line5").ValueFour = _taxAmount;
							}
						}
					}
				}
				// CalcTax has already shown the message, so only the error code is returned, and
				// none of the steps below run.
				if (calcError)
				{
					return -1;
				}

				// line7 adds two further per-column amounts to the computed tax. calcAmt is only a
				// staging variable, reused for many lines below.
				calcAmt = _schASpreadLines.FindByLineNum("line5").ValueOne + _schACorp.AAMTP1 + _schACorp.AOthTaxP1;
				_schASpreadLines.FindByLineNum("line7").ValueOne = calcAmt;
				calcAmt = _schASpreadLines.FindByLineNum("line5").ValueTwo + _schACorp.AAMTP2 + _schACorp.AOthTaxP2;
				_schASpreadLines.FindByLineNum("line7").ValueTwo = calcAmt;
				calcAmt = _schASpreadLines.FindByLineNum("line5").ValueThree + _schACorp.AAMTP3 + _schACorp.AOthTaxP3;
				_schASpreadLines.FindByLineNum("line7").ValueThree = calcAmt;
				calcAmt = _schASpreadLines.FindByLineNum("line5").ValueFour + _schACorp.AAMTP4 + _schACorp.AOthTaxP4;
				_schASpreadLines.FindByLineNum("line7").ValueFour = calcAmt;

				// line9 subtracts the column's credit and floors the result at zero, so 10000 of
				// tax with 12000 of credit gives 0, not -2000.
				calcAmt = _schASpreadLines.FindByLineNum("line7").ValueOne - _schACorp.ACredP1 < 0.0d ? 0.0d : _schASpreadLines.FindByLineNum("line7").ValueOne - _schACorp.ACredP1;
				_schASpreadLines.FindByLineNum("line9").ValueOne = calcAmt;
				calcAmt = _schASpreadLines.FindByLineNum("line7").ValueTwo - _schACorp.ACredP2 < 0.0d ? 0.0d : _schASpreadLines.FindByLineNum("line7").ValueTwo - _schACorp.ACredP2;
				_schASpreadLines.FindByLineNum("line9").ValueTwo = calcAmt;
				calcAmt = _schASpreadLines.FindByLineNum("line7").ValueThree - _schACorp.ACredP3 < 0.0d ? 0.0d : _schASpreadLines.FindByLineNum("line7").ValueThree - _schACorp.ACredP3;
				_schASpreadLines.FindByLineNum("line9").ValueThree = calcAmt;
				calcAmt = _schASpreadLines.FindByLineNum("line7").ValueFour - _schACorp.ACredP4 < 0.0d ? 0.0d : _schASpreadLines.FindByLineNum("line7").ValueFour - _schACorp.ACredP4;
				_schASpreadLines.FindByLineNum("line9").ValueFour = calcAmt;

				// set up 10
				var yearPercent = 4;
				_schASpreadLines.FindByLineNum("line10").ValueOne = 25.0d;
				_schASpreadLines.FindByLineNum("line10").ValueTwo = 50.0d;
				_schASpreadLines.FindByLineNum("line10").ValueThree = 75.0d;
				_schASpreadLines.FindByLineNum("line10").ValueFour = 100.0d;

				// line11 applies those percentages to line9 and rounds to cents; for example, a
				// line9 of 40000 in column two gives 40000 × 0.50 = 20000.00.
				calcAmt = DataUtil.RoundDouble(_schASpreadLines.FindByLineNum("line9").ValueOne * (_schASpreadLines.FindByLineNum("line10").ValueOne / 100.0d), 2);
				_schASpreadLines.FindByLineNum("line11").ValueOne = calcAmt;
				calcAmt = DataUtil.RoundDouble(_schASpreadLines.FindByLineNum("line9").ValueTwo * (_schASpreadLines.FindByLineNum("line10").ValueTwo / 100.0d), 2);
				_schASpreadLines.FindByLineNum("line11").ValueTwo = calcAmt;
				calcAmt = DataUtil.RoundDouble(_schASpreadLines.FindByLineNum("line9").ValueThree * (_schASpreadLines.FindByLineNum("line10").ValueThree / 100.0d), 2);
				_schASpreadLines.FindByLineNum("line11").ValueThree = calcAmt;
				calcAmt = DataUtil.RoundDouble(_schASpreadLines.FindByLineNum("line9").ValueFour * (_schASpreadLines.FindByLineNum("line10").ValueFour / 100.0d), 2);
				_schASpreadLines.FindByLineNum("line11").ValueFour = calcAmt;

				// set up 17
				_schASpreadLines.FindByLineNum("line17").ValueOne = DataUtil.CompareDoubles((double)_schACorp["STaxIncE" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncA1 / (double)_schACorp["STaxIncE" + yearPercent.ToString()], 6);
				// line17 divides each period's A column by the STaxIncE4 column, read through the
				// string indexer, and rounds to six places. A divisor that DataUtil.CompareDoubles
				// reports equal to 0 gives 0 instead of dividing. For example, 30000 / 120000 =
				// 0.25.
				_schASpreadLines.FindByLineNum("line17").ValueTwo = DataUtil.CompareDoubles((double)_schACorp["STaxIncE" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncA2 / (double)_schACorp["STaxIncE" + yearPercent.ToString()], 6);
				_schASpreadLines.FindByLineNum("line17").ValueThree = DataUtil.CompareDoubles((double)_schACorp["STaxIncE" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncA3 / (double)_schACorp["STaxIncE" + yearPercent.ToString()], 6);
				_schASpreadLines.FindByLineNum("line17").ValueFour = DataUtil.CompareDoubles((double)_schACorp["STaxIncE" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncA4 / (double)_schACorp["STaxIncE" + yearPercent.ToString()], 6);
				// set up 18
				_schASpreadLines.FindByLineNum("line18").ValueOne = DataUtil.CompareDoubles((double)_schACorp["STaxIncF" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncB1 / (double)_schACorp["STaxIncF" + yearPercent.ToString()], 6);
				// line18 does the same for the B columns over STaxIncF4.
				_schASpreadLines.FindByLineNum("line18").ValueTwo = DataUtil.CompareDoubles((double)_schACorp["STaxIncF" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncB2 / (double)_schACorp["STaxIncF" + yearPercent.ToString()], 6);
				_schASpreadLines.FindByLineNum("line18").ValueThree = DataUtil.CompareDoubles((double)_schACorp["STaxIncF" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncB3 / (double)_schACorp["STaxIncF" + yearPercent.ToString()], 6);
				_schASpreadLines.FindByLineNum("line18").ValueFour = DataUtil.CompareDoubles((double)_schACorp["STaxIncF" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncB4 / (double)_schACorp["STaxIncF" + yearPercent.ToString()], 6);
				// set up 19
				_schASpreadLines.FindByLineNum("line19").ValueOne = DataUtil.CompareDoubles((double)_schACorp["STaxIncG" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncC1 / (double)_schACorp["STaxIncG" + yearPercent.ToString()], 6);
				// line19 does the same for the C columns over STaxIncG4.
				_schASpreadLines.FindByLineNum("line19").ValueTwo = DataUtil.CompareDoubles((double)_schACorp["STaxIncG" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncC2 / (double)_schACorp["STaxIncG" + yearPercent.ToString()], 6);
				_schASpreadLines.FindByLineNum("line19").ValueThree = DataUtil.CompareDoubles((double)_schACorp["STaxIncG" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncC3 / (double)_schACorp["STaxIncG" + yearPercent.ToString()], 6);
				_schASpreadLines.FindByLineNum("line19").ValueFour = DataUtil.CompareDoubles((double)_schACorp["STaxIncG" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncC4 / (double)_schACorp["STaxIncG" + yearPercent.ToString()], 6);

				// set up 20
				_schASpreadLines.FindByLineNum("line20").ValueOne = _schASpreadLines.FindByLineNum("line17").ValueOne + _schASpreadLines.FindByLineNum("line18").ValueOne + _schASpreadLines.FindByLineNum("line19").ValueOne;
				// line20 sums the three ratios per column, and line21 below takes one third of
				// that sum.
				_schASpreadLines.FindByLineNum("line20").ValueTwo = _schASpreadLines.FindByLineNum("line17").ValueTwo + _schASpreadLines.FindByLineNum("line18").ValueTwo + _schASpreadLines.FindByLineNum("line19").ValueTwo;
				_schASpreadLines.FindByLineNum("line20").ValueThree = _schASpreadLines.FindByLineNum("line17").ValueThree + _schASpreadLines.FindByLineNum("line18").ValueThree + _schASpreadLines.FindByLineNum("line19").ValueThree;
				_schASpreadLines.FindByLineNum("line20").ValueFour = _schASpreadLines.FindByLineNum("line17").ValueFour + _schASpreadLines.FindByLineNum("line18").ValueFour + _schASpreadLines.FindByLineNum("line19").ValueFour;

				// set up line21
				_schASpreadLines.FindByLineNum("line21").ValueOne = DataUtil.RoundDouble(_schASpreadLines.FindByLineNum("line20").ValueOne / 3.0d, 6);
				// One third of line20 to six places; for example, 0.25 + 0.30 + 0.35 = 0.90
				// becomes 0.3.
				_schASpreadLines.FindByLineNum("line21").ValueTwo = DataUtil.RoundDouble(_schASpreadLines.FindByLineNum("line20").ValueTwo / 3.0d, 6);
				_schASpreadLines.FindByLineNum("line21").ValueThree = DataUtil.RoundDouble(_schASpreadLines.FindByLineNum("line20").ValueThree / 3.0d, 6);
				_schASpreadLines.FindByLineNum("line21").ValueFour = DataUtil.RoundDouble(_schASpreadLines.FindByLineNum("line20").ValueFour / 3.0d, 6);

				// set up 22
				_schASpreadLines.FindByLineNum("line22").ValueOne = DataUtil.CompareDoubles(_schASpreadLines.FindByLineNum("line21").ValueOne, 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncD1 / _schASpreadLines.FindByLineNum("line21").ValueOne, 6);
				// line22 divides each column's D amount by line21, guarding a zero divisor the
				// same way; for example, a D2 of 30000 with a line21 of 0.3 gives 100000.
				_schASpreadLines.FindByLineNum("line22").ValueTwo = DataUtil.CompareDoubles(_schASpreadLines.FindByLineNum("line21").ValueTwo, 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncD2 / _schASpreadLines.FindByLineNum("line21").ValueTwo, 4);
				_schASpreadLines.FindByLineNum("line22").ValueThree = DataUtil.CompareDoubles(_schASpreadLines.FindByLineNum("line21").ValueThree, 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncD3 / _schASpreadLines.FindByLineNum("line21").ValueThree, 6);
				_schASpreadLines.FindByLineNum("line22").ValueFour = DataUtil.CompareDoubles(_schASpreadLines.FindByLineNum("line21").ValueFour, 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncD4 / _schASpreadLines.FindByLineNum("line21").ValueFour, 6);
				// here - add in the extra - for 2007 and later
				if (_formYear >= 2007)
				{
					// add the extra
					_schASpreadLines.FindByLineNum("line9c").ValueOne = _schASpreadLines.FindByLineNum("line22").ValueOne + _schACorp.SExtraP1;
					// From 2007, line9c adds the S extra amounts to line22; line9c exists only in
					// the worksheet built for those years.
					_schASpreadLines.FindByLineNum("line9c").ValueTwo = _schASpreadLines.FindByLineNum("line22").ValueTwo + _schACorp.SExtraP2;
					_schASpreadLines.FindByLineNum("line9c").ValueThree = _schASpreadLines.FindByLineNum("line22").ValueThree + _schACorp.SExtraP3;
					_schASpreadLines.FindByLineNum("line9c").ValueFour = _schASpreadLines.FindByLineNum("line22").ValueFour + _schACorp.SExtraP4;
				}
				// set up line 23
				calcError = CalcTax(1, _formYear, _schASpreadLines.FindByLineNum(_formYear >= 2007 ? "line9c" : "line22").ValueOne, _schACorp.APSCorp, 0);
				// line23 taxes line9c (2007 on) or line22 per column with the same corporate
				// arguments as line5, and again stops at the first failure.
				if (!calcError)
				{
					_schASpreadLines.FindByLineNum("line23").ValueOne = _taxAmount;
					calcError = CalcTax(1, _formYear, _schASpreadLines.FindByLineNum(_formYear >= 2007 ? "line9c" : "line22").ValueTwo, _schACorp.APSCorp, 0);
					if (!calcError)
					{
						_schASpreadLines.FindByLineNum("line23").ValueTwo = _taxAmount;
						calcError = CalcTax(1, _formYear, _schASpreadLines.FindByLineNum(_formYear >= 2007 ? "line9c" : "line22").ValueThree, _schACorp.APSCorp, 0);
						if (!calcError)
						{
							_schASpreadLines.FindByLineNum("line23").ValueThree = _taxAmount;
							calcError = CalcTax(1, _formYear, _schASpreadLines.FindByLineNum(_formYear >= 2007 ? "line9c" : "line22").ValueFour, _schACorp.APSCorp, 0);
							if (!calcError)
							{
								_schASpreadLines.FindByLineNum("line23").ValueFour = _taxAmount;
							}
						}
					}
				}
				// Second possible failure exit; line5 and every line before line23 are already
				// filled when this returns.
				if (calcError)
				{
					return -1;
				}

				// set up line 24
				_schASpreadLines.FindByLineNum("line24").ValueOne = DataUtil.CompareDoubles((double)_schACorp["STaxIncE" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncE1 / (double)_schACorp["STaxIncE" + yearPercent.ToString()], 6);
				// line24 to line26 reuse the line17 to line19 divisors with the E, F and G columns
				// as numerators, for columns one to three only; column four of these lines stays
				// 0.
				_schASpreadLines.FindByLineNum("line24").ValueTwo = DataUtil.CompareDoubles((double)_schACorp["STaxIncE" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncE2 / (double)_schACorp["STaxIncE" + yearPercent.ToString()], 6);
				_schASpreadLines.FindByLineNum("line24").ValueThree = DataUtil.CompareDoubles((double)_schACorp["STaxIncE" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncE3 / (double)_schACorp["STaxIncE" + yearPercent.ToString()], 6);
				// set up line 25
				_schASpreadLines.FindByLineNum("line25").ValueOne = DataUtil.CompareDoubles((double)_schACorp["STaxIncF" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncF1 / (double)_schACorp["STaxIncF" + yearPercent.ToString()], 6);
				// line25 divides F1 to F3 by STaxIncF4.
				_schASpreadLines.FindByLineNum("line25").ValueTwo = DataUtil.CompareDoubles((double)_schACorp["STaxIncF" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncF2 / (double)_schACorp["STaxIncF" + yearPercent.ToString()], 6);
				_schASpreadLines.FindByLineNum("line25").ValueThree = DataUtil.CompareDoubles((double)_schACorp["STaxIncF" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncF3 / (double)_schACorp["STaxIncF" + yearPercent.ToString()], 6);
				// set up line 26
				_schASpreadLines.FindByLineNum("line26").ValueOne = DataUtil.CompareDoubles((double)_schACorp["STaxIncG" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncG1 / (double)_schACorp["STaxIncG" + yearPercent.ToString()], 6);
				// line26 divides G1 to G3 by STaxIncG4.
				_schASpreadLines.FindByLineNum("line26").ValueTwo = DataUtil.CompareDoubles((double)_schACorp["STaxIncG" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncG2 / (double)_schACorp["STaxIncG" + yearPercent.ToString()], 6);
				_schASpreadLines.FindByLineNum("line26").ValueThree = DataUtil.CompareDoubles((double)_schACorp["STaxIncG" + yearPercent.ToString()], 0.0d) ? 0.0d : DataUtil.RoundDouble(_schACorp.STaxIncG3 / (double)_schACorp["STaxIncG" + yearPercent.ToString()], 6);
				// set up line 27
				_schASpreadLines.FindByLineNum("line27").ValueOne = _schASpreadLines.FindByLineNum("line24").ValueOne + _schASpreadLines.FindByLineNum("line25").ValueOne + _schASpreadLines.FindByLineNum("line26").ValueOne;
				// line27 sums the three ratios for columns one to three.
				_schASpreadLines.FindByLineNum("line27").ValueTwo = _schASpreadLines.FindByLineNum("line24").ValueTwo + _schASpreadLines.FindByLineNum("line25").ValueTwo + _schASpreadLines.FindByLineNum("line26").ValueTwo;
				_schASpreadLines.FindByLineNum("line27").ValueThree = _schASpreadLines.FindByLineNum("line24").ValueThree + _schASpreadLines.FindByLineNum("line25").ValueThree + _schASpreadLines.FindByLineNum("line26").ValueThree;
				// set up line 28
				_schASpreadLines.FindByLineNum("line28").ValueOne = DataUtil.RoundDouble(_schASpreadLines.FindByLineNum("line27").ValueOne / 3.0d, 6);
				// line28 is one third of line27 to six places, again only for columns one to
				// three.
				_schASpreadLines.FindByLineNum("line28").ValueTwo = DataUtil.RoundDouble(_schASpreadLines.FindByLineNum("line27").ValueTwo / 3.0d, 6);
				_schASpreadLines.FindByLineNum("line28").ValueThree = DataUtil.RoundDouble(_schASpreadLines.FindByLineNum("line27").ValueThree / 3.0d, 6);
				// set up line 29
				_schASpreadLines.FindByLineNum("line29").ValueOne = _schASpreadLines.FindByLineNum("line23").ValueOne * _schASpreadLines.FindByLineNum("line28").ValueOne;
				// line29 scales the line23 tax by the line28 fraction in columns one to three; for
				// example, a tax of 20000 with a fraction of 0.4 gives 8000.
				_schASpreadLines.FindByLineNum("line29").ValueTwo = _schASpreadLines.FindByLineNum("line23").ValueTwo * _schASpreadLines.FindByLineNum("line28").ValueTwo;
				_schASpreadLines.FindByLineNum("line29").ValueThree = _schASpreadLines.FindByLineNum("line23").ValueThree * _schASpreadLines.FindByLineNum("line28").ValueThree;
				// Column four takes the line23 tax unscaled, since no line28 fraction is computed
				// for that column.
				_schASpreadLines.FindByLineNum("line29").ValueFour = _schASpreadLines.FindByLineNum("line23").ValueFour;

				// set up line 31
				_schASpreadLines.FindByLineNum("line31").ValueOne = _schASpreadLines.FindByLineNum("line29").ValueOne + _schACorp.SAMTP1 + _schACorp.SOthTaxP1;
				// line31 adds the two S-side extra tax amounts to line29.
				_schASpreadLines.FindByLineNum("line31").ValueTwo = _schASpreadLines.FindByLineNum("line29").ValueTwo + _schACorp.SAMTP2 + _schACorp.SOthTaxP2;
				_schASpreadLines.FindByLineNum("line31").ValueThree = _schASpreadLines.FindByLineNum("line29").ValueThree + _schACorp.SAMTP3 + _schACorp.SOthTaxP3;
				_schASpreadLines.FindByLineNum("line31").ValueFour = _schASpreadLines.FindByLineNum("line29").ValueFour + _schACorp.SAMTP4 + _schACorp.SOthTaxP4;

				// set up line 33
				taxableIncome = _schASpreadLines.FindByLineNum("line31").ValueOne - _schACorp.SCredP1 < 0.0d ? 0.0d : _schASpreadLines.FindByLineNum("line31").ValueOne - _schACorp.SCredP1;
				// line33 is line31 minus the S credit, floored at zero by the same rule as line9;
				// taxableIncome is only a staging variable here.
				_schASpreadLines.FindByLineNum("line33").ValueOne = taxableIncome;
				taxableIncome = _schASpreadLines.FindByLineNum("line31").ValueTwo - _schACorp.SCredP2 < 0.0d ? 0.0d : _schASpreadLines.FindByLineNum("line31").ValueTwo - _schACorp.SCredP2;
				_schASpreadLines.FindByLineNum("line33").ValueTwo = taxableIncome;
				taxableIncome = _schASpreadLines.FindByLineNum("line31").ValueThree - _schACorp.SCredP3 < 0.0d ? 0.0d : _schASpreadLines.FindByLineNum("line31").ValueThree - _schACorp.SCredP3;
				_schASpreadLines.FindByLineNum("line33").ValueThree = taxableIncome;
				taxableIncome = _schASpreadLines.FindByLineNum("line31").ValueFour - _schACorp.SCredP4 < 0.0d ? 0.0d : _schASpreadLines.FindByLineNum("line31").ValueFour - _schACorp.SCredP4;
				_schASpreadLines.FindByLineNum("line33").ValueFour = taxableIncome;

				// set up line 12 for estimate 1 -- no exceptions -- would need to add inputs
				_schASpreadLines.FindByLineNum("line12").ValueOne = 0.0d;
				// set up line 13 for estimate 1
				_schASpreadLines.FindByLineNum("line13").ValueOne = _schASpreadLines.FindByLineNum("line11").ValueOne - _schASpreadLines.FindByLineNum("line12").ValueOne < 0.0d ? 0.0d : _schASpreadLines.FindByLineNum("line11").ValueOne - _schASpreadLines.FindByLineNum("line12").ValueOne;
				// Column one has no earlier installments, so line12 and line34 start at zero, and
				// line13 and line35 equal line11 and line33 floored at zero.
				_schASpreadLines.FindByLineNum("line34").ValueOne = 0.0d;
				_schASpreadLines.FindByLineNum("line35").ValueOne = _schASpreadLines.FindByLineNum("line33").ValueOne - _schASpreadLines.FindByLineNum("line34").ValueOne < 0.0d ? 0.0d : _schASpreadLines.FindByLineNum("line33").ValueOne - _schASpreadLines.FindByLineNum("line34").ValueOne;

				if (InList(_formYear, new int[] {2002, 2001, 2000}))
				{
					switch (_exceptionCode)
					{
						case 0:
						{
							calcAmt = 0.0d;
							break;
						}
						case 1:
						{
							calcAmt = _schASpreadLines.FindByLineNum("line13").ValueOne;
							break;
						}
						case 2:
						{
							calcAmt = _schASpreadLines.FindByLineNum("line35").ValueOne;
							break;
						}
						default:
						{
							calcAmt = Math.Min(_schASpreadLines.FindByLineNum("line13").ValueOne, _schASpreadLines.FindByLineNum("line35").ValueOne);
							break;
						}
					}
				}
				else
				{
					switch (_exceptionCode)
					{
						case 0:
						{
							calcAmt = 0.0d;
							break;
						}
						case 1:
						{
							calcAmt = _schASpreadLines.FindByLineNum("line11").ValueOne;
							break;
						}
						case 2:
						{
							calcAmt = _schASpreadLines.FindByLineNum("line33").ValueOne;
							break;
						}
						default:
						{
							calcAmt = Math.Min(_schASpreadLines.FindByLineNum("line11").ValueOne, _schASpreadLines.FindByLineNum("line33").ValueOne);
							break;
						}
					}
				}

				// line36 is written after the switch, so every code, including unknown ones,
				// stores a value.
				_schASpreadLines.FindByLineNum("line36").ValueOne = calcAmt;


				// set up line 38 for estimate 1 -- no exceptions -- would need to add inputs
				_schASpreadLines.FindByLineNum("line38").ValueOne = 0.0d;
				// line39 is the required installment plus line38, the amount carried in from the
				// previous column; for column one, line38 is fixed at zero.
				_schASpreadLines.FindByLineNum("line39").ValueOne = _schACorp.SReqInstP1 + _schASpreadLines.FindByLineNum("line38").ValueOne;

				// In 2000, line40 is the excess of line39 over line36, floored at zero, and line41
				// below takes the smaller of the two. In 2001 and 2002, line40 is that smaller
				// amount. For example, a line39 of 6000 with a line36 of 4500 gives a line40 of
				// 1500 in 2000 but 4500 in 2001.
				if (_formYear == 2000)
				{
					if (_schASpreadLines.FindByLineNum("line39").ValueOne - _schASpreadLines.FindByLineNum("line36").ValueOne > 0.0d)
					{
						_schASpreadLines.FindByLineNum("line40").ValueOne = _schASpreadLines.FindByLineNum("line39").ValueOne - _schASpreadLines.FindByLineNum("line36").ValueOne;
					}
					else
					{
						_schASpreadLines.FindByLineNum("line40").ValueOne = 0.0d;
					}
				}
				else if (InList(_formYear, new int[] {2002, 2001}))
				{
					// 2001 and 2002 have no line41 row, so line40 takes the smaller of line36 and
					// line39.
					_schASpreadLines.FindByLineNum("line40").ValueOne = Math.Min(_schASpreadLines.FindByLineNum("line36").ValueOne, _schASpreadLines.FindByLineNum("line39").ValueOne);
				}
				else
				{
					calcAmt = _exceptionCode == 5 ? Math.Min(_schASpreadLines.FindByLineNum("line13").ValueOne, _schASpreadLines.FindByLineNum("line35").ValueOne) : _exceptionCode == 1 ? _schASpreadLines.FindByLineNum("line13").ValueOne : _schASpreadLines.FindByLineNum("line35").ValueOne;
					_schASpreadLines.FindByLineNum("line40").ValueOne = Math.Min(calcAmt, _schASpreadLines.FindByLineNum("line39").ValueOne);

					// we need to adjust our line 40 if we have the early termination adjustment
					_IC.EstimatedPaymentParts124._epss.adj_inst_amount(1);
					// adj_inst_amount(1) is called before inst_Multi is read, so the multiplier
					// checked belongs to column one. Only a value of exactly 1.05 triggers the
					// increase.
					if (_IC.EstimatedPaymentParts124._epss.inst_Multi == 1.05d)
					{
						// when we've got an estimation, bump up the payment by a percentage
						_unadjustedAmount = _schASpreadLines.FindByLineNum("line40").ValueOne;
						// line40 is multiplied and the difference is kept in _increaseAmount; for
						// example, a line40 of 3000 becomes 3150, an increase of 150.
						_schASpreadLines.FindByLineNum("line40").ValueOne = _unadjustedAmount * _IC.EstimatedPaymentParts124._epss.inst_Multi;
						_increaseAmount = _schASpreadLines.FindByLineNum("line40").ValueOne - _unadjustedAmount;
					}
				}


				// set up line 41 for estimate 1 -- effectively the minimum of lines 36 and 39
				if (_formYear == 2000)
				{
					// line41 exists only in the 2000 worksheet, and this step runs only for that
					// year.
					_schASpreadLines.FindByLineNum("line41").ValueOne = Math.Min(_schASpreadLines.FindByLineNum("line36").ValueOne, _schASpreadLines.FindByLineNum("line39").ValueOne);
				}

				// set up line 12 for estimate 2
				if (_formYear == 2000)
				{
					// In 2000, the installment credited to the next column is line41; other years
					// use line40.
					_schASpreadLines.FindByLineNum("line12").ValueTwo = _schASpreadLines.FindByLineNum("line41").ValueOne;
				}
				else
				{
					_schASpreadLines.FindByLineNum("line12").ValueTwo = _schASpreadLines.FindByLineNum("line40").ValueOne;
				}

				// set up line 13 for estimate 2
				_schASpreadLines.FindByLineNum("line13").ValueTwo = _schASpreadLines.FindByLineNum("line11").ValueTwo - _schASpreadLines.FindByLineNum("line12").ValueTwo < 0.0d ? 0.0d : _schASpreadLines.FindByLineNum("line11").ValueTwo - _schASpreadLines.FindByLineNum("line12").ValueTwo;


				// set up line 34 for estimate 2
				if (_formYear == 2000)
				{
					// line34 for column two uses the same source as line12 above, so the two
					// branches must change together.
					_schASpreadLines.FindByLineNum("line34").ValueTwo = _schASpreadLines.FindByLineNum("line41").ValueOne;
				}
				else
				{
					_schASpreadLines.FindByLineNum("line34").ValueTwo = _schASpreadLines.FindByLineNum("line40").ValueOne;
				}
				// set up line 35 for estimate 2
				_schASpreadLines.FindByLineNum("line35").ValueTwo = _schASpreadLines.FindByLineNum("line33").ValueTwo - _schASpreadLines.FindByLineNum("line34").ValueTwo < 0.0d ? 0.0d : _schASpreadLines.FindByLineNum("line33").ValueTwo - _schASpreadLines.FindByLineNum("line34").ValueTwo;

				// Same line36 selection as in column one, applied to column two.
				if (InList(_formYear, new int[] {2002, 2001, 2000}))
				{
					switch (_exceptionCode)
					{
						case 0:
						{
							calcAmt = 0.0d;
							break;
						}
						case 1:
						{
							calcAmt = _schASpreadLines.FindByLineNum("line13").ValueTwo;
							break;
						}
						case 2:
						{
							calcAmt = _schASpreadLines.FindByLineNum("line35").ValueTwo;
							break;
						}
						default:
						{
							calcAmt = Math.Min(_schASpreadLines.FindByLineNum("line13").ValueTwo, _schASpreadLines.FindByLineNum("line35").ValueTwo);
							break;
						}
					}
				}
				else
				{
					switch (_exceptionCode)
					{
						case 0:
						{
							calcAmt = 0.0d;
							break;
						}
						case 1:
						{
							calcAmt = _schASpreadLines.FindByLineNum("line11").ValueTwo;
							break;
						}
						case 2:
						{
							calcAmt = _schASpreadLines.FindByLineNum("line33").ValueTwo;
							break;
						}
						default:
						{
							calcAmt = Math.Min(_schASpreadLines.FindByLineNum("line11").ValueTwo, _schASpreadLines.FindByLineNum("line33").ValueTwo);
							break;
						}
					}
				}

				_schASpreadLines.FindByLineNum("line36").ValueTwo = calcAmt;

				// set up line 38 for estimate 2
				if (_formYear == 2000)
				{
					// In 2000, the amount carried into column two is column one's line40 excess.
					_schASpreadLines.FindByLineNum("line38").ValueTwo = _schASpreadLines.FindByLineNum("line40").ValueOne;
				}
				else
				{
					// Other years carry the unpaid part of column one; for example, a line39 of
					// 5000 with a line40 of 3000 leaves 2000 in line38 for column two.
					_schASpreadLines.FindByLineNum("line38").ValueTwo = _schASpreadLines.FindByLineNum("line39").ValueOne - _schASpreadLines.FindByLineNum("line40").ValueOne;
				}

				// Column two's requirement is SReqInstP2 plus that carry; for example, an
				// SReqInstP2 of 4000 plus the 2000 above makes line39 6000.
				_schASpreadLines.FindByLineNum("line39").ValueTwo = _schACorp.SReqInstP2 + _schASpreadLines.FindByLineNum("line38").ValueTwo;

				// set up line 40 for estimate 2
				if (_formYear == 2000)
				{
					// Year 2000 rule for column two, as in column one.
					if (_schASpreadLines.FindByLineNum("line39").ValueTwo - _schASpreadLines.FindByLineNum("line36").ValueTwo > 0.0d)
					{
						_schASpreadLines.FindByLineNum("line40").ValueTwo = _schASpreadLines.FindByLineNum("line39").ValueTwo - _schASpreadLines.FindByLineNum("line36").ValueTwo;
					}
					else
					{
						_schASpreadLines.FindByLineNum("line40").ValueTwo = 0.0d;
					}
				}
				else if (InList(_formYear, new int[] {2002, 2001}))
				{
					// 2001 and 2002 rule for column two.
					_schASpreadLines.FindByLineNum("line40").ValueTwo = Math.Min(_schASpreadLines.FindByLineNum("line36").ValueTwo, _schASpreadLines.FindByLineNum("line39").ValueTwo);
				}
				else
				{
					// Rule for 2003 on, with the same ExceptionCode mapping as in column one.
					calcAmt = _exceptionCode == 5 ? Math.Min(_schASpreadLines.FindByLineNum("line13").ValueTwo, _schASpreadLines.FindByLineNum("line35").ValueTwo) : _exceptionCode == 1 ? _schASpreadLines.FindByLineNum("line13").ValueTwo : _schASpreadLines.FindByLineNum("line35").ValueTwo;
					_schASpreadLines.FindByLineNum("line40").ValueTwo = Math.Min(calcAmt, _schASpreadLines.FindByLineNum("line39").ValueTwo);
					// we need to adjust our line 40 if we have the early termination adjustment
					_IC.EstimatedPaymentParts124._epss.adj_inst_amount(2);
					// adj_inst_amount(2) prepares the multiplier for column two. A result of 1.05
					// raises line40 and overwrites the before and increase values left by column
					// one.
					if (_IC.EstimatedPaymentParts124._epss.inst_Multi == 1.05d)
					{
						// when we've got an estimation, bump up the payment by a percentage
						_unadjustedAmount = _schASpreadLines.FindByLineNum("line40").ValueTwo;
						_schASpreadLines.FindByLineNum("line40").ValueTwo = _unadjustedAmount * _IC.EstimatedPaymentParts124._epss.inst_Multi;
						_increaseAmount = _schASpreadLines.FindByLineNum("line40").ValueTwo - _unadjustedAmount;
					}
				}


				// set up line 41 for estimate 2 -- effectively the minimum of lines 36 and 39
				if (_formYear == 2000)
				{
					// line41 for column two, 2000 only.
					_schASpreadLines.FindByLineNum("line41").ValueTwo = Math.Min(_schASpreadLines.FindByLineNum("line36").ValueTwo, _schASpreadLines.FindByLineNum("line39").ValueTwo);
				}

				// set up line 12 for estimate 3
				if (_formYear == 2000)
				{
					// Column three's credit is the sum of the first two columns' installments,
					// line41 in 2000 and line40 otherwise; for example, 3000 and 3150 give 6150.
					_schASpreadLines.FindByLineNum("line12").ValueThree = _schASpreadLines.FindByLineNum("line41").ValueOne + _schASpreadLines.FindByLineNum("line41").ValueTwo;
				}
				else
				{
					_schASpreadLines.FindByLineNum("line12").ValueThree = _schASpreadLines.FindByLineNum("line40").ValueOne + _schASpreadLines.FindByLineNum("line40").ValueTwo;
				}

				// set up line 13 for estimate 3
				_schASpreadLines.FindByLineNum("line13").ValueThree = _schASpreadLines.FindByLineNum("line11").ValueThree - _schASpreadLines.FindByLineNum("line12").ValueThree < 0.0d ? 0.0d : _schASpreadLines.FindByLineNum("line11").ValueThree - _schASpreadLines.FindByLineNum("line12").ValueThree;
				// set up line 34 for estimate 3
				if (_formYear == 2000)
				{
					// line34 for column three mirrors line12.
					_schASpreadLines.FindByLineNum("line34").ValueThree = _schASpreadLines.FindByLineNum("line41").ValueOne + _schASpreadLines.FindByLineNum("line41").ValueTwo;
				}
				else
				{
					_schASpreadLines.FindByLineNum("line34").ValueThree = _schASpreadLines.FindByLineNum("line40").ValueOne + _schASpreadLines.FindByLineNum("line40").ValueTwo;
				}
				// set up line 35 for estimate 3
				_schASpreadLines.FindByLineNum("line35").ValueThree = _schASpreadLines.FindByLineNum("line33").ValueThree - _schASpreadLines.FindByLineNum("line34").ValueThree < 0.0d ? 0.0d : _schASpreadLines.FindByLineNum("line33").ValueThree - _schASpreadLines.FindByLineNum("line34").ValueThree;

				// line36 selection for column three.
				if (InList(_formYear, new int[] {2002, 2001, 2000}))
				{
					switch (_exceptionCode)
					{
						case 0:
						{
							calcAmt = 0.0d;
							break;
						}
						case 1:
						{
							calcAmt = _schASpreadLines.FindByLineNum("line13").ValueThree;
							break;
						}
						case 2:
						{
							calcAmt = _schASpreadLines.FindByLineNum("line35").ValueThree;
							break;
						}
						default:
						{
							calcAmt = Math.Min(_schASpreadLines.FindByLineNum("line13").ValueThree, _schASpreadLines.FindByLineNum("line35").ValueThree);
							break;
						}
					}
				}
				else
				{
					switch (_exceptionCode)
					{
						case 0:
						{
							calcAmt = 0.0d;
							break;
						}
						case 1:
						{
							calcAmt = _schASpreadLines.FindByLineNum("line11").ValueThree;
							break;
						}
						case 2:
						{
							calcAmt = _schASpreadLines.FindByLineNum("line33").ValueThree;
							break;
						}
						default:
						{
							calcAmt = Math.Min(_schASpreadLines.FindByLineNum("line11").ValueThree, _schASpreadLines.FindByLineNum("line33").ValueThree);
							break;
						}
					}
				}

				_schASpreadLines.FindByLineNum("line36").ValueThree = calcAmt;

				// set up line 38 for estimate 3
				if (_formYear == 2000)
				{
					// In 2000, column two's line40 is carried into column three.
					_schASpreadLines.FindByLineNum("line38").ValueThree = _schASpreadLines.FindByLineNum("line40").ValueTwo;
				}
				else
				{
					// Other years carry column two's unpaid amount, line39 minus line40.
					_schASpreadLines.FindByLineNum("line38").ValueThree = _schASpreadLines.FindByLineNum("line39").ValueTwo - _schASpreadLines.FindByLineNum("line40").ValueTwo;
				}

				// Column three's requirement plus the carry.
				_schASpreadLines.FindByLineNum("line39").ValueThree = _schACorp.SReqInstP3 + _schASpreadLines.FindByLineNum("line38").ValueThree;

				// set up line 40 for estimate 3
				if (_formYear == 2000)
				{
					// Year 2000 rule, column three.
					if (_schASpreadLines.FindByLineNum("line39").ValueThree - _schASpreadLines.FindByLineNum("line36").ValueThree > 0.0d)
					{
						_schASpreadLines.FindByLineNum("line40").ValueThree = _schASpreadLines.FindByLineNum("line39").ValueThree - _schASpreadLines.FindByLineNum("line36").ValueThree;
					}
					else
					{
						_schASpreadLines.FindByLineNum("line40").ValueThree = 0.0d;
					}
				}
				else if (InList(_formYear, new int[] {2002, 2001}))
				{
					// 2001 and 2002 rule, column three.
					_schASpreadLines.FindByLineNum("line40").ValueThree = Math.Min(_schASpreadLines.FindByLineNum("line36").ValueThree, _schASpreadLines.FindByLineNum("line39").ValueThree);
				}
				else
				{
					// Rule for 2003 on, column three.
					calcAmt = _exceptionCode == 5 ? Math.Min(_schASpreadLines.FindByLineNum("line13").ValueThree, _schASpreadLines.FindByLineNum("line35").ValueThree) : _exceptionCode == 1 ? _schASpreadLines.FindByLineNum("line13").ValueThree : _schASpreadLines.FindByLineNum("line35").ValueThree;
					_schASpreadLines.FindByLineNum("line40").ValueThree = Math.Min(calcAmt, _schASpreadLines.FindByLineNum("line39").ValueThree);
					// we need to adjust our line 40 if we have the early termination adjustment
					_IC.EstimatedPaymentParts124._epss.adj_inst_amount(3);
					// adj_inst_amount(3), followed by the same 1.05 check.
					if (_IC.EstimatedPaymentParts124._epss.inst_Multi == 1.05d)
					{
						// when we've got an estimation, bump up the payment by a percentage
						_unadjustedAmount = _schASpreadLines.FindByLineNum("line40").ValueThree;
						_schASpreadLines.FindByLineNum("line40").ValueThree = _unadjustedAmount * _IC.EstimatedPaymentParts124._epss.inst_Multi;
						_increaseAmount = _schASpreadLines.FindByLineNum("line40").ValueThree - _unadjustedAmount;
					}
				}


				// set up line 41 for estimate 3 -- effectively the minimum of lines 36 and 39
				if (_formYear == 2000)
				{
					// line41 for column three, 2000 only.
					_schASpreadLines.FindByLineNum("line41").ValueThree = Math.Min(_schASpreadLines.FindByLineNum("line36").ValueThree, _schASpreadLines.FindByLineNum("line39").ValueThree);
				}

				// set up line 12 for estimate 4
				_schASpreadLines.FindByLineNum("line12").ValueFour = _schASpreadLines.FindByLineNum("line40").ValueOne + _schASpreadLines.FindByLineNum("line40").ValueTwo + _schASpreadLines.FindByLineNum("line40").ValueThree;

				// Estimate four's line12 is the sum of the first three installments. The
				// assignment just above uses line40, and this step overwrites it with line41 for
				// 2000 and line40 for other years.
				if (_formYear == 2000)
				{
					_schASpreadLines.FindByLineNum("line12").ValueFour = _schASpreadLines.FindByLineNum("line41").ValueOne + _schASpreadLines.FindByLineNum("line41").ValueTwo + _schASpreadLines.FindByLineNum("line41").ValueThree;
				}
				else
				{
					_schASpreadLines.FindByLineNum("line12").ValueFour = _schASpreadLines.FindByLineNum("line40").ValueOne + _schASpreadLines.FindByLineNum("line40").ValueTwo + _schASpreadLines.FindByLineNum("line40").ValueThree;
				}

				// set up line 13 for estimate 4
				_schASpreadLines.FindByLineNum("line13").ValueFour = _schASpreadLines.FindByLineNum("line11").ValueFour - _schASpreadLines.FindByLineNum("line12").ValueFour < 0.0d ? 0.0d : _schASpreadLines.FindByLineNum("line11").ValueFour - _schASpreadLines.FindByLineNum("line12").ValueFour;
				// set up line 34 for estimate 4
				if (_formYear == 2000)
				{
					// line34 for column four follows line12.
					_schASpreadLines.FindByLineNum("line34").ValueFour = _schASpreadLines.FindByLineNum("line41").ValueOne + _schASpreadLines.FindByLineNum("line41").ValueTwo + _schASpreadLines.FindByLineNum("line41").ValueThree;
				}
				else
				{
					_schASpreadLines.FindByLineNum("line34").ValueFour = _schASpreadLines.FindByLineNum("line40").ValueOne + _schASpreadLines.FindByLineNum("line40").ValueTwo + _schASpreadLines.FindByLineNum("line40").ValueThree;
				}
				// set up line 35 for estimate 4
				_schASpreadLines.FindByLineNum("line35").ValueFour = _schASpreadLines.FindByLineNum("line33").ValueFour - _schASpreadLines.FindByLineNum("line34").ValueFour < 0.0d ? 0.0d : _schASpreadLines.FindByLineNum("line33").ValueFour - _schASpreadLines.FindByLineNum("line34").ValueFour;

				// line36 selection for column four.
				if (InList(_formYear, new int[] {2002, 2001, 2000}))
				{
					switch (_exceptionCode)
					{
						case 0:
						{
							calcAmt = 0.0d;
							break;
						}
						case 1:
						{
							calcAmt = _schASpreadLines.FindByLineNum("line13").ValueFour;
							break;
						}
						case 2:
						{
							calcAmt = _schASpreadLines.FindByLineNum("line35").ValueFour;
							break;
						}
						default:
						{
							calcAmt = Math.Min(_schASpreadLines.FindByLineNum("line13").ValueFour, _schASpreadLines.FindByLineNum("line35").ValueFour);
							break;
						}
					}
				}
				else
				{
					switch (_exceptionCode)
					{
						case 0:
						{
							calcAmt = 0.0d;
							break;
						}
						case 1:
						{
							calcAmt = _schASpreadLines.FindByLineNum("line11").ValueFour;
							break;
						}
						case 2:
						{
							calcAmt = _schASpreadLines.FindByLineNum("line33").ValueFour;
							break;
						}
						default:
						{
							calcAmt = Math.Min(_schASpreadLines.FindByLineNum("line11").ValueFour, _schASpreadLines.FindByLineNum("line33").ValueFour);
							break;
						}
					}
				}

				_schASpreadLines.FindByLineNum("line36").ValueFour = calcAmt;

				// set up line 38 for estimate 4
				if (_formYear == 2000)
				{
					// In 2000, column three's line40 is carried into column four.
					_schASpreadLines.FindByLineNum("line38").ValueFour = _schASpreadLines.FindByLineNum("line40").ValueThree;
				}
				else
				{
					// Other years carry column three's unpaid amount.
					_schASpreadLines.FindByLineNum("line38").ValueFour = _schASpreadLines.FindByLineNum("line39").ValueThree - _schASpreadLines.FindByLineNum("line40").ValueThree;
				}

				// Column four's requirement plus the carry.
				_schASpreadLines.FindByLineNum("line39").ValueFour = _schACorp.SReqInstP4 + _schASpreadLines.FindByLineNum("line38").ValueFour;

				// set up line 40 for estimate 4
				if (_formYear != 2000)
				{
					// For 2000, line40 of column four is not computed and stays zero; that year's
					// result for the column is line41 below. 2001 and 2002 use the smaller of
					// line36 and line39.
					if (InList(_formYear, new int[] {2002, 2001}))
					{
						_schASpreadLines.FindByLineNum("line40").ValueFour = Math.Min(_schASpreadLines.FindByLineNum("line36").ValueFour, _schASpreadLines.FindByLineNum("line39").ValueFour);
					}
					else
					{
						// Rule for 2003 on, column four. adj_inst_amount(4) is called afterwards,
						// but inst_Multi is not checked, so this column is never raised.
						calcAmt = _exceptionCode == 5 ? Math.Min(_schASpreadLines.FindByLineNum("line13").ValueFour, _schASpreadLines.FindByLineNum("line35").ValueFour) : _exceptionCode == 1 ? _schASpreadLines.FindByLineNum("line13").ValueFour : _schASpreadLines.FindByLineNum("line35").ValueFour;
						_schASpreadLines.FindByLineNum("line40").ValueFour = Math.Min(calcAmt, _schASpreadLines.FindByLineNum("line39").ValueFour);
						// we need to adjust our line 40 if we have the early termination adjustment
						_IC.EstimatedPaymentParts124._epss.adj_inst_amount(4);
					}
				}


				// set up line 41 for estimate 4 -- effectively the minimum of lines 36 and 39
				if (_formYear == 2000)
				{
					// line41 for column four, 2000 only; for example, a line36 of 7000 with a
					// line39 of 6500 gives 6500.
					_schASpreadLines.FindByLineNum("line41").ValueFour = Math.Min(_schASpreadLines.FindByLineNum("line36").ValueFour, _schASpreadLines.FindByLineNum("line39").ValueFour);
				}
			}
			// individuals
			else if (_formYear >= 2000 && _penNo == 101002)
			{
				// do line 29
				if (_formYear >= 2018)
				{
					// Path that reads the SchAInd row. It first builds a per-column amount from
					// FlexData rates and the row's SSWage and Self columns: line36 from 2018 on,
					// line35 for 2000 and line34 otherwise. The later steps add that amount to the
					// tax as line15 or line13.
					_schASpreadLines.FindByLineNum("line29").ValueOne = _flexData.FindByYearlinecount(_formYear, 29, 1).value;
					_schASpreadLines.FindByLineNum("line29").ValueTwo = _flexData.FindByYearlinecount(_formYear, 29, 2).value;
					_schASpreadLines.FindByLineNum("line29").ValueThree = _flexData.FindByYearlinecount(_formYear, 29, 3).value;
					_schASpreadLines.FindByLineNum("line29").ValueFour = _flexData.FindByYearlinecount(_formYear, 29, 4).value;

					// do line 31
					_schASpreadLines.FindByLineNum("line31").ValueOne = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line29").ValueOne - _schAInd.SSWageP1);
					// line31 is the FlexData line-29 limit minus the SSWage amount, floored at
					// zero; for 2018 column one, 32100 - 20000 = 12100.
					_schASpreadLines.FindByLineNum("line31").ValueTwo = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line29").ValueTwo - _schAInd.SSWageP2);
					_schASpreadLines.FindByLineNum("line31").ValueThree = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line29").ValueThree - _schAInd.SSWageP3);
					_schASpreadLines.FindByLineNum("line31").ValueFour = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line29").ValueFour - _schAInd.SSWageP4);

					// do line 32
					_schASpreadLines.FindByLineNum("line32").ValueOne = _flexData.FindByYearlinecount(_formYear, 32, 1).value;
					// line32 and line34 are FlexData rates per column for the form year. For a
					// year with no such rows, FindByYearlinecount returns null and reading .value
					// throws.
					_schASpreadLines.FindByLineNum("line32").ValueTwo = _flexData.FindByYearlinecount(_formYear, 32, 2).value;
					_schASpreadLines.FindByLineNum("line32").ValueThree = _flexData.FindByYearlinecount(_formYear, 32, 3).value;
					_schASpreadLines.FindByLineNum("line32").ValueFour = _flexData.FindByYearlinecount(_formYear, 32, 4).value;

					// do line 33
					_schASpreadLines.FindByLineNum("line33").ValueOne = _schASpreadLines.FindByLineNum("line32").ValueOne * Math.Min(_schAInd.SelfP1, _schASpreadLines.FindByLineNum("line31").ValueOne);
					// line33 applies the line32 rate to the smaller of the Self amount and line31;
					// for example, a Self of 50000 and a line31 of 12100 give 12100 × 0.496 =
					// 6001.6.
					_schASpreadLines.FindByLineNum("line33").ValueTwo = _schASpreadLines.FindByLineNum("line32").ValueTwo * Math.Min(_schAInd.SelfP2, _schASpreadLines.FindByLineNum("line31").ValueTwo);
					_schASpreadLines.FindByLineNum("line33").ValueThree = _schASpreadLines.FindByLineNum("line32").ValueThree * Math.Min(_schAInd.SelfP3, _schASpreadLines.FindByLineNum("line31").ValueThree);
					_schASpreadLines.FindByLineNum("line33").ValueFour = _schASpreadLines.FindByLineNum("line32").ValueFour * Math.Min(_schAInd.SelfP4, _schASpreadLines.FindByLineNum("line31").ValueFour);

					// do line 34
					_schASpreadLines.FindByLineNum("line34").ValueOne = _flexData.FindByYearlinecount(_formYear, 34, 1).value;
					_schASpreadLines.FindByLineNum("line34").ValueTwo = _flexData.FindByYearlinecount(_formYear, 34, 2).value;
					_schASpreadLines.FindByLineNum("line34").ValueThree = _flexData.FindByYearlinecount(_formYear, 34, 3).value;
					_schASpreadLines.FindByLineNum("line34").ValueFour = _flexData.FindByYearlinecount(_formYear, 34, 4).value;

					// do line 35
					_schASpreadLines.FindByLineNum("line35").ValueOne = _schAInd.SelfP1 * _schASpreadLines.FindByLineNum("line34").ValueOne;
					// line35 applies the line34 rate to the whole Self amount; for example, 50000
					// × 0.116 = 5800.
					_schASpreadLines.FindByLineNum("line35").ValueTwo = _schAInd.SelfP2 * _schASpreadLines.FindByLineNum("line34").ValueTwo;
					_schASpreadLines.FindByLineNum("line35").ValueThree = _schAInd.SelfP3 * _schASpreadLines.FindByLineNum("line34").ValueThree;
					_schASpreadLines.FindByLineNum("line35").ValueFour = _schAInd.SelfP4 * _schASpreadLines.FindByLineNum("line34").ValueFour;

					// do line 36
					_schASpreadLines.FindByLineNum("line36").ValueOne = _schASpreadLines.FindByLineNum("line33").ValueOne + _schASpreadLines.FindByLineNum("line35").ValueOne;
					// line36 is the sum, 6001.6 + 5800 = 11801.6 in this example, and becomes
					// line15 below.
					_schASpreadLines.FindByLineNum("line36").ValueTwo = _schASpreadLines.FindByLineNum("line33").ValueTwo + _schASpreadLines.FindByLineNum("line35").ValueTwo;
					_schASpreadLines.FindByLineNum("line36").ValueThree = _schASpreadLines.FindByLineNum("line33").ValueThree + _schASpreadLines.FindByLineNum("line35").ValueThree;
					_schASpreadLines.FindByLineNum("line36").ValueFour = _schASpreadLines.FindByLineNum("line33").ValueFour + _schASpreadLines.FindByLineNum("line35").ValueFour;
				}
				// if it's 2000 things are different
				else if (_formYear == 2000)
				{
					// do line 28
					_schASpreadLines.FindByLineNum("line28").ValueOne = _flexData.FindByYearlinecount(_formYear, 28, 1).value;
					_schASpreadLines.FindByLineNum("line28").ValueTwo = _flexData.FindByYearlinecount(_formYear, 28, 2).value;
					_schASpreadLines.FindByLineNum("line28").ValueThree = _flexData.FindByYearlinecount(_formYear, 28, 3).value;
					_schASpreadLines.FindByLineNum("line28").ValueFour = _flexData.FindByYearlinecount(_formYear, 28, 4).value;

					// do line 30
					_schASpreadLines.FindByLineNum("line30").ValueOne = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line28").ValueOne - _schAInd.SSWageP1);
					// line30 is the line28 limit minus SSWage, floored at zero; for example, 19050
					// with an SSWage of 15000 gives 4050.
					_schASpreadLines.FindByLineNum("line30").ValueTwo = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line28").ValueTwo - _schAInd.SSWageP2);
					_schASpreadLines.FindByLineNum("line30").ValueThree = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line28").ValueThree - _schAInd.SSWageP3);
					_schASpreadLines.FindByLineNum("line30").ValueFour = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line28").ValueFour - _schAInd.SSWageP4);

					// do line 31
					_schASpreadLines.FindByLineNum("line31").ValueOne = _flexData.FindByYearlinecount(_formYear, 31, 1).value;
					_schASpreadLines.FindByLineNum("line31").ValueTwo = _flexData.FindByYearlinecount(_formYear, 31, 2).value;
					_schASpreadLines.FindByLineNum("line31").ValueThree = _flexData.FindByYearlinecount(_formYear, 31, 3).value;
					_schASpreadLines.FindByLineNum("line31").ValueFour = _flexData.FindByYearlinecount(_formYear, 31, 4).value;

					// do line 32
					_schASpreadLines.FindByLineNum("line32").ValueOne = _schASpreadLines.FindByLineNum("line31").ValueOne * Math.Min(_schAInd.SelfP1, _schASpreadLines.FindByLineNum("line30").ValueOne);
					// line32 applies the line31 rate to the smaller of Self and line30.
					_schASpreadLines.FindByLineNum("line32").ValueTwo = _schASpreadLines.FindByLineNum("line31").ValueTwo * Math.Min(_schAInd.SelfP2, _schASpreadLines.FindByLineNum("line30").ValueTwo);
					_schASpreadLines.FindByLineNum("line32").ValueThree = _schASpreadLines.FindByLineNum("line31").ValueThree * Math.Min(_schAInd.SelfP3, _schASpreadLines.FindByLineNum("line30").ValueThree);
					_schASpreadLines.FindByLineNum("line32").ValueFour = _schASpreadLines.FindByLineNum("line31").ValueFour * Math.Min(_schAInd.SelfP4, _schASpreadLines.FindByLineNum("line30").ValueFour);

					// do line 33
					_schASpreadLines.FindByLineNum("line33").ValueOne = _flexData.FindByYearlinecount(_formYear, 33, 1).value;
					_schASpreadLines.FindByLineNum("line33").ValueTwo = _flexData.FindByYearlinecount(_formYear, 33, 2).value;
					_schASpreadLines.FindByLineNum("line33").ValueThree = _flexData.FindByYearlinecount(_formYear, 33, 3).value;
					_schASpreadLines.FindByLineNum("line33").ValueFour = _flexData.FindByYearlinecount(_formYear, 33, 4).value;

					// do line 34
					_schASpreadLines.FindByLineNum("line34").ValueOne = _schAInd.SelfP1 * _schASpreadLines.FindByLineNum("line33").ValueOne;
					// line34 applies the line33 rate to the whole Self amount.
					_schASpreadLines.FindByLineNum("line34").ValueTwo = _schAInd.SelfP2 * _schASpreadLines.FindByLineNum("line33").ValueTwo;
					_schASpreadLines.FindByLineNum("line34").ValueThree = _schAInd.SelfP3 * _schASpreadLines.FindByLineNum("line33").ValueThree;
					_schASpreadLines.FindByLineNum("line34").ValueFour = _schAInd.SelfP4 * _schASpreadLines.FindByLineNum("line33").ValueFour;

					// do line 35
					_schASpreadLines.FindByLineNum("line35").ValueOne = _schASpreadLines.FindByLineNum("line32").ValueOne + _schASpreadLines.FindByLineNum("line34").ValueOne;
					// The line35 total is later copied into line13.
					_schASpreadLines.FindByLineNum("line35").ValueTwo = _schASpreadLines.FindByLineNum("line32").ValueTwo + _schASpreadLines.FindByLineNum("line34").ValueTwo;
					_schASpreadLines.FindByLineNum("line35").ValueThree = _schASpreadLines.FindByLineNum("line32").ValueThree + _schASpreadLines.FindByLineNum("line34").ValueThree;
					_schASpreadLines.FindByLineNum("line35").ValueFour = _schASpreadLines.FindByLineNum("line32").ValueFour + _schASpreadLines.FindByLineNum("line34").ValueFour;
				}
				else
				{
					// do line 27
					_schASpreadLines.FindByLineNum("line27").ValueOne = _flexData.FindByYearlinecount(_formYear, 27, 1).value;
					_schASpreadLines.FindByLineNum("line27").ValueTwo = _flexData.FindByYearlinecount(_formYear, 27, 2).value;
					_schASpreadLines.FindByLineNum("line27").ValueThree = _flexData.FindByYearlinecount(_formYear, 27, 3).value;
					_schASpreadLines.FindByLineNum("line27").ValueFour = _flexData.FindByYearlinecount(_formYear, 27, 4).value;

					// do line 29
					_schASpreadLines.FindByLineNum("line29").ValueOne = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line27").ValueOne - _schAInd.SSWageP1);
					// line29 is the line27 limit minus SSWage, floored at zero.
					_schASpreadLines.FindByLineNum("line29").ValueTwo = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line27").ValueTwo - _schAInd.SSWageP2);
					_schASpreadLines.FindByLineNum("line29").ValueThree = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line27").ValueThree - _schAInd.SSWageP3);
					_schASpreadLines.FindByLineNum("line29").ValueFour = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line27").ValueFour - _schAInd.SSWageP4);

					// do line 30
					_schASpreadLines.FindByLineNum("line30").ValueOne = _flexData.FindByYearlinecount(_formYear, 30, 1).value;
					_schASpreadLines.FindByLineNum("line30").ValueTwo = _flexData.FindByYearlinecount(_formYear, 30, 2).value;
					_schASpreadLines.FindByLineNum("line30").ValueThree = _flexData.FindByYearlinecount(_formYear, 30, 3).value;
					_schASpreadLines.FindByLineNum("line30").ValueFour = _flexData.FindByYearlinecount(_formYear, 30, 4).value;

					// do line 31
					_schASpreadLines.FindByLineNum("line31").ValueOne = _schASpreadLines.FindByLineNum("line30").ValueOne * Math.Min(_schAInd.SelfP1, _schASpreadLines.FindByLineNum("line29").ValueOne);
					// line31 applies the line30 rate to the smaller of Self and line29.
					_schASpreadLines.FindByLineNum("line31").ValueTwo = _schASpreadLines.FindByLineNum("line30").ValueTwo * Math.Min(_schAInd.SelfP2, _schASpreadLines.FindByLineNum("line29").ValueTwo);
					_schASpreadLines.FindByLineNum("line31").ValueThree = _schASpreadLines.FindByLineNum("line30").ValueThree * Math.Min(_schAInd.SelfP3, _schASpreadLines.FindByLineNum("line29").ValueThree);
					_schASpreadLines.FindByLineNum("line31").ValueFour = _schASpreadLines.FindByLineNum("line30").ValueFour * Math.Min(_schAInd.SelfP4, _schASpreadLines.FindByLineNum("line29").ValueFour);

					// do line 32
					_schASpreadLines.FindByLineNum("line32").ValueOne = _flexData.FindByYearlinecount(_formYear, 32, 1).value;
					_schASpreadLines.FindByLineNum("line32").ValueTwo = _flexData.FindByYearlinecount(_formYear, 32, 2).value;
					_schASpreadLines.FindByLineNum("line32").ValueThree = _flexData.FindByYearlinecount(_formYear, 32, 3).value;
					_schASpreadLines.FindByLineNum("line32").ValueFour = _flexData.FindByYearlinecount(_formYear, 32, 4).value;

					// do line 33
					_schASpreadLines.FindByLineNum("line33").ValueOne = _schAInd.SelfP1 * _schASpreadLines.FindByLineNum("line32").ValueOne;
					// line33 applies the line32 rate to the whole Self amount.
					_schASpreadLines.FindByLineNum("line33").ValueTwo = _schAInd.SelfP2 * _schASpreadLines.FindByLineNum("line32").ValueTwo;
					_schASpreadLines.FindByLineNum("line33").ValueThree = _schAInd.SelfP3 * _schASpreadLines.FindByLineNum("line32").ValueThree;
					_schASpreadLines.FindByLineNum("line33").ValueFour = _schAInd.SelfP4 * _schASpreadLines.FindByLineNum("line32").ValueFour;

					// do line 34
					_schASpreadLines.FindByLineNum("line34").ValueOne = _schASpreadLines.FindByLineNum("line31").ValueOne + _schASpreadLines.FindByLineNum("line33").ValueOne;
					// The line34 total is later copied into line13.
					_schASpreadLines.FindByLineNum("line34").ValueTwo = _schASpreadLines.FindByLineNum("line31").ValueTwo + _schASpreadLines.FindByLineNum("line33").ValueTwo;
					_schASpreadLines.FindByLineNum("line34").ValueThree = _schASpreadLines.FindByLineNum("line31").ValueThree + _schASpreadLines.FindByLineNum("line33").ValueThree;
					_schASpreadLines.FindByLineNum("line34").ValueFour = _schASpreadLines.FindByLineNum("line31").ValueFour + _schASpreadLines.FindByLineNum("line33").ValueFour;
				}


				// set up line 2 for 2018 and later years
				if (_formYear >= 2018)
				{
					// set up 2
					_schASpreadLines.FindByLineNum("line2").ValueOne = _schAInd.EstateTrust == (int)TrustType.Other ? 4 : 6;
					// The line2 factors depend only on whether EstateTrust equals TrustType.Other:
					// 4, 2.4, 1.5 and 1.0 if it does, otherwise 6, 3.0, 1.71429 and 1.09091. The
					// integers 4 and 6 in column one are converted to double on assignment.
					_schASpreadLines.FindByLineNum("line2").ValueTwo = _schAInd.EstateTrust == (int)TrustType.Other ? 2.4d : 3.0d;
					_schASpreadLines.FindByLineNum("line2").ValueThree = _schAInd.EstateTrust == (int)TrustType.Other ? 1.5d : 1.71429d;
					_schASpreadLines.FindByLineNum("line2").ValueFour = _schAInd.EstateTrust == (int)TrustType.Other ? 1.0d : 1.09091d;

					// set up 3
					_schASpreadLines.FindByLineNum("line3").ValueOne = _schAInd.TaxIncP1 * _schASpreadLines.FindByLineNum("line2").ValueOne;
					// line3 multiplies each period's taxable income by line2; for example, 10000 ×
					// 4 = 40000 in column one.
					_schASpreadLines.FindByLineNum("line3").ValueTwo = _schAInd.TaxIncP2 * _schASpreadLines.FindByLineNum("line2").ValueTwo;
					_schASpreadLines.FindByLineNum("line3").ValueThree = _schAInd.TaxIncP3 * _schASpreadLines.FindByLineNum("line2").ValueThree;
					_schASpreadLines.FindByLineNum("line3").ValueFour = _schAInd.TaxIncP4 * _schASpreadLines.FindByLineNum("line2").ValueFour;

					// set up 5
					_schASpreadLines.FindByLineNum("line5").ValueOne = _schAInd.EstateTrust == (int)TrustType.Other ? 4 : 6;
					// line5 repeats the line2 factors, which are used to scale the deduction.
					_schASpreadLines.FindByLineNum("line5").ValueTwo = _schAInd.EstateTrust == (int)TrustType.Other ? 2.4d : 3.0d;
					_schASpreadLines.FindByLineNum("line5").ValueThree = _schAInd.EstateTrust == (int)TrustType.Other ? 1.5d : 1.71429d;
					_schASpreadLines.FindByLineNum("line5").ValueFour = _schAInd.EstateTrust == (int)TrustType.Other ? 1.0d : 1.09091d;

					// set up 6
					if (_schAInd.DedOverIndP1 == 0 && !DataUtil.CompareDoubles(_schAInd.DedP1, 0.0d))
					{
						// The deduction is scaled only once. When the override flag is 0 and DedP
						// is non-zero, line6 becomes DedP × line5 (for example 2000 × 4 = 8000),
						// which is stored in DedOverP and flagged with DedOverIndP = 1. Later runs
						// read DedOverP as stored, so a changed DedP has no effect while the flag
						// stays 1.
						_schASpreadLines.FindByLineNum("line6").ValueOne = _schAInd.DedP1 * _schASpreadLines.FindByLineNum("line5").ValueOne;
						_schAInd.DedOverP1 = _schASpreadLines.FindByLineNum("line6").ValueOne;
						_schAInd.DedOverIndP1 = 1;
					}
					else
					{
						// Also reached when DedP is zero; in that case the stored DedOverP is used
						// even though the flag is 0.
						_schASpreadLines.FindByLineNum("line6").ValueOne = _schAInd.DedOverP1;
					}

					// Column two uses the same override rule.
					if (_schAInd.DedOverIndP2 == 0 && !DataUtil.CompareDoubles(_schAInd.DedP2, 0.0d))
					{
						_schASpreadLines.FindByLineNum("line6").ValueTwo = _schAInd.DedP2 * _schASpreadLines.FindByLineNum("line5").ValueTwo;
						_schAInd.DedOverP2 = _schASpreadLines.FindByLineNum("line6").ValueTwo;
						_schAInd.DedOverIndP2 = 1;
					}
					else
					{
						_schASpreadLines.FindByLineNum("line6").ValueTwo = _schAInd.DedOverP2;
					}

					if (_schAInd.DedOverIndP3 == 0 && !DataUtil.CompareDoubles(_schAInd.DedP3, 0.0d))
					{
						_schASpreadLines.FindByLineNum("line6").ValueThree = _schAInd.DedP3 * _schASpreadLines.FindByLineNum("line5").ValueThree;
						_schAInd.DedOverP3 = _schASpreadLines.FindByLineNum("line6").ValueThree;
						_schAInd.DedOverIndP3 = 1;
					}
					else
					{
						_schASpreadLines.FindByLineNum("line6").ValueThree = _schAInd.DedOverP3;
					}

					if (_schAInd.DedOverIndP4 == 0 && !DataUtil.CompareDoubles(_schAInd.DedP4, 0.0d))
					{
						_schASpreadLines.FindByLineNum("line6").ValueFour = _schAInd.DedP4 * _schASpreadLines.FindByLineNum("line5").ValueFour;
						_schAInd.DedOverP4 = _schASpreadLines.FindByLineNum("line6").ValueFour;
						_schAInd.DedOverIndP4 = 1;
					}
					else
					{
						_schASpreadLines.FindByLineNum("line6").ValueFour = _schAInd.DedOverP4;
					}

					// set up line 8
					_schASpreadLines.FindByLineNum("line8").ValueOne = Math.Max(_schASpreadLines.FindByLineNum("line6").ValueOne, _schAInd.StanDedP1);
					// line8 is the larger of the scaled deduction and the period's standard
					// deduction.
					_schASpreadLines.FindByLineNum("line8").ValueTwo = Math.Max(_schASpreadLines.FindByLineNum("line6").ValueTwo, _schAInd.StanDedP2);
					_schASpreadLines.FindByLineNum("line8").ValueThree = Math.Max(_schASpreadLines.FindByLineNum("line6").ValueThree, _schAInd.StanDedP3);
					_schASpreadLines.FindByLineNum("line8").ValueFour = Math.Max(_schASpreadLines.FindByLineNum("line6").ValueFour, _schAInd.StanDedP4);

					// set up line 10
					_schASpreadLines.FindByLineNum("line10").ValueOne = _schASpreadLines.FindByLineNum("line8").ValueOne + _schAInd.QualBusIncDedP1;
					// line10 adds the QualBusIncDed amount to line8.
					_schASpreadLines.FindByLineNum("line10").ValueTwo = _schASpreadLines.FindByLineNum("line8").ValueTwo + _schAInd.QualBusIncDedP2;
					_schASpreadLines.FindByLineNum("line10").ValueThree = _schASpreadLines.FindByLineNum("line8").ValueThree + _schAInd.QualBusIncDedP3;
					_schASpreadLines.FindByLineNum("line10").ValueFour = _schASpreadLines.FindByLineNum("line8").ValueFour + _schAInd.QualBusIncDedP4;

					// set up line 11
					_schASpreadLines.FindByLineNum("line11").ValueOne = _schAInd.EstateTrust == (int)TrustType.Other ? _schASpreadLines.FindByLineNum("line3").ValueOne - _schASpreadLines.FindByLineNum("line10").ValueOne : _schASpreadLines.FindByLineNum("line3").ValueOne;
					// line10 is subtracted only when EstateTrust is TrustType.Other; otherwise
					// line11 equals line3 and the deduction lines do not change the tax.
					_schASpreadLines.FindByLineNum("line11").ValueTwo = _schAInd.EstateTrust == (int)TrustType.Other ? _schASpreadLines.FindByLineNum("line3").ValueTwo - _schASpreadLines.FindByLineNum("line10").ValueTwo : _schASpreadLines.FindByLineNum("line3").ValueTwo;
					_schASpreadLines.FindByLineNum("line11").ValueThree = _schAInd.EstateTrust == (int)TrustType.Other ? _schASpreadLines.FindByLineNum("line3").ValueThree - _schASpreadLines.FindByLineNum("line10").ValueThree : _schASpreadLines.FindByLineNum("line3").ValueThree;
					_schASpreadLines.FindByLineNum("line11").ValueFour = _schAInd.EstateTrust == (int)TrustType.Other ? _schASpreadLines.FindByLineNum("line3").ValueFour - _schASpreadLines.FindByLineNum("line10").ValueFour : _schASpreadLines.FindByLineNum("line3").ValueFour;

					// set up line 13
					_schASpreadLines.FindByLineNum("line13").ValueOne = _schASpreadLines.FindByLineNum("line11").ValueOne - _schAInd.ExOverP1;
					// line13 subtracts the row's stored ExOver amounts with no zero floor. A zero
					// or negative result is taxed as 0, because CalcTax skips non-positive income.
					_schASpreadLines.FindByLineNum("line13").ValueTwo = _schASpreadLines.FindByLineNum("line11").ValueTwo - _schAInd.ExOverP2;
					_schASpreadLines.FindByLineNum("line13").ValueThree = _schASpreadLines.FindByLineNum("line11").ValueThree - _schAInd.ExOverP3;
					_schASpreadLines.FindByLineNum("line13").ValueFour = _schASpreadLines.FindByLineNum("line11").ValueFour - _schAInd.ExOverP4;

					// set up line 14
					calcError = CalcTax(2, _formYear, _schASpreadLines.FindByLineNum("line13").ValueOne, 0, _schAInd.FileStatus);
					// line14 taxes line13 per column with CorpInd 2, APSCorp 0 and the row's
					// FileStatus, and stops at the first failure.
					if (!calcError)
					{
						_schASpreadLines.FindByLineNum("line14").ValueOne = _taxAmount;
						calcError = CalcTax(2, _formYear, _schASpreadLines.FindByLineNum("line13").ValueTwo, 0, _schAInd.FileStatus);
						if (!calcError)
						{
							_schASpreadLines.FindByLineNum("line14").ValueTwo = _taxAmount;
							calcError = CalcTax(2, _formYear, _schASpreadLines.FindByLineNum("line13").ValueThree, 0, _schAInd.FileStatus);
							if (!calcError)
							{
								_schASpreadLines.FindByLineNum("line14").ValueThree = _taxAmount;
								calcError = CalcTax(2, _formYear, _schASpreadLines.FindByLineNum("line13").ValueFour, 0, _schAInd.FileStatus);
								if (!calcError)
								{
									_schASpreadLines.FindByLineNum("line14").ValueFour = _taxAmount;
								}
							}
						}
					}
					// Returns -1 after CalcTax's message; the remaining 2018 lines are not
					// computed.
					if (calcError)
					{
						return -1;
					}

					// set up line 15
					_schASpreadLines.FindByLineNum("line15").ValueOne = _schASpreadLines.FindByLineNum("line36").ValueOne;
					// line15 copies the line36 total built at the start of this path.
					_schASpreadLines.FindByLineNum("line15").ValueTwo = _schASpreadLines.FindByLineNum("line36").ValueTwo;
					_schASpreadLines.FindByLineNum("line15").ValueThree = _schASpreadLines.FindByLineNum("line36").ValueThree;
					_schASpreadLines.FindByLineNum("line15").ValueFour = _schASpreadLines.FindByLineNum("line36").ValueFour;

					// set up line 17
					_schASpreadLines.FindByLineNum("line17").ValueOne = _schASpreadLines.FindByLineNum("line14").ValueOne + _schASpreadLines.FindByLineNum("line15").ValueOne + _schAInd.OthTaxP1;
					// line17 sums the tax, line15 and the row's OthTax.
					_schASpreadLines.FindByLineNum("line17").ValueTwo = _schASpreadLines.FindByLineNum("line14").ValueTwo + _schASpreadLines.FindByLineNum("line15").ValueTwo + _schAInd.OthTaxP2;
					_schASpreadLines.FindByLineNum("line17").ValueThree = _schASpreadLines.FindByLineNum("line14").ValueThree + _schASpreadLines.FindByLineNum("line15").ValueThree + _schAInd.OthTaxP3;
					_schASpreadLines.FindByLineNum("line17").ValueFour = _schASpreadLines.FindByLineNum("line14").ValueFour + _schASpreadLines.FindByLineNum("line15").ValueFour + _schAInd.OthTaxP4;

					// set up line 19

					_schASpreadLines.FindByLineNum("line19").ValueOne = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line17").ValueOne - _schAInd.CredP1);
					// line19 subtracts credits and floors the result at zero.
					_schASpreadLines.FindByLineNum("line19").ValueTwo = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line17").ValueTwo - _schAInd.CredP2);
					_schASpreadLines.FindByLineNum("line19").ValueThree = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line17").ValueThree - _schAInd.CredP3);
					_schASpreadLines.FindByLineNum("line19").ValueFour = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line17").ValueFour - _schAInd.CredP4);

					// set up line 21
					_schASpreadLines.FindByLineNum("line21").ValueOne = _schASpreadLines.FindByLineNum("line19").ValueOne * 0.2250d;
					// line21 takes 0.225, 0.45, 0.675 and 0.9 of line19 in columns one to four,
					// each factor 0.225 more than the one before.
					_schASpreadLines.FindByLineNum("line21").ValueTwo = _schASpreadLines.FindByLineNum("line19").ValueTwo * 0.4500d;
					_schASpreadLines.FindByLineNum("line21").ValueThree = _schASpreadLines.FindByLineNum("line19").ValueThree * 0.6750d;
					// The steps after this one chain the columns. line23 = max(0, line21 −
					// line22), line26 = ReqInst + line25 and line27 = min(line23, line26). The
					// next column's line22 is the sum of the earlier line27 values, and its line25
					// is the previous column's line26 − line27. Column one's line22 and line25 are
					// never assigned and stay 0. For example, a line21 of 2250 with a ReqInstP1 of
					// 2000 gives a line27 of 2000, then a column-two line22 of 2000 and line25 of
					// 0.
					_schASpreadLines.FindByLineNum("line21").ValueFour = _schASpreadLines.FindByLineNum("line19").ValueFour * 0.9000d;

					// set up line 23
					_schASpreadLines.FindByLineNum("line23").ValueOne = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line21").ValueOne - _schASpreadLines.FindByLineNum("line22").ValueOne);

					// set up line 26
					_schASpreadLines.FindByLineNum("line26").ValueOne = _schAInd.ReqInstP1 + _schASpreadLines.FindByLineNum("line25").ValueOne;
					// set up line 27
					_schASpreadLines.FindByLineNum("line27").ValueOne = Math.Min(_schASpreadLines.FindByLineNum("line23").ValueOne, _schASpreadLines.FindByLineNum("line26").ValueOne);
					// set up line 22
					_schASpreadLines.FindByLineNum("line22").ValueTwo = _schASpreadLines.FindByLineNum("line27").ValueOne;
					// set up line 23
					_schASpreadLines.FindByLineNum("line23").ValueTwo = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line21").ValueTwo - _schASpreadLines.FindByLineNum("line22").ValueTwo);
					// set up line 25
					_schASpreadLines.FindByLineNum("line25").ValueTwo = _schASpreadLines.FindByLineNum("line26").ValueOne - _schASpreadLines.FindByLineNum("line27").ValueOne;
					// set up line 26
					_schASpreadLines.FindByLineNum("line26").ValueTwo = _schAInd.ReqInstP2 + _schASpreadLines.FindByLineNum("line25").ValueTwo;
					// set up line 27
					_schASpreadLines.FindByLineNum("line27").ValueTwo = Math.Min(_schASpreadLines.FindByLineNum("line23").ValueTwo, _schASpreadLines.FindByLineNum("line26").ValueTwo);
					// set up line 22
					_schASpreadLines.FindByLineNum("line22").ValueThree = _schASpreadLines.FindByLineNum("line27").ValueOne + _schASpreadLines.FindByLineNum("line27").ValueTwo;
					// set up line 23
					_schASpreadLines.FindByLineNum("line23").ValueThree = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line21").ValueThree - _schASpreadLines.FindByLineNum("line22").ValueThree);
					// set up line 25
					_schASpreadLines.FindByLineNum("line25").ValueThree = _schASpreadLines.FindByLineNum("line26").ValueTwo - _schASpreadLines.FindByLineNum("line27").ValueTwo;
					// set up line 26
					_schASpreadLines.FindByLineNum("line26").ValueThree = _schAInd.ReqInstP3 + _schASpreadLines.FindByLineNum("line25").ValueThree;
					// set up line 27
					_schASpreadLines.FindByLineNum("line27").ValueThree = Math.Min(_schASpreadLines.FindByLineNum("line23").ValueThree, _schASpreadLines.FindByLineNum("line26").ValueThree);
					// set up line 22
					_schASpreadLines.FindByLineNum("line22").ValueFour = _schASpreadLines.FindByLineNum("line27").ValueOne + _schASpreadLines.FindByLineNum("line27").ValueTwo + _schASpreadLines.FindByLineNum("line27").ValueThree;
					// set up line 23
					_schASpreadLines.FindByLineNum("line23").ValueFour = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line21").ValueFour - _schASpreadLines.FindByLineNum("line22").ValueFour);
					// set up line 25
					_schASpreadLines.FindByLineNum("line25").ValueFour = _schASpreadLines.FindByLineNum("line26").ValueThree - _schASpreadLines.FindByLineNum("line27").ValueThree;
					// set up line 26
					_schASpreadLines.FindByLineNum("line26").ValueFour = _schAInd.ReqInstP4 + _schASpreadLines.FindByLineNum("line25").ValueFour;
					// set up line 27
					_schASpreadLines.FindByLineNum("line27").ValueFour = Math.Min(_schASpreadLines.FindByLineNum("line23").ValueFour, _schASpreadLines.FindByLineNum("line26").ValueFour);
				}
				else
				{
					// set up 2
					_schASpreadLines.FindByLineNum("line2").ValueOne = _schAInd.EstateTrust == (int)TrustType.Other ? 4 : 6;
					// Years before 2018 use the same line2 factors.
					_schASpreadLines.FindByLineNum("line2").ValueTwo = _schAInd.EstateTrust == (int)TrustType.Other ? 2.4d : 3.0d;
					_schASpreadLines.FindByLineNum("line2").ValueThree = _schAInd.EstateTrust == (int)TrustType.Other ? 1.5d : 1.71429d;
					_schASpreadLines.FindByLineNum("line2").ValueFour = _schAInd.EstateTrust == (int)TrustType.Other ? 1.0d : 1.09091d;

					// set up 3
					_schASpreadLines.FindByLineNum("line3").ValueOne = _schAInd.TaxIncP1 * _schASpreadLines.FindByLineNum("line2").ValueOne;
					_schASpreadLines.FindByLineNum("line3").ValueTwo = _schAInd.TaxIncP2 * _schASpreadLines.FindByLineNum("line2").ValueTwo;
					_schASpreadLines.FindByLineNum("line3").ValueThree = _schAInd.TaxIncP3 * _schASpreadLines.FindByLineNum("line2").ValueThree;
					_schASpreadLines.FindByLineNum("line3").ValueFour = _schAInd.TaxIncP4 * _schASpreadLines.FindByLineNum("line2").ValueFour;

					// set up 5
					_schASpreadLines.FindByLineNum("line5").ValueOne = _schAInd.EstateTrust == (int)TrustType.Other ? 4 : 6;
					// line5 holds the factors that scale the deduction, as in the 2018 branch.
					_schASpreadLines.FindByLineNum("line5").ValueTwo = _schAInd.EstateTrust == (int)TrustType.Other ? 2.4d : 3.0d;
					_schASpreadLines.FindByLineNum("line5").ValueThree = _schAInd.EstateTrust == (int)TrustType.Other ? 1.5d : 1.71429d;
					_schASpreadLines.FindByLineNum("line5").ValueFour = _schAInd.EstateTrust == (int)TrustType.Other ? 1.0d : 1.09091d;

					// set up 6
					if (_schAInd.DedOverIndP1 == 0 && !DataUtil.CompareDoubles(_schAInd.DedP1, 0.0d))
					{
						// Same one-time scaling and override rule for the deduction as in the 2018
						// branch.
						_schASpreadLines.FindByLineNum("line6").ValueOne = _schAInd.DedP1 * _schASpreadLines.FindByLineNum("line5").ValueOne;
						_schAInd.DedOverP1 = _schASpreadLines.FindByLineNum("line6").ValueOne;
						_schAInd.DedOverIndP1 = 1;
					}
					else
					{
						_schASpreadLines.FindByLineNum("line6").ValueOne = _schAInd.DedOverP1;
					}

					if (_schAInd.DedOverIndP2 == 0 && !DataUtil.CompareDoubles(_schAInd.DedP2, 0.0d))
					{
						_schASpreadLines.FindByLineNum("line6").ValueTwo = _schAInd.DedP2 * _schASpreadLines.FindByLineNum("line5").ValueTwo;
						_schAInd.DedOverP2 = _schASpreadLines.FindByLineNum("line6").ValueTwo;
						_schAInd.DedOverIndP2 = 1;
					}
					else
					{
						_schASpreadLines.FindByLineNum("line6").ValueTwo = _schAInd.DedOverP2;
					}

					if (_schAInd.DedOverIndP3 == 0 && !DataUtil.CompareDoubles(_schAInd.DedP3, 0.0d))
					{
						_schASpreadLines.FindByLineNum("line6").ValueThree = _schAInd.DedP3 * _schASpreadLines.FindByLineNum("line5").ValueThree;
						_schAInd.DedOverP3 = _schASpreadLines.FindByLineNum("line6").ValueThree;
						_schAInd.DedOverIndP3 = 1;
					}
					else
					{
						_schASpreadLines.FindByLineNum("line6").ValueThree = _schAInd.DedOverP3;
					}

					if (_schAInd.DedOverIndP4 == 0 && !DataUtil.CompareDoubles(_schAInd.DedP4, 0.0d))
					{
						_schASpreadLines.FindByLineNum("line6").ValueFour = _schAInd.DedP4 * _schASpreadLines.FindByLineNum("line5").ValueFour;
						_schAInd.DedOverP4 = _schASpreadLines.FindByLineNum("line6").ValueFour;
						_schAInd.DedOverIndP4 = 1;
					}
					else
					{
						_schASpreadLines.FindByLineNum("line6").ValueFour = _schAInd.DedOverP4;
					}

					// set up 8
					_schASpreadLines.FindByLineNum("line8").ValueOne = Math.Max(_schASpreadLines.FindByLineNum("line6").ValueOne, _schAInd.StanDedP1);
					// line8 is the larger of the scaled deduction and the standard deduction.
					_schASpreadLines.FindByLineNum("line8").ValueTwo = Math.Max(_schASpreadLines.FindByLineNum("line6").ValueTwo, _schAInd.StanDedP2);
					_schASpreadLines.FindByLineNum("line8").ValueThree = Math.Max(_schASpreadLines.FindByLineNum("line6").ValueThree, _schAInd.StanDedP3);
					_schASpreadLines.FindByLineNum("line8").ValueFour = Math.Max(_schASpreadLines.FindByLineNum("line6").ValueFour, _schAInd.StanDedP4);

					// set up 9
					_schASpreadLines.FindByLineNum("line9").ValueOne = _schAInd.EstateTrust == (int)TrustType.Other ? _schASpreadLines.FindByLineNum("line3").ValueOne - _schASpreadLines.FindByLineNum("line8").ValueOne : _schASpreadLines.FindByLineNum("line3").ValueOne;
					// line9 subtracts line8 only when EstateTrust is TrustType.Other, as line11
					// does from 2018 on.
					_schASpreadLines.FindByLineNum("line9").ValueTwo = _schAInd.EstateTrust == (int)TrustType.Other ? _schASpreadLines.FindByLineNum("line3").ValueTwo - _schASpreadLines.FindByLineNum("line8").ValueTwo : _schASpreadLines.FindByLineNum("line3").ValueTwo;
					_schASpreadLines.FindByLineNum("line9").ValueThree = _schAInd.EstateTrust == (int)TrustType.Other ? _schASpreadLines.FindByLineNum("line3").ValueThree - _schASpreadLines.FindByLineNum("line8").ValueThree : _schASpreadLines.FindByLineNum("line3").ValueThree;
					_schASpreadLines.FindByLineNum("line9").ValueFour = _schAInd.EstateTrust == (int)TrustType.Other ? _schASpreadLines.FindByLineNum("line3").ValueFour - _schASpreadLines.FindByLineNum("line8").ValueFour : _schASpreadLines.FindByLineNum("line3").ValueFour;
					// set up 10

					calcAmt = _flexData.FindByYearlinecount(_formYear, 10, 1).value;
					// On a first run with a non-zero ExemQty, line10 is ExemQty × that amount (for
					// example 2 × 2800 = 5600 for 2000), stored in ExOver and flagged with
					// ExemOverInd = 1. Otherwise line10 is the stored ExOver amount, including
					// when ExemQty is 0.
					if (_schAInd.ExemOverIndP1 == 0 && _schAInd.ExemQty != 0)
					{
						_schASpreadLines.FindByLineNum("line10").ValueOne = _schAInd.ExemQty * calcAmt;
						_schAInd.ExOverP1 = _schASpreadLines.FindByLineNum("line10").ValueOne;
						_schAInd.ExemOverIndP1 = 1;
					}
					else
					{
						_schASpreadLines.FindByLineNum("line10").ValueOne = _schAInd.ExOverP1;
					}

					if (_schAInd.ExemOverIndP2 == 0 && _schAInd.ExemQty != 0)
					{
						_schASpreadLines.FindByLineNum("line10").ValueTwo = _schAInd.ExemQty * calcAmt;
						_schAInd.ExOverP2 = _schASpreadLines.FindByLineNum("line10").ValueTwo;
						_schAInd.ExemOverIndP2 = 1;
					}
					else
					{
						_schASpreadLines.FindByLineNum("line10").ValueTwo = _schAInd.ExOverP2;
					}

					if (_schAInd.ExemOverIndP3 == 0 && _schAInd.ExemQty != 0)
					{
						_schASpreadLines.FindByLineNum("line10").ValueThree = _schAInd.ExemQty * calcAmt;
						_schAInd.ExOverP3 = _schASpreadLines.FindByLineNum("line10").ValueThree;
						_schAInd.ExemOverIndP3 = 1;
					}
					else
					{
						_schASpreadLines.FindByLineNum("line10").ValueThree = _schAInd.ExOverP3;
					}

					if (_schAInd.ExemOverIndP4 == 0 && _schAInd.ExemQty != 0)
					{
						_schASpreadLines.FindByLineNum("line10").ValueFour = _schAInd.ExemQty * calcAmt;
						_schAInd.ExOverP4 = _schASpreadLines.FindByLineNum("line10").ValueFour;
						_schAInd.ExemOverIndP4 = 1;
					}
					else
					{
						_schASpreadLines.FindByLineNum("line10").ValueFour = _schAInd.ExOverP4;
					}
					// set up 11
					_schASpreadLines.FindByLineNum("line11").ValueOne = _schASpreadLines.FindByLineNum("line9").ValueOne - _schASpreadLines.FindByLineNum("line10").ValueOne;
					// line11 is line9 minus line10 without a zero floor; CalcTax taxes a negative
					// value as zero.
					_schASpreadLines.FindByLineNum("line11").ValueTwo = _schASpreadLines.FindByLineNum("line9").ValueTwo - _schASpreadLines.FindByLineNum("line10").ValueTwo;
					_schASpreadLines.FindByLineNum("line11").ValueThree = _schASpreadLines.FindByLineNum("line9").ValueThree - _schASpreadLines.FindByLineNum("line10").ValueThree;
					_schASpreadLines.FindByLineNum("line11").ValueFour = _schASpreadLines.FindByLineNum("line9").ValueFour - _schASpreadLines.FindByLineNum("line10").ValueFour;

					// set up 12
					calcError = CalcTax(2, _formYear, _schASpreadLines.FindByLineNum("line11").ValueOne, 0, _schAInd.FileStatus);
					if (!calcError)
					{
						_schASpreadLines.FindByLineNum("line12").ValueOne = _taxAmount;
						calcError = CalcTax(2, _formYear, _schASpreadLines.FindByLineNum("line11").ValueTwo, 0, _schAInd.FileStatus);
						if (!calcError)
						{
							_schASpreadLines.FindByLineNum("line12").ValueTwo = _taxAmount;
							calcError = CalcTax(2, _formYear, _schASpreadLines.FindByLineNum("line11").ValueThree, 0, _schAInd.FileStatus);
							if (!calcError)
							{
								_schASpreadLines.FindByLineNum("line12").ValueThree = _taxAmount;
								calcError = CalcTax(2, _formYear, _schASpreadLines.FindByLineNum("line11").ValueFour, 0, _schAInd.FileStatus);
								if (!calcError)
								{
									_schASpreadLines.FindByLineNum("line12").ValueFour = _taxAmount;
								}
							}
						}
					}
					// Error exit for the individual path before 2018.
					if (calcError)
					{
						return -1;
					}

					// set up 13
					_schASpreadLines.FindByLineNum("line13").ValueOne = _schASpreadLines.FindByLineNum(_formYear == 2000 ? "line35" : "line34").ValueOne;
					// line13 copies the total from the first step: line35 for 2000, line34 for
					// other years.
					_schASpreadLines.FindByLineNum("line13").ValueTwo = _schASpreadLines.FindByLineNum(_formYear == 2000 ? "line35" : "line34").ValueTwo;
					_schASpreadLines.FindByLineNum("line13").ValueThree = _schASpreadLines.FindByLineNum(_formYear == 2000 ? "line35" : "line34").ValueThree;
					_schASpreadLines.FindByLineNum("line13").ValueFour = _schASpreadLines.FindByLineNum(_formYear == 2000 ? "line35" : "line34").ValueFour;
					// set up 15

					_schASpreadLines.FindByLineNum("line15").ValueOne = _schASpreadLines.FindByLineNum("line12").ValueOne + _schASpreadLines.FindByLineNum("line13").ValueOne + _schAInd.OthTaxP1;
					// line15 sums the tax, line13 and OthTax.
					_schASpreadLines.FindByLineNum("line15").ValueTwo = _schASpreadLines.FindByLineNum("line12").ValueTwo + _schASpreadLines.FindByLineNum("line13").ValueTwo + _schAInd.OthTaxP2;
					_schASpreadLines.FindByLineNum("line15").ValueThree = _schASpreadLines.FindByLineNum("line12").ValueThree + _schASpreadLines.FindByLineNum("line13").ValueThree + _schAInd.OthTaxP3;
					_schASpreadLines.FindByLineNum("line15").ValueFour = _schASpreadLines.FindByLineNum("line12").ValueFour + _schASpreadLines.FindByLineNum("line13").ValueFour + _schAInd.OthTaxP4;

					// set up 17
					_schASpreadLines.FindByLineNum("line17").ValueOne = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line15").ValueOne - _schAInd.CredP1);
					// line17 subtracts credits and floors the result at zero.
					_schASpreadLines.FindByLineNum("line17").ValueTwo = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line15").ValueTwo - _schAInd.CredP2);
					_schASpreadLines.FindByLineNum("line17").ValueThree = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line15").ValueThree - _schAInd.CredP3);
					_schASpreadLines.FindByLineNum("line17").ValueFour = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line15").ValueFour - _schAInd.CredP4);
					// set up 19
					_schASpreadLines.FindByLineNum("line19").ValueOne = _schASpreadLines.FindByLineNum("line17").ValueOne * 0.2250d;
					// line19 applies the same four factors that line21 uses in the 2018 branch.
					_schASpreadLines.FindByLineNum("line19").ValueTwo = _schASpreadLines.FindByLineNum("line17").ValueTwo * 0.4500d;
					_schASpreadLines.FindByLineNum("line19").ValueThree = _schASpreadLines.FindByLineNum("line17").ValueThree * 0.6750d;
					_schASpreadLines.FindByLineNum("line19").ValueFour = _schASpreadLines.FindByLineNum("line17").ValueFour * 0.9000d;
					// set up 21
					_schASpreadLines.FindByLineNum("line21").ValueOne = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line19").ValueOne - _schASpreadLines.FindByLineNum("line20").ValueOne);
					// set up 24
					_schASpreadLines.FindByLineNum("line24").ValueOne = _schAInd.ReqInstP1 + _schASpreadLines.FindByLineNum("line23").ValueOne;

					if (_formYear == 2000)
					{
						// set up 25
						if (_schASpreadLines.FindByLineNum("line24").ValueOne - _schASpreadLines.FindByLineNum("line21").ValueOne > 0.0d)
						{
							// For example, a line24 of 3000 with a line21 of 2250 gives a line25
							// of 750 and a line26 of 2250 in 2000.
							_schASpreadLines.FindByLineNum("line25").ValueOne = _schASpreadLines.FindByLineNum("line24").ValueOne - _schASpreadLines.FindByLineNum("line21").ValueOne;
						}
						else
						{
							_schASpreadLines.FindByLineNum("line25").ValueOne = 0.0d;
						}
						// set up 26
						_schASpreadLines.FindByLineNum("line26").ValueOne = Math.Min(_schASpreadLines.FindByLineNum("line21").ValueOne, _schASpreadLines.FindByLineNum("line24").ValueOne);
					}
					else
					{
						// set up 25
						_schASpreadLines.FindByLineNum("line25").ValueOne = Math.Min(_schASpreadLines.FindByLineNum("line21").ValueOne, _schASpreadLines.FindByLineNum("line24").ValueOne);
					}

					// Column two's line20, the amount already credited, is column one's line26 in
					// 2000 and its line25 otherwise.
					if (_formYear == 2000)
					{
						// set up 20
						_schASpreadLines.FindByLineNum("line20").ValueTwo = _schASpreadLines.FindByLineNum("line26").ValueOne;
					}
					else
					{
						// set up 20
						_schASpreadLines.FindByLineNum("line20").ValueTwo = _schASpreadLines.FindByLineNum("line25").ValueOne;
					}

					// set up 21
					_schASpreadLines.FindByLineNum("line21").ValueTwo = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line19").ValueTwo - _schASpreadLines.FindByLineNum("line20").ValueTwo);

					// The amount carried into column two is column one's excess line25 in 2000.
					// Other years carry the unpaid part, line24 minus line25; for example, 3000 −
					// 2250 = 750.
					if (_formYear == 2000)
					{
						// set up 23
						_schASpreadLines.FindByLineNum("line23").ValueTwo = _schASpreadLines.FindByLineNum("line25").ValueOne;
					}
					else
					{
						// set up 23
						_schASpreadLines.FindByLineNum("line23").ValueTwo = _schASpreadLines.FindByLineNum("line24").ValueOne - _schASpreadLines.FindByLineNum("line25").ValueOne;
					}

					// set up 24
					_schASpreadLines.FindByLineNum("line24").ValueTwo = _schAInd.ReqInstP2 + _schASpreadLines.FindByLineNum("line23").ValueTwo;

					// Column two installment, using the same 2000 and later-year rules.
					if (_formYear == 2000)
					{
						// set up 25
						if (_schASpreadLines.FindByLineNum("line24").ValueTwo - _schASpreadLines.FindByLineNum("line21").ValueTwo > 0.0d)
						{
							_schASpreadLines.FindByLineNum("line25").ValueTwo = _schASpreadLines.FindByLineNum("line24").ValueTwo - _schASpreadLines.FindByLineNum("line21").ValueTwo;
						}
						else
						{
							_schASpreadLines.FindByLineNum("line25").ValueTwo = 0.0d;
						}
						// set up 26
						_schASpreadLines.FindByLineNum("line26").ValueTwo = Math.Min(_schASpreadLines.FindByLineNum("line21").ValueTwo, _schASpreadLines.FindByLineNum("line24").ValueTwo);
					}
					else
					{
						// set up 25
						_schASpreadLines.FindByLineNum("line25").ValueTwo = Math.Min(_schASpreadLines.FindByLineNum("line21").ValueTwo, _schASpreadLines.FindByLineNum("line24").ValueTwo);
					}

					// Column three's credit sums the first two columns' line26 in 2000 or their
					// line25 otherwise.
					if (_formYear == 2000)
					{
						// set up 20
						_schASpreadLines.FindByLineNum("line20").ValueThree = _schASpreadLines.FindByLineNum("line26").ValueOne + _schASpreadLines.FindByLineNum("line26").ValueTwo;
					}
					else
					{
						// set up 20
						_schASpreadLines.FindByLineNum("line20").ValueThree = _schASpreadLines.FindByLineNum("line25").ValueOne + _schASpreadLines.FindByLineNum("line25").ValueTwo;
					}

					// set up 21
					_schASpreadLines.FindByLineNum("line21").ValueThree = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line19").ValueThree - _schASpreadLines.FindByLineNum("line20").ValueThree);

					// Amount carried into column three.
					if (_formYear == 2000)
					{
						// set up 23
						_schASpreadLines.FindByLineNum("line23").ValueThree = _schASpreadLines.FindByLineNum("line25").ValueTwo;
					}
					else
					{
						// set up 23
						_schASpreadLines.FindByLineNum("line23").ValueThree = _schASpreadLines.FindByLineNum("line24").ValueTwo - _schASpreadLines.FindByLineNum("line25").ValueTwo;
					}

					// set up 24
					_schASpreadLines.FindByLineNum("line24").ValueThree = _schAInd.ReqInstP3 + _schASpreadLines.FindByLineNum("line23").ValueThree;

					// Column three installment rules.
					if (_formYear == 2000)
					{
						// set up 25
						if (_schASpreadLines.FindByLineNum("line24").ValueThree - _schASpreadLines.FindByLineNum("line21").ValueThree > 0.0d)
						{
							_schASpreadLines.FindByLineNum("line25").ValueThree = _schASpreadLines.FindByLineNum("line24").ValueThree - _schASpreadLines.FindByLineNum("line21").ValueThree;
						}
						else
						{
							_schASpreadLines.FindByLineNum("line25").ValueThree = 0.0d;
						}
						// set up 26
						_schASpreadLines.FindByLineNum("line26").ValueThree = Math.Min(_schASpreadLines.FindByLineNum("line21").ValueThree, _schASpreadLines.FindByLineNum("line24").ValueThree);
					}
					else
					{
						// set up 25
						_schASpreadLines.FindByLineNum("line25").ValueThree = Math.Min(_schASpreadLines.FindByLineNum("line21").ValueThree, _schASpreadLines.FindByLineNum("line24").ValueThree);
					}

					// Column four's credit sums the first three columns.
					if (_formYear == 2000)
					{
						// set up 20
						_schASpreadLines.FindByLineNum("line20").ValueFour = _schASpreadLines.FindByLineNum("line26").ValueOne + _schASpreadLines.FindByLineNum("line26").ValueTwo + _schASpreadLines.FindByLineNum("line26").ValueThree;
					}
					else
					{
						// set up 20
						_schASpreadLines.FindByLineNum("line20").ValueFour = _schASpreadLines.FindByLineNum("line25").ValueOne + _schASpreadLines.FindByLineNum("line25").ValueTwo + _schASpreadLines.FindByLineNum("line25").ValueThree;
					}

					// set up 21
					_schASpreadLines.FindByLineNum("line21").ValueFour = Math.Max(0.0d, _schASpreadLines.FindByLineNum("line19").ValueFour - _schASpreadLines.FindByLineNum("line20").ValueFour);

					// Amount carried into column four.
					if (_formYear == 2000)
					{
						// set up 23
						_schASpreadLines.FindByLineNum("line23").ValueFour = _schASpreadLines.FindByLineNum("line25").ValueThree;
					}
					else
					{
						// set up 23
						_schASpreadLines.FindByLineNum("line23").ValueFour = _schASpreadLines.FindByLineNum("line24").ValueThree - _schASpreadLines.FindByLineNum("line25").ValueThree;
					}

					// set up 24
					_schASpreadLines.FindByLineNum("line24").ValueFour = _schAInd.ReqInstP4 + _schASpreadLines.FindByLineNum("line23").ValueFour;

					// In column four, 2000 fills only line26, so its line25 stays 0; other years
					// fill only line25.
					if (_formYear == 2000)
					{
						// set up 26
						_schASpreadLines.FindByLineNum("line26").ValueFour = Math.Min(_schASpreadLines.FindByLineNum("line21").ValueFour, _schASpreadLines.FindByLineNum("line24").ValueFour);
					}
					else
					{
						// set up 25
						_schASpreadLines.FindByLineNum("line25").ValueFour = Math.Min(_schASpreadLines.FindByLineNum("line21").ValueFour, _schASpreadLines.FindByLineNum("line24").ValueFour);
					}
				}
			}
			else
			{
				// logic based on other form situations
				DMICustomMessageBox.DMIMessageBox.Show(_ctrl, "The calculation X function is not set up for the current settings.", "Calculation Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// Reached for a PenNo other than 101001 and 101002, or for a year before 2000; the
				// worksheet and FlexData tables were still rebuilt above.
				return -1;
			}

			// 0 means every step of the selected path ran, and the results are in SchASpreadLines.
			return 0;
		}
		/// <summary>
		/// Returns true when val occurs anywhere in list, because Array.IndexOf returns a
		/// non-negative index; an empty list gives false.
		/// </summary>
		private bool InList(int val, int[] list)
		{
			var result = false;
			if (Array.IndexOf(list, val) > -1)
			{
				return true;
			}

			return result;

		}

		/// <summary>
		/// Looks up a bracket and sets _taxAmount, returning true on error rather than on success.
		/// CorpId picks the CorpInd rows (1 from the 101001 path, 2 from the 101002 path). pscorp 1
		/// with CorpId 1 bypasses the table, and fileStat filters FilingStatus (0 for the corporate
		/// calls). Zero or negative income gives a tax of 0 without consulting the table.
		/// </summary>
		private bool CalcTax(int CorpId, int taxYr, double taxInc, int pscorp, int fileStat)
		{
			// we have two cases here, corporate and individual for taxpayer type
			StaticINData.TaxRatesRow taxRate = null;
			var calcError = false;
			// Reset first, so a failed lookup or a case that matches no branch leaves 0 rather
			// than a previous column's tax.
			_taxAmount = 0.0d;
			if (taxInc > 0.0d)
			{
				// pscorp 0 uses the rate table, and pscorp 1 with CorpId 1 uses the flat rate
				// below. Any other combination leaves the tax at 0 and reports no error.
				if (pscorp == 0)
				{
					var dTable = _taxRates.Select("TaxYear=" + taxYr);
					// The filter is built as text. CorpInd, TaxYear and FilingStatus must match,
					// and taxInc must satisfy MinIncome <= taxInc < MaxIncome, so a value equal to
					// MaxIncome falls into the next bracket. If several rows match, the first one
					// returned is used.
					if (_taxRates.Select("CorpInd=" + CorpId + " and TaxYear=" + taxYr + " and " + taxInc + " >= MinIncome and " + taxInc + "< MaxIncome and FilingStatus = " + fileStat).Length > 0)
					{
						taxRate = (StaticINData.TaxRatesRow)_taxRates.Select("CorpInd=" + CorpId + " and TaxYear=" + taxYr + " and " + taxInc + " >= MinIncome and " + taxInc + "< MaxIncome and FilingStatus = " + fileStat)[0];
					}
					if (taxRate != null)
					{
						// When BaseTax is 0, the rate is applied to all of taxInc; otherwise
						// BaseTax is added to the rate times the excess over MinIncome. For
						// example, a BaseTax of 7500, MinIncome of 50000 and rate of 0.25 give,
						// for a taxInc of 60000, 7500 + 10000 × 0.25 = 10000.
						if (DataUtil.CompareDoubles(taxRate.BaseTax, 0.0d))
						{
							// here we take the taxInc and multiply it by the tax rate
							_taxAmount = taxInc * taxRate.TaxRate;
						}
						else
						{
							// here we take the base tax and add it to the overage (taxInc=min) and multiply it by the tax rate
							_taxAmount = taxRate.BaseTax + (taxInc - taxRate.MinIncome) * taxRate.TaxRate;
						}
					}
					else
					{
						// Finding no bracket is an error. The message shows the _formYear field
						// rather than taxYr, and calcError makes CalcScheduleA return -1.
						DMICustomMessageBox.DMIMessageBox.Show(_ctrl, "The " + (CorpId == 1 ? "corporate" : "individual") + "tax rate data for the year " + _formYear + " is not available in the system Tax Rates table." + "\r" + "Report this issue to support.", "Tax Rates Not Available", MessageBoxButtons.OK, MessageBoxIcon.Information);
						calcError = true;
					}
				}
				// public service corporation
				else if (pscorp == 1 && CorpId == 1)
				{
					// Flat rate with no table lookup; for example, 100000 gives 35000.
					_taxAmount = taxInc * .35;
				}
			}
			else
			{
				// under some conditions we could have negative income that would bind taxable income to 0
				_taxAmount = 0.0d;
			}

			// false means _taxAmount is valid, including the 0 set for non-positive income.
			return calcError;
		}

		public void LoadFlexData()
		{
			// A new table replaces the previous one, so repeated calls never add rows to an
			// existing table.
			_flexData = new PenaltySystemData.FlexDataDataTable();
			// corporate values first
			// 2000
			_flexData.AddFlexDataRow(2000, 6, 1, 64475.0d);
			_flexData.AddFlexDataRow(2000, 7, 1, 36.0d);
			_flexData.AddFlexDataRow(2000, 7, 2, 22.0d);
			_flexData.AddFlexDataRow(2000, 10, 1, 2800.0d);
			_flexData.AddFlexDataRow(2000, 10, 2, 96700.0d);
			_flexData.AddFlexDataRow(2000, 22, 1, 14.0d);
			_flexData.AddFlexDataRow(2000, 25, 1, 21.0d);
			_flexData.AddFlexDataRow(2000, 25, 2, 24.0d);
			_flexData.AddFlexDataRow(2000, 26, 1, 22.0d);
			_flexData.AddFlexDataRow(2000, 28, 1, 19050.0d);
			_flexData.AddFlexDataRow(2000, 28, 2, 31750.0d);
			_flexData.AddFlexDataRow(2000, 28, 3, 50800.0d);
			_flexData.AddFlexDataRow(2000, 28, 4, 76200.0d);
			_flexData.AddFlexDataRow(2000, 31, 1, .496d);
			_flexData.AddFlexDataRow(2000, 31, 2, .2976d);
			_flexData.AddFlexDataRow(2000, 31, 3, .186d);
			_flexData.AddFlexDataRow(2000, 31, 4, .124d);
			_flexData.AddFlexDataRow(2000, 33, 1, .116d);
			_flexData.AddFlexDataRow(2000, 33, 2, .0696d);
			_flexData.AddFlexDataRow(2000, 33, 3, .0435d);
			_flexData.AddFlexDataRow(2000, 33, 4, .029d);
			// 2001
			_flexData.AddFlexDataRow(2001, 6, 1, 66475.0d);
			_flexData.AddFlexDataRow(2001, 7, 1, 36.0d);
			_flexData.AddFlexDataRow(2001, 7, 2, 22.0d);
			_flexData.AddFlexDataRow(2001, 10, 1, 2900.0d);
			_flexData.AddFlexDataRow(2001, 10, 2, 99725.0d);
			_flexData.AddFlexDataRow(2001, 16, 1, 2.0d);
			_flexData.AddFlexDataRow(2001, 16, 2, 9.0d);
			_flexData.AddFlexDataRow(2001, 22, 1, 14.0d);
			_flexData.AddFlexDataRow(2001, 25, 1, 22.0d);
			_flexData.AddFlexDataRow(2001, 27, 1, 20100.0d);
			_flexData.AddFlexDataRow(2001, 27, 2, 33500.0d);
			_flexData.AddFlexDataRow(2001, 27, 3, 53600.0d);
			_flexData.AddFlexDataRow(2001, 27, 4, 80400.0d);
			_flexData.AddFlexDataRow(2001, 30, 1, .496d);
			_flexData.AddFlexDataRow(2001, 30, 2, .2976d);
			_flexData.AddFlexDataRow(2001, 30, 3, .186d);
			_flexData.AddFlexDataRow(2001, 30, 4, .124d);
			_flexData.AddFlexDataRow(2001, 32, 1, .116d);
			_flexData.AddFlexDataRow(2001, 32, 2, .0696d);
			_flexData.AddFlexDataRow(2001, 32, 3, .0435d);
			_flexData.AddFlexDataRow(2001, 32, 4, .029d);
			// 2002
			_flexData.AddFlexDataRow(2002, 6, 1, 68650.0d);
			_flexData.AddFlexDataRow(2002, 7, 1, 38.0d);
			_flexData.AddFlexDataRow(2002, 7, 2, 24.0d);
			_flexData.AddFlexDataRow(2002, 10, 1, 3000.0d);
			_flexData.AddFlexDataRow(2002, 10, 2, 103000.0d);
			_flexData.AddFlexDataRow(2002, 16, 1, 2.0d);
			_flexData.AddFlexDataRow(2002, 16, 2, 9.0d);
			_flexData.AddFlexDataRow(2002, 22, 1, 15.0d);
			_flexData.AddFlexDataRow(2002, 25, 1, 23.0d);
			_flexData.AddFlexDataRow(2002, 27, 1, 21225.0d);
			_flexData.AddFlexDataRow(2002, 27, 2, 35375.0d);
			_flexData.AddFlexDataRow(2002, 27, 3, 56600.0d);
			_flexData.AddFlexDataRow(2002, 27, 4, 84900.0d);
			_flexData.AddFlexDataRow(2002, 30, 1, .496d);
			_flexData.AddFlexDataRow(2002, 30, 2, .2976d);
			_flexData.AddFlexDataRow(2002, 30, 3, .186d);
			_flexData.AddFlexDataRow(2002, 30, 4, .124d);
			_flexData.AddFlexDataRow(2002, 32, 1, .116d);
			_flexData.AddFlexDataRow(2002, 32, 2, .0696d);
			_flexData.AddFlexDataRow(2002, 32, 3, .0435d);
			_flexData.AddFlexDataRow(2002, 32, 4, .029d);
			// 2003
			_flexData.AddFlexDataRow(2003, 6, 1, 69750.0d);
			_flexData.AddFlexDataRow(2003, 7, 1, 37.0d);
			_flexData.AddFlexDataRow(2003, 7, 2, 24.0d);
			_flexData.AddFlexDataRow(2003, 10, 1, 3050.0d);
			_flexData.AddFlexDataRow(2003, 10, 2, 104625.0d);
			_flexData.AddFlexDataRow(2003, 16, 1, 1.0d);
			_flexData.AddFlexDataRow(2003, 16, 2, 3.0d);
			_flexData.AddFlexDataRow(2003, 22, 1, 9.0d);
			_flexData.AddFlexDataRow(2003, 25, 1, 18.0d);
			_flexData.AddFlexDataRow(2003, 27, 1, 21750.0d);
			_flexData.AddFlexDataRow(2003, 27, 2, 36250.0d);
			_flexData.AddFlexDataRow(2003, 27, 3, 58000.0d);
			_flexData.AddFlexDataRow(2003, 27, 4, 87000.0d);
			_flexData.AddFlexDataRow(2003, 30, 1, .496d);
			_flexData.AddFlexDataRow(2003, 30, 2, .2976d);
			_flexData.AddFlexDataRow(2003, 30, 3, .186d);
			_flexData.AddFlexDataRow(2003, 30, 4, .124d);
			_flexData.AddFlexDataRow(2003, 32, 1, .116d);
			_flexData.AddFlexDataRow(2003, 32, 2, .0696d);
			_flexData.AddFlexDataRow(2003, 32, 3, .0435d);
			_flexData.AddFlexDataRow(2003, 32, 4, .029d);
			// 2004
			_flexData.AddFlexDataRow(2004, 6, 1, 71350.0d);
			_flexData.AddFlexDataRow(2004, 7, 1, 39.0d);
			_flexData.AddFlexDataRow(2004, 7, 2, 24.0d);
			_flexData.AddFlexDataRow(2004, 10, 1, 3100.0d);
			_flexData.AddFlexDataRow(2004, 10, 2, 107025.0d);
			_flexData.AddFlexDataRow(2004, 16, 1, 1.0d);
			_flexData.AddFlexDataRow(2004, 16, 2, 3.0d);
			_flexData.AddFlexDataRow(2004, 22, 1, 9.0d);
			_flexData.AddFlexDataRow(2004, 25, 1, 18.0d);
			_flexData.AddFlexDataRow(2004, 27, 1, 21975.0d);
			_flexData.AddFlexDataRow(2004, 27, 2, 36625.0d);
			_flexData.AddFlexDataRow(2004, 27, 3, 58600.0d);
			_flexData.AddFlexDataRow(2004, 27, 4, 87900.0d);
			_flexData.AddFlexDataRow(2004, 30, 1, .496d);
			_flexData.AddFlexDataRow(2004, 30, 2, .2976d);
			_flexData.AddFlexDataRow(2004, 30, 3, .186d);
			_flexData.AddFlexDataRow(2004, 30, 4, .124d);
			_flexData.AddFlexDataRow(2004, 32, 1, .116d);
			_flexData.AddFlexDataRow(2004, 32, 2, .0696d);
			_flexData.AddFlexDataRow(2004, 32, 3, .0435d);
			_flexData.AddFlexDataRow(2004, 32, 4, .029d);
			// 2005
			_flexData.AddFlexDataRow(2005, 6, 1, 72975.0d);
			_flexData.AddFlexDataRow(2005, 7, 1, 40.0d);
			_flexData.AddFlexDataRow(2005, 7, 2, 24.0d);
			_flexData.AddFlexDataRow(2005, 10, 1, 3200.0d);
			_flexData.AddFlexDataRow(2005, 10, 2, 109475.0d);
			_flexData.AddFlexDataRow(2005, 16, 1, 1.0d);
			_flexData.AddFlexDataRow(2005, 16, 2, 3.0d);
			_flexData.AddFlexDataRow(2005, 22, 1, 9.0d);
			_flexData.AddFlexDataRow(2005, 25, 1, 18.0d);
			_flexData.AddFlexDataRow(2005, 27, 1, 22500.0d);
			_flexData.AddFlexDataRow(2005, 27, 2, 37500.0d);
			_flexData.AddFlexDataRow(2005, 27, 3, 60000.0d);
			_flexData.AddFlexDataRow(2005, 27, 4, 90000.0d);
			_flexData.AddFlexDataRow(2005, 30, 1, .496d);
			_flexData.AddFlexDataRow(2005, 30, 2, .2976d);
			_flexData.AddFlexDataRow(2005, 30, 3, .186d);
			_flexData.AddFlexDataRow(2005, 30, 4, .124d);
			_flexData.AddFlexDataRow(2005, 32, 1, .116d);
			_flexData.AddFlexDataRow(2005, 32, 2, .0696d);
			_flexData.AddFlexDataRow(2005, 32, 3, .0435d);
			_flexData.AddFlexDataRow(2005, 32, 4, .029d);
			// 2006
			_flexData.AddFlexDataRow(2006, 6, 1, 75250.0d);
			_flexData.AddFlexDataRow(2006, 7, 1, 40.0d);
			_flexData.AddFlexDataRow(2006, 7, 2, 24.0d);
			_flexData.AddFlexDataRow(2006, 10, 1, 3300.0d);
			_flexData.AddFlexDataRow(2006, 10, 2, 112875.0d);
			_flexData.AddFlexDataRow(2006, 16, 1, 1.0d);
			_flexData.AddFlexDataRow(2006, 16, 2, 3.0d);
			_flexData.AddFlexDataRow(2006, 22, 1, 9.0d);
			_flexData.AddFlexDataRow(2006, 25, 1, 18.0d);
			_flexData.AddFlexDataRow(2006, 27, 1, 23550.0d);
			_flexData.AddFlexDataRow(2006, 27, 2, 39250.0d);
			_flexData.AddFlexDataRow(2006, 27, 3, 62800.0d);
			_flexData.AddFlexDataRow(2006, 27, 4, 94200.0d);
			_flexData.AddFlexDataRow(2006, 30, 1, .496d);
			_flexData.AddFlexDataRow(2006, 30, 2, .2976d);
			_flexData.AddFlexDataRow(2006, 30, 3, .186d);
			_flexData.AddFlexDataRow(2006, 30, 4, .124d);
			_flexData.AddFlexDataRow(2006, 32, 1, .116d);
			_flexData.AddFlexDataRow(2006, 32, 2, .0696d);
			_flexData.AddFlexDataRow(2006, 32, 3, .0435d);
			_flexData.AddFlexDataRow(2006, 32, 4, .029d);
			// 2007
			_flexData.AddFlexDataRow(2007, 6, 1, 78200.0d);
			_flexData.AddFlexDataRow(2007, 7, 1, 40.0d);
			_flexData.AddFlexDataRow(2007, 7, 2, 24.0d);
			_flexData.AddFlexDataRow(2007, 10, 1, 3400.0d);
			_flexData.AddFlexDataRow(2007, 10, 2, 117300.0d);
			_flexData.AddFlexDataRow(2007, 16, 1, 1.0d);
			_flexData.AddFlexDataRow(2007, 16, 2, 3.0d);
			_flexData.AddFlexDataRow(2007, 22, 1, 9.0d);
			_flexData.AddFlexDataRow(2007, 25, 1, 18.0d);
			_flexData.AddFlexDataRow(2007, 27, 1, 24375.0d);
			_flexData.AddFlexDataRow(2007, 27, 2, 40625.0d);
			_flexData.AddFlexDataRow(2007, 27, 3, 65000.0d);
			_flexData.AddFlexDataRow(2007, 27, 4, 97500.0d);
			_flexData.AddFlexDataRow(2007, 30, 1, .496d);
			_flexData.AddFlexDataRow(2007, 30, 2, .2976d);
			_flexData.AddFlexDataRow(2007, 30, 3, .186d);
			_flexData.AddFlexDataRow(2007, 30, 4, .124d);
			_flexData.AddFlexDataRow(2007, 32, 1, .116d);
			_flexData.AddFlexDataRow(2007, 32, 2, .0696d);
			_flexData.AddFlexDataRow(2007, 32, 3, .0435d);
			_flexData.AddFlexDataRow(2007, 32, 4, .029d);
			// 2008
			_flexData.AddFlexDataRow(2008, 6, 1, 79975.0d);
			_flexData.AddFlexDataRow(2008, 7, 1, 40.0d);
			_flexData.AddFlexDataRow(2008, 7, 2, 24.0d);
			_flexData.AddFlexDataRow(2008, 10, 1, 3500.0d);
			_flexData.AddFlexDataRow(2008, 10, 2, 119975.0d);
			_flexData.AddFlexDataRow(2008, 16, 1, 1.0d);
			_flexData.AddFlexDataRow(2008, 16, 2, 3.0d);
			_flexData.AddFlexDataRow(2008, 22, 1, 9.0d);
			_flexData.AddFlexDataRow(2008, 25, 1, 18.0d);
			_flexData.AddFlexDataRow(2008, 27, 1, 25500.0d);
			_flexData.AddFlexDataRow(2008, 27, 2, 42500.0d);
			_flexData.AddFlexDataRow(2008, 27, 3, 68000.0d);
			_flexData.AddFlexDataRow(2008, 27, 4, 102000.0d);
			_flexData.AddFlexDataRow(2008, 30, 1, .496d);
			_flexData.AddFlexDataRow(2008, 30, 2, .2976d);
			_flexData.AddFlexDataRow(2008, 30, 3, .186d);
			_flexData.AddFlexDataRow(2008, 30, 4, .124d);
			_flexData.AddFlexDataRow(2008, 32, 1, .116d);
			_flexData.AddFlexDataRow(2008, 32, 2, .0696d);
			_flexData.AddFlexDataRow(2008, 32, 3, .0435d);
			_flexData.AddFlexDataRow(2008, 32, 4, .029d);
			// 2009
			_flexData.AddFlexDataRow(2009, 6, 1, 83400.0d);
			_flexData.AddFlexDataRow(2009, 7, 1, 40.0d);
			_flexData.AddFlexDataRow(2009, 7, 2, 24.0d);
			_flexData.AddFlexDataRow(2009, 10, 1, 3500.0d);
			_flexData.AddFlexDataRow(2009, 10, 2, 125100.0d);
			_flexData.AddFlexDataRow(2009, 16, 1, 1.0d);
			_flexData.AddFlexDataRow(2009, 16, 2, 3.0d);
			_flexData.AddFlexDataRow(2009, 22, 1, 9.0d);
			_flexData.AddFlexDataRow(2009, 25, 1, 18.0d);
			_flexData.AddFlexDataRow(2009, 27, 1, 25500.0d);
			_flexData.AddFlexDataRow(2009, 27, 2, 42500.0d);
			_flexData.AddFlexDataRow(2009, 27, 3, 68000.0d);
			_flexData.AddFlexDataRow(2009, 27, 4, 102000.0d);
			_flexData.AddFlexDataRow(2009, 30, 1, .496d);
			_flexData.AddFlexDataRow(2009, 30, 2, .2976d);
			_flexData.AddFlexDataRow(2009, 30, 3, .186d);
			_flexData.AddFlexDataRow(2009, 30, 4, .124d);
			_flexData.AddFlexDataRow(2009, 32, 1, .116d);
			_flexData.AddFlexDataRow(2009, 32, 2, .0696d);
			_flexData.AddFlexDataRow(2009, 32, 3, .0435d);
			_flexData.AddFlexDataRow(2009, 32, 4, .029d);
			// 2010
			_flexData.AddFlexDataRow(2010, 7, 1, 40.0d);
			_flexData.AddFlexDataRow(2010, 7, 2, 24.0d);
			_flexData.AddFlexDataRow(2010, 10, 1, 3650.0d);
			_flexData.AddFlexDataRow(2010, 16, 1, 1.0d);
			_flexData.AddFlexDataRow(2010, 16, 2, 3.0d);
			_flexData.AddFlexDataRow(2010, 22, 1, 9.0d);
			_flexData.AddFlexDataRow(2010, 25, 1, 18.0d);
			_flexData.AddFlexDataRow(2010, 27, 1, 26700.0d);
			_flexData.AddFlexDataRow(2010, 27, 2, 44500.0d);
			_flexData.AddFlexDataRow(2010, 27, 3, 71200.0d);
			_flexData.AddFlexDataRow(2010, 27, 4, 106800.0d);
			_flexData.AddFlexDataRow(2010, 30, 1, .496d);
			_flexData.AddFlexDataRow(2010, 30, 2, .2976d);
			_flexData.AddFlexDataRow(2010, 30, 3, .186d);
			_flexData.AddFlexDataRow(2010, 30, 4, .124d);
			_flexData.AddFlexDataRow(2010, 32, 1, .116d);
			_flexData.AddFlexDataRow(2010, 32, 2, .0696d);
			_flexData.AddFlexDataRow(2010, 32, 3, .0435d);
			_flexData.AddFlexDataRow(2010, 32, 4, .029d);
			// 2011
			_flexData.AddFlexDataRow(2011, 7, 1, 40.0d);
			_flexData.AddFlexDataRow(2011, 7, 2, 24.0d);
			_flexData.AddFlexDataRow(2011, 10, 1, 3700.0d);
			_flexData.AddFlexDataRow(2011, 16, 1, 1.0d);
			_flexData.AddFlexDataRow(2011, 16, 2, 3.0d);
			_flexData.AddFlexDataRow(2011, 22, 1, 9.0d);
			_flexData.AddFlexDataRow(2011, 25, 1, 18.0d);
			_flexData.AddFlexDataRow(2011, 27, 1, 26700.0d);
			_flexData.AddFlexDataRow(2011, 27, 2, 44500.0d);
			_flexData.AddFlexDataRow(2011, 27, 3, 71200.0d);
			_flexData.AddFlexDataRow(2011, 27, 4, 106800.0d);
			// 2011 and 2012 store line-30 rates that differ from the other years; CalcScheduleA
			// uses whatever is stored for the form year.
			_flexData.AddFlexDataRow(2011, 30, 1, .416d);
			_flexData.AddFlexDataRow(2011, 30, 2, .2496d);
			_flexData.AddFlexDataRow(2011, 30, 3, .156d);
			_flexData.AddFlexDataRow(2011, 30, 4, .104d);
			_flexData.AddFlexDataRow(2011, 32, 1, .116d);
			_flexData.AddFlexDataRow(2011, 32, 2, .0696d);
			_flexData.AddFlexDataRow(2011, 32, 3, .0435d);
			_flexData.AddFlexDataRow(2011, 32, 4, .029d);
			// 2012
			_flexData.AddFlexDataRow(2012, 7, 1, 40.0d);
			_flexData.AddFlexDataRow(2012, 7, 2, 24.0d);
			_flexData.AddFlexDataRow(2012, 10, 1, 3800.0d);
			_flexData.AddFlexDataRow(2012, 16, 1, 1.0d);
			_flexData.AddFlexDataRow(2012, 16, 2, 3.0d);
			_flexData.AddFlexDataRow(2012, 22, 1, 9.0d);
			_flexData.AddFlexDataRow(2012, 25, 1, 18.0d);
			_flexData.AddFlexDataRow(2012, 27, 1, 27525.0d);
			_flexData.AddFlexDataRow(2012, 27, 2, 45875.0d);
			_flexData.AddFlexDataRow(2012, 27, 3, 73400.0d);
			_flexData.AddFlexDataRow(2012, 27, 4, 110100.0d);
			_flexData.AddFlexDataRow(2012, 30, 1, .416d);
			_flexData.AddFlexDataRow(2012, 30, 2, .2496d);
			_flexData.AddFlexDataRow(2012, 30, 3, .156d);
			_flexData.AddFlexDataRow(2012, 30, 4, .104d);
			_flexData.AddFlexDataRow(2012, 32, 1, .116d);
			_flexData.AddFlexDataRow(2012, 32, 2, .0696d);
			_flexData.AddFlexDataRow(2012, 32, 3, .0435d);
			_flexData.AddFlexDataRow(2012, 32, 4, .029d);
			// 2013
			_flexData.AddFlexDataRow(2013, 6, 1, 150000.0d);
			_flexData.AddFlexDataRow(2013, 7, 1, 40.0d);
			_flexData.AddFlexDataRow(2013, 7, 2, 24.0d);
			_flexData.AddFlexDataRow(2013, 10, 1, 3900.0d);
			_flexData.AddFlexDataRow(2013, 10, 2, 150000.0d);
			_flexData.AddFlexDataRow(2013, 16, 1, 1.0d);
			_flexData.AddFlexDataRow(2013, 16, 2, 3.0d);
			_flexData.AddFlexDataRow(2013, 22, 1, 9.0d);
			_flexData.AddFlexDataRow(2013, 25, 1, 18.0d);
			_flexData.AddFlexDataRow(2013, 27, 1, 28425.0d);
			_flexData.AddFlexDataRow(2013, 27, 2, 47375.0d);
			_flexData.AddFlexDataRow(2013, 27, 3, 75800.0d);
			_flexData.AddFlexDataRow(2013, 27, 4, 113700.0d);
			_flexData.AddFlexDataRow(2013, 28, 1, 6.2d);
			_flexData.AddFlexDataRow(2013, 28, 2, 7.65d);
			_flexData.AddFlexDataRow(2013, 30, 1, .496d);
			_flexData.AddFlexDataRow(2013, 30, 2, .2976d);
			_flexData.AddFlexDataRow(2013, 30, 3, .186d);
			_flexData.AddFlexDataRow(2013, 30, 4, .124d);
			_flexData.AddFlexDataRow(2013, 32, 1, .116d);
			_flexData.AddFlexDataRow(2013, 32, 2, .0696d);
			_flexData.AddFlexDataRow(2013, 32, 3, .0435d);
			_flexData.AddFlexDataRow(2013, 32, 4, .029d);
			// 2014
			_flexData.AddFlexDataRow(2014, 6, 1, 152525.0d);
			_flexData.AddFlexDataRow(2014, 7, 1, 40.0d);
			_flexData.AddFlexDataRow(2014, 7, 2, 24.0d);
			_flexData.AddFlexDataRow(2014, 10, 1, 3950.0d);
			_flexData.AddFlexDataRow(2014, 10, 2, 152525.0d);
			_flexData.AddFlexDataRow(2014, 16, 1, 1.0d);
			_flexData.AddFlexDataRow(2014, 16, 2, 3.0d);
			_flexData.AddFlexDataRow(2014, 22, 1, 9.0d);
			_flexData.AddFlexDataRow(2014, 25, 1, 18.0d);
			_flexData.AddFlexDataRow(2014, 27, 1, 29250.0d);
			_flexData.AddFlexDataRow(2014, 27, 2, 48750.0d);
			_flexData.AddFlexDataRow(2014, 27, 3, 78000.0d);
			_flexData.AddFlexDataRow(2014, 27, 4, 117000.0d);
			_flexData.AddFlexDataRow(2014, 28, 1, 6.2d);
			_flexData.AddFlexDataRow(2014, 28, 2, 7.65d);
			_flexData.AddFlexDataRow(2014, 30, 1, .496d);
			_flexData.AddFlexDataRow(2014, 30, 2, .2976d);
			_flexData.AddFlexDataRow(2014, 30, 3, .186d);
			_flexData.AddFlexDataRow(2014, 30, 4, .124d);
			_flexData.AddFlexDataRow(2014, 32, 1, .116d);
			_flexData.AddFlexDataRow(2014, 32, 2, .0696d);
			_flexData.AddFlexDataRow(2014, 32, 3, .0435d);
			_flexData.AddFlexDataRow(2014, 32, 4, .029d);
			// 2015
			_flexData.AddFlexDataRow(2015, 6, 1, 154950.0d);
			_flexData.AddFlexDataRow(2015, 7, 1, 40.0d);
			_flexData.AddFlexDataRow(2015, 7, 2, 24.0d);
			_flexData.AddFlexDataRow(2015, 10, 1, 4000.0d);
			_flexData.AddFlexDataRow(2015, 10, 2, 154950.0d);
			_flexData.AddFlexDataRow(2015, 16, 1, 1.0d);
			_flexData.AddFlexDataRow(2015, 16, 2, 3.0d);
			_flexData.AddFlexDataRow(2015, 22, 1, 9.0d);
			_flexData.AddFlexDataRow(2015, 25, 1, 18.0d);
			_flexData.AddFlexDataRow(2015, 27, 1, 29625.0d);
			_flexData.AddFlexDataRow(2015, 27, 2, 49375.0d);
			_flexData.AddFlexDataRow(2015, 27, 3, 79000.0d);
			_flexData.AddFlexDataRow(2015, 27, 4, 118500.0d);
			_flexData.AddFlexDataRow(2015, 28, 1, 6.2d);
			_flexData.AddFlexDataRow(2015, 28, 2, 7.65d);
			_flexData.AddFlexDataRow(2015, 30, 1, .496d);
			_flexData.AddFlexDataRow(2015, 30, 2, .2976d);
			_flexData.AddFlexDataRow(2015, 30, 3, .186d);
			_flexData.AddFlexDataRow(2015, 30, 4, .124d);
			_flexData.AddFlexDataRow(2015, 32, 1, .116d);
			_flexData.AddFlexDataRow(2015, 32, 2, .0696d);
			_flexData.AddFlexDataRow(2015, 32, 3, .0435d);
			_flexData.AddFlexDataRow(2015, 32, 4, .029d);
			// 2016
			_flexData.AddFlexDataRow(2016, 6, 1, 155650.0d);
			_flexData.AddFlexDataRow(2016, 7, 1, 40.0d);
			_flexData.AddFlexDataRow(2016, 7, 2, 24.0d);
			_flexData.AddFlexDataRow(2016, 10, 1, 4050.0d);
			_flexData.AddFlexDataRow(2016, 10, 2, 155650.0d);
			_flexData.AddFlexDataRow(2016, 16, 1, 1.0d);
			_flexData.AddFlexDataRow(2016, 16, 2, 3.0d);
			_flexData.AddFlexDataRow(2016, 22, 1, 9.0d);
			_flexData.AddFlexDataRow(2016, 25, 1, 18.0d);
			_flexData.AddFlexDataRow(2016, 27, 1, 29625.0d);
			_flexData.AddFlexDataRow(2016, 27, 2, 49375.0d);
			_flexData.AddFlexDataRow(2016, 27, 3, 79000.0d);
			_flexData.AddFlexDataRow(2016, 27, 4, 118500.0d);
			_flexData.AddFlexDataRow(2016, 28, 1, 6.2d);
			_flexData.AddFlexDataRow(2016, 28, 2, 7.65d);
			_flexData.AddFlexDataRow(2016, 30, 1, .496d);
			_flexData.AddFlexDataRow(2016, 30, 2, .2976d);
			_flexData.AddFlexDataRow(2016, 30, 3, .186d);
			_flexData.AddFlexDataRow(2016, 30, 4, .124d);
			_flexData.AddFlexDataRow(2016, 32, 1, .116d);
			_flexData.AddFlexDataRow(2016, 32, 2, .0696d);
			_flexData.AddFlexDataRow(2016, 32, 3, .0435d);
			_flexData.AddFlexDataRow(2016, 32, 4, .029d);
			// 2017
			_flexData.AddFlexDataRow(2017, 6, 1, 156900.0d);
			_flexData.AddFlexDataRow(2017, 7, 1, 40.0d);
			_flexData.AddFlexDataRow(2017, 7, 2, 24.0d);
			_flexData.AddFlexDataRow(2017, 10, 1, 4050.0d);
			_flexData.AddFlexDataRow(2017, 10, 2, 156900.0d);
			_flexData.AddFlexDataRow(2017, 16, 1, 1.0d);
			_flexData.AddFlexDataRow(2017, 16, 2, 3.0d);
			_flexData.AddFlexDataRow(2017, 22, 1, 9.0d);
			_flexData.AddFlexDataRow(2017, 25, 1, 18.0d);
			_flexData.AddFlexDataRow(2017, 27, 1, 31800.0d);
			_flexData.AddFlexDataRow(2017, 27, 2, 53000.0d);
			_flexData.AddFlexDataRow(2017, 27, 3, 84800.0d);
			_flexData.AddFlexDataRow(2017, 27, 4, 127200.0d);
			_flexData.AddFlexDataRow(2017, 28, 1, 6.2d);
			_flexData.AddFlexDataRow(2017, 28, 2, 7.65d);
			_flexData.AddFlexDataRow(2017, 30, 1, .496d);
			_flexData.AddFlexDataRow(2017, 30, 2, .2976d);
			_flexData.AddFlexDataRow(2017, 30, 3, .186d);
			_flexData.AddFlexDataRow(2017, 30, 4, .124d);
			_flexData.AddFlexDataRow(2017, 32, 1, .116d);
			_flexData.AddFlexDataRow(2017, 32, 2, .0696d);
			_flexData.AddFlexDataRow(2017, 32, 3, .0435d);
			_flexData.AddFlexDataRow(2017, 32, 4, .029d);

			// individual values
			//2018
			_flexData.AddFlexDataRow(2018, 7, 1, 8.0d);
			_flexData.AddFlexDataRow(2018, 18, 1, 1.0d);
			_flexData.AddFlexDataRow(2018, 18, 2, 3.0d);
			_flexData.AddFlexDataRow(2018, 24, 1, 9.0d);
			_flexData.AddFlexDataRow(2018, 27, 1, 18.0d);
			_flexData.AddFlexDataRow(2018, 29, 1, 32100.0d);
			_flexData.AddFlexDataRow(2018, 29, 2, 53500.0d);
			_flexData.AddFlexDataRow(2018, 29, 3, 85600.0d);
			_flexData.AddFlexDataRow(2018, 29, 4, 128400.0d);
			_flexData.AddFlexDataRow(2018, 30, 1, 6.2d);
			_flexData.AddFlexDataRow(2018, 30, 2, 7.65d);
			_flexData.AddFlexDataRow(2018, 32, 1, .496d);
			_flexData.AddFlexDataRow(2018, 32, 2, .2976d);
			_flexData.AddFlexDataRow(2018, 32, 3, .186d);
			_flexData.AddFlexDataRow(2018, 32, 4, .124d);
			_flexData.AddFlexDataRow(2018, 34, 1, .116d);
			_flexData.AddFlexDataRow(2018, 34, 2, .0696d);
			_flexData.AddFlexDataRow(2018, 34, 3, .0435d);
			_flexData.AddFlexDataRow(2018, 34, 4, .029d);

			// 2019
			_flexData.AddFlexDataRow(2019, 7, 1, 9.0d);
			_flexData.AddFlexDataRow(2019, 18, 1, 1.0d);
			_flexData.AddFlexDataRow(2019, 18, 2, 3.0d);
			_flexData.AddFlexDataRow(2019, 24, 1, 9.0d);
			_flexData.AddFlexDataRow(2019, 27, 1, 18.0d);
			_flexData.AddFlexDataRow(2019, 29, 1, 33225.0d);
			_flexData.AddFlexDataRow(2019, 29, 2, 55375.0d);
			_flexData.AddFlexDataRow(2019, 29, 3, 88600.0d);
			_flexData.AddFlexDataRow(2019, 29, 4, 132900.0d);
			_flexData.AddFlexDataRow(2019, 30, 1, 6.2d);
			_flexData.AddFlexDataRow(2019, 30, 2, 7.65d);
			_flexData.AddFlexDataRow(2019, 32, 1, .496d);
			_flexData.AddFlexDataRow(2019, 32, 2, .2976d);
			_flexData.AddFlexDataRow(2019, 32, 3, .186d);
			_flexData.AddFlexDataRow(2019, 32, 4, .124d);
			_flexData.AddFlexDataRow(2019, 34, 1, .116d);
			_flexData.AddFlexDataRow(2019, 34, 2, .0696d);
			_flexData.AddFlexDataRow(2019, 34, 3, .0435d);
			_flexData.AddFlexDataRow(2019, 34, 4, .029d);

			// 2020
			_flexData.AddFlexDataRow(2020, 7, 1, 12.0d);
			_flexData.AddFlexDataRow(2020, 18, 1, 1.0d);
			_flexData.AddFlexDataRow(2020, 18, 2, 3.0d);
			_flexData.AddFlexDataRow(2020, 24, 1, 9.0d);
			_flexData.AddFlexDataRow(2020, 27, 1, 18.0d);
			_flexData.AddFlexDataRow(2020, 29, 1, 34425.0d);
			_flexData.AddFlexDataRow(2020, 29, 2, 57375.0d);
			_flexData.AddFlexDataRow(2020, 29, 3, 91800.0d);
			_flexData.AddFlexDataRow(2020, 29, 4, 137700.0d);
			_flexData.AddFlexDataRow(2020, 30, 1, 6.2d);
			_flexData.AddFlexDataRow(2020, 30, 2, 7.65d);
			_flexData.AddFlexDataRow(2020, 32, 1, .496d);
			_flexData.AddFlexDataRow(2020, 32, 2, .2976d);
			_flexData.AddFlexDataRow(2020, 32, 3, .186d);
			_flexData.AddFlexDataRow(2020, 32, 4, .124d);
			_flexData.AddFlexDataRow(2020, 34, 1, .116d);
			_flexData.AddFlexDataRow(2020, 34, 2, .0696d);
			_flexData.AddFlexDataRow(2020, 34, 3, .0435d);
			_flexData.AddFlexDataRow(2020, 34, 4, .029d);
		}

		/// <summary>
		/// Creates a zero-filled worksheet holding the line names that the current PenNo and
		/// FormYear path reads; FindByLineNum in CalcScheduleA returns null for any other name. Any
		/// line a step never assigns therefore reads as 0.
		/// </summary>
		public void LoadSchASpreadLines()
		{
			_schASpreadLines = new PenaltySystemData.SchASpreadLinesDataTable();
			// 101001 gets the corporate line set; every other PenNo, including unsupported ones,
			// gets an individual set.
			if (_penNo == 101001)
			{
				// 2000 is the only 101001 year with a line41 row, which matches the 2000-only
				// line41 steps.
				if (_formYear == 2000)
				{
					_schASpreadLines.AddSchASpreadLinesRow("line1", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line3", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line4", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line5", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line7", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line9", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line10", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line11", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line12", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line13", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line17", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line18", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line19", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line20", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line21", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line22", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line23", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line24", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line25", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line26", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line27", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line28", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line29", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line31", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line33", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line34", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line35", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line36", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line37", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line38", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line39", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line40", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line41", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
				}
				else if (DataUtil.Between<int>(_formYear, 2001, 2006))
				{
					// The 2001 to 2006 range, as tested by DataUtil.Between, has no line41,
					// line23c or line9c, which CalcScheduleA touches only for 2000 or from 2007
					// on.
					_schASpreadLines.AddSchASpreadLinesRow("line1", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line3", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line4", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line5", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line7", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line9", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line10", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line11", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line12", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line13", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line17", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line18", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line19", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line20", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line21", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line22", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line23", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line24", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line25", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line26", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line27", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line28", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line29", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line31", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line33", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line34", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line35", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line36", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line37", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line38", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line39", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line40", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
				}
				else
				{
					// The remaining years, including 2007 on, add line23c and line9c. This branch
					// also catches years before 2000, which CalcScheduleA then rejects.
					_schASpreadLines.AddSchASpreadLinesRow("line1", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line3", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line4", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					// line23c is placed right after line4, matching where it is computed.
					_schASpreadLines.AddSchASpreadLinesRow("line23c", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line5", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line7", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line9", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line10", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line11", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line12", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line13", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line17", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line18", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line19", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line20", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line21", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line22", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line9c", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line23", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line24", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line25", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line26", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line27", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line28", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line29", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line31", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line33", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line34", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line35", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line36", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line37", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line38", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line39", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line40", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
				}
			}
			else
			{
				if (_formYear >= 2018)
				{
					// A head row is created for every individual year, but no step of
					// CalcScheduleA assigns it.
					_schASpreadLines.AddSchASpreadLinesRow("head", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line2", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line3", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line5", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line6", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line8", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line10", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line11", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line13", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line14", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line15", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line17", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line19", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line21", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line22", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line23", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line25", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line26", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line27", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line29", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line31", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line32", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line33", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line34", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line35", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line36", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
				}
				else if (_formYear == 2000)
				{
					_schASpreadLines.AddSchASpreadLinesRow("head", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line2", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line3", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line5", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line6", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line8", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line9", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line10", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line11", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line12", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line13", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line15", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line17", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line19", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line20", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line21", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line23", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line24", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line25", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line26", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line28", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line30", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line31", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line32", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line33", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line34", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line35", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
				}
				else
				{
					_schASpreadLines.AddSchASpreadLinesRow("head", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line2", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line3", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line5", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line6", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line8", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line9", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line10", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line11", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line12", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line13", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line15", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line17", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line19", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line20", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line21", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line23", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line24", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line25", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line27", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line29", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line30", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line31", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line32", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line33", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
					_schASpreadLines.AddSchASpreadLinesRow("line34", 0, 0, 0, 0, 0.0d, 0.0d, 0.0d, 0.0d);
				}
			}
			// Marks every row Unchanged, so the zeros become the baseline for DataRow change
			// tracking and later edits show as modifications.
			_schASpreadLines.AcceptChanges();
		}
	}
}
