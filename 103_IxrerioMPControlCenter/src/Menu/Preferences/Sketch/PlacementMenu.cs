/*
 * Sketch placement page, initialized on activation; its presenter combines a model bound to this
 * item with a RegionalSettingsHelper taken from the IoC container.
 */
using Core.Sys.NoRes;
using Shared.IoC;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model.Preferences.Sketch;
using Ixrerio.MP.ControlCenter.Presenter.Preferences.Sketch;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.ControlCenter.Menu.Preferences.Sketch
{
    public class PlacementMenu : MenuItem
    {
        private const string ResourceKey = "PLACEMENT";
        private const string AutomationId = "placement";
        private PlacementPresenter _presenter;

        public PlacementMenu(MenuItemBase parent, int id, [NotNull]IXm8State xm8State)
            : base(parent, id, AutomationId, ResourceKey, xm8State, MenuItemInitType.OnActivated)
        {
        }

        public override object GetDataContext()
        {
            // The helper is resolved only when the presenter is first created, not when the menu
            // is constructed; later calls reuse the cached presenter.
            return _presenter ?? (_presenter = new PlacementPresenter(new PlacementModel(this), IoCContainer.Instance.Resolve<RegionalSettingsHelper>()));
        }

        public override void InitializeMenu()
        {
        }
    }
}
