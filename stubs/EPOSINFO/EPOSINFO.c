/*
 * Stand-in for the port lookup module EPOSINFO.dll (not the real module) that the keylock service asks for
 * its serial port (014 keylock/AbstractGetPortName, EposGetComNumber). The port is a setting: the
 * environment variable EPOSINFO_COM names it ("COM3" or "3"); the answer is its number, or -1 (no port)
 * when the setting is absent or names no COM port. The device category and its number are not used:
 * the setting names one port.
 * Build: gcc -shared -fPIC -o out/libEPOSINFO-standin.so stubs/EPOSINFO/EPOSINFO.c
 */
#include <stdlib.h>
#include <strings.h>

int EposGetComNumber(int device_category, int *category_no)
{
	const char *port = getenv("EPOSINFO_COM");
	char *end;
	long number;
	if (port == NULL)
		return -1;
	if (strncasecmp(port, "COM", 3) == 0)
		port += 3;
	number = strtol(port, &end, 10);
	if (end == port || *end != 0 || number <= 0)
		return -1;
	return (int)number;
}
