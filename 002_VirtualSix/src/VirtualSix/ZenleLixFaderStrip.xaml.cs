/*
 * Builds one channel strip of the mixing console. The Slot setter keeps the label and the fader on
 * the same channel, and GEQType is passed on to the fader. One of the two vConfigure overloads
 * gives each child control its name in Tag and sets the button light colours. The five-name
 * overload hides the solo button, and the six-name overload gives it a name.
 */
using System.Windows;
using System.Windows.Controls;

namespace VirtualSix
{
    /// <summary> Resource object describing the Fader strip </summary>
    public partial class ZenleLixFaderStrip : UserControl
    {
        private int slot = 0;

        public ZenleLixFaderStrip()
        {
            InitializeComponent();
        }

        public int Slot
        {
            get { return slot; }
            set 
            {
                slot = value;
                // The label shows the slot counted from one, so slot 0 reads "1" and slot 7 reads
                // "8", while the fader receives the zero-based value unchanged.
                channelLabel.Content = value+1;
                channelFader.Slot = value;
            }
        }


        /// <summary>
        /// Write-only, and it stores nothing here: each set goes straight to the fader's GEQFader.
        /// </summary>
        public bool GEQType
        {
            set { channelFader.GEQFader = value;}
        }

        public void vConfigure(string FaderName, string OnSwitchName, string SelectSwitchName, string EncoderName, string FaderGlowName)
        {
           channelFader.Tag = FaderName;
           channelOnButton.Tag = OnSwitchName;
           channelSelButton.Tag = SelectSwitchName;
           channelEncoder.Tag = EncoderName;
           // This overload takes no solo name, so the solo button is hidden, but it is still given
           // a colour below.
           channelSoloButton.Visibility = Visibility.Hidden;
           channelOnButton.Configure(3,new MHxD.eLedColours[] {
                MHxD.eLedColours.TRI_SW_COLOUR_RED,
                MHxD.eLedColours.TRI_SW_COLOUR_GREEN,
                MHxD.eLedColours.TRI_SW_COLOUR_YELLOW });
           channelSelButton.Configure(MHxD.eLedColours.TRI_SW_COLOUR_RED);
           channelSoloButton.Configure(MHxD.eLedColours.TRI_SW_COLOUR_RED);
        }

        public void vConfigure(string FaderName, string OnSwitchName, string SelectSwitchName, string SoloSwitchName, string EncoderName, string FaderGlowName)
        {
            channelFader.Tag = FaderName;
            channelOnButton.Tag = OnSwitchName;
            channelSelButton.Tag = SelectSwitchName;
            channelSoloButton.Tag = SoloSwitchName;
            channelEncoder.Tag = EncoderName;
            // The count passed matches the number of colours that follow, as 3 matches the three
            // colours in the other overload.
            channelOnButton.Configure(2, new MHxD.eLedColours[] {
                MHxD.eLedColours.TRI_SW_COLOUR_GREEN,
                MHxD.eLedColours.TRI_SW_COLOUR_RED });
            channelSelButton.Configure(MHxD.eLedColours.TRI_SW_COLOUR_ORANGE);
            channelSoloButton.Configure(MHxD.eLedColours.TRI_SW_COLOUR_ORANGE);
        }
    }
}
