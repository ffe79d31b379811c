/*
 * The base of the console view models (SiViewModel, ZenleLixViewModel), and the DataContext of the
 * touchscreens. It holds what the engine last reported for the surface: the colour of every LED
 * (LEDColour, indexed like the strategy's LED tags), the named switch and light foregrounds the
 * touchscreen buttons bind to, fader values and glows, encoder lights and segments, and the OLED
 * sub-object texts and values. Changes to the colours are announced, so bound controls repaint.
 * For the test harness, each Save* method copies the current values into their Captured* copy, and
 * each BuildTestsForChanged* method writes one test statement, in the form TestCaseStatementParser
 * reads, for every value that differs from its copy.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using MHxD;
using VCommon;
using VCommon.HAL;

namespace VirtualSix
{
    public abstract class XSiViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// These masks and shifts split the int index the engine sends with OLED data. The
        /// parameter group is index &gt;&gt; 24, the display line is (index &amp; 0xFF00) &gt;&gt;
        /// 8, and a sub-object parameter is (index &amp; 0x00FFFF00) &gt;&gt; 8, which is bits 8 to
        /// 23.
        /// </summary>
        private const int LineMask = 0x0000FF00;
        private const int ParameterGroupShift = 24;
        private const int ParameterMask = 0x00FFFF00;
        private const int ParameterShift = 8;
        /// <summary>
        /// Only the low four bits of a switch state byte count: 0x12 gives state 2 and 0x10 gives
        /// state 0.
        /// </summary>
        private const int StateMask = 0x0F;

        /// <summary>
        /// The OLED sub-object each eChannelStatus value (the index) reports.
        /// </summary>
        private static readonly OLedSubObjType[] channelStatusSubObjs = {
            OLedSubObjType.V48, OLedSubObjType.BUS, OLedSubObjType.COMP, OLedSubObjType.DELAY,
            OLedSubObjType.EQ, OLedSubObjType.FILTER, OLedSubObjType.GATE, OLedSubObjType.LR,
            OLedSubObjType.C, OLedSubObjType.LRC, OLedSubObjType.LCR, OLedSubObjType.PHASE,
            OLedSubObjType.INSERT };

        /// <summary>
        /// The Captured* fields change only when a Save* method runs. Before the first save they
        /// are empty or all default, so a Write tests run at that point reports every value that
        /// differs from the default.
        /// </summary>
        private Dictionary<int, EncoderLightsBitfield> capturedEncoderLights = new Dictionary<int, EncoderLightsBitfield>();
        private Dictionary<int, long> capturedEncoderSegments = new Dictionary<int, long>();
        private eLedColours[] capturedLEDColour;
        private string[,] capturedOLedSubObjsText;
        private Dictionary<int, OLedSubObjsBitfield> capturedOLedValues = new Dictionary<int, OLedSubObjsBitfield>();
        /// <summary>
        /// Keyed by each foreground property's own name; an entry appears only once that property
        /// has been set.
        /// </summary>
        private ObservableDictionary<string, eLedColours> dictSwitchForeground = new ObservableDictionary<string, eLedColours>();
        private Dictionary<int, EncoderLightsBitfield> encoderLights = new Dictionary<int, EncoderLightsBitfield>();
        /// <summary>
        /// Sized once in the constructor. Its length must match capturedLEDColour for SaveLeds and
        /// BuildTestsForChangedLeds to line up.
        /// </summary>
        private ObservableCollection<eLedColours> ledColour;
        /// <summary>
        /// One row per OLED and one column per line, with column 0 for LINE1. A line never set is
        /// null.
        /// </summary>
        private string[,] oLedSubObjsText;
        /// <summary>
        /// Written only by SetOLedSubObjValue. An OLED with no entry reads as the default value.
        /// </summary>
        private Dictionary<int, OLedSubObjsBitfield> oLedSubObjValues = new Dictionary<int, OLedSubObjsBitfield>();

        /// <summary>
        /// VirtualSiInterface.IStratComms must already be set, because the LED count comes from it.
        /// </summary>
        protected XSiViewModel()
        {
            int ledCount = VirtualSiInterface.IStratComms.LedCount;
            // Seeded with ledCount default entries so LEDs can be set by index straight away; the
            // captured array gets the same length.
            ledColour = new ObservableCollection<eLedColours>(new eLedColours[ledCount]);
            capturedLEDColour = new eLedColours[ledCount];
            // Both OLED text tables are OLedCountSi rows by OLedLines columns, so SaveOLeds can
            // copy one onto the other cell for cell.
            oLedSubObjsText = new string[VirtualSiInterface.OLedCountSi, VirtualConstants.OLedLines];
            capturedOLedSubObjsText = new string[VirtualSiInterface.OLedCountSi, VirtualConstants.OLedLines];
            // Each command forwards its parameter to a virtual or abstract method, so each derived
            // view model decides what a press does.
            SwitchCommand = new RelayCommand(SwitchCmd);
            NextSlotCommand = new RelayCommand(NextSlotCmd);
            PrevSlotCommand = new RelayCommand(PrevSlotCmd);
        }

        /// <summary>
        /// The kinds of encoder light, as the engine numbers them in the encoder LED callback.
        /// </summary>
        public enum ButtonType
        {
            /// <summary>
            /// These members have no explicit values, so they are numbered 0 to 3 in this order;
            /// reordering them changes the numbers.
            /// </summary>
            ZerodB,
            Center,
            Pre,
            On
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties
        /// <summary>
        /// Virtual, and the base save and compare code reads it only through this property, so an
        /// override replaces the storage for both.
        /// </summary>
        public virtual Dictionary<int, EncoderLightsBitfield> CapturedEncoderLights
        {
            get { return capturedEncoderLights; }
        }

        /// <summary>
        /// WriteEncoderTest treats an encoder missing here as having every segment dark.
        /// </summary>
        public Dictionary<int, long> CapturedEncoderSegments
        {
            get { return capturedEncoderSegments; }
        }

        public eLedColours[] CapturedLEDColour
        {
            get { return capturedLEDColour; }
        }

        public string[,] CapturedOLedSubObjsText
        {
            get { return capturedOLedSubObjsText; }
        }

        public virtual Dictionary<int, OLedSubObjsBitfield> CapturedOLedValues
        {
            get { return capturedOLedValues; }
        }

        /// <summary>
        /// The switch and light foregrounds below, under their property names.
        /// </summary>
        public ObservableDictionary<string, eLedColours> DictSwitchForeground
        {
            get { return dictSwitchForeground; }
            // Replacing the whole dictionary raises PropertyChanged only for DictSwitchForeground
            // itself, not for each named foreground property.
            set
            {
                dictSwitchForeground = value;
                OnPropertyChanged();
            }
        }

        public virtual Dictionary<int, EncoderLightsBitfield> EncoderLights
        {
            get { return encoderLights; }
        }

        /// <summary>
        /// A per-encoder bitmask of lit segments, where bit n is segment n + 1 in the written
        /// tests.
        /// </summary>
        public abstract Dictionary<int, long> EncoderSegments { get; set; }

        public abstract int[] FaderValue { get; set; }

        public ObservableCollection<eLedColours> LEDColour
        {
            get { return ledColour; }
        }

        public ICommand NextSlotCommand { get; private set; }

        public string[,] OLedSubObjsText
        {
            get { return oLedSubObjsText; }
        }

        public Dictionary<int, OLedSubObjsBitfield> OLedSubObjValues
        {
            get { return oLedSubObjValues; }
        }

        public ICommand PrevSlotCommand { get; private set; }

        /// <summary>
        /// Executed by the touchscreen buttons with a <see cref="CommandBlock"/>.
        /// </summary>
        public ICommand SwitchCommand { get; private set; }
        #endregion

        #region Switch and light foregrounds
        /// <summary>
        /// Each property passes its own name through CallerMemberName, which becomes both the
        /// dictionary key and the name announced. For example, setting AFLLightForeground stores
        /// the colour under "AFLLightForeground" and raises PropertyChanged for that name. A
        /// property never set reads as default(eLedColours), and renaming a property changes its
        /// key.
        /// </summary>
        public eLedColours AFLLightForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours AltSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours ApplySwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours BackSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours ClearSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours CompSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours CueListSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours DefaultSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours EQSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours FadersBusSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours FadersGeqHiSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours FadersGeqLoSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours FadersMtxSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours FatChannelOnSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours FatChannelSoloSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours FiltSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours GainSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours GateSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours InASwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours InBSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours InHPFOnOffSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours InsertSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours LastSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours LexSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours LROnSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours LRSelSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours LRSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours MenuSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours MonoOnSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours MonoSelSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours MonoSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours Mute01SwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours Mute02SwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours Mute03SwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours Mute04SwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours MuteSetupSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours NavDownSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours NavUpSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours NextSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours PanSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours PFLLightForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours PhaseSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours RecallSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours SIPLightForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours SoloClrSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours StageBox01ButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours StageBox02ButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours StageBox03ButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours StageBox04ButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours StoreSwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours Tap01SwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours Tap02SwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours Tap03SwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours Tap04SwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        public eLedColours V48SwButtonForeground { get { return GetForeground(); } set { SetForeground(value); } }
        #endregion

        #region Colour rules
        /// <summary>
        /// The colour name a test statement uses for an LED colour (IsLed, IsGlow).
        /// </summary>
        public static string ColourNameFromLedColour(eLedColours colour)
        {
            // Delegates to LedColoursToResourceConverter, so the name follows that converter's
            // mapping.
            return LedColoursToResourceConverter.ConvertLedColourToString(colour);
        }

        /// <summary>
        /// The colour a single colour switch shows for the state the engine reports: off for 0, else
        /// its colour.
        /// </summary>
        public static eLedColours ConvertStateToLedColour(byte state, eLedColours onColour)
        {
            // Passing the same colour twice makes states 1 to 15 all give onColour: 0x01 and 0x02
            // both light it, while 0x10 is off.
            return ConvertStateToLedColour(state, onColour, onColour);
        }

        /// <summary>
        /// The colour a two colour switch shows for the state the engine reports: off for 0, the
        /// first colour for 1, the second for any other. Only the low four bits are the state, as
        /// ButtonGen reads them.
        /// </summary>
        public static eLedColours ConvertStateToLedColour(byte state, eLedColours onColour, eLedColours secondColour)
        {
            // For example, 0x21 masks to 1 and gives onColour, 0x23 masks to 3 and gives
            // secondColour, and 0x20 masks to 0 and gives off.
            switch (state & StateMask)
            {
                case 0:
                    return eLedColours.TRI_SW_COLOUR_OFF;
                case 1:
                    return onColour;
                default:
                    return secondColour;
            }
        }
        #endregion

        #region Faders, switches and encoders
        /// <summary>
        /// The derived class keeps the glow state; these read one fader's captured and current glow
        /// from it.
        /// </summary>
        public abstract eLedColours GetCapturedFaderGlowColour(int fader);

        public abstract eLedColours GetFaderGlowColour(int fader);

        /// <summary>
        /// Empty here, so NextSlotCommand and PrevSlotCommand do nothing unless a derived view
        /// model overrides these methods.
        /// </summary>
        public virtual void NextSlotCmd(object param)
        {
        }

        public virtual void PrevSlotCmd(object param)
        {
        }

        public void SendEncoderShaftDelta(EncoderMessageEventArgs e)
        {
            // Forwards the shaft delta to the current strategy with a null sender; IStratComms
            // must be set.
            VirtualSiInterface.IStratComms.SendEncoderValueHCA(null, e);
        }

        public abstract void SendFaderValue(FaderMessageEventArgs e);

        /// <summary>
        /// Receives the SwitchCommand parameter; each console view model decides how to turn it
        /// into a switch press.
        /// </summary>
        public abstract void SwitchCmd(object param);
        #endregion

        #region OLEDs
        public string GetOLedSubObjText(int oLedId, OLedSubObjType line)
        {
            // The line is mapped to a column by subtracting LINE1, so LINE1 becomes column 0. The
            // line and oLedId must fall inside the table or the access throws. A line never set
            // reads as an empty string, not null.
            return oLedSubObjsText[oLedId, line - OLedSubObjType.LINE1] ?? string.Empty;
        }

        public uint GetOLedSubObjValue(int oLedId, OLedSubObjType subObj)
        {
            OLedSubObjsBitfield values;
            // A missing OLED leaves the default value in place. A type that SubObjValue has no
            // case for, such as a display line, throws.
            oLedSubObjValues.TryGetValue(oLedId, out values);
            return SubObjValue(ref values, subObj);
        }

        /// <summary>
        /// Keeps a display line the engine sent to an OLED: the index carries the parameter group in
        /// its top byte and the line in bits 8 to 15, as OLED.ProcessStringData reads it.
        /// </summary>
        public void SetOLedSubObjText(int oLedId, string data, int index)
        {
            // Only DISPLAY_STRING indexes are kept and every other group is ignored. For example,
            // a DISPLAY_STRING index holding 2 in bits 8 to 15 stores the text in column 2, which
            // the tests name Line3.
            if ((eParameterGroup)(index >> ParameterGroupShift) == eParameterGroup.DISPLAY_STRING)
            {
                // The line must be below VirtualConstants.OLedLines and oLedId below OLedCountSi,
                // or the store throws.
                oLedSubObjsText[oLedId, (index & LineMask) >> ParameterShift] = data;
            }
        }

        /// <summary>
        /// Keeps a channel status or VCA assignment the engine sent to an OLED, coded as
        /// OLED.ProcessByteExData reads it; other parameter groups are not sub-objects.
        /// </summary>
        public void SetOLedSubObjValue(int oLedId, byte data, int index)
        {
            int parameter = (index & ParameterMask) >> ParameterShift;
            OLedSubObjType subObj;
            switch ((eParameterGroup)(index >> ParameterGroupShift))
            {
                // Channel status parameters index channelStatusSubObjs: parameter 3 is DELAY,
                // parameter 12 is INSERT, and 13 or more is dropped.
                case eParameterGroup.CHANNEL_STATUS:
                    if (parameter >= channelStatusSubObjs.Length)
                    {
                        return;
                    }
                    subObj = channelStatusSubObjs[parameter];
                    break;
                case eParameterGroup.VCA_ASSIGNMENT:
                    // Parameter n becomes VCA1 + n; any value above (int)eVCA.VCA12 is dropped.
                    if (parameter > (int)eVCA.VCA12)
                    {
                        return;
                    }
                    subObj = OLedSubObjType.VCA1 + parameter;
                    break;
                // Other parameter groups carry no sub-object value and change nothing.
                default:
                    return;
            }
            OLedSubObjsBitfield values;
            // The OLED's value is fetched, or the default if it is absent. One field is then set
            // through SubObjValue's reference, and the whole value is stored back, which also adds
            // the entry on first use.
            oLedSubObjValues.TryGetValue(oLedId, out values);
            // Any nonzero byte is stored as 1, so 0x01 and 0xFF both mean on.
            SubObjValue(ref values, subObj) = (data != 0) ? 1u : 0u;
            oLedSubObjValues[oLedId] = values;
        }
        #endregion

        #region Test capture
        /// <summary>
        /// The derived view model builds these; WriteEncoderTest is the shared helper available for
        /// segment statements.
        /// </summary>
        public abstract List<string> BuildTestsForChangedEncoderSegments();

        public abstract List<string> BuildTestsForChangedFaderGlows();

        public abstract List<string> BuildTestsForChangedFaders();

        /// <summary>
        /// Walks only the encoders present now. An encoder missing from the capture is compared
        /// against the default value, so each of its set lights is reported; an encoder present
        /// only in the capture is not reported. Lights are checked in the order Centre, ON, PRE,
        /// ZerodB, one statement each.
        /// </summary>
        public virtual List<string> BuildTestsForChangedEncoderLights()
        {
            List<string> tests = new List<string>();
            foreach (KeyValuePair<int, EncoderLightsBitfield> kv in EncoderLights)
            {
                EncoderLightsBitfield captured;
                CapturedEncoderLights.TryGetValue(kv.Key, out captured);
                // Encoder lights are named with GetEncoderTag, while segment tests use
                // GetEncoderLedTag.
                string enc = VirtualSiInterface.IStratComms.GetEncoderTag(kv.Key);
                if (kv.Value.centre != captured.centre)
                {
                    tests.Add("IsEncoderLight " + enc + " Centre " + kv.Value.centre);
                }
                if (kv.Value.ON != captured.ON)
                {
                    tests.Add("IsEncoderLight " + enc + " ON " + kv.Value.ON);
                }
                if (kv.Value.PRE != captured.PRE)
                {
                    tests.Add("IsEncoderLight " + enc + " PRE " + kv.Value.PRE);
                }
                if (kv.Value.zerodB != captured.zerodB)
                {
                    tests.Add("IsEncoderLight " + enc + " ZerodB " + kv.Value.zerodB);
                }
            }
            return tests;
        }

        public List<string> BuildTestsForChangedLeds()
        {
            List<string> tests = new List<string>();
            // Compares index by index with the capture. A change at index 7, for example, gives
            // "IsLed " + GetLedTag(7) + " " + the new colour's name.
            for (int i = 0; i < LEDColour.Count; i++)
            {
                if (LEDColour[i] != CapturedLEDColour[i])
                {
                    tests.Add("IsLed " + VirtualSiInterface.IStratComms.GetLedTag(i) + " " + ColourNameFromLedColour(LEDColour[i]));
                }
            }
            return tests;
        }

        /// <summary>
        /// Virtual; the base version covers every row of the text table, so OLED ids run from 0 to
        /// OLedCountSi - 1.
        /// </summary>
        public virtual List<string> BuildTestsForChangedOLeds()
        {
            List<string> tests = new List<string>();
            for (int i = 0; i < OLedSubObjsText.GetLength(0); i++)
            {
                WriteOLedTests(i, ref tests);
            }
            return tests;
        }

        public virtual void SaveEncoderLights()
        {
            // Clearing first makes the capture hold exactly the encoders present now, so entries
            // that have gone are dropped.
            CapturedEncoderLights.Clear();
            foreach (KeyValuePair<int, EncoderLightsBitfield> kv in EncoderLights)
            {
                CapturedEncoderLights[kv.Key] = kv.Value;
            }
        }

        /// <summary>
        /// The derived class owns the fader, glow and segment state, so it takes those snapshots
        /// too.
        /// </summary>
        public abstract void SaveEncoderSegments();

        public abstract void SaveFaderGlows();

        public abstract void SaveFaders();

        public void SaveLeds()
        {
            // Requires the captured array to be at least as long as LEDColour, which the
            // constructor arranges.
            LEDColour.CopyTo(CapturedLEDColour, 0);
        }

        public virtual void SaveOLeds()
        {
            // Array.Copy walks both two-dimensional tables in row order, so every OLED line lands
            // in the same cell. The values dictionary is then rebuilt the same way as in
            // SaveEncoderLights.
            Array.Copy(OLedSubObjsText, CapturedOLedSubObjsText, OLedSubObjsText.Length);
            CapturedOLedValues.Clear();
            foreach (KeyValuePair<int, OLedSubObjsBitfield> kv in OLedSubObjValues)
            {
                CapturedOLedValues[kv.Key] = kv.Value;
            }
        }

        /// <summary>
        /// Adds an IsBrightEncoderSegment or IsDarkEncoderSegment statement for each of the first
        /// segmentCount segments of the encoder whose light differs from the captured one.
        /// </summary>
        protected void WriteEncoderTest(int encoderId, int segmentCount, ref List<string> tests)
        {
            long segments;
            // No current entry means no statements for this encoder, even if the capture has one.
            if (!EncoderSegments.TryGetValue(encoderId, out segments))
            {
                return;
            }
            long captured;
            CapturedEncoderSegments.TryGetValue(encoderId, out captured);
            string enc = VirtualSiInterface.IStratComms.GetEncoderLedTag(encoderId);
            for (int segment = 0; segment < segmentCount; segment++)
            {
                // segmentCount must stay at most 64, because a long shift count wraps and 1L << 64
                // is 1 again. For example, segments 0b101 against captured 0b011 with segmentCount
                // 3 gives IsDarkEncoderSegment for segment 2 and IsBrightEncoderSegment for
                // segment 3; segment 1 is unchanged.
                long mask = 1L << segment;
                if ((segments & mask) != (captured & mask))
                {
                    tests.Add(((segments & mask) != 0 ? "IsBrightEncoderSegment " : "IsDarkEncoderSegment ") + enc + " " + (segment + 1));
                }
            }
        }

        /// <summary>
        /// Adds an IsOLed statement for each display line and each sub-object value of the OLED that
        /// differs from the captured one.
        /// </summary>
        protected void WriteOLedTests(int oLedId, ref List<string> tests)
        {
            string oLed = VirtualSiInterface.IStratComms.GetOLedTag(oLedId);
            for (int line = 0; line < VirtualConstants.OLedLines; line++)
            {
                string text = OLedSubObjsText[oLedId, line];
                // Strings compare by value, and a null line equals a null capture, so lines never
                // set produce no test.
                if (text != CapturedOLedSubObjsText[oLedId, line])
                {
                    // The text is wrapped in double quotes so TestHarnessWindow.SplitStatement
                    // reads it as one word even when it contains spaces. A null text becomes empty
                    // quotes, and column 0 is written as Line1.
                    tests.Add("IsOLed " + oLed + " Line" + (line + 1) + " \"" + text + "\"");
                }
            }
            OLedSubObjsBitfield values, captured;
            OLedSubObjValues.TryGetValue(oLedId, out values);
            CapturedOLedValues.TryGetValue(oLedId, out captured);
            // Walks every OLedSubObjType from VCA1 up to invalid, so each type in that range needs
            // a case in SubObjValue or this throws. The statement uses the enum name, for example
            // "IsOLed " + tag + " EQ 1".
            for (OLedSubObjType subObj = OLedSubObjType.VCA1; subObj < OLedSubObjType.invalid; subObj++)
            {
                uint value = SubObjValue(ref values, subObj);
                if (value != SubObjValue(ref captured, subObj))
                {
                    tests.Add("IsOLed " + oLed + " " + subObj + " " + value);
                }
            }
        }
        #endregion

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Reads the event once into a local so the null check and the call use the same
            // delegate; with no subscriber nothing happens.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns a reference into the caller's value, so one switch serves both reading
        /// (GetOLedSubObjValue, WriteOLedTests) and writing (SetOLedSubObjValue). Types without a
        /// field here, such as the display lines, throw.
        /// </summary>
        private static ref uint SubObjValue(ref OLedSubObjsBitfield values, OLedSubObjType subObj)
        {
            switch (subObj)
            {
                case OLedSubObjType.VCA1: return ref values.VCA1;
                case OLedSubObjType.VCA2: return ref values.VCA2;
                case OLedSubObjType.VCA3: return ref values.VCA3;
                case OLedSubObjType.VCA4: return ref values.VCA4;
                case OLedSubObjType.VCA5: return ref values.VCA5;
                case OLedSubObjType.VCA6: return ref values.VCA6;
                case OLedSubObjType.VCA7: return ref values.VCA7;
                case OLedSubObjType.VCA8: return ref values.VCA8;
                case OLedSubObjType.VCA9: return ref values.VCA9;
                case OLedSubObjType.VCA10: return ref values.VCA10;
                case OLedSubObjType.VCA11: return ref values.VCA11;
                case OLedSubObjType.VCA12: return ref values.VCA12;
                case OLedSubObjType.V48: return ref values.V48;
                case OLedSubObjType.PHASE: return ref values.PHASE;
                case OLedSubObjType.DELAY: return ref values.DELAY;
                case OLedSubObjType.FILTER: return ref values.FILTER;
                case OLedSubObjType.GATE: return ref values.GATE;
                case OLedSubObjType.COMP: return ref values.COMP;
                case OLedSubObjType.EQ: return ref values.EQ;
                case OLedSubObjType.BUS: return ref values.BUS;
                case OLedSubObjType.INSERT: return ref values.INSERT;
                case OLedSubObjType.LR: return ref values.LR;
                case OLedSubObjType.C: return ref values.C;
                case OLedSubObjType.LRC: return ref values.LRC;
                case OLedSubObjType.LCR: return ref values.LCR;
                default: throw new ArgumentOutOfRangeException("subObj", subObj, "not an OLED sub-object value");
            }
        }

        private eLedColours GetForeground([CallerMemberName] string propertyName = null)
        {
            eLedColours colour;
            // A name not yet in the dictionary leaves the colour at its default.
            dictSwitchForeground.TryGetValue(propertyName, out colour);
            return colour;
        }

        private void SetForeground(eLedColours colour, [CallerMemberName] string propertyName = null)
        {
            // The indexer adds or replaces the entry, then PropertyChanged is raised under the
            // calling property's name.
            dictSwitchForeground[propertyName] = colour;
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// A command that runs one of the view model's *Cmd methods; it can always execute.
        /// </summary>
        private sealed class RelayCommand : ICommand
        {
            private readonly Action<object> execute;

            public RelayCommand(Action<object> execute)
            {
                this.execute = execute;
            }

            public event EventHandler CanExecuteChanged
            {
                // Subscriptions are ignored: CanExecute never changes, so the event is never
                // raised.
                add { }
                remove { }
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                // Passes the command parameter through unchanged to the wrapped method.
                execute(parameter);
            }
        }
    }
}
