/*
 * Internal module kinds numbered 0 to 4, with 0 reserved for invalid.
 */
namespace nsIOModuleDatabase
{
    public enum EInternalModuleInfo
    {
        E_INVALID_INTERNAL_MODULE = 0,
        E_INTERNAL_MODULE_MIC,
        E_INTERNAL_MODULE_LINE_IN,
        E_INTERNAL_MODULE_LINE_OUT,
        E_INTERNAL_MODULE_OUTPUT
    };
}
