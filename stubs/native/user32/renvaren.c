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

/*
 * Window calls of 013's UIElementControl (its window procedure hook) and PopupWindow (the
 * drop-down window of the combo boxes). Mono WinForms dispatches its windows' messages itself,
 * so a window procedure set with SetWindowLong (SetWindowLongPtr in a 64-bit process) is kept
 * (and handed back, as is any other window value) but receives no messages here; CallWindowProc
 * calls the procedure it is given, the default one doing nothing. A window made with CreateWindowEx is a record of its parent, bounds
 * and visibility; nothing is shown. No key is down and no message is waiting.
 */
typedef int (*rv_wndproc)(void *, int, intptr_t, intptr_t);

static int rv_default_wndproc(void *hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
    return 0;
}

typedef struct rv_wnd {
    void *hwnd;
    int index;
    void *value;
    struct rv_wnd *next;
} rv_wnd;
static rv_wnd *rv_wnds;

void *SetWindowLong(void *hwnd, int index, void *value)
{
    pthread_mutex_lock(&rv_lock);
    rv_wnd *w;
    for (w = rv_wnds; w && !(w->hwnd == hwnd && w->index == index); w = w->next)
        ;
    if (!w && (w = calloc(1, sizeof(rv_wnd)))) {
        w->hwnd = hwnd;
        w->index = index;
        w->value = index == -4 /* GWL_WNDPROC */ ? (void *)rv_default_wndproc : NULL;
        w->next = rv_wnds;
        rv_wnds = w;
    }
    void *old = w ? w->value : NULL;
    if (w)
        w->value = value;
    pthread_mutex_unlock(&rv_lock);
    return old;
}

void *SetWindowLongPtr(void *hwnd, int index, void *value) { return SetWindowLong(hwnd, index, value); }

int CallWindowProc(void *proc, void *hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
    return proc ? ((rv_wndproc)proc)(hwnd, msg, wParam, lParam) : 0;
}

unsigned short GetAsyncKeyState(int key) { return 0; }

int PeekMessage(void *msg, void *hwnd, unsigned min, unsigned max, unsigned remove) { return 0; }

typedef struct rv_window { void *parent; int x, y, w, h, visible; struct rv_window *next; } rv_window;
static rv_window *rv_windows;

static rv_window *rv_window_of(void *hwnd)
{
    pthread_mutex_lock(&rv_lock);
    rv_window *w = rv_windows;
    while (w && (void *)w != hwnd)
        w = w->next;
    pthread_mutex_unlock(&rv_lock);
    return w;
}

void *CreateWindowEx(unsigned exStyle, const void *cls, const void *name, unsigned style, int x, int y, int w, int h,
                     void *parent, void *menu, void *instance, void *param)
{
    rv_window *wnd = calloc(1, sizeof(rv_window));
    if (wnd) {
        *wnd = (rv_window){ parent, x, y, w, h, (style & 0x10000000) != 0 /* WS_VISIBLE */, NULL };
        pthread_mutex_lock(&rv_lock);
        wnd->next = rv_windows;
        rv_windows = wnd;
        pthread_mutex_unlock(&rv_lock);
    }
    return wnd;
}

int DestroyWindow(void *hwnd)
{
    rv_window *w = rv_window_of(hwnd);
    if (!w)
        return 0;
    pthread_mutex_lock(&rv_lock);
    for (rv_wnd **p = &rv_wnds; *p;)
        if ((*p)->hwnd == hwnd) {
            rv_wnd *d = *p;
            *p = d->next;
            free(d);
        } else
            p = &(*p)->next;
    for (rv_window **p = &rv_windows; *p; p = &(*p)->next)
        if (*p == w) {
            *p = w->next;
            break;
        }
    pthread_mutex_unlock(&rv_lock);
    free(w);
    return 1;
}

void *SetParent(void *hwnd, void *parent)
{
    rv_window *w = rv_window_of(hwnd);
    void *old = w ? w->parent : NULL;
    if (w)
        w->parent = parent;
    return old;
}

int SetWindowPos(void *hwnd, void *after, int x, int y, int cx, int cy, unsigned flags)
{
    rv_window *w = rv_window_of(hwnd);
    if (!w)
        return 0;
    if (!(flags & 0x2)) { w->x = x; w->y = y; }           /* SWP_NOMOVE */
    if (!(flags & 0x1)) { w->w = cx; w->h = cy; }         /* SWP_NOSIZE */
    if (flags & 0x40) w->visible = 1;                     /* SWP_SHOWWINDOW */
    if (flags & 0x80) w->visible = 0;                     /* SWP_HIDEWINDOW */
    return 1;
}

int ShowWindow(void *hwnd, int cmd)
{
    rv_window *w = rv_window_of(hwnd);
    int was = w ? w->visible : 0;
    if (w)
        w->visible = cmd != 0; /* SW_HIDE */
    return was;
}
