using System;
using System.Windows;
namespace VirtualSix {
	/// <summary>
	/// This is the EntryPoint class. It handles bootstrapping the application using the 
	/// SingleInstanceManager class and providing the Main method for the application.
	/// </summary>
	[Serializable]
	public class EntryPoint {
		[STAThread]
		public static
			void Main(string[] args) {
			SingleInstanceManager manager = new SingleInstanceManager();
			manager.Run(args);
		}
	}
}
