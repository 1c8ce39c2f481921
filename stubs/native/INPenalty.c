/* Stand-in for INPenalty.dll, the penalty computation engine: not the real library.
 *
 * INPenalty_func takes the 26 arrays PenaltyCompCSharpToC.RunComps marshals (each ends with one
 * element left at its defaults) and computes the penalties whose codes RunPen lists. Tax and
 * payments of a penalty calculation are the included PenTranscript rows with its PenCode and PNum
 * (positive amounts are tax, negative ones payments); dates are yyyymmdd.
 *  - 100001 failure to file: 5% of the tax unpaid at the due date per month or part of a month
 *    from the due date (the extended one when later) to the return's receipt, at most 5 months.
 *  - 100002 failure to pay: 0.5% of the tax unpaid at the start of each month or part of a month
 *    from the due date to the through date, at most 50 months.
 *  - 100003 failure to pay after notice (FtpNot rows): 0.5% a month of the notice amount less
 *    later payments, from 21 days after the notice to the through date, at most 50 months.
 *  - 101001 / 101002 estimated tax (EstCorpCalc / EstIndCalc, payments EstCorpOther /
 *    EstIndOther): four installments of 25% of the lesser of current-year tax (100% corporate,
 *    90% individual) and prior-year tax when given, due on Per1Dt..Per4Dt; payments in date order
 *    fill the earliest installment; each unpaid part earns the UnderInt rate (percent a year,
 *    365 days) daily until paid or until the assessment date (Per4Dt + 3 months when not set).
 *  - 102001..103005 accuracy-related and fraud (AccCalc rows turned on): PenRate percent of the
 *    tax override when set, else of the AccAdjTaxItc amounts of that calculation; a penalty
 *    override amount replaces the result.
 *  - 104001..104003 failure to deposit: FtdRoft liabilities, in due-date order, are met by
 *    FtdCredits deposits in date order; the part deposited 1-5 days late costs 2%, 6-15 days 5%,
 *    later or never 10%.
 * Results go to pen_res.csv, one record per calculation, as pencode, pnum, pen_amt, icode, pen_date,
 * susp_date, adj_date ("@|~pen_res.csv\r\n" records "~@|pen_res.csv", fields tab-separated,
 * records ending "\r\n"), returned as a BSTR; the return value is 0. icode, susp_date and adj_date
 * are the TCCD, SuspDT and AdjDT of the calculation's first included PenTranscript row (0 when it
 * has none: the closing element's defaults); pen_date is the date the penalty is computed to:
 * the receipt date (100001), the through date (100002, 100003), the assessment date (estimated
 * tax, accuracy-related) or the due date of its first listed liability (failure to deposit).
 * The other result tables are not written. */
#include "common.h"

typedef struct { int32_t begdate, enddate; double rateUnder; } rpunderint;
typedef struct { int32_t npencode, ncalcno, AssDt, levy, jprdy; double PenAmt; } rpftp_not;
typedef struct { int32_t pencode, ncalcno, nperend; double namt; int32_t ndue, ntype; double liableft; } rpftd_roft;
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

static const rppentranscript *g_tr;

static int is_end(const rppentranscript *t)
{
    return !t->PenCode && !t->ModNo && !t->RecNo && !t->TxnDT;
}

/* Tax of a calculation, and what was paid on it by a date (payments after 'after' only). */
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

/* 0.5% a month of what is unpaid at each month's start, from start to thru, at most 50 months. */
static double ftp(int code, int num, double owed, int32_t after, int32_t start, int32_t thru)
{
    double pen = 0;
    for (int k = 0; k < 50; k++) {
        int32_t ms = add_months(start, k);
        if (thru && ms >= thru)
            break;
        double unpaid = owed - paid(code, num, after, ms);
        if (unpaid > 0)
            pen += 0.005 * unpaid;
    }
    return pen;
}

static int runs(const rprunpen *rp, int code)
{
    for (; rp->PenNo; rp++)
        if (rp->PenNo == code)
            return 1;
    return 0;
}

static double rate_on(const rpunderint *ui, int32_t ymd)
{
    for (; ui->begdate; ui++)
        if (ymd >= ui->begdate && (!ui->enddate || ymd <= ui->enddate))
            return ui->rateUnder;
    return 0;
}

static int by_date(const void *a, const void *b)
{
    return ((const rpest_other *)a)->idate - ((const rpest_other *)b)->idate;
}

/* Estimated-tax penalty on four installments of 'req' due on due[0..3]. */
static double est_penalty(double req, const int32_t *due, int32_t end, const rpest_other *pay,
                          const rpunderint *ui)
{
    int n = 0;
    while (pay[n].idate)
        n++;
    rpest_other *p = (rpest_other *)malloc((n + 1) * sizeof *p);
    memcpy(p, pay, n * sizeof *p);
    qsort(p, n, sizeof *p, by_date);
    double left[4] = {req, req, req, req}, pen = 0;
    for (int i = 0, j = 0; i < 4; i++) {
        while (left[i] > 0.005) {
            int32_t when = end;
            double part = left[i];
            if (j < n && p[j].idate < end) {
                double amt = p[j].namt < 0 ? -p[j].namt : p[j].namt;
                when = p[j].idate;
                if (amt < part)
                    part = amt;
                p[j].namt = amt - part;
                if (p[j].namt <= 0.005)
                    j++;
            }
            for (long d = day_no(due[i]) + 1; d <= day_no(when); d++)
                pen += part * rate_on(ui, ymd_of(d)) / 100.0 / 365.0;
            left[i] -= part;
            if (when == end)
                break;
        }
    }
    free(p);
    return pen;
}

static int by_due(const void *a, const void *b)
{
    return ((const rpftd_roft *)a)->ndue - ((const rpftd_roft *)b)->ndue;
}

static int by_dep(const void *a, const void *b)
{
    return ((const rpftd_credits *)a)->ndate - ((const rpftd_credits *)b)->ndate;
}

static double ftd_rate(long days)
{
    return days <= 0 ? 0 : days <= 5 ? 0.02 : days <= 15 ? 0.05 : 0.10;
}

/* Failure-to-deposit penalty of one calculation. */
static double ftd_penalty(int code, int num, const rpftd_roft *roft, const rpftd_credits *cred)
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
            d[nd++] = *cred;
        }
    if (nl)
        qsort(l, nl, sizeof *l, by_due);
    if (nd)
        qsort(d, nd, sizeof *d, by_dep);
    double pen = 0;
    for (int i = 0, j = 0; i < nl; i++) {
        double left = l[i].namt;
        while (left > 0.005 && j < nd) {
            double part = d[j].namt < left ? d[j].namt : left;
            pen += part * ftd_rate(day_no(d[j].ndate) - day_no(l[i].ndue));
            left -= part;
            d[j].namt -= part;
            if (d[j].namt <= 0.005)
                j++;
        }
        if (left > 0.005)
            pen += left * 0.10;
    }
    free(l);
    free(d);
    return pen;
}

static void put(text_t *t, int code, int num, double amt, int32_t at)
{
    const rppentranscript *r = g_tr;
    while (!is_end(r) && (r->PenCode != code || r->PNum != num || r->Exclude))
        r++;
    tprintf(t, "%d\t%d\t%.2f\t%d\t%d\t%d\t%d\r\n", code, num, round2(amt), r->TCCD, at, r->SuspDT, r->AdjDT);
}

EXPORT int32_t INPenalty_func(const rpunderint *UnderInt, const rpftp_not *FtpNot, const void *FtpCalc,
                              const void *FtpAssPayExist, const void *FtpAgreements, const rpftd_roft *FtdRoft,
                              const void *FtdNotice, const void *FtdMakeUpDates, const void *FtdDesg,
                              const rpftd_credits *FtdCredits, const void *FtdAdditional,
                              const rpest_other *EstIndOther, const rpestind_calc *EstIndCalc,
                              const rpest_other *EstCorpOther, const rpestcorp_calc *EstCorpCalc,
                              const rprunpen *RunPen, const rppentranscript *PenTranscript,
                              const rppenmain *PenMain, const rpacc_calc *AccCalc,
                              const rpacc_adjtaxitc *AccAdjTaxItc, const void *RunMod, const void *NmRec,
                              const void *IntTbls, const void *RunSet, const void *DecRate,
                              const void *TranCodes, int32_t DebugOptions, void **ResultText)
{
    text_t t = {0};
    g_tr = PenTranscript;
    tprintf(&t, "@|~pen_res.csv\r\n");

    for (const rppenmain *pm = PenMain; pm->npencode; pm++) {
        int code = pm->npencode, num = pm->ncalcno;
        if (!runs(RunPen, code))
            continue;
        if (code == 100001) {
            int32_t due = pm->iext > pm->idue ? pm->iext : pm->idue;
            double net = tax_of(code, num) - paid(code, num, 0, pm->idue);
            int months = 0;
            while (months < 5 && pm->irec > add_months(due, months))
                months++;
            put(&t, code, num, net > 0 ? net * 0.05 * months : 0, pm->irec);
        } else if (code == 100002)
            put(&t, code, num, ftp(code, num, tax_of(code, num), 0, pm->idue, pm->ithru), pm->ithru);
    }

    for (const rpftp_not *n = FtpNot; n->npencode; n++) {
        if (n->npencode != 100003 || !runs(RunPen, 100003))
            continue;
        int32_t thru = 0;
        for (const rppenmain *pm = PenMain; pm->npencode; pm++)
            if (pm->npencode == 100003 && pm->ncalcno == n->ncalcno)
                thru = pm->ithru;
        put(&t, 100003, n->ncalcno,
            ftp(100003, n->ncalcno, n->PenAmt, n->AssDt, ymd_of(day_no(n->AssDt) + 21), thru), thru);
    }

    for (const rpestcorp_calc *c = EstCorpCalc; c->pencode; c++) {
        if (!runs(RunPen, c->pencode))
            continue;
        double base = c->pyrtax > 0 && c->pyrtax < c->currtax ? c->pyrtax : c->currtax;
        int32_t end = c->assdate ? c->assdate : add_months(c->perdt[3], 3);
        put(&t, c->pencode, 1, est_penalty(base * 0.25, c->perdt, end, EstCorpOther, UnderInt), end);
    }

    for (const rpestind_calc *c = EstIndCalc; c->PenNo; c++) {
        if (!runs(RunPen, c->PenNo))
            continue;
        double base = c->CurrTax * 0.9;
        if (c->PYrTax > 0 && c->PYrTax < base)
            base = c->PYrTax;
        int32_t end = c->AssDt ? c->AssDt : add_months(c->PerDt[3], 3);
        put(&t, c->PenNo, 1, est_penalty(base * 0.25, c->PerDt, end, EstIndOther, UnderInt), end);
    }

    for (const rpacc_calc *a = AccCalc; a->PenNo; a++) {
        if (!a->On || !runs(RunPen, a->PenNo) || a->PenNo < 102001 || a->PenNo > 103005)
            continue;
        double base = 0;
        if (a->OvrTax)
            base = a->OTaxAmt;
        else
            for (const rpacc_adjtaxitc *x = AccAdjTaxItc; x->npencode; x++)
                if (x->npencode == a->PenNo && x->ncalcno == a->Calcno)
                    base += x->namt;
        put(&t, a->PenNo, a->Calcno, a->OvrAdj ? a->OAdjAmt : base * a->PenRate / 100.0, a->PnAssDt);
    }

    for (const rpftd_roft *r = FtdRoft; r->pencode; r++) {
        const rpftd_roft *seen = FtdRoft;
        while (seen < r && (seen->pencode != r->pencode || seen->ncalcno != r->ncalcno))
            seen++;
        if (seen == r && r->pencode >= 104001 && r->pencode <= 104003 && runs(RunPen, r->pencode))
            put(&t, r->pencode, r->ncalcno, ftd_penalty(r->pencode, r->ncalcno, FtdRoft, FtdCredits), r->ndue);
    }

    tprintf(&t, "~@|pen_res.csv\r\n");
    to_bstr(&t, ResultText);
    return 0;
}
