/*
 * Eight consecutive LED handle values from 247 to 254, grouped as bit 0 and bit 1 pairs.
 */
namespace nsLedConfiguration
{
    enum ELedHackHandles
    {
        E_LED_HACK_INPUT_LAYER_A_BIT_0 = 247,
        E_LED_HACK_INPUT_LAYER_A_BIT_1,
        E_LED_HACK_INPUT_LAYER_B_BIT_0,
        E_LED_HACK_INPUT_LAYER_B_BIT_1,
        /// <summary>
        /// GEQ pairs continue at 251, after the input layer pairs at 247 to 250.
        /// </summary>
        E_LED_HACK_GEQ_LO_BIT_0,
        E_LED_HACK_GEQ_LO_BIT_1,
        E_LED_HACK_GEQ_HI_BIT_0,
        E_LED_HACK_GEQ_HI_BIT_1,
    };
}
