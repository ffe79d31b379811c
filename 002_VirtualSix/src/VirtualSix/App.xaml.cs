using System;
using System.Windows;

namespace VirtualSix
{
    /// <summary>
    /// The WPF application. EntryPoint starts it through SingleInstanceManager, which calls
    /// InitializeComponent and Run; OnStartup hands the command line on as application properties
    /// and opens the main window. App.xaml holds the colours the controls look up by name.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// .NET Framework 3.5 SP1 runs on CLR 2.0.50727.3053; every later runtime is newer.
        /// </summary>
        private static readonly Version RequiredClrVersion = new Version(2, 0, 50727, 3053);

        public static bool IsCLROk()
        {
            return Environment.Version >= RequiredClrVersion;
        }

        /// <summary>
        /// Shows the crash report for the exception on the application's thread, and returns when
        /// it is closed (its Exit button ends the program).
        /// </summary>
        public static void ReportError(object sender, Exception ex)
        {
            Current.Dispatcher.Invoke(new Action(() => new CrashReporter(sender, ex).ShowDialog()));
        }

        /// <summary>
        /// Brings the main window forward, restored if it was minimised; SingleInstanceManager calls
        /// it when the program is launched again.
        /// </summary>
        public void Activate()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (MainWindow.WindowState == WindowState.Minimized)
                {
                    MainWindow.WindowState = WindowState.Normal;
                }
                MainWindow.Activate();
            }));
        }

        /// <summary>
        /// Each argument Name=Value sets the application property Name to Value (VirtualSiType,
        /// VirtualSiShowFile, TestFile); an argument without '=', such as Quiet, sets its property to
        /// true. They are set before FormMain is created, because VirtualSiInterface reads
        /// VirtualSiType when FormMain first uses it.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            foreach (string arg in e.Args)
            {
                int equals = arg.IndexOf('=');
                if (equals < 0)
                {
                    Properties[arg] = true;
                }
                else
                {
                    Properties[arg.Substring(0, equals)] = arg.Substring(equals + 1);
                }
            }
            base.OnStartup(e);
            new FormMain().Show();
        }
    }
}
