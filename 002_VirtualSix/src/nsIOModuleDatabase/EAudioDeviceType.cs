/*
 * Audio device kinds, where 0 is invalid and the last member, 5, marks an unknown device.
 */
namespace nsIOModuleDatabase
{
    public enum EAudioDeviceType
    {
        E_INVALID_AUDIO_DEVICE = 0,
        E_INTERNAL_AUDIO_DEVICE,

        E_D21_STAGE_RACK,
        E_AVB_STAGE_RACK,
        E_RME_MADI,

        E_UNKNOWN_AUDIO_DEVICE
    };
}
