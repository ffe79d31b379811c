/*
 * Keyboard edit window indices 0 to 2, counted by E_MAX_WNDS at 3.
 */
namespace nsEditWindow
{
    public enum eEditKeyboardWindowID
    {
        E_ALPHANUMERIC_WND = 0,
        E_DATE_WND,
        E_TIME_WND,

        E_MAX_WNDS
    };
}
