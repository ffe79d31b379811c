/*
 * Stand-in for the show database of the console engine WinHCA.dll, as ConDb (ConDb.cs) uses it:
 * the show (name, notes, version, desk type, file path and name), its cuelists, the cues in each
 * cuelist and the snapshots, held in memory. Export writes the show as plain text to a file named
 * after the show in the SetImpExpPath folder, Import reads such a file back (see write_show for the
 * format). Every entry point answers a DBErrcode (VCommon/HAL/HALEnums.cs). Recalling a cue marks
 * it and its snapshot active; no console state is stored or recalled. The surface's cue keys
 * store and recall cues here too (CueKey).
 */
#include <stdlib.h>
#include <string.h>
#include "engine.h"

typedef enum
{
	DB_ERR_SUCCESS = 0,
	DB_NULL_POINTER_ERROR,
	DB_OUT_OF_MEMORY,
	DB_ZERO_LENGTH_STRING,
	DB_BUFFER_OVERRUN,
	DB_FILE_SYSTEM_INIT_ERROR,
	DB_FILE_SYSTEM_EXIT_ERROR,
	DB_FORMAT_ERROR,
	DB_FILE_NOT_FOUND,
	DB_FILE_RENAME_ERROR,
	DB_FILE_CREATE_ERROR,
	DB_FILE_SEEK_ERROR,
	DB_FILE_OPEN_ERROR,
	DB_FILE_CLOSE_ERROR,
	DB_FILE_DELETE_ERROR,
	DB_FILE_READ_ERROR,
	DB_FILE_WRITE_ERROR,
	DB_FILE_VERSION_MISMATCH,
	DB_DIR_ERROR,
	DB_DIR_NOT_FOUND,
	DB_INVALID_SERIALISATION_BLOCK,
	DB_LIST_EMPTY,
	DB_INDEX_PAST_END,
	DB_INDEX_AT_START,
	DB_NOT_SET,
	DB_INVALID_CUELIST_ID,
	DB_INVALID_CUE_ID,
	DB_INVALID_SNAPSHOT_ID,
	DB_DUPLICATE_CUELIST_ID,
	DB_DUPLICATE_CUE_ID,
	DB_DUPLICATE_SNAPSHOT_ID,
	DB_NO_ACTIVE_CUELIST,
	DB_NO_ACTIVE_SHOW,
	DB_NO_LOCAL_AUTO_CONNECTIONS,
	DB_NO_IMPORTED_AUTO_CONNECTIONS,
	DB_NO_OBJECT_PATHS,
	DB_INVALID_DATA,
	DB_HIQNET_ERROR
} DBErrcode;

/* ConDb reads every text into a StringBuilder of 1024 characters. */
#define TEXT_LEN 1024
/* RecallScope.ALL: a new cuelist recalls everything. */
#define RECALL_ALL 0x7FFFFFFF

#ifdef _WIN32
#define PATH_SEPARATOR "\\"
#else
#define PATH_SEPARATOR "/"
#endif

/* Every record starts with its id: the list helpers below read it there. */
typedef struct
{
	uint32_t id;
	uint32_t snapshot;
	BOOL32 progChange, omniOn, venueRecall;
	int32_t progNumber, channel, venueNumber;
	char name[TEXT_LEN], notes[TEXT_LEN];
} Cue;

typedef struct
{
	uint32_t id;
	int32_t recallFilter;
	uint32_t selectedCue, activeCue;
	Cue *cues;
	uint16_t cueCount;
	char name[TEXT_LEN], notes[TEXT_LEN];
} Cuelist;

typedef struct
{
	uint32_t id;
	char name[TEXT_LEN], notes[TEXT_LEN];
} Snapshot;

typedef struct
{
	int exists; /* DeleteConDb drops the database until eNewShow or Import makes one */
	char name[TEXT_LEN], notes[TEXT_LEN], filePath[TEXT_LEN], fileName[TEXT_LEN];
	uint16_t version[3];
	int32_t deskType;
	Cuelist *cuelists;
	uint16_t cuelistCount;
	Snapshot *snapshots;
	uint16_t snapshotCount;
	uint32_t selectedCuelist, activeCuelist, selectedSnapshot, activeSnapshot;
	uint32_t lastId; /* ids are handed out from one count */
} Show;

static Show show = { .exists = 1 };
static char impExpPath[TEXT_LEN];

#define NEED_SHOW() do { if (!show.exists) return DB_NO_ACTIVE_SHOW; } while (0)

/* Helpers */

static DBErrcode check_text(const char *text)
{
	if (text == NULL)
		return DB_NULL_POINTER_ERROR;
	return strlen(text) < TEXT_LEN ? DB_ERR_SUCCESS : DB_BUFFER_OVERRUN;
}

static DBErrcode set_text(char *field, const char *text)
{
	DBErrcode rc = check_text(text);
	if (rc == DB_ERR_SUCCESS)
		strcpy(field, text);
	return rc;
}

static DBErrcode get_text(char *buffer, const char *field, int mustBeSet)
{
	if (buffer == NULL)
		return DB_NULL_POINTER_ERROR;
	if (mustBeSet && field[0] == 0)
		return DB_NOT_SET;
	strcpy(buffer, field);
	return DB_ERR_SUCCESS;
}

static int index_of(const void *items, uint16_t count, size_t size, uint32_t id)
{
	int i;
	for (i = 0; i < count; i++)
		if (*(const uint32_t *)((const char *)items + i * size) == id)
			return i;
	return -1;
}

static DBErrcode first_id(const void *items, uint16_t count, uint32_t *id)
{
	if (count == 0)
		return DB_LIST_EMPTY;
	*id = *(const uint32_t *)items;
	return DB_ERR_SUCCESS;
}

static DBErrcode next_id(const void *items, uint16_t count, size_t size, uint32_t *id, DBErrcode unknown)
{
	int i = index_of(items, count, size, *id);
	if (i < 0)
		return unknown;
	if (i + 1 >= count)
		return DB_INDEX_PAST_END;
	*id = *(const uint32_t *)((const char *)items + (i + 1) * size);
	return DB_ERR_SUCCESS;
}

/* Makes room for one item at index at; answers the new array, or NULL (the old one stands). */
static void *grow(void *items, uint16_t count, size_t size, uint16_t at)
{
	char *grown = realloc(items, (count + 1) * size);
	if (grown != NULL)
		memmove(grown + (at + 1) * size, grown + at * size, (count - at) * size);
	return grown;
}

static void remove_at(void *items, uint16_t *count, size_t size, int at)
{
	char *p = items;
	memmove(p + at * size, p + (at + 1) * size, (*count - at - 1) * size);
	(*count)--;
}

static void move_to(void *items, size_t size, int from, int to)
{
	char *p = items;
	char item[sizeof(Cuelist) > sizeof(Cue) ? sizeof(Cuelist) : sizeof(Cue)];

	memcpy(item, p + from * size, size);
	if (from < to)
		memmove(p + from * size, p + (from + 1) * size, (to - from) * size);
	else
		memmove(p + (to + 1) * size, p + to * size, (from - to) * size);
	memcpy(p + to * size, item, size);
}

static DBErrcode find_cuelist(uint32_t id, Cuelist **cuelist)
{
	int i;
	NEED_SHOW();
	if ((i = index_of(show.cuelists, show.cuelistCount, sizeof(Cuelist), id)) < 0)
		return DB_INVALID_CUELIST_ID;
	*cuelist = &show.cuelists[i];
	return DB_ERR_SUCCESS;
}

static DBErrcode find_cue(uint32_t cuelistId, uint32_t cueId, Cuelist **cuelist, Cue **cue)
{
	int i;
	DBErrcode rc = find_cuelist(cuelistId, cuelist);
	if (rc != DB_ERR_SUCCESS)
		return rc;
	if ((i = index_of((*cuelist)->cues, (*cuelist)->cueCount, sizeof(Cue), cueId)) < 0)
		return DB_INVALID_CUE_ID;
	*cue = &(*cuelist)->cues[i];
	return DB_ERR_SUCCESS;
}

static DBErrcode find_snapshot(uint32_t id, Snapshot **snapshot)
{
	int i;
	NEED_SHOW();
	if ((i = index_of(show.snapshots, show.snapshotCount, sizeof(Snapshot), id)) < 0)
		return DB_INVALID_SNAPSHOT_ID;
	*snapshot = &show.snapshots[i];
	return DB_ERR_SUCCESS;
}

static void free_show(Show *s)
{
	uint16_t i;
	for (i = 0; i < s->cuelistCount; i++)
		free(s->cuelists[i].cues);
	free(s->cuelists);
	free(s->snapshots);
	memset(s, 0, sizeof *s);
}

/* The show */

EXPORT DBErrcode CALL eNewShow(void)
{
	free_show(&show);
	show.exists = 1;
	return DB_ERR_SUCCESS;
}

EXPORT DBErrcode CALL DeleteConDb(void)
{
	free_show(&show);
	return DB_ERR_SUCCESS;
}

EXPORT DBErrcode CALL SetShowName(const char *name)
{
	NEED_SHOW();
	return set_text(show.name, name);
}

EXPORT DBErrcode CALL SetShowNotes(const char *notes)
{
	NEED_SHOW();
	return set_text(show.notes, notes);
}

EXPORT DBErrcode CALL GetShowNamePtr(char *buffer)
{
	NEED_SHOW();
	return get_text(buffer, show.name, 1);
}

EXPORT DBErrcode CALL GetShowNotesPtr(char *buffer)
{
	NEED_SHOW();
	return get_text(buffer, show.notes, 0);
}

EXPORT DBErrcode CALL GetShowFilePathPtr(char *buffer)
{
	NEED_SHOW();
	return get_text(buffer, show.filePath, 1);
}

EXPORT DBErrcode CALL GetShowFileNamePtr(char *buffer)
{
	NEED_SHOW();
	return get_text(buffer, show.fileName, 1);
}

EXPORT DBErrcode CALL SetShowVersion(uint16_t major, uint16_t minor, uint16_t build)
{
	NEED_SHOW();
	show.version[0] = major;
	show.version[1] = minor;
	show.version[2] = build;
	return DB_ERR_SUCCESS;
}

EXPORT DBErrcode CALL GetShowVersion(uint16_t *major, uint16_t *minor, uint16_t *build)
{
	NEED_SHOW();
	*major = show.version[0];
	*minor = show.version[1];
	*build = show.version[2];
	return DB_ERR_SUCCESS;
}

EXPORT DBErrcode CALL SetShowDeskType(int32_t deskType)
{
	NEED_SHOW();
	show.deskType = deskType;
	return DB_ERR_SUCCESS;
}

EXPORT DBErrcode CALL GetShowDeskType(int32_t *deskType)
{
	NEED_SHOW();
	*deskType = show.deskType;
	return DB_ERR_SUCCESS;
}

/* Cuelists */

EXPORT DBErrcode CALL GetCuelistCount(uint16_t *count)
{
	NEED_SHOW();
	*count = show.cuelistCount;
	return DB_ERR_SUCCESS;
}

EXPORT DBErrcode CALL GetFirstCuelist(uint32_t *id)
{
	NEED_SHOW();
	return first_id(show.cuelists, show.cuelistCount, id);
}

EXPORT DBErrcode CALL GetNextCuelist(uint32_t *id)
{
	NEED_SHOW();
	return next_id(show.cuelists, show.cuelistCount, sizeof(Cuelist), id, DB_INVALID_CUELIST_ID);
}

EXPORT DBErrcode CALL GetSelectedCuelist(uint32_t *id)
{
	NEED_SHOW();
	if (show.selectedCuelist == 0)
		return DB_NOT_SET;
	*id = show.selectedCuelist;
	return DB_ERR_SUCCESS;
}

EXPORT DBErrcode CALL GetActiveCuelist(uint32_t *id)
{
	NEED_SHOW();
	if (show.activeCuelist == 0)
		return DB_NOT_SET;
	*id = show.activeCuelist;
	return DB_ERR_SUCCESS;
}

EXPORT DBErrcode CALL SetSelectedCuelist(uint32_t id)
{
	Cuelist *cuelist;
	DBErrcode rc = find_cuelist(id, &cuelist);
	if (rc == DB_ERR_SUCCESS)
		show.selectedCuelist = id;
	return rc;
}

EXPORT DBErrcode CALL SetActiveCuelist(uint32_t id)
{
	Cuelist *cuelist;
	DBErrcode rc = find_cuelist(id, &cuelist);
	if (rc == DB_ERR_SUCCESS)
		show.activeCuelist = id;
	return rc;
}

EXPORT DBErrcode CALL GetCuelistIndex(uint32_t id, uint16_t *index)
{
	Cuelist *cuelist;
	DBErrcode rc = find_cuelist(id, &cuelist);
	if (rc == DB_ERR_SUCCESS)
		*index = (uint16_t)(cuelist - show.cuelists);
	return rc;
}

EXPORT DBErrcode CALL GetCuelistNamePtr(uint32_t id, char *buffer)
{
	Cuelist *cuelist;
	DBErrcode rc = find_cuelist(id, &cuelist);
	return rc != DB_ERR_SUCCESS ? rc : get_text(buffer, cuelist->name, 0);
}

EXPORT DBErrcode CALL GetCuelistNotesPtr(uint32_t id, char *buffer)
{
	Cuelist *cuelist;
	DBErrcode rc = find_cuelist(id, &cuelist);
	return rc != DB_ERR_SUCCESS ? rc : get_text(buffer, cuelist->notes, 0);
}

EXPORT DBErrcode CALL SetCuelistName(uint32_t id, const char *name)
{
	Cuelist *cuelist;
	DBErrcode rc = find_cuelist(id, &cuelist);
	return rc != DB_ERR_SUCCESS ? rc : set_text(cuelist->name, name);
}

EXPORT DBErrcode CALL SetCuelistNotes(uint32_t id, const char *notes)
{
	Cuelist *cuelist;
	DBErrcode rc = find_cuelist(id, &cuelist);
	return rc != DB_ERR_SUCCESS ? rc : set_text(cuelist->notes, notes);
}

EXPORT DBErrcode CALL GetCuelistRecallFilter(uint32_t id, int32_t *recallFilter)
{
	Cuelist *cuelist;
	DBErrcode rc = find_cuelist(id, &cuelist);
	if (rc == DB_ERR_SUCCESS)
		*recallFilter = cuelist->recallFilter;
	return rc;
}

EXPORT DBErrcode CALL SetCuelistRecallFilter(uint32_t id, int32_t recallFilter)
{
	Cuelist *cuelist;
	DBErrcode rc = find_cuelist(id, &cuelist);
	if (rc == DB_ERR_SUCCESS)
		cuelist->recallFilter = recallFilter;
	return rc;
}

/* Puts cuelist at index at; answers its new id. */
static DBErrcode insert_cuelist(Cuelist *cuelist, uint16_t at, const char *name, uint32_t *id)
{
	Cuelist *grown;
	DBErrcode rc = check_text(name);
	if (rc != DB_ERR_SUCCESS)
		return rc;
	if (at > show.cuelistCount)
		return DB_INDEX_PAST_END;
	if ((grown = grow(show.cuelists, show.cuelistCount, sizeof(Cuelist), at)) == NULL)
		return DB_OUT_OF_MEMORY;
	show.cuelists = grown;
	show.cuelistCount++;
	strcpy(cuelist->name, name);
	cuelist->id = *id = ++show.lastId;
	grown[at] = *cuelist;
	return DB_ERR_SUCCESS;
}

EXPORT DBErrcode CALL CreateCuelist(const char *name, uint32_t *id)
{
	Cuelist cuelist;
	NEED_SHOW();
	memset(&cuelist, 0, sizeof cuelist);
	cuelist.recallFilter = RECALL_ALL;
	return insert_cuelist(&cuelist, show.cuelistCount, name, id);
}

EXPORT DBErrcode CALL CopyCuelist(uint32_t sourceId, uint16_t at, const char *name, uint32_t *id)
{
	Cuelist *source, copy;
	DBErrcode rc = find_cuelist(sourceId, &source);
	if (rc != DB_ERR_SUCCESS)
		return rc;
	copy = *source;
	copy.cues = malloc(copy.cueCount * sizeof(Cue) + 1);
	if (copy.cues == NULL)
		return DB_OUT_OF_MEMORY;
	memcpy(copy.cues, source->cues, copy.cueCount * sizeof(Cue));
	if ((rc = insert_cuelist(&copy, at, name, id)) != DB_ERR_SUCCESS)
		free(copy.cues);
	return rc;
}

EXPORT DBErrcode CALL MoveCuelist(uint32_t id, uint16_t at)
{
	Cuelist *cuelist;
	DBErrcode rc = find_cuelist(id, &cuelist);
	if (rc != DB_ERR_SUCCESS)
		return rc;
	if (at >= show.cuelistCount)
		return DB_INDEX_PAST_END;
	move_to(show.cuelists, sizeof(Cuelist), (int)(cuelist - show.cuelists), at);
	return DB_ERR_SUCCESS;
}

EXPORT DBErrcode CALL DeleteCuelist(uint32_t id)
{
	Cuelist *cuelist;
	DBErrcode rc = find_cuelist(id, &cuelist);
	if (rc != DB_ERR_SUCCESS)
		return rc;
	free(cuelist->cues);
	remove_at(show.cuelists, &show.cuelistCount, sizeof(Cuelist), (int)(cuelist - show.cuelists));
	if (show.selectedCuelist == id)
		show.selectedCuelist = 0;
	if (show.activeCuelist == id)
		show.activeCuelist = 0;
	return DB_ERR_SUCCESS;
}

/* Cues */

EXPORT DBErrcode CALL GetCueCount(uint32_t cuelistId, uint16_t *count)
{
	Cuelist *cuelist;
	DBErrcode rc = find_cuelist(cuelistId, &cuelist);
	if (rc == DB_ERR_SUCCESS)
		*count = cuelist->cueCount;
	return rc;
}

EXPORT DBErrcode CALL GetFirstCue(uint32_t cuelistId, uint32_t *cueId)
{
	Cuelist *cuelist;
	DBErrcode rc = find_cuelist(cuelistId, &cuelist);
	return rc != DB_ERR_SUCCESS ? rc : first_id(cuelist->cues, cuelist->cueCount, cueId);
}

EXPORT DBErrcode CALL GetNextCue(uint32_t cuelistId, uint32_t *cueId)
{
	Cuelist *cuelist;
	DBErrcode rc = find_cuelist(cuelistId, &cuelist);
	return rc != DB_ERR_SUCCESS ? rc : next_id(cuelist->cues, cuelist->cueCount, sizeof(Cue), cueId, DB_INVALID_CUE_ID);
}

EXPORT DBErrcode CALL GetSelectedCue(uint32_t cuelistId, uint32_t *cueId)
{
	Cuelist *cuelist;
	DBErrcode rc = find_cuelist(cuelistId, &cuelist);
	if (rc != DB_ERR_SUCCESS)
		return rc;
	if (cuelist->selectedCue == 0)
		return DB_NOT_SET;
	*cueId = cuelist->selectedCue;
	return DB_ERR_SUCCESS;
}

EXPORT DBErrcode CALL GetActiveCue(uint32_t cuelistId, uint32_t *cueId)
{
	Cuelist *cuelist;
	DBErrcode rc = find_cuelist(cuelistId, &cuelist);
	if (rc != DB_ERR_SUCCESS)
		return rc;
	if (cuelist->activeCue == 0)
		return DB_NOT_SET;
	*cueId = cuelist->activeCue;
	return DB_ERR_SUCCESS;
}

EXPORT DBErrcode CALL SetSelectedCue(uint32_t cuelistId, uint32_t cueId)
{
	Cuelist *cuelist;
	Cue *cue;
	DBErrcode rc = find_cue(cuelistId, cueId, &cuelist, &cue);
	if (rc == DB_ERR_SUCCESS)
		cuelist->selectedCue = cueId;
	return rc;
}

EXPORT DBErrcode CALL SetActiveCue(uint32_t cuelistId, uint32_t cueId)
{
	Cuelist *cuelist;
	Cue *cue;
	DBErrcode rc = find_cue(cuelistId, cueId, &cuelist, &cue);
	if (rc == DB_ERR_SUCCESS)
		cuelist->activeCue = cueId;
	return rc;
}

EXPORT DBErrcode CALL GetCueIndex(uint32_t cuelistId, uint32_t cueId, uint16_t *index)
{
	Cuelist *cuelist;
	Cue *cue;
	DBErrcode rc = find_cue(cuelistId, cueId, &cuelist, &cue);
	if (rc == DB_ERR_SUCCESS)
		*index = (uint16_t)(cue - cuelist->cues);
	return rc;
}

EXPORT DBErrcode CALL GetCueNamePtr(uint32_t cuelistId, uint32_t cueId, char *buffer)
{
	Cuelist *cuelist;
	Cue *cue;
	DBErrcode rc = find_cue(cuelistId, cueId, &cuelist, &cue);
	return rc != DB_ERR_SUCCESS ? rc : get_text(buffer, cue->name, 0);
}

EXPORT DBErrcode CALL GetCueNotesPtr(uint32_t cuelistId, uint32_t cueId, char *buffer)
{
	Cuelist *cuelist;
	Cue *cue;
	DBErrcode rc = find_cue(cuelistId, cueId, &cuelist, &cue);
	return rc != DB_ERR_SUCCESS ? rc : get_text(buffer, cue->notes, 0);
}

EXPORT DBErrcode CALL SetCueName(uint32_t cuelistId, uint32_t cueId, const char *name)
{
	Cuelist *cuelist;
	Cue *cue;
	DBErrcode rc = find_cue(cuelistId, cueId, &cuelist, &cue);
	return rc != DB_ERR_SUCCESS ? rc : set_text(cue->name, name);
}

EXPORT DBErrcode CALL SetCueNotes(uint32_t cuelistId, uint32_t cueId, const char *notes)
{
	Cuelist *cuelist;
	Cue *cue;
	DBErrcode rc = find_cue(cuelistId, cueId, &cuelist, &cue);
	return rc != DB_ERR_SUCCESS ? rc : set_text(cue->notes, notes);
}

EXPORT DBErrcode CALL GetMidiConfig(uint32_t cuelistId, uint32_t cueId, BOOL32 *progChange, int32_t *progNumber, BOOL32 *omniOn, int32_t *channel)
{
	Cuelist *cuelist;
	Cue *cue;
	DBErrcode rc = find_cue(cuelistId, cueId, &cuelist, &cue);
	if (rc == DB_ERR_SUCCESS)
	{
		*progChange = cue->progChange;
		*progNumber = cue->progNumber;
		*omniOn = cue->omniOn;
		*channel = cue->channel;
	}
	return rc;
}

EXPORT DBErrcode CALL SetMidiConfig(uint32_t cuelistId, uint32_t cueId, BOOL32 progChange, int32_t progNumber, BOOL32 omniOn, int32_t channel)
{
	Cuelist *cuelist;
	Cue *cue;
	DBErrcode rc = find_cue(cuelistId, cueId, &cuelist, &cue);
	if (rc == DB_ERR_SUCCESS)
	{
		cue->progChange = progChange;
		cue->progNumber = progNumber;
		cue->omniOn = omniOn;
		cue->channel = channel;
	}
	return rc;
}

EXPORT DBErrcode CALL GetHiQConfig(uint32_t cuelistId, uint32_t cueId, BOOL32 *venueRecall, int32_t *venueNumber)
{
	Cuelist *cuelist;
	Cue *cue;
	DBErrcode rc = find_cue(cuelistId, cueId, &cuelist, &cue);
	if (rc == DB_ERR_SUCCESS)
	{
		*venueRecall = cue->venueRecall;
		*venueNumber = cue->venueNumber;
	}
	return rc;
}

EXPORT DBErrcode CALL SetHiQConfig(uint32_t cuelistId, uint32_t cueId, BOOL32 venueRecall, int32_t venueNumber)
{
	Cuelist *cuelist;
	Cue *cue;
	DBErrcode rc = find_cue(cuelistId, cueId, &cuelist, &cue);
	if (rc == DB_ERR_SUCCESS)
	{
		cue->venueRecall = venueRecall;
		cue->venueNumber = venueNumber;
	}
	return rc;
}

/* Puts cue at index at of the cuelist; answers its new id. */
static DBErrcode insert_cue(Cuelist *cuelist, Cue *cue, uint32_t at, const char *name, uint32_t *id)
{
	Cue *grown;
	DBErrcode rc = check_text(name);
	if (rc != DB_ERR_SUCCESS)
		return rc;
	if (at > cuelist->cueCount)
		return DB_INDEX_PAST_END;
	if ((grown = grow(cuelist->cues, cuelist->cueCount, sizeof(Cue), (uint16_t)at)) == NULL)
		return DB_OUT_OF_MEMORY;
	cuelist->cues = grown;
	cuelist->cueCount++;
	strcpy(cue->name, name);
	cue->id = *id = ++show.lastId;
	grown[at] = *cue;
	return DB_ERR_SUCCESS;
}

EXPORT DBErrcode CALL CreateCue(uint32_t cuelistId, uint32_t snapshotId, uint16_t at, const char *name, uint32_t *id)
{
	Cuelist *cuelist;
	Snapshot *snapshot;
	Cue cue;
	DBErrcode rc = find_cuelist(cuelistId, &cuelist);
	if (rc != DB_ERR_SUCCESS || (rc = find_snapshot(snapshotId, &snapshot)) != DB_ERR_SUCCESS)
		return rc;
	memset(&cue, 0, sizeof cue);
	cue.snapshot = snapshotId;
	return insert_cue(cuelist, &cue, at, name, id);
}

/* The parameter names are ConDb's: a cue of the cuelist is copied to index at of that cuelist. */
EXPORT DBErrcode CALL CopyCue(uint32_t cuelistId, uint32_t sourceCueId, uint32_t at, const char *name, uint32_t *id)
{
	Cuelist *cuelist;
	Cue *source, copy;
	DBErrcode rc = find_cue(cuelistId, sourceCueId, &cuelist, &source);
	if (rc != DB_ERR_SUCCESS)
		return rc;
	copy = *source;
	return insert_cue(cuelist, &copy, at, name, id);
}

EXPORT DBErrcode CALL MoveCue(uint32_t cuelistId, uint32_t cueId, uint16_t at)
{
	Cuelist *cuelist;
	Cue *cue;
	DBErrcode rc = find_cue(cuelistId, cueId, &cuelist, &cue);
	if (rc != DB_ERR_SUCCESS)
		return rc;
	if (at >= cuelist->cueCount)
		return DB_INDEX_PAST_END;
	move_to(cuelist->cues, sizeof(Cue), (int)(cue - cuelist->cues), at);
	return DB_ERR_SUCCESS;
}

EXPORT DBErrcode CALL DeleteCue(uint32_t cuelistId, uint32_t cueId)
{
	Cuelist *cuelist;
	Cue *cue;
	DBErrcode rc = find_cue(cuelistId, cueId, &cuelist, &cue);
	if (rc != DB_ERR_SUCCESS)
		return rc;
	remove_at(cuelist->cues, &cuelist->cueCount, sizeof(Cue), (int)(cue - cuelist->cues));
	if (cuelist->selectedCue == cueId)
		cuelist->selectedCue = 0;
	if (cuelist->activeCue == cueId)
		cuelist->activeCue = 0;
	return DB_ERR_SUCCESS;
}

EXPORT DBErrcode CALL RecallCue(uint32_t cuelistId, uint32_t cueId)
{
	Cuelist *cuelist;
	Cue *cue;
	DBErrcode rc = find_cue(cuelistId, cueId, &cuelist, &cue);
	if (rc == DB_ERR_SUCCESS)
	{
		cuelist->activeCue = cueId;
		show.activeSnapshot = cue->snapshot;
	}
	return rc;
}

/* Recalls the cue after the cuelist's active cue (its first cue when none is active). */
EXPORT DBErrcode CALL RecallNextCue(uint32_t cuelistId, uint32_t *cueId)
{
	Cuelist *cuelist;
	int next;
	DBErrcode rc = find_cuelist(cuelistId, &cuelist);
	if (rc != DB_ERR_SUCCESS)
		return rc;
	if (cuelist->cueCount == 0)
		return DB_LIST_EMPTY;
	next = index_of(cuelist->cues, cuelist->cueCount, sizeof(Cue), cuelist->activeCue) + 1;
	if (next >= cuelist->cueCount)
		return DB_INDEX_PAST_END;
	*cueId = cuelist->cues[next].id;
	return RecallCue(cuelistId, *cueId);
}

/* Snapshots */

EXPORT DBErrcode CALL GetSnapshotCount(uint16_t *count)
{
	NEED_SHOW();
	*count = show.snapshotCount;
	return DB_ERR_SUCCESS;
}

EXPORT DBErrcode CALL GetFirstSnapshot(uint32_t *id)
{
	NEED_SHOW();
	return first_id(show.snapshots, show.snapshotCount, id);
}

EXPORT DBErrcode CALL GetNextSnapshot(uint32_t *id)
{
	NEED_SHOW();
	return next_id(show.snapshots, show.snapshotCount, sizeof(Snapshot), id, DB_INVALID_SNAPSHOT_ID);
}

EXPORT DBErrcode CALL GetSelectedSnapshot(uint32_t *id)
{
	NEED_SHOW();
	if (show.selectedSnapshot == 0)
		return DB_NOT_SET;
	*id = show.selectedSnapshot;
	return DB_ERR_SUCCESS;
}

EXPORT DBErrcode CALL GetSnapshotIndex(uint32_t id, uint16_t *index)
{
	Snapshot *snapshot;
	DBErrcode rc = find_snapshot(id, &snapshot);
	if (rc == DB_ERR_SUCCESS)
		*index = (uint16_t)(snapshot - show.snapshots);
	return rc;
}

/* The reference count is the number of cues, in every cuelist, that recall the snapshot. */
static uint16_t ref_count(uint32_t id)
{
	uint16_t count = 0, i, j;
	for (i = 0; i < show.cuelistCount; i++)
		for (j = 0; j < show.cuelists[i].cueCount; j++)
			count += show.cuelists[i].cues[j].snapshot == id;
	return count;
}

EXPORT DBErrcode CALL GetSnapshotRefCount(uint32_t id, uint16_t *refCount)
{
	Snapshot *snapshot;
	DBErrcode rc = find_snapshot(id, &snapshot);
	if (rc == DB_ERR_SUCCESS)
		*refCount = ref_count(id);
	return rc;
}

EXPORT DBErrcode CALL GetSnapshotNamePtr(uint32_t id, char *buffer)
{
	Snapshot *snapshot;
	DBErrcode rc = find_snapshot(id, &snapshot);
	return rc != DB_ERR_SUCCESS ? rc : get_text(buffer, snapshot->name, 0);
}

EXPORT DBErrcode CALL GetSnapshotNotesPtr(uint32_t id, char *buffer)
{
	Snapshot *snapshot;
	DBErrcode rc = find_snapshot(id, &snapshot);
	return rc != DB_ERR_SUCCESS ? rc : get_text(buffer, snapshot->notes, 0);
}

EXPORT DBErrcode CALL SetSnapshotName(uint32_t id, const char *name)
{
	Snapshot *snapshot;
	DBErrcode rc = find_snapshot(id, &snapshot);
	return rc != DB_ERR_SUCCESS ? rc : set_text(snapshot->name, name);
}

EXPORT DBErrcode CALL SetSnapshotNotes(uint32_t id, const char *notes)
{
	Snapshot *snapshot;
	DBErrcode rc = find_snapshot(id, &snapshot);
	return rc != DB_ERR_SUCCESS ? rc : set_text(snapshot->notes, notes);
}

EXPORT DBErrcode CALL CreateSnapshot(const char *name, uint32_t *id)
{
	Snapshot *grown;
	DBErrcode rc;
	NEED_SHOW();
	if ((rc = check_text(name)) != DB_ERR_SUCCESS)
		return rc;
	if ((grown = grow(show.snapshots, show.snapshotCount, sizeof(Snapshot), show.snapshotCount)) == NULL)
		return DB_OUT_OF_MEMORY;
	show.snapshots = grown;
	memset(&grown[show.snapshotCount], 0, sizeof(Snapshot));
	strcpy(grown[show.snapshotCount].name, name);
	grown[show.snapshotCount++].id = *id = ++show.lastId;
	return DB_ERR_SUCCESS;
}

/* A snapshot that cues still recall stays. */
EXPORT DBErrcode CALL DeleteSnapshot(uint32_t id)
{
	Snapshot *snapshot;
	DBErrcode rc = find_snapshot(id, &snapshot);
	if (rc != DB_ERR_SUCCESS)
		return rc;
	if (ref_count(id) > 0)
		return DB_INVALID_DATA;
	remove_at(show.snapshots, &show.snapshotCount, sizeof(Snapshot), (int)(snapshot - show.snapshots));
	if (show.selectedSnapshot == id)
		show.selectedSnapshot = 0;
	if (show.activeSnapshot == id)
		show.activeSnapshot = 0;
	return DB_ERR_SUCCESS;
}

/* A new snapshot, named like the cue, and a cue that recalls it at the end of the active cuelist. */
EXPORT DBErrcode CALL CreateCueInActiveCuelist(const char *name, uint32_t *cueId, uint32_t *snapshotId)
{
	Cuelist *cuelist;
	DBErrcode rc;
	NEED_SHOW();
	if (show.activeCuelist == 0)
		return DB_NO_ACTIVE_CUELIST;
	if ((rc = find_cuelist(show.activeCuelist, &cuelist)) != DB_ERR_SUCCESS
		|| (rc = CreateSnapshot(name, snapshotId)) != DB_ERR_SUCCESS)
		return rc;
	return CreateCue(show.activeCuelist, *snapshotId, cuelist->cueCount, name, cueId);
}

/*
 * The cue keys of the surface (console.c): Store stores a cue at the end of the active cuelist,
 * making a cuelist first where there is none, and selects it; Recall recalls the selected cue,
 * Next the cue after the active one. Exported for the compact engine, whose keys act here too.
 */
EXPORT void CALL CueKey(int key)
{
	Cuelist *cuelist;
	uint32_t cueId, snapshotId;
	char name[32];
	if (key == CUE_STORE && show.exists && show.activeCuelist == 0 && CreateCuelist("Cuelist 1", &cueId) == DB_ERR_SUCCESS)
		show.activeCuelist = cueId;
	if (find_cuelist(show.activeCuelist, &cuelist) != DB_ERR_SUCCESS)
		return;
	switch (key)
	{
	case CUE_STORE:
		snprintf(name, sizeof name, "Cue %u", cuelist->cueCount + 1);
		if (CreateCueInActiveCuelist(name, &cueId, &snapshotId) == DB_ERR_SUCCESS)
			cuelist->selectedCue = cueId;
		break;
	case CUE_RECALL:
		RecallCue(show.activeCuelist, cuelist->selectedCue);
		break;
	case CUE_NEXT:
		RecallNextCue(show.activeCuelist, &cueId);
		break;
	}
}

/* Export and Import */

EXPORT DBErrcode CALL SetImpExpPath(const char *path)
{
	return set_text(impExpPath, path);
}

/* A name with a folder stands as it is; a bare name is taken in the SetImpExpPath folder. */
static DBErrcode show_file(const char *name, char *file)
{
	size_t folder = strlen(impExpPath);
	DBErrcode rc = check_text(name);
	if (rc != DB_ERR_SUCCESS)
		return rc;
	if (name[0] == 0)
		return DB_ZERO_LENGTH_STRING;
	if (strchr(name, '/') != NULL || strchr(name, '\\') != NULL || name[1] == ':' || folder == 0)
		strcpy(file, name);
	else if (folder + strlen(name) + 1 < TEXT_LEN)
		sprintf(file, "%s%s%s", impExpPath, strchr("/\\", impExpPath[folder - 1]) ? "" : PATH_SEPARATOR, name);
	else
		return DB_BUFFER_OVERRUN;
	return DB_ERR_SUCCESS;
}

/* The show's file path (its folder, with the separator) and file name. */
static void set_show_file(const char *file)
{
	const char *name = file + strlen(file);
	while (name > file && name[-1] != '/' && name[-1] != '\\')
		name--;
	strcpy(show.fileName, name);
	memcpy(show.filePath, file, name - file);
	show.filePath[name - file] = 0;
}

/* Text is written with \\, \t, \n and \r escaped, so every record is one line of tab-separated fields. */
static void write_text(FILE *f, const char *text)
{
	fputc('\t', f);
	for (; *text; text++)
	{
		switch (*text)
		{
		case '\\': fputs("\\\\", f); break;
		case '\t': fputs("\\t", f); break;
		case '\n': fputs("\\n", f); break;
		case '\r': fputs("\\r", f); break;
		default: fputc(*text, f); break;
		}
	}
}

static char *read_text(char *field)
{
	char *in = field, *out = field;
	for (; *in; in++)
	{
		if (*in == '\\' && in[1] != 0)
		{
			in++;
			*out++ = *in == 't' ? '\t' : *in == 'n' ? '\n' : *in == 'r' ? '\r' : *in;
		}
		else
			*out++ = *in;
	}
	*out = 0;
	return field;
}

/*
 * The file: one record a line, fields separated by tabs, the texts last.
 *   show       major minor build deskType selectedCuelist activeCuelist selectedSnapshot activeSnapshot name notes
 *   snapshot   id name notes
 *   cuelist    id recallFilter selectedCue activeCue name notes
 *   cue        id snapshot progChange progNumber omniOn channel venueRecall venueNumber name notes
 * The show comes first, then its snapshots, then each cuelist followed by its cues.
 */
static void write_show(FILE *f)
{
	uint16_t i, j;
	fprintf(f, "show\t%u\t%u\t%u\t%ld\t%lu\t%lu\t%lu\t%lu", show.version[0], show.version[1], show.version[2],
		(long)show.deskType, (unsigned long)show.selectedCuelist, (unsigned long)show.activeCuelist,
		(unsigned long)show.selectedSnapshot, (unsigned long)show.activeSnapshot);
	write_text(f, show.name);
	write_text(f, show.notes);
	for (i = 0; i < show.snapshotCount; i++)
	{
		fprintf(f, "\nsnapshot\t%lu", (unsigned long)show.snapshots[i].id);
		write_text(f, show.snapshots[i].name);
		write_text(f, show.snapshots[i].notes);
	}
	for (i = 0; i < show.cuelistCount; i++)
	{
		Cuelist *cuelist = &show.cuelists[i];
		fprintf(f, "\ncuelist\t%lu\t%ld\t%lu\t%lu", (unsigned long)cuelist->id, (long)cuelist->recallFilter,
			(unsigned long)cuelist->selectedCue, (unsigned long)cuelist->activeCue);
		write_text(f, cuelist->name);
		write_text(f, cuelist->notes);
		for (j = 0; j < cuelist->cueCount; j++)
		{
			Cue *cue = &cuelist->cues[j];
			fprintf(f, "\ncue\t%lu\t%lu\t%ld\t%ld\t%ld\t%ld\t%ld\t%ld", (unsigned long)cue->id, (unsigned long)cue->snapshot,
				(long)cue->progChange, (long)cue->progNumber, (long)cue->omniOn, (long)cue->channel,
				(long)cue->venueRecall, (long)cue->venueNumber);
			write_text(f, cue->name);
			write_text(f, cue->notes);
		}
	}
	fputc('\n', f);
}

EXPORT DBErrcode CALL Export(const char *name)
{
	char file[TEXT_LEN];
	FILE *f;
	DBErrcode rc;
	NEED_SHOW();
	if ((rc = show_file(name, file)) != DB_ERR_SUCCESS)
		return rc;
	if ((f = fopen(file, "w")) == NULL)
		return DB_FILE_CREATE_ERROR;
	write_show(f);
	rc = ferror(f) ? DB_FILE_WRITE_ERROR : DB_ERR_SUCCESS;
	if (fclose(f) != 0 && rc == DB_ERR_SUCCESS)
		rc = DB_FILE_CLOSE_ERROR;
	if (rc == DB_ERR_SUCCESS)
		set_show_file(file);
	return rc;
}

#define MAX_FIELDS 12

/* Reads one record of the file into the show being imported. */
static DBErrcode read_record(char **field, int count)
{
	long n[8] = { 0 };
	int i, numbers = count - 3;
	const char *name, *notes;
	uint32_t id;

	if (numbers < 1)
		return DB_FORMAT_ERROR;
	name = field[count - 2];
	notes = field[count - 1];
	for (i = 0; i < numbers && i < 8; i++)
		n[i] = strtol(field[i + 1], NULL, 10);
	id = (uint32_t)n[0];
	if (strlen(name) >= TEXT_LEN || strlen(notes) >= TEXT_LEN)
		return DB_BUFFER_OVERRUN;
	if (strcmp(field[0], "snapshot") == 0 && numbers == 1)
	{
		Snapshot *grown;
		if (index_of(show.snapshots, show.snapshotCount, sizeof(Snapshot), id) >= 0)
			return DB_DUPLICATE_SNAPSHOT_ID;
		if ((grown = grow(show.snapshots, show.snapshotCount, sizeof(Snapshot), show.snapshotCount)) == NULL)
			return DB_OUT_OF_MEMORY;
		show.snapshots = grown;
		grown[show.snapshotCount].id = id;
		strcpy(grown[show.snapshotCount].name, name);
		strcpy(grown[show.snapshotCount++].notes, notes);
	}
	else if (strcmp(field[0], "cuelist") == 0 && numbers == 4)
	{
		Cuelist *grown;
		if (index_of(show.cuelists, show.cuelistCount, sizeof(Cuelist), id) >= 0)
			return DB_DUPLICATE_CUELIST_ID;
		if ((grown = grow(show.cuelists, show.cuelistCount, sizeof(Cuelist), show.cuelistCount)) == NULL)
			return DB_OUT_OF_MEMORY;
		show.cuelists = grown;
		grown += show.cuelistCount++;
		memset(grown, 0, sizeof *grown);
		grown->id = id;
		grown->recallFilter = (int32_t)n[1];
		grown->selectedCue = (uint32_t)n[2];
		grown->activeCue = (uint32_t)n[3];
		strcpy(grown->name, name);
		strcpy(grown->notes, notes);
	}
	else if (strcmp(field[0], "cue") == 0 && numbers == 8 && show.cuelistCount > 0)
	{
		Cuelist *cuelist = &show.cuelists[show.cuelistCount - 1];
		Cue *grown;
		if (index_of(cuelist->cues, cuelist->cueCount, sizeof(Cue), id) >= 0)
			return DB_DUPLICATE_CUE_ID;
		if (index_of(show.snapshots, show.snapshotCount, sizeof(Snapshot), (uint32_t)n[1]) < 0)
			return DB_INVALID_SNAPSHOT_ID;
		if ((grown = grow(cuelist->cues, cuelist->cueCount, sizeof(Cue), cuelist->cueCount)) == NULL)
			return DB_OUT_OF_MEMORY;
		cuelist->cues = grown;
		grown += cuelist->cueCount++;
		grown->id = id;
		grown->snapshot = (uint32_t)n[1];
		grown->progChange = (BOOL32)n[2];
		grown->progNumber = (int32_t)n[3];
		grown->omniOn = (BOOL32)n[4];
		grown->channel = (int32_t)n[5];
		grown->venueRecall = (BOOL32)n[6];
		grown->venueNumber = (int32_t)n[7];
		strcpy(grown->name, name);
		strcpy(grown->notes, notes);
	}
	else
		return DB_FORMAT_ERROR;
	if (id > show.lastId)
		show.lastId = id;
	return DB_ERR_SUCCESS;
}

static DBErrcode read_show(FILE *f)
{
	static char line[4 * TEXT_LEN + 256];
	char *field[MAX_FIELDS];
	int count, first = 1;
	DBErrcode rc = DB_ERR_SUCCESS;

	while (rc == DB_ERR_SUCCESS && fgets(line, sizeof line, f) != NULL)
	{
		char *end = strchr(line, '\n');
		if (end == NULL && !feof(f))
			return DB_FORMAT_ERROR;
		if (end != NULL)
			*end = 0;
		for (count = 0, field[0] = line; count < MAX_FIELDS && field[count] != NULL; )
		{
			char *tab = strchr(field[count], '\t');
			if (tab != NULL)
				*tab++ = 0;
			read_text(field[count++]);
			if (count < MAX_FIELDS)
				field[count] = tab;
		}
		if (first && (count != 11 || strcmp(field[0], "show") != 0))
			return DB_FORMAT_ERROR;
		if (first)
		{
			show.version[0] = (uint16_t)strtoul(field[1], NULL, 10);
			show.version[1] = (uint16_t)strtoul(field[2], NULL, 10);
			show.version[2] = (uint16_t)strtoul(field[3], NULL, 10);
			show.deskType = (int32_t)strtol(field[4], NULL, 10);
			show.selectedCuelist = (uint32_t)strtoul(field[5], NULL, 10);
			show.activeCuelist = (uint32_t)strtoul(field[6], NULL, 10);
			show.selectedSnapshot = (uint32_t)strtoul(field[7], NULL, 10);
			show.activeSnapshot = (uint32_t)strtoul(field[8], NULL, 10);
			rc = set_text(show.name, field[9]);
			if (rc == DB_ERR_SUCCESS)
				rc = set_text(show.notes, field[10]);
			first = 0;
		}
		else
			rc = read_record(field, count);
	}
	if (rc == DB_ERR_SUCCESS && ferror(f))
		rc = DB_FILE_READ_ERROR;
	return first && rc == DB_ERR_SUCCESS ? DB_FORMAT_ERROR : rc;
}

/*
 * Reads a show that Export wrote; it replaces the show only when the whole file reads. With no
 * name it reads the show's own file: the one last saved or opened, else the show's name.
 */
EXPORT DBErrcode CALL Import(const char *name)
{
	char file[TEXT_LEN];
	Show old;
	FILE *f;
	DBErrcode rc = DB_ERR_SUCCESS;
	if (name != NULL && name[0] == 0 && show.fileName[0] != 0)
		sprintf(file, "%s%s", show.filePath, show.fileName);
	else if ((rc = show_file(name != NULL && name[0] == 0 ? show.name : name, file)) != DB_ERR_SUCCESS)
		return rc;
	if ((f = fopen(file, "r")) == NULL)
		return DB_FILE_NOT_FOUND;
	old = show;
	memset(&show, 0, sizeof show);
	show.exists = 1;
	rc = read_show(f);
	fclose(f);
	if (rc != DB_ERR_SUCCESS)
	{
		free_show(&show);
		show = old;
		return rc;
	}
	free_show(&old);
	set_show_file(file);
	return DB_ERR_SUCCESS;
}
