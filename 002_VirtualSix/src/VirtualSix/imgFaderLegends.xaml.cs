/*
 * Code-behind for a user control that does nothing beyond loading its XAML.
 */
namespace VirtualSix
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    public sealed partial class imgFaderLegends : UserControl
    {
        public imgFaderLegends() { InitializeComponent(); }
    }
}
