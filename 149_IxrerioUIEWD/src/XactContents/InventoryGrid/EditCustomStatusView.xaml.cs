/*
 * Code-behind for a window whose constructor only loads its XAML.
 */
using System.Windows;
using Core.UI;
using Core.Sys.Windows;

namespace Ixrerio.UI.EWD.XactContents.InventoryGrid
{
    public partial class EditCustomStatusView : UIWindowBase
    {
        public EditCustomStatusView()
        {
            InitializeComponent();
        }
    }
}
