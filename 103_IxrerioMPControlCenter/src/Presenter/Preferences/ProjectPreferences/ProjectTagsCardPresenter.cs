/*
 * Exposes the project model's tag settings to its card: the ShowTags switch, the tag pane
 * presenter and the model's TagsRefreshed event.
 */
using System;
using Ixrerio.MP.ControlCenter.Model.Preferences;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences.ProjectPreferences
{
    public class ProjectTagsCardPresenter : ProjectPreferencesChildPresenterBase
    {
        #region Constructor

        public ProjectTagsCardPresenter(ProjectPreferencesModel model) : base(model)
        {
        }

        #endregion Constructor

        #region Events

        /// <summary>
        /// Handlers are added to and removed from the model's event directly, so the model holds
        /// them. Removing one here removes it from the model.
        /// </summary>
        public event Action TagsRefreshed
        {
            add { Model.TagsRefreshed += value; }
            remove { Model.TagsRefreshed -= value; }
        }

        #endregion Events

        #region Properties

        public bool ShowTags
        {
            get
            {
                return Model.ShowTags;
            }
            set
            {
                Model.ShowTags = value;
                OnChange("ShowTags");
            }
        }

        public TagMaterialPanePresenter TagPresenter => Model.TagPresenter;

        #endregion Properties

        #region Override

        public override void Refresh()
        {
            OnChange();
        }

        #endregion
    }
}
