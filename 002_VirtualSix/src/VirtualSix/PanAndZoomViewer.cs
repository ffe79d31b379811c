/*
 * Lets the user zoom and pan whatever this content control shows, by putting a
 * scale-then-translate transform on its first visual child once the template is applied. Ctrl plus
 * the mouse wheel zooms so that the content point under the cursor stays under it. Holding Right
 * Ctrl and Right Shift while pressing a mouse button captures the mouse, and moving it then drags
 * the content until the button is released. DoZoom, ZoomTo and Reset change the same two
 * transforms directly, so OnApplyTemplate must have run before any of them except ZoomTo is
 * called.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace VirtualSix
{
    public class PanAndZoomViewer : ContentControl
    {
        /// <summary>
        /// Cursor in effect before a pan started, put back when the pan ends on mouse up.
        /// </summary>
        private Cursor cursorPrev = Cursors.Arrow;
        private System.Windows.FrameworkElement source;
        /// <summary>
        /// Translation at the moment a pan started; the drag adds the mouse travel to it.
        /// </summary>
        private Point startOffset;
        /// <summary>
        /// Mouse position, in this control's coordinates, where the pan started.
        /// </summary>
        private Point ScreenStartPoint = new Point(0, 0);
        /// <summary>
        /// Holds the scale first and the translation second, so a content point p appears at p *
        /// scale + translation and the translation is in screen units.
        /// </summary>
        private TransformGroup transformGroup;
        private TranslateTransform translateTransform;
        private ScaleTransform zoomTransform;
        public PanAndZoomViewer()
        {
            DefaultZoomFactor = 1.0;
        }

        /// <summary>
        /// Gets or sets the default zoom factor.
        /// </summary>
        /// <value>The default zoom factor.</value>
        public double DefaultZoomFactor { get; set; }

        /// <summary>
        /// Does the zoom.
        /// </summary>
        /// <param name="deltaZoom">The delta zoom.</param>
        /// <param name="mousePosition">The mouse position.</param>
        /// <param name="physicalPosition">The physical position.</param>
        public void DoZoom(double deltaZoom, Point mousePosition, Point physicalPosition)
        {
            // Only ScaleX is read as the current zoom; this holds because every method here sets
            // ScaleX and ScaleY to the same value. The translation is physical minus mouse times
            // new zoom, so the content point lands on the physical point: content (100, 50) going
            // from zoom 1 to zoom 2 under screen (100, 50) gives translation (-100, -50), and 100
            // * 2 - 100 = 100.
            var zoom = zoomTransform.ScaleX;
            zoom *= deltaZoom;
            var x = (-1 * ((mousePosition.X * zoom) - physicalPosition.X));
            var y = (-1 * ((mousePosition.Y * zoom) - physicalPosition.Y));

            translateTransform.X = x;
            translateTransform.Y = y;

            zoomTransform.ScaleX = zoom;
            zoomTransform.ScaleY = zoom;
        }

        /// <summary>
        /// Does the zoom.
        /// </summary>
        /// <param name="deltaZoom">The delta zoom.</param>
        /// <param name="physicalPoint">The physical point.</param>
        public void DoZoom(double deltaZoom, Point physicalPoint)
        {
            // Maps the screen point back to content coordinates through the current transform, so
            // the point under it stays fixed while zooming.
            DoZoom(deltaZoom, transformGroup.Inverse.Transform(physicalPoint), physicalPoint);
        }

        /// <summary>
        /// Does the zoom.
        /// </summary>
        /// <param name="deltaZoom">The delta zoom.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        public void DoZoom(double deltaZoom, MouseEventArgs e)
        {
            var p = e.GetPosition(this);
            DoZoom(deltaZoom, p);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Setup(this);
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            translateTransform.X = 0;
            translateTransform.Y = 0;

            zoomTransform.ScaleX = 1;
            zoomTransform.ScaleY = 1;
        }

        /// <summary>
        /// Zooms to.
        /// </summary>
        /// <param name="deltaZoom">The delta zoom.</param>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        public void ZoomTo(double deltaZoom, double x, double y)
        {
            if (zoomTransform == null)
                return;

            // Sets an absolute zoom rather than multiplying; the translation puts content point
            // (x, y) at the top-left corner, e.g. x = 50 at zoom 2 gives -100, and 50 * 2 - 100 =
            // 0.
            translateTransform.X = -x * deltaZoom;
            translateTransform.Y = -y * deltaZoom;

            zoomTransform.ScaleX = deltaZoom;
            zoomTransform.ScaleY = deltaZoom;
        }

        private void control_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging moves the content only while both right-hand modifier keys are still down
            // and this control holds the mouse capture.
            if (Keyboard.IsKeyDown(Key.RightCtrl) && Keyboard.IsKeyDown(Key.RightShift) && this.IsMouseCaptured)
            {
                var mousePosition = e.GetPosition(this);
                // New offset is the offset at drag start plus the mouse travel: start (10, 10),
                // offset (0, 0), mouse now at (30, 25) gives translation (20, 15).
                translateTransform.X = (mousePosition.X - ScreenStartPoint.X) + startOffset.X;
                translateTransform.Y = (mousePosition.Y - ScreenStartPoint.Y) + startOffset.Y;
            }
        }

        /// <summary>
        /// Setups the specified control.
        /// </summary>
        /// <param name="control">The control.</param>
        private void Setup(FrameworkElement control)
        {
            // Only the first visual child is transformed, so positions taken relative to this
            // control stay in untransformed screen coordinates.
            source = VisualTreeHelper.GetChild(this, 0) as FrameworkElement;

            translateTransform = new TranslateTransform();
            zoomTransform = new ScaleTransform();
            transformGroup = new TransformGroup();

            transformGroup.Children.Add(zoomTransform);
            transformGroup.Children.Add(translateTransform);

            source.RenderTransform = transformGroup;

            // Focusable so that keyboard events can reach the KeyDown handler.
            Focusable = true;

            // attach control event handlers
            KeyDown -= source_KeyDown;
            // Removing each handler before adding it keeps a repeated template application from
            // attaching it twice.
            KeyDown += source_KeyDown;

            MouseMove -= control_MouseMove;
            MouseMove += control_MouseMove;

            MouseDown -= source_MouseDown;
            MouseDown += source_MouseDown;

            MouseUp -= source_MouseUp;
            MouseUp += source_MouseUp;

            MouseWheel -= source_MouseWheel;
            MouseWheel += source_MouseWheel;
        }

        private void source_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void source_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.RightCtrl) && Keyboard.IsKeyDown(Key.RightShift))
            {
                // Remembers where the drag began and the translation at that moment, so the
                // mouse-move handler can compute the new offset from them.
                ScreenStartPoint = e.GetPosition(this);

                startOffset = new Point(translateTransform.X, translateTransform.Y);
                this.CaptureMouse();

                cursorPrev = this.Cursor;
                this.Cursor = Cursors.ScrollAll;
            }
        }

        private void source_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Restores the cursor only when a capture is active, since cursorPrev is only updated
            // when a pan starts.
            if (this.IsMouseCaptured)
            {
                this.Cursor = cursorPrev;
                this.ReleaseMouseCapture();
            }
        }

        private void source_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                double factor = DefaultZoomFactor;
                // Zero or negative wheel delta zooms out and positive zooms in, using factors from
                // VirtualSiInterface.
                if (e.Delta <= 0)
                    factor = VirtualSiInterface.ZoomOutFactor;
                else
                    factor = VirtualSiInterface.ZoomInFactor;
                var p = e.GetPosition(this);
                DoZoom(factor, transformGroup.Inverse.Transform(p), p);
            }
        }
    }
}
