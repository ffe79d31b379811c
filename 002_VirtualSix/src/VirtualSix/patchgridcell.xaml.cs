/*
 * WPF user control; constructing it loads the layout declared in its XAML.
 */
namespace VirtualSix {
    
    
    public sealed partial class PatchGridCell : System.Windows.Controls.UserControl {
        
        public PatchGridCell() {
            InitializeComponent();
        }
    }
}
