/*
 * Draws a rotary encoder with a ring of 21 LED segments and four indicator lights, drives them
 * from data pushed through VirtualSiInterface.IStratComms, and turns mouse input into encoder and
 * switch messages. Once loaded outside the designer, a control whose Tag is set registers
 * SetEncoderLights and SetEncoderData under the Tag text. Incoming byte pairs then switch single
 * indicators, and long values set the ring as a bit mask. A vertical left-drag sends step counts
 * through SendEncoderValueHCA, and a left-Ctrl click sends a switch press plus the matching
 * release on mouse up. The knob handlers separately track a horizontal drag position and toggle a
 * glow effect.
 */
namespace VirtualSix {
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    
    /// <summary>
    /// Interaction logic for ucrotaryencoder.xaml
    /// </summary>
    public sealed partial class RotaryEncoder : System.Windows.Controls.UserControl {
        
        private bool centreRed;
        
        private Point currentPoint;

        /// <summary>
        /// Multiplier applied to the horizontal knob drag distance in Rotary_sensor_MouseMove.
        /// </summary>
        private int knobSpeed = 1;
        
        /// <summary>
        /// Knob position at the start of the current knob drag, copied from lastMovedXRot.
        /// </summary>
        private int lastMovedX;
        
        /// <summary>
        /// Knob position kept from the last release so the next drag continues from it.
        /// </summary>
        private int lastMovedXRot;
        
        public const short LightCount = 21;
        
        private SolidColorBrush lightGreen;
        
        private SolidColorBrush lightOff;
        
        private SolidColorBrush lightOrange;
        
        private SolidColorBrush lightRed;
        
        private Point mouseCurrent;
        
        private bool mouseDown;
        
        /// <summary>
        /// Remembers that a Ctrl-click sent a switch press, so the mouse-up sends exactly one
        /// release.
        /// </summary>
        private bool switchDown;
        
        private Point mouseStart;
        
        private int movedX;
        
        private bool odbRed;
        
        private bool onFlag;
        
        private bool preFlag;
        
        private Point startPoint;
        
        /// <summary>
        /// Index i holds the segment declared as L1 plus i, so bit i of the ring data drives
        /// lightArray[i].
        /// </summary>
        private Path[] lightArray = new Path[LightCount];
        
        /// <summary>
        /// Brushes are looked up once here and then compared by reference in LightLED. Comms
        /// registration waits for Loaded, so a Tag assigned after construction, as
        /// ucUpperEncoders.setChannelTags does, is the one used.
        /// </summary>
        public RotaryEncoder() {
            this.InitializeComponent();
            lightOff = ((System.Windows.Media.SolidColorBrush)(this.TryFindResource("lit_OFF")));
            lightRed = ((System.Windows.Media.SolidColorBrush)(this.TryFindResource("lit_RED")));
            lightGreen = ((System.Windows.Media.SolidColorBrush)(this.TryFindResource("lit_GREEN")));
            lightOrange = ((System.Windows.Media.SolidColorBrush)(this.TryFindResource("lit_ORANGE")));
            lightArray[0] = L1;
            lightArray[1] = L2;
            lightArray[2] = L3;
            lightArray[3] = L4;
            lightArray[4] = L5;
            lightArray[5] = L6;
            lightArray[6] = L7;
            lightArray[7] = L8;
            lightArray[8] = L9;
            lightArray[9] = L10;
            lightArray[10] = L11;
            lightArray[11] = L12;
            lightArray[12] = L13;
            lightArray[13] = L14;
            lightArray[14] = L15;
            lightArray[15] = L16;
            lightArray[16] = L17;
            lightArray[17] = L18;
            lightArray[18] = L19;
            lightArray[19] = L20;
            lightArray[20] = L21;
            this.Loaded += new RoutedEventHandler(this.RotaryEncoder_Loaded);
        }
        
        public bool CentreRed {
            get {
                return this.centreRed;
            }
            set {
                // Each light setter repaints only when the state changes; true uses the lit colour
                // and false the lit_OFF brush.
                if ((this.centreRed != value)) {
                    this.centreRed = value;
                    this.lightCENTRE.Fill = ((Brush)((value ? this.lightRed : this.lightOff)));
                }
            }
        }
        
        public bool EncoderOn {
            get {
                return this.onFlag;
            }
            set {
                if ((this.onFlag != value)) {
                    this.onFlag = value;
                    this.lightON.Foreground = ((Brush)((value ? this.lightGreen : this.lightOff)));
                }
            }
        }
        
        public bool EncoderPre {
            get {
                return this.preFlag;
            }
            set {
                if ((this.preFlag != value)) {
                    this.preFlag = value;
                    this.lightPRE.Foreground = ((Brush)((value ? this.lightOrange : this.lightOff)));
                }
            }
        }
        
        public bool OdbRed {
            get {
                return this.odbRed;
            }
            set {
                if ((this.odbRed != value)) {
                    this.odbRed = value;
                    this.btn0db.Fill = ((Brush)((value ? this.lightRed : this.lightOff)));
                }
            }
        }
        
        /// <summary>
        /// In the designer it returns before unsubscribing, so nothing is registered there.
        /// Elsewhere it detaches itself first, so a later Loaded does not register the handlers a
        /// second time.
        /// </summary>
        private void RotaryEncoder_Loaded(object sender, RoutedEventArgs e) {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) {
                return;
            }
            this.Loaded -= new RoutedEventHandler(this.RotaryEncoder_Loaded);
            if ((this.Tag != null)) {
                VirtualSiInterface.IStratComms.connBytePairObjToFunc(this.Tag.ToString(), new System.EventHandler<VCommon.BytePairEventArgs>(this.SetEncoderLights));
                VirtualSiInterface.IStratComms.connLongObjToFunc(this.Tag.ToString(), new System.EventHandler<VCommon.LongEventArgs>(this.SetEncoderData));
            }
        }
        
        /// <summary>
        /// Bit i of e.data turns segment i on (orange) or off. For example, data 5 (binary 101)
        /// lights segments 0 and 2 and clears the other 19; bits above bit 20 are ignored.
        /// </summary>
        private void SetEncoderData(object sender, VCommon.LongEventArgs e) {
            int segmentMask = 1;
            for (short i = 0; (i < RotaryEncoder.LightCount); i = ((short)((i + 1)))) {
                this.SetEncoderSegment(i, ((e.data & segmentMask) != 0));
                segmentMask = (segmentMask << 1);
            }
        }
        
        /// <summary>
        /// e.type picks the light: 0 for btn0db, 1 for lightCENTRE, 2 for lightPRE and 3 for
        /// lightON. Any nonzero e.data turns that light on, and other types are ignored.
        /// </summary>
        private void SetEncoderLights(object sender, VCommon.BytePairEventArgs e) {
            bool bOn = (e.data != 0);
            switch (e.type) {
                case 0:
                    this.OdbRed = bOn;
                    break;
                case 1:
                    this.CentreRed = bOn;
                    break;
                case 2:
                    this.EncoderPre = bOn;
                    break;
                case 3:
                    this.EncoderOn = bOn;
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Also called from ucUpperEncoders; a segment outside 0 to 20 is ignored rather than
        /// indexing past lightArray.
        /// </summary>
        public void SetEncoderSegment(short segment, bool state) {
            if (((segment >= 0) 
                        && (segment < RotaryEncoder.LightCount))) {
                 this.LightLED(lightArray[segment], state);
            }
        }
        
        /// <summary>
        /// Only the left Ctrl key turns a click into a switch press. A plain left-click captures
        /// the mouse, so moves and the release still arrive when the pointer leaves the control.
        /// </summary>
        private void EncoderMouseDown(object sender, MouseButtonEventArgs e) {
            if ((e.LeftButton == MouseButtonState.Pressed)) {
                if (Keyboard.IsKeyDown(Key.LeftCtrl)) {
                     VirtualSiInterface.SwitchMessage(this, new VCommon.SwitchMessageEventArgs(true));
                     this.switchDown = true;
                }
                else {
                    this.CaptureMouse();
                    this.mouseDown = true;
                    this.startPoint = new System.Windows.Point(e.GetPosition(this).X, e.GetPosition(this).Y);
                }
            }
        }
        
        private void EncoderMouseMove(object sender, MouseEventArgs e) {
            if (this.mouseDown) {
                this.currentPoint = new System.Windows.Point(e.GetPosition(this).X, e.GetPosition(this).Y);
                // Two pixels of upward movement make one step, downward movement gives negative
                // steps, and integer division truncates toward zero. From Y 100 to 95 gives 5 / 2
                // = 2 steps; the start then moves to 95, so the leftover pixel is dropped. A
                // 1-pixel move gives 0 and leaves the start alone, so small moves add up until
                // they reach 2 pixels.
                int aSteps = ((int)((this.startPoint.Y - this.currentPoint.Y))) / 2;
                if ((aSteps != 0)) {
                    if ((this.Tag != null)) {
                         VirtualSiInterface.IStratComms.SendEncoderValueHCA(this, new VCommon.EncoderMessageEventArgs(this.Tag.ToString(), aSteps));
                    }
                    // Resetting the start makes each message carry only the movement since the
                    // previous one; the reset happens even when a missing Tag stops the message.
                    this.startPoint.Y = this.currentPoint.Y;
                }
            }
        }
        
        /// <summary>
        /// Sends the release only if the press was sent, then ends any drag and mouse capture.
        /// </summary>
        private void EncoderMouseUp(object sender, MouseButtonEventArgs e) {
            if (this.switchDown) {
                 VirtualSiInterface.SwitchMessage(this, new VCommon.SwitchMessageEventArgs(false));
                 this.switchDown = false;
            }
            this.ReleaseMouseCapture();
            this.mouseDown = false;
        }
        
        /// <summary>
        /// Assigns a brush only when the fill actually differs, so segments that keep their state
        /// are not repainted.
        /// </summary>
        private void LightLED(Path light, bool state) {
            if (state) {
                if ((light.Fill != this.lightOrange)) {
                     light.Fill = this.lightOrange;
                }
            }
            else {
                if ((light.Fill != this.lightOff)) {
                     light.Fill = this.lightOff;
                }
            }
        }
        
        /// <summary>
        /// Lights the knob glow through the glo_WHITE resource and starts a horizontal drag from
        /// the position kept at the last release.
        /// </summary>
        private void Rotary_knob_MouseDown(object sender, MouseButtonEventArgs e) {
            this.SetResourceReference(System.Windows.UIElement.EffectProperty, "glo_WHITE");
             this.mouseStart = new System.Windows.Point(e.GetPosition(this).X, e.GetPosition(this).Y);
            this.lastMovedX = this.lastMovedXRot;
        }
        
        private void Rotary_sensor_MouseMove(object sender, MouseEventArgs e) {
             this.mouseCurrent = new System.Windows.Point(e.GetPosition(this).X, e.GetPosition(this).Y);
            // For example, lastMovedX 10, a 7.6-pixel move to the right and knobSpeed 1 give 17.6,
            // truncated to 17; moves to the left lower the value.
            this.movedX = ((int)((this.lastMovedX 
                        + ((this.mouseCurrent.X - this.mouseStart.X) 
                        * this.knobSpeed))));
        }
        
        /// <summary>
        /// Turns the glow off and keeps movedX so the next drag resumes from it.
        /// </summary>
        private void Rotary_sensor_MouseUp(object sender, MouseButtonEventArgs e) {
            this.SetResourceReference(System.Windows.UIElement.EffectProperty, "glo_OFF");
            this.lastMovedXRot = this.movedX;
        }
        
        private void UserControl_KeyDown(object sender, KeyEventArgs e) {
        }
    }
}
