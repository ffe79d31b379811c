/*
 * Expansion card kinds numbered 0 to 6; 0 is invalid, while 1 records that no card is present.
 */
namespace nsIOModuleDatabase
{
    public enum EEmmaExpansionCardType
    {
        E_INVALID_EXPANSION_CARD = 0,
        E_NO_EXPANSION_CARD,

        E_MADI_EXPANSION_CARD,

        E_AES4_EBU_EXPANSION_CARD,
        E_AES8_EBU_EXPANSION_CARD,

        E_AVIOM_EXPANSION_CARD,
        E_COBRANET_EXPANSION_CARD
    };
}
