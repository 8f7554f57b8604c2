/*
 * Stand-in for kernel32.dll's LoadLibrary, GetProcAddress and FreeLibrary, which DriverDW
 * uses to run a native conversion; built into libkernel32.so beside DriverDW.exe, whose .config
 * maps kernel32.dll to it. It hands the calls on to dlopen, dlsym and dlclose.
 */
#include <dlfcn.h>

void *LoadLibrary(const char *dllToLoad)
{
	return dlopen(dllToLoad, RTLD_NOW | RTLD_LOCAL);
}

void *GetProcAddress(void *hModule, const char *procedureName)
{
	return dlsym(hModule, procedureName);
}

int FreeLibrary(void *hModule)
{
	return dlclose(hModule) == 0;
}
