/*
 * Stand-in for user32.dll's GetFocus and SendMessage (the desktop path of the touch keyboard,
 * Renvaren.Controls.Keyboard, which its .dll.config maps here). The focused window and the
 * messages live in Mono WinForms, so both calls go to the managed HostBridge (stubs/HostBridge):
 * GetFocus returns the handle of the focused control, and SendMessage hands a message such as
 * WM_KEYDOWN, WM_CHAR or WM_KEYUP to that control's window procedure and returns its result.
 */
#include "../../HostBridge/hostbridge.h"
#include <stdint.h>

void *GetFocus(void)
{
    void **result = hostbridge_call("GetFocus", 0, NULL);
    return result ? *result : NULL;
}

intptr_t SendMessage(void *hwnd, unsigned int msg, uintptr_t wParam, intptr_t lParam)
{
    void *args[] = { &hwnd, &msg, &wParam, &lParam };
    intptr_t *result = hostbridge_call("SendMessage", 4, args);
    return result ? *result : 0;
}
