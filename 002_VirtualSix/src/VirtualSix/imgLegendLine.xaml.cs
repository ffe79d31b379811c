/*
 * Code-behind whose constructor only loads the control's XAML-defined content.
 */
using System.Windows.Controls;
namespace VirtualSix {
	public sealed partial class imgLegendLine : UserControl {
		public imgLegendLine() {
			InitializeComponent();
		}
	}
}
