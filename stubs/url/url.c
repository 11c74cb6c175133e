/* Stand-in for Windows' url.dll: only InetIsOffline, which StripViewer calls through
   DllImport("url.dll") and Mono finds as liburl.so beside the program. */
#include <ifaddrs.h>
#include <net/if.h>
#include <stddef.h>

/* 1 when no network interface other than loopback is up, else 0. */
int InetIsOffline(int flags)
{
    struct ifaddrs *list, *entry;
    int offline = 1;

    (void)flags;
    if (getifaddrs(&list) != 0)
        return 1;
    for (entry = list; entry != NULL; entry = entry->ifa_next)
        if ((entry->ifa_flags & IFF_UP) && !(entry->ifa_flags & IFF_LOOPBACK))
            offline = 0;
    freeifaddrs(list);
    return offline;
}
