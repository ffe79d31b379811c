using System.Windows;
using System.Windows.Controls;

namespace VirtualSix
{
    /// <summary>
    /// A cell of a grid at a position; PatchCell and HoverCell draw on it.
    /// </summary>
    public class Cell
    {
        #region #CONSTRUCTORS
        public Cell(Grid g, Position pos)
        {
            grid = g;
            Pos = pos;
        }
        #endregion
        #region MEMBERS
        public readonly Grid grid;
        public Position Pos { get; set; }
        public Visibility Visibility { get; set; }
        #endregion
    }
}
