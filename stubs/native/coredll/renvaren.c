/*
 * Stand-in for coredll.dll (Windows CE) as the Renvaren drawing toolkit and the screenshot call it
 * (GetDC(0) and BitBlt of the screen into a Graphics' DC): DCs, DIB sections and blits of
 * ../gdi32/dc.h, ScrollDC, GradientFill and AlphaBlend on those DCs, and the virtual memory calls
 * of 012's VirtualMemoryManager on mmap (pages reserved, committed, decommitted and released).
 */
#include "../gdi32/dc.h"
#include <sys/mman.h>
#include <unistd.h>

void *GetDC(void *hwnd) { return rv_GetDC(hwnd); }
int ReleaseDC(void *hwnd, void *hdc) { return rv_ReleaseDC(hwnd, hdc); }
void *CreateCompatibleDC(void *hdc) { return rv_CreateCompatibleDC(hdc); }
int DeleteDC(void *hdc) { return rv_DeleteDC(hdc); }
int DeleteObject(void *obj) { return rv_DeleteObject(obj); }
void *SelectObject(void *hdc, void *obj) { return rv_SelectObject(hdc, obj); }

void *CreateDIBSection(void *hdc, const void *bmi, unsigned usage, void **bits, void *section, unsigned offset)
{
    return rv_CreateDIBSection(hdc, bmi, usage, bits, section, offset);
}

void *CreateBitmapFromPointer(const void *bmi, int stride, void *bits)
{
    return rv_CreateBitmapFromPointer(bmi, stride, bits);
}

int BitBlt(void *dst, int dx, int dy, int w, int h, void *src, int sx, int sy, unsigned rop)
{
    return rv_BitBlt(dst, dx, dy, w, h, src, sx, sy, rop);
}

int StretchBlt(void *dst, int dx, int dy, int dw, int dh, void *src, int sx, int sy, int sw, int sh, unsigned rop)
{
    return rv_StretchBlt(dst, dx, dy, dw, dh, src, sx, sy, sw, sh, rop);
}

int ScrollDC(void *hdc, int dx, int dy, const void *scroll, const void *clip, void *rgnUpdate, void *update)
{
    return rv_ScrollDC(hdc, dx, dy, scroll, clip, rgnUpdate, update);
}

typedef struct { int32_t x, y; uint16_t red, green, blue, alpha; } rv_trivertex;

/* GRADIENT_FILL_RECT_H (0) and _V (1): each mesh rectangle runs from the colour of its upper-left
 * vertex to that of its lower-right one. */
int GradientFill(void *hdc, const rv_trivertex *v, unsigned nv, const uint32_t *mesh, unsigned nmesh, unsigned mode)
{
    if (mode > 1)
        return 0;
    int ok = 1;
    pthread_mutex_lock(&rv_lock);
    rv_dc *d = rv_find_dc(hdc);
    for (unsigned m = 0; m < nmesh && ok; m++) {
        if (mesh[2 * m] >= nv || mesh[2 * m + 1] >= nv)
            continue;
        const rv_trivertex *a = &v[mesh[2 * m]], *b = &v[mesh[2 * m + 1]];
        int x0 = a->x < b->x ? a->x : b->x, y0 = a->y < b->y ? a->y : b->y;
        int w = abs(b->x - a->x), h = abs(b->y - a->y);
        if (w == 0 || h == 0)
            continue;
        uint32_t *buf = malloc((size_t)w * h * 4);
        if (!buf) {
            ok = 0;
            break;
        }
        int n = mode ? h : w;
        for (int j = 0; j < h; j++)
            for (int i = 0; i < w; i++) {
                int k = mode ? j : i;
                unsigned r = ((a->red >> 8) * (n - k) + (b->red >> 8) * k) / n;
                unsigned g = ((a->green >> 8) * (n - k) + (b->green >> 8) * k) / n;
                unsigned bl = ((a->blue >> 8) * (n - k) + (b->blue >> 8) * k) / n;
                buf[(size_t)j * w + i] = (r << 16) | (g << 8) | bl;
            }
        ok = rv_write(d, hdc, x0, y0, w, h, buf, w, h);
        free(buf);
    }
    pthread_mutex_unlock(&rv_lock);
    return ok;
}

/* BLENDFUNCTION by value: BlendOp, BlendFlags, SourceConstantAlpha, AlphaFormat (1: the source's
 * own alpha, for 32-bit sources). Both DCs must be readable (a bitmap or a window). */
int AlphaBlend(void *dst, int dx, int dy, int dw, int dh, void *src, int sx, int sy, int sw, int sh, uint32_t blend)
{
    unsigned sca = (blend >> 16) & 255, srcAlpha = (blend >> 24) & 1;
    if (dw <= 0 || dh <= 0 || sw <= 0 || sh <= 0)
        return 0;
    pthread_mutex_lock(&rv_lock);
    int ok = 0;
    rv_dc *ds = rv_find_dc(src), *dd = rv_find_dc(dst);
    uint32_t *s = rv_read(ds, sx, sy, sw, sh), *t = rv_read(dd, dx, dy, dw, dh);
    if (s && t) {
        for (int j = 0; j < dh; j++)
            for (int i = 0; i < dw; i++) {
                int si = sx + i * sw / dw, sj = sy + j * sh / dh;
                uint32_t c = s[(size_t)(j * sh / dh) * sw + i * sw / dw], o = t[(size_t)j * dw + i];
                unsigned a = sca;
                if (srcAlpha && ds->bmp && ds->bmp->bpp == 32 && si >= 0 && sj >= 0 && si < ds->bmp->width && sj < ds->bmp->height)
                    a = a * rv_row(ds->bmp, sj)[si * 4 + 3] / 255;
                uint32_t r = 0;
                for (int sh8 = 0; sh8 < 24; sh8 += 8)
                    r |= ((((c >> sh8) & 255) * a + ((o >> sh8) & 255) * (255 - a)) / 255) << sh8;
                t[(size_t)j * dw + i] = r;
            }
        ok = rv_write(dd, dst, dx, dy, dw, dh, t, dw, dh);
    }
    free(s);
    free(t);
    pthread_mutex_unlock(&rv_lock);
    return ok;
}

/* SYSTEM_INFO as 012's VirtualMemoryManager lays it out */
typedef struct {
    uint16_t wProcessorArchitecture, wReserved;
    uint32_t dwPageSize;
    void *lpMinimumApplicationAddress, *lpMaximumApplicationAddress;
    uint32_t dwActiveProcessorMask, dwNumberOfProcessors, dwProcessorType, dwAllocationGranularity;
    uint16_t wProcessorLevel, wProcessorRevision;
} rv_system_info;

void GetSystemInfo(rv_system_info *info)
{
    long page = sysconf(_SC_PAGESIZE), n = sysconf(_SC_NPROCESSORS_ONLN);
    memset(info, 0, sizeof(*info));
    info->dwPageSize = (uint32_t)page;
    info->lpMinimumApplicationAddress = (void *)(uintptr_t)page;
    info->lpMaximumApplicationAddress = (void *)(uintptr_t)0x7FFFFFFFFFFFULL;
    info->dwNumberOfProcessors = n > 0 ? (uint32_t)n : 1;
    info->dwActiveProcessorMask = info->dwNumberOfProcessors >= 32 ? 0xFFFFFFFFu : (1u << info->dwNumberOfProcessors) - 1;
    info->dwAllocationGranularity = 64 * 1024;
}

#define RV_MEM_COMMIT 0x1000
#define RV_MEM_RESERVE 0x2000
#define RV_MEM_DECOMMIT 0x4000
#define RV_MEM_RELEASE 0x8000

typedef struct rv_region { char *addr; size_t size; struct rv_region *next; } rv_region;
static rv_region *rv_regions;

static int rv_prot(unsigned protect)
{
    if (protect & 0x01) return PROT_NONE;                     /* PAGE_NOACCESS */
    if (protect & (0x02 | 0x20)) return PROT_READ | (protect & 0x20 ? PROT_EXEC : 0);
    return PROT_READ | PROT_WRITE | (protect & 0xF0 ? PROT_EXEC : 0);
}

void *VirtualAlloc(void *addr, uint32_t size, unsigned type, unsigned protect)
{
    if (size == 0)
        return NULL;
    if (addr && (type & RV_MEM_COMMIT) && !(type & RV_MEM_RESERVE)) {
        long page = sysconf(_SC_PAGESIZE);
        char *start = (char *)((uintptr_t)addr & ~(uintptr_t)(page - 1));
        size_t len = ((char *)addr + size) - start;
        return mprotect(start, len, rv_prot(protect)) == 0 ? addr : NULL;
    }
    void *p = mmap(NULL, size, (type & RV_MEM_COMMIT) ? rv_prot(protect) : PROT_NONE,
                   MAP_PRIVATE | MAP_ANONYMOUS | ((type & RV_MEM_COMMIT) ? 0 : MAP_NORESERVE), -1, 0);
    if (p == MAP_FAILED)
        return NULL;
    rv_region *r = malloc(sizeof(rv_region));
    if (!r) {
        munmap(p, size);
        return NULL;
    }
    pthread_mutex_lock(&rv_lock);
    r->addr = p;
    r->size = size;
    r->next = rv_regions;
    rv_regions = r;
    pthread_mutex_unlock(&rv_lock);
    return p;
}

int VirtualFree(void *addr, uint32_t size, unsigned type)
{
    if (type & RV_MEM_DECOMMIT) {
        if (size == 0)
            return 0;
        long page = sysconf(_SC_PAGESIZE);
        char *start = (char *)((uintptr_t)addr & ~(uintptr_t)(page - 1));
        size_t len = ((char *)addr + size) - start;
        return madvise(start, len, MADV_DONTNEED) == 0 && mprotect(start, len, PROT_NONE) == 0;
    }
    if (!(type & RV_MEM_RELEASE) || size != 0)
        return 0;
    int ok = 0;
    pthread_mutex_lock(&rv_lock);
    for (rv_region **p = &rv_regions; *p; p = &(*p)->next)
        if ((*p)->addr == addr) {
            rv_region *r = *p;
            *p = r->next;
            ok = munmap(r->addr, r->size) == 0;
            free(r);
            break;
        }
    pthread_mutex_unlock(&rv_lock);
    return ok;
}
