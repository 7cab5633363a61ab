// Stand-ins for Telerik's tab control and its tab items, which Ixrerio.UI.Print's (093) print and purchase-order
// views fill with one tab a report or page: the plain WPF TabControl and TabItem.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadTabControl : TabControl { }

    public class RadTabItem : TabItem { }
}
