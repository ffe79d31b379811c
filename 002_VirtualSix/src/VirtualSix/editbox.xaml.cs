/*
 * Shows a single text value in a WPF text box named display and lets the user edit it in place
 * when EditType is Name or Value. Edit mode starts on F2 or a double-click and ends on F2, Tab,
 * Enter, Escape or loss of focus. When it ends, an edited non-empty text is reported through
 * evTextValueChanged with this control's Slot, and a cancelled or emptied edit puts back the text
 * saved on entry. Every TextChanged sets Dirty and the Text setter clears it, so only user typing
 * counts as an edit. Text can also arrive from ProcessStringData, and focus swaps the box colours
 * to a highlight and back.
 */
namespace VirtualSix {        
    public sealed partial class EditBox : System.Windows.Controls.UserControl {
        
        /// <summary>
        /// Matches the inner box to the control size and starts with no pending edit;
        /// UserControl_SizeChanged keeps the sizes in step afterwards.
        /// </summary>
        public EditBox() {
            this.InitializeComponent();
            display.Width = Width;
            display.Height = Height;
            this.Dirty = false;
        }
        
        /// <summary>
        /// Defaults to None, which keeps EditMode from ever turning on; each change recolours the
        /// text through OnEditTypeChanged.
        /// </summary>
        public static readonly System.Windows.DependencyProperty EditTypeProperty = System.Windows.DependencyProperty.Register("EditType", typeof(EEditType), typeof(EditBox), new System.Windows.FrameworkPropertyMetadata(EEditType.None, new System.Windows.PropertyChangedCallback(OnEditTypeChanged)));
        
        /// <summary>
        /// Passed back in TextValueChangedEventArgs so a listener can tell which box was edited.
        /// </summary>
        private ushort slot;
        
        /// <summary>
        /// Escape sets this just before leaving edit mode, so the EditMode setter restores the old
        /// text instead of reporting it; entering edit mode clears it again.
        /// </summary>
        private bool m_bCancelling;
        
        /// <summary>
        /// Guards saveDisplayColours so the original brushes are captured once per focus. Without
        /// it, when both GotFocus and GotKeyboardFocus fire, the highlight brushes would overwrite
        /// the saved originals.
        /// </summary>
        private bool m_bColoursSaved;
        
        private bool m_bDirty;
        
        private bool m_bEditMode;
        
        private System.Windows.Media.Brush m_brOldBackground;
        
        private System.Windows.Media.Brush m_brOldForeground;
        
        /// <summary>
        /// Snapshot of the text taken on entering edit mode, used to undo a cancelled or emptied
        /// edit.
        /// </summary>
        private string m_sPrevText;
        
        /// <summary>
        /// Holds one string per eDispString index from ProcessStringData; only entry 11 is ever
        /// shown.
        /// </summary>
        private string[] textarray = new string[12];
        
        public event System.EventHandler<System.EventArgs> evTabPressed;
        
        public event System.EventHandler<TextValueChangedEventArgs> evTextValueChanged;
        
        public bool Cancelling {
            get {
                return this.m_bCancelling;
            }
            set {
                this.m_bCancelling = value;
            }
        }
        
        public bool Dirty {
            get {
                return this.m_bDirty;
            }
            set {
                this.m_bDirty = value;
            }
        }
        
        public bool EditMode {
            get {
                return this.m_bEditMode;
            }
            set {
                // A repeated set with the same value does nothing, so the several exit paths
                // (keys, both focus-loss events) report an edit at most once.
                if ((this.m_bEditMode != value)) {
                    // For any other EditType the request is ignored and the box stays read-only.
                    if (((this.EditType == EEditType.Name) 
                                || (this.EditType == EEditType.Value))) {
                        this.m_bEditMode = value;
                        this.display.IsReadOnly = (this.m_bEditMode != true);
                        if (this.m_bEditMode) {
                            this.m_sPrevText = this.display.Text;
                            // Selecting everything lets the first keystroke replace the whole old
                            // value.
                            this.display.SelectAll();
                            this.m_bCancelling = false;
                        }
                        else {
                            try {
                                // In this branch value is false, so this is Select(0, 0), which
                                // drops the SelectAll selection and leaves the caret at the start.
                                this.display.Select(value ? 1 : 0, value ? 1 : 0);
                                // Nothing is reported or restored unless a listener is attached
                                // and the text changed since edit mode began.
                                if (((this.evTextValueChanged != null) 
                                            && (this.m_bDirty == true))) {
                                    if ((this.m_bCancelling == false)) {
                                        // An empty edit is not reported; the box falls back to the
                                        // saved text.
                                        if ((this.display.Text.Length > 0)) {
                                            this.evTextValueChanged(null, new TextValueChangedEventArgs(this.slot, this.display.Text));
                                        }
                                        else {
                                            this.display.Text = this.m_sPrevText;
                                        }
                                    }
                                    else {
                                        this.display.Text = this.m_sPrevText;
                                    }
                                    // Restoring m_sPrevText above fires TextChanged and sets Dirty
                                    // again, so it is cleared last.
                                    this.m_bDirty = false;
                                }
                            }
                            catch (System.NullReferenceException) {
                            }
                        }
                    }
                }
            }
        }
        
        public EEditType EditType {
            get {
                return ((EEditType)(this.GetValue(EditTypeProperty)));
            }
            set {
                this.SetValue(EditTypeProperty, ((EEditType)(value)));
            }
        }
        
        public string PrevText {
            get {
                return this.m_sPrevText;
            }
            set {
                this.m_sPrevText = value;
            }
        }
        
        public ushort Slot {
            get {
                return this.slot;
            }
            set {
                this.slot = value;
            }
        }
        
        public string Text {
            get {
                return this.display.Text;
            }
            // Replaces the box contents, then clears the Dirty flag that TextChanged just set, so
            // programmatic text is not mistaken for a user edit.
            set {
                this.display.Text = value;
                this.Dirty = false;
            }
        }
        
        public double DispFontSize {
            get {
                return this.display.FontSize;
            }
            set {
                this.display.FontSize = value;
            }
        }
        
        /// <summary>
        /// The top byte of e.index picks the group and bits 8 to 15 pick the eDispString slot; for
        /// example, an index of 0x01020300 gives group 1 and slot 3. Data for any group other than
        /// DISPLAY_STRING is ignored.
        /// </summary>
        public void ProcessStringData(object sender, VCommon.StringIndexEventArgs e) {
            eParameterGroup group = ((eParameterGroup)((e.index >> 24)));
            switch (group) {
                case eParameterGroup.DISPLAY_STRING:
                    this.displayString(e.data, ((eDispString)(((e.index 
                                        & 65280) 
                                        >> 8))));
                    break;
                default:
                    break;
            }
        }
        
        private static void OnEditTypeChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
            EditBox c = ((EditBox)(obj));
            c.setDisplayForeground();
        }
        
        private void UserControl_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e) {
            display.Width = Width;
            display.Height = Height;
        }
        
        /// <summary>
        /// disp must lie in 0 to 11 to fit textarray. The box is refreshed from entry 11 on every
        /// call, so strings for other slots are stored but not displayed, and the Text setter keeps
        /// the update from counting as an edit.
        /// </summary>
        private void displayString(string data, eDispString disp) {
            this.textarray[((int)(disp))] = data;
            this.Text = this.textarray[11];
        }
        
        private void display_GotFocus(object sender, System.Windows.RoutedEventArgs e) {
            this.gotFocus();
        }
        
        private void display_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
            this.gotFocus();
        }
        
        private void display_LostFocus(object sender, System.Windows.RoutedEventArgs e) {
            this.lostFocus();
        }
        
        private void display_LostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
            this.lostFocus();
        }
        
        /// <summary>
        /// Preview handling sees keys before the text box does. The key is never marked handled, so
        /// Tab still moves focus after evTabPressed, and Enter and Escape still reach the box.
        /// </summary>
        private void display_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            switch (e.Key) {
                case System.Windows.Input.Key.F2:
                    this.EditMode = (this.EditMode != true);
                    break;
                case System.Windows.Input.Key.Tab:
                    this.EditMode = false;
                    if ((this.evTabPressed != null)) {
                        // Raised after leaving edit mode, so any commit has already been reported;
                        // the sender is this control.
                        this.evTabPressed(this, e);
                    }
                    break;
                case System.Windows.Input.Key.Enter:
                    this.EditMode = false;
                    break;
                case System.Windows.Input.Key.Escape:
                    // Must be set before EditMode turns off, because the setter reads it to choose
                    // between reporting and restoring.
                    this.m_bCancelling = true;
                    this.EditMode = false;
                    break;
                default:
                    break;
            }
        }
        
        private void display_PreviewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            this.EditMode = true;
        }
        
        private void display_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) {
            this.Dirty = true;
        }
        
        /// <summary>
        /// Wired to both GotFocus and GotKeyboardFocus; the saved-colours flag keeps the second
        /// call from saving the highlight brushes as the originals. The highlight is white text on
        /// opaque dark blue.
        /// </summary>
        private void gotFocus() {
            if ((this.m_bColoursSaved == false)) {
                this.saveDisplayColours();
            }
            this.display.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
            this.display.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 25, 25, 63));
        }
        
        /// <summary>
        /// Restores the saved brushes and ends edit mode, which commits or restores the text as the
        /// EditMode setter decides. A second call from the other lost-focus event finds EditMode
        /// already false and reports nothing.
        /// </summary>
        private void lostFocus() {
            this.restoreDisplayColours();
            this.EditMode = false;
        }
        
        private void restoreDisplayColours() {
            this.display.Foreground = this.m_brOldForeground;
            this.display.Background = this.m_brOldBackground;
            this.m_bColoursSaved = false;
        }
        
        private void saveDisplayColours() {
            this.m_brOldForeground = this.display.Foreground;
            this.m_brOldBackground = this.display.Background;
            this.m_bColoursSaved = true;
        }
        
        /// <summary>
        /// Name text uses the col_GREEN resource and Value text uses col_ORANGE; other types keep
        /// the current foreground. Focus swaps these brushes out and restores them afterwards.
        /// </summary>
        private void setDisplayForeground() {
            switch (this.EditType) {
                case EEditType.Name:
                    this.display.Foreground = ((System.Windows.Media.SolidColorBrush)(this.TryFindResource("col_GREEN")));
                    break;
                case EEditType.Value:
                    this.display.Foreground = ((System.Windows.Media.SolidColorBrush)(this.TryFindResource("col_ORANGE")));
                    break;
                default:
                    break;
            }
        }
    }
    
    /// <summary>
    /// Payload of evTextValueChanged: the edited box's Slot and its new text, which EditBox raises
    /// only when non-empty.
    /// </summary>
    public class TextValueChangedEventArgs : System.EventArgs {
        
        private ushort slot;
        
        private string text;
        
        public TextValueChangedEventArgs(ushort slot, string text) {
            this.slot = slot;
            this.text = text;
        }
        
        public ushort Slot {
            get {
                return this.slot;
            }
            set {
                this.slot = value;
            }
        }
        
        public string Text {
            get {
                return this.text;
            }
            set {
                this.text = value;
            }
        }
    }
}
