/* Stand-in for user32.dll's SendMessage, which 046's NativeMethods.Scroll sends to the options tree.
 * Under Mono there is no Win32 window manager behind a control's handle, so no window procedure
 * receives the message: it is dropped, and 0 is returned, as for a message a window does not handle. */
#include <stdint.h>

intptr_t SendMessage(void *hWnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
    (void)hWnd;
    (void)msg;
    (void)wParam;
    (void)lParam;
    return 0;
}
