/* Stand-in for user32.dll: the window functions 046 and 049 import. Under Mono there is no Win32
 * window manager behind a control's handle, so no window procedure receives a message and no window
 * has a Win32 rectangle: a message to an unknown window is dropped and 0 is returned, as for a message
 * a window does not handle, and the rectangle and point calls fail. A stand-in window of a host program
 * (a managed window procedure) can register its handle and class name with StandInRegisterWindow: it is
 * then found by FindWindow, and SendMessage and PostMessage hand it their messages (PostMessage at once).
 * Window styles (GetWindowLong/SetWindowLong) are kept per window. */
#include <stdint.h>
#include <string.h>

typedef intptr_t (*window_proc)(void *hWnd, unsigned int msg, intptr_t wParam, intptr_t lParam);

#define MAX_WINDOWS 64

static struct
{
    void *hWnd;
    char className[128];
    window_proc proc;
} windows[MAX_WINDOWS];

static int window_index(void *hWnd)
{
    for (int i = 0; i < MAX_WINDOWS; i++)
        if (windows[i].proc != 0 && windows[i].hWnd == hWnd)
            return i;
    return -1;
}

/* Registers (or, with a null procedure, removes) a stand-in window. */
void StandInRegisterWindow(void *hWnd, const char *className, window_proc proc)
{
    int i = window_index(hWnd);
    if (proc == 0)
    {
        if (i >= 0)
            windows[i].proc = 0;
        return;
    }
    if (i < 0)
        for (i = 0; i < MAX_WINDOWS && windows[i].proc != 0; i++)
            ;
    if (i >= MAX_WINDOWS)
        return;
    windows[i].hWnd = hWnd;
    strncpy(windows[i].className, className ? className : "", sizeof(windows[i].className) - 1);
    windows[i].className[sizeof(windows[i].className) - 1] = 0;
    windows[i].proc = proc;
}

intptr_t SendMessage(void *hWnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
    int i = window_index(hWnd);
    return i >= 0 ? windows[i].proc(hWnd, msg, wParam, lParam) : 0;
}

intptr_t PostMessage(void *hWnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
    int i = window_index(hWnd);
    if (i < 0)
        return 0;
    windows[i].proc(hWnd, msg, wParam, lParam);
    return 1;
}

/* Finds a registered window by class name; the window name is not looked at. */
void *FindWindow(const char *className, const char *windowName)
{
    (void)windowName;
    for (int i = 0; i < MAX_WINDOWS; i++)
        if (windows[i].proc != 0 && className != 0 && strcmp(windows[i].className, className) == 0)
            return windows[i].hWnd;
    return 0;
}

int SetWindowPos(void *hWnd, void *hWndInsertAfter, int x, int y, int cx, int cy, unsigned int flags)
{
    (void)hWnd; (void)hWndInsertAfter; (void)x; (void)y; (void)cx; (void)cy; (void)flags;
    return 0;
}

int GetWindowRect(void *hWnd, int *rect)
{
    (void)hWnd; (void)rect;
    return 0;
}

int GetClientRect(void *hWnd, int *rect)
{
    (void)hWnd; (void)rect;
    return 0;
}

int ClientToScreen(void *hWnd, int *point)
{
    (void)hWnd; (void)point;
    return 0;
}

int MapWindowPoints(void *hWndFrom, void *hWndTo, int *points, unsigned int count)
{
    (void)hWndFrom; (void)hWndTo; (void)points; (void)count;
    return 0;
}

/* The window data of GetWindowLong/SetWindowLong (styles), kept per window and index; a window
 * starts with 0. */
#define MAX_WINDOW_LONGS 256

static struct
{
    int hWnd;
    int index;
    int value;
} window_longs[MAX_WINDOW_LONGS];
static int window_long_count;

static int window_long_slot(int hWnd, int index)
{
    for (int i = 0; i < window_long_count; i++)
        if (window_longs[i].hWnd == hWnd && window_longs[i].index == index)
            return i;
    return -1;
}

int GetWindowLong(int hWnd, int index)
{
    int i = window_long_slot(hWnd, index);
    return i >= 0 ? window_longs[i].value : 0;
}

/* Returns the previous value; when the table is full the value is not kept and 0 is returned. */
int SetWindowLong(int hWnd, int index, int value)
{
    int i = window_long_slot(hWnd, index);
    if (i < 0)
    {
        if (window_long_count >= MAX_WINDOW_LONGS)
            return 0;
        i = window_long_count++;
        window_longs[i].hWnd = hWnd;
        window_longs[i].index = index;
        window_longs[i].value = 0;
    }
    int previous = window_longs[i].value;
    window_longs[i].value = value;
    return previous;
}

short GetKeyState(int virtualKey)
{
    (void)virtualKey;
    return 0;
}
