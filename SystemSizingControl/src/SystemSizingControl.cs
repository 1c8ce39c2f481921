/*
 * Holds layout numbers that forms can save and restore: column widths as floats, splitter and
 * panel sizes as ints, and control sizes and menu states stored by name. Each settings class is
 * Serializable and keeps its values in private fields that start with fixed values. Its get/set
 * properties do no range checks, SetDefault writes values back, and ToString returns the type
 * name. CalcWidth stands apart: it takes the change that resized one column, applies the same
 * change to a second width, and clamps both results at zero. ControlSizes and MenuState keep named
 * entries in an ArrayList, sort it by each entry's string name before every binary search, and
 * then update a match in place or append a new entry. The classes share no state with each other.
 */
using System;
using System.Collections;
using System.Runtime.Serialization.Formatters.Soap;
using System.Drawing;

namespace SystemSizingControl
{
	//*******************************************************************
	public class CalcWidth
	{
		/// <summary>
		/// The clamp at zero applies to both widths. The second width can go negative even when the
		/// first does not, because it gets the same shift from a different starting value.
		/// </summary>
		private float _newWidth;
		/// <summary>
		/// The two old widths are read but never written after construction, so the getters can be
		/// called any number of times, in any order, and give the same results.
		/// </summary>
		private float _oldWidth1;
		private float _oldWidth2;
		/// <summary>
		/// The shift is signed: it is positive when the first column grew and negative when it
		/// shrank. For example, newWidth 70 and oldWidth1 100 give a shift of -30.
		/// </summary>
		private float _shift;

		/// <summary>
		/// Takes the shift that turned oldWidth1 into newWidth and applies it to both old widths.
		/// For example, newWidth 120, oldWidth1 100 and oldWidth2 80 give a shift of 20, so the
		/// widths become 120 and 100.
		/// </summary>
		public CalcWidth(float newWidth, float oldWidth1, float oldWidth2)
		{
			_newWidth = newWidth;
			_oldWidth1 = oldWidth1;
			_oldWidth2 = oldWidth2;
			// The shift is worked out once here, so changing the fields afterwards would not
			// change it.
			_shift = _newWidth - _oldWidth1;
		}
		/// <summary>
		/// Before clamping, oldWidth1 + shift is newWidth again, up to float rounding. So this
		/// returns newWidth, unless newWidth is negative, in which case it returns 0.
		/// </summary>
		public float GetWidth1() 
		{
			// Here newWidth 10, oldWidth1 100 and oldWidth2 50 give a shift of -90. Width1 becomes
			// 10, while width2 would be -40 and is returned as 0.
			if(_oldWidth1 + _shift < 0) return 0.0f;
			return _oldWidth1 + _shift;
		}
		/// <summary>
		/// With the clamp, the gap between the two widths is not always kept. For example, newWidth
		/// 60, oldWidth1 100 and oldWidth2 30 give a shift of -40, so width2 would be -10 and 0 is
		/// returned. The results are 60 and 0 rather than two widths still 70 apart.
		/// </summary>
		public float GetWidth2() 
		{ 
			// This is the same clamp as in GetWidth1. It matters more here, because a shrink sized
			// for the first column can be larger than this column.
			if(_oldWidth2 + _shift < 0) return 0.0f;
			return _oldWidth2 + _shift;
		}
	}
	//*******************************************************************
	[Serializable()]
	public sealed class TranGridColumnsWidths
	{
		#region ISessionHelperColumns Members

		/// <summary>
		/// There are fourteen widths, each read and written by one property below. The properties
		/// do no checks, so zero, negative or very large widths are stored exactly as given.
		/// </summary>
		private float _txnCD;
		private float _ref;
		private float _desc;
		private float _irsDesc;
		private float _date;
		private float _amt;
		private float _smpamt;
		private float _start;
		private float _end;
		private float _bal;
		private float _smpbal;
		private float _add;
		private float _exd;
		private float _sol;

		/// <summary>
		/// These defaults repeat the ones in SetDefault, so a new value has to be changed in both
		/// places. Otherwise a reset and a fresh object would give different layouts.
		/// </summary>
		public TranGridColumnsWidths()
		{
			// Together these fourteen defaults add up to 1260.
			_txnCD = 50.0f;
			_ref = 50.0f;
			_desc = 240.0f;
			_irsDesc = 110.0f;
			_date = 80.0f;
			_amt = 100.0f;
			_smpamt = 140.0f;
			_start = 80.0f;
			_end = 80.0f;
			_bal = 100.0f;
			_smpbal = 140.0f;
			_add = 45.0f;
			_exd = 45.0f;
			_sol = 80.0f;
		}
		/// <summary>
		/// Every settings class returns its own type name here rather than its contents, so two
		/// instances of one class print the same.
		/// </summary>
		public override string ToString() 
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// This resets the existing object in place, so anyone holding a reference to it sees the
		/// defaults straight away. Every one of the fourteen fields is rewritten.
		/// </summary>
		public void SetDefault()
		{
			_txnCD = 50.0f;
			_ref = 50.0f;
			_desc = 240.0f;
			_irsDesc = 110.0f;
			_date = 80.0f;
			_amt = 100.0f;
			_smpamt = 140.0f;
			_start = 80.0f;
			_end = 80.0f;
			_bal = 100.0f;
			_smpbal = 140.0f;
			_add = 45.0f;
			_exd = 45.0f;
			_sol = 80.0f;
		}

		public float TxnCDWidth
		{ 
			get
			{ 
				return _txnCD;
			} 
			set
			{
				_txnCD = value; 
			} 
		}

		public float RefWidth
		{ 
			get
			{ 
				return _ref;
			} 
			set
			{
				_ref = value; 
			} 
		}

		public float DescWidth
		{ 
			get
			{ 
				return _desc;
			} 
			set
			{
				_desc = value; 
			} 
		}

		/// <summary>
		/// IRSDesc, SmpAmt and SmpBal lack the Width suffix that most of the other properties here
		/// have. Callers have to use the names exactly as declared.
		/// </summary>
		public float IRSDesc
		{ 
			get
			{ 
				return _irsDesc;
			} 
			set
			{
				_irsDesc = value; 
			} 
		}

		public float DateWidth
		{ 
			get
			{ 
				return _date;
			} 
			set
			{
				_date = value; 
			} 
		}

		public float AmtWidth
		{ 
			get
			{ 
				return _amt;
			} 
			set
			{
				_amt = value; 
			} 
		}

		public float SmpAmt
		{ 
			get
			{ 
				return _smpamt;
			} 
			set
			{
				_smpamt = value; 
			} 
		}

		public float StartWidth
		{ 
			get
			{ 
				return _start;
			} 
			set
			{
				_start = value; 
			} 
		}

		public float EndWidth
		{ 
			get
			{ 
				return _end;
			} 
			set
			{
				_end = value; 
			} 
		}

		public float BalWidth
		{ 
			get
			{ 
				return _bal;
			} 
			set
			{
				_bal = value; 
			} 
		}

		public float SmpBal
		{ 
			get
			{ 
				return _smpbal;
			} 
			set
			{
				_smpbal = value; 
			} 
		}

		public float AddWidth
		{ 
			get
			{ 
				return _add;
			} 
			set
			{
				_add = value; 
			} 
		}

		public float ExdWidth
		{ 
			get
			{ 
				return _exd;
			} 
			set
			{
				_exd = value; 
			} 
		}

		public float SolWidth
		{ 
			get
			{ 
				return _sol;
			} 
			set
			{
				_sol = value; 
			} 
		}

		#endregion
	}
	//*******************************************************************
	[Serializable()]
	public sealed class EasyGridColumnWidths
	{
		#region ISessionHelperColumns Members

		/// <summary>
		/// There are five widths. The constructor sets their defaults and SetDefault repeats them,
		/// so a changed default has to be edited in both places. The defaults total 703.
		/// </summary>
		private float _refno;
		private float _tcdesc;
		private float _adjdate;
		private float _tranamt;
		private float _commt;

		public EasyGridColumnWidths()
		{
			_refno = 50.0f;
			_tcdesc = 195.0f;
			_adjdate = 75.0f;
			_tranamt = 140.0f;
			_commt = 243.0f;
		}
		public override string ToString() 
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// This writes the same five values as the constructor, so a reset object and a new one
		/// give the same layout as long as the two lists agree.
		/// </summary>
		public void SetDefault()
		{
			_refno = 50.0f;
			_tcdesc = 195.0f;
			_adjdate = 75.0f;
			_tranamt = 140.0f;
			_commt = 243.0f;
		}

		public float Refno
		{ 
			get
			{ 
				return _refno;
			} 
			set
			{
				_refno = value; 
			} 
		}

		public float Tcdesc
		{ 
			get
			{ 
				return _tcdesc;
			} 
			set
			{
				_tcdesc = value; 
			} 
		}

		public float Adjdate
		{ 
			get
			{ 
				return _adjdate;
			} 
			set
			{
				_adjdate = value; 
			} 
		}

		public float Tranamt
		{ 
			get
			{ 
				return _tranamt;
			} 
			set
			{
				_tranamt = value; 
			} 
		}

		public float Commt
		{ 
			get
			{ 
				return _commt;
			} 
			set
			{
				_commt = value; 
			} 
		}
		#endregion
	}
	//*******************************************************************
	[Serializable()]
	public sealed class ModGridColumnWidths
	{
		#region ISessionHelperColumns Members

		/// <summary>
		/// This class sets its defaults with field initializers instead of a constructor.
		/// SetDefault repeats them and has to stay in step with them.
		/// </summary>
		private float _view = 40.0f;
		/// <summary>
		/// There are nine widths in all, counting _view above. Their initializers add up to
		/// 40+130+80+105+79+140+125+60+60 = 819.
		/// </summary>
		private float _jur = 130.0f;
		private float _tin = 80.0f;
		private float _typ = 105.0f;
		private float _prd = 79.0f;
		private float _desc = 140.0f;
		private float _stt = 125.0f;
		private float _gtt = 60.0f;
		private float _lcu = 60.0f;

		public override string ToString() 
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// This rewrites all nine fields with the same values as their initializers.
		/// </summary>
		public void SetDefault()
		{
			_view = 40.0f;
			_jur = 130.0f;
			_tin = 80.0f;
			_typ = 105.0f;
			_prd = 79.0f;
			_desc = 140.0f;
			_stt = 125.0f;
			_gtt = 60.0f;
			_lcu = 60.0f;
		}

		public float ViewWidth
		{ 
			get
			{ 
				return _view;
			} 
			set
			{
				_view = value; 
			} 
		}

		public float JurWidth
		{ 
			get
			{ 
				return _jur;
			} 
			set
			{
				_jur = value; 
			} 
		}

		public float TinWidth
		{ 
			get
			{ 
				return _tin;
			} 
			set
			{
				_tin = value; 
			} 
		}

		public float TypeWidth
		{ 
			get
			{ 
				return _typ;
			} 
			set
			{
				_typ = value; 
			} 
		}

		public float PrdWidth
		{ 
			get
			{ 
				return _prd;
			} 
			set
			{
				_prd = value; 
			} 
		}

		/// <summary>
		/// This DescWidth belongs to this class alone. It is a separate value from the DescWidth
		/// properties of the other grid classes, which have their own defaults.
		/// </summary>
		public float DescWidth
		{ 
			get
			{ 
				return _desc;
			} 
			set
			{
				_desc = value; 
			} 
		}

		public float SttWidth
		{ 
			get
			{ 
				return _stt;
			} 
			set
			{
				_stt = value; 
			} 
		}
		public float GttWidth
		{ 
			get
			{ 
				return _gtt;
			} 
			set
			{
				_gtt = value; 
			} 
		}
		public float LcuWidth
		{ 
			get
			{ 
				return _lcu;
			} 
			set
			{
				_lcu = value; 
			} 
		}
		#endregion
	}
	//*******************************************************************
	[Serializable()]
	public sealed class MultiGridColumnWidths
	{
		#region ISessionHelperColumns Members

		/// <summary>
		/// There are seven widths, set by field initializers and repeated in SetDefault. Together
		/// they total 951.
		/// </summary>
		private float _tin = 100.0f;
		private float _typ = 105.0f;
		private float _prd = 83.0f;
		private float _des = 260.0f;
		private float _desIE = 128.0f;
		private float _stt = 125.0f;
		private float _gtt = 150.0f;

		public override string ToString() 
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// This resets all seven fields to their initializer values.
		/// </summary>
		public void SetDefault()
		{
			_tin = 100.0f;
			_typ = 105.0f;
			_prd = 83.0f;
			_des = 260.0f;
			_desIE = 128.0f;
			_stt = 125.0f;
			_gtt = 150.0f;
		}

		public float TinWidth
		{ 
			get
			{ 
				return _tin;
			} 
			set
			{
				_tin = value; 
			} 
		}

		public float TypeWidth
		{ 
			get
			{ 
				return _typ;
			} 
			set
			{
				_typ = value; 
			} 
		}

		public float PrdWidth
		{ 
			get
			{ 
				return _prd;
			} 
			set
			{
				_prd = value; 
			} 
		}

		public float DescWidth
		{ 
			get
			{ 
				return _des;
			} 
			set
			{
				_des = value; 
			} 
		}

		/// <summary>
		/// This value is stored apart from DescWidth and has its own default of 128, so setting one
		/// leaves the other unchanged.
		/// </summary>
		public float DescIEWidth
		{ 
			get
			{ 
				return _desIE;
			} 
			set
			{
				_desIE = value; 
			} 
		}

		public float SttWidth
		{ 
			get
			{ 
				return _stt;
			} 
			set
			{
				_stt = value; 
			} 
		}
		public float GttWidth
		{ 
			get
			{ 
				return _gtt;
			} 
			set
			{
				_gtt = value; 
			} 
		}
		#endregion
	}
	//*******************************************************************
	[Serializable()]
	public sealed class CalcGridColumnWidths
	{
		#region ISessionHelperColumns Members

		/// <summary>
		/// There are ten widths in this class. TypeWidth starts at 138 here, not 105 as in the
		/// other grid classes. The four columns from DefInt to NetDueR each start at 125, and the
		/// defaults total 1356.
		/// </summary>
		private float _tin = 100.0f;
		private float _typ = 138.0f;
		private float _prd = 83.0f;
		private float _des = 260.0f;
		private float _stt = 125.0f;
		private float _gtt = 150.0f;
		private float _DefInt = 125.0f;
		private float _OvrInt = 125.0f;
		private float _Pric = 125.0f;
		private float _NetDueR = 125.0f;

		public override string ToString() 
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// This rewrites all ten fields, so any widths the user changed are lost.
		/// </summary>
		public void SetDefault()
		{
			_tin = 100.0f;
			_typ = 138.0f;
			_prd = 83.0f;
			_des = 260.0f;
			_stt = 125.0f;
			_gtt = 150.0f;
			_DefInt = 125.0f;
			_OvrInt = 125.0f;
			_Pric = 125.0f;
			_NetDueR = 125.0f;
		}

		public float TinWidth
		{ 
			get
			{ 
				return _tin;
			} 
			set
			{
				_tin = value; 
			} 
		}

		public float TypeWidth
		{ 
			get
			{ 
				return _typ;
			} 
			set
			{
				_typ = value; 
			} 
		}

		public float PrdWidth
		{ 
			get
			{ 
				return _prd;
			} 
			set
			{
				_prd = value; 
			} 
		}

		public float DescWidth
		{ 
			get
			{ 
				return _des;
			} 
			set
			{
				_des = value; 
			} 
		}

		public float SttWidth
		{ 
			get
			{ 
				return _stt;
			} 
			set
			{
				_stt = value; 
			} 
		}
		public float GttWidth
		{ 
			get
			{ 
				return _gtt;
			} 
			set
			{
				_gtt = value; 
			} 
		}
		/// <summary>
		/// DefInt, OvrInt, Pric and NetDueR have no Width suffix in their names, unlike the first
		/// six properties.
		/// </summary>
		public float DefInt
		{ 
			get
			{ 
				return _DefInt;
			} 
			set
			{
				_DefInt = value; 
			} 
		}
		public float OvrInt
		{ 
			get
			{ 
				return _OvrInt;
			} 
			set
			{
				_OvrInt = value; 
			} 
		}
		public float Pric
		{ 
			get
			{ 
				return _Pric;
			} 
			set
			{
				_Pric = value; 
			} 
		}
		public float NetDueR
		{ 
			get
			{ 
				return _NetDueR;
			} 
			set
			{
				_NetDueR = value; 
			} 
		}
		#endregion
	}
	//*******************************************************************
	[Serializable()]
	public sealed class CompareFilesMatch
	{
		#region ISessionHelperColumns Members

		/// <summary>
		/// There are seven widths, which total 903. CompareFilesOne and CompareFilesTwo declare the
		/// same fields, defaults and property names, but each is its own sealed type. A value set
		/// on one instance never shows up in the others, and none of them can be cast to another.
		/// </summary>
		private float _jur = 80.0f;
		private float _tin = 100.0f;
		private float _typ = 105.0f;
		private float _prd = 83.0f;
		private float _des = 260.0f;
		private float _stt = 125.0f;
		private float _gtt = 150.0f;

		public override string ToString() 
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// This restores all seven widths, including Jur, to their initializer values.
		/// </summary>
		public void SetDefault()
		{
			_jur = 80.0f;
			_tin = 100.0f;
			_typ = 105.0f;
			_prd = 83.0f;
			_des = 260.0f;
			_stt = 125.0f;
			_gtt = 150.0f;
		}

		public float Jur
		{ 
			get
			{ 
				return _jur;
			} 
			set
			{
				_jur = value; 
			} 
		}

		public float TinWidth
		{ 
			get
			{ 
				return _tin;
			} 
			set
			{
				_tin = value; 
			} 
		}

		public float TypeWidth
		{ 
			get
			{ 
				return _typ;
			} 
			set
			{
				_typ = value; 
			} 
		}

		public float PrdWidth
		{ 
			get
			{ 
				return _prd;
			} 
			set
			{
				_prd = value; 
			} 
		}

		public float DescWidth
		{ 
			get
			{ 
				return _des;
			} 
			set
			{
				_des = value; 
			} 
		}

		public float SttWidth
		{ 
			get
			{ 
				return _stt;
			} 
			set
			{
				_stt = value; 
			} 
		}
		public float GttWidth
		{ 
			get
			{ 
				return _gtt;
			} 
			set
			{
				_gtt = value; 
			} 
		}
		#endregion
	}
	//*******************************************************************
	[Serializable()]
	public sealed class CompareFilesOne
	{
		#region ISessionHelperColumns Members

		/// <summary>
		/// The layout and defaults here are the same as in CompareFilesMatch. A default changed in
		/// one of the three classes does not carry over to the others.
		/// </summary>
		private float _jur = 80.0f;
		private float _tin = 100.0f;
		private float _typ = 105.0f;
		private float _prd = 83.0f;
		private float _des = 260.0f;
		private float _stt = 125.0f;
		private float _gtt = 150.0f;

		public override string ToString() 
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// This has to stay in step with the initializers above for a reset to match a new
		/// instance.
		/// </summary>
		public void SetDefault()
		{
			_jur = 80.0f;
			_tin = 100.0f;
			_typ = 105.0f;
			_prd = 83.0f;
			_des = 260.0f;
			_stt = 125.0f;
			_gtt = 150.0f;
		}

		public float Jur
		{ 
			get
			{ 
				return _jur;
			} 
			set
			{
				_jur = value; 
			} 
		}

		public float TinWidth
		{ 
			get
			{ 
				return _tin;
			} 
			set
			{
				_tin = value; 
			} 
		}

		public float TypeWidth
		{ 
			get
			{ 
				return _typ;
			} 
			set
			{
				_typ = value; 
			} 
		}

		public float PrdWidth
		{ 
			get
			{ 
				return _prd;
			} 
			set
			{
				_prd = value; 
			} 
		}

		public float DescWidth
		{ 
			get
			{ 
				return _des;
			} 
			set
			{
				_des = value; 
			} 
		}

		public float SttWidth
		{ 
			get
			{ 
				return _stt;
			} 
			set
			{
				_stt = value; 
			} 
		}
		public float GttWidth
		{ 
			get
			{ 
				return _gtt;
			} 
			set
			{
				_gtt = value; 
			} 
		}
		#endregion
	}
	//*******************************************************************
	[Serializable()]
	public sealed class CompareFilesTwo
	{
		#region ISessionHelperColumns Members

		/// <summary>
		/// This is the third copy of the same seven-column layout, with defaults totalling 903.
		/// </summary>
		private float _jur = 80.0f;
		private float _tin = 100.0f;
		private float _typ = 105.0f;
		private float _prd = 83.0f;
		private float _des = 260.0f;
		private float _stt = 125.0f;
		private float _gtt = 150.0f;

		public override string ToString() 
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// This resets all seven fields and touches nothing outside this instance.
		/// </summary>
		public void SetDefault()
		{
			_jur = 80.0f;
			_tin = 100.0f;
			_typ = 105.0f;
			_prd = 83.0f;
			_des = 260.0f;
			_stt = 125.0f;
			_gtt = 150.0f;
		}

		public float Jur
		{ 
			get
			{ 
				return _jur;
			} 
			set
			{
				_jur = value; 
			} 
		}

		public float TinWidth
		{ 
			get
			{ 
				return _tin;
			} 
			set
			{
				_tin = value; 
			} 
		}

		public float TypeWidth
		{ 
			get
			{ 
				return _typ;
			} 
			set
			{
				_typ = value; 
			} 
		}

		public float PrdWidth
		{ 
			get
			{ 
				return _prd;
			} 
			set
			{
				_prd = value; 
			} 
		}

		public float DescWidth
		{ 
			get
			{ 
				return _des;
			} 
			set
			{
				_des = value; 
			} 
		}

		public float SttWidth
		{ 
			get
			{ 
				return _stt;
			} 
			set
			{
				_stt = value; 
			} 
		}
		public float GttWidth
		{ 
			get
			{ 
				return _gtt;
			} 
			set
			{
				_gtt = value; 
			} 
		}
		#endregion
	}
	//*******************************************************************
	//*******************************************************************
	[Serializable()]
	public sealed class CompSplitterPos
	{
		/// <summary>
		/// The splitter positions are in pixels as ints, unlike the float column widths elsewhere.
		/// Both positions start at the same value.
		/// </summary>
		private int _splitTop = 411;
		private int _splitBot = 411;

		public override string ToString() 
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// Both positions go back to 411 together, even if only one of them was moved.
		/// </summary>
		public void SetDefault()
		{
			_splitTop = 411;
			_splitBot = 411;
		}

		/// <summary>
		/// The setter does no range check, so a negative value, or one larger than the space it
		/// splits, is stored as given.
		/// </summary>
		public int SplitTop
		{ 
			get
			{ 
				return _splitTop;
			} 
			set
			{
				_splitTop = value; 
			} 
		}

		public int SplitBot
		{ 
			get
			{ 
				return _splitBot;
			} 
			set
			{
				_splitBot = value; 
			} 
		}
	}
	//*******************************************************************
	[Serializable()]
	public sealed class ModResTop
	{
		#region ISessionHelperColumns Members

		/// <summary>
		/// There are fourteen widths. The fields ending in 1 and 2 repeat each other with the same
		/// defaults, AlAg sits between the two sets, and the second set has no Grp field. The
		/// defaults total 820.
		/// </summary>
		private float _Grp1 = 50.0f;
		private float _IDN1 = 100.0f;
		private float _TaxTy1 = 50.0f;
		private float _StPrd1 = 50.0f;
		private float _EdPrd1 = 50.0f;
		private float _OvUn1 = 50.0f;
		private float _MdNm1 = 40.0f;
		private float _AlAg = 90.0f;
		private float _IDN2 = 100.0f;
		private float _TaxTy2 = 50.0f;
		private float _StPrd2 = 50.0f;
		private float _EdPrd2 = 50.0f;
		private float _OvUn2 = 50.0f;
		private float _MdNm2 = 40.0f;

		public override string ToString() 
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// This rewrites all fourteen fields with the initializer values.
		/// </summary>
		public void SetDefault()
		{
			_Grp1 = 50.0f;
			_IDN1 = 100.0f;
			_TaxTy1 = 50.0f;
			_StPrd1 = 50.0f;
			_EdPrd1 = 50.0f;
			_OvUn1 = 50.0f;
			_MdNm1 = 40.0f;
			_AlAg = 90.0f;
			_IDN2 = 100.0f;
			_TaxTy2 = 50.0f;
			_StPrd2 = 50.0f;
			_EdPrd2 = 50.0f;
			_OvUn2 = 50.0f;
			_MdNm2 = 40.0f;
		}

		public float Grp1
		{ 
			get
			{ 
				return _Grp1;
			} 
			set
			{
				_Grp1 = value; 
			} 
		}

		public float IDN1
		{ 
			get
			{ 
				return _IDN1;
			} 
			set
			{
				_IDN1 = value; 
			} 
		}

		public float TaxTy1
		{ 
			get
			{ 
				return _TaxTy1;
			} 
			set
			{
				_TaxTy1 = value; 
			} 
		}

		public float StPrd1
		{ 
			get
			{ 
				return _StPrd1;
			} 
			set
			{
				_StPrd1 = value; 
			} 
		}

		public float EdPrd1
		{ 
			get
			{ 
				return _EdPrd1;
			} 
			set
			{
				_EdPrd1 = value; 
			} 
		}

		public float OvUn1
		{ 
			get
			{ 
				return _OvUn1;
			} 
			set
			{
				_OvUn1 = value; 
			} 
		}
		public float MdNm1
		{ 
			get
			{ 
				return _MdNm1;
			} 
			set
			{
				_MdNm1 = value; 
			} 
		}
		public float AlAg
		{ 
			get
			{ 
				return _AlAg;
			} 
			set
			{
				_AlAg = value; 
			} 
		}
		public float IDN2
		{ 
			get
			{ 
				return _IDN2;
			} 
			set
			{
				_IDN2 = value; 
			} 
		}

		public float TaxTy2
		{ 
			get
			{ 
				return _TaxTy2;
			} 
			set
			{
				_TaxTy2 = value; 
			} 
		}
		public float StPrd2
		{ 
			get
			{ 
				return _StPrd2;
			} 
			set
			{
				_StPrd2 = value; 
			} 
		}
		public float EdPrd2
		{ 
			get
			{ 
				return _EdPrd2;
			} 
			set
			{
				_EdPrd2 = value; 
			} 
		}
		public float OvUn2
		{ 
			get
			{ 
				return _OvUn2;
			} 
			set
			{
				_OvUn2 = value; 
			} 
		}
		public float MdNm2
		{ 
			get
			{ 
				return _MdNm2;
			} 
			set
			{
				_MdNm2 = value; 
			} 
		}
		#endregion
	}
	//*******************************************************************
	[Serializable()]
	public sealed class ModResBot
	{
		#region ISessionHelperColumns Members

		/// <summary>
		/// There are twelve widths. The six fields ending in 1 come first, then Arrows, then five
		/// fields ending in 2 with no second GrpNo. The defaults also total 820.
		/// </summary>
		private float _GrpNo1 = 50.0f;
		private float _ModNo1 = 40.0f;
		private float _IDNo1 = 110.0f;
		private float _TaxTyp1 = 60.0f;
		private float _Period1 = 60.0f;
		private float _OvrUnr1 = 60.0f;
		private float _Arrows = 110.0f;
		private float _ModNo2 = 40.0f;
		private float _IDNo2 = 110.0f;
		private float _TaxTyp2 = 60.0f;
		private float _Period2 = 60.0f;
		private float _OvrUnr2 = 60.0f;

		public override string ToString() 
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// This resets all twelve fields to their initializer values.
		/// </summary>
		public void SetDefault()
		{
			_GrpNo1 = 50.0f;
			_ModNo1 = 40.0f;
			_IDNo1 = 110.0f;
			_TaxTyp1 = 60.0f;
			_Period1 = 60.0f;
			_OvrUnr1 = 60.0f;
			_Arrows = 110.0f;
			_ModNo2 = 40.0f;
			_IDNo2 = 110.0f;
			_TaxTyp2 = 60.0f;
			_Period2 = 60.0f;
			_OvrUnr2 = 60.0f;
		}

		public float GrpNo1
		{ 
			get
			{ 
				return _GrpNo1;
			} 
			set
			{
				_GrpNo1 = value; 
			} 
		}

		public float ModNo1
		{ 
			get
			{ 
				return _ModNo1;
			} 
			set
			{
				_ModNo1 = value; 
			} 
		}

		public float IDNo1
		{ 
			get
			{ 
				return _IDNo1;
			} 
			set
			{
				_IDNo1 = value; 
			} 
		}

		public float TaxTyp1
		{ 
			get
			{ 
				return _TaxTyp1;
			} 
			set
			{
				_TaxTyp1 = value; 
			} 
		}

		public float Period1
		{ 
			get
			{ 
				return _Period1;
			} 
			set
			{
				_Period1 = value; 
			} 
		}

		public float OvrUnr1
		{ 
			get
			{ 
				return _OvrUnr1;
			} 
			set
			{
				_OvrUnr1 = value; 
			} 
		}
		public float Arrows
		{ 
			get
			{ 
				return _Arrows;
			} 
			set
			{
				_Arrows = value; 
			} 
		}
		public float ModNo2
		{ 
			get
			{ 
				return _ModNo2;
			} 
			set
			{
				_ModNo2 = value; 
			} 
		}
		public float IDNo2
		{ 
			get
			{ 
				return _IDNo2;
			} 
			set
			{
				_IDNo2 = value; 
			} 
		}

		public float TaxTyp2
		{ 
			get
			{ 
				return _TaxTyp2;
			} 
			set
			{
				_TaxTyp2 = value; 
			} 
		}
		public float Period2
		{ 
			get
			{ 
				return _Period2;
			} 
			set
			{
				_Period2 = value; 
			} 
		}
		public float OvrUnr2
		{ 
			get
			{ 
				return _OvrUnr2;
			} 
			set
			{
				_OvrUnr2 = value; 
			} 
		}
		#endregion
	}
	//*******************************************************************
	//*******************************************************************
	[Serializable()]
	public sealed class QCGridsTop
	{
		#region ISessionHelperColumns Members

		/// <summary>
		/// There are seven widths, whose defaults total 820. The properties below use the short
		/// names as declared.
		/// </summary>
		private float _ref = 60.0f;
		private float _tc = 60.0f;
		private float _td = 300.0f;
		private float _tdt = 90.0f;
		private float _ta = 130.0f;
		private float _ad = 90.0f;
		private float _sd = 90.0f;

		public override string ToString() 
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// This rewrites all seven widths with the initializer values.
		/// </summary>
		public void SetDefault()
		{
			_ref = 60.0f;
			_tc = 60.0f;
			_td = 300.0f;
			_tdt = 90.0f;
			_ta = 130.0f;
			_ad = 90.0f;
			_sd = 90.0f;
		}

		public float Ref
		{ 
			get
			{ 
				return _ref;
			} 
			set
			{
				_ref = value; 
			} 
		}

		public float TC
		{ 
			get
			{ 
				return _tc;
			} 
			set
			{
				_tc = value; 
			} 
		}

		public float TD
		{ 
			get
			{ 
				return _td;
			} 
			set
			{
				_td = value; 
			} 
		}

		public float TDT
		{ 
			get
			{ 
				return _tdt;
			} 
			set
			{
				_tdt = value; 
			} 
		}
		public float TA
		{ 
			get
			{ 
				return _ta;
			} 
			set
			{
				_ta = value; 
			} 
		}
		public float AD
		{ 
			get
			{ 
				return _ad;
			} 
			set
			{
				_ad = value; 
			} 
		}
		public float SD
		{ 
			get
			{ 
				return _sd;
			} 
			set
			{
				_sd = value; 
			} 
		}
		#endregion
	}
	//*******************************************************************
	[Serializable()]
	public sealed class QCGridsBot
	{
		#region ISessionHelperColumns Members

		/// <summary>
		/// There are nine widths, whose defaults total 815. The first seven start with s and
		/// parallel the seven columns of QCGridsTop, but several defaults are smaller; for example,
		/// Std is 210 where TD is 300.
		/// </summary>
		private float _sref = 60.0f;
		private float _stc = 60.0f;
		private float _std = 210.0f;
		private float _stdt = 80.0f;
		private float _sta = 130.0f;
		private float _sad = 80.0f;
		private float _ssd = 90.0f;
		private float _inc = 55.0f;
		private float _or = 50.0f;

		public override string ToString() 
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// This resets all nine fields to their initializer values.
		/// </summary>
		public void SetDefault()
		{
			_sref = 60.0f;
			_stc = 60.0f;
			_std = 210.0f;
			_stdt = 80.0f;
			_sta = 130.0f;
			_sad = 80.0f;
			_ssd = 90.0f;
			_inc = 55.0f;
			_or = 50.0f;
		}

		public float Sref
		{ 
			get
			{ 
				return _sref;
			} 
			set
			{
				_sref = value; 
			} 
		}

		public float Stc
		{ 
			get
			{ 
				return _stc;
			} 
			set
			{
				_stc = value; 
			} 
		}

		public float Std
		{ 
			get
			{ 
				return _std;
			} 
			set
			{
				_std = value; 
			} 
		}

		public float Stdt
		{ 
			get
			{ 
				return _stdt;
			} 
			set
			{
				_stdt = value; 
			} 
		}
		public float Sta
		{ 
			get
			{ 
				return _sta;
			} 
			set
			{
				_sta = value; 
			} 
		}
		public float Sad
		{ 
			get
			{ 
				return _sad;
			} 
			set
			{
				_sad = value; 
			} 
		}
		public float Ssd
		{ 
			get
			{ 
				return _ssd;
			} 
			set
			{
				_ssd = value; 
			} 
		}
		public float Inc
		{ 
			get
			{ 
				return _inc;
			} 
			set
			{
				_inc = value; 
			} 
		}
		public float Or
		{ 
			get
			{ 
				return _or;
			} 
			set
			{
				_or = value; 
			} 
		}
		#endregion
	}
	//*******************************************************************
	[Serializable()]
	public sealed class EstPayGrids
	{
		#region ISessionHelperColumns Members

		/// <summary>
		/// Panel sizes here are int pixels. The numbers in the field names do not always match
		/// their defaults, so read the initializer and not the name.
		/// </summary>
		private int _pnlTopHeight211 = 214;
		private int _pnlTopHeight235 = 233;
		private int _EstPayProWidth = 295;
		private int _pnlsp1Height148 = 150;
		private int _pnlsplHeight49 = 56;
		private int _pnlsplHeight49Corp = 41;
		private int _pnlsp1Height65 = 72;
		private int _pnlsp1Height65Corp = 73;
		private int _pnlsp1Height161 = 154;

		public override string ToString() 
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// This writes only the six PnlSp1 fields. PnlTopHeight211, PnlTopHeight235 and
		/// EstPayProWidth keep whatever values they hold, so calling it does not bring those three
		/// back to their initializers.
		/// </summary>
		public void SetDefault()
		{
			_pnlsp1Height148 = 150;
			_pnlsplHeight49 = 56;
			_pnlsplHeight49Corp = 41;
			_pnlsp1Height65 = 72;
			_pnlsp1Height65Corp = 73;
			_pnlsp1Height161 = 154;
		}

		public int PnlTopHeight211
		{ 
			get
			{ 
				return _pnlTopHeight211;
			} 
			set
			{
				_pnlTopHeight211 = value; 
			} 
		}

		public int PnlTopHeight235
		{ 
			get
			{ 
				return _pnlTopHeight235;
			} 
			set
			{
				_pnlTopHeight235 = value; 
			} 
		}

		public int EstPayProWidth
		{ 
			get
			{ 
				return _EstPayProWidth;
			} 
			set
			{
				_EstPayProWidth = value; 
			} 
		}

		public int PnlSp1Height148
		{ 
			get
			{ 
				return _pnlsp1Height148;
			} 
			set
			{
				_pnlsp1Height148 = value; 
			} 
		}
		/// <summary>
		/// The property is spelled Sp1 but its field is spelled spl. The same holds for
		/// PnlSp1Height49Corp below.
		/// </summary>
		public int PnlSp1Height49
		{ 
			get
			{ 
				return _pnlsplHeight49;
			} 
			set
			{
				_pnlsplHeight49 = value; 
			} 
		}
		/// <summary>
		/// The properties are not declared in the same order as their fields. Each one is tied to
		/// its backing field by name only.
		/// </summary>
		public int PnlSp1Height65Corp
		{ 
			get
			{ 
				return _pnlsp1Height65Corp;
			} 
			set
			{
				_pnlsp1Height65Corp = value; 
			} 
		}
		public int PnlSp1Height49Corp
		{ 
			get
			{ 
				return _pnlsplHeight49Corp;
			} 
			set
			{
				_pnlsplHeight49Corp = value; 
			} 
		}
		public int PnlSp1Height65
		{ 
			get
			{ 
				return _pnlsp1Height65;
			} 
			set
			{
				_pnlsp1Height65 = value; 
			} 
		}
		public int PnlSp1Height161
		{ 
			get
			{ 
				return _pnlsp1Height161;
			} 
			set
			{
				_pnlsp1Height161 = value; 
			} 
		}
		#endregion
	}
	//*******************************************************************
	[Serializable()]
	public sealed class SearchRsltWidths
	{
		#region ISessionHelperColumns Members

		/// <summary>
		/// These literals are ints widened to float in the declaration. SetDefault writes the same
		/// values with an f suffix.
		/// </summary>
		private float  c_idno = 70,
			c_TaxType = 85,
			c_Period = 60,
			c_RefNo = 40,
			c_trancodedesc = 155,
			c_txnAmt = 125,
			c_txtdt  =  65,
			c_adjdt = 75,
			c_suspdt = 65;

		public override string ToString() 
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// This resets all nine widths. Together they total 740.
		/// </summary>
		public void SetDefault()
		{
			c_idno = 70f;
			c_TaxType = 85f;
			c_Period = 60f;
			c_RefNo = 40f;
			c_trancodedesc = 155f;
			c_txnAmt = 125f;
			c_txtdt = 65f;
			c_adjdt = 75f;
			c_suspdt = 65f;
		}

		/// <summary>
		/// Most of these properties are named like their fields without the c_ prefix, and several
		/// are lowercase. Callers have to use the exact names.
		/// </summary>
		public float idno
		{ 
			get
			{ 
				return c_idno;
			} 
			set
			{
				c_idno = value; 
			} 
		}

		public float TaxType
		{ 
			get
			{ 
				return c_TaxType;
			} 
			set
			{
				c_TaxType = value; 
			} 
		}

		public float Period
		{ 
			get
			{ 
				return c_Period;
			} 
			set
			{
				c_Period = value; 
			} 
		}

		public float RefNo
		{ 
			get
			{ 
				return c_RefNo;
			} 
			set
			{
				c_RefNo = value; 
			} 
		}
		public float trancodedesc
		{ 
			get
			{ 
				return c_trancodedesc;
			} 
			set
			{
				c_trancodedesc = value; 
			} 
		}
		public float txnAmt
		{ 
			get
			{ 
				return c_txnAmt;
			} 
			set
			{
				c_txnAmt = value; 
			} 
		}
		public float txtdt
		{ 
			get
			{ 
				return c_txtdt;
			} 
			set
			{
				c_txtdt = value; 
			} 
		}
		public float adjdt
		{ 
			get
			{ 
				return c_adjdt;
			} 
			set
			{
				c_adjdt = value; 
			} 
		}
		public float suspdt
		{ 
			get
			{ 
				return c_suspdt;
			} 
			set
			{
				c_suspdt = value; 
			} 
		}
		#endregion
	}
	//*******************************************************************
	[Serializable()]
	public sealed class ControlSizes
	{
		// a private class to contain the details of a control size
		[Serializable()]
		class ControlSize
		{
			/// <summary>
			/// This is a public field rather than a property, and it is written directly by
			/// SetContolSize.
			/// </summary>
			public Size controlSize;
			/// <summary>
			/// The name is fixed once, from the string passed to the constructor, and has no
			/// setter. It is the only key used for sorting and searching, so an entry can never be
			/// renamed.
			/// </summary>
			private string _name;
			public ControlSize(string name)
			{
				_name = name;
			}
			/// <summary>
			/// The comparer depends on this override. Without it, every entry would compare by its
			/// type name and lookups would not find a match.
			/// </summary>
			public override string  ToString()
			{
				return _name;
			}
		}

		/// <summary>
		/// This list is what gets serialized, along with the nested ControlSize objects in it. The
		/// private field names become part of the saved state.
		/// </summary>
		private ArrayList _controlData = new ArrayList();

		public override string ToString() 
		{
			return this.GetType().Name;
		}

		public void SetDefault()
		{
			// Clearing the list empties it, so every later lookup falls back to Size.Empty until
			// sizes are set again.
			_controlData.Clear();
		}
		//*****************************************************************************			
		public void SetContolSize(object name, Size size)
		{
			// binary search needs a sorted ArrayList, so we sort it first
			_controlData.Sort(new SimpleStringComparer());
		
			// look for matching path
			int dataFound = _controlData.BinarySearch(name, new SimpleStringComparer());
			// A negative result from BinarySearch means the name is absent. Its complement is the
			// insertion point, which is not used because the list is sorted again on the next
			// call.
			ControlSize csda = (dataFound >=0) ? 
				(ControlSize)_controlData[dataFound] : 
				null;

			// Updating the match in place keeps one entry per string key. For example, setting one
			// name to 100x50 and then to 120x60 leaves a single entry that holds 120x60.
			if (csda != null) 
			{
				csda.controlSize = size;
				return;
			}

			// if item not found in list, create a new one
			csda = new ControlSize(name.ToString());
			// The stored key is the name's string form. So a name passed as any object is found
			// later by any other object whose ToString gives the same text.
			csda.controlSize = size;
			// Add puts the entry at the end, which can leave the list out of order. The next Set
			// or Get call sorts the list before it searches, so the order is restored before it is
			// relied on.
			_controlData.Add(csda);
		}
		//*****************************************************************************			
		public Size GetControlSize(object name)
		{
			// binary search needs a sorted ArrayList, so we sort it first
			_controlData.Sort(new SimpleStringComparer());
		
			// look for matching path
			int dataFound = _controlData.BinarySearch(name, new SimpleStringComparer());
			// Every lookup first does a full sort, then a binary search. The sort leaves the list
			// in sorted order, so repeated reads do not change which entry matches.
			ControlSize csda = (dataFound >=0) ? 
				(ControlSize)_controlData[dataFound] : 
				null;
			if (csda != null)
			{
				return csda.controlSize;
			}
			// A size stored as 0 by 0 also comes back as Size.Empty. So from the return value a
			// caller cannot tell a name that was never set from one saved as empty.
			return Size.Empty;
		}
		//*****************************************************************************			
		// IComparer to compare two strings
		[Serializable()]
		private class SimpleStringComparer : IComparer
		{
			/// <summary>
			/// The comparer sees both list entries and the searched name, so it compares everything
			/// through ToString. String.CompareTo uses the current culture, so the order and the
			/// matches depend on that culture being the same for the sort and the search.
			/// </summary>
			int IComparer.Compare (Object x, Object y)
			{
				// BinarySearch passes a list entry as x and the searched name as y. A null name
				// throws here as soon as the list holds an entry. On an empty list no comparison
				// is made, so GetControlSize(null) returns Size.Empty, while SetContolSize(null,
				// size) fails at name.ToString().
				string strX = x.ToString();
				return strX.CompareTo (y.ToString());
			}
		}
		//*************************************************************************************
	}
	//*******************************************************************
	[Serializable()]
	public sealed class MenuState
	{
		// a class to contain the details of a menu item
		[Serializable()]
		public class MenuItemStatus
		{
			/// <summary>
			/// Both public fields are set together by SetMenuState. GetMenuState hands back the
			/// stored object itself, so a caller who changes these fields changes the saved state
			/// without calling SetMenuState.
			/// </summary>
			public bool expand;
			public Size controlSize;
			private string _name;
			public MenuItemStatus(string name)
			{
				_name = name;
			}
			public override string  ToString()
			{
				return _name;
			}
		}

		/// <summary>
		/// This list holds MenuItemStatus entries keyed by their string names. Each name has at
		/// most one entry, because SetMenuState updates a match rather than adding a second one.
		/// </summary>
		private ArrayList _controlData = new ArrayList();

		public override string ToString() 
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// Clearing the list drops every entry, and ControlCount drops to 0 with it.
		/// </summary>
		public void SetDefault()
		{
			// After this reset, GetMenuState returns null for every name until SetMenuState is
			// called again.
			_controlData.Clear();
		}
		//*****************************************************************************			
		public int ControlCount
		{
			// This counts distinct names stored so far. It drops to 0 after SetDefault.
			get { return _controlData.Count; } 
		}
		//*****************************************************************************			
		public void SetMenuState(object name, bool state, Size size)
		{
			// binary search needs a sorted ArrayList, so we sort it first
			_controlData.Sort(new SimpleStringComparer());
		
			// look for matching path
			int dataFound = _controlData.BinarySearch(name, new SimpleStringComparer());
			MenuItemStatus csda = (dataFound >=0) ? 
				(MenuItemStatus)_controlData[dataFound] : 
				null;

			// When a name matches, its expand flag and size are both replaced. A caller that wants
			// to change only one of them has to pass the current value of the other.
			if (csda != null) 
			{
				csda.expand = state; 
				csda.controlSize = size;
				return;
			}

			// if item not found in list, create a new one
			csda = new MenuItemStatus(name.ToString());
			// A new entry takes its name from name.ToString(). So on later calls, any object whose
			// string form is the same text finds this entry.
			csda.expand = state; 
			csda.controlSize = size;
			// The entry is added at the end without keeping the order. The next Set or Get call
			// sorts the list again before it searches.
			_controlData.Add(csda);
		}
		//*****************************************************************************			
		public MenuItemStatus GetMenuState(object name)
		{
			// binary search needs a sorted ArrayList, so we sort it first
			_controlData.Sort(new SimpleStringComparer());
		
			// look for matching path
			int dataFound = _controlData.BinarySearch(name, new SimpleStringComparer());
			// A match returns the live stored object, not a copy. Any change a caller makes to it
			// stays in this MenuState.
			MenuItemStatus csda = (dataFound >=0) ? 
				(MenuItemStatus)_controlData[dataFound] : 
				null;
			if (csda != null)
			{
				return csda;
			}
			// An unknown name gives null rather than a default entry, so callers have to check for
			// null before they read expand or controlSize.
			return null;
		}
		//*****************************************************************************			
		// IComparer to compare two strings
		[Serializable()]
		private class SimpleStringComparer : IComparer
		{
			/// <summary>
			/// This works the same way as the comparer in ControlSizes. The string forms must match
			/// exactly under the current culture's ordering for a lookup to hit.
			/// </summary>
			int IComparer.Compare (Object x, Object y)
			{
				// Sort and BinarySearch call this with the same culture-aware ordering. Two names
				// match only when their string forms compare as equal under the current culture.
				string strX = x.ToString();
				return strX.CompareTo(y.ToString());
			}
		}
		//*************************************************************************************
	}
	//*******************************************************************
}
