/*
 * Declares the callback signatures through which the mixer engine reports block, numeric, status,
 * LED, string, window-request and patch data. Most take the value followed by an int Index. The Ex
 * variants instead identify the target by hcaClass, svId and index. The patch block callbacks
 * receive arrays marshalled at a fixed size, with a separate dataLen argument.
 */
using System;
using System.Runtime.InteropServices;

namespace VirtualSix
{
	public delegate void DelBlockIndex(byte[] data, int index);
	internal delegate ushort DelSetupVirtualConsoleInstance(UInt64 hInstance);
	public delegate void DelFaderMessage(string ObjectName, int level);

	// Dictionary delegates
	public delegate bool CallbackFnBlock(byte[] data, ushort uwDataLen, int Index); 
	public delegate bool CallbackFnLong(int data, int Index);
	public delegate bool CallbackFnWord(Int16 data, int Index);
	public delegate bool CallbackFnByte(byte data, int Index);
	public delegate bool CallbackFnStatus(int Index);
	public delegate bool CallbackFnExByte(byte LedType, byte data, int Index);
    public delegate bool CallbackFnString(string data, int Index);
    public delegate bool CallbackFnStringEx(UInt32 hcaClass, UInt32 svId, UInt32 index, 
        string data);

    public delegate bool CallbackFnUInt16Ex(UInt32 hcaClass, UInt32 svId, UInt32 index, 
        UInt16 data, UInt32 extendedData);

    public delegate bool CallbackFnLCDWindowRequested(nsWindows.eWindowID winID);

    public delegate bool CallbackFnPatchChannelCounts(nsAudioPatchMatrix.ChannelCounts patchChannelCounts);
    public delegate bool CallbackFnPatchEvent(PatchEvent patchEvent);

    /// <summary>
    /// SizeConst makes the marshaller build a 128-element array; dataLen is passed separately and
    /// does not set the array's length.
    /// </summary>
    public delegate bool CallbackFnPatchEventBlock(
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 128)]
        PatchEvent[] patchEvents, ushort dataLen);

    /// <summary>
    /// The same rule applies here with 64 PatchConfig elements.
    /// </summary>
    public delegate bool CallbackFnPatchConfigBlock(
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 64)]
        PatchConfig[] patchConfigs, ushort dataLen);
}
