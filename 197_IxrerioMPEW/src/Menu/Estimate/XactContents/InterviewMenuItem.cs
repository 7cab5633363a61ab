/*
 * Declares the Interview sub-tab of the XactContents tab. Its menu data is updated with its own
 * automation id, resource key and InitAllways init type, and InitializeMenu adds no child items.
 */
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.Estimate.XactContents
{
    /// <summary>
    /// XactContents sub-MenuItem for Interview
    /// </summary>
    public class InterviewMenuItem : XactContentsMenuItemBase
    {
        /// <summary>
        /// the resource string
        /// </summary>
        private const string ResourceKey = "INTERVIEW";

        /// <summary>
        /// AutomationId
        /// </summary>
        private const string AutomationId = "InterviewTab";

        /// <summary>
        /// constructor
        /// </summary>
        public InterviewMenuItem(MenuItemData data)
            : base(data.Update(automationId: AutomationId,
                                 resourceKey: ResourceKey,
                                 type: MenuItemType.Interview,
                                 initType: MenuItemInitType.InitAllways))
        {
            // Set after the base constructor, so these values replace whatever the base assigned.
            AllowInSidebar = false;
            // Caching is switched off, matching the Inventory, Pricing and CatSelReview sub-tabs.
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
