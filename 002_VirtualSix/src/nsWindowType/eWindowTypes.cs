/*
 * Defines three window kinds: full screen, splash screen and dialog.
 */
using System.Windows.Forms;

namespace nsWindowType
{
    public enum eWindowTypes
    {
	    /// <summary>
	    /// Values are implicit, counting up from zero here.
	    /// </summary>
	    eFULLSCREEN,
	    eSPLASHSCREEN,
	    eDIALOG
    };
}
