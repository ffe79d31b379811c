/*
 * Defines a user control whose content and layout come entirely from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VirtualSix
{
	public sealed partial class img_SEL_sml_bk : UserControl
	{
		public img_SEL_sml_bk()
		{
			// Builds the control from its markup; named elements stay null until this returns.
			InitializeComponent();
		}
	}
}
