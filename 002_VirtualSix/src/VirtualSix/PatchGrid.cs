using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VirtualSix
{
    class PatchGrid : Grid
    {
        private double colWidth;
        private HoverCell hoverCell;
        private double rowHeight;
        private bool patchGridLoaded;
       

        #region #CONSTRUCTORS
        public PatchGrid(string name, int cols, int rows)
        {
            // Set grid name
            this.Name = name;

            // Get the grid's row and column dimensions
            gridCols = cols;
            gridRows = rows;

            this.Loaded += new RoutedEventHandler(PatchGrid_Loaded);
            this.SizeChanged += (s, args) => { colWidth = this.ActualWidth / gridCols; rowHeight = this.ActualHeight / gridRows; };
            
        }

        private void PatchGrid_Loaded(object sender, RoutedEventArgs e)
        {
            

            if (ActualHeight == 0) return;
            if (patchGridLoaded) return;
            {

                patchGridLoaded = true;

                this.Cursor = Cursors.Hand;
                ShowGridLines = true;
                this.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                colWidth = this.ActualWidth / gridCols;
                rowHeight = this.ActualHeight / gridRows;

                for (int row = 0; row < gridRows; row++)
                {
                    RowDefinition rowDef = new RowDefinition();
                    rowDef.Height = new GridLength(rowHeight, GridUnitType.Star);
                    this.RowDefinitions.Add(rowDef);
                }

                for (int col = 0; col < gridCols; col++)
                {
                    ColumnDefinition colDef = new ColumnDefinition();
                    colDef.Width = new GridLength(colWidth, GridUnitType.Star);
                    this.ColumnDefinitions.Add(colDef);
                }
                hoverCell = new HoverCell(this, new Position(0, 0));

                PreviewMouseDown -= GridData_PreviewMouseDown;
                PreviewMouseDown += GridData_PreviewMouseDown;

                MouseMove -= GridData_MouseMove;
                MouseMove += GridData_MouseMove;

                MouseLeave -= GridData_MouseLeave;
                MouseLeave += GridData_MouseLeave;

                MouseEnter -= GridData_MouseEnter;
                MouseEnter += GridData_MouseEnter;
            }
        }
        #endregion
        #region EVENTS

        public event EventHandler<PatchGridCellClickedEventArgs> eventCellClicked;
        #endregion
        #region MEMBERS
        public int gridCols { get; set; }
        public int gridRows { get; set; }
        #endregion

        #region METHODS

        public void AddCell(Position newCellPos)
        {
            if (newCellPos.X < 0 || newCellPos.X > 15 || newCellPos.Y < 0 || newCellPos.Y > 15)
                return;

            PatchGridCell newCell = new PatchGridCell();
            newCell.Margin = new Thickness(0);
            newCell.Visibility = Visibility.Visible;
            newCell.Width = 20;
            newCell.Height = 20;
            newCell.SetValue(Grid.ColumnProperty, newCellPos.X);
            newCell.SetValue(Grid.RowProperty, newCellPos.Y);

            // Add cell to the Grid's list of children elements
            Children.Add(newCell as UIElement);
        }
        public void RemoveAllCells()
        {
            int i = 0;
            while (i < Children.Count)
            {
                UIElement item = Children[i];
                if (item is PatchGridCell)
                {
                    // remove shape from grid
                    Children.RemoveAt(i);
                }
                else
                {
                    // if not a shape, iterate i
                    i++;
                }
            }

        }
        public void RemoveCell(Position pos)
        {
            if (pos.X < 0 || pos.X > 15 || pos.Y < 0 || pos.Y > 15)
                return;
            for (int i = 0; i < Children.Count; i++)
            {
                UIElement item = Children[i];
                if (item is PatchGridCell)
                {
                    int c = (int)item.GetValue(Grid.ColumnProperty);
                    int r = (int)item.GetValue(Grid.RowProperty);

                    if (pos.X == c && pos.Y == r)
                    {
                        // remove from grid
                        Children.RemoveAt(i);

                        // exit loop
                        break;
                    }

                }

            }

        }


        /// <summary>
        /// Just the mouse pos converted to a row/col cell
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private Cell CellFromPos(MouseEventArgs e)
        {
            Position pos;

            // User clicked down on a cell - figure out which one from the current mouse position
            Point cp = e.GetPosition(this);

            // Init position (x and y) to map to column (x) and row (y)
            int posX; int posY;

            // Get the grid's column and row dimensions
            posX = (int)(cp.X / (colWidth));
            posY = (int)(cp.Y / (rowHeight));

            // Cell position x = column number
            // Cell position y = row number
            pos = new Position(posX, posY);

            return new Cell(this, pos);
        }
        #endregion
        #region EVENT HANDLERS

        /// <summary>
        /// Code to handle the mouse enter on the Grid
        /// </summary>
        /// <param name="sender">source of event</param>
        /// <param name="e">Event object</param>
        private void GridData_MouseEnter(object sender, MouseEventArgs e)
        {
            if (hoverCell == null) return;
            hoverCell.Visibility = Visibility.Visible;

            if (hoverCell.HoverIcon == null) return;
            hoverCell.HoverIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Code to handle the mouse leaving the Grid
        /// </summary>
        /// <param name="sender">source of event</param>
        /// <param name="e">Event object</param>
        private void GridData_MouseLeave(object sender, MouseEventArgs e)
        {
            if (hoverCell == null) return;
            hoverCell.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Event handler called when the mouse moves (used to redraw the hover color)
        /// over the grid
        /// </summary>
        /// <param name="sender">source of event</param>
        /// <param name="e">Event object</param>
        private void GridData_MouseMove(object sender, MouseEventArgs e)
        {
            // Init position (x and y) to map to column (x) and row (y)
            int posX; int posY;

            // Figure out which cell the mouse is over from the current mouse position
            Point cp = e.GetPosition(this);

            // Get the grid's column and row dimensions
            posX = (int)(cp.X / (colWidth));
            posY = (int)(cp.Y / (rowHeight));

            hoverCell.Pos = new Position(posX, posY);
        }

        /// <summary>
        /// Event handler called when the user clicks on a cell in the grid
        /// </summary>
        /// <param name="sender">source of event</param>
        /// <param name="e">Event object</param>
        private void GridData_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Cell from mouse pos
            Cell cellClicked = CellFromPos(e);

            // Raise the cell clicked event
            if (eventCellClicked != null)
            {
                eventCellClicked(this, new PatchGridCellClickedEventArgs(cellClicked));
            }

            return;
        }
        #endregion
    }
}
