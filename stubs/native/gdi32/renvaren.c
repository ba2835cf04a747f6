/*
 * Stand-in for gdi32.dll's DIB sections, DCs and blits as the Renvaren drawing toolkit
 * (012 VirtualBitmap, DrawHelper) calls them on the desktop path; its Renvaren.dll.config maps
 * gdi32.dll here (Mono would send it to libgdiplus). The work is in dc.h.
 */
#include "dc.h"

void *CreateDIBSection(void *hdc, const void *bmi, unsigned usage, void **bits, void *section, unsigned offset)
{
    return rv_CreateDIBSection(hdc, bmi, usage, bits, section, offset);
}

void *CreateCompatibleDC(void *hdc) { return rv_CreateCompatibleDC(hdc); }
int DeleteDC(void *hdc) { return rv_DeleteDC(hdc); }
int DeleteObject(void *obj) { return rv_DeleteObject(obj); }
void *SelectObject(void *hdc, void *obj) { return rv_SelectObject(hdc, obj); }

int BitBlt(void *dst, int dx, int dy, int w, int h, void *src, int sx, int sy, unsigned rop)
{
    return rv_BitBlt(dst, dx, dy, w, h, src, sx, sy, rop);
}

int StretchBlt(void *dst, int dx, int dy, int dw, int dh, void *src, int sx, int sy, int sw, int sh, unsigned rop)
{
    return rv_StretchBlt(dst, dx, dy, dw, dh, src, sx, sy, sw, sh, rop);
}
