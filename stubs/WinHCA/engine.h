/*
 * Stand-in for the console engine (WinHCA.dll, and ZenleLixMixerDLL.dll for the compact models):
 * what both stand-ins share. Not the engine: it mixes nothing and draws nothing. Its console state
 * is what the program has sent it (console.c), reported back through the program's callbacks, and
 * WinHCA's show database (showdb.c). The types are those that the program's DllImport lines marshal.
 */
#ifndef ENGINE_H
#define ENGINE_H

#include <stdint.h>
#include <stdio.h>

/* The DllImports use the default calling convention (Winapi: stdcall on 32-bit Windows). */
#ifdef _WIN32
#define EXPORT __declspec(dllexport)
#define CALL __stdcall
#else
#define EXPORT __attribute__((visibility("default")))
#define CALL
#endif

/* .NET marshals bool as a 4-byte Win32 BOOL. */
typedef int32_t BOOL32;

/* The callbacks (DelegateTypes.cs); the delegates carry no calling convention either. */
typedef BOOL32 (CALL *CallbackFnByte)(uint8_t data, int32_t index);
typedef BOOL32 (CALL *CallbackFnWord)(int16_t data, int32_t index);
typedef BOOL32 (CALL *CallbackFnLong)(int32_t data, int32_t index);
typedef BOOL32 (CALL *CallbackFnString)(const char *data, int32_t index);
typedef BOOL32 (CALL *CallbackFnExByte)(uint8_t ledType, uint8_t data, int32_t index);
typedef BOOL32 (CALL *CallbackFnBlock)(uint8_t *data, uint16_t dataLen, int32_t index);
typedef BOOL32 (CALL *CallbackFnStatus)(int32_t index);
typedef BOOL32 (CALL *CallbackFnStringEx)(uint32_t hcaClass, uint32_t svId, uint32_t index, const char *data);
typedef BOOL32 (CALL *CallbackFnUInt16Ex)(uint32_t hcaClass, uint32_t svId, uint32_t index, uint16_t data, uint32_t extendedData);

/* The program's callbacks that both engines call (vSetupCallbacksHCA2KToVirtualMHxD). */
typedef struct
{
	CallbackFnByte byte;
	CallbackFnWord word;
	CallbackFnString string;
	CallbackFnExByte encoderLed;
	CallbackFnLong encoderSegmentLeds;
	CallbackFnStringEx stringEx;
	CallbackFnUInt16Ex uint16Ex;
} Callbacks;

extern Callbacks callbacks;

/* Keeps the console instance, the callbacks both engines call and the status callback. */
void set_callbacks(uint64_t hConsoleInstance, CallbackFnByte pfnByte, CallbackFnWord pfnWord, CallbackFnString pfnString,
	CallbackFnExByte pfnEncoderLed, CallbackFnLong pfnEncoderSegmentLeds, CallbackFnStatus pfnStatus,
	CallbackFnStringEx pfnStringEx, CallbackFnUInt16Ex pfnUInt16Ex);

/* The status callback, through which console.c reports the start-up checkpoints. */
extern CallbackFnStatus statusCallback;

/*
 * The program's tables: the object name at each index that a callback carries. They are filled by
 * load_tags from the *Tags.Add lines of the program's own StratComms file (SiTags.inc or
 * ZenleLixTags.inc, written by ConsoleEngine.targets), each line a Tags_Add statement.
 */
#define TAG_COUNT 512
extern const char *SwitchTags[TAG_COUNT], *FaderTags[TAG_COUNT], *EncoderTags[TAG_COUNT],
	*OLedTags[TAG_COUNT], *LedTags[TAG_COUNT], *EncoderSwitchTags[TAG_COUNT];
#define SwitchTags_Add(index, name) add_tag(SwitchTags, index, name)
#define FaderTags_Add(index, name) add_tag(FaderTags, index, name)
#define EncoderTags_Add(index, name) add_tag(EncoderTags, index, name)
#define OLedTags_Add(index, name) add_tag(OLedTags, index, name)
#define LedTags_Add(index, name) add_tag(LedTags, index, name)
#define EncoderSwitchTags_Add(index, name) add_tag(EncoderSwitchTags, index, name)
void add_tag(const char **tags, int32_t index, const char *name);
/* The index of name in tags (the lowest, as the program looks it up), or -1. */
int32_t tag_index(const char *const *tags, const char *name);
/* Each engine's own: fills the tables from its program file. */
void load_tags(void);

/* What tells the engines apart: how each reports what the program sent it. */
typedef struct
{
	const char *const *ledTags;  /* the table that a switch LED's index reads */
	const char *const *ringTags; /* the table that an encoder ring's index reads */
	uint8_t ledLit;              /* the LED value of a lit switch */
	int ringSegments;            /* the lights of an encoder's ring */
	int32_t faderUserFlag;       /* the bit that marks a fader value as the user's move */
	uint32_t physDevClass;       /* the HCA class of the physical devices (the I/O module page) */
	const char *cueKeys[3];      /* the switches Store, Recall and Next */
	void (*reportOwnState)(void); /* what only this engine reports at the end of start-up */
} Engine;

extern const Engine engine;

/* The cue keys, in the order of Engine.cueKeys. */
enum { CUE_STORE, CUE_RECALL, CUE_NEXT };
/* Acts on WinHCA's show database for a cue key (showdb.c, which exports it: the compact engine
   calls it there). */
void CALL CueKey(int key);

/* The console instance that the engine works for. */
extern uint64_t consoleInstance;
extern int32_t consoleType;

/* Keeps value as the current value of the object that the key names (printf-style). */
void keep(const char *value, const char *keyFormat, ...);
/* Keeps a number, as text. */
void keep_number(long long value, const char *keyFormat, ...);
/* Writes every kept value to f, one "key<TAB>value" a line. */
int write_kept(FILE *f);

#endif
