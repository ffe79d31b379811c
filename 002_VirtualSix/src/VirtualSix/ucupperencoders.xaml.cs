/*
 * Hosts an encoder, an oLed and the SelSw switch for one channel, names them through
 * setChannelTags, and raises its own events for switch presses and encoder steps. SetEncoderData
 * fills the encoder ring only when the given name matches the encoder's Tag, so a caller can offer
 * the same data to several channels and let the matching one take it.
 */
namespace VirtualSix {        
    public sealed partial class ucUpperEncoders : System.Windows.Controls.UserControl {
        
        private System.Windows.Point m_CurrentPoint;
        
        private bool m_MouseDown;
        
        private System.Windows.Point m_startPoint;
        
        private string[] Textarray = new string[12];
        
        public ucUpperEncoders() {
            this.InitializeComponent();
            this.oLed.ShowCompMeter = false;
        }
        
        public event System.EventHandler<VCommon.EncoderMessageEventArgs> EventSendEncoderMessage;
        
        public event System.EventHandler<VCommon.SwitchMessageEventArgs> EventSwitchMessage;
        
        /// <summary>
        /// Returns whether the name matched; bit i of data drives segment i, just as in
        /// RotaryEncoder.SetEncoderData.
        /// </summary>
        public bool SetEncoderData(string Name, int data) {
            if (((string)(this.encoder.Tag) == Name)) {
                int segmentMask = 1;
                for (short i = 0; (i < RotaryEncoder.LightCount); i = ((short)((i + 1)))) {
                    this.encoder.SetEncoderSegment(i, ((data & segmentMask) != 0));
                    segmentMask = (segmentMask << 1);
                }
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Assigns the names used to match incoming data and to label outgoing messages; it always
        /// returns true.
        /// </summary>
        public bool setChannelTags(string SelectSwitchName, string OledName, string EncoderName) {
            this.encoder.Tag = EncoderName;
            this.oLed.Tag = OledName;
            this.SelSw.Tag = SelectSwitchName;
            return true;
        }
        
        private void encoder_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // Control must be the only modifier held; with Ctrl plus Shift, the click starts a
            // drag instead.
            if ((System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control)) {
                if ((this.EventSwitchMessage != null)) {
                    this.EventSwitchMessage(((System.Windows.Controls.Control)(sender)), new VCommon.SwitchMessageEventArgs(true));
                }
            }
            else {
                this.m_MouseDown = true;
                this.m_startPoint = new System.Windows.Point(e.GetPosition(this).X, e.GetPosition(this).Y);
            }
        }
        
        private void encoder_MouseMove(object sender, System.Windows.Input.MouseEventArgs e) {
            if (this.m_MouseDown) {
                this.m_CurrentPoint = new System.Windows.Point(e.GetPosition(this).X, e.GetPosition(this).Y);
                // Each pixel of upward movement is one step, with no halving and no mouse capture,
                // so moves outside this control are not tracked.
                int aSteps = ((int)((this.m_startPoint.Y - this.m_CurrentPoint.Y)));
                if ((aSteps != 0)) {
                    this.EventSendEncoderMessage?.Invoke(((System.Windows.FrameworkElement)(sender)), new VCommon.EncoderMessageEventArgs(((string)(this.encoder.Tag)), aSteps));
                    this.m_startPoint.Y = this.m_CurrentPoint.Y;
                }
            }
        }
        
        private void encoder_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // A release is raised on every mouse-up, whether or not a press was raised before it.
            if ((this.EventSwitchMessage != null)) {
                this.EventSwitchMessage(((System.Windows.Controls.Control)(sender)), new VCommon.SwitchMessageEventArgs(false));
            }
            this.m_MouseDown = false;
        }
    }
}
