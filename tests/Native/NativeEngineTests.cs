/*
 * Exercises the native computation, penalty and master-file engines through their C# interop
 * classes with small hand-built data sets. OneModule builds a RunCompsIn for one module with one
 * interest table, and Run passes it to ComputationCSharpToC.RunComps with an int settings array
 * and a progress callback that counts its calls, returning the primary output. The penalty test
 * fills PenaltyCompIn directly. The master-file test builds reply text, hands it over with the
 * current case's prepared tables and an empty set, and reads the returned CSV text back into
 * tables.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using InterestNet;
using TypedDataSets;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>The three native engines (stubs/native), called through 013's interop classes.</summary>
    public class NativeEngineTests
    {
        /// <summary>
        /// txns is flat, four values per transaction (date, amount, Excluded, ExcludeCD), so its
        /// length must be a multiple of 4; eight values give TxnNo 1 and 2, each with code 150.
        /// </summary>
        static RunCompsIn OneModule(double underRate, double overRate, int compCD, params object[] txns)
        {
            var ds = new RunCompsIn();
            // ModSumm and IntTbls share JurCD 1 and IntNo 5, which ties the module to the single
            // rate table covering 2016; compCD is written to both CompCD and CompOP.
            Row(ds.ModSumm, "ModNo", 1, "TaxType", 30, "TaxYear", 2015, "TaxMonth", 12, "ModStatus", 1, "JurCD", 1, "IntNo", 5);
            Row(ds.ModDetail, "ModNo", 1);
            Row(ds.CurrAnal, "Identifier", "7", "ModNo", 1);
            Row(ds.IntTbls, "JurCD", 1, "IntNo", 5, "BegDate", 20160101, "EndDate", 20161231, "RUnder", underRate,
                "ROver", overRate, "CompCD", compCD, "CompOP", compCD);
            for (int i = 0; i < txns.Length; i += 4)
                Row(ds.Transcript, "ModNo", 1, "TxnNo", i / 4 + 1, "TranCD", 150, "TxnDT", txns[i], "TxnAMT", txns[i + 1],
                    "Excluded", txns[i + 2], "ExcludeCD", txns[i + 3]);
            return ds;
        }

        static RunCompsPrimaryOut Run(RunCompsIn ds, int runTo, out int rc, out int progressCalls)
        {
            // Only indexes 0 and 14 of the 100 settings are set, 14 to the run-to date; the rest
            // stay zero.
            var ints = new int[100];
            ints[0] = 1;
            ints[14] = runTo;
            var outp = new RunCompsPrimaryOut();
            int calls = 0;
            // The lambda ignores its eight arguments and only counts calls, read back as
            // progressCalls.
            rc = new ComputationCSharpToC().RunComps(ref ds, ints, (a, b, c, d, e, f, g, h) => calls++, outp);
            progressCalls = calls;
            return outp;
        }

        [Fact]
        public void SingleModuleInterestIsComputedFromTranscriptAndRates()
        {
            // 1000 owed from 15 Apr 2016, 4% compounded daily over the 260 days to 31 Dec 2016;
            // the transcript already assessed 30 of interest (excluded with code 901).
            var outp = Run(OneModule(4.0, 3.0, 0, 20160415, 1000.0, 0, 0, 20161231, 30.0, 1, 901), 20161231,
                out int rc, out int calls);

            Assert.Equal(0, rc);
            Assert.Equal(1, calls);
            var ts = outp.TranSumOut.Single();
            // Daily compounding over 366 days for 2016: 1000 × ((1 + 0.04/366)^260 − 1), rounded
            // to cents, is about 28.82.
            double interest = Math.Round(1000 * (Math.Pow(1 + 0.04 / 366, 260) - 1), 2);
            Assert.Equal(1, ts.ModNo);
            Assert.Equal(1000.0, ts.ResPrinc, 2);
            // R901 holds the computed interest while T901 keeps the 30 already assessed; ResNet is
            // principal plus computed interest only.
            Assert.Equal(interest, ts.R901, 2);
            Assert.Equal(30.0, ts.T901, 2);
            Assert.Equal(1000.0 + interest, ts.ResNet, 2);
            Assert.Equal("Fail", outp.SumTestOut.Single().PassFail);
            // The output text must include a NettingBenefitOut table even for one module.
            Assert.NotNull(outp.OutputTableTextAll.FindByTableName("NettingBenefitOut"));
        }

        [Fact]
        public void OverpaymentEarnsOverpaymentRateAndQuarterlyCompounding()
        {
            // -1000 from 31 Dec 2015 through 2016 at 3%, compounded at each calendar quarter end.
            var outp = Run(OneModule(4.0, 3.0, 12, 20151231, -1000.0, 0, 0), 20161231, out int rc, out _);

            // Each quarter's simple interest at 3%/366 a day is added before the next; 91+91+92+92
            // is the 366 days of 2016, giving a balance near −1030.34, so R902 is about −30.34.
            double bal = -1000;
            foreach (int days in new[] { 91, 91, 92, 92 })
                bal += bal * 0.03 * days / 366;
            var ts = outp.TranSumOut.Single();
            Assert.Equal(0, rc);
            // No underpayment interest arises on an overpaid balance.
            Assert.Equal(0.0, ts.R901, 2);
            Assert.Equal(Math.Round(bal + 1000, 2), ts.R902, 2);
        }

        [Fact]
        public void MissingRunToDateIsRefusedBeforeTheEngine()
        {
            // A run-to date of 0 returns 9503 with no progress calls, so it is refused before the
            // engine reports anything.
            Run(OneModule(4.0, 3.0, 0, 20160415, 1000.0, 0, 0), 0, out int rc, out int calls);
            Assert.Equal(9503, rc);
            Assert.Equal(0, calls);
        }

        [Fact]
        public void PenaltiesAreComputedFromPenaltyInput()
        {
            var pin = new PenaltyCompIn();
            Row(pin.RunPen, "Ptag", 100001);
            Row(pin.RunPen, "Ptag", 102001);
            // Penalty 100001 runs from the due date 17 Apr 2017 to receipt on 10 Jul 2017; the
            // 10000 and −4000 transactions leave the 6000 that the expected 810 is figured on: 3 ×
            // (5% − 0.5%) × 6000.
            Row(pin.penmain, "npencode", 100001, "ncalcno", 1, "idue", 20170417, "irec", 20170710);
            Row(pin.PenTransFtm, "PenCode", 100001, "PNum", 1, "ModNo", 1, "TxnNo", 1, "TxnDT", 20170417, "Amount", 10000.0);
            Row(pin.PenTransFtm, "PenCode", 100001, "PNum", 1, "ModNo", 1, "TxnNo", 2, "TxnDT", 20170401, "Amount", -4000.0);
            // Calculation 2 of penalty 102001 is switched on at 20%, applied to the 5000
            // adjustment below.
            Row(pin.acc_calc, "PenNo", 102001, "Calcno", 2, "On", 1, "PenRate", 20.0);
            Row(pin.acc_adjtaxitc, "ntype", 1, "npencode", 102001, "ncalcno", 2, "namt", 5000.0);
            var pout = new PenaltyCompOut();

            // A zeroed settings array, a callback that ignores progress, and 0 as the last
            // argument.
            int rc = new PenaltyCompCSharpToC().RunComps(pin, new int[100], (a, b, c, d, e, f, g, h) => { }, pout, 0);

            Assert.Equal(0, rc);
            // Failure to file: 6000 unpaid at the due date, 3 months (or part) late at 5%, each month
            // less the 0.5% failure to pay penalty of that month.
            Assert.Equal(810.0, pout.pen_res.Single(r => r.pencode == 100001).pen_amt, 2);
            Assert.Equal(20170710, pout.pen_res.Single(r => r.pencode == 100001).pen_date);   // computed to the receipt
            // Accuracy-related: 20% of the 5000 adjustment.
            Assert.Equal(1000.0, pout.pen_res.Single(r => r.pencode == 102001 && r.pnum == 2).pen_amt, 2);
        }

        [Fact]
        public void MasterFileTextIsParsedAndMergedIntoTheCase()
        {
            var curr = new PDMIMasterFileData();
            var none = new PDMIMasterFileData();
            Row(curr.Module, "ModNo", 1, "Idno", "123-45-6789", "taxtype", 30, "taxyear", 2015, "taxmonth", 12, "gatt_non", "F",
                "hot_int", "F", "viewsel", "T");
            Row(curr.TR000000, "TxnNo", 1, "ModNo", 1, "code", 150, "date", 20160415, "amount", 1000.0, "use_incl", "T");
            // IDRS text as IRSGetData gathers it: a reply block a module, each an 80-character header and records.
            Func<string[], string> block = recs =>
            {
                // Each record is prefixed with its length plus 4 in four digits, so the prefix
                // counts itself: a 15-character record gets "0019". The header adds up to 80
                // characters, 8+4+4+4+24+2+34, with the block's total length, 80 plus the body, in
                // its fourth field.
                string body = string.Concat(recs.Select(r => (r.Length + 4).ToString("0000") + r));
                return "DMSDL".PadRight(8) + "0080" + "0000" + (80 + body.Length).ToString("0000") + new string(' ', 24) + "00" + new string(' ', 34) + body;
            };
            // The first block repeats the case's 150 and adds an 806 with its own trailing value;
            // the second block brings a different TIN, its name and a new module with a 150.
            string text = block(new[] { "5000123-45-6789 3020151220160415", "520015020160415" + "1000.00".PadLeft(15),
                              "520080620160415" + "-200.00".PadLeft(15) + "201616" + "28221999123453" }) +
                          block(new[] { "020098-7654321  ACME SUPPLY CO", "500098-7654321  012016030", "520015020160501" + "55.50".PadLeft(15) });
            var d = new DMIGetDataCSharpToC(null);
            IntPtr res = IntPtr.Zero;

            // The current case's tables come first, then an equal set of empty tables from none,
            // then one pvalcodes entry; the result comes back as a BSTR in res.
            int rc = DMIGetDataCSharpToC.DMIGetData_func2(1, 1, Encoding.ASCII.GetBytes(text), new byte[1],
                d.PrepModule(curr.Module), d.PrepTr000000(curr.TR000000), d.PrepModval(curr.ModVal), d.PrepTranval(curr.TranVal),
                d.PrepStatus(curr.Status), d.PrepNotice(curr.Notice), d.PrepMfstat(curr.MFStat), d.PrepAbstract(curr.Abstract),
                d.PrepLiability(curr.Liability), d.PrepRet11abstr(curr.Ret11Abstr), d.PrepStatered(curr.StateRed), d.PrepTinval(curr.Tinval),
                d.PrepTranproc(curr.Tranproc), d.PrepTaxType(curr.TaxType), d.PrepTrancanc(curr.Trancanc), d.PrepTrancode(curr.Trancode),
                d.PrepCycles(curr.Cycles), d.PrepEstcorpCalc(curr.EstCorpCalc), d.PrepEstcorpOther(curr.EstCorpOther), d.PrepPenmain(curr.PenMain),
                d.PrepModule(none.Module), d.PrepTr000000(none.TR000000), d.PrepModval(none.ModVal), d.PrepTranval(none.TranVal),
                d.PrepStatus(none.Status), d.PrepNotice(none.Notice), d.PrepMfstat(none.MFStat), d.PrepAbstract(none.Abstract),
                d.PrepLiability(none.Liability), d.PrepRet11abstr(none.Ret11Abstr), d.PrepStatered(none.StateRed), d.PrepTinval(none.Tinval),
                d.PrepTranproc(none.Tranproc), d.PrepTaxType(none.TaxType), d.PrepTrancanc(none.Trancanc), d.PrepTrancode(none.Trancode),
                d.PrepCycles(none.Cycles), d.PrepEstcorpCalc(none.EstCorpCalc), d.PrepEstcorpOther(none.EstCorpOther), d.PrepPenmain(none.PenMain),
                new DMIGetDataCSharpToC.pvalcodes[1], ref res);
            // The BSTR is copied into a managed string and then freed here.
            string result = System.Runtime.InteropServices.Marshal.PtrToStringBSTR(res);
            System.Runtime.InteropServices.Marshal.FreeBSTR(res);
            var outp = new PDMIMasterFileData();
            // result holds several CSV tables; each call picks one out by its file name.
            d.SetTableRowsCsv(outp.Module, "module.csv", result);
            d.SetTableRowsCsv(outp.TR000000, "tr000000.csv", result);
            d.SetTableRowsCsv(outp.TranVal, "tranval.csv", result);
            d.SetTableRowsCsv(outp.Tinval, "tinval.csv", result);

            Assert.Equal(0, rc);
            // The first module is the case's own; the second is new and takes the next number.
            Assert.Equal(new[] { 1, 2 }, outp.Module.Select(m => m.ModNo).ToArray());
            Assert.Equal("98-7654321", outp.Module[1].Idno);
            Assert.Equal(2016, outp.Module[1].taxyear);
            // The repeated 150 is dropped, the 806 joins module 1 as transaction 2.
            var tr = outp.TR000000.Select(t => t.ModNo + "/" + t.TxnNo + "/" + t.code + "/" + t.amount).ToArray();
            Assert.Equal(new[] { "1/1/150/1000", "1/2/806/-200", "2/1/150/55.5" }, tr);
            Assert.Equal("28221999123453", outp.TranVal.Single(v => v.ModNo == 1 && v.TxnNo == 2 && v.valcd == 4001).sValue);
            Assert.Equal("ACME SUPPLY CO", outp.Tinval.Single(v => v.Tin == "98-7654321" && v.ValCd == 6000).Value);
        }
    }
}
