using System.Windows;

namespace VirtualSix
{
    /// <summary>
    /// The GUI strategy before Vista, which has neither task dialogs nor taskbar progress: messages
    /// use the plain message box, with the footer text as its last paragraph.
    /// </summary>
    public class StratGUI_XP : IStratGUI
    {
        public MessageBoxResult SCMessageBox(string messageBoxText, string caption, MessageBoxButton button,
                                  MessageBoxImage icon, MessageBoxResult defaultResult, string FooterText)
        {
            if (!string.IsNullOrEmpty(FooterText))
            {
                messageBoxText += "\n\n" + FooterText;
            }
            return MessageBox.Show(messageBoxText, caption, button, icon, defaultResult);
        }

        public void SetTaskbarProgressValue(short val, short max)
        {
        }
    }
}
