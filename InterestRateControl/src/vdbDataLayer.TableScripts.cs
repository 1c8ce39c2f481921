/*
 * Holds the database setup scripts and save helpers for a static partial class. Four methods each
 * return one VistaDB SQL script as a string, made of CREATE TABLE statements, each followed by an
 * ALTER TABLE that adds the primary key; nothing here runs the scripts. The two SaveDataChanges
 * overloads only build a one-element table-name array and pass it, together with their ref
 * DataSets, to the array overload of SaveDataChanges.
 */
using System.Data;
using System.Windows.Forms;
using VistaDB;
using VistaDB.DDA;
using VistaDB.Diagnostic;
namespace InterestRateControl
{
    public static partial class vdbDataLayer
    {
        /// <summary>
        /// Returns ten table definitions separated by semicolons: Abstract, Liability, MFStat,
        /// ModNotice, ModStatus, ModVal, Ret11Abstract, StateRed, TINVal and TranVal. Every column
        /// is NOT NULL, ENCRYPTED and has a DEFAULT, so an insert that leaves a column out still
        /// gets a value. Every key constraint has the same name, [Primary Key], and each is scoped
        /// to its own table.
        /// </summary>
        public static string CreatedsProcTables()
        {
            // Each ALTER TABLE comes after its CREATE TABLE because the key can only be added once
            // the table exists. Counter columns such as AbstCounter or TxnCounter sit in the key
            // so that one ModNo/TxnNo pair can hold many rows. For example, Abstract rows (1,5,0)
            // and (1,5,1) can both exist. ModVal, TINVal and TranVal put sValue in the key
            // instead, so one ValCD can hold several distinct values, but the same value can't be
            // stored twice. TINVal is keyed on the text IDNo and Period, not on ModNo.
            return @"
				CREATE TABLE [Abstract]
				(
				[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[TxnNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[AbstNo] VARCHAR (4) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[AbstAMT] FLOAT NOT NULL ENCRYPTED DEFAULT '0',
				[AbstCounter] INT NOT NULL ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [Abstract]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[TxnNo] ,[AbstCounter]);

				CREATE TABLE [Liability]
				(
				[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[TxnNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[LiabCNT] INT NOT NULL ENCRYPTED DEFAULT '0',
				[LiabDT] INT NOT NULL ENCRYPTED DEFAULT '0',
				[LiabAMT] FLOAT NOT NULL ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [Liability]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[TxnNo] ,[LiabCNT]);

				CREATE TABLE [MFStat]
				(
				[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[MFStatCD] INT NOT NULL ENCRYPTED DEFAULT '0',
				[MFStatCYC] INT NOT NULL ENCRYPTED DEFAULT '0',
				[MFStatDT] INT NOT NULL ENCRYPTED DEFAULT '0',
				[MFStatAMT] FLOAT NOT NULL ENCRYPTED DEFAULT '0',
				[MFStatIND] VARCHAR (2) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[MFSelCD] INT NOT NULL ENCRYPTED DEFAULT '0',
				[MFStatAOCD] VARCHAR (2) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[MFExtDT] INT NOT NULL ENCRYPTED DEFAULT '0',
				[MFStatCDCounter] INT NOT NULL ENCRYPTED DEFAULT '0',
				[MFOther] VARCHAR (32) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT ''''''
				);

				ALTER TABLE [MFStat]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[MFStatCDCounter]);

				CREATE TABLE [ModNotice]
				(
				[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[NotType] VARCHAR (4) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[NotAOCD] INT NOT NULL ENCRYPTED DEFAULT '0',
				[NotCYC] INT NOT NULL ENCRYPTED DEFAULT '0',
				[NotSrceCD] VARCHAR (2) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[NotAMT] FLOAT NOT NULL ENCRYPTED DEFAULT '0',
				[NotSuppCD] INT NOT NULL ENCRYPTED DEFAULT '0',
				[SecTDASelCD] VARCHAR (4) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[DisChkReasCD] INT NOT NULL ENCRYPTED DEFAULT '0',
				[UnallowCD] VARCHAR (3) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[NonFilerCD] VARCHAR (2) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[NotCDCounter] INT NOT NULL ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [ModNotice]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[NotCDCounter]);

				CREATE TABLE [ModStatus]
				(
				[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[StatCD] INT NOT NULL ENCRYPTED DEFAULT '0',
				[StatCYC] INT NOT NULL ENCRYPTED DEFAULT '0',
				[StatDT] INT NOT NULL ENCRYPTED DEFAULT '0',
				[StatAMT] FLOAT NOT NULL ENCRYPTED DEFAULT '0',
				[CycleDelay] INT NOT NULL ENCRYPTED DEFAULT '0',
				[NextNoticeNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[BalCycleDelay] INT NOT NULL ENCRYPTED DEFAULT '0',
				[DPSCD] VARCHAR (2) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[TMIACD] VARCHAR (2) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[StatCDCounter] INT NOT NULL ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [ModStatus]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[StatCDCounter]);

				CREATE TABLE [ModVal]
				(
				[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[ValCD] INT NOT NULL ENCRYPTED DEFAULT '0',
				[sValue] VARCHAR (256) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT ''''''
				);

				ALTER TABLE [ModVal]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[ValCD] ,[sValue]);

				CREATE TABLE [Ret11Abstract]
				(
				[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[TxnNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[IRSNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[NumLoc] INT NOT NULL ENCRYPTED DEFAULT '0',
				[IRSAMT] FLOAT NOT NULL ENCRYPTED DEFAULT '0',
				[TxnCounter] INT NOT NULL ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [Ret11Abstract]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[TxnNo] ,[TxnCounter]);

				CREATE TABLE [StateRed]
				(
				[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[TxnNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[StateCD] VARCHAR (2) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[CredRedAMT] FLOAT NOT NULL ENCRYPTED DEFAULT '0',
				[PrimSecCD] VARCHAR (2) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[TxnCounter] INT NOT NULL ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [StateRed]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[TxnNo] ,[TxnCounter]);

				CREATE TABLE [TINVal]
				(
				[IDNo] VARCHAR (32) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[ValCD] INT NOT NULL ENCRYPTED DEFAULT '0',
				[sValue] VARCHAR (256) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[Period] INT NOT NULL ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [TINVal]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([IDNo] ,[ValCD] ,[sValue] ,[Period]);

				CREATE TABLE [TranVal]
				(
				[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[TxnNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[ValCD] INT NOT NULL ENCRYPTED DEFAULT '0',
				[sValue] VARCHAR (256) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[OrigVal] VARCHAR (256) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT ''''''
				);

				ALTER TABLE [TranVal]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[TxnNo] ,[ValCD],[sValue]);
			";
        }

        /// <summary>
        /// Returns two tables. QuickCalcsHdr has one row per (ModNo, QCNo). QuickCalcsDet adds
        /// TxnNo to that key, so each transaction appears at most once per header. The key doesn't
        /// tie detail rows to a header row, and no foreign key is declared.
        /// </summary>
        public static string CreatedsQuickCalcTables()
        {
            // Several defaults here are not zero, so an insert that leaves out such a column
            // doesn't store 0. For example, a QuickCalcsDet row inserted without Include gets
            // Include = 1. A QuickCalcsHdr row inserted with only ModNo and QCNo gets RunMeth 1,
            // GattOn 1, HotMeth 3 and IssOpen 1, plus the listed defaults for the date and amount
            // columns.
            return @"
				CREATE TABLE [QuickCalcsDet]
				(
				[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[QCNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[TxnNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[ExclCD] INT NOT NULL ENCRYPTED DEFAULT '0',
				[AdjDT] INT NOT NULL ENCRYPTED DEFAULT '0',
				[SuspDT] INT NOT NULL ENCRYPTED DEFAULT '0',
				[Include] INT NOT NULL ENCRYPTED DEFAULT '1',
				[Override] INT NOT NULL ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [QuickCalcsDet]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[QCNo] ,[TxnNo]);

				CREATE TABLE [QuickCalcsHdr]
				(
				[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[QCNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[RunSetDesc] VARCHAR (64) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[RunToDT] INT NOT NULL ENCRYPTED DEFAULT '0',
				[RunMeth] INT NOT NULL ENCRYPTED DEFAULT '1',
				[OverHG] INT NOT NULL ENCRYPTED DEFAULT '0',
				[GattOn] INT NOT NULL ENCRYPTED DEFAULT '1',
				[GattDT] INT NOT NULL ENCRYPTED DEFAULT '19950101',
				[GattAmount] FLOAT NOT NULL ENCRYPTED DEFAULT '10000',
				[GattMeth] INT NOT NULL ENCRYPTED DEFAULT '1',
				[HotOn] INT NOT NULL ENCRYPTED DEFAULT '0',
				[HotDT] INT NOT NULL ENCRYPTED DEFAULT '19910101',
				[HotAmount] FLOAT NOT NULL ENCRYPTED DEFAULT '100000',
				[HotMeth] INT NOT NULL ENCRYPTED DEFAULT '3',
				[ResetHot] INT NOT NULL ENCRYPTED DEFAULT '0',
				[Hot2DT] INT NOT NULL ENCRYPTED DEFAULT '0',
				[IssType] INT NOT NULL ENCRYPTED DEFAULT '1',
				[IssNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[IssOpen] INT NOT NULL ENCRYPTED DEFAULT '1'
				);

				ALTER TABLE [QuickCalcsHdr]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[QCNo]);
			";
        }

        /// <summary>
        /// Returns five tables that all key on ReviewNo. Review and UserSelectionSettings allow one
        /// row per review. PeriodList allows one row per (ReviewNo, ModNo). GeneralTasks is keyed
        /// on (ReviewNo, TaskNo). ModuleTasks puts ModNo between ReviewNo and TaskNo, so the same
        /// TaskNo can repeat across modules of one review. StatCD defaults to 1 in both task
        /// tables.
        /// </summary>
        public static string CreatedsAcctAnalTables()
        {
            // In ModuleTasks, ModNo is the last column in the table but the second column of the
            // key. The key order is ReviewNo, ModNo, TaskNo, whatever the column order in CREATE
            // TABLE.
            return @"
				CREATE TABLE [GeneralTasks]
				(
				[ReviewNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[TaskNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[StatCD] INT NOT NULL ENCRYPTED DEFAULT '1',
				[StatSource] INT NOT NULL ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [GeneralTasks]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([ReviewNo] ,[TaskNo]);

				CREATE TABLE [ModuleTasks]
				(
				[ReviewNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[TaskNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[StatCD] INT NOT NULL ENCRYPTED DEFAULT '1',
				[StatSource] INT NOT NULL ENCRYPTED DEFAULT '0',
				[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [ModuleTasks]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([ReviewNo],[ModNo],[TaskNo]);

				CREATE TABLE [PeriodList]
				(
				[ReviewNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [PeriodList]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([ReviewNo] ,[ModNo]);

				CREATE TABLE [Review]
				(
				[ReviewNo] INT NOT NULL ENCRYPTED DEFAULT '0',
				[ReviewDesc] VARCHAR (64) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[Comment] VARCHAR (256) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[StartDT] INT NOT NULL ENCRYPTED DEFAULT '0',
				[EndDT] INT NOT NULL ENCRYPTED DEFAULT '0',
				[ReviewerName] VARCHAR (32) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[QAName] VARCHAR (32) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[QADT] INT NOT NULL ENCRYPTED DEFAULT '0',
				[RunToDT] INT NOT NULL ENCRYPTED DEFAULT '0',
				[ViewMod] INT NOT NULL ENCRYPTED DEFAULT '0',
				[PDFPath] VARCHAR (256) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT ''''''
				);

				ALTER TABLE [Review]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([ReviewNo]);

				CREATE TABLE [UserSelectionSettings]
				(
				[ReviewNo] INT NOT NULL ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [UserSelectionSettings]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([ReviewNo]);
			";
        }

        /// <summary>
        /// Returns two tables. Unlike the other scripts, no column has a DEFAULT, so every insert
        /// must supply every column or the NOT NULL rule rejects it. The key constraints have their
        /// own names, DecIntTblsPrimKey and InterestTblsPrimKey, rather than the shared [Primary
        /// Key].
        /// </summary>
        public static string CreateCustIntVISFTables()
        {
            // DecIntTbls allows one row per IntNo. InterestTbls is keyed on (IntNo, BegDate), so
            // one IntNo can have many rows with different BegDate values, such as (7, 100) and (7,
            // 200). A repeat of (7, 100) is rejected. No foreign key links the two tables; only
            // the shared IntNo column relates them.
            return @"CREATE TABLE [DecIntTbls]
(
[JurCD] INT NOT NULL ENCRYPTED,
[IntNo] INT NOT NULL ENCRYPTED,
[HdrUnd] VARCHAR (20) CODE PAGE 1252 NOT NULL ENCRYPTED,
[HdrLCU] VARCHAR (20) CODE PAGE 1252 NOT NULL ENCRYPTED,
[HdrOvr] VARCHAR (20) CODE PAGE 1252 NOT NULL ENCRYPTED,
[HdrGATT] VARCHAR (20) CODE PAGE 1252 NOT NULL ENCRYPTED,
[CalcOff] VARCHAR (1) CODE PAGE 1252 NOT NULL ENCRYPTED,
[Diff1] FLOAT NOT NULL ENCRYPTED,
[Diff2] FLOAT NOT NULL ENCRYPTED,
[Diff3] FLOAT NOT NULL ENCRYPTED,
[Diff4] FLOAT NOT NULL ENCRYPTED,
[ByQtr] INT NOT NULL ENCRYPTED,
[sDesc] VARCHAR (40) CODE PAGE 1252 NOT NULL ENCRYPTED,
[Comm] VARCHAR (250) CODE PAGE 1252 NOT NULL ENCRYPTED,
[SpecCDs] VARCHAR (25) CODE PAGE 1252 NOT NULL ENCRYPTED,
[IntFileDate] INT NOT NULL ENCRYPTED,
[IntFileTime] INT NOT NULL ENCRYPTED
);


ALTER TABLE [DecIntTbls]
ADD
CONSTRAINT [DecIntTblsPrimKey] PRIMARY KEY ([IntNo]);





CREATE TABLE [InterestTbls]
(
[IntNo] INT NOT NULL ENCRYPTED,
[BegDate] INT NOT NULL ENCRYPTED,
[EndDate] INT NOT NULL ENCRYPTED,
[Est] INT NOT NULL ENCRYPTED,
[RUnder] FLOAT NOT NULL ENCRYPTED,
[RLCU] FLOAT NOT NULL ENCRYPTED,
[ROver] FLOAT NOT NULL ENCRYPTED,
[RGATT] FLOAT NOT NULL ENCRYPTED,
[CompCD] INT NOT NULL ENCRYPTED,
[DaysCD] INT NOT NULL ENCRYPTED,
[CompOP] INT NOT NULL ENCRYPTED
);


ALTER TABLE [InterestTbls]
ADD
CONSTRAINT [InterestTblsPrimKey] PRIMARY KEY ([IntNo] ,[BegDate]);";
        }

        /// <summary>
        /// Overload for saving a single named table. It places sTable as the only element of a new
        /// array and returns whatever the array overload returns. dsMain and dsTblInfo are passed
        /// on by ref, so if that overload assigns a new DataSet to either one, the caller's
        /// variable sees the change.
        /// </summary>
        public static int SaveDataChanges(string sFile, ref DataSet dsMain, ref DataSet dsTblInfo, string sTable)
        {
            var TableArray = new string[1];
            // Calling ToString on a string returns the same value. If sTable is null, this line
            // throws NullReferenceException before the array overload is reached.
            TableArray[0] = sTable.ToString();
            return vdbDataLayer.SaveDataChanges(sFile, ref dsMain, ref dsTblInfo, TableArray);
        }

        /// <summary>
        /// Overload with no table name. It forwards a one-element array whose only entry is null;
        /// how a null entry is handled is up to the array overload.
        /// </summary>
        public static int SaveDataChanges(string sFile, ref DataSet dsMain, ref DataSet dsTblInfo)
        {
            var TableArray = new string[1];
            // A new string array already starts with null entries, so this assignment leaves the
            // element null and just makes the value plain to see.
            TableArray[0] = null;
            return vdbDataLayer.SaveDataChanges(sFile, ref dsMain, ref dsTblInfo, TableArray);
        }
    }
}
