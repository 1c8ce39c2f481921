/*
 * Reads a B48 export file into typed import tables and merges selected transcript rows into the
 * module data set. ProcessB48Import first runs the file through an Fcdu object, which fills a byte
 * buffer. The buffer is remapped, given a trailing terminator, decoded one character per byte and
 * scanned for the marker to learn how many tables to read. Each table is pulled out by
 * GetTableB48, named by its first line, split into carriage-return records and tab-separated
 * fields, and loaded into the matching table of a local ImportExportData set. TRANSCRIPT rows
 * whose datasrc is 3 or 13 are then matched to a module and added to DMIModule.Transcript unless
 * an equal row exists, and SaveImportB48Transactions runs only when at least one row was added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace InterestNet
{
    public sealed partial class ImportExportModules : IDisposable
    {
        /// <summary>
        /// Returns an outcome code, not a row count: 0 on success, -1 to -7 for the step that
        /// stopped the import, or the non-zero value from SaveImportB48Transactions. Exceptions
        /// thrown outside the per-table try block are not turned into codes and reach the caller.
        /// These include exceptions from the Fcdu calls, from a table text with no carriage return,
        /// and from a transcript row whose module number has no MODSUMM row.
        /// </summary>
        public int ProcessB48Import(string filePath)
        {
            // Holds the result code; every exit, whether by early return or by the jump to
            // ExitProcedure, hands back this value.
            int NoRecords = 0;
            // Local typed data set that receives the parsed tables for this call only; after
            // parsing, only its TRANSCRIPT and MODSUMM tables are read again.
            TypedDataSets.ImportExportData ied = new TypedDataSets.ImportExportData();

            // The marker is the text decoded from the single byte 0x18 and is matched against text
            // decoded from newArray with another encoding, so counting only works while both
            // decodings give the same characters for that byte.
            byte[] start = { 0x18 };
            UTF7Encoding encoding = new UTF7Encoding();
            string marker = encoding.GetString(start);
            // Separators used when splitting each table body: tab between fields, carriage return
            // between records.
            char cField = '\u0009';     //tab
            char cRecord = '\u000D';    //carridge return

            FCDU.Fcdu Fcdu = new FCDU.Fcdu();

            // One-byte placeholder passed by ref to FCDU_ProcessData; the code below parses
            // whatever array it holds after that call.
            byte[] outPut = new byte[1];

            Fcdu.FCDU_Bits8();

            // Only a zero return lets the import go on; the value is logged either way, and any
            // non-zero value ends the call with -1 before outPut is read.
            int nBytesProcessed = Fcdu.FCDU_ProcessData(filePath, ref outPut, 'd');

            ReportLogger.LogImportExportDatas($"Fcdu - Bytes processed for {nBytesProcessed}");
            ReportLogger.Log($"Fcdu - Bytes processed for {nBytesProcessed}");

            if (nBytesProcessed != 0)
            {
                NoRecords = -1;
                return NoRecords;
            }

            int iii;

            // Every 0x80 byte is rewritten to 0x18, so after decoding those positions match the
            // marker and count as table boundaries, both here and in the text handed to
            // GetTableB48.
            for(iii=0; iii < outPut.Length; iii++)
            {
                if (outPut[iii] == 0x80)
                    outPut[iii] = 0x18;
            }

            // A carriage return and a 0x18 byte are appended, so the last record of the last table
            // ends with the record separator and the text ends with a marker. Example: a 10-byte
            // buffer becomes 12 bytes, with 0x0D at index 10 and 0x18 at index 11.
            byte[] newArray = new byte[outPut.Length + 2];
            outPut.CopyTo(newArray, 0);
            newArray[newArray.Length-2] = 0x0D;
            newArray[newArray.Length-1] = 0x18;

            Encoding encoding1 = Encoding.GetEncoding(28591);
            // Each byte is decoded as exactly one character, so a '+' or any other byte in the
            // text is kept as it is.
            string strarray = encoding1.GetString(newArray);

            // Counts marker occurrences in the decoded text; the count decides how many times
            // GetTableB48 is called below.
            int sCount = 0;
            for (int i = 0; i < strarray.Length; i++)
            {
                // Stops once a match would reach the last character, so only matches ending at
                // index Length-2 or earlier count, and the 0x18 appended at the end never adds to
                // the count. Example: for a one-character marker in a 12-character string,
                // positions 0 to 10 are checked.
                if (i + marker.Length > strarray.Length - 1)
                    break;
                if (strarray.Substring(i, marker.Length) == marker)
                    sCount = sCount + 1;
            }

            // With no counted marker there is no table to read, so the import ends with -2 before
            // DMIModule is touched.
            if (sCount <= 0)
            {
                NoRecords = -2;
                return NoRecords;
            }

            int ct, fld;
            string dtab, strname;
            string[] records;
            bool entryPass = false;
            
            // One pass per counted marker, each reading one table from the same decoded text. A
            // failure in any pass stops the whole import, and the rows already loaded into ied are
            // not used further.
            for(ct=0; ct<sCount; ct++)
            {
                // An empty table text ends the import with -3.
                dtab = GetTableB48(strarray, marker);
                if (dtab.Length == 0)
                {
                    NoRecords = -3;
                    goto ExitProcedure;
                }

                // The table name is everything before the first carriage return. If the text has
                // none, IndexOf gives -1 and Substring throws; this happens outside the try block,
                // so the exception reaches the caller instead of a result code.
                strname = dtab.Substring(0, dtab.IndexOf("\r"));
                if (strname.Length == 0)
                {
                    NoRecords = -4;
                    goto ExitProcedure;
                }

                // Drops the name and the two characters after it, so the body starts at the first
                // record. Example: for the name INT (length 3), the body starts at index 5.
                dtab = dtab.Substring(strname.Length + 2);
                // Then removes strname.Length + 1 characters from the end of the body; for INT
                // that is the last 4 characters. A body shorter than that makes Substring throw
                // here, which is also outside the try block.
                dtab = dtab.Substring(0, dtab.Length - strname.Length - 1);

                // Any exception inside becomes result -5; this covers a FormatException or
                // OverflowException from Convert on a field that is not a valid number.
                try
                {
                    // Name matching ignores case through ToUpper. Each case maps field positions
                    // onto columns of the table with the same name. Fields past the listed
                    // positions are ignored, and a record with fewer fields leaves the remaining
                    // columns as the new row had them.
                    switch (strname.ToUpper())
                    {
                        case "SYSINFO_B48":
                            entryPass = true;
                            // Splitting on carriage return leaves one element after the final
                            // separator, and the loop bound Count() - 1 skips it. Example: a body
                            // of two records ending in a carriage return splits into three
                            // elements, and rows are made from the first two.
                            records = dtab.Split(cRecord);
                            for (int rco = 0; rco < records.Count() - 1; rco++)
                            {
                                TypedDataSets.ImportExportData.SYSINFO_B48Row sir = ied.SYSINFO_B48.NewSYSINFO_B48Row();
                                string[] array = records[rco].Split(cField);

                                // Values are taken by position: 0 is trimmed text, 1 an integer, 2
                                // a double parsed with the current culture's number format.
                                for (fld = 0; fld < array.Count(); fld++)
                                {
                                    if(fld == 0)
                                        sir.SerialNo = array[fld].Trim();
                                    if (fld == 1)
                                        sir.ExpirationDate = Convert.ToInt32(array[fld]);
                                    if (fld == 2)
                                        sir.release = Convert.ToDouble(array[fld]);
                                }
                                // Every parsed record is added, with no duplicate check, unlike
                                // NETTINS and TINS.
                                ied.SYSINFO_B48.AddSYSINFO_B48Row(sir);
                            }
                            break;

                        case "NETTINS":
                            entryPass = true;
                            records = dtab.Split(cRecord);
                            for (int rco = 0; rco < records.Count() - 1; rco++)
                            {
                                TypedDataSets.ImportExportData.NETTINSRow nr = ied.NETTINS.NewNETTINSRow();
                                string[] array = records[rco].Split(cField);

                                for (fld = 0; fld < array.Count(); fld++)
                                {
                                    if (fld == 0)
                                        nr.tin = array[fld].Trim();
                                    if (fld == 1)
                                        nr.exp_date = Convert.ToInt32(array[fld]);
                                }
                                // A record is added only if no row with the same tin and exp_date
                                // exists yet, so later duplicates in the file are dropped. Single
                                // quotes in the tin are doubled so the value stays one string
                                // literal in the filter expression.
                                DataRow[] dr = ((DataTable)ied.NETTINS).Select("Tin = '" + nr.tin.ToString().Replace("'", "''") + "' AND exp_date = " + nr.exp_date.ToString());
                                if (dr.Length == 0)
                                    ied.NETTINS.AddNETTINSRow(nr);
                            }
                            break;

                        case "DECINTTBLS":
                            entryPass = true;
                            records = dtab.Split(cRecord);
                            for (int rco = 0; rco < records.Count() - 1; rco++)
                            {
                                TypedDataSets.ImportExportData.DECINTTBLSRow bp = ied.DECINTTBLS.NewDECINTTBLSRow();
                                string[] array = records[rco].Split(cField);

                                for (fld = 0; fld < array.Count(); fld++)
                                {
                                    // The integer fields are not trimmed; Convert.ToInt32 already
                                    // accepts leading and trailing whitespace, while an empty
                                    // field throws and leads to -5.
                                    if (fld == 0)
                                        bp.jurcd = Convert.ToInt32(array[fld]);
                                    if (fld == 1)
                                        bp.intno = Convert.ToInt32(array[fld]);
                                    if (fld == 2)
                                        bp.hdrund = array[fld].Trim();
                                    if (fld == 3)
                                        bp.hdrlcu = array[fld].Trim();
                                    if (fld == 4)
                                        bp.hdrovr = array[fld].Trim();
                                    if (fld == 5)
                                        bp.hdrgatt = array[fld].Trim();
                                    if (fld == 6)
                                        bp.speccds = array[fld].Trim();
                                }
                                ied.DECINTTBLS.AddDECINTTBLSRow(bp);
                            }
                            break;

                        case "INT":
                            entryPass = true;
                            records = dtab.Split(cRecord);
                            for (int rco = 0; rco < records.Count() - 1; rco++)
                            {
                                TypedDataSets.ImportExportData.INTRow ir = ied.INT.NewINTRow();
                                string[] array = records[rco].Split(cField);

                                for (fld = 0; fld < array.Count(); fld++)
                                {
                                    if (fld == 0)
                                        ir.intno = Convert.ToInt32(array[fld]);
                                    if (fld == 1)
                                        ir.begdate = Convert.ToInt32(array[fld]);
                                    if (fld == 2)
                                        ir.enddate = Convert.ToInt32(array[fld]);
                                    if (fld == 3)
                                        ir.runder = Convert.ToDouble(array[fld]);
                                    if (fld == 4)
                                        ir.rlcu = Convert.ToDouble(array[fld]);
                                    if (fld == 5)
                                        ir.rover = Convert.ToDouble(array[fld]);
                                    if (fld == 6)
                                        ir.rgatt = Convert.ToDouble(array[fld]);
                                    if (fld == 7)
                                        ir.compcd = Convert.ToInt32(array[fld]);
                                    if (fld == 8)
                                        ir.dayscd = Convert.ToInt32(array[fld]);
                                    if (fld == 9)
                                        ir.compop = Convert.ToInt32(array[fld]);
                                }
                                // Only rows whose intno is above 100000 are kept: for example,
                                // intno 100001 is added and 100000 is skipped.
                                if (Convert.ToInt32(ir.intno) > 100000)
                                    ied.INT.AddINTRow(ir);
                            }
                            break;

                        case "MODSUMM":
                            entryPass = true;
                            records = dtab.Split(cRecord);
                            for (int rco = 0; rco < records.Count() - 1; rco++)
                            {
                                TypedDataSets.ImportExportData.MODSUMMRow mr = ied.MODSUMM.NewMODSUMMRow();
                                string[] array = records[rco].Split(cField);

                                for (fld = 0; fld < array.Count(); fld++)
                                {
                                    // These rows are read again after parsing: modno locates the
                                    // summary for an imported transcript row, and tin, taxtype and
                                    // period then select its module.
                                    if (fld == 0)
                                        mr.modno = Convert.ToInt32(array[fld]);
                                    if (fld == 1)
                                        mr.tin = array[fld].Trim();
                                    if (fld == 2)
                                        mr.taxtype = Convert.ToInt32(array[fld]);
                                    if (fld == 3)
                                        mr.period = Convert.ToInt32(array[fld]);
                                    if (fld == 4)
                                        mr.modstat = Convert.ToInt32(array[fld]);
                                    if (fld == 5)
                                        mr.intno = Convert.ToInt32(array[fld]);
                                    if (fld == 6)
                                        mr.tccd = Convert.ToInt32(array[fld]);
                                    if (fld == 7)
                                        mr.jurcd = Convert.ToInt32(array[fld]);
                                }
                                ied.MODSUMM.AddMODSUMMRow(mr);
                            }
                            break;

                        case "TINS":
                            entryPass = true;
                            records = dtab.Split(cRecord);
                            for (int rco = 0; rco < records.Count() - 1; rco++)
                            {
                                TypedDataSets.ImportExportData.TINSRow tr = ied.TINS.NewTINSRow();
                                string[] array = records[rco].Split(cField);

                                for (fld = 0; fld < array.Count(); fld++)
                                {
                                    if (fld == 0)
                                        tr.tin = array[fld].Trim();
                                    if (fld == 1)
                                        tr.tpname = array[fld].Trim();
                                }
                                // Duplicates are checked on tin alone, so when two records share a
                                // tin, the first record's tpname is kept.
                                DataRow[] dr = ((DataTable)ied.TINS).Select("Tin = '" + tr.tin.ToString().Replace("'", "''") + "'");
                                if (dr.Length == 0)
                                    ied.TINS.AddTINSRow(tr);
                            }
                            break;

                        case "MODHDR":
                            entryPass = true;
                            records = dtab.Split(cRecord);
                            for (int rco = 0; rco < records.Count() - 1; rco++)
                            {
                                TypedDataSets.ImportExportData.MODHDRRow mhr = ied.MODHDR.NewMODHDRRow();
                                string[] array = records[rco].Split(cField);

                                for (fld = 0; fld < array.Count(); fld++)
                                {
                                    if (fld == 0)
                                        mhr.modno = Convert.ToInt32(array[fld]);
                                    if (fld == 1)
                                        mhr.gatton = Convert.ToInt32(array[fld]);
                                    if (fld == 2)
                                        mhr.gattdt = Convert.ToInt32(array[fld]);
                                    if (fld == 3)
                                        mhr.gattamt = Convert.ToDouble(array[fld]);
                                    if (fld == 4)
                                        mhr.hoton = Convert.ToInt32(array[fld]);
                                    if (fld == 5)
                                        mhr.hotdt = Convert.ToInt32(array[fld]);
                                    if (fld == 6)
                                        mhr.hotamt = Convert.ToDouble(array[fld]);
                                    if (fld == 7)
                                        mhr.gattmth = Convert.ToInt32(array[fld]);
                                    if (fld == 8)
                                        mhr.hotmth = Convert.ToInt32(array[fld]);
                                    if (fld == 9)
                                        mhr.hotreset = Convert.ToInt32(array[fld]);
                                    if (fld == 10)
                                        mhr.hotdt2 = Convert.ToInt32(array[fld]);
                                    if (fld == 11)
                                        mhr.netovdt = Convert.ToInt32(array[fld]);
                                    if (fld == 12)
                                        mhr.netundt = Convert.ToInt32(array[fld]);
                                    // When a record has at least 14 fields, netsudt is set to the
                                    // fixed value 19540101 and the text of this field is not
                                    // parsed.
                                    if (fld == 13)
                                        mhr.netsudt = Convert.ToInt32("19540101");
                                    if (fld == 14)
                                        mhr.assdt = Convert.ToInt32(array[fld]);
                                    if (fld == 15)
                                        mhr.taxstat = array[fld].Trim();
                                    if (fld == 16)
                                        mhr.ased = Convert.ToInt32(array[fld]);
                                    if (fld == 17)
                                        mhr.rdd = Convert.ToInt32(array[fld]);
                                    if (fld == 18)
                                        mhr.aarevdt = Convert.ToInt32(array[fld]);
                                    if (fld == 19)
                                        mhr.arcstat = Convert.ToInt32(array[fld]);
                                    if (fld == 20)
                                        mhr.netpund = Convert.ToDouble(array[fld]);
                                    if (fld == 21)
                                        mhr.netpovr = Convert.ToDouble(array[fld]);
                                    if (fld == 22)
                                        mhr.compbal = Convert.ToDouble(array[fld]);
                                    if (fld == 23)
                                        mhr.lstrndt = Convert.ToInt32(array[fld]);
                                    if (fld == 24)
                                        mhr.clmdt = Convert.ToInt32(array[fld]);
                                    if (fld == 25)
                                        mhr.clmof = array[fld].Trim();
                                    if (fld == 26)
                                        mhr.clmall = Convert.ToInt32(array[fld]);
                                    if (fld == 27)
                                        mhr.clmstat = array[fld].Trim();
                                }
                                ied.MODHDR.AddMODHDRRow(mhr);
                            }
                            break;

                        case "TRANSCRIPT":
                            entryPass = true;
                            records = dtab.Split(cRecord);
                            for (int rco = 0; rco < records.Count() - 1; rco++)
                            {
                                TypedDataSets.ImportExportData.TRANSCRIPTRow tcr = ied.TRANSCRIPT.NewTRANSCRIPTRow();
                                string[] array = records[rco].Split(cField);

                                for (fld = 0; fld < array.Count(); fld++)
                                {
                                    // Of these rows, only those with datasrc 3 or 13 are merged
                                    // later, and each of them needs a MODSUMM row with the same
                                    // modno.
                                    if (fld == 0)
                                        tcr.modno = Convert.ToInt32(array[fld]);
                                    if (fld == 1)
                                        tcr.recno = Convert.ToInt32(array[fld]);
                                    if (fld == 2)
                                        tcr.idno = Convert.ToInt32(array[fld]);
                                    if (fld == 3)
                                        tcr.tccd = Convert.ToInt32(array[fld]);
                                    if (fld == 4)
                                        tcr.txndt = Convert.ToInt32(array[fld]);
                                    if (fld == 5)
                                        tcr.txnamt = Convert.ToDouble(array[fld]);
                                    if (fld == 6)
                                        tcr.adjdt = Convert.ToInt32(array[fld]);
                                    if (fld == 7)
                                        tcr.suspdt = Convert.ToInt32(array[fld]);
                                    if (fld == 8)
                                        tcr.txntype = Convert.ToInt32(array[fld]);
                                    if (fld == 9)
                                        tcr.exclude = Convert.ToInt32(array[fld]);
                                    if (fld == 10)
                                        tcr.exccd = Convert.ToInt32(array[fld]);
                                    if (fld == 11)
                                        tcr.gattred = Convert.ToInt32(array[fld]);
                                    if (fld == 12)
                                        tcr.suspcd = Convert.ToInt32(array[fld]);
                                    if (fld == 13)
                                        tcr.txncomm = array[fld].Trim();
                                    if (fld == 14)
                                        tcr.abbrcom = array[fld].Trim();
                                    if (fld == 15)
                                        tcr.addedtxn = Convert.ToInt32(array[fld]);
                                    if (fld == 16)
                                        tcr.canceltxn = Convert.ToInt32(array[fld]);
                                    if (fld == 17)
                                        tcr.xreftin = array[fld].Trim();
                                    if (fld == 18)
                                        tcr.xrefperiod = Convert.ToInt32(array[fld]);
                                    if (fld == 19)
                                        tcr.xreftaxtype = Convert.ToInt32(array[fld]);
                                    if (fld == 20)
                                        tcr.xrefrecno = Convert.ToInt32(array[fld]);
                                    if (fld == 21)
                                        tcr.datasrc = Convert.ToInt32(array[fld]);
                                    if (fld == 22)
                                        tcr.statexp = Convert.ToInt32(array[fld]);
                                    if (fld == 23)
                                        tcr.solstdt = Convert.ToInt32(array[fld]);
                                    if (fld == 24)
                                        tcr.solstam = Convert.ToDouble(array[fld]);
                                    if (fld == 25)
                                        tcr.irssol = Convert.ToInt32(array[fld]);
                                    if (fld == 26)
                                        tcr.solcomm = array[fld].Trim();
                                }
                                // Added without a duplicate check here; duplicates are filtered
                                // later against DMIModule.Transcript instead.
                                ied.TRANSCRIPT.AddTRANSCRIPTRow(tcr);
                            }
                            break;

                        case "RESTRMOD":
                            entryPass = true;
                            records = dtab.Split(cRecord);
                            for (int rco = 0; rco < records.Count() - 1; rco++)
                            {
                                TypedDataSets.ImportExportData.RESTRMODRow rmr = ied.RESTRMOD.NewRESTRMODRow();
                                string[] array = records[rco].Split(cField);

                                for (fld = 0; fld < array.Count(); fld++)
                                {
                                    // After the group number come two blocks of tin, type, start
                                    // period, end period and status, at positions 1 to 5 and 6 to
                                    // 10, and then jurcd at position 11.
                                    if (fld == 0)
                                        rmr.group = Convert.ToInt32(array[fld]);
                                    if (fld == 1)
                                        rmr.tin_1 = array[fld].Trim();
                                    if (fld == 2)
                                        rmr.type_1 = Convert.ToInt32(array[fld]);
                                    if (fld == 3)
                                        rmr.stper_1 = Convert.ToInt32(array[fld]);
                                    if (fld == 4)
                                        rmr.enper_1 = Convert.ToInt32(array[fld]);
                                    if (fld == 5)
                                        rmr.stat_1 = Convert.ToInt32(array[fld]);
                                    if (fld == 6)
                                        rmr.tin_2 = array[fld].Trim();
                                    if (fld == 7)
                                        rmr.type_2 = Convert.ToInt32(array[fld]);
                                    if (fld == 8)
                                        rmr.stper_2 = Convert.ToInt32(array[fld]);
                                    if (fld == 9)
                                        rmr.enper_2 = Convert.ToInt32(array[fld]);
                                    if (fld == 10)
                                        rmr.stat_2 = Convert.ToInt32(array[fld]);
                                    if (fld == 11)
                                        rmr.jurcd = Convert.ToInt32(array[fld]);
                                }
                                ied.RESTRMOD.AddRESTRMODRow(rmr);
                            }
                            break;

                        case "SOLEXT_RECTRAN":
                            entryPass = true;
                            records = dtab.Split(cRecord);
                            for (int rco = 0; rco < records.Count() - 1; rco++)
                            {
                                TypedDataSets.ImportExportData.SOLEXT_RECTRANRow sr = ied.SOLEXT_RECTRAN.NewSOLEXT_RECTRANRow();
                                string[] array = records[rco].Split(cField);

                                for (fld = 0; fld < array.Count(); fld++)
                                {
                                    if (fld == 0)
                                        sr.modno = Convert.ToInt32(array[fld]);
                                    if (fld == 1)
                                        sr.recno = Convert.ToInt32(array[fld]);
                                    if (fld == 2)
                                        sr.spgttam = Convert.ToDouble(array[fld]);
                                    if (fld == 3)
                                        sr.spstat = Convert.ToInt32(array[fld]);
                                    if (fld == 4)
                                        sr.spenddt = Convert.ToInt32(array[fld]);
                                }
                                ied.SOLEXT_RECTRAN.AddSOLEXT_RECTRANRow(sr);
                            }
                            break;

                        case "SOLPROF_TXNS":
                            entryPass = true;
                            records = dtab.Split(cRecord);
                            for (int rco = 0; rco < records.Count() - 1; rco++)
                            {
                                TypedDataSets.ImportExportData.SOLPROF_TXNSRow spt = ied.SOLPROF_TXNS.NewSOLPROF_TXNSRow();
                                string[] array = records[rco].Split(cField);

                                for (fld = 0; fld < array.Count(); fld++)
                                {
                                    if (fld == 0)
                                        spt.modno = Convert.ToInt32(array[fld]);
                                    if (fld == 1)
                                        spt.recno = Convert.ToInt32(array[fld]);
                                    if (fld == 2)
                                        spt.txnno = Convert.ToInt32(array[fld]);
                                    if (fld == 3)
                                        spt.amount = Convert.ToDouble(array[fld]);
                                    if (fld == 4)
                                        spt.suspdt = Convert.ToInt32(array[fld]);
                                    if (fld == 5)
                                        spt.adjdt = Convert.ToInt32(array[fld]);
                                }
                                ied.SOLPROF_TXNS.AddSOLPROF_TXNSRow(spt);
                            }
                            break;

                        // An unrecognised table name ends the import with the same -5 used for
                        // parse failures, so the result alone can't tell the two apart.
                        default:
                            NoRecords = -5;
                            goto ExitProcedure;
                    }
                }
                catch
                {
                    NoRecords = -5;
                    goto ExitProcedure;
                }
            }


            
            // Counts transcript rows actually added to DMIModule; the count decides between ending
            // with -7 and saving.
            int rcrd = 0;

            // Only imported transcript rows with datasrc 3 or 13 are merged; other rows stay in
            // ied and are not used.
            foreach (DataRow dr in ((DataTable)ied.TRANSCRIPT).Select("datasrc = 3 or datasrc = 13"))
            {
                ReportLogger.LogImportExportDatas($"Fcdu - trancript for {dr.ItemArray[0]}");
                ReportLogger.Log($"Fcdu - trancript for {dr.ItemArray[0]}");

                // The module number must have a MODSUMM row, because drArr[0] is read without a
                // length check; when several rows match, the first one is used.
                int modNO = (int)dr["ModNo"];
                DataRow[] drArr = ((DataTable)ied.MODSUMM).Select("ModNo = " + modNO.ToString());
                string IDNo = drArr[0]["tin"].ToString();
                int TaxType = (int)drArr[0]["taxtype"];
                int prd = (int)drArr[0]["period"];
                // The period is split by integer division: for 202312, txprd = 2023 and prdmth =
                // 202312 - 202300 = 12.
                int txprd = prd / 100;
                int prdmth = prd - txprd * 100;

                // The module is found by tin, tax type, year and month; IDNo is trimmed and its
                // single quotes are doubled for the filter literal.
                DataRow[] drModule = _IC.DMIModule.Tables["Module"].Select("IDNo = '" + IDNo.Trim().Replace("'", "''") + "' and TaxType = " + TaxType.ToString() + " and TaxYear = " + txprd.ToString() + " and TaxMonth = " + prdmth.ToString());
                // A transcript row with no matching module stops the merge with -6.
                if (drModule.Length == 0)
                {
                    NoRecords = -6;
                    // RejectChanges discards the rows added to DMIModule.Transcript earlier in
                    // this loop, along with any other pending changes in that table, so the failed
                    // merge leaves none of its rows behind.
                    _IC.DMIModule.Transcript.RejectChanges();
                    goto ExitProcedure;
                }
                int TranCD = (int)dr["tccd"];
                double TxAmt = (double)dr["txnamt"];
                int TxDt = (int)dr["txndt"];
                // An existing row with the same module, transaction code, amount and date counts
                // as already imported. Importing the same file a second time therefore adds
                // nothing and can end with -7.
                DataRow[] drTrans = _IC.DMIModule.Tables["Transcript"].Select("ModNo = " + modNO.ToString() + " and TranCD = " + TranCD.ToString() + " and TxnAMT = " + TxAmt.ToString() + " and TxnDT = " + TxDt.ToString());
                if (drTrans.Length == 0)
                {
                    // Max returns DBNull when the module has no transcript rows; it counts as 0, so
                    // the first row gets 1 and 10.
                    object tRecno = _IC.DMIModule.Transcript.Compute("max(TxnNo)", "ModNo=" + modNO.ToString());
                    object tNo = _IC.DMIModule.Transcript.Compute("Max(RefNo)", "ModNo=" + modNO.ToString());
                    // New numbers continue the module's sequences: with a max TxnNo of 4 and a max
                    // RefNo of 40, the row gets TxnNo 5 and RefNo 50. The maxima include rows
                    // added earlier in this loop, so a second new row for the same module gets 6
                    // and 60.
                    int recno = (tRecno is DBNull ? 0 : (int)tRecno) + 1;
                    int rno = (tNo is DBNull ? 0 : (int)tNo) + 10;
                    TypedDataSets.dsModule.TranscriptRow tr = _IC.DMIModule.Transcript.NewTranscriptRow();
                    // Columns are copied by name with direct casts, so each source column must
                    // hold an int or double value of exactly the cast type.
                    tr.ModNo = (int)dr["modno"];
                    tr.TxnNo = recno;
                    tr.Added = (int)dr["addedtxn"];
                    tr.TranCD = (int)dr["tccd"];
                    tr.TxnDT = (int)dr["txndt"];
                    tr.TxnAMT = (double)dr["txnamt"];
                    tr.Excluded = (int)dr["exclude"];
                    tr.AdjDT = (int)dr["adjdt"];
                    tr.SuspDT = (int)dr["suspdt"];
                    tr.CancelTxnNo = (int)dr["canceltxn"];
                    tr.RefNo = rno;
                    tr.TranType = (int)dr["txntype"];
                    tr.XrefTaxID = dr["xreftin"].ToString();
                    int xperiod = (int)dr["xrefperiod"];
                    // A non-zero xrefperiod is split as text, so 202306 gives XrefYR 2023 and
                    // XrefMO 6, while zero gives 0 for both. A non-zero value needs at least six
                    // digits for the two Substring calls.
                    tr.XrefYR = xperiod == 0 ? 0 : Convert.ToInt32(dr["xrefperiod"].ToString().Substring(0, 4));
                    tr.XrefMO = xperiod == 0 ? 0 : Convert.ToInt32(dr["xrefperiod"].ToString().Substring(4, 2));
                    tr.XrefTaxType = (int)dr["xreftaxtype"];
                    // Fields with no source in the import get fixed values: XrefModDesc is empty
                    // and DMIAdded is 0.
                    tr.XrefModDesc = "";
                    tr.XrefTxnNo = (int)dr["xrefrecno"];
                    tr.ExcludeCD = (int)dr["exccd"];
                    tr.ReduceGATT = (int)dr["gattred"];
                    tr.SuspCD = (int)dr["suspcd"];
                    tr.StatExpDT = (int)dr["statexp"];
                    tr.DMIAdded = 0;
                    tr.Comment = dr["txncomm"].ToString();
                    tr.AbbrComment = dr["abbrcom"].ToString();
                    tr.DataSrce = (int)dr["datasrc"];
                    tr.SOLStartDT = (int)dr["solstdt"];
                    tr.SOLStartAMT = (double)dr["solstam"];
                    tr.IRSSOL = (int)dr["irssol"];
                    tr.SOLComment = dr["solcomm"].ToString();
                    _IC.DMIModule.Transcript.AddTranscriptRow(tr);
                    rcrd++;

                    ReportLogger.LogImportExportDatas($"Fcdu - new transcript row inserted {dr.ItemArray[0]}");
                    ReportLogger.Log($"Fcdu - new transcript row inserted {dr.ItemArray[0]}");
                    
                }
            }

            // When no new row was added there is nothing to save, so the call ends with -7 and
            // SaveImportB48Transactions does not run.
            if (rcrd == 0)
            {
                NoRecords = -7;
                goto ExitProcedure;
            }

            // A non-zero save result becomes the return value, and zero gives 0; the result is
            // logged in both cases.
            int sv = SaveImportB48Transactions();
            if (sv != 0)
                NoRecords = sv;
            else
                NoRecords = 0;

            ReportLogger.LogImportExportDatas($"Fcdu - sav result = {sv}");
            ReportLogger.Log($"Fcdu - sav result = {sv}");
            
        // Every failure after the table count jumps here, so the single return hands back
        // whichever code was set last.
        ExitProcedure:

            return NoRecords;
        }
    }
}
