/*
 * Enumerates source fanout identifiers, with values running from 0 to 4 in sequence.
 */
namespace nsAudioPatchMatrix
{
    enum ESourceFeedFanoutId
    {
        E_SOURCE_FANOUT_ID_PRE_V42_SHOW = 0,
        E_SOURCE_FANOUT_ID_PATCH_01,
        E_SOURCE_FANOUT_ID_PATCH_02,
        E_SOURCE_FANOUT_ID_NOT_USED,
        E_SOURCE_FANOUT_ID_INVALID,
        /// <summary>
        /// Equals 5, the number of identifiers above it.
        /// </summary>
        E_SOURCE_FANOUT_NUM_IDS,
    };

}
