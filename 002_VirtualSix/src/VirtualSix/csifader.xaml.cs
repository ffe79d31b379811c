/*
 * A WPF user control that shows one fader channel as a slider with a coloured glow and connects it
 * to VirtualSiInterface.IStratComms. When loaded, if its Tag is a non-empty string, it registers
 * three handlers under that tag: word data moves the slider, byte data picks the glow colour, and
 * string data sets the shared status text. Drags and cursor-key moves send the slider value back,
 * with the UserGeneratedValue bit set, and store it in the view model's FaderValue at Slot.
 * Changing the colour property swaps the glow's "fad_" and "glo_" resource references. A context
 * menu, rebuilt each time it opens, offers a reset to off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using VCommon;
using System.ComponentModel;

namespace VirtualSix
{
    /// <summary>
    /// Interaction logic for ZenleLixFader.xaml
    /// </summary>
    public sealed partial class ZenleLixFader : UserControl
    {
        public ZenleLixFader()
        {
            InitializeComponent();

            // The Loaded handler removes itself on its first run outside the designer, so the tag
            // is registered with the comms object only once even if the control is loaded again.
            this.Loaded += new RoutedEventHandler(ZenleLixFader_Loaded);

            // set the bound property 
            FaderColour = "OFF";

            // A fresh menu replaces this.ContextMenu on every opening, so it never collects
            // repeated copies of the reset item.
            this.ContextMenuOpening += new ContextMenuEventHandler(
                delegate(object sender,
                ContextMenuEventArgs e)
                {

                    // Create a new context menu object              
                    ContextMenu cmenu = new ContextMenu();

                    // set up creation options
                    cmenu.HasDropShadow = true;
                    cmenu.PlacementTarget = this;

                    // add it to the user control
                    this.ContextMenu = cmenu;

                    // Index 0 is valid because the menu was just created and is still empty.
                    AddContextMenuItem(cmenu, 0, ChannelReset.Off, "Reset to off (-oo)", true);
                }
            );
        }

        #region Properties

        /// <summary>
        /// The registered name "dpFaderColour" differs from the FaderColour wrapper. The default is
        /// string.Empty, so the constructor's "OFF" is a real change and runs the callback once at
        /// creation.
        /// </summary>
        public static readonly DependencyProperty FaderColourProperty = DependencyProperty.Register(
            "dpFaderColour",
            typeof(string),
            typeof(ZenleLixFader),
            new FrameworkPropertyMetadata(
                string.Empty,
                On_dpFaderColourChanged
            )
        );

        public string FaderColour
        {
            set
            {
                // Writes only when the value differs from the current one, so setting the same
                // colour again does nothing.
                if (value != (string)(this.GetValue(FaderColourProperty)))
                {
                    this.SetValue(ZenleLixFader.FaderColourProperty, value);
                }
            }
            get
            {
                return (string)this.GetValue(ZenleLixFader.FaderColourProperty);
            }
        }

        private bool cursorKeyHeld = false;

        /// <summary>
        /// ORed into outgoing fader values to mark them as coming from the user. For example, a
        /// slider at 200 is sent as 200 | 1024 = 1224.
        /// </summary>
        const Int32 UserGeneratedValue = 1024;

        /// <summary>
        /// Index into the view model's FaderValue array that the drag and key handlers write to.
        /// </summary>
        private Int32 _Slot;
        public Int32 Slot
        {
            get { return _Slot; }
            set { _Slot = value; }
        }

        private bool geqFader = false;
        public bool GEQFader
        {
            set 
            { 
                geqFader = value;

                // In GEQ mode the five GEQ lines and labels are shown and the twelve level lines
                // are hidden; otherwise the reverse.
                Visibility vis = value == true ? Visibility.Visible : Visibility.Hidden;
                Visibility visInv = value == true ? Visibility.Hidden : Visibility.Visible;

                LevelLineLeft1.Visibility = visInv;
                LevelLineLeft2.Visibility = visInv;
                LevelLineLeft3.Visibility = visInv;
                LevelLineLeft4.Visibility = visInv;
                LevelLineLeft5.Visibility = visInv;
                LevelLineLeft6.Visibility = visInv;
                LevelLineLeft7.Visibility = visInv;
                LevelLineLeft8.Visibility = visInv;
                LevelLineLeft9.Visibility = visInv;
                LevelLineLeft10.Visibility = visInv;
                LevelLineLeft11.Visibility = visInv;
                LevelLineLeft12.Visibility = visInv;

                GEQLineLeft1.Visibility = vis;
                GEQLineLeft2.Visibility = vis;
                GEQLineLeft3.Visibility = vis;
                GEQLineLeft4.Visibility = vis;
                GEQLineLeft5.Visibility = vis;

                GEQLabelLeft1.Visibility = vis;
                GEQLabelLeft2.Visibility = vis;
                GEQLabelLeft3.Visibility = vis;
                GEQLabelLeft4.Visibility = vis;
                GEQLabelLeft5.Visibility = vis;
            }
        }

        /// <summary>
        /// Forwards to the inner slider's Tag, so the tag set on this control is the same value the
        /// slider handlers and the Loaded registration read.
        /// </summary>
        public object Tag
        {
            get
            {
                return this.slider1.Tag;
            }

            set
            {
                this.slider1.Tag = value;
            }
        }

        #endregion Properties

        #region EventHandlers  

        public void ProcessByteExData(object sender, ByteExEventArgs e)
        {
            // Maps the LED colour code to a name that becomes a resource-key suffix. MAGENTA maps
            // to "PURPLE", and any unlisted code falls back to "OFF".
            switch ((nsLedConfiguration.ELedColour)e.data)
            {
                case nsLedConfiguration.ELedColour.E_LED_COLOUR_OFF:
                    FaderColour = "OFF";
                    break;
                case nsLedConfiguration.ELedColour.E_LED_COLOUR_ON:
                    FaderColour = "RED";
                    break;
                case nsLedConfiguration.ELedColour.E_LED_COLOUR_FADERGLOW_ORANGE:
                    FaderColour = "ORANGE";
                    break;
                case nsLedConfiguration.ELedColour.E_LED_COLOUR_FADERGLOW_GREEN:
                    FaderColour = "GREEN";
                    break;
                case nsLedConfiguration.ELedColour.E_LED_COLOUR_FADERGLOW_YELLOW:
                    FaderColour = "YELLOW";
                    break;
                case nsLedConfiguration.ELedColour.E_LED_COLOUR_FADERGLOW_MAGENTA:
                    FaderColour = "PURPLE";
                    break;
                case nsLedConfiguration.ELedColour.E_LED_COLOUR_FADERGLOW_CYAN:
                    FaderColour = "CYAN";
                    break;
                case nsLedConfiguration.ELedColour.E_LED_COLOUR_FADERGLOW_WHITE:
                    FaderColour = "WHITE";
                    break;
                default:            // default OFF
                    FaderColour = "OFF";
                    break;
            }
        }

        /// <summary>
        /// This appears to be used just for the gain readout for each channel. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ProcessStringData(object sender, StringIndexEventArgs e)
        {
            string str;

            // A null or empty reading clears the status text instead of showing a bare "Gain: "
            // prefix.
            if (String.IsNullOrEmpty(e.data))
            {
                str = string.Empty;
            }
            else
            {
                str = "Gain: " + e.data;
            }

            // Status2 is a single static value, so each fader's gain report overwrites the
            // previous one.
            VirtualSiInterface.Status2 = str;
        }

        public void ProcessWordData(object sender, WordEventArgs e)
        {
            // Setting Value raises SliderValueChanged, which sends the value back only while a
            // cursor key is held.
            slider1.Value = (double)e.data;
        }

        /// <summary>
        /// Static method handler for changed Fader colour
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        private static void On_dpFaderColourChanged(DependencyObject obj,
            DependencyPropertyChangedEventArgs args)
        {
            // Convert the object from a Dependency Object to a ZenleLixFader Object

            ZenleLixFader targetFader = (ZenleLixFader)obj;

            // Builds resource keys from the colour name. For example, "GREEN" gives "fad_GREEN"
            // for Fill and "glo_GREEN" for Effect. SetResourceReference looks them up as dynamic
            // resources.
            if (targetFader != null)
            {
                targetFader.FaderGlow.SetResourceReference(Shape.FillProperty, "fad_" + targetFader.FaderColour);
                targetFader.FaderGlow.SetResourceReference(UIElement.EffectProperty, "glo_" + targetFader.FaderColour);
            }
        }

        private void AddContextMenuItem(ContextMenu menu, int menuItemIndex, ChannelReset menuItemTag, string menuItemText, bool enabled)
        {
            MenuItem cmenuItem = new MenuItem();
            cmenuItem.Header = menuItemText;
            cmenuItem.Tag = menuItemTag;
            cmenuItem.IsEnabled = enabled;
            menu.Items.Insert(menuItemIndex, cmenuItem);

            cmenuItem.Click += new RoutedEventHandler(
                delegate(object sender, RoutedEventArgs e)
                {
                    MenuItem mnu = sender as MenuItem;
                    // Only ChannelReset.Off acts; ZeroDb falls through without changing anything.
                    if (mnu.Tag is ChannelReset?)
                    {
                        ChannelReset? tag = mnu.Tag as ChannelReset?;

                        if (tag != null)
                        {
                            switch (tag.GetValueOrDefault())
                            {
                                case ChannelReset.ZeroDb:
                                    break;
                                case ChannelReset.Off:
                                    {
                                        // Moves the slider to 0, then sends 0 | 1024 = 1024, so
                                        // the reset is reported as a user action.
                                        slider1.Value = 0;
                                        VirtualSiInterface.IStratComms.SendFaderValueHCA(this, new VCommon.FaderMessageEventArgs(slider1.Tag.ToString(), (int)slider1.Value | UserGeneratedValue));
                                    }
                                    break;
                            }
                        }
                    }
                }
            );
        }

        private void ZenleLixFader_Initialized(object sender, EventArgs e)
        {
        }

        #endregion EventHandlers

        #region Behaviours

        /// <summary>
        /// Newly created fader on load of application.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZenleLixFader_Loaded(object sender, RoutedEventArgs e)
        {
            // In the designer it returns before removing the handler and before any comms
            // registration.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            this.Loaded -= new RoutedEventHandler(ZenleLixFader_Loaded);


            // Applies the glow again now that the control is loaded, so the resource keys can
            // resolve.
            FaderGlow.SetResourceReference(Shape.FillProperty, "fad_" + FaderColour);
            FaderGlow.SetResourceReference(UIElement.EffectProperty, "glo_" + FaderColour);

            // bind the UI event handlers
            if (this.Tag == null)
            {
                return;
            }

            // check tag is a string
            if (!(this.Tag is string))
            {
                return;
            }

            string tag = (string)this.Tag;
            if (String.IsNullOrEmpty(tag))
            {
                return;
            }
            
            // All three handlers are registered under the same tag string, which also identifies
            // outgoing messages through FaderMessageEventArgs.
            VirtualSiInterface.IStratComms.connWordObjToFunc(tag, ProcessWordData);
            VirtualSiInterface.IStratComms.connByteExObjToFunc(tag, ProcessByteExData);
            VirtualSiInterface.IStratComms.connStrObjToFunc(tag, ProcessStringData);
        }

        /// <summary>
        /// Sends the final position when a drag ends. The cast truncates, so 200.7 is stored as 200
        /// and sent as 1224.
        /// </summary>
        private void SliderDragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            Slider ctrl = (Slider)sender;

            if (ctrl.Tag != null)
            {
                XSiViewModel viewModel = VirtualSiInterface.IStratComms.ViewModel;
                viewModel.FaderValue[Slot] = (int)ctrl.Value;

                VirtualSiInterface.IStratComms.SendFaderValueHCA(this, new VCommon.FaderMessageEventArgs(ctrl.Tag.ToString(), (int)ctrl.Value | UserGeneratedValue));
            }
        }

        /// <summary>
        /// Runs on every movement during a drag, so each intermediate position is stored and sent
        /// as it happens.
        /// </summary>
        private void SliderDragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            Slider ctrl = (Slider)sender;

            if (ctrl.Tag != null)
            {
                XSiViewModel viewModel = VirtualSiInterface.IStratComms.ViewModel;
                viewModel.FaderValue[Slot] = (int)ctrl.Value;

                VirtualSiInterface.IStratComms.SendFaderValueHCA(this, new VCommon.FaderMessageEventArgs(ctrl.Tag.ToString(), (int)ctrl.Value | UserGeneratedValue));
            }
        }

        /// <summary>
        /// Sends only when UserControl_PreviewKeyDown has already flagged a cursor key, so other
        /// keys send nothing.
        /// </summary>
        private void SliderKeyDown(object sender, KeyEventArgs e)
        {
            if ((cursorKeyHeld) && (slider1.Tag != null))
            {
                XSiViewModel viewModel = VirtualSiInterface.IStratComms.ViewModel;
                viewModel.FaderValue[Slot] = (int)slider1.Value;

                VirtualSiInterface.IStratComms.SendFaderValueHCA(this, new VCommon.FaderMessageEventArgs(slider1.Tag.ToString(), (int)slider1.Value | UserGeneratedValue));
            }
        }

        /// <summary>
        /// Unlike the drag and key paths, this one sends without the UserGeneratedValue bit and
        /// does not update the view model.
        /// </summary>
        private void SliderValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if ((cursorKeyHeld) && (slider1.Tag != null))
            {
                VirtualSiInterface.IStratComms.SendFaderValueHCA(this, new VCommon.FaderMessageEventArgs(slider1.Tag.ToString(), (int)slider1.Value));
            }
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Prior and Next are Page Up and Page Down, so all six of the slider's keyboard
            // movement keys set the flag.
            if ((e.Key == Key.Up)
                || (e.Key == Key.Down)
                || (e.Key == Key.Home)
                || (e.Key == Key.End)
                || (e.Key == Key.Prior)
                || (e.Key == Key.Next))
            {
                cursorKeyHeld = true;
            }
        }

        private void UserControl_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Releasing any key clears the flag, including keys other than the six that set it.
            cursorKeyHeld = false;
        }

        #endregion Behaviours


    }
}
