/*
 * A WPF user control with no logic of its own; its constructor only loads its markup-defined
 * content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Net.NetworkInformation;
using System.Windows.Threading;
using VCommon;

namespace VirtualSix
{
    public sealed partial class img_Side_Cheek : UserControl
    {
        public img_Side_Cheek()
        {
            // Named elements from the markup stay null until this call returns.
            InitializeComponent();
        }     
      
    }

}
