/* Stand-in for the Windows system libraries user32.dll and kernel32.dll (not the real libraries): only the
 * entry points the main program's start calls, which Mono on Linux cannot find. Built as libuser32.so and
 * libkernel32.so, the names Mono probes beside the assembly for DllImport("user32.dll") and
 * DllImport("kernel32.dll"); entry points not listed here stay missing, as before.
 *  - SetProcessDPIAware (Mainform2): X11 applications are not DPI-virtualised, so there is nothing to change;
 *    reports success (TRUE).
 *  - FindFirstFile(W) (SplashCallBack, listing \\.\pipe\* for the splash program's pipe): Windows named pipes
 *    do not exist on this system, so the listing finds nothing and returns INVALID_HANDLE_VALUE, as Windows
 *    does for an empty result; the start then goes on without the splash. */
#include <stdint.h>

#define EXPORT __attribute__((visibility("default")))

EXPORT int32_t SetProcessDPIAware(void)
{
    return 1;
}

EXPORT intptr_t FindFirstFileW(const uint16_t *fileName, void *findData)
{
    (void)fileName;
    (void)findData;
    return -1;
}

EXPORT intptr_t FindFirstFile(const uint16_t *fileName, void *findData)
{
    return FindFirstFileW(fileName, findData);
}
