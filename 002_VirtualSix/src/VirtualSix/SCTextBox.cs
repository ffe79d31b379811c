/*
 * Text box fed by string-data events: it caches each display string by slot and always shows only
 * the main-lower slot.
 */
using System.Windows.Controls;
using VCommon;
namespace VirtualSix {
	public class SCTextBox : TextBox {
		string[] textarray = new string[(int)(eDispString.DISPLAY_STRING_NUM)];
		public SCTextBox() {
		}
		#region Event Handlers
		/// <summary>
		/// The index holds the group in its top byte and the slot in bits 8 to 15; other groups are
		/// ignored.
		/// </summary>
		public void ProcessStringData(object sender, StringIndexEventArgs e) {
			eParameterGroup group = (eParameterGroup)(e.index >> 24);
			switch (group) {
				case eParameterGroup.DISPLAY_STRING:
					displayString(e.data, (eDispString)((e.index & 0x0000FF00) >> 8));
					break;
			}
		}
		#endregion Event Handlers
		#region Data Handling
		void displayString(string data, eDispString disp) {
			textarray[(int)disp] = data;
			this.Text = textarray[(int)eDispString.DISPLAY_STRING_MAINLOWER];
		}
		#endregion Data Handling
	}
}
