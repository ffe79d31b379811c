/*
 * Draws a hover marker on a grid: an ellipse in the hovered cell, a horizontal bar running from
 * the left edge along its row, and a vertical bar running from the top edge down its column.
 * Setting Pos creates the three shapes on first use, adds them to the base cell's grid, then
 * places and sizes them. Visibility keeps all three shapes in step with the cell. Bar lengths use
 * cell sizes measured once in the constructor.
 */
using System;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
namespace VirtualSix {
	internal class HoverCell : Cell {
		Grid g;
		double cellHeight;
		double cellWidth;
		Rectangle rectVertBar;
		Rectangle rectHorzBar;
		#region Constructors
		public HoverCell(Grid g, Position pos)
			: base(g, pos) {
			this.g = g;
			// Cell size is the grid's rendered size divided evenly by its column and row counts,
			// taken once here; a later resize does not update it, and a grid not yet laid out
			// gives zero.
			cellWidth = g.ActualWidth / g.ColumnDefinitions.Count;
			cellHeight = g.ActualHeight / g.RowDefinitions.Count;
		}
		#endregion Constructors
		#region Properties
		/// <summary>
		/// Declared with new, so it hides the base property rather than overriding it: the shapes
		/// follow only when set through a HoverCell reference. Shapes not yet created are skipped.
		/// </summary>
		public new System.Windows.Visibility Visibility {
			get {
				return base.Visibility;
			}
			set {
				base.Visibility = value;
				if (HoverIcon != null) {
					HoverIcon.Visibility = value;
				}
				if (rectVertBar != null) {
					rectVertBar.Visibility = value;
				}
				if (rectHorzBar != null) {
					rectHorzBar.Visibility = value;
				}
			}
		}

		public System.Windows.Shapes.Ellipse HoverIcon {
			get;
			set;
		}
		public new Position Pos {
			get {
				return base.Pos;
			}
			set {
				// Negative coordinates and a repeat of the current position are ignored, so
				// nothing is created or moved for them.
				if (value.X >= 0 && value.Y >= 0 && !base.Pos.Equals(value)) {
					base.Pos = value;
					// Each shape is created once, on the first accepted position, and stays in the
					// grid afterwards.
					if (HoverIcon == null) {
						HoverIcon = new System.Windows.Shapes.Ellipse();
						HoverIcon.Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
						grid.Children.Add(HoverIcon);
					}
					if (rectHorzBar == null) {
						// Semi-transparent gradient inside a 7-pixel-high bar, faint at its middle
						// stop and clear at both ends.
						System.Windows.Media.RadialGradientBrush radGrad = new System.Windows.Media.RadialGradientBrush();
						radGrad.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(0x00, 0xff, 0x00, 0x00), 0.0));
						radGrad.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(0x1f, 0xff, 0x00, 0x00), 0.5));
						radGrad.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(0x00, 0xff, 0x00, 0x00), 1.0));
						radGrad.Center = new System.Windows.Point(0.5, 0.5);
						radGrad.RadiusX = 0.1;
						radGrad.RadiusY = 1;
						rectHorzBar = new System.Windows.Shapes.Rectangle();
						rectHorzBar.Height = 7;
						rectHorzBar.Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(0x7f, 0xff, 0x00, 0x00));
						rectHorzBar.Fill = radGrad;
						rectHorzBar.SetValue(Grid.ColumnProperty, 0);
						grid.Children.Add(rectHorzBar);
					}
					if (rectVertBar == null) {
						System.Windows.Media.RadialGradientBrush radGrad = new System.Windows.Media.RadialGradientBrush();
						radGrad.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(0x00, 0xff, 0x00, 0x00), 0.0));
						radGrad.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(0x1f, 0xff, 0x00, 0x00), 0.5));
						radGrad.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(0x00, 0xff, 0x00, 0x00), 1.0));
						radGrad.Center = new System.Windows.Point(0.5, 0.5);
						radGrad.RadiusX = 1;
						radGrad.RadiusY = 0.1;
						rectVertBar = new System.Windows.Shapes.Rectangle();
						rectVertBar.Width = 7;
						rectVertBar.Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(0x7f, 0xff, 0x00, 0x00));
						rectVertBar.Fill = radGrad;
						rectVertBar.SetValue(Grid.RowProperty, 0);
						grid.Children.Add(rectVertBar);
					}
					HoverIcon.SetValue(Grid.ColumnProperty, Pos.X);
					HoverIcon.SetValue(Grid.RowProperty, Pos.Y);
					rectHorzBar.SetValue(Grid.RowProperty, Pos.Y);
					rectHorzBar.SetValue(Grid.ColumnProperty, 0);
					// Span is kept at least 1 because a grid span of zero is not allowed; at X = 0
					// the width below is 0, so the bar takes no space.
					if (Pos.X > 0) {
						rectHorzBar.SetValue(Grid.ColumnSpanProperty, Pos.X);
					} else {
						rectHorzBar.SetValue(Grid.ColumnSpanProperty, 1);
					}
					// Example: with 40-pixel columns and X = 3, the bar covers columns 0 to 2 and
					// is 120 wide, reaching the hovered cell's left edge.
					rectHorzBar.Width = cellWidth * Pos.X;
					rectVertBar.SetValue(Grid.ColumnProperty, Pos.X);
					rectVertBar.SetValue(Grid.RowProperty, 0);
					if (Pos.Y > 0) {
						rectVertBar.SetValue(Grid.RowSpanProperty, Pos.Y);
					} else {
						rectVertBar.SetValue(Grid.RowSpanProperty, 1);
					}
					// Likewise, with 30-pixel rows and Y = 2, the vertical bar covers rows 0 and 1
					// and is 60 high.
					rectVertBar.Height = cellHeight * Pos.Y;
				}
			}
		}
		#endregion Properties
	}
}
