/*
 * Shows a modal window where the user picks a console type, and exposes that pick to whoever
 * opened it through ConType. The constructor reads a per-user registry flag to decide whether the
 * three ZenleLix buttons are shown. It also reads the saved most-recent choice to preset conType
 * and fill the MRU button. Each create handler stores its type, saves it as the new most-recent
 * choice and closes with DialogResult true. Cancel closes with false and ends the application.
 */
using MHxD;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using VirtualSix;
using VirtualSix.Properties;

namespace VirtualSix
{
	public partial class ConsoleChooser : Window
	{
		private const string softwareTalvitraProPellenorVirtualSi = "Software\\Talvitra Pro\\Pellenor\\VirtualSi";

		/// <summary>
		/// Starts false and becomes true only when the registry value reads exactly 1.
		/// </summary>
		private bool showZenleLix;

		/// <summary>
		/// Nullable, but the constructor always assigns it, so the handlers read .Value directly.
		/// </summary>
		private eConsoleTypes? conType;

		public eConsoleTypes? ConType
		{
			get
			{
				return conType;
			}
			set
			{
				conType = value;
			}
		}

		public ConsoleChooser()
		{
			InitializeComponent();
			try
			{
				using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(softwareTalvitraProPellenorVirtualSi))
				{
					// A missing subkey makes OpenSubKey return null, and a missing value returns
					// the boxed bool default, which fails the int cast; both throw into the catch
					// below, so the buttons stay hidden.
					showZenleLix = (((int)registryKey.GetValue("ShowZenleLix", showZenleLix) == 1) ? true : false);
				}
			}
			catch (Exception)
			{
				showZenleLix = false;
			}
			// Hidden, unlike Collapsed, keeps each button's layout space, so the other buttons do
			// not shift.
			buttonConsoleTypeZenleLix16.Visibility = ((!showZenleLix) ? Visibility.Hidden : Visibility.Visible);
			buttonConsoleTypeZenleLix24.Visibility = ((!showZenleLix) ? Visibility.Hidden : Visibility.Visible);
			buttonConsoleTypeZenleLix32.Visibility = ((!showZenleLix) ? Visibility.Hidden : Visibility.Visible);
			// Fallback type, kept when no recent choice is stored or the stored value matches no
			// case below.
			conType = eConsoleTypes.MHXD_TYPE_1;
			// The setting holds the enum as an int and is cast back here.
			eConsoleTypes mruConsoleType = (eConsoleTypes)Settings.Default.MRUConsole1;
			if (mruConsoleType != eConsoleTypes.NONE)
			{
				buttonMRUConsole1.Visibility = Visibility.Visible;
				// IsDefault lets Enter press the MRU button; without a stored choice, Enter
				// presses the Si1 button instead (see the else branch).
				buttonMRUConsole1.IsDefault = true;
				// A stored value outside these six cases still shows the button, but with no text
				// or image set and conType left at MHXD_TYPE_1.
				switch (mruConsoleType)
				{
				case eConsoleTypes.MHXD_TYPE_1:
					conType = eConsoleTypes.MHXD_TYPE_1;
					textMRUConsole1.Text = VirtualSix.Properties.Resources.Si1Name;
					// Reuses the image already loaded for the matching type button, so no second
					// copy is loaded.
					imageMRUConsole1.Source = imageSi1.Source;
					break;
				case eConsoleTypes.MHXD_TYPE_2:
					conType = eConsoleTypes.MHXD_TYPE_2;
					textMRUConsole1.Text = VirtualSix.Properties.Resources.Si2Name;
					imageMRUConsole1.Source = imageSi2.Source;
					break;
				case eConsoleTypes.MHXD_TYPE_3:
					conType = eConsoleTypes.MHXD_TYPE_3;
					textMRUConsole1.Text = VirtualSix.Properties.Resources.Si3Name;
					imageMRUConsole1.Source = imageSi3.Source;
					break;
				case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_16_FADER:
					conType = eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_16_FADER;
					textMRUConsole1.Text = VirtualSix.Properties.Resources.SiCompact16Name;
					imageMRUConsole1.Source = imageSiCompact16.Source;
					break;
				case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_24_FADER:
					conType = eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_24_FADER;
					textMRUConsole1.Text = VirtualSix.Properties.Resources.SiCompact24Name;
					imageMRUConsole1.Source = imageSiCompact24.Source;
					break;
				case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_32_FADER:
					conType = eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_32_FADER;
					textMRUConsole1.Text = VirtualSix.Properties.Resources.SiCompact32Name;
					imageMRUConsole1.Source = imageSiCompact32.Source;
					break;
				}
			}
			else
			{
				buttonConsoleTypeSi1.IsDefault = true;
			}
		}

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			base.DialogResult = false;
			Close();
			// FastExit is set before Shutdown(1), which ends the whole application with exit code
			// 1 instead of returning control to the caller.
			VirtualSiInterface.FastExit = true;
			Application.Current.Shutdown(1);
		}

		private void ButtonCreateZenleLix16_Click(object sender, RoutedEventArgs e)
		{
			conType = eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_16_FADER;
			// Saved at once, so on the next launch the constructor presets this type and shows it
			// on the MRU button.
			Settings.Default.MRUConsole1 = (int)conType.Value;
			Settings.Default.Save();
			base.DialogResult = true;
			Close();
		}

		private void ButtonCreateZenleLix24_Click(object sender, RoutedEventArgs e)
		{
			conType = eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_24_FADER;
			Settings.Default.MRUConsole1 = (int)conType.Value;
			Settings.Default.Save();
			base.DialogResult = true;
			Close();
		}

		private void ButtonCreateZenleLix32_Click(object sender, RoutedEventArgs e)
		{
			conType = eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_32_FADER;
			Settings.Default.MRUConsole1 = (int)conType.Value;
			Settings.Default.Save();
			base.DialogResult = true;
			Close();
		}

		private void ButtonCreateMRUConsole_Click(object sender, RoutedEventArgs e)
		{
			// Saves again the type the constructor preset from the stored choice; this handler
			// makes no new selection.
			Settings.Default.MRUConsole1 = (int)conType.Value;
			Settings.Default.Save();
			base.DialogResult = true;
			Close();
		}

		private void ButtonCreateSi1_Click(object sender, RoutedEventArgs e)
		{
			conType = eConsoleTypes.MHXD_TYPE_1;
			Settings.Default.MRUConsole1 = (int)conType.Value;
			Settings.Default.Save();
			base.DialogResult = true;
			Close();
		}

		private void ButtonCreateSi2_Click(object sender, RoutedEventArgs e)
		{
			conType = eConsoleTypes.MHXD_TYPE_2;
			Settings.Default.MRUConsole1 = (int)conType.Value;
			Settings.Default.Save();
			base.DialogResult = true;
			Close();
		}

		private void ButtonCreateSi3_Click(object sender, RoutedEventArgs e)
		{
			conType = eConsoleTypes.MHXD_TYPE_3;
			Settings.Default.MRUConsole1 = (int)conType.Value;
			Settings.Default.Save();
			base.DialogResult = true;
			Close();
		}

		private void ButtonCreate_Click(object sender, RoutedEventArgs e)
		{
			// Accepts whatever conType holds and does not write the most-recent setting.
			base.DialogResult = true;
			Close();
		}
	}
}
