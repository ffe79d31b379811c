/*
 * Mirrors the live state of a surface into fields. The constructor subscribes handlers on
 * VirtualSiInterface.IStratComms for the switches, encoders and faders and for four named buttons,
 * and each handler writes the incoming value into the matching array, dictionary or property. The
 * Save methods copy that live state into captured fields, and the BuildTestsFor methods compare
 * live against captured, returning one text line per difference, so a Save call must come before
 * the changes whose tests are wanted. Switch presses from the view arrive through SwitchCmd and go
 * out as SwitchDown or SwitchUp.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using VCommon;

namespace VirtualSix
{
    public class SiViewModel : XSiViewModel
    {
        /// <summary>
        /// Tags of the four buttons whose colours arrive as plain byte objects rather than as
        /// indexed switch data; the constructor subscribes them and the matching properties expose
        /// the same strings.
        /// </summary>
        private const string applySwString = "ApplySw";
        private const string backSwString = "BackSw";
        private const string cueListSwString = "CueListSw";
        private const string menuSwString = "MenuSw";

        /// <summary>
        /// Emits "IsFader &lt;tag&gt; &lt;value&gt;" for each fader whose live value differs from
        /// the one stored by SaveFaders; for example, if fader 0 was captured at 0 and now reads
        /// 512, the line is IsFader, then FaderTags[0], then 512. An empty list means no fader
        /// changed.
        /// </summary>
        public override List<string> BuildTestsForChangedFaders()
        {
            List<string> tests = new List<string>();
            for (int i = 0; i < Enum.GetValues(typeof(ESiFader)).Length; i++)
            {
                int v = faderValue[i];
                if (v != capturedFaderValue[i])
                {
                    string FaderIdStr = VirtualSiInterface.IStratComms.FaderTags[i];
                    tests.Add("IsFader " + FaderIdStr + " " + v);
                }
            }
            return tests;
        }

        /// <summary>
        /// Same comparison for the glow colours saved by SaveFaderGlows, naming the colour through
        /// XSiViewModel.ColourNameFromLedColour.
        /// </summary>
        public override List<string> BuildTestsForChangedFaderGlows()
        {
            List<string> tests = new List<string>();
            for (int i = 0; i < Enum.GetValues(typeof(ESiFader)).Length; i++)
            {
                MHxD.eLedColours c = faderGlowColour[i];
                if (c != capturedFaderGlowColour[i])
                {
                    string FaderIdStr = VirtualSiInterface.IStratComms.FaderTags[i];
                    tests.Add("IsGlow " + FaderIdStr + " " + XSiViewModel.ColourNameFromLedColour(c));
                }
            }
            return tests;
        }

        public override MHxD.eLedColours GetFaderGlowColour(int fader)
        {
            return faderGlowColour[fader];
        }

        public override MHxD.eLedColours GetCapturedFaderGlowColour(int fader)
        {
            return capturedFaderGlowColour[fader];
        }

        /// <summary>
        /// Live and captured copies; every array is sized by the number of ESiFader values, so
        /// fader indexes run from 0 to that count minus one.
        /// </summary>
        private Dictionary<int, EncoderLightsBitfield> capturedEncoderLights
                                        = new Dictionary<int, EncoderLightsBitfield>();
        private int[] capturedFaderValue = new int[Enum.GetValues(typeof(ESiFader)).Length];
        private Dictionary<int, OLedSubObjsBitfield> capturedOLedValues = new Dictionary<int, OLedSubObjsBitfield>();
        private Dictionary<int, EncoderLightsBitfield> encoderLights = new Dictionary<int, EncoderLightsBitfield>();
        private Dictionary<int, long> encoderSegments = new Dictionary<int, long>();
        private int[] faderValue = new int[Enum.GetValues(typeof(ESiFader)).Length];
        private MHxD.eLedColours[] capturedFaderGlowColour = new MHxD.eLedColours[Enum.GetValues(typeof(ESiFader)).Length];
        private MHxD.eLedColours[] faderGlowColour = new MHxD.eLedColours[Enum.GetValues(typeof(ESiFader)).Length];

        /// <summary>
        /// Registers the handlers that keep the live fields current: every switch from
        /// E_SWITCH_ON_L01 to E_SWITCH_ZERO_OVR inclusive feeds LedColourSetter, each encoder tag
        /// feeds both its segment value and its light bits, and the first 52 fader tags feed
        /// SetFaderValue.
        /// </summary>
        public SiViewModel()
        {
            for (ESiSwitch i = ESiSwitch.E_SWITCH_ON_L01; i <= ESiSwitch.E_SWITCH_ZERO_OVR; i++)
            {
                VirtualSiInterface.IStratComms.connByteExObjToFunc(VirtualSiInterface.IStratComms.GetSwitchTag((int)i), LedColourSetter);
            }
            for (ESiEncoder i = ESiEncoder.E_ENCODER_L01; i <= ESiEncoder.E_ENCODER_FCUT; i++)
            {
                string tag = VirtualSiInterface.IStratComms.GetEncoderTag((int)i);
                VirtualSiInterface.IStratComms.connLongExObjToFunc(tag, SetEncoderSegments);
                VirtualSiInterface.IStratComms.connBytePairExObjToFunc(tag, SetEncoderLights);
            }
            for (int i = 0; i < 52; i++)
            {
                VirtualSiInterface.IStratComms.connWordExObjToFunc(VirtualSiInterface.IStratComms.FaderTags[i], SetFaderValue);
            }
            VirtualSiInterface.IStratComms.connByteObjToFunc(menuSwString, MenuSwButtonColourSetter);
            VirtualSiInterface.IStratComms.connByteObjToFunc(cueListSwString, CueListSwButtonColourSetter);
            VirtualSiInterface.IStratComms.connByteObjToFunc(backSwString, BackSwButtonColourSetter);
            VirtualSiInterface.IStratComms.connByteObjToFunc(applySwString, ApplySwButtonColourSetter);
        }

        public string ApplySwString
        {
            get { return applySwString; }
        }

        public string BackSwString
        {
            get { return backSwString; }
        }

        public override Dictionary<int, EncoderLightsBitfield> CapturedEncoderLights
        {
            get { return capturedEncoderLights; }
        }

        public override Dictionary<int, OLedSubObjsBitfield> CapturedOLedValues
        {
            get { return capturedOLedValues; }
        }

        public string CueListSwString
        {
            get { return cueListSwString; }
        }

        public override Dictionary<int, EncoderLightsBitfield> EncoderLights
        {
            get { return encoderLights; }
        }

        /// <summary>
        /// The setter replaces the whole collection; the Save and Build methods read through the
        /// property or its backing field, so they follow the replacement.
        /// </summary>
        public override Dictionary<int, long> EncoderSegments
        {
            get { return encoderSegments; }
            set { encoderSegments = value; }
        }

        public override int[] FaderValue
        {
            get { return faderValue; }
            set { faderValue = value; }
        }

        public string MenuSwString
        {
            get { return menuSwString; }
        }

        /// <summary>
        /// Each of the four button handlers casts the incoming byte to MHxD.eLedColours and stores
        /// it in that button's foreground property.
        /// </summary>
        public void ApplySwButtonColourSetter(object sender, ByteEventArgs e)
        {
            ApplySwButtonForeground = (MHxD.eLedColours)(e.data);
        }

        public void BackSwButtonColourSetter(object sender, ByteEventArgs e)
        {
            BackSwButtonForeground = (MHxD.eLedColours)(e.data);
        }

        /// <summary>
        /// Checks every encoder index below EncoderCount; WriteEncoderLightsTest skips those with
        /// no live entry.
        /// </summary>
        public override List<string> BuildTestsForChangedEncoderLights()
        {
            List<string> tests = new List<string>();
            for (int i = 0; i < VirtualSiInterface.IStratComms.EncoderCount; i++)
            {
                WriteEncoderLightsTest(i, ref tests);
            }
            return tests;
        }

        /// <summary>
        /// Delegates the per-encoder comparison to WriteEncoderTest, passing
        /// VirtualConstants.EncoderSegmentsSi.
        /// </summary>
        public override List<string> BuildTestsForChangedEncoderSegments()
        {

            List<string> tests = new List<string>();
            for (int i = 0; i < VirtualSiInterface.IStratComms.EncoderCount; i++)
            {
                WriteEncoderTest(i, VirtualConstants.EncoderSegmentsSi, ref tests);
            }
            return tests;
        }

        public override List<string> BuildTestsForChangedOLeds()
        {
            List<string> tests = new List<string>();
            for (int i = 0; i < VirtualSiInterface.OLedCountSi; i++)
            {
                WriteOLedTests(i, ref tests);
            }
            return tests;
        }

        public void CueListSwButtonColourSetter(object sender, ByteEventArgs e)
        {
            CueListSwButtonForeground = (MHxD.eLedColours)(e.data);
        }

        /// <summary>
        /// Stores every switch colour in LEDColour by switch index; switches in the fader glow
        /// range are also mirrored into faderGlowColour at their offset from
        /// E_SWITCH_FADERGLOW_L01, so E_SWITCH_FADERGLOW_L01 itself lands in slot 0 and the next
        /// switch in slot 1. The glow Save and Build methods read only that mirror.
        /// </summary>
        public void LedColourSetter(object sender, ByteExEventArgs e)
        {
            LEDColour[e.index] = ((MHxD.eLedColours)e.data);
            if (e.index >= (int)ESiSwitch.E_SWITCH_FADERGLOW_L01 && e.index <= (int)ESiSwitch.E_SWITCH_FADERGLOW_R16)
            {
                faderGlowColour[e.index - (int)ESiSwitch.E_SWITCH_FADERGLOW_L01] = (MHxD.eLedColours)e.data;
            }
        }

        public void MenuSwButtonColourSetter(object sender, ByteEventArgs e)
        {
            MenuSwButtonForeground = (MHxD.eLedColours)(e.data);
        }

        /// <summary>
        /// Clears the captured set before copying, so an encoder that has left the live set does
        /// not keep a stale captured entry.
        /// </summary>
        public override void SaveEncoderLights()
        {
            CapturedEncoderLights.Clear();
            foreach (KeyValuePair<int, EncoderLightsBitfield> i in EncoderLights)
            {
                CapturedEncoderLights[i.Key] = i.Value;
            }
        }

        public override void SaveEncoderSegments()
        {
            CapturedEncoderSegments.Clear();
            foreach (KeyValuePair<int, long> kv in EncoderSegments)
            {
                CapturedEncoderSegments[kv.Key] = kv.Value;
            }
        }

        /// <summary>
        /// Copies value by value into capturedFaderValue rather than sharing the array, so later
        /// live changes do not alter the snapshot.
        /// </summary>
        public override void SaveFaders()
        {
            for (int i = 0; i < Enum.GetValues(typeof(ESiFader)).Length; i++)
            {
                int v = FaderValue[i];
                capturedFaderValue[i] = v;
            }
        }

        public override void SaveFaderGlows()
        {
            for (int i = 0; i < Enum.GetValues(typeof(ESiFader)).Length; i++)
            {
                MHxD.eLedColours c = faderGlowColour[i];
                capturedFaderGlowColour[i] = c;
            }
        }

        /// <summary>
        /// Snapshots both parts of the OLed state: the sub-object values dictionary and the text
        /// grid.
        /// </summary>
        public override void SaveOLeds()
        {
            SaveOLedValues();
            SaveOLedTexts();
        }

        /// <summary>
        /// Forwards to SendFaderValueHCA with a null sender.
        /// </summary>
        public override void SendFaderValue(FaderMessageEventArgs e)
        {
            VirtualSiInterface.IStratComms.SendFaderValueHCA(null, e);
        }

        /// <summary>
        /// Updates one light field chosen by e.type: the value read by TryGetValue is changed and
        /// then written back under e.index, so the dictionary ends up holding the updated value. An
        /// e.type that matches none of the four ButtonType cases stores the entry unchanged.
        /// </summary>
        public void SetEncoderLights(object sender, BytePairExEventArgs e)
        {
            EncoderLights.TryGetValue(e.index, out EncoderLightsBitfield encoder);
            switch (e.type)
            {
                case (byte)ButtonType.ZerodB:
                    encoder.zerodB = e.data;
                    break;
                case (byte)ButtonType.Center:
                    encoder.centre = e.data;
                    break;
                case (byte)ButtonType.Pre:
                    encoder.PRE = e.data;
                    break;
                case (byte)ButtonType.On:
                    encoder.ON = e.data;
                    break;
                default:
                    break;
            }
            EncoderLights[e.index] = encoder;
        }

        public void SetEncoderSegments(object sender, LongExEventArgs args)
        {
            EncoderSegments[args.index] = args.data;
        }

        /// <summary>
        /// e.faderNumber indexes FaderValue directly, so it must lie inside the array built from
        /// the ESiFader count.
        /// </summary>
        public void SetFaderValue(object sender, WordExEventArgs e)
        {
            FaderValue[e.faderNumber] = e.data;
        }

        /// <summary>
        /// Ignores anything other than a CommandBlock, including null.
        /// </summary>
        public override void SwitchCmd(object param)
        {
            if (param != null && param is CommandBlock)
            {
                CommandBlock cb = (CommandBlock)param;
                SwitchMsg(cb.commandTag, cb.switchState);
            }
        }

        /// <summary>
        /// Only encoders with a live entry are compared; one with no captured entry is compared
        /// against the default value that TryGetValue gives. Up to four lines are added per
        /// encoder, in the order Centre, ON, PRE, ZerodB, each carrying the live value.
        /// </summary>
        protected void WriteEncoderLightsTest(int encoderId, ref List<string> tests)
        {
            if (EncoderLights.ContainsKey(encoderId))
            {
                string enc = VirtualSiInterface.IStratComms.GetEncoderTag(encoderId);
                EncoderLightsBitfield encLights = EncoderLights[encoderId];
                EncoderLightsBitfield captured;
                CapturedEncoderLights.TryGetValue(encoderId, out captured);
                if (encLights.centre != captured.centre)
                {
                    tests.Add("IsEncoderLight " + enc + " Centre " + encLights.centre);
                }
                if (encLights.ON != captured.ON)
                {
                    tests.Add("IsEncoderLight " + enc + " ON " + encLights.ON);
                }
                if (encLights.PRE != captured.PRE)
                {
                    tests.Add("IsEncoderLight " + enc + " PRE " + encLights.PRE);
                }
                if (encLights.zerodB != captured.zerodB)
                {
                    tests.Add("IsEncoderLight " + enc + " ZerodB " + encLights.zerodB);
                }
            }
        }

        /// <summary>
        /// Copies the text grid cell by cell, OLedCountSi rows by OLedLines lines.
        /// </summary>
        private void SaveOLedTexts()
        {
            for (int i = 0; i < VirtualSiInterface.OLedCountSi; i++)
            {
                for (int line = 0; line < VirtualConstants.OLedLines; line++)
                {
                    CapturedOLedSubObjsText[i, line] = OLedSubObjsText[i, line];
                }
            }
        }

        private void SaveOLedValues()
        {
            CapturedOLedValues.Clear();
            foreach (KeyValuePair<int, OLedSubObjsBitfield> i in OLedSubObjValues)
            {
                CapturedOLedValues[i.Key] = i.Value;
            }
        }

        /// <summary>
        /// A non-null true presses the switch, while null or false releases it; a non-null param
        /// that is not a Boolean makes the cast throw.
        /// </summary>
        private void SwitchMsg(string tag, object param)
        {
            if (param != null && (Boolean)param)
            {
                VirtualSiInterface.SwitchDown(tag);
            }
            else
            {
                VirtualSiInterface.SwitchUp(tag);
            }
        }
    }
}
