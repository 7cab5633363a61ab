/*
 * Code-behind for a XAML user control whose only code loads its markup on construction.
 */
using System.Windows.Controls;

namespace Ixrerio.UI.EWD.AdminInfoViews
{
    public partial class CollaborationPerformedParams : UserControl
    {
        public CollaborationPerformedParams()
        {
            InitializeComponent();
        }
    }
}
