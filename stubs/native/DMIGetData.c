/* Stand-in for DMIGetData.dll (DMIGetData_func2), the master-file import: not the real library.
 *
 * The new data comes, for call code 1, from the IDRS text IRSGetData gathers from the IRS service
 * and hands over in ret_string_idrs (read by parse_idrs below; the CFOL text is not read); for any
 * other call code, from the NEW arrays, which 013 fills from the PDMI file or from transcript
 * processing (009). The new modules are then merged into the current case (CURR arrays):
 * a new module with the TIN, tax type and period of a current one adds to it those transactions
 * it does not already hold (same code, date and amount), numbered after its last; any other new
 * module is added under the next free module number. Every current row is passed on, and the
 * new rows of the ten other master-file tables follow with their module and transaction numbers
 * moved the same way.
 * The result text holds one section per table, "@|~name.csv\r\n" records "~@|name.csv\r\n",
 * fields tab-separated in the order of the marshalled structs (TINs written as the TIN value rows
 * or the IDRS text write them, else as 9 digits; T/F flags as "T"/"F"), and comes back as a BSTR
 * through OutFiles. Returns 0, -11001 when call code 1 finds no module in the text, or -20001
 * when the text does not hold its own lengths. */
#include "common.h"

typedef struct {
    int32_t rec_mod, id_no, taxtype, taxyear, taxmonth, mod_status, gatt_non, gatt_date;
    double gatt_amt;
    int32_t hot_int, hot_date;
    double hot_amt;
    int32_t return_due, retfiled, dnetover, dnetunder, dnetsusp, viewsel, viewstatcd, mstrclno, modstat2,
        dnetover2, dnetunder2, dnetsusp2, juris, copyno, otherdate, datasrce;
    char moddesc[25];
    int32_t idnum_code, tmp_1;
} pmodule;

typedef struct {
    int32_t rec_tran, rec_mod, rec_source, code, date;
    double amount;
    int32_t use_incl, use_adjdat, use_blkdat, x_cancel, id_num, tran_type, x_recmod, x_rectran;
    char rec_com[300];
    int32_t excl_code, carryback, cb_year, susp_code, date_1, xr_taxid, xr_year, xr_mo, xr_typeno, statexpdate;
    char stat_over[5], stat_under[5], dmiadded[5];
    int32_t datasrce;
    char xr_moddesc[25], xr_taxid_char[15];
    int32_t nongatt_redux, tmp_1;
    double tmp_2;
    char tmp_3[30];
} ptr000000;

typedef struct { int32_t rec_mod, valcd; char value[300]; } pmodval;
typedef struct { int32_t rec_mod, rectran, valcd; char value[300], origval[300]; } ptranval;
typedef struct {
    int32_t rec_mod, statcd, statcyc, statdt;
    double statamt;
    int32_t cycdel, nxnotno, balcycd;
    char dpscd[5], tmiacd[5];
    int32_t counter;
} pstatus;
typedef struct {
    int32_t rec_mod;
    char nottype[8];
    int32_t notaocd, notcyc;
    char notsccd[5];
    double notamt;
    int32_t notspcd;
    char stdascd[8];
    int32_t dckrcd;
    char unallcd[12], nonficd[5];
    int32_t counter;
} pnotice;
typedef struct {
    int32_t rec_mod, mfstcd, mfstcyc, mfstdt;
    double mfstamt;
    char mfstind[6];
    int32_t mfselcd;
    char mfstacd[6];
    int32_t mfextdt, counter;
    char mfother[35];
} pmfstat;
typedef struct { int32_t rec_mod, rectran; char abstnum[8]; double abstamt; int32_t counter; } pabstract;
typedef struct { int32_t rec_mod, rectran, liabcnt, liabdt; double liabamt; } pliability;
typedef struct { int32_t rec_mod, rectran, irsnum, numloc; double irsamt; int32_t counter; } pret11abstr;
typedef struct { int32_t rec_mod, rectran; char statecd[6]; double cramt; char prseccd[5]; int32_t counter; } pstatered;
typedef struct { int32_t recno; char tin[25]; int32_t valcd; char value[300]; int32_t year; } ptinval;

/* One input set, in the order the arrays are passed (the last eight are read by nobody here). */
typedef struct {
    const pmodule *mod;
    const ptr000000 *tr;
    const pmodval *modval;
    const ptranval *tranval;
    const pstatus *status;
    const pnotice *notice;
    const pmfstat *mfstat;
    const pabstract *abstract;
    const pliability *liability;
    const pret11abstr *ret11;
    const pstatered *statered;
    const ptinval *tinval;
} dataset;

/* Module number map of the new set: new rec_mod -> merged rec_mod; transactions likewise. */
typedef struct { int32_t from, to; } modmap;
typedef struct { int32_t mod, tran, tomod, totran; } tranmap;

static modmap *g_mm;
static int g_nmm;
static tranmap *g_tm;
static int g_ntm;

static int32_t map_mod(int32_t m)
{
    for (int i = 0; i < g_nmm; i++)
        if (g_mm[i].from == m)
            return g_mm[i].to;
    return m;
}

/* Transaction numbers of dropped duplicates map to 0, and rows hanging on them are skipped. */
static int32_t map_tran(int32_t m, int32_t t)
{
    for (int i = 0; i < g_ntm; i++)
        if (g_tm[i].mod == m && g_tm[i].tran == t)
            return g_tm[i].totran;
    return t;
}

static const char *tf(int32_t v)
{
    return v ? "T" : "F";
}

static const char *tin9(int32_t id)
{
    static char b[2][16];
    static int k;
    k ^= 1;
    if (id)
        snprintf(b[k], sizeof b[k], "%09d", id);
    else
        b[k][0] = 0;
    return b[k];
}

/* Digits of a TIN, the first nine, as a number. */
static int32_t tin_no(const char *s)
{
    int32_t v = 0;
    for (int n = 0; *s && n < 9; s++)
        if (*s >= '0' && *s <= '9') {
            v = v * 10 + (*s - '0');
            n++;
        }
    return v;
}

/* TINs as the suite writes them (the TIN value rows of both sets, the TINs of the master-file
 * text), found by their number. */
static char **g_tins;
static int g_ntins;

static void know_tin(const char *tin)
{
    if (!tin[0] || !tin_no(tin))
        return;
    g_tins = (char **)realloc(g_tins, (g_ntins + 1) * sizeof *g_tins);
    g_tins[g_ntins++] = strdup(tin);
}

static const char *tin_text(int32_t id)
{
    for (int i = 0; id && i < g_ntins; i++)
        if (tin_no(g_tins[i]) == id)
            return g_tins[i];
    return tin9(id);
}

static void put_module(text_t *t, const pmodule *m, int32_t modno)
{
    tprintf(t, "%d\t%s\t%d\t%d\t%d\t%d\t%s\t%d\t%.2f\t%s\t%d\t%.2f\t", modno, tin_text(m->id_no), m->taxtype,
            m->taxyear, m->taxmonth, m->mod_status, tf(m->gatt_non), m->gatt_date, m->gatt_amt, tf(m->hot_int),
            m->hot_date, m->hot_amt);
    tprintf(t, "%d\t%d\t%d\t%d\t%d\t%s\t%d\t%d\t%d\t%d\t%d\t%d\t%d\t%d\t%d\t%d\t%s\r\n", m->return_due,
            m->retfiled, m->dnetover, m->dnetunder, m->dnetsusp, tf(m->viewsel), m->viewstatcd, m->mstrclno,
            m->modstat2, m->dnetover2, m->dnetunder2, m->dnetsusp2, m->juris, m->copyno, m->otherdate, m->datasrce,
            field(m->moddesc, sizeof m->moddesc));
}

static void put_tran(text_t *t, const ptr000000 *r, int32_t modno, int32_t tranno)
{
    tprintf(t, "%d\t%d\t%s\t%d\t%d\t%.2f\t%s\t%d\t%d\t%d\t%d\t%d\t%d\t%d\t%s\t", tranno, modno, tf(r->rec_source),
            r->code, r->date, r->amount, tf(r->use_incl), r->use_adjdat, r->use_blkdat, r->x_cancel, r->id_num,
            r->tran_type, r->x_recmod, r->x_rectran, field(r->rec_com, sizeof r->rec_com));
    tprintf(t, "%d\t%d\t%d\t%d\t%d\t%s\t%d\t%d\t%d\t%d\t%s\t%s\t%s\t%d\t%s\r\n", r->excl_code, r->carryback,
            r->cb_year, r->susp_code, r->date_1, tin_text(r->xr_taxid), r->xr_year, r->xr_mo, r->xr_typeno,
            r->statexpdate, field(r->stat_over, 5), field(r->stat_under, 5), field(r->dmiadded, 5), r->datasrce,
            field(r->xr_moddesc, sizeof r->xr_moddesc));
}

/* A text value of the new set; transcript processing (009) writes its blanks as '^' so that a value
 * stays one word of its tables' text. */
static const char *value(const char *s, size_t size, int mapped)
{
    char *v = (char *)field(s, size);
    for (char *c = v; mapped && *c; c++)
        if (*c == '^')
            *c = ' ';
    return v;
}

/* Rows of the ten other tables; 'mapped' moves module and transaction numbers of the new set. */
static void put_others(text_t *t, const char *name, const dataset *s, int mapped)
{
#define MOD(x) (mapped ? map_mod(x) : (x))
#define TRAN(m, x) (mapped ? map_tran(m, x) : (x))
    if (!strcmp(name, "modval.csv"))
        for (const pmodval *r = s->modval; r->rec_mod; r++)
            tprintf(t, "%d\t%d\t%s\r\n", MOD(r->rec_mod), r->valcd, value(r->value, 300, mapped));
    if (!strcmp(name, "tranval.csv"))
        for (const ptranval *r = s->tranval; r->rec_mod; r++)
            if (TRAN(r->rec_mod, r->rectran))
                tprintf(t, "%d\t%d\t%d\t%s\t%s\r\n", MOD(r->rec_mod), TRAN(r->rec_mod, r->rectran), r->valcd,
                        value(r->value, 300, mapped), value(r->origval, 300, mapped));
    if (!strcmp(name, "status.csv"))
        for (const pstatus *r = s->status; r->rec_mod; r++)
            tprintf(t, "%d\t%d\t%d\t%d\t%.2f\t%d\t%d\t%d\t%s\t%s\t%d\r\n", MOD(r->rec_mod), r->statcd, r->statcyc,
                    r->statdt, r->statamt, r->cycdel, r->nxnotno, r->balcycd, field(r->dpscd, 5),
                    field(r->tmiacd, 5), r->counter);
    if (!strcmp(name, "notice.csv"))
        for (const pnotice *r = s->notice; r->rec_mod; r++) {
            tprintf(t, "%d\t%s\t%d\t%d\t%s\t%.2f\t%d\t", MOD(r->rec_mod), field(r->nottype, 8), r->notaocd,
                    r->notcyc, field(r->notsccd, 5), r->notamt, r->notspcd);
            tprintf(t, "%s\t%d\t%s\t%s\t%d\r\n", field(r->stdascd, 8), r->dckrcd, field(r->unallcd, 12),
                    field(r->nonficd, 5), r->counter);
        }
    if (!strcmp(name, "mfstat.csv"))
        for (const pmfstat *r = s->mfstat; r->rec_mod; r++)
            tprintf(t, "%d\t%d\t%d\t%d\t%.2f\t%s\t%d\t%s\t%d\t%d\t%s\r\n", MOD(r->rec_mod), r->mfstcd, r->mfstcyc,
                    r->mfstdt, r->mfstamt, field(r->mfstind, 6), r->mfselcd, field(r->mfstacd, 6), r->mfextdt,
                    r->counter, value(r->mfother, 35, mapped));
    if (!strcmp(name, "abstract.csv"))
        for (const pabstract *r = s->abstract; r->rec_mod; r++)
            if (TRAN(r->rec_mod, r->rectran))
                tprintf(t, "%d\t%d\t%s\t%.2f\t%d\r\n", MOD(r->rec_mod), TRAN(r->rec_mod, r->rectran),
                        field(r->abstnum, 8), r->abstamt, r->counter);
    if (!strcmp(name, "liability.csv"))
        for (const pliability *r = s->liability; r->rec_mod; r++)
            if (TRAN(r->rec_mod, r->rectran))
                tprintf(t, "%d\t%d\t%d\t%d\t%.2f\r\n", MOD(r->rec_mod), TRAN(r->rec_mod, r->rectran), r->liabcnt,
                        r->liabdt, r->liabamt);
    if (!strcmp(name, "ret11abstr.csv"))
        for (const pret11abstr *r = s->ret11; r->rec_mod; r++)
            if (TRAN(r->rec_mod, r->rectran))
                tprintf(t, "%d\t%d\t%d\t%d\t%.2f\t%d\r\n", MOD(r->rec_mod), TRAN(r->rec_mod, r->rectran),
                        r->irsnum, r->numloc, r->irsamt, r->counter);
    if (!strcmp(name, "statered.csv"))
        for (const pstatered *r = s->statered; r->rec_mod; r++)
            if (TRAN(r->rec_mod, r->rectran))
                tprintf(t, "%d\t%d\t%s\t%.2f\t%s\t%d\r\n", MOD(r->rec_mod), TRAN(r->rec_mod, r->rectran),
                        field(r->statecd, 6), r->cramt, field(r->prseccd, 5), r->counter);
    if (!strcmp(name, "tinval.csv"))
        for (const ptinval *r = s->tinval; r->recno || r->tin[0]; r++)
            tprintf(t, "%d\t%s\t%d\t%s\t%d\r\n", r->recno, field(r->tin, 25), r->valcd, value(r->value, 300, mapped),
                    r->year);
#undef MOD
#undef TRAN
}

/* A field of n characters at p, blanks at both ends dropped. */
static const char *fixed(const char *p, int n, char *out)
{
    while (n > 0 && *p == ' ')
        p++, n--;
    while (n > 0 && p[n - 1] == ' ')
        n--;
    memcpy(out, p, (size_t)n);
    out[n] = 0;
    return out;
}

static int32_t num(const char *p, int n)
{
    char b[32];
    return atoi(fixed(p, n < 31 ? n : 31, b));
}

/* Reads the IDRS text IRSGetData gathers: reply blocks one after another. A block is an
 * 80-character header (its own length at offset 8 and the block's length, header included, at
 * 16, four digits each; the response code at 44, two digits) and its records. A record starts
 * with its length (four digits, counting itself) and its type (four characters):
 *     0200  entity: TIN (12, as written, e.g. 66-1231231), name (the rest)
 *     5000  module: TIN (12), MFT (2), tax period yyyymm (6), return due date yyyymmdd (8)
 *     5200  transaction of the module before it: code (3), date yyyymmdd (8), amount (15),
 *           cycle (6), DLN (14); cycle and DLN may be blank or left off
 * Records of other types, and blocks whose response code is not 00, are passed over.
 * Returns 0, or -20001 when a length does not fit the text. */
static int parse_idrs(const char *p, pmodule **mods, int *nm, ptr000000 **trs, int *nt, ptinval **tins, int *nti,
                      ptranval **tvs, int *ntv)
{
    size_t len = strlen(p), at = 0;
    char b[320];
    while (at + 80 <= len) {
        const char *blk = p + at;
        int hdr = num(blk + 8, 4), size = num(blk + 16, 4);
        if (hdr < 46 || size < hdr || at + (size_t)size > len)
            return -20001;
        for (int r = hdr; num(blk + 44, 2) == 0 && blk[44] == '0' && r < size;) {
            const char *rec = blk + r;
            int rl = num(rec, 4);
            if (rl < 8 || r + rl > size)
                return -20001;
            char type[5], f[320];
            fixed(rec + 4, 4, type);
            memset(f, ' ', sizeof f);
            memcpy(f, rec + 8, (size_t)(rl - 8 < 300 ? rl - 8 : 300));
            f[300] = 0;
            if (!strcmp(type, "0200")) {
                *tins = (ptinval *)realloc(*tins, (*nti + 2) * sizeof **tins);
                ptinval *v = &(*tins)[(*nti)++];
                memset(v, 0, 2 * sizeof *v);
                v->recno = *nti;
                fixed(f, 12, v->tin);
                v->valcd = 6000;
                snprintf(v->value, sizeof v->value, "%.299s", fixed(f + 12, rl - 8 - 12 > 0 ? rl - 8 - 12 : 0, b));
            } else if (!strcmp(type, "5000")) {
                *mods = (pmodule *)realloc(*mods, (*nm + 2) * sizeof **mods);
                pmodule *m = &(*mods)[(*nm)++];
                memset(m, 0, 2 * sizeof *m);
                m->rec_mod = *nm;
                m->id_no = tin_no(fixed(f, 12, b));
                m->taxtype = num(f + 12, 2);
                m->taxyear = num(f + 14, 4);
                m->taxmonth = num(f + 18, 2);
                m->return_due = num(f + 20, 8);
                m->mod_status = 1;
                m->viewsel = 1;
                m->juris = 1;
                m->copyno = 1001;
                m->datasrce = 1;
                know_tin(b); /* the module's TIN as the text writes it */
            } else if (!strcmp(type, "5200") && *nm) {
                *trs = (ptr000000 *)realloc(*trs, (*nt + 2) * sizeof **trs);
                ptr000000 *t = &(*trs)[(*nt)++];
                memset(t, 0, 2 * sizeof *t);
                t->rec_mod = *nm;
                t->rec_tran = 1;
                for (int i = 0; i < *nt - 1; i++)
                    t->rec_tran += (*trs)[i].rec_mod == *nm;
                t->code = num(f, 3);
                t->date = num(f + 3, 8);
                t->amount = atof(fixed(f + 11, 15, b));
                t->datasrce = 1;
                static const int vc[2] = {4000, 4001}, off[2] = {26, 32}, w[2] = {6, 14};
                for (int k = 0; k < 2; k++)
                    if (fixed(f + off[k], w[k], b)[0]) {
                        *tvs = (ptranval *)realloc(*tvs, (*ntv + 2) * sizeof **tvs);
                        ptranval *v = &(*tvs)[(*ntv)++];
                        memset(v, 0, 2 * sizeof *v);
                        v->rec_mod = t->rec_mod;
                        v->rectran = t->rec_tran;
                        v->valcd = vc[k];
                        snprintf(v->value, sizeof v->value, "%.299s", b);
                    }
            }
            r += rl;
        }
        at += (size_t)size;
    }
    return 0;
}

static const char *const TABLES[] = {"module.csv", "tr000000.csv", "modval.csv", "tranval.csv",
                                     "status.csv", "notice.csv", "mfstat.csv", "abstract.csv",
                                     "liability.csv", "ret11abstr.csv", "statered.csv", "tinval.csv"};

EXPORT int32_t DMIGetData_func2(int32_t tin_cnt, int32_t callcode, const char *ret_string_idrs,
                                const char *ret_string_cfol,
                                /* CURR set */
                                const pmodule *cm, const ptr000000 *ctr, const pmodval *cmv, const ptranval *ctv,
                                const pstatus *cst, const pnotice *cno, const pmfstat *cmf, const pabstract *cab,
                                const pliability *cli, const pret11abstr *cr11, const pstatered *csr,
                                const ptinval *ctin, const void *c1, const void *c2, const void *c3, const void *c4,
                                const void *c5, const void *c6, const void *c7, const void *c8,
                                /* NEW set */
                                const pmodule *nm, const ptr000000 *ntr, const pmodval *nmv, const ptranval *ntv,
                                const pstatus *nst, const pnotice *nno, const pmfstat *nmf, const pabstract *nab,
                                const pliability *nli, const pret11abstr *nr11, const pstatered *nsr,
                                const ptinval *ntin, const void *n1, const void *n2, const void *n3, const void *n4,
                                const void *n5, const void *n6, const void *n7, const void *n8,
                                const void *ValCodes, void **OutFiles)
{
    dataset cur = {cm, ctr, cmv, ctv, cst, cno, cmf, cab, cli, cr11, csr, ctin};
    dataset nw = {nm, ntr, nmv, ntv, nst, nno, nmf, nab, nli, nr11, nsr, ntin};
    static const pmodval nomv[1];
    static const ptranval notv[1];
    static const pstatus nost[1];
    static const pnotice nono[1];
    static const pmfstat nomf[1];
    static const pabstract noab[1];
    static const pliability noli[1];
    static const pret11abstr nor11[1];
    static const pstatered nosr[1];
    static const ptinval notin[1];
    pmodule *tm = NULL;
    ptr000000 *tt = NULL;
    ptinval *ti = NULL;
    ptranval *tv = NULL;
    int ntm = 0, ntt = 0, ntxi = 0, ntxv = 0;
    g_ntins = 0;
    g_tins = NULL;
    for (const ptinval *r = cur.tinval; r->recno || r->tin[0]; r++)
        know_tin(field(r->tin, sizeof r->tin));

    if (callcode == 1) {
        int rc = ret_string_idrs ? parse_idrs(ret_string_idrs, &tm, &ntm, &tt, &ntt, &ti, &ntxi, &tv, &ntxv) : 0;
        if (rc || !ntm) {
            for (int i = 0; i < g_ntins; i++)
                free(g_tins[i]);
            free(g_tins);
            free(tm), free(tt), free(ti), free(tv);
            return rc ? rc : -11001;
        }
        if (!tt)
            tt = (ptr000000 *)calloc(1, sizeof *tt);
        dataset txt = {tm, tt, nomv, tv ? tv : notv, nost, nono, nomf, noab, noli, nor11, nosr, ti ? ti : notin};
        nw = txt;
    }
    for (const ptinval *r = nw.tinval; r->recno || r->tin[0]; r++)
        know_tin(field(r->tin, sizeof r->tin));

    int32_t maxmod = 0;
    for (const pmodule *m = cur.mod; m->rec_mod; m++)
        if (m->rec_mod > maxmod)
            maxmod = m->rec_mod;
    g_nmm = g_ntm = 0;
    g_mm = NULL;
    g_tm = NULL;

    text_t t = {0};
    for (size_t k = 0; k < sizeof TABLES / sizeof TABLES[0]; k++) {
        const char *name = TABLES[k];
        tprintf(&t, "@|~%s\r\n", name);
        if (k == 0) {
            for (const pmodule *m = cur.mod; m->rec_mod; m++)
                put_module(&t, m, m->rec_mod);
            for (const pmodule *m = nw.mod; m->rec_mod; m++) {
                const pmodule *same = NULL;
                for (const pmodule *c = cur.mod; c->rec_mod && !same; c++)
                    if (c->id_no == m->id_no && c->taxtype == m->taxtype && c->taxyear == m->taxyear &&
                        c->taxmonth == m->taxmonth)
                        same = c;
                g_mm = (modmap *)realloc(g_mm, (g_nmm + 1) * sizeof *g_mm);
                g_mm[g_nmm].from = m->rec_mod;
                g_mm[g_nmm++].to = same ? same->rec_mod : ++maxmod;
                if (!same)
                    put_module(&t, m, maxmod);
            }
        } else if (k == 1) {
            for (const ptr000000 *r = cur.tr; r->rec_tran || r->rec_mod; r++)
                put_tran(&t, r, r->rec_mod, r->rec_tran);
            for (const ptr000000 *r = nw.tr; r->rec_tran || r->rec_mod; r++) {
                int32_t to = map_mod(r->rec_mod), last = 0, dup = 0;
                for (const ptr000000 *c = cur.tr; c->rec_tran || c->rec_mod; c++)
                    if (c->rec_mod == to) {
                        if (c->rec_tran > last)
                            last = c->rec_tran;
                        dup |= c->code == r->code && c->date == r->date && c->amount == r->amount;
                    }
                for (int i = 0; i < g_ntm; i++)
                    if (g_tm[i].tomod == to && g_tm[i].totran > last)
                        last = g_tm[i].totran;
                int existing = last > 0;
                for (const pmodule *c = cur.mod; c->rec_mod; c++)
                    existing |= c->rec_mod == to;
                g_tm = (tranmap *)realloc(g_tm, (g_ntm + 1) * sizeof *g_tm);
                tranmap *mp = &g_tm[g_ntm++];
                mp->mod = r->rec_mod;
                mp->tran = r->rec_tran;
                mp->tomod = to;
                mp->totran = dup ? 0 : existing ? last + 1 : r->rec_tran;
                if (!dup)
                    put_tran(&t, r, to, mp->totran);
            }
        } else {
            put_others(&t, name, &cur, 0);
            put_others(&t, name, &nw, 1);
        }
        tprintf(&t, "~@|%s\r\n", name);
    }
    free(g_mm);
    free(g_tm);
    for (int i = 0; i < g_ntins; i++)
        free(g_tins[i]);
    free(g_tins);
    free(tm);
    free(tt);
    free(ti);
    free(tv);
    to_bstr(&t, OutFiles);
    return 0;
}
