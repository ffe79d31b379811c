/*
 * Shows a virtual console's expansion card slots, the eight input and output range connections of
 * each slot and, for a connected MADI card, a twelve-position stage box grid, and lets the user
 * edit them. The control builds one slot on most console types and four on the three MHXD types.
 * User actions (slot clicks, context menus, range checkboxes and lines, channel-count popups, text
 * edits) become Request* calls that write values through VirtualSiInterface.IStratComms to the
 * module database editing surface. Most of those calls are followed by UpdateMirrors, which asks
 * for a mirror refresh and then waits briefly. The database reports back through
 * ProcessUInt16ExData and ProcessStringExData, which update the Card list, the Connection table
 * and the stageBoxCardSlot entries and then redraw. CurrentSlotIndex and
 * CurrentStageBoxCardSlotIndex decide which expansion slot and stage box position the shared range
 * checkboxes, menus and popups act on.
 */
namespace VirtualSix
{
   [System.Serializable]
   public partial class IOModuleConfig : System.Windows.Controls.UserControl
   {
      /// <summary>
      /// Channel count of 32 used in three places: as both input and output count of two card types
      /// in the table, as the top of the popup list for every non-MADI card in
      /// AddChannelListViewItem, and as the number returned for ChEnabled_32.
      /// </summary>
      private const int COBRANETChannelCount = 32;
      /// <summary>
      /// Opacity given to the connection lines of the selected expansion slot; lines of the other
      /// slots get DeviceUnselectedRangeOpacity, so they stay visible but faded when the show-all
      /// checkboxes are ticked.
      /// </summary>
      private const double DeviceSelectedRangeOpacity = 1d;
      private const double DeviceUnselectedRangeOpacity = 0.3;
      /// <summary>
      /// Grid row height given to a stage box position whose card has CardWidth 2; a single-width
      /// card gets SingleWidthCardHeight. ProcessStageBoxCardInfoUpdate picks between the two.
      /// </summary>
      private const int DoubleWidthCardHeight = 62;
      /// <summary>
      /// Range indices across this class run 0 to 3 for inputs and 4 to 7 for outputs, as
      /// ConvertRangeIndexToSv, the rangeCheckBox array and ShowCardConnections all assume.
      /// </summary>
      private const uint FirstOutputRange = 4u;
      private const uint InputRanges = 4u;
      private const int MADIChannelCount = 64;
      /// <summary>
      /// The 16-bit card info word packs three fields: the enabled input code in bits 12 to 15, the
      /// enabled output code in bits 8 to 11 and the card type in bits 0 to 7. For example 0x4218
      /// gives type 0x18, output code 2 and input code 4.
      /// </summary>
      private const int MaskStageBoxCardEnabledInputChannels = 0xF000;
      private const int MaskStageBoxCardEnabledOutputChannels = 0x0F00;
      private const int MaskStageBoxCardType = 0x00FF;
      /// <summary>
      /// Shown by RequestAddStageBoxCard when a double-width card is asked for at a position its
      /// IsOdd check rejects.
      /// </summary>
      private const string MessageCannotAddDoubleWidthCardHereEven = "Sorry but a double-width card can only be added to odd numbered slots.";
      /// <summary>
      /// Shown by RequestAddStageBoxCard when a double-width card would overlap an installed card
      /// in the next position.
      /// </summary>
      private const string MessageCannotAddDoubleWidthCardHerePop = "Sorry but a double-width card cannot be added here, as the next slot is populated.";
      /// <summary>
      /// Range text for a stage box card whose enabled channel count works out to zero, for example
      /// an output-only card in its input column.
      /// </summary>
      private const string noEnabledChannelsIndicator = "-----";
      /// <summary>
      /// Range text for a card placed after earlier cards have already used all RangeMaximum
      /// channels in cumulative numbering.
      /// </summary>
      private const string outOfRangeIndicator = "+++++";
      private const uint OutputRanges = 4u;
      private const int RangeGranularity = 8;
      /// <summary>
      /// Highest channel number a stage box range may reach; cumulative range ends and the end
      /// numbers in popup list items are capped at this value.
      /// </summary>
      private const int RangeMaximum = 64;
      private const int RemCardMenuId = 0;
      private const int SingleWidthCardHeight = 28;
      private const int StageBoxCardDoubleWidth = 2;
      /// <summary>
      /// Size of the stageBoxCardInfo table. Card type IDs index it directly, so usable IDs run
      /// from 0 to 254.
      /// </summary>
      private const int StageBoxCardTypeMax = 255;
      /// <summary>
      /// Display names for the card types, used as menu headers and grid labels. Types 0x10 and
      /// 0x11 share one name, as do 0x16 and 0x17; SetupStageBoxSlotContextMenu offers only one of
      /// each pair, chosen by the parity of the position, so the shared label is not ambiguous in a
      /// menu.
      /// </summary>
      private const string StageBoxCardTypeName_00_EMPTY_SLOT = "(no card)";
      private const string StageBoxCardTypeName_01_ANALOG_LINE_OUT = "D21 ANALOGUE LINE OUT";
      private const string StageBoxCardTypeName_02_ANALOG_LINE_IN = "D21 ANALOGUE LINE IN";
      private const string StageBoxCardTypeName_05_AES_SFC_IN = "D21 AES/EBU DIGITAL I/O WITH SFC";
      private const string StageBoxCardTypeName_0a_ADAT_16 = "D21 ADAT I/O";
      private const string StageBoxCardTypeName_0c_TDIF_16 = "D21 TDIF I/O";
      private const string StageBoxCardTypeName_0d_SDI = "D21 SDI EMBEDDER/DE-EMBEDDER";
      private const string StageBoxCardTypeName_10_MIC_EVEN_INSERT = "D21 MIC/LINE DIRECT OUT";
      private const string StageBoxCardTypeName_11_MIC_ODD_INSERT = "D21 MIC/LINE DIRECT OUT";
      private const string StageBoxCardTypeName_12_DOLBYE_SINGLE_MODULE = "D21 DOLBY E DECODER";
      private const string StageBoxCardTypeName_13_DOLBYE_DOUBLE_MODULE = "D21 DOLBY E DECODER DUAL";
      private const string StageBoxCardTypeName_16_MIC_EVEN = "D21 MIC/LINE";
      private const string StageBoxCardTypeName_17_MIC_ODD = "D21 MIC/LINE";
      private const string StageBoxCardTypeName_18_MADI = "D21 OPTICAL MADI I/O";
      private const string StageBoxCardTypeName_19_COBRANET = "D21 COBRANET I/O";
      private const string StageBoxCardTypeName_1a_STAGEBOX_MIC = "VI ANALOGUE MIC/LINE IN";
      private const string StageBoxCardTypeName_1b_STAGEBOX_LINE_OUT = "VI ANALOGUE LINE OUT";
      private const string StageBoxCardTypeName_1c_STAGEBOX_AES_OUT = "VI AES/EBU DIGITAL OUT";
      private const string StageBoxCardTypeName_1d_STAGEBOX_AES_IN = "VI AES/EBU DIGITAL IN";
      private const string StageBoxCardTypeName_1e_COBRANET_STAGEBOX = "VI COBRANET I/O";
      private const string StageBoxCardTypeName_1f_ANX_RPO16 = "D21 AVIOM A-NET OUT";
      private const string StageBoxCardTypeName_21_ANX_RPO16_STAGEBOX = "VI AVIOM A-NET OUT";
      private const string StageBoxCardTypeName_23_SDI_DEEMBEDDER = "D21 SDI DE-EMBEDDER";
      private const string StageBoxCardTypeName_29_VI1_MIC = "COMPACT ANALOGUE MIC/LINE IN";
      private const string StageBoxCardTypeName_2a_VI1_LINE_OUT = "COMPACT ANALOGUE LINE OUT";
      private const string StageBoxCardTypeName_2e_VI1_AES_LINE_OUT = "COMPACT ANALOGUE LINE/AES OUT";
      /// <summary>
      /// Number of stage box positions, A to L, and the length of stageBoxCardSlot.
      /// </summary>
      private const uint StageBoxSlots = 12u;
      /// <summary>
      /// Number of expansion slots on console types other than the three MHXD types. The
      /// constructor compares CardSlots with cardSlotsOnSi to decide whether slots 1 to 3 exist.
      /// </summary>
      private static int cardSlotsOnZenleLix = 1;
      private static int cardSlotsOnSi = 4;
      /// <summary>
      /// Starting default names and descriptions for expansion cards. ProcessStringExData replaces
      /// them when the database sends the matching _DEFAULT_ values, and
      /// SetupExpansionSlotContextMenu uses the descriptions as "Add ..." menu labels.
      /// </summary>
      private static string defCardDesc4ChAES = "4 CH AES/EBU XLR Card";
      private static string defCardDesc8ChAES = "8 CH AES/EBU XLR Card";
      private static string defCardDescAVIOM = "AVIOM OUT Card";
      private static string defCardDescCOBRANET = "COBRANET IN/OUT Card";
      private static string defCardDescMADI = "MADI IN/OUT Card";
      private static string defCardName4ChAES = "4 CH AES Card";
      private static string defCardName8ChAES = "8 CH AES Card";
      private static string defCardNameAVIOM = "AVIOM Card";
      private static string defCardNameCOBRANET = "COBRANET Card";
      private static string defCardNameMADI = "MADI Card";
      /// <summary>
      /// When true, the constructor wires the channel-count pulldowns and
      /// ProcessStageBoxCardInfoUpdate decodes the enabled channel codes from the upper bits of the
      /// card info word. When false, the codes stay ChEnabled_All, which means each card's full
      /// count.
      /// </summary>
      private bool adjustableEnabledChannels = true;
      /// <summary>
      /// Border brushes for the selected and the other expansion slots, applied by SelectCard.
      /// </summary>
      private System.Windows.Media.SolidColorBrush brushBorderSelected = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
      private System.Windows.Media.SolidColorBrush brushBorderUnselected = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
      /// <summary>
      /// Text colours for the eight range controls: white when the selected slot has a card
      /// installed, grey otherwise, as set by UpdateRanges.
      /// </summary>
      private System.Windows.Media.SolidColorBrush brushDisabledRange = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Gray);
      private System.Windows.Media.SolidColorBrush brushEnabledRange = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
      /// <summary>
      /// Border brushes for the stage box position that has focus for the current expansion slot
      /// and for all other positions.
      /// </summary>
      private System.Windows.Media.SolidColorBrush brushFocusBorder = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
      private System.Windows.Media.SolidColorBrush brushNormalBorder = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
      /// <summary>
      /// When true, stage box range text numbers the installed cards one after another from A to L.
      /// When false, each card shows 1 up to its own channel count.
      /// </summary>
      private bool cumulativeRanges = true;
      /// <summary>
      /// The eight range controls, inputs 0 to 3 and outputs 4 to 7. They show the state of the
      /// currently selected expansion slot only, refilled by SelectCard and RangeEnabled.
      /// </summary>
      private System.Windows.Controls.CheckBox[] rangeCheckBox = new System.Windows.Controls.CheckBox[8];
      private System.Windows.Controls.TextBlock[] rangeTextBlock = new System.Windows.Controls.TextBlock[8];
      /// <summary>
      /// Copied from the three-state toggle IsChecked, so they may be null. Only true keeps the
      /// connection lines of unselected slots visible. Both become true at the end of the
      /// constructor, after the initial clear has hidden every line.
      /// </summary>
      private bool? showAllInputs = false;
      private bool? showAllOutputs = false;
      /// <summary>
      /// Table of physical card facts indexed by the card type ID: width, input and output counts,
      /// name, notes and whether the enabled channel count can be chosen.
      /// </summary>
      private SStageBoxCardInfo[] stageBoxCardInfo = new SStageBoxCardInfo[StageBoxCardTypeMax];
      /// <summary>
      /// One entry per stage box position holding that position's UI elements and its local state:
      /// installed flag, card type, enabled channel codes and range starts. The twelve entries are
      /// shared by all expansion slots.
      /// </summary>
      private StageBoxCardSlot[] stageBoxCardSlot = new StageBoxCardSlot[StageBoxSlots];

      /// <summary>
      /// The order of work matters. XAML elements must be gathered into arrays before
      /// ClearAllDevicesAndRanges and SelectCard(0) read them, and the card table must be filled
      /// before any stage box update arrives. Mirror change notification is requested last, once
      /// the first database request has gone out.
      /// </summary>
      public IOModuleConfig()
      {
         InitializeComponent();
         this.DataContext = VirtualSiInterface.IStratComms.ViewModel;

         // Any console type other than the three MHXD types gets one expansion slot; those three
         // get four.
         CardSlots = ((VirtualSiInterface.ConsoleType != MHxD.eConsoleTypes.MHXD_TYPE_1) && (VirtualSiInterface.ConsoleType != MHxD.eConsoleTypes.MHXD_TYPE_2) && (VirtualSiInterface.ConsoleType != MHxD.eConsoleTypes.MHXD_TYPE_3)) ? cardSlotsOnZenleLix : cardSlotsOnSi;

         // Every per-slot array is sized by CardSlots. Connection and ConnLine are indexed [range,
         // slot], with eight ranges per slot.
         BorderSlot = new System.Windows.Controls.Border[CardSlots];
         CanvasSlot = new System.Windows.Controls.Canvas[CardSlots];
         ImageStageBoxOff = new System.Windows.Controls.Image[CardSlots];
         ImageStageBoxOn = new System.Windows.Controls.Image[CardSlots];
         TextboxSlotNumber = new System.Windows.Controls.TextBlock[CardSlots];
         PolylineStageBox = new System.Windows.Shapes.Polyline[CardSlots];
         ButtonExpansionSlot = new System.Windows.Controls.Button[CardSlots];
         CurrentStageBoxCardSlotIndex = new int[CardSlots];
         Connection = new bool?[8, CardSlots];
         ConnLine = new System.Windows.Shapes.Polyline[8, CardSlots];
         // Placeholder items are inserted first because the List indexer used further down to
         // store the real cards cannot assign past Count.
         Card = new System.Collections.Generic.List<EMMACardTreeViewItem>();
         for (int cardIndex = 0; cardIndex < CardSlots; ++cardIndex)
         {
            Card.Insert(cardIndex, new EMMACardTreeViewItem());
         }
         // Slot 0 always exists. Slots 1 to 3 are wired only when four slots are in use, a pattern
         // repeated for each element array below.
         ButtonExpansionSlot[0] = buttonExpansionSlot1;
         if (CardSlots == cardSlotsOnSi)
         {
            ButtonExpansionSlot[1] = buttonExpansionSlot2;
            ButtonExpansionSlot[2] = buttonExpansionSlot3;
            ButtonExpansionSlot[3] = buttonExpansionSlot4;
         }
         CurrentStageBoxCardSlotIndex[0] = 0;
         if (CardSlots == cardSlotsOnSi)
         {
            CurrentStageBoxCardSlotIndex[1] = 0;
            CurrentStageBoxCardSlotIndex[2] = 0;
            CurrentStageBoxCardSlotIndex[3] = 0;
         }
         BorderSlot[0] = borderSlot0;
         if (CardSlots == cardSlotsOnSi)
         {
            BorderSlot[1] = borderSlot1;
            BorderSlot[2] = borderSlot2;
            BorderSlot[3] = borderSlot3;
         }
         CanvasSlot[0] = slot0;
         if (CardSlots == cardSlotsOnSi)
         {
            CanvasSlot[1] = slot1;
            CanvasSlot[2] = slot2;
            CanvasSlot[3] = slot3;
         }
         ImageStageBoxOff[0] = imageStageBox1;
         if (CardSlots == cardSlotsOnSi)
         {
            ImageStageBoxOff[1] = imageStageBox2;
            ImageStageBoxOff[2] = imageStageBox3;
            ImageStageBoxOff[3] = imageStageBox4;
         }
         ImageStageBoxOn[0] = imageStageBox11;
         if (CardSlots == cardSlotsOnSi)
         {
            ImageStageBoxOn[1] = imageStageBox21;
            ImageStageBoxOn[2] = imageStageBox31;
            ImageStageBoxOn[3] = imageStageBox41;
         }
         PolylineStageBox[0] = polylineStageBox1;
         if (CardSlots == cardSlotsOnSi)
         {
            PolylineStageBox[1] = polylineStageBox2;
            PolylineStageBox[2] = polylineStageBox3;
            PolylineStageBox[3] = polylineStageBox4;
         }
         TextboxSlotNumber[0] = slotNumber1;
         if (CardSlots == cardSlotsOnSi)
         {
            TextboxSlotNumber[1] = slotNumber2;
            TextboxSlotNumber[2] = slotNumber3;
            TextboxSlotNumber[3] = slotNumber4;
         }
         // The range text blocks and checkboxes are shared by all slots and follow the input 0 to
         // 3, output 4 to 7 layout.
         rangeTextBlock[0] = textBlockInputRange0;
         rangeTextBlock[1] = textBlockInputRange1;
         rangeTextBlock[2] = textBlockInputRange2;
         rangeTextBlock[3] = textBlockInputRange3;
         rangeTextBlock[4] = textBlockOutputRange0;
         rangeTextBlock[5] = textBlockOutputRange1;
         rangeTextBlock[6] = textBlockOutputRange2;
         rangeTextBlock[7] = textBlockOutputRange3;
         rangeCheckBox[0] = checkBoxInputRange0;
         rangeCheckBox[1] = checkBoxInputRange1;
         rangeCheckBox[2] = checkBoxInputRange2;
         rangeCheckBox[3] = checkBoxInputRange3;
         rangeCheckBox[4] = checkBoxOutputRange0;
         rangeCheckBox[5] = checkBoxOutputRange1;
         rangeCheckBox[6] = checkBoxOutputRange2;
         rangeCheckBox[7] = checkBoxOutputRange3;
         // ConnLine[range, slot] holds the line drawn from range row to slot; the same four-slot
         // guard applies per range row.
         ConnLine[0, 0] = PART_line0_0;
         if (CardSlots == cardSlotsOnSi)
         {
            ConnLine[0, 1] = PART_line0_1;
            ConnLine[0, 2] = PART_line0_2;
            ConnLine[0, 3] = PART_line0_3;
         }
         ConnLine[1, 0] = PART_line1_0;
         if (CardSlots == cardSlotsOnSi)
         {
            ConnLine[1, 1] = PART_line1_1;
            ConnLine[1, 2] = PART_line1_2;
            ConnLine[1, 3] = PART_line1_3;
         }
         ConnLine[2, 0] = PART_line2_0;
         if (CardSlots == cardSlotsOnSi)
         {
            ConnLine[2, 1] = PART_line2_1;
            ConnLine[2, 2] = PART_line2_2;
            ConnLine[2, 3] = PART_line2_3;
         }
         ConnLine[3, 0] = PART_line3_0;
         if (CardSlots == cardSlotsOnSi)
         {
            ConnLine[3, 1] = PART_line3_1;
            ConnLine[3, 2] = PART_line3_2;
            ConnLine[3, 3] = PART_line3_3;
         }
         ConnLine[4, 0] = PART_line4_0;
         if (CardSlots == cardSlotsOnSi)
         {
            ConnLine[4, 1] = PART_line4_1;
            ConnLine[4, 2] = PART_line4_2;
            ConnLine[4, 3] = PART_line4_3;
         }
         ConnLine[5, 0] = PART_line5_0;
         if (CardSlots == cardSlotsOnSi)
         {
            ConnLine[5, 1] = PART_line5_1;
            ConnLine[5, 2] = PART_line5_2;
            ConnLine[5, 3] = PART_line5_3;
         }
         ConnLine[6, 0] = PART_line6_0;
         if (CardSlots == cardSlotsOnSi)
         {
            ConnLine[6, 1] = PART_line6_1;
            ConnLine[6, 2] = PART_line6_2;
            ConnLine[6, 3] = PART_line6_3;
         }
         ConnLine[7, 0] = PART_line7_0;
         if (CardSlots == cardSlotsOnSi)
         {
            ConnLine[7, 1] = PART_line7_1;
            ConnLine[7, 2] = PART_line7_2;
            ConnLine[7, 3] = PART_line7_3;
         }
         // Replaces each placeholder with a configured, hidden card view and places it in its slot
         // canvas.
         for (int cardIndex = 0; cardIndex < CardSlots; ++cardIndex)
         {
            Card[cardIndex] = EmmaCardViewFactory(cardIndex);
            CanvasSlot[cardIndex].Children.Add(Card[cardIndex]);
         }
         // Build a list of all the stage box card slot information. This includes slot, card and range UI elements and local GUI state.
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.A].GridSlot = cardslotStageBox0;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.B].GridSlot = cardslotStageBox1;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.C].GridSlot = cardslotStageBox2;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.D].GridSlot = cardslotStageBox3;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.E].GridSlot = cardslotStageBox4;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.F].GridSlot = cardslotStageBox5;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.G].GridSlot = cardslotStageBox6;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.H].GridSlot = cardslotStageBox7;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.I].GridSlot = cardslotStageBox8;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.J].GridSlot = cardslotStageBox9;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.K].GridSlot = cardslotStageBox10;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.L].GridSlot = cardslotStageBox11;
         // Each StageBoxCardSlot entry gathers the grids, border, text blocks, letter canvas and
         // pulldown images of one position; the enum turns letters A to L into indices 0 to 11.
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.A].GridCard = cardStageBox0;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.B].GridCard = cardStageBox1;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.C].GridCard = cardStageBox2;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.D].GridCard = cardStageBox3;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.E].GridCard = cardStageBox4;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.F].GridCard = cardStageBox5;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.G].GridCard = cardStageBox6;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.H].GridCard = cardStageBox7;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.I].GridCard = cardStageBox8;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.J].GridCard = cardStageBox9;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.K].GridCard = cardStageBox10;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.L].GridCard = cardStageBox11;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.A].TextBlockName = cardStageBoxTypeName0;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.B].TextBlockName = cardStageBoxTypeName1;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.C].TextBlockName = cardStageBoxTypeName2;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.D].TextBlockName = cardStageBoxTypeName3;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.E].TextBlockName = cardStageBoxTypeName4;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.F].TextBlockName = cardStageBoxTypeName5;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.G].TextBlockName = cardStageBoxTypeName6;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.H].TextBlockName = cardStageBoxTypeName7;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.I].TextBlockName = cardStageBoxTypeName8;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.J].TextBlockName = cardStageBoxTypeName9;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.K].TextBlockName = cardStageBoxTypeName10;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.L].TextBlockName = cardStageBoxTypeName11;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.A].BorderCard = borderStageBoxCard0;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.B].BorderCard = borderStageBoxCard1;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.C].BorderCard = borderStageBoxCard2;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.D].BorderCard = borderStageBoxCard3;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.E].BorderCard = borderStageBoxCard4;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.F].BorderCard = borderStageBoxCard5;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.G].BorderCard = borderStageBoxCard6;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.H].BorderCard = borderStageBoxCard7;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.I].BorderCard = borderStageBoxCard8;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.J].BorderCard = borderStageBoxCard9;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.K].BorderCard = borderStageBoxCard10;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.L].BorderCard = borderStageBoxCard11;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.A].TextBlockInputRange = cardStageBoxInputRange0;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.B].TextBlockInputRange = cardStageBoxInputRange1;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.C].TextBlockInputRange = cardStageBoxInputRange2;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.D].TextBlockInputRange = cardStageBoxInputRange3;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.E].TextBlockInputRange = cardStageBoxInputRange4;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.F].TextBlockInputRange = cardStageBoxInputRange5;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.G].TextBlockInputRange = cardStageBoxInputRange6;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.H].TextBlockInputRange = cardStageBoxInputRange7;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.I].TextBlockInputRange = cardStageBoxInputRange8;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.J].TextBlockInputRange = cardStageBoxInputRange9;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.K].TextBlockInputRange = cardStageBoxInputRange10;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.L].TextBlockInputRange = cardStageBoxInputRange11;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.A].TextBlockOutputRange = cardStageBoxOutputRange0;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.B].TextBlockOutputRange = cardStageBoxOutputRange1;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.C].TextBlockOutputRange = cardStageBoxOutputRange2;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.D].TextBlockOutputRange = cardStageBoxOutputRange3;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.E].TextBlockOutputRange = cardStageBoxOutputRange4;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.F].TextBlockOutputRange = cardStageBoxOutputRange5;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.G].TextBlockOutputRange = cardStageBoxOutputRange6;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.H].TextBlockOutputRange = cardStageBoxOutputRange7;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.I].TextBlockOutputRange = cardStageBoxOutputRange8;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.J].TextBlockOutputRange = cardStageBoxOutputRange9;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.K].TextBlockOutputRange = cardStageBoxOutputRange10;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.L].TextBlockOutputRange = cardStageBoxOutputRange11;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.A].CanvasLetter = cardslotStageBoxLetter0;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.B].CanvasLetter = cardslotStageBoxLetter1;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.C].CanvasLetter = cardslotStageBoxLetter2;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.D].CanvasLetter = cardslotStageBoxLetter3;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.E].CanvasLetter = cardslotStageBoxLetter4;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.F].CanvasLetter = cardslotStageBoxLetter5;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.G].CanvasLetter = cardslotStageBoxLetter6;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.H].CanvasLetter = cardslotStageBoxLetter7;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.I].CanvasLetter = cardslotStageBoxLetter8;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.J].CanvasLetter = cardslotStageBoxLetter9;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.K].CanvasLetter = cardslotStageBoxLetter10;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.L].CanvasLetter = cardslotStageBoxLetter11;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.A].ImageInputsPulldown = ImageStageBoxCardInputsPulldown0;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.B].ImageInputsPulldown = ImageStageBoxCardInputsPulldown1;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.C].ImageInputsPulldown = ImageStageBoxCardInputsPulldown2;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.D].ImageInputsPulldown = ImageStageBoxCardInputsPulldown3;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.E].ImageInputsPulldown = ImageStageBoxCardInputsPulldown4;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.F].ImageInputsPulldown = ImageStageBoxCardInputsPulldown5;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.G].ImageInputsPulldown = ImageStageBoxCardInputsPulldown6;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.H].ImageInputsPulldown = ImageStageBoxCardInputsPulldown7;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.I].ImageInputsPulldown = ImageStageBoxCardInputsPulldown8;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.J].ImageInputsPulldown = ImageStageBoxCardInputsPulldown9;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.K].ImageInputsPulldown = ImageStageBoxCardInputsPulldown10;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.L].ImageInputsPulldown = ImageStageBoxCardInputsPulldown11;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.A].ImageOutputsPulldown = ImageStageBoxCardOutputsPulldown0;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.B].ImageOutputsPulldown = ImageStageBoxCardOutputsPulldown1;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.C].ImageOutputsPulldown = ImageStageBoxCardOutputsPulldown2;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.D].ImageOutputsPulldown = ImageStageBoxCardOutputsPulldown3;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.E].ImageOutputsPulldown = ImageStageBoxCardOutputsPulldown4;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.F].ImageOutputsPulldown = ImageStageBoxCardOutputsPulldown5;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.G].ImageOutputsPulldown = ImageStageBoxCardOutputsPulldown6;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.H].ImageOutputsPulldown = ImageStageBoxCardOutputsPulldown7;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.I].ImageOutputsPulldown = ImageStageBoxCardOutputsPulldown8;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.J].ImageOutputsPulldown = ImageStageBoxCardOutputsPulldown9;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.K].ImageOutputsPulldown = ImageStageBoxCardOutputsPulldown10;
         stageBoxCardSlot[(uint)StageBoxCardSlotEnum.L].ImageOutputsPulldown = ImageStageBoxCardOutputsPulldown11;
         // In single-slot mode the XAML still contains slots 1 to 3, so their borders, connection
         // lines and slot numbers are hidden here.
         if (CardSlots == cardSlotsOnZenleLix)
         {
            // Hide unused controls.
            borderSlot1.Visibility = System.Windows.Visibility.Hidden;
            borderSlot2.Visibility = System.Windows.Visibility.Hidden;
            borderSlot3.Visibility = System.Windows.Visibility.Hidden;
            PART_line0_1.Visibility = System.Windows.Visibility.Hidden;
            PART_line1_1.Visibility = System.Windows.Visibility.Hidden;
            PART_line2_1.Visibility = System.Windows.Visibility.Hidden;
            PART_line3_1.Visibility = System.Windows.Visibility.Hidden;
            PART_line4_1.Visibility = System.Windows.Visibility.Hidden;
            PART_line5_1.Visibility = System.Windows.Visibility.Hidden;
            PART_line6_1.Visibility = System.Windows.Visibility.Hidden;
            PART_line7_1.Visibility = System.Windows.Visibility.Hidden;
            PART_line0_2.Visibility = System.Windows.Visibility.Hidden;
            PART_line1_2.Visibility = System.Windows.Visibility.Hidden;
            PART_line2_2.Visibility = System.Windows.Visibility.Hidden;
            PART_line3_2.Visibility = System.Windows.Visibility.Hidden;
            PART_line4_2.Visibility = System.Windows.Visibility.Hidden;
            PART_line5_2.Visibility = System.Windows.Visibility.Hidden;
            PART_line6_2.Visibility = System.Windows.Visibility.Hidden;
            PART_line7_2.Visibility = System.Windows.Visibility.Hidden;
            PART_line0_3.Visibility = System.Windows.Visibility.Hidden;
            PART_line1_3.Visibility = System.Windows.Visibility.Hidden;
            PART_line2_3.Visibility = System.Windows.Visibility.Hidden;
            PART_line3_3.Visibility = System.Windows.Visibility.Hidden;
            PART_line4_3.Visibility = System.Windows.Visibility.Hidden;
            PART_line5_3.Visibility = System.Windows.Visibility.Hidden;
            PART_line6_3.Visibility = System.Windows.Visibility.Hidden;
            PART_line7_3.Visibility = System.Windows.Visibility.Hidden;
            slotNumber2.Visibility = System.Windows.Visibility.Hidden;
            slotNumber3.Visibility = System.Windows.Visibility.Hidden;
            slotNumber4.Visibility = System.Windows.Visibility.Hidden;
         }
         // Per stage box position: wire the pulldown clicks if adjustable channels are on, then
         // reset the local state.
         for (int cardIndex = 0; cardIndex < StageBoxSlots; ++cardIndex)
         {
            if (adjustableEnabledChannels)
            {
               // Specific controls.
               stageBoxCardSlot[cardIndex].ImageInputsPulldown.Tag = cardIndex; // Used when handling mouse clicks on this control.
               stageBoxCardSlot[cardIndex].ImageOutputsPulldown.Tag = cardIndex; // Used when handling mouse clicks on this control.
               stageBoxCardSlot[cardIndex].ImageInputsPulldown.ToolTip = "Click to select number of input channels enabled.";
               stageBoxCardSlot[cardIndex].ImageOutputsPulldown.ToolTip = "Click to select number of output channels enabled.";
               stageBoxCardSlot[cardIndex].TextBlockInputRange.Tag = cardIndex; // Used when handling mouse clicks on this control.
               stageBoxCardSlot[cardIndex].TextBlockOutputRange.Tag = cardIndex; // Used when handling mouse clicks on this control.
               // The text block and the image both open the popup; the position index comes from
               // the sender's Tag set just above, and the flag tells the popup whether it edits
               // inputs or outputs.
               stageBoxCardSlot[cardIndex].TextBlockInputRange.PreviewMouseDown += delegate(object sender, System.Windows.Input.MouseButtonEventArgs e) { CreateStageBoxCardChannelsList(sender: sender, isInputsPulldown: true); };
               stageBoxCardSlot[cardIndex].ImageInputsPulldown.PreviewMouseDown += delegate(object sender, System.Windows.Input.MouseButtonEventArgs e) { CreateStageBoxCardChannelsList(sender: sender, isInputsPulldown: true); };
               stageBoxCardSlot[cardIndex].TextBlockOutputRange.PreviewMouseDown += delegate(object sender, System.Windows.Input.MouseButtonEventArgs e) { CreateStageBoxCardChannelsList(sender: sender, isInputsPulldown: false); };
               stageBoxCardSlot[cardIndex].ImageOutputsPulldown.PreviewMouseDown += delegate(object sender, System.Windows.Input.MouseButtonEventArgs e) { CreateStageBoxCardChannelsList(sender: sender, isInputsPulldown: false); };
            }
            // Clear UI-related details.
            stageBoxCardSlot[cardIndex].Installed = false;
            stageBoxCardSlot[cardIndex].EnabledInputChannels = nsTxlaD21.EEnabledChannels.ChEnabled_All;
            stageBoxCardSlot[cardIndex].EnabledOutputChannels = nsTxlaD21.EEnabledChannels.ChEnabled_All;
            stageBoxCardSlot[cardIndex].InputRangeStart = 0;
            stageBoxCardSlot[cardIndex].OutputRangeStart = 0;
         }
         // Clear all card information.
         for(uint cardTypeIndex = 0; cardTypeIndex < StageBoxCardTypeMax; ++cardTypeIndex)
         {
            stageBoxCardInfo[cardTypeIndex].PartNumber = string.Empty;
            stageBoxCardInfo[cardTypeIndex].StageBoxType = EStageBoxType.invalid;
            stageBoxCardInfo[cardTypeIndex].CardWidth = 1;
            stageBoxCardInfo[cardTypeIndex].InputChannels = 0;
            stageBoxCardInfo[cardTypeIndex].OutputChannels = 0;
            stageBoxCardInfo[cardTypeIndex].CardNotes = string.Empty;
            stageBoxCardInfo[cardTypeIndex].CardName = string.Empty;
            stageBoxCardInfo[cardTypeIndex].AdjustableEnabledChannelCount = false;
         }
         // Build a look-up table of physical information about each card type.
         // Pellenor (MADI) Compact Stage Box
         stageBoxCardInfo[ 0x1a].InputChannels = 8;
         stageBoxCardInfo[ 0x1a].OutputChannels = 0;
         stageBoxCardInfo[ 0x1a].CardWidth = 1;
         stageBoxCardInfo[ 0x1a].CardName = StageBoxCardTypeName_1a_STAGEBOX_MIC;
         stageBoxCardInfo[ 0x1a].PartNumber = "RS2399SP";
         stageBoxCardInfo[ 0x1b].InputChannels = 0;
         stageBoxCardInfo[ 0x1b].OutputChannels = 8;
         stageBoxCardInfo[ 0x1b].CardWidth = 1;
         stageBoxCardInfo[ 0x1b].CardName = StageBoxCardTypeName_1b_STAGEBOX_LINE_OUT;
         stageBoxCardInfo[ 0x1b].PartNumber = "RS2400SP";
         stageBoxCardInfo[ 0x1d].InputChannels = 8;
         stageBoxCardInfo[ 0x1d].OutputChannels = 0;
         stageBoxCardInfo[ 0x1d].CardWidth = 1;
         stageBoxCardInfo[ 0x1d].CardName = StageBoxCardTypeName_1d_STAGEBOX_AES_IN;
         stageBoxCardInfo[ 0x1d].PartNumber = "RS2446SP";
         stageBoxCardInfo[ 0x1c].InputChannels = 0;
         stageBoxCardInfo[ 0x1c].OutputChannels = 8;
         stageBoxCardInfo[ 0x1c].CardWidth = 1;
         stageBoxCardInfo[ 0x1c].CardName = StageBoxCardTypeName_1c_STAGEBOX_AES_OUT;
         stageBoxCardInfo[ 0x1c].PartNumber = "RS2496SP";
         stageBoxCardInfo[ 0x1e].InputChannels = COBRANETChannelCount;
         stageBoxCardInfo[ 0x1e].OutputChannels = COBRANETChannelCount;
         stageBoxCardInfo[ 0x1e].CardWidth = 1;
         stageBoxCardInfo[ 0x1e].CardName = StageBoxCardTypeName_1e_COBRANET_STAGEBOX;
         stageBoxCardInfo[ 0x1e].PartNumber = "RS2498SP";
         stageBoxCardInfo[ 0x1e].AdjustableEnabledChannelCount = true;
         stageBoxCardInfo[ 0x21].InputChannels = 0;
         stageBoxCardInfo[ 0x21].OutputChannels = 16;
         stageBoxCardInfo[ 0x21].CardWidth = 1;
         stageBoxCardInfo[ 0x21].CardName = StageBoxCardTypeName_21_ANX_RPO16_STAGEBOX;
         stageBoxCardInfo[ 0x21].PartNumber = "RS2498SP";
         // Pellenor (MADI) Compact Stage Rack BNC
         stageBoxCardInfo[ 0x29].InputChannels = 16;
         stageBoxCardInfo[ 0x29].OutputChannels = 0;
         stageBoxCardInfo[ 0x29].CardWidth = 2;
         stageBoxCardInfo[ 0x29].CardName = StageBoxCardTypeName_29_VI1_MIC;
         stageBoxCardInfo[ 0x29].CardNotes = "Compact Stage Rack slots A&B, C&D I&J only";
         stageBoxCardInfo[ 0x2a].InputChannels = 0;
         stageBoxCardInfo[ 0x2a].OutputChannels = 16;
         stageBoxCardInfo[ 0x2a].CardWidth = 2;
         stageBoxCardInfo[ 0x2a].CardName = StageBoxCardTypeName_2a_VI1_LINE_OUT;
         stageBoxCardInfo[ 0x2a].CardNotes = "Compact Stage Rack slots A&B, C&D I&J only";
         stageBoxCardInfo[ 0x2e].InputChannels = 0;
         stageBoxCardInfo[ 0x2e].OutputChannels = 16;
         stageBoxCardInfo[ 0x2e].CardWidth = 2;
         stageBoxCardInfo[ 0x2e].CardName = StageBoxCardTypeName_2e_VI1_AES_LINE_OUT;
         stageBoxCardInfo[ 0x2e].CardNotes = "Compact Stage Rack slots A&B, C&D I&J only";
         // Valvalix (D21) Compact Stage Rack XLR (VI and D21).
         stageBoxCardInfo[0x05].InputChannels = 16;
         stageBoxCardInfo[0x05].OutputChannels = 16;
         stageBoxCardInfo[0x05].CardWidth = 2;
         stageBoxCardInfo[0x05].CardName = StageBoxCardTypeName_05_AES_SFC_IN;
         stageBoxCardInfo[0x05].PartNumber = "RS2422SP (1.949.423)";
         stageBoxCardInfo[0x05].CardNotes = "Compact Stage Rack slot K only";
         stageBoxCardInfo[0x01].InputChannels = 0;
         stageBoxCardInfo[0x01].OutputChannels = 8;
         stageBoxCardInfo[0x01].CardWidth = 1;
         stageBoxCardInfo[0x01].StageBoxType = EStageBoxType.compactStageBoxIO;
         stageBoxCardInfo[0x01].CardName = StageBoxCardTypeName_01_ANALOG_LINE_OUT;
         stageBoxCardInfo[0x01].PartNumber = "RS2424SP (1.949.420)";
         stageBoxCardInfo[0x01].CardNotes = "Compact Stage Box slots A&B, C&D, I&J only";
         stageBoxCardInfo[0x02].InputChannels = 8;
         stageBoxCardInfo[0x02].OutputChannels = 0;
         stageBoxCardInfo[0x02].CardWidth = 1;
         stageBoxCardInfo[0x02].StageBoxType = EStageBoxType.compactStageBoxIO;
         stageBoxCardInfo[0x02].CardName = StageBoxCardTypeName_02_ANALOG_LINE_IN;
         stageBoxCardInfo[0x02].PartNumber = "RS2425SP (1.949.421)";
         stageBoxCardInfo[0x02].CardNotes = "Compact Stage Box slots A&B, C&D, I&J only";
         // Pellenor and Valvalix (MADI) Compact Stage Rack MADI card yields 64 input, 64 output.
         stageBoxCardInfo[0x18].InputChannels = MADIChannelCount;
         stageBoxCardInfo[0x18].OutputChannels = MADIChannelCount;
         stageBoxCardInfo[0x18].CardWidth = 2;
         stageBoxCardInfo[0x18].CardName = StageBoxCardTypeName_18_MADI;
         stageBoxCardInfo[0x18].PartNumber = "RS2426SP (1.949.430/431/433)";
         stageBoxCardInfo[0x18].CardNotes = "Compact Stage Rack slot K only";
         stageBoxCardInfo[0x18].AdjustableEnabledChannelCount = true;
         // Pellenor (COBRANET) Compact Stage Rack COBRANET card.
         stageBoxCardInfo[0x19].InputChannels = COBRANETChannelCount;
         stageBoxCardInfo[0x19].OutputChannels = COBRANETChannelCount;
         stageBoxCardInfo[0x19].CardWidth = 1;
         stageBoxCardInfo[0x19].CardName = StageBoxCardTypeName_19_COBRANET;
         stageBoxCardInfo[0x19].PartNumber = "RS2485SP (1.949.445)";
         stageBoxCardInfo[0x19].CardNotes = "Slots K&L only";
         stageBoxCardInfo[0x19].AdjustableEnabledChannelCount = true;
         // Valvalix (AVIOM) Compact Stage Rack card.
         stageBoxCardInfo[0x1f].InputChannels = 0;
         stageBoxCardInfo[0x1f].OutputChannels = 16;
         stageBoxCardInfo[0x1f].CardWidth = 1;
         stageBoxCardInfo[0x1f].CardName = StageBoxCardTypeName_1f_ANX_RPO16;
         stageBoxCardInfo[0x1f].PartNumber = "RS2497SP (1.949.446)";
         stageBoxCardInfo[0x1f].CardNotes = "Compact Stage Rack slots A&B, C&D I&J only";
         // Valvalix (D21) Compact Stage Rack card.
         stageBoxCardInfo[0x0a].InputChannels = 16;
         stageBoxCardInfo[0x0a].OutputChannels = 16;
         stageBoxCardInfo[0x0a].CardWidth = 1;
         stageBoxCardInfo[0x0a].CardName = StageBoxCardTypeName_0a_ADAT_16;
         stageBoxCardInfo[0x0a].PartNumber = "RS2360SP (1.949.425)";
         stageBoxCardInfo[0x0a].CardNotes = "Slots K&L only";
         // Valvalix (D21) Compact Stage Rack TDIF card.
         stageBoxCardInfo[0x0c].InputChannels = 16;
         stageBoxCardInfo[0x0c].OutputChannels = 16;
         stageBoxCardInfo[0x0c].CardWidth = 2;
         stageBoxCardInfo[0x0c].CardName = StageBoxCardTypeName_0c_TDIF_16;
         stageBoxCardInfo[0x0c].PartNumber = "RS2564SP (1.949.426)";
         stageBoxCardInfo[0x0c].CardNotes = "Compact Stage Rack slot K only";
         // Valvalix (D21) Compact Stage Rack card.
         stageBoxCardInfo[0x23].InputChannels = 16;
         stageBoxCardInfo[0x23].OutputChannels = 0;
         stageBoxCardInfo[0x23].CardWidth = 1;
         stageBoxCardInfo[0x23].CardName = StageBoxCardTypeName_23_SDI_DEEMBEDDER;
         stageBoxCardInfo[0x23].PartNumber = "RS2552SP (1.949.441)";
         stageBoxCardInfo[0x23].CardNotes = "Slots K&L only";
         // Valvalix (D21) Compact Stage Rack card.
         stageBoxCardInfo[0x13].InputChannels = 16;
         stageBoxCardInfo[0x13].OutputChannels = 8;
         stageBoxCardInfo[0x13].CardWidth = 1;
         stageBoxCardInfo[0x13].CardName = StageBoxCardTypeName_13_DOLBYE_DOUBLE_MODULE;
         stageBoxCardInfo[0x13].PartNumber = "RS2553SP (1.949.444)";
         stageBoxCardInfo[0x13].CardNotes = "Slots K&L only";
         // Valvalix (D21) Compact Stage Rack card.
         stageBoxCardInfo[0x10].InputChannels = 4;
         stageBoxCardInfo[0x10].OutputChannels = 0;
         stageBoxCardInfo[0x10].CardWidth = 1;
         stageBoxCardInfo[0x10].CardName = StageBoxCardTypeName_10_MIC_EVEN_INSERT;
         stageBoxCardInfo[0x10].PartNumber = "1.949.427";
         // Valvalix (D21) Compact Stage Rack card.
         stageBoxCardInfo[0x11].InputChannels = 4;
         stageBoxCardInfo[0x11].OutputChannels = 0;
         stageBoxCardInfo[0x11].CardWidth = 1;
         stageBoxCardInfo[0x11].CardName = StageBoxCardTypeName_11_MIC_ODD_INSERT;
         stageBoxCardInfo[0x11].PartNumber = "1.949.427";
         // Valvalix (D21) Compact Stage Rack card.
         stageBoxCardInfo[0x16].InputChannels = 4;
         stageBoxCardInfo[0x16].OutputChannels = 0;
         stageBoxCardInfo[0x16].CardWidth = 1;
         stageBoxCardInfo[0x16].CardName = StageBoxCardTypeName_16_MIC_EVEN;
         stageBoxCardInfo[0x16].PartNumber = "1.949.427";
         // Valvalix (D21) Compact Stage Rack card.
         stageBoxCardInfo[0x17].InputChannels = 4;
         stageBoxCardInfo[0x17].OutputChannels = 0;
         stageBoxCardInfo[0x17].CardWidth = 1;
         stageBoxCardInfo[0x17].CardName = StageBoxCardTypeName_17_MIC_ODD;
         stageBoxCardInfo[0x17].PartNumber = "1.949.427";
         // Valvalix (D21) Compact Stage Rack card.
         stageBoxCardInfo[0x0d].InputChannels = 8;
         stageBoxCardInfo[0x0d].OutputChannels = 8;
         stageBoxCardInfo[0x0d].CardWidth = 1;
         stageBoxCardInfo[0x0d].CardName = StageBoxCardTypeName_0d_SDI;
         stageBoxCardInfo[0x0d].PartNumber = "1.949.442";
         // Show a hand cursor over all range connection lines.
         foreach (System.Windows.Shapes.Polyline line in ConnLine)
         {
            line.Cursor = System.Windows.Input.Cursors.Hand;
         }
         // Handle mouse clicks on all channel range value fields and pulldowns.
         for (int cardIndex = 0; cardIndex < CardSlots; ++cardIndex)
         {
            CanvasSlot[cardIndex].ContextMenuOpening += IOModuleConfig_ExpansionSlotContextMenuOpening;
            Card[cardIndex].PART_textBoxCardName.evTextValueChanged += PART_textBoxCardName_evTextValueChanged;
            Card[cardIndex].PART_textBoxCardDesc.evTextValueChanged += PART_textBoxCardDesc_evTextValueChanged;
            // Register for messages about this card slot.
            VirtualSiInterface.IStratComms.connStrExObjToFunc(VirtualSiInterface.SiPhysDevTagNames[cardIndex], ProcessStringExData);
            VirtualSiInterface.IStratComms.connUInt16ExObjToFunc(VirtualSiInterface.SiPhysDevTagNames[cardIndex], ProcessUInt16ExData);
            // Handle clicks on the range connection lines of this card.
            for (int rangeIndex = 0; rangeIndex < 8; ++rangeIndex)
            {
               ConnLine[rangeIndex, cardIndex].MouseDown += IOModuleConfig_MouseDown;
            }
         }
         // Register for messages about the Stage Box.
         textBlockStageBoxName.evTextValueChanged += StageBoxName_ValueChanged;
         textBlockStageBoxDesc.evTextValueChanged += StageBoxDesc_ValueChanged;
         // Set-up context menu and focus handling for each Stage Box card slot.
         for (uint cardPosition = 0; cardPosition < StageBoxSlots; ++cardPosition)
         {
            stageBoxCardSlot[cardPosition].GridSlot.ContextMenuOpening += IOModuleConfig_StageBoxSlotContextMenuOpening;
            // Set-up handler to set focus to this card slot in Stage Box grid.
            stageBoxCardSlot[cardPosition].GridSlot.MouseDown += IOModuleConfig_StageBoxSlotMouseDown;
            // Show empty slots in Stage Box grid - when a module is selected this will change to (no card).
            stageBoxCardSlot[cardPosition].CardType = nsTxlaD21.EStageRackCardID.ID_EMPTY_SLOT;
            stageBoxCardSlot[cardPosition].TextBlockInputRange.ToolTip = "MADI IN channel range";
            stageBoxCardSlot[cardPosition].TextBlockOutputRange.ToolTip = "MADI OUT channel range";
         }
         // Clear states.
         ClearAllDevicesAndRanges();
         showAllInputs = true;
         showAllOutputs = true;
         // Request from database.
         SelectCard(0);
         // Now (after database populated) request to be notified when values in the mirror database change.
         VirtualSiInterface.IStratComms.SetValue(VirtualSiInterface.SiModuleDatabaseEditingAPISurfaceTagName, (ushort)VirtualModuleDatabaseStateVariables.SV_DMHX_DBASEMIR_SERV_REGISTER, (byte)eFunctionEnquiresCallbackFlag.ExecuteCallbackOnResult);
         // And also set updated mirror to be refreshed if the real database changes internally.
         VirtualSiInterface.IStratComms.SetValue(VirtualSiInterface.SiModuleDatabaseEditingAPISurfaceTagName, (ushort)VirtualModuleDatabaseStateVariables.SV_DMHX_DBASEMIR_REFRESH_FOLLOWS, (byte)eRefreshMirror.Yes);
      } // IOModuleConfig().

      /// <summary>
      /// Letters for the twelve stage box positions; the values are the indices into
      /// stageBoxCardSlot.
      /// </summary>
      private enum StageBoxCardSlotEnum : uint
      {
         A = 0,
         B = 1,
         C = 2,
         D = 3,
         E = 4,
         F = 5,
         G = 6,
         H = 7,
         I = 8,
         J = 9,
         K = 10,
         L = 11,
      } // StageBoxCardSlotEnum.

      /// <summary>
      /// The Default* properties are static, so a value received by any instance is seen by all;
      /// their setters are private and are called only from ProcessStringExData.
      /// </summary>
      public static string DefaultCardDesc4ChAES
      {
         get
         {
            return defCardDesc4ChAES;
         }
         private set
         {
            defCardDesc4ChAES = value;
         }
      } // Property DefaultCardDesc4ChAES.

      public static string DefaultCardDesc8ChAES
      {
         get
         {
            return defCardDesc8ChAES;
         }
         private set
         {
            defCardDesc8ChAES = value;
         }
      } // Property DefaultCardDesc8ChAES.

      public static string DefaultCardDescAVIOM
      {
         get
         {
            return defCardDescAVIOM;
         }
         private set
         {
            defCardDescAVIOM = value;
         }
      } // Property DefaultCardDescAVIOM.

      public static string DefaultCardDescCOBRANET
      {
         get
         {
            return defCardDescCOBRANET;
         }
         private set
         {
            defCardDescCOBRANET = value;
         }
      } // Property DefaultCardDescCOBRANET.

      public static string DefaultCardDescMADI
      {
         get
         {
            return defCardDescMADI;
         }
         private set
         {
            defCardDescMADI = value;
         }
      } // Property DefaultCardDescMADI.

      public static string DefaultCardName4ChAES
      {
         get
         {
            return defCardName4ChAES;
         }
         private set
         {
            defCardName4ChAES = value;
         }
      } // Property DefaultCardName4ChAES.

      public static string DefaultCardName8ChAES
      {
         get
         {
            return defCardName8ChAES;
         }
         private set
         {
            defCardName8ChAES = value;
         }
      } // Property DefaultCardName8ChAES.

      public static string DefaultCardNameAVIOM
      {
         get
         {
            return defCardNameAVIOM;
         }
         private set
         {
            defCardNameAVIOM = value;
         }
      } // Property DefaultCardNameAVIOM.

      public static string DefaultCardNameCOBRANET
      {
         get
         {
            return defCardNameCOBRANET;
         }
         private set
         {
            defCardNameCOBRANET = value;
         }
      } // Property DefaultCardNameCOBRANET.

      public static string DefaultCardNameMADI
      {
         get
         {
            return defCardNameMADI;
         }
         private set
         {
            defCardNameMADI = value;
         }
      } // Property DefaultCardNameMADI.

      /// <summary>
      /// The per-slot element arrays below are filled in the constructor and indexed 0 to CardSlots
      /// - 1; the setters are private but the array elements themselves are writable by callers.
      /// </summary>
      public System.Windows.Controls.Border[] BorderSlot
      {
         get;
         private set;
      } // Property BorderSlot.

      // ButtonExpansionSlot via property.
      public System.Windows.Controls.Button[] ButtonExpansionSlot
      {
         get;
         private set;
      } // Property ButtonExpansionSlot.

      // CanvasSlot via property.
      public System.Windows.Controls.Canvas[] CanvasSlot
      {
         get;
         private set;
      } // Property CanvasSlot.

      /// <summary>
      /// Count equals CardSlots; each entry is the card view shown in the matching CanvasSlot.
      /// </summary>
      public System.Collections.Generic.List<EMMACardTreeViewItem> Card // Also indicates number of slots.
      {
         get;
         private set;
      } // Property Card.

      public int CardSlots
      {
         get;
         private set;
      } // Property CardSlots.

      /// <summary>
      /// Range enable state as [range, slot]. It is compared with == true or == false, so a null
      /// entry counts as neither enabled nor disabled; ProcessRangeClick sends a null entry down
      /// its remove path, and ConnCount does not count it.
      /// </summary>
      public bool?[,] Connection
      {
         get;
         private set;
      } // Property Connection.

      public System.Windows.Shapes.Polyline[,] ConnLine
      {
         get;
         private set;
      } // Property ConnLine.

      /// <summary>
      /// Expansion slot the shared range controls and stage box grid act on; set by SelectCard and
      /// 0 until the constructor calls it.
      /// </summary>
      public int CurrentSlotIndex
      {
         get;
         private set;
      } // Property CurrentSlotIndex.

      /// <summary>
      /// Focused stage box position for each expansion slot, indexed by slot; changed by
      /// SetStageBoxSlotFocus and read by the popup and its list handlers.
      /// </summary>
      public int[] CurrentStageBoxCardSlotIndex
      {
         get;
         private set;
      } // Property CurrentStageBoxCardSlotIndex.

      // ImageStageBoxOff via property.
      public System.Windows.Controls.Image[] ImageStageBoxOff
      {
         get;
         private set;
      } // Property ImageStageBoxOff.

      // ImageStageBoxOn via property.
      public System.Windows.Controls.Image[] ImageStageBoxOn
      {
         get;
         private set;
      } // ImageStageBoxOn.

      // PolylineStageBox via property.
      public System.Windows.Shapes.Polyline[] PolylineStageBox
      {
         get;
         private set;
      } // Property PolylineStageBox.

      /// <summary>
      /// The most recently opened channel-count popup; each CreateStageBoxCardChannelsList replaces
      /// it, and the list handlers close it through this property.
      /// </summary>
      public System.Windows.Controls.Primitives.Popup Popup
      {
         get;
         private set;
      } // Property Popup.

      // TextboxSlotNumber via property.
      public System.Windows.Controls.TextBlock[] TextboxSlotNumber
      {
         get;
         private set;
      } // Property TextboxSlotNumber.

      /// <summary>
      /// Maps range index 0 to 3 to the four IN_RANGE_ENABLED variables and 4 to 7 to the four
      /// OUT_RANGE_ENABLED variables. Any other index gives null, and RequestRangeToggle then sends
      /// nothing.
      /// </summary>
      private static VirtualPhysDevStateVariables? ConvertRangeIndexToSv(uint rangeIndex)
      {
         switch(rangeIndex)
         {
            case 0:
               return VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_IN_RANGE_ENABLED_1;
            case 1:
               return VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_IN_RANGE_ENABLED_2;
            case 2:
               return VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_IN_RANGE_ENABLED_3;
            case 3:
               return VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_IN_RANGE_ENABLED_4;
            case 4:
               return VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_OUT_RANGE_ENABLED_1;
            case 5:
               return VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_OUT_RANGE_ENABLED_2;
            case 6:
               return VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_OUT_RANGE_ENABLED_3;
            case 7:
               return VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_OUT_RANGE_ENABLED_4;
            default:
               return null;
         } // switch( rangeIndex ).
      } // ConvertRangeIndexToSv().

      /// <summary>
      /// Asks the database surface to refresh its mirror, then blocks the calling thread for 100
      /// ms. Handlers call this on the UI thread, so each user action pauses the UI for that time.
      /// </summary>
      private static void UpdateMirrors()
      {
         VirtualSiInterface.IStratComms.SetValue(VirtualSiInterface.SiModuleDatabaseEditingAPISurfaceTagName, (ushort)VirtualModuleDatabaseStateVariables.SV_DMHX_DBASEMIR_REFRESH, (byte)1);
         System.Threading.Thread.Sleep(100);
      }
      /// <summary>
      /// Adds one list entry for the candidate `channels` and selects it when it equals the stored
      /// setting. The maximum is 64 for a MADI card and 32 for others, and ChEnabled_All is first
      /// turned into that maximum in the stored codes and the candidate alike. For example, a MADI
      /// card storing ChEnabled_All for inputs matches the ChEnabled_64 candidate, so that entry is
      /// selected.
      /// </summary>
      private void AddChannelListViewItem(System.Windows.Controls.ListBox listBox, StageBoxCardSlot stageBoxCardSlot, bool isInputsPulldown, nsTxlaD21.EEnabledChannels channels)
      {
         // Placeholder start; both branches below replace it with the stored range start of the
         // chosen direction.
         int startChannelNumber = (int)StageBoxCardSlotEnum.A;
         bool addSelected = false;
         int maxChannels = stageBoxCardSlot.CardType == nsTxlaD21.EStageRackCardID.ID_MADI ? MADIChannelCount : COBRANETChannelCount;
         nsTxlaD21.EEnabledChannels maxChannelsEnabled = stageBoxCardSlot.CardType == nsTxlaD21.EStageRackCardID.ID_MADI ? nsTxlaD21.EEnabledChannels.ChEnabled_64 : nsTxlaD21.EEnabledChannels.ChEnabled_32;
         var enabledInputs = stageBoxCardSlot.EnabledInputChannels;
         // If unset set to max.
         if (enabledInputs == nsTxlaD21.EEnabledChannels.ChEnabled_All)
         {
            enabledInputs = maxChannelsEnabled;
         }
         var enabledOutputs = stageBoxCardSlot.EnabledOutputChannels;
         // If unset set to max.
         if (enabledOutputs == nsTxlaD21.EEnabledChannels.ChEnabled_All)
         {
            enabledOutputs = maxChannelsEnabled;
         }
         // If unset set to max.
         if (channels == nsTxlaD21.EEnabledChannels.ChEnabled_All)
         {
            channels = maxChannelsEnabled;
         }
         if (isInputsPulldown)
         {
            startChannelNumber = stageBoxCardSlot.InputRangeStart;
            if (enabledInputs == channels)
            {
               addSelected = true;
            }
         }
         else
         {
            startChannelNumber = stageBoxCardSlot.OutputRangeStart;
            if (enabledOutputs == channels)
            {
               addSelected = true;
            }
         }
         // Candidates with no known count give null and no entry is added.
         int? channelNumber = ConvertEnabledChannelsToNumber(channels, maxChannels);
         if (channelNumber != null)
         {
            System.Windows.Controls.ListBoxItem item = new System.Windows.Controls.ListBoxItem();
            item.Tag = channels;
            string channelsText = string.Empty;
            switch (channels)
            {
               case nsTxlaD21.EEnabledChannels.ChEnabled_None:
                  break;
               case nsTxlaD21.EEnabledChannels.ChEnabled_All:
                  channelsText = "All";
                  break;
               default:
                  channelsText = channelNumber.ToString();
                  break;
            }
            if (channels == nsTxlaD21.EEnabledChannels.ChEnabled_None)
            {
               item.Content = "No channels";
            }
            else
            {
               // The end channel is count plus start minus one, capped at RangeMaximum. For
               // example, 16 channels from 49 give 64, and 24 channels from 49 would give 72,
               // which is cut to 64, so the entry reads "24 channels (49-64)".
               int? endChannelNumber = channelNumber + startChannelNumber - 1;
               if (endChannelNumber > RangeMaximum)
               {
                  endChannelNumber = RangeMaximum;
               }
               item.Content = string.Format("{0} channels ({1:00}-{2:00})", channelsText, startChannelNumber, endChannelNumber);
            }
            // Items.Add returns the new index, which is used to pre-select the current setting.
            // This happens before CreateStageBoxCardChannelsList attaches SelectionChanged, so the
            // pre-selection sends nothing.
            int index = listBox.Items.Add(item);
            if (addSelected)
            {
               listBox.SelectedIndex = index;
            }
         }
      }
      /// <summary>
      /// Each item's Tag is ConvTypeToStr(slot, type): one slot digit followed by the numeric card
      /// type. On click the first character is read back as the slot and the rest as the type,
      /// which works because slots are 0 to 3.
      /// </summary>
      private void AddExpansionSlotContextMenuItem(System.Windows.Controls.ContextMenu menu, int menuItemIndex, string menuItemTag, string menuItemText, bool enabled)
      {
         System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem();
         menuItem.Header = menuItemText;
         menuItem.Tag = menuItemTag;
         menuItem.IsEnabled = enabled;
         menu.Items.Insert(menuItemIndex, menuItem);
         menuItem.Click += delegate(object sender, System.Windows.RoutedEventArgs e) 
         { 
            System.Windows.Controls.MenuItem senderItem = sender as System.Windows.Controls.MenuItem;
            if(senderItem.Tag is string)
            {
               string typeAndSlot = senderItem.Tag as string;
               int slotTmp = System.Convert.ToInt32(typeAndSlot.Substring(0, 1));
               // Ignores tags whose slot is beyond the slots in use, for example slot 2 on a
               // single-slot console.
               if (slotTmp < CardSlots)
               {
                  string type = typeAndSlot.Substring(1);
                  uint typeNum = System.Convert.ToUInt32(type);
                  nsIOModuleDatabase.EEmmaExpansionCardType emmaExpansionCardType = (nsIOModuleDatabase.EEmmaExpansionCardType)(int)typeNum;
                  // E_NO_EXPANSION_CARD means remove, E_INVALID_EXPANSION_CARD does nothing, and
                  // any other type is added; each request is followed by a mirror refresh.
                  switch (emmaExpansionCardType)
                  {
                     case nsIOModuleDatabase.EEmmaExpansionCardType.E_NO_EXPANSION_CARD:
                        RequestRemoveCard(slotTmp);
                        UpdateMirrors();
                        break;
                     case nsIOModuleDatabase.EEmmaExpansionCardType.E_INVALID_EXPANSION_CARD:
                        break;
                     default:
                        RequestAddCard(slotTmp, emmaExpansionCardType);
                        UpdateMirrors();
                        break;
                  }
               }
            }

         }; // menuItem.Click().
      } // AddExpansionSlotContextMenuItem().

      /// <summary>
      /// The Remove item carries a StageBoxCardInfo whose type is ID_EMPTY_SLOT;
      /// ContextMenuItemStageBox_Click treats that type as a removal of the position in Index.
      /// </summary>
      private void AddStageBoxRemoveCardMenuItem(System.Windows.Controls.ContextMenu menu, int menuItemIndex, StageBoxCardInfo menuItemTag, string menuItemText, bool enabled)
      {
         System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem();
         menuItem.Header = menuItemText;
         menuItem.Tag = menuItemTag;
         menuItem.IsEnabled = enabled;
         menuItem.Click -= ContextMenuItemStageBox_Click;
         menuItem.Click += ContextMenuItemStageBox_Click;
         menu.Items.Insert(menuItemIndex, menuItem);
      } // AddStageBoxRemoveCardMenuItem().

      /// <summary>
      /// Builds one "add card" item: the header and tooltip come from the card table, and the Tag
      /// pairs the position with the card type for ContextMenuItemStageBox_Click.
      /// </summary>
      private void AddStageBoxSlotContextMenuItem(System.Windows.Controls.MenuItem menu, uint stageBoxIndex, nsTxlaD21.EStageRackCardID cardId, bool enabled)
      {
         StageBoxCardInfo pair = this.BuildStageBoxCardInfo(stageBoxIndex, cardId);
         System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem();
         menuItem.Header = stageBoxCardInfo[(int)cardId].CardName;
         menuItem.Tag = pair;
         menuItem.IsEnabled = enabled;
         menuItem.ToolTip = StageBoxCardInfoAsTooltip(cardId);
         menuItem.Click -= ContextMenuItemStageBox_Click;
         menuItem.Click += ContextMenuItemStageBox_Click;
         menu.Items.Add(menuItem);
      } // AddStageBoxSlotContextMenuItem().

      /// <summary>
      /// The returned struct is boxed when stored in a menu item's Tag and unboxed in
      /// ContextMenuItemStageBox_Click.
      /// </summary>
      private StageBoxCardInfo BuildStageBoxCardInfo(uint stageBoxSlotIndex, nsTxlaD21.EStageRackCardID cardType)
      {
         StageBoxCardInfo retVal = new StageBoxCardInfo();
         retVal.Index = (int)stageBoxSlotIndex;
         retVal.Type = cardType;
         return retVal;
      } // BuildStageBoxCardInfo().

      private StageBoxInfo BuildStageBoxInfo(uint stageBoxSlotIndex, nsIOModuleDatabase.EAudioDeviceType stageBoxType)
      {
         StageBoxInfo retVal = new StageBoxInfo();
         retVal.Index = (int)stageBoxSlotIndex;
         retVal.Type = stageBoxType;
         return retVal;
      } // BuildStageBoxInfo().

      /// <summary>
      /// A click on an expansion slot button makes that slot current and refreshes the mirror.
      /// </summary>
      private void ButtonExpansionSlot1_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         SelectCard(0);
         UpdateMirrors();
      }

      /// <summary>
      /// A double-click also makes the slot current, then asks the database to toggle that slot's
      /// stage box connection.
      /// </summary>
      private void ButtonExpansionSlot1_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
      {
         SelectCard(0);
         RequestStageBoxConnectionToggle(0);
         UpdateMirrors();
      }

      private void ButtonExpansionSlot2_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         SelectCard(1);
         UpdateMirrors();
      }

      private void ButtonExpansionSlot2_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
      {
         SelectCard(1);
         RequestStageBoxConnectionToggle(1);
         UpdateMirrors();
      }

      private void ButtonExpansionSlot3_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         SelectCard(2);
         UpdateMirrors();
      }

      private void ButtonExpansionSlot3_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
      {
         SelectCard(2);
         RequestStageBoxConnectionToggle(2);
         UpdateMirrors();
      }

      private void ButtonExpansionSlot4_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         SelectCard(3);
         UpdateMirrors();
      }

      private void ButtonExpansionSlot4_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
      {
         SelectCard(3);
         RequestStageBoxConnectionToggle(3);
         UpdateMirrors();
      }

      /// <summary>
      /// A slot counts as installed when its module type is E_EMMA_EXPANSION_CARD; the card view is
      /// shown or hidden to match, and the ranges and lines are redrawn.
      /// </summary>
      private void CardModuleTypeChanged(int slotIndex, nsIOModuleDatabase.EIOModuleType moduleType)
      {
         Card[slotIndex].Installed = (moduleType == nsIOModuleDatabase.EIOModuleType.E_EMMA_EXPANSION_CARD);
         Card[slotIndex].ModuleType = moduleType;

         if (Card[slotIndex].Installed)
         {
            Card[slotIndex].Visibility = System.Windows.Visibility.Visible;
         }
         else
         {
            Card[slotIndex].Visibility = System.Windows.Visibility.Hidden;
         }

         UpdateRangesAndConnections(slotIndex);
      } // CardModuleTypeChanged().

      /// <summary>
      /// Any card type other than invalid or none counts as installed. Removing a card also clears
      /// its stage box connection, so the stage box images and panel are hidden for that slot.
      /// </summary>
      private void CardTypeChanged(int slotIndex, nsIOModuleDatabase.EEmmaExpansionCardType emmaExpansionCardType)
      {
         Card[slotIndex].Installed = (!(emmaExpansionCardType == nsIOModuleDatabase.EEmmaExpansionCardType.E_INVALID_EXPANSION_CARD) && !(emmaExpansionCardType == nsIOModuleDatabase.EEmmaExpansionCardType.E_NO_EXPANSION_CARD));
         Card[slotIndex].CardType = emmaExpansionCardType;

         if (Card[slotIndex].Installed)
         {
            Card[slotIndex].Visibility = System.Windows.Visibility.Visible;
         }
         else
         {
            Card[slotIndex].Visibility = System.Windows.Visibility.Hidden;
            SetStageBoxConnection(slotIndex, false);
         }

         UpdateRangesAndConnections(slotIndex);
      } // CardTypeChanged().

      /// <summary>
      /// Checkbox handlers pass their range index (inputs 0 to 3, outputs 4 to 7) and refresh the
      /// mirror only when ProcessRangeClick actually sent a request.
      /// </summary>
      private void CheckBoxInputRange0_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         if (ProcessRangeClick(sender, e, 0))
         {
            UpdateMirrors();
         }
      } // CheckBoxInputRange0_Click().

      private void CheckBoxInputRange1_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         if (ProcessRangeClick(sender, e, 1))
         {
            UpdateMirrors();
         }
      } // CheckBoxInputRange1_Click().

      private void CheckBoxInputRange2_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         if (ProcessRangeClick(sender, e, 2))
         {
            UpdateMirrors();
         }
      } // CheckBoxInputRange2_Click().

      private void CheckBoxInputRange3_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         if (ProcessRangeClick(sender, e, 3))
         {
            UpdateMirrors();
         }
      } // CheckBoxInputRange3_Click().

      private void CheckBoxOutputRange0_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         if (ProcessRangeClick(sender, e, 4))
         {
            UpdateMirrors();
         }
      } // CheckBoxOutputRange0_Click().

      private void CheckBoxOutputRange1_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         if (ProcessRangeClick(sender, e, 5))
         {
            UpdateMirrors();
         }
      } // CheckBoxOutputRange1_Click().

      private void CheckBoxOutputRange2_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         if (ProcessRangeClick(sender, e, 6))
         {
            UpdateMirrors();
         }
      } // CheckBoxOutputRange2_Click().

      private void CheckBoxOutputRange3_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         if (ProcessRangeClick(sender, e, 7))
         {
            UpdateMirrors();
         }
      } // CheckBoxOutputRange3_Click().

      /// <summary>
      /// Shows or hides the input lines of unselected slots; a null IsChecked behaves like false.
      /// </summary>
      private void CheckboxShowAllInputs_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         showAllInputs = ((System.Windows.Controls.Primitives.ToggleButton)sender).IsChecked;
         UpdateRangesAndConnections(CurrentSlotIndex);
      } // CheckboxShowAllInputs_Click().

      private void CheckboxShowAllOutputs_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         showAllOutputs = ((System.Windows.Controls.Primitives.ToggleButton)sender).IsChecked;
         UpdateRangesAndConnections(CurrentSlotIndex);
      } // CheckboxShowAllOutputs_Click().

      /// <summary>
      /// Resets every expansion slot to "no card", marks every range disabled and hides its lines,
      /// unchecks the shared range controls, greys every stage box letter and hides the stage box
      /// panel. Card types are reset before UpdateStageBoxConnection so it sees no MADI card.
      /// </summary>
      private void ClearAllDevicesAndRanges()
      {
         for (int cardIndex = 0; cardIndex < CardSlots; ++cardIndex)
         {
            Card[cardIndex].Visibility = System.Windows.Visibility.Hidden;
            Card[cardIndex].Installed = false;
            Card[cardIndex].CardType = nsIOModuleDatabase.EEmmaExpansionCardType.E_NO_EXPANSION_CARD;
            UpdateStageBoxConnection(cardIndex);
         }
         for (int cardIndex = 0; cardIndex < CardSlots; ++cardIndex)
         {
            for (uint rangeIndex = 0; rangeIndex < 8; ++rangeIndex)
            {
               Connection[rangeIndex, cardIndex] = false;
            }
            ShowCardConnections(cardIndex, false);
         }
         for (uint rangeIndex = 0; rangeIndex < 8; ++rangeIndex)
         {
            rangeCheckBox[rangeIndex].IsChecked = false;
            rangeTextBlock[rangeIndex].IsEnabled = false;
         }
         for (int stageBoxCardPosition = 0; stageBoxCardPosition < StageBoxSlots; ++stageBoxCardPosition)
         {
            // Same grey as SetStageBoxSlotLetterBackground uses for a position with no valid
            // inputs or outputs.
            stageBoxCardSlot[stageBoxCardPosition].CanvasLetter.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(63, 63, 63));
         }
         this.SetStageBoxVisiblity(false);
      } // ClearAllDevicesAndRanges().

      /// <summary>
      /// Counts ranges whose state is exactly true; for example ranges 0 and 4 enabled and the rest
      /// false or null give 2.
      /// </summary>
      private int ConnCount(int slotIndex)
      {
         int connCount = 0;
         for (uint rangeIndex = 0; rangeIndex < 8; ++rangeIndex)
         {
            if (Connection[rangeIndex, slotIndex] == true)
            {
               ++connCount;
            }
         }

         return connCount;
      } // ConnCount().

      /// <summary>
      /// The Tag holds the position and card type. ID_EMPTY_SLOT removes the card at that position
      /// of the current slot's stage box; any other type is added with all channels enabled.
      /// </summary>
      private void ContextMenuItemStageBox_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         System.Windows.Controls.MenuItem senderMenuItem = sender as System.Windows.Controls.MenuItem;
         StageBoxCardInfo pair = (StageBoxCardInfo)senderMenuItem.Tag;
         nsTxlaD21.EStageRackCardID stageBoxCardType = pair.Type;
         if (stageBoxCardType == nsTxlaD21.EStageRackCardID.ID_EMPTY_SLOT)
         {
            RequestRemoveStageBoxCard(CurrentSlotIndex, (uint)pair.Index);
         }
         else
         {
            RequestAddStageBoxCard(CurrentSlotIndex, (uint)pair.Index, pair.Type, nsTxlaD21.EEnabledChannels.ChEnabled_All);
         }
         UpdateMirrors();
      } // ContextMenuItemStageBox_Click().

      /// <summary>
      /// Turns an enabled code into a channel count: ChEnabled_All gives the caller's maximum, the
      /// fixed codes give their own count, and unknown codes give null. For example ChEnabled_All
      /// with a maximum of 16 gives 16.
      /// </summary>
      private int? ConvertEnabledChannelsToNumber(nsTxlaD21.EEnabledChannels channels, int maxChannels)
      {
         switch (channels)
         {
            case nsTxlaD21.EEnabledChannels.ChEnabled_All: return maxChannels;
            case nsTxlaD21.EEnabledChannels.ChEnabled_None: return 0;
            case nsTxlaD21.EEnabledChannels.ChEnabled_08: return 8;
            case nsTxlaD21.EEnabledChannels.ChEnabled_16: return 16;
            case nsTxlaD21.EEnabledChannels.ChEnabled_24: return 24;
            case nsTxlaD21.EEnabledChannels.ChEnabled_32: return COBRANETChannelCount;
            case nsTxlaD21.EEnabledChannels.ChEnabled_40: return 40;
            case nsTxlaD21.EEnabledChannels.ChEnabled_48: return 48;
            case nsTxlaD21.EEnabledChannels.ChEnabled_56: return 56;
            case nsTxlaD21.EEnabledChannels.ChEnabled_64: return 64;
            default: return null;
         }
      } // ConvertEnabledChannelsToNumber().

      /// <summary>
      /// Inverse of ConvertEnabledChannelsToNumber for multiples of 8 from 0 to 64; any other count
      /// falls back to ChEnabled_All. For example 16 gives ChEnabled_16 and 4 gives ChEnabled_All.
      /// </summary>
      private nsTxlaD21.EEnabledChannels ConvertNumberToEnabledChannels(int channels)
      {
         switch (channels)
         {
            case 0: return nsTxlaD21.EEnabledChannels.ChEnabled_None;
            case 8: return nsTxlaD21.EEnabledChannels.ChEnabled_08;
            case 16: return nsTxlaD21.EEnabledChannels.ChEnabled_16;
            case 24: return nsTxlaD21.EEnabledChannels.ChEnabled_24;
            case 32: return nsTxlaD21.EEnabledChannels.ChEnabled_32;
            case 40: return nsTxlaD21.EEnabledChannels.ChEnabled_40;
            case 48: return nsTxlaD21.EEnabledChannels.ChEnabled_48;
            case 56: return nsTxlaD21.EEnabledChannels.ChEnabled_56;
            case 64: return nsTxlaD21.EEnabledChannels.ChEnabled_64;
            default: return nsTxlaD21.EEnabledChannels.ChEnabled_All;
         }
      } // ConvertNumberToEnabledChannels().

      /// <summary>
      /// Plain concatenation with no separator; slot 1 and a card type whose value is 3 give "13".
      /// </summary>
      private string ConvTypeToStr(int slotIndex, nsIOModuleDatabase.EEmmaExpansionCardType cardType)
      {
         return slotIndex.ToString() + ((uint)cardType).ToString();
      }

      /// <summary>
      /// The first click on a position that lacks focus only moves focus there and returns; a click
      /// on the focused position opens the popup if the card type allows adjustable counts. The
      /// list offers None and 8 to 32, plus 40 to 64 for a MADI card; each entry shows its channel
      /// span and the current setting is pre-selected.
      /// </summary>
      private void CreateStageBoxCardChannelsList(object sender, bool isInputsPulldown)
      {
         System.Windows.FrameworkElement fe = sender as System.Windows.FrameworkElement;
         // The Tag was set to the position index in the constructor.
         int rangeCardSlotIndex = (int)fe.Tag;

         // First click should set focus.
         if (rangeCardSlotIndex != CurrentStageBoxCardSlotIndex[CurrentSlotIndex])
         {
            SetStageBoxSlotFocus(rangeCardSlotIndex);
            return;
         }
         StageBoxCardSlot stageBoxCardSlot = this.stageBoxCardSlot[CurrentStageBoxCardSlotIndex[CurrentSlotIndex]];
         if (this.stageBoxCardInfo[(int)stageBoxCardSlot.CardType].AdjustableEnabledChannelCount)
         {
            System.Windows.Controls.ListBox items = new System.Windows.Controls.ListBox();
            this.AddChannelListViewItem(items, stageBoxCardSlot, isInputsPulldown, nsTxlaD21.EEnabledChannels.ChEnabled_None);
            this.AddChannelListViewItem(items, stageBoxCardSlot, isInputsPulldown, nsTxlaD21.EEnabledChannels.ChEnabled_08);
            this.AddChannelListViewItem(items, stageBoxCardSlot, isInputsPulldown, nsTxlaD21.EEnabledChannels.ChEnabled_16);
            this.AddChannelListViewItem(items, stageBoxCardSlot, isInputsPulldown, nsTxlaD21.EEnabledChannels.ChEnabled_24);
            this.AddChannelListViewItem(items, stageBoxCardSlot, isInputsPulldown, nsTxlaD21.EEnabledChannels.ChEnabled_32);
            // Because of the early return, rangeCardSlotIndex equals the focused position here.
            if (this.stageBoxCardSlot[rangeCardSlotIndex].CardType == nsTxlaD21.EStageRackCardID.ID_MADI)
            {
               this.AddChannelListViewItem(items, stageBoxCardSlot, isInputsPulldown, nsTxlaD21.EEnabledChannels.ChEnabled_40);
               this.AddChannelListViewItem(items, stageBoxCardSlot, isInputsPulldown, nsTxlaD21.EEnabledChannels.ChEnabled_48);
               this.AddChannelListViewItem(items, stageBoxCardSlot, isInputsPulldown, nsTxlaD21.EEnabledChannels.ChEnabled_56);
               this.AddChannelListViewItem(items, stageBoxCardSlot, isInputsPulldown, nsTxlaD21.EEnabledChannels.ChEnabled_64);
            }
            items.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
            items.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.DimGray);

            items.SelectionChanged += ListView_SelectionChanged;
            items.PreviewMouseDoubleClick += ListView_PreviewMouseDoubleClick;
            items.PreviewKeyDown += ListView_PreviewKeyDown;
            // The list handlers read this flag to know whether the choice changes inputs or
            // outputs.
            items.Tag = isInputsPulldown;

            System.Windows.Controls.Border border = new System.Windows.Controls.Border();
            border.BorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
            border.BorderThickness = new System.Windows.Thickness(1);
            border.Child = items;

            // StaysOpen false closes the popup on a click outside it; MousePoint opens it at the
            // cursor.
            Popup = new System.Windows.Controls.Primitives.Popup();
            Popup.StaysOpen = false;
            Popup.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
            Popup.Width = 120;
            Popup.Height = 180;
            Popup.PopupAnimation = System.Windows.Controls.Primitives.PopupAnimation.Fade;
            Popup.AllowsTransparency = true;
            Popup.PreviewMouseDown += PopUp_PreviewMouseDown;
            Popup.IsOpen = true;
            Popup.Child = border;

            // Focus lets ListView_PreviewKeyDown receive Return, Tab and Escape.
            items.Focus();
         } // if(AdjustableEnabledChannelCount...).
      } // CreateStageBoxCardChannelsList().

      /// <summary>
      /// Cards start hidden, not installed and not connected; CardTypeChanged and
      /// CardModuleTypeChanged show them once the database reports a card.
      /// </summary>
      private EMMACardTreeViewItem EmmaCardViewFactory(int slot)
      {
         EMMACardTreeViewItem card = new EMMACardTreeViewItem();

         card.Margin = new System.Windows.Thickness(-2, -2, 0, 0);
         card.Name = "card" + slot.ToString();
         card.SlotPosition = slot;
         card.Visibility = System.Windows.Visibility.Hidden;
         card.Focusable = true;
         card.Installed = false;
         card.ConnectedToStageBox = false;

         return card;
      } // EmmaCardViewFactory().

      // MADI stage box logo link.
      private void Image2MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
      {
         System.Diagnostics.Process.Start("www.pellenor.example/helpfiles/Pellenor_Valvalix_I_O Racks_V0_4.pdf");
      }

      private void ImageStageBoxCardInputsPulldown6_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
      {

      }
      private void ImageStageBoxCardOutputsPulldown6_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
      {

      }

      /// <summary>
      /// The canvas name "slot0" to "slot3" identifies the slot, and a fresh menu is built each
      /// time it opens, so its enabled state and labels reflect the current card and default
      /// descriptions.
      /// </summary>
      private void IOModuleConfig_ExpansionSlotContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
      {
         if (sender is System.Windows.Controls.Canvas)
         {
            System.Windows.Controls.Canvas senderCanvas = sender as System.Windows.Controls.Canvas;
            if (senderCanvas.Name == "slot0")
            {
               this.SetupExpansionSlotContextMenu(0);
            }
            else if (senderCanvas.Name == "slot1")
            {
               this.SetupExpansionSlotContextMenu(1);
            }
            else if (senderCanvas.Name == "slot2")
            {
               this.SetupExpansionSlotContextMenu(2);
            }
            else if (senderCanvas.Name == "slot3")
            {
               this.SetupExpansionSlotContextMenu(3);
            }
         }
      } // IOModuleConfig_ExpansionSlotContextMenuOpening().

      /// <summary>
      /// Finds which connection line was clicked and acts only when it belongs to the current slot;
      /// clicks on lines of other slots do nothing.
      /// </summary>
      private void IOModuleConfig_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
      {
         for (int cardIndex = 0; cardIndex < CardSlots; ++cardIndex)
         {
            for (uint rangeIndex = 0; rangeIndex < 8; ++rangeIndex)
            {
               if (sender == ConnLine[rangeIndex, cardIndex])
               {
                  if (CurrentSlotIndex == cardIndex)
                  {
                     if (ProcessRangeClick(sender, e, rangeIndex))
                     {
                        UpdateMirrors();
                     }
                  }
               }
            } // for (int...).
         } // for (int...).
      } // IOModuleConfig_MouseDown().

      /// <summary>
      /// Matches the clicked grid by name against the twelve positions and builds that position's
      /// menu before it opens.
      /// </summary>
      private void IOModuleConfig_StageBoxSlotContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
      {
         System.Windows.Controls.Grid senderGrid = sender as System.Windows.Controls.Grid;
         for (uint cardPosition = 0; cardPosition < StageBoxSlots; ++cardPosition)
         {
            if (senderGrid.Name == stageBoxCardSlot[cardPosition].GridSlot.Name)
            {
               SetupStageBoxSlotContextMenu(cardPosition);
               break;
            }
         }
      } // IOModuleConfig_StageBoxSlotContextMenuOpening().

      /// <summary>
      /// A left click on a position makes it the focused position of the current expansion slot.
      /// </summary>
      private void IOModuleConfig_StageBoxSlotMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
      {
         // Only care about the left button.
         if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
         {
            System.Windows.Controls.Grid senderGrid = sender as System.Windows.Controls.Grid;
            for (uint cardPosition = 0; cardPosition < StageBoxSlots; ++cardPosition)
            {
               if (senderGrid.Name == stageBoxCardSlot[cardPosition].GridSlot.Name)
               {
                  SetStageBoxSlotFocus((int)cardPosition);
                  UpdateMirrors();
                  break;
               }
            }
         }
      } // IOModuleConfig_StageBoxSlotMouseDown().

      /// <summary>
      /// Return, Tab and Escape all just close the popup; the choice itself is sent by the
      /// selection handler.
      /// </summary>
      private void ListView_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
      {
         if ((e.Key == System.Windows.Input.Key.Return) || (e.Key == System.Windows.Input.Key.Tab))
         {
            Popup.IsOpen = false;
         }
         else if (e.Key == System.Windows.Input.Key.Escape)
         {
            Popup.IsOpen = false;
         }
      } // ListView_PreviewKeyDown().

      /// <summary>
      /// Sends the chosen channel count for the focused position. A choice equal to the card's
      /// maximum (64 for MADI, 32 otherwise) is sent as ChEnabled_All, and the other direction
      /// keeps its stored code. A card with neither inputs nor outputs is refused and the user is
      /// asked to remove it instead.
      /// </summary>
      private void ListView_PreviewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
      {
         System.Windows.Controls.ListBox listBox = (System.Windows.Controls.ListBox)sender;
         bool isInputsPulldown = (bool)listBox.Tag;
         int selectedIndex = listBox.SelectedIndex;
         object selectedObject = listBox.Items[selectedIndex];
         System.Windows.Controls.ListBoxItem lbi = (System.Windows.Controls.ListBoxItem)selectedObject;
         nsTxlaD21.EEnabledChannels selectedChannels = (nsTxlaD21.EEnabledChannels)lbi.Tag;

         // The card's maximum channel count is sent as all channels.
         if (stageBoxCardSlot[CurrentStageBoxCardSlotIndex[CurrentSlotIndex]].CardType == nsTxlaD21.EStageRackCardID.ID_MADI)
         {
            if (selectedChannels == nsTxlaD21.EEnabledChannels.ChEnabled_64)
            {
               selectedChannels = nsTxlaD21.EEnabledChannels.ChEnabled_All;
            }
         }
         else
         {
            if (selectedChannels == nsTxlaD21.EEnabledChannels.ChEnabled_32)
            {
               selectedChannels = nsTxlaD21.EEnabledChannels.ChEnabled_All;
            }
         }
         // Rejects indices at or beyond the number of enum names.
         if (selectedIndex < System.Enum.GetNames(typeof(nsTxlaD21.EEnabledChannels)).Length)
         {
            nsTxlaD21.EEnabledChannels inputChannels = nsTxlaD21.EEnabledChannels.ChEnabled_None;
            nsTxlaD21.EEnabledChannels outputChannels = nsTxlaD21.EEnabledChannels.ChEnabled_None;
            if (isInputsPulldown)
            {
               inputChannels = selectedChannels;
               outputChannels = stageBoxCardSlot[CurrentStageBoxCardSlotIndex[CurrentSlotIndex]].EnabledOutputChannels;
            }
            else
            {
               inputChannels = stageBoxCardSlot[CurrentStageBoxCardSlotIndex[CurrentSlotIndex]].EnabledInputChannels;
               outputChannels = selectedChannels;
            }
            if ((inputChannels == nsTxlaD21.EEnabledChannels.ChEnabled_None) && (outputChannels == nsTxlaD21.EEnabledChannels.ChEnabled_None))
            {
               if (System.Windows.MessageBox.Show("A stage box card cannot have no input or output channels - remove card?", EventLogger.AssemblyTitle, System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.OK)
               {
                  RequestRemoveStageBoxCard(CurrentSlotIndex, (uint)CurrentStageBoxCardSlotIndex[CurrentSlotIndex]);
               }
            }
            else
            {
               // Packs input code into bits 12 to 15 and output code into bits 8 to 11, the layout
               // the masks decode; RequestChangeStageBoxCardChannelsType adds the type in the low
               // byte. Codes 2 and 3 with type 0x18 give 0x2318.
               int enabledChannels = ((int)inputChannels) << 12 | ((int)outputChannels) << 8;
               RequestChangeStageBoxCardChannelsType(CurrentSlotIndex, (uint)CurrentStageBoxCardSlotIndex[CurrentSlotIndex], stageBoxCardSlot[CurrentStageBoxCardSlotIndex[CurrentSlotIndex]].CardType, (ushort)enabledChannels);            
            }
         }
         Popup.IsOpen = false;
         UpdateMirrors();
      } // ListView_PreviewMouseDoubleClick().

      /// <summary>
      /// Same logic as ListView_PreviewMouseDoubleClick, but it runs on any selection change, so
      /// picking an entry with the mouse or arrow keys sends it at once, then refreshes and closes
      /// the popup.
      /// </summary>
      private void ListView_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
      {
         System.Windows.Controls.ListBox listBox = (System.Windows.Controls.ListBox)sender;
         bool isInputsPulldown = (bool)listBox.Tag;
         int selectedIndex = listBox.SelectedIndex;
         object selectedObject = listBox.Items[selectedIndex];
         System.Windows.Controls.ListBoxItem lbi = (System.Windows.Controls.ListBoxItem)selectedObject;
         nsTxlaD21.EEnabledChannels selectedChannels = (nsTxlaD21.EEnabledChannels)lbi.Tag;

         // The card's maximum channel count is sent as all channels.
         if (stageBoxCardSlot[CurrentStageBoxCardSlotIndex[CurrentSlotIndex]].CardType == nsTxlaD21.EStageRackCardID.ID_MADI)
         {
            if (selectedChannels == nsTxlaD21.EEnabledChannels.ChEnabled_64)
            {
               selectedChannels = nsTxlaD21.EEnabledChannels.ChEnabled_All;
            }
         }
         else
         {
            if (selectedChannels == nsTxlaD21.EEnabledChannels.ChEnabled_32)
            {
               selectedChannels = nsTxlaD21.EEnabledChannels.ChEnabled_All;
            }
         }
         if (selectedIndex < System.Enum.GetNames(typeof(nsTxlaD21.EEnabledChannels)).Length)
         {
            nsTxlaD21.EEnabledChannels inputChannels = nsTxlaD21.EEnabledChannels.ChEnabled_None;
            nsTxlaD21.EEnabledChannels outputChannels = nsTxlaD21.EEnabledChannels.ChEnabled_None;
            if (isInputsPulldown)
            {
               inputChannels = selectedChannels;
               outputChannels = stageBoxCardSlot[CurrentStageBoxCardSlotIndex[CurrentSlotIndex]].EnabledOutputChannels;
            }
            else
            {
               inputChannels = stageBoxCardSlot[CurrentStageBoxCardSlotIndex[CurrentSlotIndex]].EnabledInputChannels;
               outputChannels = selectedChannels;
            }
            if ((inputChannels == nsTxlaD21.EEnabledChannels.ChEnabled_None) && (outputChannels == nsTxlaD21.EEnabledChannels.ChEnabled_None))
            {
               if (System.Windows.MessageBox.Show("A stage box card cannot have no input or output channels - remove card?", EventLogger.AssemblyTitle, System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.OK)
               {
                  RequestRemoveStageBoxCard(CurrentSlotIndex, (uint)CurrentStageBoxCardSlotIndex[CurrentSlotIndex]);
               }
            }
            else
            {
               int enabledChannels = ((int)inputChannels) << 12 | ((int)outputChannels) << 8;
               RequestChangeStageBoxCardChannelsType(CurrentSlotIndex, (uint)CurrentStageBoxCardSlotIndex[CurrentSlotIndex], stageBoxCardSlot[CurrentStageBoxCardSlotIndex[CurrentSlotIndex]].CardType, (ushort)enabledChannels);            
            }
         }
         UpdateMirrors();
         Popup.IsOpen = false;
      } // ListView_SelectionChanged().

      // Expansion card description changed by user.
      private void PART_textBoxCardDesc_evTextValueChanged(object sender, TextValueChangedEventArgs e)
      {
         // e.Slot names the expansion slot whose card view raised the edit.
         RequestChangeCardDesc(e.Slot, e.Text);
         UpdateMirrors();
      }

      // Expansion card name changed by user.
      private void PART_textBoxCardName_evTextValueChanged(object sender, TextValueChangedEventArgs e)
      {
         RequestChangeCardName(e.Slot, e.Text);
         UpdateMirrors();
      }

      private void PopUp_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
      {
      } // PopUp_PreviewMouseDown().

      /// <summary>
      /// Returns true when a request was sent. A disabled range is toggled on. An enabled range is
      /// toggled off, unless it is the last one of the slot; then the user must confirm and the
      /// whole card is removed. For example, with ranges 0 and 4 on, a click on 4 toggles it off,
      /// and a later click on 0 (count 1) asks to remove the card.
      /// </summary>
      private bool ProcessRangeClick(object sender, System.Windows.RoutedEventArgs e, uint rangeIndex)
      {
         bool retVal = false;

         if (Connection[rangeIndex, CurrentSlotIndex] == false)
         {
            // Add connection.
            RequestRangeToggle(CurrentSlotIndex, rangeIndex);
            retVal = true;
         }
         else
         {
            if (ConnCount(CurrentSlotIndex) <= 1)
            {
               // Remove card - but first check if it is OKAY to do this.
               if (System.Windows.MessageBox.Show("Disabling this range will also remove the card. Continue?", EventLogger.AssemblyTitle, System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.OK)
               {
                  RequestRemoveCard(CurrentSlotIndex);
                  retVal = true;
               }
            }
            else
            {
               // Remove connection.
               RequestRangeToggle(CurrentSlotIndex, rangeIndex);
               retVal = true;
            }
         }

         return retVal;
      } // ProcessRangeClick().

      /// <summary>
      /// Decodes one card info word for the position in e.ExtendedData, marks that position
      /// installed, sizes it by card width and stores type and enabled codes. It then renumbers the
      /// ranges of every installed position from A to L, because a change at one position can shift
      /// the numbers of all later cards.
      /// </summary>
      private void ProcessStageBoxCardInfoUpdate(VCommon.UInt16ExEventArgs e)
      {
         nsTxlaD21.EStageRackCardID stageBoxCardId = (nsTxlaD21.EStageRackCardID)(e.Data & MaskStageBoxCardType);
         nsTxlaD21.EEnabledChannels enabledInputChannels = nsTxlaD21.EEnabledChannels.ChEnabled_All;
         nsTxlaD21.EEnabledChannels enabledOutputChannels = nsTxlaD21.EEnabledChannels.ChEnabled_All;
         // With adjustable channels off, both codes stay ChEnabled_All and every card is counted
         // at its full size.
         if (adjustableEnabledChannels)
         {
            enabledInputChannels = (nsTxlaD21.EEnabledChannels)((e.Data & MaskStageBoxCardEnabledInputChannels) >> 12);
            enabledOutputChannels = (nsTxlaD21.EEnabledChannels)((e.Data & MaskStageBoxCardEnabledOutputChannels) >> 8);
            // For adjustable types ChEnabled_All becomes the fixed code for the table count, so 32
            // gives ChEnabled_32 and 64 gives ChEnabled_64.
            if (this.stageBoxCardInfo[(int)stageBoxCardId].AdjustableEnabledChannelCount)
            {
               // If channels not defined then default to the card's channel count.
               if (enabledInputChannels == nsTxlaD21.EEnabledChannels.ChEnabled_All)
               {
                  enabledInputChannels = this.ConvertNumberToEnabledChannels(this.stageBoxCardInfo[(int)stageBoxCardId].InputChannels);
               }
               if (enabledOutputChannels == nsTxlaD21.EEnabledChannels.ChEnabled_All)
               {
                  enabledOutputChannels = this.ConvertNumberToEnabledChannels(this.stageBoxCardInfo[(int)stageBoxCardId].OutputChannels);
               }
            }
         }
         uint stageBoxSlotIndex = e.ExtendedData;
         stageBoxCardSlot[stageBoxSlotIndex].Installed = true;
         stageBoxCardSlot[stageBoxSlotIndex].GridCard.Visibility = System.Windows.Visibility.Visible;
         // Grid.RowSpan must be at least 1, so a zero width is stored as 1.
         if (stageBoxCardInfo[(int)stageBoxCardId].CardWidth == 0)
         {
            stageBoxCardInfo[(int)stageBoxCardId].CardWidth = 1;
         }

         // A double-width card spans two grid rows and uses the taller height.
         stageBoxCardSlot[stageBoxSlotIndex].GridSlot.SetValue(System.Windows.Controls.Grid.RowSpanProperty, stageBoxCardInfo[(int)stageBoxCardId].CardWidth);
         stageBoxCardSlot[stageBoxSlotIndex].GridSlot.Height = (stageBoxCardInfo[(int)stageBoxCardId].CardWidth == 1) ? SingleWidthCardHeight : DoubleWidthCardHeight;
         stageBoxCardSlot[stageBoxSlotIndex].TextBlockName.Text = stageBoxCardInfo[(int)stageBoxCardId].CardName;
         stageBoxCardSlot[stageBoxSlotIndex].CardType = stageBoxCardId;
         if (adjustableEnabledChannels)
         {
            stageBoxCardSlot[stageBoxSlotIndex].EnabledInputChannels = enabledInputChannels;
            stageBoxCardSlot[stageBoxSlotIndex].EnabledOutputChannels = enabledOutputChannels;
         }
         int inputRangeStart = 0;
         int endInputRangeChannel = 0; // Last end channel number, actually.
         int outputRangeStart = 0;
         int endOutputRangeChannel = 0; // Last end channel number, actually.

         for(int stageBoxCardPosition = 0; stageBoxCardPosition < StageBoxSlots; ++stageBoxCardPosition)
         {
            bool validInputs = false;
            bool validOutputs = false;
            if(stageBoxCardSlot[stageBoxCardPosition].Installed)
            {
               SStageBoxCardInfo stageBoxCardInfo = this.stageBoxCardInfo[(int)stageBoxCardSlot[stageBoxCardPosition].CardType];
               // Turns the stored code into a count, using the table's input count as the meaning
               // of ChEnabled_All. An output-only card with code ChEnabled_All therefore gives 0
               // inputs and shows "-----".
               System.Nullable<int> channels = ConvertEnabledChannelsToNumber(stageBoxCardSlot[stageBoxCardPosition].EnabledInputChannels, stageBoxCardInfo.InputChannels);
               if (channels == 0)
               {
                  stageBoxCardSlot[stageBoxCardPosition].TextBlockInputRange.Text = noEnabledChannelsIndicator;
               }
               else if (endInputRangeChannel >= RangeMaximum)
               {
                  stageBoxCardSlot[stageBoxCardPosition].TextBlockInputRange.Text = outOfRangeIndicator;
               }
               else
               {
                  if (this.cumulativeRanges == false) // Create range info.
                  {
                     stageBoxCardSlot[stageBoxCardPosition].InputRangeStart = 1;
                     stageBoxCardSlot[stageBoxCardPosition].TextBlockInputRange.Text = stageBoxCardSlot[stageBoxCardPosition].InputRangeStart + "-" + stageBoxCardInfo.InputChannels;
                  }
                  else
                  {
                     // Inputs start after the previous card's end and advance by at least 8. For
                     // example a 4-input card at A shows "1-8" and a 16-input card at B then shows
                     // "9-24"; after a 64-channel card every later card shows "+++++".
                     inputRangeStart = endInputRangeChannel + 1; // Assume contiguous.
                     if (channels < 8)
                     {
                        endInputRangeChannel += 8;
                     }
                     else
                     {
                        endInputRangeChannel += channels.Value;
                     }
                     // Caps the end at 64: an end of 56 followed by a 16-input card gives start
                     // 57, end 72, shown as "57-64".
                     if (endInputRangeChannel > RangeMaximum)
                     {
                        endInputRangeChannel = RangeMaximum;
                     }
                     stageBoxCardSlot[stageBoxCardPosition].InputRangeStart = inputRangeStart;
                     stageBoxCardSlot[stageBoxCardPosition].TextBlockInputRange.Text = stageBoxCardSlot[stageBoxCardPosition].InputRangeStart + "-" + endInputRangeChannel;
                  }
                  validInputs = true;
               }

               // Outputs advance by their exact count, with no 8-channel minimum: two 8-output
               // cards show "1-8" and "9-16".
               channels = ConvertEnabledChannelsToNumber(stageBoxCardSlot[stageBoxCardPosition].EnabledOutputChannels, stageBoxCardInfo.OutputChannels);
               var outputs = channels;
               if (outputs == 0)
               {
                  stageBoxCardSlot[stageBoxCardPosition].TextBlockOutputRange.Text = noEnabledChannelsIndicator;
               }
               else if (endOutputRangeChannel >= RangeMaximum)
               {
                  stageBoxCardSlot[stageBoxCardPosition].TextBlockOutputRange.Text = outOfRangeIndicator;
               }
               else
               {
                  if (!this.cumulativeRanges)
                  {
                     this.stageBoxCardSlot[stageBoxCardPosition].OutputRangeStart = 1;
                     this.stageBoxCardSlot[stageBoxCardPosition].TextBlockOutputRange.Text = this.stageBoxCardSlot[stageBoxCardPosition].OutputRangeStart + "-" + stageBoxCardInfo.OutputChannels;
                  }
                  else
                  {
                     outputRangeStart = endOutputRangeChannel + 1; // Assume contiguous.
                     endOutputRangeChannel += outputs.Value;
                     if (endOutputRangeChannel > RangeMaximum)
                     {
                        endOutputRangeChannel = RangeMaximum;
                     }
                     this.stageBoxCardSlot[stageBoxCardPosition].OutputRangeStart = outputRangeStart;
                     this.stageBoxCardSlot[stageBoxCardPosition].TextBlockOutputRange.Text = outputRangeStart + "-" + endOutputRangeChannel;
                  } // else.
                  validOutputs = true;
               }
               // The letter colour shows whether this position has input ranges, output ranges,
               // both or neither.
               this.SetStageBoxSlotLetterBackground(validInputs, validOutputs, stageBoxCardPosition, stageBoxCardInfo.CardWidth);
            } // if(installed...).
         } // for(stageBoxPosition...).
         // Only the updated position gets its range fields' visibility and tooltip refreshed.
         this.SetStageBoxCardRangeVisibility(stageBoxSlotIndex, stageBoxCardId);
         stageBoxCardSlot[stageBoxSlotIndex].BorderCard.ToolTip = this.StageBoxCardInfoAsTooltip(stageBoxCardId);
      } // ProcessStageBoxCardInfoUpdate().

      /// <summary>
      /// Ignores messages whose HCA class IsHcaClassValid rejects. Name and description values go
      /// to the card at e.Index; default values update the static properties used by later context
      /// menus; stage box name and description fill the shared text blocks whatever e.Index holds.
      /// </summary>
      private void ProcessStringExData(object sender, VCommon.StringExEventArgs e)
      {
         if (VirtualSiInterface.IStratComms.IsHcaClassValid(e.HCAClass))
         {
            VirtualPhysDevStateVariables sv = (VirtualPhysDevStateVariables)e.StateVariableId;
            switch (sv)
            {
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_SHORT_NAME:
                  {
                     Card[(int)e.Index].ShortName = e.Data;
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_DESCRIPTION:
                  {
                     Card[(int)e.Index].Description = e.Data;
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_SHORT_NAME_DEFAULT_MADI:
                  {
                     DefaultCardNameMADI = e.Data;
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_SHORT_NAME_DEFAULT_4CH_AES:
                  {
                     DefaultCardName4ChAES = e.Data;
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_SHORT_NAME_DEFAULT_8CH_AES:
                  {
                     DefaultCardName8ChAES = e.Data;
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_SHORT_NAME_DEFAULT_AVIOM:
                  {
                     DefaultCardNameAVIOM = e.Data;
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_SHORT_NAME_DEFAULT_COBRANET:
                  {
                     DefaultCardNameCOBRANET = e.Data;
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_DESCRIPTION_DEFAULT_MADI:
                  {
                     DefaultCardDescMADI = e.Data;
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_DESCRIPTION_DEFAULT_4CH_AES:
                  {
                     DefaultCardDesc4ChAES = e.Data;
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_DESCRIPTION_DEFAULT_8CH_AES:
                  {
                     DefaultCardDesc8ChAES = e.Data;
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_DESCRIPTION_DEFAULT_AVIOM:
                  {
                     DefaultCardDescAVIOM = e.Data;
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_DESCRIPTION_DEFAULT_COBRANET:
                  {
                     DefaultCardDescCOBRANET = e.Data;
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_STAGERACK_DEV_SHORT_NAME:
                  {
                     textBlockStageBoxName.Text = e.Data;
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_STAGERACK_DEV_DESCRIPTION:
                  {
                     textBlockStageBoxDesc.Text = e.Data;
                     break;
                  }
            } // switch(sv...).
         } // if(IsHcaClassValid()...).
      } // ProcessStringExData().

      /// <summary>
      /// Dispatches numeric messages for the slot in e.Index: clear all, module type, card type,
      /// the eight range flags (any nonzero data means enabled), stage box connection (connected
      /// only when data is 1) and stage box card info.
      /// </summary>
      private void ProcessUInt16ExData(object sender, VCommon.UInt16ExEventArgs e)
      {
         if (VirtualSiInterface.IStratComms.IsHcaClassValid(e.HCAClass))
         {
            int cardIndex = (int)e.Index;
            VirtualPhysDevStateVariables sv = (VirtualPhysDevStateVariables)e.StateVariableId;
            switch (sv)
            {
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_CLEAR_ALL:
                  {
                     ClearAllDevicesAndRanges();
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_MODULE_TYPE:
                  {
                     CardModuleTypeChanged(cardIndex, (nsIOModuleDatabase.EIOModuleType)e.Data);
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_EXPANSION_CARD_TYPE:
                  {
                     CardTypeChanged(cardIndex, (nsIOModuleDatabase.EEmmaExpansionCardType)e.Data);
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_IN_RANGE_ENABLED_1:
                  {
                     // Receiving Virtual range 0.
                     RangeEnabled(cardIndex, 0, e.Data != 0);
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_IN_RANGE_ENABLED_2:
                  {
                     // Receiving Virtual range 1.
                     RangeEnabled(cardIndex, 1, e.Data != 0);
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_IN_RANGE_ENABLED_3:
                  {
                     // Receiving Virtual range 2.
                     RangeEnabled(cardIndex, 2, e.Data != 0);
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_IN_RANGE_ENABLED_4:
                  {
                     // Receiving Virtual range 3.
                     RangeEnabled(cardIndex, 3, e.Data != 0);
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_OUT_RANGE_ENABLED_1:
                  {
                     // Receiving Virtual range 4.
                     RangeEnabled(cardIndex, 4, e.Data != 0);
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_OUT_RANGE_ENABLED_2:
                  {
                     // Receiving Virtual range 5.
                     RangeEnabled(cardIndex, 5, e.Data != 0);
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_OUT_RANGE_ENABLED_3:
                  {
                     // Receiving Virtual range 6.
                     RangeEnabled(cardIndex, 6, e.Data != 0);
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_PHYS_DEV_OUT_RANGE_ENABLED_4:
                  {
                     // Receiving Virtual range 7.
                     RangeEnabled(cardIndex, 7, e.Data != 0);
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_FIRST_STAGERACK_ENUM:
                  {
                     SetStageBoxConnection(cardIndex, e.Data == 1);
                     break;
                  }
               case VirtualPhysDevStateVariables.SV_DMHX_VIRTUAL_STAGERACK_DEV_CARD_INFO:
                  {
                     ProcessStageBoxCardInfoUpdate(e);
                     break;
                  }
            } // switch ((VirtualPhysDevStateVariables)e.StateVariableId).
         } // if (VirtualSiInterface.IStratComms.IsHcaClassValid(e.HCAClass)).
      } // ProcessUInt16ExData().

      /// <summary>
      /// Stores the state, updates the shared checkbox only when the slot is current, and shows the
      /// line exactly when the state is true. ShowRangeCardConnection applies the installed and
      /// show-all rules on the next redraw.
      /// </summary>
      private void RangeEnabled(int slotIndex, uint rangeIndex, bool? enableState)
      {
         Connection[rangeIndex, slotIndex] = enableState;
         if (CurrentSlotIndex == slotIndex)
         {
            rangeCheckBox[rangeIndex].IsChecked = enableState;
         }

         System.Windows.Visibility v = System.Windows.Visibility.Hidden;
         if (enableState == true)
         {
            v = System.Windows.Visibility.Visible;
         }
         if (ConnLine[rangeIndex, slotIndex].Visibility != v)
         {
            ConnLine[rangeIndex, slotIndex].Visibility = v;
         }
      } // RangeEnabled().

      /// <summary>
      /// Sends the module type first, then the card type. For each of the five listed card types it
      /// also sends empty name and description strings.
      /// </summary>
      private void RequestAddCard(int slotIndex, nsIOModuleDatabase.EEmmaExpansionCardType emmaExpansionCardType)
      {
         VirtualSiInterface.IStratComms.SendUWordInner(VirtualSiInterface.SiModuleDatabaseEditingAPISurfaceTagName, VirtualSiInterface.SiPhysDevTagNames[slotIndex], (int)VirtualModuleDatabaseStateVariables.SV_DMHX_DBASE_SET_DEV_MODULE_TYPE, (ushort)nsIOModuleDatabase.EIOModuleType.E_EMMA_EXPANSION_CARD, 0);
         VirtualSiInterface.IStratComms.SendUWordInner(VirtualSiInterface.SiModuleDatabaseEditingAPISurfaceTagName, VirtualSiInterface.SiPhysDevTagNames[slotIndex], (int)VirtualModuleDatabaseStateVariables.SV_DMHX_DBASE_SET_DEV_EMMA_EXPANSION_CARD_TYPE, (ushort)emmaExpansionCardType, 0);
         switch (emmaExpansionCardType)
         {
            case nsIOModuleDatabase.EEmmaExpansionCardType.E_MADI_EXPANSION_CARD:
               {
                  this.RequestResetCardName(slotIndex);
                  this.RequestResetCardDesc(slotIndex);
                  break;
               }
            case nsIOModuleDatabase.EEmmaExpansionCardType.E_AES4_EBU_EXPANSION_CARD:
               {
                  this.RequestResetCardName(slotIndex);
                  this.RequestResetCardDesc(slotIndex);
                  break;
               }
            case nsIOModuleDatabase.EEmmaExpansionCardType.E_AES8_EBU_EXPANSION_CARD:
               {
                  this.RequestResetCardName(slotIndex);
                  this.RequestResetCardDesc(slotIndex);
                  break;
               }
            case nsIOModuleDatabase.EEmmaExpansionCardType.E_AVIOM_EXPANSION_CARD:
               {
                  this.RequestResetCardName(slotIndex);
                  this.RequestResetCardDesc(slotIndex);
                  break;
               }
            case nsIOModuleDatabase.EEmmaExpansionCardType.E_COBRANET_EXPANSION_CARD:
               {
                  this.RequestResetCardName(slotIndex);
                  this.RequestResetCardDesc(slotIndex);
                  break;
               }
            default:
               {
                  break;
               }
         } // switch().
      }

      /// <summary>
      /// Rejects a double-width card at a position where IsOdd holds, or where the next position
      /// already has a card, with a message box and no request. Otherwise it sends the enabled code
      /// in bits 8 to 15 and the card type in bits 0 to 7, with the position as extra data.
      /// </summary>
      private void RequestAddStageBoxCard(int slotIndex, uint stageBoxSlotIndex, nsTxlaD21.EStageRackCardID stageBoxCardType, nsTxlaD21.EEnabledChannels channelsEnabled)
      {
         // A double-width card may not start at an odd slot index.
         if ((stageBoxCardInfo[(int)stageBoxCardType].CardWidth == 2) && (stageBoxSlotIndex.IsOdd()))
         {
            System.Windows.MessageBox.Show(MessageCannotAddDoubleWidthCardHereEven, EventLogger.AssemblyTitle, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
            return;
         }
         // Assumes this is a double-width card and the next slot is populated - do not allow replacement unless RemoveStageBoxCard function is invoked.
         if ((stageBoxCardInfo[(int)stageBoxCardType].CardWidth == 2) && (stageBoxCardSlot[stageBoxSlotIndex + 1u].Installed))
         {
            System.Windows.MessageBox.Show(MessageCannotAddDoubleWidthCardHerePop, EventLogger.AssemblyTitle, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
            return;
         }
         VirtualSiInterface.IStratComms.SendUWordInner(VirtualSiInterface.SiModuleDatabaseEditingAPISurfaceTagName, VirtualSiInterface.SiPhysDevTagNames[slotIndex], (int)VirtualModuleDatabaseStateVariables.SV_DMHX_DBASE_SET_STAGERACK_DEV_CARD, (ushort)(((byte)channelsEnabled) << 8 | ((byte)stageBoxCardType)), stageBoxSlotIndex);
      } // RequestAddStageBoxCard().

      /// <summary>
      /// The string requests below address the expansion slot by its tag name and rely on the
      /// database to report the new value back.
      /// </summary>
      private void RequestChangeCardDesc(int slotIndex, string description)
      {
         VirtualSiInterface.IStratComms.SendStringInner(VirtualSiInterface.SiModuleDatabaseEditingAPISurfaceTagName, VirtualSiInterface.SiPhysDevTagNames[slotIndex], (int)VirtualModuleDatabaseStateVariables.SV_DMHX_DBASE_SET_DEV_DESCRIPTION, description);
      } // RequestChangeCardDesc().

      private void RequestChangeCardName(int slotIndex, string shortName)
      {
         VirtualSiInterface.IStratComms.SendStringInner(VirtualSiInterface.SiModuleDatabaseEditingAPISurfaceTagName, VirtualSiInterface.SiPhysDevTagNames[slotIndex], (int)VirtualModuleDatabaseStateVariables.SV_DMHX_DBASE_SET_DEV_SHORT_NAME, shortName);
      } // RequestChangeCardName().

      private void RequestChangeStageBoxCardChannelsType(int slotIndex, uint stageBoxSlotIndex, nsTxlaD21.EStageRackCardID stageBoxCardType, ushort enabledChannels)
      {
         VirtualSiInterface.IStratComms.SendUWordInner(VirtualSiInterface.SiModuleDatabaseEditingAPISurfaceTagName, VirtualSiInterface.SiPhysDevTagNames[slotIndex], (int)VirtualModuleDatabaseStateVariables.SV_DMHX_DBASE_SET_STAGERACK_DEV_CARD, (ushort)(enabledChannels | ((byte)stageBoxCardType)), stageBoxSlotIndex);
      } // RequestChangeStageBoxCardChannelsType().

      private void RequestChangeStageBoxDesc(int expansionSlotIndex, string newStageBoxDesc)
      {
         VirtualSiInterface.IStratComms.SendStringInner(VirtualSiInterface.SiModuleDatabaseEditingAPISurfaceTagName, VirtualSiInterface.SiPhysDevTagNames[expansionSlotIndex], (int)VirtualModuleDatabaseStateVariables.SV_DMHX_DBASE_SET_STAGERACK_DEV_DESCRIPTION, newStageBoxDesc);
      }

      private void RequestChangeStageBoxName(int expansionSlotIndex, string newStageBoxName)
      {
         VirtualSiInterface.IStratComms.SendStringInner(VirtualSiInterface.SiModuleDatabaseEditingAPISurfaceTagName, VirtualSiInterface.SiPhysDevTagNames[expansionSlotIndex], (int)VirtualModuleDatabaseStateVariables.SV_DMHX_DBASE_SET_STAGERACK_DEV_SHORT_NAME, newStageBoxName);
      }

      /// <summary>
      /// Sends the slot index both as the tag selector and as the value.
      /// </summary>
      private void RequestExpansionCardSelectionChange(int slotIndexToSelect)
      {
         VirtualSiInterface.IStratComms.SendUWordInner(VirtualSiInterface.SiModuleDatabaseEditingAPISurfaceTagName, VirtualSiInterface.SiPhysDevTagNames[slotIndexToSelect], (int)VirtualModuleDatabaseStateVariables.SV_DMHX_DBASE_SET_CURRENT_DEV_FROM_ENUM, (ushort)slotIndexToSelect, 0);
      } // RequestExpansionCardSelectionChange().

      /// <summary>
      /// Only sends the toggle request; Connection changes when the database reports the range
      /// state back through RangeEnabled.
      /// </summary>
      private void RequestRangeToggle(int slotIndex, uint rangeIndex)
      {
         VirtualPhysDevStateVariables? rangeSv = ConvertRangeIndexToSv(rangeIndex);
         if (rangeSv != null)
         {
            VirtualSiInterface.IStratComms.SendUWordInner(VirtualSiInterface.SiModuleDatabaseEditingAPISurfaceTagName, VirtualSiInterface.SiPhysDevTagNames[slotIndex], (int)rangeSv.Value, 0, 0);
         }
      } // RequestRangeToggle().

      /// <summary>
      /// Sends the removal, then updates the local view at once through CardTypeChanged instead of
      /// waiting for the database report.
      /// </summary>
      private void RequestRemoveCard(int slotIndex)
      {
         VirtualSiInterface.IStratComms.SendUWordInner(VirtualSiInterface.SiModuleDatabaseEditingAPISurfaceTagName, VirtualSiInterface.SiPhysDevTagNames[slotIndex], (int)VirtualModuleDatabaseStateVariables.SV_DMHX_DBASE_SET_DEV_EMMA_EXPANSION_CARD_TYPE, 1, 0);
         CardTypeChanged(slotIndex, nsIOModuleDatabase.EEmmaExpansionCardType.E_NO_EXPANSION_CARD);
      }

      /// <summary>
      /// A value of 0 with the position as extra data removes the card at that stage box position.
      /// </summary>
      private void RequestRemoveStageBoxCard(int slotIndex, uint stageBoxSlotIndex)
      {
         VirtualSiInterface.IStratComms.SendUWordInner(VirtualSiInterface.SiModuleDatabaseEditingAPISurfaceTagName, VirtualSiInterface.SiPhysDevTagNames[slotIndex], (int)VirtualModuleDatabaseStateVariables.SV_DMHX_DBASE_SET_STAGERACK_DEV_CARD, 0, stageBoxSlotIndex);
      } // RequestRemoveStageBoxCard().

      private void RequestResetCardDesc(int slotIndex)
      {
         this.RequestChangeCardDesc(slotIndex, string.Empty);
      }

      private void RequestResetCardName(int slotIndex)
      {
         this.RequestChangeCardName(slotIndex, string.Empty);
      }

      /// <summary>
      /// The connection flag is not changed locally; it changes when SV_DMHX_FIRST_STAGERACK_ENUM
      /// comes back.
      /// </summary>
      private void RequestStageBoxConnectionToggle(int slotIndex)
      {
         VirtualSiInterface.IStratComms.SendUWordInner(VirtualSiInterface.SiModuleDatabaseEditingAPISurfaceTagName, VirtualSiInterface.SiPhysDevTagNames[slotIndex], (int)VirtualModuleDatabaseStateVariables.SV_DMHX_DBASE_SET_STAGERACK_DEV_CONNECTED, 0, 0);
      }

      /// <summary>
      /// Makes a slot current: border and Selected flags, ranges and lines, the shared checkboxes
      /// from Connection, hidden stage box card panels and reset borders, focus border on that
      /// slot's stage box position, and finally the selection request. The hidden panels reappear
      /// as ProcessStageBoxCardInfoUpdate receives cards.
      /// </summary>
      private void SelectCard(int slotIndexToSelect)
      {
         CurrentSlotIndex = slotIndexToSelect;
         for (int cardIndex = 0; cardIndex < CardSlots; ++cardIndex)
         {
            BorderSlot[cardIndex].BorderBrush = (cardIndex == slotIndexToSelect) ? brushBorderSelected : brushBorderUnselected;
            Card[cardIndex].Selected = (cardIndex == slotIndexToSelect) ? true : false;
         }
         UpdateRangesAndConnections(slotIndexToSelect);
         for (uint rangeIndex = 0; rangeIndex < 8; ++rangeIndex)
         {
            rangeCheckBox[rangeIndex].IsChecked = Connection[rangeIndex, slotIndexToSelect];
         }

         // Hide all stage box card configuration cards.
         foreach (StageBoxCardSlot slot in this.stageBoxCardSlot)
         {
            slot.GridCard.Visibility = System.Windows.Visibility.Hidden;
         }
         foreach (StageBoxCardSlot slot in this.stageBoxCardSlot)
         {
            slot.BorderCard.BorderBrush = this.brushNormalBorder;
         }
         this.stageBoxCardSlot[CurrentStageBoxCardSlotIndex[CurrentSlotIndex]].BorderCard.BorderBrush = this.brushFocusBorder;

         // Tell the module database that a different card has been selected.
         RequestExpansionCardSelectionChange(slotIndexToSelect);
      } // SelectCard().

      /// <summary>
      /// Green when the slot's card is connected to a stage box, unlit otherwise; slot indices
      /// above 3 have no button and are ignored.
      /// </summary>
      private void SetStageBoxButtonForeground(int cardSlot)
      {
         MHxD.eLedColours foregroundColour = Card[cardSlot].ConnectedToStageBox ? MHxD.eLedColours.Green : MHxD.eLedColours.Unlit;
         switch (cardSlot)
         {
            case 0:
               VirtualSiInterface.IStratComms.ViewModel.StageBox01ButtonForeground = foregroundColour;
               break;
            case 1:
               VirtualSiInterface.IStratComms.ViewModel.StageBox02ButtonForeground = foregroundColour;
               break;
            case 2:
               VirtualSiInterface.IStratComms.ViewModel.StageBox03ButtonForeground = foregroundColour;
               break;
            case 3:
               VirtualSiInterface.IStratComms.ViewModel.StageBox04ButtonForeground = foregroundColour;
               break;
            default:
               break;
         }
      } // SetStageBoxButtonForeground().

      /// <summary>
      /// Hides a position's input or output range field (its parent Grid) when the card type has no
      /// channels in that direction. The pulldown image is shown only when adjustable channels are
      /// on and the card type allows it.
      /// </summary>
      private void SetStageBoxCardRangeVisibility(uint stageBoxCardPosition, nsTxlaD21.EStageRackCardID stageBoxCardType)
      {
         bool hasInputs = this.stageBoxCardInfo[(int)stageBoxCardType].InputChannels > 0;
         bool hasOutputs = this.stageBoxCardInfo[(int)stageBoxCardType].OutputChannels > 0;
         bool hasChannelNumberPulldown = this.adjustableEnabledChannels && this.stageBoxCardInfo[(int)stageBoxCardType].AdjustableEnabledChannelCount;
         ((System.Windows.Controls.Grid)this.stageBoxCardSlot[stageBoxCardPosition].TextBlockInputRange.Parent).Visibility = hasInputs ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
         this.stageBoxCardSlot[stageBoxCardPosition].ImageInputsPulldown.Visibility = (hasInputs && hasChannelNumberPulldown) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
         ((System.Windows.Controls.Grid)this.stageBoxCardSlot[stageBoxCardPosition].TextBlockOutputRange.Parent).Visibility = hasOutputs ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
         this.stageBoxCardSlot[stageBoxCardPosition].ImageOutputsPulldown.Visibility = (hasOutputs && hasChannelNumberPulldown) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
      } // SetStageBoxCardRangeVisibility().

      /// <summary>
      /// Sets the connection flag locally and redraws the slot's stage box elements.
      /// </summary>
      private void SetStageBoxConnection(int cardSlot, bool connected)
      {
         Card[cardSlot].ConnectedToStageBox = connected;
         UpdateStageBoxConnection(cardSlot);
      }

      /// <summary>
      /// No change when the position already has focus; otherwise the old border is cleared, the
      /// position is stored for the current slot and its border highlighted.
      /// </summary>
      private void SetStageBoxSlotFocus(int stageBoxSlot)
      {
         if (stageBoxSlot != this.CurrentStageBoxCardSlotIndex[CurrentSlotIndex])
         {
            this.stageBoxCardSlot[this.CurrentStageBoxCardSlotIndex[CurrentSlotIndex]].BorderCard.BorderBrush = this.brushNormalBorder;
            CurrentStageBoxCardSlotIndex[CurrentSlotIndex] = stageBoxSlot;
            this.stageBoxCardSlot[this.CurrentStageBoxCardSlotIndex[CurrentSlotIndex]].BorderCard.BorderBrush = this.brushFocusBorder;
         }
      } // SetStageBoxSlotFocus().

      /// <summary>
      /// Grey means neither direction, blue inputs only, red outputs only, and a diagonal
      /// blue-to-red gradient both. A double-width card copies the brush to the following letter so
      /// both halves look alike.
      /// </summary>
      private void SetStageBoxSlotLetterBackground(bool validInputs, bool validOutputs, int stageBoxSlot, int stageBoxCardWidth)
      {
         if (!validInputs && !validOutputs)
         {
            stageBoxCardSlot[stageBoxSlot].CanvasLetter.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(63, 63, 63));
         }
         else if (validInputs && !validOutputs)
         {
            stageBoxCardSlot[stageBoxSlot].CanvasLetter.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(31, 31, 127));
         }
         else if (!validInputs && validOutputs)
         {
            stageBoxCardSlot[stageBoxSlot].CanvasLetter.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(127, 31, 31));
         }
         else
         {
            System.Windows.Media.LinearGradientBrush br = new System.Windows.Media.LinearGradientBrush();
            br.StartPoint = new System.Windows.Point(0, 0);
            br.EndPoint = new System.Windows.Point(1, 1);
            br.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromRgb(31, 31, 127), 0.25));
            br.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromRgb(127, 31, 31), 1.0));
            stageBoxCardSlot[stageBoxSlot].CanvasLetter.Background = br;
         }
         // Highlight second part of double-width card.
         if (stageBoxCardWidth == 2)
         {
            stageBoxCardSlot[stageBoxSlot + 1].CanvasLetter.Background = stageBoxCardSlot[stageBoxSlot].CanvasLetter.Background;
         }
      } // SetStageBoxSlotLetterBackground().

      private void SetStageBoxVisiblity(bool visible)
      {
         borderStageBox.Visibility = visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
      } // SetStageBoxVisiblity().

      /// <summary>
      /// Builds a fresh menu: "Remove card" at index 0 is enabled only when a card is installed,
      /// and the five "Add" items are enabled only when the slot is empty.
      /// </summary>
      private void SetupExpansionSlotContextMenu(int slotIndex)
      {
         System.Windows.Controls.ContextMenu menu = new System.Windows.Controls.ContextMenu();
         menu.HasDropShadow = true;
         menu.PlacementTarget = CanvasSlot[slotIndex];
         CanvasSlot[slotIndex].ContextMenu = menu;

         int menuIndex = 1;
         bool installed = Card[slotIndex].Installed;
         this.AddExpansionSlotContextMenuItem(menu, 0, ConvTypeToStr(slotIndex, nsIOModuleDatabase.EEmmaExpansionCardType.E_NO_EXPANSION_CARD), "Remove card", installed);
         this.AddExpansionSlotContextMenuItem(menu, menuIndex++, ConvTypeToStr(slotIndex, nsIOModuleDatabase.EEmmaExpansionCardType.E_MADI_EXPANSION_CARD), string.Format("Add {0}", IOModuleConfig.DefaultCardDescMADI), !installed);
         this.AddExpansionSlotContextMenuItem(menu, menuIndex++, ConvTypeToStr(slotIndex, nsIOModuleDatabase.EEmmaExpansionCardType.E_AES4_EBU_EXPANSION_CARD), string.Format("Add {0}", IOModuleConfig.DefaultCardDesc4ChAES), !installed);
         this.AddExpansionSlotContextMenuItem(menu, menuIndex++, ConvTypeToStr(slotIndex, nsIOModuleDatabase.EEmmaExpansionCardType.E_AES8_EBU_EXPANSION_CARD), string.Format("Add {0}", IOModuleConfig.DefaultCardDesc8ChAES), !installed);
         this.AddExpansionSlotContextMenuItem(menu, menuIndex++, ConvTypeToStr(slotIndex, nsIOModuleDatabase.EEmmaExpansionCardType.E_AVIOM_EXPANSION_CARD), string.Format("Add {0}", IOModuleConfig.DefaultCardDescAVIOM), !installed);
         this.AddExpansionSlotContextMenuItem(menu, menuIndex++, ConvTypeToStr(slotIndex, nsIOModuleDatabase.EEmmaExpansionCardType.E_COBRANET_EXPANSION_CARD), string.Format("Add {0}", IOModuleConfig.DefaultCardDescCOBRANET), !installed);
      } // SetupExpansionSlotContextMenu().

      /// <summary>
      /// Builds a fresh menu with "Remove card" and four submenus of card types, all disabled when
      /// the position is occupied. The last submenu offers the ODD mic variants at even indices and
      /// the EVEN variants at odd indices.
      /// </summary>
      private void SetupStageBoxSlotContextMenu(uint stageBoxSlotIndex)
      {
         System.Windows.Controls.ContextMenu menu = new System.Windows.Controls.ContextMenu();
         menu.HasDropShadow = true;
         menu.PlacementTarget = this.stageBoxCardSlot[stageBoxSlotIndex].GridSlot;
         this.stageBoxCardSlot[stageBoxSlotIndex].GridSlot.ContextMenu = menu;
         bool installed = this.stageBoxCardSlot[stageBoxSlotIndex].Installed;
         this.AddStageBoxRemoveCardMenuItem(menu, 0, this.BuildStageBoxCardInfo(stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_EMPTY_SLOT), "Remove card", installed);
         System.Windows.Controls.MenuItem subMenuPellenorVi = new System.Windows.Controls.MenuItem();
         subMenuPellenorVi.Header = "Add Pellenor Vi Stage Box Card";
         subMenuPellenorVi.IsEnabled = !installed;
         menu.Items.Add(subMenuPellenorVi);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorVi, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_STAGEBOX_MIC, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorVi, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_STAGEBOX_LINE_OUT, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorVi, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_STAGEBOX_AES_IN, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorVi, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_STAGEBOX_AES_OUT, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorVi, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_COBRANET_STAGEBOX, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorVi, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_ANX_RPO16_STAGEBOX, !installed);
         System.Windows.Controls.MenuItem subMenuPellenorCompact = new System.Windows.Controls.MenuItem();
         subMenuPellenorCompact.Header = "Add Pellenor Compact Stage Box Card";
         subMenuPellenorCompact.IsEnabled = !installed;
         menu.Items.Add(subMenuPellenorCompact);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorCompact, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_VI1_MIC, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorCompact, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_VI1_LINE_OUT, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorCompact, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_VI1_AES_LINE_OUT, !installed);
         System.Windows.Controls.MenuItem subMenuPellenorD21 = new System.Windows.Controls.MenuItem();
         subMenuPellenorD21.Header = "Add Pellenor D21 Format Card";
         subMenuPellenorD21.IsEnabled = !installed;
         menu.Items.Add(subMenuPellenorD21);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_AES_SFC_IN, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_ANALOG_LINE_OUT, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_ANALOG_LINE_IN, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_MADI, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_COBRANET, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_ANX_RPO16, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_ADAT_16, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_TDIF_16, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_SDI_DEEMBEDDER, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuPellenorD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_DOLBYE_DOUBLE_MODULE, !installed);
         System.Windows.Controls.MenuItem subMenuValvalixD21 = new System.Windows.Controls.MenuItem();
         subMenuValvalixD21.Header = "Add Valvalix D21 Format Card";
         subMenuValvalixD21.IsEnabled = !installed;
         menu.Items.Add(subMenuValvalixD21);
         if ((stageBoxSlotIndex % 2) == 0)
         {
            this.AddStageBoxSlotContextMenuItem(subMenuValvalixD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_MIC_ODD_INSERT, !installed);
            this.AddStageBoxSlotContextMenuItem(subMenuValvalixD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_MIC_ODD, !installed);
         }
         else
         {
            this.AddStageBoxSlotContextMenuItem(subMenuValvalixD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_MIC_EVEN_INSERT, !installed);
            this.AddStageBoxSlotContextMenuItem(subMenuValvalixD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_MIC_EVEN, !installed);
         }
         this.AddStageBoxSlotContextMenuItem(subMenuValvalixD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_ANALOG_LINE_IN, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuValvalixD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_ANALOG_LINE_OUT, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuValvalixD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_AES_SFC_IN, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuValvalixD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_MADI, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuValvalixD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_SDI_DEEMBEDDER, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuValvalixD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_SDI, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuValvalixD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_DOLBYE_DOUBLE_MODULE, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuValvalixD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_ADAT_16, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuValvalixD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_TDIF_16, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuValvalixD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_COBRANET, !installed);
         this.AddStageBoxSlotContextMenuItem(subMenuValvalixD21, stageBoxSlotIndex, nsTxlaD21.EStageRackCardID.ID_ANX_RPO16, !installed);
      } // SetupStageBoxSlotContextMenu().

      /// <summary>
      /// The selected slot passes show true and its enabled lines are shown. Other slots pass
      /// false, but show-all true keeps their lines visible, faded by opacity; for example show-all
      /// inputs on and show-all outputs off leaves inputs visible and hides outputs.
      /// </summary>
      private void ShowCardConnections(int slotIndex, bool show)
      {
         bool inputsVisible = (!show && (showAllInputs == true)) ? true : show;
         for (uint rangeIndex = 0; rangeIndex < 4; ++rangeIndex)
         {
            ShowRangeCardConnection(rangeIndex, slotIndex, inputsVisible);
         }

         bool outputsVisible = (!show && (showAllOutputs == true)) ? true : show;
         for (uint rangeIndex = 4; rangeIndex < 8; ++rangeIndex)
         {
            ShowRangeCardConnection(rangeIndex, slotIndex, outputsVisible);
         }
      } // ShowCardConnections().

      /// <summary>
      /// A line is visible only when its slot is installed, its range is enabled and `show` is
      /// true. Lines of the current slot get full opacity and z-index 99, so they draw on top of
      /// other slots' lines.
      /// </summary>
      private void ShowRangeCardConnection(uint rangeIndex, int slotIndex, bool show)
      {
         System.Windows.Shapes.Polyline p = ConnLine[rangeIndex, slotIndex];
         p.Visibility = (Card[slotIndex].Installed && Connection[rangeIndex, slotIndex] == true && show) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
         ConnLine[rangeIndex, slotIndex].Opacity = (slotIndex == CurrentSlotIndex) ? IOModuleConfig.DeviceSelectedRangeOpacity : IOModuleConfig.DeviceUnselectedRangeOpacity;
         if (CurrentSlotIndex == slotIndex)
         {
            System.Windows.Controls.Panel.SetZIndex(ConnLine[rangeIndex, slotIndex], 99);
         }
         else
         {
            System.Windows.Controls.Panel.SetZIndex(ConnLine[rangeIndex, slotIndex], 0);
         }
      } // ShowRangeCardConnection().

      /// <summary>
      /// A left click on slot 0 to 3 makes it current; other buttons are ignored.
      /// </summary>
      private void Slot0_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
      {
         if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
         {
            SelectCard(0);
            UpdateMirrors();
         }
      } // Slot0_MouseDown().

      private void Slot1_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
      {
         if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
         {
            SelectCard(1);
            UpdateMirrors();
         }
      } // Slot1_MouseDown().

      private void Slot2_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
      {
         if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
         {
            SelectCard(2);
            UpdateMirrors();
         }
      } // Slot2_MouseDown().

      private void Slot3_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
      {
         if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
         {
            SelectCard(3);
            UpdateMirrors();
         }
      } // Slot3_MouseDown().

      /// <summary>
      /// Builds a multi-line tooltip starting "NAME (0xID)", for example "... (0x18)" for type
      /// 0x18. Part number, nonzero channel counts and notes follow on their own lines when
      /// present.
      /// </summary>
      private string StageBoxCardInfoAsTooltip(nsTxlaD21.EStageRackCardID stageBoxCardType)
      {
         string retVal = string.Format("{0} (0x{1:X})", this.stageBoxCardInfo[(int)stageBoxCardType].CardName, System.Convert.ToInt16(stageBoxCardType));
         if (!string.IsNullOrEmpty(this.stageBoxCardInfo[(int)stageBoxCardType].PartNumber))
         {
            retVal += "\n" + stageBoxCardInfo[(int)stageBoxCardType].PartNumber;
         }
         if (this.stageBoxCardInfo[(int)stageBoxCardType].InputChannels > 0)
         {
            retVal += "\nInput Channels: " + this.stageBoxCardInfo[(int)stageBoxCardType].InputChannels;
         }
         if (this.stageBoxCardInfo[(int)stageBoxCardType].OutputChannels > 0)
         {
            retVal += "\nOutput Channels: " + this.stageBoxCardInfo[(int)stageBoxCardType].OutputChannels;
         }
         if (!string.IsNullOrEmpty(this.stageBoxCardInfo[(int)stageBoxCardType].CardNotes))
         {
            retVal += "\n" + this.stageBoxCardInfo[(int)stageBoxCardType].CardNotes;
         }
         return retVal;
      } // StageBoxCardInfoAsTooltip().

      // Stage Box description changed by user.
      private void StageBoxDesc_ValueChanged(object sender, TextValueChangedEventArgs e)
      {
         // Stage box name and description belong to the current expansion slot.
         RequestChangeStageBoxDesc(CurrentSlotIndex, e.Text);
         UpdateMirrors();
      }

      // Stage Box name changed by user.
      private void StageBoxName_ValueChanged(object sender, TextValueChangedEventArgs e)
      {
         RequestChangeStageBoxName(CurrentSlotIndex, e.Text);
         UpdateMirrors();
      }

      /// <summary>
      /// Flips the connection flag locally without a database request and redraws the slot's stage
      /// box elements.
      /// </summary>
      private void ToggleStageBoxConnection(int cardSlot)
      {
         Card[cardSlot].ConnectedToStageBox = !Card[cardSlot].ConnectedToStageBox;
         UpdateStageBoxConnection(cardSlot);
      } // ToggleStageBoxConnection().

      /// <summary>
      /// Any tree selection change makes slot 0 current.
      /// </summary>
      private void TreeViewCards_SelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
      {
         SelectCard(0);
         UpdateMirrors();
      }

      /// <summary>
      /// All eight range controls take the installed state of the given slot.
      /// </summary>
      private void UpdateRanges(int cardSlot)
      {
         for (uint rangeIndex = 0; rangeIndex < 8; ++rangeIndex)
         {
            System.Windows.Media.SolidColorBrush rangeColour = Card[cardSlot].Installed ? brushEnabledRange : brushDisabledRange;
            rangeTextBlock[rangeIndex].IsEnabled = Card[cardSlot].Installed;
            rangeTextBlock[rangeIndex].Foreground = rangeColour;
            rangeCheckBox[rangeIndex].Foreground = rangeColour;
         }
      } // UpdateRanges().

      /// <summary>
      /// Redraws the range controls for the given slot and the lines of every slot; only the given
      /// slot's lines count as selected.
      /// </summary>
      private void UpdateRangesAndConnections(int slotIndexCurrent)
      {
         UpdateRanges(slotIndexCurrent);
         for (int cardIndex = 0; cardIndex < CardSlots; ++cardIndex)
         {
            ShowCardConnections(cardIndex, (cardIndex == slotIndexCurrent) ? true : false);
         }
         UpdateStageBoxConnection(slotIndexCurrent);
      } // UpdateRangesAndConnections().

      /// <summary>
      /// Shows the stage box off or on image and link for an installed MADI card according to its
      /// connection flag, and hides the slot number for a MADI card. The stage box panel is shown
      /// only for the current slot, and only when it holds a connected MADI card.
      /// </summary>
      private void UpdateStageBoxConnection(int cardSlot)
      {
         // First thing, hide the slot number of a MADI card.
         TextboxSlotNumber[cardSlot].Visibility = Card[cardSlot].CardType == nsIOModuleDatabase.EEmmaExpansionCardType.E_MADI_EXPANSION_CARD ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
         ImageStageBoxOff[cardSlot].Visibility = (Card[cardSlot].Installed && Card[cardSlot].CardType == nsIOModuleDatabase.EEmmaExpansionCardType.E_MADI_EXPANSION_CARD && Card[cardSlot].ConnectedToStageBox == false) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
         ImageStageBoxOn[cardSlot].Visibility = (Card[cardSlot].Installed && Card[cardSlot].CardType == nsIOModuleDatabase.EEmmaExpansionCardType.E_MADI_EXPANSION_CARD && Card[cardSlot].ConnectedToStageBox == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
         PolylineStageBox[cardSlot].Visibility = (Card[cardSlot].Installed && Card[cardSlot].CardType == nsIOModuleDatabase.EEmmaExpansionCardType.E_MADI_EXPANSION_CARD && Card[cardSlot].ConnectedToStageBox == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
         ButtonExpansionSlot[cardSlot].ToolTip = (Card[cardSlot].CardType == nsIOModuleDatabase.EEmmaExpansionCardType.E_MADI_EXPANSION_CARD) ? "Double-click to add / remove a stage box." : "A card slot.";
         // Change styles if a MADI card.
         if (Card[cardSlot].Installed && Card[cardSlot].CardType == nsIOModuleDatabase.EEmmaExpansionCardType.E_MADI_EXPANSION_CARD)
         {
            // An installed MADI card lights its console button and clears all twelve shared stage
            // box positions, which are refilled as card info messages arrive.
            SetStageBoxButtonForeground(cardSlot);
            // Reset stage box cards - they need to be re-discovered after making a new connection.
            for (uint stageBoxCardPosition = 0; stageBoxCardPosition < StageBoxSlots; ++stageBoxCardPosition)
            {
               stageBoxCardSlot[stageBoxCardPosition].GridSlot.SetValue(System.Windows.Controls.Grid.RowSpanProperty, 1);
               stageBoxCardSlot[stageBoxCardPosition].GridSlot.Height = SingleWidthCardHeight;
               stageBoxCardSlot[stageBoxCardPosition].GridCard.Visibility = System.Windows.Visibility.Hidden;
               stageBoxCardSlot[stageBoxCardPosition].CardType = nsTxlaD21.EStageRackCardID.ID_EMPTY_SLOT;
               stageBoxCardSlot[stageBoxCardPosition].Installed = false;
            }
         }
         if (CurrentSlotIndex == cardSlot)
         {
            SetStageBoxVisiblity(Card[cardSlot].Installed && Card[cardSlot].CardType == nsIOModuleDatabase.EEmmaExpansionCardType.E_MADI_EXPANSION_CARD && Card[cardSlot].ConnectedToStageBox == true);
         }
      } // UpdateStageBoxConnection().

      private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
      {

      }

      /// <summary>
      /// Pairs a stage box position index with a card type; carried in menu item Tags.
      /// </summary>
      public struct StageBoxCardInfo
      {
         public int Index
         {
            get;
            set;
         }

         public nsTxlaD21.EStageRackCardID Type
         {
            get;
            set;
         }
      } // struct StageBoxCardInfo.

      /// <summary>
      /// Pairs a position index with an audio device type; built by BuildStageBoxInfo.
      /// </summary>
      public struct StageBoxInfo
      {
         public int Index
         {
            get;
            set;
         }

         public nsIOModuleDatabase.EAudioDeviceType Type
         {
            get;
            set;
         }
      } // struct StageBoxInfo.
   } // class IOModuleConfig().
} // namespace VirtualSix.
