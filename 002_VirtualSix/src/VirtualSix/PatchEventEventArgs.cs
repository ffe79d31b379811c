/*
 * Event data holding one PatchEvent, stored by the constructor; its public setter lets handlers
 * replace it.
 */
using System;

namespace VirtualSix
{
    public class PatchEventEventArgs : EventArgs
    {
        #region #CONSTRUCTORS 
        public PatchEventEventArgs(PatchEvent patchEvent)
        {
            this.PatchEvent = patchEvent;
        }

        #endregion
        #region MEMBERS
        public PatchEvent PatchEvent { get; set; }
        #endregion

    }
}
