/*
 * Holds a fixed set of report names, each tied to an int year value from 1999 to 2011. Code gets a
 * report's year by casting its member, so (int)ReportCopyright.ModSum gives 2011; there are no
 * methods, and the order of declaration plays no part.
 */
namespace ReportingUtils
{
	/// <summary>
	/// Summary description for ReportCopyright.
	/// </summary>
	public enum ReportCopyright : int
	{
		/// <summary>
		/// Several members share a value, such as 2010, so converting a year back to this enum
		/// gives only one of those names.
		/// </summary>
		AccAnal2003					= 2003,
		mod_screen					= 2004,
		sol_rep					    = 2008,
		IdentifyCreditElectMods		= 2010,
		CashBond					= 2010,
		ExcludedText				= 2010,
		useredted_procinfo			= 2010,
		compare_sol				    = 2010,
		/// <summary>
		/// ModSum, at 2011, is the largest value here; 1999 is the smallest.
		/// </summary>
		ModSum                      = 2011,
		/// <summary>
		/// The values do not follow declaration order. Every member sets its value explicitly, so
		/// reordering members or adding new ones leaves existing values unchanged.
		/// </summary>
		GattAnal2007				= 2007,
		TranDetail				    = 2000,
		TranDetailSortShow		    = 2000,
		IncludeExclude				= 2000,
		ActSumm490					= 2002,
		SupportOfRevComps510		= 1999,
		AdjPosition530				= 1999,
		Moves						= 1999,
		SumRes						= 1999,
		CrossRef 					= 2001,
		ExcessRevCodes				= 2001,
		CreditElect					= 2001,
		PrincIntAdjSum020			= 2001,
		ModComp						= 1999,
		FactorSupport400			= 1999,
		QuickFactor					= 2002,
		QuickCalc					= 2003,
		NettingSource				= 2004,
		FailToPay					= 2003,
		FailToFile					= 2003,
		EstCorp						= 2004,
		EstInd						= 2004,
		CivilFraud					= 2003,
		TranCompare					= 2003,
        RestrictMods                = 2008,
        ModTranStatus               = 2000,
        ModComment                  = 2000,
        TranSearch                  = 2001,
        Warning                     = 2001,
        IntNetDefault               = 1999,
        /// <summary>
        /// Year2004 equals EstInd and NettingSource, and Year2005 is the only member with 2005.
        /// </summary>
        Year2004=2004,
        Year2005 = 2005,
        InterestNet = 1999,
        TvC_1999_ = 1999,
        // Names the 013 reports use; each takes the year of the report family it prints.
        Copyright2003               = 2003,
        Copyright2004               = 2004,
        Copyright0403               = 2003,
        Corp_2003                   = 2003,
        R2003                       = 2003,
        _2003                       = 2003,
        RptDMI2003_2019             = 2003,
        Diversified_Software_Specialists_Inc_2003 = 2003,
        Basic                       = 2003,
        QUAMERA                     = 2003,
        MonitorVersion              = 2003,
        PERSONALDRAFT               = 2003,
        Cpr1999                     = 1999,
        Cpr2002                     = 2002,
        DIVISION_MGMT_INFO_2010     = 2010,
        IN_2010                     = 2010,
        IntNetToolsIRS2010          = 2010,
        Spreadsheets_com            = 2010,
        General                     = 2007,
        DMI                         = 2002,
        /// <summary>
        /// None is 2001, not zero. default(ReportCopyright) is 0, which matches no member, so a
        /// zero-initialized field is not equal to None.
        /// </summary>
        None                        = 2001,
        PenaltyWork                 = 2003,
        penaltyReports              = 2003,
        daatscc                     = 2004,
        InterestNetCanadaLap        = 1999,
        InterestNetUSAandLAP        = 1999,
        InterestNetRestrictedMods   = 2008,
        RC_SingleModSort            = 2000,
        RC_SingleModInterest        = 1999,
        RC_SingleModMaster          = 1999,
        RC_SingleModMasterYrEndOrMonthInd = 1999,
        RC_ForFun                   = 2002,
        RC_TaxWorks                 = 2004,
        /// <summary>
        /// Years 2006 and 2009 have no member. Casting either to this enum still succeeds, but
        /// Enum.IsDefined returns false for it and ToString prints the bare number.
        /// </summary>
        RC_Intelligent              = 2004
    }
}
