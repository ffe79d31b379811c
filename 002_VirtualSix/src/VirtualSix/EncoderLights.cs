/*
 * Gives numbered encoder light kinds and a struct holding a one-bit flag for each kind.
 */
namespace VirtualSix
{
    public enum EncoderLightType
    {
        invalid = 0,
        zerodB = 0x01,
        centre = 0x02,
        PRE = 0x03,
        ON = 0x04,
    }

    public struct EncoderLightsBitfield
    {
        /// <summary>
        /// The field order here differs from the enum's numbering.
        /// </summary>
        [BitfieldLength(1)]
        public uint centre;
        [BitfieldLength(1)]
        public uint ON;
        [BitfieldLength(1)]
        public uint PRE;
        [BitfieldLength(1)]
        public uint zerodB;
    }
}
