/*
 * Drives one on-screen panel button. Three shapes share the same colour resources, and BtnType
 * decides which one is shown. Once the control is loaded, it passes ProcessByteExData to the comms
 * object under its Tag string. Each incoming byte then becomes an LED colour, ButtonLedColours
 * turns that colour into the BtnColour string, and BtnColour's change callback points the visible
 * shape's fill, stroke and effect at resources named from that string. Presses and releases go
 * straight to the interface's SwitchDown and SwitchUp, and on the serial path Configure must run
 * first, because bytes that arrive before the colour table exists change nothing.
 */
namespace VirtualSix {
  using System;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Windows;
  using System.Windows.Automation.Peers;
  using System.Windows.Controls;
  using System.Windows.Input;
  using System.Windows.Media;
  using System.Windows.Shapes;
  using VCommon;

  public sealed partial class ButtonGen : UserControl {
    /// <summary>
    /// Length of the table built by Configure: the requested colour count plus one for the off
    /// entry at index 0.
    /// </summary>
    private int colourCount;

    /// <summary>
    /// Used to hold and manage the tool tip on each button
    /// </summary>
    private System.Windows.Forms.ToolTip labelsToolTip;

    /// <summary>
    /// This version is used by setting each button individually after the constructor
    /// has completed.
    /// </summary>
    private MHxD.eLedColours[] ledColours;

    /// <summary>
    /// The value to set this LED to.
    /// </summary>
    private MHxD.eLedColours led_eColoursType;

    /// <summary>
    /// Denotes whether this button is to install its colours based on its constructor or not
    /// </summary>
    private bool useLocalColours;

    /// <summary>
    /// The property for player LED colour
    /// </summary>
    public static readonly DependencyProperty BtnColourProperty = DependencyProperty.Register("BtnColour",
            typeof(string), typeof(ButtonGen), new FrameworkPropertyMetadata(string.Empty, On_dpBtnColourChanged));

    /// <summary>
    /// The number for the player pattern
    /// </summary>
    public static readonly DependencyProperty BtnTextProperty = DependencyProperty.Register("BtnText",
            typeof(string), typeof(ButtonGen), new FrameworkPropertyMetadata(string.Empty, On_dpBtnTextChanged));

    /// <summary>
    /// The shape of the base button
    /// </summary>
    public static readonly DependencyProperty BtnTypeProperty = DependencyProperty.Register("BtnType",
            typeof(string), typeof(ButtonGen), new FrameworkPropertyMetadata(string.Empty, On_dpBtnTypeChanged));

    /// <summary>
    /// The font size for the text on the button
    /// </summary>
    public static readonly DependencyProperty TextFontSizeProperty = DependencyProperty.Register("TextFontSize",
            typeof(double), typeof(ButtonGen), new FrameworkPropertyMetadata(8.0, On_TextFontSizeChanged));

    /// <summary>
    /// The text for the button text
    /// </summary>
    public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text",
            typeof(string), typeof(ButtonGen), new FrameworkPropertyMetadata(string.Empty, On_TextChanged));

    /// <summary>
    /// Occurs when the button is updated.
    /// </summary>
    public event EventHandler<EventArgs> EventBtnUpdated;

    /// <summary>
    /// Initializes a new instance of the <see cref="ButtonGen" /> class.
    /// </summary>
    public ButtonGen() {
      // Runs before the design-mode check so the named shapes and RAWTEXT exist in the designer as
      // well.
      this.InitializeComponent();
      // In the designer the control draws but never hooks up to the comms object or forwards mouse
      // input.
      if (DesignerProperties.GetIsInDesignMode(this)) return;
      // Attaching waits until the control is in the tree and uses whatever string the Tag holds at
      // that point; non-string or empty tags attach nothing.
      this.Loaded += delegate(object sender, RoutedEventArgs e) {
        if (!DesignerProperties.GetIsInDesignMode(this)) {
          this.AttachTag(Tag as string);
        }
      };
      // Preview events tunnel, so the switch press is reported before any child element such as
      // TEXT handles the mouse; the sender passed on is this control.
      this.PreviewMouseDown += new MouseButtonEventHandler(delegate(object sender, MouseButtonEventArgs e) { VirtualSiInterface.SwitchDown(sender as UserControl, e); });
      this.PreviewMouseUp += new MouseButtonEventHandler(delegate(object sender, MouseButtonEventArgs e) { VirtualSiInterface.SwitchUp(sender as UserControl, e); });
    }

    /// <summary>
    /// Gets or sets the colour of the button when the activate condition is true
    /// </summary>
    /// <value>The color of the player LED.</value>
    public string BtnColour {
      get { return (string)this.GetValue(BtnColourProperty); }
      // Assigning a different value runs On_dpBtnColourChanged, which builds the keys "btn_",
      // "col_" and "glo_" plus this string; assigning the same value again runs nothing.
      set { this.SetValue(BtnColourProperty, value); }
    }

    /// <summary>
    /// Gets or sets the text on the button when the activate condition is true
    /// </summary>
    /// <value>The button text.</value>
    public string BtnText {
      get { return (string)this.GetValue(BtnTextProperty); }
      // The whole string is used as a resource key for the fill of the TEXT overlay, so the
      // resource must be a Brush.
      set { this.SetValue(BtnTextProperty, value); }
    }

    /// <summary>
    /// Gets or sets the shape of the button.
    /// </summary>
    /// <value>The type of the button.</value>
    public string BtnType {
      get { return (string)this.GetValue(BtnTypeProperty); }
      // Set this before BtnColour: changing the shape only swaps visibility, and the newly shown
      // shape gets its colours only when BtnColour next changes to a different value.
      set { this.SetValue(BtnTypeProperty, value); }
    }

    /// <summary>
    /// Gets or sets the tooltip that will be shown on when the user hovers over the button
    /// </summary>
    /// <value>The labels tool tip.</value>
    public System.Windows.Forms.ToolTip LabelsToolTip {
      get { return this.labelsToolTip; }
      set { this.labelsToolTip = value; }
    }

    /// <summary>
    /// Gets or sets the source of the Output and indicator data for these controls
    /// </summary>
    /// <value>The tag.</value>
    public object Tag {
      get { return base.Tag; }
      // Null, empty and non-string values are ignored entirely, so the current hookup stays in
      // place.
      set {
        if (!string.IsNullOrEmpty(value as string)) {
          // The old key is detached before the new one is attached; for example, going from "A" to
          // "B" stops "A" data reaching ProcessByteExData and starts "B" data.
          this.DetachTag(base.Tag as string);
          base.Tag = value;
          this.AttachTag(base.Tag as string);
        }
      }
    }

    /// <summary>
    /// Gets or sets the text of the tooltip.
    /// </summary>
    /// <value>The text.</value>
    public string Text {
      get { return (string)this.GetValue(TextProperty); }
      // The value is copied into RAWTEXT, the caption drawn over the shape, by On_TextChanged.
      set { this.SetValue(TextProperty, value); }
    }

    /// <summary>
    /// Gets or sets the size of the text font.
    /// </summary>
    /// <value>The size of the text font.</value>
    public double TextFontSize {
      get { return (double)this.GetValue(TextFontSizeProperty); }
      // The default of 8 matches the FontSize given to RAWTEXT in the markup, so the caption looks
      // the same before this is first set.
      set { this.SetValue(TextFontSizeProperty, value); }
    }

    /// <summary>
    /// Gets a value indicating whether this instance has local colours.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if this instance has local colours; otherwise, <c>false</c>.
    /// </value>
    public bool UseLocalColours {
      get { return this.useLocalColours; }
      set { this.useLocalColours = value; }
    }

    /// <summary>
    /// Gets or sets the button led colours.
    /// </summary>
    /// <value>The button led colours.</value>
    private MHxD.eLedColours ButtonLedColours {
      get { return this.led_eColoursType; }
      set {
        // Setting BtnColour here is what recolours the visible shape, through its change callback.
        this.led_eColoursType = value;
        this.BtnColour = LedColoursToResourceConverter.ConvertLedColourToString(value);
        // The caption takes the brush found for the same colour under the "col" prefix, so the
        // text colour follows the LED.
        this.RAWTEXT.Foreground = (SolidColorBrush)(LedColoursToResourceConverter.FindResourceForLedColour(value, "col"));
      }
    }

    /// <summary>
    /// For use where each button has a different active colour.  Typically used for Positions.
    /// </summary>
    /// <param name="colCount">The col count.</param>
    /// <param name="ledCol">The active colours.</param>
    public void Configure(int colCount, MHxD.eLedColours[] ledCol) {
      // Builds the lookup table for the serial path, where the low four bits of each byte index
      // into it.
      this.useLocalColours = true;
      this.colourCount = colCount + 1;
      // Index 0 is always off, and entries 1 to colCount hold ledCol; for example, colCount 2 with
      // {A, B} gives {OFF, A, B}, length 3. ledCol needs at least colCount entries.
      this.ledColours = new MHxD.eLedColours[colCount + 1];
      this.ledColours[0] = MHxD.eLedColours.TRI_SW_COLOUR_OFF;
      for (int i = 0; i < colCount; i++) {
        this.ledColours[i + 1] = ledCol[i];
      }
      this.SetTooltip();
    }

    /// <summary>
    /// For use when all the buttons are the same colur when active.
    /// </summary>
    /// <param name="ledSingleColour">The active colour.</param>
    public void Configure(MHxD.eLedColours ledSingleColour) {
      // Yields the table {OFF, colour}: a hardware index of 0 shows off, 1 shows the colour, and 2
      // to 15 are out of range and leave the button unchanged.
      MHxD.eLedColours[] tmpColArray = new MHxD.eLedColours[1] { ledSingleColour };
      this.Configure(1, tmpColArray);
    }

    /// <summary>
    /// This method converts an indicator change number to the appropriate colour to display on
    /// this button.  A third usage is to change the button appearance to indicate a user has toggled
    /// that button with some behaviours, e.g. TIMER
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="VCommon.ByteExEventArgs"/> instance containing the event data.</param>
    public void ProcessByteExData(object sender, ByteExEventArgs e) {
      // Primarily the if block is for the serial Si version where all the data is encoded with channel on the top 7 bits.
      // The else block is for the direct I/O Si version which uses the networked boards to speak directly to those channels.
      // In that scenario the data has not embedded the channel info. Any knowledge outside the local data bounds is silly.
      if (VirtualSiInterface.IStratComms is StratCommsZenleLix) {
        // Before Configure has run the table is null, and serial bytes are dropped without
        // changing the colour.
        if ((this.ledColours != null) && (this.ledColours.Length > 0)) {
          // Keeps the low four bits, 0 to 15; for example, data 0x32 gives index 2, which with the
          // table {OFF, A, B} selects B.
          int intLedColIndex = (e.data & 0x0F);
          // An index at or past the table length is ignored, so the previous colour stays lit.
          if (intLedColIndex < ledColours.Length) ButtonLedColours = this.ledColours[intLedColIndex];
        }
      } else {
        // Bits 4 to 6 must be clear, or the byte is ignored; for example, 0x15 masks to 0x10 and
        // is dropped, while 0x05 passes.
        int colLocalChannel = e.data & 0x70;
        // On this path the low four bits are cast straight to the colour enum, so no Configure
        // table is used; 0x05 becomes the enum member with value 5.
        if (colLocalChannel == 0) ButtonLedColours = (MHxD.eLedColours)(e.data & 0x0F);
      }

      // Raised after every byte, even when it was ignored, and with null arguments, so handlers
      // must not read the event data.
      if (EventBtnUpdated != null) EventBtnUpdated(this, null); // Tell the world that this LED has been changed - may have been done to permit emulation
    }

    /// <summary>
    /// Returns class-specific <see cref="T:System.Windows.Automation.Peers.AutomationPeer" /> subclass to return when <see cref="M:System.Windows.Controls.StackPanel.OnCreateAutomationPeer" /> is called.
    /// </summary>
    /// <returns>
    /// The class-specific <see cref="T:System.Windows.Automation.Peers.AutomationPeer" /> subclass to return.
    /// </returns>
    protected override AutomationPeer OnCreateAutomationPeer() {
      // Supplies a plain framework peer so UI automation can see this control.
      return new FrameworkElementAutomationPeer(this);
    }

    /// <summary>
    /// Called when [player LED colour changed].
    /// </summary>
    /// <param name="obj">The OBJ.</param>
    /// <param name="args">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
    private static void On_dpBtnColourChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
      // Only the currently selected shape is recoloured; the hidden ones keep whatever resources
      // they had.
      ButtonGen b = (ButtonGen)obj;
      // Keys are built by prefixing the colour string; for example, "RED" gives "btn_RED",
      // "col_RED" and "glo_RED" for fill, stroke and effect.
      if (b.BtnColour != null) {
        switch (b.BtnType) {
          case "RECTANGLE": {
            // Resource references are dynamic, so a later change to the dictionary entry recolours
            // the button without setting BtnColour again.
            b.RECTANGLE.SetResourceReference(Rectangle.FillProperty, "btn_" + b.BtnColour);
            b.RECTANGLE.SetResourceReference(Rectangle.StrokeProperty, "col_" + b.BtnColour);
            b.RECTANGLE.SetResourceReference(Rectangle.EffectProperty, "glo_" + b.BtnColour);
            }
            break;
          case "OVAL": {
            b.OVAL.SetResourceReference(Path.FillProperty, "btn_" + b.BtnColour);
            b.OVAL.SetResourceReference(Path.StrokeProperty, "col_" + b.BtnColour);
            b.OVAL.SetResourceReference(Path.EffectProperty, "glo_" + b.BtnColour);
            }
            break;
          case "SQUARE": {
            b.SQUARE.SetResourceReference(Rectangle.FillProperty, "btn_" + b.BtnColour);
            b.SQUARE.SetResourceReference(Rectangle.StrokeProperty, "col_" + b.BtnColour);
            b.SQUARE.SetResourceReference(Rectangle.EffectProperty, "glo_" + b.BtnColour);
          }
          break;
          // Any other BtnType, including the empty default, recolours RECTANGLE, matching the
          // shape that On_dpBtnTypeChanged shows in that case.
          default: {
            b.RECTANGLE.SetResourceReference(Rectangle.FillProperty, "btn_" + b.BtnColour);
            b.RECTANGLE.SetResourceReference(Rectangle.StrokeProperty, "col_" + b.BtnColour);
            b.RECTANGLE.SetResourceReference(Rectangle.EffectProperty, "glo_" + b.BtnColour);
          }
          break;
        }
      }
    }


    /// <summary>
    /// Called when [player pattern changed].
    /// </summary>
    /// <param name="obj">The OBJ.</param>
    /// <param name="args">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
    private static void On_dpBtnTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
      // Re-runs only when BtnText changes to a different value.
      ButtonGen b = (ButtonGen)obj;
      if (b.BtnText != null) {
        // A dynamic reference, so the fill appears once a resource with this key is in scope.
        b.TEXT.SetResourceReference(Rectangle.FillProperty, b.BtnText);
      }
    }

    /// <summary>
    /// Called when [player type changed].
    /// </summary>
    /// <param name="obj">The OBJ.</param>
    /// <param name="args">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
    private static void On_dpBtnTypeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
      // All three shapes are hidden first, so exactly one is visible afterwards whenever BtnType
      // is not null.
      ButtonGen b = ((ButtonGen)obj);
      b.RECTANGLE.Visibility = Visibility.Hidden;
      b.SQUARE.Visibility = Visibility.Hidden;
      b.OVAL.Visibility = Visibility.Hidden;


      // A null BtnType leaves every shape hidden.
      if (b.BtnType != null) {
        switch (b.BtnType) {
          case "RECTANGLE": {
            b.RECTANGLE.Visibility = Visibility.Visible;
            }
            break;
          case "OVAL": {
            b.OVAL.Visibility = Visibility.Visible;
            }
            break;

          case "SQUARE": {
            b.SQUARE.Visibility = Visibility.Visible;
            }
            break;
          // Unknown or empty names fall back to RECTANGLE, which is also the shape the markup
          // shows before BtnType is ever set.
          default: {
            b.RECTANGLE.Visibility = Visibility.Visible;
            }
            break;
        }
      }
    }

    /// <summary>
    /// Called when [text changed].
    /// </summary>
    /// <param name="obj">The OBJ.</param>
    /// <param name="args">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
    private static void On_TextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
      // The null check covers a change that arrives before the named parts exist.
      ButtonGen b = ((ButtonGen)obj);
      // Only RAWTEXT is updated; the TEXT overlay and the tooltip are not touched.
      if (b.RAWTEXT != null) b.RAWTEXT.Text = (string)args.NewValue;
    }

    /// <summary>
    /// Called when [text font size changed].
    /// </summary>
    /// <param name="obj">The OBJ.</param>
    /// <param name="args">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
    private static void On_TextFontSizeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
      // The same guard applies here; the new size goes only to the caption.
      ButtonGen b = ((ButtonGen)obj);
      if (b.RAWTEXT != null) b.RAWTEXT.FontSize = (double)args.NewValue;
    }

    /// <summary>
    /// Attaches the tag.
    /// </summary>
    /// <param name="tag">The tag.</param>
    private void AttachTag(string tag) {
      // Passes this instance's ProcessByteExData with the key, so the comms object can route data
      // for that key back to this button.
      if (!string.IsNullOrEmpty(tag)) VirtualSiInterface.IStratComms.connByteExObjToFunc(tag, ProcessByteExData);
    }

    /// <summary>
    /// Handles the Loaded event of the UserControl control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
    private void ButtonGen_Loaded(object sender, RoutedEventArgs e) {
      // Does nothing in the designer, matching the constructor's Loaded handler.
      if (DesignerProperties.GetIsInDesignMode(this)) return;
      // Unsubscribes itself before attaching, so one subscription leads to one attach.
      this.Loaded -= new RoutedEventHandler(ButtonGen_Loaded);
      this.AttachTag(Tag as string);
    }

    /// <summary>
    /// Detaches the tag.
    /// </summary>
    /// <param name="tag">The tag.</param>
    private void DetachTag(string tag) {
      // Passes the same handler method on this instance as AttachTag, so the earlier hookup for
      // that key can be matched.
      if (!string.IsNullOrEmpty(tag)) VirtualSiInterface.IStratComms.disconnectByteExObjectFromFunction(tag, ProcessByteExData);
    }

    /// <summary>
    /// Define how the tooltip will operate and appear
    /// </summary>
    private void SetTooltip() {
      //Disable all tooltip at the moment
    }

    /// <summary>
    /// Choose the appropriate tooltip according to the properties of this button
    /// </summary>
    /// <param name="colour">The colour.</param>
    [Conditional("DEBUG")]
    private void SetToolTipToColour(MHxD.eLedColours colour) {
    }

    /// <summary>
    /// Choose the appropriate tooltip according to the properties of this button
    /// </summary>
    /// <param name="tag">The tag.</param>
    [Conditional("DEBUG")]
    private void SetToolTipToTag(string tag) {
    }

    /// <summary>
    /// Handles the MouseEnter event of the TEXT control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs" /> instance containing the event data.</param>
    private void TEXT_MouseEnter(object sender, MouseEventArgs e) {
      // Dims the TEXT overlay while the pointer is over it, so hovering shows some feedback.
      TEXT.Opacity = 0.8;
    }

    /// <summary>
    /// Handles the MouseLeave event of the TEXT control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs" /> instance containing the event data.</param>
    private void TEXT_MouseLeave(object sender, MouseEventArgs e) {
      // Restores the overlay to full opacity when the pointer leaves.
      TEXT.Opacity = 1.0;
    }

    /// <summary>
    /// Handles the PreviewMouseDown event of the UserControl control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs" /> instance containing the event data.</param>
    private void UserControl_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
    }
  }
}
