/*
 * Stand-in for the console engine WinHCA.dll: the entry points of its own (StratCommsSi.cs
 * NativeMethods) beside those of console.c and the show database of showdb.c. At the end of
 * start-up it also reports each fader strip's OLED (its role, and a name made from the strip's
 * position) and the patching's channel counts; a channel name sent for a strip comes back as the
 * text of its name line. It keeps the patching the program sends; a patch configuration sent, or
 * a patching refresh, reports the channel counts and the kept patching back.
 */
#include <stdlib.h>
#include <string.h>
#include "engine.h"

void load_tags(void)
{
#include "SiTags.inc"
}

/* eParameterGroup (cesEnums.cs) in the top byte of an OLED's index, the display line (eDispString)
   in bits 8 to 15 and the OLED (OLedTags) below. */
enum { GROUP_DISPLAY_STRING = 5, GROUP_ROLE = 6, LINE_NAME = 11 };
/* eOledRole (cesEnums.cs): roles that make the name line editable. */
enum { ROLE_MONO_INPUT_LEFT = 0, ROLE_OUTPUT = 6 };
/* eBays (VirtualPatch.cs): LEFT_BAY, RIGHT_BAY, CENTRE_BAY, by the letter of their OLEDs. */
static const char bayLetters[] = "LRC";

/* The OLED of a bay's strip: the strip in slot 0 of the left bay has OLedL01. */
static int32_t strip_oled(unsigned bay, unsigned slot)
{
	char name[16];
	if (bay >= sizeof bayLetters - 1)
		return -1;
	snprintf(name, sizeof name, "OLed%c%02u", bayLetters[bay], slot + 1);
	return tag_index(OLedTags, name);
}

static void report_name(int32_t oled, const char *name)
{
	if (callbacks.string != NULL)
		callbacks.string(name, GROUP_DISPLAY_STRING << 24 | LINE_NAME << 8 | oled);
}

static void report_counts(void);

/* Each strip's OLED: an input's role, or an output's in the centre bay, and its name ("L01"). */
static void report_own_state(void)
{
	unsigned bay, slot;
	int32_t oled;
	for (bay = 0; bay < sizeof bayLetters - 1; bay++)
		for (slot = 0; (oled = strip_oled(bay, slot)) >= 0; slot++)
		{
			if (callbacks.byte != NULL)
				callbacks.byte(bayLetters[bay] == 'C' ? ROLE_OUTPUT : ROLE_MONO_INPUT_LEFT, GROUP_ROLE << 24 | oled);
			report_name(oled, OLedTags[oled] + strlen("OLed"));
		}
	report_counts();
}

/* LED_ON (MHxD eLedColours); a ring of 21 lights (VirtualConstants.EncoderSegmentsSi);
   DMHX_VIRTUAL_PHYSICAL_DEVICE (MHxD eHcaClass); the cue keys (StoreSwString, RecallSwString, NextSwString). */
const Engine engine = { SwitchTags, EncoderTags, 9, 21, 0, 482, { "AutoStoreSw", "AutoRecallSw", "AutoNextSw" }, report_own_state };

/* PatchEvent (Patching.cs): its fields in declaration order. */
typedef struct
{
	int32_t sourceChannel, destChannel;
	int32_t destType, directOutType, patchAction, patchClassification, sourceType;
} PatchEvent;

/* EPatchActionType (libaudiopatchmatrix.cs). */
enum { PATCH_ACTION_ADD = 0, PATCH_ACTION_REMOVE = 2, PATCH_ACTION_USER_CHANGE = 4, PATCH_ACTION_INVALID = 6 };

/*
 * PatchConfig, laid out as the program's struct: ModuleLabel (32 chars, in place),
 * LogicalConnectionStartingPosition and LogicalConnectionEndingPosition (ushort), LogicalIOType
 * (ELogicalIOType), ExpansionSlotIndex and ModuleIndex (ushort), in that order.
 */
typedef struct
{
	char moduleLabel[32];
	uint16_t logicalConnectionStartingPosition, logicalConnectionEndingPosition;
	int32_t logicalIOType;
	uint16_t expansionSlotIndex, moduleIndex;
} PatchConfig;

/* The block callbacks take arrays of these sizes (DelegateTypes.cs). */
#define PATCH_EVENT_BLOCK 128
#define PATCH_CONFIG_BLOCK 64

/* ChannelCounts (nsAudioPatchMatrix/ChannelCounts.cs): its 19 counts in declaration order. */
typedef struct
{
	int32_t count[19];
} ChannelCounts;

/* The count of ChannelCounts that each ELogicalIOType adds to, or -1. */
static const int8_t countOfType[] = { -1, 0 /* mic */, 1 /* stereo */, 3 /* digital in */, -1, -1, 13 /* bus */,
	15 /* main */, 16 /* monitor */, 14 /* matrix */, 17 /* digital out */, -1, -1, 10 /* oscillator */, 9 /* talkback */ };

typedef BOOL32 (CALL *CallbackFnPatchChannelCounts)(ChannelCounts counts);
typedef BOOL32 (CALL *CallbackFnPatchEventBlock)(PatchEvent *patchEvents, uint16_t dataLen);
typedef BOOL32 (CALL *CallbackFnPatchConfigBlock)(PatchConfig *patchConfigs, uint16_t dataLen);

static CallbackFnPatchChannelCounts patchChannelCountsCallback;
static CallbackFnPatchEventBlock patchEventBlockCallback;
static CallbackFnPatchConfigBlock patchConfigBlockCallback;

/* The kept patching: a patch event for each destination, a configuration for each module. */
static PatchEvent *patchEvents;
static uint16_t patchEventCount;
static PatchConfig *patchConfigs;
static uint16_t patchConfigCount;

EXPORT void CALL vSetupCallbacksHCA2KToVirtualMHxD(uint64_t hConsoleInstance,
	CallbackFnByte pfnByte, CallbackFnWord pfnWord, CallbackFnWord pfnLevelWord, CallbackFnWord pfnEncoderWord,
	CallbackFnString pfnString, CallbackFnExByte pfnEncoderLed, CallbackFnLong pfnEncoderSegmentLeds,
	CallbackFnBlock pfnBlock, CallbackFnStatus pfnStatus, void *pfnLCDWindowRequested,
	CallbackFnPatchChannelCounts pfnPatchChannelCount, void *pfnPatchEvent, CallbackFnPatchEventBlock pfnPatchEventBlock,
	CallbackFnPatchConfigBlock pfnPatchConfigBlock, CallbackFnStringEx pfnStringEx, CallbackFnUInt16Ex pfnUInt16Ex)
{
	set_callbacks(hConsoleInstance, pfnByte, pfnWord, pfnString, pfnEncoderLed, pfnEncoderSegmentLeds, pfnStatus, pfnStringEx, pfnUInt16Ex);
	patchChannelCountsCallback = pfnPatchChannelCount;
	patchEventBlockCallback = pfnPatchEventBlock;
	patchConfigBlockCallback = pfnPatchConfigBlock;
}

EXPORT BOOL32 CALL SendChannelName(uint16_t bay, uint16_t slot, const char *channelName, uint16_t svChannelNameChange)
{
	int32_t oled = strip_oled(bay, slot);
	keep(channelName, "bay %u slot %u#%u", bay, slot, svChannelNameChange);
	if (oled >= 0)
		report_name(oled, channelName);
	return 1;
}

/* Reports patch events to the program in one block, the rest of the block marked invalid. */
static void reportPatchEvents(const PatchEvent *events, uint16_t n)
{
	PatchEvent eventBlock[PATCH_EVENT_BLOCK];
	uint16_t i;
	for (i = 0; i < PATCH_EVENT_BLOCK; i++)
	{
		memset(&eventBlock[i], 0, sizeof eventBlock[i]);
		eventBlock[i].patchAction = PATCH_ACTION_INVALID;
	}
	memcpy(eventBlock, events, n * sizeof *eventBlock);
	if (patchEventBlockCallback != NULL)
		patchEventBlockCallback(eventBlock, n);
}

/*
 * A destination takes one source. A user change patches the source to the destination, or
 * unpatches it where it is already patched there; add and remove do as they say. The engine
 * reports each patch it removes or adds.
 */
EXPORT BOOL32 CALL SendPatchEvent(PatchEvent patchEvent)
{
	PatchEvent report[2];
	uint16_t i, n = 0;
	int same;
	for (i = 0; i < patchEventCount; i++)
		if (patchEvents[i].destType == patchEvent.destType && patchEvents[i].destChannel == patchEvent.destChannel)
			break;
	same = i < patchEventCount && patchEvents[i].sourceType == patchEvent.sourceType && patchEvents[i].sourceChannel == patchEvent.sourceChannel;
	if (i < patchEventCount && (patchEvent.patchAction != PATCH_ACTION_REMOVE || same))
	{
		report[n] = patchEvents[i];
		report[n++].patchAction = PATCH_ACTION_REMOVE;
		patchEvents[i] = patchEvents[--patchEventCount];
	}
	if (patchEvent.patchAction == PATCH_ACTION_ADD || (patchEvent.patchAction == PATCH_ACTION_USER_CHANGE && !same))
	{
		PatchEvent *grown = realloc(patchEvents, (patchEventCount + 1) * sizeof *grown);
		if (grown == NULL)
			return 0;
		patchEvents = grown;
		patchEvent.patchAction = PATCH_ACTION_ADD;
		patchEvents[patchEventCount++] = patchEvent;
		report[n++] = patchEvent;
	}
	reportPatchEvents(report, n);
	return 1;
}

/* The channel counts of the patch configurations held: a module's channels, first to last, counted by its type. */
static void report_counts(void)
{
	ChannelCounts counts;
	uint16_t i;
	int32_t type;
	memset(&counts, 0, sizeof counts);
	for (i = 0; i < patchConfigCount; i++)
	{
		type = patchConfigs[i].logicalIOType;
		if (type >= 0 && type < (int32_t)sizeof countOfType && countOfType[type] >= 0)
			counts.count[countOfType[type]] += patchConfigs[i].logicalConnectionEndingPosition - patchConfigs[i].logicalConnectionStartingPosition + 1;
	}
	if (patchChannelCountsCallback != NULL)
		patchChannelCountsCallback(counts);
}

static void report_patch_configs(void)
{
	PatchConfig configBlock[PATCH_CONFIG_BLOCK];
	uint16_t from, n;
	for (from = 0; patchConfigBlockCallback != NULL && from < patchConfigCount; from += n)
	{
		n = patchConfigCount - from < PATCH_CONFIG_BLOCK ? patchConfigCount - from : PATCH_CONFIG_BLOCK;
		memset(configBlock, 0, sizeof configBlock);
		memcpy(configBlock, patchConfigs + from, n * sizeof *configBlock);
		patchConfigBlockCallback(configBlock, n);
	}
}

EXPORT BOOL32 CALL SendPatchConfig(PatchConfig patchConfig)
{
	uint16_t i;
	for (i = 0; i < patchConfigCount; i++)
		if (patchConfigs[i].expansionSlotIndex == patchConfig.expansionSlotIndex && patchConfigs[i].moduleIndex == patchConfig.moduleIndex)
			break;
	if (i == patchConfigCount)
	{
		PatchConfig *grown = realloc(patchConfigs, (patchConfigCount + 1) * sizeof *grown);
		if (grown == NULL)
			return 0;
		patchConfigs = grown;
		patchConfigCount++;
	}
	patchConfigs[i] = patchConfig;
	report_counts();
	report_patch_configs();
	return 1;
}

EXPORT void CALL RequestPatchingRefresh(void)
{
	uint16_t from, n;

	report_counts();
	for (from = 0; from < patchEventCount; from += n)
	{
		n = patchEventCount - from < PATCH_EVENT_BLOCK ? patchEventCount - from : PATCH_EVENT_BLOCK;
		reportPatchEvents(patchEvents + from, n);
	}
	report_patch_configs();
}
