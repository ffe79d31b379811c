/*
 * Declares the contracts a virtual console screen uses to talk to a console layer (IStratComms)
 * and to show dialogs and progress (IStratGUI), plus an input mask enum and a native message-box
 * delegate. IStratComms covers three kinds of traffic. The first is lookups between object names
 * and integer tag ids. The second is event handlers hooked to named objects for incoming values.
 * The third is outgoing switch, encoder, fader and keyboard sends. Console lifecycle methods pass
 * a UInt64 instance handle and return ushort status codes, and native callbacks are registered as
 * function pointers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using VCommon.HAL;

namespace VirtualSix
{
	/// <summary>
	/// Contract for console traffic; the name-to-id and id-to-name lookups, the send methods and
	/// the lifecycle calls all hang off one implementation.
	/// </summary>
	public interface IStratComms
	{
			/// <summary>
			/// Name-to-id lookups; the reverse direction is covered by the GetXTag(int) methods and
			/// the int-keyed tag tables below.
			/// </summary>
			int GetOledTagId(string objectName);
			int GetLedTagId(string objectName);
			int GetEncoderTagId(string objectName);
			int GetFaderTagId(string objectName);
			/// <summary>
			/// Each connXObjToFunc attaches a handler to a named object and differs only in the
			/// event-args type; a matching disconnect exists just for ByteIndex, ByteEx, Byte and
			/// StringIndex.
			/// </summary>
			void connByteIndexObjToFunc(string objectName, EventHandler< VCommon.ByteIndexEventArgs > del);
			void connByteObjToFunc(string objectName, EventHandler< VCommon.ByteEventArgs > del);
			void connByteExObjToFunc(string objectName, EventHandler< VCommon.ByteExEventArgs > del);
			void connBytePairObjToFunc(string objectName, EventHandler< VCommon.BytePairEventArgs > del);
			void connBytePairExObjToFunc(string objectName, EventHandler< VCommon.BytePairExEventArgs > del);
			void connLongObjToFunc(string objectName, EventHandler< VCommon.LongEventArgs > del);
			void connLongExObjToFunc(string objectName, EventHandler< VCommon.LongExEventArgs > del);
			void connStrObjToFunc(string objectName, EventHandler< VCommon.StringIndexEventArgs > del);
			void connStrExObjToFunc(string objectName, EventHandler< VCommon.StringExEventArgs > del);
			void connUInt16ExObjToFunc(string objectName, EventHandler< VCommon.UInt16ExEventArgs > del);
			void connWordObjToFunc(string objectName, EventHandler< VCommon.WordEventArgs > del);
			void connWordExObjToFunc(string objectName, EventHandler< VCommon.WordExEventArgs > del);
			void disconnectByteIndexObjectFromFunction(string objectName, EventHandler< VCommon.ByteIndexEventArgs > del);
			void disconnectByteExObjectFromFunction(string objectName, EventHandler< VCommon.ByteExEventArgs > del);
			void disconnectByteObjectFromFunction(string objectName, EventHandler< VCommon.ByteEventArgs > del);
			void disconnectStringObjectFromFunction(string objectName, EventHandler< VCommon.StringIndexEventArgs > del);
            void SendSwitchMessageHCA( string name, bool data );
            /// <summary>
            /// Encoder and fader senders have the (object sender, EventArgs) shape, so they can be
            /// attached directly to an event.
            /// </summary>
            void SendEncoderValueHCA(object sender, VCommon.EncoderMessageEventArgs e);
            void SendFaderValueHCA(object sender, VCommon.FaderMessageEventArgs e);
			bool GetActualEncoderSegmentValue(TestCaseStatement statement, int encoderLEDId);
            void ConnectToHCA(bool bConnect);
            void SendKeyboardMessage(string name, char data);
			void SendOLEDChannelName(object sender, SendOLEDChannelNameEventArgs e);
			/// <summary>
			/// The overloads below differ in whether the byte DM and object name are supplied with
			/// the value.
			/// </summary>
			void SendSwitchMessageToDMHCA(bool data);
			void SendSwitchMessageToDMHCA(byte DM, string name, bool data);
			void SendEncoderValueToDMHCA(byte DM, string name, int bLevel);
			void SendEncoderValueToDMHCA(string name, int bLevel);
			void SendEncoderValueToDMHCA(int bLevel);
			bool IsConnectedToConsole();
            bool IsHcaClassValid(UInt32 hcaClass);
			DBErrcode ExportShow();
			void Shutdown(UInt64 consoleInstance);
			void ResetConsole(eResetScope resetScope);
			/// <summary>
			/// Every delegate is marshalled as a raw function pointer, and native code holds only
			/// that pointer, so the caller must keep each delegate reachable for as long as native
			/// code may invoke it, or the garbage collector can reclaim it.
			/// </summary>
			void SetupCallbacksHCA2KToVirtualMHxD(UInt64 hConsoleInstance, [MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnByte pfnByte, [MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnWord pfnWord, [MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnWord pfnLevelWord, [MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnWord pfnEncoderWord, [MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnString pfnString, [MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnExByte pfnEncoderLed, [MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnLong pfnEncoderSegmentLeds, [MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnBlock pfnBlock, [MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnStatus pfnStatus, [MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnLCDWindowRequested pfnLCDWindowRequested, [MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnPatchChannelCounts pfnChannelCounts, [MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnPatchEvent pfnPatchEvent, [MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnPatchEventBlock pfnPatchEventBlock, [MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnPatchConfigBlock pfnPatchConfigBlock, [MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnStringEx pfnStringEx, [MarshalAs(UnmanagedType.FunctionPtr)] CallbackFnUInt16Ex pfnUInt16Ex);
			ushort WaitForObjectsReady(UInt64 consoleInstance);


            void SendPatchEvent(PatchEvent patchEvent);
    
            void SendPatchConfig(PatchConfig patchConfig);

			/// <summary>
			/// The new handle is written back through ref instance; the other lifecycle calls take
			/// that UInt64 and return a ushort status.
			/// </summary>
			ushort CreateVirtualConsoleInstanceHCA(ref UInt64 instance, int consoleType);


			ushort SetConsoleInstance(UInt64 consoleInstance);
			
			/// <summary>
			/// Takes a window handle for the touchscreen popup.
			/// </summary>
			ushort SetupTouchscreenHCA(IntPtr popup);
			
			ushort SetupVirtualConsoleInstanceHCA(UInt64 instance);
			
			ushort ResumeConsoleInstanceStartup(UInt64 consoleInstance); 
            
			/// <summary>
			/// Addresses an inner object within a named object, with destSV and an extended value
			/// alongside the new word.
			/// </summary>
			void SendUWordInner(string objectName, string innerObjectName, int destSV, ushort newValue, uint extendedValue);
            
			void SendStringInner(string objectName, string innerObjectName, int destSV, string newValue);
		
			string GetFaderColour(int slot);
		
			void SetFaderStripGEQType(int faderIndex, bool geqFader);
			
			void SetFaderStripSlotNumber(int faderIndex, int slotNumber);
			
			void RequestPatchingRefresh();
			
			void ZoomToPanel(PanAndZoomViewer panAndZoom, System.Windows.Controls.Panel canvasMain);
			
			void MoveFader(short data, int index);
            void SetupControlTags();
			System.Windows.Window CreateTouchscreen();
			/// <summary>
			/// The overload is chosen by argument type: constants 5 and 7 in range fit Byte best,
			/// so SetValue("x", 7, 5) calls the Byte overload, while a non-constant int argument
			/// matches none without a cast.
			/// </summary>
			void SetValue(string objectName, UInt16 svId, Byte newValue);
			void SetValue(string objectName, UInt16 svId, UInt16 newValue);
			void SetValue(string objectName, UInt16 svId, UInt32 newValue);

			XSiViewModel ViewModel { get; set; }

			/// <summary>
			/// Tag tables keyed by integer id; SortedList.Add throws ArgumentException on a
			/// duplicate id.
			/// </summary>
			SortedList<int, string> OLedTags { get; set; }
			SortedList< int, string > FaderTags { get; set; }
            SortedList<int, string> SwitchTags { get; set; }
            SortedList<int, string> EncoderTags { get; set; }
            SortedList<int, string> EncoderSwitchTags { get; set; }
            SortedList<int, string> LedTags { get; set; }

		bool ConnectedToHCA { get; set; }
		string GetEncoderTag(int encoderId);
        string GetSwitchTag(int switchId);
        string GetFaderTag(int faderId);
        string GetLedTag(int ledId);
        string GetEncoderLedTag(int encoderLedId);
        string GetOLedTag(int oLedId);
        int EncoderCount { get; }
        int LedCount { get; }

        /// <summary>
        /// Read-only switch name strings.
        /// </summary>
        string StoreSwString { get; }
        string RecallSwString { get; }
        string NextSwString { get; }
        string ApplySwString { get; }
        string MenuSwString { get; }
        string CueListSwString { get; }
        string BackSwString { get; }

	  	ZenleLixFaderStrip[] FaderStripArray { get; set; }
	}

	/// <summary>
	/// GUI contract for a message box with footer text and for reporting taskbar progress as a val
	/// out of max.
	/// </summary>
	public interface IStratGUI
	{
		MessageBoxResult SCMessageBox( string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, string FooterText );
		void SetTaskbarProgressValue(short val, short max);
	}

	/// <summary>
	/// Members take 0, 1 and 2, so an unset MaskType is Any.
	/// </summary>
	public enum MaskType
	{
		Any,
		Integer,
		Decimal
	}

	/// <summary>
	/// Native message-box signature: owner window, text and caption marshalled as UTF-16 strings,
	/// integer type flags and an integer result.
	/// </summary>
	internal delegate int MyMessageBox(IntPtr hwnd, [MarshalAs(UnmanagedType.LPWStr)] string text, [MarshalAs(UnmanagedType.LPWStr)] string Caption, int type);
}
