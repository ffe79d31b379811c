using System.Windows;
using System.Windows.Controls;

namespace VirtualSix
	{
	/// <summary>
	/// Interaction logic for PhysChanArrow.xaml
	/// </summary>
	public partial class PhysChanArrow : UserControl
		{
		public PhysChanArrow()
			{
			InitializeComponent();
			}
		}
	}
