/*
 * Builds the Si 1 console surface: a left input bay of 16 fader strips and the centre section with
 * 12 output fader strips and 12 upper encoder sections; the Si 1 has no right bay. The constructor
 * gives every button its link tag and copies the strips and encoder sections into the shared
 * VirtualSiInterface arrays at the indices the tag tables use (left 0 to 15, centre 24 to 35).
 * When the control first loads, each strip gets its bay, slot and input flag, and the first update
 * of InputEqSw starts a ten second timer whose one tick sets VirtualSiInterface.ConnectControls.
 */
namespace VirtualSix {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;

    /// <summary>
    /// MainFormSi1
    /// </summary>
    public sealed partial class MainFormSi1 : UserControl {

        /// <summary>
        /// The index of the first centre strip in SiFaderStripArray.
        /// </summary>
        private const int CentreIndexFirst = 24;

        /// <summary>
        /// Created on the first InputEqSw update and stopped and detached after its one tick.
        /// </summary>
        private DispatcherTimer timerDelayEnable;

        /// <summary>
        /// If false, the GEQ buttons are hidden.
        /// </summary>
        private bool m_bShowGEQ = true;

        public MainFormSi1() {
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

            FaderStrip[] leftStrips = {
                faderStripL01, faderStripL02, faderStripL03, faderStripL04,
                faderStripL05, faderStripL06, faderStripL07, faderStripL08,
                faderStripL09, faderStripL10, faderStripL11, faderStripL12,
                faderStripL13, faderStripL14, faderStripL15, faderStripL16
            };
            for (int i = 0; i < leftStrips.Length; i++) {
                VirtualSiInterface.SiFaderStripArray[i] = leftStrips[i];
            }

            FaderStrip[] centreStrips = {
                faderStripC01, faderStripC02, faderStripC03, faderStripC04,
                faderStripC05, faderStripC06, faderStripC07, faderStripC08,
                faderStripC09, faderStripC10, faderStripC11, faderStripC12
            };
            for (int i = 0; i < centreStrips.Length; i++) {
                VirtualSiInterface.SiFaderStripArray[CentreIndexFirst + i] = centreStrips[i];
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

            // Called only after the registration loops have filled the shared arrays.
            VirtualSiInterface.SetFaderStripTagNames();

            Visibility visibility = m_bShowGEQ ? Visibility.Visible : Visibility.Hidden;
            GEQSw.Visibility = visibility;
            GEQLeftSw.Visibility = visibility;
            GEQRightSw.Visibility = visibility;

            this.Loaded += new RoutedEventHandler(MainFormSi1_Loaded);
        }

        private void InputEqSw_evBtnUpdated(object sender, EventArgs e) {
            InputEqSw.EventBtnUpdated -= new EventHandler<EventArgs>(InputEqSw_evBtnUpdated);
            timerDelayEnable = new DispatcherTimer();
            timerDelayEnable.Tick += new EventHandler(timerDelayEnable_Tick);
            timerDelayEnable.Interval = new TimeSpan(0, 0, 10);
            timerDelayEnable.Start();
        }

        private void MainFormSi1_Loaded(object sender, RoutedEventArgs e) {
            this.Loaded -= new RoutedEventHandler(MainFormSi1_Loaded); // just load once

            // The bay each strip belongs to, its index within the bay, and whether it is an input
            // or an output strip.
            for (int slot = 0; slot < 16; slot++) {
                FaderStrip strip = VirtualSiInterface.SiFaderStripArray[slot];
                strip.Bay = EBay.Left;
                strip.Slot = (ushort)slot;
                strip.IsInputStrip = true;
            }
            for (int slot = 0; slot < 12; slot++) {
                FaderStrip strip = VirtualSiInterface.SiFaderStripArray[CentreIndexFirst + slot];
                strip.Bay = EBay.Centre;
                strip.Slot = (ushort)slot;
                strip.IsInputStrip = false;
            }

            InputEqSw.EventBtnUpdated -= new EventHandler<EventArgs>(InputEqSw_evBtnUpdated);
            InputEqSw.EventBtnUpdated += new EventHandler<EventArgs>(InputEqSw_evBtnUpdated);
        }

        private void SwitchDown(object sender, MouseButtonEventArgs e) {
            if (sender == (object)LexiconsSw) {
                VirtualSiInterface.Touchscreen.Show();
            }
        }

        private void timerDelayEnable_Tick(object sender, EventArgs e) {
            timerDelayEnable.Stop();
            timerDelayEnable.Tick -= new EventHandler(timerDelayEnable_Tick);
            VirtualSiInterface.ConnectControls = true;
        }
    }
}
