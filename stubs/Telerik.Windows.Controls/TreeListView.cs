// Stand-in for Telerik's RadTreeListView, which Ixrerio.UI.QualityReviewWizard's (072) comparison and results pages place
// in their XAML by name only: the grid stand-in (a tree list is a grid whose rows nest; the stand-in does not nest them).
namespace Telerik.Windows.Controls
{
    public class RadTreeListView : Telerik.Windows.Controls.GridView.GridViewDataControl { }
}
