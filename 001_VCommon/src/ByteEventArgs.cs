namespace VCommon
{
	using System;

	/// <summary>
	/// Summary description for ByteEventArgs.
	/// </summary>
	public class ByteEventArgs : EventArgs
	{
		public ByteEventArgs(byte data)
		{
			this.data = data;
		}
		public byte data {get; set;}
	}
}
