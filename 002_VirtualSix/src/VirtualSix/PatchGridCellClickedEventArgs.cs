/*
 * Event data for a click on a patch grid: cellClicked holds the clicked Cell, with its grid and
 * Pos.
 */
using System;

namespace VirtualSix
{
    public class PatchGridCellClickedEventArgs : EventArgs
    {
        #region #CONSTRUCTORS 
        public PatchGridCellClickedEventArgs(Cell cellClicked)
        {
            this.cellClicked = cellClicked;
        }

        #endregion
        #region MEMBERS
        public Cell cellClicked { get; set; }
        #endregion

    }
}
