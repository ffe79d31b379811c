using System;
using System.Runtime.InteropServices;

namespace VirtualSix
{
    /// <summary>
    /// The configuration of one I/O module, passed to and from the engine (SendPatchConfig and the
    /// patch config block callback); its layout is sequential, as the engine's is.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PatchConfig
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string ModuleLabel;
        public UInt16 LogicalConnectionStartingPosition;
        public UInt16 LogicalConnectionEndingPosition;
        public nsIOModuleDatabase.ELogicalIOType LogicalIOType;
        public UInt16 ExpansionSlotIndex;
        public UInt16 ModuleIndex;
    }
}
