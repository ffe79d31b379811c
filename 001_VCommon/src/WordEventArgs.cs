namespace VCommon
{
	using System;

	/// <summary>
	/// Summary description for WordEventArgs.
	/// </summary>
	public class WordEventArgs : EventArgs
	{
		public WordEventArgs(short data)
		{
			this.data = data;
		}
		public short data {get; set;}
	}
}
