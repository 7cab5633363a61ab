/*
 * Third-party preferences page with no children, initialized on select; the presenter and its
 * model are created on first request and then cached.
 */
using Core.Sys.NoRes;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model.Preferences;
using Ixrerio.MP.ControlCenter.Presenter.Preferences;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.ControlCenter.Menu.Preferences
{
    /// <summary>
    /// Third-party preferences page. Its model lists only the applications found here (showAll false) for this
    /// dashboard context.
    /// </summary>
    public class ThirdPartyMenu : MenuItem
    {
        private const string ResourceKey = "_3RD_PARTY";
        private const string AutomationId = "thirdParty";
        private ThirdPartyPreferencesPresenter _presenter;

        public ThirdPartyMenu([NotNull]MenuItemBase parent, int id, [NotNull]IXm8State xm8State)
            : base(parent, id, AutomationId, ResourceKey, xm8State, MenuItemInitType.OnSelect)
        {
        }

        public override object GetDataContext()
        {
            // The model receives this menu item; the presenter is built on the first call, and
            // later calls return the stored instance.
            return _presenter ?? (_presenter = new ThirdPartyPreferencesPresenter(new ThirdPartyPreferencesModel(this)));
        }

        public override void InitializeMenu()
        {
        }
    }
}
