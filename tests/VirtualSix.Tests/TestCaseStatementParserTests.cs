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
		[InlineData("EndIf", ETestCaseVerb.End)]
		public void AVerbIsReadByItsName(string verb, ETestCaseVerb expected)
		{
			Assert.Equal(expected, Parse(verb).Action);
		}

		[Theory]
		[InlineData("cl", ETestCaseVerb.Click)]
		[InlineData("IsO", ETestCaseVerb.IsOLed)]
		public void AVerbMayBeShortenedToAnUnambiguousStartInAnyCase(string verb, ETestCaseVerb expected)
		{
			Assert.Equal(expected, Parse(verb).Action);
		}

		[Theory]
		[InlineData("Is")]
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
