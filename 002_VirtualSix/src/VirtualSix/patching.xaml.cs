/*
 * Runs the patching page: it keeps the current mode (input, output or direct out), bay, layer,
 * physical module and card slot, and shows the patches that match them on a PatchGrid with
 * physical channel columns and processing channel rows. Patch events and configuration blocks
 * arrive through static VirtualSiInterface events. They are stored in a Patches collection and
 * passed to per-channel subscriber delegates held in static dictionaries. Grid clicks are turned
 * into source and destination types and channels and sent back to the console. Patching_Loaded
 * must run once before most methods, because it builds the grid, the name text boxes and the
 * dictionaries.
 */
using nsAudioPatchMatrix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using VCommon;

namespace VirtualSix
{
    /// <summary>
    /// Interaction logic for Patching.xaml
    /// </summary>
    /// 
    public sealed partial class Patching : UserControl, IDisposable
    {
        /// <summary>
        /// Number of mode switches, one each for the inputs, outputs and direct outs buttons wired
        /// in the constructor; the modeSwitch array is sized from it.
        /// </summary>
        private const int patchModes = 3;
        /// <summary>
        /// Added to the destination channel for layer 3 of the left bay on MHXD_TYPE_1 consoles
        /// once the computed channel passes the mic-minus-stereo count in
        /// destInfoFromLayerAndOffset.
        /// </summary>
        private const int si1SpecialOffset = 24;
        /// <summary>
        /// Doubled and added to right-bay layer 3 destinations past the same mic-minus-stereo count
        /// in destInfoFromLayerAndOffset.
        /// </summary>
        private const int stereoChannelCols = 4;

        /// <summary>
        /// Subscriber delegates keyed by bus mix channel, invoked by updatePatchEventObservers for
        /// output and direct-out patches whose source is a bus mix. All five dictionaries are
        /// static, so every Patching instance shares them. They stay null until Patching_Loaded
        /// creates them, and subscribing before then throws.
        /// </summary>
        private static Dictionary<int, EventHandler<PatchEventEventArgs>> eventPatchForBusMixes;
        private static Dictionary<int, EventHandler<PatchEventEventArgs>> eventPatchForMainMixes;
        private static Dictionary<int, EventHandler<PatchEventEventArgs>> eventPatchForMatrixMixes;
        private static Dictionary<int, EventHandler<PatchEventEventArgs>> eventPatchForMonitorMixes;
        /// <summary>
        /// Keyed by the DestChannel of input patches whose destination is a DSP channel.
        /// </summary>
        private static Dictionary<int, EventHandler<PatchEventEventArgs>> eventPatchForProChannels;
        private static EventDictionary<int, PatchEventEventArgs, EventHandler<PatchEventEventArgs>> eventPatchForProChannels2;

        /// <summary>
        /// Backing store for PatchingChannelCounts; it is static, so a channel-count change
        /// received by one instance is seen by all of them.
        /// </summary>
        private static ChannelCounts _PatchingChannelCounts;

        /// <summary>
        /// One entry per card slot, built in the constructor. The first five are bound to the card
        /// buttons and labels in the markup, so CardSlotCount must be at least five.
        /// </summary>
        private CardSlot[] cardSlots;
        private int currentCardSlot;
        /// <summary>
        /// Bay whose layers are shown. Several handlers assign it directly and bypass
        /// SetCurrentBay. It must be set before CurrentInputBay, because the name text boxes are
        /// reconnected using currentBay.
        /// </summary>
        private EBay currentBay = EBay.Left;
        private EPatchClassificationType currentClassification;
        private int currentLayer;
        private EPhysicalChannelModule currentModule;
        private bool disposed;
        /// <summary>
        /// Last left or right bay. A change made through CurrentInputBay reconnects the processing
        /// channel name boxes; selecting the centre bay leaves it untouched.
        /// </summary>
        private EBay currentInputBay = EBay.Left;
        /// <summary>
        /// Run-once flags for the two grid Loaded handlers and for Patching_Loaded, since WPF can
        /// raise Loaded more than once.
        /// </summary>
        private bool gridProChanNamesLoaded;
        /// <summary>
        /// LEDs for the inputs, outputs and direct outs buttons, indexed in that order;
        /// SetCurrentClassification turns all of them off and then lights the one for the new mode.
        /// </summary>
        private TriLedSwitch[] modeSwitch;
        /// <summary>
        /// LEDs for the twelve module buttons; SetCurrentPhysChanModule turns them all off and then
        /// lights the one for the current module.
        /// </summary>
        private TriLedSwitch[] moduleSwitch;
        private PatchBay patchBayLeft;
        private PatchBay patchBayRight;
        private PatchBay patchBayCentre;
        /// <summary>
        /// Number of grid rows per layer and of name text boxes; Patching_Loaded chooses it from
        /// the console type.
        /// </summary>
        private int patchGridInputProChannelsPerLayer;
        private PatchGrid patchGridMain;
        private bool patchGridMainLoaded;
        /// <summary>
        /// Stride between layers or modules when output, centre-bay or mix channel numbers are
        /// computed. Only the public property sets it, so it stays 0 until a caller sets it, and
        /// while it is 0 every layer gives the bare offset.
        /// </summary>
        private int patchGridOutputProChannelsPerLayer;

        /// <summary>
        /// Header icons for the grid columns, filled in Patching_Loaded from iconHeader1 to
        /// iconHeader16.
        /// </summary>
        private PhysicalChannelIcon[] patchGridPhysChannelIcons;

        /// <summary>
        /// Number of grid columns. Patching_Loaded sets it from
        /// VirtualConstants.PhysChannelsPerModule, and the module arithmetic divides by it, so it
        /// must be nonzero before any of that runs.
        /// </summary>
        private int patchGridPhysChannelsPerModule;
        /// <summary>
        /// Every patch known to the page; patchEventChanged fills it and RefreshPatchGrid replays
        /// it.
        /// </summary>
        private Patches patches = new Patches();
        private bool patchingLoaded;
        /// <summary>
        /// Started in Patching_Loaded; its handler detaches itself and stops the timer on the first
        /// tick.
        /// </summary>
        private System.Timers.Timer timerRefresh = new System.Timers.Timer();
        /// <summary>
        /// Editable names of the processing channels in the current layer, one per grid row.
        /// Patching_Loaded creates them and the gridProChanNames Loaded handler places them in the
        /// grid.
        /// </summary>
        private EditBox[] textBoxProChannelNames;

        /// <summary>
        /// Backing delegate of eventPatchEvent; each subscribe method seeds a new dictionary entry
        /// with its value at that moment.
        /// </summary>
        private EventHandler<PatchEventEventArgs> patchEventHandlers;

        /// <summary>
        /// constructors
        /// </summary>
        public Patching()
        {
            // The markup is built first because every step below binds named elements from it.
            // Setup that depends on the console type and channel counts happens later, in
            // Patching_Loaded.
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(Patching_Loaded);
            CommandBinding binding1 = new CommandBinding(ApplicationCommands.Properties);
            binding1.Executed += new ExecutedRoutedEventHandler(binding_Executed);
            this.CommandBindings.Add(binding1);

            // Each mode LED starts off with white as its on colour; the buttons are attached once
            // the array is full.
            modeSwitch = new TriLedSwitch[patchModes];
            for (int i = 0; i < patchModes; i++)
            {
                modeSwitch[i] = new TriLedSwitch();
                modeSwitch[i].OnColour = MHxD.eLedColours.TRI_SW_COLOUR_WHITE;
                modeSwitch[i].On = false;
            }

            modeSwitch[0].button = this.PatchGridModeInputsButton;
            modeSwitch[1].button = this.PatchGridModeOutputsButton;
            modeSwitch[2].button = this.PatchGridModeDirectOutsButton;

            buttonXSiCard0.Click += new RoutedEventHandler(buttonXSiCard0_Click);
            buttonXSiCard1.Click += new RoutedEventHandler(buttonXSiCard1_Click);
            buttonXSiCard2.Click += new RoutedEventHandler(buttonXSiCard2_Click);
            buttonXSiCard3.Click += new RoutedEventHandler(buttonXSiCard3_Click);
            buttonXSiCard4.Click += new RoutedEventHandler(buttonXSiCard4_Click);

            cardSlots = new CardSlot[CardSlotCount];
            for (int i = 0; i < CardSlotCount; i++)
            {
                // Every card slot is bound to the same twelve module buttons and labels, so the
                // controls are shared and only the slot data differs.
                cardSlots[i] = new CardSlot();
                cardSlots[i].SlotPosition = i;
                cardSlots[i].Populated = false;
                cardSlots[i].IoModule[0].ModuleSwitch.button = this.PatchGridModuleButton1;
                cardSlots[i].IoModule[1].ModuleSwitch.button = this.PatchGridModuleButton2;
                cardSlots[i].IoModule[2].ModuleSwitch.button = this.PatchGridModuleButton3;
                cardSlots[i].IoModule[3].ModuleSwitch.button = this.PatchGridModuleButton4;
                cardSlots[i].IoModule[4].ModuleSwitch.button = this.PatchGridModuleButton5;
                cardSlots[i].IoModule[5].ModuleSwitch.button = this.PatchGridModuleButton6;
                cardSlots[i].IoModule[6].ModuleSwitch.button = this.PatchGridModuleButton7;
                cardSlots[i].IoModule[7].ModuleSwitch.button = this.PatchGridModuleButton8;
                cardSlots[i].IoModule[8].ModuleSwitch.button = this.PatchGridModuleButton9;
                cardSlots[i].IoModule[9].ModuleSwitch.button = this.PatchGridModuleButton10;
                cardSlots[i].IoModule[10].ModuleSwitch.button = this.PatchGridModuleButton11;
                cardSlots[i].IoModule[11].ModuleSwitch.button = this.PatchGridModuleButton12;

                cardSlots[i].IoModule[0].ModuleLabel = this.PatchGridModuleLabel1;
                cardSlots[i].IoModule[1].ModuleLabel = this.PatchGridModuleLabel2;
                cardSlots[i].IoModule[2].ModuleLabel = this.PatchGridModuleLabel3;
                cardSlots[i].IoModule[3].ModuleLabel = this.PatchGridModuleLabel4;
                cardSlots[i].IoModule[4].ModuleLabel = this.PatchGridModuleLabel5;
                cardSlots[i].IoModule[5].ModuleLabel = this.PatchGridModuleLabel6;
                cardSlots[i].IoModule[6].ModuleLabel = this.PatchGridModuleLabel7;
                cardSlots[i].IoModule[7].ModuleLabel = this.PatchGridModuleLabel8;
                cardSlots[i].IoModule[8].ModuleLabel = this.PatchGridModuleLabel9;
                cardSlots[i].IoModule[9].ModuleLabel = this.PatchGridModuleLabel10;
                cardSlots[i].IoModule[10].ModuleLabel = this.PatchGridModuleLabel11;
                cardSlots[i].IoModule[11].ModuleLabel = this.PatchGridModuleLabel12;
            }

            // Slot 0 is the only slot marked populated here; SetupPatchGrid updates the slots
            // later from the console's configuration.
            cardSlots[0].Populated = true;

            cardSlots[0].button = buttonXSiCard0;
            cardSlots[0].label = labelXSiCard0;

            cardSlots[1].button = buttonXSiCard1;
            cardSlots[1].label = labelXSiCard1;

            cardSlots[2].button = buttonXSiCard2;
            cardSlots[2].label = labelXSiCard2;

            cardSlots[3].button = buttonXSiCard3;
            cardSlots[3].label = labelXSiCard3;

            cardSlots[4].button = buttonXSiCard4;
            cardSlots[4].label = labelXSiCard4;

            // Slot 0 starts as both selected and current. currentCardSlot and the Selected flags
            // are kept separately, and the card buttons change only the flags.
            currentCardSlot = 0;
            cardSlots[currentCardSlot].Selected = true;

            // A second set of LEDs on the same module buttons. SetCurrentPhysChanModule uses it to
            // show the current module, while the per-slot module switches above point at the same
            // buttons.
            moduleSwitch = new TriLedSwitch[ModulesPerCard];
            for (int i = 0; i < ModulesPerCard; i++)
            {
                moduleSwitch[i] = new TriLedSwitch();
                moduleSwitch[i].OnColour = MHxD.eLedColours.TRI_SW_COLOUR_WHITE;
                moduleSwitch[i].On = false;
            }
            moduleSwitch[0].button = this.PatchGridModuleButton1;
            moduleSwitch[1].button = this.PatchGridModuleButton2;
            moduleSwitch[2].button = this.PatchGridModuleButton3;
            moduleSwitch[3].button = this.PatchGridModuleButton4;
            moduleSwitch[4].button = this.PatchGridModuleButton5;
            moduleSwitch[5].button = this.PatchGridModuleButton6;
            moduleSwitch[6].button = this.PatchGridModuleButton7;
            moduleSwitch[7].button = this.PatchGridModuleButton8;
            moduleSwitch[8].button = this.PatchGridModuleButton9;
            moduleSwitch[9].button = this.PatchGridModuleButton10;
            moduleSwitch[10].button = this.PatchGridModuleButton11;
            moduleSwitch[11].button = this.PatchGridModuleButton12;

            // Takes the counts at construction time; later changes arrive through
            // vsiInterface_eventChannelCountsChanged.
            PatchingChannelCounts = VirtualSiInterface.ChannelCounts;

            this.PatchGridModuleButton1.Foreground = new SolidColorBrush(Colors.White);

            // Marks the first layer button of each bay, matching the layer 0 that Patching_Loaded
            // sets.
            this.PatchGridProChannelBay1LayerButton1.BtnColour = "WHITE";
            this.PatchGridProChannelBay2LayerButton5.BtnColour = "WHITE";

            // The name grid builds its rows only when it loads with a real height; see
            // gridProChanNames_Loaded.
            gridProChanNames.Loaded += new RoutedEventHandler(gridProChanNames_Loaded);

        }

        /// <summary>
        /// Builds only the markup. No handlers, switches, card slots or dictionaries are created,
        /// so most members cannot be used on an instance made this way.
        /// </summary>
        public Patching(bool unitTestingOnly)
        {
            InitializeComponent();
        }

        /// <summary>
        /// On the finalizer path, Dispose(false) only marks the instance disposed and does not
        /// touch the static events.
        /// </summary>
        ~Patching()
        {
            Dispose(false);
        }

        public static int CardSlotCount
        {
            get
            {
                return VirtualConstants.CardSlotCount;
            }
        }

        public static int ModulesPerCard
        {
            get
            {
                return VirtualConstants.ModulesPerCard;
            }
        }

        /// <summary>
        /// Static and shared by all instances. The static moduleAndOffsetFromSourceChannel reads
        /// it, so it must be set before that method is called.
        /// </summary>
        public static ChannelCounts PatchingChannelCounts
        {
            get
            {
                return _PatchingChannelCounts;
            }
            set
            {
                _PatchingChannelCounts = value;
            }
        }

        /// <summary>
        /// public properties
        /// </summary>
        public CardSlot[] CardSlot
        {
            // Returns the array itself, so callers can change slots in place. Replacing the array
            // does not rebind any buttons or labels.
            get
            {
                return cardSlots;
            }
            set
            {
                cardSlots = value;
            }
        }

        /// <summary>
        /// The setter goes through SetCurrentBay, which updates labels, visibility and the grid;
        /// assigning currentBay directly skips all of that.
        /// </summary>
        public EBay CurrentBay
        {
            get
            {
                return currentBay;
            }
            set
            {
                SetCurrentBay(value);
            }
        }

        /// <summary>
        /// Only stores the value; it does not change any slot's Selected flag.
        /// </summary>
        public int CurrentCardSlot
        {
            get
            {
                return currentCardSlot;
            }
            set
            {
                currentCardSlot = value;
            }
        }

        public int CurrentLayer
        {
            get
            {
                return currentLayer;
            }
            set
            {
                // Redraws only on a change, so setting the same layer again does nothing.
                if (value != currentLayer)
                {
                    currentLayer = value;
                    RefreshPatchGrid();
                }
            }
        }

        public int PatchGridInputProChannelsPerLayer
        {
            get
            {
                return patchGridInputProChannelsPerLayer;
            }
            set
            {
                patchGridInputProChannelsPerLayer = value;
            }
        }

        public int PatchGridOutputProChannelsPerLayer
        {
            get
            {
                return patchGridOutputProChannelsPerLayer;
            }
            set
            {
                patchGridOutputProChannelsPerLayer = value;
            }
        }

        public int PatchGridPhysChannelsPerModule
        {
            get
            {
                return patchGridPhysChannelsPerModule;
            }
            set
            {
                // Changing this after Patching_Loaded resizes neither the grid nor the header icon
                // array.
                patchGridPhysChannelsPerModule = value;
            }
        }

        /// <summary>
        /// private properties
        /// </summary>
        private int AnalogMikeInputModules
        {
            get
            {
                // Counts whole modules of mic inputs using integer division. For example, 48
                // sources at 16 per module gives 3, and 40 would give 2. It throws
                // DivideByZeroException while patchGridPhysChannelsPerModule is still 0.
                return PatchingChannelCounts.AnalogueMicSources / patchGridPhysChannelsPerModule;
            }
        }

        private EBay CurrentInputBay
        {
            get
            {
                return currentInputBay;
            }
            set
            {
                // Reconnects the name boxes only on a change, so moving between layers of the same
                // bay keeps their connections.
                if (value != currentInputBay)
                {
                    currentInputBay = value;
                    remapProChannelTextBoxes();
                }
            }
        }

        /// <summary>
        /// other classes should treat the events below as private
        /// </summary>

        private event EventHandler<PatchEventEventArgs> eventPatchEvent
        {
             // Synchronized locks this instance for each add and each remove, so two threads
             // cannot update patchEventHandlers at the same time and lose a handler.
             [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                patchEventHandlers = patchEventHandlers + value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                patchEventHandlers = patchEventHandlers - value;
            }
        }

        private enum EPatchMode
        {
            eInputs,
            eOutputs,
            eDirectOuts
        }

        /// <summary>
        /// public methods
        /// </summary>

        public static SPhysChannelInfo moduleAndOffsetFromSourceChannel(ESourceFeedTypes sourceType, int sourceChannel, int physChannelsPerModule)
        {
            // Turns a 1-based source channel into a physical module and a 0-based column within
            // it. modCount is how many modules the source type spans. The loop removes one whole
            // module per pass but never goes past the last module, so any extra channels stay in
            // the last module's offset. For example, with 16 per module and 48 mic sources,
            // channel 20 gives offset 19 and then AnalogB with offset 3, while channel 60 gives
            // AnalogC with offset 27.
            SPhysChannelInfo info;
            int modNumber = 0;
            int modCount = 1;

            // Module stays None for source types not handled below, or when more than four modules
            // are counted.
            info.Module = EPhysicalChannelModule.None;
            info.Offset = sourceChannel - 1;

            switch (sourceType)
            {
                case ESourceFeedTypes.E_SOURCE_FEED_TYPE_ANALOGUE_MIC_INPUT:
                    modCount = PatchingChannelCounts.AnalogueMicSources / physChannelsPerModule;
                    break;
                case ESourceFeedTypes.E_SOURCE_FEED_TYPE_STEREO_INPUT:
                    // Stereo inputs use a single module, so the offset stays at the channel minus
                    // 1.
                    modCount = 1;
                    break;
                case ESourceFeedTypes.E_SOURCE_FEED_TYPE_DIGITAL_INPUT:
                    modCount = PatchingChannelCounts.DigitalSources / physChannelsPerModule;
                    break;
            }

            for (int i = 1; i < modCount; i++)
            {
                if (info.Offset < physChannelsPerModule)
                {
                    break;
                }
                modNumber++;
                info.Offset -= physChannelsPerModule;
            }

            switch (sourceType)
            {
                case ESourceFeedTypes.E_SOURCE_FEED_TYPE_ANALOGUE_MIC_INPUT:
                    switch (modNumber)
                    {
                        case 0:
                            info.Module = EPhysicalChannelModule.AnalogA;
                            break;
                        case 1:
                            info.Module = EPhysicalChannelModule.AnalogB;
                            break;
                        case 2:
                            info.Module = EPhysicalChannelModule.AnalogC;
                            break;
                        case 3:
                            info.Module = EPhysicalChannelModule.AnalogD;
                            break;
                    }
                    break;
                case ESourceFeedTypes.E_SOURCE_FEED_TYPE_STEREO_INPUT:
                    info.Module = EPhysicalChannelModule.StereoA;
                    break;
                case ESourceFeedTypes.E_SOURCE_FEED_TYPE_DIGITAL_INPUT:
                    switch (modNumber)
                    {
                        case 0:
                            info.Module = EPhysicalChannelModule.DigitalA;
                            break;
                        case 1:
                            info.Module = EPhysicalChannelModule.DigitalB;
                            break;
                        case 2:
                            info.Module = EPhysicalChannelModule.DigitalC;
                            break;
                        case 3:
                            info.Module = EPhysicalChannelModule.DigitalD;
                            break;
                    }
                    break;
            }

            return info;
        }

        /// <summary>
        /// Reverses moduleAndOffsetFromSourceChannel for a grid click: the module gives the source
        /// type, and its letter gives how many whole modules to add. The offset is used as passed,
        /// so it keeps the 1-based numbering the click handler gives it. For example, AnalogB with
        /// offset 4 and 16 per module gives source channel 20.
        /// </summary>
        public static void sourceInfoFromModuleAndOffset(int physChannelsPerModule, EPhysicalChannelModule module, int offset, out ESourceFeedTypes sourceType, out int sourceChannel)
        {
            //sourceType
            switch (module)
            {
                case EPhysicalChannelModule.AnalogA:
                case EPhysicalChannelModule.AnalogB:
                case EPhysicalChannelModule.AnalogC:
                case EPhysicalChannelModule.AnalogD:
                    sourceType = ESourceFeedTypes.E_SOURCE_FEED_TYPE_ANALOGUE_MIC_INPUT;
                    break;
                case EPhysicalChannelModule.StereoA:
                    sourceType = ESourceFeedTypes.E_SOURCE_FEED_TYPE_STEREO_INPUT;
                    break;
                case EPhysicalChannelModule.DigitalA:
                case EPhysicalChannelModule.DigitalB:
                case EPhysicalChannelModule.DigitalC:
                case EPhysicalChannelModule.DigitalD:
                    sourceType = ESourceFeedTypes.E_SOURCE_FEED_TYPE_DIGITAL_INPUT;
                    break;
                default:
                    // Modules without a source type get the invalid type here and channel -1
                    // below.
                    sourceType = ESourceFeedTypes.E_SOURCE_FEED_TYPE_INVALID_TYPE;
                    break;
            }

            //sourceChannel
            switch (module)
            {
                case EPhysicalChannelModule.AnalogA:
                case EPhysicalChannelModule.StereoA:
                case EPhysicalChannelModule.DigitalA:
                    sourceChannel = offset;
                    break;
                case EPhysicalChannelModule.AnalogB:
                case EPhysicalChannelModule.DigitalB:
                    sourceChannel = offset + physChannelsPerModule;
                    break;
                case EPhysicalChannelModule.AnalogC:
                case EPhysicalChannelModule.DigitalC:
                    sourceChannel = offset + physChannelsPerModule * 2;
                    break;
                case EPhysicalChannelModule.AnalogD:
                case EPhysicalChannelModule.DigitalD:
                    sourceChannel = offset + physChannelsPerModule * 3;
                    break;
                default:
                    sourceChannel = -1;
                    break;
            }
        }

        /// <summary>
        /// Input direction for a grid row: every destination is a DSP channel, and only the channel
        /// number depends on console type, bay and layer. Layers outside 0 to 3, an unknown bay, or
        /// an unknown or null console type in the left bay all give -1.
        /// </summary>
        public void destInfoFromLayerAndOffset(MHxD.eConsoleTypes? consoleType, EBay bay, int layer, int offset, out EDestFeedTypes destType, out int destChannel)
        {
            destType = EDestFeedTypes.E_DEST_FEED_TYPE_DSP_CHANNEL;

            switch (bay)
            {
                case EBay.Left:
                    // Left-bay numbering depends on the console type. For example, on MHXD_TYPE_1
                    // with 24 channels per layer, layer 1 with offset 5 gives channel 29.
                    switch (consoleType)
                    {
                        case MHxD.eConsoleTypes.MHXD_TYPE_1:
                            switch (layer)
                            {
                                case 0:
                                    destChannel = offset;
                                    break;
                                case 1:
                                    destChannel = offset + patchGridInputProChannelsPerLayer;
                                    break;
                                case 2:
                                    destChannel = offset + patchGridInputProChannelsPerLayer * 2;
                                    break;
                                case 3:
                                    // Layer 3 starts from the same base as layer 2 and then jumps
                                    // by si1SpecialOffset once the channel passes the
                                    // mic-minus-stereo count. For example, with 24 per layer,
                                    // offset 10 gives 58, which becomes 82 if 58 is above that
                                    // count.
                                    destChannel = offset + patchGridInputProChannelsPerLayer * 2;
                                    if (destChannel > PatchingChannelCounts.AnalogueMicSources - PatchingChannelCounts.StereoSources)
                                    {
                                        destChannel += si1SpecialOffset;
                                    }
                                    break;
                                default:
                                    destChannel = -1;
                                    break;
                            }
                            break;
                        // On MHXD_TYPE_2, layers 2 and 3 repeat the numbering of layers 0 and 1.
                        case MHxD.eConsoleTypes.MHXD_TYPE_2:
                            switch (layer)
                            {
                                case 0:
                                    destChannel = offset;
                                    break;
                                case 1:
                                    destChannel = offset + patchGridInputProChannelsPerLayer;
                                    break;
                                case 2:
                                    destChannel = offset;
                                    break;
                                case 3:
                                    destChannel = offset + patchGridInputProChannelsPerLayer;
                                    break;
                                default:
                                    destChannel = -1;
                                    break;
                            }
                            break;
                        // On MHXD_TYPE_3 the left bay uses the first and third blocks of channels,
                        // leaving the second and fourth blocks to the right bay below.
                        case MHxD.eConsoleTypes.MHXD_TYPE_3:
                            switch (layer)
                            {
                                case 0:
                                    destChannel = offset;
                                    break;
                                case 1:
                                    destChannel = offset + patchGridInputProChannelsPerLayer * 2;
                                    break;
                                case 2:
                                    destChannel = offset;
                                    break;
                                case 3:
                                    destChannel = offset + patchGridInputProChannelsPerLayer * 2;
                                    break;
                                default:
                                    destChannel = -1;
                                    break;
                            }
                            break;
                        default:
                            destChannel = -1;
                            break;
                    }
                    break;
                case EBay.Right:
                    // The right bay ignores the console type and uses the blocks between the left
                    // bay's: the offset plus one layer, or plus three layers. Layer 3 adds twice
                    // stereoChannelCols once past the same mic-minus-stereo count as the left bay.
                    switch (layer)
                    {
                        case 0:
                            destChannel = offset + patchGridInputProChannelsPerLayer;
                            break;
                        case 1:
                            destChannel = offset + patchGridInputProChannelsPerLayer * 3;
                            break;
                        case 2:
                            destChannel = offset + patchGridInputProChannelsPerLayer;
                            break;
                        case 3:
                            destChannel = offset + patchGridInputProChannelsPerLayer * 3;
                            if (destChannel > PatchingChannelCounts.AnalogueMicSources - PatchingChannelCounts.StereoSources)
                            {
                                destChannel += stereoChannelCols * 2;
                            }
                            break;
                        default:
                            destChannel = -1;
                            break;
                    }
                    break;
                case EBay.Centre:
                    // The centre bay steps by the output stride, which stays 0 unless
                    // PatchGridOutputProChannelsPerLayer has been set.
                    switch (layer)
                    {
                        case 0:
                            destChannel = offset;
                            break;
                        case 1:
                            destChannel = offset + patchGridOutputProChannelsPerLayer;
                            break;
                        case 2:
                            destChannel = offset + patchGridOutputProChannelsPerLayer * 2;
                            break;
                        case 3:
                            destChannel = offset + patchGridOutputProChannelsPerLayer * 3;
                            break;
                        default:
                            destChannel = -1;
                            break;
                    }
                    break;
                default:
                    destChannel = -1;
                    break;
            }
        }

        /// <summary>
        /// Output direction for a grid column: the module and the 1-based column give the physical
        /// destination. Analog A, B and D are bus outputs. Analog C is split by column into matrix,
        /// LCR and monitor ranges, and any other column there is invalid.
        /// </summary>
        public void destInfoFromModuleAndOffset(EPhysicalChannelModule module, int offset, out EDestFeedTypes destType, out int destChannel)
        {            
            //destType
            switch (module)
            {
                case EPhysicalChannelModule.AnalogA:
                case EPhysicalChannelModule.AnalogB:
                case EPhysicalChannelModule.AnalogD:
                    destType = EDestFeedTypes.E_DEST_FEED_TYPE_ANALOGUE_BUS;
                    break;
                case EPhysicalChannelModule.AnalogC:
                    // Columns are 1-based here: 1 up to VirtualConstants.MatrixMixes is matrix, 10
                    // to 12 is LCR, and 13 to 15 is monitor. A column that matches an earlier test
                    // is never checked against the later ones.
                    if (offset >= 1 && offset <= VirtualConstants.MatrixMixes)
                    {
                        destType = EDestFeedTypes.E_DEST_FEED_TYPE_ANALOGUE_MATRIX;
                    }
                    else if (offset >= 10 && offset <= 12)
                    {
                        destType = EDestFeedTypes.E_DEST_FEED_TYPE_ANALOGUE_LCR;
                    }
                    else if (offset >= 13 && offset <= 15)
                    {
                        destType = EDestFeedTypes.E_DEST_FEED_TYPE_ANALOGUE_MONITOR;
                    }
                    else
                    {
                        destType = EDestFeedTypes.E_DEST_FEED_TYPE_INVALID_TYPE;
                    }
                    break;
                case EPhysicalChannelModule.DigitalA:
                case EPhysicalChannelModule.DigitalB:
                case EPhysicalChannelModule.DigitalC:
                case EPhysicalChannelModule.DigitalD:
                    destType = EDestFeedTypes.E_DEST_FEED_TYPE_DIGITAL_OUTPUT;
                    break;
                // StereoA and None have no destination type, though StereoA still gets a channel
                // number below.
                default:
                    destType = EDestFeedTypes.E_DEST_FEED_TYPE_INVALID_TYPE;
                    break;
            }

            //destChannel
            switch (module)
            {
                // The channel adds whole multiples of the output stride, not of the physical
                // channels per module. For example, with a stride of 12, DigitalC column 3 gives
                // 27.
                case EPhysicalChannelModule.AnalogA:
                case EPhysicalChannelModule.StereoA:
                case EPhysicalChannelModule.DigitalA:
                    destChannel = offset;
                    break;
                case EPhysicalChannelModule.AnalogB:
                case EPhysicalChannelModule.DigitalB:
                    destChannel = offset + patchGridOutputProChannelsPerLayer;
                    break;
                case EPhysicalChannelModule.AnalogC:
                case EPhysicalChannelModule.DigitalC:
                    destChannel = offset + patchGridOutputProChannelsPerLayer * 2;
                    break;
                case EPhysicalChannelModule.AnalogD:
                case EPhysicalChannelModule.DigitalD:
                    destChannel = offset + patchGridOutputProChannelsPerLayer * 3;
                    break;
                default:
                    destChannel = -1;
                    break;
            }
        }

        /// <summary>
        /// If Tag is null nothing was connected, since connectByteExObjectToControl stores the
        /// object name there. The Tag stays in place after disconnecting.
        /// </summary>
        public void disconnectByteExObjectFromControl(ButtonGen oSwitch)
        {
            if (oSwitch.Tag == null) return;

            string sObjectName = oSwitch.Tag.ToString();

            VirtualSiInterface.IStratComms.disconnectByteExObjectFromFunction(sObjectName, oSwitch.ProcessByteExData);
        }

        /// <summary>
        /// The object name comes from the Tag set by connectProChannelTextBoxes; a box with no Tag
        /// is skipped.
        /// </summary>
        public void disconnectStringObjectFromControl(EditBox textBox)
        {
            if (textBox.Tag == null) return;

            string sObjectName = textBox.Tag.ToString();

            VirtualSiInterface.IStratComms.disconnectStringObjectFromFunction(sObjectName, textBox.ProcessStringData);
        }

        /// <summary>
        /// Removes the page's handlers from the static interface events and stops the finalizer
        /// from running.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Maps an output patch to the module and 0-based column where it is drawn. It uses the
        /// same module-by-module loop as moduleAndOffsetFromSourceChannel, with the instance's
        /// patchGridPhysChannelsPerModule. For example, with 16 per module and 32 bus destinations,
        /// DestChannel 20 gives AnalogB column 3.
        /// </summary>
        public SPhysChannelInfo moduleAndOffsetFromDestChannel(Patch patch)
        {
            SPhysChannelInfo info;
            int modNumber = 0;
            int modCount = 1;

            info.Module = EPhysicalChannelModule.None;
            info.Offset = patch.DestChannel - 1;

            switch (patch.DestType)
            {
                case EDestFeedTypes.E_DEST_FEED_TYPE_ANALOGUE_BUS:
                    modCount = PatchingChannelCounts.AnalogueBusDests / patchGridPhysChannelsPerModule;
                    break;
                case EDestFeedTypes.E_DEST_FEED_TYPE_ANALOGUE_MATRIX:
                // Matrix and LCR outputs share one module, so their column is DestChannel minus 1
                // and they always land on AnalogC.
                case EDestFeedTypes.E_DEST_FEED_TYPE_ANALOGUE_LCR:
                    modCount = 1;
                    break;
                case EDestFeedTypes.E_DEST_FEED_TYPE_DIGITAL_OUTPUT:
                    modCount = PatchingChannelCounts.DigitalSources / patchGridPhysChannelsPerModule;
                    break;
                // Direct-out destinations keep Module None, so UpdatePatchOnGrid draws them only
                // when currentModule is also None.
                case EDestFeedTypes.E_DEST_FEED_TYPE_DIRECTOUT_INPUT:
                    break;
            }

            for (int i = 1; i < modCount; i++)
            {
                if (info.Offset < patchGridPhysChannelsPerModule)
                {
                    break;
                }
                modNumber++;
                info.Offset -= patchGridPhysChannelsPerModule;
            }

            switch (patch.DestType)
            {
                case EDestFeedTypes.E_DEST_FEED_TYPE_ANALOGUE_BUS:
                    switch (modNumber)
                    {
                        case 0:
                            info.Module = EPhysicalChannelModule.AnalogA;
                            break;
                        case 1:
                            info.Module = EPhysicalChannelModule.AnalogB;
                            // Bus destinations past the second module leave Module as None.
                            break;
                    }
                    break;
                case EDestFeedTypes.E_DEST_FEED_TYPE_ANALOGUE_MATRIX:
                case EDestFeedTypes.E_DEST_FEED_TYPE_ANALOGUE_LCR:
                    info.Module = EPhysicalChannelModule.AnalogC;
                    break;
                case EDestFeedTypes.E_DEST_FEED_TYPE_DIGITAL_OUTPUT:
                    switch (modNumber)
                    {
                        case 0:
                            info.Module = EPhysicalChannelModule.DigitalA;
                            break;
                        case 1:
                            info.Module = EPhysicalChannelModule.DigitalB;
                            break;
                        case 2:
                            info.Module = EPhysicalChannelModule.DigitalC;
                            break;
                        case 3:
                            info.Module = EPhysicalChannelModule.DigitalD;
                            break;
                    }
                    break;
                case EDestFeedTypes.E_DEST_FEED_TYPE_DIRECTOUT_INPUT:
                    break;
            }

            return info;
        }

        /// <summary>
        /// Acts only on a change, so calling it with the current bay neither relabels nor redraws.
        /// </summary>
        public void SetCurrentBay(EBay value)
        { 
            if (value != currentBay)
            {
                currentBay = value;

                Visibility si2;
                // The second bay's layer buttons and flow graphic are shown only on MHXD_TYPE_3
                // consoles; a null console type hides them.
                MHxD.eConsoleTypes? cType = VirtualSiInterface.ConsoleType;
                if (cType == MHxD.eConsoleTypes.MHXD_TYPE_3 && cType != null)
                {
                    si2 = Visibility.Visible;
                }
                else
                {
                    si2 = Visibility.Hidden;
                }

                switch (currentBay)
                {
                    case EBay.Left:
                    case EBay.Right:
                        // Both left and right relabel the first bay as LEFT with four layer
                        // letters; the right bay's own buttons are the second set.
                        this.PatchGridProChannelBay1Label1.Content = "LEFT";
                        this.PatchGridProChannelBay1LayerButton1.BtnText = "rect_A";
                        this.PatchGridProChannelBay1LayerButton2.BtnText = "rect_B";
                        this.PatchGridProChannelBay1LayerButton3.BtnText = "rect_C";
                        this.PatchGridProChannelBay1LayerButton4.BtnText = "rect_D";
                        this.PatchGridProChannelBay1LayerButton4.Visibility = Visibility.Visible;

                        this.PatchGridProChannelBay2Label22.Visibility = si2;
                        this.PatchGridProChannelBay2LayerButton5.Visibility = si2;
                        this.PatchGridProChannelBay2LayerButton6.Visibility = si2;
                        this.PatchGridProChannelBay2LayerButton7.Visibility = si2;
                        this.PatchGridProChannelBay2LayerButton8.Visibility = si2;
                        this.borderBay2Layers.Visibility = si2;
                        break;
                    case EBay.Centre:
                        // The centre bay has three layers, so the fourth button is hidden, and the
                        // second bay is hidden whatever the console type.
                        this.PatchGridProChannelBay1Label1.Content = "CENTRE";
                        this.PatchGridProChannelBay1LayerButton1.BtnText = "rect_1_12";
                        this.PatchGridProChannelBay1LayerButton2.BtnText = "rect_13_24";
                        this.PatchGridProChannelBay1LayerButton3.BtnText = "rect_MTX";
                        this.PatchGridProChannelBay1LayerButton4.Visibility = Visibility.Hidden;

                        this.PatchGridProChannelBay2Label22.Visibility = Visibility.Hidden;
                        this.PatchGridProChannelBay2LayerButton5.Visibility = Visibility.Hidden;
                        this.PatchGridProChannelBay2LayerButton6.Visibility = Visibility.Hidden;
                        this.PatchGridProChannelBay2LayerButton7.Visibility = Visibility.Hidden;
                        this.PatchGridProChannelBay2LayerButton8.Visibility = Visibility.Hidden;
                        this.borderBay2Layers.Visibility = Visibility.Hidden;
                        break;
                }

                switch (currentBay)
                {
                    case EBay.Left:
                        // currentBay is already assigned at this point, which matters because the
                        // name boxes are reconnected from currentBay when the input bay changes.
                        CurrentInputBay = EBay.Left;
                        canvasBay1Flow.Visibility = Visibility.Visible;
                        canvasBay2Flow.Visibility = Visibility.Hidden;
                        break;
                    case EBay.Right:
                        CurrentInputBay = EBay.Right;
                        canvasBay1Flow.Visibility = Visibility.Hidden;
                        canvasBay2Flow.Visibility = si2;
                        break;
                    // Selecting the centre leaves CurrentInputBay as it was, so the name boxes are
                    // not reconnected here.
                    case EBay.Centre:
                        canvasBay1Flow.Visibility = Visibility.Visible;
                        canvasBay2Flow.Visibility = Visibility.Hidden;
                        break;
                }

                // Always redraws after a change, because which patches appear depends on the bay.
                RefreshPatchGrid();
            }
        }

        /// <summary>
        /// Output direction for a grid row. Layers 0 and 1 are bus mixes. In layer 2, offsets from 1
        /// up to VirtualConstants.MatrixMixes are matrix mixes, offsets above that up to 11 are main
        /// mixes, and anything else is invalid. Layer 3 is monitor mixes, and other layers give the
        /// invalid type and channel -1.
        /// </summary>
        public void sourceInfoFromLayerAndOffset(int layer, int offset, out ESourceFeedTypes sourceType, out int sourceChannel)
        {
            //sourceType
            switch (layer)
            {
                case 0:
                case 1:
                    sourceType = ESourceFeedTypes.E_SOURCE_FEED_TYPE_BUS_MIX;
                    break;
                case 2:
                    if (offset >= 1 && offset <= VirtualConstants.MatrixMixes)
                    {
                        sourceType = ESourceFeedTypes.E_SOURCE_FEED_TYPE_MATRIX_MIX;
                    }
                    else if (offset > VirtualConstants.MatrixMixes && offset <= 11)
                    {
                        sourceType = ESourceFeedTypes.E_SOURCE_FEED_TYPE_MAIN_MIX;
                    }
                    else
                    {
                        sourceType = ESourceFeedTypes.E_SOURCE_FEED_TYPE_INVALID_TYPE;
                    }
                    break;
                case 3:
                    sourceType = ESourceFeedTypes.E_SOURCE_FEED_TYPE_MONITOR_MIX;
                    break;
                default:
                    sourceType = ESourceFeedTypes.E_SOURCE_FEED_TYPE_INVALID_TYPE;
                    break;
            }

            //sourceChannel
            switch (layer)
            {
                // The channel adds whole output strides per layer. For example, with a stride of
                // 12, layer 2 offset 4 gives 28.
                case 0:
                    sourceChannel = offset;
                    break;
                case 1:
                    sourceChannel = offset + patchGridOutputProChannelsPerLayer;
                    break;
                case 2:
                    sourceChannel = offset + patchGridOutputProChannelsPerLayer * 2;
                    break;
                case 3:
                    sourceChannel = offset + patchGridOutputProChannelsPerLayer * 3;
                    break;
                default:
                    sourceChannel = -1;
                    break;
            }
        }

        /// <summary>
        /// Adds del to the delegates invoked when an output or direct-out patch has bus mix mixBus
        /// as its source. The first subscription for a channel seeds the entry with
        /// patchEventHandlers, so handlers on eventPatchEvent at that moment are included.
        /// Subscribing the same delegate twice makes it run twice. This throws until
        /// Patching_Loaded has created the dictionary.
        /// </summary>
        public void subscribeToBusMixPatchEvents(int mixBus, EventHandler<PatchEventEventArgs> del)
        {
            // add new event to list if it does not exist
            if (!eventPatchForBusMixes.ContainsKey(mixBus))
            {
                eventPatchForBusMixes.Add(mixBus, patchEventHandlers);
            }

            // add new event methods to event list
            eventPatchForBusMixes[mixBus] = (EventHandler<PatchEventEventArgs>)System.Delegate.Combine(eventPatchForBusMixes[mixBus], del);
        }

        /// <summary>
        /// Same as subscribeToBusMixPatchEvents, for main mix sources.
        /// </summary>
        public void subscribeToMainMixPatchEvents(int mixMain, EventHandler<PatchEventEventArgs> del)
        {
            // add new event to list if it does not exist
            if (!eventPatchForMainMixes.ContainsKey(mixMain))
            {
                eventPatchForMainMixes.Add(mixMain, patchEventHandlers);
            }

            // add new event methods to event list
            eventPatchForMainMixes[mixMain] = (EventHandler<PatchEventEventArgs>)System.Delegate.Combine(eventPatchForMainMixes[mixMain], del);
        }

        /// <summary>
        /// Same as subscribeToBusMixPatchEvents, for matrix mix sources.
        /// </summary>
        public void subscribeToMatrixMixPatchEvents(int mixMatrix, EventHandler<PatchEventEventArgs> del)
        {
            // add new event to list if it does not exist
            if (!eventPatchForMatrixMixes.ContainsKey(mixMatrix))
            {
                eventPatchForMatrixMixes.Add(mixMatrix, patchEventHandlers);
            }

            // add new event methods to event list
            eventPatchForMatrixMixes[mixMatrix] = (EventHandler<PatchEventEventArgs>)System.Delegate.Combine(eventPatchForMatrixMixes[mixMatrix], del);
        }

        /// <summary>
        /// Same as subscribeToBusMixPatchEvents, for monitor mix sources.
        /// </summary>
        public void subscribeToMonitorMixPatchEvents(int mixMonitor, EventHandler<PatchEventEventArgs> del)
        {
            // add new event to list if it does not exist
            if (!eventPatchForMonitorMixes.ContainsKey(mixMonitor))
            {
                eventPatchForMonitorMixes.Add(mixMonitor, patchEventHandlers);
            }

            // add new event methods to event list
            eventPatchForMonitorMixes[mixMonitor] = (EventHandler<PatchEventEventArgs>)System.Delegate.Combine(eventPatchForMonitorMixes[mixMonitor], del);
        }

        /// <summary>
        /// Same pattern for input patches. The key is the DSP channel in the patch's DestChannel,
        /// and updatePatchEventObservers swallows exceptions from these handlers.
        /// </summary>
        public void subscribeToProChanPatchEvents(int proChannel, EventHandler<PatchEventEventArgs> del)
        {
            // add new event to list if it does not exist
            if (!eventPatchForProChannels.ContainsKey(proChannel))
            {
                eventPatchForProChannels.Add(proChannel, patchEventHandlers);
            }

            // add new event methods to event list
            eventPatchForProChannels[proChannel] = (EventHandler<PatchEventEventArgs>)System.Delegate.Combine(eventPatchForProChannels[proChannel], del);
        }
        /// <summary>
        /// Adds or removes one cell for a patch. An input patch is drawn at the source's column
        /// within its module and at row DestChannel; an output patch at the destination's column
        /// and at row SourceChannel. Only the module is compared with the current view; bay and
        /// layer are not checked. Any action other than ADD removes the cell.
        /// </summary>
        public void UpdatePatchOnGrid(EPatchActionType action, Patch patch)
        {
            Position pos;
            SPhysChannelInfo moduleInfo;

            // is this an input patch, or an output patch?
            if (patch.PatchClassification == EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT)
            {
                // we are an input using an input patch
                moduleInfo = moduleAndOffsetFromSourceChannel(patch.SourceType, patch.SourceChannel, patchGridPhysChannelsPerModule);
                pos = new Position(moduleInfo.Offset, patch.DestChannel);
            }
            else
            {
                // we are an input using (cross-bay) output patch
                moduleInfo = moduleAndOffsetFromDestChannel(patch);
                pos = new Position(moduleInfo.Offset, patch.SourceChannel);
            }

            // update the grid if we are on the right bay / module
            if (moduleInfo.Module == currentModule)
            {
                if (action == EPatchActionType.E_PATCH_ACTION_TYPE_ADD)
                {
                    patchGridMain.AddCell(pos);
                }
                else
                {
                    patchGridMain.RemoveCell(pos);
                }
            }
        }

        /// <summary>
        /// private methods
        /// </summary>

        private static bool dataToBool(VCommon.ByteEventArgs e)
        {
            // Reads a console byte as on or off. Bits 4 to 6 (mask 0x70) must be clear, and then
            // any nonzero value in the low four bits counts as on. For example, 0x05 is on, 0x00
            // is off, and 0x15 is off because bit 4 is set.
            bool retVal = false;
            MHxD.eLedColours colour;
            int control;
            control = e.data & 0x70;
            if (control == 0)
            {
                colour = (MHxD.eLedColours)(e.data & 0x0f);
                retVal = (colour == MHxD.eLedColours.TRI_SW_COLOUR_OFF) ? false : true;
            }
            return retVal;
        }

        private EPatchClassificationType GetCurrentClassification()
        {
            return currentClassification;
        }

        private EPhysicalChannelModule GetCurrentPhysChanModule()
        {
            return currentModule;
        }

        /// <summary>
        /// Shows each single patch event in a message box with its source and destination channels.
        /// Patching_Loaded subscribes it and Dispose removes it.
        /// </summary>
        private static void vsiInterface_eventPatchEventChanged(object sender, PatchEventEventArgs e)
        {
            MessageBox.Show(new System.Text.StringBuilder().Append("phys = ").Append(e.PatchEvent.SourceChannel).Append(", pro = ").Append(e.PatchEvent.DestChannel).ToString(), "patch", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// Handles ApplicationCommands.Properties raised from a module control. The element's Tag
        /// picks which IO module's Properties to call, always on card slot 0. A null or unlisted
        /// Tag falls through to default and does nothing.
        /// </summary>
        private void binding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.OriginalSource is FrameworkElement)
            {
                FrameworkElement fe = (FrameworkElement)e.OriginalSource;

                switch ((string)fe.Tag)
                {
                    case "PatchGridModule1":
                        cardSlots[0].IoModule[0].Properties(); break;
                    case "PatchGridModule2":
                        cardSlots[0].IoModule[1].Properties(); break;
                    case "PatchGridModule3":
                        cardSlots[0].IoModule[2].Properties(); break;
                    case "PatchGridModule4":
                        cardSlots[0].IoModule[3].Properties(); break;
                    case "PatchGridModule5":
                        cardSlots[0].IoModule[4].Properties(); break;
                    case "PatchGridModule6":
                        cardSlots[0].IoModule[5].Properties(); break;
                    case "PatchGridModule7":
                        cardSlots[0].IoModule[6].Properties(); break;
                    case "PatchGridModule8":
                        cardSlots[0].IoModule[7].Properties(); break;
                    case "PatchGridModule9":
                        cardSlots[0].IoModule[8].Properties(); break;
                    case "PatchGridModule10":
                        cardSlots[0].IoModule[9].Properties(); break;
                    case "PatchGridModule11":
                        cardSlots[0].IoModule[10].Properties(); break;
                    case "PatchGridModule12":
                        cardSlots[0].IoModule[11].Properties(); break;
                    default:
                        break;
                }
            }
        }

        private void buttonRefresh_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            VirtualSiInterface.IStratComms.RequestPatchingRefresh();
        }

        /// <summary>
        /// Card selection is exclusive: every slot is cleared before slot 0 is marked.
        /// currentCardSlot is not changed here.
        /// </summary>
        private void buttonXSiCard0_Click(object sender, RoutedEventArgs e)
        {
            foreach (CardSlot cardSlot in cardSlots)
            {
                cardSlot.Selected = false;
            }

            cardSlots[0].Selected = true;
        }

        /// <summary>
        /// Same as buttonXSiCard0_Click, for slot 1.
        /// </summary>
        private void buttonXSiCard1_Click(object sender, RoutedEventArgs e)
        {
            foreach (CardSlot cardSlot in cardSlots)
            {
                cardSlot.Selected = false;
            }

            cardSlots[1].Selected = true;
        }

        /// <summary>
        /// Same as buttonXSiCard0_Click, for slot 2.
        /// </summary>
        private void buttonXSiCard2_Click(object sender, RoutedEventArgs e)
        {
            foreach (CardSlot cardSlot in cardSlots)
            {
                cardSlot.Selected = false;
            }

            cardSlots[2].Selected = true;
        }

        /// <summary>
        /// Same as buttonXSiCard0_Click, for slot 3.
        /// </summary>
        private void buttonXSiCard3_Click(object sender, RoutedEventArgs e)
        {
            foreach (CardSlot cardSlot in cardSlots)
            {
                cardSlot.Selected = false;
            }

            cardSlots[3].Selected = true;
        }

        /// <summary>
        /// Same as buttonXSiCard0_Click, for slot 4.
        /// </summary>
        private void buttonXSiCard4_Click(object sender, RoutedEventArgs e)
        {
            foreach (CardSlot cardSlot in cardSlots)
            {
                cardSlot.Selected = false;
            }

            cardSlots[4].Selected = true;
        }

        /// <summary>
        /// Records the object name in Tag before connecting, so disconnectByteExObjectFromControl
        /// can find the same name later.
        /// </summary>
        private void connectByteExObjectToControl(string sObjectName, ButtonGen oSwitch)
        {
            oSwitch.Tag = sObjectName;

            VirtualSiInterface.IStratComms.connByteExObjToFunc(sObjectName, oSwitch.ProcessByteExData);
        }

        /// <summary>
        /// Binds the layer buttons to the console objects for the current mode. Input and direct
        /// out use the left and right bay objects, and output uses the centre bay ones.
        /// remapProChannelLayerButtons disconnects the previous set before calling this.
        /// </summary>
        private void connectProChannelLayerButtons()
        {
            string[] buttonNames;
            // Sized by VirtualConstants.InputLayers; in output mode only the first four names are
            // filled.
            buttonNames = new string[VirtualConstants.InputLayers];

            switch (currentClassification)
            {
                case EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT:
                case EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_DIRECTOUT:
                    buttonNames[0] = "LayerLbayA";
                    buttonNames[1] = "LayerLbayB";
                    buttonNames[2] = "LayerLbayC";
                    buttonNames[3] = "LayerLbayD";

                    buttonNames[4] = "LayerRbayA";
                    buttonNames[5] = "LayerRbayB";
                    buttonNames[6] = "LayerRbayC";
                    buttonNames[7] = "LayerRbayD";
                    break;
                case EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_OUTPUT:
                    buttonNames[0] = "LayerCbayA";
                    buttonNames[1] = "LayerCbayB";
                    buttonNames[2] = "LayerCbayC";
                    buttonNames[3] = "LayerCbayD";
                    break;
            }

            connectByteExObjectToControl(buttonNames[0], this.PatchGridProChannelBay1LayerButton1);
            connectByteExObjectToControl(buttonNames[1], this.PatchGridProChannelBay1LayerButton2);
            connectByteExObjectToControl(buttonNames[2], this.PatchGridProChannelBay1LayerButton3);
            connectByteExObjectToControl(buttonNames[3], this.PatchGridProChannelBay1LayerButton4);

            // The second bay's buttons are bound only in input mode on MHXD_TYPE_3 consoles.
            if (EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT == currentClassification)
            {
                if (VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.MHXD_TYPE_3 && VirtualSiInterface.ConsoleType != null)
                {
                    connectByteExObjectToControl(buttonNames[4], this.PatchGridProChannelBay2LayerButton5);
                    connectByteExObjectToControl(buttonNames[5], this.PatchGridProChannelBay2LayerButton6);
                    connectByteExObjectToControl(buttonNames[6], this.PatchGridProChannelBay2LayerButton7);
                    connectByteExObjectToControl(buttonNames[7], this.PatchGridProChannelBay2LayerButton8);
                }
            }
        }

        /// <summary>
        /// Connects each name box to a console string object named from the current bay and row.
        /// For example, row 0 of the left bay is OLedL01 and row 11 of the centre bay is OLedC12.
        /// It reads currentBay, so that field must already hold the new bay.
        /// </summary>
        private void connectProChannelTextBoxes()
        {
            string baseName = "OLed";
            int offset;
            string name;

            switch (currentBay)
            {
                case EBay.Left:
                    baseName += "L";
                    break;
                case EBay.Centre:
                    baseName += "C";
                    break;
                case EBay.Right:
                    baseName += "R";
                    break;
            }

            for (offset = 0; offset < patchGridInputProChannelsPerLayer; offset++)
            {
                // Row number, 1-based and padded to two digits.
                name = baseName + (offset + 1).ToString("00");

                textBoxProChannelNames[offset].Tag = name;
                VirtualSiInterface.IStratComms.connStrObjToFunc(name, textBoxProChannelNames[offset].ProcessStringData);
            }
        }

        /// <summary>
        /// Unbinds the layer buttons using the names stored in their Tags; the second bay uses the
        /// same mode and console test as the connect method.
        /// </summary>
        private void disconnectProChannelLayerButtons()
        {
            disconnectByteExObjectFromControl(this.PatchGridProChannelBay1LayerButton1);
            disconnectByteExObjectFromControl(this.PatchGridProChannelBay1LayerButton2);
            disconnectByteExObjectFromControl(this.PatchGridProChannelBay1LayerButton3);
            disconnectByteExObjectFromControl(this.PatchGridProChannelBay1LayerButton4);

            if (EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT == currentClassification)
            {
                if (VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.MHXD_TYPE_3 && VirtualSiInterface.ConsoleType != null)
                {
                    disconnectByteExObjectFromControl(this.PatchGridProChannelBay2LayerButton5);
                    disconnectByteExObjectFromControl(this.PatchGridProChannelBay2LayerButton6);
                    disconnectByteExObjectFromControl(this.PatchGridProChannelBay2LayerButton7);
                    disconnectByteExObjectFromControl(this.PatchGridProChannelBay2LayerButton8);
                }
            }
        }

        /// <summary>
        /// Unbinds each name box and clears its text, so names from the previous bay do not stay on
        /// screen until the console sends new ones.
        /// </summary>
        private void disconnectProChannelTextBoxes()
        {
            for (int offset = 0; offset < patchGridInputProChannelsPerLayer; offset++)
            {
                disconnectStringObjectFromControl(textBoxProChannelNames[offset]);

                if (textBoxProChannelNames[offset] != null)
                {
                    textBoxProChannelNames[offset].Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Follows the standard dispose pattern. With disposing true it removes the patch event,
        /// patch block, config block and channel count handlers from the static VirtualSiInterface
        /// events and unbinds the layer buttons and name boxes, which
        /// would otherwise keep the page reachable. The disposed flag makes repeated calls do
        /// nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    //managed
                    VirtualSiInterface.EventPatchEventChanged -= vsiInterface_eventPatchEventChanged;
                    VirtualSiInterface.EventPatchEventBlockChanged -= vsiInterface_eventPatchEventBlockChanged;
                    VirtualSiInterface.EventChannelCountsChanged -= vsiInterface_eventChannelCountsChanged;
                    VirtualSiInterface.EventPatchConfigBlockChanged -= vsiInterface_eventPatchConfigBlockChanged;
                    if (patchingLoaded)
                    {
                        disconnectProChannelLayerButtons();
                        disconnectProChannelTextBoxes();
                    }
                    timerRefresh = null;
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Builds the name column once it has a real size: alternating grey row backgrounds, then
        /// one fixed-height row and one name box per processing channel. It needs
        /// textBoxProChannelNames from Patching_Loaded. A Loaded with zero height returns before
        /// the flag is set, so a later Loaded can still build the column.
        /// </summary>
        private void gridProChanNames_Loaded(object sender, RoutedEventArgs e)
        {
            // this is a pretty sucky way of doing this, however this event is being triggered more than once and that causes problems (ok, mostly it causes grid to grow in size each time - there may be ways to get around it but i don't know what they are)
            if (gridProChanNames.ActualHeight == 0)
            {
                return;
            }
            if (gridProChanNamesLoaded == true)
            {
                return;
            }

            gridProChanNamesLoaded = true;

            // Row heights are fixed from the first measured size, e.g. 480 pixels over 24 rows
            // gives 20 each; later resizes do not change them.
            double rowHeight = gridProChanNames.ActualHeight / patchGridInputProChannelsPerLayer;

            gridProChanNames.ShowGridLines = true;

            for (int row = 0; row < patchGridInputProChannelsPerLayer; row++)
            {
                System.Windows.Controls.Canvas canvas = new System.Windows.Controls.Canvas();
                // Even rows are lighter than odd rows, using the same two greys as the stripes
                // behind the patch grid.
                canvas.Background = (row % 2 == 0) ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(119, 119, 119)) : new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(68, 68, 68));
                canvas.SetValue(System.Windows.Controls.Grid.RowProperty, row);
                canvas.SetValue(System.Windows.Controls.Grid.ColumnProperty, 0);
                canvas.SetValue(System.Windows.Controls.Grid.ColumnSpanProperty, 1);
                gridProChanNames.Children.Add(canvas);
            }

            // Row definitions are added after the canvases. The canvases already carry their row
            // numbers, so they land in place once the rows exist.
            for (int i = 0; i < patchGridInputProChannelsPerLayer; i++)
            {
                RowDefinition row = new RowDefinition();
                row.Height = new GridLength(rowHeight);
                gridProChanNames.RowDefinitions.Add(row);
                gridProChanNames.Children.Add(textBoxProChannelNames[i]);
            }
        }

        /// <summary>
        /// Console layer button of the centre bay: an on byte switches to the centre bay and
        /// redraws. currentBay is set directly, so the bay labels and visibility that SetCurrentBay
        /// would update stay as they were, and the input bay is unchanged.
        /// </summary>
        private void LayerCbayAChanged(object sender, VCommon.ByteEventArgs e)
        {
            if (dataToBool(e))
            {
                currentBay = EBay.Centre;
                RefreshPatchGrid();
            }
        }

        /// <summary>
        /// Same as LayerCbayAChanged.
        /// </summary>
        private void LayerCbayBChanged(object sender, VCommon.ByteEventArgs e)
        {
            if (dataToBool(e))
            {
                currentBay = EBay.Centre;
                RefreshPatchGrid();
            }
        }

        /// <summary>
        /// Same as LayerCbayAChanged.
        /// </summary>
        private void LayerCbayCChanged(object sender, VCommon.ByteEventArgs e)
        {
            if (dataToBool(e))
            {
                currentBay = EBay.Centre;
                RefreshPatchGrid();
            }
        }

        /// <summary>
        /// Same as LayerCbayAChanged.
        /// </summary>
        private void LayerCbayDChanged(object sender, VCommon.ByteEventArgs e)
        {
            if (dataToBool(e))
            {
                currentBay = EBay.Centre;
                RefreshPatchGrid();
            }
        }

        /// <summary>
        /// Console layer button of the left bay: an on byte selects the left bay, reconnects the
        /// name boxes if the input bay changes, and redraws. The layer number itself is not
        /// changed, and an off byte is ignored.
        /// </summary>
        private void LayerLbayAChanged(object sender, VCommon.ByteEventArgs e)
        {
            if (dataToBool(e))
            {
                currentBay = EBay.Left;
                CurrentInputBay = EBay.Left;
                RefreshPatchGrid();
            }
        }

        /// <summary>
        /// Same as LayerLbayAChanged.
        /// </summary>
        private void LayerLbayBChanged(object sender, VCommon.ByteEventArgs e)
        {
            if (dataToBool(e))
            {
                currentBay = EBay.Left;
                CurrentInputBay = EBay.Left;
                RefreshPatchGrid();
            }
        }

        /// <summary>
        /// Same as LayerLbayAChanged.
        /// </summary>
        private void LayerLbayCChanged(object sender, VCommon.ByteEventArgs e)
        {
            if (dataToBool(e))
            {
                currentBay = EBay.Left;
                CurrentInputBay = EBay.Left;
                RefreshPatchGrid();
            }
        }

        /// <summary>
        /// Same as LayerLbayAChanged.
        /// </summary>
        private void LayerLbayDChanged(object sender, VCommon.ByteEventArgs e)
        {
            if (dataToBool(e))
            {
                currentBay = EBay.Left;
                CurrentInputBay = EBay.Left;
                RefreshPatchGrid();
            }
        }

        /// <summary>
        /// Console layer button of the right bay: the same steps as LayerLbayAChanged, with the
        /// right bay as both current and input bay.
        /// </summary>
        private void LayerRbayAChanged(object sender, VCommon.ByteEventArgs e)
        {
            if (dataToBool(e))
            {
                currentBay = EBay.Right;
                CurrentInputBay = EBay.Right;
                RefreshPatchGrid();
            }
        }

        /// <summary>
        /// Same as LayerRbayAChanged.
        /// </summary>
        private void LayerRbayBChanged(object sender, VCommon.ByteEventArgs e)
        {
            if (dataToBool(e))
            {
                currentBay = EBay.Right;
                CurrentInputBay = EBay.Right;
                RefreshPatchGrid();
            }
        }

        /// <summary>
        /// Same as LayerRbayAChanged.
        /// </summary>
        private void LayerRbayCChanged(object sender, VCommon.ByteEventArgs e)
        {
            if (dataToBool(e))
            {
                currentBay = EBay.Right;
                CurrentInputBay = EBay.Right;
                RefreshPatchGrid();
            }
        }

        /// <summary>
        /// Same as LayerRbayAChanged.
        /// </summary>
        private void LayerRbayDChanged(object sender, VCommon.ByteEventArgs e)
        {
            if (dataToBool(e))
            {
                currentBay = EBay.Right;
                CurrentInputBay = EBay.Right;
                RefreshPatchGrid();
            }
        }

        private void patches_eventPatchesUpdated(object sender, PatchesUpdatedEventArgs e)
        {
        }

        /// <summary>
        /// Records a console patch event in the patches collection that RefreshPatchGrid replays.
        /// </summary>
        private void patchEventChanged(PatchEvent patchEvent)
        {
            patches.Update(patchEvent);
        }

        /// <summary>
        /// Finishes the grid once it has a real size. It hooks cell clicks, paints alternating row
        /// stripes across all module columns, and then asks the console for the full patching state
        /// so the incoming events fill the grid. The click handler is removed before it is added so
        /// it is never attached twice.
        /// </summary>
        private void patchGridMain_Loaded(object sender, RoutedEventArgs e)
        {
            if (patchGridMain.ActualHeight == 0)
            {
                return;
            }
            if (patchGridMainLoaded == true)
            {
                return;
            }
            patchGridMainLoaded = true;
            patchGridMain.eventCellClicked -= patchGrid_eventCellClicked;
            patchGridMain.eventCellClicked += patchGrid_eventCellClicked;

            for (int row = 0; row < patchGridInputProChannelsPerLayer; row++)
            {
                System.Windows.Controls.Canvas canvas = new System.Windows.Controls.Canvas();
                canvas.Background = (row % 2 == 0) ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(119, 119, 119)) : new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(68, 68, 68));
                canvas.SetValue(System.Windows.Controls.Grid.RowProperty, row);
                canvas.SetValue(System.Windows.Controls.Grid.ColumnProperty, 0);
                canvas.SetValue(System.Windows.Controls.Grid.ColumnSpanProperty, patchGridPhysChannelsPerModule);
                patchGridMain.Children.Add(canvas);
            }

            VirtualSiInterface.IStratComms.RequestPatchingRefresh();
        }

        /// <summary>
        /// First-bay layer button: in input and direct-out modes it also selects the left bay,
        /// while in output mode the bay stays as it is. SetCurrentBay and the CurrentLayer setter
        /// each redraw only on a change, so one click may redraw twice or not at all.
        /// </summary>
        private void PatchGridProChannelLayerButton1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (currentClassification == EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT ||
                currentClassification == EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_DIRECTOUT)
            {
                SetCurrentBay(EBay.Left);
            }
            CurrentLayer = 0;
        }

        /// <summary>
        /// Same as the first layer button, for layer 1.
        /// </summary>
        private void PatchGridProChannelLayerButton2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (currentClassification == EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT ||
                currentClassification == EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_DIRECTOUT)
            {
                SetCurrentBay(EBay.Left);
            }
            CurrentLayer = 1;
        }

        /// <summary>
        /// Same as the first layer button, for layer 2.
        /// </summary>
        private void PatchGridProChannelLayerButton3_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (currentClassification == EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT ||
                currentClassification == EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_DIRECTOUT)
            {
                SetCurrentBay(EBay.Left);
            }
            CurrentLayer = 2;
        }

        /// <summary>
        /// Same as the first layer button, for layer 3.
        /// </summary>
        private void PatchGridProChannelLayerButton4_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (currentClassification == EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT ||
                currentClassification == EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_DIRECTOUT)
            {
                SetCurrentBay(EBay.Left);
            }
            CurrentLayer = 3;
        }

        /// <summary>
        /// Second-bay layer buttons always select the right bay, whatever the mode, and then set
        /// the layer.
        /// </summary>
        private void PatchGridProChannelLayerButton5_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SetCurrentBay(EBay.Right);
            CurrentLayer = 0;
        }

        /// <summary>
        /// Same as the fifth button, for layer 1.
        /// </summary>
        private void PatchGridProChannelLayerButton6_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SetCurrentBay(EBay.Right);
            CurrentLayer = 1;
        }

        /// <summary>
        /// Same as the fifth button, for layer 2.
        /// </summary>
        private void PatchGridProChannelLayerButton7_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SetCurrentBay(EBay.Right);
            CurrentLayer = 2;
        }

        /// <summary>
        /// Same as the fifth button, for layer 3.
        /// </summary>
        private void PatchGridProChannelLayerButton8_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SetCurrentBay(EBay.Right);
            CurrentLayer = 3;
        }

        /// <summary>
        /// Turns a grid click into a USER_CHANGE patch event and sends it; the grid itself is not
        /// changed here. In input mode the column is the physical source and the row is the
        /// processing channel. In output and direct-out modes the row is the mix source and the
        /// column is the physical output. For example, in input mode on AnalogB, left bay, layer 0,
        /// with 16 per module, column 2 row 5 gives source 19 and destination 6.
        /// </summary>
        private void patchGrid_eventCellClicked(object sender, PatchGridCellClickedEventArgs e)
        {
            // generate a patch event based on grid click
            int column = e.cellClicked.Pos.X + 1;
            // Both the column and the row are made 1-based before the mapping methods are called.
            int row = e.cellClicked.Pos.Y + 1;

            PatchEvent pEvent = new PatchEvent();
            pEvent.PatchAction = EPatchActionType.E_PATCH_ACTION_TYPE_USER_CHANGE;
            pEvent.PatchClassification = currentClassification;

            // figure out source and destination types
            ESourceFeedTypes sourceType;
            int resultSourceChannel;
            EDestFeedTypes destType;
            int resultDestChannel;

            switch (currentClassification)
            {
                case EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT:
                    sourceInfoFromModuleAndOffset(patchGridPhysChannelsPerModule, currentModule, column, out sourceType, out resultSourceChannel);
                    destInfoFromLayerAndOffset(VirtualSiInterface.ConsoleType, currentBay, currentLayer, row, out destType, out resultDestChannel);
                    break;
                case EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_OUTPUT:
                case EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_DIRECTOUT:
                    sourceInfoFromLayerAndOffset(currentLayer, row, out sourceType, out resultSourceChannel);
                    destInfoFromModuleAndOffset(currentModule, column, out destType, out resultDestChannel);
                    break;
                default:
                    // Unknown modes send an event with invalid types and channel -1.
                    sourceType = ESourceFeedTypes.E_SOURCE_FEED_TYPE_INVALID_TYPE;
                    resultSourceChannel = -1;
                    destType = EDestFeedTypes.E_DEST_FEED_TYPE_INVALID_TYPE;
                    resultDestChannel = -1;
                    break;
            }
            pEvent.SourceType = sourceType;
            pEvent.SourceChannel = resultSourceChannel;
            pEvent.DestType = destType;
            pEvent.DestChannel = resultDestChannel;

            VirtualSiInterface.SendPatchEvent(pEvent);
        }

        /// <summary>
        /// One-time setup after the control loads. Order matters: state and dictionaries come
        /// first, then the grid and header icons, then the name boxes, and only then
        /// SetCurrentPhysChanModule, which redraws and needs all of them.
        /// </summary>
        private void Patching_Loaded(object sender, RoutedEventArgs e)
        {
            if (patchingLoaded == true)
            {
                return;
            }
            patchingLoaded = true;
            SetupPatchGrid(VirtualSiInterface.PatchConfigs);
            // State is assigned directly here, so the SetCurrentClassification(input) calls below
            // and in SetupChannels see no change and return. The control bindings are made by
            // RemapProChannelControls instead.
            currentClassification = EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT;
            currentBay = EBay.Left;
            currentLayer = 0;
            currentModule = EPhysicalChannelModule.AnalogA;
            borderBay2Layers.Visibility = VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.MHXD_TYPE_3 && VirtualSiInterface.ConsoleType != null ? Visibility.Visible : Visibility.Hidden;

            eventPatchForProChannels2 = new EventDictionary<int, PatchEventEventArgs, System.EventHandler<PatchEventEventArgs>>();

            // These dictionaries are static, so loading a second instance replaces them and drops
            // any earlier subscriptions.
            eventPatchForProChannels = new Dictionary<int, EventHandler<PatchEventEventArgs>>();
            eventPatchForBusMixes = new Dictionary<int, EventHandler<PatchEventEventArgs>>();
            eventPatchForMatrixMixes = new Dictionary<int, EventHandler<PatchEventEventArgs>>();
            eventPatchForMainMixes = new Dictionary<int, EventHandler<PatchEventEventArgs>>();
            eventPatchForMonitorMixes = new Dictionary<int, EventHandler<PatchEventEventArgs>>();

            canvasBay1Flow.Visibility = Visibility.Visible;
            canvasBay2Flow.Visibility = Visibility.Hidden;

            //set-up comms
            VirtualSiInterface.IStratComms.connByteObjToFunc("LayerLbayA", this.LayerLbayAChanged);
            // All twelve console layer objects feed the Layer*Changed handlers whatever the
            // current mode; each handler acts only on an on byte.
            VirtualSiInterface.IStratComms.connByteObjToFunc("LayerLbayB", this.LayerLbayBChanged);
            VirtualSiInterface.IStratComms.connByteObjToFunc("LayerLbayC", this.LayerLbayCChanged);
            VirtualSiInterface.IStratComms.connByteObjToFunc("LayerLbayD", this.LayerLbayDChanged);
            VirtualSiInterface.IStratComms.connByteObjToFunc("LayerCbayA", this.LayerCbayAChanged);
            VirtualSiInterface.IStratComms.connByteObjToFunc("LayerCbayB", this.LayerCbayBChanged);
            VirtualSiInterface.IStratComms.connByteObjToFunc("LayerCbayC", this.LayerCbayCChanged);
            VirtualSiInterface.IStratComms.connByteObjToFunc("LayerCbayD", this.LayerCbayDChanged);
            VirtualSiInterface.IStratComms.connByteObjToFunc("LayerRbayA", this.LayerRbayAChanged);
            VirtualSiInterface.IStratComms.connByteObjToFunc("LayerRbayB", this.LayerRbayBChanged);
            VirtualSiInterface.IStratComms.connByteObjToFunc("LayerRbayC", this.LayerRbayCChanged);
            VirtualSiInterface.IStratComms.connByteObjToFunc("LayerRbayD", this.LayerRbayDChanged);

            // subscribe to patch events
            VirtualSiInterface.EventPatchEventChanged -= vsiInterface_eventPatchEventChanged;
            // Each static event handler is removed before it is added, so it is never attached
            // twice.
            VirtualSiInterface.EventPatchEventChanged += vsiInterface_eventPatchEventChanged;

            VirtualSiInterface.EventPatchEventBlockChanged -= vsiInterface_eventPatchEventBlockChanged;
            VirtualSiInterface.EventPatchEventBlockChanged += vsiInterface_eventPatchEventBlockChanged;

            VirtualSiInterface.EventPatchConfigBlockChanged -= vsiInterface_eventPatchConfigBlockChanged;
            VirtualSiInterface.EventPatchConfigBlockChanged += vsiInterface_eventPatchConfigBlockChanged;

            VirtualSiInterface.EventChannelCountsChanged -= vsiInterface_eventChannelCountsChanged;
            VirtualSiInterface.EventChannelCountsChanged += vsiInterface_eventChannelCountsChanged;

            // Sets the module width before anything divides by it or sizes an array from it.
            patchGridPhysChannelsPerModule = VCommon.VirtualConstants.PhysChannelsPerModule;
            patchGridPhysChannelIcons = new PhysicalChannelIcon[patchGridPhysChannelsPerModule];

            // MHXD_TYPE_2 uses its own channels-per-layer count; every other console type,
            // including null, uses the other count.
            this.patchGridInputProChannelsPerLayer = VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.MHXD_TYPE_2 && VirtualSiInterface.ConsoleType != null ? VCommon.VirtualConstants.ProChansPerLayerSi2 : VCommon.VirtualConstants.ProChansPerLayerSix;

            textBoxProChannelNames = new EditBox[patchGridInputProChannelsPerLayer];

            // create patch grid
            patchGridMain = new PatchGrid("GridData", patchGridPhysChannelsPerModule, patchGridInputProChannelsPerLayer);

            // The grid finishes its setup in patchGridMain_Loaded once it has a size.
            patchGridMain.Loaded += new RoutedEventHandler(patchGridMain_Loaded);

            // Copies the placeholder's margin, row and column so the grid occupies the same cell
            // of canvasGridContainer.
            patchGridMain.Margin = gridPatchesPlaceholder.Margin;

            canvasGridContainer.Children.Add(patchGridMain);

            patchGridMain.SetValue(Grid.ColumnProperty, this.gridPatchesPlaceholder.GetValue(Grid.ColumnProperty));
            patchGridMain.SetValue(Grid.RowProperty, this.gridPatchesPlaceholder.GetValue(Grid.RowProperty));

            // The array has PhysChannelsPerModule entries; sixteen are assigned here, one per
            // header column in the markup.
            patchGridPhysChannelIcons[0] = iconHeader1;
            patchGridPhysChannelIcons[1] = iconHeader2;
            patchGridPhysChannelIcons[2] = iconHeader3;
            patchGridPhysChannelIcons[3] = iconHeader4;
            patchGridPhysChannelIcons[4] = iconHeader5;
            patchGridPhysChannelIcons[5] = iconHeader6;
            patchGridPhysChannelIcons[6] = iconHeader7;
            patchGridPhysChannelIcons[7] = iconHeader8;
            patchGridPhysChannelIcons[8] = iconHeader9;
            patchGridPhysChannelIcons[9] = iconHeader10;
            patchGridPhysChannelIcons[10] = iconHeader11;
            patchGridPhysChannelIcons[11] = iconHeader12;
            patchGridPhysChannelIcons[12] = iconHeader13;
            patchGridPhysChannelIcons[13] = iconHeader14;
            patchGridPhysChannelIcons[14] = iconHeader15;
            patchGridPhysChannelIcons[15] = iconHeader16;

            for (int i = 0; i < patchGridInputProChannelsPerLayer; i++)
            {
                // One name box per row; Slot carries the row number that textBoxTextChanged sends
                // with the name.
                textBoxProChannelNames[i] = new EditBox();
                textBoxProChannelNames[i].EditType = EEditType.Name;
                textBoxProChannelNames[i].HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBoxProChannelNames[i].SetValue(Grid.ColumnProperty, 0);
                textBoxProChannelNames[i].SetValue(Grid.RowProperty, i);
                textBoxProChannelNames[i].Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 191, 0));
                textBoxProChannelNames[i].BorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(63, 63, 63));
                textBoxProChannelNames[i].DispFontSize = 13;
                textBoxProChannelNames[i].HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                textBoxProChannelNames[i].Margin = new Thickness(5, 0, 0, 0);
                textBoxProChannelNames[i].Slot = (ushort)i;
                textBoxProChannelNames[i].evTextValueChanged += textBoxTextChanged;
            }


            patchBayLeft = new PatchBay(this, EBay.Left);
            patchBayRight = new PatchBay(this, EBay.Right);
            patchBayCentre = new PatchBay(this, EBay.Centre);

            SetCurrentClassification(EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT);
            SetCurrentPhysChanModule(EPhysicalChannelModule.AnalogA);

            // Layer buttons are hooked by removing and then adding, so a repeated call cannot
            // attach a handler twice.
            this.PatchGridProChannelBay1LayerButton1.MouseDown -= PatchGridProChannelLayerButton1_MouseDown;
            this.PatchGridProChannelBay1LayerButton1.MouseDown += PatchGridProChannelLayerButton1_MouseDown;

            this.PatchGridProChannelBay1LayerButton2.MouseDown -= PatchGridProChannelLayerButton2_MouseDown;
            this.PatchGridProChannelBay1LayerButton2.MouseDown += PatchGridProChannelLayerButton2_MouseDown;

            this.PatchGridProChannelBay1LayerButton3.MouseDown -= PatchGridProChannelLayerButton3_MouseDown;
            this.PatchGridProChannelBay1LayerButton3.MouseDown += PatchGridProChannelLayerButton3_MouseDown;

            this.PatchGridProChannelBay1LayerButton4.MouseDown -= PatchGridProChannelLayerButton4_MouseDown;
            this.PatchGridProChannelBay1LayerButton4.MouseDown += PatchGridProChannelLayerButton4_MouseDown;

            this.PatchGridProChannelBay2LayerButton5.MouseDown -= PatchGridProChannelLayerButton5_MouseDown;
            this.PatchGridProChannelBay2LayerButton5.MouseDown += PatchGridProChannelLayerButton5_MouseDown;

            this.PatchGridProChannelBay2LayerButton6.MouseDown -= PatchGridProChannelLayerButton6_MouseDown;
            this.PatchGridProChannelBay2LayerButton6.MouseDown += PatchGridProChannelLayerButton6_MouseDown;

            this.PatchGridProChannelBay2LayerButton7.MouseDown -= PatchGridProChannelLayerButton7_MouseDown;
            this.PatchGridProChannelBay2LayerButton7.MouseDown += PatchGridProChannelLayerButton7_MouseDown;

            this.PatchGridProChannelBay2LayerButton8.MouseDown -= PatchGridProChannelLayerButton8_MouseDown;
            this.PatchGridProChannelBay2LayerButton8.MouseDown += PatchGridProChannelLayerButton8_MouseDown;

            // SetupChannels applies the module-count visibility, and RemapProChannelControls then
            // binds the layer buttons and name boxes for the starting mode and bay.
            SetupChannels();
            RemapProChannelControls();

            // start patch refresh timer
            timerRefresh.Interval = 1;
            // With a 1 ms interval the handler runs once and then detaches and stops the timer;
            // Elapsed runs on a thread-pool thread.
            timerRefresh.Elapsed -= timer_Elapsed;
            timerRefresh.Elapsed += timer_Elapsed;
            timerRefresh.Start();
        }

        /// <summary>
        /// Clears every cell and replays each stored patch as an ADD event to the subscriber
        /// dictionaries. Cells come back only through what those subscribers do, not through
        /// UpdatePatchOnGrid directly. It needs patchGridMain and the dictionaries from
        /// Patching_Loaded.
        /// </summary>
        private void RefreshPatchGrid()
        {
            patchGridMain.RemoveAllCells();

            foreach (Patch patch in patches)
            {
                PatchEvent patchEvent = new PatchEvent();
                patchEvent.PatchAction = EPatchActionType.E_PATCH_ACTION_TYPE_ADD;
                patchEvent.PatchClassification = patch.PatchClassification;
                patchEvent.SourceType = patch.SourceType;
                patchEvent.SourceChannel = patch.SourceChannel;
                patchEvent.DestType = patch.DestType;
                patchEvent.DestChannel = patch.DestChannel;
                patchEvent.DirectOutType = patch.DirectOutType;
                // make neccessary control updates for new patch event
                updatePatchEventObservers(patchEvent);
            }
        }

        /// <summary>
        /// Rebinds both the layer buttons and the name boxes; it is used after a mode change and at
        /// load.
        /// </summary>
        private void RemapProChannelControls()
        {
            remapProChannelLayerButtons();
            remapProChannelTextBoxes();
        }

        /// <summary>
        /// Disconnect runs before connect, so the Tags still hold the old names when they are
        /// unbound.
        /// </summary>
        private void remapProChannelLayerButtons()
        {
            disconnectProChannelLayerButtons();
            connectProChannelLayerButtons();
        }

        private void remapProChannelTextBoxes()
        {
            disconnectProChannelTextBoxes();
            connectProChannelTextBoxes();
        }

        /// <summary>
        /// Acts only on a change. It turns all mode LEDs off, lights the one for the new mode, and
        /// resets the module to AnalogA and the bay to left (input, direct out) or centre (output).
        /// It then rebinds the console controls, whose names depend on the mode.
        /// </summary>
        private void SetCurrentClassification(EPatchClassificationType value)
        {
            if (currentClassification != value)
            {
                currentClassification = value;

                modeSwitch[0].On = false;
                modeSwitch[1].On = false;
                modeSwitch[2].On = false;

                switch (currentClassification)
                {
                    case EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT:
                        modeSwitch[0].On = true;
                        // The module is set before the bay, and both may redraw; the explicit
                        // RefreshPatchGrid covers the case where the bay did not change.
                        SetCurrentPhysChanModule(EPhysicalChannelModule.AnalogA);
                        SetCurrentBay(EBay.Left);
                        RefreshPatchGrid();
                        break;
                    case EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_OUTPUT:
                        modeSwitch[1].On = true;
                        SetCurrentPhysChanModule(EPhysicalChannelModule.AnalogA);
                        SetCurrentBay(EBay.Centre);
                        RefreshPatchGrid();
                        break;
                    case EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_DIRECTOUT:
                        modeSwitch[2].On = true;
                        SetCurrentPhysChanModule(EPhysicalChannelModule.AnalogA);
                        SetCurrentBay(EBay.Left);
                        RefreshPatchGrid();
                        break;
                }

                RemapProChannelControls();
            }
        }

        /// <summary>
        /// Always applies, even when the module is unchanged. It lights the module's LED, relabels
        /// and shows or hides the header icons for the mode and module, and then redraws. It needs
        /// the icon array and patchGridMain from Patching_Loaded.
        /// </summary>
        private void SetCurrentPhysChanModule(EPhysicalChannelModule value)
        {
            currentModule = value;

            foreach (TriLedSwitch t in moduleSwitch)
            {
                t.On = false;
            }

            // Module buttons 1 to 9 in order: four analog, one stereo, four digital. Any other
            // value leaves every LED off.
            switch (currentModule)
            {
                case EPhysicalChannelModule.AnalogA:
                    moduleSwitch[0].On = true;
                    break;
                case EPhysicalChannelModule.AnalogB:
                    moduleSwitch[1].On = true;
                    break;
                case EPhysicalChannelModule.AnalogC:
                    moduleSwitch[2].On = true;
                    break;
                case EPhysicalChannelModule.AnalogD:
                    moduleSwitch[3].On = true;
                    break;
                case EPhysicalChannelModule.StereoA:
                    moduleSwitch[4].On = true;
                    break;
                case EPhysicalChannelModule.DigitalA:
                    moduleSwitch[5].On = true;
                    break;
                case EPhysicalChannelModule.DigitalB:
                    moduleSwitch[6].On = true;
                    break;
                case EPhysicalChannelModule.DigitalC:
                    moduleSwitch[7].On = true;
                    break;
                case EPhysicalChannelModule.DigitalD:
                    moduleSwitch[8].On = true;
                    break;
            }

            //PhysChannelIcons
            for (int i = 0; i < patchGridPhysChannelsPerModule; i++)
            {
                // Column numbers are reset first because the AnalogC output layout below
                // overwrites three of them with L, R and C.
                patchGridPhysChannelIcons[i].PhysicalChannel = (i + 1).ToString();
            }

            switch (currentClassification)
            {
                case EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT:
                    Visibility visNormal = Visibility.Visible;
                    // In input mode the third module is always offered and the fourth only on
                    // MHXD_TYPE_3; SetupChannels sets both again from the mic channel count when
                    // it runs.
                    Visibility vis2 = VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.MHXD_TYPE_3 && VirtualSiInterface.ConsoleType != null ? Visibility.Visible : Visibility.Hidden;

                    this.PatchGridModuleLabel3.Visibility = visNormal;
                    this.PatchGridModuleButton3.Visibility = visNormal;
                    this.PatchGridModuleLabel4.Visibility = vis2;
                    this.PatchGridModuleButton4.Visibility = vis2;
                    this.PatchGridModuleLabel5.Visibility = Visibility.Visible;
                    this.PatchGridModuleButton5.Visibility = Visibility.Visible;

                    this.PhysChanLabelMasterOutput.Visibility = Visibility.Hidden;
                    this.PhysChanLabelMonitorOutput.Visibility = Visibility.Hidden;

                    for (int i = 0; i < patchGridPhysChannelsPerModule; i++)
                    {
                        patchGridPhysChannelIcons[i].InputOutput = EInputOutput.Input;
                    }

                    switch (currentModule)
                    {
                        case EPhysicalChannelModule.AnalogA:
                        case EPhysicalChannelModule.AnalogB:
                        case EPhysicalChannelModule.AnalogC:
                        case EPhysicalChannelModule.AnalogD:
                            for (int i = 0; i < patchGridPhysChannelsPerModule; i++)
                            {
                                patchGridPhysChannelIcons[i].AnalogDigital = EAnalogDigital.Analog;

                                ToolTip t = new ToolTip();
                                t.Content = "Mic line input " + (i + 1).ToString();

                                patchGridPhysChannelIcons[i].ToolTip = t;
                            }
                            break;
                        case EPhysicalChannelModule.StereoA:
                            // Stereo inputs come in pairs, so only four columns are labelled here
                            // and the rest are hidden below.
                            for (int i = 0; i < 4; i++)
                            {
                                patchGridPhysChannelIcons[i].AnalogDigital = EAnalogDigital.AnalogStereo;

                                ToolTip t = new ToolTip();
                                t.Content = "Stereo line input pair " + (i + 1).ToString() + " (L+R)";

                                patchGridPhysChannelIcons[i].ToolTip = t;
                            }
                            break;
                        case EPhysicalChannelModule.DigitalA:
                        case EPhysicalChannelModule.DigitalB:
                        case EPhysicalChannelModule.DigitalC:
                        case EPhysicalChannelModule.DigitalD:
                            for (int i = 0; i < patchGridPhysChannelsPerModule; i++)
                            {
                                patchGridPhysChannelIcons[i].AnalogDigital = EAnalogDigital.Digital;

                                ToolTip t = new ToolTip();
                                t.Content = "Digital input " + (i + 1).ToString();

                                patchGridPhysChannelIcons[i].ToolTip = t;
                            }
                            break;
                    }

                    if (currentModule == EPhysicalChannelModule.StereoA)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            patchGridPhysChannelIcons[i].Visibility = Visibility.Visible;
                        }
                        for (int i = 4; i < VirtualConstants.PhysChannelsPerModule; i++)
                        {
                            patchGridPhysChannelIcons[i].Visibility = Visibility.Hidden;
                        }
                        PhysChanLabelInsOuts.Text = "STEREO PAIRS";
                    }
                    else
                    {
                        PhysChanLabelInsOuts.Text = "INPUTS";
                        // Non-stereo inputs show every header column.
                        for (int i = 0; i < VirtualConstants.PhysChannelsPerModule; i++)
                        {
                            patchGridPhysChannelIcons[i].Visibility = Visibility.Visible;
                        }
                    }
                    break;
                case EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_OUTPUT:
                case EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_DIRECTOUT:
                    {
                        // Output and direct-out modes share one layout: bus A and B, matrix/main,
                        // and four digital modules, with modules 4 and 5 hidden.
                        PatchGridModuleLabel1.Text = "BUS A";
                        PatchGridModuleLabel2.Text = "BUS B";
                        PatchGridModuleLabel3.Text = "MTX/MAIN";
                        PatchGridModuleLabel4.Text = "";
                        PatchGridModuleLabel5.Text = "";
                        PatchGridModuleLabel6.Text = "DIG A";
                        PatchGridModuleLabel7.Text = "DIG B";
                        PatchGridModuleLabel8.Text = "DIG C";
                        PatchGridModuleLabel9.Text = "DIG D";
                        PatchGridModuleLabel3.Visibility = Visibility.Visible;
                        PatchGridModuleButton3.Visibility = Visibility.Visible;
                        PatchGridModuleLabel4.Visibility = Visibility.Hidden;
                        PatchGridModuleButton4.Visibility = Visibility.Hidden;
                        PatchGridModuleLabel5.Visibility = Visibility.Hidden;
                        PatchGridModuleButton5.Visibility = Visibility.Hidden;
                        PhysChanLabelInsOuts.Text = "OUTPUTS";


                        for (int i = 0; i < patchGridPhysChannelsPerModule; i++)
                        {
                            patchGridPhysChannelIcons[i].InputOutput = EInputOutput.Output;
                        }

                        switch (currentModule)
                        {
                            case EPhysicalChannelModule.AnalogA:
                            case EPhysicalChannelModule.AnalogB:
                                // Bus modules label VirtualConstants.PhysBusChannelsPerModule
                                // columns as bus outputs; icons 12 to 15 are hidden further down.
                                for (int i = 0; i < VirtualConstants.PhysBusChannelsPerModule; i++)
                                {
                                    patchGridPhysChannelIcons[i].AnalogDigital = EAnalogDigital.Analog;

                                    ToolTip t = new ToolTip();
                                    t.Content = "Bus output " + (i + 1).ToString();

                                    patchGridPhysChannelIcons[i].ToolTip = t;
                                }
                                break;
                            case EPhysicalChannelModule.AnalogC:
                                // Matrix tooltips for the first eight icons are set only on
                                // MHXD_TYPE_2 and MHXD_TYPE_3; icons 9 to 11 are always the main
                                // left, right and centre outputs.
                                if (VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.MHXD_TYPE_2 ||
                                   VirtualSiInterface.ConsoleType == MHxD.eConsoleTypes.MHXD_TYPE_3)
                                {
                                    for (int i = 0; i < 8; i++)
                                    {
                                        patchGridPhysChannelIcons[i].AnalogDigital = EAnalogDigital.Analog;

                                        ToolTip t = new ToolTip();
                                        t.Content = "Matrix output " + (i + 1).ToString();

                                        patchGridPhysChannelIcons[i].ToolTip = t;
                                    }
                                }

                                patchGridPhysChannelIcons[9].AnalogDigital = EAnalogDigital.Analog;
                                {
                                    ToolTip t = new ToolTip();
                                    t.Content = "Main left output";

                                    patchGridPhysChannelIcons[9].ToolTip = t;
                                }

                                patchGridPhysChannelIcons[10].AnalogDigital = EAnalogDigital.Analog;
                                {
                                    ToolTip t = new ToolTip();
                                    t.Content = "Main right output";

                                    patchGridPhysChannelIcons[10].ToolTip = t;
                                }

                                patchGridPhysChannelIcons[11].AnalogDigital = EAnalogDigital.Analog;
                                {
                                    ToolTip t = new ToolTip();
                                    t.Content = "Main centre output";

                                    patchGridPhysChannelIcons[11].ToolTip = t;
                                }
                                break;
                            case EPhysicalChannelModule.DigitalA:
                            case EPhysicalChannelModule.DigitalB:
                            case EPhysicalChannelModule.DigitalC:
                            case EPhysicalChannelModule.DigitalD:
                                for (int i = 0; i < patchGridPhysChannelsPerModule; i++)
                                {
                                    ToolTip t = new ToolTip();
                                    t.Content = "Digital output " + (i + 1).ToString();

                                    patchGridPhysChannelIcons[i].AnalogDigital = EAnalogDigital.Digital;
                                    patchGridPhysChannelIcons[i].ToolTip = t;
                                }
                                break;
                        }

                        // Visibility and the master output label follow the module. In the AnalogC
                        // case icon 8 and icons 12 to 15 are hidden, and icons 9 to 11 are
                        // relabelled L, R and C.
                        switch (currentModule)
                        {
                            case EPhysicalChannelModule.AnalogA:
                            case EPhysicalChannelModule.AnalogB:
                                this.PhysChanLabelMasterOutput.Visibility = Visibility.Hidden;
                                this.PhysChanLabelMonitorOutput.Visibility = Visibility.Hidden;

                                for (int i = 0; i < VirtualConstants.PhysBusChannelsPerModule; i++)
                                {
                                    patchGridPhysChannelIcons[i].Visibility = Visibility.Visible;
                                }
                                patchGridPhysChannelIcons[12].Visibility = Visibility.Hidden;
                                patchGridPhysChannelIcons[13].Visibility = Visibility.Hidden;
                                patchGridPhysChannelIcons[14].Visibility = Visibility.Hidden;
                                patchGridPhysChannelIcons[15].Visibility = Visibility.Hidden;
                                break;
                            case EPhysicalChannelModule.AnalogC:
                                this.PhysChanLabelMasterOutput.Visibility = Visibility.Visible;
                                this.PhysChanLabelMonitorOutput.Visibility = Visibility.Hidden;

                                patchGridPhysChannelIcons[8].Visibility = Visibility.Hidden;
                                patchGridPhysChannelIcons[9].PhysicalChannel = "L";
                                patchGridPhysChannelIcons[10].PhysicalChannel = "R";
                                patchGridPhysChannelIcons[11].PhysicalChannel = "C";
                                patchGridPhysChannelIcons[12].Visibility = Visibility.Hidden;
                                patchGridPhysChannelIcons[13].Visibility = Visibility.Hidden;
                                patchGridPhysChannelIcons[14].Visibility = Visibility.Hidden;
                                patchGridPhysChannelIcons[15].Visibility = Visibility.Hidden;
                                break;
                            default:
                                this.PhysChanLabelMasterOutput.Visibility = Visibility.Hidden;
                                this.PhysChanLabelMonitorOutput.Visibility = Visibility.Hidden;

                                // Digital modules show every column.
                                for (int i = 0; i < VirtualConstants.PhysChannelsPerModule; i++)
                                {
                                    patchGridPhysChannelIcons[i].Visibility = Visibility.Visible;
                                }
                                break;
                        }
                        break;
                    }
            }

            // The redraw is unconditional, so every module switch rebuilds the grid from the
            // stored patches.
            RefreshPatchGrid();
        }

        /// <summary>
        /// Resets to input mode, then shows module buttons 3 and 4 according to how many whole mic
        /// modules the channel counts give. A count of 2 hides both, 3 shows only button 3, and 4
        /// shows both; any other count leaves them as they were. It needs a nonzero
        /// patchGridPhysChannelsPerModule.
        /// </summary>
        private void SetupChannels()
        {
            SetCurrentClassification(EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT);

            switch (AnalogMikeInputModules)
            {
                case 2:
                    this.PatchGridModuleButton3.Visibility = Visibility.Hidden;
                    this.PatchGridModuleLabel3.Visibility = Visibility.Hidden;
                    this.PatchGridModuleButton4.Visibility = Visibility.Hidden;
                    this.PatchGridModuleLabel4.Visibility = Visibility.Hidden;
                    break;
                case 3:
                    this.PatchGridModuleButton3.Visibility = Visibility.Visible;
                    this.PatchGridModuleLabel3.Visibility = Visibility.Visible;
                    this.PatchGridModuleButton4.Visibility = Visibility.Hidden;
                    this.PatchGridModuleLabel4.Visibility = Visibility.Hidden;
                    break;
                case 4:
                    this.PatchGridModuleButton3.Visibility = Visibility.Visible;
                    this.PatchGridModuleLabel3.Visibility = Visibility.Visible;
                    this.PatchGridModuleButton4.Visibility = Visibility.Visible;
                    this.PatchGridModuleLabel4.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Passes each configuration entry to the card slot named by its ExpansionSlotIndex, which
        /// must be within cardSlots. An entry with the invalid (unused) IO type ends the scan, so
        /// later entries are ignored, and a null array does nothing.
        /// </summary>
        private void SetupPatchGrid(PatchConfig[] patchConfigs)
        {
            //bays
            if (patchConfigs != null)
            {
                foreach (PatchConfig patchConfig in patchConfigs)
                {
                    if (patchConfig.LogicalIOType == nsIOModuleDatabase.ELogicalIOType.E_LOGICAL_IO_TYPE_INVALID)
                    {
                        break;
                    }
                    cardSlots[(int)patchConfig.ExpansionSlotIndex].HandleConfigUpdate(patchConfig);

                    IOModule io = new IOModule();
                    io.Config = patchConfig;
                }
            }
        }

        /// <summary>
        /// PreviewMouseDown handler from the markup for the module, mode and card buttons; the
        /// sender picks the module or mode. Card buttons match no branch here; their Click handlers
        /// do the selecting.
        /// </summary>
        private void SwitchDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is Button)
            {
                Button button = (Button)sender;

                if (button == this.PatchGridModuleButton1)
                {
                    SetCurrentPhysChanModule(EPhysicalChannelModule.AnalogA);
                }
                else if (button == this.PatchGridModuleButton2)
                {
                    SetCurrentPhysChanModule(EPhysicalChannelModule.AnalogB);
                }
                else if (button == this.PatchGridModuleButton3)
                {
                    SetCurrentPhysChanModule(EPhysicalChannelModule.AnalogC);
                }
                else if (button == this.PatchGridModuleButton4)
                {
                    SetCurrentPhysChanModule(EPhysicalChannelModule.AnalogD);
                }
                else if (button == this.PatchGridModuleButton5)
                {
                    SetCurrentPhysChanModule(EPhysicalChannelModule.StereoA);
                }
                else if (button == this.PatchGridModuleButton6)
                {
                    SetCurrentPhysChanModule(EPhysicalChannelModule.DigitalA);
                }
                else if (button == this.PatchGridModuleButton7)
                {
                    SetCurrentPhysChanModule(EPhysicalChannelModule.DigitalB);
                }
                else if (button == this.PatchGridModuleButton8)
                {
                    SetCurrentPhysChanModule(EPhysicalChannelModule.DigitalC);
                }
                else if (button == this.PatchGridModuleButton9)
                {
                    SetCurrentPhysChanModule(EPhysicalChannelModule.DigitalD);
                }
                else if (button == this.PatchGridModuleButton10)
                {
                    SetCurrentPhysChanModule(EPhysicalChannelModule.DigitalD);
                }
                else if (button == this.PatchGridModuleButton11)
                {
                    SetCurrentPhysChanModule(EPhysicalChannelModule.DigitalD);
                }
                else if (button == this.PatchGridModuleButton12)
                {
                    SetCurrentPhysChanModule(EPhysicalChannelModule.DigitalD);
                }
                else if (button == this.PatchGridModeInputsButton)
                {
                    SetCurrentClassification(EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT);
                }
                else if (button == this.PatchGridModeOutputsButton)
                {
                    SetCurrentClassification(EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_OUTPUT);
                }
                else if (button == this.PatchGridModeDirectOutsButton)
                {
                    SetCurrentClassification(EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_DIRECTOUT);
                }
            }
        }

        /// <summary>
        /// Sends an edited channel name to the console for the row in e.Slot. The bay comes from
        /// currentBay and defaults to the left bay. Names longer than
        /// VirtualConstants.MaxChannelNameLen are cut to that length, so with a limit of 8, VOCALS
        /// LEAD becomes VOCALS L.
        /// </summary>
        private void textBoxTextChanged(object sender, TextValueChangedEventArgs e)
        {
            eBays bay = eBays.LEFT_BAY;

            switch (currentBay)
            {
                case EBay.Left:
                    bay = eBays.LEFT_BAY;
                    break;
                case EBay.Centre:
                    bay = eBays.CENTRE_BAY;
                    break;
                case EBay.Right:
                    bay = eBays.RIGHT_BAY;
                    break;
            }

            string name = e.Text;
            if (name.Length > VirtualConstants.MaxChannelNameLen)
            {
                name = name.Substring(0, VirtualConstants.MaxChannelNameLen);
            }
            VirtualSiInterface.IStratComms.SendOLEDChannelName(sender, new SendOLEDChannelNameEventArgs( (ushort)bay, (ushort)e.Slot, name) );
        }

        /// <summary>
        /// Runs only once: it detaches itself and stops the timer on the first tick.
        /// </summary>
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            timerRefresh.Elapsed -= timer_Elapsed;
            timerRefresh.Stop();
        }

        /// <summary>
        /// Passes one patch event to the subscribers for its channel. Input patches reach only
        /// DSP-channel subscribers, keyed by DestChannel. Output and direct-out patches reach bus,
        /// matrix, main or monitor mix subscribers, keyed by SourceChannel. Events for channels
        /// with no subscriber are dropped.
        /// </summary>
        private void updatePatchEventObservers(PatchEvent patchEvent)
        {
            //update grid - use the EventDictionary to implement observer pattern
            //only ProChannel and OutputBus/OutputMatrix indicies can be observed, so dont bother if not one of those

            switch (patchEvent.PatchClassification)
            {
                case EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT:
                    switch (patchEvent.DestType)
                    {
                        case EDestFeedTypes.E_DEST_FEED_TYPE_DSP_CHANNEL: // DSP pro facing
                            // Exceptions from processing channel subscribers are swallowed; one
                            // failing handler ends the rest of that channel's invocation list but
                            // does not reach the caller.
                            try
                            {
                                if (eventPatchForProChannels.ContainsKey(patchEvent.DestChannel))
                                {
                                    eventPatchForProChannels[patchEvent.DestChannel].Invoke(this, new PatchEventEventArgs(patchEvent));
                                }
                            }
                            catch (Exception)
                            { }

                            break;
                        default:
                            break;
                    }
                    break;
                case EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_OUTPUT:
                case EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_DIRECTOUT:
                    switch (patchEvent.SourceType)
                    {
                        // Mix subscribers run without a catch, so an exception from them reaches
                        // the caller, such as the patch block loop.
                        case ESourceFeedTypes.E_SOURCE_FEED_TYPE_BUS_MIX:
                            if (eventPatchForBusMixes.ContainsKey(patchEvent.SourceChannel))
                            {
                                eventPatchForBusMixes[patchEvent.SourceChannel].Invoke(this, new PatchEventEventArgs(patchEvent));
                            }
                            break;
                        case ESourceFeedTypes.E_SOURCE_FEED_TYPE_MATRIX_MIX:
                            if (eventPatchForMatrixMixes.ContainsKey(patchEvent.SourceChannel))
                            {
                                eventPatchForMatrixMixes[patchEvent.SourceChannel].Invoke(this, new PatchEventEventArgs(patchEvent));
                            }
                            break;
                        case ESourceFeedTypes.E_SOURCE_FEED_TYPE_MAIN_MIX:
                            if (eventPatchForMainMixes.ContainsKey(patchEvent.SourceChannel))
                            {
                                eventPatchForMainMixes[patchEvent.SourceChannel].Invoke(this, new PatchEventEventArgs(patchEvent));
                            }
                            break;
                        case ESourceFeedTypes.E_SOURCE_FEED_TYPE_MONITOR_MIX:
                            if (eventPatchForMonitorMixes.ContainsKey(patchEvent.SourceChannel))
                            {
                                eventPatchForMonitorMixes[patchEvent.SourceChannel].Invoke(this, new PatchEventEventArgs(patchEvent));
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the new counts in the shared static field and applies the module button layout
        /// again, which also puts the page back in input mode if it was in another mode.
        /// </summary>
        private void vsiInterface_eventChannelCountsChanged(object sender, ChannelCountsEventArgs e)
        {
            PatchingChannelCounts = e.channelCounts;
            SetupChannels();
        }

        /// <summary>
        /// Applies a new configuration block to the card slots.
        /// </summary>
        private void vsiInterface_eventPatchConfigBlockChanged(object sender, PatchConfigBlockEventArgs e)
        {
            SetupPatchGrid(e.PatchConfigs);
        }

        /// <summary>
        /// Applies a block of patch events in order: each event is stored and then sent to
        /// subscribers. An INVALID action ends the block, so later entries are ignored. Because
        /// storing comes first, a subscriber that reads the patches already sees the current one.
        /// </summary>
        private void vsiInterface_eventPatchEventBlockChanged(object sender, PatchEventBlockEventArgs e)
        {
            foreach (var patchEvent in e.PatchEvents)
            {
                if (patchEvent.PatchAction == EPatchActionType.E_PATCH_ACTION_TYPE_INVALID)
                {
                    break;
                }

                patchEventChanged(patchEvent);

                // make neccessary control updates for new patch event
                updatePatchEventObservers(patchEvent);
            }
        }
    }
}
