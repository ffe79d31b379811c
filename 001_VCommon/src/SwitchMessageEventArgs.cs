/*
 * Event data with one bool flag, set at construction and writable afterwards.
 */
namespace VCommon
{
	using System;

	public class SwitchMessageEventArgs : EventArgs
	{
		#region Constructors
		public SwitchMessageEventArgs(bool switchDown)
		{
			SwitchDown = switchDown;
		}
		#endregion

		#region Public properties
		public bool SwitchDown { get; set; }
		#endregion
	}
}
