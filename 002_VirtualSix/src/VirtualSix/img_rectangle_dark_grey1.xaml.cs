/*
 * WPF user control whose constructor only loads its markup-defined content through
 * InitializeComponent.
 */
namespace VirtualSix {
    
    
    public sealed partial class img_rectangle_dark_grey1 : System.Windows.Controls.UserControl {
        
        public img_rectangle_dark_grey1() {
            InitializeComponent();
        }
    }
}
