/*
 * Adds a horizontal quick-access toolbar to the dashboard header's additional header panel, with a
 * tab-specific toolbar nested as its first child. Both start collapsed; callers fill the outer
 * panel through InitQuickAccessToolBar, reach the inner panel through
 * GetTabSpecificQuickAccessToolBar, and switch visibility through the dispatcher so calls from
 * other threads reach the UI thread.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.Low.Menu
{
    public class SketchNavHeader : DashboardNavHeader
    {
        /// <summary>
        /// Captured at construction, so it is the dispatcher of the thread that created the header.
        /// </summary>
        private readonly Dispatcher _ownerThread = Dispatcher.CurrentDispatcher;
        private readonly StackPanel _quickAccessToolBar = new StackPanel
        {
            Orientation = Orientation.Horizontal,
        };
        private readonly StackPanel _tabSpecificQuickAccessToolBar = new StackPanel
        {
            Orientation = Orientation.Horizontal,
        };

        public Visibility TabSpecificToolBarVisibility
        {
            set 
            {
                // BeginInvoke queues the change and returns at once, unlike the blocking Invoke
                // used by the show and collapse methods.
                _ownerThread?.BeginInvoke(new Action(() => { _tabSpecificQuickAccessToolBar.Visibility = value; }));
            }
        }

        public SketchNavHeader()
        {
            InitializeComponent();

            _tabSpecificQuickAccessToolBar.Visibility = Visibility.Collapsed;
            _quickAccessToolBar.Visibility = Visibility.Collapsed;
            // Added before any caller content, so tab-specific tools sit at the start of the outer
            // toolbar.
            _quickAccessToolBar.Children.Add(_tabSpecificQuickAccessToolBar);
            AdditionalHeader.Children.Add(_quickAccessToolBar);
        }

        public void CollapseQuickAccess()
        {
            Dispatcher.Invoke(() => { _quickAccessToolBar.Visibility = Visibility.Collapsed; });
        }

        public void MakeQuickAccessVisible()
        {
            Dispatcher.Invoke(() => { _quickAccessToolBar.Visibility = Visibility.Visible; });
        }

        public QuickAccessInit InitQuickAccessToolBar
        {
            set
            {
                // Write-only: each assignment runs the given delegate once with the outer toolbar,
                // and null is ignored.
                value?.Invoke(_quickAccessToolBar);
            }
        }

        public StackPanel GetTabSpecificQuickAccessToolBar()
        {
            return _tabSpecificQuickAccessToolBar;
        }
    }
}
