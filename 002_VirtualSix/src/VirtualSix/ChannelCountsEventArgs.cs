/*
 * Event data that carries one nsAudioPatchMatrix.ChannelCounts value to handlers; it is set at
 * construction and can be replaced through its public property.
 */
using System;

namespace VirtualSix
{
    public class ChannelCountsEventArgs : EventArgs
    {
        #region #CONSTRUCTORS 
        public ChannelCountsEventArgs(nsAudioPatchMatrix.ChannelCounts channelCounts)
        {
            this.channelCounts = channelCounts;

        }

        #endregion
        #region MEMBERS
        public nsAudioPatchMatrix.ChannelCounts channelCounts { get; set; }
        #endregion

    }
}
