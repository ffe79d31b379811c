namespace VCommon
{
	using System;

	/// <summary>
	/// Summary description for LongExEventArgs.
	/// </summary>
	public class LongExEventArgs : EventArgs
	{
		public LongExEventArgs(long data, int index)
		{
			this.data = data;
			this.index = index;
		}
		public long data {get; set;}
		public int index {get; set;}
	}
}
