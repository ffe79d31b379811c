/*
 * Empty Windows Forms form that only carries major, minor and build version constants.
 */
using System.Windows.Forms;
namespace MHxD {
    public class DmhxForm : Form
    {
        public const int MajorVersion = 2;
        public const int MinorVersion = 0;
        public const int Build = 3;
        public DmhxForm()
        {
        }
    }
}
