/*
 * Bridges typed DataSet input to the native INPenalty_func routine and back. RunComps copies each
 * input DataTable of a PenaltyCompIn into an array of sequential-layout structs through the Prep
 * methods, passes every array plus an options integer to the native call, and receives one BSTR
 * holding all results. That text is split into sections. Each section opens with "@|~", a table
 * name and CRLF, and closes with "~@|" and the same name. Its CRLF-separated lines become rows,
 * and its tab-separated fields become column values, in the matching PenaltyCompOut table.
 * OutputTableNamesAll, TablesOut and GetOutTableName together decide which sections are read and
 * where they land.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Data.SqlTypes;
using System.Linq;
using System.Security;
using System.Security.Principal;
using System.Data.OleDb;
using IxdaRix;
using TypedDataSets;
using System.Runtime.InteropServices;
using DataVdb;

namespace InterestNet
{
    //************************** Start of PenaltyCompCSharpToC Class ***************************
    //
    // This class is a C# interface for The C function INPenalty_func().
    //
    //
    public sealed class PenaltyCompCSharpToC : IDisposable
    {
        /// <summary>
        /// Drives the output pass: RunComps visits these 15 tags in this order and hands each to
        /// SetTableRowsPriOut, and ConvertStringToTable returns -99 for any name not listed here.
        /// Each entry also needs a case in GetOutTableName, since that switch turns the tag into
        /// the DataTable name. A TablesOut member that is not listed here is never read by
        /// RunComps, even when the native text contains its section.
        /// </summary>
        public string[] OutputTableNamesAll = new string[] {    PenaltyCompCSharpToC.TablesOut.frdacc,
                                                                PenaltyCompCSharpToC.TablesOut.ftdtst_ap, 
                                                                PenaltyCompCSharpToC.TablesOut.ftdtst_cr, 
                                                                PenaltyCompCSharpToC.TablesOut.ftdtst_mn, 
                                                                PenaltyCompCSharpToC.TablesOut.ftf_a1, 
                                                                PenaltyCompCSharpToC.TablesOut.ftp_a2, 
                                                                PenaltyCompCSharpToC.TablesOut.ftp_a3, 
                                                                PenaltyCompCSharpToC.TablesOut.p_est_pay, 
                                                                PenaltyCompCSharpToC.TablesOut.pen_res, 
                                                                PenaltyCompCSharpToC.TablesOut.pen_trandata, 
                                                                PenaltyCompCSharpToC.TablesOut.pen_tranres, 
                                                                PenaltyCompCSharpToC.TablesOut.pen_trantest,
                                                                PenaltyCompCSharpToC.TablesOut.pi_estpay,
                                                                PenaltyCompCSharpToC.TablesOut.ce_params,
                                                                PenaltyCompCSharpToC.TablesOut.ce_gridout
                                                            };

        public string[] OutputTableNamesPrimary = new string[]
        {
        };

        /// <summary>
        /// Tags are built by joining these markers with a table name. For pen_res.csv the start tag
        /// is "@|~pen_res.csv" followed by a line break, and the end tag is "~@|pen_res.csv" with
        /// nothing after it. The parsers find both with IndexOf from the start of the text, so only
        /// the first occurrence of each tag counts.
        /// </summary>
        const string TABLE_START_EXPORT = "@|~";
        const string TABLE_END_EXPORT = "~@|";

        // For this class there are input tables which only serve to define the names used to
        // parse the field needed for INPenalty_func().
        public static class TablesIn
        {
            /// <summary>
            /// Each value equals its field name and carries no file extension. SetTableRowsIn uses
            /// its TableName argument unchanged, both inside the tags and as the DataTable key in
            /// PenaltyCompIn, so a name passed there has to match both the framed text and a table
            /// in that dataset.
            /// </summary>
            public static string acc_adjtaxitc = "acc_adjtaxitc";
            public static string acc_calc = "acc_calc";
            public static string estcorp_other = "estcorp_other";

            public static string estind_other = "estind_other";

            public static string ftd_additional = "ftd_additional";
            public static string ftd_credits = "ftd_credits";
            public static string ftd_desg = "ftd_desg";
            public static string ftd_makeupdates = "ftd_makeupdates";
            public static string ftd_notice = "ftd_notice";
            public static string ftd_roft = "ftd_roft";
            public static string ftp_agreements = "ftp_agreements";
            public static string ftp_asspayexist = "ftp_asspayexist";
            public static string ftp_calc = "ftp_calc";
            public static string ftp_not = "ftp_not";

            public static string penmain = "penmain";
            public static string pentrans = "pentrans";

            public static string RunPen = "RunPen";

            public static string estcorp_calc = "estcorp_calc";
            public static string estind_calc = "estind_calc";
            public static string underint = "underint";
        }

        // For this class there are output tables which only serve to define the names used to
        // parse the fields for return back from INPenalty_func().
        public static class TablesOut
        {
            /// <summary>
            /// Each value is the tag under which the native output frames one result table, not the
            /// DataTable name. GetOutTableName maps every value back to the name of the field that
            /// holds it, so frdacc.csv becomes frdacc and estpay.csv becomes p_est_pay; a new
            /// member here needs a matching case there and an entry in OutputTableNamesAll.
            /// </summary>
            public static string frdacc = "frdacc.csv";
            public static string ftdtst_ap = "ftd_apply.csv";
            public static string ftdtst_cr = "ftd_credits.csv";
            public static string ftdtst_mn = "ftd_main.csv";
            public static string ftf_a1 = "ftf_a1.csv";
            public static string ftp_a2 = "ftp_a2.csv";
            public static string ftp_a3 = "ftp_a3.csv";
            public static string p_est_pay = "estpay.csv";
            public static string pen_res = "pen_res.csv";
            public static string pen_trandata = "pen_trandata.csv";
            public static string pen_tranres = "pen_tranres.csv";
            public static string pen_trantest = "pen_trantest.csv";
            public static string pi_estpay = "estpayind.csv";
            public static string ce_params = "ceparams.csv";
            public static string ce_gridout = "cegridout.csv";
        }

        // These constants are not used in C# side, but at this time they still need to be used
        // on the VB side.
        public const Int32 JUR_SZ = 4;
        /// <summary>
        /// 21 equals the SizeConst of rppentranscript.XrefTIN, which holds 20 characters plus the
        /// terminating null.
        /// </summary>
        public const Int32 TIN_SZ = 21;
        public const Int32 ISSUE_SZ = 31;
        public const Int32 ADJTYP_SZ = 13;
        public const Int32 MODDESC_SZ = 21;
        public const Int32 INTCOPY_SZ = 4;
        public const Int32 TAXTYPDESC_SZ = 21;
        /// <summary>
        /// The values 251, 251 and 26 equal the SizeConst of SOLComm, TxnComm and AbbrComm in
        /// rppentranscript, so each field holds one character fewer than its constant, for example
        /// 25 characters for AbbrComm.
        /// </summary>
        public const Int32 MAX_LENGTH_SOLCOMM = 251;
        public const Int32 MAX_LENGTH_TXNCOMM = 251;
        public const Int32 MAX_LENGTH_ABBRCOMM = 26;
        public delegate void ProgressCallbackDelegate(string JText,
                                                        Int32 CurJur,
                                                        Int32 TotJur,
                                                        Int32 CurrentLoop,
                                                        Int32 TotalLoop,
                                                        Int32 CurrentBar,
                                                        Int32 TotalBar,
                                                        string BarMsg);

        // This is how To make a structure variable containing pointers so it can be passed To C.
        public struct rpacc_adjtaxitc
        {
            /// <summary>
            /// These structs carry no StructLayout attribute, so C# marshals them with sequential
            /// layout. Field order and the I4, R8 and ByValTStr types must therefore match the
            /// native definition exactly, since reordering or retyping one field shifts every later
            /// one. PrepAcc_AdjTaxItc fills this struct from acc_adjtaxitc rows, copying each
            /// column under the same name.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ntype;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 npencode;      // used as index to pentrans.index1
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ncalcno;       // used as index to pentrans.index3 value
            [MarshalAs(UnmanagedType.I4)]
            public Int32 txnNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 idate;
            [MarshalAs(UnmanagedType.R8)]
            public Double namt;
        }

        /// <summary>
        /// Native form of an acc_calc row, filled by PrepAcc_Calc; every field comes from the
        /// column of the same name except OvrTax, which is read from the row's OvrTTax column.
        /// </summary>
        public struct rpacc_calc
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 PenNo;         // used as index to pentrans.index1
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Calcno;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 AutoCom;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 On;
            [MarshalAs(UnmanagedType.R8)]
            public Double PenRate;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 PnAssDt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 OvrAdj;
            [MarshalAs(UnmanagedType.R8)]
            public Double OAdjAmt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 OAdjDt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 IntCmDt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 OvrTax;
            [MarshalAs(UnmanagedType.R8)]
            public Double OTaxAmt;
        }
        public struct rpcompmeth
        {
            // nmrec keys are builtby M:\MS\LAP\nmcomp.bas:SrchNmrec() , it uses this structure type in it.
            // The key is used to search M:\MS\LAP\nmcomp.bas:nmrec

            [MarshalAs(UnmanagedType.I4)]
            public Int32 CompMethod;    // Keys are set in: bas\comp_meth.bas:CompMethFtm() using rpcompmeth.CompMethod
            [MarshalAs(UnmanagedType.I4)]
            public Int32 CompType;      // Keys are set in: bas\comp_meth.bas:CompMethFtm() using rpcompmeth.CompType
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Order;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Bucket;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Excess;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 SubBucket;
        }
        /// <summary>
        /// Native form of a DecRate row, filled by PrepDecRate. SpecCode is an inline buffer of 25
        /// characters, so at most 24 characters of SpecCDs reach the native side and the marshaler
        /// cuts off any longer text instead of rejecting it.
        /// </summary>
        public struct rpdecrate
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 jurcd;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 tblno;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
            public string SpecCode;
        }

        /// <summary>
        /// Native form of an estcorp_calc row, built by Prepestcorp_calc. That method copies the
        /// PascalCase row columns into these lowercase fields, for example PenNo into pencode,
        /// AssDt into assdate, AutoCom into autocomp, OvrCE into overce and MonPer into mon_per.
        /// The field order here is the layout the native side reads, not the order of the
        /// assignments.
        /// </summary>
        public struct rpestcorp_calc
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 pencode;       // used as index to pentrans.index1
            [MarshalAs(UnmanagedType.I4)]
            public Int32 assdate;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 autocomp;
            [MarshalAs(UnmanagedType.R8)]
            public Double currtax;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 lrgcorp;
            [MarshalAs(UnmanagedType.R8)]
            public Double phctax;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ovrfuel;
            [MarshalAs(UnmanagedType.R8)]
            public Double ofuelam;
            [MarshalAs(UnmanagedType.R8)]
            public Double othcred;
            [MarshalAs(UnmanagedType.R8)]
            public Double pyrtax;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 excno;
            [MarshalAs(UnmanagedType.R8)]
            public Double excamt1;
            [MarshalAs(UnmanagedType.R8)]
            public Double excamt2;
            [MarshalAs(UnmanagedType.R8)]
            public Double excamt3;
            [MarshalAs(UnmanagedType.R8)]
            public Double excamt4;
            [MarshalAs(UnmanagedType.R8)]
            public Double opyamt1;
            [MarshalAs(UnmanagedType.R8)]
            public Double opyamt2;
            [MarshalAs(UnmanagedType.R8)]
            public Double opyamt3;
            [MarshalAs(UnmanagedType.R8)]
            public Double opyamt4;

            [MarshalAs(UnmanagedType.I4)]
            public Int32 overce;
            [MarshalAs(UnmanagedType.R8)]
            public Double oceamt;

            [MarshalAs(UnmanagedType.I4)]
            public Int32 excpt_tbl;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 with_tbl;
            [MarshalAs(UnmanagedType.R8)]
            public Double with_ovr1;
            [MarshalAs(UnmanagedType.R8)]
            public Double with_ovr2;
            [MarshalAs(UnmanagedType.R8)]
            public Double with_ovr3;
            [MarshalAs(UnmanagedType.R8)]
            public Double with_ovr4;
            [MarshalAs(UnmanagedType.R8)]
            public Double with_ovr6;
            [MarshalAs(UnmanagedType.R8)]
            public Double excamt6;
            [MarshalAs(UnmanagedType.R8)]
            public Double opyamt6;

            [MarshalAs(UnmanagedType.I4)]
            public Int32 mon_per;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 per1dt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 per2dt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 per3dt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 per4dt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 per6dt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 perenddate;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 assbill;
        }

        public struct rpestcorp_calcL
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 PenNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 AssDt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 AutoCom;
            [MarshalAs(UnmanagedType.R8)]
            public Double CurrTax;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 LrgCorp;
            [MarshalAs(UnmanagedType.R8)]
            public Double PHCTax;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 OvrFuel;
            [MarshalAs(UnmanagedType.R8)]
            public Double OFuelam;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 FuelTb;
            [MarshalAs(UnmanagedType.R8)]
            public Double OthCred;
            [MarshalAs(UnmanagedType.R8)]
            public Double PYrTax;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ExcNo;
            [MarshalAs(UnmanagedType.R8)]
            public Double ExcAmt1;
            [MarshalAs(UnmanagedType.R8)]
            public Double ExcAmt2;
            [MarshalAs(UnmanagedType.R8)]
            public Double ExcAmt3;
            [MarshalAs(UnmanagedType.R8)]
            public Double ExcAmt4;
            [MarshalAs(UnmanagedType.R8)]
            public Double oPyAmt1;
            [MarshalAs(UnmanagedType.R8)]
            public Double oPyAmt2;
            [MarshalAs(UnmanagedType.R8)]
            public Double oPyAmt3;
            [MarshalAs(UnmanagedType.R8)]
            public Double oPyAmt4;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Pay1Tb;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Pay2Tb;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Pay3Tb;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Pay4Tb;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Pay5Tb;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 OvrCE;
            [MarshalAs(UnmanagedType.R8)]
            public Double oCEamt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 CETb;

            [MarshalAs(UnmanagedType.I4)]
            public Int32 ExistTb;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ExcpTb;

            [MarshalAs(UnmanagedType.I4)]
            public Int32 WithTb;
            [MarshalAs(UnmanagedType.R8)]
            public Double WithOv1;
            [MarshalAs(UnmanagedType.R8)]
            public Double WithOv2;
            [MarshalAs(UnmanagedType.R8)]
            public Double WithOv3;
            [MarshalAs(UnmanagedType.R8)]
            public Double WithOv4;
            [MarshalAs(UnmanagedType.R8)]
            public Double WithOv6;
            [MarshalAs(UnmanagedType.R8)]
            public Double ExcAmt6;
            [MarshalAs(UnmanagedType.R8)]
            public Double OPyAmt6;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Pay6Tb;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 MonPer;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Per1Dt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Per2Dt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Per3Dt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Per4Dt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Per6Dt;

            [MarshalAs(UnmanagedType.I4)]
            public Int32 DRTb;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 perenddate;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 AssBill;

        }

        /// <summary>
        /// Native form of an estcorp_other row; Prepestcorp_other copies the five columns under the
        /// same names.
        /// </summary>
        public struct rpestcorp_other
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ntype;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 nqtr;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 txnNo;     // used as index to pentrans.index2
            [MarshalAs(UnmanagedType.I4)]
            public Int32 idate;
            [MarshalAs(UnmanagedType.R8)]
            public Double namt;
        }

        /// <summary>
        /// Native form of an estind_calc row; Prepestind_calc fills every field from the row column
        /// of the same name, so a new field here needs both a column and an assignment there.
        /// </summary>
        public struct rpestind_calc
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 PenNo;         // used as index to pentrans.index1
            [MarshalAs(UnmanagedType.I4)]
            public Int32 AssDt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 AutoCom;
            [MarshalAs(UnmanagedType.R8)]
            public Double CurrTax;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 AGIExc;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 NoPYSH;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 MarrSep;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 NRAlien;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Dead;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 DeathDt;
            [MarshalAs(UnmanagedType.R8)]
            public Double PYrTax;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ExcNo;
            [MarshalAs(UnmanagedType.R8)]
            public Double ExcAmt1;
            [MarshalAs(UnmanagedType.R8)]
            public Double ExcAmt2;
            [MarshalAs(UnmanagedType.R8)]
            public Double ExcAmt3;
            [MarshalAs(UnmanagedType.R8)]
            public Double ExcAmt4;
            [MarshalAs(UnmanagedType.R8)]
            public Double oPyAmt1;
            [MarshalAs(UnmanagedType.R8)]
            public Double oPyAmt2;
            [MarshalAs(UnmanagedType.R8)]
            public Double oPyAmt3;
            [MarshalAs(UnmanagedType.R8)]
            public Double oPyAmt4;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 OvrCE;
            [MarshalAs(UnmanagedType.R8)]
            public Double oCEamt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Farmer;
            [MarshalAs(UnmanagedType.R8)]
            public Double WithOv1;
            [MarshalAs(UnmanagedType.R8)]
            public Double WithOv2;
            [MarshalAs(UnmanagedType.R8)]
            public Double WithOv3;
            [MarshalAs(UnmanagedType.R8)]
            public Double WithOv4;
            [MarshalAs(UnmanagedType.R8)]
            public Double WithOv6;
            [MarshalAs(UnmanagedType.R8)]
            public Double ExcAmt6;
            [MarshalAs(UnmanagedType.R8)]
            public Double OPyAmt6;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 MonPer;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Per1Dt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Per2Dt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Per3Dt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Per4Dt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Per6Dt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 FormYr;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ExcpTb;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 WaivEnt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 WaivPrt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 WHPdDt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 JntRet;
            [MarshalAs(UnmanagedType.R8)]
            public Double OthTax;
            [MarshalAs(UnmanagedType.R8)]
            public Double EICrd;
            [MarshalAs(UnmanagedType.R8)]
            public Double CTCrd;
            [MarshalAs(UnmanagedType.R8)]
            public Double OFuelAm;
            [MarshalAs(UnmanagedType.R8)]
            public Double HICrd;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 NPYrRet;
        }

        /// <summary>
        /// Native form of an estind_other row, with the same layout as rpestcorp_other;
        /// Prepestind_other copies the columns under the same names.
        /// </summary>
        public struct rpestind_other
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ntype;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 nqtr;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 txnNo;     // used as index to pentrans.index2
            [MarshalAs(UnmanagedType.I4)]
            public Int32 idate;
            [MarshalAs(UnmanagedType.R8)]
            public Double namt;
        }

        /// <summary>
        /// Native form of an ftd_additional row; Prepftd_additional copies all eight fields from
        /// columns of the same names.
        /// </summary>
        public struct rpftd_additional
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 nenddate;      // used as index to pentrans.index1
            [MarshalAs(UnmanagedType.I4)]
            public Int32 nthrudate;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 deptype;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 convertmo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 elecdep;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 y2k;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 waive;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 optmize;
        }

        /// <summary>
        /// Native form of an ftd_credits row, filled by Prepftd_credits from columns that carry the
        /// same names as these fields.
        /// </summary>
        public struct rpftd_credits
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 pencode;       // used as index to pentrans.index1
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ncalcno;       // used as index to pentrans.index3 value
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ndate;
            [MarshalAs(UnmanagedType.R8)]
            public Double namt;
            [MarshalAs(UnmanagedType.R8)]
            public Double navail;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 iavoid;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 tc;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 txnNo;
            [MarshalAs(UnmanagedType.R8)]
            public Double credreserved;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 hasoverdt;
        }

        /// <summary>
        /// Native form of an ftd_desg row; Prepftd_desg fills sortind from the row's shortind
        /// column and the rest from same-named columns.
        /// </summary>
        public struct rpftd_desg
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 pencode;       // used as index to pentrans.index1
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ncalcno;       // used as index to pentrans.index3 value
            [MarshalAs(UnmanagedType.I4)]
            public Int32 txnNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 nduedate;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 sortind;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 specamtind;
            [MarshalAs(UnmanagedType.R8)]
            public Double specamt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 nenddate;
        }

        /// <summary>
        /// Native form of an ftd_makeupdates row; Prepftd_makeupdates copies the three fields under
        /// the same names.
        /// </summary>
        public struct rpftd_makeupdates
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ntype;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 nliabmo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 nmakeup;
        }

        /// <summary>
        /// Native form of an ftd_notice row; Prepftd_notice fills noticedate from the row's ddate
        /// column and notice_amt from namt, while pencode, ncalcno and immpay keep their names.
        /// </summary>
        public struct rpftd_notice
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 pencode;       // used as index to pentrans.index1
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ncalcno;       // used as index to pentrans.index3 value moved from var ndate
            [MarshalAs(UnmanagedType.I4)]
            public Int32 noticedate;    // ncalcno
            [MarshalAs(UnmanagedType.R8)]
            public Double notice_amt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 immpay;
        }

        /// <summary>
        /// Native form of an ftd_roft row; Prepftd_roft copies all seven fields from columns of the
        /// same names.
        /// </summary>
        public struct rpftd_roft
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 pencode;       // used as index to pentrans.index1
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ncalcno;       // used as index to pentrans.index3 value
            [MarshalAs(UnmanagedType.I4)]
            public Int32 nperend;
            [MarshalAs(UnmanagedType.R8)]
            public Double namt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ndue;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ntype;         // see NLEntryType in blperPen.dna
            [MarshalAs(UnmanagedType.R8)]
            public Double liableft;
        }

        /// <summary>
        /// Native form of an ftp_agreements row; Prepftp_agreements fills calcno from the row's
        /// ncalcno column and the other fields from same-named columns.
        /// </summary>
        public struct rpftp_agreements
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ntype;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 npencode;      // used as index to pentrans.index1
            [MarshalAs(UnmanagedType.I4)]
            public Int32 calcno;        // not used in _packdata.bas, but used as index to pentrans.index3 value
            [MarshalAs(UnmanagedType.I4)]
            public Int32 start;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 end;
        }

        /// <summary>
        /// Native form of an ftp_asspayexist row; Prepftp_asspayexist copies all six fields under
        /// the same names.
        /// </summary>
        public struct rpftp_asspayexist
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ntype;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 npencode;      // used as index to pentrans.index1
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ncalcno;       // used as index to pentrans.index3 value
            [MarshalAs(UnmanagedType.I4)]
            public Int32 txnNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 idate;
            [MarshalAs(UnmanagedType.R8)]
            public Double namt;
        }

        /// <summary>
        /// Native form of an ftp_calc row; Prepftp_calc fills bankagr from the row's F26BankAgr
        /// column and every other field from the column of the same name.
        /// </summary>
        public struct rpftp_calc
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 PenNo;         // used as index to pentrans.index1
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Calcno;        // used as index to pentrans.index3 value
            [MarshalAs(UnmanagedType.I4)]
            public Int32 AutoCom;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 On;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 InsAgre;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 InsStDt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 InsEdDt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Fraud;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 IncRet;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 OvrAss;
            [MarshalAs(UnmanagedType.R8)]
            public Double OAssAmt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 OAssDt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 bankagr;
        }

        /// <summary>
        /// Native form of an ftp_not row; Prepftp_not fills levy and jprdy from the capitalised
        /// Levy and Jprdy columns.
        /// </summary>
        public struct rpftp_not
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 npencode;      // used as index to pentrans.index1
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ncalcno;       // used as index to pentrans.index3 value
            [MarshalAs(UnmanagedType.I4)]
            public Int32 AssDt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 levy;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 jprdy;
            [MarshalAs(UnmanagedType.R8)]
            public Double PenAmt;
        }

        public struct rpintdat
        {
            [MarshalAs(UnmanagedType.R8)]
            public Double FromDate;
            [MarshalAs(UnmanagedType.R8)]
            public Double ToDate;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 EstCode;
            [MarshalAs(UnmanagedType.R8)]
            public Double Rate1;
            [MarshalAs(UnmanagedType.R8)]
            public Double Rate2;
            [MarshalAs(UnmanagedType.R8)]
            public Double Rate3;
            [MarshalAs(UnmanagedType.R8)]
            public Double Rate4;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 CompCode;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 CompCdOp;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 DaysYr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string IntTable;
        }

        /// <summary>
        /// Native form of one InDatFtm row as built by PrepIntDat. jur and tblno are parsed out of
        /// the row's IntTable text, and beg_date and end_date are converted to integers. Rate1
        /// through Rate4 land in runder, rlcu, rover and rgatt in that order.
        /// </summary>
        public struct rpinttbls
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 jur;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 tblno;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 beg_date;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 end_date;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 estimate;
            [MarshalAs(UnmanagedType.R8)]
            public Double runder;
            [MarshalAs(UnmanagedType.R8)]
            public Double rlcu;
            [MarshalAs(UnmanagedType.R8)]
            public Double rover;        // Can be set from rpcompmeth.CompType == 9 (May be a hot only case)
            [MarshalAs(UnmanagedType.R8)]
            public Double rgatt;        // Can be set from rpcompmeth.CompType == 9 (May be a gatt only case)
            [MarshalAs(UnmanagedType.I4)]
            public Int32 compcode;      // Set from InDatFtm.CompCode
            [MarshalAs(UnmanagedType.I4)]
            public Int32 daysperyr;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 compcd_op;     // Set from InDatFtm.CompCdOp
        }

        /// <summary>
        /// Built by PrepRunMod from RunModFtm rows and passed as the rpRunMod argument. Only part
        /// of each element comes from the row; the status, claim and balance fields get fixed
        /// values there. The 33-character buffers hold up to 32 characters and the 17-character
        /// ones up to 16, with longer text cut off by the marshaler.
        /// </summary>
        public struct rpmoduleL
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ModNo;         // used as index to pentrans.index1
            [MarshalAs(UnmanagedType.I4)]
            public Int32 JurCD;
            /// <summary>
            /// Filled from the row's IDNo column.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
            public string sIDNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 TaxType;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 TaxYear;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 TaxMonth;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ModStatus;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ViewSel;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 IntNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 DataSrc;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
            public string ModDesc;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 TCList;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 TCConverted;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 GattOn;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 GattDT;
            [MarshalAs(UnmanagedType.R8)]
            public Double GattAmount;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 HotOn;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 HotDT;
            [MarshalAs(UnmanagedType.R8)]
            public Double HotAmount;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 GattMeth;      // see NMRecType.bas nmrec structure. Searches M:\MS\LAP\nmcomp.bas:SrchNmrec()
            [MarshalAs(UnmanagedType.I4)]
            public Int32 HotMeth;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ResetHot;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Hot2DT;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 NetOverDT;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 NetUnderDT;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 OtherDT;
            /// <summary>
            /// PrepRunMod always writes "Unknown" here, which fits inside the 16 usable characters
            /// of this buffer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
            public string TaxStatus;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ASED;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 RDD;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 AAReviewDT;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ArchiveStatus;
            [MarshalAs(UnmanagedType.R8)]
            public Double NetPotUnder;
            [MarshalAs(UnmanagedType.R8)]
            public Double NetPotOver;
            [MarshalAs(UnmanagedType.R8)]
            public Double ComputedBal;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 LastRunDT;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ClaimDT;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
            public string ClaimOf;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ClaimAllowedDT;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
            public string ClaimStatus;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
            public string IRSTaxStatus;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 TxnSOL;
        }

        /// <summary>
        /// Built by PrepCompMeth from CompMethFtm rows. TableID is set to 1 for each real row, and
        /// CompMeth and SubBuck come from the CompMethod and SubBucket columns. The trailing
        /// element that PrepCompMeth adds keeps TableID 0.
        /// </summary>
        public struct rpnmrec
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 TableID;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 CompMeth;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 CompType;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Order;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Bucket;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Excess;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 SubBuck;
        }

        // CalcNo & PenCode both point to pentrans
        public struct rppenmain
        {
            /// <summary>
            /// Preppenmain fills all six fields of this struct from row columns of the same names.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public Int32 npencode;  // used as index to pentrans.index1
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ncalcno;       // used as index to pentrans.index3 value

            [MarshalAs(UnmanagedType.I4)]
            public Int32 idue;          // Set by M:\MS\LAP\packdata.bas:QryCalcDueDate() from pentrans.DueDate
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ithru;         // Set by M:\MS\LAP\packdata.bas:QryCalcDueDate() from pentrans.ThroughDate
            [MarshalAs(UnmanagedType.I4)]
            public Int32 iext;          // Set by M:\MS\LAP\packdata.bas:QryCalcDueDate() from pentrans.ExtensionDate
            [MarshalAs(UnmanagedType.I4)]
            public Int32 irec;          // Set by M:\MS\LAP\packdata.bas:QryCalcDueDate() from pentrans.RecordDate
        }

        /// <summary>
        /// Built by PrepPenTranscript from PenTransFtm rows, with renames such as RecNo from TxnNo,
        /// IDNo from RefNo, TCCD from TranCD, SuspDT from BlkDate and ExcCD from ExcCode. The
        /// ByValTStr fields are inline buffers: TxnComm and SOLComm take 250 characters, AbbrComm
        /// 25 and XrefTIN 20, each followed by the null. Longer text is truncated by the marshaler
        /// rather than rejected.
        /// </summary>
        public struct rppentranscript
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 PenCode;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 PNum;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 iAdj;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ModNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 RecNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 IDNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 TCCD;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 TxnDT;
            [MarshalAs(UnmanagedType.R8)]
            public Double TxnAmt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 AdjDT;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 SuspDT;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 TxnType;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Exclude;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ExcCD;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 GATTRed;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 SuspCD;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 251)]
            public string TxnComm;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 26)]
            public string AbbrComm;      // Maximum 25 characters
            [MarshalAs(UnmanagedType.I4)]
            public Int32 AddedTxn;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 CancelTxn;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
            public string XrefTIN;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 XrefPeriod;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 XrefTaxType;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 XrefRecNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 DataSrc;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 StatExp;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 SOLStDt;
            [MarshalAs(UnmanagedType.R8)]
            public Double SOLStAm;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 IRSSOL;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 251)]
            public string SOLComm;
            [MarshalAs(UnmanagedType.R8)]
            public Double PmRfAmt;
        }
        public struct rprunmod
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 runset;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 module;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 gatt_int;
            [MarshalAs(UnmanagedType.R8)]
            public Double gatt_date;
            [MarshalAs(UnmanagedType.R8)]
            public Double gatt_amt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 hot_int;
            [MarshalAs(UnmanagedType.R8)]
            public Double hot_date;
            [MarshalAs(UnmanagedType.R8)]
            public Double hot_amt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 status;        // Set only. Never Used. From M:\MS\LAP\packdata.bas HotSpot_Agg structure which is only set
            [MarshalAs(UnmanagedType.I4)]
            public Int32 mod_rank;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 gatt_meth;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 hot_meth;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 hot_retest;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 reset_hot;
            [MarshalAs(UnmanagedType.R8)]
            public Double hot_date_2;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 use_over_date;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 use_under_date;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 use_susp_date;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string int_table;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 other_date;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 101)]
            public string spec_case;    // [Never Used]
        }

        /// <summary>
        /// Built by PrepRunPen; PenNo takes the RunPen row's Ptag column and callcode the column of
        /// the same name.
        /// </summary>
        public struct rprunpen
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 PenNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 callcode;
        }

        /// <summary>
        /// Built by PrepRunSet, which maps RunMeth from ModMeth, CompType from OutputDetail and
        /// TestDate from CTest. RunTodate comes from RunToDate, and the remaining fields come from
        /// same-named columns.
        /// </summary>
        public struct rprunset
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 RunSet;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 RunTodate;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 CompMeth;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 RunMeth;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 CompType;

            [MarshalAs(UnmanagedType.I4)]
            public Int32 CTag;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 TestDate;
        }

        public struct rptrancode
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 code;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 dbcr_sign;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 tran_type;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 susp_code;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 prog_code;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 gattwd;
            // ^^ gatt_wd is part of Cancel structure M:\MS\LAP\packdata.bas and is not set
        }

        /// <summary>
        /// Built by PrepTranCodes. code_desc and usedfor are sent empty for every code, and the
        /// other fields come from TranCodeFtm columns.
        /// </summary>
        public struct rptrancodes
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 code;
            /// <summary>
            /// PrepTranCodes always writes an empty string here, yet the 50-character inline buffer
            /// still takes its full size in every element.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string code_desc;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 dbcr_sign;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 tran_type;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 susp_code;
            // Room for one character and the null, which falls in the padding before gattwd.
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
            public string prog_code;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 gattwd;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string usedfor;
        }

        /// <summary>
        /// Built by Prepunderint, which copies all three fields from same-named columns of the
        /// underint table.
        /// </summary>
        public struct rpunderint
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 begdate;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 enddate;
            [MarshalAs(UnmanagedType.R8)]
            public Double rateUnder;
        }

        /// <summary>
        /// Cdecl makes the caller pop the arguments, so it has to match how the native function was
        /// compiled; a mismatch corrupts the stack. Arrays whose struct holds a string are not
        /// blittable, so the marshaler builds a native copy for the call and, being [In] only,
        /// copies nothing back. SuppressUnmanagedCodeSecurity skips the per-call security stack
        /// walk on the .NET Framework. rpResultText comes back as a pointer that RunComps reads
        /// with PtrToStringBSTR and releases with FreeBSTR, so the native side has to allocate it
        /// as a BSTR.
        /// </summary>
        [DllImport("INPenalty.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        [SuppressUnmanagedCodeSecurity]
        static extern Int32 INPenalty_func(
            [In] rpunderint[] rpUnderInt,
            [In] rpftp_not[] rpFtpNot,
            [In] rpftp_calc[] rpFtpCalc,
            [In] rpftp_asspayexist[] rpFtpAssPayExist,
            [In] rpftp_agreements[] rpFtpAgreements,
            [In] rpftd_roft[] rpFtdRoft,
            [In] rpftd_notice[] rpFtdNotice,
            [In] rpftd_makeupdates[] rpFtdMakeUpDates,
            [In] rpftd_desg[] rpFtdDesg,
            [In] rpftd_credits[] rpFtdCredits,
            [In] rpftd_additional[] rpFtdAdditional,
            [In] rpestind_other[] rpEstIndOther,
            [In] rpestind_calc[] rpEstIndCalc,
            [In] rpestcorp_other[] rpEstCorpOther,
            [In] rpestcorp_calc[] rpEstCorpCalc,
            [In] rprunpen[] rpRunPen,
            [In] rppentranscript[] rpPenTranscript,
            [In] rppenmain[] rpPenMain,
            [In] rpacc_calc[] rpAccCalc,
            [In] rpacc_adjtaxitc[] rpAccAdjtaxitc,
            [In] rpmoduleL[] rpRunMod,
            [In] rpnmrec[] rpNmRec,
            [In] rpinttbls[] rpIntTbls,
            [In] rprunset[] rpRunSet,
            [In] rpdecrate[] rpDecRate,
            [In] rptrancodes[] rpTranCodes,
            [In] Int32 DebugOptions,
            [In, Out] ref IntPtr rpResultText);

        /// <summary>
        /// SuppressFinalize stops the finalizer from running again for an object already disposed.
        /// Dispose(bool) only sets the disposed flag, so repeated calls have no further effect.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        /// <summary>
        /// Runs only when Dispose was never called, since Dispose suppresses finalization, and
        /// passes false as in the usual dispose pattern.
        /// </summary>
        ~PenaltyCompCSharpToC()
        {
            Dispose(false);
        }

        private bool disposed = false;

        /// <summary>
        /// Returns 9501 if any Prep step throws and 9599 if the native call or the reading of its
        /// result throws. Otherwise it fills penaltyCompOut and returns the native function's own
        /// return value. Exceptions raised while parsing the output, such as a start tag with no
        /// end tag, are not caught here and reach the caller. RunOptions is passed through as the
        /// native DebugOptions argument. Rows are only added to penaltyCompOut, never cleared, so
        /// two calls with the same dataset leave both result sets in it.
        /// </summary>
        public int RunComps(PenaltyCompIn penaltyCompsIn, Int32[] IntsIn, ProgressCallbackDelegate CallBackPtr, 
            PenaltyCompOut penaltyCompOut, Int32 RunOptions)
        {
            
           
            // This is how To make a structure variable containing pointers so it can be passed To C.
            rpacc_adjtaxitc[] rpAccAdjtaxitc = null;
            // Every array starts null and is replaced inside the try block. If any Prep call
            // throws, the method returns before the native call, so a null array never reaches
            // INPenalty_func.
            rpacc_calc[] rpAccCalc = null;
            rpestcorp_calc[] rpEstCorpCalc = null;
            rpestcorp_other[] rpEstCorpOther = null;
            rpestind_calc[] rpEstIndCalc = null;
            rpestind_other[] rpEstIndOther = null;
            rpftd_additional[] rpFtdAdditional = null;
            rpftd_credits[] rpFtdCredits = null;
            rpftd_desg[] rpFtdDesg = null;
            rpftd_makeupdates[] rpFtdMakeUpDates = null;
            rpftd_notice[] rpFtdNotice = null;
            rpftd_roft[] rpFtdRoft = null;
            rpftp_agreements[] rpFtpAgreements = null;
            rpftp_asspayexist[] rpFtpAssPayExist = null;
            rpftp_calc[] rpFtpCalc = null;
            rpftp_not[] rpFtpNot = null;
            rppentranscript[] rpPenTranscript = null;
            rppenmain[] rpPenMain = null;
            rprunpen[] rpRunPen = null;
            rpunderint[] rpUnderInt = null;

            // These six are built from the Ftm tables and DecRate. rpRunMod holds rpmoduleL
            // elements, the element type that the native parameter of that name takes.
            rpmoduleL[] rpRunMod = null;
            rpnmrec[] rpNmRec = null;
            rpinttbls[] rpIntTbls = null;
            rprunset[] rpRunSet = null;
            rpdecrate[] rpDecRate = null;
            rptrancodes[] rpTranCodes = null;
           
            // Stays IntPtr.Zero unless the native function writes a pointer back through the ref
            // argument.
            IntPtr rpResultText = IntPtr.Zero;         

            // Holds the whole native result; every output section is later cut out of this one
            // string.
            string strResult = "";

            try
            {
                // The order of these Prep calls does not matter, since each reads one input table
                // and builds an independent array. A typed-row property that meets a DBNull column
                // throws, which sends control to the catch and the 9501 return.
                rpAccAdjtaxitc = PrepAcc_AdjTaxItc(penaltyCompsIn.acc_adjtaxitc);
                rpAccCalc = PrepAcc_Calc(penaltyCompsIn.acc_calc);
                rpEstCorpCalc = Prepestcorp_calc(penaltyCompsIn.estcorp_calc);
                rpEstCorpOther = Prepestcorp_other(penaltyCompsIn.estcorp_other);
                rpEstIndCalc = Prepestind_calc(penaltyCompsIn.estind_calc);
                rpEstIndOther = Prepestind_other(penaltyCompsIn.estind_other);
                rpFtdAdditional = Prepftd_additional(penaltyCompsIn.ftd_additional);
                rpFtdCredits = Prepftd_credits(penaltyCompsIn.ftd_credits);
                rpFtdDesg = Prepftd_desg(penaltyCompsIn.ftd_desg);
                rpFtdMakeUpDates = Prepftd_makeupdates(penaltyCompsIn.ftd_makeupdates);
                rpFtdNotice = Prepftd_notice(penaltyCompsIn.ftd_notice);
                rpFtdRoft = Prepftd_roft(penaltyCompsIn.ftd_roft);
                rpFtpAgreements = Prepftp_agreements(penaltyCompsIn.ftp_agreements);
                rpFtpAssPayExist = Prepftp_asspayexist(penaltyCompsIn.ftp_asspayexist);
                rpFtpCalc = Prepftp_calc(penaltyCompsIn.ftp_calc);
                rpFtpNot = Prepftp_not(penaltyCompsIn.ftp_not);
                rpPenMain = Preppenmain(penaltyCompsIn.penmain);
                rpPenTranscript = PrepPenTranscript(penaltyCompsIn.PenTransFtm);
                rpRunPen = PrepRunPen(penaltyCompsIn.RunPen);
                rpUnderInt = Prepunderint(penaltyCompsIn.underint);

                rpRunMod = PrepRunMod(penaltyCompsIn.RunModFtm);
                // CompMethFtm becomes rpnmrec elements and InDatFtm becomes rpinttbls elements,
                // the types the matching native parameters are declared with.
                rpNmRec = PrepCompMeth(penaltyCompsIn.CompMethFtm);
                rpIntTbls = PrepIntDat(penaltyCompsIn.InDatFtm);
                rpRunSet = PrepRunSet(penaltyCompsIn.RunSetFtm);
                rpDecRate = PrepDecRate(penaltyCompsIn.DecRate);
                rpTranCodes = PrepTranCodes(penaltyCompsIn.TranCodeFtm);
            }
            catch
            {
                // No native call has been made at this point, so there is no result pointer to
                // free.
                return 9501; // Illegal varible length
            }
            // Holds the native return value, which becomes RunComps' result once the output tables
            // are filled.
            int InDbgOptions = 0;
            try
            {
                // Each parameter has its own struct array type, so an array passed in the wrong
                // position fails to compile. RunOptions goes in as DebugOptions, and the result
                // pointer comes back through rpResultText.
                InDbgOptions = INPenalty_func(rpUnderInt, rpFtpNot, rpFtpCalc, rpFtpAssPayExist, rpFtpAgreements, rpFtdRoft, rpFtdNotice,
                    rpFtdMakeUpDates, rpFtdDesg, rpFtdCredits, rpFtdAdditional, rpEstIndOther, rpEstIndCalc, rpEstCorpOther, rpEstCorpCalc,
                    rpRunPen, rpPenTranscript, rpPenMain, rpAccCalc, rpAccAdjtaxitc, 
                    rpRunMod, rpNmRec, rpIntTbls, rpRunSet, rpDecRate, rpTranCodes, RunOptions, ref rpResultText);
                // Copies the BSTR into a managed string before the next line releases the native
                // buffer; reading rpResultText after FreeBSTR would touch freed memory.
                strResult = Marshal.PtrToStringBSTR(rpResultText);
                Marshal.FreeBSTR(rpResultText);
            }
            catch
            {
                // Releases whatever pointer was written back before the failure. The result is
                // discarded and no output table is touched.
                Marshal.FreeBSTR(rpResultText);
                return 9599;
            }
            
            // Runs only after a successful native call. Each listed tag is searched in the same
            // result text, and a tag missing from it leaves its table unchanged.
            foreach (string TableName in OutputTableNamesAll)
            {
                SetTableRowsPriOut(penaltyCompOut, TableName, strResult);
            }
            return InDbgOptions;
        }

        /// <summary>
        /// Copies one tagged section of the native result into the PenaltyCompOut table named by
        /// GetOutTableName. Worked example: in "@|~pen_res.csv\r\n1\t2\r\n3\t4\r\n~@|pen_res.csv"
        /// the start tag is 16 characters, so idx1 becomes 16. The end tag sits at 26, so idx2
        /// becomes a length of 10. The section "1\t2\r\n3\t4\r\n" then yields two rows in table
        /// pen_res, {"1","2"} and {"3","4"}.
        /// </summary>
        public void SetTableRowsPriOut(PenaltyCompOut ds, string TableName, string ResultText)
        {            
            // These are the markers we will use To parse the result string
            string tableStart = TABLE_START_EXPORT + TableName + "\r\n";
            string tableEnd = TABLE_END_EXPORT + TableName;

            // Both searches scan from the start of the text, so the end tag has to come after the
            // start tag; an end tag found earlier makes the length negative and Substring throws.
            int idx1 = ResultText.IndexOf(tableStart);
            int idx2 = ResultText.IndexOf(tableEnd);
            // A table the native side did not emit is skipped without error, and its DataTable
            // keeps whatever rows it already had.
            if(idx1 == -1) { return; } // Table not found
            if (idx2 == -1)
            {
                // Can't find end marker
                // Since this error could mean we are missing a critical
                // piece of data we need to throw an exception and signal
                // an error.
                throw new Exception("Can't find table tag \"" + tableStart + "\" in ouput string.");
            }

            // Parse out the section of text
            idx1 += tableStart.Length;
            // Turns the end position into a length measured from the first character after the
            // start tag.
            idx2 -= idx1;

            // Parse out the records
            string[] ss1 = ResultText.Substring(idx1, idx2).Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            // Parse the string into a table
            string str = GetOutTableName(TableName);
            // RemoveEmptyEntries drops blank lines, including the line break just before the end
            // tag, so an empty section adds no rows.
            foreach (var rec in ss1)
            {
                // The split fields become the row's values in column order, and the DataTable
                // converts each string to its column's type. A line with more fields than the
                // table has columns makes Rows.Add throw.
                ds.Tables[str].Rows.Add(rec.Split(new char[] { '\t' }));
            }

        }

        /// <summary>
        /// Maps each TablesOut tag back to the name of the TablesOut field that holds it, which is
        /// also the DataTable name in PenaltyCompOut; for example estpayind.csv gives pi_estpay and
        /// ftd_apply.csv gives ftdtst_ap. Any other input, including the TablesIn names, returns
        /// "error", and the caller then looks up a table by that name.
        /// </summary>
        public string GetOutTableName(string tableName)
        {
            switch (tableName)
            {
                case "estpay.csv": return "p_est_pay";
                case "pen_res.csv": return "pen_res";
                case "estpayind.csv": return "pi_estpay";
                case "frdacc.csv": return "frdacc";

                case "ftd_main.csv": return "ftdtst_mn";
                case "ftd_apply.csv": return "ftdtst_ap";
                case "ftd_credits.csv": return "ftdtst_cr";
                case "ftf_a1.csv": return "ftf_a1";
                case "ftp_a2.csv": return "ftp_a2";
                case "ftp_a3.csv": return "ftp_a3";
                case "pen_trandata.csv": return "pen_trandata";
                case "pen_tranres.csv": return "pen_tranres";
                case "pen_trantest.csv": return "pen_trantest";
                case "ceparams.csv": return "ce_params";
                case "cegridout.csv": return "ce_gridout";
            }
            return "error";
        }

        /// <summary>
        /// Stores one tagged section as raw text in OutputTableTextAll, keyed by TableName, instead
        /// of turning it into rows. Unlike SetTableRowsPriOut it needs the start tag followed
        /// directly by a bare LF, and it throws when either tag is missing.
        /// </summary>
        private void SetTableStringsPriOut(PenaltyCompOut ds, string TableName, string ResultText)
        {
            
            // These are the markers we will use To parse the result string
            string tableStart = TABLE_START_EXPORT + TableName + "\n";
            string tableEnd = TABLE_END_EXPORT + TableName;
            
            int idx1 = ResultText.IndexOf(tableStart);
            int idx2 = ResultText.IndexOf(tableEnd);
            if (idx1 == -1)
            {
                // Can't find start marker
                // Since this error could mean we are missing a critical
                // piece of data we need to throw an exception and signal
                // an error.
                throw new Exception("Can't find table tag \"" + tableStart + "\" in ouput string.");
            }
            if (idx2 == -1)
            {
                // Can't find end marker
                // Since this error could mean we are missing a critical
                // piece of data we need to throw an exception and signal
                // an error.
                throw new Exception("Can't find table tag \"" + tableStart + "\" in ouput string.");
            }

            // Parse out the section of text
            idx1 += tableStart.Length;
            // For a start tag at 0 of length 16 and an end tag at 26, this gives a 10-character
            // section, which is stored with its inner line breaks intact.
            idx2 -= idx1;
            string ss1 = ResultText.Substring(idx1, idx2);

            // Parse the string into a table
            ds.OutputTableTextAll.AddOutputTableTextAllRow(TableName, ss1);

        }
        
        /// <summary>
        /// Fills a PenaltyCompIn table from the same tagged format the native output uses.
        /// TableName serves as both the tag and the DataTable name, so the text has to be framed by
        /// "@|~" plus the name plus CRLF and by "~@|" plus the name. Unlike the output parser, it
        /// throws when the start tag is missing, and it appends rows without clearing the table
        /// first.
        /// </summary>
        public void SetTableRowsIn(PenaltyCompIn ds, string TableName, string RecordText)
        {
            // These are the markers we will use To parse the result string
            string tableStart = TABLE_START_EXPORT + TableName + "\r\n";
            string tableEnd = TABLE_END_EXPORT + TableName;

            int idx1 = RecordText.IndexOf(tableStart);
            int idx2 = RecordText.IndexOf(tableEnd);
            if (idx1 == -1)
            {
                // Can't find start marker
                // Since this error could mean we are missing a critical
                // piece of data we need to throw an exception and signal
                // an error.
                throw new Exception("Can't find table tag \"" + tableStart + "\" in ouput string.");
            }
            if (idx2 == -1)
            {
                // Can't find end marker
                // Since this error could mean we are missing a critical
                // piece of data we need to throw an exception and signal
                // an error.
                throw new Exception("Can't find table tag \"" + tableStart + "\" in ouput string.");
            }

            // Parse out the section of text
            idx1 += tableStart.Length;
            idx2 -= idx1;
            string[] ss1 = RecordText.Substring(idx1, idx2).Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            // Parse the string into a table
            foreach (var rec in ss1)
            {
                // Each tab-separated field becomes one column value in order and is converted by
                // the DataTable to that column's type.
                ds.Tables[TableName].Rows.Add(rec.Split(new char[] { '\t' }));
            }
        }

        /// <summary>
        /// Parses the text stored by SetTableStringsPriOut into dsOut. Returns -99 when TableName
        /// is not in OutputTableNamesAll, -98 when no text was stored for it, and 0 otherwise, even
        /// when the text holds no records. TableName is used unchanged as the key of the stored
        /// text, and GetOutTableName gives the DataTable name in dsOut.
        /// </summary>
        public int ConvertStringToTable(PenaltyCompOut dsIn, ref PenaltyCompOut dsOut, string TableName)
        {            
            // Contains is the LINQ extension on the array and does an exact, case-sensitive match.
            // A DataTable name such as pen_res is therefore rejected with -99; the tag form
            // pen_res.csv is what passes.
            if(!OutputTableNamesAll.Contains(TableName))
            {
                return -99;
            }

            // FindByTableName is the typed lookup on the key of OutputTableTextAll, and it yields
            // null when no text was stored under this tag.
            PenaltyCompOut.OutputTableTextAllRow row = dsIn.OutputTableTextAll.FindByTableName(TableName);            
            if(row == null)
            {
                return -98;
            }

            // Records are split on LF alone, matching the bare-LF framing read by
            // SetTableStringsPriOut. Blank lines are skipped, so stored text made only of line
            // breaks adds no rows yet still returns 0.
            var ss1 = row.TableText.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

            // Parse the string into a table
            foreach (var rec in ss1)
            {
                dsOut.Tables[GetOutTableName(TableName)].Rows.Add(rec.Split(new char[] { '\t' }));
            }
            // AcceptChanges marks the new rows Unchanged, so a later GetChanges or adapter update
            // does not treat them as inserts. It also commits any earlier pending edits in the
            // same table.
            dsOut.Tables[GetOutTableName(TableName)].AcceptChanges();

            return 0;
        }

        /// <summary>
        /// Converts with Convert.ToInt32 and maps any failure to 0. null gives 0, while
        /// DBNull.Value, non-numeric text and out-of-range values throw and also end as 0. A double
        /// is rounded, 3.7 giving 4 and 2.5 the even 2, so a real 0 cannot be told apart from a
        /// failed conversion.
        /// </summary>
        public int VALInt32(object InOb)
        {
            try
            {
                return (Convert.ToInt32(InOb));
            }
            catch
            {
                return (0);
            }
        }
        /// <summary>
        /// Works like VALInt32 for doubles: null and every failed conversion give 0. Text is parsed
        /// with the current culture, so "1,5" and "1.5" can read differently from one locale to
        /// another.
        /// </summary>
        public double VALDouble(object InOb)
        {
            try
            {
                return (Convert.ToDouble(InOb));
            }
            catch
            {
                return (0);
            }
        }

        /// <summary>
        /// Reports only whether the table has at least one row; a null table throws instead of
        /// returning false.
        /// </summary>
        public bool ValidInputDT(DataTable DT)
        {
            if (DT.Rows.Count == 0)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Like every Prep method, it allocates one element more than there are rows and fills
        /// elements 0 through Count-1 in row order, leaving the last element with all fields at 0
        /// or null. With 3 rows the array has 4 elements and index 3 stays zero. An empty table
        /// still gives a one-element array, so no argument reaches the native call empty or null.
        /// </summary>
        public rpacc_adjtaxitc[] PrepAcc_AdjTaxItc(PenaltyCompIn.acc_adjtaxitcDataTable DT)
        {
            int k = 0;
            // The elements are value-type structs, so rp[k].field writes straight into the array
            // slot and no row object is kept after the loop.
            var rp = new rpacc_adjtaxitc[DT.Count + 1];

            foreach (PenaltyCompIn.acc_adjtaxitcRow r in DT)
            {
                rp[k].idate = r.idate;
                rp[k].namt = r.namt;
                rp[k].ncalcno = r.ncalcno;
                rp[k].npencode = r.npencode;
                rp[k].ntype = r.ntype;
                rp[k].txnNo = r.txnNo;
                k++;
            }

            return rp;
        }
        /// <summary>
        /// Copies acc_calc rows field by field. Only OvrTax reads a column with a different name,
        /// OvrTTax.
        /// </summary>
        public rpacc_calc[] PrepAcc_Calc(PenaltyCompIn.acc_calcDataTable DT)
        {
            int k = 0;
            var rp = new rpacc_calc[DT.Count + 1];

            foreach (PenaltyCompIn.acc_calcRow r in DT)
            {
                rp[k].AutoCom = r.AutoCom;
                rp[k].Calcno = r.Calcno;
                rp[k].IntCmDt = r.IntCmDt;
                rp[k].OAdjAmt = r.OAdjAmt;
                rp[k].OAdjDt = r.OAdjDt;
                rp[k].On = r.On;
                rp[k].OTaxAmt = r.OTaxAmt;
                rp[k].OvrAdj = r.OvrAdj;
                rp[k].OvrTax = r.OvrTTax;
                rp[k].PenNo = r.PenNo;
                rp[k].PenRate = r.PenRate;
                rp[k].PnAssDt = r.PnAssDt;
                k++;
            }

            return rp;
        }
        /// <summary>
        /// Maps the PascalCase estcorp_calc columns onto the lowercase native fields, for example
        /// PenNo to pencode, LrgCorp to lrgcorp, WithOv1 to with_ovr1 and Per6Dt to per6dt, keeping
        /// the array layout described at Prepestcorp_calc's struct.
        /// </summary>
        public rpestcorp_calc[] Prepestcorp_calc(PenaltyCompIn.estcorp_calcDataTable DT)
        {
            int k = 0;
            var rp = new rpestcorp_calc[DT.Count + 1];

            foreach (PenaltyCompIn.estcorp_calcRow r in DT)
            {
                rp[k].pencode = r.PenNo;
                rp[k].assdate = r.AssDt;
                rp[k].autocomp = r.AutoCom;
                rp[k].currtax = r.CurrTax;
                rp[k].lrgcorp = r.LrgCorp;
                rp[k].phctax = r.PHCTax;
                rp[k].ovrfuel = r.OvrFuel;
                rp[k].ofuelam = r.OFuelam;
                rp[k].othcred = r.OthCred;
                rp[k].pyrtax = r.PYrTax;
                rp[k].excno = r.ExcNo;
                rp[k].excamt1 = r.ExcAmt1;
                rp[k].excamt2 = r.ExcAmt2;
                rp[k].excamt3 = r.ExcAmt3;
                rp[k].excamt4 = r.ExcAmt4;
                rp[k].opyamt1 = r.oPyAmt1;
                rp[k].opyamt2 = r.oPyAmt2;
                rp[k].opyamt3 = r.oPyAmt3;
                rp[k].opyamt4 = r.oPyAmt4;
                rp[k].overce = r.OvrCE;
                rp[k].oceamt = r.oCEamt;
                rp[k].with_ovr1 = r.WithOv1;
                rp[k].with_ovr2 = r.WithOv2;
                rp[k].with_ovr3 = r.WithOv3;
                rp[k].with_ovr4 = r.WithOv4;
                rp[k].with_ovr6 = r.WithOv6;
                rp[k].excamt6 = r.ExcAmt6;
                rp[k].opyamt6 = r.OPyAmt6;
                rp[k].mon_per = r.MonPer;
                rp[k].per1dt = r.Per1Dt;
                rp[k].per2dt = r.Per2Dt;
                rp[k].per3dt = r.Per3Dt;
                rp[k].per4dt = r.Per4Dt;
                rp[k].per6dt = r.Per6Dt;
                rp[k].perenddate = r.perenddate;
                rp[k].assbill = r.AssBill;
                k++;
            }

            return rp;
        }
        /// <summary>
        /// Copies each estcorp_other row under the same field names into an array sized one larger
        /// than the table.
        /// </summary>
        public rpestcorp_other[] Prepestcorp_other(PenaltyCompIn.estcorp_otherDataTable DT)
        {
            int k = 0;
            var rp = new rpestcorp_other[DT.Count + 1];

            foreach (PenaltyCompIn.estcorp_otherRow r in DT)
            {
                rp[k].ntype = r.ntype;
                rp[k].nqtr = r.nqtr;
                rp[k].txnNo = r.txnNo;
                rp[k].idate = r.idate;
                rp[k].namt = r.namt;
                k++;
            }

            return rp;
        }
        /// <summary>
        /// Copies every estind_calc column into the field of the same name; a missing or DBNull
        /// column throws through the typed row and ends RunComps with 9501.
        /// </summary>
        public rpestind_calc[] Prepestind_calc(PenaltyCompIn.estind_calcDataTable DT)
        {
            int k = 0;
            var rp = new rpestind_calc[DT.Count + 1];

            foreach (PenaltyCompIn.estind_calcRow r in DT)
            {
                rp[k].PenNo = r.PenNo;
                rp[k].AssDt = r.AssDt;
                rp[k].AutoCom = r.AutoCom;
                rp[k].CurrTax = r.CurrTax;
                rp[k].AGIExc = r.AGIExc;
                rp[k].NoPYSH = r.NoPYSH;
                rp[k].MarrSep = r.MarrSep;
                rp[k].NRAlien = r.NRAlien;
                rp[k].Dead = r.Dead;
                rp[k].DeathDt = r.DeathDt;
                rp[k].PYrTax = r.PYrTax;
                rp[k].ExcNo = r.ExcNo;
                rp[k].ExcAmt1 = r.ExcAmt1;
                rp[k].ExcAmt2 = r.ExcAmt2;
                rp[k].ExcAmt3 = r.ExcAmt3;
                rp[k].ExcAmt4 = r.ExcAmt4;
                rp[k].oPyAmt1 = r.oPyAmt1;
                rp[k].oPyAmt2 = r.oPyAmt2;
                rp[k].oPyAmt3 = r.oPyAmt3;
                rp[k].oPyAmt4 = r.oPyAmt4;
                rp[k].OvrCE = r.OvrCE;
                rp[k].oCEamt = r.oCEamt;
                rp[k].Farmer = r.Farmer;
                rp[k].WithOv1 = r.WithOv1;
                rp[k].WithOv2 = r.WithOv2;
                rp[k].WithOv3 = r.WithOv3;
                rp[k].WithOv4 = r.WithOv4;
                rp[k].WithOv6 = r.WithOv6;
                rp[k].ExcAmt6 = r.ExcAmt6;
                rp[k].OPyAmt6 = r.OPyAmt6;
                rp[k].MonPer = r.MonPer;
                rp[k].Per1Dt = r.Per1Dt;
                rp[k].Per2Dt = r.Per2Dt;
                rp[k].Per3Dt = r.Per3Dt;
                rp[k].Per4Dt = r.Per4Dt;
                rp[k].Per6Dt = r.Per6Dt;
                rp[k].FormYr = r.FormYr;
                rp[k].ExcpTb = r.ExcpTb;
                rp[k].WaivEnt = r.WaivEnt;
                rp[k].WaivPrt = r.WaivPrt;
                rp[k].WHPdDt = r.WHPdDt;
                rp[k].JntRet = r.JntRet;
                rp[k].OthTax = r.OthTax;
                rp[k].EICrd = r.EICrd;
                rp[k].CTCrd = r.CTCrd;
                rp[k].OFuelAm = r.OFuelAm;
                rp[k].HICrd = r.HICrd;
                rp[k].NPYrRet = r.NPYrRet;
                k++;
            }

            return rp;
        }
        /// <summary>
        /// Copies each estind_other row under the same names, exactly as Prepestcorp_other does for
        /// the corporate table.
        /// </summary>
        public rpestind_other[] Prepestind_other(PenaltyCompIn.estind_otherDataTable DT)
        {
            int k = 0;
            var rp = new rpestind_other[DT.Count + 1];

            foreach (PenaltyCompIn.estind_otherRow r in DT)
            {
                rp[k].ntype = r.ntype;
                rp[k].nqtr = r.nqtr;
                rp[k].txnNo = r.txnNo;
                rp[k].idate = r.idate;
                rp[k].namt = r.namt;
                k++;
            }

            return rp;
        }
        /// <summary>
        /// Copies the eight ftd_additional columns under the same names.
        /// </summary>
        public rpftd_additional[] Prepftd_additional(PenaltyCompIn.ftd_additionalDataTable DT)
        {
            int k = 0;
            var rp = new rpftd_additional[DT.Count + 1];

            foreach (PenaltyCompIn.ftd_additionalRow r in DT)
            {
                rp[k].convertmo = r.convertmo;
                rp[k].deptype = r.deptype;
                rp[k].elecdep = r.elecdep;
                rp[k].nenddate = r.nenddate;
                rp[k].nthrudate = r.nthrudate;
                rp[k].optmize = r.optmize;
                rp[k].waive = r.waive;
                rp[k].y2k = r.y2k;
                k++;
            }

            return rp;
        }
        /// <summary>
        /// Copies ftd_credits rows column by column into fields of the same names.
        /// </summary>
        public rpftd_credits[] Prepftd_credits(PenaltyCompIn.ftd_creditsDataTable DT)
        {
            int k = 0;
            var rp = new rpftd_credits[DT.Count + 1];

            foreach (PenaltyCompIn.ftd_creditsRow r in DT)
            {
                rp[k].hasoverdt = r.hasoverdt;
                rp[k].iavoid = r.iavoid;
                rp[k].namt = r.namt;
                rp[k].navail = r.navail;
                rp[k].ncalcno = r.ncalcno;
                rp[k].ndate = r.ndate;
                rp[k].pencode = r.pencode;
                rp[k].tc = r.tc;
                rp[k].txnNo = r.txnNo;
                k++;
            }

            return rp;
        }
        /// <summary>
        /// Copies ftd_desg rows, taking sortind from the row's shortind column.
        /// </summary>
        public rpftd_desg[] Prepftd_desg(PenaltyCompIn.ftd_desgDataTable DT)
        {
            int k = 0;
            var rp = new rpftd_desg[DT.Count + 1];

            foreach (PenaltyCompIn.ftd_desgRow r in DT)
            {
                rp[k].ncalcno = r.ncalcno;
                rp[k].nduedate = r.nduedate;
                rp[k].nenddate = r.nenddate;
                rp[k].pencode = r.pencode;
                rp[k].sortind = r.shortind;
                rp[k].specamt = r.specamt;
                rp[k].specamtind = r.specamtind;
                rp[k].txnNo = r.txnNo;
                k++;
            }

            return rp;
        }
        /// <summary>
        /// Copies the three ftd_makeupdates columns under the same names.
        /// </summary>
        public rpftd_makeupdates[] Prepftd_makeupdates(PenaltyCompIn.ftd_makeupdatesDataTable DT)
        {
            int k = 0;
            var rp = new rpftd_makeupdates[DT.Count + 1];

            foreach (PenaltyCompIn.ftd_makeupdatesRow r in DT)
            {
                rp[k].nliabmo = r.nliabmo;
                rp[k].nmakeup = r.nmakeup;
                rp[k].ntype = r.ntype;
                k++;
            }

            return rp;
        }
        /// <summary>
        /// Copies ftd_notice rows; noticedate takes the row's ddate and notice_amt its namt.
        /// </summary>
        public rpftd_notice[] Prepftd_notice(PenaltyCompIn.ftd_noticeDataTable DT)
        {
            int k = 0;
            var rp = new rpftd_notice[DT.Count + 1];

            foreach (PenaltyCompIn.ftd_noticeRow r in DT)
            {
                rp[k].noticedate = r.ddate;
                rp[k].immpay = r.immpay;
                rp[k].notice_amt = r.namt;
                rp[k].ncalcno = r.ncalcno;
                rp[k].pencode = r.pencode;

                k++;
            }

            return rp;
        }
        /// <summary>
        /// Copies all seven ftd_roft columns under the same names.
        /// </summary>
        public rpftd_roft[] Prepftd_roft(PenaltyCompIn.ftd_roftDataTable DT)
        {
            int k = 0;
            var rp = new rpftd_roft[DT.Count + 1];

            foreach (PenaltyCompIn.ftd_roftRow r in DT)
            {
                rp[k].liableft = r.liableft;
                rp[k].namt = r.namt;
                rp[k].ncalcno = r.ncalcno;
                rp[k].ndue = r.ndue;
                rp[k].nperend = r.nperend;
                rp[k].ntype = r.ntype;
                rp[k].pencode = r.pencode;
                k++;
            }

            return rp;
        }
        /// <summary>
        /// Copies ftp_agreements rows, taking calcno from the row's ncalcno.
        /// </summary>
        public rpftp_agreements[] Prepftp_agreements(PenaltyCompIn.ftp_agreementsDataTable DT)
        {
            int k = 0;
            var rp = new rpftp_agreements[DT.Count + 1];

            foreach (PenaltyCompIn.ftp_agreementsRow r in DT)
            {
                rp[k].end = r.end;
                rp[k].calcno = r.ncalcno;
                rp[k].npencode = r.npencode;
                rp[k].ntype = r.ntype;
                rp[k].start = r.start;
                k++;
            }

            return rp;
        }
        /// <summary>
        /// Copies all six ftp_asspayexist columns under the same names.
        /// </summary>
        public rpftp_asspayexist[] Prepftp_asspayexist(PenaltyCompIn.ftp_asspayexistDataTable DT)
        {
            int k = 0;
            var rp = new rpftp_asspayexist[DT.Count + 1];

            foreach (PenaltyCompIn.ftp_asspayexistRow r in DT)
            {
                rp[k].idate = r.idate;
                rp[k].namt = r.namt;
                rp[k].ncalcno = r.ncalcno;
                rp[k].npencode = r.npencode;
                rp[k].ntype = r.ntype;
                rp[k].txnNo = r.txnNo;
                k++;
            }

            return rp;
        }
        /// <summary>
        /// Copies ftp_calc rows under the same names, except that bankagr reads the F26BankAgr
        /// column.
        /// </summary>
        public rpftp_calc[] Prepftp_calc(PenaltyCompIn.ftp_calcDataTable DT)
        {
            int k = 0;
            var rp = new rpftp_calc[DT.Count + 1];

            foreach (PenaltyCompIn.ftp_calcRow r in DT)
            {
                rp[k].AutoCom = r.AutoCom;
                rp[k].Calcno = r.Calcno;
                rp[k].Fraud = r.Fraud;
                rp[k].IncRet = r.IncRet;
                rp[k].InsAgre = r.InsAgre;
                rp[k].InsEdDt = r.InsEdDt;
                rp[k].InsStDt = r.InsStDt;
                rp[k].OAssAmt = r.OAssAmt;
                rp[k].OAssDt = r.OAssDt;
                rp[k].On = r.On;
                rp[k].OvrAss = r.OvrAss;
                rp[k].PenNo = r.PenNo;

                rp[k].bankagr = r.F26BankAgr;

                k++;
            }

            return rp;
        }
        /// <summary>
        /// Copies ftp_not rows, reading levy and jprdy from the Levy and Jprdy columns.
        /// </summary>
        public rpftp_not[] Prepftp_not(PenaltyCompIn.ftp_notDataTable DT)
        {
            int k = 0;
            var rp = new rpftp_not[DT.Count + 1];

            foreach (PenaltyCompIn.ftp_notRow r in DT)
            {
                rp[k].AssDt = r.AssDt;
                rp[k].jprdy = r.Jprdy;
                rp[k].levy = r.Levy;
                rp[k].ncalcno = r.ncalcno;
                rp[k].npencode = r.npencode;
                rp[k].PenAmt = r.PenAmt;
                k++;
            }

            return rp;
        }
        /// <summary>
        /// Copies the six penmain columns under the same names.
        /// </summary>
        public rppenmain[] Preppenmain(PenaltyCompIn.penmainDataTable DT)
        {
            int k = 0;
            var rp = new rppenmain[DT.Count + 1];

            foreach (PenaltyCompIn.penmainRow r in DT)
            {
                rp[k].idue = r.idue;
                rp[k].iext = r.iext;
                rp[k].irec = r.irec;
                rp[k].ithru = r.ithru;
                rp[k].ncalcno = r.ncalcno;
                rp[k].npencode = r.npencode;
                k++;
            }

            return rp;
        }
        /// <summary>
        /// Walks Rows by index instead of foreach, which gives the same row order and the same
        /// trailing zero element. The string columns TxnComm, AbbrComm, XrefTIN and SOLComm are
        /// truncated by the marshaler to one less than their SizeConst, so a 30-character AbbrComm
        /// arrives as its first 25 characters.
        /// </summary>
        public rppentranscript[] PrepPenTranscript(PenaltyCompIn.PenTransFtmDataTable DFT)
        {
            var rpPenTranscript = new rppentranscript[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PenaltyCompIn.PenTransFtmRow r = (PenaltyCompIn.PenTransFtmRow)DFT.Rows[i];

                rpPenTranscript[i].PenCode = r.PenCode;
                rpPenTranscript[i].PNum = r.PNum;
                rpPenTranscript[i].iAdj = r.iAdj;
                rpPenTranscript[i].ModNo = r.ModNo;
                // Native and row names differ from here on (RecNo from TxnNo, IDNo from RefNo,
                // TCCD from TranCD), so these pairings have to be kept when columns are added or
                // renamed.
                rpPenTranscript[i].RecNo = r.TxnNo;
                rpPenTranscript[i].IDNo = r.RefNo;
                rpPenTranscript[i].TCCD = r.TranCD;
                rpPenTranscript[i].TxnDT = r.TxnDT;
                rpPenTranscript[i].TxnAmt = r.Amount;
                rpPenTranscript[i].AdjDT = r.AdjDate;
                rpPenTranscript[i].SuspDT = r.BlkDate;
                rpPenTranscript[i].TxnType = r.TranType;
                rpPenTranscript[i].Exclude = r.Exclude;
                rpPenTranscript[i].ExcCD = r.ExcCode;
                rpPenTranscript[i].GATTRed = r.GATTRed;
                rpPenTranscript[i].SuspCD = r.SuspCode;
                rpPenTranscript[i].TxnComm = r.TxnComm;
                rpPenTranscript[i].AbbrComm = r.AbbrComm;
                rpPenTranscript[i].AddedTxn = r.AddedTxn;
                rpPenTranscript[i].CancelTxn = r.CancelTxn;
                rpPenTranscript[i].XrefTIN = r.XrefTIN;
                rpPenTranscript[i].XrefPeriod = r.XrefPeriod;
                rpPenTranscript[i].XrefTaxType = r.XrefTaxType;
                rpPenTranscript[i].XrefRecNo = r.XrefRecNo;
                rpPenTranscript[i].DataSrc = r.DataSrc;
                rpPenTranscript[i].StatExp = r.StatExp;
                rpPenTranscript[i].SOLStDt = r.SOLStDt;
                rpPenTranscript[i].SOLStAm = r.SOLStAm;
                rpPenTranscript[i].IRSSOL = r.IRSSOL;
                rpPenTranscript[i].SOLComm = r.SOLComm;
                rpPenTranscript[i].PmRfAmt = r.PmRFAmt;
            }

            return rpPenTranscript;
        }
        /// <summary>
        /// Copies RunPen rows, with PenNo taken from the Ptag column.
        /// </summary>
        public rprunpen[] PrepRunPen(PenaltyCompIn.RunPenDataTable DT)
        {
            int k = 0;
            var rp = new rprunpen[DT.Count + 1];

            foreach (PenaltyCompIn.RunPenRow r in DT)
            {
                rp[k].callcode = r.callcode;
                rp[k].PenNo = r.Ptag;
                k++;
            }

            return rp;
        }
        /// <summary>
        /// Copies underint rows under the same names.
        /// </summary>
        public rpunderint[] Prepunderint(PenaltyCompIn.underintDataTable DT)
        {
            int k = 0;
            var rp = new rpunderint[DT.Count + 1];

            foreach (PenaltyCompIn.underintRow r in DT)
            {
                rp[k].begdate = r.begdate;
                rp[k].enddate = r.enddate;
                rp[k].rateUnder = r.rateUnder;
                k++;
            }

            return rp;
        }
        /// <summary>
        /// Only the identifying, GATT, hot and date columns come from the row. ModStatus is forced
        /// to 1, ModDesc to an empty string and TaxStatus to "Unknown", and the review, balance and
        /// claim fields are set to 0 or empty strings whatever the row holds.
        /// </summary>
        public rpmoduleL[] PrepRunMod(PenaltyCompIn.RunModFtmDataTable DFT)
        {
            var rpRunMod = new rpmoduleL[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PenaltyCompIn.RunModFtmRow r = (PenaltyCompIn.RunModFtmRow)DFT.Rows[i];

                rpRunMod[i].ModNo = r.ModNo;
                rpRunMod[i].JurCD = r.JurCD;
                rpRunMod[i].sIDNo = r.IDNo;
                rpRunMod[i].TaxType = r.TaxType;
                rpRunMod[i].TaxYear = r.TaxYear;
                rpRunMod[i].TaxMonth = r.TaxMonth;
                rpRunMod[i].ModStatus = 1;
                rpRunMod[i].ViewSel = r.ViewSel;
                rpRunMod[i].IntNo = r.IntNo;
                rpRunMod[i].DataSrc = r.DataSrc;
                rpRunMod[i].ModDesc = "";
                rpRunMod[i].TCList = r.TCList;
                rpRunMod[i].TCConverted = r.TCConverted;
                rpRunMod[i].GattOn = r.GattOn;
                rpRunMod[i].GattDT = r.GattDT;
                rpRunMod[i].GattAmount = r.GattAmount;
                rpRunMod[i].HotOn = r.HotOn;
                rpRunMod[i].HotDT = r.HotDT;
                rpRunMod[i].HotAmount = r.HotAmount;
                rpRunMod[i].GattMeth = r.GattMeth;
                rpRunMod[i].HotMeth = r.HotMeth;
                rpRunMod[i].ResetHot = r.ResetHot;
                // A zero date causes an index error and prevents estimates from running.
                rpRunMod[i].Hot2DT = r.Hot2DT == 0 ? 99991231 : r.Hot2DT;
                rpRunMod[i].NetOverDT = r.NetOverDT;
                rpRunMod[i].NetUnderDT = r.NetUnderDT;
                rpRunMod[i].OtherDT = r.OtherDT;
                rpRunMod[i].TaxStatus = "Unknown";
                rpRunMod[i].ASED = 0;
                rpRunMod[i].RDD = 0;
                rpRunMod[i].AAReviewDT = 0;
                rpRunMod[i].ArchiveStatus = 0;
                rpRunMod[i].NetPotUnder = 0;
                rpRunMod[i].NetPotOver = 0;
                rpRunMod[i].ComputedBal = 0;
                rpRunMod[i].LastRunDT = 0;
                rpRunMod[i].ClaimDT = 0;
                rpRunMod[i].ClaimOf = "";
                rpRunMod[i].ClaimAllowedDT = 0;
                rpRunMod[i].ClaimStatus = "";
                rpRunMod[i].IRSTaxStatus = "";                
                rpRunMod[i].TxnSOL = 0; // vb code has this
            }

            return rpRunMod;
        }       
        /// <summary>
        /// Makes two passes over the same index range: the first sets TableID to 1 for every real
        /// row, and the second copies the method columns. The passes touch different fields, so
        /// their order does not change the result; with 2 rows the TableIDs end as 1, 1 and 0 for
        /// the trailing element.
        /// </summary>
        public rpnmrec[] PrepCompMeth(PenaltyCompIn.CompMethFtmDataTable DFT)
        {
            var rp = new rpnmrec[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                rp[i].TableID = 1;
            }

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PenaltyCompIn.CompMethFtmRow r = (PenaltyCompIn.CompMethFtmRow)DFT.Rows[i];

                rp[i].CompMeth = r.CompMethod;
                rp[i].CompType = r.CompType;
                rp[i].Order = r.Order;
                rp[i].Bucket = r.Bucket;
                rp[i].Excess = r.Excess;
                rp[i].SubBuck = r.SubBucket;
            }

            return rp;
        }
        /// <summary>
        /// Turns each InDatFtm row into an rpinttbls element. jur and tblno come from parsing
        /// IntTable, so "INT12_3" gives 12 and 3, and a name that cannot be parsed gives 0 and 0
        /// without stopping the loop.
        /// </summary>
        public rpinttbls[] PrepIntDat(PenaltyCompIn.InDatFtmDataTable DFT)
        {
            var rp = new rpinttbls[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PenaltyCompIn.InDatFtmRow r = (PenaltyCompIn.InDatFtmRow)DFT.Rows[i];

                Int32 Jur = 0;
                Int32 TblNo = 0;
                GetJurAndTblNoFromIntTable(r.IntTable, ref Jur, ref TblNo);

                rp[i].jur = Jur;
                rp[i].tblno = TblNo;
                // If the column holds a fractional value, Convert.ToInt32 rounds rather than
                // truncates, with halves going to the even neighbour. It throws on DBNull or
                // out-of-range values, which RunComps turns into 9501.
                rp[i].beg_date = Convert.ToInt32(r.FromDate);
                rp[i].end_date = Convert.ToInt32(r.ToDate);
                rp[i].estimate = r.EstCode;
                // The four rates map by position: Rate1 to runder, Rate2 to rlcu, Rate3 to rover
                // and Rate4 to rgatt.
                rp[i].runder = r.Rate1;
                rp[i].rlcu = r.Rate2;
                rp[i].rover = r.Rate3;
                rp[i].rgatt = r.Rate4;
                rp[i].compcode = r.CompCode;
                rp[i].daysperyr = r.DaysYr;
                rp[i].compcd_op = r.CompCdOp;
            }

            return rp;
        }
        /// <summary>
        /// Copies RunSetFtm rows, mapping ModMeth to RunMeth, OutputDetail to CompType and CTest to
        /// TestDate.
        /// </summary>
        public rprunset[] PrepRunSet(PenaltyCompIn.RunSetFtmDataTable DFT)
        {
            var rp = new rprunset[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PenaltyCompIn.RunSetFtmRow r = (PenaltyCompIn.RunSetFtmRow)DFT.Rows[i];

                rp[i].RunSet = r.RunSet;
                rp[i].RunTodate = r.RunToDate;
                rp[i].CompMeth = r.CompMeth;
                rp[i].RunMeth = r.ModMeth;
                rp[i].CompType = r.OutputDetail;
                rp[i].CTag = r.CTag;
                rp[i].TestDate = r.CTest;
            }

            return rp;
        }
        /// <summary>
        /// tblno comes from the row's IntNo and SpecCode from SpecCDs, the latter cut to 24
        /// characters by its 25-character buffer.
        /// </summary>
        public rpdecrate[] PrepDecRate(PenaltyCompIn.DecRateDataTable DFT)
        {
            var rp = new rpdecrate[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PenaltyCompIn.DecRateRow r = (PenaltyCompIn.DecRateRow)DFT.Rows[i];

                rp[i].jurcd = r.JurCD;
                rp[i].tblno = r.IntNo;
                rp[i].SpecCode = r.SpecCDs;
            }

            return rp;
        }       
        /// <summary>
        /// code_desc and usedfor are sent empty for every code. prog_code gets the text form of
        /// ProgCode in a two-character buffer, so only one character survives: a value whose text
        /// is "7" arrives as "7", while "12" arrives as "1".
        /// </summary>
        public rptrancodes[] PrepTranCodes(PenaltyCompIn.TranCodeFtmDataTable DFT)
        {
            var rp = new rptrancodes[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PenaltyCompIn.TranCodeFtmRow r = (PenaltyCompIn.TranCodeFtmRow)DFT.Rows[i];

                rp[i].code = r.Code;
                rp[i].code_desc = "";
                rp[i].dbcr_sign = r.DbcrSign;
                rp[i].tran_type = r.TranType;
                rp[i].susp_code = r.SuspCode;
                rp[i].prog_code = r.ProgCode.ToString();
                rp[i].gattwd = r.GattWd;
                rp[i].usedfor = "";
            }

            return rp;
        }

        /// <summary>
        /// Reads the two integers that follow "INT", split at the underscores. "INT12_3" leaves
        /// "12_3", which splits into "12" and "3" and sets Jur 12 and TblNo 3. Spaces and double
        /// quotes are trimmed from both ends of each part, so "\"INT045_002\"" gives 45 and 2.
        /// </summary>
        private static void GetJurAndTblNoFromIntTable(string IntTable, ref Int32 Jur, ref Int32 TblNo)
        {         
            // The search is case-sensitive, and only the first "INT" counts. When it is absent,
            // IndexOf gives -1 and the substring starts at index 2, so "AB5_6" still yields 5 and
            // 6. Parts after a second underscore are ignored, so "INT1_2_3" gives 1 and 2.
            try
            {
                
                // Find the xxx_yyy string in INTxxx_yyy
                String JurTblString = IntTable.Substring(IntTable.IndexOf("INT", 0) + "INT".Length);

                // Parse the result into the xxx and yyy pieces
                String[] vals = JurTblString.Split('_');
                
                // Fill in the fields in the structure.
                Jur = (Convert.ToInt32(vals[0].Trim(' ', '"')));
                TblNo = (Convert.ToInt32(vals[1].Trim(' ', '"')));
            }
            catch
            {
                // If we encounter an error we'll punt. This function was used to
                // dissect the table names in the new database design of INT###_###.
                Console.WriteLine("GetJurAndTblNoFromIntTable(): Error prarsing JurCD and Int table: {0}", IntTable);
                // Any failure, such as a null name, a missing underscore or non-numeric text,
                // resets both outputs to 0, even when Jur was already parsed, so no half-parsed
                // pair is returned. The message goes only to the console, and the caller gets no
                // other signal.
                Jur = 0;
                TblNo = 0;
            }
        }

        private static void GetTaxYearAndMonthModRank(Int32 mod_rank, ref Int32 TaxYear, ref Int32 TaxMonth)
        {
            // This function takes the mod_rank value from our data tables
            // and parses it out into distinct TaxYear and TaxMonth components.
            try
            {
                // The ModTable module rank is a digit string in the form of CCYYMM... We want
                // to keep just the year and month.
                string st = mod_rank.ToString();
                
                TaxYear = Convert.ToInt32(st.Substring(0, 4));  
                TaxMonth = Convert.ToInt32(st.Substring(4, 2));
            }
            catch
            {
                // If we encounter an error we'll punt. This function was used to
                // dissect the module rank in the old database design.
                Console.WriteLine("GetTaxYearAndMonthModRank(): Error prarsing TaxYear and TaxMonth: {0}", mod_rank);
                TaxYear = 0;
                TaxMonth = 0;
            }
        }     
        //************************** End of PenaltyCompCSharpToC new Class
    }
    //************************** End of PenaltyCompCSharpToC Class
}
