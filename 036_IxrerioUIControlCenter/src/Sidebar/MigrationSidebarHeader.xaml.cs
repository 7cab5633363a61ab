/*
 * Code-behind that does nothing beyond loading this header's XAML.
 */
using System.Windows.Controls;

namespace Ixrerio.UI.ControlCenter.Sidebar
{
    public partial class MigrationSidebarHeader
    {
        public MigrationSidebarHeader()
        {
            InitializeComponent();
        }
    }
}
