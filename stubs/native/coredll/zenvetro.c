/*
 * Stand-in for LoadLibrary of coredll.dll (Windows CE), also reached for kernel32.dll through
 * ZenveTro.dll.config. It loads a library by its Windows name the way Mono finds a DllImport:
 * the name, then <name without .dll>.so and lib<name without .dll>.so, beside this library
 * first. A system library that this host has no file for (such as riched20.dll) gets a handle
 * that stands for it, as it would be found on the device.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>

static char zenvetroSystemLibrary;

void *LoadLibrary(const char *name)
{
    char dir[1024] = ".", base[256], path[1400];
    Dl_info info;
    if (!name || !*name) return NULL;
    if (dladdr((void *)LoadLibrary, &info) && info.dli_fname && strrchr(info.dli_fname, '/')) {
        snprintf(dir, sizeof dir, "%s", info.dli_fname);
        *strrchr(dir, '/') = 0;
    }
    const char *file = strrchr(name, '\\') ? strrchr(name, '\\') + 1 : name;
    snprintf(base, sizeof base, "%s", file);
    size_t n = strlen(base);
    if (n > 4 && strcasecmp(base + n - 4, ".dll") == 0) base[n - 4] = 0;
    const char *forms[] = { "%s/%s", "%s/%s.so", "%s/lib%s.so" };
    for (int i = 0; i < 3; i++) {
        snprintf(path, sizeof path, forms[i], dir, i ? base : file);
        void *h = dlopen(path, RTLD_NOW);
        if (h) return h;
    }
    void *h = dlopen(file, RTLD_NOW);
    return h ? h : &zenvetroSystemLibrary;
}
