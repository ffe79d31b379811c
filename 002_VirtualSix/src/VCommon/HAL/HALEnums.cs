using System;
using VCommon.HAL;

namespace VCommon.HAL
{
    /// <summary>
    /// This is the enum used in the HAL DB for the related module type of each panel type
    /// It also needs to be used in the 8x12 to work out what the Linked button refers to.
    /// </summary>
    public enum EChannelType
    {
        EChannelType_None = 0,
        IP_MONO = 1,
        IP_STEREO = 2,
        IP_FX_RETURN = 3,
        OP_MAIN = 4,
        OP_GRAUX = 5,
        OP_MATRIX = 6,
        OP_VCA = 7
    };

    public enum EOledDisplayStateVariables
    {
        EOledDisplayStateVariables_None = 0,
        SV_OLED_ICON_DATA = 4,
        SV_OLED_ICON_DATA_IP = 5,
        SV_OLED_VCA_DATA = 6,
        SV_OLED_ROLE = 7,
        SV_OLED_48V = 8,
        SV_OLED_BUS = 9,
        SV_OLED_PHASE = 10,
        SV_OLED_COMP = 11,
        SV_OLED_DLY = 12,
        SV_OLED_EQ = 13,
        SV_OLED_FLT = 14,
        SV_OLED_GATE_ENABLE = 15,
        SV_OLED_MIX_ROUTED = 16,
        SV_OLED_PTG = 17,
        SV_OLED_INSERT_PATCHED = 18,
        SV_OLED_INSERT_IN = 19,
        SV_OLED_MIX_LR = 20,
        SV_OLED_MIX_C = 21,
        SV_OLED_MIX_LCR = 22,
        SV_OLED_ISOLATE = 23,
        SV_OLED_GATE_STATE = 24,
        SV_OLED_VCA_ASS_1 = 25,
        SV_OLED_VCA_ASS_2 = 26,
        SV_OLED_VCA_ASS_3 = 27,
        SV_OLED_VCA_ASS_4 = 28,
        SV_OLED_VCA_ASS_5 = 29,
        SV_OLED_VCA_ASS_6 = 30,
        SV_OLED_VCA_ASS_7 = 31,
        SV_OLED_VCA_ASS_8 = 32,
        SV_OLED_VCA_ASS_9 = 33,
        SV_OLED_VCA_ASS_10 = 34,
        SV_OLED_VCA_ASS_11 = 35,
        SV_OLED_VCA_ASS_12 = 36,
        SV_OLED_LEXICON_ID = 37,
        SV_OLED_TEXT_LINE_1 = 38,
        SV_OLED_TEXT_LINE_2 = 39,
        SV_OLED_TEXT_LINE_3 = 40,
        SV_OLED_TEXT_LINE_4 = 41,
        SV_OLED_TEXT_LINE_5 = 42,
        SV_OLED_TEXT_LINE_6 = 43,
        SV_OLED_TEXT_LINE_7 = 44,
        SV_OLED_TEXT_LINE_8 = 45,
        SV_OLED_TEXT_LINE_9 = 46,
        SV_OLED_TEXT_LINE_10 = 47,
        SV_OLED_TEXT_LINE_11 = 48,
        SV_OLED_TEXT_LINE_12 = 49,
        SV_OLED_DUMMY_EVENT = 50,
        SV_OLED_METER_MODE = 51
    }

    public enum ModuleDatabaseEditingAPISurfaceStateVariables
    {

        SV_DMHX_MODDB_EDITAPI_SURFACE_REFRESH_REQUEST = 5,  // Request to edit object e.g. name of an inner module object
        SV_DMHX_MODDB_EDITAPI_SURFACE_INNER_OBJECT_STRING_UPDATE = 6, // String update of an inner module object - update of INI object in HAL DB
        SV_DMHX_MODDB_EDITAPI_SURFACE_INNER_OBJECT_UWORD_UPDATE = 7, // UWORD update of an inner module object  - update of INI object in HAL DB
        SV_DMHX_MODDB_EDITAPI_SURFACE_EXPORT_DB = 8,
        SV_DMHX_MODDB_EDITAPI_SURFACE_REQUEST_STRINGS = 9
    }

    /// <summary>
    /// Enum for the Channel status attributes used for the LCD data in both sacs.
    /// Found wherever SactStatusIndicatorLCD_t is found.
    /// </summary>
    public enum eChannelStatus
    {
        V48 = 0,
        BUS = 1,
        COMP = 2,
        DLY = 3,
        EQ = 4,
        FLT = 5,
        GATE = 6,
        MIX_LR = 7,
        MIX_C = 8,
        MIX_LRC = 9,
        MIX_LCR = 10,
        PHASE = 11,
        INS = 12,
        NO_CHANNEL_STATUS = 13

    };

    public enum DBErrcode
    {
        DB_ERR_SUCCESS = 0,             /* No error. */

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

        DB_INVALID_SERIALISATION_BLOCK, /* BLOCK ID is incorrect in file */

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

    } ;
}
