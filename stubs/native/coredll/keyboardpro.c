/*
 * Stand-in for coredll IsWindowVisible and GetWindowRect, which 006_RenvarenControlsKeyboardPro
 * calls for its keyboard panel only. The panel lives in the stand-in of
 * Renvaren.KeyboardPro.Native.dll (stubs/native/Renvaren.KeyboardPro.Native), which sits beside
 * this library; these calls ask it. Any other window is answered as an unknown one: not visible,
 * no rectangle.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <string.h>

typedef struct { int left, top, right, bottom; } KBP_RECT;

/* A function of the panel library, once that library is loaded (it is, once a panel exists). */
static void *PanelFunction(const char *name)
{
	Dl_info info;
	char path[4096];
	char *slash;
	void *lib, *fn;
	if (!dladdr((void *)PanelFunction, &info) || info.dli_fname == NULL
		|| strlen(info.dli_fname) + 40 > sizeof path)
		return NULL;
	strcpy(path, info.dli_fname);
	slash = strrchr(path, '/');
	strcpy(slash ? slash + 1 : path, "libRenvaren.KeyboardPro.Native.so");
	lib = dlopen(path, RTLD_LAZY | RTLD_NOLOAD);
	if (lib == NULL)
		return NULL;
	fn = dlsym(lib, name);
	dlclose(lib);
	return fn;
}

int IsWindowVisible(void *hwnd)
{
	int (*isVisible)(void *) = (int (*)(void *))PanelFunction("KeyboardProNative_IsVisible");
	int visible = isVisible ? isVisible(hwnd) : -1;
	return visible > 0;
}

int GetWindowRect(void *hwnd, KBP_RECT *rc)
{
	int (*getRect)(void *, KBP_RECT *) = (int (*)(void *, KBP_RECT *))PanelFunction("KeyboardProNative_GetRect");
	return getRect && getRect(hwnd, rc) > 0;
}
