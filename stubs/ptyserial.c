/*
 * Stand-in for a serial line's modem lines, for runs without a serial device.
 *
 * The serial line to the scoreboard is stood in for by a socat pty pair. Mono's SerialPort sets
 * the modem lines when it opens a port, and a pty answers those ioctls with ENOTTY, so the open
 * fails. Loaded with LD_PRELOAD, this library answers only TIOCMGET, TIOCMSET, TIOCMBIS and
 * TIOCMBIC with success (TIOCMGET reports no lines set) where the device answers ENOTTY; every
 * other call is passed on unchanged.
 *
 * Build: gcc -shared -fPIC -o stubs/ptyserial.so stubs/ptyserial.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return result;
}
