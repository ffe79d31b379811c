/*
 * The Fat Channel Remote Control panel: the channel processing switches of the running console,
 * and on the compact models its fat channel encoders as well. Each control takes its name from the
 * running strategy's tag tables, so a press or an encoder turn goes out under that name, and the
 * engine's LED and encoder updates for the name come back to it, as they reach the same controls
 * on the console form.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MHxD;

namespace VirtualSix
{
    public partial class FatRemoteControl : UserControl
    {
        /// <summary>
        /// The fat channel switches (48V to mono) and encoders (input gain to pan) in
        /// StratCommsZenleLix's SwitchTags and EncoderTags.
        /// </summary>
        private const int ZenleLixFatSwitchFirst = 130;
        private const int ZenleLixFatEncoderFirst = 30;
        private const int ZenleLixFatEncoderLast = 54;

        /// <summary>
        /// The left bay's channel section switches (E-IsolateSwL to E-LCRMixSwL) in StratCommsSi's
        /// SwitchTags.
        /// </summary>
        private const int SiChannelSwitchFirst = 230;
        private const int SiChannelSwitchLast = 242;

        /// <summary>
        /// The colours the compact fat channel switches light in, from 48V to mono, as
        /// ZenleLixViewModel sets them.
        /// </summary>
        private static readonly eLedColours[] zenleLixFatSwitchColours = {
            eLedColours.TRI_SW_COLOUR_RED, eLedColours.TRI_SW_COLOUR_WHITE, eLedColours.TRI_SW_COLOUR_BLUE,
            eLedColours.TRI_SW_COLOUR_GREEN, eLedColours.TRI_SW_COLOUR_GREEN, eLedColours.TRI_SW_COLOUR_RED,
            eLedColours.TRI_SW_COLOUR_WHITE, eLedColours.TRI_SW_COLOUR_WHITE };

        public FatRemoteControl()
        {
            InitializeComponent();

            IStratComms stratComms = VirtualSiInterface.IStratComms;
            if (stratComms is StratCommsZenleLix)
            {
                for (int i = 0; i < zenleLixFatSwitchColours.Length; i++)
                {
                    AddSwitch(panelSwitches, ZenleLixFatSwitchFirst + i, zenleLixFatSwitchColours[i]);
                }
                for (int i = ZenleLixFatEncoderFirst; i <= ZenleLixFatEncoderLast; i++)
                {
                    string tag = stratComms.EncoderTags[i];
                    var encoder = new ZenleLixRotaryEncoder();
                    encoder.Tag = tag;
                    var cell = new StackPanel();
                    cell.Margin = new Thickness(2);
                    cell.Children.Add(encoder);
                    cell.Children.Add(new TextBlock { Text = ShortName(tag), FontSize = 8, Foreground = Brushes.White, HorizontalAlignment = HorizontalAlignment.Center });
                    panelEncoders.Children.Add(cell);
                }
            }
            else
            {
                for (int i = SiChannelSwitchFirst; i <= SiChannelSwitchLast; i++)
                {
                    AddSwitch(panelSwitches, i);
                }
            }
        }

        /// <summary>
        /// Adds a switch named by SwitchTags[switchIndex] to the panel. The colours are the ones its
        /// LED states 1, 2, ... show; the compact strategy lights a switch only from this table.
        /// </summary>
        internal static ButtonGen AddSwitch(Panel panel, int switchIndex, params eLedColours[] colours)
        {
            string tag = VirtualSiInterface.IStratComms.SwitchTags[switchIndex];
            var button = new ButtonGen();
            button.Text = ShortName(tag);
            if (colours.Length > 0)
            {
                button.Configure(colours.Length, colours);
            }
            ((FrameworkElement)button).Tag = tag;   // attached once, when the button is loaded
            panel.Children.Add(button);
            return button;
        }

        /// <summary>
        /// The caption for a control: the last two parts of a path-like name, for example
        /// "Gate\GateSw"; any other name whole.
        /// </summary>
        internal static string ShortName(string tag)
        {
            string[] parts = tag.Split('\\');
            return parts.Length > 1 ? parts[parts.Length - 2] + "\\" + parts[parts.Length - 1] : tag;
        }
    }
}
