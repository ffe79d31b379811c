/*
 * Event data carrying a type byte, a data byte and an int index, all set by the constructor and
 * writable afterwards.
 */
namespace VCommon
{
	using System;

	/// <summary>
	/// Summary description for BytePairExEventArgs.
	/// </summary>
	public class BytePairExEventArgs : EventArgs
	{
		public BytePairExEventArgs(byte type, byte data, int index)
		{
			this.type = type;
			this.data = data;
			this.index = index;
		}
		public byte type {get; set;}
		public byte data {get; set;}
		public int index {get; set;}
	}
}
