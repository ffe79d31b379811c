/*
 * Stand-in for the console engine of the compact models, ZenleLixMixerDLL.dll: the entry points of
 * its own (StratCommsZenleLix.cs NativeMethods) beside those it shares with WinHCA.dll
 * (../WinHCA/console.c), which report the surface back through the callbacks it is given; its cue
 * keys act on WinHCA.dll's show database. Export writes the values the program has sent to a
 * plain-text file (the program names none: then its own, ZenleLixMixerShow.txt in the working
 * folder), one "object<TAB>value" a line.
 */
#include <string.h>
#include "../WinHCA/engine.h"

/* DBErrcode (VCommon/HAL/HALEnums.cs): the codes that Export answers. */
enum
{
	DB_ERR_SUCCESS = 0,
	DB_NULL_POINTER_ERROR = 1,
	DB_FILE_CREATE_ERROR = 10,
	DB_FILE_CLOSE_ERROR = 13,
	DB_FILE_WRITE_ERROR = 16
};

void load_tags(void)
{
#include "ZenleLixTags.inc"
}

/* A switch's LED and an encoder's ring are reported by their index in LedTags; a lit switch shows
   its first colour (1); a ring of 15 lights (VirtualConstants.EncoderSegmentsZenleLix); a fader
   value carries 1024 when the user moved it (UserGeneratedValue); DMHX_VIRTUAL_PHYSICAL_DEVICE
   (SiCompact eHcaClass); the cue keys (StoreSwString, RecallSwString, NextSwString). */
const Engine engine = { LedTags, LedTags, 1, 15, 1024, 514,
	{ "Coordinator\\UI\\CueList\\StoreSw", "Coordinator\\UI\\CueList\\RecallSw", "Coordinator\\UI\\CueList\\NextSw" }, NULL };

EXPORT void CALL vSetupCallbacksHCA2KToVirtualMHxD(uint64_t hConsoleInstance,
	CallbackFnByte pfnByte, CallbackFnWord pfnWord, CallbackFnWord pfnLevelWord, CallbackFnWord pfnEncoderWord,
	CallbackFnString pfnString, CallbackFnExByte pfnEncoderLed, CallbackFnLong pfnEncoderSegmentLeds,
	CallbackFnBlock pfnBlock, CallbackFnStatus pfnStatus, CallbackFnStringEx pfnStringEx, CallbackFnUInt16Ex pfnUInt16Ex)
{
	set_callbacks(hConsoleInstance, pfnByte, pfnWord, pfnString, pfnEncoderLed, pfnEncoderSegmentLeds, pfnStatus, pfnStringEx, pfnUInt16Ex);
}

EXPORT int32_t CALL Export(const char *fileName)
{
	FILE *f;
	int32_t rc;
	if (fileName == NULL)
		return DB_NULL_POINTER_ERROR;
	if (fileName[0] == 0)
		fileName = "ZenleLixMixerShow.txt";
	if ((f = fopen(fileName, "w")) == NULL)
		return DB_FILE_CREATE_ERROR;
	rc = write_kept(f) != 0 ? DB_FILE_WRITE_ERROR : DB_ERR_SUCCESS;
	if (fclose(f) != 0 && rc == DB_ERR_SUCCESS)
		rc = DB_FILE_CLOSE_ERROR;
	return rc;
}
