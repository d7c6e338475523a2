/* Stand-in for Windows' wininet.dll on Linux: Check.IsInetConnected calls
   InternetGetConnectedState through DllImport("wininet.dll"), which Mono
   loads as libwininet.so from LD_LIBRARY_PATH. */
#include <ifaddrs.h>
#include <net/if.h>
#include <stddef.h>

/* Answers true when a network interface other than loopback is up and running. */
int InternetGetConnectedState(int *flags, int reserved)
{
    struct ifaddrs *list, *a;
    int connected = 0;

    *flags = 0;
    if (getifaddrs(&list) != 0)
        return 0;
    for (a = list; a != NULL; a = a->ifa_next)
        if ((a->ifa_flags & (IFF_UP | IFF_RUNNING | IFF_LOOPBACK)) == (IFF_UP | IFF_RUNNING))
            connected = 1;
    freeifaddrs(list);
    if (connected)
        *flags = 0x02; /* INTERNET_CONNECTION_LAN */
    return connected;
}
