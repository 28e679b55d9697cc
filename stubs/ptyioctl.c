/*
 * Stand-in for the modem-control lines of a real serial port, for a pseudo-terminal that stands in
 * for the cable. Mono's SerialPort.Open sets DTR and RTS through TIOCMGET/TIOCMSET, which a
 * pseudo-terminal refuses with ENOTTY. Loaded with LD_PRELOAD, this lets those four ioctls succeed
 * on a pseudo-terminal where the real call answers ENOTTY (TIOCMGET then reports no lines set), and
 * changes nothing else.
 * Build: gcc -shared -fPIC -o ptyioctl.so ptyioctl.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;
    const char *name;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)
        && (name = ttyname(fd)) != NULL && strncmp(name, "/dev/pts/", 9) == 0)
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return result;
}
