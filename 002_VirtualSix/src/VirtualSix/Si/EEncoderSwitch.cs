/*
 * Internal enum whose members take 0, 1 and 2 in order.
 */
using VCommon;

namespace VirtualSix.Si
{
    enum EEncoderSwitch
    {
	    E_ENCODER_SWITCH_DISPLAY,
	    E_ENCODER_SWITCH_COUNT,
	    E_ENCODER_SWITCH_INVALID
    }
}
