/* Stand-in for the native RemoteAPI.dll and the remote panel device behind it (RemoteAPIWrapper.RemoteAPI), for Linux.
   No device is reached: a local folder is the device's storage, REMOTEAPI_DEVICE_DIR (read at connect time, default
   /tmp/RemoteAPIDevice); a device path such as \Flash\App names <storage>/Flash/App. ReApiConnect checks a TCP/IP
   configuration (address resolvable, port 1..65535, timeout not negative); this machine has no serial port or Active
   Sync. Connected, ReApiSend/ReApiGet copy one file to or from a device folder, ReApiSendApp copies a local folder tree
   (onlyNewer skips device files as new as the source; refused while the runtime runs), ReApiRun/ReApiStop switch the
   runtime state, ReApiGetInfo answers from this state and the host, and ReApiGetDirectoryList gives the entries of a
   device folder sorted without regard to case, separated by '|', folders ending in '\'. The status callback gets
   each file's progress and may cancel. The stand-in device holds no licence and refuses every licence change.
   Strings are UTF-16 (CharSet.Unicode); lists are malloc'ed, which Mono's Marshal.FreeHGlobal releases. Calls made
   before ReApiConnect return RE_API_ERROR_NOT_CONNECTED. Linux x86-64 has one calling convention, so StdCall needs
   nothing here. */
#include <dirent.h>
#include <errno.h>
#include <netdb.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <sys/statvfs.h>
#include <sys/time.h>
#include <sys/utsname.h>
#include <unistd.h>

#define RE_API_OK 0
#define RE_API_ERROR_INVALID_FILENAME 1
#define RE_API_ERROR_CREATE_FILE 4
#define RE_API_ERROR_FILE_NOT_EXIST 5
#define RE_API_ERROR_OPEN_FILE 7
#define RE_API_ERROR_WRITING_FILE 8
#define RE_API_ERROR_READING_FILE 9
#define RE_API_ERROR_RUNTIME_ALREADY_STARTED 13
#define RE_API_ERROR_RUNTIME_NOT_STARTED 14
#define RE_API_ERROR_CANNOT_CREATE_DIR 15
#define RE_API_ERROR_INVALID_DIR 16
#define RE_API_ERROR_ACCESS_DENIED 18
#define RE_API_ERROR_DISK_FULL 19
#define RE_API_ERROR_HARDIO 24
#define RE_API_ERROR_CANNOT_SET_LICENSE 29
#define RE_API_ERROR_INVALID_CONNECT_TYPE 39
#define RE_API_ERROR_INVALID_NULL_PARAMETER 40
#define RE_API_ERROR_INVALID_IP_ADDRESS 42
#define RE_API_ERROR_INVALID_IP_PORT 43
#define RE_API_ERROR_INVALID_TIMEOUT 44
#define RE_API_ERROR_INVALID_SERIAL_PORT 45
#define RE_API_ERROR_CONNECTION_ALREADY_EXISTS 46
#define RE_API_ERROR_NOT_CONNECTED 48
#define RE_API_ERROR_NOT_LICENSED 49
#define RE_API_ERROR_USER_ABORT 51
#define RE_API_ERROR_RUNTIME_NOT_STOPPED 55
#define RE_API_ERROR_REGISTER_COM 57
#define RE_API_ACTIVE_SYNC_EROR_NOT_INSTALLED 2000

#define RE_API_TYPE_TCP_IP 1
#define RE_API_TYPE_SERIAL 2
#define RE_API_TYPE_ACTIVE_SYNC 3

/* The layouts RemoteAPIWrapper declares (Sequential, Unicode). */
typedef struct {
    int32_t type;
    uint16_t ipAddress[256];
    int32_t ipPort, serialPort, serialBaud, serialRTS, serialCTS, timeout;
    uint16_t userName[33], userPassword[33], productLocalPath[261], oemKey[33];
} REAPICONNCONFIG;
_Static_assert(sizeof(REAPICONNCONFIG) == 1260, "REAPICONNCONFIG layout");

typedef struct {
    uint16_t processor[256], os[256], osVersion[256];
    int32_t status;
    uint16_t productInfo[256], remoteDir[261];
    int32_t canSendApp, canGetApp, canInstallSystemFiles, canSendFile, canRunStop, lockDownload, freeMemory, canResetMACID;
    uint16_t language[33];
} REAPIDEVICEINFO;
_Static_assert(sizeof(REAPIDEVICEINFO) == 2676, "REAPIDEVICEINFO layout");

typedef int16_t (*REAPISTATUSCALLBACK)(const uint16_t *source, const uint16_t *target, double percent, int32_t *cancel);

static int connected, running;
static char storage[4096];
static char remote_dir[1024];

/* UTF-16 to UTF-8, surrogate pairs joined; backslashes become '/' when slashes is set. */
static char *utf8(const uint16_t *s, int slashes)
{
    size_t n = 0, o = 0;
    while (s[n]) n++;
    char *out = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c == '\\' && slashes) c = '/';
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = 0xC0 | (c >> 6); out[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[o++] = 0xE0 | (c >> 12); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
        else { out[o++] = 0xF0 | (c >> 18); out[o++] = 0x80 | ((c >> 12) & 0x3F); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = '\0';
    return out;
}

/* UTF-8 to UTF-16 into out, at most cap - 1 units and a terminating 0. */
static void utf16(const char *s, uint16_t *out, size_t cap)
{
    const unsigned char *p = (const unsigned char *)s;
    size_t o = 0;
    while (*p && o + 1 < cap) {
        uint32_t c = *p++;
        if (c >= 0xF0) { c = (c & 0x07) << 18; c |= (*p++ & 0x3F) << 12; c |= (*p++ & 0x3F) << 6; c |= *p++ & 0x3F; }
        else if (c >= 0xE0) { c = (c & 0x0F) << 12; c |= (*p++ & 0x3F) << 6; c |= *p++ & 0x3F; }
        else if (c >= 0xC0) { c = (c & 0x1F) << 6; c |= *p++ & 0x3F; }
        if (c >= 0x10000) {
            if (o + 2 >= cap) break;
            c -= 0x10000;
            out[o++] = 0xD800 + (c >> 10);
            out[o++] = 0xDC00 + (c & 0x3FF);
        } else out[o++] = (uint16_t)c;
    }
    out[o] = 0;
}

static uint16_t *utf16_dup(const char *s)
{
    size_t cap = strlen(s) + 1;
    uint16_t *out = malloc(cap * sizeof(uint16_t));
    utf16(s, out, cap);
    return out;
}

static char *join(const char *dir, const char *name, char sep)
{
    size_t d = strlen(dir), n = strlen(name);
    char *out = malloc(d + n + 2);
    memcpy(out, dir, d);
    out[d] = sep;
    memcpy(out + d + 1, name, n + 1);
    return out;
}

/* <storage>/<device path without its leading separators>. */
static char *device_path(const uint16_t *path)
{
    char *rel = utf8(path, 1), *p = rel;
    while (*p == '/') p++;
    char *out = *p ? join(storage, p, '/') : strdup(storage);
    free(rel);
    return out;
}

static int mkdirs(const char *path)
{
    char *p = strdup(path);
    for (char *c = p + 1; ; c++) {
        if (*c == '/' || !*c) {
            char end = *c;
            *c = '\0';
            if (mkdir(p, 0777) != 0 && errno != EEXIST) { free(p); return 0; }
            if (!end) break;
            *c = '/';
        }
    }
    free(p);
    struct stat st;
    return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

static int errno_code(int err, int otherwise)
{
    switch (err) {
    case ENOENT: case ENOTDIR: return RE_API_ERROR_FILE_NOT_EXIST;
    case EACCES: case EPERM: return RE_API_ERROR_ACCESS_DENIED;
    case ENOSPC: case EDQUOT: return RE_API_ERROR_DISK_FULL;
    case EIO: return RE_API_ERROR_HARDIO;
    default: return otherwise;
    }
}

/* Copies src to dst with its modification time; source and target are the names the callback is shown. */
static int copy_file(const char *src, const char *dst, REAPISTATUSCALLBACK cb, const char *source, const char *target)
{
    struct stat st;
    if (stat(src, &st) != 0) return errno_code(errno, RE_API_ERROR_OPEN_FILE);
    if (!S_ISREG(st.st_mode)) return RE_API_ERROR_INVALID_FILENAME;
    FILE *in = fopen(src, "rb");
    if (!in) return errno_code(errno, RE_API_ERROR_OPEN_FILE);
    FILE *out = fopen(dst, "wb");
    if (!out) { int code = errno_code(errno, RE_API_ERROR_CREATE_FILE); fclose(in); return code; }
    uint16_t *cb_source = cb ? utf16_dup(source) : NULL, *cb_target = cb ? utf16_dup(target) : NULL;
    char buf[65536];
    long long done = 0;
    int code = RE_API_OK;
    for (;;) {
        size_t n = fread(buf, 1, sizeof buf, in);
        if (n == 0 && ferror(in)) { code = errno_code(errno, RE_API_ERROR_READING_FILE); break; }
        if (n && fwrite(buf, 1, n, out) != n) { code = errno_code(errno, RE_API_ERROR_WRITING_FILE); break; }
        done += n;
        if (cb) {
            int32_t cancel = 0;
            cb(cb_source, cb_target, st.st_size ? done * 100.0 / st.st_size : 100.0, &cancel);
            if (cancel) { code = RE_API_ERROR_USER_ABORT; break; }
        }
        if (n < sizeof buf) break;
    }
    fclose(in);
    if (fclose(out) != 0 && code == RE_API_OK) code = errno_code(errno, RE_API_ERROR_WRITING_FILE);
    free(cb_source);
    free(cb_target);
    if (code != RE_API_OK) { unlink(dst); return code; }
    struct timeval times[2] = { { st.st_atime, 0 }, { st.st_mtime, 0 } };
    utimes(dst, times);
    return RE_API_OK;
}

static const char *base_name(const char *path)
{
    const char *slash = strrchr(path, '/');
    return slash ? slash + 1 : path;
}

int32_t ReApiConnect(const REAPICONNCONFIG *config)
{
    if (!config) return RE_API_ERROR_INVALID_NULL_PARAMETER;
    if (connected) return RE_API_ERROR_CONNECTION_ALREADY_EXISTS;
    switch (config->type) {
    case RE_API_TYPE_TCP_IP: break;
    case RE_API_TYPE_SERIAL: return RE_API_ERROR_INVALID_SERIAL_PORT;
    case RE_API_TYPE_ACTIVE_SYNC: return RE_API_ACTIVE_SYNC_EROR_NOT_INSTALLED;
    default: return RE_API_ERROR_INVALID_CONNECT_TYPE;
    }
    char *address = utf8(config->ipAddress, 0);
    struct addrinfo *found = NULL;
    int resolved = *address && getaddrinfo(address, NULL, NULL, &found) == 0;
    if (found) freeaddrinfo(found);
    free(address);
    if (!resolved) return RE_API_ERROR_INVALID_IP_ADDRESS;
    if (config->ipPort < 1 || config->ipPort > 65535) return RE_API_ERROR_INVALID_IP_PORT;
    if (config->timeout < 0) return RE_API_ERROR_INVALID_TIMEOUT;
    const char *dir = getenv("REMOTEAPI_DEVICE_DIR");
    snprintf(storage, sizeof storage, "%s", dir && *dir ? dir : "/tmp/RemoteAPIDevice");
    if (!mkdirs(storage)) return RE_API_ERROR_CANNOT_CREATE_DIR;
    connected = 1;
    return RE_API_OK;
}

/* Nonzero on success, 0 when there was no connection. */
int32_t ReApiDisconnect(void)
{
    if (!connected) return 0;
    connected = 0;
    return 1;
}

int32_t ReApiIsConnected(void)
{
    return connected;
}

int32_t ReApiGetInfo(REAPIDEVICEINFO *info)
{
    if (!connected) return RE_API_ERROR_NOT_CONNECTED;
    if (!info) return RE_API_ERROR_INVALID_NULL_PARAMETER;
    memset(info, 0, sizeof *info);
    struct utsname host;
    if (uname(&host) == 0) {
        utf16(host.machine, info->processor, 256);
        utf16(host.sysname, info->os, 256);
        utf16(host.release, info->osVersion, 256);
    }
    info->status = running;
    char product[4200];
    snprintf(product, sizeof product, "RemoteAPI stand-in, storage %s", storage);
    utf16(product, info->productInfo, 256);
    utf16(remote_dir, info->remoteDir, 261);
    info->canSendApp = 1;
    info->canSendFile = 1;
    info->canRunStop = 1;
    struct statvfs fs;
    if (statvfs(storage, &fs) == 0) {
        unsigned long long kb = (unsigned long long)fs.f_bavail * fs.f_frsize / 1024;
        info->freeMemory = kb > INT32_MAX ? INT32_MAX : (int32_t)kb;
    }
    return RE_API_OK;
}

int32_t ReApiSend(const uint16_t *srcFileName, const uint16_t *targetDir, REAPISTATUSCALLBACK callBack, int32_t registerCOM, int32_t *needSaveRegistry)
{
    *needSaveRegistry = 0;
    if (!connected) return RE_API_ERROR_NOT_CONNECTED;
    if (!srcFileName || !targetDir) return RE_API_ERROR_INVALID_NULL_PARAMETER;
    if (registerCOM) return RE_API_ERROR_REGISTER_COM;
    char *src = utf8(srcFileName, 1), *dir = device_path(targetDir), *device_dir = utf8(targetDir, 0);
    int code = RE_API_ERROR_CANNOT_CREATE_DIR;
    if (mkdirs(dir)) {
        char *dst = join(dir, base_name(src), '/'), *target = join(device_dir, base_name(src), '\\');
        code = copy_file(src, dst, callBack, src, target);
        free(dst);
        free(target);
    }
    free(src);
    free(dir);
    free(device_dir);
    return code;
}

int32_t ReApiGet(const uint16_t *srcFileName, const uint16_t *targetDir, REAPISTATUSCALLBACK callBack)
{
    if (!connected) return RE_API_ERROR_NOT_CONNECTED;
    if (!srcFileName || !targetDir) return RE_API_ERROR_INVALID_NULL_PARAMETER;
    char *src = device_path(srcFileName), *dir = utf8(targetDir, 1), *source = utf8(srcFileName, 0);
    int code = RE_API_ERROR_CANNOT_CREATE_DIR;
    if (mkdirs(dir)) {
        char *dst = join(dir, base_name(src), '/');
        code = copy_file(src, dst, callBack, source, dst);
        free(dst);
    }
    free(src);
    free(dir);
    free(source);
    return code;
}

static int by_name(const void *a, const void *b)
{
    return strcasecmp(*(char *const *)a, *(char *const *)b);
}

/* Sorted names of a folder (without . and ..) into *names; 0 when the folder cannot be read. */
static int list_dir(const char *path, char ***names, size_t *count)
{
    DIR *d = opendir(path);
    *names = NULL;
    *count = 0;
    if (!d) return 0;
    struct dirent *e;
    while ((e = readdir(d))) {
        if (!strcmp(e->d_name, ".") || !strcmp(e->d_name, "..")) continue;
        *names = realloc(*names, sizeof(char *) * (*count + 1));
        (*names)[(*count)++] = strdup(e->d_name);
    }
    closedir(d);
    if (*count) qsort(*names, *count, sizeof(char *), by_name);
    return 1;
}

static void free_list(char **names, size_t count)
{
    for (size_t i = 0; i < count; i++) free(names[i]);
    free(names);
}

/* Copies the tree src into dst; on failure *failed names the local file or folder that failed. */
static int send_tree(const char *src, const char *dst, const char *target, int onlyNewer, REAPISTATUSCALLBACK cb, char **failed)
{
    size_t count;
    char **names;
    if (!list_dir(src, &names, &count)) { *failed = strdup(src); return RE_API_ERROR_INVALID_DIR; }
    if (!mkdirs(dst)) { free_list(names, count); *failed = strdup(src); return RE_API_ERROR_CANNOT_CREATE_DIR; }
    int code = RE_API_OK;
    for (size_t i = 0; i < count && code == RE_API_OK; i++) {
        char *from = join(src, names[i], '/'), *to = join(dst, names[i], '/'), *shown = join(target, names[i], '\\');
        struct stat s, t;
        if (stat(from, &s) != 0) { code = errno_code(errno, RE_API_ERROR_OPEN_FILE); *failed = strdup(from); }
        else if (S_ISDIR(s.st_mode)) code = send_tree(from, to, shown, onlyNewer, cb, failed);
        else if (!(onlyNewer && stat(to, &t) == 0 && t.st_mtime >= s.st_mtime)) {
            code = copy_file(from, to, cb, from, shown);
            if (code != RE_API_OK) *failed = strdup(from);
        }
        free(from);
        free(to);
        free(shown);
    }
    free_list(names, count);
    return code;
}

int32_t ReApiSendApp(const uint16_t *srcDir, const uint16_t *targetDir, int32_t onlyNewer, uint16_t *errorFileName, int32_t maxLen,
                     REAPISTATUSCALLBACK callBack, int32_t *needSaveRegistry)
{
    *needSaveRegistry = 0;
    if (errorFileName && maxLen > 0) errorFileName[0] = 0;
    if (!connected) return RE_API_ERROR_NOT_CONNECTED;
    if (!srcDir || !targetDir) return RE_API_ERROR_INVALID_NULL_PARAMETER;
    if (running) return RE_API_ERROR_RUNTIME_NOT_STOPPED;
    char *src = utf8(srcDir, 1), *dst = device_path(targetDir), *target = utf8(targetDir, 0), *failed = NULL;
    struct stat st;
    int code = stat(src, &st) == 0 && S_ISDIR(st.st_mode) ? RE_API_OK : RE_API_ERROR_INVALID_DIR;
    if (code == RE_API_OK) code = send_tree(src, dst, target, onlyNewer, callBack, &failed);
    else failed = strdup(src);
    if (code == RE_API_OK) snprintf(remote_dir, sizeof remote_dir, "%s", target);
    else if (errorFileName && maxLen > 0) utf16(failed, errorFileName, (size_t)maxLen + 1);
    free(failed);
    free(src);
    free(dst);
    free(target);
    return code;
}

int32_t ReApiRun(void)
{
    if (!connected) return RE_API_ERROR_NOT_CONNECTED;
    if (running) return RE_API_ERROR_RUNTIME_ALREADY_STARTED;
    running = 1;
    return RE_API_OK;
}

int32_t ReApiStop(void)
{
    if (!connected) return RE_API_ERROR_NOT_CONNECTED;
    if (!running) return RE_API_ERROR_RUNTIME_NOT_STARTED;
    running = 0;
    return RE_API_OK;
}

int32_t ReApiGetDirectoryList(const uint16_t *dir, uint16_t **dirList)
{
    if (!connected) return RE_API_ERROR_NOT_CONNECTED;
    if (!dir || !dirList) return RE_API_ERROR_INVALID_NULL_PARAMETER;
    char *path = device_path(dir);
    size_t count, len = 1;
    char **names;
    if (!list_dir(path, &names, &count)) { free(path); return RE_API_ERROR_INVALID_DIR; }
    for (size_t i = 0; i < count; i++) len += strlen(names[i]) + 2;
    char *list = malloc(len), *o = list;
    for (size_t i = 0; i < count; i++) {
        char *full = join(path, names[i], '/');
        struct stat st;
        int folder = stat(full, &st) == 0 && S_ISDIR(st.st_mode);
        free(full);
        if (i) *o++ = '|';
        o += sprintf(o, "%s%s", names[i], folder ? "\\" : "");
    }
    *o = '\0';
    *dirList = utf16_dup(list);
    free(list);
    free_list(names, count);
    free(path);
    return RE_API_OK;
}

/* The stand-in device holds no licence and takes no licence change. */
int32_t ReApiGetLicense(void *license)
{
    (void)license;
    return connected ? RE_API_ERROR_NOT_LICENSED : RE_API_ERROR_NOT_CONNECTED;
}

int32_t ReApiUpdateLicense(const uint16_t *siteKey, int32_t *needSaveRegistry)
{
    (void)siteKey;
    *needSaveRegistry = 0;
    return connected ? RE_API_ERROR_CANNOT_SET_LICENSE : RE_API_ERROR_NOT_CONNECTED;
}

int32_t ReApiResetMACID(void)
{
    return connected ? RE_API_ERROR_CANNOT_SET_LICENSE : RE_API_ERROR_NOT_CONNECTED;
}
