/*
 * Builds the console surface, gives each switch a string Tag as its name, and stores the fader
 * strips and upper encoder sections in shared arrays on VirtualSiInterface. The constructor fills
 * those arrays and the tags. The first Loaded event then sets each stored strip's bay, its slot
 * within that bay and whether it is an input strip, and subscribes to the input EQ switch's update
 * event. The first such update starts a one-shot ten-second DispatcherTimer, and its tick sets
 * VirtualSiInterface.ConnectControls to true. Pressing the Lexicons switch shows the shared
 * touchscreen.
 */
#region using
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

#endregion

namespace VirtualSix
{
	public sealed partial class MainFormSi3 : UserControl
	{
		#region Bool Flags

		private Boolean m_bShowGEQ = true;		// if false, view GEQ is not visible or clickable

        /// <summary>
        /// Created by the first InputEqSw update and stopped after one tick, so it holds at most
        /// one pending ten-second delay.
        /// </summary>
        private DispatcherTimer timerDelayEnable;
		#endregion

		public MainFormSi3()
		{
			this.InitializeComponent();

			#region switch tag initializations

			// Set all the Switch Names here in case we want to change them.  You can see here all switches and its current name (Tag)
			IsolateSwL.Tag = "E-IsolateSwL";

			// Right-side switches below repeat this block with the same tag strings, ending in R
			// instead of L, so each side is named separately.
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
			// This control is tagged as the filter-to-gate switch, so any code that finds switches
			// by Tag sees it under that name and not as Info.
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

			// Takes its tag from the shared IStratComms.StoreSwString instead of a literal, so it
			// always equals that value wherever else it is used.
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


			// right side
			IsolateSwR.Tag = "E-IsolateSwR";

			DynSwR.Tag = "CM-DynSwR";
			EqSwR.Tag = "CM-EqSwR";
			Bus1_12SwR.Tag = "CM-Bus1-12SwR";
			Bus13_24SwR.Tag = "CM-Bus13-24SwR";
			AuxPreSwR.Tag = "CM-AuxPreSwR";

			V48SwR.Tag = "E-V48SwR";
			PhaseSwR.Tag = "E-PhaseSwR";
			DelaySwR.Tag = "E-DelaySwR";
			FiltersSwR.Tag = "E-FiltersSwR";
			GateSwR.Tag = "E-GateSwR";
			CompSwR.Tag = "E-CompSwR";
			InfoSwR.Tag = "E-FiltToGateSwR";
			EqInSwR.Tag = "E-EqSwR";
			InsertSwR.Tag = "E-InsertSwR";

			LRMixSwR.Tag = "E-LRMixSwR";
			CMixSwR.Tag = "E-CMixSwR";
			LCRMixSwR.Tag = "E-LCRMixSwR";

			GMGainSwR.Tag = "GM-GainSwR";
			GMFiltSwR.Tag = "GM-FiltSwR";
			GMGateSwR.Tag = "GM-GateSwR";
			GMCompSwR.Tag = "GM-CompSwR";
			GMEqSwR.Tag = "GM-EqSwR";
			GMPanSwR.Tag = "GM-PanSwR";
			GMBus1_8SwR.Tag = "GM-Bus1_8SwR";
			GMBus9_16SwR.Tag = "GM-Bus9_16SwR";
			GMBuss17_24SwR.Tag = "GM-Buss17_24SwR";

			ScrollUpSwR.Tag = "ScrollUpSwR";
			ScrollDownSwR.Tag = "ScrollDownSwR";

			EncodersFlwSwR.Tag = "FollowEncSwR";
			FadersFlwSwR.Tag = "FollowFdrSwR";

			LayerRbayA.Tag = "LayerRbayA";
			LayerRbayB.Tag = "LayerRbayB";
			LayerRbayC.Tag = "LayerRbayC";
			LayerRbayD.Tag = "LayerRbayD";

			#endregion

			// initialize fader strips array from silicon to properly facilitate the control connections
			VirtualSiInterface.SiFaderStripArray[0] = faderStripL01;
			// Left bay strips use indices 0 to 15, centre strips start at 24 and right strips
			// start at 36. MainFormSi3_Loaded uses the same ranges to assign bays and slots.
			VirtualSiInterface.SiFaderStripArray[1] = faderStripL02;
			VirtualSiInterface.SiFaderStripArray[2] = faderStripL03;
			VirtualSiInterface.SiFaderStripArray[3] = faderStripL04;
			VirtualSiInterface.SiFaderStripArray[4] = faderStripL05;
			VirtualSiInterface.SiFaderStripArray[5] = faderStripL06;
			VirtualSiInterface.SiFaderStripArray[6] = faderStripL07;
			VirtualSiInterface.SiFaderStripArray[7] = faderStripL08;
			VirtualSiInterface.SiFaderStripArray[8] = faderStripL09;
			VirtualSiInterface.SiFaderStripArray[9] = faderStripL10;
			VirtualSiInterface.SiFaderStripArray[10] = faderStripL11;
			VirtualSiInterface.SiFaderStripArray[11] = faderStripL12;
			VirtualSiInterface.SiFaderStripArray[12] = faderStripL13;
			VirtualSiInterface.SiFaderStripArray[13] = faderStripL14;
			VirtualSiInterface.SiFaderStripArray[14] = faderStripL15;
			VirtualSiInterface.SiFaderStripArray[15] = faderStripL16;

			VirtualSiInterface.SiFaderStripArray[24 + 0] = faderStripC01;
			VirtualSiInterface.SiFaderStripArray[24 + 1] = faderStripC02;
			VirtualSiInterface.SiFaderStripArray[24 + 2] = faderStripC03;
			VirtualSiInterface.SiFaderStripArray[24 + 3] = faderStripC04;
			VirtualSiInterface.SiFaderStripArray[24 + 4] = faderStripC05;
			VirtualSiInterface.SiFaderStripArray[24 + 5] = faderStripC06;
			VirtualSiInterface.SiFaderStripArray[24 + 6] = faderStripC07;
			VirtualSiInterface.SiFaderStripArray[24 + 7] = faderStripC08;
			VirtualSiInterface.SiFaderStripArray[24 + 8] = faderStripC09;
			VirtualSiInterface.SiFaderStripArray[24 + 9] = faderStripC10;
			VirtualSiInterface.SiFaderStripArray[24 + 10] = faderStripC11;
			VirtualSiInterface.SiFaderStripArray[24 + 11] = faderStripC12;
			
			VirtualSiInterface.SiFaderStripArray[36 + 0] = faderStripR01;
			VirtualSiInterface.SiFaderStripArray[36 + 1] = faderStripR02;
			VirtualSiInterface.SiFaderStripArray[36 + 2] = faderStripR03;
			VirtualSiInterface.SiFaderStripArray[36 + 3] = faderStripR04;
			VirtualSiInterface.SiFaderStripArray[36 + 4] = faderStripR05;
			VirtualSiInterface.SiFaderStripArray[36 + 5] = faderStripR06;
			VirtualSiInterface.SiFaderStripArray[36 + 6] = faderStripR07;
			VirtualSiInterface.SiFaderStripArray[36 + 7] = faderStripR08;
			VirtualSiInterface.SiFaderStripArray[36 + 8] = faderStripR09;
			VirtualSiInterface.SiFaderStripArray[36 + 9] = faderStripR10;
			VirtualSiInterface.SiFaderStripArray[36 + 10] = faderStripR11;
			VirtualSiInterface.SiFaderStripArray[36 + 11] = faderStripR12;
			VirtualSiInterface.SiFaderStripArray[36 + 12] = faderStripR13;
			VirtualSiInterface.SiFaderStripArray[36 + 13] = faderStripR14;
			VirtualSiInterface.SiFaderStripArray[36 + 14] = faderStripR15;
			VirtualSiInterface.SiFaderStripArray[36 + 15] = faderStripR16;
			
			// initialize 12 encoder strips array from silicon to properly facilitate the control connections
			VirtualSiInterface.UpperEncoderSectionArray[0] = upperEncoderSection1 as ucUpperEncoders;
			// The 'as' cast stores null in a slot if that section is not a ucUpperEncoders,
			// instead of throwing.
			VirtualSiInterface.UpperEncoderSectionArray[1] = upperEncoderSection2 as ucUpperEncoders;
			VirtualSiInterface.UpperEncoderSectionArray[2] = upperEncoderSection3 as ucUpperEncoders;
			VirtualSiInterface.UpperEncoderSectionArray[3] = upperEncoderSection4 as ucUpperEncoders;
			VirtualSiInterface.UpperEncoderSectionArray[4] = upperEncoderSection5 as ucUpperEncoders;
			VirtualSiInterface.UpperEncoderSectionArray[5] = upperEncoderSection6 as ucUpperEncoders;
			VirtualSiInterface.UpperEncoderSectionArray[6] = upperEncoderSection7 as ucUpperEncoders;
			VirtualSiInterface.UpperEncoderSectionArray[7] = upperEncoderSection8 as ucUpperEncoders;
			VirtualSiInterface.UpperEncoderSectionArray[8] = upperEncoderSection9 as ucUpperEncoders;
			VirtualSiInterface.UpperEncoderSectionArray[9] = upperEncoderSection10 as ucUpperEncoders;
			VirtualSiInterface.UpperEncoderSectionArray[10] = upperEncoderSection11 as ucUpperEncoders;
			VirtualSiInterface.UpperEncoderSectionArray[11] = upperEncoderSection12 as ucUpperEncoders;

			// Called only after every fader strip and encoder section above has been stored in the
			// shared arrays.
			VirtualSiInterface.SetFaderStripTagNames();

			// m_bShowGEQ starts as true and nothing here changes it, so the three GEQ switches are
			// made Visible during construction.
			if (m_bShowGEQ) // if enabled visibale and we want the GEQ Control Visible
			{
				Visibility vis;
				if (m_bShowGEQ) vis = Visibility.Visible;
				else vis = Visibility.Hidden;

				GEQSw.Visibility = vis;
				GEQLeftSw.Visibility = vis;
				GEQRightSw.Visibility = vis;
			}

			// Strip bay and slot setup waits for Loaded, after construction has filled the shared
			// array.
			this.Loaded += MainFormSi3_Loaded;
		}

        /// <summary>
        /// Runs on the first update from InputEqSw. It unsubscribes itself first, so later updates
        /// do not create more timers. TimeSpan(0, 0, 10) is ten seconds.
        /// </summary>
        private void InputEqSw_evBtnUpdated(object sender, EventArgs e)
        {
            InputEqSw.EventBtnUpdated -= InputEqSw_evBtnUpdated;

            timerDelayEnable = new DispatcherTimer();
            timerDelayEnable.Tick += timerDelayEnable_Tick;
            timerDelayEnable.Interval = new TimeSpan(0, 0, 10);
            timerDelayEnable.Start();
        }

		void MainFormSi3_Loaded(object sender, RoutedEventArgs e)
		{
			// WPF can raise Loaded again, for example when the control is added back to the visual
			// tree. Removing the handler keeps the bay setup and event hookup to one run.
			this.Loaded -= MainFormSi3_Loaded; // just load once

			// initialize which bay each fader belongs to, an index within the bay, and whether it's a input or buss/output fader
			for (int i = 0; i < 16; i++)
			{
				VirtualSiInterface.SiFaderStripArray[i].Bay = EBay.Left;
				VirtualSiInterface.SiFaderStripArray[i].Slot = (UInt16)i;
				VirtualSiInterface.SiFaderStripArray[i].IsInputStrip = true;
			}
			// Centre bay: indices 24 to 35 become slots 0 to 11, the only strips marked as not
			// input. For example, index 30 gives slot 30 - 24 = 6.
			for (int i = 24; i < 36; i++)
			{
				VirtualSiInterface.SiFaderStripArray[i].Bay = EBay.Centre;
				VirtualSiInterface.SiFaderStripArray[i].Slot = (UInt16)(i - 24);
				VirtualSiInterface.SiFaderStripArray[i].IsInputStrip = false;
			}
			// Right bay: indices 36 to 51 become slots 0 to 15, all input strips. For example,
			// index 40 gives slot 40 - 36 = 4.
			for (int i = 36; i < 52; i++)
			{
				VirtualSiInterface.SiFaderStripArray[i].Bay = EBay.Right;
				VirtualSiInterface.SiFaderStripArray[i].Slot = (UInt16)(i - 36);
				VirtualSiInterface.SiFaderStripArray[i].IsInputStrip = true;
			}

            // Removing the handler before adding it keeps exactly one subscription, even if this
            // code runs again while the handler is still attached.
            InputEqSw.EventBtnUpdated -= InputEqSw_evBtnUpdated;
            InputEqSw.EventBtnUpdated += InputEqSw_evBtnUpdated;
		}

		/// <summary>
		/// Only a press on the Lexicons switch does anything here. A press from any other sender is
		/// ignored.
		/// </summary>
		void SwitchDown(object sender, MouseButtonEventArgs e)
		{
			if (sender == LexiconsSw)
				VirtualSiInterface.Touchscreen.Show();
		}


        /// <summary>
        /// DispatcherTimer raises Tick on the UI thread. Stopping the timer and removing the
        /// handler makes the tick act once, so ConnectControls is set once, ten seconds after the
        /// first InputEqSw update.
        /// </summary>
        private void timerDelayEnable_Tick(object sender, EventArgs e)
        {
            timerDelayEnable.Stop();
            timerDelayEnable.Tick -= timerDelayEnable_Tick;
            VirtualSiInterface.ConnectControls = true;
        }
        
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
		}
	}
}
