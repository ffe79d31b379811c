using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace VirtualSix
{
	/// <summary>
	/// The splash shown while a console is created, which closes itself after a few seconds, and
	/// the About box, which also lists the engine versions. A click closes either.
	/// </summary>
	public partial class WindowSplash : Window
	{
		private const int SplashSeconds = 5;

		private DispatcherTimer timerClose;

		public WindowSplash(bool about)
		{
			InitializeComponent();
			textProduct.Text = EventLogger.AssemblyCompany + " " + EventLogger.AssemblyProduct;
			textVersion.Text = "Version " + EventLogger.GetCompVersion(EComponent.VirtualSi);
			if (about)
			{
				textComponents.Text = "WinHCA " + EventLogger.GetCompVersion(EComponent.WinHca)
					+ "\nZenleLixMixerDLL " + EventLogger.GetCompVersion(EComponent.ZenleLixMixerDLL);
				textComponents.Visibility = Visibility.Visible;
			}
			else
			{
				timerClose = new DispatcherTimer();
				timerClose.Interval = TimeSpan.FromSeconds(SplashSeconds);
				timerClose.Tick += (sender, e) => Close();
				timerClose.Start();
				Closed += (sender, e) => timerClose.Stop();
			}
		}

		private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			Close();
		}
	}
}
