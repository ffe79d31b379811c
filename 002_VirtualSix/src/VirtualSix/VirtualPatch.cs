/*
 * Declares data shapes for patching and OLED indicators. It holds a struct of one-bit flag fields
 * per OLED indicator and enums for OLED sub-objects, bays and ILC state variable ids. It also
 * defines PatchEvent2, a struct whose string fields carry fixed-length interop marshalling. The
 * enum values are positional, so inserting a member renumbers every later one.
 */
using System;


namespace VirtualSix
{
    #region Struct Helper

    // Helpers to allow passing bitfields in a struct.
    public struct OLedSubObjsBitfield
    {
        /// <summary>
        /// Each of the 25 fields is still a full uint in memory; BitfieldLength(1) only attaches
        /// length metadata. Field order (PHASE first, VCA1 at index 12, V48 last) differs from
        /// OLedSubObjType (VCA1 = 12 but PHASE = 25), so mapping between them must go by name.
        /// </summary>
        [BitfieldLength(1)]
        public uint PHASE;
        [BitfieldLength(1)]
        public uint DELAY;
        [BitfieldLength(1)]
        public uint FILTER;
        [BitfieldLength(1)]
        public uint GATE;
        [BitfieldLength(1)]
        public uint COMP;
        [BitfieldLength(1)]
        public uint EQ;
        [BitfieldLength(1)]
        public uint BUS;
        [BitfieldLength(1)]
        public uint INSERT;
        [BitfieldLength(1)]
        public uint LR;
        [BitfieldLength(1)]
        public uint C;
        [BitfieldLength(1)]
        public uint LRC;
        [BitfieldLength(1)]
        public uint LCR;
        [BitfieldLength(1)]
        public uint VCA1;
        [BitfieldLength(1)]
        public uint VCA2;
        [BitfieldLength(1)]
        public uint VCA3;
        [BitfieldLength(1)]
        public uint VCA4;
        [BitfieldLength(1)]
        public uint VCA5;
        [BitfieldLength(1)]
        public uint VCA6;
        [BitfieldLength(1)]
        public uint VCA7;
        [BitfieldLength(1)]
        public uint VCA8;
        [BitfieldLength(1)]
        public uint VCA9;
        [BitfieldLength(1)]
        public uint VCA10;
        [BitfieldLength(1)]
        public uint VCA11;
        [BitfieldLength(1)]
        public uint VCA12;
        [BitfieldLength(1)]
        public uint V48;
    };
    #endregion

    ///////////////////////////////////////////////
    // Enums and constants
    //////////////////////////////////////////////

    #region Enums and Constants

    /* Define the OLED sub objects */
    public enum OLedSubObjType
    {
        /// <summary>
        /// LINE1 to LINE12 are 0 to 11, VCA1 to VCA12 are 12 to 23, V48 is 24 and PHASE to LCR are
        /// 25 to 36.
        /// </summary>
        LINE1,
        LINE2,
        LINE3,
        LINE4,
        LINE5,
        LINE6,
        LINE7,
        LINE8,
        LINE9,
        LINE10,
        LINE11,
        LINE12,
        VCA1,
        VCA2,
        VCA3,
        VCA4,
        VCA5,
        VCA6,
        VCA7,
        VCA8,
        VCA9,
        VCA10,
        VCA11,
        VCA12,
        V48,
        PHASE,
        DELAY,
        FILTER,
        GATE,
        COMP,
        EQ,
        BUS,
        INSERT,
        LR,
        C,
        LRC,
        LCR,
        /// <summary>
        /// invalid is 37, after every real sub-object.
        /// </summary>
        invalid
    }

    /* Define the bays */
    public enum eBays
    {
        /// <summary>
        /// Values 0, 1 and 2; an unset eBays is LEFT_BAY.
        /// </summary>
        LEFT_BAY,
        RIGHT_BAY,
        CENTRE_BAY
    }

    /* Define the ILC State Variables */
    public enum eILCStateVariables
    {
        /// <summary>
        /// None is 0 and CONTROL_GRANTED is forced to 4, leaving 1 to 3 unused; the rest count up
        /// from there, e.g. RETURN_CONTROL 5 and LAYER_A 12.
        /// </summary>
        None,
        SV_DMHX_ILC_CONTROL_GRANTED = 4,       /* should read 1 when a channel's ILC controls are in use */
        SV_DMHX_ILC_RETURN_CONTROL,           				/* Send a 1 to return ILC controls to all layers shown on Channel Bay */
	    SV_DMHX_ILC_GEQ_EXITING, 						/* read 1 on GEQ exit as exiting interrogate mode. */
        SV_DMHX_ILC_STATE_RUN,
        SV_DMHX_ILC_SETUP_SW,
        SV_DMHX_ILC_LAYER_SIZE,
        SV_DMHX_ILC_ACTIVE_SIZE,
        SV_DMHX_ILC_SAVED_ACTIVE_LAYER,
        SV_DMHX_ILC_LAYER_A,
	    SV_DMHX_ILC_LAYER_B,
	    SV_DMHX_ILC_LAYER_C,
	    SV_DMHX_ILC_LAYER_D,
        SV_DMHX_ILC_LAYER_ACTIVE_A,
	    SV_DMHX_ILC_LAYER_ACTIVE_B,
	    SV_DMHX_ILC_LAYER_ACTIVE_C,
	    SV_DMHX_ILC_LAYER_ACTIVE_D,
        SV_DMHX_ILC_LAYER_FLASHING_A,
	    SV_DMHX_ILC_LAYER_FLASHING_B,
	    SV_DMHX_ILC_LAYER_FLASHING_C,
	    SV_DMHX_ILC_LAYER_FLASHING_D,
	    SV_DMHX_ILC_SWITCH_FLASHING_A,	          // 24	    
	    SV_DMHX_ILC_SWITCH_FLASHING_B,
	    SV_DMHX_ILC_SWITCH_FLASHING_C,
	    SV_DMHX_ILC_SWITCH_FLASHING_D,
	    SV_DMHX_ILC_SWITCH_COLOUR_A,	          // 28
	    SV_DMHX_ILC_SWITCH_COLOUR_B,
	    SV_DMHX_ILC_SWITCH_COLOUR_C,	
	    SV_DMHX_ILC_SWITCH_COLOUR_D,	
	    SV_DMHX_ILC_FADER_FOLLOW_SW,		      // 32	    
	    SV_DMHX_ILC_FADER_FOLLOW_SW_COLOUR,
	    SV_DMHX_ILC_CBAY_CURRENT_SEL,
	    
	    /// <summary>
	    /// BUS_MODE_n equals 34 + n, so BUS_MODE_1 is 35 and BUS_MODE_24 is 58.
	    /// </summary>
	    SV_DMHX_ILC_BUS_MODE_1,
	    SV_DMHX_ILC_BUS_MODE_2,
	    SV_DMHX_ILC_BUS_MODE_3,
	    SV_DMHX_ILC_BUS_MODE_4,
	    SV_DMHX_ILC_BUS_MODE_5,
	    SV_DMHX_ILC_BUS_MODE_6,
	    SV_DMHX_ILC_BUS_MODE_7,
	    SV_DMHX_ILC_BUS_MODE_8,
	    SV_DMHX_ILC_BUS_MODE_9,
	    SV_DMHX_ILC_BUS_MODE_10,
	    SV_DMHX_ILC_BUS_MODE_11,
	    SV_DMHX_ILC_BUS_MODE_12,
	    SV_DMHX_ILC_BUS_MODE_13,
	    SV_DMHX_ILC_BUS_MODE_14,
	    SV_DMHX_ILC_BUS_MODE_15,
	    SV_DMHX_ILC_BUS_MODE_16,
	    SV_DMHX_ILC_BUS_MODE_17,
	    SV_DMHX_ILC_BUS_MODE_18,
	    SV_DMHX_ILC_BUS_MODE_19,
	    SV_DMHX_ILC_BUS_MODE_20,
	    SV_DMHX_ILC_BUS_MODE_21,
	    SV_DMHX_ILC_BUS_MODE_22,
	    SV_DMHX_ILC_BUS_MODE_23,
	    SV_DMHX_ILC_BUS_MODE_24,
	    /// <summary>
	    /// Stereo links run from 59 (1_2) to 70 (23_24).
	    /// </summary>
	    SV_DMHX_ILC_STEREO_BUS_LINK_1_2,
	    SV_DMHX_ILC_STEREO_BUS_LINK_3_4,
	    SV_DMHX_ILC_STEREO_BUS_LINK_5_6,
	    SV_DMHX_ILC_STEREO_BUS_LINK_7_8,
	    SV_DMHX_ILC_STEREO_BUS_LINK_9_10,
	    SV_DMHX_ILC_STEREO_BUS_LINK_11_12,
	    SV_DMHX_ILC_STEREO_BUS_LINK_13_14,
	    SV_DMHX_ILC_STEREO_BUS_LINK_15_16,
	    SV_DMHX_ILC_STEREO_BUS_LINK_17_18,
	    SV_DMHX_ILC_STEREO_BUS_LINK_19_20,
	    SV_DMHX_ILC_STEREO_BUS_LINK_21_22,
	    SV_DMHX_ILC_STEREO_BUS_LINK_23_24,
	    /// <summary>
	    /// Insert entries run from 71 (1_L) to 78 (4_R).
	    /// </summary>
	    SV_DMHX_LEX_1_L_INSERTED_CHANNEL,  //Virtual Insert
	    SV_DMHX_LEX_1_R_INSERTED_CHANNEL,	
	    SV_DMHX_LEX_2_L_INSERTED_CHANNEL,	
	    SV_DMHX_LEX_2_R_INSERTED_CHANNEL,	
	    SV_DMHX_LEX_3_L_INSERTED_CHANNEL,	
	    SV_DMHX_LEX_3_R_INSERTED_CHANNEL,	
	    SV_DMHX_LEX_4_L_INSERTED_CHANNEL,	
	    SV_DMHX_LEX_4_R_INSERTED_CHANNEL,	
	    /// <summary>
	    /// Last member, value 79.
	    /// </summary>
	    SV_DMHX_ILC_INTERROGATE_MODE
    }
	#endregion

	///////////////////////////////////////////////
    // Classes
    //////////////////////////////////////////////

    #region Classes

	public struct PatchEvent2
     {
        /// <summary>
        /// In default(PatchEvent2), all enums are 0, both strings are null and every flag is false.
        /// </summary>
        private nsAudioPatchMatrix.ESourceFeedTypes sourceType;
        private int sourceChannel;
        private nsAudioPatchMatrix.EDestFeedTypes destType;
        private int destChannel;
        private nsAudioPatchMatrix.EDirectOutType directOutType;
        private nsAudioPatchMatrix.EPatchActionType patchAction;
        private nsAudioPatchMatrix.EPatchClassificationType patchClassification;

        /// <summary>
        /// Module type, expansion card type and slot index of the I/O module.
        /// </summary>
        private nsIOModuleDatabase.EIOModuleType m_eModuleType;
        private nsIOModuleDatabase.EEmmaExpansionCardType m_eExpansionCardType;
        private UInt16 m_uwExpansionSlotIndex;

        /// <summary>
        /// ByValTStr with SizeConst 32 marshals as an inline 32-character buffer in the struct's
        /// character set, ANSI here since no CharSet is given. A longer string is truncated and
        /// terminated, so at most 31 characters survive.
        /// </summary>
        [ System.Runtime.InteropServices.MarshalAs( System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 32 ) ] private string ShortName;
        [ System.Runtime.InteropServices.MarshalAs( System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 32 ) ] private string m_cDescription;
        private UInt16 m_uwSerialNumber;
        private UInt16 m_uwVersionNumber;
        /// <summary>
        /// In and out range flags 1 to 4; a bool field marshals by default as a 4-byte Win32 BOOL.
        /// </summary>
        private bool m_bInRangeEnabled1;
        private bool m_bInRangeEnabled2;
        private bool m_bInRangeEnabled3;
        private bool m_bInRangeEnabled4;
        private bool m_bOutRangeEnabled1;
        private bool m_bOutRangeEnabled2;
        private bool m_bOutRangeEnabled3;
        private bool m_bOutRangeEnabled4;
    };
    #endregion

}
