/*
 * Project preferences page with no children, initialized on select; GetDataContext lazily builds a
 * ProjectPreferencesPresenter over a model that is handed this menu item.
 */
using Core.Sys.NoRes;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model.Preferences;
using Ixrerio.MP.ControlCenter.Presenter.Preferences.ProjectPreferences;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.ControlCenter.Menu.Preferences
{
    public class ProjectMenu : MenuItem
    {
        private const string ResourceKey = "PROJECT";
        private const string AutomationId = "project";
        private ProjectPreferencesPresenter _presenter;

        public ProjectMenu([NotNull]MenuItemBase parent, int id, [NotNull]IXm8State xm8State)
            : base(parent, id, AutomationId, ResourceKey, xm8State, MenuItemInitType.OnSelect)
        {
        }

        public override object GetDataContext()
        {
            // Created on the first call only; later calls reuse the cached presenter and its
            // model.
            return _presenter ?? (_presenter = new ProjectPreferencesPresenter(new ProjectPreferencesModel(this)));
        }

        public override void InitializeMenu()
        {
        }
    }
}
