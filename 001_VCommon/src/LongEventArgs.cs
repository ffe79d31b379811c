namespace VCommon
{
	using System;

	/// <summary>
	/// Summary description for LongEventArgs.
	/// </summary>
	public class LongEventArgs : EventArgs
	{
		public LongEventArgs(long data)
		{
			this.data = data;
		}
		public long data {get; set;}
	}
}
