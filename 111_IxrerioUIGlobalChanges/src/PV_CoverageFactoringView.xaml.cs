/*
 * Code-behind for a user control that only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Ixrerio.UI.GlobalChanges
{
    public partial class PV_CoverageFactoringView : UserControl
    {
        public PV_CoverageFactoringView()
        {
            InitializeComponent();
        }
    }
}
