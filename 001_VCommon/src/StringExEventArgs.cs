/*
 * Event data carrying a string value tagged with three unsigned numbers: class, state variable id
 * and index.
 */
namespace VCommon
{
    using System;

    public class StringExEventArgs : EventArgs
    {
        #region Constructors
        /// <summary>
        /// Nothing is validated: any uint values and a null string are stored as given.
        /// </summary>
        public StringExEventArgs(uint hcaClass, uint stateVariableId, uint index, string data)
        {
            HCAClass = hcaClass;
            StateVariableId = stateVariableId;
            Index = index;
            Data = data;
        }
        #endregion

        #region Public properties
        public string Data { get; set; }

        public uint HCAClass { get; set; }

        public uint Index { get; set; }

        public uint StateVariableId { get; set; }
        #endregion
    }
}
