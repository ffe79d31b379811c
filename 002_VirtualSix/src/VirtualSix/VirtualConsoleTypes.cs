/*
 * Defines the shared vocabulary of the virtual console: processing channel slots, bays, per-bay
 * control identifiers for encoders, faders, level controls and OLED displays, patch and display
 * modes, channel modules, components and sound-card types. The per-bay control enums share one
 * layout of left bay 24, centre 12 and right 16, sometimes followed by control units. Because
 * their values are implicit, a control's number follows from its bay and position. Most other
 * enums start with None at 0, so an unset value can be told apart from a real choice.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace VirtualSix
{
	#region Virtual Console Enums
	//-------------------------------------------------------------------------------------
	// -------- NOTE: THIS ENUM FILE MUST BE KEPT UP TO DATE WHEN NEW MODULES ARE ADDED ---- 
	//-------------------------------------------------------------------------------------
	public enum EProcessingChannelIndex
	{
		/// <summary>
		/// None takes 0, so CH01 is 1 and each CHnn equals nn. STL1 follows CH64 at 65 and STR4
		/// ends at 72. FXL1 starts at 73 and FXR4 ends at 80, with left and right alternating in
		/// each pair.
		/// </summary>
		EProcessingChannelIndex_None,
        // Standard Channels
        CH01, CH02, CH03, CH04, CH05, CH06, CH07, CH08,
        CH09, CH10, CH11, CH12, CH13, CH14, CH15, CH16,
        CH17, CH18, CH19, CH20, CH21, CH22, CH23, CH24,
        CH25, CH26, CH27, CH28, CH29, CH30, CH31, CH32,
        CH33, CH34, CH35, CH36, CH37, CH38, CH39, CH40,
        CH41, CH42, CH43, CH44, CH45, CH46, CH47, CH48,
        CH49, CH50, CH51, CH52, CH53, CH54, CH55, CH56,
        CH57, CH58, CH59, CH60, CH61, CH62, CH63, CH64,
        // Output Main SRC 
        STL1, STR1, STL2, STR2, STL3, STR3, STL4, STR4,
        // FX Returns
        FXL1, FXR1, FXL2, FXR2, FXL3, FXR3, FXL4, FXR4
	}

	public enum EInputOutput
	{
		None,
		Input,
		Output
	}

	public enum EDisplayMode
	{
		None,
		Inputs,
		Outputs
	}

	/// <summary>
	/// The first three members match EDisplayMode in name, order and value, and DirectOuts adds 3,
	/// so a numeric cast maps None, Inputs and Outputs across.
	/// </summary>
	public enum EPatchMode
	{
		None,
		Inputs,
		Outputs,
		DirectOuts
	}

	public enum ChannelReset
	{
		None,
		ZeroDb,
		Off
	}
    
	public enum EBay
	{
		None,
		Desk,
		Left,
		Centre,
		Right
	}

	/// <summary>
	/// The order differs from EBay: here Left is 1, Right 2 and Centre 3, while EBay has Desk 1,
	/// Left 2, Centre 3 and Right 4. A numeric cast between the two therefore picks the wrong bay.
	/// </summary>
	public enum ELastSelectedBay
	{
		None,
		Left,
		Right,
		Centre
	}

	/// <summary>
	/// There is no None member, so E_ENCODER_L01 is 0 and the default value names a real control.
	/// L01 to L24 are 0 to 23, C01 to C12 are 24 to 35, R01 to R16 are 36 to 51, and CU01 to CU12
	/// are 52 to 63.
	/// </summary>
	public enum ESiEncoder
	{
        // Rotary Encoders

        // Left Bay
        E_ENCODER_L01, E_ENCODER_L02, E_ENCODER_L03, E_ENCODER_L04,
        E_ENCODER_L05, E_ENCODER_L06, E_ENCODER_L07, E_ENCODER_L08,
        E_ENCODER_L09, E_ENCODER_L10, E_ENCODER_L11, E_ENCODER_L12,
        E_ENCODER_L13, E_ENCODER_L14, E_ENCODER_L15, E_ENCODER_L16,
        E_ENCODER_L17, E_ENCODER_L18, E_ENCODER_L19, E_ENCODER_L20,
        E_ENCODER_L21, E_ENCODER_L22, E_ENCODER_L23, E_ENCODER_L24,

        // Center Bay
        E_ENCODER_C01, E_ENCODER_C02, E_ENCODER_C03, E_ENCODER_C04,
        E_ENCODER_C05, E_ENCODER_C06, E_ENCODER_C07, E_ENCODER_C08,
        E_ENCODER_C09, E_ENCODER_C10, E_ENCODER_C11, E_ENCODER_C12,

        // Right Bay
        E_ENCODER_R01, E_ENCODER_R02, E_ENCODER_R03, E_ENCODER_R04,
        E_ENCODER_R05, E_ENCODER_R06, E_ENCODER_R07, E_ENCODER_R08,
        E_ENCODER_R09, E_ENCODER_R10, E_ENCODER_R11, E_ENCODER_R12,
        E_ENCODER_R13, E_ENCODER_R14, E_ENCODER_R15, E_ENCODER_R16,

        // Control Units
        E_ENCODER_CU01, E_ENCODER_CU02, E_ENCODER_CU03, E_ENCODER_CU04,
        E_ENCODER_CU05, E_ENCODER_CU06, E_ENCODER_CU07, E_ENCODER_CU08,
        E_ENCODER_CU09, E_ENCODER_CU10, E_ENCODER_CU11, E_ENCODER_CU12,
        E_ENCODER_FCUT
	}

	/// <summary>
	/// The bay faders use the encoder layout, 0 to 51. The main out fader is then 52, talkback 53,
	/// monitor 54, phones 55, E_FADER_EXTBTRIM 56 and E_FADER_SIDETONE 57.
	/// </summary>
	public enum ESiFader
	{
        // Bay Faders
        
        // Left bay
        E_FADER_CHANNEL_L01, E_FADER_CHANNEL_L02, E_FADER_CHANNEL_L03, E_FADER_CHANNEL_L04,
        E_FADER_CHANNEL_L05, E_FADER_CHANNEL_L06, E_FADER_CHANNEL_L07, E_FADER_CHANNEL_L08,
        E_FADER_CHANNEL_L09, E_FADER_CHANNEL_L10, E_FADER_CHANNEL_L11, E_FADER_CHANNEL_L12,
        E_FADER_CHANNEL_L13, E_FADER_CHANNEL_L14, E_FADER_CHANNEL_L15, E_FADER_CHANNEL_L16,
        E_FADER_CHANNEL_L17, E_FADER_CHANNEL_L18, E_FADER_CHANNEL_L19, E_FADER_CHANNEL_L20,
        E_FADER_CHANNEL_L21, E_FADER_CHANNEL_L22, E_FADER_CHANNEL_L23, E_FADER_CHANNEL_L24,

        // Center bay
        E_FADER_CHANNEL_C01, E_FADER_CHANNEL_C02, E_FADER_CHANNEL_C03, E_FADER_CHANNEL_C04,
        E_FADER_CHANNEL_C05, E_FADER_CHANNEL_C06, E_FADER_CHANNEL_C07, E_FADER_CHANNEL_C08,
        E_FADER_CHANNEL_C09, E_FADER_CHANNEL_C10, E_FADER_CHANNEL_C11, E_FADER_CHANNEL_C12,

        // Right bay
        E_FADER_CHANNEL_R01, E_FADER_CHANNEL_R02, E_FADER_CHANNEL_R03, E_FADER_CHANNEL_R04,
        E_FADER_CHANNEL_R05, E_FADER_CHANNEL_R06, E_FADER_CHANNEL_R07, E_FADER_CHANNEL_R08,
        E_FADER_CHANNEL_R09, E_FADER_CHANNEL_R10, E_FADER_CHANNEL_R11, E_FADER_CHANNEL_R12,
        E_FADER_CHANNEL_R13, E_FADER_CHANNEL_R14, E_FADER_CHANNEL_R15, E_FADER_CHANNEL_R16, 

        // Master Faders
        E_FADER_MAIN_OUT_FADER, E_FADER_TALKBACK_LEVEL,
        
        // Control / Headphone Faders
        E_FADER_MONITOR_LEVEL, E_FADER_PHONES_LEVEL,

        E_FADER_EXTBTRIM, E_FADER_SIDETONE
	}

	/// <summary>
	/// Only the bay positions exist here, 0 to 51, with no control-unit entries.
	/// </summary>
	public enum ESiLevel
	{
        // Level controls

        // Left bay
        E_LEVEL_L01, E_LEVEL_L02, E_LEVEL_L03, E_LEVEL_L04,
        E_LEVEL_L05, E_LEVEL_L06, E_LEVEL_L07, E_LEVEL_L08,
        E_LEVEL_L09, E_LEVEL_L10, E_LEVEL_L11, E_LEVEL_L12,
        E_LEVEL_L13, E_LEVEL_L14, E_LEVEL_L15, E_LEVEL_L16,
        E_LEVEL_L17, E_LEVEL_L18, E_LEVEL_L19, E_LEVEL_L20,
        E_LEVEL_L21, E_LEVEL_L22, E_LEVEL_L23, E_LEVEL_L24,

        // Center bay
        E_LEVEL_C01, E_LEVEL_C02, E_LEVEL_C03, E_LEVEL_C04,
        E_LEVEL_C05, E_LEVEL_C06, E_LEVEL_C07, E_LEVEL_C08,
        E_LEVEL_C09, E_LEVEL_C10, E_LEVEL_C11, E_LEVEL_C12,

        // Right bay
        E_LEVEL_R01, E_LEVEL_R02, E_LEVEL_R03, E_LEVEL_R04,
        E_LEVEL_R05, E_LEVEL_R06, E_LEVEL_R07, E_LEVEL_R08,
        E_LEVEL_R09, E_LEVEL_R10, E_LEVEL_R11, E_LEVEL_R12,
        E_LEVEL_R13, E_LEVEL_R14, E_LEVEL_R15, E_LEVEL_R16
	}

	/// <summary>
	/// This matches ESiEncoder value for value, 0 to 63, so an encoder and an OLED with the same
	/// suffix share a number.
	/// </summary>
	public enum ESiOled
	{
        // Oleds

        // Left bay
        E_OLED_L01, E_OLED_L02, E_OLED_L03, E_OLED_L04,
        E_OLED_L05, E_OLED_L06, E_OLED_L07, E_OLED_L08,
        E_OLED_L09, E_OLED_L10, E_OLED_L11, E_OLED_L12,
        E_OLED_L13, E_OLED_L14, E_OLED_L15, E_OLED_L16,
        E_OLED_L17, E_OLED_L18, E_OLED_L19, E_OLED_L20,
        E_OLED_L21, E_OLED_L22, E_OLED_L23, E_OLED_L24,

        // Center bay
        E_OLED_C01, E_OLED_C02, E_OLED_C03, E_OLED_C04,
        E_OLED_C05, E_OLED_C06, E_OLED_C07, E_OLED_C08,
        E_OLED_C09, E_OLED_C10, E_OLED_C11, E_OLED_C12,

        // Right bay
        E_OLED_R01, E_OLED_R02, E_OLED_R03, E_OLED_R04,
        E_OLED_R05, E_OLED_R06, E_OLED_R07, E_OLED_R08,
        E_OLED_R09, E_OLED_R10, E_OLED_R11, E_OLED_R12,
        E_OLED_R13, E_OLED_R14, E_OLED_R15, E_OLED_R16,

        // Control Units
        E_OLED_CU01, E_OLED_CU02, E_OLED_CU03, E_OLED_CU04,
        E_OLED_CU05, E_OLED_CU06, E_OLED_CU07, E_OLED_CU08,
        E_OLED_CU09, E_OLED_CU10, E_OLED_CU11, E_OLED_CU12
	}

    public enum EAnalogDigital
    {
        None,
        Analog,
        AnalogStereo,
        Digital
    }

	/// <summary>
	/// BusA, BusB and MtxMain are aliases that share the values 1, 2 and 3 with AnalogA, AnalogB
	/// and AnalogC, so a switch cannot give both names of a pair their own case. StereoA is a
	/// separate member at 5 after AnalogD at 4. FXReturnsA is 6 and DigitalA to DigitalD are 7 to
	/// 10.
	/// </summary>
	public enum EPhysicalChannelModule
	{
		None,
		AnalogA, BusA = AnalogA,
		AnalogB,BusB = AnalogB,
		AnalogC,MtxMain = AnalogC, 
		AnalogD,StereoA,
		FXReturnsA,
		DigitalA, DigitalB, DigitalC, DigitalD
	}

	public enum EComponent
	{
		/// <summary>
		/// The explicit numbers fix each component's value, so reordering the members does not
		/// change what a stored or passed number means.
		/// </summary>
		None = 0,
		WinHca = 1,
		ZenleLixMixerDLL = 2,
		VirtualSi = 3
	};

	public enum EEditType
	{
		None,
		ReadOnly,
		ChannelName,
		Value,
		Name, // Node name, i.e. tree view node name
		OutputDisplayName = ChannelName
	}

	#endregion

	/// <summary>
	/// This is a generic handler with a sender of type S and event data of type A; as an internal
	/// type it is visible only inside this assembly.
	/// </summary>
	internal delegate void DictEventHandler<S, A>(S sender, A eventArgs);

	public enum ECardType {
		/// <summary>
		/// Invalid is 0, so an unassigned card type reads as Invalid, and the real card types have
		/// fixed values 1 to 4.
		/// </summary>
		E_CARD_TYPE_Invalid = 0,
		E_CARD_TYPE_HDSP_MADI = 1,
		E_CARD_TYPE_HDSPe_MADI = 2,
		E_CARD_TYPE_HDSP_AES_32 = 3,
		E_CARD_TYPE_HDSPe_AES = 4,
	};
}
