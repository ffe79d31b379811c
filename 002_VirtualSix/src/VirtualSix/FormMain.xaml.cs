/*
 * Hosts the main window of a virtual mixing-console application. It restores or defaults its own
 * geometry and shows a splash image. After loading, it waits on a short timer, asks for a console
 * type, builds the console view and starts the mixer core in two stages separated by a timer.
 * Start-up checkpoint events from VirtualSiInterface drive the progress display; on completion
 * they load any command-line show file, may open the test harness and reapply the saved dock
 * layout. Ribbon commands zoom the console view, open SandDock panels identified by fixed GUIDs,
 * edit the focused EditBox through the clipboard, and load or save shows through ConDb. A
 * NormalExit setting is cleared at start-up and set again only on an orderly close, so an abnormal
 * end is detected on the next run.
 */
using Divelements.SandDock;
using Microsoft.Win32;
using Microsoft.Windows.Controls.Ribbon;
using MHxD;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using VirtualSix.Properties;
using DataFormats = System.Windows.DataFormats;
using FileMode = System.IO.FileMode;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using SystemColors = System.Windows.SystemColors;
using SystemParameters = System.Windows.SystemParameters;
using VerticalAlignment = System.Windows.VerticalAlignment;

namespace VirtualSix
{
    /// <summary>
    ///   Interaction logic for FormMain.xaml
    /// </summary>
    [Serializable]
    public sealed partial class FormMain : INotifyPropertyChanged
    {
        #region Private Constants

        /// <summary>
        /// Target outer size used by DevScaleWindow1920Command; the window's border is subtracted
        /// twice from each dimension.
        /// </summary>
        private const int DefaultHighResScreenHeight = 1200;
        private const int DefaultHighResScreenWidth = 1920;
        /// <summary>
        /// Fractions of the primary screen used for the default window rectangle; on a 1920 by 1080
        /// screen they give Left 96, Top 86.4, Width 1728 and Height 864.
        /// </summary>
        private const double DefaultMainScreenHeightFactor = 0.8;
        private const double DefaultMainScreenLeftMarginFactor = 0.05;
        private const double DefaultMainScreenTopMarginFactor = 0.08;
        private const double DefaultMainScreenWidthFactor = 0.9;
        private const int DefaultNormalScreenHeight = 768;
        private const int DefaultNormalScreenWidth = 1280;
        /// <summary>
        /// Spot the touchscreen window is moved to by the Find Touchscreen and Touchscreen group
        /// commands, so it lands at a known place on the primary screen.
        /// </summary>
        private const int DefaultTouchscreenLeft = 100;
        private const int DefaultTouchscreenTop = 100;
        /// <summary>
        /// These GUIDs are the persistent identities of the dockable panels: the saved dock layout
        /// refers to panels by them, and SandDockDockSiteLoadWindow maps them back to newly built
        /// panels, so a changed value no longer matches a layout saved earlier.
        /// </summary>
        private const string GuidDocumentation = "74CB67DC-3242-4489-BEC1-7A3DA69AFC78"; //always unique!
        private const string GuidFatRemoteControl = "5699f951-5dec-4654-b054-f29ca8e021fa";
        private const string GuidIOModuleConfig = "0C56712A-DD9E-11DE-AA24-EAB955D89593"; //always unique!
        private const string GuidPatching = "E5576B90-206F-47A5-A86C-03FFE9286B97";
        private const string GuidTestHarness = "24b7bf5b-bf5c-4ec1-9d59-3c852b7f241d";
        private const string GuidTestLog = "d9fff788-6021-4c3d-a1cb-c30360dfde90"; //always unique!
        private const string GuidVirtual = "C00FB212-F803-4171-BFC1-86D40C945DB8"; //always unique!
        /// <summary>
        /// Number of steps in the taskbar progress scale; start-up checkpoints map to steps 1 to 9
        /// on it. It is also used as the start timer's 10 ms interval and the title refresher's 10
        /// s interval.
        /// </summary>
        private const int TaskbarProgressSegments = 10;

        #endregion Private Constants

        #region Private Enumerations

        /// <summary>
        /// Exit status written to the per-user VExitCode environment variable when the window
        /// closes.
        /// </summary>
        enum ExitCode
        {
            Success = 0,
            UnknownError = 1
        }

        #endregion Private Enumerations

        #region Private Static Fields

        /// <summary>
        ///   This class (a System.Windows.Window) must be instantiated once at application startup. (It's done in this way for better handling the
        ///   complexity of shut-down dependencies, and also multiple main windows.) Therefore static class members are used for data required by
        ///   this form before its creation and/or accessed by this form during and after its creation.
        /// </summary>
        private static FormMain myForm;

        #endregion Private Static Fields

        #region Private Fields

        /// <summary>
        /// Enable flags read by OnCanExecuteCloseConsole and OnCanExecuteNewConsole; every
        /// assignment sets them to opposite values, so at most one of the two commands is enabled
        /// at a time.
        /// </summary>
        private bool closeConsoleCommandEnabled;
        /// <summary>
        /// Test harness panel cached by ShowTestHarness so it is built only once.
        /// </summary>
        private DockableWindow dockableTestHarness;
        /// <summary>
        /// Last floating position and size of the fat channel remote control panel, copied in by
        /// its Unloaded handler; while null, the panel opens 750 wide by 40% of the screen height.
        /// </summary>
        private double? fatRemoteControlHeight;
        private Point? fatRemoteControlPos;
        private double? fatRemoteControlWidth;
        /// <summary>
        /// While true, FormMain_SizeChanged calls FitToWindow on every resize; set by the fit
        /// button and cleared by the 100% button.
        /// </summary>
        private bool fitToWindowFlag;
        /// <summary>
        /// Guards FormMain_Loaded, because WPF can raise Loaded more than once for the same
        /// element.
        /// </summary>
        private bool formMainLoaded;

        /// <summary>
        /// Registry answer cached by the constructor and read again in CreateVirtualConsole, so
        /// both splashes obey the same setting.
        /// </summary>
        private bool hideSplash;
        /// <summary>
        /// Positions relative to borderZoomable, kept up to date by the lambdas at the end of the
        /// constructor; lastMouseDownPos goes back to (0,0) when the left button is released.
        /// </summary>
        private Point lastMouseDownPos;
        private Point lastMousePos;
        private ListBox listBoxSystemTestLog;
        /// <summary>
        /// Floating size recorded by the IO module config panel's Unloaded handler; the test log
        /// panels also size themselves from these values when set.
        /// </summary>
        private double? moduleConfigHeight;
        private Point? moduleConfigPos;
        private double? moduleConfigWidth;
        /// <summary>
        /// Starts true so a console can be created before any has been run.
        /// </summary>
        private bool newConsoleCommandEnabled = true;
        private bool panAndZoomVirtualLoaded;
        /// <summary>
        /// Shift-drag scrolling state: OnPreviewMouseMove derives scrollTarget from the start point
        /// and start offset while the mouse is captured.
        /// </summary>
        private Point scrollStartOffset;
        private Point scrollStartPoint;
        private Point scrollTarget;
        /// <summary>
        /// Two separate splashes: splashScreen is the image shown from the constructor until
        /// Start_Tick closes it, and splashWindow is the WindowSplash shown while a console is
        /// created or as the About box.
        /// </summary>
        private SplashScreen splashScreen;
        private WindowSplash splashWindow;
        /// <summary>
        /// Backing field for StatusLabelText, which the XAML reaches through DataContext = this.
        /// </summary>
        private string statusLabelText;
        /// <summary>
        /// Floating size remembered from the last unload of the test harness panel; null means a
        /// default of 42% by 50% of the screen.
        /// </summary>
        private double? testHarnessHeight;
        private Point? testHarnessPos;
        private double? testHarnessWidth;
        private TestHarnessWindow testHarnessWindow;

        /// <summary>
        /// Timers that push work to a later dispatcher pass. Most are one-shot, since their
        /// handlers stop the timer first; timerTitleRefresher is left running and refreshes the
        /// title every 10 seconds.
        /// </summary>
        private DispatcherTimer timerClearProgress = new DispatcherTimer();
        private DispatcherTimer timerCreateVCPt2 = new DispatcherTimer();
        private DispatcherTimer timerPingConsole = new DispatcherTimer();
        private DispatcherTimer timerStartConsole = new DispatcherTimer();
        private DispatcherTimer timerTitleRefresher = new DispatcherTimer();
        /// <summary>
        /// Created anew by each ZoomToBay(Canvas, ...) call and driven through ZoomToBayPt2 and
        /// then ZoomToBayPt3.
        /// </summary>
        private DispatcherTimer timerZoom;
        private DispatcherTimer timerZoomToCentre = new DispatcherTimer();
        private DispatcherTimer timerZoomToFatChannel = new DispatcherTimer();
        private DispatcherTimer timerZoomToLeft = new DispatcherTimer();
        private DispatcherTimer timerZoomToPanel = new DispatcherTimer();
        private DispatcherTimer timerZoomToRight = new DispatcherTimer();
        /// <summary>
        /// Bay and size captured by ZoomToBay(Canvas, ...) for the later timer stages.
        /// </summary>
        private Canvas zoomBay;
        private double zoomHeight;
        private bool zoomMode;
        private double zoomWidth;
        /// <summary>
        /// Backing field for SandDockTestLogPanel; null until the first read of that property
        /// builds the panel.
        /// </summary>
        private DockableWindow _TestLogPanel;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        ///   This class (a System.Windows.Window) must be instantiated once at application startup. (It's done in this way for better handling
        ///   the complexity of shut-down dependencies, and also multiple main windows.)
        /// </summary>
        [System.Security.Permissions.EnvironmentPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand,
            Unrestricted = true)]
        public FormMain()
        {
            // double check in case someone else called this general entry point function of this DLL twice
            if (VirtualSiInterface.FastExit)
                return;
            // Reads the flag left by the previous run, then clears and saves it at once.
            // FormMain_Closing sets it back to true only on an orderly exit, so if this process
            // ends any other way, the next start sees false and treats the last run as abnormal.
            VirtualSiInterface.NormalExit = Settings.Default.NormalExit;
            Settings.Default.NormalExit = false;
            Settings.Default.Save();
            //delete contents of temp folder
            if (!VirtualSiInterface.NormalExit && IsDeleteTempData())
            {
                //get temp folder
                string path = Path.GetTempPath() + @"Pellenor";
                // Delete is recursive, so the folder goes as well as its contents; a missing
                // folder or a locked file throws, and the catch lets start-up carry on.
                try
                {
                    //delete what's in temp folder
                    var tdi = new DirectoryInfo(path);
                    tdi.Delete(recursive: true);
                }
                catch (Exception)
                {
                    //something went wrong deleting temp folder contents :( nevermind
                }
            }
            DataContext = this; //needed for binding/updating as per INotifyPropertChange stuff
            // Create and show the splash screen
            hideSplash = CheckForHideSplash();
            // A HideSplash value of 1 in the registry suppresses both this image splash and the
            // WindowSplash shown during console creation.
            if (!hideSplash)
            {
                splashScreen = new SplashScreen(@"Images\splash1.png");
                splashScreen.Show(autoClose: false);
            }
            VirtualSiInterface.FormMain = this;
            // this call is important to make the addon ribbon tabs visible
            InitializeComponent();
            // Start-up continues in FormMain_Loaded, which defers console creation to a timer so
            // that the window is shown first.
            Loaded += FormMain_Loaded;
            panAndZoomVirtual.Loaded += PanAndZoomVirtual_Loaded;
            // The saved dock layout is reapplied only after a normal previous exit; the
            // default-geometry branch below can clear this flag again.
            RestorePanels = VirtualSiInterface.NormalExit;
            //this subscribes the application to the status changed event
            VirtualSiInterface.EventStatusChanged += VirtualSiInterface_eventStatusChanged;

            // merge a special SandDock resource dictionary
            var resourceDictionary = new ResourceDictionary();
            // Merged into the application-wide resources, so the styles apply to every window and
            // not just to this one.
            resourceDictionary.Source = new Uri("BlendSandDockStyle.xaml", UriKind.Relative);
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            UpdateTitleBar();
            // The version part is built from literals, so the line reads " 2.0 build 3 (" followed
            // by the assembly version and ") started.".
            EventLogger.Log(EventLogger.AssemblyCompany + " " + EventLogger.AssemblyProduct + string.Format(System.Globalization.CultureInfo.CurrentCulture, " {0} {1} ({2})", "" + 2 + "." + 0, "build " + 3, EventLogger.AssemblyVersion) + " started.");
            myForm = this;
            double left = SystemParameters.PrimaryScreenWidth * DefaultMainScreenLeftMarginFactor;
            double top = SystemParameters.PrimaryScreenHeight * DefaultMainScreenTopMarginFactor;
            double width = SystemParameters.PrimaryScreenWidth * DefaultMainScreenWidthFactor;
            double height = SystemParameters.PrimaryScreenHeight * DefaultMainScreenHeightFactor;
            WindowState windowState = WindowState.Normal;
            // Holding left Ctrl at start-up, or an abnormal last exit, forces the default
            // rectangle and a normal window state and turns off panel restore, ignoring whatever
            // geometry was saved.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || !VirtualSiInterface.NormalExit)
            {
                Left = left;
                Top = top;
                Width = width;
                Height = height;
                FavourDisplayQuality = true;
                WindowState = windowState;
                RestorePanels = false;
            }
            else
            {
                try
                {
                    // Saved values below zero fall back to the defaults; height must be strictly
                    // positive, while zero is accepted for the others. The saved window state
                    // integer is cast straight to WindowState.
                    Left = (Settings.Default.ApplicationLeft >= 0) ? Settings.Default.ApplicationLeft : left;
                    Top = (Settings.Default.ApplicationTop >= 0) ? Settings.Default.ApplicationTop : top;
                    Width = (Settings.Default.ApplicationWidth >= 0) ? Settings.Default.ApplicationWidth : width;
                    Height = (Settings.Default.ApplicationHeight > 0) ? Settings.Default.ApplicationHeight : height;
                    WindowState = (WindowState)Settings.Default.ApplicationWindowState;
                }
                catch (NullReferenceException)
                {
                    //Settings.Default.ApplicationLeft etc. might not be initialised (bug manifest after first clean build of project)
                    Left = left;
                    Top = top;
                    Width = width;
                    Height = height;
                    FavourDisplayQuality = true;
                    WindowState = windowState;
                }
            }
            // These handlers only record pointer positions relative to borderZoomable;
            // BorderZoomable_PreviewMouseWheel reads them.
            MouseMove += (sender, e) => { lastMousePos = e.GetPosition(borderZoomable); };
            MouseLeftButtonUp += delegate { lastMouseDownPos = new Point(); };
            MouseLeftButtonDown += (sender, e) => { lastMouseDownPos = e.GetPosition(borderZoomable); };
        }

        #endregion Public Constructors

        #region Public Events

        /// <summary>
        /// Raised by OnPropertyChanged; the bindings set up through DataContext = this listen to
        /// it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Public Events

        #region Public Properties

        /// <summary>
        /// Every access returns the ConDb singleton, so the new, open and save show commands all
        /// act on the same database.
        /// </summary>
        public static ConDb ConsoleDb
        {
            get { return ConDb.Instance; }
        }

        /// <summary>
        ///   Note: Static class members are used to extend and complete the application setting/startup of
        ///   this form before its creation and/or accessed by this form during and after its creation.
        /// </summary>
        public static EditBox EditBoxFocused { get; set; }

        /// <summary>
        /// Set true whenever the default geometry is applied and by the display-quality command;
        /// the display-speed command sets it false.
        /// </summary>
        public bool FavourDisplayQuality { get; private set; }
        /// <summary>
        /// Together with NormalExit, decides whether the saved dock layout is applied once start-up
        /// completes.
        /// </summary>
        public bool RestorePanels { get; private set; }

        /// <summary>
        /// Builds the test log panel on first read and caches it. It floats at one third of the
        /// screen height, and its ListBox is also kept in listBoxSystemTestLog for
        /// TestMessgeDisplay. Without a recorded module config size it is 40% of the screen each
        /// way, for example 768 by 432 on 1920 by 1080.
        /// </summary>
        public DockableWindow SandDockTestLogPanel
        {
            get
            {
                if (_TestLogPanel == null)
                {
                    listBoxSystemTestLog = new ListBox();
                    var result = new DockableWindow();
                    result.FloatingLocation = moduleConfigPos;
                    result.FloatingLocation = new Point(0, SystemParameters.PrimaryScreenHeight / 3);
                    result.FloatingSize = new Size(moduleConfigWidth ?? SystemParameters.PrimaryScreenWidth * 0.4,
                        moduleConfigHeight ?? SystemParameters.PrimaryScreenHeight * 0.4);
                    result.Name = "TestLog";
                    result.Title = "Test Log";
                    result.Child = listBoxSystemTestLog;
                    result.Guid = new Guid(GuidTestLog);
                    _TestLogPanel = result;
                }
                return _TestLogPanel;
            }
            private set { _TestLogPanel = value; }
        }

        /// <summary>
        /// Console built by ConsoleFactory in CreateVirtualConsole; null until then, so the zoom
        /// commands that read its panels depend on a console having been created.
        /// </summary>
        public VirtualConsole VC { get; private set; }

        #endregion Public Properties

        #region Private Properties

        /// <summary>
        /// Each set raises PropertyChanged even when the text is unchanged, so the bound status
        /// label is refreshed every time.
        /// </summary>
        public string StatusLabelText
        {
            get { return statusLabelText; }
            set
            {
                statusLabelText = value;
                OnPropertyChanged(new PropertyChangedEventArgs("StatusLabelText"));
            }
        }

        /// <summary>
        /// Turning zoom mode on loads the Zoom.cur resource as the cursor; turning it off restores
        /// the arrow and unchecks the ribbon toggle so the button matches the state. The left and
        /// right click handlers zoom only while this is true.
        /// </summary>
        private bool ZoomMode
        {
            get { return zoomMode; }
            set
            {
                zoomMode = value;
                if (zoomMode)
                {
                    // set cursor
                    var cursorStreamInfo = Application.GetResourceStream(new Uri(@"Images/Zoom.cur", UriKind.Relative));
                    Cursor = new Cursor(cursorStreamInfo.Stream);
                }
                else
                {
                    // restore cursor
                    Cursor = Cursors.Arrow;
                    ButtonZoomMode.IsChecked = false;
                }
            }
        }

        #endregion Private Properties

        #region Public Methods

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// The first call builds and floats the test log panel through the property getter, which
        /// also creates listBoxSystemTestLog; later calls only append a line to the list.
        /// </summary>
        public void TestMessgeDisplay(string trace)
        {
            if (_TestLogPanel == null)
            {
                SandDockShowDockableWindow(SandDockTestLogPanel);
            }
            listBoxSystemTestLog.Items.Add(trace);
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Only forwards to the base class; BorderZoomable_PreviewMouseDown calls it explicitly
        /// before its own handling.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
        }

        /// <summary>
        /// While Shift is held and the mouse is captured, works out the scroll position the drag
        /// asks for: the start offset plus how far the pointer has moved back from the start point.
        /// A start of (100,100) with offset (0,0) and a pointer at (80,90) gives a target of
        /// (20,10).
        /// </summary>
        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                if (IsMouseCaptured)
                {
                    Point currentMousePosition = e.GetPosition(this);
                    // Determine the new amount to scroll.
                    var delta = new Point(scrollStartPoint.X - currentMousePosition.X,
                        scrollStartPoint.Y - currentMousePosition.Y);
                    scrollTarget.X = scrollStartOffset.X + delta.X;
                    scrollTarget.Y = scrollStartOffset.Y + delta.Y;
                }
            }
            base.OnPreviewMouseMove(e);
        }

        /// <summary>
        /// Releasing a mouse button with Shift held ends the capture that shift-drag scrolling
        /// depends on.
        /// </summary>
        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                if (IsMouseCaptured)
                {
                    ReleaseMouseCapture();
                }
            }
            base.OnPreviewMouseUp(e);
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Reads the per-user AllowTestHarness registry value, and only a value of 1 allows the
        /// harness. A missing key makes the null key throw, and a missing value makes the boxed
        /// false default fail the int cast; both land in the empty catch and give false.
        /// </summary>
        private bool AllowTestHarness()
        {
            bool result = false;
            try
            {
                using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\Talvitra Pro\Pellenor\VirtualSi"))
                {
                    int resultInt = (int)regKey.GetValue("AllowTestHarness", result);
                    result = resultInt == 1 ? true : false;
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Marks every wheel event over the border as handled, so it goes no further up the element
        /// tree.
        /// </summary>
        private void BorderZoomable_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
            return;
        }

        /// <summary>
        /// Ctrl with a middle click moves the render transform origin to the clicked point, given
        /// as fractions of the border's size: a click at (200,150) on an 800 by 600 border gives
        /// (0.25,0.25).
        /// </summary>
        private void BorderZoomable_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            OnPreviewMouseDown(e);
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (e.MiddleButton == MouseButtonState.Pressed)
                {
                    Point originPos = e.GetPosition(borderZoomable);
                    borderZoomable.RenderTransformOrigin = new Point(originPos.X / borderZoomable.ActualWidth,
                        originPos.Y / borderZoomable.ActualHeight);
                    Console.WriteLine("origin set to " + borderZoomable.RenderTransformOrigin);
                }
            }
        }

        /// <summary>
        /// Builds a translation from the last left-button-down point to the pointer and, with Ctrl
        /// held, groups it with a scale centred on the last recorded mouse position.
        /// </summary>
        private void BorderZoomable_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            OnPreviewMouseWheel(e);
            Transform trans = new TranslateTransform();
            ((TranslateTransform)trans).X = e.GetPosition(this).X - lastMouseDownPos.X;
            ((TranslateTransform)trans).Y = e.GetPosition(this).Y - lastMouseDownPos.Y;
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                var group = new TransformGroup();
                var scale = new ScaleTransform();
                scale.CenterY = lastMousePos.Y;
                scale.CenterX = lastMousePos.X;
                group.Children.Add(scale);
                group.Children.Add(trans);
                trans = group;
            }
        }

        /// <summary>
        /// Clearing the flag stops FormMain_SizeChanged from refitting on each resize.
        /// </summary>
        private void ButtonConsoleSize100_Click(object sender, RoutedEventArgs e)
        {
            fitToWindowFlag = false;
        }

        /// <summary>
        /// Asks WPF to scroll the console view's root element into view within any scrolling
        /// ancestor; does nothing when no console view is set.
        /// </summary>
        private void ButtonFindPanel_Click(object sender, RoutedEventArgs e)
        {
            var userControl = borderZoomable.Child as FrameworkElement;
            if (userControl != null)
                userControl.BringIntoView();
        }

        private void ButtonFindTouchscreen_Click(object sender, RoutedEventArgs e)
        {
            // We need to find the Touchscreen - the easiest and most efficient way is to move the touchscreen
            VirtualSiInterface.Touchscreen.Left = DefaultTouchscreenLeft;
            VirtualSiInterface.Touchscreen.Top = DefaultTouchscreenTop;
        }

        /// <summary>
        /// Sets the flag so later resizes refit too, then fits once straight away.
        /// </summary>
        private void ButtonFitToWindow_Click(object sender, RoutedEventArgs e)
        {
            fitToWindowFlag = true;
            FitToWindow();
        }

        private void ButtonOptions_Click(object sender, RoutedEventArgs e)
        {
            var optionWindow = new WindowOptions();
            optionWindow.ShowDialog();
        }

        /// <summary>
        /// Same registry read as AllowTestHarness but for HideSplash: only 1 hides the splash, and
        /// any error gives false, so the splash is shown.
        /// </summary>
        private bool CheckForHideSplash()
        {
            bool result = false;
            try
            {
                using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\Talvitra Pro\Pellenor\VirtualSi"))
                {
                    int resultInt = (int)regKey.GetValue("HideSplash", result);
                    result = resultInt == 1 ? true : false;
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Copies the selected text of the focused edit box, or all of its text when nothing is
        /// selected; with no focused box it does nothing.
        /// </summary>
        private void ClipboardCopyCommand(object target, ExecutedRoutedEventArgs args)
        {
            if (EditBoxFocused != null)
            {
                if (EditBoxFocused.display.SelectedText == string.Empty)
                {
                    Clipboard.SetText(EditBoxFocused.Text);
                    return;
                }
                Clipboard.SetText(EditBoxFocused.display.SelectedText);
            }
        }

        /// <summary>
        /// Edit mode is switched on around the change and off after it; the box is marked dirty
        /// even when nothing was selected and so nothing was cut.
        /// </summary>
        private void ClipboardCutCommand(object target, ExecutedRoutedEventArgs args)
        {
            if (EditBoxFocused != null)
            {
                EditBoxFocused.EditMode = true;
                if (EditBoxFocused.display.SelectedText != string.Empty)
                {
                    Clipboard.SetText(EditBoxFocused.display.SelectedText);
                    EditBoxFocused.display.SelectedText = string.Empty;
                }
                EditBoxFocused.Dirty = true;
                EditBoxFocused.EditMode = false;
                return;
            }
        }

        /// <summary>
        /// Returns early when the clipboard holds no text or no box has focus; otherwise the
        /// focused box's selection is replaced with the clipboard text inside the same edit-mode
        /// bracket as cut.
        /// </summary>
        private void ClipboardPasteCommand(object target, ExecutedRoutedEventArgs args)
        {
            if (!Clipboard.ContainsText() || EditBoxFocused == null) return;
            EditBoxFocused.EditMode = true;
            EditBoxFocused.display.SelectedText = Clipboard.GetText();
            EditBoxFocused.Dirty = true;
            EditBoxFocused.EditMode = false;
            return;
        }

        /// <summary>
        /// Ignored while no console type is set. Shuts down the comms instance, drops the console
        /// view and clears ConsoleType, so that NewConsoleCommand, which returns early while a type
        /// is set, can run again; the enable flags are swapped back to match.
        /// </summary>
        private void CloseConsoleCommand(object target, ExecutedRoutedEventArgs args)
        {
            if (VirtualSiInterface.ConsoleType == null)
                return;
            Cursor = Cursors.Wait;
            VirtualSiInterface.IStratComms.Shutdown(VirtualSiInterface.ConsoleInstance);
            borderZoomable.Child = null;
            VirtualSiInterface.ConsoleType = null;
            closeConsoleCommandEnabled = false;
            newConsoleCommandEnabled = true;
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// First stage of console start-up: it shows progress, builds the console through
        /// ConsoleFactory, shows the splash window unless hidden, creates a touchscreen owned by
        /// this window and places the console view according to its type. The mixer core is started
        /// 3.5 seconds later by CreateVirtualConsolePt2 on a fresh one-shot timer, and the wait
        /// cursor stays on until then.
        /// </summary>
        private void CreateVirtualConsole(eConsoleTypes? consoleType)
        {
            StatusLabelText = "Creating virtual console...";
            EventLogger.Log(StatusLabelText);
            progressBar.Visibility = Visibility.Visible;
            progressBar.Value = 1;

            VC = ConsoleFactory.CreateConsole(consoleType);
            if (!hideSplash)
            {
                splashWindow = new WindowSplash(false);
                splashWindow.Show();
            }
            VirtualSiInterface.Touchscreen = VirtualSiInterface.IStratComms.CreateTouchscreen();
            VirtualSiInterface.Touchscreen.Owner = this;
            Cursor = Cursors.Wait;
            switch (consoleType)
            {
                // MHXD_TYPE_1 is also zoomed to the whole console at once; types 2 and 3 are
                // placed at their natural size.
                case eConsoleTypes.MHXD_TYPE_1:
                    borderZoomable.Child = VC.UserControlConsole;
                    ZoomToDeskVirtual();
                    break;

                case eConsoleTypes.MHXD_TYPE_2:
                case eConsoleTypes.MHXD_TYPE_3:
                    borderZoomable.Child = VC.UserControlConsole;
                    break;

                // The three fader-count types are scaled by a Viewbox to fit the border, and the
                // Panels group is taken off the Home tab for them.
                case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_16_FADER:
                case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_24_FADER:
                case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_32_FADER:
                    var viewBox = new Viewbox();
                    viewBox.Child = VC.UserControlConsole;
                    borderZoomable.Child = viewBox;
                    HomeTab.Groups.Remove(PanelsGroup);
                    break;

                // Any other value, null included, leaves the border empty but still schedules the
                // second stage.
                default:
                    break;
            }
            timerCreateVCPt2 = new DispatcherTimer();
            timerCreateVCPt2.Interval = new TimeSpan(0, 0, 0, 0, 3500);
            timerCreateVCPt2.Tick += CreateVirtualConsolePt2; ;
            timerCreateVCPt2.Start();
        }

        /// <summary>
        /// Runs once: the timer is stopped, unhooked and dropped before any work. The Forms panel
        /// that hosts the mixer core is taken from the touchscreen, whose concrete type is chosen
        /// by which comms implementation is active, and the cast throws if the two do not match.
        /// The close and new console commands are swapped only after StartVirtualConsole returns.
        /// </summary>
        private void CreateVirtualConsolePt2(object sender, EventArgs e)
        {
            timerCreateVCPt2.Stop();
            timerCreateVCPt2.Tick -= CreateVirtualConsolePt2;
            timerCreateVCPt2 = null;
            StratRes.iGUI.SetTaskbarProgressValue(1, TaskbarProgressSegments);
            EventLogger.Log("starting mixer core...");
            System.Windows.Forms.Panel panel;
            if (VirtualSiInterface.IStratComms is StratCommsSi)
            {
                panel = ((Touchscreen)VirtualSiInterface.Touchscreen).panel;
            }
            else
            {
                panel = ((ZenleLixTouchscreen)VirtualSiInterface.Touchscreen).panel;
            }
            VirtualSiInterface.StartVirtualConsole(this, panel);
            EventLogger.Log("started mixer core ok.");
            closeConsoleCommandEnabled = true;
            newConsoleCommandEnabled = false;
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Shows the touchscreen, then clicks the switch named by the comms object's cue list
        /// string.
        /// </summary>
        private void CuelistCommand(object target, ExecutedRoutedEventArgs args)
        {
            VirtualSiInterface.ShowTouchscreen();
            VirtualSiInterface.ClickButton(VirtualSiInterface.IStratComms.CueListSwString);
        }

        /// <summary>
        /// Cue next, recall and store are sent only while connected; otherwise the command does
        /// nothing.
        /// </summary>
        private void CueNextCommand(object target, ExecutedRoutedEventArgs args)
        {
            if (VirtualSiInterface.IStratComms.ConnectedToHCA)
                VirtualSiInterface.ClickButton(VirtualSiInterface.IStratComms.NextSwString);
        }

        private void CueRecallCommand(object target, ExecutedRoutedEventArgs args)
        {
            if (VirtualSiInterface.IStratComms.ConnectedToHCA)
                VirtualSiInterface.ClickButton(VirtualSiInterface.IStratComms.RecallSwString);
        }

        private void CueStoreCommand(object target, ExecutedRoutedEventArgs args)
        {
            if (VirtualSiInterface.IStratComms.ConnectedToHCA)
                VirtualSiInterface.ClickButton(VirtualSiInterface.IStratComms.StoreSwString);
        }

        /// <summary>
        /// Sizes the window so that, with its border counted twice, it matches a 1920 by 1200
        /// screen, and moves it to the top-left corner; a 4 pixel border gives 1912 by 1192.
        /// </summary>
        private void DevScaleWindow1920Command(object target, ExecutedRoutedEventArgs args)
        {
            Width = DefaultHighResScreenWidth - BorderThickness.Left * 2;
            Height = DefaultHighResScreenHeight - BorderThickness.Top * 2;
            Left = 0;
            Top = 0;
        }

        /// <summary>
        ///   Common code in all executed handlers to do the zooming
        /// </summary>
        private void DoZoom(object target, ExecutedRoutedEventArgs args, double deltaZoom)
        {
            // With no active pan-and-zoom viewer nothing happens. The console view zooms about the
            // centre of the console panel's rendered size; any other viewer zooms about the centre
            // of its content's declared Width and Height.
            PanAndZoomViewer ZoomedControl = GetActivePanZoomViewer();
            if (ZoomedControl == null)
            {
                return;
            }
            if (ZoomedControl == panAndZoomVirtual)
            {
                panAndZoomVirtual.DoZoom(deltaZoom, new Point((VC.PanelConsole.ActualWidth / 2),
                    (VC.PanelConsole.ActualHeight / 2)));
            }
            else
            {
                var content = (FrameworkElement)ZoomedControl.Content;
                ZoomedControl.DoZoom(deltaZoom, new Point((content.Width / 2), (content.Height / 2)));
            }
        }

        private void ExitCommand(object target, ExecutedRoutedEventArgs args)
        {
            Close();
        }

        private void FitToWindow()
        {
        }

        /// <summary>
        /// On an interactive close with a running console, Cancel keeps the window open, Yes
        /// exports the show and keeps the window open if the export fails, and No closes without
        /// saving.
        /// </summary>
        private void FormMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // if the VirtualSi.ACC is calling us then we don't want user dialogs
            if (!VirtualSiInterface.FastExit && Application.Current.Properties["Quiet"] == null)
            {
                if (VirtualSiInterface.ConsoleRunning)
                {
                    MessageBoxResult result = StratRes.iGUI.SCMessageBox(
                        "Do you want to save changes to your show?", EventLogger.AssemblyTitle,
                        MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes, "");
                    if (result == MessageBoxResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                    if (result == MessageBoxResult.Yes)
                    {
                        if (VirtualSiInterface.IStratComms.ExportShow() != VCommon.HAL.DBErrcode.DB_ERR_SUCCESS)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                var lastFileUsed = (MostRecentFiles)MRUList.ItemsSource;
                // Geometry is saved only from Normal or Maximized, so a minimised window never
                // overwrites it; position and size are saved only from Normal, so a maximised
                // close keeps the last normal-state values.
                if (WindowState == WindowState.Normal || WindowState == WindowState.Maximized)
                {
                    Settings.Default.ApplicationWindowState = (int)WindowState;
                    if (WindowState == WindowState.Normal)
                    {
                        //ApplicationLeft must be a (single?) number; it can be assigned Nan after for window minimised
                        Settings.Default.ApplicationLeft = (Left >= 0) ? Left : 0;
                        Settings.Default.ApplicationTop = (Top >= 0) ? Top : 0;
                        Settings.Default.ApplicationWidth = Width;
                        Settings.Default.ApplicationHeight = Height;
                    }
                }
                // The dock layout string goes into the same settings that are saved just below.
                if (dockSite != null)
                {
                    SandDockSerialise();
                }
                // Marks an orderly exit. Only this branch sets it, so a quiet or fast exit leaves
                // the flag false and the next run falls back to the default geometry and layout.
                Settings.Default.NormalExit = true;
                Settings.Default.Save();
                EventLogger.Log(EventLogger.AssemblyProduct + " exited normally.");
            }
            else
            {
                EventLogger.Log(EventLogger.AssemblyProduct + " exited under an exceptional condition.");
            }
            // Both branches publish success, 0, in the per-user VExitCode environment variable.
            Environment.SetEnvironmentVariable("VExitCode", ((int)ExitCode.Success).ToString(),
                                               EnvironmentVariableTarget.User);
        }

        /// <summary>
        /// Runs its setup once. Console creation is deferred to Start_Tick on a 10 ms timer so the
        /// window can finish showing first, and the title refresher then repeats every 10 seconds.
        /// Each Tick handler is removed before being added, so it is attached only once.
        /// </summary>
        private void FormMain_Loaded(object sender, RoutedEventArgs e)
        {
            if (formMainLoaded) return;
              formMainLoaded = true;
            // populate the P1 RibbonApplicationMenu MRU List
            MRUList.ItemsSource = new MostRecentFiles();
            ((DockableWindow)dockableContentVirtual).Guid = new Guid(GuidVirtual);
            StatusLabelText = "Ready";
            EventLogger.Log(StatusLabelText);
            // create mixer console
            timerStartConsole.Interval = new TimeSpan(0, 0, 0, 0, TaskbarProgressSegments);
            timerStartConsole.Tick -= Start_Tick; //bugger me... but subscribe only once well to be sure
            timerStartConsole.Tick += Start_Tick;
            timerStartConsole.Start();
            timerTitleRefresher.Interval = new TimeSpan(0, 0, TaskbarProgressSegments);
            timerTitleRefresher.Tick -= TitleRefresher_Tick; //bugger me... but subscribe only once well to be sure
            timerTitleRefresher.Tick += TitleRefresher_Tick;
            timerTitleRefresher.Start();
        }

        /// <summary>
        /// In zoom mode a left click zooms in about the clicked point, but only when the console
        /// view is the active viewer; other panels ignore the click.
        /// </summary>
        private void FormMain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!ZoomMode)
                return;
            PanAndZoomViewer ZoomedControl = GetActivePanZoomViewer();
            if (ZoomedControl == null)
                return;
            if (ZoomedControl == panAndZoomVirtual)
            {
                panAndZoomVirtual.DoZoom(VirtualSiInterface.ZoomInFactor, e);
            }
        }

        /// <summary>
        /// Mirror of the left click handler, zooming out by the zoom-out factor.
        /// </summary>
        private void FormMain_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!ZoomMode)
                return;
            PanAndZoomViewer ZoomedControl = GetActivePanZoomViewer();
            if (ZoomedControl == null)
                return;
            if (ZoomedControl == panAndZoomVirtual)
            {
                panAndZoomVirtual.DoZoom(VirtualSiInterface.ZoomOutFactor, e);
            }
        }

        /// <summary>
        /// Left Ctrl with F12 opens the test harness only when the registry allows it. Only the
        /// left Shift key is tracked for KeyboardShifted.
        /// </summary>
        private void FormMain_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F12 && Keyboard.IsKeyDown(Key.LeftCtrl) && AllowTestHarness())
            {
                ShowTestHarness(null, null);
            }
            if (e.Key == Key.LeftShift)
            {
                VirtualSiInterface.KeyboardShifted = true;
            }
        }

        /// <summary>
        /// Clears the shift state that left Shift down set.
        /// </summary>
        private void FormMain_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftShift)
            {
                VirtualSiInterface.KeyboardShifted = false;
            }
        }

        private void FormMain_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!ZoomMode)
                return;
            // This wouldn't be called unless the strat zoom tool bin an active option was last selected
        }

        private void FormMain_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!ZoomMode)
                return;
            // This wouldn't be called unless the strat zoom tool bin an active option was last selected
        }

        /// <summary>
        /// Refits on resize only while fit-to-window is on.
        /// </summary>
        private void FormMain_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!fitToWindowFlag)
                return;
            FitToWindow();
        }

        /// <summary>
        /// Unsubscribes from the static status event, so the static VirtualSiInterface no longer
        /// holds this window through the handler.
        /// </summary>
        private void FormMain_Unloaded(object sender, RoutedEventArgs e)
        {
            VirtualSiInterface.EventStatusChanged -= VirtualSiInterface_eventStatusChanged;
        }

        /// <summary>
        ///   Return the PanAndZoomViewer child of the child of the last active window otherwise the
        ///   PanAndZoomViewer child of the child of the top window
        /// </summary>
        /// <returns>
        ///   PanAndZoomViewer
        /// </returns>
        private PanAndZoomViewer GetActivePanZoomViewer()
        {
            // return the active document window or dockable window
            DockableWindow dockableWindow = dockSite.LastActiveWindow;
            // With no dock window ever activated the console view is used; a window whose child is
            // not a PanAndZoomViewer gives null, and the zoom commands then do nothing.
            if (dockableWindow == null)
            {
                // return the virtual tab
                return panAndZoomVirtual;
            }
            // return the child only if it is a zoom pan control
            if (dockableWindow.Child is PanAndZoomViewer)
            {
                return (PanAndZoomViewer)dockableWindow.Child;
            }
            return null;
        }

        /// <summary>
        /// Shows the splash window as a modal dialog; it is constructed with true here and with
        /// false during console creation.
        /// </summary>
        private void HelpAboutCommand(object target, ExecutedRoutedEventArgs args)
        {
            splashWindow = new WindowSplash(true);
            splashWindow.ShowDialog();
        }

        /// <summary>
        /// Unlike the other registry reads, any non-zero DeleteTempData value counts as true;
        /// errors give false, so the temp folder is kept.
        /// </summary>
        private bool IsDeleteTempData()
        {
            bool result = false;
            try
            {
                using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\Talvitra Pro\Pellenor\VirtualSi"))
                {
                    int resultInt = (int)regKey.GetValue("DeleteTempData", result);
                    result = resultInt != 0 ? true : false;
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Shows the touchscreen, then clicks the switch named by the comms object's menu string.
        /// </summary>
        private void MenuCommand(object target, ExecutedRoutedEventArgs args)
        {
            VirtualSiInterface.ShowTouchscreen();
            VirtualSiInterface.ClickButton(VirtualSiInterface.IStratComms.MenuSwString);
        }

        /// <summary>
        /// Does nothing while a console type is set. The chosen type is stored only when the
        /// chooser returns true, and the console is built only if the chooser produced a type.
        /// </summary>
        private void NewConsoleCommand(object target, ExecutedRoutedEventArgs args)
        {
            if (VirtualSiInterface.ConsoleType != null)
                return;
            var ConsoleChooser = new ConsoleChooser();
            bool? consoleTypeChosen = ConsoleChooser.ShowDialog();
            if (consoleTypeChosen != null && (bool)consoleTypeChosen)
            {
                VirtualSiInterface.ConsoleType = ConsoleChooser.ConType;

                if (VirtualSiInterface.ConsoleType != null)
                {
                    CreateVirtualConsole(VirtualSiInterface.ConsoleType);
                }
            }
        }

        /// <summary>
        /// The show commands act on the ConDb singleton and then refresh the title, so it shows the
        /// current show name and file.
        /// </summary>
        private void NewShowCommand(object target, ExecutedRoutedEventArgs args)
        {
            ConsoleDb.ClearShow();
            UpdateTitleBar();
        }

        /// <summary>
        /// Always enables the commands bound to it.
        /// </summary>
        private void OnCanExecute(object target, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        /// <summary>
        /// Enabled only once CreateVirtualConsolePt2 has started the mixer core.
        /// </summary>
        private void OnCanExecuteCloseConsole(object target, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = closeConsoleCommandEnabled;
        }

        /// <summary>
        /// Enabled until a console has started, and again after CloseConsoleCommand.
        /// </summary>
        private void OnCanExecuteNewConsole(object target, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = newConsoleCommandEnabled;
        }

        private void OnShowToolsGroup(object target, ExecutedRoutedEventArgs args)
        {
            var optionWindow = new WindowOptions();
            optionWindow.ShowDialog();
        }

        private void OnShowZoomGroup(object target, ExecutedRoutedEventArgs args)
        {
            MessageBox.Show("This is the Zoom Group", "Zoom Group Dialog");
        }

        private void OpenShowCommand(object target, ExecutedRoutedEventArgs args)
        {
            ConsoleDb.ImportShow();
            UpdateTitleBar();
        }

        private void PanAndZoomVirtual_Loaded(object sender, RoutedEventArgs e)
        {
            if (panAndZoomVirtualLoaded) return;
            panAndZoomVirtualLoaded = true;
        }

        private void PanelsDisplayFatRemoteControlPanelCommand(object target, ExecutedRoutedEventArgs args)
        {
            if (!VirtualSiInterface.IStratComms.ConnectedToHCA)
                return;
            DockableWindow panel = SandDockCreateFatChannelRemoteControlPanel();
            SandDockShowDockableWindowDocked(panel, Dock.Left);
        }

        private void PanelsDisplayHelpPanelCommand(object target, ExecutedRoutedEventArgs args)
        {
            DockableWindow panel = SandDockCreateDocumentationPanel();
            SandDockShowDockableWindowDocked(panel, Dock.Right);
        }

        private void PanelsDisplayIOModuleConfigPanelCommand(object target, ExecutedRoutedEventArgs args)
        {
            if (!VirtualSiInterface.IStratComms.ConnectedToHCA)
                return;
            DockableWindow panel = SandDockCreateIOModuleConfigPanel();
            SandDockShowDockableWindow(panel);
        }

        private void PanelsDisplayPatchingPanelCommand(object target, ExecutedRoutedEventArgs args)
        {
            if (!VirtualSiInterface.IStratComms.ConnectedToHCA)
                return;
            DockableWindow panel = SandDockCreatePatchingPanel();
            SandDockShowDockableWindow(panel);
        }

        private void PanelsDisplayVirtualPanelCommand(object target, ExecutedRoutedEventArgs args)
        {
            ZoomMode = false;
            ZoomToDeskVirtual();
        }

        private void QATButtonCommand(object target, ExecutedRoutedEventArgs args)
        {
            MessageBox.Show("test");
        }

        /// <summary>
        /// Resets the slider that raised the event to a scale of 1.
        /// </summary>
        private void RestoreScalingFactor(object sender, MouseButtonEventArgs e)
        {
            ((Slider)sender).Value = 1;
        }

        private void RibbonApplicationMenu_MostRecentFileSelected(object sender, MostRecentFileSelectedEventArgs e)
        {
            MessageBox.Show(((MostRecentFile)e.SelectedItem).Name, "Most Recent File Selected:");
        }

        //http://www.divelements.co.uk/docs/workingwithwindows.ashx (New, Dock, DocumentWindow, Close, Open, Save State)
        //http://www.divelements.co.uk/sanddock/blog/21/quick-fact-sanddockpyramid
        //http://www.divelements.co.uk/sanddock/blog/25/quick-tip-saving-and-restoring-visibility
        //http://www.divelements.co.uk/forum/index.php/topic,292.msg1103.html
        private DockableWindow SandDockCreateDocumentationPanel()
        {
            // Builds a read-only RTF viewer. ReleaseNotes.rtf is looked for in the working
            // directory, then three folder levels above it; if neither exists, the panel opens
            // empty.
            var dockableControlRTF = new RichTextBox();
            dockableControlRTF.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            dockableControlRTF.Foreground = new SolidColorBrush(Colors.White);
            dockableControlRTF.Background = (SolidColorBrush)System.Windows.Application.Current.TryFindResource("col_TALVITRA_BLUE");
            dockableControlRTF.IsReadOnly = true;
            string rtfFilePath = "ReleaseNotes.rtf";
            if (!File.Exists(rtfFilePath))
            {
                rtfFilePath = "..\\..\\..\\ReleaseNotes.rtf";
            }
            if (File.Exists(rtfFilePath))
            {
                using (var fileStream = new FileStream(rtfFilePath, FileMode.Open, FileAccess.Read))
                {
                    var range = new TextRange(dockableControlRTF.Document.ContentStart, dockableControlRTF.Document.ContentEnd);
                    range.Load(fileStream, DataFormats.Rtf);
                }
            }
            // Fixed at 750 wide and 40% of the screen height; it carries GuidDocumentation so a
            // saved layout can rebuild it.
            var result = new DockableWindow
            {
                FloatingLocation = moduleConfigPos,
                FloatingSize = new Size(750, SystemParameters.PrimaryScreenHeight * 0.4),
                Name = "Documentation",
                Title = "Documentation",
                Child = dockableControlRTF,
                Guid = new Guid(GuidDocumentation)
            };
            return result;
        }

        /// <summary>
        /// Nests the control in a Viewbox inside a PanAndZoomViewer inside a DockableWindow; the
        /// Unloaded handler below walks exactly this chain of parents to reach the window.
        /// </summary>
        private DockableWindow SandDockCreateFatChannelRemoteControlPanel()
        {
            var remoteControl = new FatRemoteControl();
            remoteControl.HorizontalAlignment = HorizontalAlignment.Left;
            remoteControl.VerticalAlignment = VerticalAlignment.Top;
            remoteControl.Background = new SolidColorBrush(Color.FromRgb(16, 16, 16));
            var viewBox = new Viewbox();
            viewBox.Child = remoteControl;
            var panAndZoomFatRemoteControl = new PanAndZoomViewer();
            panAndZoomFatRemoteControl.Background = new SolidColorBrush(Color.FromRgb(16, 16, 16));
            panAndZoomFatRemoteControl.Name = "panAndZoomIOModuleConfig";
            panAndZoomFatRemoteControl.Content = viewBox;
            panAndZoomFatRemoteControl.VerticalAlignment = VerticalAlignment.Top;
            var result = new DockableWindow();
            result.FloatingLocation = fatRemoteControlPos;
            result.FloatingSize = new Size(fatRemoteControlWidth ?? 750,
                                           fatRemoteControlHeight ?? SystemParameters.PrimaryScreenHeight * 0.4);
            result.Name = "FatRemoteControl";
            result.Title = "Fat Channel Remote Control";
            result.Child = panAndZoomFatRemoteControl;
            result.Guid = new Guid(GuidFatRemoteControl);
            // When the control unloads, its window's floating position and size are copied back,
            // so the next panel built here reopens where this one was. They are kept only when the
            // window has a floating location, and any other parent chain leaves the fields
            // unchanged.
            remoteControl.Unloaded += delegate(object sender, RoutedEventArgs e)
                                          {
                                              if (!(sender is FatRemoteControl))
                                                  return;
                                              var fatRemoteControl = (FatRemoteControl)sender;
                                              if (fatRemoteControl.Parent is Viewbox)
                                              {
                                                  var viewBoxIO = (Viewbox)fatRemoteControl.Parent;
                                                  if (viewBoxIO.Parent is PanAndZoomViewer)
                                                  {
                                                      var panAndZoomViewer = (PanAndZoomViewer)viewBoxIO.Parent;
                                                      if (panAndZoomViewer.Parent is DockableWindow)
                                                      {
                                                          var dockableWindow = (DockableWindow)panAndZoomViewer.Parent;
                                                          if (dockableWindow.FloatingLocation != null)
                                                          {
                                                              fatRemoteControlPos = dockableWindow.FloatingLocation.Value;
                                                              fatRemoteControlWidth = dockableWindow.FloatingSize.Width;
                                                              fatRemoteControlHeight = dockableWindow.FloatingSize.Height;
                                                          }
                                                      }
                                                  }
                                              }
                                          };
            return result;
        }

        /// <summary>
        /// Same nesting as the fat channel panel, with a default floating size of 56% by 70% of the
        /// screen.
        /// </summary>
        private DockableWindow SandDockCreateIOModuleConfigPanel()
        {
            var ioModuleConfig = new IOModuleConfig();
            ioModuleConfig.HorizontalAlignment = HorizontalAlignment.Left;
            ioModuleConfig.VerticalAlignment = VerticalAlignment.Top;
            ioModuleConfig.Background = new SolidColorBrush(Color.FromRgb(16, 16, 16));
            var viewBox = new Viewbox();
            viewBox.Child = ioModuleConfig;
            var panAndZoomIOModuleConfig = new PanAndZoomViewer();
            panAndZoomIOModuleConfig.Background = new SolidColorBrush(Color.FromRgb(16, 16, 16));
            panAndZoomIOModuleConfig.Name = "panAndZoomIOModuleConfig";
            panAndZoomIOModuleConfig.Content = viewBox;
            panAndZoomIOModuleConfig.VerticalAlignment = VerticalAlignment.Top;
            var result = new DockableWindow();
            result.FloatingLocation = moduleConfigPos;
            result.FloatingSize = new Size(moduleConfigWidth ?? SystemParameters.PrimaryScreenWidth * 0.56,
                                           moduleConfigHeight ?? SystemParameters.PrimaryScreenHeight * 0.7);
            result.Name = "IOModuleConfig";
            result.Title = "IO Module Config";
            result.Child = panAndZoomIOModuleConfig;
            result.Guid = new Guid(GuidIOModuleConfig);
            // Records only the floating size, and only when the window has a floating location.
            ioModuleConfig.Unloaded += delegate(object sender, RoutedEventArgs e)
                                           {
                                               var mC = (IOModuleConfig)sender;
                                               if (mC.Parent is Viewbox)
                                               {
                                                   var viewBoxIO = (Viewbox)mC.Parent;
                                                   if (viewBoxIO.Parent is PanAndZoomViewer)
                                                   {
                                                       var panAndZoomViewer =
                                                           (PanAndZoomViewer)viewBoxIO.Parent;
                                                       if (panAndZoomViewer.Parent is DockableWindow)
                                                       {
                                                           var dockableWindow =
                                                               (DockableWindow)panAndZoomViewer.Parent;
                                                           if (dockableWindow.FloatingLocation != null)
                                                           {
                                                               moduleConfigWidth = dockableWindow.FloatingSize.Width;
                                                               moduleConfigHeight = dockableWindow.FloatingSize.Height;
                                                           }
                                                       }
                                                   }
                                               }
                                           };
            return result;
        }

        /// <summary>
        /// Floats at the control's declared size plus 50 in height, with no remembered size or
        /// position.
        /// </summary>
        private DockableWindow SandDockCreatePatchingPanel()
        {
            var patchControl = new Patching();
            patchControl.HorizontalAlignment = HorizontalAlignment.Left;
            patchControl.VerticalAlignment = VerticalAlignment.Top;
            patchControl.Background = new SolidColorBrush(Color.FromRgb(16, 16, 16));
            var panAndZoomPatching = new PanAndZoomViewer();
            panAndZoomPatching.Background = new SolidColorBrush(Color.FromRgb(16, 16, 16));
            panAndZoomPatching.Name = "panAndZoomPatching";
            var viewBox = new Viewbox();
            viewBox.Child = patchControl;
            panAndZoomPatching.Content = viewBox;
            var result = new DockableWindow();
            result.FloatingSize = new Size(patchControl.Width, patchControl.Height + 50);
            result.Name = "Patching";
            result.Title = "Patching";
            result.Child = panAndZoomPatching;
            result.Guid = new Guid(GuidPatching);
            return result;
        }

        /// <summary>
        /// Stores the window from TestHarnessWindow.Instance() both in this form and on
        /// VirtualSiInterface; ShowTestHarness caches the resulting panel.
        /// </summary>
        private DockableWindow SandDockCreateTestHarnessPanel()
        {
            VirtualSiInterface.TestHarnessWindow = testHarnessWindow = TestHarnessWindow.Instance();
            testHarnessWindow.Background = (SolidColorBrush)System.Windows.Application.Current.TryFindResource("col_TALVITRA_GRAY");
            var viewBox = new Viewbox();
            viewBox.Child = testHarnessWindow;
            var panAndZoomTestHarnessWindow = new PanAndZoomViewer();
            panAndZoomTestHarnessWindow.Background = new SolidColorBrush(Color.FromRgb(16, 16, 16));
            panAndZoomTestHarnessWindow.Name = "panAndZoomTestHarnessWindow";
            panAndZoomTestHarnessWindow.Content = viewBox;
            var result = new DockableWindow();
            result.FloatingLocation = testHarnessPos;
            result.FloatingSize = new Size(testHarnessWidth ?? SystemParameters.PrimaryScreenWidth * 0.42,
                                           testHarnessHeight ?? SystemParameters.PrimaryScreenHeight * 0.5);
            result.Name = "TestHarness";
            result.Title = "Virtual Robot";
            result.Child = panAndZoomTestHarnessWindow;
            result.Guid = new Guid(GuidTestHarness);
            // Records the floating size on unload, as the IO module panel does.
            testHarnessWindow.Unloaded += delegate(object sender, RoutedEventArgs e)
                                              {
                                                  var tHW = (TestHarnessWindow)sender;
                                                  if (tHW.Parent is Viewbox)
                                                  {
                                                      var viewBoxIO = (Viewbox)tHW.Parent;
                                                      if (viewBoxIO.Parent is PanAndZoomViewer)
                                                      {
                                                          var panAndZoomViewer =
                                                              (PanAndZoomViewer)viewBoxIO.Parent;
                                                          if (panAndZoomViewer.Parent is DockableWindow)
                                                          {
                                                              var dockableWindow =
                                                                  (DockableWindow)panAndZoomViewer.Parent;
                                                              if (dockableWindow.FloatingLocation != null)
                                                              {
                                                                  testHarnessWidth = dockableWindow.FloatingSize.Width;
                                                                  testHarnessHeight = dockableWindow.FloatingSize.Height;
                                                              }
                                                          }
                                                      }
                                                  }
                                              };
            return result;
        }

        /// <summary>
        /// Builds a read-only RichTextBox variant of the test log panel, with the same GUID and the
        /// same size rules as the module config panel.
        /// </summary>
        private DockableWindow SandDockCreateTestLogPanel()
        {
            var dockableControlTestLog = new RichTextBox();
            dockableControlTestLog.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            dockableControlTestLog.Foreground = new SolidColorBrush(Colors.Black);
            dockableControlTestLog.Background = new SolidColorBrush(Colors.White);
            dockableControlTestLog.IsReadOnly = true;

            var result = new DockableWindow
            {
                FloatingLocation = moduleConfigPos,
                FloatingSize = new Size(moduleConfigWidth ?? SystemParameters.PrimaryScreenWidth * 0.56,
                                        moduleConfigHeight ?? SystemParameters.PrimaryScreenHeight * 0.4),
                Name = "TestLog",
                Title = "Test Log",
                Child = dockableControlTestLog,
                Guid = new Guid(GuidTestLog)
            };
            return result;
        }

        /// <summary>
        /// Called by the dock site while a saved layout is applied, to turn each stored GUID back
        /// into a window. Guid.ToString gives lower-case hex, so upper-casing it matches the
        /// upper-case constants; the fat remote control GUID is written in lower case and so is
        /// compared as a Guid in the default branch. Any GUID not handled here, such as the test
        /// harness or test log, leaves e.Window unset.
        /// </summary>
        private void SandDockDockSiteLoadWindow(object sender, LoadWindowEventArgs e)
        {
            switch (e.Guid.ToString().ToUpper())
            {
                // The console view window is declared in XAML and is handed back as it is.
                case GuidVirtual:
                    e.Window = dockableContentVirtual;
                    break;

                case GuidPatching:
                    e.Window = SandDockCreatePatchingPanel();
                    break;

                case GuidIOModuleConfig:
                    e.Window = SandDockCreateIOModuleConfigPanel();
                    break;

                case GuidDocumentation:
                    e.Window = SandDockCreateDocumentationPanel();
                    break;

                default:
                    if (e.Guid == new Guid(GuidFatRemoteControl))
                        e.Window = SandDockCreateFatChannelRemoteControlPanel();
                    break;
            }
        }

        /// <summary>
        /// A null or empty layout is logged to the console and leaves the default docking; errors
        /// from SetLayout propagate to the caller, which ignores them.
        /// </summary>
        private void SandDockRestorePanelLayout()
        {
            string layout = Settings.Default.PanelLayout;
            if (layout == null || layout == string.Empty)
            {
                Console.WriteLine("No docking window information to restore.");
                return;
            }
            dockSite.SetLayout(layout);
        }

        /// <summary>
        /// Only stores the layout string in settings; the caller saves the settings afterwards.
        /// </summary>
        private void SandDockSerialise()
        {
            string layout = dockSite.GetLayout(false);
            Settings.Default.PanelLayout = layout;
        }

        /// <summary>
        /// Adds the window to the group that holds the console view and floats it; if that parent
        /// is not a WindowGroup, nothing is shown.
        /// </summary>
        private void SandDockShowDockableWindow(DockableWindow dockableWindow)
        {
            var documentWindows = dockableContentVirtual.Parent as WindowGroup;
            if (documentWindows == null) return;
            documentWindows.Windows.Add(dockableWindow);
            dockableWindow.Float(WindowOpenMethod.OnScreenActivate);
        }

        /// <summary>
        /// Same as SandDockShowDockableWindow, but docks the window to the given side instead of
        /// floating it.
        /// </summary>
        private void SandDockShowDockableWindowDocked(DockableWindow dockableWindow, Dock dock)
        {
            var documentWindows = dockableContentVirtual.Parent as WindowGroup;
            if (documentWindows != null)
            {
                documentWindows.Windows.Add(dockableWindow);
                dockableWindow.Dock(WindowOpenMethod.OnScreenActivate, dock);
            }
        }

        /// <summary>
        /// Save As and Save both call ExportShow with no arguments, so here they behave the same.
        /// </summary>
        private void SaveShowAsCommand(object target, ExecutedRoutedEventArgs args)
        {
            ConsoleDb.ExportShow();
            UpdateTitleBar();
        }

        private void SaveShowCommand(object target, ExecutedRoutedEventArgs args)
        {
            ConsoleDb.ExportShow();
            UpdateTitleBar();
        }

        /// <summary>
        /// Marks mouse moves handled so they do not bubble past the scroll viewer.
        /// </summary>
        private void ScrollViewer_MouseMove(object sender, MouseEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Builds the harness panel once and keeps it; it is floated again only when it has no
        /// parent, so a request while it is open does nothing.
        /// </summary>
        private void ShowTestHarness(object target, ExecutedRoutedEventArgs args)
        {
            if (dockableTestHarness == null)
                dockableTestHarness = SandDockCreateTestHarnessPanel();
            if (dockableTestHarness.Parent == null)   // not open already
                SandDockShowDockableWindow(dockableTestHarness);
        }

        /// <summary>
        /// One-shot: stops and unhooks itself first. If no console type was set beforehand, the
        /// user is asked, and a cancelled chooser leaves no console. The image splash is closed at
        /// once either way.
        /// </summary>
        private void Start_Tick(object sender, EventArgs e)
        {
            timerStartConsole.Stop();
            timerStartConsole.Tick -= Start_Tick;
            if (VirtualSiInterface.ConsoleType == null)
            {
                var ConsoleChooser = new ConsoleChooser();
                bool? consoleTypeChosen = ConsoleChooser.ShowDialog();
                if (consoleTypeChosen != null && (bool)consoleTypeChosen)
                {
                    VirtualSiInterface.ConsoleType = ConsoleChooser.ConType;
                }
            }
            if (VirtualSiInterface.ConsoleType != null)
            {
                CreateVirtualConsole(VirtualSiInterface.ConsoleType);
            }
            if (splashScreen != null)
            {
                splashScreen.Close(TimeSpan.FromSeconds(0.0));
            }
        }

        /// <summary>
        /// Each test command passes one TestHarness entry to TestHarness.TestRun.
        /// </summary>
        private void TestRunAllCommon(object target, ExecutedRoutedEventArgs args)
        {
            TestHarness.TestRun(TestHarness.TestRunAllCommon);
        }


        private void TestRunAllSi(object target, ExecutedRoutedEventArgs args)
        {
            TestHarness.TestRun(TestHarness.TestRunAllSi);
        }

        private void TestRunAllSiCompact(object target, ExecutedRoutedEventArgs args)
        {
            TestHarness.TestRun(TestHarness.TestRunAllSiCompact);
        }

        private void TestRunDisplayCueList(object target, ExecutedRoutedEventArgs args)
        {
            TestHarness.TestRun(TestHarness.TestRunDisplayCueList);
        }

        private void TestRunGlobalGainToFiltSwap(object target, ExecutedRoutedEventArgs args)
        {
            TestHarness.TestRun(TestHarness.TestRunGlobalModeGainToFiltSwap);
        }

        private void TestRunLayerSwap(object target, ExecutedRoutedEventArgs args)
        {
            TestHarness.TestRun(TestHarness.TestRunLayerSwap);
        }

        private void TickConsoleOnline(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs every 10 seconds, so the title follows show changes made through other paths.
        /// </summary>
        private void TitleRefresher_Tick(object sender, EventArgs e)
        {
            UpdateTitleBar();
        }

        private void ToolsFavourDisplayQualityCommand(object target, ExecutedRoutedEventArgs args)
        {
            FavourDisplayQuality = true;
        }

        private void ToolsFavourDisplaySpeedCommand(object target, ExecutedRoutedEventArgs args)
        {
            FavourDisplayQuality = false;
        }

        /// <summary>
        /// Moves the touchscreen to the default spot before showing it.
        /// </summary>
        private void TouchscreenGroupCommand(object target, ExecutedRoutedEventArgs args)
        {
            VirtualSiInterface.Touchscreen.Left = DefaultTouchscreenLeft;
            VirtualSiInterface.Touchscreen.Top = DefaultTouchscreenTop;
            VirtualSiInterface.ShowTouchscreen();
        }

        /// <summary>
        /// For the Si console group, builds "ShowName (pathfile) - " before the app title, joining
        /// path and file name with no separator added: name Gig, path C:\Shows\ and file Gig.shw
        /// give "Gig (C:\Shows\Gig.shw) - " followed by the app title. Without a show name only the
        /// app title is used. Nothing is assigned when the text is unchanged, so the periodic
        /// refresh touches Title and the ribbon only when the text changes.
        /// </summary>
        private void UpdateTitleBar()
        {
            string str = string.Empty;
            if (VirtualSiInterface.ConsoleGroup == eConsoleGroup.CONSOLEGROUP_Si)
            {
                string showNameStr = ConDb.Instance.ShowName;
                if (showNameStr != null && showNameStr != string.Empty)
                {
                    str = showNameStr;
                    string showPathStr = ConDb.Instance.ShowFilePath;
                    string showFileNameStr = ConDb.Instance.ShowFileName;
                    if (showPathStr != null && showPathStr != string.Empty
                        && showFileNameStr != null && showFileNameStr != string.Empty)
                        str += " (" + showPathStr + showFileNameStr + ")";
                    str += " - ";
                }
            }
            str += VirtualSiInterface.AppTitle;
            if (Title == str) return;
            Title = str;
            ribbon.Title = Title;
        }

        /// <summary>
        /// Maps each start-up checkpoint to a step on the 10-step scale. The taskbar always shows
        /// the step of the latest event, while the in-window bar only moves forward: after
        /// STARTUP_OBJECTS (2), a later ABSENT (1) sets the taskbar to 1 but leaves the bar at 2.
        /// Checkpoints not listed keep the default of 1.
        /// </summary>
        private void VirtualSiInterface_eventStatusChanged(object sender, StatusMessageEventArgs e)
        {
            StatusLabelText = "Creating virtual console: " + VirtualSiInterface.ConvertStatusToString(e.StatusId);
            progressBar.Visibility = Visibility.Visible;
            short progressValue = 1;
            switch (e.StatusId)
            {
                case eCheckpoint.eCHK_ABSENT:
                case eCheckpoint.eCHK_ALL_VDS_PRESENT:
                case eCheckpoint.eCHK_ALL_OBJECTS_CREATED:
                case eCheckpoint.eCHK_LOAD_STATE_DATA:
                case eCheckpoint.eCHK_ALL_VDS_DISCOVERED:
                case eCheckpoint.eCHK_FILE_TRANSFER_SURFACE:
                case eCheckpoint.eCHK_FILE_TRANSFER_AUDIO:
                case eCheckpoint.eCHK_FILE_TRANSFER_AUTOMATION:
                case eCheckpoint.eCHK_CLOSING_DIAGNOSTICS:
                    progressValue = 1;
                    break;

                case eCheckpoint.eCHK_STARTUP_OBJECTS:
                    progressValue = 2;
                    break;

                case eCheckpoint.eCHK_CREATE_SUBSCRIPTIONS:
                    progressValue = 3;
                    break;

                case eCheckpoint.eCHK_DRIVERS_INITIALISED:
                    progressValue = 4;
                    break;

                case eCheckpoint.eCHK_ACTIVATE_SUBSCRIPTIONS:
                    progressValue = 5;
                    break;

                case eCheckpoint.eCHK_ACTIVATE_LEFT_CHANNEL_CTL:
                    progressValue = 6;
                    break;

                case eCheckpoint.eCHK_ACTIVATE_RIGHT_CHANNEL_CTL:
                    progressValue = 7;
                    break;

                case eCheckpoint.eCHK_SET_AUTOMATION_MODE:
                    progressValue = 8;
                    break;

                case eCheckpoint.eCHK_ATTACHING_AUDIO_DRIVERS:
                    progressValue = 9;
                    break;

                // Completion jumps to the bar's maximum, which is also cast to short for the
                // taskbar.
                case eCheckpoint.eCHK_COMPLETED_STARTUP:
                    progressValue = (short)progressBar.Maximum;
                    break;
            }
            StratRes.iGUI.SetTaskbarProgressValue(progressValue, TaskbarProgressSegments);
            if (progressBar.Value < progressValue)
                progressBar.Value = progressValue;

            // Start-up completion marks the console running and its controls connected, then loads
            // any show file, may open the test harness, restores the dock layout and clears the
            // progress display one second later.
            if (e.StatusId == eCheckpoint.eCHK_COMPLETED_STARTUP)
            {
                progressBar.Value = progressBar.Maximum;
                VirtualSiInterface.ConsoleRunning = true;
                VirtualSiInterface.ConnectControls = true;
                //load file specified on invocation command line
                string filePath = null;
                try
                {
                    // ToString on a missing property throws a NullReferenceException, which the
                    // empty catch absorbs, so filePath stays null and no show is loaded.
                    filePath = Application.Current.Properties["VirtualSiShowFile"].ToString();
                }
                catch (Exception) { }
                try
                {
                    // Only an existing file is imported, and it is written to the console; a
                    // failed import shows the exception message in a message box, and start-up
                    // still carries on.
                    if (filePath != null && filePath != string.Empty)
                    {
                        FileInfo info = null;
                        info = new FileInfo(filePath);
                        if (info.Exists)
                        {
                            ConsoleDb.ImportShow(info.FullName, /*writeToConsole:*/ true);
                            UpdateTitleBar();
                        }
                    }
                }
                catch (Exception ex)
                {
                    string message = "Could not load show file!";
                    Console.WriteLine(message);
                    StratRes.iGUI.SCMessageBox(message, "", MessageBoxButton.OK, MessageBoxImage.Information,
                                               MessageBoxResult.OK, ex.Message);
                }
                //load list of test method names to execute
                string testName = null;
                try
                {
                    // Same pattern as the show file: a missing TestFile property leaves testName
                    // null, and the harness is not opened.
                    testName = Application.Current.Properties["TestFile"].ToString();
                }
                catch (Exception) { }
                if (!string.IsNullOrEmpty(testName))
                {
                    //create now, then when the top priority message queue is empty test run will be invoked to process it
                    ShowTestHarness(null, null);
                }
                // LoadWindow has to be hooked up before SandDockRestorePanelLayout runs, or the
                // panels named in the layout could not be rebuilt from their GUIDs.
                dockSite.LoadWindow -= SandDockDockSiteLoadWindow; //bugger me but subscribe once only willya
                dockSite.LoadWindow += SandDockDockSiteLoadWindow;
                // The saved layout is used only after a normal previous exit and when left Ctrl
                // was not held at start; any failure keeps the default layout.
                if (VirtualSiInterface.NormalExit && RestorePanels)
                    try
                    {
                        SandDockRestorePanelLayout();
                    }
                    catch (Exception)
                    {
                        //something don't work no more as it should have, so just use the defaults!
                    }
                StatusLabelText = "Ready";
                EventLogger.Log(StatusLabelText);
                // After one second the progress bar is hidden and the taskbar progress is reset to
                // 0; the handler stops the timer, so it fires once.
                timerClearProgress.Interval = new TimeSpan(0, 0, 1);
                timerClearProgress.Tick +=
                    (sender2, e2) =>
                        {
                            timerClearProgress.Stop();
                            StratRes.iGUI.SetTaskbarProgressValue(0, TaskbarProgressSegments);
                            progressBar.Visibility = Visibility.Hidden;
                        };
                timerClearProgress.Start();
            }
        }

        /// <summary>
        /// Zoom commands first leave click-to-zoom mode.
        /// </summary>
        private void ZoomInCommand(object target, ExecutedRoutedEventArgs args)
        {
            ZoomMode = false;
            DoZoom(target, args, VirtualSiInterface.ZoomInFactor);
        }

        /// <summary>
        /// Zooms to the bay now and again after a one-tick timer. A DispatcherTimer's default
        /// Background priority runs it after pending layout and render work, so the second pass
        /// sees updated sizes.
        /// </summary>
        private void ZoomInToCentreBayCommand(object target, ExecutedRoutedEventArgs args)
        {
            ZoomMode = false;
            ZoomToBay(VC.PanelCentreSection);
            timerZoomToCentre.Interval = new TimeSpan(1);
            timerZoomToCentre.Tick -= ZoomToCentre_Tick;
            timerZoomToCentre.Tick += ZoomToCentre_Tick;
            timerZoomToCentre.Start();
        }

        /// <summary>
        /// Same two-pass pattern, applied to the whole console panel.
        /// </summary>
        private void ZoomInToFatChannelCommand(object target, ExecutedRoutedEventArgs args)
        {
            ZoomMode = false;
            ZoomToBay(VC.PanelConsole);
            timerZoomToFatChannel.Interval = new TimeSpan(1);
            timerZoomToFatChannel.Tick -= ZoomToFatChannel_Tick;
            timerZoomToFatChannel.Tick += ZoomToFatChannel_Tick;
            timerZoomToFatChannel.Start();
        }

        /// <summary>
        /// Same two-pass pattern for the left bay.
        /// </summary>
        private void ZoomInToLeftBayCommand(object target, ExecutedRoutedEventArgs args)
        {
            ZoomMode = false;
            ZoomToBay(VC.PanelLeftSection);
            timerZoomToLeft.Interval = new TimeSpan(1);
            timerZoomToLeft.Tick -= ZoomToLeft_Tick;
            timerZoomToLeft.Tick += ZoomToLeft_Tick;
            timerZoomToLeft.Start();
        }

        /// <summary>
        /// Same two-pass pattern for the right bay.
        /// </summary>
        private void ZoomInToRightBayCommand(object target, ExecutedRoutedEventArgs args)
        {
            ZoomMode = false;
            ZoomToBay(VC.PanelRightSection);
            timerZoomToRight.Interval = new TimeSpan(1);
            timerZoomToRight.Tick -= ZoomToRight_Tick;
            timerZoomToRight.Tick += ZoomToRight_Tick;
            timerZoomToRight.Start();
        }

        /// <summary>
        /// Toggles click-to-zoom mode; the ZoomMode setter swaps the cursor.
        /// </summary>
        private void ZoomModeCommand(object target, ExecutedRoutedEventArgs args)
        {
            ZoomMode = !ZoomMode;
        }

        private void ZoomOutCommand(object target, ExecutedRoutedEventArgs args)
        {
            ZoomMode = false;
            DoZoom(target, args, VirtualSiInterface.ZoomOutFactor);
        }

        /// <summary>
        /// Takes the smaller of the width and height ratios, so the whole bay fits, then zooms to
        /// the bay's Canvas.Left and Canvas.Top. A 1000 by 600 viewer and a 500 by 400 bay give
        /// ratios 2 and 1.5, so the zoom is 1.5.
        /// </summary>
        private void ZoomToBay(Panel bay)
        {
            double z1 = (panAndZoomVirtual.ActualWidth / bay.Width);
            double z2 = (panAndZoomVirtual.ActualHeight / bay.Height);
            panAndZoomVirtual.ZoomTo(Math.Min(z1, z2), (double)bay.GetValue(Canvas.LeftProperty),
                                     (double)bay.GetValue(Canvas.TopProperty));
        }

        /// <summary>
        /// Stores the bay and, after two more dispatcher passes, brings it into view, keeping a
        /// wait cursor until then.
        /// </summary>
        private void ZoomToBay(Canvas bay, double width, double height)
        {
            Cursor = Cursors.Wait;
            zoomBay = bay;
            zoomWidth = width;
            zoomHeight = height;
            timerZoom = new DispatcherTimer();
            timerZoom.Interval = new TimeSpan(1);
            timerZoom.Tick -= ZoomToBayPt2; //bugger me but subscribe once only willya
            timerZoom.Tick += ZoomToBayPt2;
            timerZoom.Start();
        }

        /// <summary>
        /// Second pass: re-arms the same timer with ZoomToBayPt3, so bringing the bay into view
        /// waits one more pass.
        /// </summary>
        private void ZoomToBayPt2(object sender, EventArgs e)
        {
            timerZoom.Stop();
            timerZoom.Tick -= ZoomToBayPt2;
            timerZoom.Tick -= ZoomToBayPt3;
            timerZoom.Tick += ZoomToBayPt3;
            timerZoom.Start();
        }

        /// <summary>
        /// Last pass: runs once, brings the stored bay into view and restores the arrow cursor.
        /// </summary>
        private void ZoomToBayPt3(object sender, EventArgs e)
        {
            timerZoom.Stop();
            timerZoom.Tick -= ZoomToBayPt3;
            zoomBay.BringIntoView();
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Second pass of the centre-bay zoom; the timer is stopped but its handler stays attached,
        /// and the command's remove-then-add keeps it attached only once.
        /// </summary>
        private void ZoomToCentre_Tick(object sender, EventArgs e)
        {
            timerZoomToCentre.Stop();
            ZoomToBay(VC.PanelCentreSection);
        }

        /// <summary>
        /// The comms object fits the whole console panel into the console viewer.
        /// </summary>
        private void ZoomToDeskVirtual()
        {
            VirtualSiInterface.IStratComms.ZoomToPanel(panAndZoomVirtual, VC.PanelConsole);
        }

        private void ZoomToFatChannel_Tick(object sender, EventArgs e)
        {
            timerZoomToFatChannel.Stop();
            ZoomToBay(VC.PanelConsole);
        }

        private void ZoomToLeft_Tick(object sender, EventArgs e)
        {
            timerZoomToLeft.Stop();
            ZoomToBay(VC.PanelLeftSection);
        }

        /// <summary>
        /// For the console view, the comms object fits the console panel. Any other viewer is
        /// zoomed by the smaller ratio of its size to its content's rendered size and placed at the
        /// top-left corner.
        /// </summary>
        private void ZoomToPanel()
        {
            PanAndZoomViewer ZoomedControl = GetActivePanZoomViewer();
            if (ZoomedControl != null)
            {
                if (ZoomedControl == panAndZoomVirtual)
                {
                    VirtualSiInterface.IStratComms.ZoomToPanel(panAndZoomVirtual, VC.PanelConsole);
                }
                else
                {
                    var content = (FrameworkElement)ZoomedControl.Content;
                    double z1 = (ZoomedControl.ActualWidth / content.ActualWidth);
                    double z2 = (ZoomedControl.ActualHeight / content.ActualHeight);
                    ZoomedControl.ZoomTo(Math.Min(z1, z2), 0, 0);
                }
            }
        }

        /// <summary>
        /// Fits now and again one timer pass later; the tick handler unhooks itself before the
        /// second fit.
        /// </summary>
        private void ZoomToPanelCommand(object target, ExecutedRoutedEventArgs args)
        {
            ZoomMode = false;
            ZoomToPanel();
            timerZoomToPanel.Interval = new TimeSpan(1);
            timerZoomToPanel.Tick -= ZoomToPanel_Tick;
            timerZoomToPanel.Tick += ZoomToPanel_Tick;
            timerZoomToPanel.Start();
        }

        private void ZoomToPanel_Tick(object sender, EventArgs e)
        {
            timerZoomToPanel.Tick -= ZoomToPanel_Tick;
            timerZoomToPanel.Stop();
            ZoomToPanel();
        }

        private void ZoomToRight_Tick(object sender, EventArgs e)
        {
            timerZoomToRight.Stop();
            ZoomToBay(VC.PanelRightSection);
        }

        #endregion Private Methods
    }
}
