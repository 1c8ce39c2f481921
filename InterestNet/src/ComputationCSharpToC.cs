/*
 * Copies typed input DataTables into arrays of marshaling structs, passes them all in one call to
 * the native INRunComps routine in INCalc.dll, and unpacks the text it returns into output
 * datasets. RunComps drives the whole path. Each Prep method turns one input table into a struct
 * array. The native call returns a length together with either a BSTR pointer or, when the pointer
 * is null, a ResultText.txt file in the application's SysData folder, and that text is cut into
 * ordered char chunks held in a DataTable. GetTable then finds each output table between its start
 * and end markers: the primary tables are parsed into typed rows, and every output table is also
 * stored as raw text, which ConvertStringToTable can parse later into a RunCompsOut table.
 */
using DataVdb;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows.Forms;
using TypedDataSets;
using InterestNetSingleton;
using System.IO;

namespace InterestNet
{
    public sealed class ComputationCSharpToC : IDisposable
    {
        /// <summary>
        /// Marks where a table block begins in the result text. A block is this marker, the table
        /// name and a newline, then tab-separated rows one per line, then TABLE_END_EXPORT followed
        /// by the same name with no newline.
        /// </summary>
        private const string TABLE_START_EXPORT = "@|~";
        private const string TABLE_END_EXPORT = "~@|";

        /// <summary>
        /// Several of these widths line up with SizeConst values on the struct fields below: TIN_SZ
        /// 21 with Tin1, Tin2, XrefTaxID and idno; MAX_LENGTH_TXNCOMM and MAX_LENGTH_SOLCOMM 251
        /// with Comment and SOLComment; MAX_LENGTH_ABBRCOMM 26 with AbbrComment. The attributes use
        /// literals, so changing a constant does not change a marshaled width.
        /// </summary>
        public const int JUR_SZ = 4;
        public const int TIN_SZ = 21;
        public const int ISSUE_SZ = 31;
        public const int ADJTYP_SZ = 13;
        public const int MODDESC_SZ = 21;
        public const int INTCOPY_SZ = 4;
        public const int TAXTYPDESC_SZ = 21;
        public const int MAX_LENGTH_SOLCOMM = 251;
        public const int MAX_LENGTH_TXNCOMM = 251;
        public const int MAX_LENGTH_ABBRCOMM = 26;

        #region input tables

        /// <summary>
        /// Input table names. When one is passed to SetTableRowsIn it is both the tag suffix
        /// searched for in the text and the key into RunCompsIn.Tables, so it must match the
        /// dataset's table name exactly as written; SOLProfileExt holds the string
        /// SOLExtProfileExt.
        /// </summary>
        public static class TablesIn
        {
            public static string ModSumm = "ModSumm";
            public static string ModDetail = "ModDetail";
            public static string ClDefaults = "ClDefaults";
            public static string NMRec = "NMRec";
            public static string IntTbls = "IntTbls";
            public static string DecRate = "DecRate";
            public static string TranCodes = "TranCodes";
            public static string CurrAnal = "CurrAnal";
            public static string RestrictedModRng = "RestrictedModRng";
            public static string Transcript = "Transcript";
            public static string SOLProfileExt = "SOLExtProfileExt";
            public static string SOLProfileTxns = "SOLProfileTxns";
        }

        #endregion input tables

        #region output tables

        /// <summary>
        /// Output table names. Each one names a framed block in the native result text, is the key
        /// into RunCompsPrimaryOut.Tables for the primary tables, and, with "Out" removed, names
        /// the matching RunCompsOut table in ConvertStringToTable.
        /// </summary>
        public static class TablesOut
        {
            public static string ModInfoOut = "ModInfoOut";
            public static string Moves9Out = "Moves9Out";
            public static string Moves10Out = "Moves10Out";
            public static string PositionsOut = "PositionsOut";
            public static string Positions5Out = "Positions5Out";
            public static string Positions9Out = "Positions9Out";
            public static string SumTestOut = "SumTestOut";
            public static string TRFactOut = "TRFactOut";
            public static string TRFact10Out = "TRFact10Out";
            public static string TranDataOut = "TranDataOut";
            public static string TranData9Out = "TranData9Out";
            public static string TranData10Out = "TranData10Out";
            public static string TranResOut = "TranResOut";
            public static string TranRes2Out = "TranRes2Out";
            public static string TranRes9Out = "TranRes9Out";
            public static string TranRes10Out = "TranRes10Out";
            public static string TranSumOut = "TranSumOut";
            public static string TranSum9Out = "TranSum9Out";
            public static string TranSum10Out = "TranSum10Out";
            public static string QSumOut = "QSumOut";
            public static string TranFactOut = "TranFactOut";
            public static string TranFact10Out = "TranFact10Out";
            public static string TranTestOut = "TranTestOut";
            public static string TranTest9Out = "TranTest9Out";
            public static string TranTest10Out = "TranTest10Out";
            public static string NettingBenefitOut = "NettingBenefitOut";
        }

        /// <summary>
        /// All 26 blocks that RunComps expects in the result text. SetTableStringsPriOut throws if
        /// any of them is missing, and ConvertStringToTable rejects names that are not in this
        /// list.
        /// </summary>
        public string[] OutputTableNamesAll = new string[]
        {
            TablesOut.ModInfoOut,
            TablesOut.Moves9Out,
            TablesOut.Moves10Out,
            TablesOut.PositionsOut,
            TablesOut.Positions5Out,
            TablesOut.Positions9Out,
            TablesOut.SumTestOut,
            TablesOut.TRFactOut,
            TablesOut.TRFact10Out,
            TablesOut.TranDataOut,
            TablesOut.TranData9Out,
            TablesOut.TranData10Out,
            TablesOut.TranResOut,
            TablesOut.TranRes2Out,
            TablesOut.TranRes9Out,
            TablesOut.TranRes10Out,
            TablesOut.TranSumOut,
            TablesOut.TranSum9Out,
            TablesOut.TranSum10Out,
            TablesOut.QSumOut,
            TablesOut.TranFactOut,
            TablesOut.TranFact10Out,
            TablesOut.TranTestOut,
            TablesOut.TranTest9Out,
            TablesOut.TranTest10Out,
            TablesOut.NettingBenefitOut
        };

        /// <summary>
        /// The five blocks that RunComps parses straight into typed rows. They are also in
        /// OutputTableNamesAll, so their raw text is stored as well.
        /// </summary>
        public string[] OutputTableNamesPrimary = new string[]
        {
            TablesOut.TranSumOut,
            TablesOut.TranSum9Out,
            TablesOut.TranSum10Out,
            TablesOut.QSumOut,
            TablesOut.SumTestOut
        };

        #endregion output tables

        /// <summary>
        /// Each struct array is marshaled as a C array of records in field order, and IntsIn as an
        /// int array. pResultText is passed by reference so the native side can hand back a BSTR,
        /// which RunComps later releases with Marshal.FreeBSTR. RunComps reads a positive result as
        /// the character count of the result text. Cdecl means the caller cleans the stack, and
        /// SuppressUnmanagedCodeSecurity skips the security stack walk on each call.
        /// </summary>
        [DllImport("INCalc.dll", EntryPoint = "INRunComps", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity()]
        private static extern Int32 INRunComps([In] rcmodsumm[] rcModSumm, [In] rcmoddetail[] rcModDetail, [In] tNMRec[] NMRec, [In] inttbls[] Inttbls, [In] dec_rate[] Dec_Rate, [In] trancodes[] Trancodes, [In] curranal[] Curranal, [In] cldefaults[] Cldefaults,[In] tRESTRMOD[] RESTRMOD, [In]tTRANSCRIPT[] TRANSCRIPT, [In]tSOLEXTRECTRAN[] SOLEXTRECTRAN,[In]tSOLPROFTXNS[] SOLPROFTXNS, [In] Int32[] IntsIn, [In, Out]ref IntPtr pResultText, [In] ProgressCallbackDelegate ProgressCB);

        #region class methods

        /// <summary>
        /// Set once by Dispose. The instance holds no unmanaged handles of its own, so disposal
        /// only records this state.
        /// </summary>
        private bool disposed;
        public void Dispose()
        {
            // The explicit path calls Dispose(true) and the finalizer calls Dispose(false), and
            // both reach the same flag-setting routine. SuppressFinalize keeps the finalizer from
            // running for an object that has already been disposed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Destructor.
        ~ComputationCSharpToC()
        {
            Dispose(false);
        }

        // Class-specific cleanup code.
        private void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls harmless.
            if (!this.disposed)
            {
                disposed = true;
            }
        }

        #endregion

        /// <summary>
        /// Returns 0 on success, a code from 9501 to 9509 when a step fails, or the native result
        /// unchanged when it is negative. The steps run in this order: build every struct array,
        /// dispose the input dataset, check the remaining arguments, call native code, collect the
        /// result text as chunks from the BSTR or from the fallback file, delete that file, then
        /// split the chunks into primary rows and per-table text. An exception thrown by the parse
        /// loops for a missing block is not caught here and reaches the caller.
        /// </summary>
        public Int32 RunComps
            (ref RunCompsIn dsRunCompsIn,
            Int32[] IntsIn,
            ProgressCallbackDelegate CallBackPtr,
            RunCompsPrimaryOut dsRunCompsPrimaryOut)
        {
            // Declared before the try so the arrays built inside it are still in scope for the
            // native call.
            rcmodsumm[] RCModSummArr = null;
            rcmoddetail[] RCModDetailArr = null;
            tNMRec[] TNMRecArr = null;
            inttbls[] InttblsArr = null;
            dec_rate[] DecRateArr = null;
            trancodes[] TrancodesArr = null;
            curranal[] CurranalArr = null;
            cldefaults[] CldefaultsArr = null;
            tRESTRMOD[] RESTRMODArr = null;
            tTRANSCRIPT[] TRANSCRIPTArr = null;
            tSOLEXTRECTRAN[] SOLEXTRECTRANArr = null;
            tSOLPROFTXNS[] SOLPROFTXNSArr = null;
            // Starts at zero, so a native call that never sets it sends RunComps down the file
            // path rather than reading memory.
            IntPtr ipResultText = IntPtr.Zero;

            try
            {
                // Load and prepare marshaling arrays
                RCModSummArr = this.PrepModSumm(dsRunCompsIn.ModSumm);
                // Each Prep method reads columns by name. A column missing from its source table
                // makes the DataRow indexer throw, and the bare catch below turns that into 9501,
                // discarding the exception.
                RCModDetailArr = this.PrepModDetail(dsRunCompsIn.ModDetail);
                TNMRecArr = this.PrepNMRec(dsRunCompsIn.NMRec);
                InttblsArr = PrepInttbls(dsRunCompsIn.IntTbls);
                DecRateArr = PrepDecRate(dsRunCompsIn.DecRate);
                TrancodesArr = PrepTrancodes(dsRunCompsIn.TranCodes);
                CurranalArr = PrepCurranal(dsRunCompsIn.CurrAnal);
                CldefaultsArr = this.PrepCldefaults(dsRunCompsIn.ClDefaults);
                RESTRMODArr = this.PrepRESTRMOD(dsRunCompsIn.RestrictedModRng);
                TRANSCRIPTArr = this.PrepTRANSCRIPT(dsRunCompsIn.Transcript);
                SOLEXTRECTRANArr = this.PrepSOLEXTRECTRAN(dsRunCompsIn.SOLProfileExt);
                SOLPROFTXNSArr = this.PrepSOLPROFTXNS(dsRunCompsIn.SOLProfileTxns);
            }
            catch
            {
                // The input dataset is not disposed on this return; every later return happens
                // after it has been disposed.
                return 9501;
            }

            // Release the memory used for messaging in/out.
            dsRunCompsIn.Dispose();
            // Because the parameter is ref, this also nulls the caller's variable. After this
            // point the caller no longer holds the input dataset, whatever code is returned.
            dsRunCompsIn = null;

            if (IntsIn == null)
            {
                return 9502;
            }

            // Index 14 is read here, so IntsIn must have at least 15 elements; a shorter array
            // throws IndexOutOfRangeException instead of returning a code. A zero in that slot
            // ends the run with 9503.
            if (IntsIn[14] == 0)
            {
                return 9503;
            }

            // The callback is handed to native code as a function pointer.
            // ProgressCallbackDelegate has no UnmanagedFunctionPointer attribute, so native code
            // must call it with the platform default calling convention, not the Cdecl convention
            // used for INRunComps.
            if (CallBackPtr == null)
            {
                return 9504;
            }

            // This is checked before the native call, so a null output dataset ends the run with
            // 9505 before any computation starts.
            if (dsRunCompsPrimaryOut == null)
            {
                return 9505;
            }

            Int32 ReturnCode = 0;
            try
            {
                // Blocks until the native computation finishes. Progress reaches managed code only
                // through CallBackPtr during this call.
                ReturnCode = INRunComps(RCModSummArr, RCModDetailArr, TNMRecArr, InttblsArr, DecRateArr, TrancodesArr, CurranalArr, CldefaultsArr, RESTRMODArr, TRANSCRIPTArr, SOLEXTRECTRANArr, SOLPROFTXNSArr, IntsIn, ref ipResultText, CallBackPtr);
            }
            catch (Exception ex)
            {
                DataUtil.TraceWrite(ex);
                MessageBox.Show("Call to computations caused exception... " + ex.Message, "RunComps Input Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                // Releases whatever native code left in ipResultText before returning 9506.
                // FreeBSTR does nothing for a zero pointer.
                Marshal.FreeBSTR(ipResultText);
                return 9506;
            }
            // A positive return is taken as the number of characters in the result text.
            Int32 lSize = ReturnCode;
            // Holds the result text as ordered chunks: order is the chunk's position and arr holds
            // its characters. GetTable walks these rows in sequence instead of working on one
            // large string.
            DataTable dtBSTR = new DataTable();
            dtBSTR.Columns.Add("order", typeof(int));
            dtBSTR.Columns.Add("arr", typeof(char[]));

            // BSTR path. The loop walks lSize*2 bytes and keeps only the even offsets, taking the
            // first byte of each two-byte character and casting it to char, so only single-byte
            // character values come through. A chunk is closed at each positive multiple of 4096,
            // after that offset's character has been added. The first chunk therefore holds
            // offsets 0 to 4096, which is 2049 characters, and each later chunk holds 2048.
            if (ipResultText != IntPtr.Zero && ReturnCode > 0)
            {
                try
                {
                    List<char> lstChar = new List<char>();
                    int arrOrder = 0;
                    for (int i = 0; i < lSize * 2; i++)
                    {
                        if (i % 2 == 0)
                        {
                            lstChar.Add((char)Marshal.ReadByte((IntPtr)ipResultText, i));
                        }
                        if (i > 0 && i % 4096 == 0)
                        {
                            DataRow dr = dtBSTR.NewRow();
                            // The array size must equal lstChar.Count exactly. CopyTo throws on a
                            // smaller array, and a larger one would keep trailing null characters
                            // that GetTable would read as text.
                            dr["arr"] = new char[arrOrder == 0 ? 2049 : 2048];
                            dr["order"] = arrOrder;
                            lstChar.CopyTo((char[])dr["arr"]);
                            dtBSTR.Rows.Add(dr);
                            lstChar.Clear();
                            arrOrder++;

                        }

                    }
                    // Adds the final partial chunk. With lSize 3000 the loop covers offsets 0 to
                    // 5999, closes one 2049-character chunk at 4096 and leaves 951 characters
                    // here. With lSize 2049 the last character falls on offset 4096, so this row
                    // is empty.
                    DataRow dr1 = dtBSTR.NewRow();
                    dr1["arr"] = new char[lstChar.Count];
                    dr1["order"] = arrOrder;
                    lstChar.CopyTo((char[])dr1["arr"]);
                    dtBSTR.Rows.Add(dr1);
                    lstChar.Clear();
                }
                catch (Exception ex)
                {
                    DataUtil.TraceWrite(ex);
                    MessageBox.Show("Call to computations caused exception... " + ex.Message, "RunComps Output Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    Marshal.FreeBSTR(ipResultText);
                    return 9508;
                }
            }
            // File path: native code returned a positive length but no pointer, so the text is
            // read from ResultText.txt in SysData. Here i counts characters rather than bytes, so
            // chunks close at positive multiples of 2048, giving the same split of 2049 characters
            // and then 2048.
            if (ipResultText == IntPtr.Zero && ReturnCode > 0)
            {
                try
                {
                    string strFilePath = IntNetAppObj.Instance.SysData + @"\ResultText.txt";
                    using (StreamReader reader = new StreamReader(strFilePath))
                    {
                        int arrOrder = 0;
                        List<char> lstChar = new List<char>();
                        for (int i = 0; i < lSize; i++)
                        {
                            // StreamReader.Read returns -1 at the end of the file, and the cast
                            // turns that into the character U+FFFF. The loop always takes exactly
                            // lSize characters, whatever the file's length.
                            lstChar.Add((char)reader.Read());
                            if (i > 0 && i % 2048 == 0)
                            {
                                DataRow dr = dtBSTR.NewRow();
                                dr["arr"] = new char[arrOrder == 0 ? 2049 : 2048];
                                dr["order"] = arrOrder;
                                lstChar.CopyTo((char[])dr["arr"]);
                                dtBSTR.Rows.Add(dr);
                                lstChar.Clear();
                                arrOrder++;

                            }

                        }
                        DataRow dr1 = dtBSTR.NewRow();
                        dr1["arr"] = new char[lstChar.Count];
                        dr1["order"] = arrOrder;
                        lstChar.CopyTo((char[])dr1["arr"]);
                        dtBSTR.Rows.Add(dr1);
                        lstChar.Clear();

                    }

                }
                catch (Exception ex)
                {
                    DataUtil.TraceWrite(ex);
                    MessageBox.Show("Call to computations caused exception... " + ex.Message, "RunComps Output Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    // ipResultText is zero on this path, so FreeBSTR has nothing to release.
                    Marshal.FreeBSTR(ipResultText);
                    return 9509;
                }
            }

            // Runs for both collection paths, so no ResultText.txt remains in SysData past this
            // point.
            if (System.IO.File.Exists(IntNetAppObj.Instance.SysData + @"\ResultText.txt"))
            {
                System.IO.File.Delete(IntNetAppObj.Instance.SysData + @"\ResultText.txt");
            }


            // From here a positive length counts as success and becomes 0. A native 0 stays 0, and
            // a negative native code passes through unchanged to the final return.
            if (ReturnCode > 0)
            {
                ReturnCode = 0; //added 10-13-15 v7.2.1
            }

            // Free the result pointer now that its contents have been copied out.
            Marshal.FreeBSTR(ipResultText);

            // Only a positive native length gets here with rows, because both collection branches
            // always add at least the final chunk row. Primary tables are parsed into rows first,
            // then every table's raw text is stored. Each GetTable call rescans the chunks from
            // the start, so the 31 lookups each make a pass over the text.
            if (ReturnCode == 0 && dtBSTR != null && dtBSTR.Rows.Count > 0)
            {
                foreach (string sTableName in this.OutputTableNamesPrimary)
                {
                    this.SetTableRowsPriOut(dsRunCompsPrimaryOut, sTableName, ref dtBSTR);
                }

                foreach (string sTableName in this.OutputTableNamesAll)
                {
                    this.SetTableStringsPriOut(dsRunCompsPrimaryOut, sTableName, ref dtBSTR);
                }

                dtBSTR.Dispose();
            }
            else if (ReturnCode == 0)
            {
                // Native code returned 0 and no text was collected.
                return 9507;
            }

            return ReturnCode;
        }

        /// <summary>
        /// Parses one framed block into rows of ds.Tables[TableName]. Lines are split on \n with
        /// empty lines dropped. Each line is split on tabs and the array is passed to Rows.Add as
        /// column values in order, so the DataTable converts each value to its column type. It
        /// throws if a value does not convert or a line has more fields than there are columns;
        /// missing trailing fields take column defaults.
        /// </summary>
        public void SetTableRowsPriOut(RunCompsPrimaryOut ds, string TableName, ref DataTable ResultText)
        {
            // The newline after the name is part of the start tag, so the extracted text begins at
            // the first row. The end tag has no newline.
            string StartTag = TABLE_START_EXPORT + TableName + "\n";
            string EndTag = TABLE_END_EXPORT + TableName;
            int lStartIndex, lEndIndex;
            string s = GetTable(ref ResultText, StartTag, EndTag, out lStartIndex, out lEndIndex);

            // GetTable leaves -1 in an index it could not set. The exception thrown here ends
            // RunComps' parse loop, so no later tables are filled.
            if (lStartIndex == -1)
            {
                throw new Exception("Can't find table tag \"" + StartTag + "\" in ouput string.");
            }

            if (lEndIndex == -1)
            {
                throw new Exception("Can't find table tag \"" + StartTag + "\" in ouput string.");
            }

            // Example: block text "1\t2.5\n3\t4" gives two rows, ("1","2.5") and ("3","4"), each
            // converted by the target columns.
            string[] sRow = s.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var str in sRow)
            {
                ds.Tables[TableName].Rows.Add(str.Split('\t'));
            }
        }

        /// <summary>
        /// Returns the text between the start and end tags in the ordered result chunks.
        /// </summary>
        /// <param name="resulttable"> input table</param>
        public string GetTable(ref DataTable resulttable, string starttag, string endtag, out int startIndex, out int endIndex)
        {
            // The first pass slides two windows over the chunks in order. sbStart keeps the last
            // starttag.Length characters until they equal starttag, and startIndex becomes the
            // overall position just after the tag. From that same character on, sbFinish does the
            // same for endtag, and endIndex becomes the position just before the tag's first
            // character. The second pass copies from startIndex up to, but not including,
            // endIndex. Example: "@|~T\nab\n~@|T" gives startIndex 5, endIndex 7 and the result
            // "ab"; the newline before the end tag is dropped.
            bool bFound = false;
            bool bFound1 = false;
            startIndex = -1;
            endIndex = -1;

            StringBuilder sbStart = new StringBuilder();
            StringBuilder sbFinish = new StringBuilder();
            // Running total of the characters in chunks already passed, which turns a position
            // inside rarr into a position in the whole text.
            int iCount = 0;

            // Sorting on order restores the sequence in which the chunks were cut, whatever order
            // the rows are stored in.
            foreach (DataRow r in resulttable.Select("", "order"))
            {
                // Index 1 is the arr column, the second column RunComps adds.
                char[] rarr = (char[])r[1];
                for (int loopcounter = 0; loopcounter < rarr.Length; loopcounter++)
                {
                    if (bFound == false)
                    {
                        if (sbStart.Length < starttag.Length)
                        {
                            sbStart.Append(rarr[loopcounter]);
                        }
                        else
                        {
                            sbStart.Remove(0, 1);
                            sbStart.Append(rarr[loopcounter]);
                        }
                        if (sbStart.ToString() == starttag)
                        {
                            bFound = true;
                            startIndex = loopcounter + 1 + iCount;
                        }
                    }
                    // This also runs for the character that completed the start tag, so that
                    // character enters sbFinish. The window slides past it before an end tag can
                    // match.
                    if (bFound == true && bFound1 == false)
                    {
                        if (sbFinish.Length < endtag.Length)
                        {
                            sbFinish.Append(rarr[loopcounter]);
                        }
                        else
                        {
                            sbFinish.Remove(0, 1);
                            sbFinish.Append(rarr[loopcounter]);
                        }
                        if (sbFinish.ToString() == endtag)
                        {
                            bFound1 = true;
                            endIndex = loopcounter + iCount - endtag.Length;
                        }
                    }
                    if (bFound == true)
                    {
                        if (bFound1 == true)
                            break;
                    }
                }
                iCount += rarr.Length;
                if (bFound == true)
                {
                    if (bFound1 == true)
                        break;
                }
            }

            // Second pass: copying starts in the chunk where DataUtil.Between places startIndex,
            // and continues through later chunks once bFound2 is set.
            iCount = 0;
            bool bFound2 = false;
            bool bFound3 = false;
            StringBuilder sb = new StringBuilder();
            foreach (DataRow r in resulttable.Select("", "order"))
            {
                char[] rarr = (char[])r[1];
                if (DataUtil.Between(startIndex, iCount, rarr.Length + iCount) || bFound2)
                {
                    // end is where copying stops inside this chunk: the whole chunk if endIndex
                    // lies beyond it, otherwise endIndex minus the chunk's offset. bFound3 records
                    // that the stop falls in this chunk, so the loop ends after copying it.
                    int end = endIndex > rarr.Length + iCount ? rarr.Length : endIndex - iCount;
                    bFound3 = endIndex <= rarr.Length + iCount ? true : false;
                    // The first chunk copies from startIndex's offset inside it; later chunks copy
                    // from 0.
                    for (int i = !bFound2 ? startIndex - iCount : 0; i < end; i++)
                    {
                        sb.Append(rarr[i]);
                    }
                    if (bFound3)
                        break;
                    bFound2 = true;
                }
                iCount += rarr.Length;
            }
            return sb.ToString();

        }
        /// <summary>
        /// For output in all capacities
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="TableName"></param>
        /// <param name="ResultText"></param>
        private void SetTableStringsPriOut(RunCompsPrimaryOut ds, string TableName, ref DataTable ResultText)
        {
            // Stores a block's text unparsed as one row (TableName, text) of OutputTableTextAll.
            // RunComps does this for every output table, and ConvertStringToTable later finds the
            // row by name. A missing tag throws and stops the loop in RunComps.
            string StartTag = TABLE_START_EXPORT + TableName + "\n";
            string EndTag = TABLE_END_EXPORT + TableName;
            int lStartIndex, lEndIndex;
            string s = GetTable(ref ResultText, StartTag, EndTag, out lStartIndex, out lEndIndex);

            if (lStartIndex == -1)
            {
                throw new Exception("Can't find table tag \"" + StartTag + "\" in ouput string.");
            }

            if (lEndIndex == -1)
            {
                throw new Exception("Can't find table tag \"" + StartTag + "\" in ouput string.");
            }
            ds.Tables["OutputTableTextAll"].Rows.Add(TableName, s);
        }

        public void SetTableRowsIn(RunCompsIn ds, string TableName, string RecordText)
        {
            string sOutput;
            // Works on one string rather than chunks and expects CRLF line ends, so this start tag
            // ends with \r\n.
            string StartTag = TABLE_START_EXPORT + TableName + "\r\n";
            string EndTag = TABLE_END_EXPORT + TableName;
            int lStartIndex, lEndIndex;

            // IndexOf finds first occurrences. If the end tag appears before the start tag, the
            // computed length is negative and Substring throws.
            lStartIndex = RecordText.IndexOf(StartTag);
            lEndIndex = RecordText.IndexOf(EndTag);

            if (lStartIndex == -1)
            {
                throw new Exception("Can't find table tag \"" + StartTag + "\" in ouput string.");
            }

            if (lEndIndex == -1)
            {
                throw new Exception("Can't find table tag \"" + StartTag + "\" in ouput string.");
            }
            // Moves past the start tag, then turns lEndIndex into the block length. Example:
            // "@|~X\r\na\tb\r\n~@|X" gives start 6, end 11 and length 5, so the text is "a\tb\r\n"
            // and it yields one row with values a and b.
            lStartIndex += StartTag.Length;
            lEndIndex -= lStartIndex;
            sOutput = RecordText.Substring(lStartIndex, lEndIndex);

            string[] sRow = sOutput.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var str in sRow)
            {
                ds.Tables[TableName].Rows.Add(str.Split('\t'));
            }
        }

        /// <summary>
        /// Turns one stored text block into typed rows of the RunCompsOut table whose name is
        /// TableName without "Out". Returns -99 for a name outside OutputTableNamesAll, -98 when no
        /// text row was stored under that name, and 0 after merging.
        /// </summary>
        public int ConvertStringToTable(RunCompsPrimaryOut dsIn, ref RunCompsOut dsOut, string TableName)
        {
            if (!OutputTableNamesAll.Contains(TableName))
            {
                return -99;
            }
            RunCompsPrimaryOut.OutputTableTextAllRow ROW;
            // FindByTableName looks up by the key of OutputTableTextAll, which
            // SetTableStringsPriOut fills with the table name.
            ROW = dsIn.OutputTableTextAll.FindByTableName(TableName);
            if (ROW == null)
            {
                return -98;
            }

            string[] sRow = ROW.TableText.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Replace removes every "Out" in the name, not only the suffix; ModInfoOut becomes
            // ModInfo.
            string sTable = TableName.Replace("Out", "");
            // Clone copies only the schema, so the new rows are built apart from the target table
            // and brought in with a single Merge.
            DataTable temp = dsOut.Tables[sTable].Clone();
            foreach (var str in sRow)
            {
                DataRow seg = temp.NewRow();
                string[] sCol = str.Split('\t');
                int colIndex = 0;
                // Fields are matched to columns by position, in the target table's column order. A
                // line with fewer fields than columns throws IndexOutOfRangeException.
                foreach (DataColumn c in dsOut.Tables[sTable].Columns)
                {
                    string sSeg = sCol[colIndex].Replace(",", "");
                    if (c.DataType.ToString() == "System.Int32")
                    {
                        seg[c.ColumnName] = Convert.ToInt32(sSeg);
                    }
                    else if (c.DataType.ToString() == "System.Double")
                    {
                        seg[c.ColumnName] = Convert.ToDouble(sSeg);
                    }
                    else if (c.DataType.ToString() == "System.String")
                    {
                        seg[c.ColumnName] = sSeg;
                    }
                    colIndex++;
                }
                temp.Rows.Add(seg);
            }
            // Merge brings temp's rows into the target table, matching on the primary key if the
            // table has one. AcceptChanges then marks every row unchanged, so none are left as
            // pending additions.
            dsOut.Tables[sTable].Merge(temp);
            dsOut.Tables[sTable].AcceptChanges();
            return 0;
        }

        // all the things marshaling in and out with c dll
        #region Datatable and data structure mods

        #region declare tables

        public static System.Data.DataTable InitDtModSumm()
        {
            // Builds an empty schema with one typed column per rcmodsumm field, in the same order.
            // It is static, unlike the other Init methods, so it can be called without an
            // instance.
            System.Data.DataTable dt = new System.Data.DataTable("dtModSumm");
            dt.Columns.AddRange(new System.Data.DataColumn[] {
                new System.Data.DataColumn("ModNo", typeof(Int32)),
                new System.Data.DataColumn("TaxType", typeof(Int32)),
                new System.Data.DataColumn("TaxYear", typeof(Int32)),
                new System.Data.DataColumn("TaxMonth", typeof(Int32)),
                new System.Data.DataColumn("ModStatus", typeof(Int32)),
                new System.Data.DataColumn("JurCD", typeof(Int32)),
                new System.Data.DataColumn("IDNo", typeof(string)),
                new System.Data.DataColumn("IntNo", typeof(Int32)),
                new System.Data.DataColumn("TCList", typeof(Int32))
            });
            return dt;
        }


        public System.Data.DataTable InitDtModDetail()
        {
            // Amounts are double and every other column is Int32. DNetSu is defined here, but
            // PrepModDetail does not read it and always sends dnetsu as 0.
            System.Data.DataTable dt = new System.Data.DataTable("dtModDetail");
            dt.Columns.AddRange(new System.Data.DataColumn[] {
                new System.Data.DataColumn("ModNo", typeof(Int32)),
                new System.Data.DataColumn("GattOn", typeof(Int32)),
                new System.Data.DataColumn("GattDT", typeof(Int32)),
                new System.Data.DataColumn("GattAmount", typeof(double)),
                new System.Data.DataColumn("HotOn", typeof(Int32)),
                new System.Data.DataColumn("HotDt", typeof(Int32)),
                new System.Data.DataColumn("HotAmount", typeof(double)),
                new System.Data.DataColumn("GattMeth", typeof(Int32)),
                new System.Data.DataColumn("HotMeth", typeof(Int32)),
                new System.Data.DataColumn("ResetHot", typeof(Int32)),
                new System.Data.DataColumn("Hot2DT", typeof(Int32)),
                new System.Data.DataColumn("NetOverDT", typeof(Int32)),
                new System.Data.DataColumn("NetUnderDT", typeof(Int32)),
                new System.Data.DataColumn("DNetSu", typeof(Int32)),
                new System.Data.DataColumn("OtherDT", typeof(Int32))
            });
            return dt;
        }

        public System.Data.DataTable InitDtNMRec()
        {
            // Seven Int32 columns, one for each tNMRec field.
            System.Data.DataTable dt = new System.Data.DataTable("dtNMRec");
            dt.Columns.AddRange(new System.Data.DataColumn[] {
                new System.Data.DataColumn("TableID", typeof(Int32)),
                new System.Data.DataColumn("CompMeth", typeof(Int32)),
                new System.Data.DataColumn("CompType", typeof(Int32)),
                new System.Data.DataColumn("Order", typeof(Int32)),
                new System.Data.DataColumn("Bucket", typeof(Int32)),
                new System.Data.DataColumn("Excess", typeof(Int32)),
                new System.Data.DataColumn("SubBucket", typeof(Int32))
            });
            return dt;
        }

        public System.Data.DataTable InitDtIntTbls()
        {
            // The four rate columns are double and correspond to the R8 fields of inttbls; the
            // rest are Int32.
            System.Data.DataTable dt = new System.Data.DataTable("dtIntTbls");
            dt.Columns.AddRange(new System.Data.DataColumn[] {
                                new System.Data.DataColumn("JurCD", typeof(Int32)),
                                new System.Data.DataColumn("IntNo", typeof(Int32)),
                                new System.Data.DataColumn("BegDate", typeof(Int32)),
                                new System.Data.DataColumn("EndDate", typeof(Int32)),
                                new System.Data.DataColumn("Est", typeof(Int32)),
                                new System.Data.DataColumn("RUnder", typeof(double)),
                                new System.Data.DataColumn("RLCU", typeof(double)),
                                new System.Data.DataColumn("ROver", typeof(double)),
                                new System.Data.DataColumn("RGATT", typeof(double)),
                                new System.Data.DataColumn("CompCD", typeof(Int32)),
                                new System.Data.DataColumn("DaysCD", typeof(Int32)),
                                new System.Data.DataColumn("CompOP", typeof(Int32))
            });
            return dt;
        }

        public System.Data.DataTable InitDtDecRate()
        {
            // The three string columns correspond to fixed-width fields of dec_rate with widths
            // 25, 20 and 20.
            System.Data.DataTable dt = new System.Data.DataTable("dtDecRate");
            dt.Columns.AddRange(new System.Data.DataColumn[] {
                new System.Data.DataColumn("JurCd", typeof(Int32)),
                new System.Data.DataColumn("IntNo", typeof(Int32)),
                new System.Data.DataColumn("SpecCDs", typeof(string)),
                new System.Data.DataColumn("HdrLCU", typeof(string)),
                new System.Data.DataColumn("HdrGATT", typeof(string))
            });
            return dt;
        }

        public System.Data.DataTable InitDtTranCodes()
        {
            // ProgCode is defined here, but PrepTrancodes always sends an empty prog_code.
            System.Data.DataTable dt = new System.Data.DataTable("dtTranCodes");
            dt.Columns.AddRange(new System.Data.DataColumn[] {
                new System.Data.DataColumn("TranCD", typeof(Int32)),
                new System.Data.DataColumn("sDesc", typeof(string)),
                new System.Data.DataColumn("DBCR", typeof(Int32)),
                new System.Data.DataColumn("TranType", typeof(Int32)),
                new System.Data.DataColumn("SuspCD", typeof(Int32)),
                new System.Data.DataColumn("ProgCode", typeof(string)),
                new System.Data.DataColumn("GATTWD", typeof(Int32)),
                new System.Data.DataColumn("UsedFor", typeof(string))
            });
            return dt;
        }

        public System.Data.DataTable InitDtCurrAnal()
        {
            // Two columns: a string identifier and an Int32 module number.
            System.Data.DataTable dt = new System.Data.DataTable("dtCurrAnal");
            dt.Columns.AddRange(new System.Data.DataColumn[] {
                new System.Data.DataColumn("Identifier", typeof(string)),
                new System.Data.DataColumn("ModNo", typeof(Int32))
            });
            return dt;
        }

        public System.Data.DataTable InitDtClDefaults()
        {
            // JurCD is a string in this table, matching the 4-character jurcd field of cldefaults,
            // while the other input tables keep JurCD as Int32.
            System.Data.DataTable dt = new System.Data.DataTable("dtClDefaults");
            dt.Columns.AddRange(new System.Data.DataColumn[] {
                new System.Data.DataColumn("Identifier", typeof(string)),
                new System.Data.DataColumn("JurCD", typeof(string)),
                new System.Data.DataColumn("ModNo", typeof(Int32)),
                new System.Data.DataColumn("ViewAll", typeof(Int32)),
                new System.Data.DataColumn("TxnShow", typeof(Int32)),
                new System.Data.DataColumn("TxnSort", typeof(Int32)),
                new System.Data.DataColumn("NettingOn", typeof(Int32)),
                new System.Data.DataColumn("RmMulti", typeof(Int32)),
                new System.Data.DataColumn("RmSingle", typeof(Int32)),
                new System.Data.DataColumn("DOriginal", typeof(Int32)),
                new System.Data.DataColumn("AccessCnt", typeof(Int32)),
                new System.Data.DataColumn("DRunMulti", typeof(Int32)),
                new System.Data.DataColumn("DRunSingle", typeof(Int32))
            });
            return dt;
        }

        public System.Data.DataTable InitDtRESTRMOD()
        {
            System.Data.DataTable dt = new System.Data.DataTable("dtRESTRMOD");
            // Two parallel groups of five columns, suffixed _1 and _2, after Group and before
            // JurCd.
            dt.Columns.AddRange(new System.Data.DataColumn[] {
                new System.Data.DataColumn("Group", typeof(Int32)),
                new System.Data.DataColumn("Tin_1", typeof(string)),
                new System.Data.DataColumn("Type_1", typeof(Int32)),
                new System.Data.DataColumn("Stper_1", typeof(Int32)),
                new System.Data.DataColumn("Enper_1", typeof(Int32)),
                new System.Data.DataColumn("Stat_1", typeof(Int32)),
                new System.Data.DataColumn("Tin_2", typeof(string)),
                new System.Data.DataColumn("Type_2", typeof(Int32)),
                new System.Data.DataColumn("Stper_2", typeof(Int32)),
                new System.Data.DataColumn("Enper_2", typeof(Int32)),
                new System.Data.DataColumn("Stat_2", typeof(Int32)),
                new System.Data.DataColumn("JurCd", typeof(Int32))
            });
            return dt;
        }

        public System.Data.DataTable InitDtTRANSCRIPT()
        {
            System.Data.DataTable dt = new System.Data.DataTable("dtTRANSCRIPT");
            // The widest input schema, with 28 columns. Once marshaled, Comment and SOLComment
            // keep at most 250 characters and AbbrComment at most 25.
            dt.Columns.AddRange(new System.Data.DataColumn[] {
                new System.Data.DataColumn("ModNo", typeof(Int32)),
                new System.Data.DataColumn("TxnNo", typeof(Int32)),
                new System.Data.DataColumn("Added", typeof(Int32)),
                new System.Data.DataColumn("TranCD", typeof(Int32)),
                new System.Data.DataColumn("TxnDT", typeof(Int32)),
                new System.Data.DataColumn("TxnAMT", typeof(double)),
                new System.Data.DataColumn("Excluded", typeof(Int32)),
                new System.Data.DataColumn("AdjDT", typeof(Int32)),
                new System.Data.DataColumn("SuspDT", typeof(Int32)),
                new System.Data.DataColumn("CancelTxnNo", typeof(Int32)),
                new System.Data.DataColumn("RefNo", typeof(Int32)),
                new System.Data.DataColumn("TranType", typeof(Int32)),
                new System.Data.DataColumn("XrefTaxID", typeof(string)),
                new System.Data.DataColumn("XrefPeriod", typeof(Int32)),
                new System.Data.DataColumn("XrefTaxType", typeof(Int32)),
                new System.Data.DataColumn("XrefTxnNo", typeof(Int32)),
                new System.Data.DataColumn("ExcludeCD", typeof(Int32)),
                new System.Data.DataColumn("ReduceGATT", typeof(Int32)),
                new System.Data.DataColumn("SuspCD", typeof(Int32)),
                new System.Data.DataColumn("StatExpDT", typeof(Int32)),
                new System.Data.DataColumn("Comment", typeof(string)),
                new System.Data.DataColumn("AbbrComment", typeof(string)),
                new System.Data.DataColumn("DataSrce", typeof(Int32)),
                new System.Data.DataColumn("SOLStartDT", typeof(Int32)),
                new System.Data.DataColumn("SOLStartAMT", typeof(double)),
                new System.Data.DataColumn("IRSSOL", typeof(Int32)),
                new System.Data.DataColumn("SOLComment", typeof(string)),
                new System.Data.DataColumn("PaymentRefund", typeof(double))
            });
            return dt;
        }

        public System.Data.DataTable InitDtSOLEXTRECTRAN()
        {
            System.Data.DataTable dt = new System.Data.DataTable("dtSOLEXTRECTRAN");
            // Five columns; the double amount sits between Int32 columns.
            dt.Columns.AddRange(new System.Data.DataColumn[] {
                new System.Data.DataColumn("ModNo", typeof(Int32)),
                new System.Data.DataColumn("RecNo", typeof(Int32)),
                new System.Data.DataColumn("SpGttAm", typeof(double)),
                new System.Data.DataColumn("SPStat", typeof(Int32)),
                new System.Data.DataColumn("SPEndDt", typeof(Int32))
            });
            return dt;
        }

        public System.Data.DataTable InitDtSOLPROFTXNS()
        {
            System.Data.DataTable dt = new System.Data.DataTable("dtSOLPROFTXNS");
            // Six columns; only ProfileAMT is double.
            dt.Columns.AddRange(new System.Data.DataColumn[] {
                new System.Data.DataColumn("ModNo", typeof(Int32)),
                new System.Data.DataColumn("TxnNo", typeof(Int32)),
                new System.Data.DataColumn("ProfileTxnNo", typeof(Int32)),
                new System.Data.DataColumn("ProfileAMT", typeof(double)),
                new System.Data.DataColumn("ProfileSuspDT", typeof(Int32)),
                new System.Data.DataColumn("ProfileAdjDT", typeof(Int32))

            });

            return dt;
        }

        #endregion

        #region convert

        /// <summary>
        /// Returns 0 whenever Convert throws, so DBNull, non-numeric text and values outside the
        /// Int32 range all become 0; null also gives 0 from Convert itself. Numeric values with
        /// fractions round to nearest with ties to even, so 2.5 gives 2 and 3.5 gives 4. A string
        /// such as "2.5" is not rounded: it fails and becomes 0. Native code cannot tell a real 0
        /// from a failed conversion.
        /// </summary>
        public int VALInt32(object InOb)
        {
            try
            {
                return Convert.ToInt32(InOb);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Same rule for doubles: null, DBNull and unparsable text become 0, and strings are parsed
        /// in the current culture.
        /// </summary>
        public double VALDouble(object InOb)
        {
            try
            {
                return Convert.ToDouble(InOb);
            }
            catch
            {
                return 0;
            }
        }
        #endregion

        #region initOutput
        /// <summary>
        /// Checks only the row count. A null table throws NullReferenceException instead of
        /// returning false.
        /// </summary>
        public bool ValidInputDT(System.Data.DataTable DT)
        {
            if (DT.Rows.Count == 0)
            {
                return false;
            }

            return true;
        }


        // sets up outout data structure for data table (should list all tables in the non-plugin dll)
        public rcmodsumm[] PrepModSumm(System.Data.DataTable DT)
        {
            // Every Prep method follows this pattern. The array has one more element than the
            // table has rows, and the last element keeps default values, so an empty table still
            // gives a one-element array. Row i fills element i field by field: numbers go through
            // VALInt32 or VALDouble, so bad values become 0, and strings use ToString, which gives
            // an empty string for DBNull.
            rcmodsumm[] RCModSummArr = new rcmodsumm[DT.Rows.Count + 1];
            for (int i = 0; i < DT.Rows.Count; i++)
            {
                System.Data.DataRow pRow = DT.Rows[i];
                RCModSummArr[i].modno = this.VALInt32(pRow["ModNo"]);
                RCModSummArr[i].taxtype = this.VALInt32(pRow["TaxType"]);
                RCModSummArr[i].taxyear = this.VALInt32(pRow["TaxYear"]);
                RCModSummArr[i].taxmonth = this.VALInt32(pRow["TaxMonth"]);
                RCModSummArr[i].modstatus = this.VALInt32(pRow["ModStatus"]);
                RCModSummArr[i].jurcd = this.VALInt32(pRow["JurCD"]);
                // idno is marshaled into a 21-character fixed field, so longer text is cut to 20
                // characters plus a terminator.
                RCModSummArr[i].idno = pRow["IDNo"].ToString();
                RCModSummArr[i].intno = this.VALInt32(pRow["IntNo"]);
                RCModSummArr[i].tclist = this.VALInt32(pRow["TCList"]);
            }

            return RCModSummArr;
        }

        public rcmoddetail[] PrepModDetail(System.Data.DataTable DT)
        {
            rcmoddetail[] RCModDetailArr = new rcmoddetail[DT.Rows.Count + 1];
            for (int i = 0; i < DT.Rows.Count; i++)
            {
                System.Data.DataRow pRow = DT.Rows[i];
                RCModDetailArr[i].modno = this.VALInt32(pRow["ModNo"]);
                RCModDetailArr[i].gatton = this.VALInt32(pRow["GattOn"]);
                RCModDetailArr[i].gattdt = this.VALInt32(pRow["GattDT"]);
                RCModDetailArr[i].gattamount = this.VALDouble(pRow["GattAmount"]);
                RCModDetailArr[i].hoton = this.VALInt32(pRow["HotOn"]);
                RCModDetailArr[i].hotdt = this.VALInt32(pRow["HotDT"]);
                RCModDetailArr[i].hotamount = this.VALDouble(pRow["HotAmount"]);
                RCModDetailArr[i].gattmeth = this.VALInt32(pRow["GattMeth"]);
                RCModDetailArr[i].hotmeth = this.VALInt32(pRow["HotMeth"]);
                RCModDetailArr[i].resethot = this.VALInt32(pRow["ResetHot"]);
                RCModDetailArr[i].hot2dt = this.VALInt32(pRow["Hot2Dt"]);
                RCModDetailArr[i].netoverdt = this.VALInt32(pRow["NetOverDT"]);
                RCModDetailArr[i].netunderdt = this.VALInt32(pRow["NetUnderDT"]);
                // The row's DNetSu value is not read; dnetsu always reaches native code as 0.
                RCModDetailArr[i].dnetsu = 0;
                RCModDetailArr[i].otherdt = this.VALInt32(pRow["OtherDT"]);
            }
            return RCModDetailArr;
        }

        public tNMRec[] PrepNMRec(System.Data.DataTable DT)
        {
            tNMRec[] TNMRecArr = new tNMRec[DT.Rows.Count + 1];
            for (int i = 0; i < DT.Rows.Count; i++)
            {
                DataRow pRow = DT.Rows[i];
                TNMRecArr[i].TableID = this.VALInt32(pRow["TableID"]);
                TNMRecArr[i].CompMeth = this.VALInt32(pRow["CompMeth"]);
                TNMRecArr[i].CompType = this.VALInt32(pRow["CompType"]);
                TNMRecArr[i].Order = this.VALInt32(pRow["Order"]);
                TNMRecArr[i].Bucket = this.VALInt32(pRow["Bucket"]);
                TNMRecArr[i].Excess = this.VALInt32(pRow["Excess"]);
                TNMRecArr[i].SubBucket = this.VALInt32(pRow["SubBucket"]);
            }
            return TNMRecArr;
        }

        public inttbls[] PrepInttbls(System.Data.DataTable DT)
        {
            inttbls[] InttblsArr = new inttbls[DT.Rows.Count + 1];
            for (int i = 0; i < DT.Rows.Count; i++)
            {
                System.Data.DataRow pRow = DT.Rows[i];
                InttblsArr[i].jurcd = this.VALInt32(pRow["JurCD"]);
                InttblsArr[i].intno = this.VALInt32(pRow["IntNo"]);
                InttblsArr[i].begdate = this.VALInt32(pRow["BegDate"]);
                InttblsArr[i].enddate = this.VALInt32(pRow["EndDate"]);
                InttblsArr[i].est = this.VALInt32(pRow["Est"]);
                InttblsArr[i].runder = this.VALDouble(pRow["RUnder"]);
                InttblsArr[i].rlcu = this.VALDouble(pRow["RLCU"]);
                InttblsArr[i].rover = this.VALDouble(pRow["ROver"]);
                InttblsArr[i].rgatt = this.VALDouble(pRow["RGATT"]);
                InttblsArr[i].compcd = this.VALInt32(pRow["CompCD"]);
                InttblsArr[i].dayscd = this.VALInt32(pRow["DaysCD"]);
                InttblsArr[i].compop = this.VALInt32(pRow["CompOP"]);
            }
            return InttblsArr;
        }

        public dec_rate[] PrepDecRate(System.Data.DataTable DT)
        {
            dec_rate[] DecRateArr = new dec_rate[DT.Rows.Count + 1];
            for (int i = 0; i < DT.Rows.Count; i++)
            {
                System.Data.DataRow pRow = DT.Rows[i];
                DecRateArr[i].jurcd = this.VALInt32(pRow["JurCd"]);
                DecRateArr[i].intno = this.VALInt32(pRow["IntNo"]);
                DecRateArr[i].speccds = pRow["SpecCDs"].ToString();
                DecRateArr[i].HdrLCU = pRow["HdrLCU"].ToString();
                DecRateArr[i].HdrGATT = pRow["HdrGATT"].ToString();
            }
            return DecRateArr;
        }

        public trancodes[] PrepTrancodes(System.Data.DataTable DT)
        {
            trancodes[] TrancodesArr = new trancodes[DT.Rows.Count + 1];
            for (int i = 0; i < DT.Rows.Count; i++)
            {
                System.Data.DataRow pRow = DT.Rows[i];
                TrancodesArr[i].trancd = this.VALInt32(pRow["TranCD"]);
                TrancodesArr[i].sdesc = pRow["sDesc"].ToString();
                TrancodesArr[i].dbcr = this.VALInt32(pRow["DBCR"]);
                TrancodesArr[i].trantype = this.VALInt32(pRow["TranType"]);
                TrancodesArr[i].suspcd = this.VALInt32(pRow["SuspCD"]);
                // Always empty. The one-character fixed field for prog_code has room only for the
                // terminator.
                TrancodesArr[i].prog_code = "";
                TrancodesArr[i].gattwd = this.VALInt32(pRow["GATTWD"]);
                TrancodesArr[i].usedfor = pRow["UsedFor"].ToString();
            }
            return TrancodesArr;
        }

        public curranal[] PrepCurranal(System.Data.DataTable DT)
        {
            curranal[] CurranalArr = new curranal[DT.Rows.Count + 1];
            for (int i = 0; i < DT.Rows.Count; i++)
            {
                System.Data.DataRow pRow = DT.Rows[i];
                CurranalArr[i].identifier = pRow["Identifier"].ToString();
                CurranalArr[i].modno = this.VALInt32(pRow["ModNo"]);
            }
            return CurranalArr;
        }
        public cldefaults[] PrepCldefaults(System.Data.DataTable DT)
        {
            cldefaults[] CldefaultsArr = new cldefaults[DT.Rows.Count + 1];

            for (int i = 0; i < DT.Rows.Count; i++)
            {
                System.Data.DataRow pRow = DT.Rows[i];
                CldefaultsArr[i].identifier = pRow["Identifier"].ToString();
                // A string here, cut to 3 characters plus a terminator by the 4-character field of
                // cldefaults.
                CldefaultsArr[i].jurcd = pRow["JurCD"].ToString();
                CldefaultsArr[i].modno = this.VALInt32(pRow["ModNo"]);
                CldefaultsArr[i].viewall = this.VALInt32(pRow["ViewAll"]);
                CldefaultsArr[i].txnshow = this.VALInt32(pRow["TxnShow"]);
                CldefaultsArr[i].txnsort = this.VALInt32(pRow["TxnSort"]);
                CldefaultsArr[i].nettingon = this.VALInt32(pRow["NettingOn"]);
                CldefaultsArr[i].rmmulti = this.VALInt32(pRow["RmMulti"]);
                CldefaultsArr[i].rmsingle = this.VALInt32(pRow["RmSingle"]);
                CldefaultsArr[i].doriginal = this.VALInt32(pRow["DOriginal"]);
                CldefaultsArr[i].accesscnt = this.VALInt32(pRow["AccessCnt"]);
                CldefaultsArr[i].drunmulti = this.VALInt32(pRow["DRunMulti"]);
                CldefaultsArr[i].drunsingle = this.VALInt32(pRow["DRunSingle"]);
            }
            return CldefaultsArr;
        }

        public tRESTRMOD[] PrepRESTRMOD(System.Data.DataTable DT)
        {
            tRESTRMOD[] RESTRMODArr = new tRESTRMOD[DT.Rows.Count + 1];
            for (int i = 0; i < DT.Rows.Count; i++)
            {
                System.Data.DataRow pRow = DT.Rows[i];
                RESTRMODArr[i].GroupNo = this.VALInt32(pRow["GroupNo"]);
                RESTRMODArr[i].Tin1 = pRow["Tin1"].ToString();
                RESTRMODArr[i].Type1 = this.VALInt32(pRow["Type1"]);
                RESTRMODArr[i].StartPer1 = this.VALInt32(pRow["StartPer1"]);
                RESTRMODArr[i].EndPer1 = this.VALInt32(pRow["EndPer1"]);
                RESTRMODArr[i].Status1 = this.VALInt32(pRow["Status1"]);
                RESTRMODArr[i].Tin2 = pRow["Tin2"].ToString();
                RESTRMODArr[i].Type2 = this.VALInt32(pRow["Type2"]);
                RESTRMODArr[i].StartPer2 = this.VALInt32(pRow["StartPer2"]);
                RESTRMODArr[i].EndPer2 = this.VALInt32(pRow["EndPer2"]);
                RESTRMODArr[i].Status2 = this.VALInt32(pRow["Status2"]);
                RESTRMODArr[i].JurCD = this.VALInt32(pRow["JurCD"]);
            }
            return RESTRMODArr;
        }

        public tTRANSCRIPT[] PrepTRANSCRIPT(System.Data.DataTable DT)
        {
            tTRANSCRIPT[] TRANSCRIPTArr = new tTRANSCRIPT[DT.Rows.Count + 1];
            for (int i = 0; i < DT.Rows.Count; i++)
            {
                DataRow pRow = DT.Rows[i];
                TRANSCRIPTArr[i].ModNo = this.VALInt32(pRow["ModNo"]);
                TRANSCRIPTArr[i].TxnNo = this.VALInt32(pRow["TxnNo"]);
                TRANSCRIPTArr[i].RefNo = this.VALInt32(pRow["RefNo"]);
                TRANSCRIPTArr[i].TranCD = this.VALInt32(pRow["TranCD"]);
                TRANSCRIPTArr[i].TxnDT = this.VALInt32(pRow["TxnDT"]);
                TRANSCRIPTArr[i].TxnAMT = this.VALDouble(pRow["TxnAMT"]);
                TRANSCRIPTArr[i].AdjDT = this.VALInt32(pRow["AdjDT"]);
                TRANSCRIPTArr[i].SuspDT = this.VALInt32(pRow["SuspDT"]);
                TRANSCRIPTArr[i].TranType = this.VALInt32(pRow["TranType"]);
                TRANSCRIPTArr[i].Excluded = this.VALInt32(pRow["Excluded"]);
                TRANSCRIPTArr[i].ExcludeCD = this.VALInt32(pRow["ExcludeCD"]);
                TRANSCRIPTArr[i].ReduceGATT = this.VALInt32(pRow["ReduceGATT"]);
                TRANSCRIPTArr[i].SuspCD = this.VALInt32(pRow["SuspCD"]);
                TRANSCRIPTArr[i].Comment = pRow["Comment"].ToString();
                TRANSCRIPTArr[i].AbbrComment = pRow["AbbrComment"].ToString();
                TRANSCRIPTArr[i].Added = this.VALInt32(pRow["Added"]);
                TRANSCRIPTArr[i].CancelTxnNo = this.VALInt32(pRow["CancelTxnNo"]);
                TRANSCRIPTArr[i].XrefTaxID = pRow["XrefTaxID"].ToString();
                // Packs two source columns into one value, year times 100 plus month: XrefYR 7 and
                // XrefMO 11 give 711. If either value fails to convert, that part counts as 0.
                TRANSCRIPTArr[i].XrefPeriod = this.VALInt32(pRow["XrefYR"]) * 100 + this.VALInt32(pRow["XrefMO"]);
                TRANSCRIPTArr[i].XrefTaxType = this.VALInt32(pRow["XrefTaxType"]);
                TRANSCRIPTArr[i].XrefTxnNo = this.VALInt32(pRow["XrefTxnNo"]);
                TRANSCRIPTArr[i].DataSrce = this.VALInt32(pRow["DataSrce"]);
                TRANSCRIPTArr[i].StatExpDT = this.VALInt32(pRow["StatExpDT"]);
                TRANSCRIPTArr[i].SOLStartDT = this.VALInt32(pRow["SOLStartDT"]);
                TRANSCRIPTArr[i].SOLStartAMT = this.VALDouble(pRow["SOLStartAMT"]);
                TRANSCRIPTArr[i].IRSSOL = this.VALInt32(pRow["IRSSOL"]);
                TRANSCRIPTArr[i].SOLComment = pRow["SOLComment"].ToString();
                TRANSCRIPTArr[i].PaymentRefund = this.VALDouble(pRow["PaymentRefund"]);
            }
            return TRANSCRIPTArr;
        }

        public tSOLEXTRECTRAN[] PrepSOLEXTRECTRAN(System.Data.DataTable DT)
        {
            tSOLEXTRECTRAN[] SOLEXTRECTRANArr = new tSOLEXTRECTRAN[DT.Rows.Count + 1];
            for (int i = 0; i < DT.Rows.Count; i++)
            {
                System.Data.DataRow pRow = DT.Rows[i];
                SOLEXTRECTRANArr[i].ModNo = this.VALInt32(pRow["ModNo"]);
                // The record number comes from the TxnNo column, and the SPGATTAMT, SPStatusCD and
                // SPEndDT columns fill fields with shorter names.
                SOLEXTRECTRANArr[i].RecNo = this.VALInt32(pRow["TxnNo"]);
                SOLEXTRECTRANArr[i].SpGttAm = this.VALDouble(pRow["SPGATTAMT"]);
                SOLEXTRECTRANArr[i].SPStat = this.VALInt32(pRow["SPStatusCD"]);
                SOLEXTRECTRANArr[i].SPEndDt = this.VALInt32(pRow["SPEndDT"]);
            }
            return SOLEXTRECTRANArr;
        }

        public tSOLPROFTXNS[] PrepSOLPROFTXNS(System.Data.DataTable DT)
        {
            tSOLPROFTXNS[] SOLPROFTXNSArr = new tSOLPROFTXNS[DT.Rows.Count + 1];
            for (int i = 0; i < DT.Rows.Count; i++)
            {
                System.Data.DataRow pRow = DT.Rows[i];
                SOLPROFTXNSArr[i].ModNo = this.VALInt32(pRow["ModNo"]);
                SOLPROFTXNSArr[i].TxnNo = this.VALInt32(pRow["TxnNo"]);
                SOLPROFTXNSArr[i].ProfileTxnNo = this.VALInt32(pRow["ProfileTxnNo"]);
                SOLPROFTXNSArr[i].ProfileAMT = this.VALDouble(pRow["ProfileAMT"]);
                SOLPROFTXNSArr[i].ProfileSuspDT = this.VALInt32(pRow["ProfileSuspDT"]);
                SOLPROFTXNSArr[i].ProfileAdjDT = this.VALInt32(pRow["ProfileAdjDT"]);
            }
            return SOLPROFTXNSArr;
        }

        #endregion

        #endregion
        // Progress delegate defined for calling C++ code to report progress
        public delegate void ProgressCallbackDelegate
        (
            string JText,
            int CurJur,
            int TotJur,
            int CurrentLoop,
            int TotalLoop,
            int CurrentBar,
            int TotalBar,
            string BarMsg
        );

        /// <summary>
        /// Mirrors a native record. A C# struct with no StructLayout attribute is laid out
        /// sequentially with the default ANSI character set, so field order, the 4-byte I4 and
        /// 8-byte R8 sizes and each ByValTStr width must match the native definition. ByValTStr
        /// embeds a fixed buffer of SizeConst characters, and a longer string is cut to SizeConst-1
        /// characters plus a null. This record takes 24 bytes of text followed by eleven 4-byte
        /// ints.
        /// </summary>
        public struct cldefaults
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            public string identifier;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
            public string jurcd;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 modno;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 viewall;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 txnshow;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 txnsort;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 nettingon;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 rmmulti;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 rmsingle;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 doriginal;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 accesscnt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 drunmulti;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 drunsingle;
        }

        /// <summary>
        /// A 20-byte identifier buffer followed by one int at offset 20, 24 bytes in all.
        /// </summary>
        public struct curranal
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            public string identifier;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 modno;
        }

        /// <summary>
        /// speccds can carry at most 24 characters, and HdrLCU and HdrGATT at most 19 each.
        /// </summary>
        public struct dec_rate
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 jurcd;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 intno;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
            public string speccds;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            public string HdrLCU;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            public string HdrGATT;
        }

        /// <summary>
        /// The five leading ints take 20 bytes, so under the default packing runder starts at
        /// offset 24 after 4 bytes of padding. The native record must lay out the same way.
        /// </summary>
        public struct inttbls
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 jurcd;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 intno;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 begdate;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 enddate;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 est;
            [MarshalAs(UnmanagedType.R8)]
            public double runder;
            [MarshalAs(UnmanagedType.R8)]
            public double rlcu;
            [MarshalAs(UnmanagedType.R8)]
            public double rover;
            [MarshalAs(UnmanagedType.R8)]
            public double rgatt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 compcd;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 dayscd;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 compop;
        }

        // ModInfoIn
        public struct rcmoddetail
        {
            /// <summary>
            /// modno, gatton and gattdt take 12 bytes, so gattamount starts at offset 16 after 4
            /// bytes of padding. hoton and hotdt follow at 24 and 28, and hotamount sits at 32.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public Int32 modno;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 gatton;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 gattdt;
            [MarshalAs(UnmanagedType.R8)]
            public double gattamount;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 hoton;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 hotdt;
            [MarshalAs(UnmanagedType.R8)]
            public double hotamount;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 gattmeth;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 hotmeth;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 resethot;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 hot2dt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 netoverdt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 netunderdt;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 dnetsu;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 otherdt;
        }

        // ModInfoIn
        public struct rcmodsumm
        {
            /// <summary>
            /// Six ints take 24 bytes and idno's 21 bytes follow, so intno starts at offset 48
            /// after 3 bytes of padding.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public Int32 modno;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 taxtype;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 taxyear;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 taxmonth;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 modstatus;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 jurcd;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
            public string idno;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 intno;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 tclist;
        }

        public struct tNMRec
        {
            /// <summary>
            /// Seven 4-byte ints, 28 bytes per record, with no padding.
            /// </summary>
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
            public Int32 SubBucket;
        }

        public struct tRESTRMOD
        {
            /// <summary>
            /// Tin1 and Tin2 each carry at most 20 characters. GroupNo leads the record and JurCD
            /// ends it.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public Int32 GroupNo;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
            public string Tin1;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Type1;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 StartPer1;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 EndPer1;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Status1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
            public string Tin2;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Type2;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 StartPer2;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 EndPer2;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Status2;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 JurCD;
        }

        public struct tSOLEXTRECTRAN
        {
            /// <summary>
            /// ModNo and RecNo fill 8 bytes, so SpGttAm starts at offset 8 with no padding.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ModNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 RecNo;
            [MarshalAs(UnmanagedType.R8)]
            public double SpGttAm;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 SPStat;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 SPEndDt;
        }

        public struct tSOLPROFTXNS
        {
            /// <summary>
            /// Three ints take 12 bytes, so ProfileAMT starts at offset 16 after 4 bytes of
            /// padding.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ModNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 TxnNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ProfileTxnNo;
            [MarshalAs(UnmanagedType.R8)]
            public double ProfileAMT;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ProfileSuspDT;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ProfileAdjDT;
        }


        // TRANSCRIPT
        public struct tTRANSCRIPT
        {
            /// <summary>
            /// The field order here differs from the transcript DataTable's column order.
            /// PrepTRANSCRIPT assigns fields by name, so only this order has to match the native
            /// record. TxnAMT follows five ints and starts at offset 24 after padding.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ModNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 TxnNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 RefNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 TranCD;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 TxnDT;
            [MarshalAs(UnmanagedType.R8)]
            public double TxnAMT;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 AdjDT;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 SuspDT;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 TranType;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Excluded;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ExcludeCD;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 ReduceGATT;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 SuspCD;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 251)]
            public string Comment;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 26)]
            public string AbbrComment;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Added;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 CancelTxnNo;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
            public string XrefTaxID;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 XrefPeriod;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 XrefTaxType;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 XrefTxnNo;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 DataSrce;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 StatExpDT;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 SOLStartDT;
            [MarshalAs(UnmanagedType.R8)]
            public double SOLStartAMT;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 IRSSOL;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 251)]
            public string SOLComment;
            [MarshalAs(UnmanagedType.R8)]
            public double PaymentRefund;
        }

        // TranCodes
        public struct trancodes
        {
            /// <summary>
            /// sdesc holds up to 49 characters and usedfor up to 13. prog_code's one-character
            /// buffer leaves room only for the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public Int32 trancd;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string sdesc;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 dbcr;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 trantype;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 suspcd;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
            public string prog_code;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 gattwd;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string usedfor;
        }
    }
}
