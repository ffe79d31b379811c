/*
 * Console playback states; an unset PlayState defaults to invalid, value 0.
 */
namespace VirtualSix
{
    #region enums

    // console playback state
    public enum PlayState
    {
        invalid,
        NotPlaying,
        Playing,
        Paused,
        Recording
    }



    #endregion
}
