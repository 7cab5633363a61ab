// The estimate tab's child ids, written from EstimateMenuItem and XactContentsMenuItem (their only callers), which
// no part holds: each id becomes a path segment, so siblings need distinct values; numbered in the order the
// callers add the children.
namespace Ixrerio.MP.EW.Menu.Estimate
{
    /// <summary>Ids of the estimate tab's children: sketch, estimate items, XactContents.</summary>
    public enum TabIndex
    {
        Sketch,
        EstimateItems,
        XactContents
    }

    /// <summary>Ids of the XactContents tab's children, in the order XactContentsMenuItem adds them.</summary>
    public enum SubTabIndex
    {
        Inventory_Index,
        Pricing_Index,
        Interview_Index,
        CatSelReview_Index
    }
}
