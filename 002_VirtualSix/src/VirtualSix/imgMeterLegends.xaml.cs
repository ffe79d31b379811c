/*
 * Code-behind for a user control whose constructor only loads its XAML content and adds no
 * behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;


namespace VirtualSix
{
    public sealed partial class imgMeterLegends : System.Windows.Controls.UserControl
    {
        public imgMeterLegends()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
