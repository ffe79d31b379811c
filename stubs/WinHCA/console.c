/*
 * Stand-in for the console engine (WinHCA.dll and ZenleLixMixerDLL.dll): the entry points that
 * both export alike. The console instance calls succeed and keep the instance; setting it up and
 * resuming it report the start-up checkpoints (eCheckpoint.cs) through the status callback, and
 * before the last one the surface the engine holds: every switch LED off, every fader at rest,
 * every encoder's ring and lights. The Send* and SetValue* calls keep their value as the current
 * value of the object they name and report it back as the program's callbacks read it: a switch
 * press toggles its LED (the cue keys also act on the show), a fader value comes back as its
 * position, an encoder turn moves its ring, a value set on a physical device comes back under
 * the state variable the I/O module page reads. Nothing runs behind them: no strategy, no audio.
 */
#include <stdarg.h>
#include <stdlib.h>
#include <string.h>
#include "engine.h"

/* eCheckpoint (eCheckpoint.cs): set-up passes the first part, resuming the rest. */
enum
{
	eCHK_ALL_VDS_PRESENT = 1,
	eCHK_LOAD_STATE_DATA = 8,
	eCHK_STARTUP_OBJECTS = 9,
	eCHK_COMPLETED_STARTUP = 17
};

Callbacks callbacks;
CallbackFnStatus statusCallback;
uint64_t consoleInstance;
int32_t consoleType;
static uint64_t lastInstance;
static void *touchscreenWindow;

typedef struct
{
	char *key;
	char *value;
} Kept;

static Kept *kept;
static size_t keptCount;

static void keep_v(const char *value, const char *keyFormat, va_list args)
{
	char key[2048];
	char *copy;
	size_t i;

	vsnprintf(key, sizeof key, keyFormat, args);
	for (i = 0; i < keptCount && strcmp(kept[i].key, key) != 0; i++)
		;
	if (i == keptCount)
	{
		Kept *grown = realloc(kept, (keptCount + 1) * sizeof *kept);
		if (grown == NULL)
			return;
		kept = grown;
		kept[i].key = strdup(key);
		kept[i].value = NULL;
		keptCount++;
	}
	copy = strdup(value != NULL ? value : "");
	if (copy != NULL)
	{
		free(kept[i].value);
		kept[i].value = copy;
	}
}

void keep(const char *value, const char *keyFormat, ...)
{
	va_list args;
	va_start(args, keyFormat);
	keep_v(value, keyFormat, args);
	va_end(args);
}

void keep_number(long long value, const char *keyFormat, ...)
{
	char text[32];
	va_list args;
	snprintf(text, sizeof text, "%lld", value);
	va_start(args, keyFormat);
	keep_v(text, keyFormat, args);
	va_end(args);
}

int write_kept(FILE *f)
{
	size_t i;
	for (i = 0; i < keptCount; i++)
		fprintf(f, "%s\t%s\n", kept[i].key, kept[i].value);
	return ferror(f) ? -1 : 0;
}

/* The program's tables */

const char *SwitchTags[TAG_COUNT], *FaderTags[TAG_COUNT], *EncoderTags[TAG_COUNT],
	*OLedTags[TAG_COUNT], *LedTags[TAG_COUNT], *EncoderSwitchTags[TAG_COUNT];

void add_tag(const char **tags, int32_t index, const char *name)
{
	if (index >= 0 && index < TAG_COUNT)
		tags[index] = name;
}

int32_t tag_index(const char *const *tags, const char *name)
{
	int32_t i;
	for (i = 0; name != NULL && i < TAG_COUNT; i++)
		if (tags[i] != NULL && strcmp(tags[i], name) == 0)
			return i;
	return -1;
}

/* The surface: what it shows is what the program has sent */

/* A switch's LED (by its index in engine.ledTags), an encoder's ring position (by EncoderTags). */
static uint8_t lit[TAG_COUNT];
static int ring[TAG_COUNT];

static void report_led(int32_t led)
{
	if (led >= 0 && callbacks.byte != NULL)
		callbacks.byte(lit[led] ? engine.ledLit : 0, led);
}

static void report_fader(int32_t fader, int32_t position)
{
	if (callbacks.word != NULL)
		callbacks.word((int16_t)position, fader);
}

/* The ring shows its position as one lit light, from the first (0) to the last. */
static void report_ring(int32_t encoder)
{
	int32_t light = tag_index(engine.ringTags, EncoderTags[encoder]);
	if (light >= 0 && callbacks.encoderSegmentLeds != NULL)
		callbacks.encoderSegmentLeds(1 << ring[encoder], light);
}

/* Every switch LED off, every fader at rest (0), every encoder's ring at its first light and its
   four lights (XSiViewModel.ButtonType: 0 dB, centre, Pre, On) off. */
static void report_surface(void)
{
	int32_t i, light;
	for (i = 0; i < TAG_COUNT; i++)
	{
		if (SwitchTags[i] != NULL)
			report_led(tag_index(engine.ledTags, SwitchTags[i]));
		if (FaderTags[i] != NULL)
			report_fader(i, 0);
		if (EncoderTags[i] != NULL)
		{
			report_ring(i);
			for (light = 0; light < 4 && callbacks.encoderLed != NULL; light++)
				callbacks.encoderLed((uint8_t)light, 0, i);
		}
	}
	if (engine.reportOwnState != NULL)
		engine.reportOwnState();
}

static void press(const char *name)
{
	int32_t led = tag_index(engine.ledTags, name);
	int key;
	if (led >= 0)
	{
		lit[led] = !lit[led];
		report_led(led);
	}
	for (key = CUE_STORE; key <= CUE_NEXT; key++)
		if (strcmp(name, engine.cueKeys[key]) == 0)
			CueKey(key);
}

/*
 * Physical devices: the I/O module page sets values on the devices PhysDev01 to PhysDev04 of its
 * editing surface (VirtualModuleDatabaseStateVariables) and reads them back under the physical
 * device class by the device's index and VirtualPhysDevStateVariables. Registering the page's
 * mirror reports every value held again; the stage box ones only for the device selected.
 */
enum
{
	SV_SET_CURRENT_DEV_FROM_ENUM = 4,
	SV_SET_STAGERACK_DEV_CONNECTED = 9,
	SV_SET_STAGERACK_DEV_CARD = 12,
	SV_DBASEMIR_SERV_REGISTER = 13,
	SV_STAGERACK_DEV_SHORT_NAME = 32
};

/* The state variable the page reads for each that it sets; its ranges (13 to 20) keep theirs. */
static const uint8_t reportedSv[] = { [5] = 6, [6] = 7, [7] = 8, [8] = 9, [9] = 31, [10] = 32, [11] = 33, [12] = 34,
	[13] = 13, [14] = 14, [15] = 15, [16] = 16, [17] = 17, [18] = 18, [19] = 19, [20] = 20 };

typedef struct
{
	uint32_t sv, device, extended;
	uint16_t value;
	char *text; /* a text value, or NULL */
} DeviceValue;

static DeviceValue *deviceValues;
static size_t deviceValueCount;
static uint32_t currentDevice;

/* The device's index: PhysDev01 is 0. */
static int device_index(const char *name, uint32_t *device)
{
	unsigned n;
	if (sscanf(name, "PhysDev%u", &n) != 1 || n == 0)
		return 0;
	*device = n - 1;
	return 1;
}

static DeviceValue *device_value(int32_t sv, const char *deviceName, uint32_t extended)
{
	DeviceValue *value, *grown;
	uint32_t device;
	size_t i;
	if (sv < 0 || sv >= (int32_t)sizeof reportedSv || reportedSv[sv] == 0 || !device_index(deviceName, &device))
		return NULL;
	for (i = 0; i < deviceValueCount; i++)
	{
		value = &deviceValues[i];
		if (value->sv == reportedSv[sv] && value->device == device && value->extended == extended)
			return value;
	}
	if ((grown = realloc(deviceValues, (deviceValueCount + 1) * sizeof *grown)) == NULL)
		return NULL;
	deviceValues = grown;
	value = &deviceValues[deviceValueCount++];
	memset(value, 0, sizeof *value);
	value->sv = reportedSv[sv];
	value->device = device;
	value->extended = extended;
	return value;
}

static void report_device_value(const DeviceValue *value)
{
	if (value->text != NULL && callbacks.stringEx != NULL)
		callbacks.stringEx(engine.physDevClass, value->sv, value->device, value->text);
	else if (value->text == NULL && callbacks.uint16Ex != NULL)
		callbacks.uint16Ex(engine.physDevClass, value->sv, value->device, value->value, value->extended);
}

void set_callbacks(uint64_t hConsoleInstance, CallbackFnByte pfnByte, CallbackFnWord pfnWord, CallbackFnString pfnString,
	CallbackFnExByte pfnEncoderLed, CallbackFnLong pfnEncoderSegmentLeds, CallbackFnStatus pfnStatus,
	CallbackFnStringEx pfnStringEx, CallbackFnUInt16Ex pfnUInt16Ex)
{
	consoleInstance = hConsoleInstance;
	callbacks.byte = pfnByte;
	callbacks.word = pfnWord;
	callbacks.string = pfnString;
	callbacks.encoderLed = pfnEncoderLed;
	callbacks.encoderSegmentLeds = pfnEncoderSegmentLeds;
	callbacks.stringEx = pfnStringEx;
	callbacks.uint16Ex = pfnUInt16Ex;
	statusCallback = pfnStatus;
}

static void report_checkpoints(int first, int last)
{
	int checkpoint;
	for (checkpoint = first; checkpoint <= last && statusCallback != NULL; checkpoint++)
		statusCallback(checkpoint);
}

/* The console instance */

EXPORT uint16_t CALL CreateVirtualConsoleInstance(uint64_t *hInstance, int32_t type)
{
	*hInstance = consoleInstance = ++lastInstance;
	consoleType = type;
	load_tags();
	return 0;
}

EXPORT uint16_t CALL vSetConsoleInstance(uint64_t hConsoleInstance)
{
	consoleInstance = hConsoleInstance;
	return 0;
}

EXPORT uint16_t CALL SetupVirtualConsoleInstance(uint64_t hInstance)
{
	consoleInstance = hInstance;
	report_checkpoints(eCHK_ALL_VDS_PRESENT, eCHK_LOAD_STATE_DATA);
	return 0;
}

EXPORT uint16_t CALL errWaitForObjectsReady(uint64_t hConsoleInstance)
{
	(void)hConsoleInstance;
	return 0;
}

EXPORT uint16_t CALL errResumeConsoleInstanceStartup(uint64_t hConsoleInstance)
{
	consoleInstance = hConsoleInstance;
	report_checkpoints(eCHK_STARTUP_OBJECTS, eCHK_COMPLETED_STARTUP - 1);
	report_surface();
	report_checkpoints(eCHK_COMPLETED_STARTUP, eCHK_COMPLETED_STARTUP);
	return 0;
}

EXPORT uint16_t CALL errShutdownConsoleInstance(uint64_t hInstance)
{
	(void)hInstance;
	return 0;
}

EXPORT uint16_t CALL DestroyConsoleInstance(uint64_t hInstance)
{
	if (hInstance == consoleInstance)
		consoleInstance = 0;
	return 0;
}

EXPORT BOOL32 CALL ResetConsole(int32_t resetScope)
{
	(void)resetScope;
	return 1;
}

EXPORT uint16_t CALL SetupTouchscreen(void *hWindow)
{
	touchscreenWindow = hWindow;
	return 0;
}

/* Values sent to the console's objects */

/* An encoder turn moves its ring by the steps sent, within the ring. */
EXPORT BOOL32 CALL SendEncoderValue(const char *name, int32_t level)
{
	int32_t encoder = tag_index(EncoderTags, name);
	keep_number(level, "%s", name);
	if (encoder >= 0)
	{
		ring[encoder] += level;
		if (ring[encoder] < 0)
			ring[encoder] = 0;
		if (ring[encoder] >= engine.ringSegments)
			ring[encoder] = engine.ringSegments - 1;
		report_ring(encoder);
	}
	return 1;
}

EXPORT BOOL32 CALL SendEncoderValueToDM(uint8_t dm, const char *name, int32_t level)
{
	keep_number(level, "DM%u/%s", dm, name);
	return 1;
}

EXPORT BOOL32 CALL SendFaderValue(const char *name, int32_t level)
{
	int32_t fader = tag_index(FaderTags, name);
	keep_number(level, "%s", name);
	if (fader >= 0)
		report_fader(fader, level & ~engine.faderUserFlag);
	return 1;
}

EXPORT BOOL32 CALL SendKeypressMessage(const char *name, char data)
{
	char text[2] = { data, 0 };
	keep(text, "%s", name);
	return 1;
}

EXPORT BOOL32 CALL SendSwitchMessage(const char *name, BOOL32 data)
{
	keep_number(data != 0, "%s", name);
	if (data)
		press(name);
	return 1;
}

EXPORT BOOL32 CALL SendSwitchMessageToDM(uint8_t dm, const char *name, BOOL32 data)
{
	keep_number(data != 0, "DM%u/%s", dm, name);
	return 1;
}

EXPORT BOOL32 CALL SendStringInner(const char *objectName, const char *innerObjectName, int32_t destSv, const char *value)
{
	DeviceValue *held = device_value(destSv, innerObjectName, 0);
	char *copy;
	keep(value, "%s/%s#%d", objectName, innerObjectName, destSv);
	if (held != NULL && (copy = strdup(value)) != NULL)
	{
		free(held->text);
		held->text = copy;
		report_device_value(held);
	}
	return 1;
}

/* The stage box connection and the ranges toggle; a stage box card is held for each position. */
EXPORT BOOL32 CALL SendUWordInner(const char *objectName, const char *innerObjectName, int32_t destSv, uint16_t value, uint32_t extendedValue)
{
	char text[32];
	DeviceValue *held = device_value(destSv, innerObjectName, destSv == SV_SET_STAGERACK_DEV_CARD ? extendedValue : 0);
	snprintf(text, sizeof text, "%u %lu", value, (unsigned long)extendedValue);
	keep(text, "%s/%s#%d", objectName, innerObjectName, destSv);
	if (destSv == SV_SET_CURRENT_DEV_FROM_ENUM)
		device_index(innerObjectName, &currentDevice);
	if (held != NULL)
	{
		/* the ranges keep their state variable */
		int toggles = destSv == SV_SET_STAGERACK_DEV_CONNECTED || held->sv == (uint32_t)destSv;
		held->value = toggles ? !held->value : value;
		report_device_value(held);
	}
	return 1;
}

EXPORT void CALL SetValueUByte(const char *objectName, uint16_t svId, uint8_t newValue)
{
	size_t i;
	keep_number(newValue, "%s#%u", objectName, svId);
	if (svId != SV_DBASEMIR_SERV_REGISTER)
		return;
	for (i = 0; i < deviceValueCount; i++)
		if (deviceValues[i].sv < SV_STAGERACK_DEV_SHORT_NAME || deviceValues[i].device == currentDevice)
			report_device_value(&deviceValues[i]);
}

EXPORT void CALL SetValueUWord(const char *objectName, uint16_t svId, uint16_t newValue)
{
	keep_number(newValue, "%s#%u", objectName, svId);
}

EXPORT void CALL SetValueULong(const char *objectName, uint16_t svId, uint32_t newValue)
{
	keep_number(newValue, "%s#%u", objectName, svId);
}
