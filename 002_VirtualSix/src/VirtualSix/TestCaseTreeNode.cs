using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;

namespace VirtualSix
{
	/// <summary>
	/// A node of the Virtual Robot's tree: a test script, or one of its test cases with the statements
	/// it runs. Its text shows its result: green passed, red failed, black not run yet.
	/// </summary>
	public class TestCaseTreeNode : TreeViewItem
	{
		private bool? testCasePassed;

		public TestCaseTreeNode(string name)
		{
			Header = name;
			TestCase = new Queue<TestCaseStatement>();
			TestCasePassed = null;
		}

		/// <summary>
		/// The node this one was added to; null for a script at the top of the tree.
		/// </summary>
		public new TestCaseTreeNode Parent
		{
			get { return base.Parent as TestCaseTreeNode; }
		}

		public Queue<TestCaseStatement> TestCase { get; private set; }

		public bool? TestCasePassed
		{
			get { return testCasePassed; }
			set
			{
				testCasePassed = value;
				Foreground = value == null ? Brushes.Black : (value == true ? Brushes.Green : Brushes.Red);
			}
		}
	}
}
