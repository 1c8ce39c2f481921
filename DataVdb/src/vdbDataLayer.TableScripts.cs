/*
 * Builds VistaDB SQL scripts that create several groups of encrypted tables, and gives two
 * shorthand overloads for saving DataSet changes. Each Create method only returns its script as a
 * string and runs nothing; the caller executes it against an open VistaDB database. The scripts
 * have only CREATE TABLE and ALTER TABLE statements with no existence checks, so running one on a
 * database that already holds those tables would hit existing names. Both SaveDataChanges
 * overloads here package their table argument into a one-element array and delegate to the
 * string-array overload, passing the file, DataSets and result straight through.
 */
using System.Data;
using VistaDB;
using VistaDB.DDA;
using VistaDB.Provider;
using System.Security.Cryptography;



namespace DataVdb
{
	public static partial class vdbDataLayer
	{
		/// <summary>
		/// Returns the script that defines the VistaDB specific independent module tables that can be added to an existing VistaDB database
		/// </summary>
		public static string CreatedsProcTables()
		{
			// Every statement ends with a semicolon so the string runs as one batch, and each
			// CREATE TABLE is followed by an ALTER TABLE that adds its primary key. Most keys end
			// in a counter column (AbstCounter, LiabCNT, TxnCounter and so on), so many rows can
			// share one ModNo and TxnNo. ModVal, TINVal and TranVal put sValue in the key, so a
			// duplicate value under the same codes is rejected. Every column is NOT NULL with a
			// default, so an insert may leave out any column. Inside these SQL literals each
			// embedded quote is doubled, so edits must keep that quoting balanced or the script
			// will not parse.
			return "\r\n\t\t\t\tCREATE TABLE [Abstract]\r\n\t\t\t\t(\r\n\t\t\t\t[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[TxnNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[AbstNo] VARCHAR (4) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[AbstAMT] FLOAT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[AbstCounter] INT NOT NULL ENCRYPTED DEFAULT '0'\r\n\t\t\t\t);\r\n\r\n\t\t\t\tALTER TABLE [Abstract]\r\n\t\t\t\tADD\r\n\t\t\t\tCONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[TxnNo] ,[AbstCounter]);\r\n\r\n\t\t\t\tCREATE TABLE [Liability]\r\n\t\t\t\t(\r\n\t\t\t\t[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[TxnNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[LiabCNT] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[LiabDT] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[LiabAMT] FLOAT NOT NULL ENCRYPTED DEFAULT '0'\r\n\t\t\t\t);\r\n\r\n\t\t\t\tALTER TABLE [Liability]\r\n\t\t\t\tADD\r\n\t\t\t\tCONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[TxnNo] ,[LiabCNT]);\r\n\r\n\t\t\t\tCREATE TABLE [MFStat]\r\n\t\t\t\t(\r\n\t\t\t\t[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[MFStatCD] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[MFStatCYC] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[MFStatDT] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[MFStatAMT] FLOAT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[MFStatIND] VARCHAR (2) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[MFSelCD] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[MFStatAOCD] VARCHAR (2) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[MFExtDT] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[MFStatCDCounter] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[MFOther] VARCHAR (32) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT ''''''\r\n\t\t\t\t);\r\n\r\n\t\t\t\tALTER TABLE [MFStat]\r\n\t\t\t\tADD\r\n\t\t\t\tCONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[MFStatCDCounter]);\r\n\r\n\t\t\t\tCREATE TABLE [ModNotice]\r\n\t\t\t\t(\r\n\t\t\t\t[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[NotType] VARCHAR (4) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[NotAOCD] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[NotCYC] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[NotSrceCD] VARCHAR (2) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[NotAMT] FLOAT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[NotSuppCD] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[SecTDASelCD] VARCHAR (4) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[DisChkReasCD] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[UnallowCD] VARCHAR (8) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[NonFilerCD] VARCHAR (2) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[NotCDCounter] INT NOT NULL ENCRYPTED DEFAULT '0'\r\n\t\t\t\t);\r\n\r\n\t\t\t\tALTER TABLE [ModNotice]\r\n\t\t\t\tADD\r\n\t\t\t\tCONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[NotCDCounter]);\r\n\r\n\t\t\t\tCREATE TABLE [ModStatus]\r\n\t\t\t\t(\r\n\t\t\t\t[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[StatCD] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[StatCYC] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[StatDT] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[StatAMT] FLOAT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[CycleDelay] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[NextNoticeNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[BalCycleDelay] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[DPSCD] VARCHAR (2) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[TMIACD] VARCHAR (2) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[StatCDCounter] INT NOT NULL ENCRYPTED DEFAULT '0'\r\n\t\t\t\t);\r\n\r\n\t\t\t\tALTER TABLE [ModStatus]\r\n\t\t\t\tADD\r\n\t\t\t\tCONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[StatCDCounter]);\r\n\r\n\t\t\t\tCREATE TABLE [ModVal]\r\n\t\t\t\t(\r\n\t\t\t\t[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[ValCD] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[sValue] VARCHAR (300) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT ''''''\r\n\t\t\t\t);\r\n\r\n\t\t\t\tALTER TABLE [ModVal]\r\n\t\t\t\tADD\r\n\t\t\t\tCONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[ValCD] ,[sValue]);\r\n\r\n\t\t\t\tCREATE TABLE [Ret11Abstract]\r\n\t\t\t\t(\r\n\t\t\t\t[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[TxnNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[IRSNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[NumLoc] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[IRSAMT] FLOAT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[TxnCounter] INT NOT NULL ENCRYPTED DEFAULT '0'\r\n\t\t\t\t);\r\n\r\n\t\t\t\tALTER TABLE [Ret11Abstract]\r\n\t\t\t\tADD\r\n\t\t\t\tCONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[TxnNo] ,[TxnCounter]);\r\n\r\n\t\t\t\tCREATE TABLE [StateRed]\r\n\t\t\t\t(\r\n\t\t\t\t[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[TxnNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[StateCD] VARCHAR (2) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[CredRedAMT] FLOAT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[PrimSecCD] VARCHAR (2) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[TxnCounter] INT NOT NULL ENCRYPTED DEFAULT '0'\r\n\t\t\t\t);\r\n\r\n\t\t\t\tALTER TABLE [StateRed]\r\n\t\t\t\tADD\r\n\t\t\t\tCONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[TxnNo] ,[TxnCounter]);\r\n\r\n\t\t\t\tCREATE TABLE [TINVal]\r\n\t\t\t\t(\r\n\t\t\t\t[IDNo] VARCHAR (32) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[ValCD] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[sValue] VARCHAR (300) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[Period] INT NOT NULL ENCRYPTED DEFAULT '0'\r\n\t\t\t\t);\r\n\r\n\t\t\t\tALTER TABLE [TINVal]\r\n\t\t\t\tADD\r\n\t\t\t\tCONSTRAINT [Primary Key] PRIMARY KEY ([IDNo] ,[ValCD] ,[sValue] ,[Period]);\r\n\r\n\t\t\t\tCREATE TABLE [TranVal]\r\n\t\t\t\t(\r\n\t\t\t\t[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[TxnNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[ValCD] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[sValue] VARCHAR (300) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[OrigVal] VARCHAR (300) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT ''''''\r\n\t\t\t\t);\r\n\r\n\t\t\t\tALTER TABLE [TranVal]\r\n\t\t\t\tADD\r\n\t\t\t\tCONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[TxnNo] ,[ValCD],[sValue]);\r\n\t\t\t";
		}// CreatedsProcTables


		/// <summary>
		/// Returns the script for a header table, QuickCalcsHdr, keyed on ModNo and QCNo, and a
		/// detail table, QuickCalcsDet, keyed on ModNo, QCNo and TxnNo. Detail rows line up with a
		/// header through the shared ModNo and QCNo columns, but the script declares no foreign
		/// key, so nothing in the database enforces that link.
		/// </summary>
		public static string CreatedsQuickCalcTables()
		{
			// Unlike the other scripts, several columns here default to values other than zero,
			// such as Include, RunMeth, GattOn, IssType and IssOpen at 1, HotMeth at 3, and the
			// date and amount columns set in the header. An insert that leaves these columns out
			// gets those values, not zero, so code that builds rows by hand and depends on the
			// defaults has to keep this script and its own expectations in step.
			return "\r\n\t\t\t\tCREATE TABLE [QuickCalcsDet]\r\n\t\t\t\t(\r\n\t\t\t\t[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[QCNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[TxnNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[ExclCD] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[AdjDT] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[SuspDT] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[Include] INT NOT NULL ENCRYPTED DEFAULT '1',\r\n\t\t\t\t[Override] INT NOT NULL ENCRYPTED DEFAULT '0'\r\n\t\t\t\t);\r\n\r\n\t\t\t\tALTER TABLE [QuickCalcsDet]\r\n\t\t\t\tADD\r\n\t\t\t\tCONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[QCNo] ,[TxnNo]);\r\n\r\n\t\t\t\tCREATE TABLE [QuickCalcsHdr]\r\n\t\t\t\t(\r\n\t\t\t\t[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[QCNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[RunSetDesc] VARCHAR (64) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[RunToDT] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[RunMeth] INT NOT NULL ENCRYPTED DEFAULT '1',\r\n\t\t\t\t[OverHG] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[GattOn] INT NOT NULL ENCRYPTED DEFAULT '1',\r\n\t\t\t\t[GattDT] INT NOT NULL ENCRYPTED DEFAULT '19950101',\r\n\t\t\t\t[GattAmount] FLOAT NOT NULL ENCRYPTED DEFAULT '10000',\r\n\t\t\t\t[GattMeth] INT NOT NULL ENCRYPTED DEFAULT '1',\r\n\t\t\t\t[HotOn] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[HotDT] INT NOT NULL ENCRYPTED DEFAULT '19910101',\r\n\t\t\t\t[HotAmount] FLOAT NOT NULL ENCRYPTED DEFAULT '100000',\r\n\t\t\t\t[HotMeth] INT NOT NULL ENCRYPTED DEFAULT '3',\r\n\t\t\t\t[ResetHot] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[Hot2DT] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[IssType] INT NOT NULL ENCRYPTED DEFAULT '1',\r\n\t\t\t\t[IssNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[IssOpen] INT NOT NULL ENCRYPTED DEFAULT '1'\r\n\t\t\t\t);\r\n\r\n\t\t\t\tALTER TABLE [QuickCalcsHdr]\r\n\t\t\t\tADD\r\n\t\t\t\tCONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[QCNo]);\r\n\t\t\t";
		}

		/// <summary>
		/// Returns the script for a review table plus four child tables, all keyed first on
		/// ReviewNo. Each child row belongs to one review only by value, since no foreign keys are
		/// declared.
		/// </summary>
		public static string CreatedsAcctAnalTables()
		{
			// Review and UserSelectionSettings are keyed on ReviewNo alone, so each holds at most
			// one row per review. ModuleTasks declares ModNo last among its columns, yet its key
			// orders the columns as ReviewNo, ModNo, TaskNo. StatCD defaults to 1 in both task
			// tables.
			return "\r\n\t\t\t\tCREATE TABLE [GeneralTasks]\r\n\t\t\t\t(\r\n\t\t\t\t[ReviewNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[TaskNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[StatCD] INT NOT NULL ENCRYPTED DEFAULT '1',\r\n\t\t\t\t[StatSource] INT NOT NULL ENCRYPTED DEFAULT '0'\r\n\t\t\t\t);\r\n\r\n\t\t\t\tALTER TABLE [GeneralTasks]\r\n\t\t\t\tADD\r\n\t\t\t\tCONSTRAINT [Primary Key] PRIMARY KEY ([ReviewNo] ,[TaskNo]);\r\n\r\n\t\t\t\tCREATE TABLE [ModuleTasks]\r\n\t\t\t\t(\r\n\t\t\t\t[ReviewNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[TaskNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[StatCD] INT NOT NULL ENCRYPTED DEFAULT '1',\r\n\t\t\t\t[StatSource] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0'\r\n\t\t\t\t);\r\n\r\n\t\t\t\tALTER TABLE [ModuleTasks]\r\n\t\t\t\tADD\r\n\t\t\t\tCONSTRAINT [Primary Key] PRIMARY KEY ([ReviewNo],[ModNo],[TaskNo]);\r\n\r\n\t\t\t\tCREATE TABLE [PeriodList]\r\n\t\t\t\t(\r\n\t\t\t\t[ReviewNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0'\r\n\t\t\t\t);\r\n\r\n\t\t\t\tALTER TABLE [PeriodList]\r\n\t\t\t\tADD\r\n\t\t\t\tCONSTRAINT [Primary Key] PRIMARY KEY ([ReviewNo] ,[ModNo]);\r\n\r\n\t\t\t\tCREATE TABLE [Review]\r\n\t\t\t\t(\r\n\t\t\t\t[ReviewNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[ReviewDesc] VARCHAR (64) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[Comment] VARCHAR (256) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[StartDT] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[EndDT] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[ReviewerName] VARCHAR (32) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[QAName] VARCHAR (32) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',\r\n\t\t\t\t[QADT] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[RunToDT] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[ViewMod] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t[PDFPath] VARCHAR (256) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT ''''''\r\n\t\t\t\t);\r\n\r\n\t\t\t\tALTER TABLE [Review]\r\n\t\t\t\tADD\r\n\t\t\t\tCONSTRAINT [Primary Key] PRIMARY KEY ([ReviewNo]);\r\n\r\n\t\t\t\tCREATE TABLE [UserSelectionSettings]\r\n\t\t\t\t(\r\n\t\t\t\t[ReviewNo] INT NOT NULL ENCRYPTED DEFAULT '0'\r\n\t\t\t\t);\r\n\r\n\t\t\t\tALTER TABLE [UserSelectionSettings]\r\n\t\t\t\tADD\r\n\t\t\t\tCONSTRAINT [Primary Key] PRIMARY KEY ([ReviewNo]);\r\n\t\t\t";
		}
		/// <summary>
		/// Returns the script for two interest tables that, unlike the other scripts, carry no
		/// DEFAULT clauses, have no leading tabs, and give each primary key its own constraint
		/// name.
		/// </summary>
		public static string CreateCustIntVISFTables()
		{
			// Every column is NOT NULL with no default, so each insert must supply a value for
			// every column or it is rejected. DecIntTbls is keyed on IntNo alone, while
			// InterestTbls is keyed on IntNo and BegDate, so one IntNo can have many dated rows in
			// InterestTbls. The two tables are linked only by that shared column name.
			return "CREATE TABLE [DecIntTbls]\r\n(\r\n[JurCD] INT NOT NULL ENCRYPTED,\r\n[IntNo] INT NOT NULL ENCRYPTED,\r\n[HdrUnd] VARCHAR (20) CODE PAGE 1252 NOT NULL ENCRYPTED,\r\n[HdrLCU] VARCHAR (20) CODE PAGE 1252 NOT NULL ENCRYPTED,\r\n[HdrOvr] VARCHAR (20) CODE PAGE 1252 NOT NULL ENCRYPTED,\r\n[HdrGATT] VARCHAR (20) CODE PAGE 1252 NOT NULL ENCRYPTED,\r\n[CalcOff] VARCHAR (1) CODE PAGE 1252 NOT NULL ENCRYPTED,\r\n[Diff1] FLOAT NOT NULL ENCRYPTED,\r\n[Diff2] FLOAT NOT NULL ENCRYPTED,\r\n[Diff3] FLOAT NOT NULL ENCRYPTED,\r\n[Diff4] FLOAT NOT NULL ENCRYPTED,\r\n[ByQtr] INT NOT NULL ENCRYPTED,\r\n[sDesc] VARCHAR (40) CODE PAGE 1252 NOT NULL ENCRYPTED,\r\n[Comm] VARCHAR (250) CODE PAGE 1252 NOT NULL ENCRYPTED,\r\n[SpecCDs] VARCHAR (25) CODE PAGE 1252 NOT NULL ENCRYPTED,\r\n[IntFileDate] INT NOT NULL ENCRYPTED,\r\n[IntFileTime] INT NOT NULL ENCRYPTED\r\n);\r\n\r\n\r\nALTER TABLE [DecIntTbls]\r\nADD\r\nCONSTRAINT [DecIntTblsPrimKey] PRIMARY KEY ([IntNo]);\r\n\r\n\r\n\r\n\r\n\r\nCREATE TABLE [InterestTbls]\r\n(\r\n[IntNo] INT NOT NULL ENCRYPTED,\r\n[BegDate] INT NOT NULL ENCRYPTED,\r\n[EndDate] INT NOT NULL ENCRYPTED,\r\n[Est] INT NOT NULL ENCRYPTED,\r\n[RUnder] FLOAT NOT NULL ENCRYPTED,\r\n[RLCU] FLOAT NOT NULL ENCRYPTED,\r\n[ROver] FLOAT NOT NULL ENCRYPTED,\r\n[RGATT] FLOAT NOT NULL ENCRYPTED,\r\n[CompCD] INT NOT NULL ENCRYPTED,\r\n[DaysCD] INT NOT NULL ENCRYPTED,\r\n[CompOP] INT NOT NULL ENCRYPTED\r\n);\r\n\r\n\r\nALTER TABLE [InterestTbls]\r\nADD\r\nCONSTRAINT [InterestTblsPrimKey] PRIMARY KEY ([IntNo] ,[BegDate]);";
		}
		
		/// <summary>
		/// Saves changes for one named table by wrapping its name in a one-element array and
		/// calling the string-array overload. The DataSets are passed by ref, so whatever that
		/// overload assigns to them reaches this method's caller.
		/// </summary>
		public static int SaveDataChanges(string sFile, ref DataSet dsMain, ref DataSet dsTblInfo, string sTable) 
		{
			// A new array is made on each call, so the callee cannot change any array the caller
			// holds.
			string[] sTables = new string[1];
			// Calling ToString on a string returns the same text, but a null sTable throws
			// NullReferenceException here before any save is tried. To pass no table name, use the
			// three-argument overload instead.
			sTables[0]=sTable.ToString(); 
			// The status integer from the array overload is returned unchanged.
			return SaveDataChanges(sFile, ref dsMain, ref dsTblInfo, sTables);
		}// SaveDataChanges
		/// <summary>
		/// Saves with no table name given. It still passes an array of length one rather than an
		/// empty array, so the callee sees one entry whose value is null.
		/// </summary>
		public static int SaveDataChanges(string sFile, ref DataSet dsMain, ref DataSet dsTblInfo) 
		{
			// The array must have one element so the null entry below can be stored; an empty
			// array would be a different input to the callee.
			string[] sTables = new string[1];
			// A new string array already holds null, so this line only makes the intent explicit.
			// How a null name is handled is up to the array overload.
			sTables[0]=null;
			// The status is held in a local and then returned unchanged, the same result the
			// single-table overload returns directly.
			int iSaveStat= SaveDataChanges(sFile, ref dsMain, ref dsTblInfo, sTables);
			return iSaveStat;
		}// SaveDataChanges	
	}



}
