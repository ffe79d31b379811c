using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using VCommon.HAL;

namespace VirtualSix
{
	/// <summary>
	/// Si specific parts of <see cref="StratComms"/>.
	/// </summary>
	public class StratCommsSi : StratComms, IStratComms
	{
		/// <summary>
		/// The index to the first of the center encoders in various arrays contained by the viewmodel and here
		/// </summary>
		private const int CentreIndexFirst = 24;

		/// <summary>
		/// The index to the last of the center encoders in various arrays contained by the viewmodel and here
		/// </summary>
		private const int CentreIndexLast = 35;

		/// <summary>
		/// The index to the first of the center upper encoders in various arrays contained by the viewmodel and here
		/// </summary>
		private const int CentreUpperIndexFirst = 52;

		/// <summary>
		/// The index to the last of the center upper encoders in various arrays contained by the viewmodel and here
		/// </summary>
		private const int CentreUpperIndexLast = 63;

		/// <summary>
		/// The HCA mod id returned when the Si mod is not installed.
		/// Causes the 'no touchscreens or pixel mapping' dialog when installing.
		/// </summary>
		private const int ErrorModNotFound = 0x07e;

		/// <summary>
		/// The number of fader strips there are
		/// </summary>
		private const int FaderStripCount = 52;

		/// <summary>
		/// The index to the first of the left encoders in various arrays contained by the viewmodel and here
		/// </summary>
		private const int LeftIndexFirst = 0;

		/// <summary>
		/// The index to the last of the left encoders in various arrays contained by the viewmodel and here
		/// </summary>
		private const int LeftIndexLast = 23;

		/// <summary>
		/// A mask to extract the object Id from a combined value containing it in the low order bits and the blockId in the high.
		/// Used by <see cref="FunctionString">FunctionString</see> and neighbours.
		/// </summary>
		private const int ObjectIdMask = 0x0ff;

		/// <summary>
		/// The number of rows in an OLED
		/// </summary>
		private const int OledRows = 12;

		/// <summary>
		/// The index to the first of the right encoders in various arrays contained by the viewmodel and here
		/// </summary>
		private const int RightIndexFirst = 36;

		/// <summary>
		/// The index to the last of the right encoders in various arrays contained by the viewmodel and here
		/// </summary>
		private const int RightIndexLast = 51;

		/// <summary>
		/// The number of encoders in the upper section
		/// </summary>
		private const int UpperEncoderSectionCount = 12;

		private static string buttonHeld = string.Empty;

		/// <summary>
		/// The delegate <see cref="VirtualSiInterface">VirtualSiInterface</see> passes us to use when HCA calls FunctionBlock.
		/// Hiding the command definitions as much as possible is wanted.
		/// </summary>
		private static CallbackFnBlock callbackBlock = new CallbackFnBlock(CBFunctionBlock);

		/// <summary>
		/// The delegate <see cref="VirtualSiInterface">VirtualSiInterface</see> passes us to use 
		/// when HCA calls CBFunctionEncoderLedData.
		/// Hiding the command definitions as much as possible is wanted.
		/// </summary>
		private static CallbackFnExByte callbackEncoderLedData = new CallbackFnExByte(CBFunctionEncoderLedData);

		/// <summary>
		/// The delegate <see cref="VirtualSiInterface">VirtualSiInterface</see> passes us to use when HCA calls FunctionEncoderLongWord.
		/// Hiding the command definitions as much as possible is wanted.
		/// </summary>
		private static CallbackFnLong callbackLong = new CallbackFnLong(CBFunctionEncoderLong);

		/// <summary>
		/// The delegate <see cref="VirtualSiInterface">VirtualSiInterface</see> passes us to use when HCA calls FunctionByte.
		/// Hiding the command definitions as much as possible is wanted.
		/// </summary>
		private static CallbackFnByte callbackByte = new CallbackFnByte(CBFunctionByte);

		/// <summary>
		/// The delegate <see cref="VirtualSiInterface">VirtualSiInterface</see> passes us to use when HCA calls FunctionLevelWord.
		/// Hiding the command definitions as much as possible is wanted.
		/// </summary>
		private static CallbackFnWord callbackLevel = new CallbackFnWord(CBFunctionLevelWord);

		/// <summary>
		/// The delegate <see cref="VirtualSiInterface">VirtualSiInterface</see> passes us to use 
		/// when HCA calls CBFunctionStringEx.
		/// Allows calls to be made back to the HCA from the presentation layer.
		/// Hiding the command definitions as much as possible is wanted.
		/// </summary>
		private static CallbackFnStringEx callbackStringEx = new CallbackFnStringEx(CBFunctionStringEx);

		/// <summary>
		/// The delegate <see cref="VirtualSiInterface">VirtualSiInterface</see> passes us to use when HCA calls FunctionString.
		/// Hiding the command definitions as much as possible is wanted.
		/// </summary>
		private static CallbackFnString callbackString = new CallbackFnString(CBFunctionString);

		/// <summary>
		/// The delegate <see cref="VirtualSiInterface">VirtualSiInterface</see> passes us to use 
		/// when HCA calls CBFunctionUInt16Ex.
		/// Allows calls to be made back to the HCA from the presentation layer.
		/// Hiding the command definitions as much as possible is wanted.
		/// </summary>
		private static CallbackFnUInt16Ex callbackUInt16Ex = new CallbackFnUInt16Ex(CBFunctionUInt16Ex);

		/// <summary>
		/// The delegate <see cref="VirtualSiInterface">VirtualSiInterface</see> passes us to use when HCA calls FunctionFaderWord.
		/// Hiding the command definitions as much as possible is wanted.
		/// </summary>
		private static CallbackFnWord callbackWord = new CallbackFnWord(CBFunctionFaderWord);

		/// <summary>
		/// The the name of the DeviceManager in the C++ code.
		/// Used when sending and setting values in the DeviceManager.
		/// </summary>
		private static string tagTSGUINAV = "TSGUINAV";

		private static StratComms.DelFnBlock delFnBlock = new StratComms.DelFnBlock(FunctionBlock);

		private static StratComms.DelFnLong delFnEncoderLong = new StratComms.DelFnLong(FunctionEncoderLong);

		private static StratComms.DelFnExByte delFnExByte = new StratComms.DelFnExByte(FunctionEncoderLedData);

		private static StratComms.DelFnByte delFnByte = new StratComms.DelFnByte(FunctionByte);

		private static StratComms.DelFnString delFnString = new StratComms.DelFnString(FunctionString);

		private static StratComms.DelFnStringEx delFnStringEx = new StratComms.DelFnStringEx(FunctionStringEx);

		private static StratComms.DelFnUInt16Ex delFnUInt16Ex = new StratComms.DelFnUInt16Ex(FunctionUInt16Ex);

		private static StratComms.DelFnUWord delFnFaderUWord = new StratComms.DelFnUWord(FunctionFaderWord);

		private static StratComms.DelFnUWord delFnLevelUWord = new StratComms.DelFnUWord(FunctionLevelWord);

		private static FaderStrip[] faderStripArray = new FaderStrip[FaderStripCount];

		private static StratComms.SObjectStrings[] objectValuesC = null;

		private static StratComms.SObjectStrings[] objectValuesCu = null;

		private static StratComms.SObjectStrings[] objectValuesL = null;

		private static StratComms.SObjectStrings[] objectValuesR = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="StratCommsSi"/> class.
		/// </summary>
		public StratCommsSi()
		{
		}

		/// <summary>
		/// The <see cref="IStratComms.ConnectedToHCA">IStratComms.ConnectedToHCA</see> interface property SHOULDN'T SEEM to be required.
		/// If set to true we send messages to the HCA, if false
		/// we don't.
		/// That value is querried when sending messages, the early idea was that notification could be turned
		/// off and on again. 
		/// It's debatable whether 'Send' functions should bother to 'send' messges if the HCA is not
		/// there (ok, ok it'll lead to a Null Reference Exception).
		/// </summary>
		/// <value>
		///   <c>true</c> if [connected to hca]; otherwise, <c>false</c>.
		/// </value>
		public bool ConnectedToHCA
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the object values c.
		/// </summary>
		/// <value>
		/// The object values c.
		/// </value>
		public static StratComms.SObjectStrings[] ObjectValuesC
		{
			get
			{
				if (objectValuesC == null)
				{
					objectValuesC = new StratComms.SObjectStrings[OledRows];
					for (int i = 0; i < objectValuesC.Length; i++)
					{
						objectValuesC[i].ObjectName = VirtualSiInterface.IStratComms.OLedTags[i + CentreIndexFirst];
						objectValuesC[i].ObjectValue = string.Empty;
					}
				}

				return objectValuesC;
			}
		}

		/// <summary>
		/// Gets the object values CU.
		/// </summary>
		/// <value>
		/// The object values CU.
		/// </value>
		public static StratComms.SObjectStrings[] ObjectValuesCu
		{
			get
			{
				if (objectValuesCu == null)
				{
					objectValuesCu = new StratComms.SObjectStrings[OledRows];
					for (int i = 0; i < objectValuesCu.Length; i++)
					{
						objectValuesCu[i].ObjectName = VirtualSiInterface.IStratComms.OLedTags[i + CentreUpperIndexFirst];
						objectValuesCu[i].ObjectValue = string.Empty;
					}
				}

				return objectValuesCu;
			}
		}

		/// <summary>
		/// Gets the object values l.
		/// </summary>
		/// <value>
		/// The object values l.
		/// </value>
		public static StratComms.SObjectStrings[] ObjectValuesL
		{
			get
			{
				if (objectValuesL == null)
				{
					objectValuesL = new StratComms.SObjectStrings[LeftIndexLast + 1];
					for (int i = 0; i < objectValuesL.Length; i++)
					{
						objectValuesL[i].ObjectName = VirtualSiInterface.IStratComms.OLedTags[i];
						objectValuesL[i].ObjectValue = string.Empty;
					}
				}

				return objectValuesL;
			}
		}

		/// <summary>
		/// Gets the object values r.
		/// </summary>
		/// <value>
		/// The object values r.
		/// </value>
		public static StratComms.SObjectStrings[] ObjectValuesR
		{
			get
			{
				if (objectValuesR == null)
				{
					objectValuesR = new StratComms.SObjectStrings[RightIndexLast - RightIndexFirst + 1];
					for (int i = 0; i < objectValuesR.Length; i++)
					{
						objectValuesR[i].ObjectName = VirtualSiInterface.IStratComms.OLedTags[i + RightIndexFirst];
						objectValuesR[i].ObjectValue = string.Empty;
					}
				}

				return objectValuesR;
			}
		}

		/// <summary>
		/// Gets the Upper Screen String for autostore
		/// </summary>
		public string StoreSwString
		{
			get
			{
				return SwitchTags[(int)ESiSwitch.E_SWITCH_AUTOSTORE];
			}
		}

		/// <summary>
		/// Gets the upper screen string for autorecall
		/// </summary>
		public string RecallSwString
		{
			get
			{
				return SwitchTags[(int)ESiSwitch.E_SWITCH_AUTORECALL];
			}
		}

		/// <summary>
		/// Gets the upper screen string for autonext
		/// </summary>   
		public string NextSwString
		{
			get
			{
				return SwitchTags[(int)ESiSwitch.E_SWITCH_AUTONEXT];
			}
		}

		/// <summary>
		/// Gets the Lower screen string for autoapply
		/// </summary>
		public string ApplySwString
		{
			get
			{
				return SwitchTags[(int)ESiSwitch.E_SWITCH_APPLY];
			}
		}

		/// <summary>
		/// Gets the Lower screen string for autoback
		/// </summary>
		public string BackSwString
		{
			get
			{
				return SwitchTags[(int)ESiSwitch.E_SWITCH_BACK];
			}
		}

		/// <summary>
		/// Gets the Lower screen string for autocuelist
		/// </summary>
		public string CueListSwString
		{
			get
			{
				return SwitchTags[(int)ESiSwitch.E_SWITCH_CUELIST];
			}
		}

		/// <summary>
		/// Gets the Lower screen string for automenu
		/// </summary>
		public string MenuSwString
		{
			get
			{
				return SwitchTags[(int)ESiSwitch.E_SWITCH_MENU];
			}
		}

		/// <summary>
		/// Gets the view model.
		/// </summary>
		/// <value>
		/// The view model.
		/// </value>
		public new XSiViewModel ViewModel
		{
			get
			{
				if (viewModel == null)
				{
					viewModel = new SiViewModel();
				}

				return viewModel;
			}

			set
			{
				StratComms.viewModel = value;
			}
		}

		/// <summary>
		/// Gets number of encoder switch leds.
		/// </summary>
		public int LedCount
		{
			get
			{
				return VirtualSiInterface.LedColourSize;
			}
		}

		/// <summary>
		/// Gets the encoder count.
		/// </summary>
		/// <value>
		/// The encoder count.
		/// </value>
		public int EncoderCount
		{
			get
			{
				return CentreUpperIndexLast + 1;
			}
		}

		/// <summary>
		/// Gets the value of an encoder segment from the viewmodel
		/// </summary>
		/// <param name="statement">The statement</param>
		/// <param name="encoderLEDId">The encoder LED id.</param>
		/// <returns>The value</returns>
		public bool GetActualEncoderSegmentValue(TestCaseStatement statement, int encoderLEDId)
		{
			ESiEncoder encoderId = (ESiEncoder)statement.ObjectId;
			XSiViewModel siViewModel = VirtualSiInterface.IStratComms.ViewModel;
			long segmentValue = siViewModel.EncoderSegments[(int)encoderId];
			int segmentMask = 1 << (encoderLEDId);
			return (segmentValue & segmentMask) != 0;
		}

		/// <summary>
		/// Gets the tag of a specified switch
		/// </summary>
		/// <param name="switchId">The switch id</param>
		/// <returns>The tag</returns>
		public string GetSwitchTag(int switchId)
		{
			string result = string.Empty;

			try
			{
				result = SwitchTags[switchId];
			}
			catch (Exception)
			{
			}

			return result;
		}

		/// <summary>
		/// Gets the tag of a specified encoder
		/// </summary>
		/// <param name="encoderId">The encoder id</param>
		/// <returns>The tag</returns>
		public string GetEncoderTag(int encoderId)
		{
			string result = string.Empty;

			try
			{
				result = EncoderTags[encoderId];
			}
			catch (Exception)
			{
			}

			return result;
		}

		/// <summary>
		/// Gets the tag of a specified fader
		/// </summary>
		/// <param name="faderId">The fader id</param>
		/// <returns>The tag</returns>
		public string GetFaderTag(int faderId)
		{
			string result = string.Empty;

			try
			{
				result = FaderTags[faderId];
			}
			catch (Exception)
			{
			}

			return result;
		}

		/// <summary>
		/// Gets the tag of a specified led
		/// </summary>
		/// <param name="ledId">The led id</param>
		/// <returns>The tag</returns>
		public string GetLedTag(int ledId)
		{
			return GetSwitchTag(ledId);
		}

		/// <summary>
		/// Gets the encoder led tag.
		/// </summary>
		/// <param name="encoderLedId">The encoder indicator Id.</param>
		/// <returns>the name of the indicator</returns>
		public string GetEncoderLedTag(int encoderLedId)
		{
			return GetEncoderTag(encoderLedId);
		}

		/// <summary>
		/// Gets the oLED tag.
		/// </summary>
		/// <param name="oLedId">The o led id.</param>
		/// <returns>The OLED tag</returns>
		public string GetOLedTag(int oLedId)
		{
			string result = string.Empty;

			try
			{
				result = OLedTags[oLedId];
			}
			catch (Exception)
			{
			}

			return result;
		}

		/// <summary>
		/// Gets the oLED tag identifier.
		/// </summary>
		/// <param name="objectName">Name of the object.</param>
		/// <returns>The OLED tag id</returns>
		public int GetOledTagId(string objectName)
		{
			return OLedTags.Where(ft => ft.Value == objectName).Select(ft => ft.Key).First();
		}

		/// <summary>
		/// Gets the led tag identifier.
		/// </summary>
		/// <param name="objectName">Name of the object.</param>
		/// <returns>The LED tag id</returns>
		public int GetLedTagId(string objectName)
		{
			return SwitchTags.Where(ft => ft.Value == objectName).Select(ft => ft.Key).First();
		}

		/// <summary>
		/// Gets the encoder tag identifier.
		/// </summary>
		/// <param name="objectName">Name of the object.</param>
		/// <returns>The encoder tag id</returns>
		public int GetEncoderTagId(string objectName)
		{
			return EncoderTags.Where(ft => ft.Value == objectName).Select(ft => ft.Key).First();
		}

		/// <summary>
		/// Gets the meter tag identifier.
		/// </summary>
		/// <param name="objectName">Name of the object.</param>
		/// <returns>The fader tag id</returns>
		public int GetFaderTagId(string objectName)
		{
			return FaderTags.Where(ft => ft.Value == objectName).Select(ft => ft.Key).First();
		}

		/// <summary>
		/// Gets the fader strip colour.
		/// </summary>
		/// <param name="slot">The slot.</param>
		/// <returns>The Colour</returns>
		public string GetFaderColour(int slot)
		{
			return string.Empty;
		}

		/// <summary>
		/// Sets the fader strip slot number.
		/// </summary>
		/// <param name="faderIndex">Index of the fader.</param>
		/// <param name="slotNumber">The slot number.</param>
		public void SetFaderStripSlotNumber(int faderIndex, int slotNumber)
		{
		}

		/// <summary>
		/// Gets a reference to the configuration database instance.
		/// </summary>
		public static ConDb ConsoleDb
		{
			get
			{
				return ConDb.Instance;
			}
		}

		/// <summary>
		/// Exports the show.
		/// </summary>
		/// <returns>Result</returns>
		public DBErrcode ExportShow()
		{
			return ConsoleDb.ExportShow();
		}

		/// <summary>
		/// Resets the console.
		/// </summary>
		/// <param name="resetScope">The reset scope.</param>
		public void ResetConsole(eResetScope resetScope)
		{
			NativeMethods.ResetConsole(resetScope);
		}

		/// <summary>
		/// Called when a message is received from the HCA for 'FunctionBlock'
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="dataLen">The length of the data</param>
		/// <param name="index">Object Id in low bytes, Block Id in high bytes</param>
		/// <returns>true</returns>
		public static bool CBFunctionBlock(byte[] data, ushort dataLen, int index)
		{
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnBlock, new Object[] { data, dataLen, index });
			return true;
		}

		/// <summary>
		/// Called when a message is received from the HCA for 'CBFunctionEncoderLedData'
		/// </summary>
		/// <param name="ledType">Type of the led.</param>
		/// <param name="data">Encoder LED Value (0-11)</param>
		/// <param name="index">Encoder LED Identifier (0-63)</param>
		/// <returns>true</returns>
		public static bool CBFunctionEncoderLedData(byte ledType, byte data, int index)
		{
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnExByte, new Object[] { ledType, data, index });
			return true;
		}

		/// <summary>
		/// Called when a message is received from the HCA for 'CBFunctionEncoderLong'
		/// </summary>
		/// <param name="data">Data</param>
		/// <param name="index">Encoder Id</param>
		/// <returns>true</returns>
		public static bool CBFunctionEncoderLong(int data, int index)
		{
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnEncoderLong, new Object[] { data, index });
			return true;
		}

		/// <summary>
		/// Called when a message is received from the HCA for 'CBFunctionByte'.
		/// </summary>
		/// <param name="data">data for the switch</param>
		/// <param name="index">switch id</param>
		/// <returns>
		/// <code>true</code> to always allow callback functions.
		/// </returns>
		private static bool CBFunctionByte(byte data, int index)
		{
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnByte, new Object[] { data, index });
			return true;
		}

		/// <summary>
		/// Called when a message is received from the HCA for 'CBFunctionFaderWord'
		/// </summary>
		/// <param name="data">Data</param>
		/// <param name="index">Fader Id</param>
		/// <returns>true</returns>
		public static bool CBFunctionFaderWord(short data, int index)
		{
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnFaderUWord, new Object[] { data, index });
			return true;
		}

		/// <summary>
		/// Called when a message is received from the HCA for 'CBFunctionLevelWord'.
		/// </summary>
		/// <param name="data">data for the level</param>
		/// <param name="index">level id</param>
		/// <returns>true</returns>
		public static bool CBFunctionLevelWord(short data, int index)
		{
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnLevelUWord, new Object[] { data, index });
			return true;
		}

		/// <summary>
		/// Called when a message is received from the HCA for 'String'.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="index">The index.</param>
		/// <returns>true</returns>
		public static bool CBFunctionString(string data, int index)
		{
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnString, new Object[] { data, index });
			return true;
		}

		/// <summary>
		/// Called when a message is received from the HCA for 'CBFunctionStringEx'
		/// </summary>
		/// <param name="hcaClass">HCA Class.</param>
		/// <param name="stateVariable">State Variable.</param>
		/// <param name="index">Value is higher than normal 'Id'</param>
		/// <param name="data">Data</param>
		/// <returns>true</returns>
		public static bool CBFunctionStringEx(uint hcaClass, uint stateVariable, uint index, string data)
		{
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnStringEx, new Object[] { hcaClass, stateVariable, index, data });
			return true;
		}

		/// <summary>
		/// Determines whether the specified HCA class is valid.
		/// </summary>
		/// <param name="hcaClass">The HCA class.</param>
		/// <returns>
		///   <c>true</c> if [is HCA class valid] [the specified HCA class]; otherwise, <c>false</c>.
		/// </returns>
		public bool IsHcaClassValid(uint hcaClass)
		{
			return hcaClass == (uint)MHxD.eHcaClass.DMHX_VIRTUAL_PHYSICAL_DEVICE;
		}

		/// <summary>
		/// Called when a message is received from the HCA for 'CBFunctionUInt16Ex'
		/// </summary>
		/// <param name="hcaClass">HCA Class.</param>
		/// <param name="stateVariable">State Variable.</param>
		/// <param name="index">Value is higher than normal 'Id'</param>
		/// <param name="data">Data</param>
		/// <param name="extendedData">Extended Data</param>
		/// <returns>true</returns>
		public static bool CBFunctionUInt16Ex(uint hcaClass, uint stateVariable, uint index, ushort data, uint extendedData)
		{
			VirtualSiInterface.FormMain.Dispatcher.BeginInvoke(delFnUInt16Ex, new Object[] { hcaClass, stateVariable, index, data, extendedData });
			return true;
		}

		/// <summary>
		/// Sets the up the control tags.
		/// </summary>
		public void SetupControlTags()
		{
			FaderTags.Add(0, "FaderCtlL\\Fader01");
			FaderTags.Add(1, "FaderCtlL\\Fader02");
			FaderTags.Add(2, "FaderCtlL\\Fader03");
			FaderTags.Add(3, "FaderCtlL\\Fader04");
			FaderTags.Add(4, "FaderCtlL\\Fader05");
			FaderTags.Add(5, "FaderCtlL\\Fader06");
			FaderTags.Add(6, "FaderCtlL\\Fader07");
			FaderTags.Add(7, "FaderCtlL\\Fader08");
			FaderTags.Add(8, "FaderCtlL\\Fader09");
			FaderTags.Add(9, "FaderCtlL\\Fader10");
			FaderTags.Add(10, "FaderCtlL\\Fader11");
			FaderTags.Add(11, "FaderCtlL\\Fader12");
			FaderTags.Add(12, "FaderCtlL\\Fader13");
			FaderTags.Add(13, "FaderCtlL\\Fader14");
			FaderTags.Add(14, "FaderCtlL\\Fader15");
			FaderTags.Add(15, "FaderCtlL\\Fader16");
			FaderTags.Add(16, "FaderCtlL\\Fader17");
			FaderTags.Add(17, "FaderCtlL\\Fader18");
			FaderTags.Add(18, "FaderCtlL\\Fader19");
			FaderTags.Add(19, "FaderCtlL\\Fader20");
			FaderTags.Add(20, "FaderCtlL\\Fader21");
			FaderTags.Add(21, "FaderCtlL\\Fader22");
			FaderTags.Add(22, "FaderCtlL\\Fader23");
			FaderTags.Add(23, "FaderCtlL\\Fader24");
			FaderTags.Add(24, "FaderCtlC\\Fader01");
			FaderTags.Add(25, "FaderCtlC\\Fader02");
			FaderTags.Add(26, "FaderCtlC\\Fader03");
			FaderTags.Add(27, "FaderCtlC\\Fader04");
			FaderTags.Add(28, "FaderCtlC\\Fader05");
			FaderTags.Add(29, "FaderCtlC\\Fader06");
			FaderTags.Add(30, "FaderCtlC\\Fader07");
			FaderTags.Add(31, "FaderCtlC\\Fader08");
			FaderTags.Add(32, "FaderCtlC\\Fader09");
			FaderTags.Add(33, "FaderCtlC\\Fader10");
			FaderTags.Add(34, "FaderCtlC\\Fader11");
			FaderTags.Add(35, "FaderCtlC\\Fader12");
			FaderTags.Add(36, "FaderCtlR\\Fader01");
			FaderTags.Add(37, "FaderCtlR\\Fader02");
			FaderTags.Add(38, "FaderCtlR\\Fader03");
			FaderTags.Add(39, "FaderCtlR\\Fader04");
			FaderTags.Add(40, "FaderCtlR\\Fader05");
			FaderTags.Add(41, "FaderCtlR\\Fader06");
			FaderTags.Add(42, "FaderCtlR\\Fader07");
			FaderTags.Add(43, "FaderCtlR\\Fader08");
			FaderTags.Add(44, "FaderCtlR\\Fader09");
			FaderTags.Add(45, "FaderCtlR\\Fader10");
			FaderTags.Add(46, "FaderCtlR\\Fader11");
			FaderTags.Add(47, "FaderCtlR\\Fader12");
			FaderTags.Add(48, "FaderCtlR\\Fader13");
			FaderTags.Add(49, "FaderCtlR\\Fader14");
			FaderTags.Add(50, "FaderCtlR\\Fader15");
			FaderTags.Add(51, "FaderCtlR\\Fader16");
			FaderTags.Add(52, "MainOutFader");
			FaderTags.Add(53, "TalkbackLevel");
			FaderTags.Add(54, "MonitorLevel");
			FaderTags.Add(55, "PhonesLevel");
			FaderTags.Add(56, "ExTbTrim");
			FaderTags.Add(57, "SideTone");

			EncoderTags.Add(0, "EncoderL01");
			EncoderTags.Add(1, "EncoderL02");
			EncoderTags.Add(2, "EncoderL03");
			EncoderTags.Add(3, "EncoderL04");
			EncoderTags.Add(4, "EncoderL05");
			EncoderTags.Add(5, "EncoderL06");
			EncoderTags.Add(6, "EncoderL07");
			EncoderTags.Add(7, "EncoderL08");
			EncoderTags.Add(8, "EncoderL09");
			EncoderTags.Add(9, "EncoderL10");
			EncoderTags.Add(10, "EncoderL11");
			EncoderTags.Add(11, "EncoderL12");
			EncoderTags.Add(12, "EncoderL13");
			EncoderTags.Add(13, "EncoderL14");
			EncoderTags.Add(14, "EncoderL15");
			EncoderTags.Add(15, "EncoderL16");
			EncoderTags.Add(16, "EncoderL17");
			EncoderTags.Add(17, "EncoderL18");
			EncoderTags.Add(18, "EncoderL19");
			EncoderTags.Add(19, "EncoderL20");
			EncoderTags.Add(20, "EncoderL21");
			EncoderTags.Add(21, "EncoderL22");
			EncoderTags.Add(22, "EncoderL23");
			EncoderTags.Add(23, "EncoderL24");
			EncoderTags.Add(24, "EncoderC01");
			EncoderTags.Add(25, "EncoderC02");
			EncoderTags.Add(26, "EncoderC03");
			EncoderTags.Add(27, "EncoderC04");
			EncoderTags.Add(28, "EncoderC05");
			EncoderTags.Add(29, "EncoderC06");
			EncoderTags.Add(30, "EncoderC07");
			EncoderTags.Add(31, "EncoderC08");
			EncoderTags.Add(32, "EncoderC09");
			EncoderTags.Add(33, "EncoderC10");
			EncoderTags.Add(34, "EncoderC11");
			EncoderTags.Add(35, "EncoderC12");
			EncoderTags.Add(36, "EncoderR01");
			EncoderTags.Add(37, "EncoderR02");
			EncoderTags.Add(38, "EncoderR03");
			EncoderTags.Add(39, "EncoderR04");
			EncoderTags.Add(40, "EncoderR05");
			EncoderTags.Add(41, "EncoderR06");
			EncoderTags.Add(42, "EncoderR07");
			EncoderTags.Add(43, "EncoderR08");
			EncoderTags.Add(44, "EncoderR09");
			EncoderTags.Add(45, "EncoderR10");
			EncoderTags.Add(46, "EncoderR11");
			EncoderTags.Add(47, "EncoderR12");
			EncoderTags.Add(48, "EncoderR13");
			EncoderTags.Add(49, "EncoderR14");
			EncoderTags.Add(50, "EncoderR15");
			EncoderTags.Add(51, "EncoderR16");
			EncoderTags.Add(52, "EncoderCU01");
			EncoderTags.Add(53, "EncoderCU02");
			EncoderTags.Add(54, "EncoderCU03");
			EncoderTags.Add(55, "EncoderCU04");
			EncoderTags.Add(56, "EncoderCU05");
			EncoderTags.Add(57, "EncoderCU06");
			EncoderTags.Add(58, "EncoderCU07");
			EncoderTags.Add(59, "EncoderCU08");
			EncoderTags.Add(60, "EncoderCU09");
			EncoderTags.Add(61, "EncoderCU10");
			EncoderTags.Add(62, "EncoderCU11");
			EncoderTags.Add(63, "EncoderCU12");

			LevelTagNames.Add(0, "LevelL01");
			LevelTagNames.Add(1, "LevelL02");
			LevelTagNames.Add(2, "LevelL03");
			LevelTagNames.Add(3, "LevelL04");
			LevelTagNames.Add(4, "LevelL05");
			LevelTagNames.Add(5, "LevelL06");
			LevelTagNames.Add(6, "LevelL07");
			LevelTagNames.Add(7, "LevelL08");
			LevelTagNames.Add(8, "LevelL09");
			LevelTagNames.Add(9, "LevelL10");
			LevelTagNames.Add(10, "LevelL11");
			LevelTagNames.Add(11, "LevelL12");
			LevelTagNames.Add(12, "LevelL13");
			LevelTagNames.Add(13, "LevelL14");
			LevelTagNames.Add(14, "LevelL15");
			LevelTagNames.Add(15, "LevelL16");
			LevelTagNames.Add(16, "LevelL17");
			LevelTagNames.Add(17, "LevelL18");
			LevelTagNames.Add(18, "LevelL19");
			LevelTagNames.Add(19, "LevelL20");
			LevelTagNames.Add(20, "LevelL21");
			LevelTagNames.Add(21, "LevelL22");
			LevelTagNames.Add(22, "LevelL23");
			LevelTagNames.Add(23, "LevelL24");
			LevelTagNames.Add(24, "LevelC01");
			LevelTagNames.Add(25, "LevelC02");
			LevelTagNames.Add(26, "LevelC03");
			LevelTagNames.Add(27, "LevelC04");
			LevelTagNames.Add(28, "LevelC05");
			LevelTagNames.Add(29, "LevelC06");
			LevelTagNames.Add(30, "LevelC07");
			LevelTagNames.Add(31, "LevelC08");
			LevelTagNames.Add(32, "LevelC09");
			LevelTagNames.Add(33, "LevelC10");
			LevelTagNames.Add(34, "LevelC11");
			LevelTagNames.Add(35, "LevelC12");
			LevelTagNames.Add(36, "LevelR01");
			LevelTagNames.Add(37, "LevelR02");
			LevelTagNames.Add(38, "LevelR03");
			LevelTagNames.Add(39, "LevelR04");
			LevelTagNames.Add(40, "LevelR05");
			LevelTagNames.Add(41, "LevelR06");
			LevelTagNames.Add(42, "LevelR07");
			LevelTagNames.Add(43, "LevelR08");
			LevelTagNames.Add(44, "LevelR09");
			LevelTagNames.Add(45, "LevelR10");
			LevelTagNames.Add(46, "LevelR11");
			LevelTagNames.Add(47, "LevelR12");
			LevelTagNames.Add(48, "LevelR13");
			LevelTagNames.Add(49, "LevelR14");
			LevelTagNames.Add(50, "LevelR15");
			LevelTagNames.Add(51, "LevelR16");

			OLedTags.Add(0, "OLedL01");
			OLedTags.Add(1, "OLedL02");
			OLedTags.Add(2, "OLedL03");
			OLedTags.Add(3, "OLedL04");
			OLedTags.Add(4, "OLedL05");
			OLedTags.Add(5, "OLedL06");
			OLedTags.Add(6, "OLedL07");
			OLedTags.Add(7, "OLedL08");
			OLedTags.Add(8, "OLedL09");
			OLedTags.Add(9, "OLedL10");
			OLedTags.Add(10, "OLedL11");
			OLedTags.Add(11, "OLedL12");
			OLedTags.Add(12, "OLedL13");
			OLedTags.Add(13, "OLedL14");
			OLedTags.Add(14, "OLedL15");
			OLedTags.Add(15, "OLedL16");
			OLedTags.Add(16, "OLedL17");
			OLedTags.Add(17, "OLedL18");
			OLedTags.Add(18, "OLedL19");
			OLedTags.Add(19, "OLedL20");
			OLedTags.Add(20, "OLedL21");
			OLedTags.Add(21, "OLedL22");
			OLedTags.Add(22, "OLedL23");
			OLedTags.Add(23, "OLedL24");
			OLedTags.Add(24, "OLedC01");
			OLedTags.Add(25, "OLedC02");
			OLedTags.Add(26, "OLedC03");
			OLedTags.Add(27, "OLedC04");
			OLedTags.Add(28, "OLedC05");
			OLedTags.Add(29, "OLedC06");
			OLedTags.Add(30, "OLedC07");
			OLedTags.Add(31, "OLedC08");
			OLedTags.Add(32, "OLedC09");
			OLedTags.Add(33, "OLedC10");
			OLedTags.Add(34, "OLedC11");
			OLedTags.Add(35, "OLedC12");
			OLedTags.Add(36, "OLedR01");
			OLedTags.Add(37, "OLedR02");
			OLedTags.Add(38, "OLedR03");
			OLedTags.Add(39, "OLedR04");
			OLedTags.Add(40, "OLedR05");
			OLedTags.Add(41, "OLedR06");
			OLedTags.Add(42, "OLedR07");
			OLedTags.Add(43, "OLedR08");
			OLedTags.Add(44, "OLedR09");
			OLedTags.Add(45, "OLedR10");
			OLedTags.Add(46, "OLedR11");
			OLedTags.Add(47, "OLedR12");
			OLedTags.Add(48, "OLedR13");
			OLedTags.Add(49, "OLedR14");
			OLedTags.Add(50, "OLedR15");
			OLedTags.Add(51, "OLedR16");
			OLedTags.Add(52, "OLedCu01");
			OLedTags.Add(53, "OLedCu02");
			OLedTags.Add(54, "OLedCu03");
			OLedTags.Add(55, "OLedCu04");
			OLedTags.Add(56, "OLedCu05");
			OLedTags.Add(57, "OLedCu06");
			OLedTags.Add(58, "OLedCu07");
			OLedTags.Add(59, "OLedCu08");
			OLedTags.Add(60, "OLedCu09");
			OLedTags.Add(61, "OLedCu10");
			OLedTags.Add(62, "OLedCu11");
			OLedTags.Add(63, "OLedCu12");

			SwitchTags.Add(0, "OnSwL01");
			SwitchTags.Add(3, "OnSwL02");
			SwitchTags.Add(6, "OnSwL03");
			SwitchTags.Add(9, "OnSwL04");
			SwitchTags.Add(12, "OnSwL05");
			SwitchTags.Add(15, "OnSwL06");
			SwitchTags.Add(18, "OnSwL07");
			SwitchTags.Add(21, "OnSwL08");
			SwitchTags.Add(24, "OnSwL09");
			SwitchTags.Add(27, "OnSwL10");
			SwitchTags.Add(30, "OnSwL11");
			SwitchTags.Add(33, "OnSwL12");
			SwitchTags.Add(36, "OnSwL13");
			SwitchTags.Add(39, "OnSwL14");
			SwitchTags.Add(42, "OnSwL15");
			SwitchTags.Add(45, "OnSwL16");
			SwitchTags.Add(48, "OnSwL17");
			SwitchTags.Add(51, "OnSwL18");
			SwitchTags.Add(54, "OnSwL19");
			SwitchTags.Add(57, "OnSwL20");
			SwitchTags.Add(60, "OnSwL21");
			SwitchTags.Add(63, "OnSwL22");
			SwitchTags.Add(66, "OnSwL23");
			SwitchTags.Add(69, "OnSwL24");
			SwitchTags.Add(1, "SelSwL01");
			SwitchTags.Add(4, "SelSwL02");
			SwitchTags.Add(7, "SelSwL03");
			SwitchTags.Add(10, "SelSwL04");
			SwitchTags.Add(13, "SelSwL05");
			SwitchTags.Add(16, "SelSwL06");
			SwitchTags.Add(19, "SelSwL07");
			SwitchTags.Add(22, "SelSwL08");
			SwitchTags.Add(25, "SelSwL09");
			SwitchTags.Add(28, "SelSwL10");
			SwitchTags.Add(31, "SelSwL11");
			SwitchTags.Add(34, "SelSwL12");
			SwitchTags.Add(37, "SelSwL13");
			SwitchTags.Add(40, "SelSwL14");
			SwitchTags.Add(43, "SelSwL15");
			SwitchTags.Add(46, "SelSwL16");
			SwitchTags.Add(49, "SelSwL17");
			SwitchTags.Add(52, "SelSwL18");
			SwitchTags.Add(55, "SelSwL19");
			SwitchTags.Add(58, "SelSwL20");
			SwitchTags.Add(61, "SelSwL21");
			SwitchTags.Add(64, "SelSwL22");
			SwitchTags.Add(67, "SelSwL23");
			SwitchTags.Add(70, "SelSwL24");
			SwitchTags.Add(2, "SoloSwL01");
			SwitchTags.Add(5, "SoloSwL02");
			SwitchTags.Add(8, "SoloSwL03");
			SwitchTags.Add(11, "SoloSwL04");
			SwitchTags.Add(14, "SoloSwL05");
			SwitchTags.Add(17, "SoloSwL06");
			SwitchTags.Add(20, "SoloSwL07");
			SwitchTags.Add(23, "SoloSwL08");
			SwitchTags.Add(26, "SoloSwL09");
			SwitchTags.Add(29, "SoloSwL10");
			SwitchTags.Add(32, "SoloSwL11");
			SwitchTags.Add(35, "SoloSwL12");
			SwitchTags.Add(38, "SoloSwL13");
			SwitchTags.Add(41, "SoloSwL14");
			SwitchTags.Add(44, "SoloSwL15");
			SwitchTags.Add(47, "SoloSwL16");
			SwitchTags.Add(50, "SoloSwL17");
			SwitchTags.Add(53, "SoloSwL18");
			SwitchTags.Add(56, "SoloSwL19");
			SwitchTags.Add(59, "SoloSwL20");
			SwitchTags.Add(62, "SoloSwL21");
			SwitchTags.Add(65, "SoloSwL22");
			SwitchTags.Add(68, "SoloSwL23");
			SwitchTags.Add(71, "SoloSwL24");
			SwitchTags.Add(80, "OnSwC01");
			SwitchTags.Add(83, "OnSwC02");
			SwitchTags.Add(86, "OnSwC03");
			SwitchTags.Add(89, "OnSwC04");
			SwitchTags.Add(92, "OnSwC05");
			SwitchTags.Add(95, "OnSwC06");
			SwitchTags.Add(98, "OnSwC07");
			SwitchTags.Add(101, "OnSwC08");
			SwitchTags.Add(104, "OnSwC09");
			SwitchTags.Add(107, "OnSwC10");
			SwitchTags.Add(110, "OnSwC11");
			SwitchTags.Add(113, "OnSwC12");
			SwitchTags.Add(81, "SelSwC01");
			SwitchTags.Add(84, "SelSwC02");
			SwitchTags.Add(87, "SelSwC03");
			SwitchTags.Add(90, "SelSwC04");
			SwitchTags.Add(93, "SelSwC05");
			SwitchTags.Add(96, "SelSwC06");
			SwitchTags.Add(99, "SelSwC07");
			SwitchTags.Add(102, "SelSwC08");
			SwitchTags.Add(105, "SelSwC09");
			SwitchTags.Add(108, "SelSwC10");
			SwitchTags.Add(111, "SelSwC11");
			SwitchTags.Add(114, "SelSwC12");
			SwitchTags.Add(82, "SoloSwC01");
			SwitchTags.Add(85, "SoloSwC02");
			SwitchTags.Add(88, "SoloSwC03");
			SwitchTags.Add(91, "SoloSwC04");
			SwitchTags.Add(94, "SoloSwC05");
			SwitchTags.Add(97, "SoloSwC06");
			SwitchTags.Add(100, "SoloSwC07");
			SwitchTags.Add(103, "SoloSwC08");
			SwitchTags.Add(106, "SoloSwC09");
			SwitchTags.Add(109, "SoloSwC10");
			SwitchTags.Add(112, "SoloSwC11");
			SwitchTags.Add(115, "SoloSwC12");
			SwitchTags.Add(130, "OnSwR01");
			SwitchTags.Add(133, "OnSwR02");
			SwitchTags.Add(136, "OnSwR03");
			SwitchTags.Add(139, "OnSwR04");
			SwitchTags.Add(142, "OnSwR05");
			SwitchTags.Add(145, "OnSwR06");
			SwitchTags.Add(148, "OnSwR07");
			SwitchTags.Add(151, "OnSwR08");
			SwitchTags.Add(154, "OnSwR09");
			SwitchTags.Add(157, "OnSwR10");
			SwitchTags.Add(160, "OnSwR11");
			SwitchTags.Add(163, "OnSwR12");
			SwitchTags.Add(166, "OnSwR13");
			SwitchTags.Add(169, "OnSwR14");
			SwitchTags.Add(172, "OnSwR15");
			SwitchTags.Add(175, "OnSwR16");
			SwitchTags.Add(131, "SelSwR01");
			SwitchTags.Add(134, "SelSwR02");
			SwitchTags.Add(137, "SelSwR03");
			SwitchTags.Add(140, "SelSwR04");
			SwitchTags.Add(143, "SelSwR05");
			SwitchTags.Add(146, "SelSwR06");
			SwitchTags.Add(149, "SelSwR07");
			SwitchTags.Add(152, "SelSwR08");
			SwitchTags.Add(155, "SelSwR09");
			SwitchTags.Add(158, "SelSwR10");
			SwitchTags.Add(161, "SelSwR11");
			SwitchTags.Add(164, "SelSwR12");
			SwitchTags.Add(167, "SelSwR13");
			SwitchTags.Add(170, "SelSwR14");
			SwitchTags.Add(173, "SelSwR15");
			SwitchTags.Add(176, "SelSwR16");
			SwitchTags.Add(132, "SoloSwR01");
			SwitchTags.Add(135, "SoloSwR02");
			SwitchTags.Add(138, "SoloSwR03");
			SwitchTags.Add(141, "SoloSwR04");
			SwitchTags.Add(144, "SoloSwR05");
			SwitchTags.Add(147, "SoloSwR06");
			SwitchTags.Add(150, "SoloSwR07");
			SwitchTags.Add(153, "SoloSwR08");
			SwitchTags.Add(156, "SoloSwR09");
			SwitchTags.Add(159, "SoloSwR10");
			SwitchTags.Add(162, "SoloSwR11");
			SwitchTags.Add(165, "SoloSwR12");
			SwitchTags.Add(168, "SoloSwR13");
			SwitchTags.Add(171, "SoloSwR14");
			SwitchTags.Add(174, "SoloSwR15");
			SwitchTags.Add(177, "SoloSwR16");
			SwitchTags.Add(72, "LayerLbayA");
			SwitchTags.Add(73, "LayerLbayB");
			SwitchTags.Add(74, "LayerLbayC");
			SwitchTags.Add(75, "LayerLbayD");
			SwitchTags.Add(76, "LayerRbayA");
			SwitchTags.Add(77, "LayerRbayB");
			SwitchTags.Add(78, "LayerRbayC");
			SwitchTags.Add(79, "LayerRbayD");
			SwitchTags.Add(116, "LayerCbayA");
			SwitchTags.Add(117, "LayerCbayB");
			SwitchTags.Add(118, "LayerCbayC");
			SwitchTags.Add(119, "LayerCbayD");
			SwitchTags.Add(120, "SetupSw");
			SwitchTags.Add(121, "AltFnSw");
			SwitchTags.Add(122, "UserSw01");
			SwitchTags.Add(123, "UserSw02");
			SwitchTags.Add(124, "UserSw03");
			SwitchTags.Add(125, "UserSw04");
			SwitchTags.Add(126, "UserSw05");
			SwitchTags.Add(127, "UserSw06");
			SwitchTags.Add(128, "UserSw07");
			SwitchTags.Add(129, "UserSw08");
			SwitchTags.Add(178, "FaderCtlL\\Fader01");
			SwitchTags.Add(179, "FaderCtlL\\Fader02");
			SwitchTags.Add(180, "FaderCtlL\\Fader03");
			SwitchTags.Add(181, "FaderCtlL\\Fader04");
			SwitchTags.Add(182, "FaderCtlL\\Fader05");
			SwitchTags.Add(183, "FaderCtlL\\Fader06");
			SwitchTags.Add(184, "FaderCtlL\\Fader07");
			SwitchTags.Add(185, "FaderCtlL\\Fader08");
			SwitchTags.Add(186, "FaderCtlL\\Fader09");
			SwitchTags.Add(187, "FaderCtlL\\Fader10");
			SwitchTags.Add(188, "FaderCtlL\\Fader11");
			SwitchTags.Add(189, "FaderCtlL\\Fader12");
			SwitchTags.Add(190, "FaderCtlL\\Fader13");
			SwitchTags.Add(191, "FaderCtlL\\Fader14");
			SwitchTags.Add(192, "FaderCtlL\\Fader15");
			SwitchTags.Add(193, "FaderCtlL\\Fader16");
			SwitchTags.Add(194, "FaderCtlL\\Fader17");
			SwitchTags.Add(195, "FaderCtlL\\Fader18");
			SwitchTags.Add(196, "FaderCtlL\\Fader19");
			SwitchTags.Add(197, "FaderCtlL\\Fader20");
			SwitchTags.Add(198, "FaderCtlL\\Fader21");
			SwitchTags.Add(199, "FaderCtlL\\Fader22");
			SwitchTags.Add(200, "FaderCtlL\\Fader23");
			SwitchTags.Add(201, "FaderCtlL\\Fader24");
			SwitchTags.Add(202, "FaderCtlC\\Fader01");
			SwitchTags.Add(203, "FaderCtlC\\Fader02");
			SwitchTags.Add(204, "FaderCtlC\\Fader03");
			SwitchTags.Add(205, "FaderCtlC\\Fader04");
			SwitchTags.Add(206, "FaderCtlC\\Fader05");
			SwitchTags.Add(207, "FaderCtlC\\Fader06");
			SwitchTags.Add(208, "FaderCtlC\\Fader07");
			SwitchTags.Add(209, "FaderCtlC\\Fader08");
			SwitchTags.Add(210, "FaderCtlC\\Fader09");
			SwitchTags.Add(211, "FaderCtlC\\Fader10");
			SwitchTags.Add(212, "FaderCtlC\\Fader11");
			SwitchTags.Add(213, "FaderCtlC\\Fader12");
			SwitchTags.Add(214, "FaderCtlR\\Fader01");
			SwitchTags.Add(215, "FaderCtlR\\Fader02");
			SwitchTags.Add(216, "FaderCtlR\\Fader03");
			SwitchTags.Add(217, "FaderCtlR\\Fader04");
			SwitchTags.Add(218, "FaderCtlR\\Fader05");
			SwitchTags.Add(219, "FaderCtlR\\Fader06");
			SwitchTags.Add(220, "FaderCtlR\\Fader07");
			SwitchTags.Add(221, "FaderCtlR\\Fader08");
			SwitchTags.Add(222, "FaderCtlR\\Fader09");
			SwitchTags.Add(223, "FaderCtlR\\Fader10");
			SwitchTags.Add(224, "FaderCtlR\\Fader11");
			SwitchTags.Add(225, "FaderCtlR\\Fader12");
			SwitchTags.Add(226, "FaderCtlR\\Fader13");
			SwitchTags.Add(227, "FaderCtlR\\Fader14");
			SwitchTags.Add(228, "FaderCtlR\\Fader15");
			SwitchTags.Add(229, "FaderCtlR\\Fader16");
			SwitchTags.Add(230, "E-IsolateSwL");
			SwitchTags.Add(231, "E-V48SwL");
			SwitchTags.Add(232, "E-PhaseSwL");
			SwitchTags.Add(233, "E-DelaySwL");
			SwitchTags.Add(234, "E-FiltersSwL");
			SwitchTags.Add(235, "E-FiltToGateSwL");
			SwitchTags.Add(236, "E-GateSwL");
			SwitchTags.Add(237, "E-CompSwL");
			SwitchTags.Add(238, "E-EqSwL");
			SwitchTags.Add(239, "E-InsertSwL");
			SwitchTags.Add(240, "E-LRMixSwL");
			SwitchTags.Add(241, "E-CMixSwL");
			SwitchTags.Add(242, "E-LCRMixSwL");
			SwitchTags.Add(243, "CM-DynSwL");
			SwitchTags.Add(244, "CM-EqSwL");
			SwitchTags.Add(245, "CM-Bus1-12SwL");
			SwitchTags.Add(246, "CM-Bus13-24SwL");
			SwitchTags.Add(247, "CM-AuxPreSwL");
			SwitchTags.Add(248, "GM-GainSwL");
			SwitchTags.Add(249, "GM-FiltSwL");
			SwitchTags.Add(250, "GM-GateSwL");
			SwitchTags.Add(251, "GM-CompSwL");
			SwitchTags.Add(252, "GM-EqSwL");
			SwitchTags.Add(253, "GM-PanSwL");
			SwitchTags.Add(254, "GM-Bus1_8SwL");
			SwitchTags.Add(255, "GM-Bus9_16SwL");
			SwitchTags.Add(256, "GM-Buss17_24SwL");
			SwitchTags.Add(257, "ScrollUpSwL");
			SwitchTags.Add(258, "ScrollDownSwL");
			SwitchTags.Add(259, "FollowEncSwL");
			SwitchTags.Add(260, "FollowFdrSwL");
			SwitchTags.Add(261, "E-IsolateSwR");
			SwitchTags.Add(262, "E-V48SwR");
			SwitchTags.Add(263, "E-PhaseSwR");
			SwitchTags.Add(264, "E-DelaySwR");
			SwitchTags.Add(265, "E-FiltersSwR");
			SwitchTags.Add(266, "E-FiltToGateSwR");
			SwitchTags.Add(267, "E-GateSwR");
			SwitchTags.Add(268, "E-CompSwR");
			SwitchTags.Add(269, "E-EqSwR");
			SwitchTags.Add(270, "E-InsertSwR");
			SwitchTags.Add(271, "E-LRMixSwR");
			SwitchTags.Add(272, "E-CMixSwR");
			SwitchTags.Add(273, "E-LCRMixSwR");
			SwitchTags.Add(274, "CM-DynSwR");
			SwitchTags.Add(275, "CM-EqSwR");
			SwitchTags.Add(276, "CM-Bus1-12SwR");
			SwitchTags.Add(277, "CM-Bus13-24SwR");
			SwitchTags.Add(278, "CM-AuxPreSwR");
			SwitchTags.Add(279, "GM-GainSwR");
			SwitchTags.Add(280, "GM-FiltSwR");
			SwitchTags.Add(281, "GM-GateSwR");
			SwitchTags.Add(282, "GM-CompSwR");
			SwitchTags.Add(283, "GM-EqSwR");
			SwitchTags.Add(284, "GM-PanSwR");
			SwitchTags.Add(285, "GM-Bus1_8SwR");
			SwitchTags.Add(286, "GM-Bus9_16SwR");
			SwitchTags.Add(287, "GM-Buss17_24SwR");
			SwitchTags.Add(288, "ScrollUpSwR");
			SwitchTags.Add(289, "ScrollDownSwR");
			SwitchTags.Add(290, "FollowEncSwR");
			SwitchTags.Add(291, "FollowFdrSwR");
			SwitchTags.Add(292, "SwCU01");
			SwitchTags.Add(293, "SwCU02");
			SwitchTags.Add(294, "SwCU03");
			SwitchTags.Add(295, "SwCU04");
			SwitchTags.Add(296, "SwCU05");
			SwitchTags.Add(297, "SwCU06");
			SwitchTags.Add(298, "SwCU07");
			SwitchTags.Add(299, "SwCU08");
			SwitchTags.Add(300, "SwCU09");
			SwitchTags.Add(301, "SwCU10");
			SwitchTags.Add(302, "SwCU11");
			SwitchTags.Add(303, "SwCU12");
			SwitchTags.Add(304, "Lower-InDynSw");
			SwitchTags.Add(305, "Lower-OutDynSw");
			SwitchTags.Add(306, "Lower-MatrixSendsSw");
			SwitchTags.Add(307, "Lower-VcaMstSw");
			SwitchTags.Add(308, "Upper-InEqSw");
			SwitchTags.Add(309, "Upper-OutEqSw");
			SwitchTags.Add(310, "Upper-LexiconSw");
			SwitchTags.Add(311, "Upper-ControllersSw");
			SwitchTags.Add(312, "Both-BusSendsw");
			SwitchTags.Add(313, "Both-OutDynEqSw");
			SwitchTags.Add(314, "Both-BusToMtxSw");
			SwitchTags.Add(315, "Both-BusMstSw");
			SwitchTags.Add(316, "UpperScrollUpSw");
			SwitchTags.Add(317, "UpperScrollDownSw");
			SwitchTags.Add(318, "LowerScrollUpSw");
			SwitchTags.Add(319, "LowerScrollDownSw");
			SwitchTags.Add(320, "MH2D_Alt_disp_sw");
			SwitchTags.Add(321, "MH2D_R_Global_Scroll_down_sw");
			SwitchTags.Add(322, "MH2D_R_Global_Scroll_up_sw");
			SwitchTags.Add(323, "MH2D_R_LayerA_sw");
			SwitchTags.Add(324, "MH2D_R_LayerB_sw");
			SwitchTags.Add(325, "MH2D_R_LayerC_sw");
			SwitchTags.Add(326, "MH2D_R_LayerD_sw");
			SwitchTags.Add(327, "StereoChannelL_sw");
			SwitchTags.Add(328, "StereoChannelR_sw");
			SwitchTags.Add(329, "Bus1_mode_sw");
			SwitchTags.Add(330, "Bus2_mode_sw");
			SwitchTags.Add(331, "Bus3_mode_sw");
			SwitchTags.Add(332, "Bus4_mode_sw");
			SwitchTags.Add(333, "Bus5_mode_sw");
			SwitchTags.Add(334, "Bus6_mode_sw");
			SwitchTags.Add(335, "Bus7_mode_sw");
			SwitchTags.Add(336, "Bus8_mode_sw");
			SwitchTags.Add(337, "Bus9_mode_sw");
			SwitchTags.Add(338, "Bus10_mode_sw");
			SwitchTags.Add(339, "Bus11_mode_sw");
			SwitchTags.Add(340, "Bus12_mode_sw");
			SwitchTags.Add(341, "Bus13_mode_sw");
			SwitchTags.Add(342, "Bus14_mode_sw");
			SwitchTags.Add(343, "Bus15_mode_sw");
			SwitchTags.Add(344, "Bus16_mode_sw");
			SwitchTags.Add(345, "Bus17_mode_sw");
			SwitchTags.Add(346, "Bus18_mode_sw");
			SwitchTags.Add(347, "Bus19_mode_sw");
			SwitchTags.Add(348, "Bus20_mode_sw");
			SwitchTags.Add(349, "Bus21_mode_sw");
			SwitchTags.Add(350, "Bus22_mode_sw");
			SwitchTags.Add(351, "Bus23_mode_sw");
			SwitchTags.Add(352, "Bus24_mode_sw");
			SwitchTags.Add(353, "BusPbL_mode_sw");
			SwitchTags.Add(354, "BusPbR_mode_sw");
			SwitchTags.Add(355, "LinkBus1_2_sw");
			SwitchTags.Add(356, "LinkBus3_4_sw");
			SwitchTags.Add(357, "LinkBus5_6_sw");
			SwitchTags.Add(358, "LinkBus7_8_sw");
			SwitchTags.Add(359, "LinkBus9_10_sw");
			SwitchTags.Add(360, "LinkBus11_12_sw");
			SwitchTags.Add(361, "LinkBus13_14_sw");
			SwitchTags.Add(362, "LinkBus15_16_sw");
			SwitchTags.Add(363, "LinkBus17_18_sw");
			SwitchTags.Add(364, "LinkBus19_20_sw");
			SwitchTags.Add(365, "LinkBus21_22_sw");
			SwitchTags.Add(366, "LinkBus23_24_sw");
			SwitchTags.Add(367, "LinkBusPB_sw");
			SwitchTags.Add(368, "Bus1_Src_sw");
			SwitchTags.Add(369, "Bus2_Src_sw");
			SwitchTags.Add(370, "Bus3_Src_sw");
			SwitchTags.Add(371, "Bus4_Src_sw");
			SwitchTags.Add(372, "Bus5_Src_sw");
			SwitchTags.Add(373, "Bus6_Src_sw");
			SwitchTags.Add(374, "Bus7_Src_sw");
			SwitchTags.Add(375, "Bus8_Src_sw");
			SwitchTags.Add(376, "Bus9_Src_sw");
			SwitchTags.Add(377, "Bus10_Src_sw");
			SwitchTags.Add(378, "Bus11_Src_sw");
			SwitchTags.Add(379, "Bus12_Src_sw");
			SwitchTags.Add(380, "Bus13_Src_sw");
			SwitchTags.Add(381, "Bus14_Src_sw");
			SwitchTags.Add(382, "Bus15_Src_sw");
			SwitchTags.Add(383, "Bus16_Src_sw");
			SwitchTags.Add(384, "Bus17_Src_sw");
			SwitchTags.Add(385, "Bus18_Src_sw");
			SwitchTags.Add(386, "Bus19_Src_sw");
			SwitchTags.Add(387, "Bus20_Src_sw");
			SwitchTags.Add(388, "Bus21_Src_sw");
			SwitchTags.Add(389, "Bus22_Src_sw");
			SwitchTags.Add(390, "Bus23_Src_sw");
			SwitchTags.Add(391, "Bus24_Src_sw");
			SwitchTags.Add(392, "BusPbL_Src_sw");
			SwitchTags.Add(393, "BusPbR_Src_sw");
			SwitchTags.Add(394, "Left_AFL_sw");
			SwitchTags.Add(395, "Left_PFL_sw");
			SwitchTags.Add(396, "Right_AFL_sw");
			SwitchTags.Add(397, "Right_PFL_sw");
			SwitchTags.Add(398, "RemoteMuteBypass_sw");
			SwitchTags.Add(399, "ClrSoloSw");
			SwitchTags.Add(400, "OledPowerL");
			SwitchTags.Add(401, "OledPowerC");
			SwitchTags.Add(402, "OledPowerR");
			SwitchTags.Add(403, "TalkbackOnSw");
			SwitchTags.Add(404, "MonitorOnSw");
			SwitchTags.Add(405, "PhonesOnSw");
			SwitchTags.Add(406, "MonoCheckSw");
			SwitchTags.Add(407, "MonSrcLRSw");
			SwitchTags.Add(408, "MonSrcCentreSw");
			SwitchTags.Add(409, "MonSrcPlaybackSw");
			SwitchTags.Add(410, "ExtTbToMonSw");
			SwitchTags.Add(411, "ExtTbToPhonesSw");
			SwitchTags.Add(412, "IntTbToPhonesSw");
			SwitchTags.Add(413, "IntTbToExtTbSw");
			SwitchTags.Add(414, "OscToBusesSw");
			SwitchTags.Add(415, "MenuSw");
			SwitchTags.Add(416, "CueListSw");
			SwitchTags.Add(417, "BackSw");
			SwitchTags.Add(418, "ApplySw");
			SwitchTags.Add(419, "SIP_sw");
			SwitchTags.Add(420, "ClearSw");
			SwitchTags.Add(421, "GeqLeftSw");
			SwitchTags.Add(422, "GeqRightSw");
			SwitchTags.Add(423, "GeqSw");
			SwitchTags.Add(424, "OscToAllBusesSw");
			SwitchTags.Add(425, "TbToBusesSw");
			SwitchTags.Add(426, "TbToAllBusesSw");
			SwitchTags.Add(427, "Insert1_sw");
			SwitchTags.Add(428, "Insert2_sw");
			SwitchTags.Add(429, "Insert3_sw");
			SwitchTags.Add(430, "Insert4_sw");
			SwitchTags.Add(431, "Insert5_sw");
			SwitchTags.Add(432, "Insert6_sw");
			SwitchTags.Add(433, "Insert7_sw");
			SwitchTags.Add(434, "Insert8_sw");
			SwitchTags.Add(435, "FxInsert1_sw");
			SwitchTags.Add(436, "FxInsert2_sw");
			SwitchTags.Add(437, "FxInsert3_sw");
			SwitchTags.Add(438, "FxInsert4_sw");
			SwitchTags.Add(439, "FxInsert1R_sw");
			SwitchTags.Add(440, "FxInsert2R_sw");
			SwitchTags.Add(441, "FxInsert3R_sw");
			SwitchTags.Add(442, "FxInsert4R_sw");
			SwitchTags.Add(443, "AutoStoreSw");
			SwitchTags.Add(444, "AutoPreviewSw");
			SwitchTags.Add(445, "AutoRecallSw");
			SwitchTags.Add(446, "AutoNextSw");
		}

		/// <summary>
		/// Use to set the virtual HCA connection status.
		/// </summary>
		/// <param name="connect">if set to <c>true</c> messages are sent to the HCA.</param>
		public void ConnectToHCA(bool connect)
		{
			ConnectedToHCA = connect;
		}

		/// <summary>
		/// Creates the touchscreen.
		/// </summary>
		/// <returns>Window</returns>
		public Window CreateTouchscreen()
		{
			return new Touchscreen();
		}

		/// <summary>
		/// Creates the virtual console instance HCA.
		/// </summary>
		/// <param name="instance">The instance.</param>
		/// <param name="consoleType">Type of the console.</param>
		/// <returns>The return value of CreateVirtualConsoleInstance</returns>
		public ushort CreateVirtualConsoleInstanceHCA(ref ulong instance, int consoleType)
		{
			ushort result = 0;
			try
			{
				result = NativeMethods.CreateVirtualConsoleInstance(ref instance, consoleType);
			}
			catch (Exception e)
			{
				App.ReportError(this, e);
				throw;
			}

			return result;
		}

		/// <summary>
		/// Destroys the instance HCA.
		/// </summary>
		/// <param name="instance">The instance.</param>
		/// <returns>The return value of DestroyConsoleInstance</returns>
		public ushort DestroyConsoleInstance(ulong instance)
		{
			ushort result = 0;
			try
			{
				result = NativeMethods.DestroyConsoleInstance(instance);
			}
			catch (Exception e)
			{
				App.ReportError(this, e);
				throw;
			}

			return result;
		}

		/// <summary>
		/// Requests the patching refresh.
		/// </summary>
		public void RequestPatchingRefresh()
		{
			NativeMethods.RequestPatchingRefresh();
		}

		/// <summary>
		/// Resumes the console instance startup.
		/// </summary>
		/// <param name="consoleInstance">The console instance.</param>
		/// <returns>The return value of errResumeConsoleInstanceStartup</returns>
		public ushort ResumeConsoleInstanceStartup(ulong consoleInstance)
		{
			ushort result = 0;
			try
			{
				result = NativeMethods.errResumeConsoleInstanceStartup(consoleInstance);
			}
			catch (Exception e)
			{
				App.ReportError(this, e);
				throw;
			}

			return result;
		}

		/// <summary>
		/// Sends the encoder value HCA.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">
		/// The <see cref="E:VirtualSix.EncoderMessageEventArgs">EncoderMessageEventArgs</see> instance containing the event data.
		/// </param>
		public void SendEncoderValueHCA(object sender, VCommon.EncoderMessageEventArgs e)
		{
			if (this.ConnectedToHCA)
			{
				try
				{
					NativeMethods.SendEncoderValue(e.ObjectName, e.Level);
				}
				catch (Exception error)
				{
					App.ReportError(this, error);
					throw;
				}
			}
		}

		/// <summary>
		/// Sends the encoder value to dmhca.
		/// </summary>
		/// <param name="level">The level.</param>
		public void SendEncoderValueToDMHCA(int level)
		{
			this.SendEncoderValueToDMHCA((byte)2, tagTSGUINAV, level);
		}

		/// <summary>
		/// Sends the encoder value to dmhca.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="level">The level.</param>
		public void SendEncoderValueToDMHCA(string name, int level)
		{
			this.SendEncoderValueToDMHCA((byte)2, name, level);
		}

		/// <summary>
		/// Sends the encoder value to dmhca.
		/// </summary>
		/// <param name="deviceManager">The device manager.</param>
		/// <param name="name">The name.</param>
		/// <param name="level">The level.</param>
		public void SendEncoderValueToDMHCA(byte deviceManager, string name, int level)
		{
			if (this.ConnectedToHCA)
			{
				try
				{
					NativeMethods.SendEncoderValueToDM(deviceManager, name, level);
				}
				catch (Exception error)
				{
					App.ReportError(this, error);
					throw;
				}
			}
		}

		/// <summary>
		/// Moved the fader.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="index">The index.</param>
		public void MoveFader(short data, int index)
		{
			FunctionFaderWord(data, index);
		}

		/// <summary>
		/// Sends the fader value HCA.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="E:VirtualSix.FaderMessageEventArgs">FaderMessageEventArgs</see> instance containing the event data.</param>
		public void SendFaderValueHCA(object sender, VCommon.FaderMessageEventArgs e)
		{
			if (this.ConnectedToHCA)
			{
				try
				{
					NativeMethods.SendFaderValue(e.ObjectName, e.Level);
				}
				catch (Exception error)
				{
					App.ReportError(this, error);
					throw;
				}
			}
		}

		/// <summary>
		/// Sends the keyboard message.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="data">The data.</param>
		public void SendKeyboardMessage(string name, char data)
		{
			if (this.ConnectedToHCA)
			{
				try
				{
					NativeMethods.SendKeypressMessage(name, data);
				}
				catch (Exception error)
				{
					App.ReportError(this, error);
					throw;
				}
			}
		}

		/// <summary>
		/// Sends the OLED channel names from database.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		public void SendOLEDChannelName(object sender, SendOLEDChannelNameEventArgs e)
		{
			if (this.ConnectedToHCA)
			{
				try
				{
					const int EChannelNameChangedClassName = 385;
					NativeMethods.SendChannelName(e.Bay, e.Slot, e.ChannelName, EChannelNameChangedClassName);
				}
				catch (Exception error)
				{
					App.ReportError(this, error);
					throw;
				}
			}
		}

		/// <summary>
		/// Sends the patch configuration to HCA.
		/// </summary>
		/// <param name="patchConfig">The patch configuration.</param>
		public void SendPatchConfig(PatchConfig patchConfig)
		{
			if (this.ConnectedToHCA)
			{
				try
				{
					NativeMethods.SendPatchConfig(patchConfig);
				}
				catch (Exception error)
				{
					App.ReportError(this, error);
					throw;
				}
			}
		}

		/// <summary>
		/// Sends the patch event HCA.
		/// </summary>
		/// <param name="patchEvent">The patch event.</param>
		public void SendPatchEvent(PatchEvent patchEvent)
		{
			if (this.ConnectedToHCA)
			{
				try
				{
					NativeMethods.SendPatchEvent(patchEvent);
				}
				catch (Exception error)
				{
					App.ReportError(this, error);
					throw;
				}
			}
		}

		/// <summary>
		/// Sends the string inner.
		/// </summary>
		/// <param name="objectName">Name of the object.</param>
		/// <param name="innerObjectName">Name of the inner object.</param>
		/// <param name="destSV">The destination sv.</param>
		/// <param name="newValue">The new value.</param>
		public void SendStringInner(string objectName, string innerObjectName, int destSV, string newValue)
		{
			if (this.ConnectedToHCA)
			{
				try
				{
					NativeMethods.SendStringInner(objectName, innerObjectName, destSV, newValue);
				}
				catch (Exception error)
				{
					App.ReportError(this, error);
					throw;
				}
			}
		}

		/// <summary>
		/// Sends the switch message HCA.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="data">The data.</param>
		public void SendSwitchMessageHCA(string name, bool data)
		{
			if (this.ConnectedToHCA)
			{
				try
				{
					NativeMethods.SendSwitchMessage(name, data);
				}
				catch (Exception error)
				{
					App.ReportError(this, error);
					throw;
				}
			}
		}

		/// <summary>
		/// Sends the switch message to dmhca.
		/// </summary>
		/// <param name="data">if set to <c>true</c> [data].</param>
		public void SendSwitchMessageToDMHCA(bool data)
		{
			this.SendSwitchMessageToDMHCA((byte)2, tagTSGUINAV, data);
		}

		/// <summary>
		/// Sends the switch message to dmhca.
		/// </summary>
		/// <param name="deviceManager">The device manager.</param>
		/// <param name="name">The name.</param>
		/// <param name="data">if set to <c>true</c> [data].</param>
		public void SendSwitchMessageToDMHCA(byte deviceManager, string name, bool data)
		{
			if (this.ConnectedToHCA)
			{
				try
				{
					NativeMethods.SendSwitchMessageToDM(deviceManager, name, data);
				}
				catch (Exception error)
				{
					App.ReportError(this, error);
					throw;
				}
			}
		}

		/// <summary>
		/// Sends a 16 bit value inner.
		/// </summary>
		/// <param name="objectName">Name of the object.</param>
		/// <param name="innerObjectName">Name of the inner object.</param>
		/// <param name="destSV">The dest SV.</param>
		/// <param name="newValue">The new value.</param>
		/// <param name="extendedValue">An extended value (whatever that is designed to mean)</param>
		public void SendUWordInner(string objectName, string innerObjectName, int destSV, ushort newValue, uint extendedValue)
		{
			if (this.ConnectedToHCA)
			{
				try
				{
					NativeMethods.SendUWordInner(objectName, innerObjectName, destSV, newValue, extendedValue);
				}
				catch (Exception error)
				{
					App.ReportError(this, error);
					throw;
				}
			}
		}

		/// <summary>
		/// Sets the console instance.
		/// </summary>
		/// <param name="consoleInstance">The console instance.</param>
		/// <returns>The return value of vSetConsoleInstance</returns>
		public ushort SetConsoleInstance(ulong consoleInstance)
		{
			ushort result = 0;
			try
			{
				result = NativeMethods.vSetConsoleInstance(consoleInstance);
			}
			catch (Exception e)
			{
				App.ReportError(this, e);
				throw;
			}

			return result;
		}

		/// <summary>
		/// Sets up callbacks.
		/// </summary>
		/// <param name="consoleInstance">The console instance.</param>
		/// <param name="pfnByte">pfn to pass bytes back.</param>
		/// <param name="pfnWord">pfn to pass words back.</param>
		/// <param name="pfnLevelWord">pfn to pass level data back.</param>
		/// <param name="pfnEncoderWord">The pfn encoder word.</param>
		/// <param name="pfnString">pfn to pass strings back.</param>
		/// <param name="pfnEncoderLed">The pfn encoder led.</param>
		/// <param name="pfnEncoderSegmentLeds">The pfn encoder segment leds.</param>
		/// <param name="pfnBlock">The pfn block.</param>
		/// <param name="pfnStatus">The pfn status.</param>
		/// <param name="pfnLCDWindowRequested">The pfn LCD window requested.</param>
		/// <param name="pfnPatchChannelCount">The pfn patch channel count.</param>
		/// <param name="pfnPatchEvent">The pfn patch event.</param>
		/// <param name="pfnPatchEventBlock">The pfn patch event block.</param>
		/// <param name="pfnPatchConfigBlock">The pfn patch config block.</param>
		/// <param name="pfnStringEx">The pfn string ex.</param>
		/// <param name="pfnUInt16Ex">The pfn uInt16 ex.</param>
		public void SetupCallbacksHCA2KToVirtualMHxD(
			ulong consoleInstance,
			[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnByte pfnByte,
			[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnWord pfnWord,
			[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnWord pfnLevelWord,
			[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnWord pfnEncoderWord,
			[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnString pfnString,
			[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnExByte pfnEncoderLed,
			[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnLong pfnEncoderSegmentLeds,
			[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnBlock pfnBlock,
			[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnStatus pfnStatus,
			[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnLCDWindowRequested pfnLCDWindowRequested,
			[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnPatchChannelCounts pfnPatchChannelCount,
			[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnPatchEvent pfnPatchEvent,
			[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnPatchEventBlock pfnPatchEventBlock,
			[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnPatchConfigBlock pfnPatchConfigBlock,
			[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnStringEx pfnStringEx,
			[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnUInt16Ex pfnUInt16Ex)
		{
			try
			{
				NativeMethods.vSetupCallbacksHCA2KToVirtualMHxD(
					consoleInstance,
					callbackByte,
					callbackWord,
					callbackLevel,
					pfnEncoderWord,
					callbackString,
					callbackEncoderLedData,
					callbackLong,
					callbackBlock,
					pfnStatus,
					pfnLCDWindowRequested,
					pfnPatchChannelCount,
					pfnPatchEvent,
					pfnPatchEventBlock,
					pfnPatchConfigBlock,
					callbackStringEx,
					callbackUInt16Ex);
			}
			catch (Exception error)
			{
				App.ReportError(this, error);
				throw;
			}
		}

		/// <summary>
		/// Sets up HCA touchscreen.
		/// </summary>
		/// <param name="popup">Pass in the parameter to call back on</param>
		/// <return>The return value of SetupTouchscreen</return>
		public ushort SetupTouchscreenHCA(IntPtr popup)
		{
			ushort result = 0;
			try
			{
				result = NativeMethods.SetupTouchscreen(popup);
			}
			catch (Exception e)
			{
				App.ReportError(this, e);
				throw;
			}

			return result;
		}

		/// <summary>
		/// Sets up virtual console instance HCA.
		/// </summary>
		/// <param name="instance">The instance.</param>
		/// <returns>The return value of SetupVirtualConsoleInstance</returns>
		public ushort SetupVirtualConsoleInstanceHCA(ulong instance)
		{
			ushort result = 0;
			try
			{
				result = NativeMethods.SetupVirtualConsoleInstance(instance);
			}
			catch (Exception e)
			{
				App.ReportError(this, e);
				throw;
			}

			return result;
		}

		/// <summary>
		/// Sets the value.
		/// </summary>
		/// <param name="objectName">Name of the object.</param>
		/// <param name="stateVariable">The state variable.</param>
		/// <param name="newValue">The new value.</param>
		public void SetValue(string objectName, ushort stateVariable, byte newValue)
		{
			NativeMethods.SetValueUByte(objectName, stateVariable, newValue);
		}

		/// <summary>
		/// Sets the value.
		/// </summary>
		/// <param name="objectName">Name of the object.</param>
		/// <param name="stateVariable">The state variable.</param>
		/// <param name="newValue">The new value.</param>
		public void SetValue(string objectName, ushort stateVariable, ushort newValue)
		{
			NativeMethods.SetValueUWord(objectName, stateVariable, newValue);
		}

		/// <summary>
		/// Sets the value.
		/// </summary>
		/// <param name="objectName">Name of the object.</param>
		/// <param name="stateVariable">The state variable.</param>
		/// <param name="newValue">The new value.</param>
		public void SetValue(string objectName, ushort stateVariable, uint newValue)
		{
			NativeMethods.SetValueULong(objectName, stateVariable, newValue);
		}

		/// <summary>
		/// Shutdowns the specified console instance.
		/// </summary>
		/// <param name="consoleInstance">The console instance.</param>
		public void Shutdown(ulong consoleInstance)
		{
			NativeMethods.errShutdownConsoleInstance(consoleInstance);
			NativeMethods.DestroyConsoleInstance(consoleInstance);
		}

		/// <summary>
		/// Shutdowns the console instance.
		/// </summary>
		/// <param name="instance">The instance.</param>
		/// <returns>The return value of errShutdownConsoleInstance</returns>
		public ushort ShutdownConsoleInstance(ulong instance)
		{
			ushort result = 0;
			try
			{
				result = NativeMethods.errShutdownConsoleInstance(instance);
			}
			catch (Exception e)
			{
				App.ReportError(this, e);
				throw;
			}

			return result;
		}

		/// <summary>
		/// Waits for the objects to get ready.
		/// </summary>
		/// <param name="consoleInstance">The console instance.</param>
		/// <returns>The return value of errWaitForObjectsReady</returns>
		public ushort WaitForObjectsReady(ulong consoleInstance)
		{
			ushort result = 0;
			try
			{
				result = NativeMethods.errWaitForObjectsReady(consoleInstance);
			}
			catch (Exception e)
			{
				App.ReportError(this, e);
				throw;
			}

			return result;
		}

		/// <summary>
		/// Zooms to panel.
		/// </summary>
		/// <param name="panAndZoom">The pan and zoom.</param>
		/// <param name="canvasMain">The canvas main.</param>
		public void ZoomToPanel(PanAndZoomViewer panAndZoom, Panel canvasMain)
		{
			double widthRatio = panAndZoom.ActualWidth / canvasMain.Width;
			double heightRatio = panAndZoom.ActualHeight / canvasMain.Height;
			double zoom = Math.Min(widthRatio, heightRatio);
			panAndZoom.ZoomTo(zoom, 0.0d, 0.0d);
		}

		/// <summary>
		/// Function for blocks received from HCA.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="dataLen">Length of the data.</param>
		/// <param name="index">The index.</param>
		/// <returns>whether to exit</returns>
		private static bool FunctionBlock(byte[] data, ushort dataLen, int index)
		{
			try
			{
				int objectId = index & ObjectIdMask;
				string name = VirtualSiInterface.IStratComms.OLedTags[objectId];
				DelBlockIndex messageReceived;
				if (StratComms.BlockEvents.TryGetValue(name, out messageReceived))
				{
					messageReceived(data, index);
				}
			}
			catch (Exception e)
			{
				App.ReportError(null, e);
				throw;
			}

			return false;
		}

		/// <summary>
		/// Function for byte values received from HCA
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="index">The index.</param>
		/// <returns>whether to exit</returns>
		private static bool FunctionByte(byte data, int index)
		{
			byte blockId = (byte)(index >> CentreIndexFirst);
			if (blockId > 0)
			{
				// A non zero block id carries OLED screen object values.
				int objectId = index & ObjectIdMask;
				string name = VirtualSiInterface.IStratComms.OLedTags[objectId];
				XSiViewModel viewModel = VirtualSiInterface.IStratComms.ViewModel;
				viewModel.SetOLedSubObjValue(objectId, data, index);
				EventHandler<VCommon.ByteIndexEventArgs> messageReceived;
				if (StratComms.ByteIndexEvents.TryGetValue(name, out messageReceived))
				{
					messageReceived(null, new VCommon.ByteIndexEventArgs(data, index));
				}
			}
			else
			{
				string name = VirtualSiInterface.IStratComms.SwitchTags[index];

				EventHandler<VCommon.ByteExEventArgs> messageReceivedEx;
				if (StratComms.ByteExEvents.TryGetValue(name, out messageReceivedEx))
				{
					messageReceivedEx(null, new VCommon.ByteExEventArgs(data, index));
				}

				EventHandler<VCommon.ByteEventArgs> messageReceived;
				if (StratComms.ByteEvents.TryGetValue(name, out messageReceived))
				{
					messageReceived(null, new VCommon.ByteEventArgs(data));
				}
			}

			return false;
		}

		/// <summary>
		/// Function for types of encoder led data received from HCA
		/// </summary>
		/// <param name="ledType">Type of the led.</param>
		/// <param name="data">The data.</param>
		/// <param name="index">The index.</param>
		/// <returns>whether to exit</returns>
		private static bool FunctionEncoderLedData(byte ledType, byte data, int index)
		{
			try
			{
				string name = VirtualSiInterface.IStratComms.EncoderTags[index];
				EventHandler<VCommon.BytePairEventArgs> messageReceived;
				if (StratComms.BytePairEvents.TryGetValue(name, out messageReceived))
				{
					messageReceived(null, new VCommon.BytePairEventArgs(ledType, data));
				}

				EventHandler<VCommon.BytePairExEventArgs> messageReceivedEx;
				if (StratComms.BytePairExEvents.TryGetValue(name, out messageReceivedEx))
				{
					messageReceivedEx(null, new VCommon.BytePairExEventArgs(ledType, data, index));
				}
			}
			catch (Exception e)
			{
				App.ReportError(null, e);
				throw;
			}

			return false;
		}

		/// <summary>
		/// Function for a long values received from HCA.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="index">The index.</param>
		/// <returns>whether to exit</returns>
		private static bool FunctionEncoderLong(int data, int index)
		{
			try
			{
				string name = VirtualSiInterface.IStratComms.EncoderTags[index];
				EventHandler<VCommon.LongEventArgs> messageReceived;
				if (StratComms.LongEvents.TryGetValue(name, out messageReceived))
				{
					messageReceived(null, new VCommon.LongEventArgs(data));
				}

				EventHandler<VCommon.LongExEventArgs> messageReceivedEx;
				if (StratComms.LongExEvents.TryGetValue(name, out messageReceivedEx))
				{
					messageReceivedEx(null, new VCommon.LongExEventArgs(data, index));
				}
			}
			catch (Exception e)
			{
				App.ReportError(null, e);
				throw;
			}

			return false;
		}

		/// <summary>
		/// Function for words received from HCA for faders
		/// Levels handled slightly differently.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="index">The index.</param>
		/// <returns>whether to exit</returns>
		private static bool FunctionFaderWord(short data, int index)
		{
			try
			{
				string name = VirtualSiInterface.IStratComms.FaderTags[index];
				EventHandler<VCommon.WordEventArgs> messageReceived;
				if (StratComms.WordEvents.TryGetValue(name, out messageReceived))
				{
					messageReceived(null, new VCommon.WordEventArgs(data));
				}

				EventHandler<VCommon.WordExEventArgs> messageReceivedEx;
				if (StratComms.WordExEvents.TryGetValue(name, out messageReceivedEx))
				{
					messageReceivedEx(null, new VCommon.WordExEventArgs(data, index));
				}
			}
			catch (Exception e)
			{
				App.ReportError(null, e);
				throw;
			}

			return false;
		}

		/// <summary>
		/// Function for words received from HCA for levels
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="index">The index.</param>
		/// <returns>whether to exit</returns>
		private static bool FunctionLevelWord(short data, int index)
		{
			// Currently we don't have any level data on our Level Encoders.
			return false;
		}

		/// <summary>
		/// Function for strings received from HCA
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="index">The index.</param>
		/// <returns>whether to exit</returns>
		private static bool FunctionString(string data, int index)
		{
			string name = null;
			int objectId = 0;
			bool isFader = false;

			try
			{
				objectId = index & ObjectIdMask;
				isFader = ((index & 0x8000) > 0) ? true : false;
				if (isFader)
				{
					name = VirtualSiInterface.IStratComms.FaderTags[objectId];
				}
				else
				{
					name = VirtualSiInterface.IStratComms.OLedTags[objectId];
					XSiViewModel viewModel = VirtualSiInterface.IStratComms.ViewModel;
					viewModel.SetOLedSubObjText(objectId, data, index);
				}

				EventHandler<VCommon.StringIndexEventArgs> messageReceived;
				if (StratComms.StringEvents.TryGetValue(name, out messageReceived))
				{
					if (messageReceived != null)
					{
						messageReceived(null, new VCommon.StringIndexEventArgs(data, index));
					}
				}
			}
			catch (KeyNotFoundException)
			{
			}
			catch (Exception e)
			{
				App.ReportError(null, e);
				throw;
			}

			return false;
		}

		/// <summary>
		/// Function for extended strings received from HCA for levels
		/// </summary>
		/// <param name="hcaClass">The HCA class.</param>
		/// <param name="stateVariable">The state variable.</param>
		/// <param name="index">The index.</param>
		/// <param name="data">The data.</param>
		/// <returns>
		/// whether to exit
		/// </returns>
		private static bool FunctionStringEx(uint hcaClass, uint stateVariable, uint index, string data)
		{
			try
			{
				string name = null;
				uint objectId = index & ObjectIdMask;
				switch ((MHxD.eHcaClass)hcaClass)
				{
					case MHxD.eHcaClass.DMHX_VIRTUAL_PHYSICAL_DEVICE:
						if (objectId >= VirtualSiInterface.SiPhysDevTagNames.Length)
						{
							return false;
						}

						name = VirtualSiInterface.SiPhysDevTagNames[objectId];
						break;

					default:
						return false;
				}

				EventHandler<VCommon.StringExEventArgs> messageReceived;
				if (name != null && StratComms.StringExEvents.TryGetValue(name, out messageReceived))
				{
					if (messageReceived != null)
					{
						messageReceived(null, new VCommon.StringExEventArgs(hcaClass, stateVariable, index, data));
					}
				}
			}
			catch (Exception e)
			{
				App.ReportError(null, e);
				throw;
			}

			return false;
		}

		/// <summary>
		/// Function for extended unsigned 16bit integers received from HCA.
		/// </summary>
		/// <param name="hcaClass">The HCA class.</param>
		/// <param name="stateVariable">The state variable.</param>
		/// <param name="index">The index.</param>
		/// <param name="data">The data.</param>
		/// <param name="extendedData">The extended data.</param>
		/// <returns>
		/// whether to exit
		/// </returns>
		private static bool FunctionUInt16Ex(uint hcaClass, uint stateVariable, uint index, ushort data, uint extendedData)
		{
			try
			{
				string name = null;
				uint objectId = index & ObjectIdMask;
				switch ((MHxD.eHcaClass)hcaClass)
				{
					case MHxD.eHcaClass.DMHX_VIRTUAL_PHYSICAL_DEVICE:
						if (objectId >= VirtualSiInterface.SiPhysDevTagNames.Length)
						{
							return false;
						}

						name = VirtualSiInterface.SiPhysDevTagNames[objectId];
						break;

					default:
						return false;
				}

				EventHandler<VCommon.UInt16ExEventArgs> messageReceived;
				if (name != null && StratComms.UInt16ExEvents.TryGetValue(name, out messageReceived))
				{
					if (messageReceived != null)
					{
						messageReceived(null, new VCommon.UInt16ExEventArgs(hcaClass, stateVariable, index, data, extendedData));
					}
				}
			}
			catch (Exception e)
			{
				App.ReportError(null, e);
				throw;
			}

			return false;
		}

		/// <summary>
		/// Wrapper to enable calls to DLL's
		/// </summary>
		internal static class NativeMethods
		{
			/// <summary>
			/// Resets the console.
			/// </summary>
			/// <param name="resetScope">The reset scope.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.dll", EntryPoint = "ResetConsole")]
			internal static extern bool ResetConsole(eResetScope resetScope);

			/// <summary>
			/// Creates a virtual console instance.
			/// </summary>
			/// <param name="hInstance">The h instance.</param>
			/// <param name="consoleType">The console type.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.DLL", EntryPoint = "CreateVirtualConsoleInstance")]
			internal static extern ushort CreateVirtualConsoleInstance(ref ulong hInstance, int consoleType);

			/// <summary>
			/// This function destroys the given virtual console.
			/// </summary>
			/// <param name="instance">The instance.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.DLL", EntryPoint = "DestroyConsoleInstance")]
			internal static extern ushort DestroyConsoleInstance(ulong instance);

			/// <summary>
			/// Resumes the console instance startup.
			/// </summary>
			/// <param name="hConsoleInstance">The h console instance.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.dll", EntryPoint = "errResumeConsoleInstanceStartup")]
			internal static extern ushort errResumeConsoleInstanceStartup(ulong hConsoleInstance);

			/// <summary>
			/// Shuts down the console instance.
			/// </summary>
			/// <param name="instance">The instance.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.DLL", EntryPoint = "errShutdownConsoleInstance")]
			internal static extern ushort errShutdownConsoleInstance(ulong instance);

			/// <summary>
			/// Waits for the objects to get ready.
			/// </summary>
			/// <param name="hConsoleInstance">The h console instance.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.dll", EntryPoint = "errWaitForObjectsReady")]
			internal static extern ushort errWaitForObjectsReady(ulong hConsoleInstance);

			/// <summary>
			/// Requests the patching refresh.
			/// </summary>
			[DllImport("WinHCA.dll", EntryPoint = "RequestPatchingRefresh")]
			internal static extern void RequestPatchingRefresh();

			/// <summary>
			/// Sends a channel name.
			/// </summary>
			/// <param name="eBay">The e Bay.</param>
			/// <param name="uwSlot">The uw Slot.</param>
			/// <param name="sChannelName">The s Channel Name.</param>
			/// <param name="svChannelNameChange">The state variable of the channel name change.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.dll", EntryPoint = "SendChannelName")]
			internal static extern bool SendChannelName(ushort eBay, ushort uwSlot, string sChannelName, ushort svChannelNameChange);

			/// <summary>
			/// Sends an encoder value.
			/// </summary>
			/// <param name="name">The name.</param>
			/// <param name="bLevel">The b Level.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.dll", EntryPoint = "SendEncoderValue")]
			internal static extern bool SendEncoderValue(string name, int bLevel);

			/// <summary>
			/// Sends an encoder value to a device manager.
			/// </summary>
			/// <param name="DM">The DM.</param>
			/// <param name="name">The name.</param>
			/// <param name="bLevel">The b Level.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.dll", EntryPoint = "SendEncoderValueToDM")]
			internal static extern bool SendEncoderValueToDM(byte DM, string name, int bLevel);

			/// <summary>
			/// Sends a fader value.
			/// </summary>
			/// <param name="name">The name.</param>
			/// <param name="bLevel">The b Level.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.dll", EntryPoint = "SendFaderValue")]
			internal static extern bool SendFaderValue(string name, int bLevel);

			/// <summary>
			/// Sends a key press message.
			/// </summary>
			/// <param name="name">The name.</param>
			/// <param name="data">The data.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.dll", EntryPoint = "SendKeypressMessage")]
			internal static extern bool SendKeypressMessage(string name, char data);

			/// <summary>
			/// Sends the patch configuration.
			/// </summary>
			/// <param name="patchConfig">The patch configuration.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.dll", EntryPoint = "SendPatchConfig")]
			internal static extern bool SendPatchConfig(PatchConfig patchConfig);

			/// <summary>
			/// Sends a patch event.
			/// </summary>
			/// <param name="patchEvent">The patch event.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.dll", EntryPoint = "SendPatchEvent")]
			internal static extern bool SendPatchEvent(PatchEvent patchEvent);

			/// <summary>
			/// This function passes strings information to the native library.
			/// </summary>
			/// <param name="sObjectNameANSI">The object name.</param>
			/// <param name="sInnerObjectNameANSI">The inner object name.</param>
			/// <param name="nDestSv">The dest SV.</param>
			/// <param name="sValue">The new value.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.dll", EntryPoint = "SendStringInner")]
			internal static extern bool SendStringInner(string sObjectNameANSI, string sInnerObjectNameANSI, int nDestSv, string sValue);

			/// <summary>
			/// Sends a switch message.
			/// </summary>
			/// <param name="name">The name.</param>
			/// <param name="data">The data.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.dll", EntryPoint = "SendSwitchMessage")]
			internal static extern bool SendSwitchMessage(string name, bool data);

			/// <summary>
			/// Sends a switch message to a device manager.
			/// </summary>
			/// <param name="DM">The DM.</param>
			/// <param name="name">The name.</param>
			/// <param name="data">The data.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.dll", EntryPoint = "SendSwitchMessageToDM")]
			internal static extern bool SendSwitchMessageToDM(byte DM, string name, bool data);

			/// <summary>
			/// This function passes unsigned 16 bit integer information to the native library.
			/// </summary>
			/// <param name="sObjectNameANSI">The object name.</param>
			/// <param name="sInnerObjectNameANSI">The inner object name.</param>
			/// <param name="nDestSv">The dest SV.</param>
			/// <param name="nValue">The new value.</param>
			/// <param name="extendedValue">The extended value.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.dll", EntryPoint = "SendUWordInner")]
			internal static extern bool SendUWordInner(string sObjectNameANSI, string sInnerObjectNameANSI, int nDestSv, ushort nValue, uint extendedValue);

			/// <summary>
			/// Setups the touchscreen with parent window.
			/// We associate our window to an instance, one window to an instance.
			/// </summary>
			/// <param name="hPopup">The h popup.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.DLL", EntryPoint = "SetupTouchscreen")]
			internal static extern ushort SetupTouchscreen(IntPtr hPopup);

			/// <summary>
			/// Sets up the virtual console instance.
			/// </summary>
			/// <param name="hInstance">The h instance.</param>
			/// <returns>return value code</returns>
			[DllImport("WinHCA.DLL", EntryPoint = "SetupVirtualConsoleInstance")]
			internal static extern ushort SetupVirtualConsoleInstance(ulong hInstance);

			/// <summary>
			/// This function passes unsigned byte information to the native library.
			/// </summary>
			/// <param name="objectName">The object name.</param>
			/// <param name="svId">The sv identifier.</param>
			/// <param name="newValue">The new value.</param>
			[DllImport("WinHCA.DLL", EntryPoint = "SetValueUByte")]
			internal static extern void SetValueUByte(string objectName, ushort svId, byte newValue);

			/// <summary>
			/// This function passes unsigned integer (32-bit) information to the native library.
			/// </summary>
			/// <param name="objectName">The object name.</param>
			/// <param name="svId">The sv identifier.</param>
			/// <param name="newValue">The new value.</param>
			[DllImport("WinHCA.DLL", EntryPoint = "SetValueULong")]
			internal static extern void SetValueULong(string objectName, ushort svId, uint newValue);

			/// <summary>
			/// This function passes unsigned integer (16-bit) information to the native library.
			/// </summary>
			/// <param name="objectName">The object name.</param>
			/// <param name="svId">The sv identifier.</param>
			/// <param name="newValue">The new value.</param>
			[DllImport("WinHCA.DLL", EntryPoint = "SetValueUWord")]
			internal static extern void SetValueUWord(string objectName, ushort svId, ushort newValue);

			/// <summary>
			/// Sets the console instance.
			/// </summary>
			/// <param name="hConsoleInstance">The console instance handle.</param>
			/// <returns>The DLL return value</returns>
			[DllImport("WinHCA.dll", EntryPoint = "vSetConsoleInstance")]
			internal static extern ushort vSetConsoleInstance(ulong hConsoleInstance);

			/// <summary>
			/// Wrapper to call the native function.
			/// </summary>
			/// <param name="hConsoleInstance">The console instance handle.</param>
			/// <param name="pfnByte">The PFN byte callback delegate.</param>
			/// <param name="pfnWord">The PFN word callback delegate.</param>
			/// <param name="pfnLevelWord">The PFN level word callback delegate.</param>
			/// <param name="pfnEncoderWord">The PFN encoder word callback delegate.</param>
			/// <param name="pfnString">The PFN string callback delegate.</param>
			/// <param name="pfnEncoderLed">The PFN encoder LED callback delegate.</param>
			/// <param name="pfnEncoderSegmentLeds">The PFN encoder segment LEDs callback delegate.</param>
			/// <param name="pfnBlock">The PFN block callback delegate.</param>
			/// <param name="pfnStatus">The PFN status callback delegate.</param>
			/// <param name="pfnLCDWindowRequested">The PFN LCD window requested callback delegate.</param>
			/// <param name="pfnPatchChannelCount">The PFN patch channel count callback delegate.</param>
			/// <param name="pfnPatchEvent">The PFN patch event callback delegate.</param>
			/// <param name="pfnPatchEventBlock">The PFN patch event block callback delegate.</param>
			/// <param name="pfnPatchConfigBlock">The PFN patch configuration block callback delegate.</param>
			/// <param name="pfnStringEx">The PFN extended string callback delegate.</param>
			/// <param name="pfnUInt16Ex">The PFN extended UInt16 callback delegate.</param>
			[DllImport("WinHCA.dll", EntryPoint = "vSetupCallbacksHCA2KToVirtualMHxD")]
			internal static extern void vSetupCallbacksHCA2KToVirtualMHxD(
				UInt64 hConsoleInstance,
				[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnByte pfnByte,
				[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnWord pfnWord,
				[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnWord pfnLevelWord,
				[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnWord pfnEncoderWord,
				[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnString pfnString,
				[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnExByte pfnEncoderLed,
				[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnLong pfnEncoderSegmentLeds,
				[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnBlock pfnBlock,
				[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnStatus pfnStatus,
				[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnLCDWindowRequested pfnLCDWindowRequested,
				[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnPatchChannelCounts pfnPatchChannelCount,
				[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnPatchEvent pfnPatchEvent,
				[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnPatchEventBlock pfnPatchEventBlock,
				[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnPatchConfigBlock pfnPatchConfigBlock,
				[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnStringEx pfnStringEx,
				[MarshalAs(UnmanagedType.FunctionPtr)]CallbackFnUInt16Ex pfnUInt16Ex);
		}
	}
}
