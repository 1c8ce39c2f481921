/*
 * Converts an E48 export into a new DMI file in a single method that reports each outcome as an
 * integer code. The FCDU reader loads the file, the bytes are decoded as UTF-7, and GetTable
 * supplies sections framed by "@|~" and "~@|". Each section starts with a table name line followed
 * by CR-separated, tab-delimited records, and these fill the matching table of an ImportExportData
 * typed dataset. Once every section has parsed, a target path comes from _ind.IRSDataPath (IstoSys
 * or TPSSys feature) or a save dialog. CreateDMIFileFromE48 then creates the file and hands out
 * its module and interest datasets, which are filled from the imported tables, saved, and opened
 * in a new top-level window.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;

using FCDU;
using IxdaRix;

using System.IO;

namespace InterestNet
{
   public sealed partial class ImportExportModules :IDisposable
    {
        /// <summary>
        /// Imports an E48 file and saves its modules as a new DMI file.
        /// </summary>
        public int ProcessE48Import(string filePath)
        {
            // retVal is the one result returned at exitProc and stays 0 only when every stage
            // succeeds. The codes are: -1 read failure, -2 no start marker, -3 empty section, -4
            // empty table name, -5 bad field, bad row or unknown section, -7 failure while
            // building or saving the DMI, -8 failure opening it, -9 no target chosen. CreateFile
            // failures map to their code minus 5000. The missing data folder case returns -6
            // directly instead of going through retVal.
            int retVal = 0;

            // iString holds the current section text, first including its table name line and
            // then, after the cut below, only the records.
            string iString;

            // importDataSet collects every parsed section in typed tables. No DMI work starts
            // until all sections have parsed, so any parse failure exits before a target path is
            // asked for or a file is created.
            TypedDataSets.ImportExportData importDataSet = new TypedDataSets.ImportExportData();
            // Mod_Start is also the sequence the counting loop searches for, so the number of its
            // occurrences decides how many sections are requested from GetTable.
            string Mod_Start = "@|~";
            string Mod_End = "~@|";

            char separator = new char();
            separator = '\t';
            char recordSeparator = new char();
            recordSeparator = '\r';

            // The reader object is configured with FCDU_Bits7 before FCDU_ProcessData is called,
            // and that order is kept here.
            FCDU.Fcdu objectFCDU = new FCDU.Fcdu();

            // impString starts as a one-byte placeholder only because it is passed by ref;
            // FCDU_ProcessData supplies the file's bytes through it.
            byte[] impString = new byte[1];
            objectFCDU.FCDU_Bits7();

            // FCDU_ProcessData reads filePath with the 'd' argument as given; any non-zero result
            // ends the import with -1 before decoding is attempted.
            int result = objectFCDU.FCDU_ProcessData(filePath, ref impString, 'd');
            if (result != 0)
            {
                retVal = -1;
            }
            else
            {
                // The bytes are decoded as UTF-7. In that encoding a '+' begins a base64-encoded
                // run, so the text comes out as intended only if the export was written with the
                // same encoding.
                UTF7Encoding utfEncoding = new UTF7Encoding();
                string encodedString = utfEncoding.GetString(impString);
                // mod_CNT counts every occurrence of Mod_Start in the whole decoded text and sets
                // how many passes the section loop makes.
                int mod_CNT = 0;
                for (int i = 0; i < encodedString.Length; i++)
                {
                    // The scan stops once fewer than four characters remain from i, so a marker
                    // counts only if at least one character follows it. For a 10-character text,
                    // positions 0 to 6 are compared and the loop breaks at i = 7.
                    if (i + Mod_Start.Length > encodedString.Length - 1)
                    {
                        break;
                    }
                    // Substring of Mod_Start.Length characters is compared exactly, so the match
                    // is case- and character-sensitive.
                    if (encodedString.Substring(i, Mod_Start.Length) == Mod_Start)
                    {
                        mod_CNT = mod_CNT + 1;
                    } 
                }
                // Text with no start marker gives -2, and nothing else is read or created.
                if (mod_CNT == 0)
                {
                    retVal = -2;
                }
                else
                {
                    // One pass per counted marker. Each pass asks GetTable for a section framed by
                    // the two markers and loads that section into importDataSet.
                    for (int i = 0; i < mod_CNT; i++)
                    {

                        // GetTable receives the whole decoded text and both markers. An empty
                        // result stops the import with -3, even if earlier passes succeeded.
                        iString = GetTable(encodedString, Mod_Start, Mod_End);
                        if (iString.Length == 0)
                        {
                            retVal = -3;
                            goto exitProc;
                        }
                        // The table name is everything before the first CR of the section;
                        // "MODHDR\r\n1\t0..." gives "MODHDR". A section that begins with CR yields
                        // an empty name and -4.
                        string _tblName = iString.Substring(0, iString.IndexOf("\r"));
                        if (_tblName.Length == 0)
                        {
                            retVal = -4;
                            goto exitProc;
                        }
                        // Drops the name plus the two characters after it, which are the CR and,
                        // in CR LF text, its LF. Example: "TINS\r\nA1\tSmith\r\n" with a
                        // 4-character name becomes Substring(6), which is "A1\tSmith\r\n".
                        iString = iString.Substring(_tblName.Length + 2);
                        // Any exception while converting fields or adding rows ends up in the
                        // catch below with -5. Examples are a FormatException from an empty or
                        // non-numeric numeric field, or an OverflowException for a number outside
                        // Int32.
                        try
                        {
                            // The name is upper-cased before matching, so "modhdr" and "MODHDR"
                            // load the same table.
                            switch (_tblName.ToUpper())
                            {
                                case "SYSINFO_EXPORT":
                                    // Split on CR always leaves one element after the last CR, and
                                    // each loop stops at Count() - 1 to skip it. The last record
                                    // is therefore read only if a CR follows it. Example:
                                    // "7\t1\t2.5\r\n" splits into "7\t1\t2.5" and "\n", and only
                                    // the first is parsed.
                                    string[] Line_1 = iString.Split(recordSeparator);
                                    // The same record pattern applies in every case below: one new
                                    // typed row per line, then one Add call after its fields are
                                    // set.
                                    for (int ii = 0; ii < Line_1.Count() - 1; ii++)
                                    {
                                        TypedDataSets.ImportExportData.SYSINFO_EXPORTRow s_Row = importDataSet.SYSINFO_EXPORT.NewSYSINFO_EXPORTRow();
                                        // Field index j selects the column. Extra fields beyond
                                        // the known indexes are ignored, and a line with fewer
                                        // fields leaves the remaining columns unassigned in that
                                        // row.
                                        string[] subField_1 = Line_1[ii].Split(separator);
                                        for (int j = 0; j < subField_1.Count(); j++)
                                        {
                                            if (j == 0) { s_Row.accesscode = Convert.ToInt32(subField_1[j]); }
                                            if (j == 1) { s_Row.accesstype = Convert.ToInt32(subField_1[j]); }
                                            if (j == 2) { s_Row.release = Convert.ToDouble(subField_1[j]); }
                                        }
                                        // AddSYSINFO_EXPORTRow throws if the row breaks a
                                        // constraint the table defines, which also leads to -5.
                                        // The SYSINFO_EXPORT rows are parsed but not copied into
                                        // the DMI datasets below.
                                        importDataSet.SYSINFO_EXPORT.AddSYSINFO_EXPORTRow(s_Row);
                                    }
                                    break;
                                // NETTINS sections are accepted so they do not trigger the
                                // unknown-table -5, but their records are not loaded.
                                case "NETTINS":
                                    break;
                                case "DECINTTBLS":
                                    // DECINTTBLS lines describe interest tables by jurisdiction
                                    // and table number. The header and code text fields are
                                    // trimmed, and the two numbers must parse as Int32.
                                    string[] Line_3 = iString.Split(recordSeparator);
                                    for (int ii = 0; ii < Line_3.Count() - 1; ii++)
                                    {
                                        TypedDataSets.ImportExportData.DECINTTBLSRow s_Row = importDataSet.DECINTTBLS.NewDECINTTBLSRow();
                                        string[] subField_3 = Line_3[ii].Split(separator);
                                        for (int j = 0; j < subField_3.Count(); j++)
                                        {
                                            // jurcd and intno are fields 0 and 1; intno later
                                            // decides whether the table and its INT rows are
                                            // copied.
                                            if (j == 0) { s_Row.jurcd = Convert.ToInt32(subField_3[j]); }
                                            if (j == 1) { s_Row.intno = Convert.ToInt32(subField_3[j]); }
                                            if (j == 2) { s_Row.hdrund = subField_3[j].Trim(); }
                                            if (j == 3) { s_Row.hdrlcu = subField_3[j].Trim(); }
                                            if (j == 4) { s_Row.hdrovr = subField_3[j].Trim(); }
                                            if (j == 5) { s_Row.hdrgatt = subField_3[j].Trim(); }
                                            if (j == 6) { s_Row.speccds = subField_3[j].Trim(); }
                                        }
                                        // Rows are kept in file order; the copy step later walks
                                        // this table in that order.
                                        importDataSet.DECINTTBLS.AddDECINTTBLSRow(s_Row);
                                    }
                                    break;
                                case "INT":
                                    // INT lines hold the rate rows for interest tables, tied to
                                    // DECINTTBLS by intno. They are copied later only for tables
                                    // that are new to _ind.JurInt.DecIntTbls.
                                    string[] Line_4 = iString.Split(recordSeparator);
                                    for (int ii = 0; ii < Line_4.Count() - 1; ii++)
                                    {
                                        TypedDataSets.ImportExportData.INTRow s_Row = importDataSet.INT.NewINTRow();
                                        string[] subField_4 = Line_4[ii].Split(separator);
                                        for (int j = 0; j < subField_4.Count(); j++)
                                        {
                                            if (j == 0) { s_Row.intno = Convert.ToInt32(subField_4[j]); }
                                            // begdate and enddate are parsed as plain Int32
                                            // values, not as dates, and are copied unchanged.
                                            if (j == 1) { s_Row.begdate = Convert.ToInt32(subField_4[j]); }
                                            if (j == 2) { s_Row.enddate = Convert.ToInt32(subField_4[j]); }
                                            // Fields 3 to 6 are the four rate values, parsed as
                                            // doubles with the current culture.
                                            if (j == 3) { s_Row.runder = Convert.ToDouble(subField_4[j]); }
                                            if (j == 4) { s_Row.rlcu = Convert.ToDouble(subField_4[j]); }
                                            if (j == 5) { s_Row.rover = Convert.ToDouble(subField_4[j]); }
                                            if (j == 6) { s_Row.rgatt = Convert.ToDouble(subField_4[j]); }
                                            if (j == 7) { s_Row.compcd = Convert.ToInt32(subField_4[j]); }
                                            if (j == 8) { s_Row.dayscd = Convert.ToInt32(subField_4[j]); }
                                            if (j == 9) { s_Row.compop = Convert.ToInt32(subField_4[j]); }
                                        }
                                        importDataSet.INT.AddINTRow(s_Row);
                                    }
                                    break;
                                case "MODSUMM":
                                    // MODSUMM lines give one summary per module. period is kept as
                                    // an integer whose first four digits later become the year and
                                    // the next two the month.
                                    string[] Line_5 = iString.Split(recordSeparator);
                                    for (int ii = 0; ii < Line_5.Count() - 1; ii++)
                                    {
                                        TypedDataSets.ImportExportData.MODSUMMRow s_Row = importDataSet.MODSUMM.NewMODSUMMRow();
                                        string[] subField_5 = Line_5[ii].Split(separator);
                                        for (int j = 0; j < subField_5.Count(); j++)
                                        {
                                            if (j == 0) { s_Row.modno = Convert.ToInt32(subField_5[j]); }
                                            // tin is the only text field here and is trimmed; all
                                            // other MODSUMM fields must parse as Int32.
                                            if (j == 1) { s_Row.tin = subField_5[j].Trim(); }
                                            if (j == 2) { s_Row.taxtype = Convert.ToInt32(subField_5[j]); }
                                            if (j == 3) { s_Row.period = Convert.ToInt32(subField_5[j]); }
                                            if (j == 4) { s_Row.modstat = Convert.ToInt32(subField_5[j]); }
                                            if (j == 5) { s_Row.intno = Convert.ToInt32(subField_5[j]); }
                                            if (j == 6) { s_Row.tccd = Convert.ToInt32(subField_5[j]); }
                                            if (j == 7) { s_Row.jurcd = Convert.ToInt32(subField_5[j]); }

                                        }
                                        // Each MODSUMM row later needs a MODHDR row with the same
                                        // modno when the Module table is built.
                                        importDataSet.MODSUMM.AddMODSUMMRow(s_Row);
                                    }
                                    break;
                                case "TINS":
                                    // TINS lines carry an identifier and a name; both are trimmed
                                    // text, so these fields fail only if a row constraint is
                                    // broken.
                                    string[] Line_6 = iString.Split(recordSeparator);
                                    for (int ii = 0; ii < Line_6.Count() - 1; ii++)
                                    {
                                        TypedDataSets.ImportExportData.TINSRow s_Row = importDataSet.TINS.NewTINSRow();
                                        string[] subField_6 = Line_6[ii].Split(separator);
                                        for (int j = 0; j < subField_6.Count(); j++)
                                        {
                                            if (j == 0) { s_Row.tin = subField_6[j].Trim(); }
                                            if (j == 1) { s_Row.tpname = subField_6[j].Trim(); }
                                        }
                                        // Every TINS row is later copied into the module dataset's
                                        // TIN table.
                                        importDataSet.TINS.AddTINSRow(s_Row);
                                    }
                                    break;
                                case "MODHDR":
                                    // MODHDR lines have 28 fields (indexes 0 to 27) of header
                                    // values per module. The row count of this table later becomes
                                    // ModCount, and rows are looked up by modno with FindBymodno.
                                    string[] Line_7 = iString.Split(recordSeparator);
                                    for (int ii = 0; ii < Line_7.Count() - 1; ii++)
                                    {
                                        TypedDataSets.ImportExportData.MODHDRRow s_Row = importDataSet.MODHDR.NewMODHDRRow();
                                        // A line shorter than 28 fields leaves the later columns
                                        // unassigned; they are still read when the Module row is
                                        // built.
                                        string[] subField_7 = Line_7[ii].Split(separator);
                                            for (int j = 0; j < subField_7.Count(); j++)
                                            {
                                                if (j == 0) { s_Row.modno = Convert.ToInt32(subField_7[j]); }
                                                if (j == 1) { s_Row.gatton = Convert.ToInt32(subField_7[j]); }
                                                if (j == 2) { s_Row.gattdt = Convert.ToInt32(subField_7[j]); }
                                                if (j == 3) { s_Row.gattamt = Convert.ToDouble(subField_7[j]); }
                                                if (j == 4) { s_Row.hoton = Convert.ToInt32(subField_7[j]); }
                                                if (j == 5) { s_Row.hotdt = Convert.ToInt32(subField_7[j]); }
                                                if (j == 6) { s_Row.hotamt = Convert.ToDouble(subField_7[j]); }
                                                if (j == 7) { s_Row.gattmth = Convert.ToInt32(subField_7[j]); }
                                                if (j == 8) { s_Row.hotmth = Convert.ToInt32(subField_7[j]); }
                                                if (j == 9) { s_Row.hotreset = Convert.ToInt32(subField_7[j]); }
                                                if (j == 10) { s_Row.hotdt2 = Convert.ToInt32(subField_7[j]); }
                                                if (j == 11) { s_Row.netovdt = Convert.ToInt32(subField_7[j]); }
                                                if (j == 12) { s_Row.netundt = Convert.ToInt32(subField_7[j]); }
                                                if (j == 13) { s_Row.netsudt = Convert.ToInt32(subField_7[j]); }
                                                if (j == 14) { s_Row.assdt = Convert.ToInt32(subField_7[j]); }
                                                // taxstat, clmof and clmstat are the only trimmed
                                                // text fields in MODHDR; every other field must
                                                // parse as a number.
                                                if (j == 15) { s_Row.taxstat = subField_7[j].Trim(); }
                                                if (j == 16) { s_Row.ased = Convert.ToInt32(subField_7[j]); }
                                                if (j == 17) { s_Row.rdd = Convert.ToInt32(subField_7[j]); }
                                                if (j == 18) { s_Row.aarevdt = Convert.ToInt32(subField_7[j]); }
                                                if (j == 19) { s_Row.arcstat = Convert.ToInt32(subField_7[j]); }
                                                if (j == 20) { s_Row.netpund = Convert.ToDouble(subField_7[j]); }
                                                if (j == 21) { s_Row.netpovr = Convert.ToDouble(subField_7[j]); }
                                                if (j == 22) { s_Row.compbal = Convert.ToDouble(subField_7[j]); }
                                                if (j == 23) { s_Row.lstrndt = Convert.ToInt32(subField_7[j]); }
                                                if (j == 24) { s_Row.clmdt = Convert.ToInt32(subField_7[j]); }
                                                // clmof is text although the surrounding claim
                                                // fields are numeric; all of them are copied into
                                                // Module row columns.
                                                if (j == 25) { s_Row.clmof = subField_7[j].Trim(); }
                                                if (j == 26) { s_Row.clmall = Convert.ToInt32(subField_7[j]); }
                                                if (j == 27) { s_Row.clmstat = subField_7[j].Trim();  }
                                            }
                                        // When MODHDR has a primary key on modno, as FindBymodno
                                        // implies, a duplicate modno makes this Add throw and the
                                        // import ends with -5.
                                        importDataSet.MODHDR.AddMODHDRRow(s_Row);
                                    }
                                    break;
                                case "TRANSCRIPT":
                                    // TRANSCRIPT lines have 27 fields (indexes 0 to 26) per
                                    // transaction, keyed by modno and recno.
                                    string[] Line_8 = iString.Split(recordSeparator);
                                    for (int ii = 0; ii < Line_8.Count() - 1; ii++)
                                    {
                                        TypedDataSets.ImportExportData.TRANSCRIPTRow s_Row = importDataSet.TRANSCRIPT.NewTRANSCRIPTRow();
                                        string[] subField_8 = Line_8[ii].Split(separator);
                                            for (int j = 0; j < subField_8.Count(); j++)
                                            {
                                                if (j == 0) { s_Row.modno = Convert.ToInt32(subField_8[j]); }
                                                if (j == 1) { s_Row.recno = Convert.ToInt32(subField_8[j]); }
                                                if (j == 2) { s_Row.idno = Convert.ToInt32(subField_8[j]); }
                                                if (j == 3) { s_Row.tccd = Convert.ToInt32(subField_8[j]); }
                                                if (j == 4) { s_Row.txndt = Convert.ToInt32(subField_8[j]); }
                                                if (j == 5) { s_Row.txnamt = Convert.ToDouble(subField_8[j]); }
                                                if (j == 6) { s_Row.adjdt = Convert.ToInt32(subField_8[j]); }
                                                if (j == 7) { s_Row.suspdt = Convert.ToInt32(subField_8[j]); }
                                                if (j == 8) { s_Row.txntype = Convert.ToInt32(subField_8[j]); }
                                                if (j == 9) { s_Row.exclude = Convert.ToInt32(subField_8[j]); }
                                                if (j == 10) { s_Row.exccd = Convert.ToInt32(subField_8[j]); }
                                                if (j == 11) { s_Row.gattred = Convert.ToInt32(subField_8[j]); }
                                                if (j == 12) { s_Row.suspcd = Convert.ToInt32(subField_8[j]); }
                                                // Comment fields txncomm, abbrcom, xreftin and
                                                // solcomm are trimmed text; the others are numeric.
                                                if (j == 13) { s_Row.txncomm = subField_8[j].Trim(); }
                                                if (j == 14) { s_Row.abbrcom = subField_8[j].Trim(); }
                                                if (j == 15) { s_Row.addedtxn = Convert.ToInt32(subField_8[j]); }
                                                if (j == 16) { s_Row.canceltxn = Convert.ToInt32(subField_8[j]); }
                                                if (j == 17) { s_Row.xreftin = subField_8[j].Trim(); }
                                                // xrefperiod follows the same YYYYMM integer layout
                                                // as MODSUMM's period, and 0 means no
                                                // cross-reference period.
                                                if (j == 18) { s_Row.xrefperiod = Convert.ToInt32(subField_8[j]); }
                                                if (j == 19) { s_Row.xreftaxtype = Convert.ToInt32(subField_8[j]); }
                                                if (j == 20) { s_Row.xrefrecno = Convert.ToInt32(subField_8[j]); }
                                                if (j == 21) { s_Row.datasrc = Convert.ToInt32(subField_8[j]); }
                                                if (j == 22) { s_Row.statexp = Convert.ToInt32(subField_8[j]); }
                                                if (j == 23) { s_Row.solstdt = Convert.ToInt32(subField_8[j]); }
                                                if (j == 24) { s_Row.solstam = Convert.ToDouble(subField_8[j]); }
                                                if (j == 25) { s_Row.irssol = Convert.ToInt32(subField_8[j]); }
                                                if (j == 26) { s_Row.solcomm = subField_8[j].Trim(); }
                                            }
                                        // Each TRANSCRIPT row becomes one Transcript row in the
                                        // module dataset.
                                        importDataSet.TRANSCRIPT.AddTRANSCRIPTRow(s_Row);
                                    }
                                    break;
                                case "RESTRMOD":
                                    // RESTRMOD lines hold a group number, two sets of TIN, type,
                                    // start period, end period and status, and a jurisdiction
                                    // code, 12 fields in all.
                                    string[] Line_9 = iString.Split(recordSeparator);
                                    for (int ii = 0; ii < Line_9.Count() - 1; ii++)
                                    {
                                        TypedDataSets.ImportExportData.RESTRMODRow s_Row = importDataSet.RESTRMOD.NewRESTRMODRow();
                                        string[] subField_9 = Line_9[ii].Split(separator);
                                        for (int j = 0; j < subField_9.Count(); j++)
                                        {
                                            if (j == 0) { s_Row.group = Convert.ToInt32(subField_9[j]); }
                                            // tin_1 and tin_2 are trimmed text; the period bounds
                                            // are parsed as Int32 without being split into year
                                            // and month.
                                            if (j == 1) { s_Row.tin_1 = subField_9[j].Trim(); }
                                            if (j == 2) { s_Row.type_1 = Convert.ToInt32(subField_9[j]); }
                                            if (j == 3) { s_Row.stper_1 = Convert.ToInt32(subField_9[j]); }
                                            if (j == 4) { s_Row.enper_1 = Convert.ToInt32(subField_9[j]); }
                                            if (j == 5) { s_Row.stat_1 = Convert.ToInt32(subField_9[j]); }
                                            if (j == 6) { s_Row.tin_2 = subField_9[j].Trim(); }
                                            if (j == 7) { s_Row.type_2 = Convert.ToInt32(subField_9[j]); }
                                            if (j == 8) { s_Row.stper_2 = Convert.ToInt32(subField_9[j]); }
                                            if (j == 9) { s_Row.enper_2 = Convert.ToInt32(subField_9[j]); }
                                            if (j == 10) { s_Row.stat_2 = Convert.ToInt32(subField_9[j]); }
                                            if (j == 11) { s_Row.jurcd = Convert.ToInt32(subField_9[j]); }
                                        }
                                        importDataSet.RESTRMOD.AddRESTRMODRow(s_Row);
                                    }
                                    break;
                                case "SOLEXT_RECTRAN":
                                    // SOLEXT_RECTRAN lines add five values per transcript record,
                                    // matched to a transaction by modno and recno.
                                    string[] Line_10 = iString.Split(recordSeparator);
                                    for (int ii = 0; ii < Line_10.Count() - 1; ii++)
                                    {
                                        TypedDataSets.ImportExportData.SOLEXT_RECTRANRow s_Row = importDataSet.SOLEXT_RECTRAN.NewSOLEXT_RECTRANRow();
                                        string[] subField_10 = Line_10[ii].Split(separator);
                                        for (int j = 0; j < subField_10.Count(); j++)
                                        {
                                            if (j == 0) { s_Row.modno = Convert.ToInt32(subField_10[j]); }
                                            if (j == 1) { s_Row.recno = Convert.ToInt32(subField_10[j]); }
                                            if (j == 2) { s_Row.spgttam = Convert.ToDouble(subField_10[j]); }
                                            if (j == 3) { s_Row.spstat = Convert.ToInt32(subField_10[j]); }
                                            if (j == 4) { s_Row.spenddt = Convert.ToInt32(subField_10[j]); }
                                        }
                                        // These rows are later copied one-to-one into
                                        // SOLProfileExt.
                                        importDataSet.SOLEXT_RECTRAN.AddSOLEXT_RECTRANRow(s_Row);
                                    }
                                    break;
                                case "SOLPROF_TXNS":
                                    // SOLPROF_TXNS lines list profile transactions per module and
                                    // record number, with six fields each.
                                    string[] Line_11 = iString.Split(recordSeparator);
                                    for (int ii = 0; ii < Line_11.Count() - 1; ii++)
                                    {
                                        TypedDataSets.ImportExportData.SOLPROF_TXNSRow s_Row = importDataSet.SOLPROF_TXNS.NewSOLPROF_TXNSRow();
                                        string[] subField_11 = Line_11[ii].Split(separator);
                                        for (int j = 0; j < subField_11.Count(); j++)
                                        {
                                            if (j == 0) { s_Row.modno = Convert.ToInt32(subField_11[j]); }
                                            if (j == 1) { s_Row.recno = Convert.ToInt32(subField_11[j]); }
                                            if (j == 2) { s_Row.txnno = Convert.ToInt32(subField_11[j]); }
                                            if (j == 3) { s_Row.amount = Convert.ToDouble(subField_11[j]); }
                                            if (j == 4) { s_Row.suspdt = Convert.ToInt32(subField_11[j]); }
                                            if (j == 5) { s_Row.adjdt = Convert.ToInt32(subField_11[j]); }
                                        }
                                        // These rows are later copied one-to-one into
                                        // SOLProfileTxns.
                                        importDataSet.SOLPROF_TXNS.AddSOLPROF_TXNSRow(s_Row);
                                    }
                                    break;
                                // Any other table name stops the whole import with -5, and no
                                // later sections are read.
                                default:
                                    retVal = -5;
                                    goto exitProc;
                            }
                        }
                        catch
                        {
                            // Conversion and row errors share -5 with unknown table names, so the
                            // code alone does not tell which happened.
                            retVal = -5;
                            goto exitProc;
                        }

                    }
                    // replace the e48 file extension with a dmi file extension
                    String destination_FilePath = Path.ChangeExtension(filePath, ".DMI");
                    
                    // Both datasets stay null until CreateFile has run and CreateDMI hands them
                    // out. They are filled here and assigned back before SaveNewFile.
                    TypedDataSets.dsModule tmpModuleDataset = null;
                    TypedDataSets.CustInt tmpCustIntDataset = null;

                    // temp_DMIName holds the sentinel "canceled" until a target path is chosen. If
                    // the value is still "canceled" at the check below, the method returns -9.
                    object temp_DMIName = "canceled";
                     
                    // The bitwise | evaluates both Contains calls. Either feature skips the dialog
                    // and targets the data folder with the DMI file name; C:\in\case.e48 with
                    // IRSDataPath D:\data gives D:\data\case.DMI.
                    if ((_ind.Features.Contains(Features.IstoSys))|(_ind.Features.Contains(Features.TPSSys)))
                    {
                        if (System.IO.Directory.Exists(_ind.IRSDataPath))
                        {
                            // The data folder path is joined with a literal backslash, so
                            // IRSDataPath is expected without a trailing separator; with one, the
                            // result contains a doubled separator.
                            temp_DMIName = _ind.IRSDataPath +@"\"+ Path.GetFileName(destination_FilePath);
                        }
                        else
                        {
                            // A missing data folder returns -6 immediately, after parsing but
                            // before anything is written.
                            return -6;
                        }
                    }else
                    {
                        // Create a new SaveFileDialog control and set its properties.
                        SaveFileDialog sfd = new SaveFileDialog();
                        // The dialog opens with the E48 path changed to a .DMI extension as the
                        // proposed name, and offers only the *.DMI filter.
                        sfd.FileName = destination_FilePath;
                        sfd.Filter = "Save as InterestNet File (*.DMI)|*.DMI";
                        sfd.Title = "Save DMI File";
                        // Display the SaveFileDialog by calling its ShowDialog method.
                        if (sfd.ShowDialog(_IC.MainFrm) == DialogResult.OK)
                        {
                            // Choosing the path of the file already open as
                            // _IC.CurrentDataFile.FilePath leaves the sentinel in place, so that
                            // choice returns -9 just like Cancel.
                            if (sfd.FileName != _IC.CurrentDataFile.FilePath)
                            {
                                temp_DMIName = sfd.FileName;
                            }
                        }

                    }
                    // Only a chosen path reaches file creation. Both the feature branch and an
                    // accepted dialog replace the sentinel.
                    if (temp_DMIName.ToString() != "canceled")
                    {
                        try
                        {
                            // The using block disposes CreateDMI on every way out, including the
                            // goto jumps to exitProc and exceptions handed to the catch below.
                            using (CreateDMIFileFromE48 CreateDMI = new CreateDMIFileFromE48(temp_DMIName.ToString()))
                            {
                                // Header values: the version comes from _ind, the file name is the
                                // target name without extension, and client and user fields are
                                // left empty.
                                CreateDMI.NVersion = _ind.NVersion;
                                CreateDMI.ClienName = "";
                                CreateDMI.FileName = Path.GetFileNameWithoutExtension(temp_DMIName.ToString());
                                CreateDMI.UserInit = "";
                                CreateDMI.UserName = "";
                                CreateDMI.UserOffice = "";
                                CreateDMI.UserComments = "";
                                // ModCount is taken from the MODHDR row count, not from MODSUMM,
                                // so the two sections are expected to list the same modules.
                                CreateDMI.ModCount = importDataSet.MODHDR.Count;
                                // CreateFile must run before TmpModule and TmpCustInt are read. A
                                // non-zero code k becomes k - 5000; for example, 2 is returned as
                                // -4998.
                                int e48Result = CreateDMI.CreateFile();
                                if (e48Result != 0) { retVal = e48Result - 5000; goto exitProc; }
                                // tmpModuleDataset is the module dataset CreateDMI exposes, and
                                // the TIN, Module, Transcript, RestrictedModRng and SOLProfile
                                // tables below are added to it.
                                tmpModuleDataset = CreateDMI.TmpModule;
                                foreach (TypedDataSets.ImportExportData.TINSRow tinsRow in importDataSet.TINS)
                                {
                                    // add any downloaded TIN to Module ds
                                    TypedDataSets.dsModule.TINRow m_row = tmpModuleDataset.TIN.NewTINRow();
                                    // Each imported TIN is copied with its name, and UserAdded is
                                    // set to 0 on every one.
                                    m_row.IDNo = tinsRow.tin;
                                    m_row.TPName = tinsRow.tpname;
                                    m_row.UserAdded = 0;
                                    tmpModuleDataset.TIN.AddTINRow(m_row);
                                }

                                // tmpCustIntDataset receives only interest tables that are not
                                // already present in the jurisdiction data.
                                tmpCustIntDataset = CreateDMI.TmpCustInt;
                                foreach (TypedDataSets.ImportExportData.DECINTTBLSRow DecIntRow in importDataSet.DECINTTBLS)
                                {
                                    // check if Int_table exists
                                    if (_ind.JurInt.DecIntTbls.FindByIntNo(DecIntRow.intno) == null)
                                    {
                                        // The header text fields were already trimmed during
                                        // parsing and are copied unchanged.
                                        TypedDataSets.CustInt.DecIntTblsRow m_row = tmpCustIntDataset.DecIntTbls.NewDecIntTblsRow();
                                        m_row.JurCD = DecIntRow.jurcd;
                                        m_row.IntNo = DecIntRow.intno;
                                        m_row.HdrUnd = DecIntRow.hdrund;
                                        m_row.HdrLCU = DecIntRow.hdrlcu;
                                        m_row.HdrOvr = DecIntRow.hdrovr;
                                        m_row.HdrGATT = DecIntRow.hdrgatt;
                                        m_row.SpecCDs = DecIntRow.speccds;
                                        tmpCustIntDataset.DecIntTbls.AddDecIntTblsRow(m_row);

                                        /*process INT Records*/
                                        foreach (TypedDataSets.ImportExportData.INTRow intRow in importDataSet.INT.Select("intno = " + DecIntRow.intno))
                                        {
                                            TypedDataSets.CustInt.InterestTblsRow m_row2 = tmpCustIntDataset.InterestTbls.NewInterestTblsRow();
                                            m_row2.IntNo = intRow.intno;
                                            m_row2.BegDate = intRow.begdate;
                                            m_row2.EndDate = intRow.enddate;
                                            m_row2.RUnder = intRow.runder;
                                            m_row2.RLCU = intRow.rlcu;
                                            m_row2.ROver = intRow.rover;
                                            m_row2.RGATT = intRow.rgatt;
                                            m_row2.CompCD = intRow.compcd;
                                            m_row2.DaysCD = intRow.dayscd;
                                            m_row2.CompOP = intRow.compop;
                                            tmpCustIntDataset.InterestTbls.AddInterestTblsRow(m_row2);
                                        }
                                    }
                                }

                                // Each module joins its MODSUMM row with the MODHDR row of the
                                // same modno. If none exists, FindBymodno returns null, the first
                                // modHdrRow access throws, and the outer catch returns -7.
                                foreach (TypedDataSets.ImportExportData.MODSUMMRow modSummRow in importDataSet.MODSUMM)
                                {
                                    TypedDataSets.ImportExportData.MODHDRRow modHdrRow = importDataSet.MODHDR.FindBymodno(modSummRow.modno);
                                    TypedDataSets.dsModule.ModuleRow m_row = tmpModuleDataset.Module.NewModuleRow();
                                    m_row.ModNo = modSummRow.modno;
                                    m_row.JurCD = modSummRow.jurcd;
                                    m_row.IDNo = modSummRow.tin;
                                    m_row.TaxType = modSummRow.taxtype;
                                    // The period is split as text: 202403 gives TaxYear 2024 and
                                    // TaxMonth 3. A period with fewer than six digits makes
                                    // Substring throw, which ends in -7.
                                    m_row.TaxYear = Convert.ToInt32(modSummRow.period.ToString().Substring(0, 4));
                                    m_row.TaxMonth = Convert.ToInt32(modSummRow.period.ToString().Substring(4, 2));
                                    m_row.ModStatus = modSummRow.modstat;
                                    // Values the export does not carry get fixed defaults:
                                    // ViewSel, DataSrc, TCConverted and TxnSOL are 0, and ModDesc
                                    // and IRSTaxStatus are empty.
                                    m_row.ViewSel = 0;
                                    m_row.IntNo = modSummRow.intno;
                                    m_row.DataSrc = 0;
                                    m_row.ModDesc = "";
                                    // TCList takes MODSUMM's tccd.
                                    m_row.TCList = modSummRow.tccd;
                                    m_row.TCConverted = 0;
                                    // Every header value below comes from the matching MODHDR row.
                                    // Unassigned MODHDR columns from a short line are read here as
                                    // well.
                                    m_row.GattOn = modHdrRow.gatton;
                                    m_row.GattDT = modHdrRow.gattdt;
                                    m_row.GattAmount = modHdrRow.gattamt;
                                    m_row.HotOn = modHdrRow.hoton;
                                    m_row.HotDT = modHdrRow.hotdt;
                                    m_row.HotAmount = modHdrRow.hotamt;
                                    m_row.GattMeth = modHdrRow.gattmth;
                                    m_row.HotMeth = modHdrRow.hotmth;
                                    m_row.ResetHot = modHdrRow.hotreset;
                                    m_row.Hot2DT = modHdrRow.hotdt2;
                                    m_row.NetOverDT = modHdrRow.netovdt;
                                    m_row.NetUnderDT = modHdrRow.netundt;
                                    // OtherDT takes MODHDR's assdt.
                                    m_row.OtherDT = modHdrRow.assdt;
                                    m_row.TaxStatus = modHdrRow.taxstat;
                                    m_row.ASED = modHdrRow.ased;
                                    m_row.RDD = modHdrRow.rdd;
                                    m_row.AAReviewDT = modHdrRow.aarevdt;
                                    m_row.ArchiveStatus = modHdrRow.arcstat;
                                    m_row.NetPotUnder = modHdrRow.netpund;
                                    m_row.NetPotOver = modHdrRow.netpovr;
                                    m_row.ComputedBal = modHdrRow.compbal;
                                    m_row.LastRunDT = modHdrRow.lstrndt;
                                    m_row.ClaimDT = modHdrRow.clmdt;
                                    m_row.ClaimOf = modHdrRow.clmof;
                                    m_row.ClaimAllowedDT = modHdrRow.clmall;
                                    m_row.ClaimStatus = modHdrRow.clmstat;
                                    // IRSTaxStatus is always empty here; TaxStatus above carries
                                    // the imported taxstat text.
                                    m_row.IRSTaxStatus = "";
                                    m_row.TxnSOL = 0;
                                    tmpModuleDataset.Module.AddModuleRow(m_row);
                                }


                                // Each transcript record becomes one Transcript row. recno becomes
                                // TxnNo, idno becomes RefNo, and addedtxn and canceltxn become
                                // Added and CancelTxnNo.
                                foreach (TypedDataSets.ImportExportData.TRANSCRIPTRow TxnRow in importDataSet.TRANSCRIPT)
                                {
                                    TypedDataSets.dsModule.TranscriptRow m_row = tmpModuleDataset.Transcript.NewTranscriptRow();
                                    m_row.ModNo = TxnRow.modno;
                                    m_row.TxnNo = TxnRow.recno;
                                    m_row.Added = TxnRow.addedtxn;
                                    m_row.TranCD = TxnRow.tccd;
                                    m_row.TxnDT = TxnRow.txndt;
                                    m_row.TxnAMT = TxnRow.txnamt;
                                    m_row.Excluded = TxnRow.exclude;
                                    m_row.AdjDT = TxnRow.adjdt;
                                    m_row.SuspDT = TxnRow.suspdt;
                                    m_row.CancelTxnNo = TxnRow.canceltxn;
                                    m_row.RefNo = TxnRow.idno;
                                    m_row.TranType = TxnRow.txntype;
                                    m_row.XrefTaxID = TxnRow.xreftin;
                                    // A zero xrefperiod sets both XrefYR and XrefMO to 0;
                                    // otherwise 201912 gives XrefYR 2019 and XrefMO 12. A non-zero
                                    // value shorter than six digits throws and ends in -7.
                                    if (TxnRow.xrefperiod != 0) { m_row.XrefYR = Convert.ToInt32(TxnRow.xrefperiod.ToString().Substring(0, 4)); } else { m_row.XrefYR = 0; }
                                    if (TxnRow.xrefperiod != 0) { m_row.XrefMO = Convert.ToInt32(TxnRow.xrefperiod.ToString().Substring(4, 2)); } else { m_row.XrefMO = 0; }
                                    m_row.XrefTaxType = TxnRow.xreftaxtype;
                                    // XrefModDesc is not in the export and is left empty.
                                    m_row.XrefModDesc = "";
                                    m_row.XrefTxnNo = TxnRow.xrefrecno;
                                    m_row.ExcludeCD = TxnRow.exccd;
                                    m_row.ReduceGATT = TxnRow.gattred;
                                    m_row.SuspCD = TxnRow.suspcd;
                                    m_row.StatExpDT = TxnRow.statexp;
                                    // DMIAdded is 0 for every imported transaction; the data
                                    // source comes from the record's own datasrc field.
                                    m_row.DMIAdded = 0;
                                    m_row.Comment = TxnRow.txncomm;
                                    m_row.AbbrComment = TxnRow.abbrcom;
                                    m_row.DataSrce = TxnRow.datasrc;
                                    m_row.SOLStartDT = TxnRow.solstdt;
                                    m_row.SOLStartAMT = TxnRow.solstam;
                                    m_row.IRSSOL = TxnRow.irssol;
                                    m_row.SOLComment = TxnRow.solcomm;
                                    tmpModuleDataset.Transcript.AddTranscriptRow(m_row);
                                }

                                // Restriction groups are copied field for field into
                                // RestrictedModRng, keeping both TIN and period sets and the
                                // jurisdiction code.
                                foreach (TypedDataSets.ImportExportData.RESTRMODRow ResModRow in importDataSet.RESTRMOD)
                                {
                                    TypedDataSets.dsModule.RestrictedModRngRow m_row = tmpModuleDataset.RestrictedModRng.NewRestrictedModRngRow();
                                    m_row.GroupNo = ResModRow.group;
                                    m_row.Tin1 = ResModRow.tin_1;
                                    m_row.Type1 = ResModRow.type_1;
                                    m_row.StartPer1 = ResModRow.stper_1;
                                    m_row.EndPer1 = ResModRow.enper_1;
                                    m_row.Status1 = ResModRow.stat_1;
                                    m_row.Tin2 = ResModRow.tin_2;
                                    m_row.Type2 = ResModRow.type_2;
                                    m_row.StartPer2 = ResModRow.stper_2;
                                    m_row.EndPer2 = ResModRow.enper_2;
                                    m_row.Status2 = ResModRow.stat_2;
                                    m_row.JurCD = ResModRow.jurcd;
                                    tmpModuleDataset.RestrictedModRng.AddRestrictedModRngRow(m_row);
                                }
                                // Each SOLEXT_RECTRAN row becomes a SOLProfileExt row tied to its
                                // transaction by ModNo and TxnNo.
                                foreach (TypedDataSets.ImportExportData.SOLEXT_RECTRANRow SolSPGatt in importDataSet.SOLEXT_RECTRAN)
                                {
                                    TypedDataSets.dsModule.SOLProfileExtRow m_row = tmpModuleDataset.SOLProfileExt.NewSOLProfileExtRow();
                                    m_row.ModNo = SolSPGatt.modno;
                                    m_row.TxnNo = SolSPGatt.recno;
                                    m_row.SPGATTAMT = SolSPGatt.spgttam;
                                    m_row.SPStatusCD = SolSPGatt.spstat;
                                    m_row.SPEndDT = SolSPGatt.spenddt;
                                    tmpModuleDataset.SOLProfileExt.AddSOLProfileExtRow(m_row);
                                }
                                // Each SOLPROF_TXNS row becomes a SOLProfileTxns row; txnno
                                // becomes ProfileTxnNo under the same ModNo and TxnNo pair.
                                foreach (TypedDataSets.ImportExportData.SOLPROF_TXNSRow SolPF in importDataSet.SOLPROF_TXNS)
                                {
                                    TypedDataSets.dsModule.SOLProfileTxnsRow m_row = tmpModuleDataset.SOLProfileTxns.NewSOLProfileTxnsRow();
                                    m_row.ModNo = SolPF.modno;
                                    m_row.TxnNo = SolPF.recno;
                                    m_row.ProfileTxnNo = SolPF.txnno;
                                    m_row.ProfileAMT = SolPF.amount;
                                    m_row.ProfileSuspDT = SolPF.suspdt;
                                    m_row.ProfileAdjDT = SolPF.adjdt;
                                    tmpModuleDataset.SOLProfileTxns.AddSOLProfileTxnsRow(m_row);
                                }
                                // The filled datasets are assigned back to CreateDMI so that
                                // SaveNewFile writes them.
                                CreateDMI.TmpModule = tmpModuleDataset;
                                CreateDMI.TmpCustInt = tmpCustIntDataset;
                                // SaveNewFile's result becomes retVal, and 0 keeps success.
                                // e48Result is always 0 at this point, since any other value has
                                // already left, so a non-zero save result is reported as -5000.
                                retVal = CreateDMI.SaveNewFile();
                                if (retVal != 0) { retVal = e48Result - 5000; goto exitProc; }
                            }
                        }
                        catch
                        {
                            // Any exception from creating, filling or saving, including the
                            // null-row and short-period cases above, gives -7.
                            retVal = -7;
                            goto exitProc;
                        }

                        // The new file is opened only after a successful save; a throw here gives
                        // -8 even though the DMI file has been written.
                        try
                        {
                            int result_NewFile = -1;
                            // CreateTopLevelWindow takes the path by ref, so it gets a copy in a
                            // local string rather than the object-typed temp_DMIName.
                            string temp_Filepath = temp_DMIName.ToString();

                            // The new window is opened for the saved path with _IC.MainFrm passed
                            // as its owner, and result_NewFile is filled by the call.
                            Mainform2.CreateTopLevelWindow(ref temp_Filepath, true, _IC.MainFrm, out result_NewFile);
                            // The new DMI becomes the current data file path, so a later import
                            // whose dialog picks this same path is treated as canceled and returns
                            // -9.
                            _IC.CurrentDataFile.FilePath = temp_DMIName.ToString();
                        }
                        catch
                        {
                            // -8 is kept as the result, but the DMI file from the steps above
                            // stays on disk.
                            retVal = -8;
                        }
                    }
                    else
                    {
                        // No target was chosen, either because the dialog was canceled or because
                        // it pointed at the open data file, so nothing was written.
                        retVal = -9;
                    }
                }
            }
        // Every goto lands here, and the method returns whichever code was set last; on success
        // that is SaveNewFile's 0.
        exitProc:
            return retVal;
        }
    }
}
