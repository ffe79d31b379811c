using Microsoft.Win32;
using System.Windows;

namespace VirtualSix
{
	/// <summary>
	/// The Tools dialog: the program's own options, the DWORD values under its registry key that
	/// FormMain and ConsoleChooser read. OK writes them back as 1 or 0.
	/// </summary>
	public partial class WindowOptions : Window
	{
		private static readonly string keyPath = VirtualSiInterface.RegistryTagSoftwareTalvitraProPellenor + VirtualSiInterface.RegistryTagVirtualSi;

		public WindowOptions()
		{
			InitializeComponent();
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
			{
				checkBoxHideSplash.IsChecked = ReadOption(key, "HideSplash") == 1;
				checkBoxDeleteTempData.IsChecked = ReadOption(key, "DeleteTempData") != 0;
				checkBoxShowZenleLix.IsChecked = ReadOption(key, "ShowZenleLix") == 1;
				checkBoxAllowTestHarness.IsChecked = ReadOption(key, "AllowTestHarness") == 1;
			}
		}

		/// <summary>
		/// A missing key or value, or one that is not a DWORD, reads as 0, as the readers take it.
		/// </summary>
		private static int ReadOption(RegistryKey key, string name)
		{
			object value = (key == null) ? null : key.GetValue(name);
			return (value is int) ? (int)value : 0;
		}

		private void ButtonOK_Click(object sender, RoutedEventArgs e)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
			{
				key.SetValue("HideSplash", (checkBoxHideSplash.IsChecked == true) ? 1 : 0, RegistryValueKind.DWord);
				key.SetValue("DeleteTempData", (checkBoxDeleteTempData.IsChecked == true) ? 1 : 0, RegistryValueKind.DWord);
				key.SetValue("ShowZenleLix", (checkBoxShowZenleLix.IsChecked == true) ? 1 : 0, RegistryValueKind.DWord);
				key.SetValue("AllowTestHarness", (checkBoxAllowTestHarness.IsChecked == true) ? 1 : 0, RegistryValueKind.DWord);
			}
			DialogResult = true;
		}
	}
}
