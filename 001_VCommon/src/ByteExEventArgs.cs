namespace VCommon
{
	using System;

	/// <summary>
	/// Summary description for ByteExEventArgs.
	/// </summary>
	public class ByteExEventArgs : EventArgs
	{
		public ByteExEventArgs(byte data, int index)
		{
			this.data = data;
			this.index = index;
		}
		public byte data {get; set;}
		public int index {get; set;}
	}
}
