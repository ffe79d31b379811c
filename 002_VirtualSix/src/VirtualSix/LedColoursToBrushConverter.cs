/*
 * Converts an MHxD.eLedColours value to a Brush for one-way WPF bindings, looking up the colour's
 * resource with the "col" prefix through the base class and falling back to a gray SolidColorBrush
 * when the lookup yields null.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Globalization;

namespace VirtualSix
{
    [ValueConversion(typeof(MHxD.eLedColours), typeof(System.Windows.Media.Brush))]
    public class LedColoursToBrushConverter : LedColoursToResourceConverter, IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws if the found resource is not a Brush.
            Brush b = (Brush)FindResourceForLedColour((MHxD.eLedColours)value, "col");
            if (b == null)
            {
                b = new SolidColorBrush(Colors.Gray);
            }
            return b;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
