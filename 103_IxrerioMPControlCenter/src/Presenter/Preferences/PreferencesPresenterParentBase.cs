/*
 * Base for preferences pages built from child cards. The parent keeps a list of child presenters
 * registered through InitializeList. On Refresh it first refreshes itself through the base class,
 * then refreshes each child.
 */
using static Core.Data.PreferenceChanges;
using System.Collections.Generic;
using Ixrerio.MP.ControlCenter.Model.Preferences;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences
{
    public abstract class PreferencesPresenterParentBase<T> : PreferencesPresenterBase<T> where T : ChangeFlagsBase<T>, new()
    {
        private List<PreferencesPresenterChildCardBase<T>> _children;

        private PreferencesModelBase<T> PrefModel => _model as PreferencesModelBase<T>;

        protected PreferencesPresenterParentBase(PreferencesModelBase<T> model) : base(model)
        {
        }
        
        /// <summary>
        /// Created on first access, so ChildPresenters is never null even if InitializeList was
        /// never called.
        /// </summary>
        protected List<PreferencesPresenterChildCardBase<T>> ChildPresenters => _children ?? (_children = new List<PreferencesPresenterChildCardBase<T>>());

        protected void InitializeList(params PreferencesPresenterChildCardBase<T>[] children)
        {
            // Appends to the list: a second call adds to the existing entries instead of replacing
            // them, and a child passed twice is refreshed twice.
            ChildPresenters.AddRange(children);
        }
        
        
        public override void Refresh()
        {
            // The base refresh runs first, so children re-notify only after the model has
            // reloaded; null entries are skipped.
            base.Refresh();
            foreach (PreferencesPresenterChildCardBase<T> child in ChildPresenters)
                child?.Refresh();
        }
    }
}
