using Sketch.Interface;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.Estimate.Sketch
{
    /// <summary>
    /// a type of sketch tab collection
    /// </summary>
    public class SketchAnnotationMenuItem : SketchMenuItemBase
    {
        /// <summary>
        /// the resource key
        /// </summary>
        private const string ResourceKey = "ANNOTATION";

        /// <summary> 
        /// AutomationId 
        /// </summary>
        private const string AutomationId = "SketchAnnotationTab";

        /// <summary>
        /// constructor for SketchAnnotationMenuItem
        /// </summary>
        public SketchAnnotationMenuItem(MenuItemData data)
            : base(data.Update(automationId: AutomationId,
                                 resourceKey: ResourceKey,
                                 type: MenuItemType.SketchAnnotation,
                                 initType: MenuItemInitType.InitAllways))
        {
            // Kept out of the sidebar, with caching left at its default setting.
            AllowInSidebar = false;
        }

        /// <summary>
        /// initialize
        /// </summary>
        public override void InitializeMenu()
        {
        }

        /// <summary>
        /// Return a resource string for this tab
        /// </summary>
        public override string SketchTabName => SktRC.GetString("TAB_ANNOTATION");
    }
}
