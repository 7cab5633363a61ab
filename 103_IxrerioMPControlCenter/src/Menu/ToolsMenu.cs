/*
 * Tools menu entry with an icon, initialized on select, with no children and no default child; its
 * presenter is built lazily over a model bound to this item.
 */
using Core.Sys.NoRes;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.ControlCenter.Menu
{
    public class ToolsMenu : MenuItem
    {
        private const string ResourceKey = "TOOLS";
        private const string ImageKey = "Mbuild";
        private const string AutomationId = "tools";
        private ToolsPresenter _presenter;

        public ToolsMenu(MenuItemBase parent, int id, [NotNull]IXm8State xm8State)
            : base(parent: parent, id: id, automationId: AutomationId, resourceKey: ResourceKey,
                   xm8State: xm8State, initType: MenuItemInitType.OnSelect, imageSource: ImageKey)
        {
        }

        public override object GetDataContext()
        {
            // The first call creates and caches the presenter; later calls return it.
            return _presenter ?? (_presenter = new ToolsPresenter(new ToolsModel(this)));
        }

        public override void InitializeMenu()
        {
        }

        public override MenuItemBase GetDefaultMenuItem()
        {
            // Returns null, and InitializeMenu adds no children.
            return null;
        }
    }
}
