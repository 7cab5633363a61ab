/*
 * Base for presenters of cards nested inside a parent preferences page. A card's Refresh only
 * re-notifies its own bindings; the parent refreshes the dashboard and the model, then calls each
 * child.
 */
using static Core.Data.PreferenceChanges;
using Core.Sys.NoRes;
using Ixrerio.MP.ControlCenter.Model.Preferences;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences
{
    public abstract class PreferencesPresenterChildCardBase<T> : PreferencesPresenterBase<T> where T : ChangeFlagsBase<T>, new()
    {
        protected PreferencesPresenterChildCardBase([NotNull]PreferencesModelBase<T> model) : base(model)
        {
            
        }
        
        public override void Refresh()
        {
            // Does not call base.Refresh, so the dashboard and the model are not refreshed again
            // for every card.
            OnChange(null);
        }
    }
}
