using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VCommon;

namespace VirtualSix
{
    public sealed partial class FaderStrip
    {
        #region Constructor/Destructor

        public static readonly DependencyProperty BayProperty = DependencyProperty.Register("Bay", typeof(EBay), typeof(OLED), new FrameworkPropertyMetadata(EBay.Left, OnBayChanged));
        public static readonly DependencyProperty IsInputStripProperty = DependencyProperty.Register("IsInputStrip", typeof(bool), typeof(FaderStrip), new FrameworkPropertyMetadata(false, OnIsInputStripChanged));
        public static readonly DependencyProperty SlotProperty = DependencyProperty.Register("Slot", typeof(ushort), typeof(FaderStrip), new FrameworkPropertyMetadata((ushort)0, OnSlotChanged));
        
        bool faderStripLoaded;

        public FaderStrip()
            {
            InitializeComponent();
            this.Loaded += (sender, e) =>
            {
            if (faderStripLoaded)
                    return;
            faderStripLoaded = true;

            oLed.ShowLevelMeter = (Bay != EBay.Centre);
            oLed.ShowGateStatus = (Bay != EBay.Centre);
            oLed.ShowVcas = (Bay != EBay.Centre);
            };
            }

        // this is called when the bay set to ensure centre bay has minimal screen
        public EBay Bay
            {
            get { return (EBay)GetValue(BayProperty); }
            set {
                SetValue(BayProperty, value);
                oLed.Bay = value;
                }
            }

        // this is set so that the OLED knows whether it belongs to an input strip
        public bool IsInputStrip
            {
            get { return (bool)GetValue(IsInputStripProperty); }
            set { SetValue(IsInputStripProperty, value); }
            }

        // this is called when the slot is set so fader and oled know their slot
        // they need their slot so that they can respond to comms requests
        public ushort Slot
            {
            get { return (ushort)GetValue(SlotProperty); }
            set { SetValue(SlotProperty, value); }
            }

        public bool FindFaderStripObject( string Name, short data )
        {
            if ( (string)fader1.Tag == Name)
            {      
                return true;
            }
        return false;
        }

        /// <summary>
        /// Set the Src field for all controls - this means that the controls
        /// can just pass their Src tag by name, attached to a message and
        /// the strip comms router will compile the complete message
        /// </summary>
        /// <param name="FaderName"></param>
        /// <param name="SelectSwitchName"></param>
        /// <param name="SoloSwitchName"></param>
        /// <param name="OnSwitchName"></param>
        /// <param name="AudioLevelName"></param>
        /// <param name="OledName"></param>
        /// <param name="EncoderName"></param>
        /// <returns></returns>
        public bool setChannelTags(string FaderName, string SelectSwitchName, string SoloSwitchName,
                                   string OnSwitchName, string AudioLevelName, string OledName, string EncoderName)
            {
            fader1.Tag = FaderName;
            btnSEL.Tag = SelectSwitchName;
            btnSOLO.Tag = SoloSwitchName;
            btnON.Tag = OnSwitchName;
            oLed.Tag = OledName;
            newEncoder.Tag = EncoderName;

            return true;
            }

        public bool SetEncoderData( string Name, int data )
        {
            if ((string)newEncoder.Tag == Name)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region DependencyProperty Callbacks
        // Turn off level meter/ gate status display for centre bay
        static void OnBayChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
            {
            FaderStrip slot = (FaderStrip)obj;
            bool on = (slot.Bay != EBay.Centre);

            slot.oLed.Bay = slot.Bay;
            slot.oLed.ShowLevelMeter = on;
            slot.oLed.ShowCompMeter = on;
            slot.oLed.ShowGateStatus = on;
            }

        // Tell the OLED whether it belongs to an input strip
        static void OnIsInputStripChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
            {
            FaderStrip p = (FaderStrip)obj;
            bool isInput = p.IsInputStrip;

            p.oLed.IsInputOLED = isInput;
            }
        // Tell fader and OLED for their slot value
        static void OnSlotChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
            {
            FaderStrip slot = (FaderStrip)obj;

            slot.oLed.Slot = slot.Slot;
            slot.fader1.Slot = slot.Slot;
            }
        
        #endregion

        // Start tracking a drag on the rotary encoder
        private void EncoderSwitchDown(object sender, MouseButtonEventArgs e)
            {
            if (e.LeftButton == MouseButtonState.Pressed){
                if (Keyboard.IsKeyDown(Key.LeftCtrl))
                    {
                    return;
                    }
                    {
                    m_MouseDown = true;
                    m_startPoint = new Point(e.GetPosition(this).X, e.GetPosition(this).Y);
                    }                   
                }
            }

        private void Encoder_MouseMove(object sender, MouseEventArgs e)
            {
            if (m_MouseDown)
                {
                m_CurrentPoint = new Point(e.GetPosition(this).X, e.GetPosition(this).Y);
                int knobIncrements = (int)(m_startPoint.Y - m_CurrentPoint.Y);
                if (knobIncrements != 0)
                    {
                    m_startPoint.Y = m_CurrentPoint.Y;
                    }
                }
            
            }

        #region Utility Methods...

        private void bb(object sender, RoutedEventArgs e)
            {
            if (faderStripLoaded)
                return;
            faderStripLoaded = true;

            oLed.ShowLevelMeter = (Bay != EBay.Centre);
            oLed.ShowGateStatus = (Bay != EBay.Centre);
            oLed.ShowVcas = (Bay != EBay.Centre);
            }

        Point m_CurrentPoint;
        bool m_MouseDown;
        Point m_startPoint;
        #endregion
    }

    public class SendOLEDChannelNameEventArgs : System.EventArgs
        {
        private ushort bay, slot;
        private string channelName;

        /// <summary>
        /// Creates a new SendOLEDChannelNameEventArgs object.
        /// </summary>
        public SendOLEDChannelNameEventArgs(ushort bay, ushort slot, string channelName)
            {
            this.bay = bay;
            this.slot = slot;
            this.channelName = channelName;
            }
        public ushort Bay
            {
            get { return bay; }
            set { bay = value; }
            }
        public string ChannelName
            {
            get { return channelName; }
            set { channelName = value; }
            }
        public ushort Slot
            {
            get { return slot; }
            set { slot = value; }
            }
        };
}
