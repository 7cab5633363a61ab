// Stand-ins for Telerik's tab control and its tab items, which Ixrerio.UI.Print's (093) print and purchase-order
// views fill with one tab a report or page: the plain WPF TabControl and TabItem. For 047's editors the tab control
// raises its SelectionChanged with Telerik's argument type (RadSelectionChangedEventArgs).
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public delegate void RadSelectionChangedEventHandler(object sender, RadSelectionChangedEventArgs e);

    /// <summary>Telerik's selection-changed args: plain WPF SelectionChangedEventArgs.</summary>
    public class RadSelectionChangedEventArgs : SelectionChangedEventArgs
    {
        public RadSelectionChangedEventArgs(RoutedEvent id, IList removedItems, IList addedItems) : base(id, removedItems, addedItems) { }
    }

    public class RadTabControl : TabControl
    {
        public static new readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "RadSelectionChanged", RoutingStrategy.Bubble, typeof(RadSelectionChangedEventHandler), typeof(RadTabControl));

        public new event RadSelectionChangedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            RaiseEvent(new RadSelectionChangedEventArgs(SelectionChangedEvent, e.RemovedItems, e.AddedItems) { Source = this });
        }

        /// <summary>When Telerik's drop-down list of the tabs shows (081's level tabs set it); a plain TabControl has
        /// no such list, so the setting is only kept.</summary>
        public TabControlDropDownDisplayMode DropDownDisplayMode { get; set; }

        /// <summary>Content shown beside the tabs (070's payment tracker puts its toolbar there); the plain TabControl
        /// keeps it without showing it.</summary>
        public static readonly DependencyProperty AdditionalContentProperty =
            DependencyProperty.Register("AdditionalContent", typeof(object), typeof(RadTabControl));
        public object AdditionalContent { get { return GetValue(AdditionalContentProperty); } set { SetValue(AdditionalContentProperty, value); } }
        public DataTemplate AdditionalContentTemplate { get; set; }
    }

    /// <summary>When a RadTabControl shows its drop-down list of tabs.</summary>
    public enum TabControlDropDownDisplayMode { Collapsed, Visible, WhenNeeded }

    public class RadTabItem : TabItem { }
}
