/* Stand-in for the native StudioToolkit.dll (the client library of the product's runtime server), for Linux.
   It holds the exports that StudioToolkitNet calls. A connection is a TCP link to a runtime server (the
   stand-in in stubs/StudioRuntime) speaking one line a request: fields split by TAB, with '\\', TAB, CR and LF
   escaped as \\ \t \r \n. The answer is "OK <n>" and n record lines, or "ERR <type> <code> <message>".
   The toolkit's global functions (AL, UN, DB, AP) act on the connection last made current on the calling
   thread. StudioConnection_Request and StudioConnection_GetCurrent are this stand-in's own exports, used by
   the StudioToolkitWrapper stand-in to reach the same connection. Strings of the product's exports are
   UTF-16 (CharSet.Unicode), those of the stand-in's own exports UTF-8. A secure channel cannot be had here:
   asking for one fails as untrusted. */
#include <errno.h>
#include <netdb.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

typedef uint16_t wchar16;

enum { ERR_EXECUTION = 0, ERR_SOCKET = 1, ERR_SECURE_CHANNEL = 2, ERR_CREDENTIALS = 3 };

#define MAX_CONN 256

typedef struct {
    int in_use;
    unsigned gen;
    pthread_mutex_t lock;
    int sock;
    char *host, *user, *password;
    int port, secure;
    unsigned error;
    int error_type;
    char *rbuf;
    size_t rlen, rcap;
} conn_t;

typedef struct { short m_nVar; short m_nIndex; int m_nVal1; } CVar;

static conn_t conns[MAX_CONN];
static pthread_mutex_t table_lock = PTHREAD_MUTEX_INITIALIZER;
static __thread intptr_t current;

__attribute__((constructor)) static void init_table(void)
{
    for (int i = 0; i < MAX_CONN; i++) { pthread_mutex_init(&conns[i].lock, NULL); conns[i].sock = -1; }
}

/* ---- strings ---- */

static char *w_to_utf8(const wchar16 *w)
{
    size_t n = 0;
    if (!w) return strdup("");
    while (w[n]) n++;
    char *out = malloc(n * 3 + 1), *o = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80) *o++ = (char)c;
        else if (c < 0x800) { *o++ = 0xC0 | (c >> 6); *o++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *o++ = 0xE0 | (c >> 12); *o++ = 0x80 | ((c >> 6) & 0x3F); *o++ = 0x80 | (c & 0x3F); }
        else { *o++ = 0xF0 | (c >> 18); *o++ = 0x80 | ((c >> 12) & 0x3F); *o++ = 0x80 | ((c >> 6) & 0x3F); *o++ = 0x80 | (c & 0x3F); }
    }
    *o = 0;
    return out;
}

/* Writes at most max-1 UTF-16 units and a NUL; returns the units written. */
static int utf8_to_w(const char *s, wchar16 *out, int max)
{
    int n = 0;
    const unsigned char *p = (const unsigned char *)s;
    if (max <= 0) return 0;
    while (*p && n < max - 1) {
        uint32_t c = *p++;
        if (c >= 0xF0) { c = ((c & 7) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F); p += 3; }
        else if (c >= 0xE0) { c = ((c & 15) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F); p += 2; }
        else if (c >= 0xC0) { c = ((c & 31) << 6) | (p[0] & 0x3F); p += 1; }
        if (c >= 0x10000) {
            if (n + 2 > max - 1) break;
            c -= 0x10000;
            out[n++] = 0xD800 + (c >> 10);
            out[n++] = 0xDC00 + (c & 0x3FF);
        } else out[n++] = (wchar16)c;
    }
    out[n] = 0;
    return n;
}

static char *escape(const char *s)
{
    char *out = malloc(strlen(s) * 2 + 1), *o = out;
    for (; *s; s++) {
        switch (*s) {
        case '\\': *o++ = '\\'; *o++ = '\\'; break;
        case '\t': *o++ = '\\'; *o++ = 't'; break;
        case '\n': *o++ = '\\'; *o++ = 'n'; break;
        case '\r': *o++ = '\\'; *o++ = 'r'; break;
        default: *o++ = *s;
        }
    }
    *o = 0;
    return out;
}

static void unescape(char *s)
{
    char *o = s;
    for (; *s; s++) {
        if (*s == '\\' && s[1]) {
            s++;
            *o++ = *s == 't' ? '\t' : *s == 'n' ? '\n' : *s == 'r' ? '\r' : *s;
        } else *o++ = *s;
    }
    *o = 0;
}

/* ---- connections ---- */

static conn_t *acquire(intptr_t h)
{
    if (h <= 0) return NULL;
    int slot = (int)(h % 512) - 1;
    unsigned gen = (unsigned)(h / 512);
    if (slot < 0 || slot >= MAX_CONN) return NULL;
    conn_t *c = &conns[slot];
    pthread_mutex_lock(&c->lock);
    if (!c->in_use || c->gen != gen) { pthread_mutex_unlock(&c->lock); return NULL; }
    return c;
}

static void release(conn_t *c) { pthread_mutex_unlock(&c->lock); }

static void set_error(conn_t *c, int type, unsigned code)
{
    c->error_type = type;
    c->error = code;
}

static void close_sock(conn_t *c)
{
    if (c->sock >= 0) close(c->sock);
    c->sock = -1;
    c->rlen = 0;
}

static unsigned wsa_error(int e)
{
    switch (e) {
    case ECONNREFUSED: return 10061;
    case ETIMEDOUT: return 10060;
    case EHOSTUNREACH: return 10065;
    case ENETUNREACH: return 10051;
    default: return 10054;
    }
}

static int send_all(int sock, const char *p, size_t n)
{
    while (n > 0) {
        ssize_t k = send(sock, p, n, MSG_NOSIGNAL);
        if (k <= 0) return -1;
        p += k;
        n -= (size_t)k;
    }
    return 0;
}

/* Returns a malloc'd line without its LF, or NULL when the link is lost. */
static char *read_line(conn_t *c)
{
    for (;;) {
        char *nl = c->rbuf ? memchr(c->rbuf, '\n', c->rlen) : NULL;
        if (nl) {
            size_t len = (size_t)(nl - c->rbuf);
            char *line = malloc(len + 1);
            memcpy(line, c->rbuf, len);
            line[len] = 0;
            memmove(c->rbuf, nl + 1, c->rlen - len - 1);
            c->rlen -= len + 1;
            return line;
        }
        if (c->rcap - c->rlen < 4096) {
            c->rcap = c->rcap * 2 + 8192;
            c->rbuf = realloc(c->rbuf, c->rcap);
        }
        ssize_t k = recv(c->sock, c->rbuf + c->rlen, c->rcap - c->rlen, 0);
        if (k <= 0) return NULL;
        c->rlen += (size_t)k;
    }
}

/* Sends one request line and returns the whole answer (status line and records, LF-joined), or NULL
   when the link is lost, which also records a socket error on the connection. */
static char *request(conn_t *c, const char *line)
{
    if (c->sock < 0) return NULL;
    size_t n = strlen(line);
    char *msg = malloc(n + 2);
    memcpy(msg, line, n);
    msg[n] = '\n';
    msg[n + 1] = 0;
    int rc = send_all(c->sock, msg, n + 1);
    free(msg);
    char *status = rc == 0 ? read_line(c) : NULL;
    if (!status) { close_sock(c); set_error(c, ERR_SOCKET, 10054); return NULL; }
    int count = 0;
    if (strncmp(status, "OK\t", 3) == 0) count = atoi(status + 3);
    size_t total = strlen(status);
    char *answer = status;
    for (int i = 0; i < count; i++) {
        char *rec = read_line(c);
        if (!rec) { free(answer); close_sock(c); set_error(c, ERR_SOCKET, 10054); return NULL; }
        size_t rl = strlen(rec);
        answer = realloc(answer, total + rl + 2);
        answer[total] = '\n';
        memcpy(answer + total + 1, rec, rl + 1);
        total += rl + 1;
        free(rec);
    }
    return answer;
}

/* Builds "CMD\targ..." from UTF-8 arguments, escaping each. */
static char *build(const char *cmd, int argc, const char **argv)
{
    size_t n = strlen(cmd) + 1;
    char **esc = malloc(sizeof(char *) * (argc ? argc : 1));
    for (int i = 0; i < argc; i++) { esc[i] = escape(argv[i] ? argv[i] : ""); n += strlen(esc[i]) + 1; }
    char *line = malloc(n);
    strcpy(line, cmd);
    for (int i = 0; i < argc; i++) { strcat(line, "\t"); strcat(line, esc[i]); free(esc[i]); }
    free(esc);
    return line;
}

/* Runs a request on the current connection and returns the first field of its first record
   (unescaped), or NULL on an error or with no connection. */
static char *call_current(const char *cmd, int argc, const char **argv)
{
    conn_t *c = acquire(current);
    if (!c) return NULL;
    char *line = build(cmd, argc, argv);
    char *answer = request(c, line);
    release(c);
    free(line);
    if (!answer) return NULL;
    char *rec = strncmp(answer, "OK\t", 3) == 0 ? strchr(answer, '\n') : NULL;
    if (!rec) { free(answer); return NULL; }
    char *tab = strchr(rec + 1, '\t');
    if (tab) *tab = 0;
    char *value = strdup(rec + 1);
    free(answer);
    unescape(value);
    return value;
}

int StudioEnableContainer(void) { return 1; }

void StudioCleanup(void) {}

intptr_t StudioConnection_New(void)
{
    intptr_t h = 0;
    pthread_mutex_lock(&table_lock);
    for (int i = 0; i < MAX_CONN; i++) {
        conn_t *c = &conns[i];
        pthread_mutex_lock(&c->lock);
        if (!c->in_use) {
            c->in_use = 1;
            c->gen++;
            c->sock = -1;
            c->host = strdup("127.0.0.1");
            c->user = strdup("");
            c->password = strdup("");
            c->port = 1234;
            c->secure = 0;
            c->error = 0;
            c->error_type = 0;
            c->rlen = 0;
            h = (intptr_t)c->gen * 512 + i + 1;
        }
        pthread_mutex_unlock(&c->lock);
        if (h) break;
    }
    pthread_mutex_unlock(&table_lock);
    return h;
}

void StudioConnection_Delete(intptr_t *h)
{
    conn_t *c = acquire(*h);
    if (c) {
        close_sock(c);
        free(c->host);
        free(c->user);
        free(c->password);
        c->host = c->user = c->password = NULL;
        c->in_use = 0;
        release(c);
    }
    if (current == *h) current = 0;
    *h = 0;
}

void StudioConnection_SetRemote(intptr_t h, const wchar16 *address, int port)
{
    conn_t *c = acquire(h);
    if (!c) return;
    free(c->host);
    c->host = w_to_utf8(address);
    c->port = port;
    release(c);
}

void StudioConnection_SetCredential(intptr_t h, const wchar16 *user, const wchar16 *password, int using_hash)
{
    (void)using_hash;
    conn_t *c = acquire(h);
    if (!c) return;
    free(c->user);
    free(c->password);
    c->user = w_to_utf8(user);
    c->password = w_to_utf8(password);
    release(c);
}

void StudioConnection_EnableSecureChannel(intptr_t h)
{
    conn_t *c = acquire(h);
    if (!c) return;
    c->secure = 1;
    release(c);
}

/* Returns nonzero when connected and logged in; otherwise the error is kept for GetLastError. */
int StudioConnection_Connect(intptr_t h)
{
    conn_t *c = acquire(h);
    if (!c) return 0;
    close_sock(c);
    if (c->secure) {
        /* CERT_E_UNTRUSTEDROOT: the stand-in offers no certificate to trust. */
        set_error(c, ERR_SECURE_CHANNEL, 0x800B0109u);
        release(c);
        return 0;
    }
    char port[16];
    snprintf(port, sizeof port, "%d", c->port);
    struct addrinfo hints = {0}, *res = NULL;
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(c->host, port, &hints, &res) != 0) {
        set_error(c, ERR_SOCKET, 11001);
        release(c);
        return 0;
    }
    int err = ECONNREFUSED;
    for (struct addrinfo *a = res; a; a = a->ai_next) {
        int s = socket(a->ai_family, a->ai_socktype, a->ai_protocol);
        if (s < 0) { err = errno; continue; }
        if (connect(s, a->ai_addr, a->ai_addrlen) == 0) { c->sock = s; break; }
        err = errno;
        close(s);
    }
    freeaddrinfo(res);
    if (c->sock < 0) {
        set_error(c, ERR_SOCKET, wsa_error(err));
        release(c);
        return 0;
    }
    const char *args[] = { c->user, c->password };
    char *line = build("LOGIN", 2, args);
    char *answer = request(c, line);
    free(line);
    int ok = 0;
    if (answer && strncmp(answer, "OK\t", 3) == 0) {
        set_error(c, 0, 0);
        ok = 1;
    } else if (answer) {
        int type = ERR_EXECUTION;
        unsigned code = 1;
        sscanf(answer, "ERR\t%d\t%u", &type, &code);
        set_error(c, type, code);
        close_sock(c);
    }
    free(answer);
    release(c);
    return ok;
}

void StudioConnection_GetLastError(intptr_t h, unsigned *error, int *error_type)
{
    conn_t *c = acquire(h);
    if (!c) { *error = 6; *error_type = ERR_EXECUTION; return; } /* ERROR_INVALID_HANDLE */
    if (c->error == 0 && c->sock >= 0) {
        /* A link the server has closed shows as readable with nothing to read. */
        struct pollfd p = { c->sock, POLLIN, 0 };
        char b;
        if (poll(&p, 1, 0) > 0 && (p.revents & (POLLHUP | POLLERR) || recv(c->sock, &b, 1, MSG_PEEK | MSG_DONTWAIT) == 0)) {
            close_sock(c);
            set_error(c, ERR_SOCKET, 10054);
        }
    }
    *error = c->error;
    *error_type = c->error_type;
    release(c);
}

int StudioConnection_SetCurrent(intptr_t h)
{
    current = h;
    conn_t *c = acquire(h);
    if (!c) return 0;
    release(c);
    return 1;
}

intptr_t StudioConnection_GetCurrent(void) { return current; }

/* The stand-ins' own channel: one request line (UTF-8, fields already escaped) on the given connection,
   or on the current one when h is 0. Returns the malloc'd answer, freed by the caller's marshaller. */
char *StudioConnection_Request(intptr_t h, const char *line)
{
    conn_t *c = acquire(h ? h : current);
    if (!c) return NULL;
    char *answer = request(c, line);
    release(c);
    return answer;
}

int ALRegisterWatcherQueue(const wchar16 *proc, unsigned timeout, unsigned queue_size)
{
    char t[16], q[16];
    char *name = w_to_utf8(proc);
    snprintf(t, sizeof t, "%u", timeout);
    snprintf(q, sizeof q, "%u", queue_size);
    const char *args[] = { name, t, q };
    char *r = call_current("ALREG", 3, args);
    free(name);
    int ok = r != NULL;
    free(r);
    return ok;
}

int ALAckAlarms(const wchar16 *tags, const wchar16 *types, const wchar16 *comment, const wchar16 *user, const wchar16 *station)
{
    char *a[5] = { w_to_utf8(tags), w_to_utf8(types), w_to_utf8(comment), w_to_utf8(user), w_to_utf8(station) };
    char *r = call_current("ALACK", 5, (const char **)a);
    for (int i = 0; i < 5; i++) free(a[i]);
    int ret = r ? atoi(r) : 0;
    free(r);
    return ret;
}

/* The path lives in a buffer of the calling thread, valid until its next call. */
wchar16 *APGetAppWebPathEx(void)
{
    static __thread wchar16 path[1024];
    char *r = call_current("WEBPATH", 0, NULL);
    utf8_to_w(r ? r : "", path, 1024);
    free(r);
    return path;
}

int UNGetMaxRENMENOConnections(void)
{
    const char *args[] = { "RENMENO" };
    char *r = call_current("LICENSE", 1, args);
    int n = r ? atoi(r) : 0;
    free(r);
    return n;
}

/* Fills the caller's buffer and returns it; with no buffer, the text lives in a buffer of the calling thread,
   valid until its next call. Neither is the caller's to free. Text the runtime does not translate, or any
   text with no connection, comes back as given. */
wchar16 *UNTranslateEx(unsigned language, const wchar16 *message, wchar16 *translation, int max_len)
{
    static __thread wchar16 own[1024];
    char lang[16];
    snprintf(lang, sizeof lang, "%u", language);
    char *text = w_to_utf8(message);
    const char *args[] = { lang, text };
    char *r = call_current("TRANSLATE", 2, args);
    const char *out = r ? r : text;
    if (!translation) { translation = own; max_len = 1024; }
    utf8_to_w(out, translation, max_len);
    free(r);
    free(text);
    return translation;
}

int DBGetVar(CVar *var, const wchar16 *name)
{
    char *n = w_to_utf8(name);
    const char *args[] = { n };
    char *r = call_current("VARID", 1, args);
    free(n);
    int id = r ? atoi(r) : 0;
    free(r);
    var->m_nVar = (short)id;
    var->m_nIndex = 0;
    return id;
}

wchar16 *UNReadString(CVar *var, wchar16 *value, int max_size)
{
    char id[16];
    snprintf(id, sizeof id, "%d", var->m_nVar);
    const char *args[] = { id };
    char *r = call_current("VARREAD", 1, args);
    if (value) utf8_to_w(r ? r : "", value, max_size);
    free(r);
    return value;
}

void UNWriteString(CVar *var, const wchar16 *value, int task)
{
    (void)task;
    char id[16];
    snprintf(id, sizeof id, "%d", var->m_nVar);
    char *v = w_to_utf8(value);
    const char *args[] = { id, v };
    free(call_current("VARWRITE", 2, args));
    free(v);
}
