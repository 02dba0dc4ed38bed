/*
 * Stand-in for a serial line's modem-control lines: an LD_PRELOAD shim that answers the
 * modem-control ioctls (TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC) on a pseudo-terminal, where the
 * kernel refuses them with ENOTTY. Mono's SerialPort calls them when it opens a port, so with this
 * shim it can open one end of a socat pty pair. Every other ioctl goes to the real one.
 * Build: gcc -shared -fPIC -o stubs/bin/ioctl_shim.so stubs/ioctl_shim.c -ldl
 * Use:   LD_PRELOAD=$PWD/stubs/bin/ioctl_shim.so mono ...
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...) = 0;
    static int lines = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
    va_list ap;
    void *arg;
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    rc = real_ioctl(fd, request, arg);
    if (rc == -1 && errno == ENOTTY && arg)
    {
        switch (request)
        {
        case TIOCMGET: *(int *)arg = lines; return 0;
        case TIOCMSET: lines = *(int *)arg; return 0;
        case TIOCMBIS: lines |= *(int *)arg; return 0;
        case TIOCMBIC: lines &= ~*(int *)arg; return 0;
        }
    }
    return rc;
}
