/* Stand-in for the WinINet connection-state query that the parts import, for Linux. It answers
   from the machine's interfaces: a LAN connection is an interface, other than loopback, that is
   up and running and holds an IPv4 or IPv6 address. As in Windows, the flags describe the
   connection, and the return value (a BOOL) says whether there is one. */
#include <ifaddrs.h>
#include <net/if.h>
#include <stdint.h>
#include <sys/socket.h>

#define INTERNET_CONNECTION_LAN 0x02u
#define INTERNET_CONNECTION_CONFIGURED 0x40u

int32_t InternetGetConnectedState(uint32_t *flags, uint32_t reserved)
{
    struct ifaddrs *list, *i;
    uint32_t state = 0;
    (void)reserved;
    if (getifaddrs(&list) == 0) {
        for (i = list; i; i = i->ifa_next) {
            if (i->ifa_flags & IFF_LOOPBACK) continue;
            state |= INTERNET_CONNECTION_CONFIGURED;
            if ((i->ifa_flags & IFF_UP) && (i->ifa_flags & IFF_RUNNING) && i->ifa_addr
                && (i->ifa_addr->sa_family == AF_INET || i->ifa_addr->sa_family == AF_INET6))
                state |= INTERNET_CONNECTION_LAN;
        }
        freeifaddrs(list);
    }
    if (flags) *flags = state;
    return (state & INTERNET_CONNECTION_LAN) ? 1 : 0;
}
