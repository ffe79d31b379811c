/*
 * Acts as a static bridge between the desktop user interface and a console-communication strategy
 * (IStratComms), which sends switch, encoder, keyboard and patch messages to the virtual console
 * engine. On first use, the static constructor reads the console model from the application
 * properties. Setting ConsoleType then resolves the strategy, so ConsoleType must be set before
 * any member that calls IStratComms is used. StartVirtualConsole creates the engine instance,
 * registers the CBFunction* callbacks and runs the staged startup. Each callback queues a private
 * CallbackFunction* onto FormMain's dispatcher, and that method raises the matching public event
 * on the dispatcher's thread. The switch methods share buttonHeld and keyboardShifted to defer one
 * release while shift is on, and the tag setters name each fader strip and upper encoder control
 * by bay and position.
 */
namespace VirtualSix
{
    using MHxD;
    using nsAudioPatchMatrix;
    using nsWindows;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Input;
    using System.Windows.Threading;
    using VCommon;
    using Microsoft.Win32;


    [Serializable()]
    static public class VirtualSiInterface
    {
        private const int CardSlots = 4;
        /// <summary>
        /// Layer fader counts for the three compact models, returned by
        /// GetLayerFaderCountFromConsoleType.
        /// </summary>
        public const int ZenleLix16LayerFaderCount = 14;
        public const int ZenleLix24LayerFaderCount = 22;
        public const int ZenleLix32LayerFaderCount = 30;
        private const int CentreIndexFirst = 24;
        private const int CentreIndexLast = 35;
        private const int CentreUpperIndexFirst = 52;
        private const int CentreUpperIndexLast = 63;
        /// <summary>
        /// Size of the fader strip array, so valid indices are 0..51; the left (0..23), centre
        /// (24..35) and right (36..51) ranges below all fit inside it.
        /// </summary>
        private const int FaderStripCount1 = 52;
        private const int LeftIndexFirst = 0;
        private const int LeftIndexLast = 23;
        /// <summary>
        /// Registry subkey path under the current user hive; Published appends registryTagVirtualSi
        /// to it, so it must keep its trailing backslash.
        /// </summary>
        private const string registryTagSoftwareTalvitraProPellenor = @"Software\Talvitra Pro\Pellenor\";
        private const string registryTagVirtualSi = "VirtualSi";
        private const int RightIndexFirst = 36;
        private const int RightIndexLast = 51;
        /// <summary>
        /// Number of upper encoder sections; SetUpperChannelTags numbers them 01 to 12.
        /// </summary>
        private const int UpperEncoderSectionCount1 = 12;
        /// <summary>
        /// The two zoom factors are reciprocals (1.25 × 0.8 = 1.0), so one zoom in followed by one
        /// zoom out restores the original scale.
        /// </summary>
        private const double zoomInFactor = 1.25;
        private const double zoomOutFactor = 0.8;

        /// <summary>
        /// Name of a switch whose release was held back while the keyboard was shifted; an empty
        /// string means no release is pending.
        /// </summary>
        private static string buttonHeld = String.Empty;
        /// <summary>
        /// Engine instance handle, filled through the ref argument of
        /// CreateVirtualConsoleInstanceHCA in StartVirtualConsole.
        /// </summary>
        private static ulong consoleInstance;
        private static eConsoleTypes? consoleType;
        /// <summary>
        /// Delegates that the CBFunction* methods pass to Dispatcher.BeginInvoke, each wrapping the
        /// private CallbackFunction* with the same signature.
        /// </summary>
        private static DelFnChannelCount delFnChannelCounts = new DelFnChannelCount(CallbackFunctionChannelCount);
        private static DelFnLCDWindowRequested delFnLCDWindowRequested = new DelFnLCDWindowRequested(CallbackFunctionLCDWindowRequested);
        private static DelFnPatchConfigBlock delFnPatchConfigBlock = new DelFnPatchConfigBlock(CallbackFunctionPatchConfigBlock);
        private static DelFnPatchEvent delFnPatchEvent = new DelFnPatchEvent(CallbackFunctionPatchEvent);
        private static DelFnPatchEventBlock delFnPatchEventBlock = new DelFnPatchEventBlock(CallbackFunctionPatchEventBlock);
        private static DelFnStatus delFnStatus = new DelFnStatus(CallbackFunctionStatus);
        private static bool keyboardShifted;
        /// <summary>
        /// Count of ESiSwitch enum values, exposed through LedColourSize.
        /// </summary>
        private static int ledColourSize = Enum.GetValues(typeof(ESiSwitch)).Length;
        /// <summary>
        /// Callback delegates passed to SetupCallbacksHCA2KToVirtualMHxD; keeping them in static
        /// fields keeps the same instances referenced for as long as the class is loaded.
        /// </summary>
        private static CallbackFnLCDWindowRequested myCallbackLCDWindowRequest = new CallbackFnLCDWindowRequested(CBFunctionLCDWindowRequested);
        private static CallbackFnPatchChannelCounts myCallbackPatchChannelCount = new CallbackFnPatchChannelCounts(CBFunctionChannelCounts);
        private static CallbackFnPatchConfigBlock myCallbackPatchConfigBlock = new CallbackFnPatchConfigBlock(CBFunctionPatchConfigBlock);
        private static CallbackFnPatchEvent myCallbackPatchEvent = new CallbackFnPatchEvent(CBFunctionPatchEvent);
        private static CallbackFnPatchEventBlock myCallbackPatchEventBlock = new CallbackFnPatchEventBlock(CBFunctionPatchEventBlock);
        private static CallbackFnStatus myCallbackStatus = new CallbackFnStatus(CBFunctionStatus);
        /// <summary>
        /// Count of ESiOled enum values, exposed through OLedCountSi.
        /// </summary>
        private static int oLedsSi = Enum.GetValues(typeof(ESiOled)).Length;
        private static bool normalExit;
        /// <summary>
        /// Most recent patch configuration block received from the engine; it stays null until the
        /// first block arrives.
        /// </summary>
        private static PatchConfig[] patchConfigs;
        /// <summary>
        /// Control tag that InjectKeyPress sends keyboard characters to.
        /// </summary>
        private static string tagTSGUINAV = "TSGUINAV";
        private static bool testRunning = false;
        /// <summary>
        /// Created on the first write to Status2 and reused afterwards.
        /// </summary>
        private static DispatcherTimer timerStatus2 = null;
        /// <summary>
        /// Entries may be null; SetLowerChannelTags and SetUpperChannelTags skip null entries.
        /// </summary>
        private static ucUpperEncoders[] upperEncoderSectionArray = new ucUpperEncoders[UpperEncoderSectionCount1];
        private static FaderStrip[] virtualSiFaderStripArray = new FaderStrip[FaderStripCount1];
        private static string virtualSiModuleDatabaseEditingAPISurfaceTagName = "IOModuleEditSurface";
        private static string[] virtualSiPhysDevTagNames = { "PhysDev01", "PhysDev02", "PhysDev03", "PhysDev04" };

        /// <summary>
        /// Every event is raised with a null sender, because the class is static, and always on
        /// FormMain's dispatcher thread.
        /// </summary>
        public static event System.EventHandler<ChannelCountsEventArgs> EventChannelCountsChanged;
        public static event System.EventHandler<LCDWindowRequestedMessageEventArgs> EventLCDWindowRequested;
        public static event System.EventHandler<PatchConfigBlockEventArgs> EventPatchConfigBlockChanged;
        public static event System.EventHandler<PatchEventBlockEventArgs> EventPatchEventBlockChanged;
        public static event System.EventHandler<PatchEventEventArgs> EventPatchEventChanged;
        public static event System.EventHandler<StatusMessageEventArgs> EventStatusChanged;

        /// <summary>
        /// Requires Application.Current to exist when the class is first touched. If the
        /// "VirtualSiType" property is absent, ConsoleType stays null and IStratComms is not
        /// resolved. Otherwise the value is uppercased before conversion, so "zenlelix24" and "ZENLELIX24"
        /// give the same model.
        /// </summary>
        static VirtualSiInterface()
        {
            if (System.Windows.Application.Current.Properties[@"VirtualSiType"] != null)
            {
                string virtualSiType = System.Windows.Application.Current.Properties[@"VirtualSiType"].ToString().ToUpper(CultureInfo.InvariantCulture);

                ConsoleType = ConvertConsoleTypeStringToEnum(virtualSiType);
            }
        }

        /// <summary>
        /// Builds the title as the company name, a space and the model name, for example company +
        /// " " + SiCompact24Name. For MHXD_TYPE_T, a null ConsoleType or any other value, the
        /// default branch replaces the whole string with the assembly title.
        /// </summary>
        public static string AppTitle
        {
            get
            {
                string title = EventLogger.AssemblyCompany + " ";
                switch (ConsoleType)
                {
                    case eConsoleTypes.MHXD_TYPE_1:
                        title += VirtualSix.Properties.Resources.Si1Name;
                        break;
                    case eConsoleTypes.MHXD_TYPE_2:
                        title += VirtualSix.Properties.Resources.Si2Name;
                        break;
                    case eConsoleTypes.MHXD_TYPE_3:
                        title += VirtualSix.Properties.Resources.Si3Name;
                        break;
                    case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_16_FADER:
                        title += VirtualSix.Properties.Resources.SiCompact16Name;
                        break;
                    case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_24_FADER:
                        title += VirtualSix.Properties.Resources.SiCompact24Name;
                        break;
                    case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_32_FADER:
                        title += VirtualSix.Properties.Resources.SiCompact32Name;
                        break;
                    default:
                        title = EventLogger.AssemblyTitle;
                        break;
                }
                return title;
            }
        }

        /// <summary>
        /// The setter is private; only the KeyboardShifted setter uses it. SwitchUp writes the
        /// field directly.
        /// </summary>
        public static string ButtonHeld
        {
            get { return VirtualSiInterface.buttonHeld; }
            private set { VirtualSiInterface.buttonHeld = value; }
        }

        public static ChannelCounts ChannelCounts { get; private set; }

        /// <summary>
        /// Write-only property; each assignment is forwarded immediately to the strategy's
        /// ConnectToHCA.
        /// </summary>
        public static bool ConnectControls
        {
            set { IStratComms.ConnectToHCA(value); }
        }

        /// <summary>
        /// Maps each model onto its group. A null ConsoleType falls to the default branch, so this
        /// property returns CONSOLEGROUP_invalid there and never returns null.
        /// </summary>
        public static eConsoleGroup? ConsoleGroup
        {
            get
            {
                switch (ConsoleType)
                {
                    case eConsoleTypes.MHXD_TYPE_1:
                    case eConsoleTypes.MHXD_TYPE_2:
                    case eConsoleTypes.MHXD_TYPE_3:
                    case eConsoleTypes.MHXD_TYPE_T:
                        return eConsoleGroup.CONSOLEGROUP_Si;
                    case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_16_FADER:
                    case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_24_FADER:
                    case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_32_FADER:
                        return eConsoleGroup.CONSOLEGROUP_SiCompact;
                    default:
                        return eConsoleGroup.CONSOLEGROUP_invalid;
                }
            }
        }

        public static ulong ConsoleInstance
        {
            get { return consoleInstance; }
            private set { consoleInstance = value; }
        }

        public static bool ConsoleRunning { get; set; }

        /// <summary>
        /// Each non-null assignment resolves a new strategy and calls SetupControlTags on it.
        /// Assigning null keeps the previously resolved IStratComms.
        /// </summary>
        public static eConsoleTypes? ConsoleType
        {
            get { return consoleType; }
            set
            {
                consoleType = value;
                if (consoleType != null)
                {
                    IStratComms = StratCommsResolver.ResolveStrategy(consoleType);
                    IStratComms.SetupControlTags();
                }
            }
        }

        public static int FaderStripCount
        {
            get
            {
                return VirtualSiInterface.FaderStripCount1;
            }
        }

        public static bool FastExit { get; set; }

        public static FormMain FormMain { get; set; }

        public static IStratComms IStratComms { get; private set; }

        /// <summary>
        /// Turning shift off releases any switch that SwitchUp held back: it sends that switch's
        /// release and then clears ButtonHeld. Turning shift on changes only the flag.
        /// </summary>
        public static bool KeyboardShifted
        {
            get { return VirtualSiInterface.keyboardShifted; }
            set
            {
                VirtualSiInterface.keyboardShifted = value;
                if (!keyboardShifted && !String.IsNullOrEmpty(VirtualSiInterface.ButtonHeld))
                {
                    IStratComms.SendSwitchMessageHCA(VirtualSiInterface.ButtonHeld, false);
                    VirtualSiInterface.ButtonHeld = String.Empty;
                }
            }
        }

        public static int LedColourSize
        {
            get
            {
                return ledColourSize;
            }
        }

        public static bool NormalExit
        {
            get { return normalExit; }
            set { normalExit = value; }
        }

        public static int OLedCountSi
        {
            get
            {
                return oLedsSi;
            }
        }

        public static PatchConfig[] PatchConfigs
        {
            get { return VirtualSiInterface.patchConfigs; }
            private set { VirtualSiInterface.patchConfigs = value; }
        }

        /// <summary>
        /// Returns true only when the DWORD value "Pub" under the subkey equals 1. If the subkey is
        /// missing, OpenSubKey returns null and the following GetValue call throws. A value that is
        /// not an Int32 makes the cast throw. The empty catch turns both cases into false.
        /// </summary>
        public static bool Published
        {
            get
            {
                bool result = false;

                RegistryKey virtualSiRegKey = null;
                try
                {
                    virtualSiRegKey = Registry.CurrentUser.OpenSubKey(registryTagSoftwareTalvitraProPellenor + registryTagVirtualSi);
                    Int32 value = 0;
                    // The second argument is the default GetValue returns when "Pub" is absent,
                    // giving 0 and therefore false.
                    value = (Int32)virtualSiRegKey.GetValue("Pub", value);
                    result = (value == 1);
                }
                catch
                {
                }
                finally
                {
                    // The key may still be null here when the subkey did not exist.
                    if (virtualSiRegKey != null)
                    {
                        virtualSiRegKey.Close();
                    }
                }

                return result;
            }
        }

        public static string RegistryTagSoftwareTalvitraProPellenor
        {
            get
            {
                return VirtualSiInterface.registryTagSoftwareTalvitraProPellenor;
            }
        }

        public static string RegistryTagVirtualSi
        {
            get
            {
                return VirtualSiInterface.registryTagVirtualSi;
            }
        }

        public static FaderStrip[] SiFaderStripArray
        {
            get { return virtualSiFaderStripArray; }
            private set { virtualSiFaderStripArray = value; }
        }

        public static string SiModuleDatabaseEditingAPISurfaceTagName
        {
            get
            {
                return VirtualSiInterface.virtualSiModuleDatabaseEditingAPISurfaceTagName;
            }
        }

        public static string[] SiPhysDevTagNames
        {
            get
            {
                return VirtualSiInterface.virtualSiPhysDevTagNames;
            }
        }

        /// <summary>
        /// Writing shows the text in FormMain's second status label and clears it 4 seconds after
        /// the most recent write; each new write restarts the countdown. The timer handler stops
        /// the timer before clearing, so the label is cleared once per write.
        /// </summary>
        public static string Status2
        {
            get { return FormMain.statusLabel2.Text; }
            set
            {
                FormMain.statusLabel2.Text = value;
                if (timerStatus2 == null)
                {
                    timerStatus2 = new DispatcherTimer();
                    timerStatus2.Tick += (object sender, EventArgs e) =>
                    {
                        timerStatus2.Stop();
                        FormMain.statusLabel2.Text = String.Empty;
                    };
                    timerStatus2.Interval = new TimeSpan(0, 0, 4);
                }
                // Stop followed by Start resets the elapsed time, so a write during the countdown
                // extends the display to a full 4 seconds.
                timerStatus2.Stop();
                timerStatus2.Start();
            }
        }

        public static TestHarnessWindow TestHarnessWindow { get; set; }

        public static bool TestRunning
        {
            get { return VirtualSiInterface.testRunning; }
            private set { VirtualSiInterface.testRunning = value; }
        }

        public static Window Touchscreen
        {
            get;
            set;
        }

        public static ucUpperEncoders[] UpperEncoderSectionArray
        {
            get { return VirtualSiInterface.upperEncoderSectionArray; }
            private set { VirtualSiInterface.upperEncoderSectionArray = value; }
        }

        public static int UpperEncoderSectionCount
        {
            get
            {
                return VirtualSiInterface.UpperEncoderSectionCount1;
            }
        }

        public static double ZoomInFactor
        {
            get
            {
                return VirtualSiInterface.zoomInFactor;
            }
        }

        public static double ZoomOutFactor
        {
            get
            {
                return VirtualSiInterface.zoomOutFactor;
            }
        }

        /// <summary>
        /// Sends a press immediately followed by a release, with no delay between them.
        /// </summary>
        public static void AdjustPressed()
        {
            IStratComms.SendSwitchMessageToDMHCA(true);
            IStratComms.SendSwitchMessageToDMHCA(false);
        }
        /// <summary>
        /// Engine callback for channel counts. It queues the handler on FormMain's dispatcher
        /// without waiting and always returns true, so the FormMain property must be set before the
        /// engine starts calling back. The handler's own return value is never seen.
        /// </summary>
        public static bool CBFunctionChannelCounts(ChannelCounts channelCounts)
        {
            FormMain.Dispatcher.BeginInvoke(VirtualSiInterface.delFnChannelCounts, channelCounts);
            return true;
        }

        public static bool CBFunctionLCDWindowRequested(eWindowID winID)
        {
            FormMain.Dispatcher.BeginInvoke(VirtualSiInterface.delFnLCDWindowRequested, winID);
            return true;
        }

        /// <summary>
        /// Passes the received array reference and length through to the dispatcher unchanged.
        /// </summary>
        public static bool CBFunctionPatchConfigBlock(PatchConfig[] patchConfigs, ushort dataLen)
        {
            FormMain.Dispatcher.BeginInvoke(VirtualSiInterface.delFnPatchConfigBlock, patchConfigs, dataLen);
            return true;
        }

        public static bool CBFunctionPatchEvent(PatchEvent patchEvent)
        {
            FormMain.Dispatcher.BeginInvoke(VirtualSiInterface.delFnPatchEvent, patchEvent);
            return true;
        }

        public static bool CBFunctionPatchEventBlock(PatchEvent[] patchEvents, ushort dataLen)
        {
            FormMain.Dispatcher.BeginInvoke(VirtualSiInterface.delFnPatchEventBlock, patchEvents, dataLen);
            return true;
        }

        /// <summary>
        /// The checkpoint arrives as an int and is cast to eCheckpoint later, in
        /// CallbackFunctionStatus.
        /// </summary>
        public static bool CBFunctionStatus(int index)
        {
            FormMain.Dispatcher.BeginInvoke(VirtualSiInterface.delFnStatus, index);
            return true;
        }

        /// <summary>
        /// Press and release are sent back to back straight to the strategy, bypassing the
        /// shift-hold and UserSw checks in SwitchDown and SwitchUp.
        /// </summary>
        public static void ClickButton(string buttonName)
        {
            IStratComms.SendSwitchMessageHCA(buttonName, true);
            IStratComms.SendSwitchMessageHCA(buttonName, false);
        }

        /// <summary>
        /// Produces display text for startup checkpoints; any checkpoint not listed gives an empty
        /// string.
        /// </summary>
        public static string ConvertStatusToString(eCheckpoint checkpoint)
        {
            switch (checkpoint)
            {
                case eCheckpoint.eCHK_ACTIVATE_LEFT_CHANNEL_CTL:
                    return "Activate left channel";
                case eCheckpoint.eCHK_ACTIVATE_RIGHT_CHANNEL_CTL:
                    return "Activate right channel";
                case eCheckpoint.eCHK_ACTIVATE_SUBSCRIPTIONS:
                    return "Activate subscriptions";
                case eCheckpoint.eCHK_ALL_OBJECTS_CREATED:
                    return "All objects created";
                case eCheckpoint.eCHK_ALL_VDS_DISCOVERED:
                    return "All virtual devices discovered";
                case eCheckpoint.eCHK_ALL_VDS_PRESENT:
                    return "All virtual devices present";
                case eCheckpoint.eCHK_ATTACHING_AUDIO_DRIVERS:
                    return "Attaching audio drivers";
                case eCheckpoint.eCHK_CLOSING_DIAGNOSTICS:
                    return "Closing diagnostics";
                case eCheckpoint.eCHK_COMPLETED_STARTUP:
                    return "Completed startup";
                case eCheckpoint.eCHK_CREATE_SUBSCRIPTIONS:
                    return "Create subscriptions";
                case eCheckpoint.eCHK_DRIVERS_INITIALISED:
                    return "Drivers initialised";
                case eCheckpoint.eCHK_FILE_TRANSFER_AUDIO:
                    return "File transfer audio";
                case eCheckpoint.eCHK_FILE_TRANSFER_AUTOMATION:
                    return "File transfer automation";
                case eCheckpoint.eCHK_FILE_TRANSFER_SURFACE:
                    return "File transfer surface";
                case eCheckpoint.eCHK_LOAD_STATE_DATA:
                    return "Load state data";
                case eCheckpoint.eCHK_SET_AUTOMATION_MODE:
                    return "Set automation mode";
                case eCheckpoint.eCHK_STARTUP_OBJECTS:
                    return "Startup objects";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gives 14, 22 or 30 for the 16-, 24- and 32-fader compact models. It gives 0 for null and
        /// for every other model; for example, MHXD_TYPE_2 gives 0.
        /// </summary>
        public static int GetLayerFaderCountFromConsoleType(eConsoleTypes? consoleType)
        {
            eConsoleTypes cType = consoleType.GetValueOrDefault();
            if (consoleType != null)
            {
                switch (cType)
                {
                    case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_16_FADER:
                        return VirtualSiInterface.ZenleLix16LayerFaderCount;
                    case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_24_FADER:
                        return VirtualSiInterface.ZenleLix24LayerFaderCount;
                    case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_32_FADER:
                        return VirtualSiInterface.ZenleLix32LayerFaderCount;
                    default:
                        return 0;
                }
            }
            return 0;
        }
        /// <summary>
        /// Steps forward through slots in the order 0 .. bayFaders-1, then totalFaders-2, then
        /// totalFaders-1, then back to 0. With totalFaders 16 and bayFaders 14: 12→13, 13→14,
        /// 14→15, 15→0. Negative slots, and slots between bayFaders and totalFaders-3, also give 0.
        /// </summary>
        public static int GetNextSlot(int slot, int totalFaders, int bayFaders)
        {
            int next = 0;
            if ((slot >= 0) && (slot < (bayFaders - 1)))
            {
                next = slot + 1;
            }
            else
                if (slot == (bayFaders - 1))
                {
                    next = totalFaders - 2;
                }
                else
                    if (slot == (totalFaders - 2))
                    {
                        next = totalFaders - 1;
                    }
                    else
                        if (slot == (totalFaders - 1))
                        {
                            next = 0;
                        }
            return next;
        }
        /// <summary>
        /// Mirror of GetNextSlot. With totalFaders 16 and bayFaders 14: 0→15, 5→4, 14→13, 15→14.
        /// Any slot that matches no branch gives 0.
        /// </summary>
        public static int GetPrevSlot(int slot, int totalFaders, int bayFaders)
        {
            int prev = 0;
            if (slot == 0)
            {
                prev = totalFaders - 1;
            }
            else
                if ((slot > 0) && (slot < bayFaders))
                {
                    prev = slot - 1;
                }
                else
                    if (slot == (totalFaders - 2))
                    {
                        prev = bayFaders - 1;
                    }
                    else
                        if (slot == (totalFaders - 1))
                        {
                            prev = totalFaders - 2;
                        }
            return prev;
        }
        /// <summary>
        /// Sends one character as a keyboard message addressed to the TSGUINAV tag.
        /// </summary>
        public static void InjectKeyPress(char data)
        {
            IStratComms.SendKeyboardMessage(tagTSGUINAV, data);
        }
        public static bool IsConnectedToConsole()
        {
            return IStratComms.IsConnectedToConsole();
        }
        /// <summary>
        /// Sends a press for the element's Tag directly, skipping the UserSw/AltFnSw check in
        /// SwitchDown; an element with no Tag sends nothing.
        /// </summary>
        public static void KeySwitchDown(FrameworkElement sender)
        {
            if (sender.Tag != null)
            {
                IStratComms.SendSwitchMessageHCA(sender.Tag.ToString(), true);
            }
        }
        /// <summary>
        /// Sends five encoder steps of -1, a net move of -5; NavUpPressed sends five steps of +1.
        /// </summary>
        public static void NavDownPressed()
        {
            for (int i = 0; i < 5; i++)
            {
                IStratComms.SendEncoderValueToDMHCA(-1);
            }
        }
        public static void NavUpPressed()
        {
            for (int i = 0; i < 5; i++)
            {
                IStratComms.SendEncoderValueToDMHCA(1);
            }
        }
        public static void SendPatchConfig(PatchConfig patchConfig)
        {
            IStratComms.SendPatchConfig(patchConfig);
        }
        /// <summary>
        /// Passes the event to TraceEvent with direction "v" before forwarding it to the strategy.
        /// </summary>
        public static void SendPatchEvent(PatchEvent patchEvent)
        {
            TraceEvent("v", patchEvent);
            IStratComms.SendPatchEvent(patchEvent);
        }

        /// <summary>
        /// Tags the left and centre bays and the upper encoders for every model; the right bay
        /// (indices 36..51) is tagged only for MHXD_TYPE_3.
        /// </summary>
        public static void SetFaderStripTagNames()
        {
            SetLowerChannelTags(EBay.Left);
            SetLowerChannelTags(EBay.Centre);
            if (VirtualSiInterface.ConsoleType == eConsoleTypes.MHXD_TYPE_3 && VirtualSiInterface.ConsoleType != null)
            {
                SetLowerChannelTags(EBay.Right);
            }
            SetUpperChannelTags();
        }
        /// <summary>
        /// Tags each non-null strip in the bay's index range, restarting the number at 01 in each
        /// bay. The left bay ends at index 23 for MHXD_TYPE_2 and at index 15 for every other
        /// model.
        /// </summary>
        public static void SetLowerChannelTags(EBay bay)
        {
            short startIndex, finalIndex;
            string bayTagName;
            switch (bay)
            {
                case EBay.Left:
                    startIndex = LeftIndexFirst;
                    switch (VirtualSiInterface.ConsoleType)
                    {
                        case eConsoleTypes.MHXD_TYPE_2: //Expression/Cruise or Blackbird with 32 faders
                            finalIndex = LeftIndexLast;
                            break;
                        default:
                            finalIndex = 15;
                            break;
                    }
                    bayTagName = "L";
                    break;
                case EBay.Centre:
                    startIndex = CentreIndexFirst;
                    finalIndex = CentreIndexLast;
                    bayTagName = "C";
                    break;
                // Any EBay value other than Left or Centre takes the right-bay range.
                default: // EBay.Right
                    startIndex = RightIndexFirst;
                    finalIndex = RightIndexLast;
                    bayTagName = "R";
                    break;
            }
            for (short i = startIndex; i <= finalIndex; i++)
            {
                if (SiFaderStripArray[i] != null)
                {
                    // Example: centre strip index 26 gives number 26 + 1 - 24 = 3, so the suffix
                    // is "C03". The tags become "FaderCtlC\Fader03", "SelSwC03", "SoloSwC03",
                    // "OnSwC03", "LevelC03", "OLedC03" and "EncoderC03".
                    string indexSuffix = bayTagName + (i + 1 - startIndex).ToString("D2", CultureInfo.CurrentCulture);
                    SiFaderStripArray[i].setChannelTags("FaderCtl" + bayTagName + @"\" + "Fader" + (i + 1 - startIndex).ToString("D2", CultureInfo.CurrentCulture),
                        "SelSw" + indexSuffix, "SoloSw" + indexSuffix, "OnSw" + indexSuffix,
                        "Level" + indexSuffix, "OLed" + indexSuffix, "Encoder" + indexSuffix);
                }
            }
        }

        /// <summary>
        /// Numbers sections from 01. For example, index 0 gets "SwCU01", "OLedCu01" and
        /// "EncoderCU01". Null sections are skipped.
        /// </summary>
        public static void SetUpperChannelTags()
        {
            for (short i = 0; i < UpperEncoderSectionCount; i++)
            {
                if (upperEncoderSectionArray[i] != null)
                {
                    string indexSuffix = (i + 1).ToString("D2", CultureInfo.CurrentCulture);
                    upperEncoderSectionArray[i].setChannelTags("SwCU" + indexSuffix, "OLedCu" + indexSuffix, "EncoderCU" + indexSuffix);
                }
            }
        }

        /// <summary>
        /// Requires the Touchscreen property to be set. Restoring Normal state un-minimises the
        /// window. Setting Topmost to true and then back to false brings it in front of other
        /// windows without leaving it pinned on top.
        /// </summary>
        public static void ShowTouchscreen()
        {
            Touchscreen.Show();
            Touchscreen.WindowState = System.Windows.WindowState.Normal;
            Touchscreen.Topmost = true;
            Touchscreen.Topmost = false;
        }

        /// <summary>
        /// Startup runs in a fixed order. First it creates the engine instance for the current
        /// ConsoleType and hands the handle to the strategy. Next it registers callbacks, so status
        /// and patch events can arrive during startup, and subscribes a handler that keeps
        /// ChannelCounts current. It then attaches the touchscreen to the panel's window handle.
        /// Finally it sets the instance up, waits for its objects, resumes startup and waits again.
        /// The return value is the status of the final WaitForObjectsReady call.
        /// </summary>
        public static ushort StartVirtualConsole(FormMain mainForm, System.Windows.Forms.Panel panelTouchscreen)
        {
            ushort result = IStratComms.CreateVirtualConsoleInstanceHCA(ref consoleInstance, (int)ConsoleType);
            IStratComms.SetConsoleInstance(consoleInstance);
            IStratComms.SetupCallbacksHCA2KToVirtualMHxD(consoleInstance,
                            null, // virtuaMHxD CBFunctionClockMode
                            null, // virtuaMHxD CBFunctionDelaysMode
                            null, // virtuaMHxD CBFunctionMetersFormat
                            null, // virtuaMHxD CBFunctionMetersForPhysDev
                            null, // virtuaMHxD CBFunctionMixMinusCtl
                            null, // virtuaMHxD CBFunctionMixMinusPort
                            null, // virtuaMHxD CBFunctionOledBankReq
                            null, // virtuaMHxD CBFunctionPhysDevNames
                            myCallbackStatus, // virtuaMHxD CBFunctionStatus, Status data sent by Virtual Console application for display by HCA
                            myCallbackLCDWindowRequest, // virtuaMHxD CBFunctionLCDWindowRequested(nWindowID winID);
                            myCallbackPatchChannelCount,           // virtuaMHxD callback function to be called upon channel count changed by Virtual Console application
                            myCallbackPatchEvent,           // virtuaMHxD callback function to be called when single patch message has changed by Virtual Console application
                            myCallbackPatchEventBlock,           // virtuaMHxD callback function to be called upon patch message(s) changed by Virtual Console application
                            myCallbackPatchConfigBlock,           // virtuaMHxD callback function to be called upon patch config(s) changed by Virtual Console application
                            null,   // virtuaMHxD callback function to be called when audio assign matrix object is  changed by Virtual Console application
                            null);

            VirtualSiInterface.EventChannelCountsChanged += (object sender, ChannelCountsEventArgs e) =>
            {
                VirtualSiInterface.ChannelCounts = e.channelCounts;
            };
            // The panel's native handle is used, so the Windows Forms panel must already have a
            // created window.
            IStratComms.SetupTouchscreenHCA(panelTouchscreen.Handle);
            result = IStratComms.SetupVirtualConsoleInstanceHCA(consoleInstance);
            result = IStratComms.WaitForObjectsReady(consoleInstance);
            result = IStratComms.ResumeConsoleInstanceStartup(consoleInstance);
            result = IStratComms.WaitForObjectsReady(consoleInstance);
            return result;
        }

        /// <summary>
        /// A UserSw press is dropped while "AltFnSw" is the held switch, unless the F3 key is
        /// physically down at that moment. AltFnSw becomes the held switch when shift is on and
        /// AltFnSw is the first switch released. The string prefix check uses the current culture.
        /// </summary>
        public static void SwitchDown(string switchName)
        {
            if (switchName.StartsWith("UserSw", StringComparison.CurrentCulture)
                && buttonHeld == "AltFnSw" && !Keyboard.IsKeyDown(Key.F3))
            {
                return;
            }
            IStratComms.SendSwitchMessageHCA(switchName, true);
        }
        /// <summary>
        /// Sender-based overload: only a FrameworkElement with a non-null Tag produces a press, and
        /// the Tag's string is used as the switch name.
        /// </summary>
        public static void SwitchDown(object sender, System.EventArgs e)
        {
            if (sender is FrameworkElement)
            {
                var element = (FrameworkElement)sender;
                if (element.Tag != null)
                {
                    SwitchDown(element.Tag.ToString());
                }
            }
        }
        /// <summary>
        /// Runs a full press and release through the shift-aware paths. The 100 ms Thread.Sleep
        /// blocks the calling thread between the two.
        /// </summary>
        public static void SwitchMessage(string switchName)
        {
            SwitchDown(switchName);
            Thread.Sleep(100);
            SwitchUp(switchName);
        }
        /// <summary>
        /// Routes by the event's SwitchDown flag and passes the same args down as plain EventArgs.
        /// </summary>
        public static void SwitchMessage(object sender, SwitchMessageEventArgs e)
        {
            if (e.SwitchDown)
            {
                SwitchDown(sender, e);
            }
            else
            {
                SwitchUp(sender, e);
            }
        }

        /// <summary>
        /// While shift is on, the first switch released has its release held back and is stored as
        /// buttonHeld. Later releases are sent normally until shift is turned off, and then
        /// KeyboardShifted sends the held release. Example: with shift on, releasing A holds A,
        /// releasing B sends B, and turning shift off then sends A's release.
        /// </summary>
        public static void SwitchUp(string switchName)
        {
            if (keyboardShifted)
            {
                if (String.IsNullOrEmpty(buttonHeld))
                {
                    buttonHeld = switchName;
                }
                else
                {
                    IStratComms.SendSwitchMessageHCA(switchName, false);
                }
            }
            else
            {
                IStratComms.SendSwitchMessageHCA(switchName, false);
            }
        }
        /// <summary>
        /// Same Tag rule as the sender-based SwitchDown: senders that are not FrameworkElements,
        /// and elements without a Tag, are ignored.
        /// </summary>
        public static void SwitchUp(object sender, System.EventArgs e)
        {
            if (sender is FrameworkElement)
            {
                var element = (FrameworkElement)sender;
                if (element.Tag != null)
                {
                    SwitchUp(element.Tag.ToString());
                }
            }
        }

        public static void TraceEvent(string direction, PatchEvent patchEvent)
        {
            switch (patchEvent.PatchAction)
            {
                case EPatchActionType.E_PATCH_ACTION_TYPE_ADD: break;
                case EPatchActionType.E_PATCH_ACTION_TYPE_ADDITION_NOMINEE: break;
                case EPatchActionType.E_PATCH_ACTION_TYPE_REMOVE: break;
                case EPatchActionType.E_PATCH_ACTION_TYPE_REMOVAL_NOMINEE: break;
                case EPatchActionType.E_PATCH_ACTION_TYPE_USER_CHANGE: break;
                case EPatchActionType.E_PATCH_ACTION_TYPE_REFRESH: break;
            }
        }

        /// <summary>
        /// Runs on the dispatcher thread. It raises the event only if a handler is subscribed. Any
        /// handler exception is reported through App.ReportError and then rethrown, so it still
        /// propagates on the dispatcher. The false return value is never read, because the call
        /// comes through BeginInvoke.
        /// </summary>
        static private bool CallbackFunctionChannelCount(ChannelCounts patchChannelCount)
        {
            try
            {
                if (EventChannelCountsChanged != null)
                {
                    EventChannelCountsChanged(null, new ChannelCountsEventArgs(patchChannelCount));
                }
            }
            catch (Exception ex)
            {
                App.ReportError(null, ex);
                throw;
            }
            return false;
        }
        static private bool CallbackFunctionLCDWindowRequested(eWindowID winID)
        {
            try
            {
                if (EventLCDWindowRequested != null)
                {
                    EventLCDWindowRequested(null, new LCDWindowRequestedMessageEventArgs(winID));
                }
            }
            catch (Exception ex)
            {
                App.ReportError(null, ex);
                throw;
            }
            return false;
        }

        /// <summary>
        /// Stores the block in PatchConfigs before raising the event, so handlers can read the
        /// property as well as the event args.
        /// </summary>
        static private bool CallbackFunctionPatchConfigBlock(PatchConfig[] patchConfigs, ushort dataLen)
        {
            try
            {
                VirtualSiInterface.PatchConfigs = patchConfigs;
                if (EventPatchConfigBlockChanged != null)
                {
                    EventPatchConfigBlockChanged(null, new PatchConfigBlockEventArgs(patchConfigs, dataLen));
                }
            }
            catch (Exception ex)
            {
                App.ReportError(null, ex);
                throw;
            }
            return false;
        }
        static private bool CallbackFunctionPatchEvent(PatchEvent patchEvent)
        {
            try
            {
                if (EventPatchEventChanged != null)
                {
                    EventPatchEventChanged(null, new PatchEventEventArgs(patchEvent));
                }
            }
            catch (Exception ex)
            {
                App.ReportError(null, ex);
                throw;
            }
            return false;
        }
        static private bool CallbackFunctionPatchEventBlock(PatchEvent[] patchEvents, ushort dataLen)
        {
            try
            {
                if (EventPatchEventBlockChanged != null)
                {
                    EventPatchEventBlockChanged(null, new PatchEventBlockEventArgs(patchEvents, dataLen));
                }
            }
            catch (Exception ex)
            {
                App.ReportError(null, ex);
                throw;
            }
            return false;
        }

        /// <summary>
        /// Converts the int back to eCheckpoint; values with no named case show as an empty string
        /// through ConvertStatusToString.
        /// </summary>
        static private bool CallbackFunctionStatus(int index)
        {
            try
            {
                if (EventStatusChanged != null)
                {
                    EventStatusChanged(null, new StatusMessageEventArgs((eCheckpoint)index));
                }
            }
            catch (Exception ex)
            {
                App.ReportError(null, ex);
                throw;
            }
            return false;
        }

        /// <summary>
        /// Expects an already uppercased string. Numeric shorthands ("1", "24") and model names
        /// ("SI1", "ZENLELIX24") both map to a model, with "C", "16", "ZENLELIX" and "ZENLELIX16" all meaning the
        /// 16-fader compact model. Any unrecognised string falls back to MHXD_TYPE_3.
        /// </summary>
        static private eConsoleTypes ConvertConsoleTypeStringToEnum(string virtualSiType)
        {
            eConsoleTypes type = eConsoleTypes.MHXD_TYPE_3;

            switch (virtualSiType)
            {
                case "1":
                case "SI1":
                    type = eConsoleTypes.MHXD_TYPE_1;
                    break;
                case "2":
                case "SI2":
                    type = eConsoleTypes.MHXD_TYPE_2;
                    break;
                case "3":
                case "SI3":
                    type = eConsoleTypes.MHXD_TYPE_3;
                    break;
                case "T":
                case "SI3T":
                    type = eConsoleTypes.MHXD_TYPE_T;
                    break;
                case "C":
                case "16":
                case "ZENLELIX":
                case "ZENLELIX16":
                    type = eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_16_FADER;
                    break;
                case "24":
                case "ZENLELIX24":
                    type = eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_24_FADER;
                    break;
                case "32":
                case "ZENLELIX32":
                    type = eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_32_FADER;
                    break;
            }

            return type;
        }

        /// <summary>
        /// Left navigation calls NavUpPressed (+5 encoder steps) and right navigation calls
        /// NavDownPressed (-5); the press handler sends an adjust press and release.
        /// </summary>
        static private void NavLeft_Click(object sender, System.EventArgs e)
        {
            NavUpPressed();
        }

        static private void NavRight_Click(object sender, System.EventArgs e)
        {
            NavDownPressed();
        }

        static private void Nav_PressedSw_Click(object sender, System.EventArgs e)
        {
            AdjustPressed();
        }

        public struct SObjectStrings
        {
            public string ObjectName { get; set; }

            public string ObjectValue { get; set; }
        }

        /// <summary>
        /// Delegate types that match the private CallbackFunction* signatures, so the CBFunction*
        /// methods can pass their arguments through Dispatcher.BeginInvoke.
        /// </summary>
        private delegate bool DelFnChannelCount(ChannelCounts patchChannelCount);
        private delegate bool DelFnLCDWindowRequested(eWindowID winID);
        private delegate bool DelFnPatchConfigBlock(PatchConfig[] patchConfigBlock, ushort dataLen);
        private delegate bool DelFnPatchEvent(PatchEvent patchEvent);
        private delegate bool DelFnPatchEventBlock(PatchEvent[] patchEventBlock, ushort dataLen);
        private delegate bool DelFnStatus(int Index);
        private delegate bool _DelFnExByte(byte LedType, byte data, int Index);
        private delegate bool _DelFnLong(int data, int Index);
        private delegate bool _DelFnUWord(short data, int Index);
    }
}
