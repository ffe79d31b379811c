/*
 * Shows an exception's details in a window, adds process and environment information, and writes
 * the combined text to the event log while the window is being constructed. One button sets a
 * fast-exit flag and ends the application with exit code 1; the other copies the displayed text to
 * the clipboard.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace VirtualSix {
/// <summary>
/// Interaction logic for CrashReporter.xaml
/// </summary>
  public sealed partial class CrashReporter : Window {
    [System.Flags]
    enum ETest {
      nothing = (1 << 0),
      blah = 0,
    }

    /// <summary>
    /// The text is built in a fixed order: message, inner exception, target site, stack trace, then
    /// an environment block. Each optional section is added after a blank line, and only when it is
    /// present. Logging the finished text is the last step of construction.
    /// </summary>
    public CrashReporter(object sender, System.Exception ex) {
      InitializeComponent();
      textBlockError.Text = ex.Message;
      if (ex.InnerException != null) {
        textBlockError.Text += "\n\n" + ex.InnerException.ToString();
      }
      if (ex.TargetSite != null) {
        textBlockError.Text += "\n\n" + ex.TargetSite;
      }
      if (ex.StackTrace != null) {
        textBlockError.Text += "\n\n" + ex.StackTrace;
      }

      string cmdline = System.Environment.CommandLine;
      string platform = System.Environment.OSVersion.VersionString;
      string clrversion = System.Environment.Version.ToString();

      string currdir = System.Environment.CurrentDirectory.ToString(System.Globalization.CultureInfo.CurrentCulture);
      string sysdir = System.Environment.SystemDirectory.ToString(System.Globalization.CultureInfo.CurrentCulture);
      long ws = System.Environment.WorkingSet;
      string workingset = ws.ToString(System.Globalization.CultureInfo.CurrentCulture);

      string pversion = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} ({1} {2})", EventLogger.AssemblyVersion, 2 + "." + 0, "build " + 3);
      string msg = EventLogger.AssemblyCompany + " " + EventLogger.AssemblyProduct + " " + pversion;

      textBlockError.Text += "\n\n" + platform + "\nCLR: " + clrversion + "\n" + currdir + "\n" + sysdir + "\n" + cmdline + "\n" + msg + "\nWorkingSet: " + workingset;

      EventLogger.Log(textBlockError.Text);
    }

    private void button1_Click(object sender, RoutedEventArgs e) {
      VirtualSiInterface.FastExit = true;
      Application.Current.Shutdown(1);
    }

    private void button2_Click(object sender, RoutedEventArgs e) {
      Clipboard.SetText(this.textBlockError.Text);
    }
  }
}
