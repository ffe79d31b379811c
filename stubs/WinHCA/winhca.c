/*
 * Stand-in for the console engine WinHCA.dll: the entry points of its own (StratCommsSi.cs
 * NativeMethods) beside those of console.c and the show database of showdb.c. It keeps the
 * callbacks it is given, the channel names and the patching the program sends; asked for a
 * patching refresh, it reports the kept patching back through the patch block callbacks.
 */
#include <stdlib.h>
#include <string.h>
#include "engine.h"

/* A callback that is only kept, never called. */
typedef void (CALL *KeptCallback)(void);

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

typedef BOOL32 (CALL *CallbackFnPatchEventBlock)(PatchEvent *patchEvents, uint16_t dataLen);
typedef BOOL32 (CALL *CallbackFnPatchConfigBlock)(PatchConfig *patchConfigs, uint16_t dataLen);

static struct
{
	CallbackFnByte byte;
	CallbackFnWord word, levelWord, encoderWord;
	CallbackFnString string;
	CallbackFnExByte encoderLed;
	CallbackFnLong encoderSegmentLeds;
	CallbackFnBlock block;
	KeptCallback lcdWindowRequested, patchChannelCount, patchEvent;
	CallbackFnPatchEventBlock patchEventBlock;
	CallbackFnPatchConfigBlock patchConfigBlock;
	CallbackFnStringEx stringEx;
	CallbackFnUInt16Ex uint16Ex;
} callbacks;

/* The kept patching: a patch event for each destination, a configuration for each module. */
static PatchEvent *patchEvents;
static uint16_t patchEventCount;
static PatchConfig *patchConfigs;
static uint16_t patchConfigCount;

EXPORT void CALL vSetupCallbacksHCA2KToVirtualMHxD(uint64_t hConsoleInstance,
	CallbackFnByte pfnByte, CallbackFnWord pfnWord, CallbackFnWord pfnLevelWord, CallbackFnWord pfnEncoderWord,
	CallbackFnString pfnString, CallbackFnExByte pfnEncoderLed, CallbackFnLong pfnEncoderSegmentLeds,
	CallbackFnBlock pfnBlock, CallbackFnStatus pfnStatus, KeptCallback pfnLCDWindowRequested,
	KeptCallback pfnPatchChannelCount, KeptCallback pfnPatchEvent, CallbackFnPatchEventBlock pfnPatchEventBlock,
	CallbackFnPatchConfigBlock pfnPatchConfigBlock, CallbackFnStringEx pfnStringEx, CallbackFnUInt16Ex pfnUInt16Ex)
{
	consoleInstance = hConsoleInstance;
	callbacks.byte = pfnByte;
	callbacks.word = pfnWord;
	callbacks.levelWord = pfnLevelWord;
	callbacks.encoderWord = pfnEncoderWord;
	callbacks.string = pfnString;
	callbacks.encoderLed = pfnEncoderLed;
	callbacks.encoderSegmentLeds = pfnEncoderSegmentLeds;
	callbacks.block = pfnBlock;
	statusCallback = pfnStatus;
	callbacks.lcdWindowRequested = pfnLCDWindowRequested;
	callbacks.patchChannelCount = pfnPatchChannelCount;
	callbacks.patchEvent = pfnPatchEvent;
	callbacks.patchEventBlock = pfnPatchEventBlock;
	callbacks.patchConfigBlock = pfnPatchConfigBlock;
	callbacks.stringEx = pfnStringEx;
	callbacks.uint16Ex = pfnUInt16Ex;
}

EXPORT BOOL32 CALL SendChannelName(uint16_t bay, uint16_t slot, const char *channelName, uint16_t svChannelNameChange)
{
	keep(channelName, "bay %u slot %u#%u", bay, slot, svChannelNameChange);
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
	if (callbacks.patchEventBlock != NULL)
		callbacks.patchEventBlock(eventBlock, n);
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
	return 1;
}

EXPORT void CALL RequestPatchingRefresh(void)
{
	PatchConfig configBlock[PATCH_CONFIG_BLOCK];
	uint16_t from, n;

	for (from = 0; from < patchEventCount; from += n)
	{
		n = patchEventCount - from < PATCH_EVENT_BLOCK ? patchEventCount - from : PATCH_EVENT_BLOCK;
		reportPatchEvents(patchEvents + from, n);
	}
	for (from = 0; callbacks.patchConfigBlock != NULL && from < patchConfigCount; from += n)
	{
		n = patchConfigCount - from < PATCH_CONFIG_BLOCK ? patchConfigCount - from : PATCH_CONFIG_BLOCK;
		memset(configBlock, 0, sizeof configBlock);
		memcpy(configBlock, patchConfigs + from, n * sizeof *configBlock);
		callbacks.patchConfigBlock(configBlock, n);
	}
}
