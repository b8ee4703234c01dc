/*
 * Stand-in for the keyboard hook module KBDHook.dll (not the real module) that the MSR and keylock services
 * reach through 048 uposcommon/hook/KbdHookInterface. A keyboard-wedge reader types its data as keystrokes;
 * here the keystrokes come from a named pipe that a run writes to, as the device would type them:
 * the path is the environment variable KBDHOOK_PIPE (default "kbdhook.pipe" in the working folder), created
 * at the first Open when it does not exist (Open fails when the path holds something else).
 * - MSR (device 0): a swipe starts at a byte equal to one of the start sentinels of the MSR structure that
 *   Open receives and runs to the general footer (or, when the structure has none, to the end of the line);
 *   the swipe's keystrokes, footer excluded, go to the registered callback as one block.
 *   The pipe is read while a device is open; the callbacks run on the hook's reading thread.
 * - Keylock (device 1): a byte outside a swipe equal to one of the keylock structure's sentinels (the key
 *   position scan codes) goes to the callback as a 32-bit value; the hook keeps the position it last saw
 *   (its number, 1 for the first sentinel), which GetKeylockPosition answers (-1 before any) and
 *   SetKeylockPosition sets.
 * Return values follow uposcommon/hook/KbdHookConst.
 * Build: gcc -shared -fPIC -pthread -o out/libKBDHook-standin.so stubs/KBDHook/KBDHook.c
 */
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define MSR_DEVICE 0
#define KEYLOCK_DEVICE 1
#define KEY_POSITION_COUNT 10
#define MAX_ARRAY_SIZE 300

/* The layouts KbdHookInterface marshals (sequential, default packing). */
struct msr_struct {
	unsigned char start[4];
	unsigned char end[4];
	unsigned char footer;
	short timeout;
	short track_info;
};

struct keylock_struct {
	unsigned char sentinel[KEY_POSITION_COUNT];
	int sentinel_length;
};

typedef void (*kbd_callback)(int dev_type, void *data, int length);

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static int g_open[2];
static kbd_callback g_callback[2];
static struct msr_struct g_msr;
static struct keylock_struct g_keylock;
static int g_position = -1;
static int g_reader_started;

static int is_start_sentinel(unsigned char c)
{
	int i;
	for (i = 0; i < 4; i++)
		if (g_msr.start[i] != 0 && g_msr.start[i] == c)
			return 1;
	return 0;
}

static int keylock_position(unsigned char c)
{
	int i;
	for (i = 0; i < g_keylock.sentinel_length && i < KEY_POSITION_COUNT; i++)
		if (g_keylock.sentinel[i] == c)
			return i + 1;
	return 0;
}

static void deliver_swipe(unsigned char *buf, int len)
{
	kbd_callback cb;
	pthread_mutex_lock(&g_lock);
	cb = g_open[MSR_DEVICE] ? g_callback[MSR_DEVICE] : NULL;
	pthread_mutex_unlock(&g_lock);
	if (cb != NULL && len > 0)
		cb(MSR_DEVICE, buf, len);
}

/* Reads the pipe while a device is open. The pipe is opened for reading and writing, so that it always has
 * a writer and a run's writers may come and go; the read waits at most 200 ms at a time, and the thread
 * ends when the last device closes. */
static void *reader(void *arg)
{
	const char *path = (const char *)arg;
	unsigned char swipe[MAX_ARRAY_SIZE];
	int in_swipe = 0, len = 0;
	int fd = open(path, O_RDWR | O_NONBLOCK);
	for (;;) {
		unsigned char buf[256];
		struct pollfd pfd;
		ssize_t n, i;
		pthread_mutex_lock(&g_lock);
		if (fd < 0 || (!g_open[MSR_DEVICE] && !g_open[KEYLOCK_DEVICE])) {
			g_reader_started = 0;
			pthread_mutex_unlock(&g_lock);
			break;
		}
		pthread_mutex_unlock(&g_lock);
		pfd.fd = fd;
		pfd.events = POLLIN;
		if (poll(&pfd, 1, 200) <= 0 || (n = read(fd, buf, sizeof buf)) <= 0)
			continue;
		for (i = 0; i < n; i++) {
			unsigned char c = buf[i];
			int position;
			pthread_mutex_lock(&g_lock);
			if (!in_swipe && g_open[MSR_DEVICE] && is_start_sentinel(c)) {
				in_swipe = 1;
				len = 0;
			}
			if (in_swipe) {
				unsigned char footer = g_msr.footer != 0 ? g_msr.footer : '\n';
				pthread_mutex_unlock(&g_lock);
				if (c == footer || c == '\n') {
					in_swipe = 0;
					deliver_swipe(swipe, len);
				} else if (len < MAX_ARRAY_SIZE) {
					swipe[len++] = c;
				}
				continue;
			}
			position = g_open[KEYLOCK_DEVICE] ? keylock_position(c) : 0;
			if (position > 0) {
				kbd_callback cb = g_callback[KEYLOCK_DEVICE];
				int32_t code = c;
				g_position = position;
				pthread_mutex_unlock(&g_lock);
				if (cb != NULL)
					cb(KEYLOCK_DEVICE, &code, sizeof code);
				continue;
			}
			pthread_mutex_unlock(&g_lock);
		}
	}
	if (fd >= 0)
		close(fd);
	return NULL;
}

/* Starts the reader of the pipe once; fails when the path holds something other than a pipe. */
static int start_reader(void)
{
	static char path[4096];
	const char *p = getenv("KBDHOOK_PIPE");
	struct stat st;
	pthread_t t;
	if (g_reader_started)
		return 0;
	strncpy(path, p != NULL && *p != 0 ? p : "kbdhook.pipe", sizeof path - 1);
	if (mkfifo(path, 0666) != 0 && errno != EEXIST)
		return -1;
	if (stat(path, &st) != 0 || !S_ISFIFO(st.st_mode))
		return -1;
	if (pthread_create(&t, NULL, reader, path) != 0)
		return -1;
	pthread_detach(t);
	g_reader_started = 1;
	return 0;
}

int Open(int dev_type, void *dev_struct)
{
	int result = 0;
	if (dev_struct == NULL)
		return -1;
	pthread_mutex_lock(&g_lock);
	if (dev_type == MSR_DEVICE) {
		if (g_open[MSR_DEVICE])
			result = -3;
		else
			memcpy(&g_msr, dev_struct, sizeof g_msr);
	} else if (dev_type == KEYLOCK_DEVICE) {
		if (g_open[KEYLOCK_DEVICE])
			result = -4;
		else
			memcpy(&g_keylock, dev_struct, sizeof g_keylock);
	} else {
		result = -6;
	}
	if (result == 0)
		result = start_reader();
	if (result == 0)
		g_open[dev_type] = 1;
	pthread_mutex_unlock(&g_lock);
	return result;
}

int Close(int dev_type)
{
	int result = 0;
	if (dev_type != MSR_DEVICE && dev_type != KEYLOCK_DEVICE)
		return -14;
	pthread_mutex_lock(&g_lock);
	if (!g_open[dev_type])
		result = dev_type == MSR_DEVICE ? -11 : -12;
	g_open[dev_type] = 0;
	g_callback[dev_type] = NULL;
	pthread_mutex_unlock(&g_lock);
	return result;
}

void Connect(void)
{
}

int StartCallback(int dev_type, kbd_callback callback)
{
	int result = 0;
	if (callback == NULL)
		return -21;
	if (dev_type != MSR_DEVICE && dev_type != KEYLOCK_DEVICE)
		return -26;
	pthread_mutex_lock(&g_lock);
	if (!g_open[dev_type])
		result = dev_type == MSR_DEVICE ? -22 : -24;
	else if (g_callback[dev_type] != NULL)
		result = dev_type == MSR_DEVICE ? -23 : -25;
	else
		g_callback[dev_type] = callback;
	pthread_mutex_unlock(&g_lock);
	return result;
}

int StopCallback(int dev_type, kbd_callback callback)
{
	int result = 0;
	if (callback == NULL)
		return -31;
	if (dev_type != MSR_DEVICE && dev_type != KEYLOCK_DEVICE)
		return -38;
	pthread_mutex_lock(&g_lock);
	if (!g_open[dev_type])
		result = dev_type == MSR_DEVICE ? -32 : -35;
	else if (g_callback[dev_type] == NULL)
		result = dev_type == MSR_DEVICE ? -33 : -36;
	else if (g_callback[dev_type] != callback)
		result = dev_type == MSR_DEVICE ? -34 : -37;
	else
		g_callback[dev_type] = NULL;
	pthread_mutex_unlock(&g_lock);
	return result;
}

int GetKeylockPosition(void)
{
	int position;
	pthread_mutex_lock(&g_lock);
	position = g_position;
	pthread_mutex_unlock(&g_lock);
	return position;
}

void SetKeylockPosition(int position)
{
	pthread_mutex_lock(&g_lock);
	g_position = position;
	pthread_mutex_unlock(&g_lock);
}
