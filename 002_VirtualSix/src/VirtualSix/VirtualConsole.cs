/*
 * Holds a nullable console type set by the constructor, plus settable panel and user-control
 * references. It has no logic, so whoever builds a console must assign those properties.
 */
using System;
using System.Windows.Controls;
namespace VirtualSix {
	public class VirtualConsole {
		#region Constructor
		public VirtualConsole(Nullable<MHxD.eConsoleTypes> conType) {
			this.ConsoleType = conType;
		}
		#endregion
		#region Properties
		public Nullable<MHxD.eConsoleTypes> ConsoleType {
			get;
			set;
		}
		public Panel PanelCentreSection {
			get;
			set;
		}
		public Panel PanelConsole {
			get;
			set;
		}
		public Panel PanelLeftSection {
			get;
			set;
		}
		public Panel PanelRightSection {
			get;
			set;
		}
		public UserControl UserControlConsole {
			get;
			set;
		}
		#endregion
	}
}
