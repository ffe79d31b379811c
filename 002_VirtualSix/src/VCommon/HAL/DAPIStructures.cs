// ----------------------------------------------------------------------------
//
// Functional Description:
// This file contains any type, struct, enum or constant definitions that 
// must be used by both the HAL and Surface code.
//
// ----------------------------------------------------------------------------

using System;
using System.ComponentModel;

namespace VCommon.HAL
{
    /// <summary>
    /// Channel and bus identifiers sit in consecutive ranges that do not overlap: mono inputs,
    /// stereo inputs, FX returns, main outputs, group auxes, matrices and VCAs. Each range has a
    /// _FIRST and a _LAST member equal to its first and last real member, so those names are
    /// aliases and ToString on such a value may return either name.
    /// </summary>
    public enum eChannelSelectIDs
    {
        /// <summary>
        /// Zero means no selection. Real ids start at 1, so a default-initialised value falls in no
        /// range.
        /// </summary>
        eChannelSelectIDs_None = 0,

        /// <summary>
        /// This second sentinel, 0xFF, lies above every range because the highest real id is 0x84.
        /// </summary>
        NOT_USED = 0xFF,             /*.!noline.*/
        /*!tagline input channel (local) Ids must be same in lexhax.h*/

        IP_CHANNEL_FIRST = 0x1,      /*.!noline.*/

            IP_CHANNEL_01 = 0x1,
            /// <summary>
            /// A member with no explicit value takes the previous value plus one. So IP_CHANNEL_02
            /// is 2 and IP_CHANNEL_64 is 0x40, the same value as IP_CHANNEL_LAST.
            /// </summary>
            IP_CHANNEL_02,
            IP_CHANNEL_03,
            IP_CHANNEL_04,
            IP_CHANNEL_05,
            IP_CHANNEL_06,
            IP_CHANNEL_07,
            IP_CHANNEL_08,
            IP_CHANNEL_09,
            IP_CHANNEL_10,
            IP_CHANNEL_11,
            IP_CHANNEL_12,
            IP_CHANNEL_13,
            IP_CHANNEL_14,
            IP_CHANNEL_15,
            IP_CHANNEL_16,
            IP_CHANNEL_17,
            IP_CHANNEL_18,
            IP_CHANNEL_19,
            IP_CHANNEL_20,
            IP_CHANNEL_21,
            IP_CHANNEL_22,
            IP_CHANNEL_23,
            IP_CHANNEL_24,
            IP_CHANNEL_25,
            IP_CHANNEL_26,
            IP_CHANNEL_27,
            IP_CHANNEL_28,
            IP_CHANNEL_29,
            IP_CHANNEL_30,
            IP_CHANNEL_31,
            IP_CHANNEL_32,
            IP_CHANNEL_33,
            IP_CHANNEL_34,
            IP_CHANNEL_35,
            IP_CHANNEL_36,
            IP_CHANNEL_37,
            IP_CHANNEL_38,
            IP_CHANNEL_39,
            IP_CHANNEL_40,
            IP_CHANNEL_41,
            IP_CHANNEL_42,
            IP_CHANNEL_43,
            IP_CHANNEL_44,
            IP_CHANNEL_45,
            IP_CHANNEL_46,
            IP_CHANNEL_47,
            IP_CHANNEL_48,
            IP_CHANNEL_49,
            IP_CHANNEL_50,
            IP_CHANNEL_51,
            IP_CHANNEL_52,
            IP_CHANNEL_53,
            IP_CHANNEL_54,
            IP_CHANNEL_55,
            IP_CHANNEL_56,
            IP_CHANNEL_57,
            IP_CHANNEL_58,
            IP_CHANNEL_59,
            IP_CHANNEL_60,
            IP_CHANNEL_61,
            IP_CHANNEL_62,
            IP_CHANNEL_63,
            IP_CHANNEL_64,

        IP_CHANNEL_LAST = 0x40,      /*.!noline.*/

        IP_STEREO_FIRST = 0x41,      /*.!noline.*/

            /// <summary>
            /// Left and right alternate within each pair, so left ids are odd and right ids are
            /// even. For example, IP_STEREO_R_03 is 0x41 + 5 = 0x46.
            /// </summary>
            IP_STEREO_L_01 = 0x41,
            IP_STEREO_R_01,
            IP_STEREO_L_02,
            IP_STEREO_R_02,
            IP_STEREO_L_03,
            IP_STEREO_R_03,
            IP_STEREO_L_04,
            IP_STEREO_R_04,

        IP_STEREO_LAST = 0x48,       /*.!noline.*/

        IP_FX_RETURN_FIRST = 0x49,   /*.!noline.*/

            /// <summary>
            /// These use the same left/right alternation as the stereo inputs, over 0x49 to 0x50.
            /// </summary>
            IP_FX_RETURN_L01 = 0x49,
            IP_FX_RETURN_R01,
            IP_FX_RETURN_L02,
            IP_FX_RETURN_R02,
            IP_FX_RETURN_L03,
            IP_FX_RETURN_R03,
            IP_FX_RETURN_L04,
            IP_FX_RETURN_R04,

        IP_FX_RETURN_LAST = 0x50,    /*.!noline.*/

        OP_MAIN_FIRST = 0x51,        /*.!noline.*/

            /// <summary>
            /// There are eight main outputs, so OP_MAIN_RIGHT_BACK_SURROUND is 0x51 + 7 = 0x58.
            /// </summary>
            OP_MAIN_LEFT = 0x51,
            OP_MAIN_RIGHT,
            OP_MAIN_CENTRE,
            OP_MAIN_SUB,
            OP_MAIN_LEFT_SURROUND,
            OP_MAIN_RIGHT_SURROUND,
            OP_MAIN_LEFT_BACK_SURROUND,
            OP_MAIN_RIGHT_BACK_SURROUND,

        OP_MAIN_LAST = 0x58,         /*.!noline.*/

        OP_GRAUX_FIRST = 0x59,       /*.!noline.*/

            /// <summary>
            /// There are twenty-four ids, so OP_GAUX_24 is 0x59 + 23 = 0x70. That equals
            /// OP_GRAUX_LAST even though the prefix differs.
            /// </summary>
            OP_GAUX_01 = 0x59,       /*.!noline.*/
            OP_GAUX_02,
            OP_GAUX_03,
            OP_GAUX_04,
            OP_GAUX_05,
            OP_GAUX_06,
            OP_GAUX_07,
            OP_GAUX_08,
            OP_GAUX_09,
            OP_GAUX_10,
            OP_GAUX_11,
            OP_GAUX_12,
            OP_GAUX_13,
            OP_GAUX_14,
            OP_GAUX_15,
            OP_GAUX_16,
            OP_GAUX_17,
            OP_GAUX_18,
            OP_GAUX_19,
            OP_GAUX_20,
            OP_GAUX_21,
            OP_GAUX_22,
            OP_GAUX_23,
            OP_GAUX_24,

        OP_GRAUX_LAST = 0x70,        /*.!noline.*/

        OP_MATRIX_FIRST = 0x71,      /*.!noline.*/

            /// <summary>
            /// These are eight matrix ids, 0x71 to 0x78.
            /// </summary>
            OP_MATRIX_01 = 0x71,     /*.!noline.*/
            OP_MATRIX_02,
            OP_MATRIX_03,
            OP_MATRIX_04,
            OP_MATRIX_05,
            OP_MATRIX_06,
            OP_MATRIX_07,
            OP_MATRIX_08,

        OP_MATRIX_LAST = 0x78,        /*.!noline.*/

        OP_VCA_FIRST = 0x79,          /*.!noline.*/

            /// <summary>
            /// There are twelve ids, so OP_VCA_12 is 0x79 + 11 = 0x84, the highest real id in this
            /// enum.
            /// </summary>
            OP_VCA_01 = 0x79,         /*.!noline.*/
            OP_VCA_02,
            OP_VCA_03,
            OP_VCA_04,
            OP_VCA_05,
            OP_VCA_06,
            OP_VCA_07,
            OP_VCA_08,
            OP_VCA_09,
            OP_VCA_10,
            OP_VCA_11,
            OP_VCA_12,

        OP_VCA_LAST = 0x84,           /*.!noline.*/

    };

    /// <summary>
    /// Scopes for Recalled Parameters
    /// Used by WildTrack, TalkBack Control Panel and DAPI when setting attenuation
    /// </summary>
    [FlagsAttribute]
    public enum RecallScope
    {
        /// <summary>
        /// Scopes are combined with bitwise OR. For example, CH_EQ | CH_FADER is 8 + 1024 = 1032.
        /// Because NONE is zero, HasFlag(NONE) is true for every value.
        /// </summary>
        NONE                = 0,

        /// <summary>
        /// Bits 0 to 10 cover per-channel parameters.
        /// </summary>
        CH_MIC_GAIN         = (1 << 0),
        CH_CATCHALL         = (1 << 1),
        CH_FILTERS          = (1 << 2),
        CH_EQ               = (1 << 3),
        CH_COMPRESSOR       = (1 << 4),
        CH_GATE             = (1 << 5),
        CH_BUSES            = (1 << 6),
        CH_ROUTING          = (1 << 7),
        CH_PAN              = (1 << 8),
        CH_ON               = (1 << 9),
        CH_FADER            = (1 << 10),

        /// <summary>
        /// Bits 11 to 17 cover bus parameters.
        /// </summary>
        BUS_EQ              = (1 << 11),
        BUS_COMPRESSOR      = (1 << 12),
        BUS_CATCHALL        = (1 << 13),
        BUS_PAN             = (1 << 14),
        BUS_ON              = (1 << 15),
        BUS_LEVEL           = (1 << 16),
        BUS_MTRX_ROUTING    = (1 << 17),

        /// <summary>
        /// Bits 18 to 22 cover matrix parameters.
        /// </summary>
        MTRX_EQ             = (1 << 18),
        MTRX_COMPRESSOR     = (1 << 19),
        MTRX_CATCHALL       = (1 << 20),
        MTRX_ON             = (1 << 21),
        MTRX_LEVEL          = (1 << 22),

        /// <summary>
        /// VCAs use only bits 23 and 24. Main outputs follow at bits 25 to 29, and LEXICON takes
        /// bit 30.
        /// </summary>
        VCA_ON              = (1 << 23),
        VCA_LEVEL           = (1 << 24),
        // VCA doesn't have any catchall

        MAIN_EQ             = (1 << 25),
        MAIN_COMPRESSOR     = (1 << 26),
        MAIN_PHASE_DLY      = (1 << 27),
        MAIN_ON             = (1 << 28),
        MAIN_LEVEL          = (1 << 29),
        // Main doesn't have any catchall

        LEXICON             = (1 << 30),

        /// <summary>
        /// 0x7FFFFFFF sets bits 0 through 30, exactly the bits defined above, and leaves the sign
        /// bit clear so the int stays positive. A flag at bit 31 would lie outside it.
        /// </summary>
        ALL                 = 0x7FFFFFFF
    }
}
