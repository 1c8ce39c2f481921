/* Stand-in for INCalc.dll, the interest computation engine: not the real library. The build
 * writes it as bin/INCalc.dll, the file ComputeResults looks for and Mono's DllImport loads.
 *
 * INRunComps takes the arrays ComputationCSharpToC.RunComps marshals (each ends with one element
 * left at its defaults) and computes, for each module named in CurrAnal (every module in ModSumm
 * when CurrAnal is empty), interest on the module's transcript from its first transaction up to
 * the run-to date IntsIn[14]:
 *  - a transaction counts from TxnDT, or from AdjDT when that is set and SuspDT is not; excluded
 *    transactions are left out of the balance, those excluded with code 901/902 are the
 *    transcript's own deficiency/overpayment interest (T901/T902);
 *  - a transaction with a suspension start SuspDT ("Susp Start") earns no interest on its amount
 *    from SuspDT until its AdjDT ("Adj/End"), or to the run-to date when AdjDT is not set (a
 *    suspension takes the interest-bearing balance to zero at most, never past it);
 *  - each day the interest-bearing balance (principal plus interest already compounded, less
 *    suspended amounts) earns the rate of the module's interest table (IntTbls rows of its IntNo,
 *    rates in percent a year, actual days in the year): RUnder while it is owed, RLCU instead from
 *    HotDT on when HotOn; ROver while it is overpaid, RGATT on the part above GattAmount from
 *    GattDT on when GattOn;
 *  - interest compounds daily, or at the end of each calendar quarter for compounding code 12
 *    (CompCD while owed, CompOP while overpaid) and of each year for code 13; under code 1 (simple
 *    interest, the IRS rule before 1983) it does not compound until a later row's code does;
 *  - interest earned while owed is R901, while overpaid R902.
 * With netting on (IntsIn[11]) the run is made a second time in which, each day, the owed balance
 * of a module (from its NetUnderDT) that overlaps an overpaid balance of another module (from its
 * NetOverDT) earns, on the overlapping part, the overpayment rate instead of the underpayment rate
 * (net interest rate of zero); module pairs a RestrMod range pair names are not netted. The amount
 * netted between two modules is set, in whole cents, on each day the balances change otherwise than
 * by interest (a transaction counted the day before, a suspension or posted netting starting or
 * ending, a netting date) and held until the next, growing as the netted part does (at the
 * overpayment rate on both sides).
 * Netting entries the program posts (TC 1500-1699, from the moves below) are not in the balance:
 * from their SuspDT up to their AdjDT their amount (grown the same way) of the module's balance
 * counts as netted, with netting on or off, and the netting run nets only the rest.
 * Tables written (the others are written empty: Positions*, TranRes2 and TranFact10 nothing reads):
 *  - TranSumOut, QSumOut: ModNo, ResPrinc (sum of included transactions), ResInter (R901 + R902),
 *    ResNet, T901, T902, R901, R902; TranSum9Out (and TranSum10Out, nothing being consolidated
 *    further) the same after netting; NettingBenefitOut: ModNo, netted minus unnetted ResNet;
 *  - SumTestOut: ModNo and "pass" when computed and transcript interest agree within a dollar,
 *    else "Fail"; with netting "pass" (the consolidated results are the netted ones);
 *  - TranResOut (TranRes9Out/TranRes10Out after netting): per module (RunSet) one row for each
 *    stretch between transactions, rate changes and suspension dates: bucket 1000, opening
 *    balance, transactions applied, interest-bearing and suspended balance, the stretch's
 *    interest factor and kind (1 under, 2 LCU, 3 over, 4 GATT, 7 suspended), interest, closing
 *    balance;
 *  - Moves9Out (Moves10Out, nothing being consolidated further): each amount netted between two
 *    modules over a stretch of days is a move (MoveNo, MoveType 1, equalization) of two legs,
 *    MoveID MoveNo.001 on the overpaid module (TC 1500, +amount, the overpayment netted) and
 *    MoveNo.002 on the underpaid one (TC 1505, -amount), BlkDT its first netted day, AdjDT the
 *    day after its last; BenAmt, on the underpaid leg, the interest it saves (the amount at the
 *    underpayment less the overpayment rate, each day, not compounded);
 *  - TranTestOut (TranTest9Out/TranTest10Out): each transaction counted, on the date it counts
 *    from; TranDataOut (TranData9Out/TranData10Out): the suspended balance at the end of each
 *    stretch that has one (code 30 owed, 31 overpaid);
 *  - TRFactOut (TRFact10Out with netting): per module and rate period of the run the rate, factor
 *    and cumulative factor of set 1 under, 2 LCU, 3 over, 4 GATT, 5 and 6 tax-motivated (120% of
 *    under and LCU); TranFactOut the same factors per period end (GregDT); ModInfoOut the
 *    compounding codes from the module's first date (1 under, 3 over compounded).
 * The result text ("@|~Name\n" rows "~@|Name\n" per table, fields tab-separated) comes back as a
 * BSTR; the return value is its length. -1: IntsIn[14] is no yyyymmdd date. */
#include "common.h"

typedef struct {
    int32_t modno, taxtype, taxyear, taxmonth, modstatus, jurcd;
    char idno[21];
    int32_t intno, tclist;
} rcmodsumm;

typedef struct {
    int32_t modno, gatton, gattdt;
    double gattamount;
    int32_t hoton, hotdt;
    double hotamount;
    int32_t gattmeth, hotmeth, resethot, hot2dt, netoverdt, netunderdt, dnetsu, otherdt;
} rcmoddetail;

typedef struct {
    int32_t jurcd, intno, begdate, enddate, est;
    double runder, rlcu, rover, rgatt;
    int32_t compcd, dayscd, compop;
} inttbls;

typedef struct {
    char identifier[20];
    int32_t modno;
} curranal;

typedef struct {
    int32_t GroupNo;
    char Tin1[21];
    int32_t Type1, StartPer1, EndPer1, Status1;
    char Tin2[21];
    int32_t Type2, StartPer2, EndPer2, Status2, JurCD;
} tRESTRMOD;

typedef struct {
    int32_t ModNo, TxnNo, RefNo, TranCD, TxnDT;
    double TxnAMT;
    int32_t AdjDT, SuspDT, TranType, Excluded, ExcludeCD, ReduceGATT, SuspCD;
    char Comment[251];
    char AbbrComment[26];
    int32_t Added, CancelTxnNo;
    char XrefTaxID[21];
    int32_t XrefPeriod, XrefTaxType, XrefTxnNo, DataSrce, StatExpDT, SOLStartDT;
    double SOLStartAMT;
    int32_t IRSSOL;
    char SOLComment[251];
    double PaymentRefund;
} tTRANSCRIPT;

static const char *const TABLES[] = {
    "ModInfoOut", "Moves9Out", "Moves10Out", "PositionsOut", "Positions5Out", "Positions9Out",
    "SumTestOut", "TRFactOut", "TRFact10Out", "TranDataOut", "TranData9Out", "TranData10Out",
    "TranResOut", "TranRes2Out", "TranRes9Out", "TranRes10Out", "TranSumOut", "TranSum9Out",
    "TranSum10Out", "QSumOut", "TranFactOut", "TranFact10Out", "TranTestOut", "TranTest9Out",
    "TranTest10Out", "NettingBenefitOut"};

enum { T_MODINFO, T_MOVES9, T_MOVES10, T_SUMTEST = 6, T_TRFACT, T_TRFACT10, T_TRANDATA, T_TRANDATA9, T_TRANDATA10, T_TRANRES,
       T_TRANRES9 = 14, T_TRANRES10, T_TRANSUM, T_TRANSUM9, T_TRANSUM10, T_QSUM, T_TRANFACT, T_TRANTEST = 22,
       T_TRANTEST9, T_TRANTEST10, T_NETBEN, NTABLES };

typedef struct {
    const rcmodsumm *m;
    const rcmoddetail *md;
    long first;                     /* day of the first included transaction, -1 for none */
    double bal, pend, prin, r901, r902, t901, t902;
    const inttbls *rate;
    double ib, netted, posted;      /* today's interest-bearing balance, its netted part and the
                                       part of that posted netting entries net */
    long segstart;                  /* open TranRes stretch */
    double segopen, segapp, segint, segfact;
    int segcd;
} mstate;

static int32_t entry_date(const tTRANSCRIPT *t)
{
    return t->SuspDT <= 0 && t->AdjDT > 0 ? t->AdjDT : t->TxnDT;
}

static int suspended(const tTRANSCRIPT *t, int32_t ymd)
{
    return t->SuspDT > 0 && ymd >= t->SuspDT && (t->AdjDT <= 0 || ymd < t->AdjDT);
}

/* A netting entry the program posted from a move (TC 1500-1699). */
static int posted_netting(const tTRANSCRIPT *t)
{
    return t->TranCD >= 1500 && t->TranCD <= 1699;
}

static int included(const tTRANSCRIPT *t, int32_t modno, int32_t runto)
{
    return t->ModNo == modno && !t->Excluded && !posted_netting(t) && entry_date(t) > 0 && entry_date(t) <= runto;
}

static const inttbls *find_rate(const inttbls *it, int32_t intno, int32_t ymd)
{
    const inttbls *rate = NULL;
    for (const inttbls *p = it; p->intno || p->begdate; p++)
        if (p->intno == intno && ymd >= p->begdate && (!p->enddate || ymd <= p->enddate))
            rate = p;
    return rate;
}

static int compounds_today(int code, int32_t ymd)
{
    int32_t next = ymd_of(day_no(ymd) + 1);
    if (code == 12)
        return next % 10000 / 100 % 3 == 1 && next % 100 == 1;
    if (code == 13)
        return next % 10000 == 101;
    return code != 1;
}

static int tin_is(const char *tin, const char *idno)
{
    char a[32], b[32];
    snprintf(a, sizeof a, "%s", field(tin, 21));
    snprintf(b, sizeof b, "%s", field(idno, 21));
    for (char *x = a + strlen(a); x > a && x[-1] == ' '; )
        *--x = 0;
    for (char *x = b + strlen(b); x > b && x[-1] == ' '; )
        *--x = 0;
    const char *pa = a, *pb = b;
    while (*pa == ' ')
        pa++;
    while (*pb == ' ')
        pb++;
    return !strcmp(pa, pb);
}

/* A module of a restriction's range: its taxpayer, tax type (0 any), tax period yyyymm range
 * (end 0 open) and module status (0 any), as the netting restrictions screen pairs them. */
static int in_range(const rcmodsumm *m, const char *tin, int32_t type, int32_t start, int32_t end, int32_t status)
{
    int32_t per = m->taxyear * 100 + m->taxmonth;
    return tin_is(tin, m->idno) && (!type || m->taxtype == type) && per >= start && (!end || per <= end)
        && (!status || m->modstatus == status);
}

static int restricted(const tRESTRMOD *rm, const rcmodsumm *a, const rcmodsumm *b)
{
    for (const tRESTRMOD *r = rm; r && (r->GroupNo || r->Tin1[0] || r->Tin2[0]); r++) {
        if (in_range(a, r->Tin1, r->Type1, r->StartPer1, r->EndPer1, r->Status1)
            && in_range(b, r->Tin2, r->Type2, r->StartPer2, r->EndPer2, r->Status2))
            return 1;
        if (in_range(b, r->Tin1, r->Type1, r->StartPer1, r->EndPer1, r->Status1)
            && in_range(a, r->Tin2, r->Type2, r->StartPer2, r->EndPer2, r->Status2))
            return 1;
    }
    return 0;
}

/* Whether the balances change on `day` otherwise than by interest: a transaction counted the day
 * before, a suspension or posted netting starting or ending, a netting date. */
static int netting_changes(const mstate *ms, int n, const tTRANSCRIPT *tr, int32_t runto, long day)
{
    int32_t ymd = ymd_of(day), prev = ymd_of(day - 1);
    for (int i = 0; i < n; i++) {
        const rcmoddetail *md = ms[i].md;
        if (md && (md->netunderdt == ymd || md->netoverdt == ymd))
            return 1;
        for (const tTRANSCRIPT *t = tr; t->ModNo || t->TxnNo; t++)
            if (t->ModNo == ms[i].m->modno && !t->Excluded
                && ((included(t, t->ModNo, runto) && entry_date(t) == prev)
                    || (t->SuspDT > 0 && (t->SuspDT == ymd || t->AdjDT == ymd))))
                return 1;
    }
    return 0;
}

/* The two legs of a move (the netted amount x of overpaid module so against underpaid module su
 * from day `from` up to the day before `to`) in Moves9 and Moves10. */
static void write_move(text_t *mv9, text_t *mv10, int no, const mstate *so, const mstate *su, long from, long to,
                       double x, double ben)
{
    for (int leg = 1; leg <= 2; leg++) {
        int32_t mod = leg == 1 ? so->m->modno : su->m->modno, tc = leg == 1 ? 1500 : 1505;
        double amt = leg == 1 ? x : -x, b = leg == 1 ? 0 : round2(ben);
        /* MoveID ModNo TranCD Amount BlkDT AdjDT MoveNo BenAmt MoveType ConsTag */
        tprintf(mv9, "%d.00%d\t%d\t%d\t%.2f\t%d\t%d\t%d\t%.2f\t1\t\n", no, leg, mod, tc, amt, ymd_of(from), ymd_of(to),
                no, b);
        /* ModNo TranCnt MoveType Amount AdjDT BlkDT TranType TranCD SuspCD MoveID MoveNo Cons1 Cons2 ConsTag BenAmt */
        tprintf(mv10, "%d\t2\t1\t%.2f\t%d\t%d\t0\t%d\t0\t%d.00%d\t%d\t\t\t\t%.2f\n", mod, amt, ymd_of(to), ymd_of(from),
                tc, no, leg, no, b);
    }
}

/* Whether a TranRes stretch of the module ends with day `day`: a transaction counts or a
 * suspension starts or ends the next day, or the rate changes. */
static int stretch_ends(const mstate *s, const tTRANSCRIPT *tr, long day, long last, int32_t runto)
{
    int32_t next = ymd_of(day + 1);
    if (day >= last || (s->rate && s->rate->enddate == ymd_of(day)))
        return 1;
    for (const tTRANSCRIPT *t = tr; t->ModNo || t->TxnNo; t++)
        if (included(t, s->m->modno, runto)
            && (entry_date(t) == next || (t->SuspDT > 0 && (t->SuspDT == next || t->AdjDT == next))))
            return 1;
    return 0;
}

/* One run over all modules, day by day, netting when asked; TranRes, TranData and TranTest rows
 * go to res, data and test, the netting moves to mv9 and mv10. */
static void run_pass(mstate *ms, int n, const inttbls *it, const tTRANSCRIPT *tr, const tRESTRMOD *rm,
                     int32_t runto, int netting, text_t *res, text_t *data, text_t *test, text_t *mv9, text_t *mv10)
{
    long lo = -1, last = day_no(runto);
    for (int i = 0; i < n; i++) {
        mstate *s = &ms[i];
        const rcmodsumm *m = s->m;
        const rcmoddetail *md = s->md;
        memset(s, 0, sizeof *s);
        s->m = m;
        s->md = md;
        s->first = -1;
        for (const tTRANSCRIPT *t = tr; t->ModNo || t->TxnNo; t++) {
            if (t->ModNo != m->modno || posted_netting(t) || entry_date(t) <= 0 || entry_date(t) > runto)
                continue;
            if (t->Excluded) {
                if (t->ExcludeCD == 901)
                    s->t901 += t->TxnAMT;
                else if (t->ExcludeCD == 902)
                    s->t902 += t->TxnAMT;
            } else if (s->first < 0 || day_no(entry_date(t)) < s->first)
                s->first = day_no(entry_date(t));
        }
        if (s->first >= 0 && (lo < 0 || s->first < lo))
            lo = s->first;
    }
    if (lo < 0)
        return;
    /* The amount netted between each pair (underpaid u, overpaid o at u * n + o) when its move
     * began, its growth since (the netted part earns the overpayment rate on both sides), the day
     * the move began and the interest it has saved; tg the growth of each posted netting entry. */
    size_t nn = (size_t)n * n + 1, ntr = 1;
    for (const tTRANSCRIPT *t = tr; t->ModNo || t->TxnNo; t++)
        ntr++;
    double *px = (double *)calloc(nn, sizeof(double)), *pg = (double *)calloc(nn, sizeof(double));
    double *nx = (double *)calloc(nn, sizeof(double)), *pben = (double *)calloc(nn, sizeof(double));
    double *tg = (double *)malloc(ntr * sizeof(double));
    long *pfrom = (long *)calloc(nn, sizeof(long));
    int moveno = 0;
    for (size_t k = 0; k < ntr; k++)
        tg[k] = 1;

    for (long day = lo; day <= last; day++) {
        int32_t ymd = ymd_of(day);
        double yd = days_in_year(ymd);
        /* Interest for this day runs on the balance left at the end of the day before. */
        for (int i = 0; i < n; i++) {
            mstate *s = &ms[i];
            s->ib = s->netted = s->posted = 0;
            if (s->first < 0 || day < s->first)
                continue;
            if (day == s->first || !s->segstart) {
                s->segstart = day;
                s->segopen = s->bal + s->pend;
                s->segapp = s->segint = 0;
                s->segfact = 1;
                s->segcd = 0;
            }
            if (day == s->first)
                continue;
            if (!s->rate || ymd < s->rate->begdate || (s->rate->enddate && ymd > s->rate->enddate))
                s->rate = find_rate(it, s->m->intno, ymd);
            double susp = 0;
            for (const tTRANSCRIPT *t = tr; t->ModNo || t->TxnNo; t++)
                if (included(t, s->m->modno, runto) && day_no(entry_date(t)) < day && suspended(t, ymd))
                    susp += t->TxnAMT;
            s->ib = s->bal - susp;
            /* A suspension only takes away interest: it never turns an owed balance overpaid. */
            if ((s->bal > 0 && s->ib < 0) || (s->bal < 0 && s->ib > 0) || s->bal == 0)
                s->ib = 0;
            if (!s->ib && susp)
                s->segcd = 7;
            /* Posted netting: its amount, grown since SuspDT as the netted part grows (at the
             * overpayment rate). */
            int k = 0;
            for (const tTRANSCRIPT *t = tr; t->ModNo || t->TxnNo; t++, k++)
                if (t->ModNo == s->m->modno && !t->Excluded && posted_netting(t) && t->SuspDT > 0 && ymd >= t->SuspDT
                    && (t->AdjDT <= 0 || ymd < t->AdjDT)) {
                    s->posted += (t->TxnAMT < 0 ? -t->TxnAMT : t->TxnAMT) * tg[k];
                    if (s->rate)
                        tg[k] *= 1 + s->rate->rover / 100.0 / yd;
                }
            if (s->posted > (s->ib < 0 ? -s->ib : s->ib))
                s->posted = s->ib < 0 ? -s->ib : s->ib;
            s->netted = s->posted;
        }
        if (netting) {
            /* The amounts held since the last change, set anew when the balances change or no
             * longer hold them. */
            int redo = netting_changes(ms, n, tr, runto, day);
            for (int k = 0; k < n * n; k++) {
                ms[k / n].netted += px[k] * pg[k];
                ms[k % n].netted += px[k] * pg[k];
            }
            for (int i = 0; i < n; i++)
                redo |= ms[i].netted > (ms[i].ib < 0 ? -ms[i].ib : ms[i].ib) + 0.005;
            if (redo) {
                for (int i = 0; i < n; i++)
                    ms[i].netted = ms[i].posted;
                memset(nx, 0, (size_t)n * n * sizeof(double));
            }
            for (int u = 0; u < n && redo; u++) {
                mstate *su = &ms[u];
                if (su->ib <= 0 || !su->rate || (su->md && ymd < su->md->netunderdt))
                    continue;
                for (int o = 0; o < n && su->netted < su->ib; o++) {
                    mstate *so = &ms[o];
                    if (o == u || so->ib >= 0 || (so->md && ymd < so->md->netoverdt) || restricted(rm, su->m, so->m))
                        continue;
                    double room = -so->ib - so->netted, x = su->ib - su->netted;
                    if (x > room)
                        x = room;
                    x = (double)(long long)(x * 100.0) / 100.0;     /* whole cents, as posted */
                    if (x <= 0)
                        continue;
                    su->netted += x;
                    so->netted += x;
                    nx[u * n + o] = x;
                }
            }
            /* A pair still netting what it held goes on with its move. */
            for (int k = 0; k < n * n && redo; k++) {
                double held = px[k] * pg[k];
                if (nx[k] - held > 0.005 || held - nx[k] > 0.01) {
                    if (px[k] > 0)
                        write_move(mv9, mv10, ++moveno, &ms[k % n], &ms[k / n], pfrom[k], day, px[k], pben[k]);
                    px[k] = nx[k];
                    pg[k] = 1;
                    pfrom[k] = day;
                    pben[k] = 0;
                }
            }
            for (int i = 0; i < n && redo; i++)
                ms[i].netted = ms[i].posted;
            for (int k = 0; k < n * n; k++) {
                if (redo) {
                    ms[k / n].netted += px[k] * pg[k];
                    ms[k % n].netted += px[k] * pg[k];
                }
                const inttbls *r = ms[k / n].rate;
                const rcmoddetail *md = ms[k / n].md;
                if (px[k] > 0 && r) {
                    pben[k] += px[k] * pg[k] * ((md && md->hoton && ymd >= md->hotdt ? r->rlcu : r->runder) - r->rover) / 100.0 / yd;
                    pg[k] *= 1 + r->rover / 100.0 / yd;
                }
            }
        }
        for (int i = 0; i < n; i++) {
            mstate *s = &ms[i];
            if (s->first < 0 || day <= s->first)
                continue;
            const inttbls *rate = s->rate;
            const rcmoddetail *md = s->md;
            double amt = 0, ib = s->ib;
            int owed = s->bal > 0, cd = 0;
            if (rate && ib > 0) {
                int hot = md && md->hoton && ymd >= md->hotdt;
                double under = ib - s->netted;
                amt = (under * (hot ? rate->rlcu : rate->runder) + (ib - under) * rate->rover) / 100.0 / yd;
                cd = hot ? 2 : 1;
            } else if (rate && ib < 0) {
                double over = -ib, high = 0;
                if (md && md->gatton && ymd >= md->gattdt && over > md->gattamount) {
                    high = over - md->gattamount;
                    over = md->gattamount;
                }
                amt = -(over * rate->rover + high * rate->rgatt) / 100.0 / yd;
                cd = high > 0 ? 4 : 3;
            }
            if (owed)
                s->r901 += amt;
            else
                s->r902 += amt;
            s->pend += amt;
            s->segint += amt;
            if (ib)
                s->segfact *= 1 + amt / ib;
            if (cd)
                s->segcd = cd;
            if (!rate || compounds_today(owed ? rate->compcd : rate->compop, ymd)) {
                s->bal += s->pend;
                s->pend = 0;
            }
        }
        for (int i = 0; i < n; i++) {
            mstate *s = &ms[i];
            if (s->first < 0 || day < s->first)
                continue;
            for (const tTRANSCRIPT *t = tr; t->ModNo || t->TxnNo; t++)
                if (included(t, s->m->modno, runto) && entry_date(t) == ymd) {
                    s->bal += t->TxnAMT;
                    s->prin += t->TxnAMT;
                    s->segapp += t->TxnAMT;
                    /* TxnNo ModNo iDate TranType TranCD SpecCD CompType Amount IntRvDT */
                    tprintf(test, "%d\t%d\t%d\t%d\t%d\t0\t0\t%.2f\t0\n", t->TxnNo, t->ModNo, ymd, t->TranType,
                            t->TranCD, t->TxnAMT);
                }
            if (!stretch_ends(s, tr, day, last, runto))
                continue;
            double close = s->bal + s->pend;
            /* AppBuck IntBal RunSet iDate StartDT RevDT OpenBal AppEvent EqualAdj AppBlk IntFact FactCD
             * NewInt AppAmount CloseBal CAppEvnt CAdjBal CAdjThrs CPNEvnt CEqlAdj CAppBlk CAppBlk2 Bal0 Apply */
            tprintf(res, "1000\t%.2f\t%d\t%d\t%d\t0\t%.2f\t0\t0\t%.2f\t%.9f\t%d\t%.2f\t%.2f\t%.2f\t0\t0\t0\t0\t0\t0\t0\t0\t0\n",
                    round2(s->ib), s->m->modno, ymd, ymd_of(s->segstart), round2(s->segopen), round2(s->bal - s->ib),
                    s->segfact, s->segcd, round2(s->segint), round2(s->segapp), round2(close));
            /* The suspended balance at the stretch's end (RunSet IntDT Code Amount CloseBal RevDT):
             * code 30 while owed, 31 while overpaid. */
            if (s->bal - s->ib)
                tprintf(data, "%d\t%d\t%d\t%.2f\t%.2f\t0\n", s->m->modno, ymd, s->bal > 0 ? 30 : 31,
                        round2(s->bal - s->ib), round2(s->bal - s->ib));
            s->segstart = 0;
        }
    }
    for (int k = 0; k < n * n; k++)
        if (px[k] > 0)
            write_move(mv9, mv10, ++moveno, &ms[k % n], &ms[k / n], pfrom[k], last + 1, px[k], pben[k]);
    free(px);
    free(pg);
    free(nx);
    free(tg);
    free(pben);
    free(pfrom);
}

/* Factor of a rate (percent a year) over the days from..to, compounded daily. */
static double factor(double rate, long from, long to)
{
    double f = 1;
    for (long d = from; d <= to; d++)
        f *= 1 + rate / 100.0 / days_in_year(ymd_of(d));
    return f;
}

/* TRFact rows per rate period (sets: 1 under, 2 LCU, 3 over, 4 GATT, 5/6 tax-motivated), and
 * the same factors per period end for TranFact. */
static void write_factors(const mstate *s, const inttbls *it, int32_t runto, text_t *trf, text_t *tf)
{
    if (s->first < 0)
        return;
    double cum[6] = {1, 1, 1, 1, 1, 1};
    long last = day_no(runto);
    for (long day = s->first + 1; day <= last;) {
        const inttbls *r = find_rate(it, s->m->intno, ymd_of(day));
        long to = last;
        if (r && r->enddate && day_no(r->enddate) < to)
            to = day_no(r->enddate);
        if (!r) {
            /* no rate: up to the day before the next period that has one */
            long d = day;
            while (d < last && !find_rate(it, s->m->intno, ymd_of(d + 1)))
                d++;
            day = d + 1;
            continue;
        }
        double rates[6] = {r->runder, r->rlcu, r->rover, r->rgatt, r->runder * 1.2, r->rlcu * 1.2}, f[6];
        if (trf)
            tprintf(trf, "%d\t%d\t%d\t%ld\t%d\t0\tN", s->m->modno, ymd_of(day), ymd_of(to), to - day + 1, r->est);
        for (int k = 0; k < 6; k++) {
            f[k] = factor(rates[k], day, to);
            cum[k] *= f[k];
            if (trf)
                tprintf(trf, "\t%.6f\t%.12f\t%.12f", rates[k], f[k], cum[k]);
        }
        if (trf)
            tprintf(trf, "\n");
        if (tf)
            /* GregDT FactDebit FactHot FactMot FactMtHt FactCred FactGATT */
            tprintf(tf, "%d\t%.12f\t%.12f\t%.12f\t%.12f\t%.12f\t%.12f\n", ymd_of(to), f[0], f[1], f[4], f[5], f[2], f[3]);
        day = to + 1;
    }
}

static void write_sums(text_t *t, const mstate *ms, int n)
{
    for (int i = 0; i < n; i++) {
        const mstate *r = &ms[i];
        double r901 = round2(r->r901), r902 = round2(r->r902), prin = round2(r->prin);
        tprintf(t, "%d\t%.2f\t%.2f\t%.2f\t%.2f\t%.2f\t%.2f\t%.2f\n", r->m->modno, prin, r901 + r902,
                prin + r901 + r902, round2(r->t901), round2(r->t902), r901, r902);
    }
}

EXPORT int32_t INRunComps(const rcmodsumm *ModSumm, const rcmoddetail *ModDetail, const void *NMRec,
                          const inttbls *IntTbls, const void *DecRate, const void *TranCodes,
                          const curranal *CurrAnal, const void *ClDefaults, const tRESTRMOD *RestrMod,
                          const tTRANSCRIPT *Transcript, const void *SOLExt, const void *SOLTxns,
                          const int32_t *IntsIn, void **ResultText, progress_cb Progress)
{
    int32_t runto = IntsIn[14];
    if (runto < 10000101)
        return -1;
    int netting = IntsIn[11] != 0;

    int nmods = 0, total = 0;
    for (const rcmodsumm *m = ModSumm; m->modno; m++)
        nmods++;
    mstate *ms = (mstate *)calloc(nmods + 1, sizeof(mstate));
    mstate *net = (mstate *)calloc(nmods + 1, sizeof(mstate));

    for (int i = 0; i < nmods; i++) {
        const rcmodsumm *m = &ModSumm[i];
        int chosen = !CurrAnal[0].modno;
        for (const curranal *c = CurrAnal; c->modno; c++)
            chosen |= c->modno == m->modno;
        if (!chosen)
            continue;
        ms[total].m = m;
        for (const rcmoddetail *d = ModDetail; d->modno; d++)
            if (d->modno == m->modno)
                ms[total].md = d;
        net[total] = ms[total];
        total++;
    }

    text_t out[NTABLES] = {{0}};
    if (Progress)
        Progress("Computing interest", 1, 1, 1, netting ? 2 : 1, 1, netting ? 2 : 1, "Module");
    run_pass(ms, total, IntTbls, Transcript, RestrMod, runto, 0, &out[T_TRANRES], &out[T_TRANDATA], &out[T_TRANTEST], NULL, NULL);
    write_sums(&out[T_TRANSUM], ms, total);
    write_sums(&out[T_QSUM], ms, total);
    for (int i = 0; i < total; i++) {
        write_factors(&ms[i], IntTbls, runto, &out[T_TRFACT], &out[T_TRANFACT]);
        if (ms[i].first >= 0)
            tprintf(&out[T_MODINFO], "%d\t%d\t1\n%d\t%d\t3\n", ms[i].m->modno, ymd_of(ms[i].first),
                    ms[i].m->modno, ymd_of(ms[i].first));
    }
    if (netting) {
        if (Progress)
            Progress("Netting interest", 1, 1, 2, 2, 2, 2, "Module");
        run_pass(net, total, IntTbls, Transcript, RestrMod, runto, 1, &out[T_TRANRES9], &out[T_TRANDATA9], &out[T_TRANTEST9],
                 &out[T_MOVES9], &out[T_MOVES10]);
        write_sums(&out[T_TRANSUM9], net, total);
        write_sums(&out[T_TRANSUM10], net, total);
        /* Nothing is consolidated beyond the netting: the consolidated tables are the netted ones. */
        tprintf(&out[T_TRANRES10], "%s", out[T_TRANRES9].p ? out[T_TRANRES9].p : "");
        tprintf(&out[T_TRANDATA10], "%s", out[T_TRANDATA9].p ? out[T_TRANDATA9].p : "");
        tprintf(&out[T_TRANTEST10], "%s", out[T_TRANTEST9].p ? out[T_TRANTEST9].p : "");
        tprintf(&out[T_TRFACT10], "%s", out[T_TRFACT].p ? out[T_TRFACT].p : "");
        for (int i = 0; i < total; i++) {
            double pre = round2(ms[i].prin) + round2(ms[i].r901) + round2(ms[i].r902);
            double post = round2(net[i].prin) + round2(net[i].r901) + round2(net[i].r902);
            tprintf(&out[T_NETBEN], "%d\t%.2f\n", net[i].m->modno, round2(post - pre));
            /* TranSum10Out is TranSum9Out here, so the consolidation test always passes. */
            tprintf(&out[T_SUMTEST], "%d\tpass\n", net[i].m->modno);
        }
    } else
        for (int i = 0; i < total; i++) {
            double diff = round2(ms[i].r901) + round2(ms[i].r902) - ms[i].t901 - ms[i].t902;
            tprintf(&out[T_SUMTEST], "%d\t%s\n", ms[i].m->modno, diff > -1.0 && diff < 1.0 ? "pass" : "Fail");
        }

    text_t t = {0};
    for (int k = 0; k < NTABLES; k++) {
        tprintf(&t, "@|~%s\n%s~@|%s\n", TABLES[k], out[k].p ? out[k].p : "", TABLES[k]);
        free(out[k].p);
    }
    free(ms);
    free(net);
    return to_bstr(&t, ResultText);
}
