/* Helpers shared by the stand-ins for INCalc.dll, INPenalty.dll and DMIGetData.dll (not the real
 * libraries): yyyymmdd date arithmetic, a growing text buffer, and the BSTR the C# side reads with
 * Marshal.PtrToStringBSTR / frees with Marshal.FreeBSTR. */
#ifndef NATIVE_COMMON_H
#define NATIVE_COMMON_H

#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#ifdef _WIN32
#include <oleauto.h>
#define EXPORT __declspec(dllexport)
#define CB_CALL __stdcall
#else
#define EXPORT __attribute__((visibility("default")))
#define CB_CALL
#endif

/* Progress callback as ComputationCSharpToC.ProgressCallbackDelegate declares it. */
typedef void (CB_CALL *progress_cb)(const char *JText, int32_t CurJur, int32_t TotJur, int32_t CurrentLoop,
                                    int32_t TotalLoop, int32_t CurrentBar, int32_t TotalBar, const char *BarMsg);

/* Days since 1970-01-01 for a yyyymmdd integer (proleptic Gregorian). */
static inline long day_no(int32_t ymd)
{
    long y = ymd / 10000, m = (ymd / 100) % 100, d = ymd % 100;
    y -= m <= 2;
    long era = (y >= 0 ? y : y - 399) / 400;
    long yoe = y - era * 400;
    long doy = (153 * (m + (m > 2 ? -3 : 9)) + 2) / 5 + d - 1;
    long doe = yoe * 365 + yoe / 4 - yoe / 100 + doy;
    return era * 146097 + doe - 719468;
}

/* yyyymmdd integer for a day number from day_no. */
static inline int32_t ymd_of(long z)
{
    z += 719468;
    long era = (z >= 0 ? z : z - 146096) / 146097;
    long doe = z - era * 146097;
    long yoe = (doe - doe / 1460 + doe / 36524 - doe / 146096) / 365;
    long y = yoe + era * 400;
    long doy = doe - (365 * yoe + yoe / 4 - yoe / 100);
    long mp = (5 * doy + 2) / 153;
    long d = doy - (153 * mp + 2) / 5 + 1;
    long m = mp + (mp < 10 ? 3 : -9);
    return (int32_t)((y + (m <= 2)) * 10000 + m * 100 + d);
}

static inline int days_in_year(int32_t ymd)
{
    int y = ymd / 10000;
    return ((y % 4 == 0 && y % 100 != 0) || y % 400 == 0) ? 366 : 365;
}

/* The same day n months later, moved back to the month's last day where needed. */
static inline int32_t add_months(int32_t ymd, int n)
{
    int y = ymd / 10000, m = (ymd / 100) % 100 - 1 + n, d = ymd % 100;
    y += m / 12;
    m = m % 12 + 1;
    static const int mdays[] = {31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31};
    int last = mdays[m - 1] + (m == 2 && days_in_year(y * 10000 + 101) == 366);
    return y * 10000 + m * 100 + (d > last ? last : d);
}

static inline double round2(double v)
{
    return (v < 0 ? -1 : 1) * (double)(long long)((v < 0 ? -v : v) * 100.0 + 0.5) / 100.0;
}

/* Growing text buffer. */
typedef struct {
    char *p;
    size_t len, cap;
} text_t;

static inline void tprintf(text_t *t, const char *fmt, ...)
{
    va_list ap;
    for (;;) {
        size_t room = t->cap - t->len;
        va_start(ap, fmt);
        int n = vsnprintf(t->p ? t->p + t->len : NULL, room, fmt, ap);
        va_end(ap);
        if (n < 0)
            return;
        if ((size_t)n < room) {
            t->len += (size_t)n;
            return;
        }
        t->cap = (t->cap + (size_t)n + 1) * 2;
        t->p = (char *)realloc(t->p, t->cap);
    }
}

/* Copies a fixed-size text field, turning tabs and line breaks into spaces so the field cannot
 * split a record of the result text. */
static inline const char *field(const char *s, size_t size)
{
    static char buf[4][512];
    static int k;
    char *b = buf[k = (k + 1) % 4];
    size_t i;
    for (i = 0; i < size && i < sizeof buf[0] - 1 && s[i]; i++)
        b[i] = (s[i] == '\t' || s[i] == '\r' || s[i] == '\n') ? ' ' : s[i];
    b[i] = 0;
    return b;
}

/* Hands the text back as a BSTR of its bytes (one UTF-16 unit per byte) and frees the buffer.
 * Returns the length in characters. */
static inline int32_t to_bstr(text_t *t, void **out)
{
    size_t n = t->len;
#ifdef _WIN32
    BSTR b = SysAllocStringLen(NULL, (UINT)n);
    uint16_t *u = (uint16_t *)b;
#else
    /* Mono on Linux keeps a BSTR as a 4-byte byte count, the UTF-16 units and a 2-byte null, all
     * in one malloc block whose start is 4 bytes before the pointer it hands out. */
    uint32_t *blk = (uint32_t *)malloc(4 + n * 2 + 2);
    blk[0] = (uint32_t)(n * 2);
    uint16_t *u = (uint16_t *)(blk + 1);
#endif
    for (size_t i = 0; i < n; i++)
        u[i] = (unsigned char)t->p[i];
    u[n] = 0;
    *out = u;
    free(t->p);
    t->p = NULL;
    t->len = t->cap = 0;
    return (int32_t)n;
}

#endif
