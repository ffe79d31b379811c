/*
 * Event data holding a string and an int index, both set by the constructor and writable
 * afterwards.
 */
namespace VCommon
{
	using System;

	/// <summary>
	/// Summary description for StringIndexEventArgs.
	/// </summary>
	public class StringIndexEventArgs : EventArgs
	{
		public StringIndexEventArgs(string data, int index)
		{
			this.data = data;
			this.index = index;
		}
		public string data {get; set;}
		public int index {get; set;}
	}
}
