/*
 * Stand-in for user32.dll's GetDC, ReleaseDC and ScrollDC as the Renvaren drawing toolkit
 * (012 DrawHelper, VirtualBitmap; 013 ScrollDCWorker) calls them on the desktop path; their
 * .dll.config files map user32.dll here. The DCs are those of ../gdi32/dc.h.
 */
#include "../gdi32/dc.h"

void *GetDC(void *hwnd) { return rv_GetDC(hwnd); }
int ReleaseDC(void *hwnd, void *hdc) { return rv_ReleaseDC(hwnd, hdc); }

int ScrollDC(void *hdc, int dx, int dy, const void *scroll, const void *clip, void *rgnUpdate, void *update)
{
    return rv_ScrollDC(hdc, dx, dy, scroll, clip, rgnUpdate, update);
}
