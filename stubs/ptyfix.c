/* Stands in for the modem lines and the parity support that a real serial port has and a
 * pseudo-terminal lacks, so that Mono's SerialPort can open the simulated board's pty.
 * Loaded with LD_PRELOAD. Real serial ports are untouched: only where the real call fails
 * on a tty does it step in.
 * - ioctl TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC: the modem bits are kept per fd (DSR, CD and
 *   CTS on at first) and the call returns 0.
 * - tcsetattr: EINVAL on a tty without modem lines (a pty drops PARENB) returns 0. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

#define MAXFD 4096
static int bits[MAXFD];
static char known[MAXFD];

static int (*real_ioctl)(int, unsigned long, ...);
static int (*real_tcsetattr)(int, int, const struct termios *);

static int no_modem_lines(int fd)
{
	int b;
	if (!real_ioctl) real_ioctl = dlsym(RTLD_NEXT, "ioctl");
	return isatty(fd) && real_ioctl(fd, TIOCMGET, &b) == -1;
}

int ioctl(int fd, unsigned long request, ...)
{
	va_list ap;
	va_start(ap, request);
	void *arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl) real_ioctl = dlsym(RTLD_NEXT, "ioctl");
	int r = real_ioctl(fd, request, arg);
	if (r != -1 || fd < 0 || fd >= MAXFD || !isatty(fd))
		return r;
	if (request != TIOCMGET && request != TIOCMSET && request != TIOCMBIS && request != TIOCMBIC)
		return r;
	if (!known[fd]) {
		bits[fd] = TIOCM_DSR | TIOCM_CD | TIOCM_CTS;
		known[fd] = 1;
	}
	int *v = arg;
	if (request == TIOCMGET) *v = bits[fd];
	else if (request == TIOCMSET) bits[fd] = *v;
	else if (request == TIOCMBIS) bits[fd] |= *v;
	else bits[fd] &= ~*v;
	errno = 0;
	return 0;
}

int tcsetattr(int fd, int act, const struct termios *t)
{
	if (!real_tcsetattr) real_tcsetattr = dlsym(RTLD_NEXT, "tcsetattr");
	int r = real_tcsetattr(fd, act, t);
	if (r == -1 && errno == EINVAL && no_modem_lines(fd)) {
		errno = 0;
		return 0;
	}
	return r;
}
