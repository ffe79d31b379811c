using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using nsAudioPatchMatrix;

namespace VirtualSix
{
    public class CardSlot                                           /// IO Card & Panel
    {
        public int SlotPosition { get; set; }                       /// Card Position within Frame
        internal IOModule[] IoModule { get; set; }                  /// Internal Representation
        public int CurrentModule { get; set; }                      /// Currently displayed Module
        public Button button { get; set; }                          /// Button to Display this Panel  
        public TextBox label { get; set; }                          /// Card Name for this Panel / Card
        public TextBox[] ModuleLabel { get; set; }                  /// Display Labels for each I/O Group
        public bool Populated { get; set; }                         /// Flag set if a Card is in this slot
        internal TriLedSwitch[] ModuleSwitch { get; set; }            /// Switch for each Module within a Card

        private bool selected;                                      /// Flag Set when this Panel is displayed
        public bool Selected
        {
            get => selected;
            set
            {
                selected = value;
                button.Foreground = (selected) ? new SolidColorBrush(Colors.White) : new SolidColorBrush(Colors.Gray);
            }
        }

        public void HandleConfigUpdate(PatchConfig patchConfig)
        {
            if (SlotPosition > 0) label.Text = $"Populated";

            if (selected) IoModule[patchConfig.ModuleIndex].HandleConfigUpdate(patchConfig);

            Populated = true;
        }

        public CardSlot()
        {
          
            IoModule = new IOModule[Patching.ModulesPerCard];
            for (int m = 0; m < Patching.ModulesPerCard; m++) IoModule[m] = new IOModule();

            ModuleLabel = new TextBox[Patching.ModulesPerCard];
        }
    }
}
