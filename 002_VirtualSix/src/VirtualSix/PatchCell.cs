/*
 * Adds a patch marker to a grid cell. Setting PatchIndicated to true draws a shaded ellipse in the
 * cell's row and column and remembers it in PatchIcon, and setting it to false removes that
 * remembered element from the grid.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;
using VCommon;

namespace VirtualSix
{
    public class PatchCell : Cell
    {
        public PatchCell(Grid g, Position pos)
            : base(g, pos)
        {
        }

        public PatchCell(Cell c)
            : base(c.grid, c.Pos)
        {
        }



        public UIElement PatchIcon
        {
            get;
            set;
        }

        private bool patchIndicated = false;
        public bool PatchIndicated
        {
            get
            {
                return patchIndicated;
            }
            set
            {
                // Acting only when the value changes means setting true twice adds just one
                // ellipse, and setting false twice removes only once.
                if (patchIndicated != value)
                {
                    patchIndicated = value;
                    if (patchIndicated)
                    {
                        Ellipse ell = new Ellipse();


                        ell.Fill = new RadialGradientBrush(Colors.White, Colors.DarkGoldenrod);
                        // The 6-unit margin on every side keeps the circle inset from the cell's
                        // edges.
                        ell.Margin = new Thickness(6d);
                        ell.SetValue(Grid.ColumnProperty, Pos.X);
                        ell.SetValue(Grid.RowProperty, Pos.Y);

                        grid.Children.Add(ell);
                        PatchIcon = ell;
                    }
                    else
                    {
                        // Removal depends on PatchIcon still holding the ellipse that was added
                        // when the marker was turned on.
                        grid.Children.Remove(PatchIcon);
                    }

                }
            }
        }
    }
}
