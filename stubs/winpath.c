/*
 * Stand-in for Windows paths and serial lines (host stand-in, not part of the programs).
 * An LD_PRELOAD library for Mono: in the path argument of the libc calls that Mono's
 * runtime and libmono-native make, each '\' becomes '/', so "Data\FileHave.dir" is
 * "Data/FileHave.dir" and "C:\Windows\Media\x.wav" is "./C:/Windows/Media/x.wav" in the
 * working folder. It also answers the modem-line ioctls (TIOCMGET, TIOCMSET, TIOCMBIS,
 * TIOCMBIC) with success when a pseudo-terminal refuses them with ENOTTY, so that
 * SerialPort.Open() works on the socat pair that stands in for the device.
 * Drive letters: when Mono opens /proc/self/mountinfo (DriveInfo's list of drives), it gets
 * the real file plus a mount point for each letter A-Z, so that new DriveInfo("D") works as
 * under Windows. Its IsReady is then Directory.Exists("D") in the working folder, which
 * stubs/workdir.sh links to the folder D: for utilpok.
 * Batch files: as under Windows, NAME.bat counts as a program (access X_OK) and runs under
 * cmd.exe (stubs/cmd.exe, on PATH) when Mono's Process.Start executes it.
 * Built by stubs/host.sh: gcc -shared -fPIC -o winpath.so winpath.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <limits.h>
#include <stdarg.h>
#include <string.h>
#include <strings.h>
#include <dirent.h>
#include <stdio.h>
#include <unistd.h>
#include <sys/ioctl.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <sys/time.h>
#include <utime.h>

static const char *fix(const char *p, char *buf)
{
    if (p == NULL || strchr(p, '\\') == NULL) return p;
    size_t n = strlen(p);
    if (n >= PATH_MAX) return p;
    for (size_t i = 0; i <= n; i++) buf[i] = p[i] == '\\' ? '/' : p[i];
    return buf;
}

#define REAL(name) static __typeof__(name) *real; if (!real) real = dlsym(RTLD_NEXT, #name)
#define WRAP1(ret, name, T2, a2)                                         \
    ret name(const char *p, T2 a2) { REAL(name); char b[PATH_MAX]; return real(fix(p, b), a2); }

/* A copy of the mountinfo file fd with a drive line for each letter added. */
static int drives(const char *p, int fd)
{
    if (fd < 0 || strcmp(p, "/proc/self/mountinfo") != 0) return fd;
    int m = memfd_create("mountinfo", 0); char buf[4096]; ssize_t n;
    if (m < 0) return fd;
    while ((n = read(fd, buf, sizeof buf)) > 0) write(m, buf, n);
    close(fd);
    for (char c = 'A'; c <= 'Z'; c++) dprintf(m, "9%d 1 0:99 / %c rw - ext4 /dev/%c rw\n", c, c, c);
    lseek(m, 0, SEEK_SET);
    return m;
}

int open(const char *p, int flags, ...)
{
    REAL(open); char b[PATH_MAX]; mode_t m = 0;
    if (flags & (O_CREAT | O_TMPFILE)) { va_list ap; va_start(ap, flags); m = va_arg(ap, mode_t); va_end(ap); }
    return drives(p, real(fix(p, b), flags, m));
}
int openat(int d, const char *p, int flags, ...)
{
    REAL(openat); char b[PATH_MAX]; mode_t m = 0;
    if (flags & (O_CREAT | O_TMPFILE)) { va_list ap; va_start(ap, flags); m = va_arg(ap, mode_t); va_end(ap); }
    return drives(p, real(d, fix(p, b), flags, m));
}
WRAP1(int, stat, struct stat *, s)
WRAP1(int, lstat, struct stat *, s)
WRAP1(int, mkdir, mode_t, m)
WRAP1(int, chmod, mode_t, m)
WRAP1(int, utime, const struct utimbuf *, t)
WRAP1(int, utimes, const struct timeval *, t)
WRAP1(char *, realpath, char *, r)
static int bat(const char *p)
{
    size_t n = p ? strlen(p) : 0;
    return n > 4 && strcasecmp(p + n - 4, ".bat") == 0;
}
int access(const char *p, int m)
{
    REAL(access); char b[PATH_MAX]; p = fix(p, b);
    return real(p, bat(p) && m == X_OK ? F_OK : m);
}
int execve(const char *p, char *const argv[], char *const envp[])
{
    REAL(execve);
    if (!bat(p)) return real(p, argv, envp);
    char *const a[] = { "cmd.exe", "/c", (char *)p, NULL };
    return execvpe("cmd.exe", a, envp);
}
int rmdir(const char *p) { REAL(rmdir); char b[PATH_MAX]; return real(fix(p, b)); }
int unlink(const char *p) { REAL(unlink); char b[PATH_MAX]; return real(fix(p, b)); }
int chdir(const char *p) { REAL(chdir); char b[PATH_MAX]; return real(fix(p, b)); }
DIR *opendir(const char *p) { REAL(opendir); char b[PATH_MAX]; return real(fix(p, b)); }
int rename(const char *p, const char *q)
{
    REAL(rename); char b[PATH_MAX], c[PATH_MAX]; return real(fix(p, b), fix(q, c));
}
int link(const char *p, const char *q)
{
    REAL(link); char b[PATH_MAX], c[PATH_MAX]; return real(fix(p, b), fix(q, c));
}

int ioctl(int fd, unsigned long req, ...)
{
    REAL(ioctl); va_list ap; va_start(ap, req); void *arg = va_arg(ap, void *); va_end(ap);
    int r = real(fd, req, arg);
    if (r < 0 && errno == ENOTTY &&
        (req == TIOCMGET || req == TIOCMSET || req == TIOCMBIS || req == TIOCMBIC)) {
        if (req == TIOCMGET && arg) *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return r;
}
