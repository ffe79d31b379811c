/*
 * Empty Windows Forms form whose public constants hold the program's version numbers, 4.2.2.
 */
using System.Windows.Forms;

namespace VirtualSix
{
    public class VirtualSiForm : Form
    {
        #region #CONSTANTS
        public const int MajorVersion = 4;
        public const int MinorVersion = 2;
        public const int Build = 2;
        #endregion
        #region #CONSTRUCTORS
        public VirtualSiForm()
        {
        }
        #endregion
    }

    
}
