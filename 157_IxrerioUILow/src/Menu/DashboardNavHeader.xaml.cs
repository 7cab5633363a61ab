/*
 * Builds the dashboard header with a left nav bar, a scrolling content area below an extra header
 * panel, a search box and a profile combo. The constructor binds MaxContentHeight to the content
 * area's height minus the additional header's height, and each scroll change raises a notification
 * so HideScrollbarMargin is reread. When the DataContext becomes a MenuItem with a child that is
 * not allowed in the sidebar, the left nav bar is rebound to that menu's children. The menu's
 * search shortcut and its FocusSearchBox callback both move focus to the search box.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using MaterialDesignThemes.Wpf.Converters;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Model;
using MenuItem = Ixrerio.MP.Low.Menu.MenuItem;

namespace Ixrerio.UI.Low.Menu
{
    /// <summary>
    /// Interaction logic for DashboardNavHeader.xaml
    /// </summary>
    public partial class DashboardNavHeader : NavigationHeader
    {
        /// <summary>
        /// The default of 1000 applies only until the multi-binding set in the constructor produces
        /// a value.
        /// </summary>
        public readonly static DependencyProperty MaxContentHeightProperty = DependencyProperty.Register(
            "MaxContentHeight",
            typeof(double),
            typeof(DashboardNavHeader),
            new UIPropertyMetadata(1000.0));

        private double _profileDropDownMaxSize;

        public StackPanel AdditionalHeader
        {
            get { return _additionalHeader; }
        }

        public Action SaveCommand { get; set; }

        public Thickness ContentAreaMargin
        {
            set { _contentGrid.Margin = value; }
        }

        public double MaxContentHeight
        {
            get => (double)GetValue(MaxContentHeightProperty); 
            set => SetValue(MaxContentHeightProperty, value);
        }

        /// <summary>
        /// With the vertical scrollbar shown the right margin is 0; otherwise it is
        /// NegativeScrollBarXMargin, giving Thickness(0, 0, -16, 0) with the default.
        /// </summary>
        public Thickness HideScrollbarMargin =>
            new Thickness(0, 0, _contentArea.ComputedVerticalScrollBarVisibility == Visibility.Visible ? 0 : NegativeScrollBarXMargin, 0);
        public int NegativeScrollBarXMargin = -16;

        public DashboardNavHeader()
        {
            InitializeComponent();
            DataContextChanged += ChangeDataContext;

            _contentArea.ScrollChanged += (s, e) =>
            {
                // HideScrollbarMargin is a computed property with no change event of its own, so
                // this notification is what makes its bindings reread it.
                OnChange("HideScrollbarMargin");
            };

            // Subtracts the additional header's height from the content area's height; for example
            // 600 and 80 give a MaxContentHeight of 520.
            MultiBinding multiBinding = new MultiBinding
            {
                Bindings = {
                    new Binding
                    {
                        Source = _contentArea,
                        Path = new PropertyPath(ActualHeightProperty)
                    },
                    new Binding
                    {
                        Source = _additionalHeader,
                        Path = new PropertyPath(ActualHeightProperty)
                    }
                },
                Converter = new MathMultipleConverter { Operation = MathOperation.Subtract }
            };

            SetBinding(MaxContentHeightProperty, multiBinding);


        }

        private void ChangeDataContext(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is MenuItem menu)
            {
                // The nav bar is rebound only when at least one child has AllowInSidebar false;
                // otherwise the items source defined in XAML is kept.
                var hasHiddenSidebarItems = menu.MenuItems.Any(item => !((MenuItem)item).AllowInSidebar);
                if (hasHiddenSidebarItems)
                {
                    // The binding source is this control, so the path is resolved through this
                    // header's current DataContext.
                    _leftNavBar.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("DataContext.MenuItem.MenuItems") { Source = this });
                }
            }
        }

        /// <summary>
        /// Hosts a supplied header control; its DataContext follows this header's
        /// DataContext.DashboardPresenter through the binding, so it tracks later context changes.
        /// </summary>
        public DashboardNavHeader(NotifyControl dashboardHeader) : this()
        {
            dashboardHeader.VerticalAlignment = VerticalAlignment.Center;
            dashboardHeader.Name = "_dashboardHeader";
            dashboardHeader.SetBinding(DataContextProperty, new Binding("DataContext.DashboardPresenter") { Source = this });
            _dashboardHeaderGrid.Children.Add(dashboardHeader);
        }

        private void MainGrid_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the profile combo 500 pixels narrower than the grid but at least 50 wide: a
            // width of 800 gives 300, a width of 520 gives 50.
            _profileDropDownMaxSize = Math.Max(50, e.NewSize.Width - 500);
            _profileCombo.MaxWidth = _profileDropDownMaxSize;
        }

        protected virtual void Content_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            OnChange("MaxContentHeight");
        }

        private void SaveClick(object sender, MouseButtonEventArgs e)
        {
            SaveCommand?.Invoke();
        }

        private void OnSearchMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _searchTb.Focus();
        }

        public override bool ProcessKey(KeyPressedData data)
        {
            // A null MenuItem or shortcut yields false; the key is still passed to the base class
            // either way.
            if (MenuItem?.SearchKeyShortcut?.HasSameKeyDataAs(data) ?? false)
            {
                _searchTb.Focus();
            }

            return base.ProcessKey(data);
        }

        private void DashboardNavHeader_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (MenuItem != null)
            {
                // Assigned on Loaded, so the callback is set only if MenuItem was given before the
                // control loaded.
                MenuItem.FocusSearchBox = () =>
                {
                    _searchTb?.Focus();
                };
            }
        }
    }
}
