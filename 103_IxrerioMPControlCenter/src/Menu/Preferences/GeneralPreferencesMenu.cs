/*
 * General preferences page with no children; it is initialized on select and lazily creates a
 * presenter whose model is given this menu item itself.
 */
using Core.Sys.NoRes;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model.Preferences;
using Ixrerio.MP.ControlCenter.Presenter.Preferences;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.ControlCenter.Menu.Preferences
{
    public class GeneralPreferencesMenu : MenuItem
    {
        private const string ResourceKey = "SETUP_SYSTEM_GENERAL";
        private const string AutomationId = "generalPrefs";
        private GeneralPreferencesPresenter _presenter;

        public GeneralPreferencesMenu([NotNull]MenuItemBase parent, int id, [NotNull]IXm8State xm8State)
            : base(parent, id, AutomationId, ResourceKey, xm8State, MenuItemInitType.OnSelect)
        {
        }

        public override object GetDataContext()
        {
            // Passing this lets the model reach its menu item; the presenter is built once and
            // then cached.
            return _presenter ?? (_presenter = new GeneralPreferencesPresenter(new GeneralPreferencesModel(this)));
        }

        public override void InitializeMenu()
        {
        }
    }
}
