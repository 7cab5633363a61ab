/*
 * Pricing preferences page without children, initialized on select; its presenter is created on
 * first request with a model bound to this menu item, then reused.
 */
using Core.Sys.NoRes;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model.Preferences;
using Ixrerio.MP.ControlCenter.Presenter.Preferences;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.ControlCenter.Menu.Preferences
{
    public class PricingMenu : MenuItem
    {
        private const string ResourceKey = "PRICING";
        private const string AutomationId = "pricing";
        private PricingPreferencesPresenter _presenter;

        public PricingMenu([NotNull]MenuItemBase parent, int id, [NotNull]IXm8State xm8State)
            : base(parent, id, AutomationId, ResourceKey, xm8State, MenuItemInitType.OnSelect)
        {
        }

        public override object GetDataContext()
        {
            // The presenter is built once on the first call; later calls return the cached one.
            return _presenter ?? (_presenter = new PricingPreferencesPresenter(new PricingPreferencesModel(this)));
        }

        public override void InitializeMenu()
        {
        }
    }
}
