/*
 * Builds the console surface control. The constructor gives every button its link tag and copies
 * the 36 fader strips and 12 upper encoder sections into the shared VirtualSiInterface arrays in a
 * fixed order. When the control first loads, each registered strip gets its bay, slot and input
 * flag from its array position, and a one-shot handler is attached to InputEqSw. The first update
 * of that button starts a ten second DispatcherTimer, and its single tick sets
 * VirtualSiInterface.ConnectControls to true.
 */
namespace VirtualSix {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    
    
    /// <summary>
    /// MainFormSi2
    /// </summary>
    public sealed partial class MainFormSi2 : UserControl {

        /// <summary>
        /// Created on the first InputEqSw update and stopped and detached after its one tick; it
        /// stays null until that update arrives.
        /// </summary>
        private DispatcherTimer timerDelayEnable;

        /// <summary>
        /// Set to true where declared, so the constructor makes the three GEQ buttons visible.
        /// </summary>
        private bool m_bShowGEQ = true;

        public MainFormSi2() {
            InitializeComponent();

            IsolateSwL.Tag = "E-IsolateSwL";
            DynSwL.Tag = "CM-DynSwL";
            EqSwL.Tag = "CM-EqSwL";
            Bus1_12SwL.Tag = "CM-Bus1-12SwL";
            Bus13_24SwL.Tag = "CM-Bus13-24SwL";
            AuxPreSwL.Tag = "CM-AuxPreSwL";
            V48SwL.Tag = "E-V48SwL";
            PhaseSwL.Tag = "E-PhaseSwL";
            DelaySwL.Tag = "E-DelaySwL";
            FiltersSwL.Tag = "E-FiltersSwL";
            GateSwL.Tag = "E-GateSwL";
            CompSwL.Tag = "E-CompSwL";
            InfoSwL.Tag = "E-FiltToGateSwL";
            EqInSwL.Tag = "E-EqSwL";
            InsertSwL.Tag = "E-InsertSwL";
            LRMixSwL.Tag = "E-LRMixSwL";
            CMixSwL.Tag = "E-CMixSwL";
            LCRMixSwL.Tag = "E-LCRMixSwL";
            GMGainSwL.Tag = "GM-GainSwL";
            GMFiltSwL.Tag = "GM-FiltSwL";
            GMGateSwL.Tag = "GM-GateSwL";
            GMCompSwL.Tag = "GM-CompSwL";
            GMEqSwL.Tag = "GM-EqSwL";
            GMPanSwL.Tag = "GM-PanSwL";
            GMBus1_8SwL.Tag = "GM-Bus1_8SwL";
            GMBus9_16SwL.Tag = "GM-Bus9_16SwL";
            GMBuss17_24SwL.Tag = "GM-Buss17_24SwL";
            ScrollUpSwL.Tag = "ScrollUpSwL";
            ScrollDownSwL.Tag = "ScrollDownSwL";
            EncodersFlwSwL.Tag = "FollowEncSwL";
            FadersFlwSwL.Tag = "FollowFdrSwL";
            LayerLbayA.Tag = "LayerLbayA";
            LayerLbayB.Tag = "LayerLbayB";
            LayerLbayC.Tag = "LayerLbayC";
            LayerLbayD.Tag = "LayerLbayD";
            LayerCbayA.Tag = "LayerCbayA";
            LayerCbayB.Tag = "LayerCbayB";
            LayerCbayC.Tag = "LayerCbayC";
            LayerCbayD.Tag = "LayerCbayD";
            UserButton1.Tag = "UserSw01";
            UserButton2.Tag = "UserSw02";
            UserButton3.Tag = "UserSw03";
            UserButton4.Tag = "UserSw04";
            UserButton5.Tag = "UserSw05";
            UserButton6.Tag = "UserSw06";
            UserButton7.Tag = "UserSw07";
            UserButton8.Tag = "UserSw08";
            InputEqSw.Tag = "Upper-InEqSw";
            OutputEqSw.Tag = "Upper-OutEqSw";
            LexiconsSw.Tag = "Upper-LexiconSw";
            ControllersSw.Tag = "Upper-ControllersSw";
            BusSendsSw.Tag = "Both-BusSendsw";
            OutputEqDynSw.Tag = "Both-OutDynEqSw";
            BusToMatrixSw.Tag = "Both-BusToMtxSw";
            BusMasterSw.Tag = "Both-BusMstSw";
            InputDynSw.Tag = "Lower-InDynSw";
            OutputDynSw.Tag = "Lower-OutDynSw";
            OutputMtxSw.Tag = "Lower-MatrixSendsSw";
            VcaMastSw.Tag = "Lower-VcaMstSw";
            ClrSoloSw.Tag = "ClrSoloSw";
            ClearSw.Tag = "ClearSw";
            // Uses the shared StoreSwString constant rather than a literal, so this tag follows
            // whatever value IStratComms defines.
            AutoStoreSw.Tag = VirtualSiInterface.IStratComms.StoreSwString;
            AutoPreviewSw.Tag = "AutoPreviewSw";
            AutoRecallSw.Tag = "AutoRecallSw";
            AutoNextSw.Tag = "AutoNextSw";
            UpperScrollUpSw.Tag = "UpperScrollUpSw";
            UpperScrollDownSw.Tag = "UpperScrollDownSw";
            LowerScrollUpSw.Tag = "LowerScrollUpSw";
            LowerScrollDownSw.Tag = "LowerScrollDownSw";
            AltFnSw.Tag = "AltFnSw";
            GEQSw.Tag = "GeqSw";
            GEQRightSw.Tag = "GeqRightSw";
            GEQLeftSw.Tag = "GeqLeftSw";
            SetupSw.Tag = "SetupSw";

            // Left bay inputs, then right bay inputs, then the centre bay outputs.
            FaderStrip[] strips = {
                faderStripL01, faderStripL02, faderStripL03, faderStripL04,
                faderStripL05, faderStripL06, faderStripL07, faderStripL08,
                faderStripL09, faderStripL10, faderStripL11, faderStripL12,
                faderStripL13, faderStripL14, faderStripL15, faderStripL16,
                faderStripR01, faderStripR02, faderStripR03, faderStripR04,
                faderStripR05, faderStripR06, faderStripR07, faderStripR08,
                faderStripC01, faderStripC02, faderStripC03, faderStripC04,
                faderStripC05, faderStripC06, faderStripC07, faderStripC08,
                faderStripC09, faderStripC10, faderStripC11, faderStripC12
            };
            // The order of the list above sets each strip's index in SiFaderStripArray: L01 to L16
            // take 0 to 15, R01 to R08 take 16 to 23, and C01 to C12 take 24 to 35.
            // MainFormSi2_Loaded assigns bay and slot from these indices, so reordering the list
            // changes every strip's slot.
            for (int i = 0; i < strips.Length; i++) {
                VirtualSiInterface.SiFaderStripArray[i] = strips[i];
            }

            ucUpperEncoders[] encoders = {
                upperEncoderSection1, upperEncoderSection2, upperEncoderSection3,
                upperEncoderSection4, upperEncoderSection5, upperEncoderSection6,
                upperEncoderSection7, upperEncoderSection8, upperEncoderSection9,
                upperEncoderSection10, upperEncoderSection11, upperEncoderSection12
            };
            for (int i = 0; i < encoders.Length; i++) {
                VirtualSiInterface.UpperEncoderSectionArray[i] = encoders[i];
            }

            // Called only after both registration loops have filled the shared arrays.
            VirtualSiInterface.SetFaderStripTagNames();

            // When the flag is false the block is skipped, and the GEQ buttons keep the visibility
            // set in XAML.
            if (m_bShowGEQ) {
                Visibility visibility = m_bShowGEQ ? Visibility.Visible : Visibility.Hidden;
                GEQSw.Visibility = visibility;
                GEQLeftSw.Visibility = visibility;
                GEQRightSw.Visibility = visibility;
            }

            this.Loaded += new RoutedEventHandler(MainFormSi2_Loaded);
        }

        /// <summary>
        /// Detaches itself first, so only the first EventBtnUpdated creates and starts a timer;
        /// later updates start nothing.
        /// </summary>
        private void InputEqSw_evBtnUpdated(object sender, EventArgs e) {
            InputEqSw.EventBtnUpdated -= new EventHandler<EventArgs>(InputEqSw_evBtnUpdated);
            timerDelayEnable = new DispatcherTimer();
            timerDelayEnable.Tick += new EventHandler(timerDelayEnable_Tick);
            // The TimeSpan arguments are hours, minutes and seconds, giving a ten second wait
            // before controls are connected.
            timerDelayEnable.Interval = new TimeSpan(0, 0, 10);
            timerDelayEnable.Start();
        }

        private void MainFormSi2_Loaded(object sender, RoutedEventArgs e) {
            // Unsubscribing here makes the body run once, even if the control raises Loaded again
            // after being removed and re-added to the visual tree.
            this.Loaded -= new RoutedEventHandler(MainFormSi2_Loaded);

            // Indices 0 to 23 are all marked as Left bay inputs, including the right bay strips.
            // For example, R01 at index 16 gets Bay Left and Slot 16.
            for (int slot = 0; slot <= 23; slot++) {
                FaderStrip strip = VirtualSiInterface.SiFaderStripArray[slot];
                strip.Bay = EBay.Left;
                strip.Slot = (ushort)slot;
                strip.IsInputStrip = true;
            }

            // Centre strips are numbered from zero within their bay. Index 24 (C01) gets Slot 0,
            // and index 35 (C12) gets Slot 11.
            for (int index = 24; index <= 35; index++) {
                FaderStrip strip = VirtualSiInterface.SiFaderStripArray[index];
                strip.Bay = EBay.Centre;
                strip.Slot = (ushort)(index - 24);
                strip.IsInputStrip = false;
            }

            // Removing the handler before adding it keeps at most one subscription, even if this
            // code runs with the handler already attached.
            InputEqSw.EventBtnUpdated -= new EventHandler<EventArgs>(InputEqSw_evBtnUpdated);
            InputEqSw.EventBtnUpdated += new EventHandler<EventArgs>(InputEqSw_evBtnUpdated);
        }

        private void SwitchDown(object sender, MouseButtonEventArgs e) {
            // Acts only when the sender is the LexiconsSw button; any other sender leaves the
            // touchscreen alone.
            if (sender == (object)LexiconsSw) {
                VirtualSiInterface.Touchscreen.Show();
            }
        }

        private void SwitchUp(object sender, MouseButtonEventArgs e) {
        }

        private void timerDelayEnable_Tick(object sender, EventArgs e) {
            // Stopping the timer and detaching the handler make the enable a single event.
            // ConnectControls is set true once, and nothing here restarts the timer.
            timerDelayEnable.Stop();
            timerDelayEnable.Tick -= new EventHandler(timerDelayEnable_Tick);
            VirtualSiInterface.ConnectControls = true;
        }
    }
}
