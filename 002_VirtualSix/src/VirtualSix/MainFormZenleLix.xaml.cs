/*
 * Builds the compact console surface for the 16, 24 and 32 fader models: as many channel fader
 * strips as the model has layer faders, then the LR and mono master strips, the section switches,
 * the monitor encoder and the fat channel. Each strip is stored in IStratComms.FaderStripArray at
 * its slot and given that slot's names from the strategy's tag tables, so the engine's fader, LED
 * and encoder callbacks for the slot reach the strip's controls.
 */
using System.Windows;
using System.Windows.Controls;
using MHxD;

namespace VirtualSix
{
    public sealed partial class MainFormZenleLix : UserControl
    {
        /// <summary>
        /// Where a slot's entries start in StratCommsZenleLix's tables: its on switch is
        /// SwitchTags[slot], its select and solo switches follow at these offsets, and its fader
        /// glow is LedTags[FaderGlowFirst + slot].
        /// </summary>
        private const int SelSwFirst = 32;
        private const int SoloSwFirst = 64;
        private const int FaderGlowFirst = 214;

        /// <summary>
        /// The slots of the LR and mono master strips, after the 30 channel slots.
        /// </summary>
        private const int MasterLrSlot = 30;
        private const int MasterMonoSlot = 31;

        /// <summary>
        /// The monitor level encoder in EncoderTags.
        /// </summary>
        private const int MonitorEncoder = 59;

        public MainFormZenleLix()
        {
            InitializeComponent();

            IStratComms stratComms = VirtualSiInterface.IStratComms;

            int layerFaders = VirtualSiInterface.GetLayerFaderCountFromConsoleType(VirtualSiInterface.ConsoleType);
            for (int slot = 0; slot < layerFaders; slot++)
            {
                AddFaderStrip(slot).vConfigure(stratComms.FaderTags[slot], stratComms.SwitchTags[slot],
                    stratComms.SwitchTags[SelSwFirst + slot], stratComms.SwitchTags[SoloSwFirst + slot],
                    stratComms.EncoderTags[slot], stratComms.LedTags[FaderGlowFirst + slot]);
            }

            // The masters have no solo switch and no encoder.
            for (int slot = MasterLrSlot; slot <= MasterMonoSlot; slot++)
            {
                ZenleLixFaderStrip strip = AddFaderStrip(slot);
                strip.vConfigure(stratComms.FaderTags[slot], stratComms.SwitchTags[slot],
                    stratComms.SwitchTags[SelSwFirst + slot], null, stratComms.LedTags[FaderGlowFirst + slot]);
                strip.Rotary_viewbox.Visibility = Visibility.Hidden;
                strip.channelLabel.Content = (slot == MasterLrSlot) ? "LR" : "Mono";
            }

            // The section switches by SwitchTags index, in the colours ZenleLixViewModel lights them.
            AddSwitches(94, 95, eLedColours.TRI_SW_COLOUR_WHITE, eLedColours.TRI_SW_COLOUR_RED);      // fader layers In A, In B
            AddSwitches(96, 97, eLedColours.TRI_SW_COLOUR_WHITE);                                     // fader layers bus, matrix
            AddSwitches(98, 99, eLedColours.TRI_SW_COLOUR_RED, eLedColours.TRI_SW_COLOUR_YELLOW);     // fader layers GEQ low, high
            AddSwitches(100, 104, eLedColours.TRI_SW_COLOUR_RED);                                     // mute setup, mute groups 1 to 4
            AddSwitches(105, 107, eLedColours.TRI_SW_COLOUR_WHITE);                                   // global gain, filter, pan
            AddSwitches(108, 121, eLedColours.TRI_SW_COLOUR_YELLOW);                                  // follow bus 1 to 14
            AddSwitches(122, 125, eLedColours.TRI_SW_COLOUR_ORANGE);                                  // follow matrix 1 to 4
            AddSwitches(126, 129, eLedColours.TRI_SW_COLOUR_BLUE);                                    // follow lexicon 1 to 4
            AddSwitches(145, 145, eLedColours.TRI_SW_COLOUR_WHITE);                                   // alt
            AddSwitches(146, 146, eLedColours.TRI_SW_COLOUR_RED);                                     // clear solo
            AddSwitches(147, 147, eLedColours.TRI_SW_COLOUR_WHITE);                                   // clear

            monitorEncoder.Tag = stratComms.EncoderTags[MonitorEncoder];
        }

        /// <summary>
        /// Adds a fader strip and registers it in the strategy's FaderStripArray at its slot.
        /// </summary>
        private ZenleLixFaderStrip AddFaderStrip(int slot)
        {
            var strip = new ZenleLixFaderStrip();
            panelFaderStrips.Children.Add(strip);
            VirtualSiInterface.IStratComms.FaderStripArray[slot] = strip;
            VirtualSiInterface.IStratComms.SetFaderStripSlotNumber(slot, slot);
            return strip;
        }

        private void AddSwitches(int firstIndex, int lastIndex, params eLedColours[] colours)
        {
            for (int i = firstIndex; i <= lastIndex; i++)
            {
                FatRemoteControl.AddSwitch(panelSwitches, i, colours);
            }
        }
    }
}
