/*
 * Wraps a XAML selection icon, whose path and text InitializeComponent loads.
 */
namespace VirtualSix
{
    public sealed partial class img_SEL_sml_wh : System.Windows.Controls.UserControl
    {
        public img_SEL_sml_wh()
        {
            InitializeComponent();
        }
    }
}
