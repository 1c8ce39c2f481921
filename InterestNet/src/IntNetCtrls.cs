/*
 * Holds one shared set of references to the application's forms, user controls, parent containers,
 * plug-ins and typed datasets, grouped by processing area. The class contains no logic: every
 * member is a public field and the constructor does nothing. Code that holds the same IntNetCtrls
 * instance reaches the same objects through it. No field is filled here, so each one must be
 * assigned before anything reads through it.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System;
using System.IO;
namespace InterestNet
{
	/// <summary>
	/// Every member is a plain public field with no property or validation in between. Any code
	/// holding this instance can replace a field, and every other holder of that same instance then
	/// sees the new object.
	/// </summary>
	public class IntNetCtrls
	{
	/// <summary>
	/// The main form menu and its core controls are grouped first. Nothing in this class ties one
	/// field to another, so each can be set or swapped on its own.
	/// </summary>
	public InterestNetMenu MainformMenu;
		public CurrentDataFileCtrl CurrentDataFile;
		public FileInfoMaintenanceCtrl FileInfoMaintenance;
		public ModuleOptionsCtrl ModuleOptions;
		public SingleModuleCtrl SingleModule;
		public ModuleSelectionCtrl ModuleSelection;
		public Mainform2 MainFrm;
		public ScreenSplitterCtrl ScreenSplitter;
		// Single Module Processing
		public ModProcInfoCtrl ModuleProcessingInfo;
		/// <summary>
		/// The single-module editing, viewing and taxpayer controls are kept apart from the *Parent
		/// fields below. A screen's child control and its parent container are separate references
		/// that must be assigned separately.
		/// </summary>
		public ModuleEditCtrl ModuleEdit;
		public ModuleViewCtrl ModuleView;
		public TaxPayerEditCtrl TaxPayerEdit;
		public ModuleSOLctrl ModuleSOL;
		public SingleModuleParent ParentSingleModule;
		public MultiModuleParent ParentMultiModule;
		public EstimatedPaymentParent ParentEstimatedPayment;
		public FTFPParentCtrl ParentFailureToFilePay;
		public FailureToDepositParent ParentFailureToDeposit;
		public AccuracyRelatedParent ParentAccuracyRelated;
		public EasyInterestParent ParentEasyInterest;
		public ImportModulesParent ParentImportModules;
		public ImportIDRSMasterFileParent ParentImportIDRSMasterFile;
		public ImportPriorNettingAdjParent ParentImportPriorNettingAdj;
		public ExportModulesParent ParentExportModules;
		public ExportF48BaseCaseParent ParentExportF48BaseCase;
		public ExportRunMethParent ParentExportRunMeth;
		public ExportModuleCSVParent ParentExportCSV;
		public SearchParent ParentSearch;
		public CompFilesParent ParentCompFiles;
		/// <summary>
		/// These three fields are typed from the TPSPlugInLib, SOLTrackingPlugInLib and
		/// InterestRatesPlugInLib namespaces rather than InterestNet. Code using them needs those
		/// libraries referenced as well.
		/// </summary>
		public TPSPlugInLib.TPSPlugIn ParentTranProc;
		public SOLTrackingPlugInLib.SOLTrackingPlugIn ParentSOLWin;
		public InterestRatesPlugInLib.InterestRatePlugIn parentIntRates;
		/// <summary>
		/// The DMI* fields and TransDataSet hold typed dataset instances from the TypedDataSets
		/// namespace. Each field points to one object, so rows changed through one reader of this
		/// instance are the rows every other reader gets.
		/// </summary>
		public TypedDataSets.dsGeneral DMIGeneral;
		public TypedDataSets.dsModule DMIModule;
		public TypedDataSets.dsPenEstPayCorp DMIPenEstPayCorp;
		public TypedDataSets.dsPenEstPayInd DMIPenEstPayInd;
		public TypedDataSets.dsPenFraud DMIPenFraud;
		public TypedDataSets.dsPenFTD DMIPenFTD;
		public TypedDataSets.dsPenFTFP DMIPenFTFP;
		public TypedDataSets.dsProc DMIProc;
		public TypedDataSets.dsQuickCalc DMIQuickCalc;
		public TypedDataSets.dsAcctAnal DMIAcctAnal;
		public TypedDataSets.CustInt DMICustInt;
		public TypedDataSets.TransData TransDataSet;
		// Transaction Processing
		public TransExcludeCtrl TransExclude;
		public TransCommentsCtrl TransComments;
		public TransXRefCtrl TransXRef;
		public TransAdvancedCtrl TransAdvanced;
		public TransSOLCtrl TransSOL;
		public ReportSelectionCtrl ReportSelection;
		public TranProcInfoCtrl TransProcessingInfo;
		public SOLCustomProfileCtrl SOLCustomProfile;
		public QuckFactorCtrl QuickFactor;
		/// <summary>
		/// The field has the same name as its type, QFState. Inside this class the identifier can
		/// mean either one, and C# picks the type or the field depending on whether a static or
		/// instance member follows.
		/// </summary>
		public QFState QFState;
		// Quick Calculations Processing
		public QuickCalcCtrl QuickCalc;
		public QuickCalcRunSetEditCtrl QCRunSetEdit;
		public ProcessingCodesCtrl ProcessingCodes;
		public AccountAnalysisCtrl AccountAnalysis;
		// Multi Module Processing
		public MultiModuleProcessingCtrl MultiModuleProcessing;
		public MultModuleSelectionCtrl MultiModuleSelection;
		// Netting
		public SelectedModulesNoNetCtrl SelectedModulesNoNet;
		public SelectedModulesNettingCtrl SelectedModulesNetting;
		public ModuleNettingRestrictionsCtrl RestrictedModuleRng;
		public AnalyzeReportsCtrl AnalyzeReports;
		public AnalResultsNetBenCtrl AnalResultsNetBen;
		// Estimated Payment Processing
		public EstimatedPayModuleSelectionCtrl EstimatedPayModuleSelection;
		// Estimated Payment Parts 1, 2 and 4
		public EstimatedPaymentParts124Ctrl EstimatedPaymentParts124;
		public DisasterReliefPeriodsCtrl DisasterReliefPeriods;
		public EstimatedPaymentProcessing EstimatedPaymentProc;
		public ScheduleACtrl ScheduleA;
		// Penalty Processing
		public AddTxnToPenaltyCtrl AddTxnToPenalty;
		public ModOptionEstPenaltyCtrl ModOptionEstPenalty;
		public AccRPenaltyDetailCtrl AccRPenaltyDetail;
		public AccRSelectPenaltyCtrl AccRSelectPenalty;
		public ModOptionAccRelPenaltyCtrl ModOptionAccRelPenalty;
		// FTD Penatly CONTROLS
		public FTDFormInfoCtrl FTDPenaltyFormInfo;
		public ModOptionsFTDPenalty ModOptionFTDPenalty;
		public FTDDesignations FTDPenaltyDesgCtrl;
		public FTDGeneral FTDPenaltyGeneralCtrl;
		public FTDHolidayCtrl FTDPenaltyHolidayCtrl;
		public FTDNotice FTDPenaltyNoticeCtrl;
		public FTDRoft FTDPenaltyRoftCtrl;
		public FTDDesgLetter FTDPenaltyDesgLtrCtrl;
		public FTDCP568 FTDPenaltyCP568Ctrl;
		public PenaltyModuleSelectionCtrl PenaltyModuleSelection;
		// FTFP Penalty
		public FTFPSelectPenaltyCtrl FTFPSelectPenalty;
		public FTFPPenaltyDetailCtrl FTFPPenaltyDetail;
		public ModOptionFTFPCtrl ModOptionFTFP;
		public PenaltyResultsCtrl PenaltyResults;
		/// <summary>
		/// This is a value-type field, so it starts at zero. The constructor leaves it unset, and
		/// no code here checks it against any file.
		/// </summary>
		public int CurrentFileID;
		/// <summary>
		/// The dataset fields for multi-module, penalty, easy interest and computation input/output
		/// follow the same pattern as the DMI* fields. Each is null until some code assigns it.
		/// </summary>
		public TypedDataSets.MultiModuleData MultiModuleDataSet;
		public TypedDataSets.PenaltySystemData PenaltyData;
		public TypedDataSets.EasyInterestData EasyInterestData;
		public TypedDataSets.PenaltyCompOut CompPenOut;
		public TypedDataSets.PenaltyCompIn CompPenIn;
		public TypedDataSets.PenaltyCalcResults ResultPen;
		public TypedDataSets.RunCompsIn RunCompsIn;
		public TypedDataSets.RunCompsOut RunCompsOut;
		public TypedDataSets.RunCompsPrimaryOut RunCompsPrimaryOut;
		// Easy Interest Calculations
		public EasyInterestModuleCtrl EasyInterestModule;
		public EasyInterestReportsCtrl EasyInterestReports;
		public EasyInterestTransCtrl EasyInterestTrans;
		// Import File Processing
		public ImportFileListCtrl ImportFileList;
		public ImportModuleSelectionCtrl ImportModuleSelection;
		public ExportModuleFileDefCtrl ExportModuleFileDef;
		public ExportModuleSelectCtrl ExportModuleSelect;
		public ExportModuleProcessingCtrl ExportModuleProcessing;
		public ExportF48BaseCaseProcessingCtrl ExportF48BaseCaseProcessing;
		public ExportModuleCSVProcessingCtrl ExportModuleCSVProcessing;
		// Import IRS Files
		public ImportPDMIFileDefCtrl ImportPDMIFileDef;
		public ImportPDMIMasterProcessCtrl ImportPDMIMasterProcess;
		public ImportIRSQueryDefCtrl ImportIRSQueryDef;
		public SearchParametersCtrl SearchParameters;
		public SearchHolder SearchHolder;
		public SearchResultsCtrl SearchResults;
		public SearchProcessingCtrl SearchProcessing;
		//  Compare Multiple Files
		public CompareCommonModulesSelectCtrl CompareCommonModulesSelect;
		public CompareFileListOneCtrl CompareFileListOne;
		public CompareFileListTwoCtrl CompareFileListTwo;
		public CompareOneModuleSelectCtrl CompareOneModuleSelect;
		public CompareTwoModuleSelectCtrl CompareTwoModuleSelect;
		public CompareModulesProcessingCtrl CompareModulesProcessing;
		/// <summary>
		/// The docking helper field is declared and typed like the control fields above. Nothing
		/// here creates it or attaches it to a form.
		/// </summary>
		public DockControlExtender DockExtender;
		public SetMouseHover smh;
		/// <summary>
		/// The constructor body is empty, so a new instance has every reference field null and
		/// CurrentFileID zero. Reading a member through any field before it is assigned throws a
		/// NullReferenceException.
		/// </summary>
		public IntNetCtrls()
		{
		}
	}
}
