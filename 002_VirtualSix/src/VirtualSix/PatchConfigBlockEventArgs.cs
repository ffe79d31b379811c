/*
 * Event data that carries an array of PatchConfig entries together with a 16-bit data length; both
 * come from the constructor and can be set afterwards.
 */
using System;

namespace VirtualSix
{
    public class PatchConfigBlockEventArgs : EventArgs
    {
        #region #CONSTRUCTORS 
        public PatchConfigBlockEventArgs(PatchConfig[] patchConfigs, UInt16 dataLen)
        {
            PatchConfigs = patchConfigs;
            DataLen = dataLen;

        }

        #endregion
        #region MEMBERS
        public UInt16 DataLen { get; set; }
        public PatchConfig[] PatchConfigs { get; set; }
        #endregion

    }
}
