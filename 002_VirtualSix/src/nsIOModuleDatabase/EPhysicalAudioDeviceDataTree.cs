/*
 * Selects one of three I/O data trees, numbered 0 to 2.
 */
namespace nsIOModuleDatabase
{
    enum EPhysicalAudioDeviceDataTree
    {
        E_DISCOVERED_IO = 0,
        E_SHOW_IO,
        E_RESULTING_IO
    };
}
