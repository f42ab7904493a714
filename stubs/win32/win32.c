/*
 * Stand-in for the Windows DLLs that the programs' externs name (MSVCR80, KERNEL32, ...), built
 * 32-bit as libwin32standin.so and mapped by the Mono dllmap config beside each exe. Entries
 * whose glibc function behaves as the MSVC one (malloc, free, strlen, strstr, strchr, atoi, ...)
 * are not repeated here: the dllmap points at this library and its libc dependency answers them.
 * What differs from glibc is written below. Entries that only members the programs never run
 * would call are left out.
 */
#define _GNU_SOURCE
#define _FILE_OFFSET_BITS 64
#include <arpa/inet.h>
#include <errno.h>
#include <netdb.h>
#include <netinet/in.h>
#include <netinet/tcp.h>
#include <fcntl.h>
#include <locale.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <sys/socket.h>
#include <sys/time.h>
#include <sys/wait.h>
#include <time.h>
#include <unistd.h>

#define WINAPI __attribute__((stdcall))
#define EXPORT __attribute__((visibility("default")))

/* ---- C++ operators new and delete (dllentry ??2@YAPAXI@Z / ??3@YAXPAX@Z): one heap with malloc. */
EXPORT void *op_new(unsigned n) { return malloc(n ? n : 1); }
EXPORT void op_delete(void *p) { free(p); }

/* ---- C runtime entries whose MSVC meaning differs from glibc's. */
EXPORT double ms_atof(const char *s)
{
    static locale_t c_locale;
    if (!c_locale) c_locale = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0);
    return strtod_l(s, NULL, c_locale);
}

EXPORT int64_t _time64(int64_t *out)
{
    int64_t now = (int64_t)time(NULL);
    if (out) *out = now;
    return now;
}

/* MSVC's tm is the first nine ints of glibc's. */
EXPORT struct tm *_localtime64(const int64_t *t)
{
    static __thread struct tm result;
    time_t value = (time_t)*t;
    return localtime_r(&value, &result) ? &result : NULL;
}

EXPORT int memcpy_s(void *d, size_t size, const void *s, size_t count)
{
    if (!count) return 0;
    if (!d || !s) { if (d) memset(d, 0, size); return EINVAL; }
    if (count > size) { memset(d, 0, size); return ERANGE; }
    memcpy(d, s, count);
    return 0;
}

EXPORT int memmove_s(void *d, size_t size, const void *s, size_t count)
{
    if (!count) return 0;
    if (!d || !s) return EINVAL;
    if (count > size) return ERANGE;
    memmove(d, s, count);
    return 0;
}

/* ---- MSVC FILE: fopen hands out a 32-byte record in MSVC's _iobuf layout (+0 _ptr, +4 _cnt,
 * +8 _base, ...) whose count stays 0, so code that reads those fields in place (the filebuf's
 * AttachFile) always falls through to the calls below; each one unwraps the glibc FILE behind it.
 * They are mapped by entry (ms_NAME) so that this library's own stdio calls reach glibc. */
typedef struct msfile { char *ptr; int cnt; char *base; int flag, file, charbuf, bufsiz; char *tmpfname; FILE *real; } msfile;
#define REAL(f) (((msfile *)(f))->real)

EXPORT msfile *ms_fopen(const char *name, const char *mode)
{
    FILE *real = fopen(name, mode);
    if (!real) return NULL;
    msfile *f = calloc(1, sizeof *f);
    f->file = fileno(real);
    f->real = real;
    return f;
}
EXPORT int ms_fclose(msfile *f) { int r = fclose(REAL(f)); free(f); return r; }
EXPORT size_t ms_fread(void *b, size_t s, size_t n, msfile *f) { return fread(b, s, n, REAL(f)); }
EXPORT size_t ms_fwrite(const void *b, size_t s, size_t n, msfile *f) { return fwrite(b, s, n, REAL(f)); }
EXPORT int ms_fseek(msfile *f, long o, int w) { return fseek(REAL(f), o, w); }
EXPORT long ms_ftell(msfile *f) { return ftell(REAL(f)); }

/* ---- KERNEL32: named mutexes, ticks. */
static __thread unsigned last_error;
EXPORT unsigned WINAPI GetLastError(void) { return last_error; }

EXPORT unsigned WINAPI GetTickCount(void)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    return (unsigned)((uint64_t)now.tv_sec * 1000 + now.tv_nsec / 1000000);
}

/* A named mutex is an flock on NAME.lock in the temp folder: a second holder, in this process or
 * another, finds it taken and gets last error 183 (ERROR_ALREADY_EXISTS). */
EXPORT void *WINAPI CreateMutexA(void *attributes, int initialOwner, const char *name)
{
    (void)attributes; (void)initialOwner;
    int *fd = malloc(sizeof *fd);
    *fd = -1;
    last_error = 0;
    if (name) {
        char path[512];
        const char *dir = getenv("TMPDIR");
        int n = snprintf(path, sizeof path, "%s/", dir && *dir ? dir : "/tmp");
        for (const char *c = name; *c && n < (int)sizeof path - 6; c++)
            path[n++] = (*c == '/' || *c == '\\') ? '_' : *c;
        strcpy(path + n, ".lock");
        *fd = open(path, O_RDWR | O_CREAT | O_CLOEXEC, 0666);
        if (*fd >= 0 && flock(*fd, LOCK_EX | LOCK_NB) != 0) last_error = 183;
    }
    return fd;
}

EXPORT int WINAPI ReleaseMutex(int *fd)
{
    if (!fd) return 0;
    if (*fd >= 0) flock(*fd, LOCK_UN);
    return 1;
}

EXPORT int WINAPI CloseHandle(int *fd)
{
    if (!fd) return 0;
    if (*fd >= 0) close(*fd);
    free(fd);
    return 1;
}

/* ---- SHELL32: ShellExecuteA opens file with the opener command that AUDIOPOD_OPENER names
 * (xdg-open where none is named), in the background, and answers 33 (success) once started. */
EXPORT void *WINAPI ShellExecuteA(void *hwnd, const char *verb, const char *file, const char *params, const char *dir, int show)
{
    (void)hwnd; (void)verb; (void)params; (void)show;
    if (!file) return (void *)2;
    const char *opener = getenv("AUDIOPOD_OPENER");
    if (!opener || !*opener) opener = "xdg-open";
    pid_t child = fork();
    if (child < 0) return (void *)31;
    if (child == 0) {
        /* A grandchild runs the opener, so that nothing waits for it. */
        if (fork() == 0) {
            if (dir && *dir && chdir(dir) != 0) _exit(127);
            char command[1024];
            snprintf(command, sizeof command, "%s \"$1\"", opener);
            execl("/bin/sh", "sh", "-c", command, "sh", file, (char *)NULL);
            _exit(127);
        }
        _exit(0);
    }
    waitpid(child, NULL, 0);
    return (void *)33;
}

/* ---- WSOCK32 (by ordinal, mapped by entry): real sockets. SOCKET is the fd. */
EXPORT int WINAPI ws_WSAStartup(unsigned short version, unsigned char *data)
{
    memset(data, 0, 400);
    memcpy(data, &version, 2);
    memcpy(data + 2, &version, 2);
    strcpy((char *)data + 4, "WinSock stand-in");
    strcpy((char *)data + 261, "Running");
    return 0;
}

EXPORT unsigned WINAPI ws_socket(int family, int type, int protocol)
{
    int fd = socket(family, type, protocol);
    return fd < 0 ? 0xFFFFFFFFu : (unsigned)fd;
}

EXPORT int WINAPI ws_connect(unsigned s, const struct sockaddr *address, int length)
{
    return connect((int)s, address, (socklen_t)length) == 0 ? 0 : -1;
}

EXPORT int WINAPI ws_send(unsigned s, const char *buffer, int length, int flags)
{
    return (int)send((int)s, buffer, (size_t)length, flags | MSG_NOSIGNAL);
}

EXPORT int WINAPI ws_recv(unsigned s, char *buffer, int length, int flags)
{
    return (int)recv((int)s, buffer, (size_t)length, flags);
}

EXPORT int WINAPI ws_closesocket(unsigned s)
{
    shutdown((int)s, SHUT_RDWR);
    return close((int)s) == 0 ? 0 : -1;
}

EXPORT unsigned short WINAPI ws_htons(unsigned short value) { return htons(value); }

/* Winsock's SOL_SOCKET is 0xFFFF, its timeouts DWORD milliseconds. */
EXPORT int WINAPI ws_setsockopt(unsigned s, int level, int name, const char *value, int length)
{
    if (level == 0xFFFF) {
        if (name == 0x1005 || name == 0x1006) {
            unsigned ms;
            memcpy(&ms, value, sizeof ms);
            struct timeval tv = { ms / 1000, (ms % 1000) * 1000 };
            return setsockopt((int)s, SOL_SOCKET, name == 0x1005 ? SO_SNDTIMEO : SO_RCVTIMEO, &tv, sizeof tv);
        }
        return 0;
    }
    return setsockopt((int)s, level, name, value, (socklen_t)length);
}

/* Winsock's hostent: +0 name, +4 aliases, +8 short type, +10 short length, +12 address list. */
typedef struct ws_hostent { char *name; char **aliases; short type, length; char **addresses; } ws_hostent;

EXPORT ws_hostent *WINAPI ws_gethostbyname(const char *name)
{
    static __thread ws_hostent entry;
    static __thread char address[4];
    static __thread char *addresses[2];
    static __thread char *aliases[1];
    static __thread char host[256];
    struct addrinfo hints = { 0 }, *found;
    hints.ai_family = AF_INET;
    if (!name || getaddrinfo(name, NULL, &hints, &found) != 0) return NULL;
    memcpy(address, &((struct sockaddr_in *)found->ai_addr)->sin_addr, 4);
    freeaddrinfo(found);
    snprintf(host, sizeof host, "%s", name);
    addresses[0] = address;
    addresses[1] = NULL;
    aliases[0] = NULL;
    entry.name = host;
    entry.aliases = aliases;
    entry.type = AF_INET;
    entry.length = 4;
    entry.addresses = addresses;
    return &entry;
}

/* ---- WININET: HTTP/1.0 GET over a socket. A handle is a session, a connection (host and port)
 * or a request (its socket, after the response head). */
typedef struct inet { int kind; char host[256]; unsigned short port; char path[1024]; int fd; } inet;

EXPORT void *WINAPI InternetOpenA(const char *agent, unsigned access, const char *proxy, const char *bypass, unsigned flags)
{
    (void)agent; (void)access; (void)proxy; (void)bypass; (void)flags;
    inet *h = calloc(1, sizeof *h);
    h->fd = -1;
    return h;
}

EXPORT void *WINAPI InternetConnectA(void *session, const char *host, unsigned short port, const char *user, const char *password, unsigned service, unsigned flags, unsigned context)
{
    (void)session; (void)user; (void)password; (void)service; (void)flags; (void)context;
    inet *h = calloc(1, sizeof *h);
    h->kind = 1;
    snprintf(h->host, sizeof h->host, "%s", host ? host : "");
    h->port = port ? port : 80;
    h->fd = -1;
    return h;
}

EXPORT void *WINAPI HttpOpenRequestA(void *connection, const char *verb, const char *path, const char *version, const char *referrer, const char **types, unsigned flags, unsigned context)
{
    (void)verb; (void)version; (void)referrer; (void)types; (void)flags; (void)context;
    inet *c = connection, *h = calloc(1, sizeof *h);
    *h = *c;
    h->kind = 2;
    snprintf(h->path, sizeof h->path, "%s", path && *path ? path : "/");
    return h;
}

/* Sends the GET and reads the response head; false unless the status is 2xx. */
EXPORT int WINAPI HttpSendRequestA(void *request, const char *headers, unsigned headersLength, void *optional, unsigned optionalLength)
{
    (void)headers; (void)headersLength; (void)optional; (void)optionalLength;
    inet *h = request;
    char port[8], line[2048];
    struct addrinfo hints = { 0 }, *found;
    hints.ai_family = AF_INET;
    hints.ai_socktype = SOCK_STREAM;
    snprintf(port, sizeof port, "%u", h->port);
    if (getaddrinfo(h->host, port, &hints, &found) != 0) return 0;
    h->fd = socket(AF_INET, SOCK_STREAM, 0);
    int ok = h->fd >= 0 && connect(h->fd, found->ai_addr, found->ai_addrlen) == 0;
    freeaddrinfo(found);
    if (!ok) return 0;
    int n = snprintf(line, sizeof line, "GET %s HTTP/1.0\r\nHost: %s\r\nConnection: close\r\n\r\n", h->path, h->host);
    if (send(h->fd, line, (size_t)n, MSG_NOSIGNAL) != n) return 0;
    /* The head ends at a blank line; its first line holds the status. */
    int status = 0, at = 0, lines = 0;
    char c;
    while (recv(h->fd, &c, 1, 0) == 1) {
        if (c == '\r') continue;
        if (c != '\n') { if (at < (int)sizeof line - 1) line[at++] = c; continue; }
        line[at] = 0;
        if (lines++ == 0) sscanf(line, "HTTP/%*s %d", &status);
        if (at == 0) break;
        at = 0;
    }
    return status >= 200 && status < 300;
}

EXPORT int WINAPI InternetReadFile(void *request, void *buffer, unsigned size, unsigned *read)
{
    inet *h = request;
    ssize_t got = h->fd < 0 ? -1 : recv(h->fd, buffer, size, 0);
    *read = got > 0 ? (unsigned)got : 0;
    return got >= 0;
}

EXPORT int WINAPI InternetCloseHandle(void *handle)
{
    inet *h = handle;
    if (!h) return 0;
    if (h->fd >= 0) close(h->fd);
    free(h);
    return 1;
}
