using System;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using System.Collections.Generic;

internal class d {
	internal static System.Collections.Generic.Dictionary<string,int> dot,dpd,dpe,dpf,dqw,dqx,dts,dtt,dtu,dtw,duk,dvf,dvg,dwk;
}

namespace InterestNet {
	public enum ConverDataSet {
		General, Module, PenEstPayCorp, PenEstPayInd, PenFraud, PenFTD, PenFTFP, Proc, QuickCalc, AcctAnal, CustInt
	}
	public enum EstPayOtherTypes {
		fuel = 1, payment, creditElect, existing, withholding,cexoutsum,ExpectedEarlyTerm
	}
	/// <summary>
	/// Each penalty family starts its own numeric block (100001, 101001, 102001, 104001), and
	/// members after the first count up by one, so Ind is 101002 and FTD3 is 104003.
	/// </summary>
	public enum PenaltyType {
		FTPFTF1 = 100001, FTPFTF2, FTPFTF3,
		Corp = 101001, Ind,
		/// <summary>
		/// FraudAccuracyHigh is set explicitly to 103005 rather than following FraudAccuracyLow at
		/// 102002.
		/// </summary>
		FraudAccuracyLow=102001,FraudAccuracyHigh=103005,
		FTD1 = 104001, FTD2, FTD3
	}
	public enum PenTranType {
		fuelCred=1, payment, electCred, existingPen, withholding, fraudTaxAdj, fraudTotalTax, fraudIntComp,fraudExist, ftfpAssess, ftfpPay,ftfpExist, ftdCredit, payAftrLastInst
	}
	public enum RunColumn {
		Run1,Run2,
		// The second run button runs a tool's final (data changing) program.
		RunFinal = Run2
	}
	public enum eOtherDate {
		Date,
		Period
	}

	public interface IFloatControl {
		void Show();
		void Hide();
		string Text { get; set; }
		event EventHandler Docking;
	}

	/// <summary>
	/// Values are distinct bits (1, 2, 4), so parts can be combined with bitwise OR and tested with
	/// AND; a new part must take the next power of two, 8.
	/// </summary>
	public enum OptionParts {
		part1=1,
		part2=2,
		part3=4
	}
	public enum ReportRequester {
		QuickCalc, MainModule, AnalyzeReports, PenalyReports, EasyInterest, AccountAnalysis, FTDPenalty
	}
#if RANDOMNUMRNG_IN_013 // built once, in 008 LanteVio (InterestNet/RandomNumRng.cs), which 013 references
	/// <summary>
	/// Paired bounds for generated numbers: positive values fall in 1..99999999 and negative ones
	/// in -99999999..-1, so zero lies in neither range.
	/// </summary>
	public struct RandomNumRng {
		public const int positiveLow  = 1;
		public const int positiveUpp  = 99999999;

		public const int negativeLow  = -99999999;
		public const int negativeUpp  = -1;
	}
#endif
	public enum DayCounterErrors {
		InvalidDate, InvalidNumberOfDays, Success
	}
	public enum DaysType {
		Calendar, Business
	}
	public enum SysDefParams {
		ScreenAmt1 = 1000,
		ScreenAmt2 = 1010,
		ReportHdr1 = 1020,
		CompareMods = 1030,
		CompareTxns = 1040,
		SOLSelectOpt = 1050,
		ReportHdr2 = 1060,
		ReportHdr3 = 1070,
		PrepName = 1071,
		PrepNum = 1072,
		ModNettStat = 1080,
	}
	public enum DefParamTasks {
		ModScreen = 350,
		XRefRes = 230,
		CreatAnalRpt = 270,
		CompNettStat = 410,
		StatOfLimit = 340,
		RunCredElctPost = 90,
		EvaluateTax = 110
	}
	public struct SchedAReturnValues {
		public double amt_1; public double amt_2; public double amt_3; public double amt_4; public double amt_6;
		public bool loadFlag;
	}

	public enum ImportDestination {
		NewFile, CurrentFile
	}
	public enum FileDefSender {
		FileName, PDMIPath
	}
	public enum RunToErrors {
		ValidDate, BlankDate, OutOfRange
	}
	public enum CompFileCtrl 
	{
		One, Two
	}
 
	public enum ControlGroup {
		SingleModule, MultiModule
	}

	public enum PasswordMode {
		Change, Enter
	}
	/// <summary>
	/// Values are explicit and leave gaps (5, 8, 10), so members cannot be treated as a contiguous
	/// range or indexed by position.
	/// </summary>
	public enum CalcTypes {
		MainAnaly		= 1,
		SingleModAnal	= 2,
		QuickFactor		= 3,
		QuickCalc		= 4,
		NettingPotential= 6,
		FullBreakReport	= 7,
		ComparisonSystem= 9,
		DumpFiles		= 11,
		StatuteOfLimitations	= 12,
		CustomProfile	= 13,
		EasyInterest	= 14,
		FTDPenalty		= 15
	}
	
	public enum SysOptionsTypes {
		AddTrans = 1000,
		MaskTP = 1010,
		SOLTrk = 1020,
		FontSize = 1030,
		backups = 1040,
		useProxy = 1050,
	}

	public enum Videos {
		EasyInterest,
		SingleModule,
		MultiModule,
		EstimatedPay,
		FTFFTP,
		FTD,
		AccuracyRelated,
		DMIYouTubeChannel
	}

	public enum TranFilters {
		ShowAll=1, OriginalOnly, IncludedOnly, IncludedNInterest, TaxOnly 
	}
	/// <summary>
	/// ViewUnSel is 3, not 2, so loops or casts that assume consecutive values will miss it.
	/// </summary>
	public enum ViewMods {
		ViewAll=0, ViewSel=1, ViewUnSel=3
	}
	public enum MainMenuOptions {
		/// <summary>
		/// Members count up from 0 in order; inserting a new one shifts the value of every member
		/// after it.
		/// </summary>
		EasyInt=0, EstPay, FailPF, FailDPT, AccRelated, ImpMod, ImpF48, ImpB48, ImpIDRS, ImpNet, ImpRM, ExpMod, ExpF48, ExpCSV, ExpRM, IntRates, Search, CompFile, DayCounter, PWCurrent, TranProc, SolWin, Help, CheckForUpds, SysOpt, LocOpt, LicRenew,About
	}
	public enum MiscData {
		chkData1=0, chkData3=1, txtData3=3, cmbData2=4
	}
	public enum FeedType {
		XmlWeb=0, XmlLocal=1, HtmlWeb=2, HtmlLocal=3
	}
	public enum QCRunSetEditMode {
		Add, Edit, Copy
	}
	public delegate void CheckLcuDlgt(int modno);
	public delegate int FloatDockDlgt();
	public enum FileMaintMode {
	Add, Edit, Copy, EXTERNALNONDMI
	}
	/// <summary>
	/// Values 1, 3 and 4 are explicit; 0 and 2 belong to no member.
	/// </summary>
	public enum EasyLCUState {
		ShouldBeOn=1,
		ShouldBeOff=3,
		turnOff=4
	};

}
