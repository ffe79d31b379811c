/*
 * Stand-in for the Windows API Code Pack's TaskDialog (namespace Microsoft.WindowsAPICodePack.Dialogs), which
 * no package registry serves. It holds only the members the program calls: a modal WPF dialog with the
 * caption, icon, instruction, standard buttons and footer, returning the button chosen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    [Flags]
    public enum TaskDialogStandardButtons
    {
        Ok = 1,
        Yes = 2,
        No = 4,
        Cancel = 8
    }

    /// <summary>
    /// The values here run from 0 to 3 in declaration order. In the Code Pack, Warning, Error and
    /// Information are 65535, 65534 and 65533, the Win32 task dialog icon ids, and there is also a
    /// Shield icon. This stub's Show only compares members, so nothing here depends on the numbers.
    /// </summary>
    public enum TaskDialogStandardIcon
    {
        None,
        Information,
        Warning,
        Error
    }

    public enum TaskDialogResult
    {
        Ok,
        Yes,
        No,
        Cancel
    }

    public class TaskDialog : IDisposable
    {
        public string Caption { get; set; }

        public string FooterText { get; set; }

        public TaskDialogStandardIcon Icon { get; set; }

        public string InstructionText { get; set; }

        public IntPtr OwnerWindowHandle { get; set; }

        public TaskDialogStandardButtons StandardButtons { get; set; }

        /// <summary>
        ///   Shows the dialog until a button is chosen; closing it by its title bar counts as Cancel.
        /// </summary>
        public TaskDialogResult Show()
        {
            TaskDialogResult result = TaskDialogResult.Cancel;
            var dialog = new Window
            {
                Title = Caption,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            new WindowInteropHelper(dialog).Owner = OwnerWindowHandle;
            var message = new DockPanel { Margin = new Thickness(12) };
            System.Drawing.Icon icon = Icon == TaskDialogStandardIcon.Information ? System.Drawing.SystemIcons.Information
                : Icon == TaskDialogStandardIcon.Warning ? System.Drawing.SystemIcons.Warning
                : Icon == TaskDialogStandardIcon.Error ? System.Drawing.SystemIcons.Error : null;
            if (icon != null)
            {
                var image = new Image
                {
                    Source = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty,
                                                                 BitmapSizeOptions.FromEmptyOptions()),
                    Width = 32,
                    Height = 32,
                    Margin = new Thickness(0, 0, 12, 0),
                    VerticalAlignment = VerticalAlignment.Top
                };
                DockPanel.SetDock(image, Dock.Left);
                message.Children.Add(image);
            }
            message.Children.Add(new TextBlock
            {
                Text = InstructionText,
                FontSize = 14,
                FontWeight = FontWeights.Bold,
                TextWrapping = TextWrapping.Wrap,
                MaxWidth = 400
            });
            var buttons = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(12, 0, 12, 12)
            };
            foreach (TaskDialogStandardButtons standardButton in new[]
                     {
                         TaskDialogStandardButtons.Ok, TaskDialogStandardButtons.Yes,
                         TaskDialogStandardButtons.No, TaskDialogStandardButtons.Cancel
                     })
            {
                if ((StandardButtons & standardButton) == 0)
                    continue;
                var chosen = (TaskDialogResult)Enum.Parse(typeof(TaskDialogResult), standardButton.ToString());
                var button = new Button
                {
                    Content = standardButton == TaskDialogStandardButtons.Ok ? "OK" : standardButton.ToString(),
                    MinWidth = 75,
                    Margin = new Thickness(6, 0, 0, 0),
                    IsDefault = buttons.Children.Count == 0,
                    IsCancel = standardButton == TaskDialogStandardButtons.Cancel
                };
                button.Click += delegate
                {
                    result = chosen;
                    dialog.Close();
                };
                buttons.Children.Add(button);
            }
            var content = new StackPanel { Children = { message, buttons } };
            if (!string.IsNullOrEmpty(FooterText))
                content.Children.Add(new TextBlock
                {
                    Text = FooterText,
                    TextWrapping = TextWrapping.Wrap,
                    MaxWidth = 400,
                    Margin = new Thickness(12, 0, 12, 12)
                });
            dialog.Content = content;
            dialog.ShowDialog();
            return result;
        }

        /// <summary>
        ///   Nothing to release here: the stand-in's window is closed before Show returns.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
