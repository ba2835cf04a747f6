/*
 * Stand-in for the coredll.dll (Windows CE) calls of the monitor program (SELDAVIK.EasyMonitor):
 * task bar, soft input panel, local memory, power status, system parameters, notifications,
 * reboot and free disk space. This host answers as a desktop without those CE parts does: there is
 * no task bar window and no soft input panel, the power comes from the mains with no battery, a
 * reboot request is refused with a line on stderr, and the disk space is that of this machine.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/statvfs.h>

#define LMEM_ZEROINIT 0x40

void *FindWindow(const char *className, const char *windowName)
{
    return NULL;
}

int ShowWindow(void *hwnd, int cmdShow)
{
    return 0;
}

int SipSetCurrentIM(const unsigned char *clsid)
{
    return 1;
}

void SipGetCurrentIM(unsigned char *clsid)
{
    if (clsid) memset(clsid, 0, 16);
}

void *LocalAlloc(int flags, int cb)
{
    return (flags & LMEM_ZEROINIT) ? calloc(1, cb > 0 ? cb : 1) : malloc(cb > 0 ? cb : 1);
}

void *LocalFree(void *p)
{
    free(p);
    return NULL;
}

int GetLastError(void)
{
    return 0;
}

/* SYSTEM_POWER_STATUS_EX: on the mains (ACLineStatus 1), no battery (flag 128, 255 % = unknown). */
typedef struct {
    uint8_t ACLineStatus, BatteryFlag, BatteryLifePercent, Reserved1;
    uint32_t BatteryLifeTime, BatteryFullLifeTime;
    uint8_t Reserved2, BackupBatteryFlag, BackupBatteryLifePercent, Reserved3;
    uint32_t BackupBatteryLifeTime, BackupBatteryFullLifeTime;
} POWER_STATUS;

int GetSystemPowerStatusEx(POWER_STATUS *status, int update)
{
    if (!status) return 0;
    memset(status, 0, sizeof(*status));
    status->ACLineStatus = 1;
    status->BatteryFlag = 128;
    status->BatteryLifePercent = 255;
    status->BatteryLifeTime = status->BatteryFullLifeTime = 0xFFFFFFFF;
    status->BackupBatteryFlag = 128;
    status->BackupBatteryLifePercent = 255;
    status->BackupBatteryLifeTime = status->BackupBatteryFullLifeTime = 0xFFFFFFFF;
    return 1;
}

/* SPI_GETACLINESTATUS as the program names it (SYSTEM_PARAMETERS_INFO_ACTION): the mains line is on. */
#define SPI_GETACLINESTATUS 0x1001

int SystemParametersInfo(unsigned int action, unsigned int param, void *pv, unsigned int winIni)
{
    if (action == SPI_GETACLINESTATUS && pv) {
        *(int32_t *)pv = 1;
        return 1;
    }
    return 0;
}

/* No notification tray here: the bubble is accepted and not shown. */
void SHNotificationAdd(void *data)
{
}

void SetCleanRebootFlag(void)
{
}

int KernelIoControl(unsigned int code, void *in, unsigned int inSize, void *out, unsigned int outSize, unsigned int *returned)
{
    fprintf(stderr, "coredll stand-in: KernelIoControl 0x%X (reboot) refused, this host is not rebooted\n", code);
    return 0;
}

int GetDiskFreeSpaceEx(const char *dir, uint64_t *freeToCaller, uint64_t *total, uint64_t *totalFree)
{
    struct statvfs st;
    char path[4096];
    size_t i;
    snprintf(path, sizeof(path), "%s", dir && *dir ? dir : "/");
    for (i = 0; path[i]; i++) if (path[i] == '\\') path[i] = '/';
    if (statvfs(path, &st) != 0) return 0;
    if (freeToCaller) *freeToCaller = (uint64_t)st.f_bavail * st.f_frsize;
    if (total) *total = (uint64_t)st.f_blocks * st.f_frsize;
    if (totalFree) *totalFree = (uint64_t)st.f_bfree * st.f_frsize;
    return 1;
}
