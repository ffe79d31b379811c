using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;

namespace VirtualSix
{
	/// <summary>
	/// The Virtual Robot panel. It loads a test-case script (the "TestFile" named at start, or one the
	/// user opens) into a tree of test cases, runs them through TestHarness and shows each case's result
	/// and the trace. A script holds one statement a line; blank lines separate its test cases, and a
	/// test case is named after its first line. Statements between If and Else or EndIf are kept only
	/// where the If's console matches, those after Else only where it does not. Capture copies what the
	/// console shows now; Write tests then writes to the trace a statement for each value that has
	/// changed since.
	/// </summary>
	public partial class TestHarnessWindow : UserControl
	{
		private static TestHarnessWindow instance;
		private static bool testFileRun;
		private int failedCount;
		private int passedCount;

		public TestHarnessWindow()
		{
			InitializeComponent();
			instance = this;
			object testFile = Application.Current.Properties["TestFile"];
			if (testFile != null && !testFileRun)
			{
				testFileRun = true;
				// run it once the work queued ahead of it is done
				Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
				{
					if (LoadTestCases(testFile.ToString()))
						RunTestCases(treeTestCases.Items);
				}));
			}
		}

		/// <summary>
		/// Set by Stop: the run ends before its next statement.
		/// </summary>
		public static bool ThreadStopRequest { get; set; }

		public static TestHarnessWindow Instance()
		{
			if (instance == null)
				instance = new TestHarnessWindow();
			return instance;
		}

		public void DisplayTrace(string testMessage)
		{
			textBoxTrace.AppendText(testMessage + Environment.NewLine);
			textBoxTrace.ScrollToEnd();
		}

		public void TestResult(TestCaseTreeNode testCaseTreeNode)
		{
			if (testCaseTreeNode.TestCasePassed == true)
				passedCount++;
			else
				failedCount++;
			textResults.Text = $"Passed: {passedCount}  Failed: {failedCount}";
			testCaseTreeNode.BringIntoView();
		}

		private static void CollectTestCases(TestCaseTreeNode node, List<TestCaseTreeNode> testCases)
		{
			if (node.TestCase.Count > 0)
				testCases.Add(node);
			foreach (TestCaseTreeNode child in node.Items)
				CollectTestCases(child, testCases);
		}

		private static List<string> SplitStatement(string line)
		{
			List<string> words = new List<string>();
			foreach (Match word in Regex.Matches(line, "\"[^\"]*\"|\\S+"))
				words.Add(word.Value.Trim('"'));
			return words;
		}

		private void ButtonCapture_Click(object sender, RoutedEventArgs e)
		{
			XSiViewModel viewModel = ConsoleViewModel();
			if (viewModel == null)
				return;
			viewModel.SaveLeds();
			viewModel.SaveFaders();
			viewModel.SaveFaderGlows();
			viewModel.SaveEncoderLights();
			viewModel.SaveEncoderSegments();
			viewModel.SaveOLeds();
			DisplayTrace("Captured the console");
		}

		private void ButtonWriteTests_Click(object sender, RoutedEventArgs e)
		{
			XSiViewModel viewModel = ConsoleViewModel();
			if (viewModel == null)
				return;
			List<string> tests = viewModel.BuildTestsForChangedLeds();
			tests.AddRange(viewModel.BuildTestsForChangedFaders());
			tests.AddRange(viewModel.BuildTestsForChangedFaderGlows());
			tests.AddRange(viewModel.BuildTestsForChangedEncoderLights());
			tests.AddRange(viewModel.BuildTestsForChangedEncoderSegments());
			tests.AddRange(viewModel.BuildTestsForChangedOLeds());
			foreach (string test in tests)
				DisplayTrace(test);
		}

		/// <summary>
		/// The view model of the console that is open, or null with a line in the trace.
		/// </summary>
		private XSiViewModel ConsoleViewModel()
		{
			if (VirtualSiInterface.IStratComms != null)
				return VirtualSiInterface.IStratComms.ViewModel;
			DisplayTrace("No console is open");
			return null;
		}

		private void ButtonOpen_Click(object sender, RoutedEventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "Test cases (*.txt)|*.txt|All files (*.*)|*.*";
			if (dialog.ShowDialog() == true)
				LoadTestCases(dialog.FileName);
		}

		private void ButtonRun_Click(object sender, RoutedEventArgs e)
		{
			if (treeTestCases.SelectedItem != null)
				RunTestCases(new object[] { treeTestCases.SelectedItem });
			else
				RunTestCases(treeTestCases.Items);
		}

		private void ButtonStop_Click(object sender, RoutedEventArgs e)
		{
			ThreadStopRequest = true;
		}

		private bool LoadTestCases(string fileName)
		{
			string[] lines;
			try
			{
				lines = File.ReadAllLines(fileName);
			}
			catch (Exception ex)
			{
				DisplayTrace("Could not load " + fileName + ": " + ex.Message);
				return false;
			}
			treeTestCases.Items.Clear();
			TestCaseTreeNode script = new TestCaseTreeNode(Path.GetFileName(fileName));
			TestCaseTreeNode testCase = null;
			Stack<bool> skipOuter = new Stack<bool>();
			bool skip = false;
			for (int i = 0; i < lines.Length; i++)
			{
				string raw = lines[i].Trim();
				if (raw.Length == 0)
				{
					testCase = null;
					continue;
				}
				TestCaseStatement statement;
				try
				{
					statement = TestCaseStatementParser.Parse(SplitStatement(raw));
				}
				catch (Exception ex)
				{
					DisplayTrace((i + 1).ToString("00000") + " " + raw + ": " + ex.Message);
					continue;
				}
				if (statement.Action == ETestCaseVerb.invalid)
				{
					DisplayTrace((i + 1).ToString("00000") + " " + raw + ": not a statement");
					continue;
				}
				statement.Line = i + 1;
				statement.Raw = raw;
				switch (statement.Action)
				{
					case ETestCaseVerb.If:
						skipOuter.Push(skip);
						skip = skip || !statement.ConditionalResult;
						break;
					case ETestCaseVerb.Else:
						skip = (skipOuter.Count > 0 && skipOuter.Peek()) || !skip;
						break;
					case ETestCaseVerb.End:
						skip = skipOuter.Count > 0 && skipOuter.Pop();
						break;
					default:
						if (skip)
							continue;
						break;
				}
				if (testCase == null)
				{
					testCase = new TestCaseTreeNode(raw);
					script.Items.Add(testCase);
				}
				testCase.TestCase.Enqueue(statement);
			}
			treeTestCases.Items.Add(script);
			script.IsExpanded = true;
			DisplayTrace("Loaded " + fileName + ": " + script.Items.Count + " test cases");
			return true;
		}

		private void RunTestCases(IEnumerable nodes)
		{
			List<TestCaseTreeNode> testCases = new List<TestCaseTreeNode>();
			foreach (TestCaseTreeNode node in nodes)
				CollectTestCases(node, testCases);
			foreach (TestCaseTreeNode testCase in testCases)
			{
				for (TestCaseTreeNode node = testCase; node != null; node = node.Parent)
					node.TestCasePassed = null;
			}
			passedCount = 0;
			failedCount = 0;
			textResults.Text = string.Empty;
			ThreadStopRequest = false;
			buttonRun.IsEnabled = false;
			buttonStop.IsEnabled = true;
			TestHarness.TestRun(() =>
			{
				foreach (TestCaseTreeNode testCase in testCases)
				{
					if (ThreadStopRequest)
						break;
					TestHarness.ThreadRunTestCase(testCase);
				}
				Dispatcher.Invoke(new Action(() =>
				{
					buttonRun.IsEnabled = true;
					buttonStop.IsEnabled = false;
				}));
			});
		}
	}
}
