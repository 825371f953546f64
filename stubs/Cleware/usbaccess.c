/*
 * Stand-in for the Cleware USB access library (usbaccess.dll / libusbaccess.so) that the USB plug-in
 * (Cysaren.ServerSentinel.UsbLibrary, ClewareApi) calls through P/Invoke. No hardware is touched: the attached devices are lines of a
 * plain text state file, so a test or a user can plug and unplug devices, set readings and read back
 * the switches that the plug-in sets.
 *
 * State file: path from the environment variable CLEWARE_STATE, else /tmp/cleware-usb.state; it is
 * created with one device of each kind when missing. One device per line, '#' starts a comment:
 *     <serial> <kind> <plugged 0|1> <temperature> <humidity> <switch bits, hex>
 * kinds: temperature, humidity, contact (1 input), io16 (16 inputs), switch (1 socket),
 * multiswitch (3 sockets), ampel (signal light: switch 0 red, 1 yellow, 2 green), alarm.
 * FCWOpenCleware numbers the plugged devices 0..n-1 for this handle; every later call reads the file
 * again, so a device unplugged since then fails (-200 for a reading, -1 / 0 for a switch).
 * Built by the normal build (target BuildClewareStandIn in Cysaren.ServerSentinel.UsbLibrary's project) into libusbaccess.so;
 * Cysaren.ServerSentinel.UsbLibrary.dll.config maps "libraries\usbaccess.dll" to it for Mono.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define MAX_DEVICES 64

/* USB type codes as the plug-in's DeviceType enum numbers them */
#define TYPE_SWITCH 0x08
#define TYPE_TEMPERATURE 0x10
#define TYPE_HUMIDITY 0x20
#define TYPE_CONTACT 0x30

typedef struct {
	long serial;
	char kind[16];
	int plugged;
	double temperature;
	double humidity;
	unsigned int switches;
} device_t;

typedef struct {
	int count;
	long serials[MAX_DEVICES];
} handle_t;

static const char *state_path(void)
{
	const char *path = getenv("CLEWARE_STATE");
	return (path && *path) ? path : "/tmp/cleware-usb.state";
}

static int write_state(const device_t *devices, int count)
{
	char tmp[4096];
	FILE *f;
	int i;
	snprintf(tmp, sizeof tmp, "%s.%d.tmp", state_path(), (int)getpid());
	f = fopen(tmp, "w");
	if (!f)
		return -1;
	fprintf(f, "# serial kind plugged temperature humidity switches(hex)\n");
	for (i = 0; i < count; i++)
		fprintf(f, "%ld %s %d %.2f %.2f %x\n", devices[i].serial, devices[i].kind, devices[i].plugged,
		        devices[i].temperature, devices[i].humidity, devices[i].switches);
	if (fclose(f) != 0)
		return -1;
	return rename(tmp, state_path());
}

static int read_state(device_t *devices)
{
	char line[512];
	int count = 0;
	FILE *f = fopen(state_path(), "r");
	if (!f) {
		static const device_t defaults[] = {
			{ 1001, "temperature", 1, 21.5, 0, 0 },
			{ 1002, "humidity", 1, 22.0, 45.0, 0 },
			{ 1003, "contact", 1, 0, 0, 0 },
			{ 1004, "switch", 1, 0, 0, 0 },
			{ 1005, "multiswitch", 1, 0, 0, 0 },
			{ 1006, "ampel", 1, 0, 0, 0 },
		};
		count = (int)(sizeof defaults / sizeof defaults[0]);
		memcpy(devices, defaults, sizeof defaults);
		write_state(devices, count);
		return count;
	}
	while (count < MAX_DEVICES && fgets(line, sizeof line, f)) {
		device_t d;
		memset(&d, 0, sizeof d);
		if (line[0] == '#')
			continue;
		if (sscanf(line, "%ld %15s %d %lf %lf %x", &d.serial, d.kind, &d.plugged, &d.temperature,
		           &d.humidity, &d.switches) >= 3)
			devices[count++] = d;
	}
	fclose(f);
	return count;
}

/* The device at the handle's index, read afresh; NULL when the index is unknown or it is unplugged. */
static device_t *lookup(handle_t *h, int index, device_t *devices, int *count)
{
	int i;
	if (!h || index < 0 || index >= h->count)
		return NULL;
	*count = read_state(devices);
	for (i = 0; i < *count; i++)
		if (devices[i].serial == h->serials[index])
			return devices[i].plugged ? &devices[i] : NULL;
	return NULL;
}

static int is_kind(const device_t *d, const char *kind)
{
	return strcmp(d->kind, kind) == 0;
}

static int switch_count(const device_t *d)
{
	if (is_kind(d, "io16"))
		return 16;
	if (is_kind(d, "multiswitch") || is_kind(d, "ampel"))
		return 3;
	return 1;
}

void *FCWInitObject(void)
{
	return calloc(1, sizeof(handle_t));
}

void FCWUnInitObject(void *h)
{
	free(h);
}

int FCWOpenCleware(handle_t *h)
{
	device_t devices[MAX_DEVICES];
	int count, i;
	if (!h)
		return -1;
	count = read_state(devices);
	h->count = 0;
	for (i = 0; i < count; i++)
		if (devices[i].plugged)
			h->serials[h->count++] = devices[i].serial;
	return h->count;
}

int FCWCloseCleware(handle_t *h)
{
	if (!h)
		return -1;
	h->count = 0;
	return 0;
}

int FCWGetSerialNumber(handle_t *h, int index)
{
	device_t devices[MAX_DEVICES];
	int count;
	device_t *d = lookup(h, index, devices, &count);
	return d ? (int)d->serial : -1;
}

int FCWGetVersion(handle_t *h, int index)
{
	device_t devices[MAX_DEVICES];
	int count;
	return lookup(h, index, devices, &count) ? 29 : -1;
}

int FCWGetUSBType(handle_t *h, int index)
{
	device_t devices[MAX_DEVICES];
	int count;
	device_t *d = lookup(h, index, devices, &count);
	if (!d)
		return -1;
	if (is_kind(d, "temperature"))
		return TYPE_TEMPERATURE;
	if (is_kind(d, "humidity"))
		return TYPE_HUMIDITY;
	if (is_kind(d, "contact") || is_kind(d, "io16"))
		return TYPE_CONTACT;
	if (is_kind(d, "switch") || is_kind(d, "multiswitch") || is_kind(d, "ampel") || is_kind(d, "alarm"))
		return TYPE_SWITCH;
	return 0;
}

int FCWIsAmpel(handle_t *h, int index)
{
	device_t devices[MAX_DEVICES];
	int count;
	device_t *d = lookup(h, index, devices, &count);
	return d && is_kind(d, "ampel") ? 1 : -1;
}

int FCWIsAlarm(handle_t *h, int index)
{
	device_t devices[MAX_DEVICES];
	int count;
	device_t *d = lookup(h, index, devices, &count);
	return d && is_kind(d, "alarm") ? 1 : -1;
}

int FCWGetSwitchConfig(handle_t *h, int index, int *switchCount, int *buttonAvailable)
{
	device_t devices[MAX_DEVICES];
	int count;
	device_t *d = lookup(h, index, devices, &count);
	*switchCount = 0;
	*buttonAvailable = 0;
	if (!d)
		return -1;
	*switchCount = switch_count(d);
	return 0;
}

float FCWDGetTemperature(handle_t *h, int index)
{
	device_t devices[MAX_DEVICES];
	int count;
	device_t *d = lookup(h, index, devices, &count);
	if (!d || !(is_kind(d, "temperature") || is_kind(d, "humidity")))
		return -200.0f;
	return (float)d->temperature;
}

float FCWDGetHumidity(handle_t *h, int index)
{
	device_t devices[MAX_DEVICES];
	int count;
	device_t *d = lookup(h, index, devices, &count);
	if (!d || !is_kind(d, "humidity"))
		return -200.0f;
	return (float)d->humidity;
}

int FCWGetSwitch(handle_t *h, int index, int switchId)
{
	device_t devices[MAX_DEVICES];
	int count;
	device_t *d = lookup(h, index, devices, &count);
	if (!d || switchId < 0 || switchId >= switch_count(d))
		return -1;
	return (d->switches >> switchId) & 1;
}

int FCWGetMultiSwitch(handle_t *h, int index, int *mask, int *value, int sequenceNumber)
{
	device_t devices[MAX_DEVICES];
	int count;
	device_t *d = lookup(h, index, devices, &count);
	(void)sequenceNumber;
	*mask = 0;
	*value = 0;
	if (!d)
		return -1;
	*value = (int)(d->switches & ((1u << switch_count(d)) - 1));
	return 1;
}

/* Contact inputs are read only; a switch output is written back to the state file. */
int FCWSetSwitch(handle_t *h, int index, int switchId, int state)
{
	device_t devices[MAX_DEVICES];
	int count;
	device_t *d = lookup(h, index, devices, &count);
	if (!d || is_kind(d, "contact") || is_kind(d, "io16") || switchId < 0 || switchId >= switch_count(d))
		return 0;
	if (state)
		d->switches |= 1u << switchId;
	else
		d->switches &= ~(1u << switchId);
	return write_state(devices, count) == 0 ? 1 : 0;
}
