/*
 * Runs scripted test cases against the virtual console on a background thread. Each parsed
 * statement becomes a simulated switch, fader or encoder action, or a check that polls the view
 * model until an expected light, fader, glow or display value appears. ThreadRunTestCase runs
 * statements in order and stops at the first failed check or on a stop request. It then writes the
 * result into the test tree. Trace lines and tree updates are marshalled to UI dispatchers, while
 * waits block only the worker thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using MHxD;
using Microsoft.Win32;
using VCommon;
using System.Windows.Threading;
namespace VirtualSix {
	public class TestHarness {
		/// <summary>
		/// Time a switch is held down during Click before it is released.
		/// </summary>
		const int ClickDelayMS = 50;
		/// <summary>
		/// Multiplier from script rotation steps to the encoder delta sent: Rotate 3 sends 15.
		/// </summary>
		const int EncoderGearing = 5;
		/// <summary>
		/// Upper bound for every polling check; with the 10 ms interval this allows at most 1000
		/// reads.
		/// </summary>
		const int TestTimeoutMS = 10000;
		const int UserGeneratedValue = 1024;
		static int DefaultTestHarnessDelayMS = 100;
		/// <summary>
		/// Pause after each action. It is reloaded from the registry at the start of each run, and
		/// being static it is shared by every running thread.
		/// </summary>
		static int TestHarnessDelayMS = DefaultTestHarnessDelayMS;
		/// <summary>
		/// Sleep between polling reads; the timeout counter drops by this amount per retry, so time
		/// spent reading is not counted.
		/// </summary>
		static int testIntervalMS = 10;
		/// <summary>
		/// Starts a new thread per call and nothing joins it, so the caller returns at once and
		/// sees completion only through the trace and tree updates.
		/// </summary>
		public static void RunTestCase(Queue<TestCaseStatement> testCase) {
			Thread thread = new Thread(ThreadRunTestCase);
			thread.Start(testCase);
		}
		public static void TestRun(ThreadStart threadTest) {
			Thread thread = new Thread(threadTest);
			thread.Start();
		}
		public static void TestRunAllCommon() {
			bool passed = true;
			string title = "all common tests";
			DisplayTrace("Running: " + title + "...");
			DisplayTrace("Complete: " + title + ": " + (passed == true ? "OK" : "FAILED!"));
		}
		public static void TestRunAllSi() {
			DisplayTrace("Running all Si tests...");
		}
		public static void TestRunAllSiCompact() {
			bool passed = true;
			string title = "all Si Compact tests";
			DisplayTrace("Running: " + title + "...");
			DisplayTrace("Complete: " + title + ": " + (passed == true ? "OK" : "FAILED!"));
		}
		public static void TestRunDisplayCueList() {
		}
		public static void TestRunGlobalModeGainToFiltSwap() {
		}
		public static void TestRunLayerSwap() {
		}
		/// <summary>
		/// Accepts either a TestCaseTreeNode, whose queue is run and whose result is reported, or a
		/// bare queue; any other object makes the cast throw. Enumerating with foreach leaves the
		/// statements in the queue, so the same case can be run again.
		/// </summary>
		public static void ThreadRunTestCase(object testObject) {
			TestHarnessDelayMS = GetTestHarnessDelay(DefaultTestHarnessDelayMS);
			DisplayTrace("");
			TestCaseTreeNode testCaseTreeNode = testObject as TestCaseTreeNode;
			Queue<TestCaseStatement> testCase = testCaseTreeNode != null ? testCaseTreeNode.TestCase : (Queue<TestCaseStatement>)testObject;
			// Only check verbs assign this, so it holds the most recent check's result; a case
			// with no checks passes.
			bool testCasePassed = true;
			foreach (TestCaseStatement statement in testCase) {
				// The stop request is seen only between statements, so a check already polling
				// runs until it matches or times out.
				if (TestHarnessWindow.ThreadStopRequest) {
					return;
				}
				switch (statement.Action) {
				case ETestCaseVerb.Blank:
					DisplayTrace(statement.Line, "");
					break;
				case ETestCaseVerb.Comment:
				// Flow words are only echoed to the trace; they do not branch.
				case ETestCaseVerb.If:
				case ETestCaseVerb.Else:
				case ETestCaseVerb.End:
					Comment(statement);
					break;
				case ETestCaseVerb.Click:
					Click(statement);
					break;
				case ETestCaseVerb.IsEncoderLight:
					testCasePassed = IsEncoderLight(statement, statement.EncoderLightType, TestTimeoutMS);
					break;
				case ETestCaseVerb.IsBrightEncoderSegment:
					testCasePassed = IsEncoderSegment(statement, true, TestTimeoutMS);
					break;
				case ETestCaseVerb.IsDarkEncoderSegment:
					testCasePassed = IsEncoderSegment(statement, false, TestTimeoutMS);
					break;
				case ETestCaseVerb.IsFader:
					testCasePassed = IsFader(statement, TestTimeoutMS);
					break;
				case ETestCaseVerb.IsGlow:
					testCasePassed = IsGlow(statement, TestTimeoutMS);
					break;
				case ETestCaseVerb.IsLed:
					testCasePassed = IsLED(statement, TestTimeoutMS);
					break;
				case ETestCaseVerb.IsOLed:
					testCasePassed = IsOLed(statement, TestTimeoutMS);
					break;
				case ETestCaseVerb.PressAndHold:
					PressAndHold(statement);
					break;
				case ETestCaseVerb.Release:
					Release(statement);
					break;
				case ETestCaseVerb.Rotate:
					Rotate(statement);
					break;
				case ETestCaseVerb.Slide:
					Slide(statement);
					break;
				case ETestCaseVerb.Wait:
					Wait(statement);
					break;
				}
				// just exit on a failure - without this, multiple tests could fail beyond one failure
				if (!testCasePassed) {
					break;
				}
			}
			// The tree node belongs to the harness window, so its result is set on that window's
			// thread.
			if (testCaseTreeNode != null) {
				VirtualSiInterface.TestHarnessWindow.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => {
					testCaseTreeNode.TestCasePassed = testCasePassed;
					VirtualSiInterface.TestHarnessWindow.TestResult(testCaseTreeNode);
					SetTestCaseTreeNodeResult(testCaseTreeNode, testCasePassed);
				}));
			}
			DisplayTrace("...test case end");
		}

		/// <summary>
		/// Press, hold for ClickDelayMS, release, then the shared delay: a click takes about 50 ms
		/// plus TestHarnessDelayMS.
		/// </summary>
		static void Click(TestCaseStatement statement) {
			string switchTag = VirtualSiInterface.IStratComms.GetSwitchTag(statement.ObjectId);
			DisplayTrace(statement.Line, "Click " + switchTag);
			SwCmd(statement.ObjectId, true);
			Wait(ClickDelayMS);
			SwCmd(statement.ObjectId, false);
			Wait(TestHarnessDelayMS);
		}
		static void Comment(TestCaseStatement statement) {
			DisplayTrace(statement.Line, statement.Raw);
		}
		static void DisplayTrace(int line, string testMessage) {
			DisplayTrace(line.ToString("00000") + " " + testMessage);
		}
		/// <summary>
		/// Invoke is synchronous: the worker waits until the message is appended, which keeps trace
		/// order the same as statement order.
		/// </summary>
		static void DisplayTrace(string testMessage) {
			VirtualSiInterface.FormMain.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => {
				TestHarnessWindow.Instance().DisplayTrace(testMessage);
			}));
		}
		/// <summary>
		/// Any failure, such as an absent key leaving key null or a stored value that is not an
		/// int, is swallowed and the default returned.
		/// </summary>
		static int GetTestHarnessDelay(int defaultDelayMS) {
			int delayMS = defaultDelayMS;
			try {
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Talvitra Pro\\Pellenor\\VirtualSi")) {
					delayMS = (int)key.GetValue("TestHarnessDelay", defaultDelayMS);
				}
			} catch (Exception) {
			}
			return delayMS;
		}
		/// <summary>
		/// Polls the chosen light of the shaft's EncoderLights entry until it equals Val or the
		/// timeout runs out; a light type outside the four cases leaves the reading at 0.
		/// </summary>
		static bool IsEncoderLight(TestCaseStatement statement, EncoderLightType type, int timeout) {
			bool testCasePassed = false;
			nsShaftConfiguration.EShaft shaftId = (nsShaftConfiguration.EShaft)statement.ObjectId;
			int val = statement.Val;
			XSiViewModel vm = VirtualSiInterface.IStratComms.ViewModel;
			int timeLeft = timeout;
			uint actual = 0;
			while (timeLeft > 0) {
				switch (type) {
				case EncoderLightType.zerodB:
					actual = vm.EncoderLights[(int)shaftId].zerodB;
					break;
				case EncoderLightType.centre:
					actual = vm.EncoderLights[(int)shaftId].centre;
					break;
				case EncoderLightType.PRE:
					actual = vm.EncoderLights[(int)shaftId].PRE;
					break;
				case EncoderLightType.ON:
					actual = vm.EncoderLights[(int)shaftId].ON;
					break;
				}
				testCasePassed = val == actual;
				if (testCasePassed) {
					break;
				}
				Wait(testIntervalMS);
				timeLeft -= testIntervalMS;
			}
			StringBuilder sb = new StringBuilder();
			switch (type) {
			case EncoderLightType.centre:
				sb.Append("IsCentre");
				break;
			case EncoderLightType.ON:
				sb.Append("IsON");
				break;
			case EncoderLightType.PRE:
				sb.Append("IsPRE");
				break;
			case EncoderLightType.zerodB:
				sb.Append("IsZerodB");
				break;
			}
			sb.Append($" {VirtualSiInterface.IStratComms.GetEncoderLedTag(statement.ObjectId)}");
			sb.Append($" {val}: {(testCasePassed ? "OK" : "FAILED!")}");
			DisplayTrace(statement.Line, sb.ToString());
			// Short pause after each check result, repeated after every check below.
			Wait(10);
			return testCasePassed;
		}
		/// <summary>
		/// Compares the expected lit state with the segment reading; the trace shows the segment
		/// one-based, so Val 0 prints as 1.
		/// </summary>
		static bool IsEncoderSegment(TestCaseStatement statement, bool lit, int timeout) {
			bool testCasePassed = false;
			int segment = statement.Val;
			bool testLit = lit;
			int timeLeft = timeout;
			bool actualLit;
			while (timeLeft > 0) {
				actualLit = VirtualSiInterface.IStratComms.GetActualEncoderSegmentValue(statement, segment);
				testCasePassed = testLit == actualLit;
				if (testCasePassed) {
					break;
				}
				Wait(testIntervalMS);
				timeLeft -= testIntervalMS;
			}
			StringBuilder sb = new StringBuilder();
			sb.Append(lit ? "IsBrightEncoderSegment" : "IsDarkEncoderSegment");
			sb.Append(" " + VirtualSiInterface.IStratComms.GetEncoderLedTag(statement.ObjectId));
			sb.Append(" " + (segment + 1));
			sb.Append($": {(testCasePassed ? "OK" : "FAILED")}");
			DisplayTrace(statement.Line, sb.ToString());
			Wait(10);
			return testCasePassed;
		}
		static bool IsFader(TestCaseStatement statement, int timeout) {
			bool testCasePassed = false;
			int timeLeft = timeout;
			nsFaderConfiguration.EFader faderId = (nsFaderConfiguration.EFader)statement.ObjectId;
			int faderTest = statement.Val;
			XSiViewModel vm = VirtualSiInterface.IStratComms.ViewModel;
			int faderActual = 0;
			while (timeLeft > 0) {
				faderActual = vm.FaderValue[(int)faderId];
				testCasePassed = faderTest == faderActual;
				if (testCasePassed) {
					break;
				}
				Wait(testIntervalMS);
				timeLeft -= testIntervalMS;
			}
			string msg = "IsFader " + $"{faderId} {faderTest}";
			// A failure line includes the last reading taken before the timeout.
			DisplayTrace(statement.Line, msg + ": " + (testCasePassed ? "OK" : "FAILED (actual:" + faderActual + ")"));
			Wait(10);
			return testCasePassed;
		}
		static bool IsGlow(TestCaseStatement statement, int timeout) {
			bool testCasePassed = false;
			int timeLeft = timeout;
			nsFaderConfiguration.EFader faderId = (nsFaderConfiguration.EFader)statement.ObjectId;
			eLedColours testColour = (eLedColours)statement.Val;
			XSiViewModel vm = VirtualSiInterface.IStratComms.ViewModel;
			eLedColours faderActualGlow = eLedColours.TRI_SW_COLOUR_OFF;
			while (timeLeft > 0) {
				faderActualGlow = vm.GetFaderGlowColour((int)faderId);
				testCasePassed = testColour == faderActualGlow;
				if (testCasePassed) {
					break;
				}
				Wait(testIntervalMS);
				timeLeft -= testIntervalMS;
			}
			DisplayTrace(statement.Line, "IsGlow " + $"{faderId} {testColour}: " + (testCasePassed ? "OK" : "FAILED (actual:" + faderActualGlow + ")"));
			Wait(10);
			return testCasePassed;
		}
		static bool IsLED(TestCaseStatement statement, int timeout) {
			bool testCasePassed = false;
			int timeLeft = timeout;
			eLedColours testColour = (eLedColours)statement.Val;
			XSiViewModel vm = VirtualSiInterface.IStratComms.ViewModel;
			eLedColours actual = eLedColours.TRI_SW_COLOUR_OFF;
			while (timeLeft > 0) {
				actual = vm.LEDColour[statement.ObjectId];
				testCasePassed = testColour == actual;
				if (testCasePassed) {
					break;
				}
				Wait(testIntervalMS);
				timeLeft -= testIntervalMS;
			}
			// Counts only completed retry sleeps: a match on the first read gives 0 and prints no
			// time, a match after three retries prints 30ms.
			int msTimeTaken = timeout - timeLeft;
			string msg = "IsLed ";
			msg += VirtualSiInterface.IStratComms.GetLedTag(statement.ObjectId);
			msg += $" {testColour}: ";
			if (testCasePassed) {
				msg += "OK";
				if (msTimeTaken > 0) {
					msg += $" ({msTimeTaken}ms)";
				}
			} else {
				msg += $"FAILED: actual:{actual})";
			}
			DisplayTrace(statement.Line, msg);
			Wait(10);
			return testCasePassed;
		}
		static bool IsOLed(TestCaseStatement statement, int timeout) {
			// LINE1 to LINE12 sub-objects are compared as text from SubObjText; all other
			// sub-objects are compared as the integer Val.
			if (statement.OLedSubObjType >= OLedSubObjType.LINE1 && statement.OLedSubObjType <= OLedSubObjType.LINE12) {
				return IsOLed(statement, statement.SubObjText, timeout);
			}
			return IsOLed(statement, statement.Val, timeout);
		}
		static bool IsOLed(TestCaseStatement statement, string text, int timeout) {
			bool testCasePassed = false;
			XSiViewModel vm = VirtualSiInterface.IStratComms.ViewModel;
			string testText = statement.SubObjText;
			string actual = string.Empty;
			int timeLeft = timeout;
			while (timeLeft > 0) {
				// Spaces are trimmed from the displayed text only, so expected text with leading
				// or trailing spaces never matches.
				actual = vm.GetOLedSubObjText(statement.ObjectId, statement.OLedSubObjType).Trim(" ".ToCharArray());
				testCasePassed = testText == actual;
				if (testCasePassed) {
					break;
				}
				Wait(testIntervalMS);
				timeLeft -= testIntervalMS;
			}
			DisplayTrace(statement.Line, $"{statement.ObjectName} {statement.OLedSubObjType} '{testText}' : {(testCasePassed ? "OK" : "FAILED (actual: '" + actual + "')")}");
			Wait(10);
			return testCasePassed;
		}

		static bool IsOLed(TestCaseStatement statement, int val, int timeout) {
			bool testCasePassed = false;
			XSiViewModel vm = VirtualSiInterface.IStratComms.ViewModel;
			int testVal = statement.Val;
			int actual = 0;
			int timeLeft = timeout;
			while (timeLeft > 0) {
				actual = (int)vm.GetOLedSubObjValue(statement.ObjectId, statement.OLedSubObjType);
				testCasePassed = testVal == actual;
				if (testCasePassed) {
					break;
				}
				Wait(testIntervalMS);
				timeLeft -= testIntervalMS;
			}
			DisplayTrace(statement.Line, $"{statement.ObjectName} {statement.OLedSubObjType} {testVal}: {(testCasePassed ? "OK" : "FAILED (actual:" + actual + ")")}");
			Wait(10);
			return testCasePassed;
		}
		/// <summary>
		/// Leaves the switch down until a later Release statement for the same switch.
		/// </summary>
		static void PressAndHold(TestCaseStatement statement) {
			string switchTag = VirtualSiInterface.IStratComms.GetSwitchTag(statement.ObjectId);
			DisplayTrace(statement.Line, "PressAndHold " + switchTag);
			SwCmd(statement.ObjectId, true);
			Wait(TestHarnessDelayMS);
		}
		static void Release(TestCaseStatement statement) {
			string switchTag = VirtualSiInterface.IStratComms.GetSwitchTag(statement.ObjectId);
			DisplayTrace(statement.Line, "Release " + switchTag);
			SwCmd(statement.ObjectId, false);
			Wait(TestHarnessDelayMS);
		}
		static void Rotate(TestCaseStatement statement) {
			nsShaftConfiguration.EShaft ShaftId = (nsShaftConfiguration.EShaft)statement.ObjectId;
			int deltaVal = statement.Val;
			DisplayTrace(statement.Line, $"Rotate {VirtualSiInterface.IStratComms.GetEncoderTag((int)ShaftId)} {deltaVal}");
			XSiViewModel vm = VirtualSiInterface.IStratComms.ViewModel;
			// The shaft index picks the encoder tag and the delta is geared, so Rotate -2 sends
			// -10.
			EncoderMessageEventArgs e = new EncoderMessageEventArgs(VirtualSiInterface.IStratComms.EncoderTags[(int)ShaftId], deltaVal * EncoderGearing);
			vm.SendEncoderShaftDelta(e);
			Wait(TestHarnessDelayMS);
		}
		/// <summary>
		/// A false or null result is copied straight up to every ancestor. A pass is recomputed
		/// from the node's children: the first null child makes it null and stops the climb, the
		/// first false child makes it false, otherwise true. A leaf with no children stays true.
		/// Example: a parent whose children are true and null becomes null, and its own parent is
		/// left unchanged.
		/// </summary>
		static void SetTestCaseTreeNodeResult(TestCaseTreeNode testCaseTreeNode, bool? testCasePassed) {
			if (testCasePassed != true) {
				testCaseTreeNode.TestCasePassed = testCasePassed;
				if (testCaseTreeNode.Parent != null) {
					SetTestCaseTreeNodeResult(testCaseTreeNode.Parent, testCasePassed);
				}
			} else {
				bool? parentPass = true;
				foreach (TestCaseTreeNode child in testCaseTreeNode.Items) {
					if (child.TestCasePassed == null) {
						parentPass = null;
						break;
					}
					if (child.TestCasePassed == false) {
						parentPass = false;
						break;
					}
				}
				testCaseTreeNode.TestCasePassed = parentPass;
				if (parentPass != null && testCaseTreeNode.Parent != null) {
					SetTestCaseTreeNodeResult(testCaseTreeNode.Parent, parentPass);
				}
			}
		}
		static void Slide(TestCaseStatement statement) {
			nsFaderConfiguration.EFader faderId = (nsFaderConfiguration.EFader)statement.ObjectId;
			int newFaderPosition = statement.Val;
			DisplayTrace(statement.Line, $"Slide {VirtualSiInterface.IStratComms.GetFaderTag((int)faderId)} {newFaderPosition}");
			XSiViewModel vm = VirtualSiInterface.IStratComms.ViewModel;
			int faderValue;
			// On the compact console group, 1024 is ORed into the sent value, so position 500 is
			// sent as 1524; the view model and the on-screen fader get the plain position.
			if (VirtualSiInterface.ConsoleGroup == eConsoleGroup.CONSOLEGROUP_SiCompact) {
				faderValue = newFaderPosition | UserGeneratedValue;
			} else {
				faderValue = newFaderPosition;
			}
			FaderMessageEventArgs e = new FaderMessageEventArgs(VirtualSiInterface.IStratComms.GetFaderTag((int)faderId), faderValue);
			vm.FaderValue[(int)faderId] = newFaderPosition;
			// The on-screen fader is moved on the window thread before the value is sent.
			VirtualSiInterface.TestHarnessWindow.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => {
				VirtualSiInterface.IStratComms.MoveFader((short)newFaderPosition, (int)faderId);
			}));
			vm.SendFaderValue(e);
			Wait(TestHarnessDelayMS);
		}
		/// <summary>
		/// switchCommand indexes SwitchTags to pick the tag; each call sends one press (true) or
		/// one release (false).
		/// </summary>
		static void SwCmd(int switchCommand, bool state) {
			XSiViewModel vm = VirtualSiInterface.IStratComms.ViewModel;
			CommandBlock cb = new CommandBlock();
			cb.commandTag = VirtualSiInterface.IStratComms.SwitchTags[switchCommand];
			cb.switchState = state;
			vm.SwitchCmd(cb);
		}
		static void Wait(TestCaseStatement statement) {
			int msToWait = statement.Val;
			DisplayTrace(statement.Line, $"Wait {msToWait}");
			Wait(msToWait);
		}
		/// <summary>
		/// Blocks the calling thread, which during a run is the test worker.
		/// </summary>
		static void Wait(int milliseconds) {
			Thread.Sleep(milliseconds);
		}
	}
}
