/*
 * A fader control: slider1 holds the position, and the FaderGlow shape takes its fill and effect
 * from resources named "fad_" and "glo_" plus the current colour name. When loaded with a
 * non-empty string Tag, it subscribes to that tag's word, byte and string data, which set the
 * slider value, the glow colour and the shared status line. User movement, by dragging or by
 * cursor keys, goes the other way: the value is written into the view model's FaderValue at the
 * tag's index and sent with SendFaderValueHCA.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Windows.Controls.Primitives;

namespace VirtualSix
{
    /// <summary>
    /// Interaction logic for ucFader.xaml
    /// </summary>
    public sealed partial class ucFader : UserControl
    {
        private int slot;

        public int Slot
        {
            get { return this.slot; }
            set { this.slot = value; }
        }

        /// <summary>
        /// Setting "OFF" after InitializeComponent changes the property from its "" default, so the
        /// change callback runs and points the glow at the OFF resources.
        /// </summary>
        public ucFader()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(this.ucFader_Loaded);
            dpFaderColour = "OFF";
        }

        /// <summary>
        /// Hides UserControl.Tag and stores the value on slider1 instead, so the slider event
        /// handlers, which read the sender's Tag, see the same tag.
        /// </summary>
        public new object Tag
        {
            get { return slider1.Tag; }
            set { slider1.Tag = value; }
        }

        /// <summary>
        /// Colour name used in the resource keys; the setter skips SetValue when the value is
        /// unchanged.
        /// </summary>
        public string dpFaderColour
        {
            get { return (string)GetValue(dpFaderColourProperty); }
            set { if (value != (string)GetValue(dpFaderColourProperty)) SetValue(dpFaderColourProperty, value); }
        }

        public static readonly DependencyProperty dpFaderColourProperty = DependencyProperty.Register(
              "dpFaderColour"
            , typeof(string)
            , typeof(ucFader)
            , new FrameworkPropertyMetadata("", On_dpFaderColourChanged)
            );

        public void ProcessWordData(object sender, VCommon.WordEventArgs e)
        {
            slider1.Value = (double)e.data;
        }

        /// <summary>
        /// Writes the shared VirtualSiInterface.Status2 line, clearing it for a null or empty
        /// string.
        /// </summary>
        public void ProcessStringData(object sender, VCommon.StringIndexEventArgs e)
        {
            VirtualSiInterface.Status2 = (string.IsNullOrEmpty(e.data)) ? "" : "Gain: " + e.data;
        }

        /// <summary>
        /// LED_WHITE and LED_ON both show white; any value not listed shows OFF.
        /// </summary>
        public void ProcessByteData(object sender, VCommon.ByteEventArgs e)
        {
            switch ((MHxD.eLedColours)e.data)
            {
                case MHxD.eLedColours.LED_RED:
                    dpFaderColour = "RED";
			        break;
                case MHxD.eLedColours.LED_GREEN:
                    dpFaderColour = "GREEN";
                    break;
                case MHxD.eLedColours.LED_BLUE:
			        dpFaderColour = "BLUE";
			        break;
                case MHxD.eLedColours.LED_YELLOW:
                    dpFaderColour = "YELLOW";
                    break;
                case MHxD.eLedColours.LED_ORANGE:
			        dpFaderColour = "ORANGE";
			        break;
                case MHxD.eLedColours.LED_PURPLE:
			        dpFaderColour = "PURPLE";
			        break;
                case MHxD.eLedColours.LED_WHITE:
                case MHxD.eLedColours.LED_ON:
                    dpFaderColour = "WHITE";
                    break;
                case MHxD.eLedColours.LED_CYAN:
			        dpFaderColour = "CYAN";
			        break;
		        default:
			        dpFaderColour = "OFF";
			        break;
            }
        }

        /// <summary>
        /// Uses resource references rather than fixed values, so the glow follows the named
        /// resources if they are replaced at run time.
        /// </summary>
        private static void On_dpFaderColourChanged(DependencyObject obj
            , DependencyPropertyChangedEventArgs args)
        {

            ucFader fader = obj as ucFader;
            if (fader != null)
            {
                fader.FaderGlow.SetResourceReference(Shape.FillProperty, "fad_" + fader.dpFaderColour);
                fader.FaderGlow.SetResourceReference(Shape.EffectProperty, "glo_" + fader.dpFaderColour);
            }
        }
        

        /// <summary>
        /// The int cast drops the fraction, so a slider at 123.7 is stored and sent as 123; the
        /// same holds in slider1_DragDelta and slider1_KeyDown.
        /// </summary>
        private void slider1_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            {
                Slider s = (Slider)sender;
                if (s.Tag != null)
                {
                    XSiViewModel _viewModel = VirtualSiInterface.IStratComms.ViewModel;
                    _viewModel.FaderValue[VirtualSiInterface.IStratComms.GetFaderTagId(s.Tag.ToString())] = (int)(s.Value);
                    VirtualSiInterface.IStratComms.SendFaderValueHCA(this, new VCommon.FaderMessageEventArgs(s.Tag.ToString(), (int)(s.Value)));
                }
            }
        }

        private void slider1_DragDelta(object sender, DragDeltaEventArgs e)
        {
            {
                Slider s = (Slider)sender;
                if (s.Tag != null)
                {
                    XSiViewModel _viewModel = VirtualSiInterface.IStratComms.ViewModel;
                    _viewModel.FaderValue[VirtualSiInterface.IStratComms.GetFaderTagId(s.Tag.ToString())] = (int)(s.Value);
                    VirtualSiInterface.IStratComms.SendFaderValueHCA(this, new VCommon.FaderMessageEventArgs(s.Tag.ToString(), (int)(s.Value)));
                }
            }
        }

        private void ucFader_Initialized(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns early in the designer so no comms subscriptions are made there, and removes
        /// itself on the first real load so a control that is loaded again does not subscribe its
        /// handlers a second time.
        /// </summary>
        private void ucFader_Loaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            this.Loaded -= new RoutedEventHandler(this.ucFader_Loaded);

            FaderGlow.SetResourceReference(Shape.FillProperty, "fad_" + dpFaderColour);
            FaderGlow.SetResourceReference(Shape.EffectProperty, "glo_" + dpFaderColour);

            // A null or empty tag leaves the control unsubscribed, showing only the initial glow.
            if (Tag != null && Tag is string)
            {
                string tag = (string)Tag;
                if (tag != null && tag != "")
                {
                    VirtualSiInterface.IStratComms.connWordObjToFunc(tag, ProcessWordData);
                    VirtualSiInterface.IStratComms.connByteObjToFunc(tag, ProcessByteData);
                    VirtualSiInterface.IStratComms.connStrObjToFunc(tag, ProcessStringData);
                }
            }
        }

        /// <summary>
        /// Set in the tunnelling preview phase for Up, Down, Home, End, PageUp and PageDown, which
        /// runs before slider1_KeyDown for the same key, and cleared by any key release; a key
        /// press sends the slider value only while it is set.
        /// </summary>
        private bool m_bCursorKeyHeld;
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Up) || (e.Key == Key.Down) ||
                (e.Key == Key.Home) || (e.Key == Key.End) ||
                (e.Key == Key.PageUp) || (e.Key == Key.PageDown))
            {
                m_bCursorKeyHeld = true;
            }
        }

        private void UserControl_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            m_bCursorKeyHeld = false;
        }

        void slider1_KeyDown(object sender, KeyEventArgs e)
        {
            if (m_bCursorKeyHeld)
            {
                if (slider1.Tag != null)
                {
                    XSiViewModel _viewModel = VirtualSiInterface.IStratComms.ViewModel;
                    _viewModel.FaderValue[VirtualSiInterface.IStratComms.GetFaderTagId(slider1.Tag.ToString())] = (int)(slider1.Value);
                    VirtualSiInterface.IStratComms.SendFaderValueHCA(this, new VCommon.FaderMessageEventArgs(slider1.Tag.ToString(), (int)(slider1.Value)));
                }
            }
        }
    }
}
