/*
 * Shows a Windows API Code Pack TaskDialog in place of a WPF MessageBox, taking MessageBox-style
 * arguments and returning a MessageBoxResult. SCMessageBox translates the button set and icon to
 * their TaskDialog equivalents, shows the dialog with the application's main window as owner,
 * disposes it, then translates the clicked button back.
 */
using System.Windows;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Windows.Interop;

namespace VirtualSix
{
    public class StratGUITaskMsg
    {
        public static MessageBoxResult SCMessageBox(string messageBoxText, string caption, MessageBoxButton button,
            MessageBoxImage icon, MessageBoxResult defaultResult, string FooterText)
        {
            MessageBoxResult returnValue = defaultResult;
            TaskDialog taskDialog = new TaskDialog();
            // Application.Current.MainWindow needs to be set before this call, since its handle is
            // taken to parent the dialog.
            taskDialog.OwnerWindowHandle = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            taskDialog.InstructionText = messageBoxText;
            taskDialog.Caption = caption;
            taskDialog.FooterText = FooterText;
            // MessageBoxButton.OK and any unlisted value get a single Ok button.
            switch (button)
            {
                case MessageBoxButton.OKCancel:
                    taskDialog.StandardButtons = TaskDialogStandardButtons.Ok | TaskDialogStandardButtons.Cancel;
                    break;
                case MessageBoxButton.YesNoCancel:
                    taskDialog.StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No | TaskDialogStandardButtons.Cancel;
                    break;
                case MessageBoxButton.YesNo:
                    taskDialog.StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No;
                    break;
                default:
                    taskDialog.StandardButtons = TaskDialogStandardButtons.Ok;
                    break;
            }
            // Question has no counterpart here and shows the warning icon.
            switch (icon)
            {
                case MessageBoxImage.Asterisk:  // also MessageBoxImage.Information
                    taskDialog.Icon = TaskDialogStandardIcon.Information;
                    break;
                case MessageBoxImage.Hand:      // also MessageBoxImage.Error, and MessageBoxImage.Stop
                    taskDialog.Icon = TaskDialogStandardIcon.Error;
                    break;
                case MessageBoxImage.Question:
                case MessageBoxImage.Exclamation:   // also MessageBoxImage.Warning
                    taskDialog.Icon = TaskDialogStandardIcon.Warning;
                    break;
                case MessageBoxImage.None:
                default:
                    taskDialog.Icon = TaskDialogStandardIcon.None;
                    break;
            }

            TaskDialogResult result = taskDialog.Show();
            // Disposing before the mapping is fine because result is a plain enum value already
            // returned by Show.
            taskDialog.Dispose();

            // Any result other than Cancel, Ok, Yes or No maps to Cancel, so the method returns
            // only one of those four values.
            switch (result)
            {
                case TaskDialogResult.Cancel:
                    returnValue = MessageBoxResult.Cancel;
                    break;
                case TaskDialogResult.Ok:
                    returnValue = MessageBoxResult.OK;
                    break;
                case TaskDialogResult.Yes:
                    returnValue = MessageBoxResult.Yes;
                    break;
                case TaskDialogResult.No:
                    returnValue = MessageBoxResult.No;
                    break;
                default:
                    returnValue = MessageBoxResult.Cancel;
                    break;
            }
            return returnValue;
        }
    }
}
