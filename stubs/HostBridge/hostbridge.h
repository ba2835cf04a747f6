/*
 * HostBridge, native half: lets a C stand-in in stubs/native call a static method of the managed
 * class HostBridge.Host (Host.cs beside this file) inside the running Mono process. Mono's
 * embedding functions are found with dlsym in the process, so nothing is linked. The call runs in
 * the calling thread's application domain (a thread that Mono does not know is attached to the
 * root domain first), and HostBridge.dll is opened from the folder of the stand-in library, where
 * the build puts it (Mono hands back the assembly of that name if the domain has one already).
 * Include it in one .c file per library; everything here is static.
 */
#ifndef _GNU_SOURCE
#define _GNU_SOURCE
#endif
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>

static void *hostbridge_sym(const char *name)
{
    return dlsym(RTLD_DEFAULT, name);
}

/* Calls HostBridge.Host.<method>(args...) and returns a pointer to the value of its boxed result
 * (NULL when Mono, the assembly or the method is missing, or the method threw). */
static void *hostbridge_call(const char *method, int nargs, void **args)
{
    void *(*domain_get)(void) = hostbridge_sym("mono_domain_get");
    void *(*root_domain)(void) = hostbridge_sym("mono_get_root_domain");
    void *(*thread_attach)(void *) = hostbridge_sym("mono_thread_attach");
    void *(*assembly_open)(void *, const char *) = hostbridge_sym("mono_domain_assembly_open");
    void *(*assembly_image)(void *) = hostbridge_sym("mono_assembly_get_image");
    void *(*class_from_name)(void *, const char *, const char *) = hostbridge_sym("mono_class_from_name");
    void *(*method_from_name)(void *, const char *, int) = hostbridge_sym("mono_class_get_method_from_name");
    void *(*runtime_invoke)(void *, void *, void **, void **) = hostbridge_sym("mono_runtime_invoke");
    void *(*object_unbox)(void *) = hostbridge_sym("mono_object_unbox");
    if (!domain_get || !root_domain || !thread_attach || !assembly_open || !assembly_image ||
        !class_from_name || !method_from_name || !runtime_invoke || !object_unbox)
        return NULL;

    void *domain = domain_get();
    if (!domain) {
        domain = root_domain();
        thread_attach(domain);
    }
    char path[1200] = "HostBridge.dll";
    Dl_info info;
    if (dladdr((void *)hostbridge_call, &info) && info.dli_fname && strrchr(info.dli_fname, '/'))
        snprintf(path, sizeof path, "%.*s/HostBridge.dll",
                 (int)(strrchr(info.dli_fname, '/') - info.dli_fname), info.dli_fname);
    void *assembly = assembly_open(domain, path);
    if (!assembly)
        return NULL;
    void *klass = class_from_name(assembly_image(assembly), "HostBridge", "Host");
    void *m = klass ? method_from_name(klass, method, nargs) : NULL;
    if (!m)
        return NULL;
    void *exc = NULL;
    void *result = runtime_invoke(m, NULL, args, &exc);
    return (exc || !result) ? NULL : object_unbox(result);
}
