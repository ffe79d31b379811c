using MHxD;
using VirtualSix;
using Xunit;

namespace VirtualSix.Tests
{
    /// <summary>
    /// The view model's rules for switch LED colours: the colour an engine state shows, and the colour
    /// name a recorded test statement (IsLed, IsGlow) carries. They are static: constructing a view
    /// model runs VirtualSiInterface's static constructor, which reads System.Windows.Application and
    /// so can't run without WPF.
    /// </summary>
    public class LedColourRuleTests
    {
        [Fact]
        public void AChannelOnSwitchStateBecomesTheColourNamedInItsTestStatement()
        {
            // ZenleLixViewModel.SetOnSwButtonColour: on is green, the second state red.
            eLedColours colour = XSiViewModel.ConvertStateToLedColour(2, eLedColours.TRI_SW_COLOUR_GREEN, eLedColours.TRI_SW_COLOUR_RED);

            Assert.Equal("RED", XSiViewModel.ColourNameFromLedColour(colour));
        }

        [Theory]
        [InlineData(0, eLedColours.TRI_SW_COLOUR_OFF)]
        [InlineData(1, eLedColours.TRI_SW_COLOUR_GREEN)]
        [InlineData(2, eLedColours.TRI_SW_COLOUR_RED)]
        [InlineData(0x11, eLedColours.TRI_SW_COLOUR_GREEN)]
        public void ATwoColourSwitchShowsOffItsFirstOrItsSecondColour(byte state, eLedColours expected)
        {
            Assert.Equal(expected, XSiViewModel.ConvertStateToLedColour(state, eLedColours.TRI_SW_COLOUR_GREEN, eLedColours.TRI_SW_COLOUR_RED));
        }

        [Theory]
        [InlineData(2, eLedColours.TRI_SW_COLOUR_BLUE)]
        public void ASingleColourSwitchIsLitForAnyStateButOff(byte state, eLedColours expected)
        {
            Assert.Equal(expected, XSiViewModel.ConvertStateToLedColour(state, eLedColours.TRI_SW_COLOUR_BLUE));
        }

        // The names TestCaseStatementParser reads back into the same colour value.
        [Theory]
        [InlineData(eLedColours.TRI_SW_COLOUR_OFF, "OFF")]
        [InlineData(eLedColours.TRI_SW_COLOUR_RED, "RED")]
        [InlineData(eLedColours.TRI_SW_COLOUR_GREEN, "GREEN")]
        [InlineData(eLedColours.TRI_SW_COLOUR_BLUE, "BLUE")]
        [InlineData(eLedColours.TRI_SW_COLOUR_YELLOW, "YELLOW")]
        [InlineData(eLedColours.TRI_SW_COLOUR_ORANGE, "ORANGE")]
        [InlineData(eLedColours.TRI_SW_COLOUR_PURPLE, "PURPLE")]
        [InlineData(eLedColours.TRI_SW_COLOUR_WHITE, "WHITE")]
        [InlineData(eLedColours.TRI_SW_COLOUR_LT_CYAN, "CYAN")]
        public void EachColourHasTheNameATestStatementUses(eLedColours colour, string name)
        {
            Assert.Equal(name, XSiViewModel.ColourNameFromLedColour(colour));
        }
    }
}
