/*
 * Holds fixed sizing numbers and colour-name strings as private constants and exposes each through
 * a static read-only property. Alongside them sit three static settable properties (CardSlotCount,
 * ChannelCountZenleLix and ModulesPerCard) whose defaults can be replaced at run time. Because
 * these are shared static state, a value assigned anywhere is seen by every later reader. Two
 * enums give fixed int codes for device managers and bays.
 */
namespace VCommon
{
	/// <summary>
	/// Summary description for VirtualConstants.
	/// </summary>
	public class VirtualConstants
	{
		//
		// Private data members
		//

        #region Private Data Members
        private const int encoderSegmentsZenleLix = 15;
		/// <summary>
		/// The encoder segment counts differ by variant: 15 for ZenleLix and 21 for Si.
		/// </summary>
		private const int encoderSegmentsSi = 21;
		private const int inputLayers = 8;
		private const int layersPerBay = 4;
		private const int matrixMixes = 8;
		private const int maxChannelNameLen = 20;
		private const int maxInputProChannelsPerLayer = 24;
		private const int maxOutputProChannelsPerLayer = 12;

		private const int oLedLines = 12;
		private const int physBusChannelsPerModule = 12;
		private const int physChannelsPerModule = 16;
		private const int proChanOutputsPerLayer = 12;
		private const int proChansPerLayerSi2 = 24;
		private const int proChansPerLayerSix = 16;

		/// <summary>
		/// These upper-case literals are returned exactly as written, so case-sensitive comparisons
		/// against them must also use upper case.
		/// </summary>
		private const string stringBlue = "BLUE";
		private const string stringCyan = "CYAN";
		private const string stringGreen = "GREEN";
		private const string stringMagenta = "MAGENTA";
		private const string stringOff = "OFF";
		private const string stringOrange = "ORANGE";
		private const string stringPurple = "PURPLE";
		private const string stringRed = "RED";
		private const string stringWhite = "WHITE";
		private const string stringYellow = "YELLOW";
		#endregion

		//
		// Public types
		//

        public enum DeviceManagersIDs : int
        {
            /// <summary>
            /// The values are given explicitly, so any code that stores or compares these as ints
            /// depends on them not changing.
            /// </summary>
            AudioDM_ID = 0,
            SurfaceDM_ID = 1,
            AutomationDM_ID = 2
        }

        public enum EBay : int
        {
            /// <summary>
            /// None is 0, so a default or unassigned EBay value reads as None.
            /// </summary>
            None = 0,
            Desk = 1,
            Left = 2,
            Centre = 3,
            Right = 4
        }
		//
		// Public properties
		//

        #region Public properties
        public static int CardSlotCount { get; set; } = 5;

        /// <summary>
        /// This is settable, unlike the fixed encoder segment count beside it, so one assignment
        /// changes the value for every caller.
        /// </summary>
        public static int ChannelCountZenleLix { get; set; } = 30;

        public static int EncoderSegmentsZenleLix => encoderSegmentsZenleLix;

        public static int EncoderSegmentsSi => encoderSegmentsSi;

        public static int InputLayers => inputLayers;

        public static int LayersPerBay => layersPerBay;

        public static int MatrixMixes => matrixMixes;

        public static int MaxChannelNameLen => maxChannelNameLen;

        public static int MaxInputProChannelsPerLayer => maxInputProChannelsPerLayer;

        public static int MaxOutputProChannelsPerLayer => maxOutputProChannelsPerLayer;

        /// <summary>
        /// This is get-only with an initializer of 16, the same number as PhysChannelsPerModule but
        /// held separately, and it cannot be reassigned after the type is initialized.
        /// </summary>
        public static int MaxPhysChannelsPerModule { get; } = 16;

        /// <summary>
        /// This is settable with a default of 12, which equals PhysBusChannelsPerModule, but the
        /// two are not linked, so changing this one leaves that constant at 12.
        /// </summary>
        public static int ModulesPerCard { get; set; } = 12;

        public static int OLedLines => oLedLines;

        public static int PhysBusChannelsPerModule => physBusChannelsPerModule;

        public static int PhysChannelsPerModule => physChannelsPerModule;

        public static int ProChanOutputsPerLayer => proChanOutputsPerLayer;

        public static int ProChansPerLayerSi2 => proChansPerLayerSi2;

        public static int ProChansPerLayerSix => proChansPerLayerSix;

        public static string StringBlue => stringBlue;

        public static string StringCyan => stringCyan;

        public static string StringGreen => stringGreen;

        public static string StringMagenta => stringMagenta;

        public static string StringOff => stringOff;

        public static string StringOrange => stringOrange;

        public static string StringPurple => stringPurple;

        public static string StringRed => stringRed;

        public static string StringWhite => stringWhite;

        public static string StringYellow => stringYellow;

        #endregion

    }
}
