/*
 * IStratGUI implementation that passes message boxes to StratGUITaskMsg and shows progress on the
 * Windows taskbar button through the Windows API Code Pack TaskbarManager.
 */
using System.Windows;
using Microsoft.WindowsAPICodePack.Taskbar;
using System.Windows.Shell;


namespace VirtualSix
{
    public class StratGUI_W7: IStratGUI
    {
        public MessageBoxResult SCMessageBox(string messageBoxText, string caption, MessageBoxButton button,
                                  MessageBoxImage icon, MessageBoxResult defaultResult, string FooterText)
        {
            return StratGUITaskMsg.SCMessageBox(messageBoxText, caption, button, icon, defaultResult, FooterText); 
        }
        public void SetTaskbarProgressValue(short val, short max)
        {
            // A value of 0 clears the taskbar indicator; any other value shows val out of max, so
            // 5 of 20 fills a quarter.
            if (val == 0)
            {
                TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.NoProgress);
            }
            else
            {
                TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Normal);
                TaskbarManager.Instance.SetProgressValue(val, max);
            }
        }

      
    }
}
