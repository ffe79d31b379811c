/*
 * Turns vertical mouse drags on a knob graphic into encoder steps sent through
 * VirtualSiInterface.IStratComms. For the touchscreen variant, Ctrl+press, release and
 * double-click act as switch or adjust presses. UserControl_Loaded uses the console group and Tag
 * to decide whether the control is the touchscreen adjuster or a real encoder, sets a default Tag
 * when it is null, and sets sendCountTotal and gearing to match. Mouse down captures the mouse and
 * records a start point. Each move adds half the vertical pixel change to deltaTotal and sends
 * once the gearing threshold is passed. Mouse up releases the capture.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace VirtualSix {
  /// <summary>
  /// Interaction logic for RotaryAdjuster.xaml
  /// </summary>
  public sealed partial class RotaryAdjuster : UserControl {
    private static string tagTSGUINAV = "TSGUINAV";
    static string tagTS_ROTARY_ENCODER = "Coordinator\\UI\\Touchscreen\\ParamEnc";

    Point currentPoint;
    bool mouseDown;
    Point startPoint;
    bool touchscreenAdjuster;
    private int sendCountTotal = 5;
    private int gearing = 20;
    /// <summary>
    /// Running sum of the halved drag deltas in the current direction. It is reset to zero when the
    /// direction reverses or after a burst of sends.
    /// </summary>
    private int deltaTotal = 0;

    public RotaryAdjuster() {
      InitializeComponent();
    }

    private void EncoderMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {

      if (touchscreenAdjuster) {
        VirtualSiInterface.AdjustPressed();
      }
    }

    private void EncoderMouseDown(object sender, MouseButtonEventArgs e) {
      if (Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl)) {
        if (touchscreenAdjuster) {
          VirtualSiInterface.IStratComms.SendSwitchMessageToDMHCA(true);
        }
      }
      else if (e.LeftButton == MouseButtonState.Pressed) {
        CaptureMouse();
        mouseDown = true;
        startPoint = new Point(e.GetPosition(this).X, e.GetPosition(this).Y);
      }
    }

    private byte AdjusterDM {
      get {
        switch (VirtualSiInterface.ConsoleGroup) {
          case MHxD.eConsoleGroup.CONSOLEGROUP_Si:
            if (touchscreenAdjuster) {
              return 2;
            }
            return 1;
          default:
          return 1;
        }
      }
    }

    private void EncoderMouseMove(object sender, MouseEventArgs e) {
      if (mouseDown) {
        currentPoint = new Point(e.GetPosition(this).X, e.GetPosition(this).Y);
        // Upward motion gives a positive delta because screen Y grows downward. Integer division
        // truncates toward zero, so a 3-pixel rise gives 1 and a 1-pixel move gives 0. A zero
        // delta leaves startPoint unchanged, so small moves add up.
        int delta = (int)(startPoint.Y - currentPoint.Y) / 2;

        // check for vertical motion
        if (0 != delta) {
          // check for direction
          if (delta > 0) {
            // make sure we are on same direction movement
            if (deltaTotal < 0) deltaTotal = 0;

            // break this into atomic steps at some gearing factor
            deltaTotal += delta;
            // With the default gearing of 20, deltas of 8, 8 and 8 reach 24 on the third move, and
            // the touchscreen adjuster then sends sendCountTotal messages of 1 each. A real
            // encoder has a gearing of 1 and sends only the latest raw delta, once.
            if (deltaTotal > gearing) {
              for (int indx = 0; indx < sendCountTotal; ++indx)
                VirtualSiInterface.IStratComms.SendEncoderValueToDMHCA(this.Tag as string, touchscreenAdjuster ? 1 : delta);
              deltaTotal = 0;
            }
          }
          else {
            // make sure we are on same direction movement
            if (deltaTotal > 0) deltaTotal = 0;

            // break this into atomic steps at some gearing factor
            deltaTotal += delta;
            if (deltaTotal < -gearing) {
              for (int indx = 0; indx < sendCountTotal; ++indx)
                VirtualSiInterface.IStratComms.SendEncoderValueToDMHCA(this.Tag  as string, touchscreenAdjuster ? -1 : delta);
              deltaTotal = 0;
            }
          }
          startPoint.Y = currentPoint.Y;
        }

        // spin the knob
        if (delta < 0) {
          // The grip only flips between two fixed angles: 0 for downward motion and 90 otherwise,
          // including a zero delta.
          rotary_knob_grip.RenderTransform = new RotateTransform() { Angle = 0, CenterX = rotary_knob_grip.Width / 2, CenterY = rotary_knob_grip.Height / 2 };
        }
        else {
          rotary_knob_grip.RenderTransform = new RotateTransform() { Angle = 90, CenterX = rotary_knob_grip.Width / 2, CenterY = rotary_knob_grip.Height / 2 };
        }
      }
    }

    private void EncoderMouseUp(object sender, MouseButtonEventArgs e) {
      if (touchscreenAdjuster) {
        VirtualSiInterface.IStratComms.SendSwitchMessageToDMHCA(false);
      }
      // release the mouse
      ReleaseMouseCapture();
      mouseDown = false;
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e) {

      switch (VirtualSiInterface.ConsoleGroup) {
        case MHxD.eConsoleGroup.CONSOLEGROUP_Si:
          if (Tag == null) Tag = tagTSGUINAV;
          if (Tag as string == tagTSGUINAV) {
            touchscreenAdjuster = true;
            sendCountTotal = 5;
          }
          else {
            touchscreenAdjuster = false; // its a real encoder
            sendCountTotal = 1;
            gearing = 1;
          }
          break;
        default:
          if (Tag == null) Tag = tagTS_ROTARY_ENCODER;
          if (Tag as string == tagTS_ROTARY_ENCODER) {
            touchscreenAdjuster = true;
            sendCountTotal = 5;
          }
          else {
            touchscreenAdjuster = false; // its a real encoder
            sendCountTotal = 1;
            gearing = 1;
          }
          break;
      }
    }
  }
}
