/*
 * Discovery outcomes: success is 0, unknown card 1, invalid card 2.
 */
namespace nsIOModuleDatabase
{
    public enum EDiscoveryStatus
    {
        DISCOVERY_SUCCESS,
        DISCOVERY_UNKNOWN_CARD,
        DISCOVERY_INVALID_CARD
    };
}
