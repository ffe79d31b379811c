/*
 * Event data carrying a 16-bit value tagged with class, state variable id and index, plus a
 * separate 32-bit extended value.
 */
namespace VCommon
{
    using System;

    public class UInt16ExEventArgs : EventArgs
    {
        #region Constructors
        public UInt16ExEventArgs(
            uint hcaClass,
            uint stateVariableId,
            uint index,
            ushort data,
            uint extendedData)
        {
            HCAClass = hcaClass;
            StateVariableId = stateVariableId;
            Index = index;
            Data = data;
            ExtendedData = extendedData;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// A uint rather than a ushort, so a value such as 70000 fits here but would not fit in
        /// Data.
        /// </summary>
        public uint ExtendedData { get; set; }

        public ushort Data { get; set; }

        public uint HCAClass { get; set; }

        public uint Index { get; set; }

        public uint StateVariableId { get; set; }
        #endregion
    }
}
