/*
 * Stand-in for the console engine of the compact models, ZenleLixMixerDLL.dll: the entry points of
 * its own (StratCommsZenleLix.cs NativeMethods) beside those it shares with WinHCA.dll
 * (../WinHCA/console.c). It keeps the callbacks it is given and the values the program sends, and
 * Export writes those values to a plain-text file (the program names none: then its own,
 * ZenleLixMixerShow.txt in the working folder), one "object<TAB>value" a line.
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

static struct
{
	CallbackFnByte byte;
	CallbackFnWord word, levelWord, encoderWord;
	CallbackFnString string;
	CallbackFnExByte encoderLed;
	CallbackFnLong encoderSegmentLeds;
	CallbackFnBlock block;
	CallbackFnStringEx stringEx;
	CallbackFnUInt16Ex uint16Ex;
} callbacks;

static BOOL32 started;

EXPORT void CALL vSetupCallbacksHCA2KToVirtualMHxD(uint64_t hConsoleInstance,
	CallbackFnByte pfnByte, CallbackFnWord pfnWord, CallbackFnWord pfnLevelWord, CallbackFnWord pfnEncoderWord,
	CallbackFnString pfnString, CallbackFnExByte pfnEncoderLed, CallbackFnLong pfnEncoderSegmentLeds,
	CallbackFnBlock pfnBlock, CallbackFnStatus pfnStatus, CallbackFnStringEx pfnStringEx, CallbackFnUInt16Ex pfnUInt16Ex)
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
	callbacks.stringEx = pfnStringEx;
	callbacks.uint16Ex = pfnUInt16Ex;
}

EXPORT uint16_t CALL ActivateConsoleInstance(uint64_t hConsoleInstance, uint8_t consoleTypeId)
{
	consoleInstance = hConsoleInstance;
	consoleType = consoleTypeId;
	return 0;
}

EXPORT BOOL32 CALL start(void)
{
	started = 1;
	return started;
}

EXPORT void CALL SetValue(int32_t hcaClass, uint16_t svId, BOOL32 newValue)
{
	keep_number(newValue != 0, "class %ld#%u", (long)hcaClass, svId);
}

EXPORT BOOL32 CALL SendByteToDM(uint8_t dm, const char *name, uint8_t level, int32_t destSv)
{
	keep_number(level, "DM%u/%s#%ld", dm, name, (long)destSv);
	return 1;
}

EXPORT BOOL32 CALL SendWordToDM(uint8_t dm, const char *name, int16_t level, int32_t destSv)
{
	keep_number(level, "DM%u/%s#%ld", dm, name, (long)destSv);
	return 1;
}

EXPORT BOOL32 CALL SendLongToDM(uint8_t dm, const char *name, int32_t level, int32_t destSv)
{
	keep_number(level, "DM%u/%s#%ld", dm, name, (long)destSv);
	return 1;
}

EXPORT BOOL32 CALL SendWordValue(const char *name, int16_t level, int32_t destSv)
{
	keep_number(level, "%s#%ld", name, (long)destSv);
	return 1;
}

EXPORT BOOL32 CALL SendLongValue(const char *name, int32_t level, int32_t destSv)
{
	keep_number(level, "%s#%ld", name, (long)destSv);
	return 1;
}

EXPORT BOOL32 CALL ActivateAssignmetSet(const char *name)
{
	keep_number(1, "assignment set %s", name);
	return 1;
}

EXPORT BOOL32 CALL DeActivateAssignmetSet(const char *name)
{
	keep_number(0, "assignment set %s", name);
	return 1;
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
