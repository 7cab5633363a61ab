/*
 * Declares the Pricing sub-tab of the XactContents tab. The base is given this tab's automation
 * id, resource key, Pricing menu type and InitAllways init type, and InitializeMenu adds nothing.
 */
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.Estimate.XactContents
{
    /// <summary>
    /// XactContents sub-MenuItem for Pricing
    /// </summary>
    public class PricingMenuItem : XactContentsMenuItemBase
    {
        /// <summary>
        /// the resource string
        /// </summary>
        private const string ResourceKey = "PRICING";

        /// <summary>
        /// AutomationId
        /// </summary>
        private const string AutomationId = "PricingTab";

        /// <summary>
        /// constructor
        /// </summary>
        public PricingMenuItem(MenuItemData data)
            : base(data.Update(automationId: AutomationId,
                                 resourceKey: ResourceKey,
                                 type: MenuItemType.Pricing,
                                 initType: MenuItemInitType.InitAllways))
        {
            // These assignments follow the base constructor, so they win over any base value.
            AllowInSidebar = false;
            // Caching is disabled for this tab, as it is for every XactContents sub-tab.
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
