/*
 * Export destinations numbered 0 to 2, starting at 0.
 */
namespace nsIOModuleDatabase
{
    enum EExportDestination
    {
        E_EXPORT_DESTINATION_LCD = 0,
        E_EXPORT_DESTINATION_SURFACE,
        E_EXPORT_DESTINATION_CONSOLEDB
    };
}
