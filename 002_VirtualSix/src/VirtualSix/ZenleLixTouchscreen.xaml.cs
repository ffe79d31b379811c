/*
 * WPF touchscreen window that turns button presses, keys, typed characters and the mouse wheel
 * into switch commands and navigation calls on VirtualSiInterface. The constructor binds the
 * window to the IStratComms view model and tags each button and Lex adjuster with its switch or
 * encoder tag. It then places the window from saved settings. Button handlers and the Return key
 * go through SendCommand, which executes the button's bound Command with a CommandBlock holding
 * the tag and a pressed or released state. Closing and minimizing only hide the window, and
 * Window_Closed writes its visibility and position back to Settings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.ComponentModel;
using VCommon;
using VirtualSix.Properties;

namespace VirtualSix
{
    public sealed partial class ZenleLixTouchscreen
    {
        public ZenleLixTouchscreen()
        {
            InitializeComponent();
            // The XAML bindings resolve against the shared IStratComms view model, so IStratComms
            // must already exist when this window is built.
            DataContext = VirtualSiInterface.IStratComms.ViewModel;

            // SendCommand reads each button's Tag as a string, so these tags identify the switch
            // in the CommandBlock; a tag that is not a string reaches the command as null.
            MenuButton.Tag = VirtualSiInterface.IStratComms.SwitchTags[SwitchIndex.SW_INDX_SETUP];
            ApplyButton.Tag = VirtualSiInterface.IStratComms.SwitchTags[SwitchIndex.SW_INDX_APPLY2];
            CueListButton.Tag = VirtualSiInterface.IStratComms.SwitchTags[SwitchIndex.SW_INDX_CUE];
            NextButton.Tag = VirtualSiInterface.IStratComms.SwitchTags[SwitchIndex.SW_INDX_NEXT];
            StoreButton.Tag = VirtualSiInterface.IStratComms.SwitchTags[SwitchIndex.SW_INDX_STOR];
            RecallButton.Tag = VirtualSiInterface.IStratComms.SwitchTags[SwitchIndex.SW_INDX_RCAL];
            LexButton.Tag = VirtualSiInterface.IStratComms.SwitchTags[SwitchIndex.SW_INDX_LEX];
            Tap1Button.Tag = VirtualSiInterface.IStratComms.SwitchTags[SwitchIndex.SW_INDX_TAP1];
            Tap2Button.Tag = VirtualSiInterface.IStratComms.SwitchTags[SwitchIndex.SW_INDX_TAP2];
            Tap3Button.Tag = VirtualSiInterface.IStratComms.SwitchTags[SwitchIndex.SW_INDX_TAP3];
            Tap4Button.Tag = VirtualSiInterface.IStratComms.SwitchTags[SwitchIndex.SW_INDX_TAP4];
            // The Lex adjusters turn the four Lex encoders (EncoderTags 55 to 58); untagged, they
            // would all turn the touchscreen's encoder.
            adjusterLex1.Tag = VirtualSiInterface.IStratComms.EncoderTags[55];
            adjusterLex2.Tag = VirtualSiInterface.IStratComms.EncoderTags[56];
            adjusterLex3.Tag = VirtualSiInterface.IStratComms.EncoderTags[57];
            adjusterLex4.Tag = VirtualSiInterface.IStratComms.EncoderTags[58];


            VirtualSiInterface.EventLCDWindowRequested += new EventHandler<LCDWindowRequestedMessageEventArgs>(EventLCDWindowRequested);

            // Default placement: on a 1920 by 1080 screen the window opens at Left 192 and Top
            // 270, and it stays there unless the saved settings below are restored.
            Left = SystemParameters.PrimaryScreenWidth / 10;
            Top = SystemParameters.PrimaryScreenHeight / 4;
            Visibility = Visibility.Visible;

            // Saved placement is used only after a normal exit; otherwise the defaults above
            // stand.
            if (VirtualSiInterface.NormalExit)
            {
                try
                {
                    Left = Settings.Default.ZenleLixTouchscreenLeft;
                    Top = Settings.Default.ZenleLixTouchscreenTop;
                    Visibility = Settings.Default.ZenleLixTouchscreenWindowState == 1 ? Visibility.Visible : Visibility.Hidden;

                }
                catch (NullReferenceException)
                {
                    // If reading the saved values throws NullReferenceException, the defaults are
                    // restored and the window is made visible again.
                    Left = SystemParameters.PrimaryScreenWidth / 10;
                    Top = SystemParameters.PrimaryScreenHeight / 4;
                    Visibility = Visibility.Visible;

                }
            }

            // Negative coordinates are clamped to 0, so a Left of -40 becomes 0.
            if (Left < 0) Left = 0;
            if (Top < 0) Top = 0;

            ConnectObjectsToControls();
            Title = VirtualSiInterface.AppTitle;
        }

        /// <summary>
        /// Links a named byte-data object to an LED switch. The switch's Tag becomes the object
        /// name, and its ProcessByteExData method is registered with IStratComms under that name,
        /// so data for that object reaches this switch.
        /// </summary>
        public void ConnectByteObjectToControl(string objectName, ButtonGen ledSwitch)
        {
            //** Set switch tag to switch number
            ledSwitch.Tag = objectName;

            //** associates the LED to StratComms function
            VirtualSiInterface.IStratComms.connByteExObjToFunc(objectName, ledSwitch.ProcessByteExData);
        }

        public void ConnectObjectsToControls()
        {
        }

        private void EventLCDWindowRequested(object sender, LCDWindowRequestedMessageEventArgs e)
        {

        }


        private void MenuSw_evBtnUpdated(object sender, EventArgs e)
        {
            // Re-enables the grid when the menu switch reports an update.
            grid.IsEnabled = true;
        }

        private void WindowsFormsHost1_KeyDown(object sender, KeyEventArgs e)
        {
            var ws = (FrameworkElement)sender;
            switch (e.Key)
            {
                // Return acts as a full press and release of the Apply button, sent back to back.
                case Key.Return:
                    SendCommand(ApplyButton, true);
                    SendCommand(ApplyButton, false);
                    break;
                case Key.F2:
                    VirtualSiInterface.AdjustPressed();
                    break;
                // After navigating, focus returns to windowsFormsHost1 so later keys keep arriving
                // there.
                case Key.Up:
                    VirtualSiInterface.NavUpPressed();
                    windowsFormsHost1.Focus();
                    break;
                case Key.Down:
                    VirtualSiInterface.NavDownPressed();
                    windowsFormsHost1.Focus();
                    break;

            }
        }

        private void WindowsFormsHost1_TextInput(object sender, TextCompositionEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Text))
            {

                // Only the first character of the composed text is checked; anything outside the
                // list below, such as an accented letter or '?', is dropped without a key press.
                char ki = e.Text[0];

                if ((ki >= '0' && ki <= '9') ||         //Numeric Characters
                    (ki >= 'a' && ki <= 'z') ||         //Alphabetical Characters
                    (ki >= 'A' && ki <= 'Z') ||         //Alphabetical Characters
                    ki == '.' ||
                    ki == ',' ||
                    ki == ' ' ||
                    ki == '\b' ||
                    ki == '/' ||
                    ki == '*' ||
                    ki == '-' ||    //hyphen
                    ki == '@' ||
                    ki == '#' ||
                    ki == '+' ||
                    ki == '!' ||
                    ki == '&' ||
                    ki == ':' ||
                    ki == '<' ||
                    ki == '^' ||
                    ki == '>'
                    )
                {
                    VirtualSiInterface.InjectKeyPress(ki);
                }
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Visibility is stored as 1 for visible and 0 otherwise, the same encoding the
            // constructor reads back.
            Settings.Default.ZenleLixTouchscreenWindowState = Visibility == Visibility.Visible ? 1 : 0;

            // Position is saved only in the Normal state; when the window is maximized or
            // minimized, the previously saved Left and Top are kept.
            if (WindowState == WindowState.Normal)
            {
                Settings.Default.ZenleLixTouchscreenLeft = Left;
                Settings.Default.ZenleLixTouchscreenTop = Top;

            }

            // Save persists the changed settings; without it the values above would last only for
            // this run.
            Settings.Default.Save();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Closing is always cancelled and the window is hidden instead, so the same instance
            // and its event subscriptions stay alive and can be shown again.
            e.Cancel = true;
            Hide();
        }


        private void Window_StateChanged(object sender, EventArgs e)
        {
            // Minimizing also hides the window rather than leaving it minimized.
            if (WindowState == WindowState.Minimized) Hide();
        }

        private void ButtonPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Pressing a button sends its switch as on and the matching mouse-up sends it as off,
            // so a held button stays pressed until release.
            SendCommand(sender as Button, true);
        }
        private void ButtonPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            SendCommand(sender as Button, false);
        }

        private void SendCommand(Button b, bool switchState)
        {
            // The button's bound Command receives the tag and state, and the Tag must hold the
            // switch tag string set in the constructor.
            CommandBlock cb = new CommandBlock();
            cb.commandTag = b.Tag as string;
            cb.switchState = switchState;
            b.Command.Execute(cb);
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Forwards every key down in the window to the host's key handler, so Return, F2 and
            // the arrow keys work wherever focus is.
            WindowsFormsHost1_KeyDown(sender, e);
        }

        private void Window_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Any positive wheel delta navigates up and zero or a negative delta navigates down,
            // so a Delta of 120 goes up and -120 goes down.
            if (e.Delta > 0)
                VirtualSiInterface.NavUpPressed();
            else
                VirtualSiInterface.NavDownPressed();

        }

    }
}
