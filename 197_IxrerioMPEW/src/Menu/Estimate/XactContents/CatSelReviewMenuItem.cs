/*
 * A leaf sub-tab under the XactContents tab. It fixes its automation id, resource key,
 * CatSelReview menu type and InitAllways init type, and adds no child items.
 */
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.Estimate.XactContents
{
    /// <summary>
    /// XactContents sub-MenuItem for CatSelReview
    /// </summary>
    public class CatSelReviewMenuItem : XactContentsMenuItemBase
    {
        /// <summary>
        /// the resource string
        /// </summary>
        private const string ResourceKey = "CAT_SEL_REVIEW";

        /// <summary>
        /// AutomationId
        /// </summary>
        private const string AutomationId = "CatSelReviewTab";

        /// <summary>
        /// constructor
        /// </summary>
        public CatSelReviewMenuItem(MenuItemData data)
            : base(data.Update(automationId: AutomationId,
                                 resourceKey: ResourceKey,
                                 type: MenuItemType.CatSelReview,
                                 initType: MenuItemInitType.InitAllways))
        {
            // Both flags are assigned after the base constructor has run, so any value the base
            // gives them is overridden here.
            AllowInSidebar = false;
            // The other three XactContents sub-tabs set this same pair of flags.
            AllowCaching = false;
        }

        /// <summary>
        /// initialize
        /// </summary>
        public override void InitializeMenu()
        {
        }
    }
}
