/*
 * Sketch calculations page listed under SketchMenu. Unlike SketchMenu it initializes on
 * activation, and its presenter is created lazily over a model bound to this item.
 */
using Core.Sys.NoRes;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model.Preferences.Sketch;
using Ixrerio.MP.ControlCenter.Presenter.Preferences.Sketch;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.ControlCenter.Menu.Preferences.Sketch
{
    public class CalculationsMenu : MenuItem
    {
        private const string ResourceKey = "CALCULATIONS";
        private const string AutomationId = "calculations";
        private CalculationsPresenter _presenter;

        public CalculationsMenu(MenuItemBase parent, int id, [NotNull]IXm8State xm8State)
            : base(parent, id, AutomationId, ResourceKey, xm8State, MenuItemInitType.OnActivated)
        {
        }

        public override object GetDataContext()
        {
            // Built once on first request and kept for all later calls.
            return _presenter ?? (_presenter = new CalculationsPresenter(new CalculationsModel(this)));
        }

        public override void InitializeMenu()
        {
        }
    }
}
