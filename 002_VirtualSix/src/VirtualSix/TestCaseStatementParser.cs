namespace VirtualSix
{
    using System.Collections.Generic;
    using System.Linq;

    public class TestCaseStatementParser {
        private const string TestCaseOledCompBUS = "BUS";
        private const string TestCaseOledCompC = "C";
        private const string TestCaseOledCompCOMP = "COM";
        private const string TestCaseOledCompDELAY = "DEL";
        private const string TestCaseOledCompEQ = "EQ";
        private const string TestCaseOledCompFILTER = "FIL";
        private const string TestCaseOledCompGATE = "GAT";
        private const string TestCaseOledCompINS = "INS";
        private const string TestCaseOledCompLCR = "LCR";
        private const string TestCaseOledCompLINE1 = "L01";
        private const string TestCaseOledCompLINE10 = "L10";
        private const string TestCaseOledCompLINE11 = "L11";
        private const string TestCaseOledCompLINE12 = "L12";
        private const string TestCaseOledCompLINE2 = "L02";
        private const string TestCaseOledCompLINE3 = "L03";
        private const string TestCaseOledCompLINE4 = "L04";
        private const string TestCaseOledCompLINE5 = "L05";
        private const string TestCaseOledCompLINE6 = "L06";
        private const string TestCaseOledCompLINE7 = "L07";
        private const string TestCaseOledCompLINE8 = "L08";
        private const string TestCaseOledCompLINE9 = "L09";
        private const string TestCaseOledCompLR = "LR";
        private const string TestCaseOledCompLRC = "LRC";
        private const string TestCaseOledCompPHASE = "PHA";
        private const string TestCaseOledCompV48 = "V48";
        private const string TestCaseOledCompVCA1 = "V01";
        private const string TestCaseOledCompVCA10 = "V10";
        private const string TestCaseOledCompVCA11 = "V11";
        private const string TestCaseOledCompVCA12 = "V12";
        private const string TestCaseOledCompVCA2 = "V02";
        private const string TestCaseOledCompVCA3 = "V03";
        private const string TestCaseOledCompVCA4 = "V04";
        private const string TestCaseOledCompVCA5 = "V05";
        private const string TestCaseOledCompVCA6 = "V06";
        private const string TestCaseOledCompVCA7 = "V07";
        private const string TestCaseOledCompVCA8 = "V08";
        private const string TestCaseOledCompVCA9 = "V09";
        private const string TestCaseSubObjCentre = "CE";
        private const string TestCaseSubObjON = "ON";
        private const string TestCaseSubObjPRE = "PR";
        private const string TestCaseSubObjZerodB = "ZE";
        private static List<SOLedSubObjNames> oLedSubObjNamesArray;
        private static List<SVerbs> verbArray;

        static TestCaseStatementParser()
        {
            List<SOLedSubObjNames> list1 = new List<SOLedSubObjNames>();
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE1, Raw = "Line1" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE2, Raw = "Line2" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE3, Raw = "Line3" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE4, Raw = "Line4" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE5, Raw = "Line5" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE6, Raw = "Line6" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE7, Raw = "Line7" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE8, Raw = "Line8" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE9, Raw = "Line9" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE10, Raw = "Line10" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE11, Raw = "Line11" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE12, Raw = "Line12" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA1, Raw = "VCA1" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA2, Raw = "VCA2" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA3, Raw = "VCA3" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA4, Raw = "VCA4" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA5, Raw = "VCA5" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA6, Raw = "VCA6" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA7, Raw = "VCA7" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA8, Raw = "VCA8" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA9, Raw = "VCA9" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA10, Raw = "VCA10" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA11, Raw = "VCA11" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA12, Raw = "VCA12" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.BUS, Raw = TestCaseOledCompBUS });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.C, Raw = TestCaseOledCompC });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.COMP, Raw = "COMP" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.DELAY, Raw = "DELAY" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.EQ, Raw = TestCaseOledCompEQ });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.FILTER, Raw = "FILTER" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.GATE, Raw = "GATE" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.INSERT, Raw = "INSERT" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.LCR, Raw = TestCaseOledCompLCR });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.LR, Raw = TestCaseOledCompLR });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.LRC, Raw = TestCaseOledCompLRC });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.PHASE, Raw = "PHASE" });
            list1.Add(new SOLedSubObjNames { Type = OLedSubObjType.V48, Raw = TestCaseOledCompV48 });
            TestCaseStatementParser.oLedSubObjNamesArray = list1;
            List<SVerbs> list2 = new List<SVerbs>();
            list2.Add(new SVerbs { Verb = ETestCaseVerb.Click, Raw = "Click" });
            list2.Add(new SVerbs { Verb = ETestCaseVerb.Comment, Raw = "//" });
            list2.Add(new SVerbs { Verb = ETestCaseVerb.Else, Raw = "Else" });
            list2.Add(new SVerbs { Verb = ETestCaseVerb.End, Raw = "EndIf" });
            list2.Add(new SVerbs { Verb = ETestCaseVerb.If, Raw = "If" });
            list2.Add(new SVerbs { Verb = ETestCaseVerb.IsBrightEncoderSegment, Raw = "IsBrightEncoderSegment" });
            list2.Add(new SVerbs { Verb = ETestCaseVerb.IsDarkEncoderSegment, Raw = "IsDarkEncoderSegment" });
            list2.Add(new SVerbs { Verb = ETestCaseVerb.IsEncoderLight, Raw = "IsEncoderLight" });
            list2.Add(new SVerbs { Verb = ETestCaseVerb.IsFader, Raw = "IsFader" });
            list2.Add(new SVerbs { Verb = ETestCaseVerb.IsGlow, Raw = "IsGlow" });
            list2.Add(new SVerbs { Verb = ETestCaseVerb.IsLed, Raw = "IsLed" });
            list2.Add(new SVerbs { Verb = ETestCaseVerb.IsOLed, Raw = "IsOLed" });
            list2.Add(new SVerbs { Verb = ETestCaseVerb.PressAndHold, Raw = "PressAndHold" });
            list2.Add(new SVerbs { Verb = ETestCaseVerb.Release, Raw = "Release" });
            list2.Add(new SVerbs { Verb = ETestCaseVerb.Rotate, Raw = "Rotate" });
            list2.Add(new SVerbs { Verb = ETestCaseVerb.Slide, Raw = "Slide" });
            list2.Add(new SVerbs { Verb = ETestCaseVerb.Wait, Raw = "Wait" });
            TestCaseStatementParser.verbArray = list2;
        }

        public static TestCaseStatement Parse(List<string> testCaseLineArray)
        {
            TestCaseStatement statement1 = new TestCaseStatement();
            statement1.Action = ParseVerb(testCaseLineArray[0]);
            if (statement1.Action == ETestCaseVerb.invalid)
                return statement1;

            if (testCaseLineArray.Count > 1)
            {
                statement1.ObjectName = testCaseLineArray[1];
                char[] chArray1 = new char[] { ' ', '\t', '"' };
                statement1.ObjectName = statement1.ObjectName.Trim(chArray1);
                statement1.ObjectName = statement1.ObjectName.Replace("/", "\\");
                statement1.ObjectName = statement1.ObjectName.Replace("\\\\", "\\");
                string text1 = statement1.ObjectName;
                switch (statement1.Action)
                {
                    case ETestCaseVerb.Comment:
                        return statement1;
                    case ETestCaseVerb.Slide:
                    case ETestCaseVerb.IsFader:
                    case ETestCaseVerb.IsGlow:
                        statement1.ObjectId = VirtualSiInterface.IStratComms.GetFaderTagId(text1);
                        break;
                    case ETestCaseVerb.Click:
                    case ETestCaseVerb.PressAndHold:
                    case ETestCaseVerb.Release:
			statement1.ObjectId = VirtualSiInterface.IStratComms.SwitchTags.Where(t => t.Value == statement1.ObjectName).Select(t => t.Key).First();
                        break;
                    case ETestCaseVerb.IsLed:
                        statement1.ObjectId = VirtualSiInterface.IStratComms.GetLedTagId(text1);
                        break;
                    case ETestCaseVerb.IsOLed:
                        statement1.ObjectId = VirtualSiInterface.IStratComms.GetOledTagId(text1);
                        break;
                    case ETestCaseVerb.Rotate:
						statement1.ObjectId = VirtualSiInterface.IStratComms.EncoderTags.Where(t => t.Value == statement1.ObjectName).Select(t => t.Key).First();
                        break;
                    case ETestCaseVerb.IsBrightEncoderSegment:
                    case ETestCaseVerb.IsDarkEncoderSegment:
                    case ETestCaseVerb.IsEncoderLight:
                        statement1.ObjectId = VirtualSiInterface.IStratComms.GetEncoderTagId(text1);
                        break;
                    case ETestCaseVerb.Wait:
                        statement1.Val = System.Convert.ToInt32(testCaseLineArray[1]);
                        break;
                }
                if (testCaseLineArray.Count > 2)
                {
                    string text2 = null;
                    switch (statement1.Action)
                    {
                        case ETestCaseVerb.IsOLed:
                            statement1.OLedSubObjType = ParseOLedSubObj(testCaseLineArray[2]);
                            break;
                        case ETestCaseVerb.IsEncoderLight:
                            {
                                text2 = testCaseLineArray[2].Substring(0, 2).ToUpper();
                                string text3 = text2;
                                switch (text3)
                                {
                                    case TestCaseSubObjCentre:
                                        statement1.EncoderLightType = EncoderLightType.centre;
                                        break;
                                    case TestCaseSubObjON:
                                        statement1.EncoderLightType = EncoderLightType.ON;
                                        break;
                                    case TestCaseSubObjPRE:
                                        statement1.EncoderLightType = EncoderLightType.PRE;
                                        break;
                                    case TestCaseSubObjZerodB:
                                        statement1.EncoderLightType = EncoderLightType.zerodB;
                                        break;
                                }
                                break;
                            }
                        case ETestCaseVerb.IsBrightEncoderSegment:
                        case ETestCaseVerb.IsDarkEncoderSegment:
                            statement1.Val = System.Convert.ToInt32(testCaseLineArray[2]) - 1;
                            break;
                        case ETestCaseVerb.Slide:
                        case ETestCaseVerb.Rotate:
                        case ETestCaseVerb.IsFader:
                            statement1.Val = System.Convert.ToInt32(testCaseLineArray[2]);
                            break;
                        case ETestCaseVerb.IsLed:
                        case ETestCaseVerb.IsGlow:
                            {
                                string text4 = testCaseLineArray[2].ToUpperInvariant();
                                string text5 = text4;
                                switch (text5)
                                {
                                    case "OFF":
                                        statement1.Val = 0;
                                        break;
                                    case "RED":
                                        statement1.Val = 1;
                                        break;
                                    case "GREEN":
                                        statement1.Val = 2;
                                        break;
                                    case "BLUE":
                                        statement1.Val = 3;
                                        break;
                                    case "YELLOW":
                                        statement1.Val = 4;
                                        break;
                                    case "ORANGE":
                                        statement1.Val = 5;
                                        break;
                                    case "MAGENTA":
                                    case "PURPLE":
                                        statement1.Val = 6;
                                        break;
                                    case "WHITE":
                                        statement1.Val = 7;
                                        break;
                                    case "CYAN":
                                        statement1.Val = 8;
                                        break;
                                }
                                break;
                            }
                    }
                    if (testCaseLineArray.Count > 3)
                    {
                        switch (statement1.Action)
                        {
                            case ETestCaseVerb.If:
                                {
                                    string text6 = testCaseLineArray[3];
                                    switch (text6)
                                    {                                        
                                        case "Si1":
                                            statement1.ConditionalResult = VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.MHXD_TYPE_1;
											break;
											case "Si2":
                                            statement1.ConditionalResult = VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.MHXD_TYPE_2;
											break;
										case "Si3":
											statement1.ConditionalResult = VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.MHXD_TYPE_3;
											break;
										case "ZenleLix16":
											statement1.ConditionalResult = VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_16_FADER;
											break;
										case "ZenleLix24":
											statement1.ConditionalResult = VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_24_FADER;
											break;
										case "ZenleLix32":
											statement1.ConditionalResult = VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_32_FADER;
											break;
									}
                                    break;
                                }
                            case ETestCaseVerb.IsOLed:
                                if ((statement1.OLedSubObjType >= OLedSubObjType.LINE1) && (statement1.OLedSubObjType <= OLedSubObjType.LINE12))
                                {
                                    statement1.SubObjText = testCaseLineArray[3];
                                }
                                else
                                {
                                    statement1.Val = System.Convert.ToInt32(testCaseLineArray[3]);
                                }
                                break;
                            case ETestCaseVerb.IsEncoderLight:
                                statement1.Val = System.Convert.ToInt32(testCaseLineArray[3]);
                                break;
                        }
                    }
                }
            }
            return statement1;
        }

        private static OLedSubObjType ParseOLedSubObj(string searchString)
        {
            OLedSubObjType iValidOnly = OLedSubObjType.invalid;
            bool bMatched = false;
            for (int iLetterIndex = 0; iLetterIndex < searchString.Length; iLetterIndex++)
            {
                string subString = searchString.Substring(0, iLetterIndex + 1).ToUpper();
                int matchedCount = 0;
                bMatched = false;
                foreach (SOLedSubObjNames item in oLedSubObjNamesArray.Where((ns) => ns.Raw.Length >= searchString.Length))
                {
                    string sString = item.Raw.Substring(0, iLetterIndex + 1).ToUpper();
                    if (subString == sString)
                    {
                        if (matchedCount > 0)
                        {
                            bMatched = false;
                            break;
                        }
                        bMatched = true;
                        matchedCount++;
                        iValidOnly = item.Type;
                        if (string.Equals(searchString, item.Raw, System.StringComparison.OrdinalIgnoreCase))
                            return iValidOnly;
                    }
                }
            }
            if (bMatched == false)
                iValidOnly = OLedSubObjType.invalid;
            return iValidOnly;
        }

        private static ETestCaseVerb ParseVerb(string verbString)
        {
            ETestCaseVerb iValidOnly = ETestCaseVerb.invalid;
            bool bMatched = false;
            for (int iLetterIndex = 0; iLetterIndex < verbString.Length; iLetterIndex++)
            {
                string subString = verbString.Substring(0, iLetterIndex + 1).ToUpper();
                int iMatchedCount = 0;
                bMatched = false;
                foreach (SVerbs item in verbArray.Where((vs) => vs.Raw.Length >= verbString.Length))
                {
                    string sString = item.Raw.Substring(0, iLetterIndex + 1).ToUpper();
                    if (subString == sString)
                    {
                        if (iMatchedCount > 0)
                        {
                            bMatched = false;
                            break;
                        }
                        bMatched = true;
                        iMatchedCount++;
                        iValidOnly = item.Verb;
                    }
                }
            }
            if (bMatched == false)
                iValidOnly = ETestCaseVerb.invalid;
            return iValidOnly;
        }

        public struct SOLedSubObjNames
        {
            public string Raw { get; set; }

            public OLedSubObjType Type { get; set; }
        }

        public struct SVerbs
        {
            public string Raw { get; set; }

            public ETestCaseVerb Verb { get; set; }
        }
    }
}
