/*
 * View/edit page of sketch preferences and SketchMenu's default child; it initializes on
 * activation and lazily builds its presenter over a model bound to this item.
 */
using Core.Sys.NoRes;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model.Preferences.Sketch;
using Ixrerio.MP.ControlCenter.Presenter.Preferences.Sketch;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.ControlCenter.Menu.Preferences.Sketch
{
    public class ViewEditMenu : MenuItem
    {
        private const string ResourceKey = "VIEW_SLASH_EDIT";
        private const string AutomationId = "viewEdit";
        private ViewEditPresenter _presenter;

        public ViewEditMenu(MenuItemBase parent, int id, [NotNull]IXm8State xm8State)
            : base(parent, id, AutomationId, ResourceKey,
                      xm8State, MenuItemInitType.OnActivated)
        {
        }

        public override object GetDataContext()
        {
            // The presenter is created on the first call and reused afterwards.
            return _presenter ?? (_presenter = new ViewEditPresenter(new ViewEditModel(this)));
        }

        public override void InitializeMenu()
        {
        }
    }
}
