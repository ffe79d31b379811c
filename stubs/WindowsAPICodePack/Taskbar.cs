/*
 * Stand-in for the Windows API Code Pack's Taskbar part (namespace Microsoft.WindowsAPICodePack.Taskbar),
 * which no package registry serves. It holds only the members the program calls: the progress shown on the
 * main window's taskbar button, set through WPF's TaskbarItemInfo.
 */
using System.Windows;
using System.Windows.Shell;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState
    {
        NoProgress,
        Normal
    }

    public class TaskbarManager
    {
        private static readonly TaskbarManager instance = new TaskbarManager();

        private TaskbarManager()
        {
        }

        public static TaskbarManager Instance
        {
            get { return instance; }
        }

        public void SetProgressState(TaskbarProgressBarState state)
        {
            TaskbarItem.ProgressState = state == TaskbarProgressBarState.Normal
                ? TaskbarItemProgressState.Normal
                : TaskbarItemProgressState.None;
        }

        public void SetProgressValue(int currentValue, int maximumValue)
        {
            TaskbarItem.ProgressValue = (double)currentValue / maximumValue;
        }

        /// <summary>
        ///   The taskbar button of the application's main window.
        /// </summary>
        private static TaskbarItemInfo TaskbarItem
        {
            get
            {
                Window mainWindow = Application.Current.MainWindow;
                if (mainWindow.TaskbarItemInfo == null)
                    mainWindow.TaskbarItemInfo = new TaskbarItemInfo();
                return mainWindow.TaskbarItemInfo;
            }
        }
    }
}
