/*
 * Stand-in for the two kernel32.dll functions that the cash drawer and electronic journal
 * services of core v1_14_0001T1 call without a catch (not Windows' kernel32). Mono maps them here
 * through the dllmap of Mivolix.opos.tm.service.v1_14_0001T1.dll.config; every other kernel32
 * function stays unmapped, so the callers that catch its absence keep doing so.
 * - Beep(freq, duration): there is no speaker; it rings the terminal bell on stderr and takes
 *   the duration, as the real call blocks for it. Frequencies outside 37..32767 fail.
 * - GetDiskFreeSpace(root, ...): cluster size, free and total clusters of the file system holding
 *   the path (statvfs). A drive root such as "A:\" names the current folder's file system.
 * Build: gcc -shared -fPIC -o out/libkernel32-standin.so stubs/Kernel32/Kernel32.c
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/statvfs.h>
#include <time.h>

int32_t Beep(uint32_t freq, uint32_t duration)
{
	struct timespec t;
	if (freq < 37 || freq > 32767) {
		return 0;
	}
	fputc('\a', stderr);
	fflush(stderr);
	t.tv_sec = duration / 1000;
	t.tv_nsec = (long)(duration % 1000) * 1000000L;
	nanosleep(&t, NULL);
	return 1;
}

/* The caller sets no CharSet, so Mono passes the root path as UTF-8. */
int32_t GetDiskFreeSpace(const char *root, int32_t *sectorsPerCluster, int32_t *bytesPerSector,
	int32_t *freeClusters, int32_t *totalClusters)
{
	struct statvfs s;
	const char *path = root;
	if (path == NULL || path[0] == 0 || (path[1] == ':' && (path[2] == 0 || path[2] == '\\'))) {
		path = ".";
	}
	if (statvfs(path, &s) != 0) {
		return 0;
	}
	*sectorsPerCluster = 1;
	*bytesPerSector = (int32_t)s.f_bsize;
	*freeClusters = (int32_t)(s.f_bavail > INT32_MAX ? INT32_MAX : s.f_bavail);
	*totalClusters = (int32_t)(s.f_blocks > INT32_MAX ? INT32_MAX : s.f_blocks);
	return 1;
}
