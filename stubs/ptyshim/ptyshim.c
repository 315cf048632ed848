/* Stand-in for what a real USB serial port does and a pseudo-terminal does not, for Mono's
 * System.IO.Ports.SerialPort. Loaded with LD_PRELOAD by the programs, the stand-in device and the tests.
 *  - Mono sets and reads the RTS/DTR modem lines with ioctls that a pseudo-terminal refuses
 *    ("Inappropriate ioctl for device"); those are answered as done.
 *  - Mono waits for data with an endless poll() before every Read, even a Read of 0 bytes, which on
 *    Windows returns at once; an endless wait on a terminal with nothing to read is answered as ready,
 *    so that such a Read returns 0 as it does there (a read of real bytes is only made when some wait). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <poll.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list ap;
	void *arg;
	int result;

	if (!real_ioctl)
		real_ioctl = dlsym(RTLD_NEXT, "ioctl");
	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	result = real_ioctl(fd, request, arg);
	if (result == -1 && (errno == ENOTTY || errno == EINVAL) && isatty(fd) &&
	    (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
		if (request == TIOCMGET)
			*(int *)arg = 0;
		return 0;
	}
	return result;
}

int poll(struct pollfd *fds, nfds_t nfds, int timeout)
{
	static int (*real_poll)(struct pollfd *, nfds_t, int);
	int result;

	if (!real_poll)
		real_poll = dlsym(RTLD_NEXT, "poll");
	if (timeout != -1 || nfds != 1 || fds[0].events != POLLIN || !isatty(fds[0].fd))
		return real_poll(fds, nfds, timeout);
	result = real_poll(fds, nfds, 0);
	if (result == 0) {
		fds[0].revents = POLLIN;
		result = 1;
	}
	return result;
}
