/*
 * Lists the verbs a test case step can take, each with a fixed number.
 */
namespace VirtualSix
{
    public enum ETestCaseVerb
    {
        /// <summary>
        /// An unset verb defaults to zero, so it reads as invalid.
        /// </summary>
        invalid = 0,
        Comment = 1,
        Slide = 2,
        Click = 3,
        PressAndHold = 4,
        Release = 5,
        Rotate = 6,
        IsFader = 7,
        IsGlow = 8,
        IsLed = 9,
        IsBrightEncoderSegment = 10,
        IsDarkEncoderSegment = 11,
        Wait = 12,
        Blank = 13,
        If = 14,
        Else = 15,
        End = 16,
        IsEncoderLight = 17,
        IsOLed = 18,
    }
}
