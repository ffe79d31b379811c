/*
 * Import data sources, numbered 0 and 1.
 */
namespace nsIOModuleDatabase
{
    enum EImportDataSource
    {
        E_IMPORT_DATA_SOURCE_LCD = 0,
        E_IMPORT_DATA_SOURCE_CONSOLEDB
    };
}
