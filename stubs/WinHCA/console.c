/*
 * Stand-in for the console engine (WinHCA.dll and ZenleLixMixerDLL.dll): the entry points that
 * both export alike. The console instance calls succeed and keep the instance; setting it up and
 * resuming it report the start-up checkpoints (eCheckpoint.cs) through the status callback; the
 * Send* and SetValue* calls are accepted and their value kept as the current value of the object
 * they name. Nothing runs behind them: no strategy, no surface, no audio.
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
	report_checkpoints(eCHK_STARTUP_OBJECTS, eCHK_COMPLETED_STARTUP);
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

EXPORT BOOL32 CALL SendEncoderValue(const char *name, int32_t level)
{
	keep_number(level, "%s", name);
	return 1;
}

EXPORT BOOL32 CALL SendEncoderValueToDM(uint8_t dm, const char *name, int32_t level)
{
	keep_number(level, "DM%u/%s", dm, name);
	return 1;
}

EXPORT BOOL32 CALL SendFaderValue(const char *name, int32_t level)
{
	keep_number(level, "%s", name);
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
	return 1;
}

EXPORT BOOL32 CALL SendSwitchMessageToDM(uint8_t dm, const char *name, BOOL32 data)
{
	keep_number(data != 0, "DM%u/%s", dm, name);
	return 1;
}

EXPORT BOOL32 CALL SendStringInner(const char *objectName, const char *innerObjectName, int32_t destSv, const char *value)
{
	keep(value, "%s/%s#%d", objectName, innerObjectName, destSv);
	return 1;
}

EXPORT BOOL32 CALL SendUWordInner(const char *objectName, const char *innerObjectName, int32_t destSv, uint16_t value, uint32_t extendedValue)
{
	char text[32];
	snprintf(text, sizeof text, "%u %lu", value, (unsigned long)extendedValue);
	keep(text, "%s/%s#%d", objectName, innerObjectName, destSv);
	return 1;
}

EXPORT void CALL SetValueUByte(const char *objectName, uint16_t svId, uint8_t newValue)
{
	keep_number(newValue, "%s#%u", objectName, svId);
}

EXPORT void CALL SetValueUWord(const char *objectName, uint16_t svId, uint16_t newValue)
{
	keep_number(newValue, "%s#%u", objectName, svId);
}

EXPORT void CALL SetValueULong(const char *objectName, uint16_t svId, uint32_t newValue)
{
	keep_number(newValue, "%s#%u", objectName, svId);
}
