/*
 * Event data carrying one eCheckpoint status id, set by the constructor and still settable
 * afterwards.
 */
using System;

namespace VirtualSix
{
    public class StatusMessageEventArgs : EventArgs
    {
        #region #CONSTRUCTORS 
        public StatusMessageEventArgs(eCheckpoint statusId)
        {
            this.StatusId = statusId;
        }

        #endregion
        #region MEMBERS
        public eCheckpoint StatusId { get; set; }
        #endregion

    }
}
