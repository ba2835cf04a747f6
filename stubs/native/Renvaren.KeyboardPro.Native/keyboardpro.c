/*
 * Stand-in for Renvaren.KeyboardPro.Native.dll, the native on-screen keyboard panel that
 * 006_RenvarenControlsKeyboardPro wraps. The keyboard engine itself (skins, keys, drawing, typing)
 * is not rebuilt: this panel draws nothing and types nothing. It keeps the panel's state as
 * KeyboardPro sets and reads it: created or not, shown or hidden, bounds, layout name, language,
 * skin, tap notification and symbol set; other parameters are accepted.
 * The panel is 400x160 pixels until ResizeIMWindow sizes it. MoveIMWindow places it on the form
 * it belongs to (the last one named by OnInitComponent or by the SIP-button parameter a form
 * sends when it activates; the screen's working area when there is none), where the placement's
 * name says; the form and the screen are read from Windows Forms through Mono's embedding API.
 * coredll IsWindowVisible and GetWindowRect (stubs/native/coredll/keyboardpro.c) answer for the
 * panel through KeyboardProNative_IsVisible and KeyboardProNative_GetRect.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int left, top, right, bottom; } RECT;
typedef struct { int x, y; } POINT;
typedef struct { int cx, cy; } SIZE;
typedef struct { int x, y, width, height; } MANAGEDRECT; /* System.Drawing.Rectangle */

/* Mono's embedding API, exported by the mono runtime that loads this library. */
typedef struct _MonoObject MonoObject;
extern void *mono_image_loaded(const char *name);
extern void *mono_class_from_name(void *image, const char *name_space, const char *name);
extern void *mono_class_get_method_from_name(void *klass, const char *name, int param_count);
extern MonoObject *mono_runtime_invoke(void *method, void *obj, void **params, MonoObject **exc);
extern void *mono_object_unbox(MonoObject *obj);

/* PanelPlacementType (006 KeyboardProWrapper.cs) */
enum { FormBottom, FormTop, Pos, Auto, ScreenBottom, Center, Floating, Keyboard, Full,
       ActiveControlArea, Dock, ScreenCenter, cBottom, Align_Bottom_Right,
       Top = 0x100, Right = 0x200 };
/* GetParamCodesFlag and SetParamCodesFlag */
enum { GP_Layout = 1, GP_SymbolSet = 2 };
enum { SP_Language = 1, SP_Skin = 2, SP_Layout = 3, SP_TapNotification = 4, SP_SipButton = 11,
       SP_SymbolSet = 16 };

static struct
{
	int created, visible, placed, placement, symbolSet;
	RECT rc;
	POINT pos;
	intptr_t form;
	char language[64], skin[64], layout[64], tapNotification[64];
} panel;

static MonoObject *Invoke(const char *className, const char *method, int argc, void *obj, void **args)
{
	void *image = mono_image_loaded("System.Windows.Forms");
	void *klass = image ? mono_class_from_name(image, "System.Windows.Forms", className) : NULL;
	void *m = klass ? mono_class_get_method_from_name(klass, method, argc) : NULL;
	MonoObject *exc = NULL, *res;
	if (m == NULL)
		return NULL;
	res = mono_runtime_invoke(m, obj, args, &exc);
	return exc ? NULL : res;
}

/* The client area of a control in screen coordinates. */
static int ScreenRect(MonoObject *ctl, RECT *rc)
{
	MonoObject *r = ctl ? Invoke("Control", "get_ClientRectangle", 0, ctl, NULL) : NULL;
	MANAGEDRECT client, *s;
	void *args[1];
	if (r == NULL)
		return 0;
	client = *(MANAGEDRECT *)mono_object_unbox(r);
	args[0] = &client;
	if ((r = Invoke("Control", "RectangleToScreen", 1, ctl, args)) == NULL)
		return 0;
	s = (MANAGEDRECT *)mono_object_unbox(r);
	rc->left = s->x; rc->top = s->y; rc->right = s->x + s->width; rc->bottom = s->y + s->height;
	return 1;
}

static int WorkingArea(RECT *rc)
{
	MonoObject *screen = Invoke("Screen", "get_PrimaryScreen", 0, NULL, NULL);
	MonoObject *r = screen ? Invoke("Screen", "get_WorkingArea", 0, screen, NULL) : NULL;
	MANAGEDRECT *s;
	if (r == NULL)
		return 0;
	s = (MANAGEDRECT *)mono_object_unbox(r);
	rc->left = s->x; rc->top = s->y; rc->right = s->x + s->width; rc->bottom = s->y + s->height;
	return 1;
}

static MonoObject *FormObject(void)
{
	void *args[1] = { &panel.form };
	return panel.form ? Invoke("Control", "FromHandle", 1, NULL, args) : NULL;
}

static void Place(void)
{
	RECT form, screen, ctl;
	MonoObject *f = FormObject(), *active;
	int w = panel.rc.right - panel.rc.left, h = panel.rc.bottom - panel.rc.top, x, y;
	if (!WorkingArea(&screen))
		screen.left = screen.top = 0, screen.right = 800, screen.bottom = 480;
	if (!ScreenRect(f, &form))
		form = screen;
	x = form.left;
	y = form.bottom - h;
	switch (panel.placement)
	{
	case FormBottom: case Auto: case Keyboard: break;
	case FormTop: y = form.top; break;
	case Pos: x = panel.pos.x; y = panel.pos.y; break;
	case ScreenBottom: x = screen.left; y = screen.bottom - h; break;
	case Center:
		x = (form.left + form.right - w) / 2; y = (form.top + form.bottom - h) / 2; break;
	case ScreenCenter:
		x = (screen.left + screen.right - w) / 2; y = (screen.top + screen.bottom - h) / 2; break;
	case cBottom: x = (form.left + form.right - w) / 2; break;
	case Align_Bottom_Right: x = form.right - w; break;
	case Floating: /* a floating panel stays where it is once placed */
		if (panel.placed)
			return;
		x = (form.left + form.right - w) / 2; y = (form.top + form.bottom - h) / 2; break;
	case Full: x = form.left; y = form.top; w = form.right - form.left; h = form.bottom - form.top; break;
	case Dock: w = form.right - form.left; break;
	case ActiveControlArea: /* just below the focused control, or above it when there is no room */
		active = f ? Invoke("ContainerControl", "get_ActiveControl", 0, f, NULL) : NULL;
		if (ScreenRect(active, &ctl))
		{
			x = ctl.left;
			y = ctl.bottom + h <= form.bottom ? ctl.bottom : ctl.top - h;
		}
		break;
	default: /* Top and Right: the form's edges that their flags name */
		x = (panel.placement & Right) ? form.right - w : form.left;
		y = (panel.placement & Top) ? form.top : form.bottom - h;
		break;
	}
	panel.rc.left = x; panel.rc.top = y; panel.rc.right = x + w; panel.rc.bottom = y + h;
	panel.placed = 1;
}

static void Copy(char *to, const char *from, size_t size)
{
	strncpy(to, from ? from : "", size - 1);
	to[size - 1] = 0;
}

int OnInitComponent(intptr_t formHandle)
{
	if (formHandle)
		panel.form = formHandle;
	return 1;
}

void *CreateIMWindow(intptr_t parent, intptr_t instance, const char *language, const char *skin)
{
	if (!panel.created)
	{
		memset(&panel.rc, 0, sizeof panel.rc);
		panel.rc.right = 400;
		panel.rc.bottom = 160;
		panel.visible = panel.placed = panel.placement = panel.symbolSet = 0;
		Copy(panel.layout, "Layout_Text", sizeof panel.layout);
		Copy(panel.tapNotification, "Vibrate", sizeof panel.tapNotification);
	}
	panel.created = 1;
	if (parent)
		panel.form = parent;
	Copy(panel.language, language, sizeof panel.language);
	Copy(panel.skin, skin, sizeof panel.skin);
	return &panel;
}

void *DestroyIMWindow(void *handle)
{
	if (handle == &panel)
		panel.created = panel.visible = 0;
	return NULL;
}

int GetParam(int code, uint16_t *val, int size)
{
	int i;
	if (code == GP_SymbolSet)
		return panel.symbolSet;
	if (code != GP_Layout || !panel.created || val == NULL || size <= 0)
		return 0;
	for (i = 0; panel.layout[i] && i < size - 1; i++)
		val[i] = (unsigned char)panel.layout[i];
	val[i] = 0;
	return 1;
}

int SetParam(int code, const char *val)
{
	intptr_t form;
	switch (code)
	{
	case SP_Language: Copy(panel.language, val, sizeof panel.language); break;
	case SP_Skin:
		Copy(panel.skin, val, sizeof panel.skin);
		Copy(panel.layout, "Layout_Text", sizeof panel.layout);
		break;
	case SP_Layout:
		if (val == NULL || !*val)
			return 0;
		Copy(panel.layout, val, sizeof panel.layout);
		break;
	case SP_TapNotification: Copy(panel.tapNotification, val, sizeof panel.tapNotification); break;
	case SP_SymbolSet: panel.symbolSet = atoi(val ? val : "0"); break;
	case SP_SipButton: /* "<form handle>,<0|1>": the form that has just activated */
		form = val && strchr(val, ',') ? (intptr_t)strtoll(val, NULL, 10) : 0;
		if (form && form != panel.form)
		{
			panel.form = form;
			if (panel.created && panel.placed && panel.placement != Floating)
				Place();
		}
		break;
	}
	return 1;
}

void *MoveIMWindow(void *handle, int placement, POINT p)
{
	if (handle != &panel || !panel.created)
		return NULL;
	panel.placement = placement;
	panel.pos = p;
	Place();
	return handle;
}

void ResizeIMWindow(void *handle, SIZE sz)
{
	if (handle == &panel && panel.created)
	{
		panel.rc.right = panel.rc.left + sz.cx;
		panel.rc.bottom = panel.rc.top + sz.cy;
	}
}

int ShowIMWindow(void *handle, int show)
{
	if (handle != &panel || !panel.created)
		return 0;
	panel.visible = show != 0;
	return 1;
}

int RegisterButtonCallback(const char *buttonName, void *callback, unsigned int flags)
{
	return panel.created;
}

/* For coredll IsWindowVisible and GetWindowRect: -1 when the handle is not the panel. */
int KeyboardProNative_IsVisible(void *handle)
{
	return handle == &panel && panel.created ? panel.visible : -1;
}

int KeyboardProNative_GetRect(void *handle, RECT *rc)
{
	if (handle != &panel || !panel.created)
		return -1;
	*rc = panel.rc;
	return 1;
}
