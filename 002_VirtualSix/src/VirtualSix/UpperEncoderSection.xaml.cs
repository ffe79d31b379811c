/*
 * Drives one channel's upper encoder strip: a text OLED, a segmented encoder ring and its LEDs.
 * Callers pass a name with each update, and a control reacts only when that name equals its Tag.
 * setChannelNum assigns those tags, so it must run before any update can match. Each update method
 * returns true when the name matched, and false otherwise.
 */
namespace VirtualSix
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for UpperEncoderSection.xaml
    /// </summary>
    public sealed partial class UpperEncoderSection : UserControl
    {
        /// <summary>
        /// Holds the latest text per OLED line across calls, so one call updates a single line
        /// while the others stay as they were.
        /// </summary>
        string[] Textarray = new string[12];
        public UpperEncoderSection()
        {
            this.InitializeComponent();
        }
        public Boolean FindObject(String Name, String data, int stringNo)
        {
            // If a Tag holds a non-string value, this cast throws.
            String temp = (String)oLed.Tag;
            if (temp == Name)
            {
                // stringNo must be 0-11 or the array index throws. Only entries 0-3 and 11 are
                // shown; other indices are stored but never displayed.
                Textarray[stringNo] = data;

                oLed.DisplayLine1 = Textarray[0];
                oLed.DisplayLine2 = Textarray[1];
                oLed.DisplayLine3 = Textarray[2];
                oLed.DisplayLine4 = Textarray[3];
                oLed.DisplayLine12 = Textarray[11];

                return true;
            }
            return false;
        }

        public Boolean FindObject(String Name, Byte data, Byte LedType)
        {
            String temp = (String)encoder.Tag;

            if (temp == Name)
            {
                // LedType selects the LED: 0 OdbRed, 1 CentreRed, 2 EncoderPre, 3 EncoderOn. Any
                // non-zero data turns it on. Other LedType values change nothing but still return
                // true.
                switch (LedType)
                {
                    case 0:
                        if (data == 0)
                            encoder.OdbRed = false;
                        else
                            encoder.OdbRed = true;
                        break;

                    case 1:
                        if (data == 0)
                            encoder.CentreRed = false;
                        else
                            encoder.CentreRed = true;
                        break;

                    case 2:
                        if (data == 0)
                            encoder.EncoderPre = false;
                        else
                            encoder.EncoderPre = true;
                        break;

                    case 3:
                        if (data == 0)
                            encoder.EncoderOn = false;
                        else
                            encoder.EncoderOn = true;
                        break;
                }

                return true;
            }
            return false;
        }

        public Boolean SetEncoderData(String Name, int data)
        {
            String temp = (String)encoder.Tag;

            if (temp == Name)
            {
                int startMask = 0x0001;
                // Bits 0-20 of data drive segments 0-20, and higher bits are ignored. For example,
                // data 0x5 lights segments 0 and 2 and turns off the rest.
                for (short i = 0; i < 21; i++)
                {
                    if (((data & startMask) != 0))
                        encoder.SetEncoderSegment(i, true);
                    else
                        encoder.SetEncoderSegment(i, false);

                    startMask = (int)(startMask << 1);
                }

                return true;
            }
            return false;
        }

        ////This function links the encoder oled and select switch together
        public Boolean setChannelNum(String SelectSwitchName, String OledName, String EncoderName)
        {
            // These tags are the keys that the FindObject and SetEncoderData name checks compare
            // against.
            encoder.Tag = EncoderName;
            oLed.Tag = OledName;
            SelSw.Tag = SelectSwitchName;

            return true;
        }

    }
}
