/*
 * Stand-in for RibbonControlsLibrary (namespace Microsoft.Windows.Controls.Ribbon), the old WPF ribbon, which
 * no package registry serves. It holds only the members the program calls, done with plain WPF controls:
 * a RibbonCommand is a routed command that raises its own CanExecute and Executed events and whose
 * LabelTitle is the text its buttons, menu items and groups show; the Ribbon shows its application menu,
 * quick access toolbar and tabs (Themes/Generic.xaml).
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace Microsoft.Windows.Controls.Ribbon
{
    /// <summary>
    ///   The window a ribbon sits in; the commands of its controls are handled by their RibbonCommands.
    /// </summary>
    public class RibbonWindow : Window
    {
    }

    /// <summary>
    ///   A routed command that, wherever it is invoked in a RibbonWindow, raises its own CanExecute and
    ///   Executed events. LabelTitle is the text its controls show.
    /// </summary>
    public class RibbonCommand : RoutedUICommand
    {
        public RibbonCommand()
        {
            CommandManager.RegisterClassCommandBinding(typeof(RibbonWindow),
                new CommandBinding(this, OnExecuted, OnCanExecute));
        }

        public new event CanExecuteRoutedEventHandler CanExecute;

        public event ExecutedRoutedEventHandler Executed;

        public string LabelTitle
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        ///   Shows the LabelTitle of the element's Command in the given property of the element.
        /// </summary>
        internal static void ShowLabel(FrameworkElement element, DependencyProperty property)
        {
            element.SetBinding(property, new Binding("Command.LabelTitle") { RelativeSource = RelativeSource.Self });
        }

        private void OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (CanExecute != null)
                CanExecute(sender, e);
        }

        private void OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (Executed != null)
                Executed(sender, e);
        }
    }

    /// <summary>
    ///   The ribbon: its application menu and quick access toolbar on a row with its title, then its tabs.
    /// </summary>
    public class Ribbon : TabControl
    {
        public static readonly DependencyProperty ApplicationMenuProperty = DependencyProperty.Register(
            "ApplicationMenu", typeof(RibbonApplicationMenu), typeof(Ribbon));

        public static readonly DependencyProperty QuickAccessToolBarProperty = DependencyProperty.Register(
            "QuickAccessToolBar", typeof(RibbonQuickAccessToolBar), typeof(Ribbon));

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(string), typeof(Ribbon));

        static Ribbon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Ribbon), new FrameworkPropertyMetadata(typeof(Ribbon)));
        }

        public RibbonApplicationMenu ApplicationMenu
        {
            get { return (RibbonApplicationMenu)GetValue(ApplicationMenuProperty); }
            set { SetValue(ApplicationMenuProperty, value); }
        }

        public RibbonQuickAccessToolBar QuickAccessToolBar
        {
            get { return (RibbonQuickAccessToolBar)GetValue(QuickAccessToolBarProperty); }
            set { SetValue(QuickAccessToolBarProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
    }

    public class RibbonQuickAccessToolBar : ToolBar
    {
    }

    /// <summary>
    ///   A button that drops down its menu items, with the recent item list beside them and the footer below.
    /// </summary>
    public class RibbonApplicationMenu : ItemsControl
    {
        public static readonly DependencyProperty FooterProperty = DependencyProperty.Register(
            "Footer", typeof(object), typeof(RibbonApplicationMenu));

        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            "IsOpen", typeof(bool), typeof(RibbonApplicationMenu));

        public static readonly DependencyProperty RecentItemListProperty = DependencyProperty.Register(
            "RecentItemList", typeof(object), typeof(RibbonApplicationMenu));

        static RibbonApplicationMenu()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RibbonApplicationMenu),
                new FrameworkPropertyMetadata(typeof(RibbonApplicationMenu)));
        }

        public RibbonApplicationMenu()
        {
            // the menu closes once a menu item or button in it (not its own drop-down button) has run its command
            RoutedEventHandler close = (sender, e) =>
            {
                if (((FrameworkElement)e.OriginalSource).TemplatedParent != this)
                    Dispatcher.BeginInvoke(new Action(() => IsOpen = false));
            };
            AddHandler(MenuItem.ClickEvent, close);
            AddHandler(ButtonBase.ClickEvent, close);
        }

        public object Footer
        {
            get { return GetValue(FooterProperty); }
            set { SetValue(FooterProperty, value); }
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public object RecentItemList
        {
            get { return GetValue(RecentItemListProperty); }
            set { SetValue(RecentItemListProperty, value); }
        }
    }

    public class RibbonApplicationMenuItem : MenuItem
    {
        public RibbonApplicationMenuItem()
        {
            RibbonCommand.ShowLabel(this, HeaderProperty);
        }
    }

    /// <summary>
    ///   Lists its ItemsSource (recent files, shown by their Name) and raises MostRecentFileSelected with the
    ///   item chosen.
    /// </summary>
    public class RibbonHighlightingList : ListBox
    {
        public RibbonHighlightingList()
        {
            DisplayMemberPath = "Name";
        }

        public event EventHandler<MostRecentFileSelectedEventArgs> MostRecentFileSelected;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            object selectedItem = SelectedItem;
            if (selectedItem == null)
                return;
            SelectedItem = null; // so that the same item can be chosen again
            if (MostRecentFileSelected != null)
                MostRecentFileSelected(this, new MostRecentFileSelectedEventArgs(selectedItem));
        }
    }

    public class MostRecentFileSelectedEventArgs : EventArgs
    {
        public MostRecentFileSelectedEventArgs(object selectedItem)
        {
            SelectedItem = selectedItem;
        }

        public object SelectedItem { get; private set; }
    }

    /// <summary>
    ///   A tab of the ribbon, headed by its Label, showing its Groups side by side.
    /// </summary>
    public class RibbonTab : TabItem
    {
        private readonly ObservableCollection<RibbonGroup> groups = new ObservableCollection<RibbonGroup>();

        public RibbonTab()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            Content = new ItemsControl { ItemsSource = groups, ItemsPanel = new ItemsPanelTemplate(panel) };
        }

        public Collection<RibbonGroup> Groups
        {
            get { return groups; }
        }

        public string Label
        {
            get { return (string)Header; }
            set { Header = value; }
        }
    }

    /// <summary>
    ///   A group of ribbon controls side by side, headed by the LabelTitle of its Command and by a button that
    ///   invokes the Command (hidden while the Command can't execute).
    /// </summary>
    [ContentProperty("Items")]
    public class RibbonGroup : GroupBox
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof(RibbonCommand), typeof(RibbonGroup));

        private readonly ItemsControl items = new ItemsControl();

        public RibbonGroup()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            items.ItemsPanel = new ItemsPanelTemplate(panel);
            Content = items;
            var label = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
            label.SetBinding(TextBlock.TextProperty, new Binding("Command.LabelTitle") { Source = this });
            var launcher = new Button { Content = "...", Margin = new Thickness(4, 0, 0, 0) };
            launcher.SetBinding(ButtonBase.CommandProperty, new Binding("Command") { Source = this });
            launcher.IsEnabledChanged += delegate
            {
                launcher.Visibility = launcher.IsEnabled ? Visibility.Visible : Visibility.Collapsed;
            };
            Header = new StackPanel { Orientation = Orientation.Horizontal, Children = { label, launcher } };
        }

        public RibbonCommand Command
        {
            get { return (RibbonCommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public ItemCollection Items
        {
            get { return items.Items; }
        }
    }

    public class RibbonButton : Button
    {
        public RibbonButton()
        {
            RibbonCommand.ShowLabel(this, ContentProperty);
        }
    }

    public class RibbonToggleButton : ToggleButton
    {
        public RibbonToggleButton()
        {
            RibbonCommand.ShowLabel(this, ContentProperty);
        }
    }
}
