using System;
using System.Collections.Generic;
using VirtualSix;
using Xunit;

namespace VirtualSix.Tests
{
	/// <summary>
	/// The Virtual Robot's statement parser on the statements it can read without a console: a
	/// statement naming a switch, fader, LED, OLED or encoder looks its id up through
	/// VirtualSiInterface, which needs WPF, so those stop at the verb here.
	/// </summary>
	public class TestCaseStatementParserTests
	{
		private static TestCaseStatement Parse(params string[] words)
		{
			return TestCaseStatementParser.Parse(new List<string>(words));
		}

		[Fact]
		public void WaitStatementTakesItsMilliseconds()
		{
			TestCaseStatement statement = Parse("Wait", "250");

			Assert.Equal(ETestCaseVerb.Wait, statement.Action);
			Assert.Equal(250, statement.Val);
		}

		[Theory]
		[InlineData("//", ETestCaseVerb.Comment)]
		[InlineData("Click", ETestCaseVerb.Click)]
		[InlineData("PressAndHold", ETestCaseVerb.PressAndHold)]
		[InlineData("Release", ETestCaseVerb.Release)]
		[InlineData("Slide", ETestCaseVerb.Slide)]
		[InlineData("Rotate", ETestCaseVerb.Rotate)]
		[InlineData("IsFader", ETestCaseVerb.IsFader)]
		[InlineData("IsGlow", ETestCaseVerb.IsGlow)]
		[InlineData("IsLed", ETestCaseVerb.IsLed)]
		[InlineData("IsOLed", ETestCaseVerb.IsOLed)]
		[InlineData("IsEncoderLight", ETestCaseVerb.IsEncoderLight)]
		[InlineData("IsBrightEncoderSegment", ETestCaseVerb.IsBrightEncoderSegment)]
		[InlineData("IsDarkEncoderSegment", ETestCaseVerb.IsDarkEncoderSegment)]
		[InlineData("Wait", ETestCaseVerb.Wait)]
		[InlineData("If", ETestCaseVerb.If)]
		[InlineData("Else", ETestCaseVerb.Else)]
		[InlineData("EndIf", ETestCaseVerb.End)]
		public void EachVerbIsReadByItsName(string verb, ETestCaseVerb expected)
		{
			Assert.Equal(expected, Parse(verb).Action);
		}

		[Theory]
		[InlineData("cl", ETestCaseVerb.Click)]
		[InlineData("Ro", ETestCaseVerb.Rotate)]
		[InlineData("IsO", ETestCaseVerb.IsOLed)]
		[InlineData("El", ETestCaseVerb.Else)]
		[InlineData("WAIT", ETestCaseVerb.Wait)]
		public void AVerbMayBeShortenedToAnUnambiguousStartInAnyCase(string verb, ETestCaseVerb expected)
		{
			Assert.Equal(expected, Parse(verb).Action);
		}

		[Theory]
		[InlineData("Is")]
		[InlineData("R")]
		[InlineData("E")]
		[InlineData("Jump")]
		[InlineData("Waiting")]
		[InlineData("")]
		public void AnAmbiguousOrUnknownVerbIsInvalid(string verb)
		{
			Assert.Equal(ETestCaseVerb.invalid, Parse(verb, "FaderCtlL/Fader01", "512").Action);
		}

		[Fact]
		public void ObjectNameLosesQuotesAndTakesBackslashes()
		{
			TestCaseStatement statement = Parse("//", "\"FaderCtlL//Fader01\"");

			Assert.Equal("FaderCtlL\\Fader01", statement.ObjectName);
		}

		[Fact]
		public void WaitWithoutANumberIsMalformed()
		{
			Assert.Throws<FormatException>(() => Parse("Wait", "soon"));
		}
	}
}
