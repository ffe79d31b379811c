/*
 * Implements IStratGUI by handing message box requests, footer text included, to
 * StratGUITaskMsg.SCMessageBox.
 */
using System.Windows;
using VCommon;
using Microsoft.WindowsAPICodePack.Taskbar;

namespace VirtualSix
{
    public class StratGUI_Vista : IStratGUI
    {
        public MessageBoxResult SCMessageBox(
           string messageBoxText,
           string caption,
           MessageBoxButton button,
           MessageBoxImage icon,
           MessageBoxResult defaultResult,
           string FooterText)
        {
            // Every argument is passed through unchanged, and the button the user picked comes
            // straight back as the result.
            return StratGUITaskMsg.SCMessageBox(messageBoxText, caption, button, icon, defaultResult, FooterText);
        }

        public void SetTaskbarProgressValue(short val, short max)
        {
        }
    }
}
