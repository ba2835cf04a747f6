/*
 * Stand-in for coredll.dll (Windows CE) GetFocus, SendMessage and SipShowIM, as the touch
 * keyboard (Renvaren.Controls.Keyboard) calls them. GetFocus and SendMessage work on Mono WinForms
 * controls through the managed HostBridge (stubs/HostBridge), as the user32 stand-in does.
 * This host has no soft input panel, so SipShowIM shows nothing and fails, as it does on a
 * device without one.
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

int SipShowIM(unsigned int flags)
{
    return 0;
}
