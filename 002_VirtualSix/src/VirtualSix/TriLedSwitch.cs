using System.Windows.Controls;
using System.Windows.Media;

namespace VirtualSix
{
    /// <summary>
    /// A switch button with a tri-colour LED: while On, the button shows the OnColour, else the
    /// colour of an unlit LED.
    /// </summary>
    internal class TriLedSwitch
    {
        private bool on;

        #region MEMBERS
        public Button button { get; set; }
        public MHxD.eLedColours OnColour { get; set; }
        public bool On
        {
            get => on;
            set
            {
                on = value;
                if (button != null)
                {
                    button.Foreground = (Brush)new LedColoursToBrushConverter().Convert(on ? OnColour : MHxD.eLedColours.TRI_SW_COLOUR_OFF, typeof(Brush), null, null);
                }
            }
        }
        #endregion
    }
}
