using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
// ComponentModel defines the CancelEventHandler delegate
using System.ComponentModel;
// Interaction logic for Touchscreen
using System.Windows.Threading;

namespace VirtualSix
{
    public sealed partial class Touchscreen : Window
        {

            #region Constructor/Destructor
            // This event handler gets called when we initialize the window.
            public Touchscreen(){

                InitializeComponent();

                this.DataContext = VirtualSiInterface.IStratComms.ViewModel;

            //Set the button text with values from VirtualSI
            MenuButton.Tag =VirtualSiInterface.IStratComms.MenuSwString;
            ApplyButton.Tag =VirtualSiInterface.IStratComms.ApplySwString;
            CueListButton.Tag =VirtualSiInterface.IStratComms.CueListSwString;
            BackButton.Tag =VirtualSiInterface.IStratComms.BackSwString;

            // Register to be notified to activate and deactivate LCD screen
            VirtualSiInterface.EventLCDWindowRequested -= EventLCDWindowRequested;
            VirtualSiInterface.EventLCDWindowRequested += new EventHandler<LCDWindowRequestedMessageEventArgs>(EventLCDWindowRequested);

            Left = SystemParameters.PrimaryScreenWidth/10;
            Top = SystemParameters.PrimaryScreenHeight / 4;
            this.Visibility = System.Windows.Visibility.Visible;
            // Position and visibility settings are only restored after a normal exit
            if (VirtualSiInterface.NormalExit)
                {
                // There can be NullReferenceExceptions during load, trap them
                try
                    {
                    Left = VirtualSix.Properties.Settings.Default.TouchscreenLeft;
                    Top = VirtualSix.Properties.Settings.Default.TouchscreenTop;
                    this.Visibility = VirtualSix.Properties.Settings.Default.TouchscreenWindowState == 1 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                    }
                catch (NullReferenceException)
                    {
                    Left = SystemParameters.PrimaryScreenWidth / 10;
                    Top = SystemParameters.PrimaryScreenHeight / 4;
                    this.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            #region DisplayManagement Code
            // Make sure the window starts on screen
            if (Left < 0)
                Left = 0;
            if (Top < 0)
                Top = 0;
            #endregion
            ConnectObjectsToControls();
            Title = VirtualSiInterface.AppTitle;
            }
            #endregion

        // When a window closes it's object instance still remains alive so that it can 
        // reopen quickly when required.
        // This event handler is attached to the WindowClosing event
        // and intercepts the closing event, hiding the window instead of closing it.
        #region Utility Methods...
        private void Window_Closing(object sender, CancelEventArgs e)
            {
            e.Cancel = true;
            Hide();  // don't really close

            }

        // Save visibility and position settings when the window closes
        private void Window_Closed(object sender, System.EventArgs e)
            {
            VirtualSix.Properties.Settings.Default.TouchscreenWindowState = (this.Visibility == System.Windows.Visibility.Visible) ? 1 : 0;
            if (this.WindowState == System.Windows.WindowState.Normal)
                {
                // Save our position settings
                VirtualSix.Properties.Settings.Default.TouchscreenLeft = this.Left;
                VirtualSix.Properties.Settings.Default.TouchscreenTop = this.Top;
                }
            VirtualSix.Properties.Settings.Default.Save();
            }

        // If we try to minimize the window...hide it
        // instead.
        private void Window_StateChanged(object sender, EventArgs e)
            {
            if (this.WindowState == WindowState.Minimized) this.Hide();
            }

            #endregion

        /// <summary>
        /// Connects a ByteEx object to a switch control so the control receives its data.
        /// </summary>
        /// <param name="objectName"></param>
        /// <param name="ledSwitch"></param>
        public void ConnectByteExObjectToControl(string objectName, ButtonGen ledSwitch)
            {
                ledSwitch.Tag = objectName;
                VirtualSiInterface.IStratComms.connByteExObjToFunc(objectName, new System.EventHandler<VCommon.ByteExEventArgs> (ledSwitch.ProcessByteExData));
            }

        public void ConnectObjectsToControls()
        {
        }

        #region Event Handlers...
        private void EventLCDWindowRequested(object sender, LCDWindowRequestedMessageEventArgs e)
            {
            }
        #endregion

        /// <summary>
        /// Handles Knob Up and Down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KnobBasePreviewMouseWheel(object sender, MouseWheelEventArgs e)
            {
            if (e.Delta > 0)
                VirtualSiInterface.NavUpPressed();
            else
                VirtualSiInterface.NavDownPressed();
            }

        private void MenuSw_evBtnUpdated(object sender, EventArgs e)
            {
            grid.IsEnabled = true;
            }

        private void WindowsFormsHost1_KeyDown(object sender, KeyEventArgs e)
            {
            FrameworkElement btn = (FrameworkElement)sender;
            switch (e.Key)
                {
                case Key.Return:
                    btn.Tag = "ApplySw";
                    VirtualSiInterface.KeySwitchDown(btn);
                    break;
                case Key.Escape:
                    btn.Tag = "BackSw";
                    VirtualSiInterface.KeySwitchDown(btn);
                    break;
                case Key.Tab:
                case Key.Right:
                case Key.F2:
                    VirtualSiInterface.AdjustPressed();
                    break;
                case Key.Up:
                    VirtualSiInterface.NavUpPressed();
                    break;
                case Key.Down:
                    VirtualSiInterface.NavDownPressed();
                    break;
                }
            }

        private void WindowsFormsHost1_TextInput(object sender, TextCompositionEventArgs e)
            {
            if (!String.IsNullOrEmpty(e.Text))
                {
                char c = e.Text[0];
                //  "0..9 a..z A..Z . , SP BS / * - @ # + ! & : < ^ >"
                if ((c >= 48 && c <= 57) ||
                    (c >= 97 && c <= 122) ||
                    (c >= 65 && c <= 90) ||
                    c == 46 || c == 44 || c == 32 || c == 8 || c == 47 || c == 42 || c == 45 || c == 64 || c == 35 || c == 43 || 
                    c == 33 || c == 38 || c == 58 || c == 60 || c == 94 || c == 62 
                    )
                    VirtualSiInterface.InjectKeyPress((Char)c);
                }
            }

        #region 
        // Called by the touchscreen buttons (Menu, Cue List, Back, Apply).
        // When the button is pressed its command is executed with the switch on,
        // when it is released its command is executed with the switch off.
        private void ButtonPreviewMouseDown(object sender, MouseButtonEventArgs e)
            {
            SendCommand(sender as Button, true);
            }

        private void ButtonPreviewMouseUp(object sender, MouseButtonEventArgs e)
            {
            SendCommand(sender as Button, false);
            }

        private void SendCommand(Button b, bool switchState)
            {
            CommandBlock cb = default(CommandBlock);
            cb.commandTag = b.Tag as string;
            cb.switchState = switchState;
            b.Command.Execute(cb);
            }
        #endregion
    }
}
