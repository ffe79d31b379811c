namespace VCommon
{
	using System;

	/// <summary>
	/// Summary description for BytePairEventArgs.
	/// </summary>
	public class BytePairEventArgs : EventArgs
	{
		public BytePairEventArgs(byte type, byte data)
		{
			this.type = type;
			this.data = data;
		}
		public byte type {get; set;}
		public byte data {get; set;}
	}
}
