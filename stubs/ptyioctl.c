/*
 * Stand-in helper, not part of PLC1x: an LD_PRELOAD library that lets Mono's SerialPort open a
 * pseudo-terminal. Mono asks for the modem lines (TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC), which a
 * pseudo-terminal does not have (ENOTTY); for just those requests this ioctl answers success, with
 * no lines set. Every other request goes to the real ioctl. A real serial port needs none of it.
 *
 * Build: gcc -shared -fPIC -o stubs/ptyioctl.so stubs/ptyioctl.c -ldl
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
    if (result < 0 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
