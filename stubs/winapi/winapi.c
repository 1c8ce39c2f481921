/* Stand-in for the Windows system libraries user32.dll and kernel32.dll (not the real libraries): only the
 * entry points the programs call when their screens are used, which Mono on Linux cannot find. Built as
 * libuser32.so and libkernel32.so (and libUser32.so for DllImport("User32.dll")), the names Mono probes
 * beside the assembly for DllImport("user32.dll") and DllImport("kernel32.dll"); entry points not listed here
 * stay missing, as before.
 *  - SetProcessDPIAware (Mainform2): X11 applications are not DPI-virtualised, so there is nothing to change;
 *    reports success (TRUE).
 *  - FindFirstFile(W) (SplashCallBack, listing \\.\pipe\* for the splash program's pipe): Windows named pipes
 *    do not exist on this system, so the listing finds nothing and returns INVALID_HANDLE_VALUE, as Windows
 *    does for an empty result; the start then goes on without the splash.
 *  - SendMessage (005's date and period boxes, 013 ControlFloater): the windows are Mono's System.Windows.Forms
 *    windows, whose state lives in the managed controls. This library runs inside the Mono process and reaches
 *    them through Mono's embedding API (the mono_* functions the running mono exports): the edit-control
 *    queries EM_GETSEL, EM_LINEFROMCHAR and EM_LINEINDEX are answered from the TextBoxBase the handle belongs to
 *    (Control.FromHandle: its selection, caret line and lines), as the Windows edit control answers them;
 *    every other message goes to Mono's own window-message layer, XplatUI.SendMessage, which delivers it to the
 *    window's WndProc as Windows does.
 *  - ReleaseCapture (ControlFloater): Mono's XplatUI.GrabInfo/UngrabWindow release the window holding the
 *    mouse capture. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stddef.h>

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

/* Mono's embedding API, looked up in the running process. */
typedef void *(*image_loaded_fn)(const char *name);
typedef void *(*class_from_name_fn)(void *image, const char *name_space, const char *name);
typedef void *(*method_from_name_fn)(void *klass, const char *name, int param_count);
typedef void *(*runtime_invoke_fn)(void *method, void *obj, void **params, void **exc);
typedef void *(*object_unbox_fn)(void *obj);
typedef void *(*object_isinst_fn)(void *obj, void *klass);
typedef void *(*virtual_method_fn)(void *obj, void *method);

static struct {
    int ready;
    runtime_invoke_fn invoke;
    object_unbox_fn unbox;
    object_isinst_fn isinst;
    virtual_method_fn virtual_method;
    void *text_box_base, *from_handle, *send_message, *grab_info, *ungrab_window;
    void *selection_start, *selection_length, *first_char_of_line, *first_char_of_current_line;
} mono;

static int mono_ready(void)
{
    if (mono.ready)
        return mono.ready > 0;
    image_loaded_fn image_loaded = (image_loaded_fn)dlsym(RTLD_DEFAULT, "mono_image_loaded");
    class_from_name_fn class_from_name = (class_from_name_fn)dlsym(RTLD_DEFAULT, "mono_class_from_name");
    method_from_name_fn method = (method_from_name_fn)dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    mono.invoke = (runtime_invoke_fn)dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    mono.unbox = (object_unbox_fn)dlsym(RTLD_DEFAULT, "mono_object_unbox");
    mono.isinst = (object_isinst_fn)dlsym(RTLD_DEFAULT, "mono_object_isinst");
    mono.virtual_method = (virtual_method_fn)dlsym(RTLD_DEFAULT, "mono_object_get_virtual_method");
    void *forms = image_loaded ? image_loaded("System.Windows.Forms") : NULL;
    mono.ready = -1;
    if (!forms || !class_from_name || !method || !mono.invoke || !mono.unbox || !mono.isinst || !mono.virtual_method)
        return 0;
    void *control = class_from_name(forms, "System.Windows.Forms", "Control");
    void *xplatui = class_from_name(forms, "System.Windows.Forms", "XplatUI");
    mono.text_box_base = class_from_name(forms, "System.Windows.Forms", "TextBoxBase");
    if (!control || !xplatui || !mono.text_box_base)
        return 0;
    mono.from_handle = method(control, "FromHandle", 1);
    mono.send_message = method(xplatui, "SendMessage", 4);
    mono.grab_info = method(xplatui, "GrabInfo", 3);
    mono.ungrab_window = method(xplatui, "UngrabWindow", 1);
    mono.selection_start = method(mono.text_box_base, "get_SelectionStart", 0);
    mono.selection_length = method(mono.text_box_base, "get_SelectionLength", 0);
    mono.first_char_of_line = method(mono.text_box_base, "GetFirstCharIndexFromLine", 1);
    mono.first_char_of_current_line = method(mono.text_box_base, "GetFirstCharIndexOfCurrentLine", 0);
    if (!mono.from_handle || !mono.send_message || !mono.grab_info || !mono.ungrab_window || !mono.selection_start
        || !mono.selection_length || !mono.first_char_of_line || !mono.first_char_of_current_line)
        return 0;
    mono.ready = 1;
    return 1;
}

/* Calls a method of obj (virtually) or a static one (obj NULL); the unboxed result, or NULL on an exception. */
static void *call(void *method, void *obj, void **args)
{
    void *exc = NULL;
    void *result = mono.invoke(obj ? mono.virtual_method(obj, method) : method, obj, args, &exc);
    return exc || !result ? NULL : mono.unbox(result);
}

static int32_t call_int(void *method, void *obj, int32_t arg, int32_t otherwise)
{
    void *args[] = { &arg };
    int32_t *result = call(method, obj, args);
    return result ? *result : otherwise;
}

/* The 0-based line holding character index: the lines whose first character is at or before it. (Mono's
 * TextBoxBase.GetLineFromCharIndex counts from 1, its RichTextBox from 0.) */
static int32_t line_of(void *box, int32_t index)
{
    int32_t line = 0, next;
    while ((next = call_int(mono.first_char_of_line, box, line + 1, -1)) != -1 && next <= index)
        line++;
    return line;
}

#define EM_GETSEL 0xB0
#define EM_LINEINDEX 0xBB
#define EM_LINEFROMCHAR 0xC9

/* wParam and lParam are 32-bit: every caller declares them int; so do 013's and 009's callers the handle, whose
 * upper half is then undefined: Mono's handles here are X window ids, which fit in 32 bits. */
EXPORT intptr_t SendMessage(intptr_t hWnd, int32_t msg, int32_t wParam, int32_t lParam)
{
    hWnd = (intptr_t)(uint32_t)hWnd;
    if (!mono_ready())
        return 0;
    if (msg == EM_GETSEL || msg == EM_LINEINDEX || msg == EM_LINEFROMCHAR) {
        void *args[] = { &hWnd };
        void *exc = NULL;
        void *box = mono.invoke(mono.from_handle, NULL, args, &exc);
        if (exc || !box || !mono.isinst(box, mono.text_box_base))
            return 0;
        int32_t start = call_int(mono.selection_start, box, 0, 0);
        switch (msg) {
        case EM_GETSEL:     /* low word the selection's start, high word the first character after it */
            return (intptr_t)(uint32_t)((start & 0xFFFF) | ((start + call_int(mono.selection_length, box, 0, 0)) << 16));
        case EM_LINEFROMCHAR:  /* -1: the line of the selection's start (the caret's line) */
            return line_of(box, wParam == -1 ? start : wParam);
        default:            /* EM_LINEINDEX; -1: the first character of the caret's line */
            return wParam == -1 ? call_int(mono.first_char_of_current_line, box, 0, -1)
                                : call_int(mono.first_char_of_line, box, wParam, -1);
        }
    }
    intptr_t w = wParam, l = lParam;
    void *args[] = { &hWnd, &msg, &w, &l };
    intptr_t *result = call(mono.send_message, NULL, args);
    return result ? *result : 0;
}

EXPORT int32_t ReleaseCapture(void)
{
    if (!mono_ready())
        return 0;
    intptr_t grabbed = 0;
    int32_t confined = 0;
    int32_t area[4] = { 0 };
    void *args[] = { &grabbed, &confined, area };
    call(mono.grab_info, NULL, args);
    if (grabbed) {
        void *ungrab[] = { &grabbed };
        call(mono.ungrab_window, NULL, ungrab);
    }
    return 1;
}
