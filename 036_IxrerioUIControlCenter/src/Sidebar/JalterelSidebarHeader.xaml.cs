/*
 * Code-behind that only loads the header's XAML.
 */
using System.Windows.Controls;

namespace Ixrerio.UI.ControlCenter.Sidebar
{
    public partial class JalterelSidebarHeader
    {
        public JalterelSidebarHeader()
        {
            InitializeComponent();
        }
    }
}
