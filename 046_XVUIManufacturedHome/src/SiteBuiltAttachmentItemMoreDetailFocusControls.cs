// SiteBuiltAttachmentItemMoreDetailFocusControls: which picklist of the site-built attachment's detail dialog takes the
// focus. No part holds it; written from its callers: SiteBuiltAttachmentItem.SetFocus passes IDs 1 to 7 to the dialog
// (0 is the item's own Year Built), and SiteBuiltAttachmentItemMoreDetail.ShowDialog selects the picklists in this order.
namespace XV.UI.ManufacturedHome
{
    public enum SiteBuiltAttachmentItemMoreDetailFocusControls
    {
        FoundationType = 1,
        FoundationMaterial,
        RoofMaterial,
        ExteriorWallMaterial,
        FloorCovering,
        WallFinish,
        VanityTopsCounters
    }
}
