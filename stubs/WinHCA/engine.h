/*
 * Stand-in for the console engine (WinHCA.dll, and ZenleLixMixerDLL.dll for the compact models):
 * what both stand-ins share. Not the engine: it runs no console strategy and drives no surface.
 * It keeps the console instance and the values the program sends (console.c), and WinHCA's show
 * database (showdb.c). The types are those that the program's DllImport lines marshal.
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

/* The status callback, through which console.c reports the start-up checkpoints. */
extern CallbackFnStatus statusCallback;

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
