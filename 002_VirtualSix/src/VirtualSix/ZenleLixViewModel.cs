/*
 * Mirrors switch, LED, fader and encoder state that arrives through the shared comms object into a
 * view model, and turns that state into test text. The constructor subscribes handlers to tag
 * ranges. Each handler converts incoming byte, word or long data into an LED colour, fader value,
 * glow colour or encoder segment value, kept in fields or in inherited collections. Selection
 * handlers update currentSlot, and the on and solo handlers use it to copy the selected strip's
 * colours into the fat-channel foregrounds. Save methods snapshot the current values and
 * BuildTests methods report only what differs from that snapshot, so a Save must come before the
 * changes to be reported.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Security.Cryptography;
using System.Threading;
using VCommon;
using MHxD;

namespace VirtualSix
{
    /// <summary>
    /// Specialises the inherited view model with this surface's tag wiring, its 32-strip fader and
    /// glow arrays, and its slot selection. LEDColour, the foreground properties and
    /// ConvertStateToLedColour come from the base class.
    /// </summary>
    public class ZenleLixViewModel : XSiViewModel
    {
        /// <summary>
        /// Index of the selected strip. It is set only by the select handlers when they receive
        /// data 1, and the on and solo handlers compare against it to decide whether the
        /// fat-channel foregrounds follow them.
        /// </summary>
        private int currentSlot;
        /// <summary>
        /// Snapshot that SaveFaders fills and BuildTestsForChangedFaders compares against. Only the
        /// first FaderStripCount entries are read or written by those methods.
        /// </summary>
        private int[] capturedFaderValue = new int[ VirtualConstants.ChannelCountZenleLix + 2];
        /// <summary>
        /// Latest segment value per LED index, keyed by the index carried in each long event. A
        /// later event for the same index overwrites the earlier value.
        /// </summary>
        private Dictionary<int, long> encoderSegments = new Dictionary<int, long>();
        private int[] faderValue = new int[ VirtualConstants.ChannelCountZenleLix + 2];
        /// <summary>
        /// Index of the first fader-glow LED. SetFaderGlowColour subtracts it from the event index
        /// to get the fader position, so glow LEDs must be numbered consecutively from this value.
        /// </summary>
        private const int FaderOffset = (int)nsLedConfiguration.ELed.E_LED_FADER_GLOW_01;
        /// <summary>
        /// Number of fader strips that the fader, glow and slot methods walk. It is also the offset
        /// of the channel select range within SwitchTags, which SelectNewSlot relies on.
        /// </summary>
        private const int FaderStripCount = 32;
        /// <summary>
        /// Glow colours as they were at the last SaveFaderGlowColour call, compared by
        /// BuildTestsForChangedFaderGlows. The live values are in faderGlowColour below.
        /// </summary>
        private eLedColours[] capturedFaderGlowColour = new eLedColours[VirtualConstants.ChannelCountZenleLix + 2];
        private eLedColours[] faderGlowColour = new eLedColours[VirtualConstants.ChannelCountZenleLix + 2];

        private const int Mutes = 4;
        private const int Taps = 4;

        /// <summary>
        /// Reads the static VirtualSiInterface.IStratComms on each access, so every instance of
        /// this class subscribes to and sends through the same comms object.
        /// </summary>
        private IStratComms IStratComms
        {
            get { return VirtualSiInterface.IStratComms; }
        }

        /// <summary>
        /// Wires every handler this class needs to its tag, so events are handled only after
        /// construction. The handlers key LEDColour by e.index, not by the SwitchTags or LedTags
        /// position used for the subscription.
        /// </summary>
        public ZenleLixViewModel()
        {
            // Gives the inherited DictSwitchForeground a fresh, empty dictionary before any
            // handler is subscribed.
            this.DictSwitchForeground = new ObservableDictionary<string, eLedColours>();

            // One subscription per named button or light. Each handler stores its colour both in
            // its own foreground property and in LEDColour at the event index.
            IStratComms.connByteExObjToFunc( IStratComms.SwitchTags[138], MenuSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[139], ApplySwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[141], CueListSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[144], RecallSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[143], StoreSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[142], NextSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[100], MuteSetupSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[101], Mute01SwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[102], Mute02SwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[103], Mute03SwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[104], Mute04SwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.LedTags[40], SIPLightColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.LedTags[39], PFLLightColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.LedTags[38], AFLLightColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[105], GainSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[106], FiltSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[107], PanSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[94], InASwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[95], InBSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[96], FadersBusSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[97], FadersMtxSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[98], FadersGeqLoSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[99], FadersGeqHiSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[145], AltSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[132], InHPFOnOffSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[133], GateSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[134], CompSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[135], EQSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[152], LexSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[130], V48SwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[131], PhaseSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[136], LRSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[137], MonoSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[147], ClearSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[146], SoloClrSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[30], LROnSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[62], LRSelSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[31], MonoOnSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[63], MonoSelSwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[148], Tap01SwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[149], Tap02SwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[150], Tap03SwButtonColourSetter);
            IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[151], Tap04SwButtonColourSetter);
            
            // SwitchTags 0 up to the channel count are the per-strip on switches.
            // SetOnSwButtonColour recovers the strip as e.index minus 90.
            for (int i = 0; i < VirtualConstants.ChannelCountZenleLix; i++)
            {
                IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[i], SetOnSwButtonColour);
            }

            // SwitchTags from FaderStripCount (32) for the channel count are the select switches.
            // ProcessChannelSelData recovers the strip as e.index minus 122, and SelectNewSlot
            // presses tags in this same range.
            for (int i = FaderStripCount; i < VirtualConstants.ChannelCountZenleLix + FaderStripCount; i++)
            {
                IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[i], ProcessChannelSelData);
            }

            // SwitchTags from 64 for the channel count are the per-strip solo switches.
            // SetSoloSwButtonColour recovers the strip as e.index minus 154.
            for (int i = 64; i < VirtualConstants.ChannelCountZenleLix + 64; i++)
            {
                IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[i], SetSoloSwButtonColour);
            }
            
            // Inclusive bounds, so this covers 14 tags (108 to 121). The two loops that follow
            // cover 4 tags each (122 to 125 and 126 to 129).
            for (int i = 108; i <= 108 + 13; i++) {
                IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[i], SetFollowBusSwButtonColour);
            }

            for (int i = 122; i <= 122 + 3; i++)
            {
                IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[i], SetFollowMtxSwButtonColour);
            }

            for ( int i = 126; i <= 126 + 3; i++)
            {
                IStratComms.connByteExObjToFunc(IStratComms.SwitchTags[i], SetFollowFxSwButtonColour);
            }

            // Each fader tag gets two subscriptions: a word handler for its position and a byte
            // handler for its glow colour. Both event types for one tag therefore land in separate
            // arrays.
            for (int i = 0; i < FaderStripCount; i++)
            {
                IStratComms.connWordExObjToFunc(IStratComms.FaderTags[i], SetFaderValue);
                IStratComms.connByteExObjToFunc(IStratComms.FaderTags[i], SetFaderGlowColour);
            }

            // The fat-channel and channel-encoder LED ranges subscribed here must match the two
            // ranges that BuildTestsForChangedEncoderSegments walks. Otherwise tests are built for
            // indices that never receive data.
            for (int i = (int)nsLedConfiguration.ELed.E_LED_FAT_CHANNEL_IN_GAIN; i <= (int)nsLedConfiguration.ELed.E_LED_FAT_CHANNEL_PAN; i++) {
                IStratComms.connLongExObjToFunc(IStratComms.LedTags[i], SetEncoderSegments);
            }

            for (int i = (int)nsLedConfiguration.ELed.E_LED_CHANNEL_ENCODER_01_LEDS; i <= (int)nsLedConfiguration.ELed.E_LED_CHANNEL_ENCODER_30_LEDS; i++)
            {
                IStratComms.connLongExObjToFunc(IStratComms.LedTags[i], SetEncoderSegments);
            }
        }

        /// <summary>
        /// Exposes the snapshot array itself. Writes through the getter change the captured values,
        /// and the setter replaces the array that SaveFaders fills.
        /// </summary>
        public int[] CapturedFaderValue
        {
            get { return capturedFaderValue; }
            set { capturedFaderValue = value; }
        }

        public int CurrentSlot
        {
            get { return currentSlot; }
            set { currentSlot = value; }
        }
        
        /// <summary>
        /// Replacing the dictionary through the setter redirects later SetEncoderSegments writes,
        /// because that handler writes through this property.
        /// </summary>
        public override Dictionary<int, long> EncoderSegments
        {
            get { return encoderSegments; }
            set { encoderSegments = value; }
        }
        
        /// <summary>
        /// SetFaderValue and the fader BuildTests and Save methods all go through this property, so
        /// an array assigned here becomes the live fader store.
        /// </summary>
        public override int[] FaderValue
        {
            get { return faderValue; }
            set { faderValue = value; }
        }
        /// <summary>
        /// No range check: fader must be a valid index into faderGlowColour, which has
        /// ChannelCountZenleLix + 2 entries.
        /// </summary>
        public override eLedColours GetFaderGlowColour(int fader)
        {
            return faderGlowColour[fader];
        }
        /// <summary>
        /// Reads the snapshot taken by SaveFaderGlows. It holds default values until that method
        /// has run.
        /// </summary>
        public override eLedColours GetCapturedFaderGlowColour(int fader)
        {
            return capturedFaderGlowColour[fader];
        }
        /// <summary>
        /// Pattern shared by the colour setters: the state byte is converted with the given colour,
        /// stored in the named foreground, then copied to LEDColour under the event index, so both
        /// views stay in step.
        /// </summary>
        public void AFLLightColourSetter(object sender, ByteExEventArgs e)
        {
            this.AFLLightForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_BLUE);
            LEDColour[e.index] = AFLLightForeground;
        }
        /// <summary>
        /// Besides setting the colour, every Alt event sets VirtualSiInterface.ConnectControls to
        /// true, whatever state the byte carries.
        /// </summary>
        public void AltSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            VirtualSiInterface.ConnectControls = true;
            this.AltSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = AltSwButtonForeground;
        }
        public void ApplySwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.ApplySwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = ApplySwButtonForeground;
        }
        /// <summary>
        /// Walks the same two LED ranges the constructor subscribed and hands each index to the
        /// inherited WriteEncoderTest. That method appends to infoStringList, which is why it is
        /// passed by ref.
        /// </summary>
        public override List<string> BuildTestsForChangedEncoderSegments()
        {
            List<string> infoStringList = new List<string>();
            for (nsLedConfiguration.ELed i = nsLedConfiguration.ELed.E_LED_FAT_CHANNEL_IN_GAIN; i <= nsLedConfiguration.ELed.E_LED_FAT_CHANNEL_PAN; i++)
            {
                WriteEncoderTest((int)i, VirtualConstants.EncoderSegmentsZenleLix, ref infoStringList);
            }
            for (nsLedConfiguration.ELed i = nsLedConfiguration.ELed.E_LED_CHANNEL_ENCODER_01_LEDS; i <= nsLedConfiguration.ELed.E_LED_CHANNEL_ENCODER_30_LEDS; i++)
            {
                WriteEncoderTest((int)i, VirtualConstants.EncoderSegmentsZenleLix, ref infoStringList);
            }
            return infoStringList;
        }
        /// <summary>
        /// Emits one "IsFader &lt;tag&gt; &lt;value&gt;" line per strip whose current value differs
        /// from the snapshot. For example, captured 0 and current 812 on fader 3 gives "IsFader " +
        /// FaderTags[3] + " 812". Unchanged faders produce no line.
        /// </summary>
        public override List<string> BuildTestsForChangedFaders()
        {
            List<string> infoStringList = new List<string>();

            for (int faderNumber = 0; faderNumber < FaderStripCount; faderNumber++)
            {
                int faderValue = this.FaderValue[faderNumber];
                // Compared against capturedFaderValue, so the result is only meaningful after
                // SaveFaders has run.
                if (faderValue != capturedFaderValue[faderNumber])
                {
                   string tag = VirtualSiInterface.IStratComms.FaderTags[faderNumber];
                    infoStringList.Add("IsFader " + tag + " " + faderValue);
                }
            }
            return infoStringList;
        }
        /// <summary>
        /// Same comparison as for faders, but on glow colours. It emits "IsGlow &lt;tag&gt;
        /// &lt;colour name&gt;" with the name supplied by ColourNameFromLedColour.
        /// </summary>
        public override List<string> BuildTestsForChangedFaderGlows()
        {
            List<string> infoStringList = new List<string>();
            for (int faderNumber = 0; faderNumber < FaderStripCount; faderNumber++)
            {
                eLedColours colour = faderGlowColour[faderNumber];
                if (colour != capturedFaderGlowColour[faderNumber])
                {
                    string tag = VirtualSiInterface.IStratComms.FaderTags[faderNumber];
                    infoStringList.Add("IsGlow " + tag + " " + ColourNameFromLedColour(colour));
                }
            }
            return infoStringList;
        }
        public void ClearSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.ClearSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = ClearSwButtonForeground;
        }
        public void CompSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.CompSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_GREEN);
            LEDColour[e.index] = CompSwButtonForeground;
        }
        public void CueListSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.CueListSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = CueListSwButtonForeground;
        }
        /// <summary>
        /// Sets the foreground to white whatever the event data is, and unlike the other setters it
        /// does not write LEDColour.
        /// </summary>
        public void DefaultSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.DefaultSwButtonForeground = eLedColours.TRI_SW_COLOUR_WHITE;
        }
        public void EQSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.EQSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_RED);
            LEDColour[e.index] = EQSwButtonForeground;
        }
        public void FadersBusSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.FadersBusSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = FadersBusSwButtonForeground;
        }
        public void FadersGeqHiSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            // This call passes a second colour as well as the first, so the inherited converter
            // has two colours to choose from based on the state byte.
            this.FadersGeqHiSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_RED, eLedColours.TRI_SW_COLOUR_YELLOW);
            LEDColour[e.index] = FadersGeqHiSwButtonForeground;
        }
        public void FadersGeqLoSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.FadersGeqLoSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_RED, eLedColours.TRI_SW_COLOUR_YELLOW);
            LEDColour[e.index] = FadersGeqLoSwButtonForeground;
        }
        public void FadersMtxSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.FadersMtxSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = FadersMtxSwButtonForeground;
        }
        public void FiltSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.FiltSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = FiltSwButtonForeground;
        }
        public void GainSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.GainSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = GainSwButtonForeground;
        }
        public void GateSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.GateSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_GREEN);
            LEDColour[e.index] = GateSwButtonForeground;
        }
        public void InASwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.InASwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE, eLedColours.TRI_SW_COLOUR_RED);
            LEDColour[e.index] = InASwButtonForeground;
        }
        public void InBSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.InBSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE, eLedColours.TRI_SW_COLOUR_RED);
            LEDColour[e.index] = InBSwButtonForeground;
        }
        public void InHPFOnOffSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.InHPFOnOffSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_BLUE);
            LEDColour[e.index] = InHPFOnOffSwButtonForeground;
        }
        public void InsertSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.InsertSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = InsertSwButtonForeground;
        }
        public void LastSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.LastSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = LastSwButtonForeground;
        }
        public void LexSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.LexSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_BLUE);
            LEDColour[e.index] = LexSwButtonForeground;
        }
        /// <summary>
        /// The same handling as SetOnSwButtonColour, applied to this dedicated tag. The fat-channel
        /// on colour follows it only when e.index minus 90 equals currentSlot.
        /// </summary>
        public void LROnSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.LROnSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_GREEN, eLedColours.TRI_SW_COLOUR_RED);
            LEDColour[e.index] = LROnSwButtonForeground;
            // The offset 90 must match the 90 + currentSlot used by the select handlers. Changing
            // one without the other breaks the fat-channel link.
            int strip = e.index - 90;
            if (currentSlot == strip)
            {
                this.FatChannelOnSwButtonForeground = LEDColour[e.index];
            }

        }
        /// <summary>
        /// Select handler for this tag. On data 1 it makes this strip current and pulls the stored
        /// on colour for it into the fat channel.
        /// </summary>
        public void LRSelSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.LRSelSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_ORANGE);
            LEDColour[e.index] = LRSelSwButtonForeground;
            // Only a state of exactly 1 changes the selection. Any other value just updates the
            // colour.
            if (e.data == 1)
            {
                // For example, e.index 152 gives slot 30, and the fat-channel on colour is then
                // read from LEDColour[120].
                currentSlot = e.index - 122;

                int foo = 90 + currentSlot;
                this.FatChannelOnSwButtonForeground = LEDColour[foo];

            }

            
        }
        public void LRSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.LRSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = LRSwButtonForeground;
        }
        public void MenuSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.MenuSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = MenuSwButtonForeground;
        }
        public void MonoOnSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.MonoOnSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_GREEN, eLedColours.TRI_SW_COLOUR_RED);
            LEDColour[e.index] = MonoOnSwButtonForeground;
            int strip = e.index - 90;
            if (currentSlot == strip)
            {
                this.FatChannelOnSwButtonForeground = LEDColour[e.index];
            }
        }
        public void MonoSelSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.MonoSelSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_ORANGE);
            LEDColour[e.index] = MonoSelSwButtonForeground;
            if (e.data == 1)
            {
                currentSlot = e.index - 122;
                int foo = 90 + currentSlot;
                this.FatChannelOnSwButtonForeground = LEDColour[foo];
            }
        }
        public void MonoSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.MonoSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = MonoSwButtonForeground;
        }
        public void Mute01SwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.Mute01SwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_RED);
            LEDColour[e.index] = Mute01SwButtonForeground;
        }
        public void Mute02SwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.Mute02SwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_RED);
            LEDColour[e.index] = Mute02SwButtonForeground;
        }
        public void Mute03SwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.Mute03SwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_RED);
            LEDColour[e.index] = Mute03SwButtonForeground;
        }
        public void Mute04SwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.Mute04SwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_RED);
            LEDColour[e.index] = Mute04SwButtonForeground;
        }
        public void MuteSetupSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.MuteSetupSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_RED);
            LEDColour[e.index] = MuteSetupSwButtonForeground;
        }
        /// <summary>
        /// Always white, whatever the data, and still written to LEDColour at the event index.
        /// </summary>
        public void NavDownSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.NavDownSwButtonForeground = eLedColours.TRI_SW_COLOUR_WHITE;
            LEDColour[e.index] = NavDownSwButtonForeground;
        }
        public void NavUpSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.NavUpSwButtonForeground = eLedColours.TRI_SW_COLOUR_WHITE;
            LEDColour[e.index] = NavUpSwButtonForeground;
        }
        /// <summary>
        /// Both slot commands ignore param and step relative to currentSlot.
        /// </summary>
        public override void NextSlotCmd(object param)
        {
            SelectNextSlot();
        }
        public void NextSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.NextSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = NextSwButtonForeground;
        }
        public void PanSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.PanSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = PanSwButtonForeground;
        }
        public void PFLLightColourSetter(object sender, ByteExEventArgs e)
        {
            this.PFLLightForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_ORANGE);
            LEDColour[e.index] = PFLLightForeground;
        }
        public void PhaseSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.PhaseSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = PhaseSwButtonForeground;
        }
        public override void PrevSlotCmd(object param)
        {
            SelectPrevSlot();
        }
        public void RecallSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.RecallSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = RecallSwButtonForeground;
        }
        /// <summary>
        /// Clears the inherited captured dictionary before copying, so keys that are no longer
        /// present in EncoderSegments do not survive in the snapshot.
        /// </summary>
        public override void SaveEncoderSegments()
        {
            this.CapturedEncoderSegments.Clear();
            foreach (var de in this.EncoderSegments)
            {
                this.CapturedEncoderSegments[de.Key] = de.Value;
            }
        }
        /// <summary>
        /// Copies only the first FaderStripCount values. Any further entries in the arrays keep
        /// their earlier snapshot.
        /// </summary>
        public override void SaveFaders()
        {
            for (int faderNumber = 0; faderNumber < FaderStripCount; faderNumber++)
            {
                int faderValue = this.FaderValue[faderNumber];
                this.capturedFaderValue[faderNumber] = faderValue;
            }
        }
        /// <summary>
        /// Fills the glow snapshot that GetCapturedFaderGlowColour and
        /// BuildTestsForChangedFaderGlows read.
        /// </summary>
        public override void SaveFaderGlows()
        {
            for (int faderNumber = 0; faderNumber < FaderStripCount; faderNumber++)
            {
                eLedColours colour = faderGlowColour[faderNumber];
                this.capturedFaderGlowColour[faderNumber] = colour;
            }
        }

        /// <summary>
        /// The next slot comes from VirtualSiInterface, given the current slot, the strip count and
        /// the per-layer fader count for the configured console type. The result is then pressed as
        /// a select switch.
        /// </summary>
        public void SelectNextSlot()
        {
            SelectNewSlot(VirtualSiInterface.GetNextSlot(currentSlot, FaderStripCount, VirtualSiInterface.GetLayerFaderCountFromConsoleType(VirtualSiInterface.ConsoleType)));
        }
        public void SelectPrevSlot()
        {
            SelectNewSlot(VirtualSiInterface.GetPrevSlot(currentSlot, FaderStripCount, VirtualSiInterface.GetLayerFaderCountFromConsoleType(VirtualSiInterface.ConsoleType)));
        }
        /// <summary>
        /// Forwards the fader message to the comms object with a null sender.
        /// </summary>
        public override void SendFaderValue(FaderMessageEventArgs e)
        {
            IStratComms.SendFaderValueHCA(null, e);
        }
        /// <summary>
        /// Writes through the EncoderSegments property, adding the index on first sight and
        /// overwriting it afterwards.
        /// </summary>
        public void SetEncoderSegments(object sender, LongExEventArgs args)
        {
            this.EncoderSegments[args.index] = args.data;
        }
        /// <summary>
        /// Handles the select switches. On data 1 it sets currentSlot and copies that strip's on
        /// and solo colours into the fat-channel foregrounds, so the on and solo LEDs must already
        /// be stored for the strip to show correctly.
        /// </summary>
        private void ProcessChannelSelData(object sender, ByteExEventArgs e)
        {
            LEDColour[e.index] = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_ORANGE);
            if (e.data == 1)
            {
                // For example, e.index 130 gives slot 8. The fat channel then reads the on colour
                // from LEDColour[98] and the solo colour from LEDColour[162].
                currentSlot = e.index - 122;

                int foo = 90 + currentSlot;
                this.FatChannelOnSwButtonForeground = LEDColour[foo];

                // 154 matches the offset that SetSoloSwButtonColour subtracts, in the same way
                // that 90 matches SetOnSwButtonColour.
                int bar = 154 + currentSlot;
                this.FatChannelSoloSwButtonForeground = LEDColour[bar];
            }
        }
        /// <summary>
        /// Maps the device glow code onto the display palette and stores it per fader. For example,
        /// e.index equal to FaderOffset + 5 with the orange code sets faderGlowColour[5] to orange.
        /// </summary>
        public void SetFaderGlowColour(object sender, ByteExEventArgs e)
        {
            // e.index must lie from FaderOffset up to FaderOffset plus the array length minus one,
            // or the array write below throws.
            int fader = e.index - FaderOffset;
            eLedColours faderGlowColourValue = eLedColours.TRI_SW_COLOUR_OFF;
            // Codes not listed keep the initial OFF value, so an unknown code clears the glow
            // rather than leaving the previous colour.
            switch ((nsLedConfiguration.ELedColour)e.data)
            {
                // The plain ON code is shown as red. Magenta and cyan map to the palette's purple
                // and light cyan.
                case nsLedConfiguration.ELedColour.E_LED_COLOUR_ON:
                    faderGlowColourValue = eLedColours.TRI_SW_COLOUR_RED;
                    break;
                case nsLedConfiguration.ELedColour.E_LED_COLOUR_FADERGLOW_ORANGE:
                    faderGlowColourValue = eLedColours.TRI_SW_COLOUR_ORANGE;
                    break;
                case nsLedConfiguration.ELedColour.E_LED_COLOUR_FADERGLOW_GREEN:
                    faderGlowColourValue = eLedColours.TRI_SW_COLOUR_GREEN;
                    break;
                case nsLedConfiguration.ELedColour.E_LED_COLOUR_FADERGLOW_YELLOW:
                    faderGlowColourValue = eLedColours.TRI_SW_COLOUR_YELLOW;
                    break;
                case nsLedConfiguration.ELedColour.E_LED_COLOUR_FADERGLOW_MAGENTA:
                    faderGlowColourValue = eLedColours.TRI_SW_COLOUR_PURPLE;
                    break;
                case nsLedConfiguration.ELedColour.E_LED_COLOUR_FADERGLOW_CYAN:
                    faderGlowColourValue = eLedColours.TRI_SW_COLOUR_LT_CYAN;
                    break;
                case nsLedConfiguration.ELedColour.E_LED_COLOUR_FADERGLOW_WHITE:
                    faderGlowColourValue = eLedColours.TRI_SW_COLOUR_WHITE;
                    break;
                case nsLedConfiguration.ELedColour.E_LED_COLOUR_OFF:
                    faderGlowColourValue = eLedColours.TRI_SW_COLOUR_OFF;
                    break;
            }
            this.faderGlowColour[fader] = faderGlowColourValue;
        }
        /// <summary>
        /// Uses the event's faderNumber rather than its index, so the value lands at the fader
        /// position the event reports.
        /// </summary>
        public void SetFaderValue(object sender, WordExEventArgs e)
        {
            this.FaderValue[e.faderNumber] = e.data;
        }
        /// <summary>
        /// The three follow handlers only update LEDColour. Bus, matrix and FX switches differ only
        /// in the colour passed to the converter.
        /// </summary>
        public void SetFollowBusSwButtonColour(object sender, ByteExEventArgs e)
        {
            LEDColour[e.index] = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_YELLOW);
        }
        public void SetFollowFxSwButtonColour(object sender, ByteExEventArgs e)
        {
            LEDColour[e.index] = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_BLUE);
        }
        public void SetFollowMtxSwButtonColour(object sender, ByteExEventArgs e)
        {
            LEDColour[e.index] = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_ORANGE);
        }
        /// <summary>
        /// Always stores the strip's colour. The fat-channel on foreground is refreshed only when
        /// this strip is the current slot, so a strip that is not current changes without affecting
        /// the fat channel.
        /// </summary>
        public void SetOnSwButtonColour(object sender, ByteExEventArgs e)
        {
            LEDColour[e.index] = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_GREEN, eLedColours.TRI_SW_COLOUR_RED);
            int strip = e.index - 90;
            if (currentSlot == strip)
            {
                this.FatChannelOnSwButtonForeground = LEDColour[e.index];
            }
        }
        /// <summary>
        /// Same pattern as the on handler, but with offset 154 and the fat-channel solo foreground.
        /// For example, e.index 160 is strip 6.
        /// </summary>
        public void SetSoloSwButtonColour(object sender, ByteExEventArgs e)
        {
            LEDColour[e.index] = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_ORANGE);
            int strip = e.index - 154;
            if (currentSlot == strip)
            {
                this.FatChannelSoloSwButtonForeground = LEDColour[e.index];
            }
        }
        public void SIPLightColourSetter(object sender, ByteExEventArgs e)
        {
            this.SIPLightForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_RED);
            LEDColour[e.index] = SIPLightForeground;
        }
        public void SoloClrSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.SoloClrSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_RED);
            LEDColour[e.index] = SoloClrSwButtonForeground;
        }
        public void StoreSwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.StoreSwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_WHITE);
            LEDColour[e.index] = StoreSwButtonForeground;
        }
        /// <summary>
        /// Simulates a press and release of the select switch for newSlot. It does not set
        /// currentSlot itself; within this class that happens only when a select handler receives
        /// data 1.
        /// </summary>
        private void SelectNewSlot(int newSlot)
        {
            // Select switches start at SwitchTags[FaderStripCount], so slot 5 presses
            // SwitchTags[37].
            string newTag = VirtualSiInterface.IStratComms.SwitchTags[FaderStripCount + newSlot];
            VirtualSiInterface.SwitchDown(newTag);
            // Blocks the calling thread for about a millisecond, so the down and up calls are not
            // issued back to back.
            Thread.Sleep(1);
            VirtualSiInterface.SwitchUp(newTag);
        }
        /// <summary>
        /// Acts only on a CommandBlock with a non-empty commandTag. Any other param, including
        /// null, is ignored without error.
        /// </summary>
        public override void SwitchCmd(object param)
        {
            if (param != null && param is CommandBlock)
            {
                CommandBlock block = (CommandBlock)param;
                if (block.commandTag != null && block.commandTag != null && !String.IsNullOrEmpty(block.commandTag))
                {
                    SwitchMsg(block.commandTag, block.switchState);
                }
                
            }
        }
        /// <summary>
        /// param must be null or a boxed bool, because a non-null value of another type fails the
        /// cast. Null and false both release the switch, and only true presses it.
        /// </summary>
        private void SwitchMsg(string tag, object param)
        {
            if (param != null && (bool)param == true)
            {
                VirtualSiInterface.SwitchDown(tag);
            }
            else
            {
                VirtualSiInterface.SwitchUp(tag);
            }
        }
        /// <summary>
        /// The four tap setters share the blue colour and differ only in the foreground they
        /// update.
        /// </summary>
        public void Tap01SwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.Tap01SwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_BLUE);
            LEDColour[e.index] = Tap01SwButtonForeground;
        }
        public void Tap02SwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.Tap02SwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_BLUE);
            LEDColour[e.index] = Tap02SwButtonForeground;
        }
        public void Tap03SwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.Tap03SwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_BLUE);
            LEDColour[e.index] = Tap03SwButtonForeground;
        }
        public void Tap04SwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.Tap04SwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_BLUE);
            LEDColour[e.index] = Tap04SwButtonForeground;
        }
        public void V48SwButtonColourSetter(object sender, ByteExEventArgs e)
        {
            this.V48SwButtonForeground = ConvertStateToLedColour(e.data, eLedColours.TRI_SW_COLOUR_RED);
            LEDColour[e.index] = V48SwButtonForeground;
        }
    }






}
