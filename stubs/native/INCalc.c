/* Stand-in for INCalc.dll, the interest computation engine: not the real library.
 *
 * INRunComps takes the arrays ComputationCSharpToC.RunComps marshals (each ends with one element
 * left at its defaults) and computes, for each module named in CurrAnal (every module in ModSumm
 * when CurrAnal is empty), interest on the module's transcript from its first transaction up to
 * the run-to date IntsIn[14]:
 *  - a transaction counts from AdjDT when that is set, else from TxnDT; excluded transactions are
 *    left out of the balance, those excluded with code 901/902 are the transcript's own
 *    deficiency/overpayment interest (T901/T902);
 *  - each day the balance (principal plus interest already compounded) earns the rate of the
 *    module's interest table (IntTbls rows of its IntNo, rates in percent a year, actual days in
 *    the year): RUnder while it is owed, RLCU instead from HotDT on when HotOn; ROver while it is
 *    overpaid, RGATT on the part above GattAmount from GattDT on when GattOn;
 *  - interest compounds daily, or at the end of each calendar quarter for compounding code 12
 *    (CompCD while owed, CompOP while overpaid) and of each year for code 13;
 *  - interest earned while owed is R901, while overpaid R902.
 * TranSumOut and QSumOut get ModNo, ResPrinc (sum of included transactions), ResInter
 * (R901 + R902), ResNet, T901, T902, R901, R902; SumTestOut gets ModNo and "Pass" when computed
 * and transcript interest agree within a dollar, else "Fail". The other 21 tables, which hold
 * the engine's detail breakdowns, and the netting tables are written empty. Netting between
 * modules is not computed.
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

typedef struct {
    int32_t modno;
    double prin, r901, r902, t901, t902;
} modres;

static const char *const TABLES[] = {
    "ModInfoOut", "Moves9Out", "Moves10Out", "PositionsOut", "Positions5Out", "Positions9Out",
    "SumTestOut", "TRFactOut", "TRFact10Out", "TranDataOut", "TranData9Out", "TranData10Out",
    "TranResOut", "TranRes2Out", "TranRes9Out", "TranRes10Out", "TranSumOut", "TranSum9Out",
    "TranSum10Out", "QSumOut", "TranFactOut", "TranFact10Out", "TranTestOut", "TranTest9Out",
    "TranTest10Out", "NettingBenefitOut"};

static int32_t eff_date(const tTRANSCRIPT *t)
{
    return t->AdjDT > 0 ? t->AdjDT : t->TxnDT;
}

static int compounds_today(int code, int32_t ymd)
{
    int32_t next = ymd_of(day_no(ymd) + 1);
    if (code == 12)
        return next % 10000 / 100 % 3 == 1 && next % 100 == 1;
    if (code == 13)
        return next % 10000 == 101;
    return 1;
}

static void compute_module(const rcmodsumm *m, const rcmoddetail *md, const inttbls *it,
                           const tTRANSCRIPT *tr, int32_t runto, modres *r)
{
    long first = -1, last = day_no(runto);
    memset(r, 0, sizeof *r);
    r->modno = m->modno;
    for (const tTRANSCRIPT *t = tr; t->ModNo || t->TxnNo; t++) {
        if (t->ModNo != m->modno || eff_date(t) <= 0 || eff_date(t) > runto)
            continue;
        if (t->Excluded) {
            if (t->ExcludeCD == 901)
                r->t901 += t->TxnAMT;
            else if (t->ExcludeCD == 902)
                r->t902 += t->TxnAMT;
        } else if (first < 0 || day_no(eff_date(t)) < first)
            first = day_no(eff_date(t));
    }
    if (first < 0)
        return;

    double bal = 0, pend = 0;
    const inttbls *rate = NULL;
    for (long day = first; day <= last; day++) {
        int32_t ymd = ymd_of(day);
        /* Interest for this day runs on the balance left at the end of the day before. */
        if (day > first) {
            if (!rate || ymd < rate->begdate || (rate->enddate && ymd > rate->enddate)) {
                rate = NULL;
                for (const inttbls *p = it; p->intno || p->begdate; p++)
                    if (p->intno == m->intno && ymd >= p->begdate && (!p->enddate || ymd <= p->enddate))
                        rate = p;
            }
            double yd = days_in_year(ymd), amt = 0;
            int owed = bal > 0;
            if (rate && owed)
                amt = bal * (md && md->hoton && ymd >= md->hotdt ? rate->rlcu : rate->runder) / 100.0 / yd;
            else if (rate && bal < 0) {
                double over = -bal, high = 0;
                if (md && md->gatton && ymd >= md->gattdt && over > md->gattamount) {
                    high = over - md->gattamount;
                    over = md->gattamount;
                }
                amt = -(over * rate->rover + high * rate->rgatt) / 100.0 / yd;
            }
            if (owed)
                r->r901 += amt;
            else
                r->r902 += amt;
            pend += amt;
            if (!rate || compounds_today(owed ? rate->compcd : rate->compop, ymd)) {
                bal += pend;
                pend = 0;
            }
        }
        for (const tTRANSCRIPT *t = tr; t->ModNo || t->TxnNo; t++)
            if (t->ModNo == m->modno && !t->Excluded && eff_date(t) == ymd) {
                bal += t->TxnAMT;
                r->prin += t->TxnAMT;
            }
    }
}

EXPORT int32_t INRunComps(const rcmodsumm *ModSumm, const rcmoddetail *ModDetail, const void *NMRec,
                          const inttbls *IntTbls, const void *DecRate, const void *TranCodes,
                          const curranal *CurrAnal, const void *ClDefaults, const void *RestrMod,
                          const tTRANSCRIPT *Transcript, const void *SOLExt, const void *SOLTxns,
                          const int32_t *IntsIn, void **ResultText, progress_cb Progress)
{
    int32_t runto = IntsIn[14];
    if (runto < 10000101)
        return -1;

    int nmods = 0, total = 0;
    for (const rcmodsumm *m = ModSumm; m->modno; m++)
        nmods++;
    modres *res = (modres *)calloc(nmods + 1, sizeof(modres));

    for (int i = 0; i < nmods; i++) {
        const rcmodsumm *m = &ModSumm[i];
        int chosen = !CurrAnal[0].modno;
        for (const curranal *c = CurrAnal; c->modno; c++)
            chosen |= c->modno == m->modno;
        if (!chosen)
            continue;
        const rcmoddetail *md = NULL;
        for (const rcmoddetail *d = ModDetail; d->modno; d++)
            if (d->modno == m->modno)
                md = d;
        if (Progress)
            Progress("Computing interest", 1, 1, i + 1, nmods, i + 1, nmods, "Module");
        compute_module(m, md, IntTbls, Transcript, runto, &res[total++]);
    }

    text_t t = {0};
    for (size_t k = 0; k < sizeof TABLES / sizeof TABLES[0]; k++) {
        const char *name = TABLES[k];
        tprintf(&t, "@|~%s\n", name);
        for (int i = 0; i < total; i++) {
            const modres *r = &res[i];
            double r901 = round2(r->r901), r902 = round2(r->r902), prin = round2(r->prin);
            if (!strcmp(name, "TranSumOut") || !strcmp(name, "QSumOut"))
                tprintf(&t, "%d\t%.2f\t%.2f\t%.2f\t%.2f\t%.2f\t%.2f\t%.2f\n", r->modno, prin, r901 + r902,
                        prin + r901 + r902, round2(r->t901), round2(r->t902), r901, r902);
            else if (!strcmp(name, "SumTestOut")) {
                double diff = r901 + r902 - r->t901 - r->t902;
                tprintf(&t, "%d\t%s\n", r->modno, diff > -1.0 && diff < 1.0 ? "Pass" : "Fail");
            }
        }
        tprintf(&t, "~@|%s\n", name);
    }
    free(res);
    return to_bstr(&t, ResultText);
}
