/*
 * Lists the eight columns of the CatSel review grid, from line number through approval.
 */
namespace Ixrerio.UI.EWD.XactContents.CatSelReview
{
    internal enum CatSelColumnEnum
    {
        LineNumber,
        Room,
        ItemDescription,
        CatSelDescription,
        Status,
        Category,
        Selector,
        Approval
    }
}
