using Sketch.Interface;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.Estimate.Sketch
{
    /// <summary>
    /// AerialSketch
    /// </summary>
    public class AerialSketchMenuItem : SketchMenuItemBase
    {
        /// <summary>
        /// the resource string
        /// </summary>
        private const string ResourceKey = "AERIAL_SKETCH";

        /// <summary> 
        /// AutomationId 
        /// </summary>
        private const string AutomationId = "AerialSketchTab";

        /// <summary>
        /// constructor
        /// </summary>
        public AerialSketchMenuItem(MenuItemData data)
            : base(data.Update(automationId: AutomationId,
                                 resourceKey: ResourceKey,
                                 type: MenuItemType.AerialSketch,
                                 initType: MenuItemInitType.InitAllways))
        {
            // Kept out of the sidebar; unlike the contents sub-tabs, caching is left at its
            // default.
            AllowInSidebar = false;
        }

        /// <summary>
        /// initialize menu
        /// </summary>
        public override void InitializeMenu()
        {
        }

        /// <summary>
        /// Return a resource string for this tab
        /// </summary>
        public override string SketchTabName => SktRC.GetString(ResourceKey);
    }
}
