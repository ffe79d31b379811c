/*
 * Draws a channel badge whose look is driven by three dependency properties: AnalogDigital chooses
 * which of three logo groups is visible, InputOutput sets the background, label and logo colours,
 * and PhysicalChannel fills the label text. The logo colours depend on both kind and direction, so
 * the AnalogDigital callback finishes by running the InputOutput callback. That way the newly
 * visible logo is recoloured too. WPF runs these callbacks only when a value actually changes, so
 * the registered defaults never trigger them. The look before any change is whatever
 * InitializeComponent builds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VirtualSix
{
    /// <summary>
    /// Interaction logic for PhysicalChannelIcon.xaml
    /// </summary>
    public sealed partial class PhysicalChannelIcon : UserControl
    {
        #region Dependencies
        //* Logic handling a visibility switch
        // Dependency Property
        public static readonly DependencyProperty AnalogDigitalProperty =
            DependencyProperty.Register(name: "AnalogDigital",
                                        propertyType: typeof(EAnalogDigital),
                                        ownerType: typeof(PhysicalChannelIcon),
                                        typeMetadata: new FrameworkPropertyMetadata(EAnalogDigital.Analog, On_AnalogDigitalChanged));

        // .Net Property wrapper
        public EAnalogDigital AnalogDigital
        {
            // XAML and bindings call SetValue directly and skip this wrapper, so any reaction to a
            // change must live in the callback, not here.
            set { SetValue(AnalogDigitalProperty, value); }
            get { return (EAnalogDigital)GetValue(AnalogDigitalProperty); }
        }

        // Static event OnAnalogDigitalChanged
        static void On_AnalogDigitalChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // The class is sealed and is the registered owner, so the sender is always this
            // control.
            PhysicalChannelIcon ui = (PhysicalChannelIcon)obj;

            // The wrapper already returns the new value here, the same as args.NewValue. An enum
            // value outside the three cases leaves every visibility as it was.
            switch (ui.AnalogDigital)
            {
                case EAnalogDigital.Analog:
                    ui.Analog.Visibility = Visibility.Visible;
                    ui.AnalogStereo.Visibility = Visibility.Hidden;
                    ui.Digital.Visibility = Visibility.Hidden;
                    break;
                case EAnalogDigital.AnalogStereo:
                    ui.Analog.Visibility = Visibility.Hidden;
                    ui.AnalogStereo.Visibility = Visibility.Visible;
                    ui.Digital.Visibility = Visibility.Hidden;
                    break;
                case EAnalogDigital.Digital:
                    ui.Analog.Visibility = Visibility.Hidden;
                    ui.AnalogStereo.Visibility = Visibility.Hidden;
                    ui.Digital.Visibility = Visibility.Visible;
                    break;
            }
            // The InputOutput callback only recolours the logo that matches the current kind.
            // Without this call, switching from Analog to Digital on an output would leave the
            // digital logo in the colours it had before. The args are passed along but never read
            // there.
            On_InputOutputChanged(obj, args);

        }
        #endregion

        #region Dependencies
        //* Logic handling a color switch
        // Dependency Property
        public static readonly DependencyProperty InputOutputProperty =
            DependencyProperty.Register(name: "InputOutput",
                                        propertyType: typeof(EInputOutput),
                                        ownerType: typeof(PhysicalChannelIcon),
                                        typeMetadata: new FrameworkPropertyMetadata(EInputOutput.Input, On_InputOutputChanged));



        // .Net Property wrapper
        public EInputOutput InputOutput
        {
            set { SetValue(InputOutputProperty, value); }
            get { return (EInputOutput)GetValue(InputOutputProperty); }
        }

        // Static event OnInputOutputChanged
        static void On_InputOutputChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            PhysicalChannelIcon ui = (PhysicalChannelIcon)obj;

            // Each branch sets the background, recolours the label for contrast, and then
            // recolours only the logo group that AnalogDigital currently shows.
            switch (ui.InputOutput)
            {
                case EInputOutput.Input:
                    ui.Background = new SolidColorBrush(Color.FromRgb(159, 159, 159));
                    ui.value1.Foreground = new SolidColorBrush(Colors.Black);
                    switch (ui.AnalogDigital)
                    {
                        case EAnalogDigital.Analog:
                        case EAnalogDigital.AnalogStereo:
                            // The 48V badge is shown only in the analog input branch and hidden
                            // only in the analog output branch. The Digital branches leave it
                            // unchanged.
                            ui.Icon48V.Visibility = Visibility.Visible;
                            ui.analogLogoE1.Fill = new SolidColorBrush(Colors.Black);
                            ui.analogLogoE2.Fill = new SolidColorBrush(Color.FromRgb(96, 96, 96));
                            ui.analogLogoE3.Fill = new SolidColorBrush(Colors.Black);
                            ui.analogLogoE4.Fill = new SolidColorBrush(Colors.Black);
                            ui.analogLogoE5.Fill = new SolidColorBrush(Colors.Black);
                            break;
                        case EAnalogDigital.Digital:
                            ui.digitialLogoRect.Fill = new SolidColorBrush(Color.FromRgb(176, 176, 176));
                            ui.digitalLogoText1.Foreground = new SolidColorBrush(Colors.Black);
                            ui.digitalLogoText2.Foreground = new SolidColorBrush(Colors.Black);
                            break;
                    }

                    break;
                case EInputOutput.Output:
                    // A dark background pairs with the white label set on the next line, the
                    // reverse of the input branch.
                    ui.Background = new SolidColorBrush(Color.FromRgb(68, 68, 68));
                    ui.value1.Foreground = new SolidColorBrush(Colors.White);
                    switch (ui.AnalogDigital)
                    {

                        case EAnalogDigital.Analog:
                        case EAnalogDigital.AnalogStereo:
                            ui.Icon48V.Visibility = Visibility.Hidden;
                            // Compared with the input branch, the first two ellipse fills are
                            // swapped and the last three turn dark goldenrod.
                            ui.analogLogoE1.Fill = new SolidColorBrush(Color.FromRgb(96, 96, 96));
                            ui.analogLogoE2.Fill = new SolidColorBrush(Colors.Black);
                            ui.analogLogoE3.Fill = new SolidColorBrush(Colors.DarkGoldenrod);
                            ui.analogLogoE4.Fill = new SolidColorBrush(Colors.DarkGoldenrod);
                            ui.analogLogoE5.Fill = new SolidColorBrush(Colors.DarkGoldenrod);
                            break;
                        case EAnalogDigital.Digital:
                            ui.digitialLogoRect.Fill = new SolidColorBrush(Color.FromRgb(48, 48, 48));
                            ui.digitalLogoText1.Foreground = new SolidColorBrush(Colors.DarkGoldenrod);
                            ui.digitalLogoText2.Foreground = new SolidColorBrush(Colors.DarkGoldenrod);
                            break;
                    }


                    break;

            }
        }
        #endregion


        #region Dependencies
        //* Logic handling the channel label
        // Dependency Property
        public static readonly DependencyProperty PhysicalChannelProperty =
            DependencyProperty.Register(name: "PhysicalChannel",
                                        propertyType: typeof(string),
                                        ownerType: typeof(PhysicalChannelIcon),
                                        typeMetadata: new FrameworkPropertyMetadata("", On_PhysicalChannelChanged));

        // .Net Property wrapper
        public string PhysicalChannel
        {
            set { SetValue(PhysicalChannelProperty, value); }
            get { return (string)GetValue(PhysicalChannelProperty); }
        }

        // Static event OnPhysicalChannelChanged
        static void On_PhysicalChannelChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            PhysicalChannelIcon ui = (PhysicalChannelIcon)obj;
            // The label is refreshed only on change, so while the value stays at the default empty
            // string, the text keeps whatever was set at initialisation.
            ui.value1.Text = ui.PhysicalChannel;
        }
        #endregion

        public PhysicalChannelIcon()
        {
            // This creates the named parts (value1, Analog, Icon48V and the others) that every
            // callback writes to, so it must run before any property changes.
            InitializeComponent();
        }
    }
}
