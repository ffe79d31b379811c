/*
 * Turns one tokenised test-script line into a TestCaseStatement. The first token selects a verb,
 * the second names the control, and the third and fourth carry the value, colour, sub-object or
 * console condition that the verb expects. The static constructor fills two shared lookup tables,
 * one of verbs and one of OLED sub-object names, before any parse runs. Parse resolves
 * abbreviations against those tables through ParseVerb and ParseOLedSubObj, turns control names
 * into tag ids through VirtualSiInterface.IStratComms, and evaluates If lines straight away
 * against VirtualSiInterface.ConsoleType. A statement field that a verb does not use, or whose
 * token is not recognised, keeps whatever value the TestCaseStatement constructor gave it.
 */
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
        /// <summary>
        /// Two-letter codes matched against the first two upper-cased characters of an
        /// IsEncoderLight third token, so "Centre", "centre" and "CE" all select the same light.
        /// </summary>
        private const string TestCaseSubObjCentre = "CE";
        private const string TestCaseSubObjON = "ON";
        private const string TestCaseSubObjPRE = "PR";
        private const string TestCaseSubObjZerodB = "ZE";
        /// <summary>
        /// Sub-object table searched by ParseOLedSubObj. Its order decides some results, because an
        /// exact match returns as soon as it is reached.
        /// </summary>
        private static List<SOLedSubObjNames> oLedSubObjNamesArray;
        /// <summary>
        /// Verb table searched by ParseVerb. A Raw that is a full prefix of another Raw could never
        /// be chosen by its own spelling, because ParseVerb has no exact-match shortcut.
        /// </summary>
        private static List<SVerbs> verbArray;

        /// <summary>
        /// Runs once before the class is first used, so both tables are complete before Parse or
        /// either lookup method reads them.
        /// </summary>
        static TestCaseStatementParser()
        {
            // Keep each shorter name ahead of the longer names it prefixes, such as Line1 before
            // Line10 and LR before LRC. ParseOLedSubObj returns on an exact match only if it meets
            // that entry before the longer one makes the prefix ambiguous.
            List<SOLedSubObjNames> oLedSubObjNames = new List<SOLedSubObjNames>();
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE1, Raw = "Line1" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE2, Raw = "Line2" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE3, Raw = "Line3" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE4, Raw = "Line4" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE5, Raw = "Line5" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE6, Raw = "Line6" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE7, Raw = "Line7" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE8, Raw = "Line8" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE9, Raw = "Line9" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE10, Raw = "Line10" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE11, Raw = "Line11" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.LINE12, Raw = "Line12" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA1, Raw = "VCA1" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA2, Raw = "VCA2" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA3, Raw = "VCA3" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA4, Raw = "VCA4" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA5, Raw = "VCA5" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA6, Raw = "VCA6" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA7, Raw = "VCA7" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA8, Raw = "VCA8" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA9, Raw = "VCA9" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA10, Raw = "VCA10" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA11, Raw = "VCA11" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.VCA12, Raw = "VCA12" });
            // Component names follow the line and VCA entries. The short ones reuse the constants
            // above, and the longer ones are written out so they can be abbreviated from the
            // front.
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.BUS, Raw = TestCaseOledCompBUS });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.C, Raw = TestCaseOledCompC });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.COMP, Raw = "COMP" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.DELAY, Raw = "DELAY" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.EQ, Raw = TestCaseOledCompEQ });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.FILTER, Raw = "FILTER" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.GATE, Raw = "GATE" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.INSERT, Raw = "INSERT" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.LCR, Raw = TestCaseOledCompLCR });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.LR, Raw = TestCaseOledCompLR });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.LRC, Raw = TestCaseOledCompLRC });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.PHASE, Raw = "PHASE" });
            oLedSubObjNames.Add(new SOLedSubObjNames { Type = OLedSubObjType.V48, Raw = TestCaseOledCompV48 });
            TestCaseStatementParser.oLedSubObjNamesArray = oLedSubObjNames;
            // Every Raw here differs from the others by its first few letters, which is what lets
            // ParseVerb accept abbreviations such as "Sl" for Slide.
            List<SVerbs> verbs = new List<SVerbs>();
            verbs.Add(new SVerbs { Verb = ETestCaseVerb.Click, Raw = "Click" });
            // A comment line starts with "//". A single "/" also resolves to this entry, since no
            // other verb begins with a slash.
            verbs.Add(new SVerbs { Verb = ETestCaseVerb.Comment, Raw = "//" });
            verbs.Add(new SVerbs { Verb = ETestCaseVerb.Else, Raw = "Else" });
            // Typing "End" selects this entry too, because "EN" already picks it out among the
            // verbs at least three characters long.
            verbs.Add(new SVerbs { Verb = ETestCaseVerb.End, Raw = "EndIf" });
            verbs.Add(new SVerbs { Verb = ETestCaseVerb.If, Raw = "If" });
            verbs.Add(new SVerbs { Verb = ETestCaseVerb.IsBrightEncoderSegment, Raw = "IsBrightEncoderSegment" });
            verbs.Add(new SVerbs { Verb = ETestCaseVerb.IsDarkEncoderSegment, Raw = "IsDarkEncoderSegment" });
            verbs.Add(new SVerbs { Verb = ETestCaseVerb.IsEncoderLight, Raw = "IsEncoderLight" });
            verbs.Add(new SVerbs { Verb = ETestCaseVerb.IsFader, Raw = "IsFader" });
            verbs.Add(new SVerbs { Verb = ETestCaseVerb.IsGlow, Raw = "IsGlow" });
            verbs.Add(new SVerbs { Verb = ETestCaseVerb.IsLed, Raw = "IsLed" });
            verbs.Add(new SVerbs { Verb = ETestCaseVerb.IsOLed, Raw = "IsOLed" });
            verbs.Add(new SVerbs { Verb = ETestCaseVerb.PressAndHold, Raw = "PressAndHold" });
            verbs.Add(new SVerbs { Verb = ETestCaseVerb.Release, Raw = "Release" });
            verbs.Add(new SVerbs { Verb = ETestCaseVerb.Rotate, Raw = "Rotate" });
            verbs.Add(new SVerbs { Verb = ETestCaseVerb.Slide, Raw = "Slide" });
            verbs.Add(new SVerbs { Verb = ETestCaseVerb.Wait, Raw = "Wait" });
            TestCaseStatementParser.verbArray = verbs;
        }

        /// <summary>
        /// Expects at least one token, and an empty list throws at the first index. The verb is
        /// resolved first, because every later token is read according to which verb it is.
        /// </summary>
        public static TestCaseStatement Parse(List<string> testCaseLineArray)
        {
            TestCaseStatement statement = new TestCaseStatement();
            statement.Action = ParseVerb(testCaseLineArray[0]);
            // An unrecognised verb returns at once with Action set to invalid and no other field
            // touched.
            if (statement.Action == ETestCaseVerb.invalid)
                return statement;

            if (testCaseLineArray.Count > 1)
            {
                statement.ObjectName = testCaseLineArray[1];
                // Quotes and surrounding whitespace are stripped before the slashes are
                // normalised, so the quoted name "Bank/Fader 1" becomes Bank\Fader 1.
                char[] trimChars = new char[] { ' ', '\t', '"' };
                statement.ObjectName = statement.ObjectName.Trim(trimChars);
                // Forward slashes become backslashes, then one doubled backslash collapses to one.
                // The Replace is a single pass, so three backslashes in a row leave two.
                statement.ObjectName = statement.ObjectName.Replace("/", "\\");
                statement.ObjectName = statement.ObjectName.Replace("\\\\", "\\");
                // Second-token handling: most verbs turn the normalised name into a tag id. If,
                // Else and End keep only ObjectName here.
                switch (statement.Action)
                {
                    // Comment lines stop here, so tokens after the comment text are never read.
                    case ETestCaseVerb.Comment:
                        return statement;
                    case ETestCaseVerb.Slide:
                    case ETestCaseVerb.IsFader:
                    case ETestCaseVerb.IsGlow:
                        // Sliders and their glow share fader tags, so these three verbs resolve
                        // the same name to the same id.
                        statement.ObjectId = VirtualSiInterface.IStratComms.GetFaderTagId(statement.ObjectName);
                        break;
                    case ETestCaseVerb.Click:
                    case ETestCaseVerb.PressAndHold:
                    case ETestCaseVerb.Release:
			// Switch ids come from a reverse lookup: the key of the first SwitchTags entry whose
			// value equals the name. First throws InvalidOperationException when no entry matches.
			statement.ObjectId = VirtualSiInterface.IStratComms.SwitchTags.Where(t => t.Value == statement.ObjectName).Select(t => t.Key).First();
                        break;
                    case ETestCaseVerb.IsLed:
                        statement.ObjectId = VirtualSiInterface.IStratComms.GetLedTagId(statement.ObjectName);
                        break;
                    case ETestCaseVerb.IsOLed:
                        statement.ObjectId = VirtualSiInterface.IStratComms.GetOledTagId(statement.ObjectName);
                        break;
                    case ETestCaseVerb.Rotate:
						// Rotate uses the same reverse lookup over EncoderTags. The encoder
						// display checks below use GetEncoderTagId instead.
						statement.ObjectId = VirtualSiInterface.IStratComms.EncoderTags.Where(t => t.Value == statement.ObjectName).Select(t => t.Key).First();
                        break;
                    case ETestCaseVerb.IsBrightEncoderSegment:
                    case ETestCaseVerb.IsDarkEncoderSegment:
                    case ETestCaseVerb.IsEncoderLight:
                        statement.ObjectId = VirtualSiInterface.IStratComms.GetEncoderTagId(statement.ObjectName);
                        break;
                    case ETestCaseVerb.Wait:
                        // Wait reads its count from the raw second token, not from the trimmed
                        // ObjectName. Convert.ToInt32 throws FormatException on text that is not
                        // an integer.
                        statement.Val = System.Convert.ToInt32(testCaseLineArray[1]);
                        break;
                }
                // Third-token handling. For OLED and encoder-light checks this picks the
                // sub-object; for the other verbs it is the value being set or expected.
                if (testCaseLineArray.Count > 2)
                {
                    switch (statement.Action)
                    {
                        case ETestCaseVerb.IsOLed:
                            statement.OLedSubObjType = ParseOLedSubObj(testCaseLineArray[2]);
                            break;
                        case ETestCaseVerb.IsEncoderLight:
                            {
                                // Only the first two characters are compared, upper-cased, so
                                // "Centre", "ce" and "PRE" all work. A token shorter than two
                                // characters makes Substring throw, and an unmatched code leaves
                                // EncoderLightType unchanged.
                                switch (testCaseLineArray[2].Substring(0, 2).ToUpper())
                                {
                                    case TestCaseSubObjCentre:
                                        statement.EncoderLightType = EncoderLightType.centre;
                                        break;
                                    case TestCaseSubObjON:
                                        statement.EncoderLightType = EncoderLightType.ON;
                                        break;
                                    case TestCaseSubObjPRE:
                                        statement.EncoderLightType = EncoderLightType.PRE;
                                        break;
                                    case TestCaseSubObjZerodB:
                                        statement.EncoderLightType = EncoderLightType.zerodB;
                                        break;
                                }
                                break;
                            }
                        case ETestCaseVerb.IsBrightEncoderSegment:
                        case ETestCaseVerb.IsDarkEncoderSegment:
                            // Scripts number segments from one, but Val holds them from zero, so
                            // "3" is stored as 2 and "0" as -1.
                            statement.Val = System.Convert.ToInt32(testCaseLineArray[2]) - 1;
                            break;
                        case ETestCaseVerb.Slide:
                        case ETestCaseVerb.Rotate:
                        case ETestCaseVerb.IsFader:
                            statement.Val = System.Convert.ToInt32(testCaseLineArray[2]);
                            break;
                        case ETestCaseVerb.IsLed:
                        case ETestCaseVerb.IsGlow:
                            {
                                // Colour names match case-insensitively. MAGENTA and PURPLE share
                                // one colour, CYAN maps to the light cyan value, and any other
                                // word leaves Val as it was.
                                switch (testCaseLineArray[2].ToUpperInvariant())
                                {
                                    case "OFF":
                                        statement.Val = (int)MHxD.eLedColours.TRI_SW_COLOUR_OFF;
                                        break;
                                    case "RED":
                                        statement.Val = (int)MHxD.eLedColours.TRI_SW_COLOUR_RED;
                                        break;
                                    case "GREEN":
                                        statement.Val = (int)MHxD.eLedColours.TRI_SW_COLOUR_GREEN;
                                        break;
                                    case "BLUE":
                                        statement.Val = (int)MHxD.eLedColours.TRI_SW_COLOUR_BLUE;
                                        break;
                                    case "YELLOW":
                                        statement.Val = (int)MHxD.eLedColours.TRI_SW_COLOUR_YELLOW;
                                        break;
                                    case "ORANGE":
                                        statement.Val = (int)MHxD.eLedColours.TRI_SW_COLOUR_ORANGE;
                                        break;
                                    case "MAGENTA":
                                    case "PURPLE":
                                        statement.Val = (int)MHxD.eLedColours.TRI_SW_COLOUR_PURPLE;
                                        break;
                                    case "WHITE":
                                        statement.Val = (int)MHxD.eLedColours.TRI_SW_COLOUR_WHITE;
                                        break;
                                    case "CYAN":
                                        statement.Val = (int)MHxD.eLedColours.TRI_SW_COLOUR_LT_CYAN;
                                        break;
                                }
                                break;
                            }
                    }
                    // Fourth-token handling applies only to If, IsOLed and IsEncoderLight.
                    if (testCaseLineArray.Count > 3)
                    {
                        switch (statement.Action)
                        {
                            case ETestCaseVerb.If:
                                {
                                    // The fourth token names a console model, and
                                    // ConditionalResult records whether the running console is
                                    // that model. The match is exact and case-sensitive, and an
                                    // unknown name leaves ConditionalResult untouched.
                                    switch (testCaseLineArray[3])
                                    {                                        
                                        case "Si1":
                                            statement.ConditionalResult = VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.MHXD_TYPE_1;
											break;
											case "Si2":
                                            statement.ConditionalResult = VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.MHXD_TYPE_2;
											break;
										case "Si3":
											statement.ConditionalResult = VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.MHXD_TYPE_3;
											break;
										case "ZenleLix16":
											statement.ConditionalResult = VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_16_FADER;
											break;
										case "ZenleLix24":
											statement.ConditionalResult = VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_24_FADER;
											break;
										case "ZenleLix32":
											statement.ConditionalResult = VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_32_FADER;
											break;
									}
                                    break;
                                }
                            case ETestCaseVerb.IsOLed:
                                // Text lines take the fourth token as the expected text. The range
                                // test relies on LINE1 to LINE12 being consecutive in the enum's
                                // numeric order, and any type outside that range reads an integer
                                // into Val instead.
                                if ((statement.OLedSubObjType >= OLedSubObjType.LINE1) && (statement.OLedSubObjType <= OLedSubObjType.LINE12))
                                {
                                    statement.SubObjText = testCaseLineArray[3];
                                }
                                else
                                {
                                    statement.Val = System.Convert.ToInt32(testCaseLineArray[3]);
                                }
                                break;
                            case ETestCaseVerb.IsEncoderLight:
                                // The light type chosen from the third token tells the checker
                                // which light this number applies to.
                                statement.Val = System.Convert.ToInt32(testCaseLineArray[3]);
                                break;
                        }
                    }
                }
            }
            return statement;
        }

        /// <summary>
        /// Resolves a possibly abbreviated, case-insensitive sub-object name by growing a prefix of
        /// the input one character at a time and counting the table entries that share it. Only
        /// entries at least as long as the input are considered, which keeps Substring in range. A
        /// full match returns at once, so "vca1" yields VCA1 even though it also prefixes VCA10.
        /// Otherwise the sole entry left at full length wins: "Del" gives DELAY, while "Line" fits
        /// Line1 and Line2 and gives invalid.
        /// </summary>
        private static OLedSubObjType ParseOLedSubObj(string searchString)
        {
            OLedSubObjType iValidOnly = OLedSubObjType.invalid;
            bool bMatched = false;
            for (int iLetterIndex = 0; iLetterIndex < searchString.Length; iLetterIndex++)
            {
                string subString = searchString.Substring(0, iLetterIndex + 1).ToUpper();
                int matchedCount = 0;
                bMatched = false;
                // The filter uses the full input length, not the current prefix length, so every
                // pass sees the same candidates.
                foreach (SOLedSubObjNames item in oLedSubObjNamesArray.Where((ns) => ns.Raw.Length >= searchString.Length))
                {
                    string sString = item.Raw.Substring(0, iLetterIndex + 1).ToUpper();
                    if (subString == sString)
                    {
                        // A second entry sharing this prefix makes this length ambiguous. The
                        // break ends the pass with bMatched false, and a longer prefix may still
                        // decide it.
                        if (matchedCount > 0)
                        {
                            bMatched = false;
                            break;
                        }
                        bMatched = true;
                        matchedCount++;
                        iValidOnly = item.Type;
                        // Order matters here. For "LR", LR is reached and returned before LRC is
                        // compared. If LRC came first, LR would be the second match, the pass
                        // would break, and the result would be invalid.
                        if (string.Equals(searchString, item.Raw, System.StringComparison.OrdinalIgnoreCase))
                            return iValidOnly;
                    }
                }
            }
            // Only the last pass, at full input length, decides the result. An empty input runs no
            // pass and gives invalid, and so does a last pass with no match or a tie.
            if (bMatched == false)
                iValidOnly = OLedSubObjType.invalid;
            return iValidOnly;
        }

        /// <summary>
        /// Uses the same prefix search as ParseOLedSubObj but without the early return on an exact
        /// match. A verb is found only when the whole input is a prefix of exactly one verb at
        /// least as long. "EL" gives Else, but "Is" is shared by seven verbs and gives invalid, and
        /// "Clicked" is longer than Click, so nothing matches.
        /// </summary>
        private static ETestCaseVerb ParseVerb(string verbString)
        {
            ETestCaseVerb iValidOnly = ETestCaseVerb.invalid;
            bool bMatched = false;
            for (int iLetterIndex = 0; iLetterIndex < verbString.Length; iLetterIndex++)
            {
                string subString = verbString.Substring(0, iLetterIndex + 1).ToUpper();
                int iMatchedCount = 0;
                bMatched = false;
                // Verbs shorter than the input are dropped, so extra trailing characters can never
                // match a shorter verb.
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
            // bMatched reflects only the final pass. An empty verb string never enters the loop
            // and returns invalid.
            if (bMatched == false)
                iValidOnly = ETestCaseVerb.invalid;
            return iValidOnly;
        }

        /// <summary>
        /// Pairs the spelling accepted in scripts with the sub-object type it selects.
        /// </summary>
        public struct SOLedSubObjNames
        {
            public string Raw { get; set; }

            public OLedSubObjType Type { get; set; }
        }

        /// <summary>
        /// Pairs the spelling accepted in scripts with the verb it selects. Raw is compared
        /// upper-cased, so case in scripts does not matter.
        /// </summary>
        public struct SVerbs
        {
            public string Raw { get; set; }

            public ETestCaseVerb Verb { get; set; }
        }
    }
}
