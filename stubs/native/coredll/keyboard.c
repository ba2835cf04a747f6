/*
 * Stand-in for coredll.dll (Windows CE) GetFocus, SendMessage and SipShowIM, as the touch
 * keyboard (Renvaren.Controls.Keyboard) calls them. GetFocus and SendMessage work on Mono WinForms
 * controls through the managed HostBridge (stubs/HostBridge), as the user32 stand-in does.
 * This host has no soft input panel, so SipShowIM shows nothing and fails, as it does on a
 * device without one.
 */
/* the same GetFocus and SendMessage as user32's (touch this file when that one changes) */
#include "../user32/keyboard.c"

int SipShowIM(unsigned int flags)
{
    return 0;
}
