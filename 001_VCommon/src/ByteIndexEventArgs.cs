namespace VCommon
{
	using System;

	/// <summary>
	/// Summary description for ByteIndexEventArgs.
	/// </summary>
	public class ByteIndexEventArgs : EventArgs
	{
		public ByteIndexEventArgs(byte data, int index)
		{
			this.data = data;
			this.index = index;
		}
		public byte data {get; set;}
		public int index {get; set;}
	}
}
