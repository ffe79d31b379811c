/*
 * Edit dialog for one module's patch settings: a label and a logical connection range. The
 * constructor fills the card-type combo box from ECardType. Assigning PatchConfig copies the
 * settings into the controls, turning stored 0-based positions into 1-based ones. OK checks the
 * two range boxes, writes back any changed value in 0-based form, and sets DialogResult to whether
 * anything changed. PatchConfig must be assigned before OK is clicked, because the OK handler
 * reads and writes its members.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace VirtualSix{
    /// <summary>
    /// Interaction logic for moduleeditor.xaml
    /// </summary>
    public partial class ModuleEditor : Window{
        /// <summary>
        /// The OK handler writes edits straight into the config held here rather than into a
        /// separate copy.
        /// </summary>
        private PatchConfig _PatchConfig;

        public ModuleEditor(){
            InitializeComponent();

            // One TextBlock per enum member; the Tag keeps the integer value so a selected item
            // can be mapped back to its card type.
            foreach (ECardType enumCardType in Enum.GetValues(typeof(ECardType))) {
                TextBlock tbCardType = new TextBlock();

                tbCardType.Tag = (int)enumCardType;

                switch (enumCardType) {
                    case ECardType.E_CARD_TYPE_HDSP_MADI: { tbCardType.Text = "HDSP MADI"; } break;
                    case ECardType.E_CARD_TYPE_HDSPe_MADI: { tbCardType.Text = "HDSPe MADI"; } break;
                    case ECardType.E_CARD_TYPE_HDSP_AES_32: { tbCardType.Text = "HDSP AES-32"; } break;
                    case ECardType.E_CARD_TYPE_HDSPe_AES: { tbCardType.Text = "HDSPe AES"; } break;
                    case ECardType.E_CARD_TYPE_Invalid: { tbCardType.Text = "(select)"; } break;
                }

                // Only members given a display name above are added, each inserted at the index
                // equal to its integer value.
                if (string.IsNullOrEmpty(tbCardType.Text) == false) {
                    comboBoxCardType.Items.Insert((int)enumCardType, tbCardType);
                }

                // Runs on every pass, so the first item is selected once the loop ends.
                comboBoxCardType.SelectedIndex = 0;
            }

            // Each logical IO type gets a TextBlock label tagged with its integer value, in the
            // same way as the card types.
            foreach (nsIOModuleDatabase.ELogicalIOType enumLogicalIOType in Enum.GetValues(typeof(nsIOModuleDatabase.ELogicalIOType))) {
                TextBlock tbLogicalIOType = new TextBlock();

                tbLogicalIOType.Tag = (int)enumLogicalIOType;

                switch (enumLogicalIOType) {
                    case nsIOModuleDatabase.ELogicalIOType.E_LOGICAL_IO_TYPE_MIC_INPUT: { tbLogicalIOType.Text = "Mic Input"; } break;
                    case nsIOModuleDatabase.ELogicalIOType.E_LOGICAL_IO_TYPE_STEREO_LINE_INPUT: { tbLogicalIOType.Text = "Stereo Line Input"; } break;
                    case nsIOModuleDatabase.ELogicalIOType.E_LOGICAL_IO_TYPE_DIGITAL_INPUT: { tbLogicalIOType.Text = "Digital Input"; } break;
                    case nsIOModuleDatabase.ELogicalIOType.E_LOGICAL_IO_TYPE_BUS_OUTPUT: { tbLogicalIOType.Text = "Bus Output"; } break;
                    case nsIOModuleDatabase.ELogicalIOType.E_LOGICAL_IO_TYPE_MAIN_OUTPUT: { tbLogicalIOType.Text = "Main Output"; } break;
                    case nsIOModuleDatabase.ELogicalIOType.E_LOGICAL_IO_TYPE_MONITOR_OUTPUT: { tbLogicalIOType.Text = "Monitor Output"; } break;
                    case nsIOModuleDatabase.ELogicalIOType.E_LOGICAL_IO_TYPE_MATRIX_OUTPUT: { tbLogicalIOType.Text = "Matrix Output"; } break;
                    case nsIOModuleDatabase.ELogicalIOType.E_LOGICAL_IO_TYPE_DIGITAL_OUTPUT: { tbLogicalIOType.Text = "Digital Output"; } break;
                    case nsIOModuleDatabase.ELogicalIOType.E_LOGICAL_IO_TYPE_NULL: { tbLogicalIOType.Text = "(null)"; } break;
                    case nsIOModuleDatabase.ELogicalIOType.E_LOGICAL_IO_TYPE_INVALID: { tbLogicalIOType.Text = "(select)"; } break;
                }
            }
        }

        public PatchConfig PatchConfig {
            get { return _PatchConfig; }
            set {
                _PatchConfig = value;

                textBoxModuleDescription.Text = _PatchConfig.ModuleLabel;

                // Stored positions are 0-based and shown 1-based; for example, a stored 0 appears
                // as "1" in the text box and on the scroll bar.
                ushort uConnectionInStart = (ushort)(_PatchConfig.LogicalConnectionStartingPosition + 1);
                // An empty format string gives the default numeric format.
                textBoxConnectionInStart.Text = uConnectionInStart.ToString("");
                scrollBarInRangeStart.Value = uConnectionInStart;

                ushort uConnectionInEnd = (ushort)(_PatchConfig.LogicalConnectionEndingPosition + 1);
                textBoxConnectionInEnd.Text = uConnectionInEnd.ToString("");
                scrollBarInRangeEnd.Value = uConnectionInEnd;
            }
        }

        /// <summary>
        /// Leaves _PatchConfig untouched and DialogResult unset.
        /// </summary>
        private void buttonCancel_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e) {
            ushort uParsedConnection;
            // Both boxes must parse as ushort. For example, "", "-1" or "70000" shows the message
            // and keeps the dialog open. The parsed value is discarded, and the text is converted
            // again below.
            if (!ushort.TryParse(textBoxConnectionInStart.Text, out uParsedConnection) || !ushort.TryParse(textBoxConnectionInEnd.Text, out uParsedConnection)) {
                MessageBox.Show("Please enter a valid connection position.");
                return;
            }

            // Becomes true if any of the three settings differs from the stored value.
            bool bPatchConfigHasChanged = false;

            if (_PatchConfig.ModuleLabel != textBoxModuleDescription.Text) {
                _PatchConfig.ModuleLabel = textBoxModuleDescription.Text;
                bPatchConfigHasChanged = true;
            }

            // Converts the 1-based entry back to 0-based; for example, "5" is stored as 4. An
            // entry of "0" wraps to 65535 under default unchecked arithmetic.
            ushort uConnectionInStart = Convert.ToUInt16(textBoxConnectionInStart.Text);
            uConnectionInStart--;
            if (_PatchConfig.LogicalConnectionStartingPosition != uConnectionInStart) {
                _PatchConfig.LogicalConnectionStartingPosition = uConnectionInStart;
                bPatchConfigHasChanged = true;
            }

            ushort uConnectionInEnd = Convert.ToUInt16(textBoxConnectionInEnd.Text);
            uConnectionInEnd--;
            if (_PatchConfig.LogicalConnectionEndingPosition != uConnectionInEnd) {
                _PatchConfig.LogicalConnectionEndingPosition = uConnectionInEnd;
                bPatchConfigHasChanged = true;
            }

            // With no change, DialogResult is false even though OK was pressed, so the caller can
            // skip saving.
            DialogResult = bPatchConfigHasChanged;
            this.Close();
        }
    }
}
