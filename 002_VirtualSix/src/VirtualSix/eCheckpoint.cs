namespace VirtualSix
{
    /// <summary>
    /// Start-up checkpoints the engine reports through the status callback, in the order it
    /// passes them.
    /// </summary>
    public enum eCheckpoint
    {
        eCHK_ABSENT = 0,
        eCHK_ALL_VDS_PRESENT = 1,
        eCHK_ALL_VDS_DISCOVERED = 2,
        eCHK_FILE_TRANSFER_SURFACE = 3,
        eCHK_FILE_TRANSFER_AUDIO = 4,
        eCHK_FILE_TRANSFER_AUTOMATION = 5,
        eCHK_CLOSING_DIAGNOSTICS = 6,
        eCHK_ALL_OBJECTS_CREATED = 7,
        eCHK_LOAD_STATE_DATA = 8,
        eCHK_STARTUP_OBJECTS = 9,
        eCHK_CREATE_SUBSCRIPTIONS = 10,
        eCHK_DRIVERS_INITIALISED = 11,
        eCHK_ACTIVATE_SUBSCRIPTIONS = 12,
        eCHK_ACTIVATE_LEFT_CHANNEL_CTL = 13,
        eCHK_ACTIVATE_RIGHT_CHANNEL_CTL = 14,
        eCHK_SET_AUTOMATION_MODE = 15,
        eCHK_ATTACHING_AUDIO_DRIVERS = 16,
        eCHK_COMPLETED_STARTUP = 17,
    }
}
