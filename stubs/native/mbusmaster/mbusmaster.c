/*
 * Stand-in for libmbusmaster.dll, the native Modbus master library that 011_ZenveTro wraps
 * (not in the repository and not to be had). Written from 011's callers: every mbusMaster_*
 * function it imports. It speaks real Modbus: RTU (CRC-16) and ASCII (LRC) on a serial port
 * opened with termios, Modbus TCP (MBAP) and RTU over TCP on sockets, with timeout, retries,
 * poll delay, word order for 32-bit values, counters, exception replies and UTF-16 error texts.
 * Results are the FTALK_* codes of BusProtocolErrors.cs (0 = success). References are 1-based.
 */
#include <errno.h>
#include <fcntl.h>
#include <netdb.h>
#include <netinet/in.h>
#include <netinet/tcp.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/ioctl.h>
#include <sys/socket.h>
#include <termios.h>
#include <time.h>
#include <uchar.h>
#include <unistd.h>

enum { RTU, ASCII, TCP, RTUTCP };
enum {
    SUCCESS = 0, ILLEGAL_ARGUMENT = 1, ILLEGAL_STATE = 2,
    IO_ERROR = 0x41, OPEN_ERR = 0x42, PORT_ALREADY_OPEN = 0x43, TCPIP_CONNECT_ERR = 0x44,
    CONNECTION_WAS_CLOSED = 0x45, SOCKET_LIB_ERROR = 0x46, PORT_NO_ACCESS = 0x4a, PORT_NOT_AVAIL = 0x4b,
    CHECKSUM_ERROR = 0x81, INVALID_FRAME = 0x82, INVALID_REPLY = 0x83, REPLY_TIMEOUT = 0x84,
    SEND_TIMEOUT = 0x85, MBUS_EXCEPTION = 0xa0
};

typedef struct {
    int kind, fd;
    int timeout, pollDelay, retryCnt;
    int bigEndianInts, swappedFloats;
    uint16_t tcpPort, transId;
    int total, success;
    int64_t lastOk;
    pthread_mutex_t lock;
} Mbus;

static int64_t nowMs(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (int64_t)ts.tv_sec * 1000 + ts.tv_nsec / 1000000;
}

static int clamp(int v, int lo, int hi) { return v < lo ? lo : v > hi ? hi : v; }

static uint16_t crc16(const uint8_t *b, int n)
{
    uint16_t crc = 0xFFFF;
    for (int i = 0; i < n; i++) {
        crc ^= b[i];
        for (int k = 0; k < 8; k++)
            crc = (crc & 1) ? (crc >> 1) ^ 0xA001 : crc >> 1;
    }
    return crc;
}

static uint8_t lrc(const uint8_t *b, int n)
{
    uint8_t s = 0;
    for (int i = 0; i < n; i++) s += b[i];
    return (uint8_t)-s;
}

/* ---- the bytes on the line, bounded by a deadline ---- */

static int waitFd(int fd, short ev, int64_t deadline)
{
    for (;;) {
        int ms = (int)(deadline - nowMs());
        if (ms < 0) ms = 0;
        struct pollfd pf = { fd, ev, 0 };
        int r = poll(&pf, 1, ms);
        if (r > 0) return 1;
        if (r == 0) return 0;
        if (errno != EINTR) return -1;
    }
}

static int sendAll(Mbus *m, const uint8_t *b, int n)
{
    int64_t deadline = nowMs() + m->timeout;
    while (n > 0) {
        int w = waitFd(m->fd, POLLOUT, deadline);
        if (w == 0) return SEND_TIMEOUT;
        if (w < 0) return IO_ERROR;
        ssize_t k = write(m->fd, b, n);
        if (k < 0 && (errno == EAGAIN || errno == EINTR)) continue;
        if (k <= 0) return m->kind >= TCP ? CONNECTION_WAS_CLOSED : IO_ERROR;
        b += k; n -= (int)k;
    }
    return SUCCESS;
}

static int recvN(Mbus *m, uint8_t *b, int n, int64_t deadline)
{
    while (n > 0) {
        int w = waitFd(m->fd, POLLIN, deadline);
        if (w == 0) return REPLY_TIMEOUT;
        if (w < 0) return IO_ERROR;
        ssize_t k = read(m->fd, b, n);
        if (k < 0 && (errno == EAGAIN || errno == EINTR)) continue;
        if (k == 0 && m->kind >= TCP) return CONNECTION_WAS_CLOSED;
        if (k <= 0) return IO_ERROR;
        b += k; n -= (int)k;
    }
    return SUCCESS;
}

static void drain(Mbus *m)
{
    uint8_t junk[256];
    if (m->kind < TCP) tcflush(m->fd, TCIFLUSH);
    while (read(m->fd, junk, sizeof junk) > 0) {}
}

/* Length of a reply PDU from its first bytes (function code, then the byte count). */
static int pduLen(const uint8_t *pdu)
{
    if (pdu[0] & 0x80) return 2;
    switch (pdu[0]) {
    case 1: case 2: case 3: case 4: case 0x17: return 2 + pdu[1];
    case 7: return 2;
    case 0x16: return 7;
    default: return 5;
    }
}

static int hexVal(uint8_t c)
{
    if (c >= '0' && c <= '9') return c - '0';
    if (c >= 'A' && c <= 'F') return c - 'A' + 10;
    if (c >= 'a' && c <= 'f') return c - 'a' + 10;
    return -1;
}

/* Reads one reply into adu (address or unit id first, then the PDU); returns its PDU length in *len. */
static int recvReply(Mbus *m, uint8_t *adu, int *len, int64_t deadline)
{
    int r;
    if (m->kind == RTU || m->kind == RTUTCP) {
        if ((r = recvN(m, adu, 3, deadline))) return r;
        int n = pduLen(adu + 1);
        if ((r = recvN(m, adu + 3, n - 2 + 2, deadline))) return r;
        uint16_t crc = crc16(adu, 1 + n);
        if (adu[1 + n] != (crc & 0xFF) || adu[2 + n] != (crc >> 8)) return CHECKSUM_ERROR;
        *len = n;
        return SUCCESS;
    }
    if (m->kind == TCP) {
        uint8_t h[7];
        for (;;) {
            if ((r = recvN(m, h, 7, deadline))) return r;
            int n = (h[4] << 8 | h[5]) - 1;
            if (n < 2 || n > 253 || h[2] || h[3]) return INVALID_FRAME;
            if ((r = recvN(m, adu + 1, n, deadline))) return r;
            if ((h[0] << 8 | h[1]) != m->transId) continue; /* a late reply to an earlier request */
            adu[0] = h[6];
            *len = n;
            return SUCCESS;
        }
    }
    uint8_t c = 0, text[520];
    int n = 0;
    do { if ((r = recvN(m, &c, 1, deadline))) return r; } while (c != ':');
    for (;;) {
        if ((r = recvN(m, &c, 1, deadline))) return r;
        if (c == '\n') break;
        if (n == sizeof text) return INVALID_FRAME;
        text[n++] = c;
    }
    if (n < 7 || text[n - 1] != '\r' || (n - 1) % 2) return INVALID_FRAME;
    n = (n - 1) / 2;
    for (int i = 0; i < n; i++) {
        int hi = hexVal(text[2 * i]), lo = hexVal(text[2 * i + 1]);
        if (hi < 0 || lo < 0) return INVALID_FRAME;
        adu[i] = (uint8_t)(hi << 4 | lo);
    }
    if (lrc(adu, n - 1) != adu[n - 1]) return CHECKSUM_ERROR;
    *len = n - 2;
    return SUCCESS;
}

static int sendRequest(Mbus *m, int slave, const uint8_t *pdu, int n)
{
    uint8_t f[600];
    int k = 0;
    if (m->kind == TCP) {
        m->transId++;
        f[k++] = m->transId >> 8; f[k++] = m->transId & 0xFF; f[k++] = 0; f[k++] = 0;
        f[k++] = (n + 1) >> 8; f[k++] = (n + 1) & 0xFF; f[k++] = slave;
        memcpy(f + k, pdu, n); k += n;
    } else if (m->kind == ASCII) {
        static const char hex[] = "0123456789ABCDEF";
        uint8_t raw[300];
        raw[0] = slave; memcpy(raw + 1, pdu, n); raw[n + 1] = lrc(raw, n + 1);
        f[k++] = ':';
        for (int i = 0; i < n + 2; i++) { f[k++] = hex[raw[i] >> 4]; f[k++] = hex[raw[i] & 15]; }
        f[k++] = '\r'; f[k++] = '\n';
    } else {
        f[k++] = slave; memcpy(f + k, pdu, n); k += n;
        uint16_t crc = crc16(f, k);
        f[k++] = crc & 0xFF; f[k++] = crc >> 8;
    }
    return sendAll(m, f, k);
}

/* One request and its reply, with poll delay and retries. On success the reply PDU is in reply
   and must be replyLen bytes long. */
static int transact(Mbus *m, int slave, const uint8_t *pdu, int n, uint8_t *reply, int replyLen)
{
    if (!m) return ILLEGAL_ARGUMENT;
    if (slave < 0 || slave > 255) return ILLEGAL_ARGUMENT;
    pthread_mutex_lock(&m->lock);
    int r = ILLEGAL_STATE;
    if (m->fd < 0) goto done;
    int64_t wait = m->lastOk + m->pollDelay - nowMs();
    if (m->lastOk && wait > 0) usleep((useconds_t)wait * 1000);
    m->total++;
    for (int attempt = 0; attempt <= m->retryCnt; attempt++) {
        drain(m);
        if ((r = sendRequest(m, slave, pdu, n))) break;
        if (slave == 0 && m->kind != TCP) break; /* broadcast: no reply */
        uint8_t adu[300];
        int len = 0;
        r = recvReply(m, adu, &len, nowMs() + m->timeout);
        if (r == SUCCESS) {
            if (adu[0] != slave || (adu[1] & 0x7F) != pdu[0]) r = INVALID_REPLY;
            else if (adu[1] & 0x80) { r = adu[2] >= 1 && adu[2] <= 4 ? MBUS_EXCEPTION + adu[2] : MBUS_EXCEPTION; break; }
            else if (len != replyLen) r = INVALID_REPLY;
            else { memcpy(reply, adu + 1, len); break; }
        }
        if (r == CONNECTION_WAS_CLOSED || r == IO_ERROR || r == SEND_TIMEOUT) break;
    }
    if (r == CONNECTION_WAS_CLOSED) { close(m->fd); m->fd = -1; }
    if (r == SUCCESS) { m->success++; m->lastOk = nowMs(); }
done:
    pthread_mutex_unlock(&m->lock);
    return r;
}

static int badRange(int ref, int cnt, int max)
{
    return ref < 1 || cnt < 1 || cnt > max || ref - 1 + cnt > 0x10000;
}

static int head(uint8_t *pdu, int fc, int ref, int cnt)
{
    pdu[0] = fc;
    pdu[1] = (ref - 1) >> 8; pdu[2] = (ref - 1) & 0xFF;
    pdu[3] = cnt >> 8; pdu[4] = cnt & 0xFF;
    return 5;
}

static int readBits(Mbus *m, int fc, int slave, int ref, int *arr, int cnt)
{
    uint8_t pdu[5], reply[260];
    if (badRange(ref, cnt, 2000) || !arr) return ILLEGAL_ARGUMENT;
    head(pdu, fc, ref, cnt);
    int r = transact(m, slave, pdu, 5, reply, 2 + (cnt + 7) / 8);
    if (r == SUCCESS)
        for (int i = 0; i < cnt; i++) arr[i] = (reply[2 + i / 8] >> (i % 8)) & 1;
    return r;
}

static int readRegs(Mbus *m, int fc, int slave, int ref, uint16_t *arr, int cnt)
{
    uint8_t pdu[5], reply[260];
    if (badRange(ref, cnt, 125) || !arr) return ILLEGAL_ARGUMENT;
    head(pdu, fc, ref, cnt);
    int r = transact(m, slave, pdu, 5, reply, 2 + 2 * cnt);
    if (r == SUCCESS)
        for (int i = 0; i < cnt; i++) arr[i] = reply[2 + 2 * i] << 8 | reply[3 + 2 * i];
    return r;
}

static int writeRegs(Mbus *m, int slave, int ref, const uint16_t *arr, int cnt)
{
    uint8_t pdu[260], reply[5];
    if (badRange(ref, cnt, 123) || !arr) return ILLEGAL_ARGUMENT;
    head(pdu, 0x10, ref, cnt);
    pdu[5] = 2 * cnt;
    for (int i = 0; i < cnt; i++) { pdu[6 + 2 * i] = arr[i] >> 8; pdu[7 + 2 * i] = arr[i] & 0xFF; }
    return transact(m, slave, pdu, 6 + 2 * cnt, reply, 5);
}

/* 32-bit values: two registers each, the low word first unless swapped; kind 0 int, 1 float, 2 mod 10000 */
static int read32(Mbus *m, int fc, int slave, int ref, void *arr, int cnt, int kind)
{
    uint16_t w[124];
    if (!m) return ILLEGAL_ARGUMENT;
    if (cnt < 1 || cnt > 62) return ILLEGAL_ARGUMENT;
    int r = readRegs(m, fc, slave, ref, w, 2 * cnt);
    int swap = kind == 1 ? m->swappedFloats : m->bigEndianInts;
    for (int i = 0; r == SUCCESS && i < cnt; i++) {
        uint16_t hi = w[2 * i + !swap], lo = w[2 * i + swap];
        uint32_t v = (uint32_t)hi << 16 | lo;
        if (kind == 2) v = (uint32_t)((int16_t)hi * 10000 + (int16_t)lo);
        memcpy((uint32_t *)arr + i, &v, 4);
    }
    return r;
}

static int write32(Mbus *m, int slave, int ref, const void *arr, int cnt, int kind)
{
    uint16_t w[122];
    if (!m || !arr) return ILLEGAL_ARGUMENT;
    if (cnt < 1 || cnt > 61) return ILLEGAL_ARGUMENT;
    int swap = kind == 1 ? m->swappedFloats : m->bigEndianInts;
    for (int i = 0; i < cnt; i++) {
        uint32_t v;
        memcpy(&v, (const uint32_t *)arr + i, 4);
        if (kind == 2) v = (uint32_t)((int32_t)v / 10000) << 16 | (uint16_t)((int32_t)v % 10000);
        w[2 * i + !swap] = v >> 16;
        w[2 * i + swap] = v & 0xFFFF;
    }
    return writeRegs(m, slave, ref, w, 2 * cnt);
}

/* ---- protocol objects ---- */

static Mbus *create(int kind)
{
    Mbus *m = calloc(1, sizeof *m);
    if (!m) return NULL;
    m->kind = kind;
    m->fd = -1;
    m->timeout = 1000;
    m->tcpPort = kind == RTUTCP ? 1100 : 502;
    pthread_mutex_init(&m->lock, NULL);
    return m;
}

void *mbusMaster_createRtuProtocol(void) { return create(RTU); }
void *mbusMaster_createAsciiProtocol(void) { return create(ASCII); }
void *mbusMaster_createTcpProtocol(void) { return create(TCP); }
void *mbusMaster_createRtuOverTcpProtocol(void) { return create(RTUTCP); }

void mbusMaster_closeProtocol(Mbus *m)
{
    if (!m) return;
    pthread_mutex_lock(&m->lock);
    if (m->fd >= 0) close(m->fd);
    m->fd = -1;
    pthread_mutex_unlock(&m->lock);
}

void mbusMaster_destroyProtocol(Mbus *m)
{
    if (!m) return;
    mbusMaster_closeProtocol(m);
    pthread_mutex_destroy(&m->lock);
    free(m);
}

int mbusMaster_isOpen(Mbus *m) { return m && m->fd >= 0 ? 1 : 0; }

static void narrow(const char16_t *s, char *out, int size)
{
    int i = 0;
    for (; s && s[i] && i < size - 1; i++) out[i] = s[i] < 128 ? (char)s[i] : '?';
    out[i] = 0;
}

/* termios2 with a free baud rate (BOTHER), for rates termios has no constant for (14400, 56000) */
struct termios2x { tcflag_t c_iflag, c_oflag, c_cflag, c_lflag; cc_t c_line, c_cc[19]; speed_t c_ispeed, c_ospeed; };

static speed_t speedOf(int baud)
{
    static const int rates[] = { 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200, 230400 };
    static const speed_t codes[] = { B1200, B2400, B4800, B9600, B19200, B38400, B57600, B115200, B230400 };
    for (int i = 0; i < 9; i++) if (rates[i] == baud) return codes[i];
    return 0;
}

int mbusMaster_openSerialProtocol(Mbus *m, const char16_t *portName, int baudRate, int dataBits, int stopBits, int parity)
{
    char name[256];
    if (!m || !portName) return ILLEGAL_ARGUMENT;
    if (m->kind >= TCP) return ILLEGAL_STATE;
    if (baudRate <= 0 || (dataBits != 7 && dataBits != 8) || (stopBits != 1 && stopBits != 2) || parity < 0 || parity > 2)
        return ILLEGAL_ARGUMENT;
    if (m->fd >= 0) return PORT_ALREADY_OPEN;
    narrow(portName, name, sizeof name);
    size_t n = strlen(name);
    if (n && name[n - 1] == ':') name[n - 1] = 0; /* "COM1:" style names from Windows CE */
    int fd = open(name, O_RDWR | O_NOCTTY | O_NONBLOCK);
    if (fd < 0) return errno == EACCES ? PORT_NO_ACCESS : (errno == ENOENT || errno == ENXIO || errno == ENODEV) ? PORT_NOT_AVAIL : OPEN_ERR;
    struct termios t;
    if (tcgetattr(fd, &t) < 0) { close(fd); return OPEN_ERR; }
    cfmakeraw(&t);
    t.c_cflag &= ~(CSIZE | CSTOPB | PARENB | PARODD | CRTSCTS);
    t.c_cflag |= CLOCAL | CREAD | (dataBits == 7 ? CS7 : CS8) | (stopBits == 2 ? CSTOPB : 0);
    if (parity) t.c_cflag |= PARENB | (parity == 1 ? PARODD : 0);
    t.c_cc[VMIN] = 0;
    t.c_cc[VTIME] = 0;
    speed_t sp = speedOf(baudRate);
    if (sp) cfsetspeed(&t, sp);
    if (tcsetattr(fd, TCSANOW, &t) < 0) { close(fd); return OPEN_ERR; }
    struct termios2x t2;
    if (!sp && ioctl(fd, _IOR('T', 0x2A, struct termios2x), &t2) == 0) {
        t2.c_cflag = (t2.c_cflag & ~0010017) | 0010000;
        t2.c_ispeed = t2.c_ospeed = (speed_t)baudRate;
        ioctl(fd, _IOW('T', 0x2B, struct termios2x), &t2);
    }
    tcflush(fd, TCIOFLUSH);
    pthread_mutex_lock(&m->lock);
    m->fd = fd;
    pthread_mutex_unlock(&m->lock);
    return SUCCESS;
}

int mbusMaster_enableRs485Mode(Mbus *m, int rtsDelay)
{
    /* direction control by RTS has no meaning on the pseudo-terminal this runs on */
    if (!m || rtsDelay < 0) return ILLEGAL_ARGUMENT;
    return m->kind < TCP ? SUCCESS : ILLEGAL_STATE;
}

int mbusMaster_openTcpProtocol(Mbus *m, const char16_t *hostName)
{
    char host[256], port[8];
    struct addrinfo hints = { 0 }, *res = NULL;
    if (!m || !hostName) return ILLEGAL_ARGUMENT;
    if (m->kind < TCP) return ILLEGAL_STATE;
    if (m->fd >= 0) return PORT_ALREADY_OPEN;
    narrow(hostName, host, sizeof host);
    snprintf(port, sizeof port, "%u", m->tcpPort);
    hints.ai_family = AF_UNSPEC;
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host, port, &hints, &res) != 0 || !res) return TCPIP_CONNECT_ERR;
    int fd = socket(res->ai_family, SOCK_STREAM, 0);
    if (fd < 0) { freeaddrinfo(res); return SOCKET_LIB_ERROR; }
    fcntl(fd, F_SETFL, O_NONBLOCK);
    int ok = connect(fd, res->ai_addr, res->ai_addrlen) == 0;
    freeaddrinfo(res);
    if (!ok && errno == EINPROGRESS && waitFd(fd, POLLOUT, nowMs() + m->timeout) == 1) {
        int err = 0;
        socklen_t l = sizeof err;
        ok = getsockopt(fd, SOL_SOCKET, SO_ERROR, &err, &l) == 0 && err == 0;
    }
    if (!ok) { close(fd); return TCPIP_CONNECT_ERR; }
    int one = 1;
    setsockopt(fd, IPPROTO_TCP, TCP_NODELAY, &one, sizeof one);
    pthread_mutex_lock(&m->lock);
    m->fd = fd;
    pthread_mutex_unlock(&m->lock);
    return SUCCESS;
}

int mbusMaster_setTcpPort(Mbus *m, short portNo)
{
    if (!m) return ILLEGAL_ARGUMENT;
    m->tcpPort = (uint16_t)portNo;
    return SUCCESS;
}

short mbusMaster_getTcpPort(Mbus *m) { return m ? (short)m->tcpPort : 0; }

/* ---- settings and counters ---- */

int mbusMaster_setTimeout(Mbus *m, int v) { if (!m) return -1; return m->timeout = clamp(v, 1, 3600000); }
int mbusMaster_getTimeout(Mbus *m) { return m ? m->timeout : -1; }
int mbusMaster_setPollDelay(Mbus *m, int v) { if (!m) return -1; return m->pollDelay = clamp(v, 0, 3600000); }
int mbusMaster_getPollDelay(Mbus *m) { return m ? m->pollDelay : -1; }
int mbusMaster_setRetryCnt(Mbus *m, int v) { if (!m) return -1; return m->retryCnt = clamp(v, 0, 255); }
int mbusMaster_getRetryCnt(Mbus *m) { return m ? m->retryCnt : -1; }
int mbusMaster_getTotalCounter(Mbus *m) { return m ? m->total : 0; }
void mbusMaster_resetTotalCounter(Mbus *m) { if (m) m->total = 0; }
int mbusMaster_getSuccessCounter(Mbus *m) { return m ? m->success : 0; }
void mbusMaster_resetSuccessCounter(Mbus *m) { if (m) m->success = 0; }
void mbusMaster_configureBigEndianInts(Mbus *m) { if (m) m->bigEndianInts = 1; }
void mbusMaster_configureLittleEndianInts(Mbus *m) { if (m) m->bigEndianInts = 0; }
void mbusMaster_configureSwappedFloats(Mbus *m) { if (m) m->swappedFloats = 1; }
void mbusMaster_configureIeeeFloats(Mbus *m) { if (m) m->swappedFloats = 0; }

/* ---- Modbus functions ---- */

int mbusMaster_readCoils(Mbus *m, int slave, int ref, int *arr, int cnt) { return readBits(m, 1, slave, ref, arr, cnt); }
int mbusMaster_readInputDiscretes(Mbus *m, int slave, int ref, int *arr, int cnt) { return readBits(m, 2, slave, ref, arr, cnt); }
int mbusMaster_readMultipleRegisters(Mbus *m, int slave, int ref, short *arr, int cnt) { return readRegs(m, 3, slave, ref, (uint16_t *)arr, cnt); }
int mbusMaster_readInputRegisters(Mbus *m, int slave, int ref, short *arr, int cnt) { return readRegs(m, 4, slave, ref, (uint16_t *)arr, cnt); }
int mbusMaster_readMultipleLongInts(Mbus *m, int slave, int ref, int *arr, int cnt) { return read32(m, 3, slave, ref, arr, cnt, 0); }
int mbusMaster_readInputLongInts(Mbus *m, int slave, int ref, int *arr, int cnt) { return read32(m, 4, slave, ref, arr, cnt, 0); }
int mbusMaster_readMultipleFloats(Mbus *m, int slave, int ref, float *arr, int cnt) { return read32(m, 3, slave, ref, arr, cnt, 1); }
int mbusMaster_readInputFloats(Mbus *m, int slave, int ref, float *arr, int cnt) { return read32(m, 4, slave, ref, arr, cnt, 1); }
int mbusMaster_readMultipleMod10000(Mbus *m, int slave, int ref, int *arr, int cnt) { return read32(m, 3, slave, ref, arr, cnt, 2); }
int mbusMaster_readInputMod10000(Mbus *m, int slave, int ref, int *arr, int cnt) { return read32(m, 4, slave, ref, arr, cnt, 2); }
int mbusMaster_writeMultipleRegisters(Mbus *m, int slave, int ref, short *arr, int cnt) { return writeRegs(m, slave, ref, (uint16_t *)arr, cnt); }
int mbusMaster_writeMultipleLongInts(Mbus *m, int slave, int ref, int *arr, int cnt) { return write32(m, slave, ref, arr, cnt, 0); }
int mbusMaster_writeMultipleFloats(Mbus *m, int slave, int ref, float *arr, int cnt) { return write32(m, slave, ref, arr, cnt, 1); }
int mbusMaster_writeMultipleMod10000(Mbus *m, int slave, int ref, int *arr, int cnt) { return write32(m, slave, ref, arr, cnt, 2); }

int mbusMaster_writeCoil(Mbus *m, int slave, int bit, int bitVal)
{
    uint8_t pdu[5], reply[5];
    if (badRange(bit, 1, 1)) return ILLEGAL_ARGUMENT;
    head(pdu, 5, bit, bitVal ? 0xFF00 : 0);
    return transact(m, slave, pdu, 5, reply, 5);
}

int mbusMaster_forceMultipleCoils(Mbus *m, int slave, int ref, int *arr, int cnt)
{
    uint8_t pdu[260], reply[5];
    if (badRange(ref, cnt, 1968) || !arr) return ILLEGAL_ARGUMENT;
    head(pdu, 0x0F, ref, cnt);
    pdu[5] = (cnt + 7) / 8;
    memset(pdu + 6, 0, pdu[5]);
    for (int i = 0; i < cnt; i++) if (arr[i]) pdu[6 + i / 8] |= 1 << (i % 8);
    return transact(m, slave, pdu, 6 + pdu[5], reply, 5);
}

int mbusMaster_writeSingleRegister(Mbus *m, int slave, int reg, short regVal)
{
    uint8_t pdu[5], reply[5];
    if (badRange(reg, 1, 1)) return ILLEGAL_ARGUMENT;
    head(pdu, 6, reg, (uint16_t)regVal);
    return transact(m, slave, pdu, 5, reply, 5);
}

int mbusMaster_maskWriteRegister(Mbus *m, int slave, int reg, short andMask, short orMask)
{
    uint8_t pdu[7], reply[7];
    if (badRange(reg, 1, 1)) return ILLEGAL_ARGUMENT;
    head(pdu, 0x16, reg, (uint16_t)andMask);
    pdu[5] = (uint16_t)orMask >> 8; pdu[6] = orMask & 0xFF;
    return transact(m, slave, pdu, 7, reply, 7);
}

int mbusMaster_readWriteRegisters(Mbus *m, int slave, int readRef, short *readArr, int readCnt, int writeRef, short *writeArr, int writeCnt)
{
    uint8_t pdu[260], reply[260];
    if (badRange(readRef, readCnt, 125) || badRange(writeRef, writeCnt, 121) || !readArr || !writeArr) return ILLEGAL_ARGUMENT;
    head(pdu, 0x17, readRef, readCnt);
    pdu[5] = (writeRef - 1) >> 8; pdu[6] = (writeRef - 1) & 0xFF;
    pdu[7] = writeCnt >> 8; pdu[8] = writeCnt & 0xFF;
    pdu[9] = 2 * writeCnt;
    for (int i = 0; i < writeCnt; i++) { pdu[10 + 2 * i] = (uint16_t)writeArr[i] >> 8; pdu[11 + 2 * i] = writeArr[i] & 0xFF; }
    int r = transact(m, slave, pdu, 10 + 2 * writeCnt, reply, 2 + 2 * readCnt);
    if (r == SUCCESS)
        for (int i = 0; i < readCnt; i++) readArr[i] = (short)(reply[2 + 2 * i] << 8 | reply[3 + 2 * i]);
    return r;
}

int mbusMaster_readExceptionStatus(Mbus *m, int slave, unsigned char *statusByte)
{
    uint8_t pdu[1] = { 7 }, reply[2];
    if (!statusByte) return ILLEGAL_ARGUMENT;
    int r = transact(m, slave, pdu, 1, reply, 2);
    if (r == SUCCESS) *statusByte = reply[1];
    return r;
}

/* ---- texts (UTF-16, static) ---- */

const char16_t *mbusMaster_getErrorText(int errCode)
{
    switch (errCode) {
    case SUCCESS: return u"Operation was successful";
    case ILLEGAL_ARGUMENT: return u"Illegal argument error";
    case ILLEGAL_STATE: return u"Illegal state error";
    case 3: return u"Evaluation expired";
    case IO_ERROR: return u"I/O error";
    case OPEN_ERR: return u"Port or socket open error";
    case PORT_ALREADY_OPEN: return u"Port or socket already open";
    case TCPIP_CONNECT_ERR: return u"TCP/IP connection error";
    case CONNECTION_WAS_CLOSED: return u"Remote peer closed TCP/IP connection";
    case SOCKET_LIB_ERROR: return u"Socket library error";
    case 0x47: return u"Port already bound";
    case 0x48: return u"Listen failed";
    case 0x49: return u"File descriptors exceeded";
    case PORT_NO_ACCESS: return u"No permission to access serial port or TCP port";
    case PORT_NOT_AVAIL: return u"Port not available";
    case CHECKSUM_ERROR: return u"Checksum error";
    case INVALID_FRAME: return u"Invalid frame error";
    case INVALID_REPLY: return u"Invalid reply error";
    case REPLY_TIMEOUT: return u"Reply time-out";
    case SEND_TIMEOUT: return u"Send time-out";
    case MBUS_EXCEPTION: return u"Modbus exception response";
    case 0xa1: return u"Illegal Function exception response";
    case 0xa2: return u"Illegal Data Address exception response";
    case 0xa3: return u"Illegal Data Value exception response";
    case 0xa4: return u"Slave Device Failure exception response";
    default: return u"Unknown error code";
    }
}

const char16_t *mbusMaster_getPackageVersion(void)
{
    return u"libmbusmaster stand-in 1.0";
}
