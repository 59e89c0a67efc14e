/*
 * Stand-in for the parts of Windows (user32.dll, wininet.dll, kernel32.dll) that the installer
 * calls through P/Invoke. Windows is the host and is not rebuilt: this shared library only answers
 * those calls on Linux so that the installer's own code runs under Mono. It is mapped in place of
 * the DLLs by $HOME/.mono/config, written by stubs/pc.sh.
 */
#include <ifaddrs.h>
#include <net/if.h>
#include <stdint.h>
#include <sys/statvfs.h>

/* user32: moving the window is Windows' own work and is not done here. */
int ReleaseCapture(void)
{
    return 1;
}

intptr_t SendMessage(void *hwnd, int msg, int wparam, int lparam)
{
    return 0;
}

/* wininet: connected, through a LAN, when an interface other than loopback is up. */
#define INTERNET_CONNECTION_LAN 0x02

int InternetGetConnectedState(int *flags, int reserved)
{
    struct ifaddrs *list, *ifa;
    int connected = 0;
    if (getifaddrs(&list) == 0) {
        for (ifa = list; ifa; ifa = ifa->ifa_next)
            if ((ifa->ifa_flags & IFF_UP) && !(ifa->ifa_flags & IFF_LOOPBACK))
                connected = 1;
        freeifaddrs(list);
    }
    *flags = connected ? INTERNET_CONNECTION_LAN : 0;
    return connected;
}

/* kernel32: a drive path such as "C:\" is relative under Mono and lands in the working folder. */
int GetDiskFreeSpaceEx(const char *dir, uint64_t *freeToCaller, uint64_t *total, uint64_t *totalFree)
{
    struct statvfs fs;
    if (statvfs(".", &fs) != 0)
        return 0;
    if (freeToCaller) *freeToCaller = (uint64_t)fs.f_bavail * fs.f_frsize;
    if (total) *total = (uint64_t)fs.f_blocks * fs.f_frsize;
    if (totalFree) *totalFree = (uint64_t)fs.f_bfree * fs.f_frsize;
    return 1;
}
