
using System.IO.Ports;
using System.Timers;

namespace nsTxlaD21
{
    public enum EStageRackCardID
    // These are the Card IDs reported by the Stage Rack Cards to the Processors
    {
        ID_EMPTY_SLOT = 0x00,
        ID_ANALOG_LINE_OUT = 0x01,
        ID_ANALOG_LINE_IN = 0x02,
        ID_AES = 0x04,
        ID_AES_SFC_IN = 0x05,		// Stage Rack AES input with sample rate converter
        ID_AES_SFC_IN_OUT = 0x06,	// Stage Rack AES input and output with sample rate converter
        ID_GPIO = 0x07,
        ID_GPIO_WITH_SLAVE = 0x08,
        ID_ADAT_8 = 0x09,		// 8 Channel ADAT SR card
        ID_ADAT_16 = 0x0a,		// 16 Channel ADAT SR card
        ID_TDIF_8 = 0x0b,		// 8 Channel TDIF SR card
        ID_TDIF_16 = 0x0c,		// 16 Channel TDIF SR card
        ID_SDI = 0x0d,			// SDI in/out card
        ID_ETHERSOUND = 0x0e,
        ID_GPIO_STAGEBOX = 0x0f,
        ID_MIC_EVEN_INSERT = 0x10,	// D21 Stage Rack even gain card with channel inserts
        ID_MIC_ODD_INSERT = 0x11,	// D21 Stage Rack odd gain card with channel inserts
        ID_DOLBYE_SINGLE_MODULE = 0x12,	// This is the ID for a single DOLBY E module
        ID_DOLBYE_DOUBLE_MODULE = 0x13,	// This the ID for a dual DOLBY E module
        ID_MIC_EVEN_COMP = 0x14,	// D21 Stage Rack even gain card
        ID_MIC_ODD_COMP = 0x15,	// D21 Stage Rack odd gain card
        ID_MIC_EVEN = 0x16,		// D21 Stage Rack even gain card
        ID_MIC_ODD = 0x17,		// D21 Stage Rack odd gain card
        ID_MADI = 0x18,			// New Stage Rack MADI card
        ID_COBRANET = 0x19,		// This is the Cobranet chip set card
        ID_STAGEBOX_MIC = 0x1a,	// Stagebox microphone inputs
        ID_STAGEBOX_LINE_OUT = 0x1b,	// Stagebox line outputs
        ID_STAGEBOX_AES_OUT = 0x1c,	// Stagebox AES outputs
        ID_STAGEBOX_AES_IN = 0x1d,	// Stagebox AES inputs
        ID_COBRANET_STAGEBOX = 0x1e,	// This is the Cobranet chip set card for the cobranet stage box
        ID_ANX_RPO16 = 0x1f,		// RPO 16 card which has wirtually all cards combined
        ID_HIQ_LINK = 0x20,		// Ethernet to Cobranet upgrade (only 16 channels)
        ID_ANX_RPO16_STAGEBOX = 0x21,//RPO16 card in stagebox, same as above
        ID_HIQ_LINK_STAGEBOX = 0x22,// XLA Ethernet to Cobranet upgrade
        ID_SDI_DEEMBEDDER = 0x23,	// SDI Dembedder card - also used for the ANX Clock card
        ID_ETHERSOUND_STAGEBOX = 0x24,	// Etersound Stage Box card
        ID_MIC_LINE_OUT_EVEN = 0x27,	// Microphone Input/Analog Output card
        ID_AVB = 0x28,			// Avnu card
        ID_VI1_MIC = 0x29,
        ID_VI1_LINE_OUT = 0x2A,
        ID_VI1_LOCAL = 0x2B,
        ID_SDI_3G = 0x2C,
        ID_VI1_AES_LINE_OUT = 0x2E,
        ID_INVALID_STAGE_RACK_CARD = 0x2F,
    };
    public enum EEnabledChannels
    {
        ChEnabled_All = 0,
        ChEnabled_None = 1,
        ChEnabled_08 = 2,
        ChEnabled_16 = 3,
        ChEnabled_24 = 4,
        ChEnabled_32 = 5,
        ChEnabled_40 = 6,
        ChEnabled_48 = 7,
        ChEnabled_56 = 8,
        ChEnabled_64 = 9
    }
}
