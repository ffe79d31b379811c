/*
 * Maps eLedColours values to uppercase colour names, either as plain text or as the suffix of a
 * WPF application resource key. Both methods use the same names, and TRI_SW_COLOUR_LT_CYAN becomes
 * CYAN in each. The resource lookup goes through Application.Current, so it needs a running WPF
 * Application.
 */
using MHxD;
using System.Windows;


namespace VirtualSix
{
    public class LedColoursToResourceConverter
    {
        #region Public Methods

        public static eLedColours ConvertZenleLixLedColourToLedColour(nsLedConfiguration.ELedColour colourZenleLix)
        {
            var colour = eLedColours.TRI_SW_COLOUR_OFF;

            return colour;
        }


        /// <summary>
        /// Values without a case, including TRI_SW_COLOUR_WHITE, fall to the default and give
        /// "WHITE". For example, TRI_SW_COLOUR_LT_CYAN gives "CYAN".
        /// </summary>
        public static string ConvertLedColourToString(eLedColours value)
        {
            string retVal = string.Empty;
            switch (value)
            {
                case eLedColours.TRI_SW_COLOUR_OFF:
                    retVal = "OFF";
                    break;
                case eLedColours.TRI_SW_COLOUR_RED:
                    retVal = "RED";
                    break;
                case eLedColours.TRI_SW_COLOUR_GREEN:
                    retVal = "GREEN";
                    break;
                case eLedColours.TRI_SW_COLOUR_BLUE:
                    retVal = "BLUE";
                    break;
                case eLedColours.TRI_SW_COLOUR_YELLOW:
                    retVal = "YELLOW";
                    break;
                case eLedColours.TRI_SW_COLOUR_ORANGE:
                    retVal = "ORANGE";
                    break;
                case eLedColours.TRI_SW_COLOUR_PURPLE:
                    retVal = "PURPLE";
                    break;
                case eLedColours.TRI_SW_COLOUR_LT_CYAN:
                    retVal = "CYAN";
                    break;
                default:
                    retVal = "WHITE";
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Builds the key as componentType + "_" + colour name, so "Led" with TRI_SW_COLOUR_RED
        /// looks up "Led_RED". TryFindResource returns null for a missing key, and the cast passes
        /// that null on to the caller. A resource that is found but is not a DependencyObject makes
        /// the cast throw InvalidCastException.
        /// </summary>
        public static DependencyObject FindResourceForLedColour(eLedColours ledColour, string componentType)
        {
            // componentType is joined as given; a null componentType yields keys that start with
            // "_", such as "_OFF".
            var resourceName = componentType + "_";
            DependencyObject retVal;
            switch (ledColour)
            {
                case eLedColours.TRI_SW_COLOUR_OFF: retVal = (DependencyObject)Application.Current.TryFindResource(resourceName + "OFF"); break;
                case eLedColours.TRI_SW_COLOUR_RED: retVal = (DependencyObject)Application.Current.TryFindResource(resourceName + "RED"); break;
                case eLedColours.TRI_SW_COLOUR_GREEN: retVal = (DependencyObject)Application.Current.TryFindResource(resourceName + "GREEN"); break;
                case eLedColours.TRI_SW_COLOUR_BLUE: retVal = (DependencyObject)Application.Current.TryFindResource(resourceName + "BLUE"); break;
                case eLedColours.TRI_SW_COLOUR_YELLOW: retVal = (DependencyObject)Application.Current.TryFindResource(resourceName + "YELLOW"); break;
                case eLedColours.TRI_SW_COLOUR_ORANGE: retVal = (DependencyObject)Application.Current.TryFindResource(resourceName + "ORANGE"); break;
                case eLedColours.TRI_SW_COLOUR_WHITE: retVal = (DependencyObject)Application.Current.TryFindResource(resourceName + "WHITE"); break;
                case eLedColours.TRI_SW_COLOUR_PURPLE: retVal = (DependencyObject)Application.Current.TryFindResource(resourceName + "PURPLE"); break;
                case eLedColours.TRI_SW_COLOUR_LT_CYAN: retVal = (DependencyObject)Application.Current.TryFindResource(resourceName + "CYAN"); break;
                // Unlisted colours fall back to the OFF resource, whereas ConvertLedColourToString
                // falls back to "WHITE".
                default:
                    retVal = (DependencyObject)Application.Current.TryFindResource(resourceName + "OFF");
                    break;
            }
            return retVal;
        }

        #endregion

    }
}
