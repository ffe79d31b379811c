/*
 * Connects a virtual mixing console to a native mixer DLL through P/Invoke, in both directions.
 * The DLL calls the CB* methods on its own thread. Each one only queues a paired delegate on the
 * main window's Dispatcher and returns true at once. The queued _CB* and Function* methods then
 * run on the UI thread: they turn the numeric index into a control tag through FaderTags,
 * EncoderTags, LedTags or SiPhysDevTagNames, and raise the handler stored for that tag in the
 * shared event dictionaries. Outgoing traffic goes the other way: the Send* methods and SetValue
 * overloads pass tag strings and values to NativeMethods, and the Send* methods and the bool
 * SetValue do so only while ConnectedToHCA is true. SetupControlTags fills the tag tables that
 * both directions and the switch-string properties read, so it has to run first.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using VCommon;
using System.Threading;
using VCommon.HAL;

namespace VirtualSix
{
	#region Interface

	/// <summary>
	/// Implements IStratComms for this console on top of the StratComms base, filling the base's
	/// tag tables and reading its event dictionaries. The callback plumbing is static, so every
	/// instance shares one set of delegates. The queued handlers read the tables of whichever
	/// instance VirtualSiInterface.IStratComms holds, not of the instance that registered the
	/// callbacks.
	/// </summary>
	public class StratCommsZenleLix : StratComms, IStratComms
	{
		/// <summary>
		/// Dispatcher-side targets. Each wraps one of the _CB* or Function* handlers and is the
		/// delegate BeginInvoke queues, so the handler runs on the main window's UI thread rather
		/// than on the thread the DLL calls from.
		/// </summary>
		private static StratComms.DelFnUWord delFnEncoderUWord;

		private static StratComms.DelFnString delFnString;
		private static StratComms.DelFnByte delFnByte;
		private static StratComms.DelFnExByte delFnExByte;
		private static StratComms.DelFnLong delFnEncoderLong;
		private static StratComms.DelFnUWord delFnFaderUWord;
		private static StratComms.DelFnUWord delFnLevelUWord;
		private static StratComms.DelFnStringEx delFnStringEx;
		private static StratComms.DelFnUInt16Ex delFnUInt16Ex;

		/// <summary>
		/// Delegates handed to the native DLL as function pointers. Holding them in static fields
		/// keeps them reachable for as long as the DLL may call through those pointers. If a
		/// delegate were collected, the native side would be left calling a freed thunk.
		/// </summary>
		private static CallbackFnByte callbackByte;
		private static CallbackFnWord callbackWord;
		private static CallbackFnWord callbackLevel;
		private static CallbackFnWord callBackEncoderWord;
		private static CallbackFnString callbackString;
		private static CallbackFnExByte callbackEncoderLedData;
		private static CallbackFnLong callbackLong;

		private static CallbackFnStringEx callbackStringEx;
		private static CallbackFnUInt16Ex callbackUInt16Ex;
		// -------------------------------------------------------------------------------------
		static StratCommsZenleLix()
		{
			// Runs once before the type is first used, so both delegate sets exist before
			// SetupCallbacksHCA2KToVirtualMHxD passes the first set to native code. Each
			// native-facing callback is paired with the dispatcher delegate it queues, for example
			// callbackWord → CBFunctionFaderWord → delFnFaderUWord → _CBFunctionFaderWord.
			callBackEncoderWord = new CallbackFnWord(CBbSetFaderPosition);
			callbackByte = new CallbackFnByte(CBFunctionByte);
			callbackEncoderLedData = new CallbackFnExByte(CBFunctionEncoderLedData);
			callbackWord = new CallbackFnWord(CBFunctionFaderWord);
			callbackLevel = new CallbackFnWord(CBFunctionLevelWord);
			callbackLong = new CallbackFnLong(CBFunctionEncoderLong);
			callbackString = new CallbackFnString(CBFunctionString);
			callbackStringEx = new CallbackFnStringEx(CBFunctionStringEx);
			callbackUInt16Ex = new CallbackFnUInt16Ex(CBFunctionUInt16Ex);

			// Second half of each pairing. The extended pair breaks the naming pattern:
			// delFnStringEx targets FunctionStringEx, not an underscore method. A new event type
			// therefore needs an entry in this block and in the one above.
			delFnByte = new StratComms.DelFnByte(_CBFunctionByte);
			delFnEncoderLong = new StratComms.DelFnLong(_CBFunctionEncoderLong);
			delFnEncoderUWord = new StratComms.DelFnUWord(_CBbSetFaderPosition);
			delFnExByte = new StratComms.DelFnExByte(_CBFunctionEncoderLedData);
			delFnFaderUWord = new StratComms.DelFnUWord(_CBFunctionFaderWord);
			delFnLevelUWord = new StratComms.DelFnUWord(_CBFunctionLevelWord);
			delFnString = new StratComms.DelFnString(_CBFunctionString);
			delFnStringEx = new DelFnStringEx(FunctionStringEx);
			delFnUInt16Ex = new DelFnUInt16Ex(FunctionUInt16Ex);
		}
		// -------------------------------------------------------------------------------------
		#region ZenleLix CBs

		/// <summary>
		/// method for the ZenleLix DLL extended string callback function.
		/// </summary>
		public static bool CBFunctionStringEx(uint hcaClass, uint stateVariable, uint index, string data)
		{
			// Queues the call and returns true at once, so the native caller never waits for the
			// UI thread and the bool FunctionStringEx returns is discarded. The arguments are
			// boxed into the BeginInvoke parameter array, so their count and types must match
			// delFnStringEx or the queued call fails when the dispatcher runs it.
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnStringEx, hcaClass, stateVariable, index, data);
			return true;
		}




		/// <summary>
		/// method for the ZenleLix DLL extended UInt16 callback function.
		/// </summary>
		public static bool CBFunctionUInt16Ex(uint hcaClass, uint stateVariable, uint index, ushort data, uint extendedData)
		{
			// Same hand-off for 16-bit values. All five arguments, including extendedData, reach
			// FunctionUInt16Ex unchanged on the UI thread.
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnUInt16Ex, hcaClass, stateVariable, index, data, extendedData);
			return true;
		}

		/// <summary>
		/// method for the ZenleLix DLL encoder event.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		private static bool CBbSetFaderPosition(short data, int index)
		{
			// Registered in the pfnEncoderWord slot; encoder-word events are queued to
			// delFnEncoderUWord.
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnEncoderUWord, data, index);
			return (true);
		}

		/// <summary>
		/// method for the ZenleLix DLL LED event.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		private static bool CBFunctionByte(byte data, int index)
		{
			// Registered as pfnByte. The byte is queued for _CBFunctionByte, which treats index as
			// an LED number into LedTags.
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnByte, data, index);
			return (true);
		}

		/// <summary>
		/// method for the ZenleLix DLL Encoder LED Data callback function.
		/// </summary>
		/*callback for LED*/
		private static bool CBFunctionEncoderLedData(byte ledType, byte data, int index)
		{
			// Registered as pfnEncoderLed. The call is queued for _CBFunctionEncoderLedData, which
			// resolves index through EncoderTags rather than LedTags.
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnExByte, ledType, data, index);
			return (true);
		}

		/// <summary>
		/// method for the ZenleLix DLL encoder event.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		private static bool CBFunctionEncoderLong(int data, int index)
		{
			// Registered in the pfnEncoderSegmentLeds slot. The 32-bit value is queued for
			// _CBFunctionEncoderLong.
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnEncoderLong, data, index);
			return (true);
		}

		/// <summary>
		/// method for the ZenleLix DLL fader event.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		private static bool CBFunctionFaderWord(short data, int index)
		{
			// Registered as pfnWord. Fader positions are queued for _CBFunctionFaderWord, the same
			// handler MoveFader calls directly without the dispatcher hop.
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnFaderUWord, data, index);
			return (true);
		}

		/// <summary>
		/// method for the ZenleLix DLL level event.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		private static bool CBFunctionLevelWord(short data, int index)
		{
			// Registered as pfnLevelWord and queued to delFnLevelUWord.
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnLevelUWord, data, index);
			return (true);
		}

		/// <summary>
		/// method for the ZenleLix DLL string event.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		private static bool CBFunctionString(string data, int index)
		{
			// Registered as pfnString. The index keeps any flag bits the DLL set above the low
			// byte, and _CBFunctionString decodes them.
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnString, data, index);
			return (true);
		}

		/// <summary>
		/// method for the ZenleLix DLL fader position event.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		private static bool CBSetFaderPosition(short data, int index)
		{
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnFaderUWord, data, index);
			return (true);
		}
		#endregion

		#region _ZenleLix CB's

		/// <summary>
		/// method for the ZenleLix DLL extended string callback function.
		/// </summary>
		private static bool FunctionStringEx(uint hcaClass, uint stateVariable, uint index, string data)
		{
			try
			{
				// A tag can remain null even after a successful lookup if SiPhysDevTagNames holds
				// null at that slot, hence the null check further down.
				string tag = null;
				// Only the low eight bits select the object. For example, index 0x0102 gives
				// indexId 2, so SiPhysDevTagNames[2] is used; the full index still goes into the
				// event args.
				uint indexId = (index & ObjectIdMask);
				// Only DMHX_VIRTUAL_PHYSICAL_DEVICE is handled, the same class IsHcaClassValid
				// accepts. Any other class value returns false without raising anything.
				switch ((SiCompact.eHcaClass)hcaClass)
				{
					case SiCompact.eHcaClass.DMHX_VIRTUAL_PHYSICAL_DEVICE:
						// The masked id ranges from 0 to 255 and, being unsigned, can't be
						// negative, so this upper-bound check is the only guard the array index
						// needs.
						if (indexId >= VirtualSiInterface.SiPhysDevTagNames.Length)
						{
							return false;
						}
						tag = VirtualSiInterface.SiPhysDevTagNames[indexId];
						break;
					default:
						return false;
				}

				if (tag != null)
				{
					EventHandler<StringExEventArgs> stringExEventhandler;
					// A tag with no entry in StringExEvents is dropped without notice.
					if (StringExEvents.TryGetValue(tag, out stringExEventhandler))
					{
						// Guards against a key that is stored with a null handler.
						if (stringExEventhandler != null)
						{
							// The sender is null because the method is static. Subscribers get the
							// unmasked index, so they still see any bits above the low byte.
							stringExEventhandler(null, new StringExEventArgs(hcaClass, stateVariable, index, data));
						}
					}
				}
			}
			catch (Exception exception)
			{
                // Reports, then rethrows with a bare throw, which keeps the original stack trace.
                // Because this runs as a Dispatcher operation, the exception then surfaces on the
                // UI thread's dispatcher rather than in the native caller.
                App.ReportError(null, exception);
                throw;
			}

			// The result is false on every path, including after a handler has run. BeginInvoke
			// discards it in any case.
			return false;
		}




		/// <summary>
		/// method for the ZenleLix DLL extended UInt16 callback function.
		/// </summary>
		private static bool FunctionUInt16Ex(uint hcaClass, uint stateVariable, uint index, ushort data, uint extendedData)
		{
			try
			{
				string tag = null;
				// Same masking as FunctionStringEx: index 0x0305 gives indexId 5.
				uint indexId = (index & ObjectIdMask);
				// Only the virtual physical device class resolves to a tag; every other class
				// returns false before the handler lookup.
				switch ((SiCompact.eHcaClass)hcaClass)
				{
					case SiCompact.eHcaClass.DMHX_VIRTUAL_PHYSICAL_DEVICE:
						if (indexId >= VirtualSiInterface.SiPhysDevTagNames.Length)
						{
							return false;
						}
						tag = VirtualSiInterface.SiPhysDevTagNames[indexId];
						break;
					default:
						return false;
				}

				if (tag != null)
				{
					EventHandler<UInt16ExEventArgs> eventhandler;
					// Handlers come from UInt16ExEvents, keyed by the physical-device tag. Both
					// data and extendedData are forwarded unchanged with the full index.
					if (UInt16ExEvents.TryGetValue(tag, out eventhandler))
					{
						if (eventhandler != null)
						{
							eventhandler(null, new UInt16ExEventArgs(hcaClass, stateVariable, index, data, extendedData));
						}
					}
				}
			}
			catch (Exception exception)
			{
                App.ReportError(null, exception);
                throw;
			}

			return false;
		}



		/// <summary>
		/// method for the ZenleLix DLL encoder event.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		private static bool _CBbSetFaderPosition(short data, int index)
		{
			bool result = false;
			return (result);
		}

		/// <summary>
		/// method for the ZenleLix DLL LED event.
		/// </summary>
		/// <param name="byteData"></param>
		/// <param name="ledNumber"></param>
		/// <returns></returns>
		private static bool _CBFunctionByte(byte byteData, int ledNumber)
		{
			try
			{
				// Only the upper bound is checked, against LedTags.Count, which relies on the keys
				// running densely from 0. SetupControlTags adds keys 0 through 246, so any
				// ledNumber from 0 to 246 finds an entry. A negative value is not filtered here.
				if (ledNumber >= VirtualSiInterface.IStratComms.LedTags.Count)
				{
					return false;
				}
				string tag = VirtualSiInterface.IStratComms.LedTags[ledNumber];
				// Null or empty tags count as unmapped and are dropped.
				if (string.IsNullOrEmpty(tag))
				{
					return false;
				}
				EventHandler<ByteExEventArgs> eventhandler;
				// The args carry the raw LED number, so a handler registered for one tag can tell
				// which entry fired it. For example, LEDs 54 and 66 both map to EncoderTags[43].
				if (ByteExEvents.TryGetValue(tag, out eventhandler))
				{
					eventhandler(null, new ByteExEventArgs(byteData, ledNumber));
				}

			}
			catch (Exception exception)
			{
                App.ReportError(null, exception);
                throw;
			}
			return false;
		}

		/// <summary>
		/// method for the ZenleLix DLL Encoder LED Data callback function.
		/// </summary>
		/*callback for LED*/
		private static bool _CBFunctionEncoderLedData(byte ledType, byte data, int index)
		{
			try
			{
				// The index here is an encoder number into EncoderTags (keys 0–60), not an LED
				// number, so the same numeric index resolves to a different tag than in
				// _CBFunctionByte.
				if (index >= VirtualSiInterface.IStratComms.EncoderTags.Count)
				{
					return false;
				}
				string tag = VirtualSiInterface.IStratComms.EncoderTags[index];
				if (string.IsNullOrEmpty(tag))
				{
					return false;
				}
				EventHandler<BytePairEventArgs> eventhandler;
				if (BytePairEvents.TryGetValue(tag, out eventhandler))
				{
					// ledType and data travel together in one BytePairEventArgs. The encoder index
					// itself is not passed to subscribers.
					eventhandler(null, new BytePairEventArgs(ledType, data));
				}
			}
			catch (Exception exception)
			{
                App.ReportError(null, exception);
                throw;
			}
			return false;
		}

		/// <summary>
		/// method for the ZenleLix DLL encoder event.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		private static bool _CBFunctionEncoderLong(int data, int index)
		{
			try
			{
				// Resolved through LedTags with the same bound and empty-tag checks as
				// _CBFunctionByte, so index is an LED-table number. For example, 184 maps to
				// EncoderTags[0], Global\Encoder01.
				if (index >= VirtualSiInterface.IStratComms.LedTags.Count)
				{
					return false;
				}
				string tag = VirtualSiInterface.IStratComms.LedTags[index];
				if (string.IsNullOrEmpty(tag))
				{
					return false;
				}
				EventHandler<LongEventArgs> eventhandler;
				// The two dictionaries are consulted independently. A tag may have a plain
				// LongEvents handler, an indexed LongExEvents handler, or both, and each present
				// one fires once per call.
				if (LongEvents.TryGetValue(tag, out eventhandler))
				{
					eventhandler(null, new LongEventArgs(data));
				}

				EventHandler<LongExEventArgs> eventhandlerEx;
				if (LongExEvents.TryGetValue(tag, out eventhandlerEx))
				{
					eventhandlerEx(null, new LongExEventArgs(data, index));
				}
			}
			catch (Exception exception)
			{
                App.ReportError(null, exception);
                throw;
			}
			return false;
		}

		/// <summary>
		/// method for the ZenleLix DLL fader event.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		private static bool _CBFunctionFaderWord(short data, int index)
		{
			try
			{
				// Fader indices 0–31 cover the 30 bay slots plus the Lr and Mono masters. For
				// example, index 30 resolves to Master\Lr\Fader, and 32 or above returns false.
				if (index >= VirtualSiInterface.IStratComms.FaderTags.Count)
				{
					return false;
				}
				string tag = VirtualSiInterface.IStratComms.FaderTags[index];
				if (string.IsNullOrEmpty(tag))
				{
					return false;
				}
				EventHandler<WordEventArgs> eventhandler;
				// WordEvents subscribers get only the value; WordExEvents subscribers further down
				// also get the index. The two lookups are independent, so a tag registered in both
				// fires twice.
				if (WordEvents.TryGetValue(tag, out eventhandler))
				{
					eventhandler(null, new WordEventArgs(data));
				}

				EventHandler<WordExEventArgs> eventhandlerEx;
				if (WordExEvents.TryGetValue(tag, out eventhandlerEx))
				{
					eventhandlerEx(null, new WordExEventArgs(data, index));
				}
			}
			catch (Exception exception)
			{
                App.ReportError(null, exception);
                throw;
			}
			return false;
		}

		/// <summary>
		/// method for the ZenleLix DLL level event.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		private static bool _CBFunctionLevelWord(short data, int index)
		{
			return false;
		}

		/// <summary>
		/// method for the ZenleLix DLL string event.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		private static bool _CBFunctionString(string data, int index)
		{
			try
			{
				string tag = null;
				// The low eight bits give the object id, and the 0x8000 bit sets
				// scribbleStripIndex. For example, index 0x8005 gives objectId 5 with the flag
				// set, so the text goes to the handler for FaderTags[5], Slot06\Fader.
				int objectId = (index & ObjectIdMask);
				bool scribbleStripIndex = (index & 0x8000) != 0;
				// Without the 0x8000 bit, tag stays null and the string is dropped. No other index
				// form is mapped here.
				if (scribbleStripIndex)
				{
					if (objectId >= VirtualSiInterface.IStratComms.FaderTags.Count)
					{
						return false;
					}
					tag = VirtualSiInterface.IStratComms.FaderTags[objectId];
				}

				EventHandler<StringIndexEventArgs> stringEventhandler;
				if (tag != null && StringEvents.TryGetValue(tag, out stringEventhandler))
				{
					if (stringEventhandler != null)
					{
						// Subscribers get the full index with the flag bit included, not objectId.
						stringEventhandler(null, new StringIndexEventArgs(data, index));

					}
				}
			}
			catch (Exception exception)
			{
                App.ReportError(null, exception);
                throw;
			}

			return false;
		}


		#endregion

		/// <summary>
		/// Default object name for SendEncoderValueToDMHCA(Int32), so a caller that passes only a
		/// level addresses the touchscreen parameter encoder.
		/// </summary>
		static string tagTS_ROTARY_ENCODER = @"Coordinator\UI\Touchscreen\ParamEnc";
		/// <summary>
		/// P/Invoke declarations for the mixer DLL. The DLL is loaded on the first call, so a
		/// missing or unloadable file surfaces as an exception from whichever wrapper calls first.
		/// String parameters use the default ANSI marshalling of DllImport.
		/// </summary>
		internal static class NativeMethods
		{
			/// <summary>
			/// Takes eleven function pointers in a fixed positional order. The native side tells
			/// them apart only by position, so the wrapper's call must list them in exactly this
			/// order.
			/// </summary>
			[DllImport("ZenleLixMixerDLL.dll")]
			public static extern void vSetupCallbacksHCA2KToVirtualMHxD(
				ulong hConsoleInstance,
				[MarshalAs(UnmanagedType.FunctionPtr)]
			CallbackFnByte pfnByte,
				[MarshalAs(UnmanagedType.FunctionPtr)] 
			CallbackFnWord pfnWord,
				[MarshalAs(UnmanagedType.FunctionPtr)]
			CallbackFnWord pfnLevelWord,
				[MarshalAs(UnmanagedType.FunctionPtr)] 
			CallbackFnWord pfnEncoderWord,
				[MarshalAs(UnmanagedType.FunctionPtr)] 
			CallbackFnString pfnString,
				[MarshalAs(UnmanagedType.FunctionPtr)]
			CallbackFnExByte pfnEncoderLed,
				[MarshalAs(UnmanagedType.FunctionPtr)]
			CallbackFnLong pfnEncoderSegmentLeds,
				[MarshalAs(UnmanagedType.FunctionPtr)]
			CallbackFnBlock pfnBlock,
				[MarshalAs(UnmanagedType.FunctionPtr)]
			CallbackFnStatus pfnStatus,
				[MarshalAs(UnmanagedType.FunctionPtr)] 
			CallbackFnStringEx pfnStringEx,
				[MarshalAs(UnmanagedType.FunctionPtr)]
			CallbackFnUInt16Ex pfnUInt16Ex
				);

			/// <summary>
			/// The setters address a state variable by object name and svId. Each overload matches
			/// one value width: 16, 8 and 32 bits below.
			/// </summary>
			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern void SetValueUWord(
				string objectName,
				UInt16 svId,
				UInt16 newValue);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern void SetValueUByte(
				string objectName,
				UInt16 svId,
				byte newValue);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern void SetValueULong(
				string objectName,
				UInt16 svId,
				UInt32 newValue);

			/// <summary>
			/// The bool is marshalled as a four-byte Win32 BOOL by default.
			/// </summary>
			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern void SetValue(
				SiCompact.eHcaClass hcaClass,
				UInt16 svId,
				bool newValue);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern bool SendByteToDM(byte DM, String name, byte bLevel, int destSv);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern bool SendWordToDM(byte DM, String name, Int16 bLevel, int destSv);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern bool SendLongToDM(byte DM, String name, int bLevel, int destSv);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern bool SendEncoderValue(String name, int bLevel);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern bool SendFaderValue(String name, int bLevel);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern bool SendEncoderValueToDM(byte DM, String name, int bLevel);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern bool SendSwitchMessage(String name, bool data);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern bool SendSwitchMessageToDM(byte DM, String name, bool data);

			/// <summary>
			/// With the default ANSI charset, the char is marshalled as a single byte.
			/// </summary>
			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern bool SendKeypressMessage(String name, char data);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern bool SendWordValue(String name, Int16 bLevel, int destSv);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern bool SendLongValue(String name, int bLevel, int destSv);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern bool SendStringInner(String sObjectNameANSI, String sInnerObjectNameANSI, int nDestSv, String sValue);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern bool SendUWordInner(String sObjectNameANSI, String sInnerObjectNameANSI, int nDestSv, ushort nValue, UInt32 extendedValue);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern bool ResetConsole(eResetScope resetScope);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern bool DeActivateAssignmetSet(String name);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern bool ActivateAssignmetSet(String name);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern ushort ActivateConsoleInstance(ulong hConsoleInstance, byte ubyConsoleType);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern ushort SetupTouchscreen(IntPtr hMainWindow);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern DBErrcode Export(string sExportFilename);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern ushort errWaitForObjectsReady(ulong hConsoleInstance);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern ushort DestroyConsoleInstance(ulong hInstance);

			/// <summary>
			/// The DLL writes the new handle through the ref parameter. The ushort returned is the
			/// DLL's status code.
			/// </summary>
			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern ushort CreateVirtualConsoleInstance(ref ulong hInstance, int consoleType);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern ushort errResumeConsoleInstanceStartup(ulong hConsoleInstance);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern ushort SetupVirtualConsoleInstance(ulong hInstance);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern ushort vSetConsoleInstance(ulong hConsoleInstance);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern ushort errShutdownConsoleInstance(ulong hInstance);

			[DllImport("ZenleLixMixerDLL.dll")]
			internal static extern bool start();
		}

		#region Properties
		/// <summary>
		/// Gate for outgoing traffic: while false, the Send* methods and the bool SetValue return
		/// without calling the DLL. Incoming callbacks are not affected by it.
		/// </summary>
		public bool ConnectedToHCA { get; set; }

		public string ApplySwString
		{
			// Key 139 is Touchscreen\ApplySw in SwitchTags. Like the other switch-string
			// properties, it depends on SetupControlTags having filled the table.
			get { return SwitchTags[139]; }
		}

		public string BackSwString
		{
			get { return ""; }
		}

		public string CueListSwString
		{
			// Key 141 is CueList\CueListSw.
			get { return SwitchTags[141]; }
		}

		public int EncoderCount
		{
			get { return 0; }
		}

		public int LedCount
		{
			// Matches the 247 LedTags keys, 0 through 246, that SetupControlTags adds.
			get { return 247; }
		}

		public string MenuSwString
		{
			// Key 138 is Touchscreen\MenuSw.
			get { return SwitchTags[138]; }
		}

		public string NextSwString
		{
			// Key 142 is CueList\NextSw.
			get { return SwitchTags[142]; }
		}

		public string RecallSwString
		{
			// Key 144 is CueList\RecallSw.
			get { return SwitchTags[144]; }
		}

		public string StoreSwString
		{
			// Key 143 is CueList\StoreSw.
			get { return SwitchTags[143]; }
		}

		public XSiViewModel ViewModel
		{
			get
			{
				// Created on first read. Assigning null makes the next read build a fresh
				// ZenleLixViewModel.
				if (viewModel == null)
					viewModel = new ZenleLixViewModel();
				return viewModel;
			}
			set { viewModel = value; }
		}
		#endregion

		#region Methods
		const int ErrorModNotFound = 126;

		/// <summary>
		/// Keeps the low eight bits of an incoming index as the object id, so ids range from 0 to
		/// 255 whatever flag bits sit above them.
		/// </summary>
		const int ObjectIdMask = 0xff;


		public void MoveFader(short data, int index)
		{
			// Runs the fader handler synchronously on the caller's thread, skipping the dispatcher
			// hop the native callbacks use. The handlers therefore run on whatever thread calls
			// MoveFader.
			_CBFunctionFaderWord(data, index);
		}

		public void ConnectToHCA(bool connect)
		{
			// Only sets the flag; no native call is made.
			this.ConnectedToHCA = connect;
		}

		public System.Windows.Window CreateTouchscreen()
		{
			return new ZenleLixTouchscreen();
		}

		public ushort CreateVirtualConsoleInstanceHCA(ref UInt64 instance, int consoleType)
		{
			ushort result = 0;
			try
			{
				// The DLL's status code is returned as it comes. Exceptions from loading or
				// calling the DLL are reported and rethrown, so a caller never gets the initial 0
				// from a failed call.
				result = NativeMethods.CreateVirtualConsoleInstance(ref instance, consoleType);
			}
			catch (Exception exception)
			{
                App.ReportError(this, exception);
                throw;
			}
			return result;
		}

		public DBErrcode ExportShow()
		{
			return NativeMethods.Export("");
		}

		public bool GetActualEncoderSegmentValue(TestCaseStatement statement, int encoderLEDId)
		{
			// statement.ObjectId is cast to an ELed and used as the index into the view model's
			// EncoderSegments.
			nsLedConfiguration.ELed eLed = (nsLedConfiguration.ELed)statement.ObjectId;
			XSiViewModel gsViewModel = VirtualSiInterface.IStratComms.ViewModel;
			long ledSegment = gsViewModel.EncoderSegments[(int)eLed];
			// Builds a one-bit mask. For example, encoderLEDId 3 gives 8, so the result is true
			// when bit 3 of the segment value is set. An int shift count is taken modulo 32, so 32
			// behaves like 0.
			int testLedSegment = 1 << encoderLEDId;
			bool ledActive = ((ledSegment & testLedSegment) != 0);
			return ledActive;
		}

		public string GetEncoderTag(int encoderId)
		{
			string encoderTag = string.Empty;
			try
			{
				// Any lookup failure is swallowed and string.Empty returned, so an unknown id
				// looks the same as an empty tag.
				encoderTag = EncoderTags[(int)encoderId];
			}
			catch (Exception) { }
			return encoderTag;
		}

		public string GetEncoderLedTag(int encoderLedId)
		{
			// Encoder LEDs share the LED numbering, so this is a plain LedTags lookup.
			return GetLedTag(encoderLedId);
		}

		public int GetEncoderTagId(string objectName)
		{
			// Reverse search over LedTags, where encoder tags sit at LED numbers 41–69, 184–213
			// and 246. First throws InvalidOperationException when no entry matches. A name stored
			// under two keys, such as EncoderTags[43] at 54 and 66, yields only the first match in
			// enumeration order.
			return LedTags.Where(ft => ft.Value == objectName)
				.Select(ft => ft.Key)
				.First();
		}

		public string GetFaderColour(int slot)
		{
			// slot is used directly as the position in FaderStripArray, with no bounds check.
			return FaderStripArray[slot].channelFader.FaderColour;
		}

		public int GetOledTagId(string objectName)
		{
			return 0;
		}

		public string GetFaderTag(int faderId)
		{
			string faderTag = string.Empty;
			try
			{
				// Same swallow-and-return-empty behaviour as GetEncoderTag, for FaderTags keys
				// 0–31.
				faderTag = FaderTags[(int)faderId];
			}
			catch (Exception) { }
			return faderTag;
		}

		public int GetFaderTagId(string objectName)
		{
			// Each fader name is added once to FaderTags, so at most one key matches; First throws
			// InvalidOperationException when none does.
			return FaderTags.Where(ft => ft.Value == objectName)
				.Select(ft => ft.Key)
				.First();
		}

		public string GetLedTag(int ledId)
		{
			// There is no catch here, unlike GetEncoderTag and GetFaderTag, so an unknown id
			// propagates the table's lookup exception.
			return LedTags[ledId];
		}

		public int GetLedTagId(string objectName)
		{
			// Same reverse search as GetEncoderTagId. Switch names that also drive an LED, such as
			// SwitchTags[139] at LED 32, are found here by name.
			return LedTags.Where(ft => ft.Value == objectName)
				.Select(ft => ft.Key)
				.First();
		}

		public string GetSwitchTag(int switchId)
		{
			// Plain SwitchTags lookup with no catch, so an unknown id propagates the table's
			// exception.
			return SwitchTags[(int)switchId];
		}
		public string GetOLedTag(int oLedId)
		{
			return string.Empty;
		}

		public bool IsHcaClassValid(UInt32 hcaClass)
		{
			// Accepts exactly the one class that FunctionStringEx and FunctionUInt16Ex resolve.
			return hcaClass == (uint)SiCompact.eHcaClass.DMHX_VIRTUAL_PHYSICAL_DEVICE;
		}

		public void RequestPatchingRefresh()
		{
		}

		public void ResetConsole(eResetScope resetScope)
		{
			// Not gated by ConnectedToHCA, and the DLL's bool result is not passed on to the
			// caller.
			NativeMethods.ResetConsole(resetScope);
		}

		public UInt16 ResumeConsoleInstanceStartup(UInt64 consoleInstance)
		{
			UInt16 result = 0;
			try
			{
				// Same report-and-rethrow pattern as the other console-instance wrappers; the
				// status code is returned unchanged.
				result = NativeMethods.errResumeConsoleInstanceStartup(consoleInstance);
			}
			catch (Exception exception)
			{
                App.ReportError(this, exception);
                throw;
			}
			return result;
		}

		public void SendEncoderValueHCA(Object sender, EncoderMessageEventArgs e)
		{
			// Skips the DLL while disconnected. The event args supply both the object name and the
			// level.
			if(ConnectedToHCA)
			{
				try
				{
					NativeMethods.SendEncoderValue(e.ObjectName, e.Level);
				}
				catch (Exception exception)
				{
                    App.ReportError(this, exception);
                    throw;
				}
			}
		}

		public void SendEncoderValueToDMHCA(Int32 level)
		{
			// Uses device manager 1 and the touchscreen parameter encoder tag.
			SendEncoderValueToDMHCA(1, tagTS_ROTARY_ENCODER, level);
		}
		public void SendEncoderValueToDMHCA(string name, Int32 level)
		{
			// Uses the caller's tag with device manager 1.
			SendEncoderValueToDMHCA(1, name, level);
		}

		public void SendEncoderValueToDMHCA(byte deviceManager, string name, Int32 level)
		{
			if (ConnectedToHCA)
			{
				try
				{
					NativeMethods.SendEncoderValue(name, level);
				}
				catch (Exception exception)
				{
                    App.ReportError(this, exception);
                    throw;
				}
			}
		}

		public void SendFaderValueHCA(Object sender, FaderMessageEventArgs e)
		{
			if (ConnectedToHCA)
			{
				try
				{
					// The object name and level come from the event args. The DLL's bool is not
					// passed on, and exceptions are reported, then rethrown to whoever raised the
					// event.
					NativeMethods.SendFaderValue(e.ObjectName, e.Level);
				}
				catch (Exception exception)
				{
                    App.ReportError(this, exception);
                    throw;
				}
			}
		}

		public void SendKeyboardMessage(string name, char data)
		{
			if (ConnectedToHCA)
			{
				try
				{
					// name picks the target object; data is sent as one keypress character.
					NativeMethods.SendKeypressMessage(name, data);
				}
				catch (Exception exception)
				{
                    App.ReportError(this, exception);
                    throw;
				}
			}
		}

		public void SendOLEDChannelName(object sender, SendOLEDChannelNameEventArgs e)
		{
		}

		public void SendPatchConfig(PatchConfig patchConfig)
		{
		}
		public void SendPatchEvent(PatchEvent patchEvent)
		{
		}

		public void SendStringInner(string objectName, string innerObjectName, Int32 destSV, string newValue)
		{
			if (ConnectedToHCA)
			{
				try
				{
					// Addresses state variable destSV on an inner object of objectName, with
					// newValue marshalled as an ANSI string.
					NativeMethods.SendStringInner(objectName, innerObjectName, destSV, newValue);
				}
				catch (Exception exception)
				{
                    App.ReportError(this, exception);
                    throw;
				}
			}
		}

		public void SendSwitchMessageHCA(string name, bool data)
		{
			if (ConnectedToHCA)
			{
				try
				{
					NativeMethods.SendSwitchMessage(name, data);
				}
				catch (Exception exception)
				{
                    App.ReportError(this, exception);
                    throw;
				}
			}
		}

		public void SendSwitchMessageToDMHCA(bool data)
		{
			// Uses the same tag as SwitchTags[140] and EncoderSwitchTags[0], with device manager
			// 1.
			SendSwitchMessageToDMHCA(1, @"Coordinator\UI\Touchscreen\EncoderSw", data);
		}

		public void SendSwitchMessageToDMHCA(byte deviceManager, string name, bool data)
		{
			if (ConnectedToHCA)
			{
				try
				{
					NativeMethods.SendSwitchMessage(name, data);
				}
				catch (Exception exception)
				{
                    App.ReportError(this, exception);
                    throw;
				}
			}
		}

		public void SendUWordInner(string objectName, string innerObjectName, Int32 destSV, ushort newValue, UInt32 extendedValue)
		{
			if (ConnectedToHCA)
			{
				try
				{
					// Sends a 16-bit value with a 32-bit extended value, the same shape
					// FunctionUInt16Ex receives on the way in.
					NativeMethods.SendUWordInner(objectName, innerObjectName, destSV, newValue, extendedValue);
				}
				catch (Exception exception)
				{
                    App.ReportError(this, exception);
                    throw;
				}
			}
		}

		public UInt16 SetConsoleInstance(UInt64 consoleInstance)
		{
			UInt16 result = 0;
			try
			{
				// Returns the DLL's status code; exceptions are reported and rethrown.
				result = NativeMethods.vSetConsoleInstance(consoleInstance);
			}
			catch (Exception exception)
			{
                App.ReportError(this, exception);
                throw;
			}
			return result;
		}

		public void SetFaderStripSlotNumber(int faderIndex, int slotNumber)
		{
			// Updates the strip object in place; no native call is made.
			FaderStripArray[faderIndex].Slot = slotNumber;
		}
		public void SetFaderStripGEQType(int faderIndex, bool geqFader)
		{
			// Updates the strip object in place; no native call is made.
			FaderStripArray[faderIndex].GEQType = geqFader;
		}

		public void SetupCallbacksHCA2KToVirtualMHxD(UInt64 consoleInstance,
			[MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnByte pfnByte,
			[MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnWord pfnWord,
			[MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnWord pfnLevelWord,
			[MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnWord pfnEncoderWord,
			[MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnString pfnString,
			[MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnExByte pfnEncoderLed,
			[MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnLong pfnEncoderSegmentLeds,
			[MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnBlock pfnBlock,
			[MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnStatus pfnStatus,
			[MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnLCDWindowRequested pfnLCDWindowRequested,
			[MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnPatchChannelCounts pfnPatchChannelCount,
			[MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnPatchEvent pfnPatchEvent,
			[MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnPatchEventBlock pfnPatchEventBlock,
			[MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnPatchConfigBlock pfnPatchConfigBlock,
			[MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnStringEx pfnStringEx,
			[MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnUInt16Ex pfnUInt16Ex
			)
		{
			try
			{
				// The class's own static delegates fill every slot except pfnBlock and pfnStatus,
				// which come from the caller. This class keeps no reference to those two, so the
				// caller must keep them alive for as long as the console instance can call them.
				// The arguments follow the native parameter order exactly.
				NativeMethods.vSetupCallbacksHCA2KToVirtualMHxD(consoleInstance,
					callbackByte, callbackWord, callbackLevel, callBackEncoderWord,
					callbackString, callbackEncoderLedData, callbackLong,
					pfnBlock, pfnStatus,
					callbackStringEx, callbackUInt16Ex
					);
			}
			catch (Exception exception)
			{
                App.ReportError(this, exception);
                throw;
			}
		}

		public void SetupControlTags()
		{
			// Fader keys 0–29 are bay slots 1–30, and keys 30–31 are the Lr and Mono masters. The
			// incoming fader callback index is used directly as this key.
			FaderTags.Add(0, @"Coordinator\UI\FaderBay\Slot01\Fader");
			FaderTags.Add(1, @"Coordinator\UI\FaderBay\Slot02\Fader");
			FaderTags.Add(2, @"Coordinator\UI\FaderBay\Slot03\Fader");
			FaderTags.Add(3, @"Coordinator\UI\FaderBay\Slot04\Fader");
			FaderTags.Add(4, @"Coordinator\UI\FaderBay\Slot05\Fader");
			FaderTags.Add(5, @"Coordinator\UI\FaderBay\Slot06\Fader");
			FaderTags.Add(6, @"Coordinator\UI\FaderBay\Slot07\Fader");
			FaderTags.Add(7, @"Coordinator\UI\FaderBay\Slot08\Fader");
			FaderTags.Add(8, @"Coordinator\UI\FaderBay\Slot09\Fader");
			FaderTags.Add(9, @"Coordinator\UI\FaderBay\Slot10\Fader");
			FaderTags.Add(10, @"Coordinator\UI\FaderBay\Slot11\Fader");
			FaderTags.Add(11, @"Coordinator\UI\FaderBay\Slot12\Fader");
			FaderTags.Add(12, @"Coordinator\UI\FaderBay\Slot13\Fader");
			FaderTags.Add(13, @"Coordinator\UI\FaderBay\Slot14\Fader");
			FaderTags.Add(14, @"Coordinator\UI\FaderBay\Slot15\Fader");
			FaderTags.Add(15, @"Coordinator\UI\FaderBay\Slot16\Fader");
			FaderTags.Add(16, @"Coordinator\UI\FaderBay\Slot17\Fader");
			FaderTags.Add(17, @"Coordinator\UI\FaderBay\Slot18\Fader");
			FaderTags.Add(18, @"Coordinator\UI\FaderBay\Slot19\Fader");
			FaderTags.Add(19, @"Coordinator\UI\FaderBay\Slot20\Fader");
			FaderTags.Add(20, @"Coordinator\UI\FaderBay\Slot21\Fader");
			FaderTags.Add(21, @"Coordinator\UI\FaderBay\Slot22\Fader");
			FaderTags.Add(22, @"Coordinator\UI\FaderBay\Slot23\Fader");
			FaderTags.Add(23, @"Coordinator\UI\FaderBay\Slot24\Fader");
			FaderTags.Add(24, @"Coordinator\UI\FaderBay\Slot25\Fader");
			FaderTags.Add(25, @"Coordinator\UI\FaderBay\Slot26\Fader");
			FaderTags.Add(26, @"Coordinator\UI\FaderBay\Slot27\Fader");
			FaderTags.Add(27, @"Coordinator\UI\FaderBay\Slot28\Fader");
			FaderTags.Add(28, @"Coordinator\UI\FaderBay\Slot29\Fader");
			FaderTags.Add(29, @"Coordinator\UI\FaderBay\Slot30\Fader");
			FaderTags.Add(30, @"Coordinator\UI\Master\Lr\Fader");
			FaderTags.Add(31, @"Coordinator\UI\Master\Mono\Fader");

			// Switch keys come in blocks: 0–31 On, 32–63 Sel, and 64–93 Solo for the bay slots
			// only. Layer, mute, global, follow, fat-channel, touchscreen, cue-list and Lexicon
			// switches follow, up to 152. Several properties read fixed keys from here, for
			// example ApplySwString reads 139.
			SwitchTags.Add(0, @"Coordinator\UI\FaderBay\Slot01\OnSw");
			SwitchTags.Add(1, @"Coordinator\UI\FaderBay\Slot02\OnSw");
			SwitchTags.Add(2, @"Coordinator\UI\FaderBay\Slot03\OnSw");
			SwitchTags.Add(3, @"Coordinator\UI\FaderBay\Slot04\OnSw");
			SwitchTags.Add(4, @"Coordinator\UI\FaderBay\Slot05\OnSw");
			SwitchTags.Add(5, @"Coordinator\UI\FaderBay\Slot06\OnSw");
			SwitchTags.Add(6, @"Coordinator\UI\FaderBay\Slot07\OnSw");
			SwitchTags.Add(7, @"Coordinator\UI\FaderBay\Slot08\OnSw");
			SwitchTags.Add(8, @"Coordinator\UI\FaderBay\Slot09\OnSw");
			SwitchTags.Add(9, @"Coordinator\UI\FaderBay\Slot10\OnSw");
			SwitchTags.Add(10, @"Coordinator\UI\FaderBay\Slot11\OnSw");
			SwitchTags.Add(11, @"Coordinator\UI\FaderBay\Slot12\OnSw");
			SwitchTags.Add(12, @"Coordinator\UI\FaderBay\Slot13\OnSw");
			SwitchTags.Add(13, @"Coordinator\UI\FaderBay\Slot14\OnSw");
			SwitchTags.Add(14, @"Coordinator\UI\FaderBay\Slot15\OnSw");
			SwitchTags.Add(15, @"Coordinator\UI\FaderBay\Slot16\OnSw");
			SwitchTags.Add(16, @"Coordinator\UI\FaderBay\Slot17\OnSw");
			SwitchTags.Add(17, @"Coordinator\UI\FaderBay\Slot18\OnSw");
			SwitchTags.Add(18, @"Coordinator\UI\FaderBay\Slot19\OnSw");
			SwitchTags.Add(19, @"Coordinator\UI\FaderBay\Slot20\OnSw");
			SwitchTags.Add(20, @"Coordinator\UI\FaderBay\Slot21\OnSw");
			SwitchTags.Add(21, @"Coordinator\UI\FaderBay\Slot22\OnSw");
			SwitchTags.Add(22, @"Coordinator\UI\FaderBay\Slot23\OnSw");
			SwitchTags.Add(23, @"Coordinator\UI\FaderBay\Slot24\OnSw");
			SwitchTags.Add(24, @"Coordinator\UI\FaderBay\Slot25\OnSw");
			SwitchTags.Add(25, @"Coordinator\UI\FaderBay\Slot26\OnSw");
			SwitchTags.Add(26, @"Coordinator\UI\FaderBay\Slot27\OnSw");
			SwitchTags.Add(27, @"Coordinator\UI\FaderBay\Slot28\OnSw");
			SwitchTags.Add(28, @"Coordinator\UI\FaderBay\Slot29\OnSw");
			SwitchTags.Add(29, @"Coordinator\UI\FaderBay\Slot30\OnSw");
			SwitchTags.Add(30, @"Coordinator\UI\Master\Lr\OnSw");
			SwitchTags.Add(31, @"Coordinator\UI\Master\Mono\OnSw");
			SwitchTags.Add(32, @"Coordinator\UI\FaderBay\Slot01\SelSw");
			SwitchTags.Add(33, @"Coordinator\UI\FaderBay\Slot02\SelSw");
			SwitchTags.Add(34, @"Coordinator\UI\FaderBay\Slot03\SelSw");
			SwitchTags.Add(35, @"Coordinator\UI\FaderBay\Slot04\SelSw");
			SwitchTags.Add(36, @"Coordinator\UI\FaderBay\Slot05\SelSw");
			SwitchTags.Add(37, @"Coordinator\UI\FaderBay\Slot06\SelSw");
			SwitchTags.Add(38, @"Coordinator\UI\FaderBay\Slot07\SelSw");
			SwitchTags.Add(39, @"Coordinator\UI\FaderBay\Slot08\SelSw");
			SwitchTags.Add(40, @"Coordinator\UI\FaderBay\Slot09\SelSw");
			SwitchTags.Add(41, @"Coordinator\UI\FaderBay\Slot10\SelSw");
			SwitchTags.Add(42, @"Coordinator\UI\FaderBay\Slot11\SelSw");
			SwitchTags.Add(43, @"Coordinator\UI\FaderBay\Slot12\SelSw");
			SwitchTags.Add(44, @"Coordinator\UI\FaderBay\Slot13\SelSw");
			SwitchTags.Add(45, @"Coordinator\UI\FaderBay\Slot14\SelSw");
			SwitchTags.Add(46, @"Coordinator\UI\FaderBay\Slot15\SelSw");
			SwitchTags.Add(47, @"Coordinator\UI\FaderBay\Slot16\SelSw");
			SwitchTags.Add(48, @"Coordinator\UI\FaderBay\Slot17\SelSw");
			SwitchTags.Add(49, @"Coordinator\UI\FaderBay\Slot18\SelSw");
			SwitchTags.Add(50, @"Coordinator\UI\FaderBay\Slot19\SelSw");
			SwitchTags.Add(51, @"Coordinator\UI\FaderBay\Slot20\SelSw");
			SwitchTags.Add(52, @"Coordinator\UI\FaderBay\Slot21\SelSw");
			SwitchTags.Add(53, @"Coordinator\UI\FaderBay\Slot22\SelSw");
			SwitchTags.Add(54, @"Coordinator\UI\FaderBay\Slot23\SelSw");
			SwitchTags.Add(55, @"Coordinator\UI\FaderBay\Slot24\SelSw");
			SwitchTags.Add(56, @"Coordinator\UI\FaderBay\Slot25\SelSw");
			SwitchTags.Add(57, @"Coordinator\UI\FaderBay\Slot26\SelSw");
			SwitchTags.Add(58, @"Coordinator\UI\FaderBay\Slot27\SelSw");
			SwitchTags.Add(59, @"Coordinator\UI\FaderBay\Slot28\SelSw");
			SwitchTags.Add(60, @"Coordinator\UI\FaderBay\Slot29\SelSw");
			SwitchTags.Add(61, @"Coordinator\UI\FaderBay\Slot30\SelSw");
			SwitchTags.Add(62, @"Coordinator\UI\Master\Lr\SelSw");
			SwitchTags.Add(63, @"Coordinator\UI\Master\Mono\SelSw");
			SwitchTags.Add(64, @"Coordinator\UI\FaderBay\Slot01\SoloSw");
			SwitchTags.Add(65, @"Coordinator\UI\FaderBay\Slot02\SoloSw");
			SwitchTags.Add(66, @"Coordinator\UI\FaderBay\Slot03\SoloSw");
			SwitchTags.Add(67, @"Coordinator\UI\FaderBay\Slot04\SoloSw");
			SwitchTags.Add(68, @"Coordinator\UI\FaderBay\Slot05\SoloSw");
			SwitchTags.Add(69, @"Coordinator\UI\FaderBay\Slot06\SoloSw");
			SwitchTags.Add(70, @"Coordinator\UI\FaderBay\Slot07\SoloSw");
			SwitchTags.Add(71, @"Coordinator\UI\FaderBay\Slot08\SoloSw");
			SwitchTags.Add(72, @"Coordinator\UI\FaderBay\Slot09\SoloSw");
			SwitchTags.Add(73, @"Coordinator\UI\FaderBay\Slot10\SoloSw");
			SwitchTags.Add(74, @"Coordinator\UI\FaderBay\Slot11\SoloSw");
			SwitchTags.Add(75, @"Coordinator\UI\FaderBay\Slot12\SoloSw");
			SwitchTags.Add(76, @"Coordinator\UI\FaderBay\Slot13\SoloSw");
			SwitchTags.Add(77, @"Coordinator\UI\FaderBay\Slot14\SoloSw");
			SwitchTags.Add(78, @"Coordinator\UI\FaderBay\Slot15\SoloSw");
			SwitchTags.Add(79, @"Coordinator\UI\FaderBay\Slot16\SoloSw");
			SwitchTags.Add(80, @"Coordinator\UI\FaderBay\Slot17\SoloSw");
			SwitchTags.Add(81, @"Coordinator\UI\FaderBay\Slot18\SoloSw");
			SwitchTags.Add(82, @"Coordinator\UI\FaderBay\Slot19\SoloSw");
			SwitchTags.Add(83, @"Coordinator\UI\FaderBay\Slot20\SoloSw");
			SwitchTags.Add(84, @"Coordinator\UI\FaderBay\Slot21\SoloSw");
			SwitchTags.Add(85, @"Coordinator\UI\FaderBay\Slot22\SoloSw");
			SwitchTags.Add(86, @"Coordinator\UI\FaderBay\Slot23\SoloSw");
			SwitchTags.Add(87, @"Coordinator\UI\FaderBay\Slot24\SoloSw");
			SwitchTags.Add(88, @"Coordinator\UI\FaderBay\Slot25\SoloSw");
			SwitchTags.Add(89, @"Coordinator\UI\FaderBay\Slot26\SoloSw");
			SwitchTags.Add(90, @"Coordinator\UI\FaderBay\Slot27\SoloSw");
			SwitchTags.Add(91, @"Coordinator\UI\FaderBay\Slot28\SoloSw");
			SwitchTags.Add(92, @"Coordinator\UI\FaderBay\Slot29\SoloSw");
			SwitchTags.Add(93, @"Coordinator\UI\FaderBay\Slot30\SoloSw");
			SwitchTags.Add(94, @"Coordinator\UI\FaderLayer\InASw");
			SwitchTags.Add(95, @"Coordinator\UI\FaderLayer\InBSw");
			SwitchTags.Add(96, @"Coordinator\UI\FaderLayer\BusSw");
			SwitchTags.Add(97, @"Coordinator\UI\FaderLayer\MatrixSw");
			SwitchTags.Add(98, @"Coordinator\UI\FaderLayer\GeqLoSw");
			SwitchTags.Add(99, @"Coordinator\UI\FaderLayer\GeqHiSw");
			SwitchTags.Add(100, @"Coordinator\UI\Mute\SetupSw");
			SwitchTags.Add(101, @"Coordinator\UI\Mute\Group1\MuteSw");
			SwitchTags.Add(102, @"Coordinator\UI\Mute\Group2\MuteSw");
			SwitchTags.Add(103, @"Coordinator\UI\Mute\Group3\MuteSw");
			SwitchTags.Add(104, @"Coordinator\UI\Mute\Group4\MuteSw");
			SwitchTags.Add(105, @"Coordinator\UI\Global\GainSw");
			SwitchTags.Add(106, @"Coordinator\UI\Global\FilterSw");
			SwitchTags.Add(107, @"Coordinator\UI\Global\PanSw");
			SwitchTags.Add(108, @"Coordinator\UI\Follow\Bus\Bus01Sw");
			SwitchTags.Add(109, @"Coordinator\UI\Follow\Bus\Bus02Sw");
			SwitchTags.Add(110, @"Coordinator\UI\Follow\Bus\Bus03Sw");
			SwitchTags.Add(111, @"Coordinator\UI\Follow\Bus\Bus04Sw");
			SwitchTags.Add(112, @"Coordinator\UI\Follow\Bus\Bus05Sw");
			SwitchTags.Add(113, @"Coordinator\UI\Follow\Bus\Bus06Sw");
			SwitchTags.Add(114, @"Coordinator\UI\Follow\Bus\Bus07Sw");
			SwitchTags.Add(115, @"Coordinator\UI\Follow\Bus\Bus08Sw");
			SwitchTags.Add(116, @"Coordinator\UI\Follow\Bus\Bus09Sw");
			SwitchTags.Add(117, @"Coordinator\UI\Follow\Bus\Bus10Sw");
			SwitchTags.Add(118, @"Coordinator\UI\Follow\Bus\Bus11Sw");
			SwitchTags.Add(119, @"Coordinator\UI\Follow\Bus\Bus12Sw");
			SwitchTags.Add(120, @"Coordinator\UI\Follow\Bus\Bus13Sw");
			SwitchTags.Add(121, @"Coordinator\UI\Follow\Bus\Bus14Sw");
			SwitchTags.Add(122, @"Coordinator\UI\Follow\Matrix\Matrix1Sw");
			SwitchTags.Add(123, @"Coordinator\UI\Follow\Matrix\Matrix2Sw");
			SwitchTags.Add(124, @"Coordinator\UI\Follow\Matrix\Matrix3Sw");
			SwitchTags.Add(125, @"Coordinator\UI\Follow\Matrix\Matrix4Sw");
			SwitchTags.Add(126, @"Coordinator\UI\Follow\Lexicon\Fx1Sw");
			SwitchTags.Add(127, @"Coordinator\UI\Follow\Lexicon\Fx2Sw");
			SwitchTags.Add(128, @"Coordinator\UI\Follow\Lexicon\Fx3Sw");
			SwitchTags.Add(129, @"Coordinator\UI\Follow\Lexicon\Fx4Sw");
			SwitchTags.Add(130, @"Coordinator\UI\FatChannel\In\48vSw");
			SwitchTags.Add(131, @"Coordinator\UI\FatChannel\In\PhaseSw");
			SwitchTags.Add(132, @"Coordinator\UI\FatChannel\In\HpFilterSw");
			SwitchTags.Add(133, @"Coordinator\UI\FatChannel\Gate\GateSw");
			SwitchTags.Add(134, @"Coordinator\UI\FatChannel\Comp\CompSw");
			SwitchTags.Add(135, @"Coordinator\UI\FatChannel\Eq\EqSw");
			SwitchTags.Add(136, @"Coordinator\UI\FatChannel\Out\LrSw");
			SwitchTags.Add(137, @"Coordinator\UI\FatChannel\Out\MonoSw");
			SwitchTags.Add(138, @"Coordinator\UI\Touchscreen\MenuSw");
			SwitchTags.Add(139, @"Coordinator\UI\Touchscreen\ApplySw");
			SwitchTags.Add(140, @"Coordinator\UI\Touchscreen\EncoderSw");
			SwitchTags.Add(141, @"Coordinator\UI\CueList\CueListSw");
			SwitchTags.Add(142, @"Coordinator\UI\CueList\NextSw");
			SwitchTags.Add(143, @"Coordinator\UI\CueList\StoreSw");
			SwitchTags.Add(144, @"Coordinator\UI\CueList\RecallSw");
			SwitchTags.Add(145, @"Coordinator\UI\Modify\AltSw");
			SwitchTags.Add(146, @"Coordinator\UI\Clear\ClearSoloSw");
			SwitchTags.Add(147, @"Coordinator\UI\Clear\ClearSw");
			SwitchTags.Add(148, @"Coordinator\UI\Lexicon\Lex1\TapSw");
			SwitchTags.Add(149, @"Coordinator\UI\Lexicon\Lex2\TapSw");
			SwitchTags.Add(150, @"Coordinator\UI\Lexicon\Lex3\TapSw");
			SwitchTags.Add(151, @"Coordinator\UI\Lexicon\Lex4\TapSw");
			SwitchTags.Add(152, @"Coordinator\UI\Lexicon\OnSw");

			// Encoder keys 0–29 are the global encoders and 30–54 the fat-channel encoders; 55–60
			// hold the Lex, monitor and display encoders. The encoder LED callback uses these keys
			// directly.
			EncoderTags.Add(0, @"Coordinator\UI\Global\Encoder01");
			EncoderTags.Add(1, @"Coordinator\UI\Global\Encoder02");
			EncoderTags.Add(2, @"Coordinator\UI\Global\Encoder03");
			EncoderTags.Add(3, @"Coordinator\UI\Global\Encoder04");
			EncoderTags.Add(4, @"Coordinator\UI\Global\Encoder05");
			EncoderTags.Add(5, @"Coordinator\UI\Global\Encoder06");
			EncoderTags.Add(6, @"Coordinator\UI\Global\Encoder07");
			EncoderTags.Add(7, @"Coordinator\UI\Global\Encoder08");
			EncoderTags.Add(8, @"Coordinator\UI\Global\Encoder09");
			EncoderTags.Add(9, @"Coordinator\UI\Global\Encoder10");
			EncoderTags.Add(10, @"Coordinator\UI\Global\Encoder11");
			EncoderTags.Add(11, @"Coordinator\UI\Global\Encoder12");
			EncoderTags.Add(12, @"Coordinator\UI\Global\Encoder13");
			EncoderTags.Add(13, @"Coordinator\UI\Global\Encoder14");
			EncoderTags.Add(14, @"Coordinator\UI\Global\Encoder15");
			EncoderTags.Add(15, @"Coordinator\UI\Global\Encoder16");
			EncoderTags.Add(16, @"Coordinator\UI\Global\Encoder17");
			EncoderTags.Add(17, @"Coordinator\UI\Global\Encoder18");
			EncoderTags.Add(18, @"Coordinator\UI\Global\Encoder19");
			EncoderTags.Add(19, @"Coordinator\UI\Global\Encoder20");
			EncoderTags.Add(20, @"Coordinator\UI\Global\Encoder21");
			EncoderTags.Add(21, @"Coordinator\UI\Global\Encoder22");
			EncoderTags.Add(22, @"Coordinator\UI\Global\Encoder23");
			EncoderTags.Add(23, @"Coordinator\UI\Global\Encoder24");
			EncoderTags.Add(24, @"Coordinator\UI\Global\Encoder25");
			EncoderTags.Add(25, @"Coordinator\UI\Global\Encoder26");
			EncoderTags.Add(26, @"Coordinator\UI\Global\Encoder27");
			EncoderTags.Add(27, @"Coordinator\UI\Global\Encoder28");
			EncoderTags.Add(28, @"Coordinator\UI\Global\Encoder29");
			EncoderTags.Add(29, @"Coordinator\UI\Global\Encoder30");
			EncoderTags.Add(30, @"Coordinator\UI\FatChannel\In\GainEnc");
			EncoderTags.Add(31, @"Coordinator\UI\FatChannel\In\HpFilterEnc");
			EncoderTags.Add(32, @"Coordinator\UI\FatChannel\Gate\AttackEnc");
			EncoderTags.Add(33, @"Coordinator\UI\FatChannel\Gate\ReleaseEnc");
			EncoderTags.Add(34, @"Coordinator\UI\FatChannel\Gate\DepthEnc");
			EncoderTags.Add(35, @"Coordinator\UI\FatChannel\Gate\ThresholdEnc");
			EncoderTags.Add(36, @"Coordinator\UI\FatChannel\Gate\LpFilterEnc");
			EncoderTags.Add(37, @"Coordinator\UI\FatChannel\Gate\HpFilterEnc");
			EncoderTags.Add(38, @"Coordinator\UI\FatChannel\Comp\AttackEnc");
			EncoderTags.Add(39, @"Coordinator\UI\FatChannel\Comp\ReleaseEnc");
			EncoderTags.Add(40, @"Coordinator\UI\FatChannel\Comp\GainEnc");
			EncoderTags.Add(41, @"Coordinator\UI\FatChannel\Comp\ThresholdEnc");
			EncoderTags.Add(42, @"Coordinator\UI\FatChannel\Comp\RatioGainEnc");
			EncoderTags.Add(43, @"Coordinator\UI\FatChannel\Eq\HiGainEnc");
			EncoderTags.Add(44, @"Coordinator\UI\FatChannel\Eq\HiFreqEnc");
			EncoderTags.Add(45, @"Coordinator\UI\FatChannel\Eq\HiMedGainEnc");
			EncoderTags.Add(46, @"Coordinator\UI\FatChannel\Eq\HiMedFreqEnc");
			EncoderTags.Add(47, @"Coordinator\UI\FatChannel\Eq\HiMedQEnc");
			EncoderTags.Add(48, @"Coordinator\UI\FatChannel\Eq\LoMedGainEnc");
			EncoderTags.Add(49, @"Coordinator\UI\FatChannel\Eq\LoMedFreqEnc");
			EncoderTags.Add(50, @"Coordinator\UI\FatChannel\Eq\LoMedQEnc");
			EncoderTags.Add(51, @"Coordinator\UI\FatChannel\Eq\LoGainEnc");
			EncoderTags.Add(52, @"Coordinator\UI\FatChannel\Eq\LoFreqEnc");
			EncoderTags.Add(53, @"Coordinator\UI\FatChannel\Out\DelayEnc");
			EncoderTags.Add(54, @"Coordinator\UI\FatChannel\Out\PanEnc");
			EncoderTags.Add(55, @"Coordinator\UI\FaderBay\Lex\01");
			EncoderTags.Add(56, @"Coordinator\UI\FaderBay\Lex\02");
			EncoderTags.Add(57, @"Coordinator\UI\FaderBay\Lex\03");
			EncoderTags.Add(58, @"Coordinator\UI\FaderBay\Lex\04");
			EncoderTags.Add(59, @"Coordinator\UI\FaderBay\Base\Monitor");
			EncoderTags.Add(60, @"Coordinator\UI\Display\Encoder");

			// The only entry, the same touchscreen encoder switch as SwitchTags[140].
			EncoderSwitchTags.Add(0, @"Coordinator\UI\Touchscreen\EncoderSw");

			// LedTags is built from the three tables above, so it has to be filled after them.
			// Each value is the tag string itself, which is how _CBFunctionByte finds the handler
			// registered for that switch, encoder or fader.
			LedTags.Add(0, SwitchTags[137]);
			LedTags.Add(1, SwitchTags[136]);
			LedTags.Add(2, SwitchTags[135]);
			LedTags.Add(3, SwitchTags[134]);
			LedTags.Add(4, SwitchTags[133]);
			LedTags.Add(5, SwitchTags[132]);
			LedTags.Add(6, SwitchTags[131]);
			LedTags.Add(7, SwitchTags[130]);
			LedTags.Add(8, SwitchTags[122]);
			LedTags.Add(9, SwitchTags[123]);
			LedTags.Add(10, SwitchTags[124]);
			LedTags.Add(11, SwitchTags[125]);
			LedTags.Add(12, SwitchTags[126]);
			LedTags.Add(13, SwitchTags[127]);
			LedTags.Add(14, SwitchTags[128]);
			LedTags.Add(15, SwitchTags[129]);
			LedTags.Add(16, SwitchTags[108]);
			LedTags.Add(17, SwitchTags[109]);
			LedTags.Add(18, SwitchTags[110]);
			LedTags.Add(19, SwitchTags[111]);
			LedTags.Add(20, SwitchTags[112]);
			LedTags.Add(21, SwitchTags[113]);
			LedTags.Add(22, SwitchTags[114]);
			LedTags.Add(23, SwitchTags[115]);
			LedTags.Add(24, SwitchTags[116]);
			LedTags.Add(25, SwitchTags[117]);
			LedTags.Add(26, SwitchTags[118]);
			LedTags.Add(27, SwitchTags[119]);
			LedTags.Add(28, SwitchTags[120]);
			LedTags.Add(29, SwitchTags[121]);
			LedTags.Add(30, SwitchTags[145]);
			LedTags.Add(31, SwitchTags[152]);
			LedTags.Add(32, SwitchTags[139]);
			LedTags.Add(33, SwitchTags[138]);
			// Keys 34–37 are added in reverse order. The key, not the insertion order, sets the
			// LED number, so LED 34 is Lex1 TapSw.
			LedTags.Add(37, SwitchTags[151]);
			LedTags.Add(36, SwitchTags[150]);
			LedTags.Add(35, SwitchTags[149]);
			LedTags.Add(34, SwitchTags[148]);
			// LEDs 38–40 have no matching switch, encoder or fader entry, so their tags are
			// spelled out.
			LedTags.Add(38, @"Coordinator\UI\Main\AFL");
			LedTags.Add(39, @"Coordinator\UI\Main\PFL");
			LedTags.Add(40, @"Coordinator\UI\Main\SIP");
			// LEDs 41–65 follow EncoderTags 30–54 in order.
			LedTags.Add(41, EncoderTags[30]);
			LedTags.Add(42, EncoderTags[31]);
			LedTags.Add(43, EncoderTags[32]);
			LedTags.Add(44, EncoderTags[33]);
			LedTags.Add(45, EncoderTags[34]);
			LedTags.Add(46, EncoderTags[35]);
			LedTags.Add(47, EncoderTags[36]);
			LedTags.Add(48, EncoderTags[37]);
			LedTags.Add(49, EncoderTags[38]);
			LedTags.Add(50, EncoderTags[39]);
			LedTags.Add(51, EncoderTags[40]);
			LedTags.Add(52, EncoderTags[41]);
			LedTags.Add(53, EncoderTags[42]);
			LedTags.Add(54, EncoderTags[43]);
			LedTags.Add(55, EncoderTags[44]);
			LedTags.Add(56, EncoderTags[45]);
			LedTags.Add(57, EncoderTags[46]);
			LedTags.Add(58, EncoderTags[47]);
			LedTags.Add(59, EncoderTags[48]);
			LedTags.Add(60, EncoderTags[49]);
			LedTags.Add(61, EncoderTags[50]);
			LedTags.Add(62, EncoderTags[51]);
			LedTags.Add(63, EncoderTags[52]);
			LedTags.Add(64, EncoderTags[53]);
			LedTags.Add(65, EncoderTags[54]);
			// LEDs 66–69 repeat EncoderTags 43, 45, 48 and 51, so each of those encoders owns two
			// LED numbers. Reverse lookups by name return only one of the two.
			LedTags.Add(66, EncoderTags[43]);
			LedTags.Add(67, EncoderTags[45]);
			LedTags.Add(68, EncoderTags[48]);
			LedTags.Add(69, EncoderTags[51]);
			LedTags.Add(70, SwitchTags[147]);
			LedTags.Add(71, SwitchTags[144]);
			LedTags.Add(72, SwitchTags[142]);
			LedTags.Add(73, SwitchTags[143]);
			LedTags.Add(74, SwitchTags[141]);
			LedTags.Add(75, SwitchTags[107]);
			LedTags.Add(76, SwitchTags[106]);
			LedTags.Add(77, SwitchTags[105]);
			// The master On and Sel LEDs (120–121, 152–153) are added out of sequence. By key,
			// LEDs 90–121 follow SwitchTags 0–31 and 122–153 follow 32–63.
			LedTags.Add(121, SwitchTags[31]);
			LedTags.Add(120, SwitchTags[30]);
			LedTags.Add(153, SwitchTags[63]);
			LedTags.Add(152, SwitchTags[62]);
			LedTags.Add(78, SwitchTags[146]);
			LedTags.Add(79, SwitchTags[94]);
			LedTags.Add(80, SwitchTags[95]);
			LedTags.Add(81, SwitchTags[96]);
			LedTags.Add(82, SwitchTags[97]);
			LedTags.Add(83, SwitchTags[98]);
			LedTags.Add(84, SwitchTags[99]);
			LedTags.Add(85, SwitchTags[100]);
			LedTags.Add(86, SwitchTags[101]);
			LedTags.Add(87, SwitchTags[102]);
			LedTags.Add(88, SwitchTags[103]);
			LedTags.Add(89, SwitchTags[104]);
			LedTags.Add(90, SwitchTags[0]);
			LedTags.Add(91, SwitchTags[1]);
			LedTags.Add(92, SwitchTags[2]);
			LedTags.Add(93, SwitchTags[3]);
			LedTags.Add(94, SwitchTags[4]);
			LedTags.Add(95, SwitchTags[5]);
			LedTags.Add(96, SwitchTags[6]);
			LedTags.Add(97, SwitchTags[7]);
			LedTags.Add(98, SwitchTags[8]);
			LedTags.Add(99, SwitchTags[9]);
			LedTags.Add(100, SwitchTags[10]);
			LedTags.Add(101, SwitchTags[11]);
			LedTags.Add(102, SwitchTags[12]);
			LedTags.Add(103, SwitchTags[13]);
			LedTags.Add(104, SwitchTags[14]);
			LedTags.Add(105, SwitchTags[15]);
			LedTags.Add(106, SwitchTags[16]);
			LedTags.Add(107, SwitchTags[17]);
			LedTags.Add(108, SwitchTags[18]);
			LedTags.Add(109, SwitchTags[19]);
			LedTags.Add(110, SwitchTags[20]);
			LedTags.Add(111, SwitchTags[21]);
			LedTags.Add(112, SwitchTags[22]);
			LedTags.Add(113, SwitchTags[23]);
			LedTags.Add(114, SwitchTags[24]);
			LedTags.Add(115, SwitchTags[25]);
			LedTags.Add(116, SwitchTags[26]);
			LedTags.Add(117, SwitchTags[27]);
			LedTags.Add(118, SwitchTags[28]);
			LedTags.Add(119, SwitchTags[29]);
			LedTags.Add(122, SwitchTags[32]);
			LedTags.Add(123, SwitchTags[33]);
			LedTags.Add(124, SwitchTags[34]);
			LedTags.Add(125, SwitchTags[35]);
			LedTags.Add(126, SwitchTags[36]);
			LedTags.Add(127, SwitchTags[37]);
			LedTags.Add(128, SwitchTags[38]);
			LedTags.Add(129, SwitchTags[39]);
			LedTags.Add(130, SwitchTags[40]);
			LedTags.Add(131, SwitchTags[41]);
			LedTags.Add(132, SwitchTags[42]);
			LedTags.Add(133, SwitchTags[43]);
			LedTags.Add(134, SwitchTags[44]);
			LedTags.Add(135, SwitchTags[45]);
			LedTags.Add(136, SwitchTags[46]);
			LedTags.Add(137, SwitchTags[47]);
			LedTags.Add(138, SwitchTags[48]);
			LedTags.Add(139, SwitchTags[49]);
			LedTags.Add(140, SwitchTags[50]);
			LedTags.Add(141, SwitchTags[51]);
			LedTags.Add(142, SwitchTags[52]);
			LedTags.Add(143, SwitchTags[53]);
			LedTags.Add(144, SwitchTags[54]);
			LedTags.Add(145, SwitchTags[55]);
			LedTags.Add(146, SwitchTags[56]);
			LedTags.Add(147, SwitchTags[57]);
			LedTags.Add(148, SwitchTags[58]);
			LedTags.Add(149, SwitchTags[59]);
			LedTags.Add(150, SwitchTags[60]);
			LedTags.Add(151, SwitchTags[61]);
			// LEDs 154–183 follow the Solo switches, SwitchTags 64–93.
			LedTags.Add(154, SwitchTags[64]);
			LedTags.Add(155, SwitchTags[65]);
			LedTags.Add(156, SwitchTags[66]);
			LedTags.Add(157, SwitchTags[67]);
			LedTags.Add(158, SwitchTags[68]);
			LedTags.Add(159, SwitchTags[69]);
			LedTags.Add(160, SwitchTags[70]);
			LedTags.Add(161, SwitchTags[71]);
			LedTags.Add(162, SwitchTags[72]);
			LedTags.Add(163, SwitchTags[73]);
			LedTags.Add(164, SwitchTags[74]);
			LedTags.Add(165, SwitchTags[75]);
			LedTags.Add(166, SwitchTags[76]);
			LedTags.Add(167, SwitchTags[77]);
			LedTags.Add(168, SwitchTags[78]);
			LedTags.Add(169, SwitchTags[79]);
			LedTags.Add(170, SwitchTags[80]);
			LedTags.Add(171, SwitchTags[81]);
			LedTags.Add(172, SwitchTags[82]);
			LedTags.Add(173, SwitchTags[83]);
			LedTags.Add(174, SwitchTags[84]);
			LedTags.Add(175, SwitchTags[85]);
			LedTags.Add(176, SwitchTags[86]);
			LedTags.Add(177, SwitchTags[87]);
			LedTags.Add(178, SwitchTags[88]);
			LedTags.Add(179, SwitchTags[89]);
			LedTags.Add(180, SwitchTags[90]);
			LedTags.Add(181, SwitchTags[91]);
			LedTags.Add(182, SwitchTags[92]);
			LedTags.Add(183, SwitchTags[93]);
			// LEDs 184–213 are the 30 global encoders and 214–245 the 32 faders, in key order.
			LedTags.Add(184, EncoderTags[0]);
			LedTags.Add(185, EncoderTags[1]);
			LedTags.Add(186, EncoderTags[2]);
			LedTags.Add(187, EncoderTags[3]);
			LedTags.Add(188, EncoderTags[4]);
			LedTags.Add(189, EncoderTags[5]);
			LedTags.Add(190, EncoderTags[6]);
			LedTags.Add(191, EncoderTags[7]);
			LedTags.Add(192, EncoderTags[8]);
			LedTags.Add(193, EncoderTags[9]);
			LedTags.Add(194, EncoderTags[10]);
			LedTags.Add(195, EncoderTags[11]);
			LedTags.Add(196, EncoderTags[12]);
			LedTags.Add(197, EncoderTags[13]);
			LedTags.Add(198, EncoderTags[14]);
			LedTags.Add(199, EncoderTags[15]);
			LedTags.Add(200, EncoderTags[16]);
			LedTags.Add(201, EncoderTags[17]);
			LedTags.Add(202, EncoderTags[18]);
			LedTags.Add(203, EncoderTags[19]);
			LedTags.Add(204, EncoderTags[20]);
			LedTags.Add(205, EncoderTags[21]);
			LedTags.Add(206, EncoderTags[22]);
			LedTags.Add(207, EncoderTags[23]);
			LedTags.Add(208, EncoderTags[24]);
			LedTags.Add(209, EncoderTags[25]);
			LedTags.Add(210, EncoderTags[26]);
			LedTags.Add(211, EncoderTags[27]);
			LedTags.Add(212, EncoderTags[28]);
			LedTags.Add(213, EncoderTags[29]);
			LedTags.Add(214, FaderTags[0]);
			LedTags.Add(215, FaderTags[1]);
			LedTags.Add(216, FaderTags[2]);
			LedTags.Add(217, FaderTags[3]);
			LedTags.Add(218, FaderTags[4]);
			LedTags.Add(219, FaderTags[5]);
			LedTags.Add(220, FaderTags[6]);
			LedTags.Add(221, FaderTags[7]);
			LedTags.Add(222, FaderTags[8]);
			LedTags.Add(223, FaderTags[9]);
			LedTags.Add(224, FaderTags[10]);
			LedTags.Add(225, FaderTags[11]);
			LedTags.Add(226, FaderTags[12]);
			LedTags.Add(227, FaderTags[13]);
			LedTags.Add(228, FaderTags[14]);
			LedTags.Add(229, FaderTags[15]);
			LedTags.Add(230, FaderTags[16]);
			LedTags.Add(231, FaderTags[17]);
			LedTags.Add(232, FaderTags[18]);
			LedTags.Add(233, FaderTags[19]);
			LedTags.Add(234, FaderTags[20]);
			LedTags.Add(235, FaderTags[21]);
			LedTags.Add(236, FaderTags[22]);
			LedTags.Add(237, FaderTags[23]);
			LedTags.Add(238, FaderTags[24]);
			LedTags.Add(239, FaderTags[25]);
			LedTags.Add(240, FaderTags[26]);
			LedTags.Add(241, FaderTags[27]);
			LedTags.Add(242, FaderTags[28]);
			LedTags.Add(243, FaderTags[29]);
			LedTags.Add(244, FaderTags[30]);
			LedTags.Add(245, FaderTags[31]);
			// The last key, 246, completes the 0–246 range that LedCount reports as 247.
			LedTags.Add(246, EncoderTags[59]);
		}

		public UInt16 SetupTouchscreenHCA(IntPtr popup)
		{
			UInt16 result = 0;
			try
			{
				// popup is the window handle passed to the DLL. The DLL's status code is returned,
				// and exceptions are reported and rethrown.
				result = NativeMethods.SetupTouchscreen(popup);
			}
			catch (Exception exception)
			{
                App.ReportError(this, exception);
                throw;
			}
			return result;
		}

		public UInt16 SetupVirtualConsoleInstanceHCA(UInt64 consoleInstance)
		{
			UInt16 result = 0;
			try
			{
				// Returns the DLL's status code for the given instance.
				result = NativeMethods.SetupVirtualConsoleInstance(consoleInstance);
			}
			catch (Exception exception)
			{
                App.ReportError(this, exception);
                throw;
			}
			return result;
		}

		public void SetValue(string objectName, UInt16 stateVariableId, byte newValue)
		{
			// Not gated by ConnectedToHCA, unlike the bool overload. The overload is chosen by the
			// static type of newValue, which decides the width sent to the DLL.
			NativeMethods.SetValueUByte(objectName, stateVariableId, newValue);
		}

		public void SetValue(string objectName, UInt16 stateVariableId, UInt16 newValue)
		{
			NativeMethods.SetValueUWord(objectName, stateVariableId, newValue);
		}

		public void SetValue(string objectName, UInt16 stateVariableId, UInt32 newValue)
		{
			NativeMethods.SetValueULong(objectName, stateVariableId, newValue);
		}

		public void SetValue(SiCompact.eHcaClass hcaClass, UInt16 stateVariableId, bool newValue)
		{
			if (ConnectedToHCA)
			{
                // Only this overload checks ConnectedToHCA, and it addresses an HCA class rather
                // than an object name.
                NativeMethods.SetValue(hcaClass, stateVariableId, newValue);
			}
		}

		public void Shutdown(UInt64 consoleInstance)
		{
			// Shutdown runs before destroy on the same handle. Neither status is checked and there
			// is no catch, so an exception from the first call skips the second.
			NativeMethods.errShutdownConsoleInstance(consoleInstance);
			NativeMethods.DestroyConsoleInstance(consoleInstance);
		}

		public UInt16 WaitForObjectsReady(UInt64 consoleInstance)
		{
			UInt16 result = 0;
			try
			{
				// Returns the DLL's status code; exceptions are reported and rethrown.
				result = NativeMethods.errWaitForObjectsReady(consoleInstance);
			}
			catch (Exception exception)
			{
                App.ReportError(this, exception);
                throw;
			}
			return result;
		}

		public void ZoomToPanel(PanAndZoomViewer panAndZoom, Panel canvasMain)
		{
			// Passes the fixed arguments 1, 0, 0 whatever canvasMain holds.
			panAndZoom.ZoomTo(1, 0, 0);
		}
		#endregion

		#endregion
	}
}
