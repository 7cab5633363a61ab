/*
 * Declares the Inventory sub-tab, the first child that XactContentsMenuItem adds. It carries its
 * own automation id, resource key and InitAllways init type, and has no child items.
 */
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.Estimate.XactContents
{
    /// <summary>
    /// XactContents sub-MenuItem for Inventory
    /// </summary>
    public class InventoryMenuItem : XactContentsMenuItemBase
    {
        /// <summary>
        /// the resource string
        /// </summary>
        private const string ResourceKey = "INVENTORY";

        /// <summary>
        /// AutomationId
        /// </summary>
        private const string AutomationId = "InventoryTab";

        /// <summary>
        /// constructor
        /// </summary>
        public InventoryMenuItem(MenuItemData data)
            : base(data.Update(automationId: AutomationId,
                                 resourceKey: ResourceKey,
                                 type: MenuItemType.Inventory,
                                 initType: MenuItemInitType.InitAllways))
        {
            // Same pair of flags as the sibling sub-tabs, assigned in the reverse order; order
            // does not matter for these two plain assignments.
            AllowCaching = false;
            // Assigned after the base constructor, so the base value is overridden.
            AllowInSidebar = false;
        }

        /// <summary>
        /// initialize
        /// </summary>
        public override void InitializeMenu()
        {
        }
    }
}
