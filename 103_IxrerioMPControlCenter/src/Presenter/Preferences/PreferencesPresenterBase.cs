/*
 * Shared base for preferences page presenters, tied to a PreferencesModelBase and to the
 * preferences dashboard. It saves through the model before a profile switch and refreshes the
 * dashboard, the model and the bindings afterwards. Restart requests pass to whoever subscribes to
 * RestartJalterelEvent.
 */
using static Core.Data.PreferenceChanges;
using Core.Sys.Windows;
using System.ComponentModel;
using System.Windows;
using Ixrerio.MP.ControlCenter.Menu;
using Ixrerio.MP.ControlCenter.Model.Preferences;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences
{
    public abstract class PreferencesPresenterBase<T> : CCMenuPresenterBase where T : ChangeFlagsBase<T>, new()
    {
        /// <summary>
        /// Null when the model is not a PreferencesModelBase&lt;T&gt;; SaveChanges and Refresh then
        /// skip the model.
        /// </summary>
        private PreferencesModelBase<T> PrefModel => _model as PreferencesModelBase<T>;
        
        public event ControlCenterMenu.RestartJalterelDelegate RestartJalterelEvent;

        /// <summary>
        /// Every preferences page shows the preferences dashboard.
        /// </summary>
        protected PreferencesPresenterBase(PreferencesModelBase<T> model) : base(model, Data.DashboardType.Preferences)
        {
        }

        public virtual void OnChangingProfile()
        {
            SaveChanges();
        }
        
        /// <summary>
        /// Once the new profile is in, the page shows its settings.
        /// </summary>
        public virtual void OnProfileChanged() => Refresh();

        /// <summary>
        /// Empty by default; pages that must react to closing override it and can set e.Cancel.
        /// </summary>
        public virtual void OnClosing(CancelEventArgs e)
        {
            
        }

        public virtual void SaveChanges() => PrefModel?.SaveChanges();

        public override void Refresh()
        {
            // Order: the dashboard first, then the model data, then OnChange with null rather than
            // a single property name, so the view updates only after the model has reloaded.
            DashboardPresenter.Refresh();
            PrefModel?.Refresh();
            OnChange(null);
        }
        
        /// <summary>
        /// Returns false when nobody is subscribed.
        /// </summary>
        public bool RestartJalterel(bool saveUi, bool signout) => RestartJalterelEvent?.Invoke(saveUi, signout) ?? false;
    }
}
