/*
 * I/O module kinds 0 to 3, followed by E_IO_MODULE_TYPES as their count, 4.
 */
namespace nsIOModuleDatabase
{
    public enum EIOModuleType
    {
        E_INVALID_IO_TYPE = 0,
        E_INTERNAL,
        E_EMMA_EXPANSION_CARD,
        E_EXTERNAL_STAGE_RACK,

        E_IO_MODULE_TYPES
    };
}
