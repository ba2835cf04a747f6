/*
 * Shared body of the GDI stand-in (device contexts, DIB sections and blits) for the Renvaren
 * drawing toolkit, included by gdi32/renvaren.c, user32/renvaren.c and coredll/renvaren.c, which
 * export the calls under their Windows names. Everything here is static: each library keeps its
 * own handles, as each is called with the handles it made.
 *
 * - A DIB section (bitmap) is memory with a handle: width, height, stride, bits per pixel
 *   (16 as 565 or 555, 24, 32) and the pixels, top-down or bottom-up as its BITMAPINFO says.
 * - A memory DC (CreateCompatibleDC) draws on the bitmap selected into it.
 * - A window or screen DC (GetDC) is a libgdiplus Graphics on the X11 drawable (the window whose
 *   X id is the handle, or the root window for 0), so Graphics.FromHdc accepts it; blits read it
 *   with XGetImage and draw into it through libgdiplus.
 * - Any other handle is taken as the HDC of a Mono System.Drawing Graphics (libgdiplus hands its
 *   Graphics pointer out as the HDC). Selecting a bitmap into it says that the Graphics draws on
 *   that bitmap's pixels, until DeleteDC on it or the bitmap's DeleteObject (the caller does one
 *   before the Graphics is freed); blits into it from our DCs are drawn through libgdiplus.
 * Only SRCCOPY blits are done. libgdiplus and libX11 are opened with dlopen when first needed.
 */
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define RV_BMP_MAGIC 0x5256424d50484e44ULL
#define RV_DC_MAGIC 0x52564443484e444cULL
#define RV_SRCCOPY 0x00CC0020u

typedef struct rv_bitmap {
    uint64_t magic;
    int width, height, stride, bpp, bottomup, r565, own;
    unsigned char *bits;
    struct rv_bitmap *next;
} rv_bitmap;

enum { RV_DC_MEMORY, RV_DC_WINDOW, RV_DC_ALIAS };

typedef struct rv_dc {
    uint64_t magic;
    void *key;                  /* the handle given out: this struct, a GpGraphics, or a foreign HDC */
    int kind;
    rv_bitmap *bmp;
    unsigned long drawable;     /* RV_DC_WINDOW: X11 drawable */
    struct rv_dc *next;
} rv_dc;

typedef struct { uint32_t biSize; int32_t biWidth, biHeight; uint16_t biPlanes, biBitCount;
    uint32_t biCompression, biSizeImage; int32_t biXPelsPerMeter, biYPelsPerMeter;
    uint32_t biClrUsed, biClrImportant; } rv_bih;

typedef struct { int32_t left, top, right, bottom; } rv_rect;

static pthread_mutex_t rv_lock = PTHREAD_MUTEX_INITIALIZER;
static rv_bitmap *rv_bitmaps;
static rv_dc *rv_dcs;

/* ---- libX11 and libgdiplus, opened on first use ---- */
static void *rv_display;
static unsigned long (*rv_XDefaultRootWindow)(void *);
static void *(*rv_XGetImage)(void *, unsigned long, int, int, unsigned, unsigned, unsigned long, int);
static unsigned long (*rv_XGetPixel)(void *, int, int);
static int (*rv_XDestroyImage)(void *);
static int (*rv_XGetGeometry)(void *, unsigned long, unsigned long *, int *, int *, unsigned *, unsigned *, unsigned *, unsigned *);
static int (*rv_XSync)(void *, int);
static int (*rv_GdipCreateFromXDrawable)(unsigned long, void *, void **);
static int (*rv_GdipDeleteGraphics)(void *);
static int (*rv_GdipCreateFromHDC)(void *, void **);
static int (*rv_GdipCreateBitmapFromScan0)(int, int, int, int, void *, void **);
static int (*rv_GdipDrawImageRectRectI)(void *, void *, int, int, int, int, int, int, int, int, int, void *, void *, void *);
static int (*rv_GdipDisposeImage)(void *);

static int rv_open_libs(void)
{
    static int tried;
    if (tried)
        return rv_display != NULL && rv_GdipDrawImageRectRectI != NULL;
    tried = 1;
    void *x = dlopen("libX11.so.6", RTLD_LAZY);
    void *g = dlopen("libgdiplus.so.0", RTLD_LAZY);
    if (!g)
        g = dlopen("libgdiplus.so", RTLD_LAZY);
    if (g) {
        rv_GdipCreateFromXDrawable = dlsym(g, "GdipCreateFromXDrawable_linux");
        rv_GdipDeleteGraphics = dlsym(g, "GdipDeleteGraphics");
        rv_GdipCreateFromHDC = dlsym(g, "GdipCreateFromHDC");
        rv_GdipCreateBitmapFromScan0 = dlsym(g, "GdipCreateBitmapFromScan0");
        rv_GdipDrawImageRectRectI = dlsym(g, "GdipDrawImageRectRectI");
        rv_GdipDisposeImage = dlsym(g, "GdipDisposeImage");
    }
    if (x) {
        void *(*open)(const char *) = dlsym(x, "XOpenDisplay");
        rv_XDefaultRootWindow = dlsym(x, "XDefaultRootWindow");
        rv_XGetImage = dlsym(x, "XGetImage");
        rv_XGetPixel = dlsym(x, "XGetPixel");
        rv_XDestroyImage = dlsym(x, "XDestroyImage");
        rv_XGetGeometry = dlsym(x, "XGetGeometry");
        rv_XSync = dlsym(x, "XSync");
        if (open && getenv("DISPLAY"))
            rv_display = open(NULL);
    }
    return rv_display != NULL && rv_GdipDrawImageRectRectI != NULL;
}

/* ---- handles ---- */
static rv_bitmap *rv_find_bitmap(void *h)
{
    for (rv_bitmap *b = rv_bitmaps; b; b = b->next)
        if ((void *)b == h)
            return b;
    return NULL;
}

static rv_dc *rv_find_dc(void *h)
{
    for (rv_dc *d = rv_dcs; d; d = d->next)
        if (d->key == h)
            return d;
    return NULL;
}

static rv_dc *rv_new_dc(int kind, void *key)
{
    rv_dc *d = calloc(1, sizeof(rv_dc));
    if (!d)
        return NULL;
    d->magic = RV_DC_MAGIC;
    d->kind = kind;
    d->key = key ? key : (void *)d;
    d->next = rv_dcs;
    rv_dcs = d;
    return d;
}

static void rv_remove_dc(rv_dc *d)
{
    for (rv_dc **p = &rv_dcs; *p; p = &(*p)->next)
        if (*p == d) {
            *p = d->next;
            free(d);
            return;
        }
}

/* ---- pixels: read and write as 0x00RRGGBB ---- */
static unsigned char *rv_row(rv_bitmap *b, int y)
{
    return b->bits + (size_t)(b->bottomup ? b->height - 1 - y : y) * b->stride;
}

static uint32_t rv_get(rv_bitmap *b, int x, int y)
{
    unsigned char *p = rv_row(b, y);
    switch (b->bpp) {
    case 32: return ((uint32_t *)p)[x] & 0xFFFFFF;
    case 24: p += x * 3; return p[0] | (p[1] << 8) | (p[2] << 16);
    case 16: {
        unsigned v = ((uint16_t *)p)[x];
        unsigned r, g, bl;
        if (b->r565) { r = (v >> 11) & 31; g = (v >> 5) & 63; bl = v & 31; g = (g << 2) | (g >> 4); }
        else { r = (v >> 10) & 31; g = (v >> 5) & 31; bl = v & 31; g = (g << 3) | (g >> 2); }
        return (((r << 3) | (r >> 2)) << 16) | (g << 8) | ((bl << 3) | (bl >> 2));
    }
    }
    return 0;
}

static void rv_set(rv_bitmap *b, int x, int y, uint32_t c)
{
    unsigned char *p = rv_row(b, y);
    unsigned r = (c >> 16) & 255, g = (c >> 8) & 255, bl = c & 255;
    switch (b->bpp) {
    case 32: ((uint32_t *)p)[x] = c | 0xFF000000u; break;   /* opaque */
    case 24: p += x * 3; p[0] = bl; p[1] = g; p[2] = r; break;
    case 16:
        ((uint16_t *)p)[x] = b->r565 ? (uint16_t)(((r >> 3) << 11) | ((g >> 2) << 5) | (bl >> 3))
                                     : (uint16_t)(((r >> 3) << 10) | ((g >> 3) << 5) | (bl >> 3));
        break;
    }
}

/* Reads a w x h area of a DC into a new 0x00RRGGBB buffer; NULL if the DC can't be read. */
static uint32_t *rv_read(rv_dc *d, int x, int y, int w, int h)
{
    if (!d || w <= 0 || h <= 0)
        return NULL;
    uint32_t *buf = calloc((size_t)w * h, 4);
    if (!buf)
        return NULL;
    if (d->bmp) {
        rv_bitmap *b = d->bmp;
        for (int j = 0; j < h; j++)
            for (int i = 0; i < w; i++)
                if (x + i >= 0 && y + j >= 0 && x + i < b->width && y + j < b->height)
                    buf[(size_t)j * w + i] = rv_get(b, x + i, y + j);
        return buf;
    }
    if (d->kind == RV_DC_WINDOW && rv_display && rv_XGetImage) {
        rv_XSync(rv_display, 0);
        unsigned long root; int gx, gy; unsigned gw, gh, bw, depth;
        if (rv_XGetGeometry(rv_display, d->drawable, &root, &gx, &gy, &gw, &gh, &bw, &depth)) {
            int x0 = x < 0 ? 0 : x, y0 = y < 0 ? 0 : y;
            int x1 = x + w > (int)gw ? (int)gw : x + w, y1 = y + h > (int)gh ? (int)gh : y + h;
            void *img = x1 > x0 && y1 > y0
                ? rv_XGetImage(rv_display, d->drawable, x0, y0, x1 - x0, y1 - y0, ~0UL, 2 /* ZPixmap */) : NULL;
            if (img) {
                for (int j = y0; j < y1; j++)
                    for (int i = x0; i < x1; i++)
                        buf[(size_t)(j - y) * w + (i - x)] = rv_XGetPixel(img, i - x0, j - y0) & 0xFFFFFF;
                rv_XDestroyImage(img);
                return buf;
            }
        }
    }
    free(buf);
    return NULL;
}

/* Draws a sw x sh 0x00RRGGBB buffer scaled to (dx, dy, dw, dh) of a DC. */
static int rv_write(rv_dc *d, void *hdc, int dx, int dy, int dw, int dh, const uint32_t *buf, int sw, int sh)
{
    if (dw <= 0 || dh <= 0 || sw <= 0 || sh <= 0)
        return 1;
    if (d && d->bmp) {
        rv_bitmap *b = d->bmp;
        for (int j = 0; j < dh; j++) {
            int y = dy + j;
            if (y < 0 || y >= b->height)
                continue;
            const uint32_t *src = buf + (size_t)(j * sh / dh) * sw;
            for (int i = 0; i < dw; i++) {
                int x = dx + i;
                if (x >= 0 && x < b->width)
                    rv_set(b, x, y, src[i * sw / dw]);
            }
        }
        return 1;
    }
    if (d && d->kind == RV_DC_MEMORY)
        return 0;   /* no bitmap selected */
    /* a window DC or a System.Drawing Graphics: draw through libgdiplus, on a second Graphics of
       the same target, since a Graphics whose HDC is out takes no drawing until it is released */
    rv_open_libs();
    void *img = NULL, *gr = NULL;
    if (!rv_GdipCreateFromHDC || rv_GdipCreateFromHDC(hdc, &gr) != 0)
        return 0;
    for (size_t i = 0; i < (size_t)sw * sh; i++)
        ((uint32_t *)buf)[i] |= 0xFF000000u;  /* opaque */
    int ok = rv_GdipCreateBitmapFromScan0(sw, sh, sw * 4, 0x26200A /* Format32bppArgb */, (void *)buf, &img) == 0;
    if (ok) {
        ok = rv_GdipDrawImageRectRectI(gr, img, dx, dy, dw, dh, 0, 0, sw, sh, 2 /* UnitPixel */, NULL, NULL, NULL) == 0;
        rv_GdipDisposeImage(img);
    }
    rv_GdipDeleteGraphics(gr);
    if (d && d->kind == RV_DC_WINDOW && rv_XSync)
        rv_XSync(rv_display, 0);
    return ok;
}

/* ---- the calls ---- */
static void *rv_GetDC(void *hwnd)
{
    pthread_mutex_lock(&rv_lock);
    void *g = NULL;
    if (rv_open_libs() && rv_GdipCreateFromXDrawable) {
        unsigned long drawable = hwnd ? (unsigned long)(uintptr_t)hwnd : rv_XDefaultRootWindow(rv_display);
        if (rv_GdipCreateFromXDrawable(drawable, rv_display, &g) == 0 && g) {
            rv_dc *d = rv_new_dc(RV_DC_WINDOW, g);
            if (d)
                d->drawable = drawable;
        } else
            g = NULL;
    }
    pthread_mutex_unlock(&rv_lock);
    return g;
}

static int rv_ReleaseDC(void *hwnd, void *hdc)
{
    pthread_mutex_lock(&rv_lock);
    rv_dc *d = rv_find_dc(hdc);
    int ok = d && d->kind == RV_DC_WINDOW;
    if (ok) {
        rv_GdipDeleteGraphics(hdc);
        rv_remove_dc(d);
    }
    pthread_mutex_unlock(&rv_lock);
    return ok;
}

static void *rv_CreateCompatibleDC(void *hdc)
{
    pthread_mutex_lock(&rv_lock);
    rv_dc *d = rv_new_dc(RV_DC_MEMORY, NULL);
    pthread_mutex_unlock(&rv_lock);
    return d;
}

static int rv_DeleteDC(void *hdc)
{
    pthread_mutex_lock(&rv_lock);
    rv_dc *d = hdc ? rv_find_dc(hdc) : NULL;
    int ok = d && d->kind != RV_DC_WINDOW;
    if (ok)
        rv_remove_dc(d);
    pthread_mutex_unlock(&rv_lock);
    return ok;
}

static rv_bitmap *rv_new_bitmap(const rv_bih *bi, int stride, void *bits)
{
    int w = bi->biWidth, h = bi->biHeight < 0 ? -bi->biHeight : bi->biHeight, bpp = bi->biBitCount;
    if (w <= 0 || h <= 0 || (bpp != 16 && bpp != 24 && bpp != 32))
        return NULL;
    rv_bitmap *b = calloc(1, sizeof(rv_bitmap));
    if (!b)
        return NULL;
    b->magic = RV_BMP_MAGIC;
    b->width = w;
    b->height = h;
    b->bpp = bpp;
    b->bottomup = bi->biHeight > 0;
    b->stride = stride > 0 ? stride : ((w * bpp + 31) & ~31) >> 3;
    /* BI_BITFIELDS: the red mask follows the header; 0xF800 is 565, anything else 555 */
    b->r565 = bi->biCompression == 3 && *(const uint32_t *)((const char *)bi + bi->biSize) == 0xF800;
    b->bits = bits;
    if (!bits) {
        b->bits = calloc((size_t)b->stride, h);
        b->own = 1;
        if (!b->bits) {
            free(b);
            return NULL;
        }
    }
    b->next = rv_bitmaps;
    rv_bitmaps = b;
    return b;
}

static void *rv_CreateDIBSection(void *hdc, const rv_bih *bi, unsigned usage, void **bits, void *section, unsigned offset)
{
    pthread_mutex_lock(&rv_lock);
    rv_bitmap *b = rv_new_bitmap(bi, 0, NULL);
    pthread_mutex_unlock(&rv_lock);
    if (bits)
        *bits = b ? b->bits : NULL;
    return b;
}

static void *rv_CreateBitmapFromPointer(const rv_bih *bi, int stride, void *bits)
{
    pthread_mutex_lock(&rv_lock);
    rv_bitmap *b = bits ? rv_new_bitmap(bi, stride, bits) : NULL;
    pthread_mutex_unlock(&rv_lock);
    return b;
}

static int rv_DeleteObject(void *h)
{
    pthread_mutex_lock(&rv_lock);
    rv_bitmap *b = h ? rv_find_bitmap(h) : NULL;
    if (b) {
        for (rv_bitmap **p = &rv_bitmaps; *p; p = &(*p)->next)
            if (*p == b) {
                *p = b->next;
                break;
            }
        /* a Graphics that drew on it is gone with it; memory DCs keep no bitmap */
        for (rv_dc *d = rv_dcs, *n; d; d = n) {
            n = d->next;
            if (d->bmp == b) {
                if (d->kind == RV_DC_ALIAS)
                    rv_remove_dc(d);
                else
                    d->bmp = NULL;
            }
        }
        if (b->own)
            free(b->bits);
        free(b);
    }
    pthread_mutex_unlock(&rv_lock);
    return b != NULL;
}

static void *rv_SelectObject(void *hdc, void *obj)
{
    if (!hdc)
        return NULL;
    pthread_mutex_lock(&rv_lock);
    void *old = NULL;
    rv_bitmap *b = obj ? rv_find_bitmap(obj) : NULL;
    rv_dc *d = rv_find_dc(hdc);
    if (!d && b)
        d = rv_new_dc(RV_DC_ALIAS, hdc);
    if (d && (b || !obj)) {
        old = d->bmp;
        d->bmp = b;
    }
    pthread_mutex_unlock(&rv_lock);
    return old;
}

static int rv_StretchBlt(void *dst, int dx, int dy, int dw, int dh, void *src, int sx, int sy, int sw, int sh, unsigned rop)
{
    if ((rop & 0xFFFFFF) != RV_SRCCOPY)
        return 0;
    pthread_mutex_lock(&rv_lock);
    int ok = 0;
    uint32_t *buf = rv_read(rv_find_dc(src), sx, sy, sw, sh);
    if (buf) {
        ok = rv_write(rv_find_dc(dst), dst, dx, dy, dw, dh, buf, sw, sh);
        free(buf);
    }
    pthread_mutex_unlock(&rv_lock);
    return ok;
}

static int rv_BitBlt(void *dst, int dx, int dy, int w, int h, void *src, int sx, int sy, unsigned rop)
{
    return rv_StretchBlt(dst, dx, dy, w, h, src, sx, sy, w, h, rop);
}

/* Moves the pixels of a DC with a bitmap by (dx, dy) inside scroll rect and clip rect; the
 * uncovered part goes to *update. Other DCs can't be scrolled (0: the caller repaints). */
static int rv_ScrollDC(void *hdc, int dx, int dy, const rv_rect *scroll, const rv_rect *clip, void *rgnUpdate, rv_rect *update)
{
    pthread_mutex_lock(&rv_lock);
    rv_dc *d = rv_find_dc(hdc);
    int ok = 0;
    if (d && d->bmp) {
        rv_rect a = scroll ? *scroll : (rv_rect){ 0, 0, d->bmp->width, d->bmp->height };
        if (clip) {
            if (clip->left > a.left) a.left = clip->left;
            if (clip->top > a.top) a.top = clip->top;
            if (clip->right < a.right) a.right = clip->right;
            if (clip->bottom < a.bottom) a.bottom = clip->bottom;
        }
        int w = a.right - a.left, h = a.bottom - a.top;
        uint32_t *buf = rv_read(d, a.left, a.top, w, h);
        if (buf) {
            for (int j = 0; j < h; j++)
                for (int i = 0; i < w; i++) {
                    int x = a.left + i + dx, y = a.top + j + dy;
                    if (x >= a.left && x < a.right && y >= a.top && y < a.bottom && x < d->bmp->width && y < d->bmp->height && x >= 0 && y >= 0)
                        rv_set(d->bmp, x, y, buf[(size_t)j * w + i]);
                }
            free(buf);
            ok = 1;
        }
        if (update) {
            rv_rect u = a;
            if (dy == 0 && dx > 0) u.right = a.left + dx;
            else if (dy == 0 && dx < 0) u.left = a.right + dx;
            else if (dx == 0 && dy > 0) u.bottom = a.top + dy;
            else if (dx == 0 && dy < 0) u.top = a.bottom + dy;
            *update = u;
        }
    }
    pthread_mutex_unlock(&rv_lock);
    return ok;
}
