/*
 * Stand-in for iphlpapi.dll as the monitor program (SELDAVIK.EasyMonitor) calls it: the ICMP echo
 * (ping) before it connects to a device, and the list of this machine's network adapters shown in
 * its connection error text. The ping sends nothing on the network: an address of this machine
 * (127.x.x.x) answers at once, any other address stays silent until the timeout, as an
 * unreachable device does. GetAdaptersInfo lists this machine's IPv4 interfaces.
 */
#include <ifaddrs.h>
#include <net/if.h>
#include <netinet/in.h>
#include <arpa/inet.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

static int icmpHandle;

void *IcmpCreateFile(void)
{
    return &icmpHandle;
}

int IcmpCloseHandle(void *h)
{
    return h == &icmpHandle;
}

/* ICMP_ECHO_REPLY: Address, Status, RoundTripTime, DataSize, Reserved, Data, Options. */
typedef struct {
    uint32_t Address, Status, RoundTripTime;
    uint16_t DataSize, Reserved;
    void *Data;
} ECHO_REPLY;

unsigned int IcmpSendEcho(void *h, uint32_t destination, const void *request, int16_t requestSize,
                          void *options, unsigned char *reply, int replySize, int timeout)
{
    ECHO_REPLY r;
    if (h != &icmpHandle || !reply || replySize < (int)sizeof(r)) return 0;
    /* The address is in network order: its first byte in memory is the first number. */
    if (((unsigned char *)&destination)[0] != 127) {
        if (timeout > 0) usleep((useconds_t)timeout * 1000);
        return 0;
    }
    memcpy(&r, reply, sizeof(r));
    r.Address = destination;
    r.Status = 0;
    r.RoundTripTime = 0;
    r.DataSize = (uint16_t)(requestSize > 0 ? requestSize : 0);
    memcpy(reply, &r, sizeof(r));
    return 1;
}

/* IP_ADAPTER_INFO with the field sizes of the Windows header (IP_ADAPTER_INFO in the program). */
typedef struct IP_ADDR_STRING {
    struct IP_ADDR_STRING *Next;
    char IpAddress[16];
    char IpMask[16];
    uint32_t Context;
} IP_ADDR_STRING;

typedef struct IP_ADAPTER_INFO {
    struct IP_ADAPTER_INFO *Next;
    uint32_t ComboIndex;
    char AdapterName[260];
    char Description[132];
    uint32_t AddressLength;
    unsigned char Address[8];
    uint32_t Index, Type, DhcpEnabled;
    void *CurrentIpAddress;
    IP_ADDR_STRING IpAddressList, GatewayList, DhcpServer;
    int32_t HaveWins;
    IP_ADDR_STRING PrimaryWinsServer, SecondaryWinsServer;
    int64_t LeaseObtained, LeaseExpires;
} IP_ADAPTER_INFO;

#define ERROR_BUFFER_OVERFLOW 111
#define ERROR_NO_DATA 232

int GetAdaptersInfo(IP_ADAPTER_INFO *info, int *size)
{
    struct ifaddrs *list, *a;
    int count = 0, i = 0;
    if (!size || getifaddrs(&list) != 0) return ERROR_NO_DATA;
    for (a = list; a; a = a->ifa_next)
        if (a->ifa_addr && a->ifa_addr->sa_family == AF_INET) count++;
    if (count == 0) { freeifaddrs(list); return ERROR_NO_DATA; }
    if (!info || *size < count * (int)sizeof(IP_ADAPTER_INFO)) {
        *size = count * (int)sizeof(IP_ADAPTER_INFO);
        freeifaddrs(list);
        return ERROR_BUFFER_OVERFLOW;
    }
    memset(info, 0, count * sizeof(IP_ADAPTER_INFO));
    for (a = list; a; a = a->ifa_next) {
        IP_ADAPTER_INFO *p;
        if (!a->ifa_addr || a->ifa_addr->sa_family != AF_INET) continue;
        p = &info[i];
        p->Next = i + 1 < count ? &info[i + 1] : NULL;
        p->ComboIndex = p->Index = if_nametoindex(a->ifa_name);
        snprintf(p->AdapterName, sizeof(p->AdapterName), "%s", a->ifa_name);
        snprintf(p->Description, sizeof(p->Description), "%s", a->ifa_name);
        p->Type = (a->ifa_flags & IFF_LOOPBACK) ? 24 : 6;
        inet_ntop(AF_INET, &((struct sockaddr_in *)a->ifa_addr)->sin_addr, p->IpAddressList.IpAddress, 16);
        if (a->ifa_netmask)
            inet_ntop(AF_INET, &((struct sockaddr_in *)a->ifa_netmask)->sin_addr, p->IpAddressList.IpMask, 16);
        strcpy(p->GatewayList.IpAddress, "0.0.0.0");
        strcpy(p->GatewayList.IpMask, "0.0.0.0");
        i++;
    }
    freeifaddrs(list);
    return 0;
}
