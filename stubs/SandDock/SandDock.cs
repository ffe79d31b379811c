/*
 * Stand-in for Divelements SandDock for WPF (namespace Divelements.SandDock), which no package registry
 * serves. It holds only the members the program calls, done with plain WPF: a DockSite lays out its
 * DocumentContainer with the windows docked to its sides; a WindowGroup shows its windows as tabs; a
 * DockableWindow shows its Child under its Title, in a group of the site, docked to a side or floating in a
 * window of its own. GetLayout/SetLayout turn the open windows into a string and back. The licence
 * activation is not rebuilt: this stand-in has no licence and no key activates it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.divelements.co.uk/wpf/sanddock", "Divelements.SandDock")]

namespace Divelements.SandDock
{
    public enum WindowOpenMethod
    {
        /// <summary>The window is shown and becomes the site's active window.</summary>
        OnScreenActivate
    }

    public class LoadWindowEventArgs : EventArgs
    {
        public LoadWindowEventArgs(Guid guid)
        {
            Guid = guid;
        }

        public Guid Guid { get; private set; }

        /// <summary>The window the program gives for the Guid; left null, the Guid is skipped.</summary>
        public DockableWindow Window { get; set; }
    }

    /// <summary>
    ///   Lays out its DocumentContainer (the last child, filling the rest) with the window groups docked to its
    ///   sides before it, and keeps the window groups it floats.
    /// </summary>
    public class DockSite : DockPanel
    {
        private const string DocumentPlace = "Document";
        private const string FloatPlace = "Float";

        private readonly List<WindowGroup> floatingGroups = new List<WindowGroup>();

        /// <summary>Asks the program for the window of a Guid while SetLayout restores a layout.</summary>
        public event EventHandler<LoadWindowEventArgs> LoadWindow;

        public DockableWindow LastActiveWindow { get; internal set; }

        /// <summary>
        ///   The product's licence activation. This stand-in holds no licence: it accepts no key and stays
        ///   unactivated, which changes nothing in what it does.
        /// </summary>
        public static bool ActivateProduct(string licenseKey)
        {
            return false;
        }

        /// <summary>
        ///   One line per open window: its Guid, its place (Document, Float or the side it is docked to) and its
        ///   FloatingLocation and FloatingSize. Windows in the DocumentContainer only if includeDocuments.
        /// </summary>
        public string GetLayout(bool includeDocuments)
        {
            var lines = new List<string>();
            foreach (WindowGroup group in Groups())
            {
                string place = PlaceOf(group);
                if (place == DocumentPlace && !includeDocuments)
                    continue;
                foreach (DockableWindow window in group.Windows)
                {
                    Point? location = window.FloatingLocation;
                    lines.Add(string.Join(";", window.Guid.ToString(), place,
                        location == null ? "" : location.Value.X.ToString("R", CultureInfo.InvariantCulture),
                        location == null ? "" : location.Value.Y.ToString("R", CultureInfo.InvariantCulture),
                        window.FloatingSize.Width.ToString("R", CultureInfo.InvariantCulture),
                        window.FloatingSize.Height.ToString("R", CultureInfo.InvariantCulture)));
                }
            }
            return string.Join("\n", lines);
        }

        /// <summary>
        ///   Opens the windows of a layout from GetLayout in their places, asking the program for each through
        ///   LoadWindow.
        /// </summary>
        public void SetLayout(string layout)
        {
            foreach (string line in layout.Split('\n'))
            {
                string[] fields = line.Split(';');
                var e = new LoadWindowEventArgs(new Guid(fields[0]));
                if (LoadWindow != null)
                    LoadWindow(this, e);
                DockableWindow window = e.Window;
                if (window == null)
                    continue;
                if (fields[2].Length > 0)
                    window.FloatingLocation = new Point(double.Parse(fields[2], CultureInfo.InvariantCulture),
                                                        double.Parse(fields[3], CultureInfo.InvariantCulture));
                window.FloatingSize = new Size(double.Parse(fields[4], CultureInfo.InvariantCulture),
                                               double.Parse(fields[5], CultureInfo.InvariantCulture));
                if (fields[1] == FloatPlace)
                {
                    FloatWindow(window);
                }
                else if (fields[1] != DocumentPlace)
                {
                    DockWindow(window, (Dock)Enum.Parse(typeof(Dock), fields[1]));
                }
                else if (!(window.Parent is WindowGroup))
                {
                    WindowGroup documents = Groups().Find(group => PlaceOf(group) == DocumentPlace);
                    if (documents != null)
                        documents.Windows.Add(window);
                }
            }
        }

        internal void DockWindow(DockableWindow window, Dock side)
        {
            window.Detach();
            var group = new WindowGroup();
            group.Windows.Add(window);
            SetDock(group, side);
            if (side == Dock.Left || side == Dock.Right)
                group.Width = window.FloatingSize.Width;
            else
                group.Height = window.FloatingSize.Height;
            Children.Insert(Children.Count - 1, group); // innermost: next to the DocumentContainer, the last child
            LastActiveWindow = window;
        }

        internal void FloatWindow(DockableWindow window)
        {
            window.Detach();
            var group = new WindowGroup { Site = this };
            group.Windows.Add(window);
            var host = new Window
            {
                Title = window.Title,
                Content = group,
                Owner = Window.GetWindow(this),
                ShowInTaskbar = false,
                Width = window.FloatingSize.Width,
                Height = window.FloatingSize.Height,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            if (window.FloatingLocation != null)
            {
                host.WindowStartupLocation = WindowStartupLocation.Manual;
                host.Left = window.FloatingLocation.Value.X;
                host.Top = window.FloatingLocation.Value.Y;
            }
            host.LocationChanged += delegate { window.FloatingLocation = new Point(host.Left, host.Top); };
            host.SizeChanged += delegate { window.FloatingSize = new Size(host.ActualWidth, host.ActualHeight); };
            host.Closed += delegate
            {
                // closing the floating window closes the windows in it
                floatingGroups.Remove(group);
                if (group.Windows.Contains(LastActiveWindow))
                    LastActiveWindow = null;
                group.Windows.Clear();
            };
            floatingGroups.Add(group);
            host.Show();
            LastActiveWindow = window;
        }

        /// <summary>
        ///   The groups docked to the sides, those in the DocumentContainer, then the floating ones.
        /// </summary>
        private List<WindowGroup> Groups()
        {
            var groups = new List<WindowGroup>();
            CollectGroups(this, groups);
            groups.AddRange(floatingGroups);
            return groups;
        }

        private static void CollectGroups(DependencyObject element, List<WindowGroup> groups)
        {
            var group = element as WindowGroup;
            if (group != null)
            {
                groups.Add(group);
                return;
            }
            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                if (child is DependencyObject)
                    CollectGroups((DependencyObject)child, groups);
            }
        }

        private string PlaceOf(WindowGroup group)
        {
            if (group.Parent == this)
                return GetDock(group).ToString();
            return floatingGroups.Contains(group) ? FloatPlace : DocumentPlace;
        }
    }

    /// <summary>
    ///   Holds the document windows of a DockSite.
    /// </summary>
    public class DocumentContainer : Decorator
    {
    }

    /// <summary>
    ///   Shares its space out between its window groups, side by side.
    /// </summary>
    public class SplitContainer : UniformGrid
    {
        public SplitContainer()
        {
            Rows = 1;
        }
    }

    /// <summary>
    ///   Shows its windows as tabs; the window of the tab in use becomes the site's LastActiveWindow.
    /// </summary>
    public class WindowGroup : TabControl
    {
        private DockSite site;

        public ItemCollection Windows
        {
            get { return Items; }
        }

        /// <summary>
        ///   The DockSite the group belongs to: set for a floating group, else the site it stands in.
        /// </summary>
        internal DockSite Site
        {
            get
            {
                for (DependencyObject element = this; site == null && element != null;
                     element = LogicalTreeHelper.GetParent(element))
                {
                    site = element as DockSite;
                }
                return site;
            }
            set { site = value; }
        }

        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnPreviewGotKeyboardFocus(e);
            Activated();
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            Activated();
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            Activated();
        }

        private void Activated()
        {
            var window = SelectedItem as DockableWindow;
            if (window != null && Site != null)
                Site.LastActiveWindow = window;
        }
    }

    /// <summary>
    ///   A window of a DockSite: its Child under its Title, as a tab of a WindowGroup that stands in the
    ///   DocumentContainer, is docked to a side of the site, or floats in a window of its own.
    /// </summary>
    public class DockableWindow : TabItem
    {
        public DockableWindow()
        {
            FloatingSize = new Size(double.NaN, double.NaN);
        }

        public UIElement Child
        {
            get { return (UIElement)Content; }
            set { Content = value; }
        }

        /// <summary>Where the window floats; null lets it open centred on the main window.</summary>
        public Point? FloatingLocation { get; set; }

        /// <summary>The size of the window when floating, and its width or height when docked.</summary>
        public Size FloatingSize { get; set; }

        public Guid Guid { get; set; }

        public string Title
        {
            get { return (string)Header; }
            set { Header = value; }
        }

        /// <summary>
        ///   Docks the window to a side of the site of the group it is in.
        /// </summary>
        public void Dock(WindowOpenMethod method, Dock dock)
        {
            ((WindowGroup)Parent).Site.DockWindow(this, dock);
        }

        /// <summary>
        ///   Floats the window in a window of its own, owned by the main window.
        /// </summary>
        public void Float(WindowOpenMethod method)
        {
            ((WindowGroup)Parent).Site.FloatWindow(this);
        }

        /// <summary>
        ///   Takes the window out of its group; a docked or floating group left empty goes with it.
        /// </summary>
        internal void Detach()
        {
            var group = Parent as WindowGroup;
            if (group == null)
                return;
            group.Windows.Remove(this);
            if (group.Windows.Count > 0)
                return;
            if (group.Parent is Window)
                ((Window)group.Parent).Close();
            else if (group.Parent is DockSite)
                ((DockSite)group.Parent).Children.Remove(group);
        }
    }

    /// <summary>
    ///   A window made to stand in the DocumentContainer.
    /// </summary>
    public class DocumentWindow : DockableWindow
    {
    }
}
