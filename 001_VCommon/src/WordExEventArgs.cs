/*
 * Event data holding a short value together with an int fader number, both writable after
 * construction.
 */
namespace VCommon
{
	using System;

	/// <summary>
	/// Summary description for WordExEventArgs.
	/// </summary>
	public class WordExEventArgs : EventArgs
	{
		public WordExEventArgs(short data, int faderNumber)
		{
			this.data = data;
			this.faderNumber = faderNumber;
		}
		public short data {get; set;}
		public int faderNumber {get; set;}
	}
}
