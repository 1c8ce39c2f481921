/* Stand-in for INPenalty.dll, the penalty computation engine: not the real library.
 *
 * INPenalty_func takes the 26 arrays PenaltyCompCSharpToC.RunComps marshals (each ends with one
 * element left at its defaults) and computes the penalties whose codes RunPen lists. Tax and
 * payments of a penalty calculation are the included PenTranscript rows with its PenCode and PNum
 * (positive amounts are tax, negative ones payments); dates are yyyymmdd; a month is the same day
 * of the next month (add_months), "paid by" a date includes that date.
 *  - 100001 failure to file: 5% (15% when FTF Related to Fraud) a month or part of a month, at
 *    most 5 months, from the due date (the extended one when later) to the receipt (the through
 *    date when none), of the tax less what was paid by the due date (the assessment override
 *    when set). Each month is reduced by the failure to pay penalty of that month (IRC 6651(c)):
 *    0.5% of what is unpaid at its start. An income tax return received more than 60 days late
 *    owes at least the lesser of the tax and $100 (due before 2009), $135 (before 2016), $205.
 *  - 100002 failure to pay: 0.5% a month or part of a month of the tax unpaid at the month's
 *    start, from the due date to the through date, at most 25% of it; 0.25% while an
 *    installment agreement runs (from 2000 on), nothing during a bankruptcy, 1% from ten days
 *    after a notice of levy.
 *  - 100003 failure to pay after notice (FtpNot rows): the same on the notice amount less later
 *    payments, from 21 days after the notice.
 *  - 101001 / 101002 estimated tax (EstCorpCalc / EstIndCalc; payments, credit elect and
 *    withholding from EstCorpOther / EstIndOther): four installments of 25% of the required
 *    annual payment, due on Per1Dt..Per4Dt. Corporate: the lesser of the current year's tax less
 *    other credits and fuel credit, and the prior year's tax when given. Individual: the lesser
 *    of 90% (66 2/3% for farmers) of the current year's tax plus other tax less credits, and 100%
 *    (110% above the AGI limit) of the prior year's tax unless there is no prior-year safe
 *    harbor; no penalty when that tax less withholding is under $1,000. Withholding counts as
 *    paid in equal parts on the due dates (WithOv1..4 when set). Payments in date order meet the
 *    earliest unpaid installment; each unpaid part earns the UnderInt rate (percent a year) of
 *    each day over the days of that day's year (366 in leap years) until paid or until the
 *    assessment date (Per4Dt + 3 months when not set).
 *  - 102001..103005 accuracy-related, negligence and fraud (AccCalc rows turned on): PenRate
 *    percent of the tax adjustments (AccAdjTaxItc type 1, or the adjustment override).
 *  - 104001..104003 failure to deposit: FtdRoft liabilities, in due-date order, are met first by
 *    the designated FtdDesg credits, then by FtdCredits deposits in date order (FIFO); the part
 *    deposited 1-5 days late costs 2%, 6-15 days 5%, later 10%, outside a depositary
 *    (avoidance) 10%, more than 10 days after a notice (on the notice date when immediate
 *    payment was asked) or never 15% when a notice was given, else 10%.
 * Result tables ("@|~name\r\n" records "~@|name\r\n", fields tab-separated in the column order of
 * TypedDataSets PenaltyCompOut, records ending "\r\n"), returned as a BSTR; the return value is 0:
 *  - pen_res.csv: per calculation pencode, pnum, pen_amt, icode, pen_date, susp_date (0),
 *    adj_date (0). icode is the penalty's own transaction code (the codes GetNewTranCode and the
 *    suggestion headers name): 160 failure to file, 270 failure to pay, 170 estimated tax, 320
 *    102001 (fraud), 350 103001 (negligence), 240 the other accuracy-related ones, 180 failure to
 *    deposit; 5060 for all when the module uses the short code list (TCList 1). pen_date is the
 *    receipt date (100001), the through date (100002, 100003), the assessment date (estimated
 *    tax; for accuracy-related the latest tax adjustment's date when none is set) or the due date
 *    of the first liability (failure to deposit).
 *  - ftf_a1.csv: month_code 0 (rate), 1 (one row a month: init_pen, the failure to pay
 *    reduction a2_pen, penalty), 2 (received / through / due / extended due dates, total).
 *  - ftp_a2.csv (100002), ftp_a3.csv (100003, with pnum): month_code 0 the balance at the due
 *    date (end of the grace period), then one row a month with its tax, payments, the balance at
 *    its start, rate, total rate, penalty and running penalty.
 *  - estpay.csv (corporate) / estpayind.csv (individual): rectype 0 the tax lines, 1 one row an
 *    installment (due date, amount due, paid in its period, credit elect) and a fifth for the
 *    payments after the last installment up to the end of the penalty, 2 one row for each
 *    part of an underpayment in a span of one rate and one year (dates, days, rate, penalty).
 *  - frdacc.csv: per accuracy-related calculation its dates, rate, adjustments, total tax and
 *    penalty (no interest component).
 *  - ftd_main.csv (liabilities), ftd_apply.csv (each application of a deposit to a liability,
 *    and each unpaid rest with days late 999), ftd_credits.csv (each deposit, what is left).
 * The tables of the account analysis and of revised computations are not written. */
#include "common.h"

typedef struct { int32_t begdate, enddate; double rateUnder; } rpunderint;
typedef struct { int32_t npencode, ncalcno, AssDt, levy, jprdy; double PenAmt; } rpftp_not;
typedef struct {
    int32_t PenNo, Calcno, AutoCom, On, InsAgre, InsStDt, InsEdDt, Fraud, IncRet, OvrAss;
    double OAssAmt;
    int32_t OAssDt, bankagr;
} rpftp_calc;
typedef struct { int32_t ntype, npencode, calcno, start, end; } rpftp_agreements;
typedef struct { int32_t pencode, ncalcno, nperend; double namt; int32_t ndue, ntype; double liableft; } rpftd_roft;
typedef struct { int32_t pencode, ncalcno, noticedate; double notice_amt; int32_t immpay; } rpftd_notice;
typedef struct {
    int32_t pencode, ncalcno, txnNo, nduedate, sortind, specamtind;
    double specamt;
    int32_t nenddate;
} rpftd_desg;
typedef struct {
    int32_t pencode, ncalcno, ndate;
    double namt, navail;
    int32_t iavoid, tc, txnNo;
    double credreserved;
    int32_t hasoverdt;
} rpftd_credits;
typedef struct { int32_t ntype, nqtr, txnNo, idate; double namt; } rpest_other;
typedef struct {
    int32_t PenNo, AssDt, AutoCom;
    double CurrTax;
    int32_t AGIExc, NoPYSH, MarrSep, NRAlien, Dead, DeathDt;
    double PYrTax;
    int32_t ExcNo;
    double ExcAmt[4], oPyAmt[4];
    int32_t OvrCE;
    double oCEamt;
    int32_t Farmer;
    double WithOv[5], ExcAmt6, OPyAmt6;
    int32_t MonPer, PerDt[4], Per6Dt, FormYr, ExcpTb, WaivEnt, WaivPrt, WHPdDt, JntRet;
    double OthTax, EICrd, CTCrd, OFuelAm, HICrd;
    int32_t NPYrRet;
} rpestind_calc;
typedef struct {
    int32_t pencode, assdate, autocomp;
    double currtax;
    int32_t lrgcorp;
    double phctax;
    int32_t ovrfuel;
    double ofuelam, othcred, pyrtax;
    int32_t excno;
    double excamt[4], opyamt[4];
    int32_t overce;
    double oceamt;
    int32_t excpt_tbl, with_tbl;
    double with_ovr[5], excamt6, opyamt6;
    int32_t mon_per, perdt[4], per6dt, perenddate, assbill;
} rpestcorp_calc;
typedef struct { int32_t PenNo, callcode; } rprunpen;
typedef struct {
    int32_t PenCode, PNum, iAdj, ModNo, RecNo, IDNo, TCCD, TxnDT;
    double TxnAmt;
    int32_t AdjDT, SuspDT, TxnType, Exclude, ExcCD, GATTRed, SuspCD;
    char TxnComm[251];
    char AbbrComm[26];
    int32_t AddedTxn, CancelTxn;
    char XrefTIN[21];
    int32_t XrefPeriod, XrefTaxType, XrefRecNo, DataSrc, StatExp, SOLStDt;
    double SOLStAm;
    int32_t IRSSOL;
    char SOLComm[251];
    double PmRfAmt;
} rppentranscript;
typedef struct { int32_t npencode, ncalcno, idue, ithru, iext, irec; } rppenmain;
typedef struct {
    int32_t PenNo, Calcno, AutoCom, On;
    double PenRate;
    int32_t PnAssDt, OvrAdj;
    double OAdjAmt;
    int32_t OAdjDt, IntCmDt, OvrTax;
    double OTaxAmt;
} rpacc_calc;
typedef struct { int32_t ntype, npencode, ncalcno, txnNo, idate; double namt; } rpacc_adjtaxitc;
/* The leading members of PenaltyCompCSharpToC.rpmoduleL, up to TCList. */
typedef struct {
    int32_t ModNo, JurCD;
    char sIDNo[33];
    int32_t TaxType, TaxYear, TaxMonth, ModStatus, ViewSel, IntNo, DataSrc;
    char ModDesc[33];
    int32_t TCList;
} rpmodule_head;

/* EstPayOtherTypes of the C# side. */
enum { EST_FUEL = 1, EST_PAYMENT, EST_CREDIT_ELECT, EST_EXISTING, EST_WITHHOLDING };

static const rppentranscript *g_tr;
static const rpunderint *g_ui;
static int g_tclist;
/* The result tables, written in the order of PenaltyCompCSharpToC.OutputTableNamesAll. */
enum { T_FRDACC, T_FTD_AP, T_FTD_CR, T_FTD_MN, T_FTF_A1, T_FTP_A2, T_FTP_A3, T_ESTPAY, T_PEN_RES, T_ESTPAYIND, T_COUNT };
static const char *const g_names[T_COUNT] = {"frdacc.csv", "ftd_apply.csv", "ftd_credits.csv", "ftd_main.csv", "ftf_a1.csv",
                                             "ftp_a2.csv", "ftp_a3.csv", "estpay.csv", "pen_res.csv", "estpayind.csv"};
static text_t g_out[T_COUNT];

static int is_end(const rppentranscript *t)
{
    return !t->PenCode && !t->ModNo && !t->RecNo && !t->TxnDT;
}

static long dn(int32_t ymd)
{
    return day_no(ymd);
}

static int32_t plus_days(int32_t ymd, long n)
{
    return ymd_of(day_no(ymd) + n);
}

/* Tax of a calculation, and what was paid on it in (after, by]. */
static double tax_of(int code, int num)
{
    double s = 0;
    for (const rppentranscript *t = g_tr; !is_end(t); t++)
        if (t->PenCode == code && t->PNum == num && !t->Exclude && t->TxnAmt > 0)
            s += t->TxnAmt;
    return s;
}

static double paid(int code, int num, int32_t after, int32_t by)
{
    double s = 0;
    for (const rppentranscript *t = g_tr; !is_end(t); t++)
        if (t->PenCode == code && t->PNum == num && !t->Exclude && t->TxnAmt < 0 && t->TxnDT > after &&
            t->TxnDT <= by)
            s -= t->TxnAmt;
    return s;
}

static int runs(const rprunpen *rp, int code)
{
    for (; rp->PenNo; rp++)
        if (rp->PenNo == code)
            return 1;
    return 0;
}

static double rate_on(int32_t ymd)
{
    for (const rpunderint *ui = g_ui; ui->begdate; ui++)
        if (ymd >= ui->begdate && (!ui->enddate || ymd <= ui->enddate))
            return ui->rateUnder;
    return 0;
}

/* The penalty's own transaction code. */
static int pen_tc(int code)
{
    if (g_tclist == 1)
        return 5060;
    if (code == 100001)
        return 160;
    if (code == 100002 || code == 100003)
        return 270;
    if (code == 101001 || code == 101002)
        return 170;
    if (code == 102001)
        return 320;
    if (code == 103001)
        return 350;
    if (code >= 102001 && code <= 103005)
        return 240;
    return 180;
}

static void put(int code, int num, double amt, int32_t at)
{
    tprintf(&g_out[T_PEN_RES], "%d\t%d\t%.2f\t%d\t%d\t0\t0\r\n", code, num, round2(amt), pen_tc(code), at);
}

static const rpftp_calc *ftp_calc_of(const rpftp_calc *fc, int code, int num)
{
    for (; fc->PenNo; fc++)
        if (fc->PenNo == code && fc->Calcno == num)
            return fc;
    return NULL;
}

/* Tax of a failure to file / pay calculation: its assessment override when set. */
static double ftfp_tax(const rpftp_calc *c, int code, int num)
{
    return c && c->OvrAss ? c->OAssAmt : tax_of(code, num);
}

/* Monthly failure to pay rate at a month's start. */
static double ftp_rate(const rpftp_agreements *ag, const rpftp_not *nt, int code, int num, int32_t ms)
{
    double rate = 0.005;
    for (; ag->npencode; ag++) {
        if (ag->npencode != code || ag->calcno != num || ms < ag->start || (ag->end && ms > ag->end))
            continue;
        if (ag->ntype == 2)
            return 0;
        if (ag->ntype == 1 && ms >= 20000101)
            rate = 0.0025;
    }
    for (; nt->npencode; nt++)
        if (nt->npencode == code && nt->ncalcno == num && nt->levy && nt->AssDt && ms > plus_days(nt->AssDt, 10))
            rate = 0.01;
    return rate;
}

/* Failure to pay month by month: owed at 'start' (paid on it after 'after'), months from 'start'
 * to 'thru', at most 25% of it. Writes the month rows to table tb (pnum column when pnum > 0). */
static double ftp_months(int tb, int pnum, int code, int num, double owed, int32_t after, int32_t start, int32_t thru,
                         const rpftp_agreements *ag, const rpftp_not *nt)
{
    text_t *o = &g_out[tb];
    double before = paid(code, num, after, start), bal = owed - before, pen = 0, tot = 0, cpay = -before;
    char tail[16] = "";
    if (pnum > 0)
        snprintf(tail, sizeof tail, "\t%d", pnum);
    text_t rows = {0};
    int k;
    for (k = 0; k < 600; k++) {
        int32_t ms = add_months(start, k), me = add_months(start, k + 1);
        if ((thru && ms >= thru) || bal <= 0.005 || tot >= 0.25 - 1e-9)
            break;
        double rate = ftp_rate(ag, nt, code, num, ms);
        if (tot + rate > 0.25)
            rate = 0.25 - tot;
        double p = bal * rate, pay = paid(code, num, ms, me);
        tot += rate;
        pen += p;
        cpay -= pay;
        tprintf(&rows, "%d\t%d\t%d\t%d\t%d\t1\t0\t%.2f\t%.2f\t%.2f\t%.2f\t%.4f\t%.4f\t%.2f\t%.2f%s\r\n", plus_days(ms, 1), me,
                plus_days(ms, 1), me, k + 1, owed, -pay, cpay, bal, rate, tot, round2(p), round2(pen), tail);
        bal -= pay;
    }
    if (k > 0) {
        tprintf(o, "%d\t%d\t%d\t%d\t0\t0\t%.2f\t%.2f\t%.2f\t%.2f\t%.2f\t%.4f\t0\t0\t0%s\r\n", start, start, start, start, owed,
                owed, -before, -before, owed - before, ftp_rate(ag, nt, code, num, start), tail);
        tprintf(o, "%.*s", (int)rows.len, rows.p ? rows.p : "");
    }
    free(rows.p);
    return pen;
}

static void ftf(const rppenmain *pm, const rpftp_calc *c)
{
    int code = pm->npencode, num = pm->ncalcno;
    int32_t due = pm->iext > pm->idue ? pm->iext : pm->idue, end = pm->irec ? pm->irec : pm->ithru;
    double base = ftfp_tax(c, code, num) - paid(code, num, 0, pm->idue);
    double rate = c && c->Fraud ? 0.15 : 0.05, init = 0, red = 0;
    int months = 0;
    text_t rows = {0};
    while (base > 0.005 && months < 5 && end > add_months(due, months)) {
        int32_t ms = add_months(due, months);
        double unpaid = ftfp_tax(c, code, num) - paid(code, num, 0, ms);
        double a2 = unpaid > 0 ? 0.005 * unpaid : 0, m = rate * base;
        if (a2 > m)
            a2 = m;
        months++;
        init += m;
        red += a2;
        tprintf(&rows, "%.4f\t%d\t%d\t%d\t%d\t%.2f\t%.2f\t%.2f\t%d\t%.2f\t1\r\n", rate, plus_days(ms, 1), add_months(due, months),
                plus_days(ms, 1), add_months(due, months), round2(m - a2), base, round2(m), months, round2(a2));
    }
    double total = init - red;
    if (months && c && c->IncRet && dn(end) - dn(due) > 60) {
        double nmin = pm->idue < 20090101 ? 100 : pm->idue < 20160101 ? 135 : 205;
        if (nmin > base)
            nmin = base;
        if (total < nmin)
            total = nmin;
    }
    if (months) {
        text_t *o = &g_out[T_FTF_A1];
        tprintf(o, "%.4f\t%d\t%d\t%d\t%d\t0\t%.2f\t0\t0\t0\t0\r\n", rate, pm->idue, end, pm->idue, due, base);
        tprintf(o, "%.*s", (int)rows.len, rows.p);
        tprintf(o, "%.4f\t%d\t%d\t%d\t%d\t%.2f\t%.2f\t%.2f\t%d\t%.2f\t2\r\n", rate, end, pm->ithru, pm->idue, due, round2(total),
                base, round2(init), months, round2(red));
    }
    free(rows.p);
    put(code, num, months ? total : 0, end);
}

/* Days of [from, to] in spans of one rate and one year, as rows of an estimated tax table. */
typedef struct {
    int inst, pay;
    int32_t due, pdate;
    double due_amt, part;
} est_part;

static double est_spans(text_t *o, int ind, const est_part *e, int32_t from, int32_t to)
{
    double pen = 0;
    for (long d = dn(from); d <= dn(to);) {
        int32_t first = ymd_of(d);
        double rate = rate_on(first);
        int year = first / 10000;
        long n = 0;
        while (d + n <= dn(to) && ymd_of(d + n) / 10000 == year && rate_on(ymd_of(d + n)) == rate)
            n++;
        int diy = days_in_year(first);
        double r = e->part * rate / 100.0 * n / diy;
        pen += r;
        if (ind)
            tprintf(o, "0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t%.2f\t%.2f\t%d\t%d\t%d\t%d\t%d\t%d\t%d\t%d\t%.4f\t%.2f\t2\r\n",
                    e->due_amt, e->part, e->inst, e->due, e->pdate, e->pay, first, ymd_of(d + n - 1), diy, (int)n, rate, round2(r));
        else
            tprintf(o, "0\t0\t0\t0\t0\t0\t%d\t%.2f\t%.2f\t0\t%d\t%d\t%d\t%d\t%d\t%d\t%d\t%.4f\t%.2f\t2\t0\t0\r\n", e->due, e->due_amt,
                    e->part, e->inst, e->pdate, e->pay, first, ymd_of(d + n - 1), diy, (int)n, rate, round2(r));
        d += n;
    }
    return pen;
}

typedef struct {
    int32_t date;
    double amt;
} est_pay;

static int by_pay_date(const void *a, const void *b)
{
    return ((const est_pay *)a)->date - ((const est_pay *)b)->date;
}

/* Estimated-tax penalty on four installments of 'req' due on due[0..3]; payments p[0..n) (sorted
 * here). Writes the installment rows (rectype 1) and the span rows (rectype 2). */
static double est_penalty(text_t *o, int ind, double req, const int32_t *due, int32_t end, est_pay *p, int n, double celect)
{
    qsort(p, n, sizeof *p, by_pay_date);
    for (int i = 0; i < 4; i++) {
        double inper = 0;
        for (int j = 0; j < n; j++)
            if ((i == 0 || p[j].date > due[i - 1]) && p[j].date <= due[i])
                inper += p[j].amt;
        if (i == 0)
            inper -= celect;
        if (ind)
            tprintf(o, "0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t%.2f\t%.2f\t%.2f\t%d\t%d\t0\t0\t0\t0\t0\t0\t0\t0\t1\r\n", i == 0 ? celect : 0,
                    req, inper, i + 1, due[i]);
        else
            tprintf(o, "0\t0\t0\t0\t0\t0\t%d\t%.2f\t%.2f\t%.2f\t%d\t0\t0\t0\t0\t0\t0\t0\t0\t1\t0\t0\r\n", due[i], req, inper,
                    i == 0 ? celect : 0, i + 1);
    }
    /* The fifth column: payments after the last installment, up to the end of the penalty. */
    double after = 0;
    for (int j = 0; j < n; j++)
        if (p[j].date > due[3] && p[j].date <= end)
            after += p[j].amt;
    if (ind)
        tprintf(o, "0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t%.2f\t5\t%d\t0\t0\t0\t0\t0\t0\t0\t0\t1\r\n", after, end);
    else
        tprintf(o, "0\t0\t0\t0\t0\t0\t%d\t0\t%.2f\t0\t5\t0\t0\t0\t0\t0\t0\t0\t0\t1\t0\t0\r\n", end, after);
    double left[4] = {req, req, req, req}, pen = 0;
    for (int i = 0, j = 0; i < 4; i++) {
        while (left[i] > 0.005) {
            est_part e = {i + 1, 0, due[i], end, req, left[i]};
            if (j < n && p[j].date < end) {
                e.pay = j + 1;
                e.pdate = p[j].date;
                if (p[j].amt < e.part)
                    e.part = p[j].amt;
                p[j].amt -= e.part;
                if (p[j].amt <= 0.005)
                    j++;
            }
            if (e.pdate > due[i])
                pen += est_spans(o, ind, &e, plus_days(due[i], 1), e.pdate);
            left[i] -= e.part;
            if (e.pdate == end)
                break;
        }
    }
    return pen;
}

/* Payments, credit elect and withholding of an estimated tax calculation, as positive amounts. */
static int est_payments(const rpest_other *x, est_pay **out, double *celect, double *with)
{
    int n = 0;
    *out = NULL;
    *celect = *with = 0;
    for (; x->idate || x->ntype; x++) {
        double a = x->namt < 0 ? -x->namt : x->namt;
        if (x->ntype == EST_WITHHOLDING) {
            *with += a;
            continue;
        }
        if (x->ntype != EST_PAYMENT && x->ntype != EST_CREDIT_ELECT)
            continue;
        if (x->ntype == EST_CREDIT_ELECT)
            *celect += a;
        *out = (est_pay *)realloc(*out, (n + 5) * sizeof **out);
        (*out)[n].date = x->idate;
        (*out)[n++].amt = a;
    }
    if (!*out)
        *out = (est_pay *)malloc(5 * sizeof **out);
    return n;
}

static double fuel_of(const rpest_other *x)
{
    double s = 0;
    for (; x->idate || x->ntype; x++)
        if (x->ntype == EST_FUEL)
            s += x->namt < 0 ? -x->namt : x->namt;
    return s;
}

static void est_corp(const rpestcorp_calc *c, const rpest_other *other)
{
    text_t *o = &g_out[T_ESTPAY];
    est_pay *p;
    double celect, with;
    int n = est_payments(other, &p, &celect, &with);
    double fuel = c->ovrfuel ? c->ofuelam : fuel_of(other);
    double tax = c->currtax - c->othcred - fuel;
    if (tax < 0)
        tax = 0;
    double base = c->pyrtax > 0 && c->pyrtax < tax ? c->pyrtax : tax;
    int32_t end = c->assdate ? c->assdate : add_months(c->perdt[3], 3);
    tprintf(o, "%.2f\t0\t0\t0\t%.2f\t%.2f\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t%.2f\t%.2f\r\n", c->currtax, tax, c->pyrtax,
            tax, base);
    double pen = est_penalty(o, 0, base * 0.25, c->perdt, end, p, n, celect);
    free(p);
    put(c->pencode, 1, pen, end);
}

static void est_ind(const rpestind_calc *c, const rpest_other *other)
{
    text_t *o = &g_out[T_ESTPAYIND];
    est_pay *p;
    double celect, with;
    int n = est_payments(other, &p, &celect, &with);
    double tax = c->CurrTax + c->OthTax - c->EICrd - c->CTCrd - c->OFuelAm - c->HICrd;
    if (tax < 0)
        tax = 0;
    double sh = tax * (c->Farmer ? 2.0 / 3.0 : 0.9), py = c->PYrTax * (c->AGIExc ? 1.1 : 1.0);
    double base = !c->NoPYSH && c->PYrTax > 0 && py < sh ? py : sh;
    int32_t end = c->AssDt ? c->AssDt : add_months(c->PerDt[3], 3);
    tprintf(o, "%.2f\t%.2f\t0\t0\t0\t0\t%.2f\t%.2f\t%.2f\t%.2f\t%.2f\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\r\n", c->CurrTax,
            c->OthTax, sh, with, py, base, celect);
    double pen = 0;
    if (tax - with >= 1000) {
        double wo = c->WithOv[0] + c->WithOv[1] + c->WithOv[2] + c->WithOv[3];
        for (int i = 0; i < 4; i++) {
            p[n].date = c->PerDt[i];
            p[n++].amt = wo > 0 ? c->WithOv[i] : with / 4;
        }
        pen = est_penalty(o, 1, base * 0.25, c->PerDt, end, p, n, celect);
    }
    free(p);
    put(c->PenNo, 1, pen, end);
}

static void accuracy(const rpacc_calc *a, const rpacc_adjtaxitc *x, const rppenmain *pm)
{
    double adj = 0, tot = 0;
    int32_t last = 0;
    for (; x->npencode; x++)
        if (x->npencode == a->PenNo && x->ncalcno == a->Calcno) {
            if (x->ntype == 1) {
                adj += x->namt;
                if (x->idate > last)
                    last = x->idate;
            }
            else if (x->ntype == 2)
                tot += x->namt;
        }
    if (a->OvrAdj)
        adj = a->OAdjAmt;
    if (a->OvrTax)
        tot = a->OTaxAmt;
    const rppenmain *m = pm;
    while (m->npencode && (m->npencode != a->PenNo || m->ncalcno != a->Calcno))
        m++;
    double pen = adj * a->PenRate / 100.0;
    int32_t at = a->PnAssDt ? a->PnAssDt : last ? last : m->ithru;
    tprintf(&g_out[T_FRDACC], "%d\t%d\t%d\t%d\t0\t%d\t%d\t%.4f\t%.2f\t%.2f\t%.2f\t0\t0\t0\t0\t%.2f\r\n", a->PenNo, a->Calcno, m->idue,
            m->iext, m->ithru, at, a->PenRate, adj, tot, round2(pen), round2(pen));
    put(a->PenNo, a->Calcno, pen, at);
}

static int by_due(const void *a, const void *b)
{
    return ((const rpftd_roft *)a)->ndue - ((const rpftd_roft *)b)->ndue;
}

static int by_dep(const void *a, const void *b)
{
    return ((const rpftd_credits *)a)->ndate - ((const rpftd_credits *)b)->ndate;
}

/* Last date a deposit costs no more than 10% once a notice was given (0: no notice). */
static int32_t ftd_notice_limit(int code, int num, const rpftd_notice *nt)
{
    for (; nt->pencode; nt++)
        if (nt->pencode == code && nt->ncalcno == num && nt->noticedate)
            return nt->immpay ? nt->noticedate : plus_days(nt->noticedate, 10);
    return 0;
}

static double ftd_rate(long days, int avoid, int32_t when, int32_t limit)
{
    if (limit && (!when || when > limit))
        return 0.15;
    if (avoid)
        return 0.10;
    if (days <= 0)
        return 0;
    return days <= 5 ? 0.02 : days <= 15 ? 0.05 : 0.10;
}

static double ftd_apply(int row, const rpftd_roft *l, rpftd_credits *d, double part, int32_t limit)
{
    long days = dn(d->ndate) - dn(l->ndue);
    double rate = ftd_rate(days, d->iavoid, d->ndate, limit), pen = part * rate;
    tprintf(&g_out[T_FTD_AP], "%d\t0\t%d\t%d\t%.2f\t%.2f\t%d\t0\t%d\t%ld\t%.4f\t%.2f\t1\t%d\r\n", row, d->txnNo, l->ndue, l->namt,
            part, d->iavoid, d->ndate, days > 0 ? days : 0, rate, round2(pen), l->ndue);
    d->navail -= part;
    return pen;
}

/* Failure-to-deposit penalty of one calculation. */
static double ftd_penalty(int code, int num, const rpftd_roft *roft, const rpftd_credits *cred, const rpftd_desg *desg,
                          const rpftd_notice *nt)
{
    int nl = 0, nd = 0;
    rpftd_roft *l = NULL;
    rpftd_credits *d = NULL;
    for (; roft->pencode; roft++)
        if (roft->pencode == code && roft->ncalcno == num) {
            l = (rpftd_roft *)realloc(l, (nl + 1) * sizeof *l);
            l[nl++] = *roft;
        }
    for (; cred->pencode; cred++)
        if (cred->pencode == code && cred->ncalcno == num) {
            d = (rpftd_credits *)realloc(d, (nd + 1) * sizeof *d);
            d[nd] = *cred;
            d[nd++].navail = cred->namt;
        }
    if (nl)
        qsort(l, nl, sizeof *l, by_due);
    if (nd)
        qsort(d, nd, sizeof *d, by_dep);
    int32_t limit = ftd_notice_limit(code, num, nt);
    double pen = 0, *left = (double *)malloc((nl + 1) * sizeof *left);
    for (int i = 0; i < nl; i++)
        left[i] = l[i].namt;
    /* Designated credits first. */
    for (const rpftd_desg *g = desg; g->pencode; g++) {
        if (g->pencode != code || g->ncalcno != num)
            continue;
        for (int i = 0; i < nl; i++)
            for (int j = 0; j < nd; j++)
                if (l[i].ndue == g->nduedate && d[j].txnNo == g->txnNo) {
                    double part = d[j].navail < left[i] ? d[j].navail : left[i];
                    if (g->specamtind && g->specamt < part)
                        part = g->specamt;
                    if (part > 0.005) {
                        pen += ftd_apply(i + 1, &l[i], &d[j], part, limit);
                        left[i] -= part;
                    }
                }
    }
    for (int i = 0, j = 0; i < nl; i++) {
        while (left[i] > 0.005 && j < nd) {
            if (d[j].navail <= 0.005) {
                j++;
                continue;
            }
            double part = d[j].navail < left[i] ? d[j].navail : left[i];
            pen += ftd_apply(i + 1, &l[i], &d[j], part, limit);
            left[i] -= part;
        }
        if (left[i] > 0.005) {
            double rate = limit ? 0.15 : 0.10;
            pen += left[i] * rate;
            tprintf(&g_out[T_FTD_AP], "%d\t0\t0\t%d\t%.2f\t%.2f\t0\t0\t0\t999\t%.4f\t%.2f\t1\t%d\r\n", i + 1, l[i].ndue, l[i].namt,
                    left[i], rate, round2(left[i] * rate), l[i].ndue);
        }
        tprintf(&g_out[T_FTD_MN], "%d\t%d\t0\t0\t%d\t%d\t%.2f\t%d\t%.2f\t0\t0\r\n", i + 1, l[i].ndue, i + 1, l[i].nperend, l[i].namt,
                l[i].ntype, l[i].namt - left[i]);
    }
    for (int j = 0; j < nd; j++)
        tprintf(&g_out[T_FTD_CR], "%d\t%d\t%d\t%.2f\t%.2f\t%d\r\n", d[j].txnNo, d[j].txnNo, d[j].tc, d[j].namt,
                d[j].navail > 0 ? d[j].navail : 0, d[j].iavoid);
    free(left);
    free(l);
    free(d);
    return pen;
}

EXPORT int32_t INPenalty_func(const rpunderint *UnderInt, const rpftp_not *FtpNot, const rpftp_calc *FtpCalc,
                              const void *FtpAssPayExist, const rpftp_agreements *FtpAgreements, const rpftd_roft *FtdRoft,
                              const rpftd_notice *FtdNotice, const void *FtdMakeUpDates, const rpftd_desg *FtdDesg,
                              const rpftd_credits *FtdCredits, const void *FtdAdditional,
                              const rpest_other *EstIndOther, const rpestind_calc *EstIndCalc,
                              const rpest_other *EstCorpOther, const rpestcorp_calc *EstCorpCalc,
                              const rprunpen *RunPen, const rppentranscript *PenTranscript,
                              const rppenmain *PenMain, const rpacc_calc *AccCalc,
                              const rpacc_adjtaxitc *AccAdjTaxItc, const rpmodule_head *RunMod, const void *NmRec,
                              const void *IntTbls, const void *RunSet, const void *DecRate,
                              const void *TranCodes, int32_t DebugOptions, void **ResultText)
{
    g_tr = PenTranscript;
    g_ui = UnderInt;
    g_tclist = RunMod ? RunMod->TCList : 0;

    for (const rppenmain *pm = PenMain; pm->npencode; pm++) {
        int code = pm->npencode, num = pm->ncalcno;
        if (!runs(RunPen, code))
            continue;
        const rpftp_calc *c = ftp_calc_of(FtpCalc, code, num);
        if (code == 100001)
            ftf(pm, c);
        else if (code == 100002)
            put(code, num,
                ftp_months(T_FTP_A2, 0, code, num, ftfp_tax(c, code, num), 0, pm->idue, pm->ithru, FtpAgreements, FtpNot),
                pm->ithru);
    }

    for (const rpftp_not *n = FtpNot; n->npencode; n++) {
        if (n->npencode != 100003 || !runs(RunPen, 100003))
            continue;
        int32_t thru = 0;
        for (const rppenmain *pm = PenMain; pm->npencode; pm++)
            if (pm->npencode == 100003 && pm->ncalcno == n->ncalcno)
                thru = pm->ithru;
        put(100003, n->ncalcno,
            ftp_months(T_FTP_A3, n->ncalcno, 100003, n->ncalcno, n->PenAmt, n->AssDt, plus_days(n->AssDt, 21), thru,
                       FtpAgreements, FtpNot),
            thru);
    }

    for (const rpestcorp_calc *c = EstCorpCalc; c->pencode; c++)
        if (runs(RunPen, c->pencode))
            est_corp(c, EstCorpOther);

    for (const rpestind_calc *c = EstIndCalc; c->PenNo; c++)
        if (runs(RunPen, c->PenNo))
            est_ind(c, EstIndOther);

    for (const rpacc_calc *a = AccCalc; a->PenNo; a++)
        if (a->On && runs(RunPen, a->PenNo) && a->PenNo >= 102001 && a->PenNo <= 103005)
            accuracy(a, AccAdjTaxItc, PenMain);

    for (const rpftd_roft *r = FtdRoft; r->pencode; r++) {
        const rpftd_roft *seen = FtdRoft;
        while (seen < r && (seen->pencode != r->pencode || seen->ncalcno != r->ncalcno))
            seen++;
        if (seen == r && r->pencode >= 104001 && r->pencode <= 104003 && runs(RunPen, r->pencode))
            put(r->pencode, r->ncalcno, ftd_penalty(r->pencode, r->ncalcno, FtdRoft, FtdCredits, FtdDesg, FtdNotice), r->ndue);
    }

    text_t t = {0};
    for (int i = 0; i < T_COUNT; i++) {
        if (!g_out[i].len && i != T_PEN_RES)
            continue;
        tprintf(&t, "@|~%s\r\n%.*s~@|%s\r\n", g_names[i], (int)g_out[i].len, g_out[i].p ? g_out[i].p : "", g_names[i]);
        free(g_out[i].p);
        g_out[i].p = NULL;
        g_out[i].len = g_out[i].cap = 0;
    }
    to_bstr(&t, ResultText);
    return 0;
}
