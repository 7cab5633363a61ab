/*
 * Builds the project preferences page from six child presenters, all constructed on the same
 * ProjectPreferencesModel, so edits made in one card are visible to the others. InitializeList
 * then registers them with the base parent presenter in a fixed order.
 */
using Ixrerio.MP.ControlCenter.Data.Preferences.ProjectPreferences;
using Ixrerio.MP.ControlCenter.Model.Preferences;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences.ProjectPreferences
{
    public class ProjectPreferencesPresenter : PreferencesPresenterParentBase<ProjectPreferencesChanged>
    {
        private ProjectPreferencesModel _projectModel;
        /// <summary>
        /// Casts the base's _model lazily and caches it; the result is null if _model is not a
        /// ProjectPreferencesModel.
        /// </summary>
        public ProjectPreferencesModel Model => _projectModel ??
                                                (_projectModel = _model as ProjectPreferencesModel);
        
        public ProjectReportsChildPresenter ReportsPresenter { get; }

        public ProjectAdministrativeCardPresenter AdministrativePresenter { get; }

        public ProjectPersonnelChildPresenter PersonnelPresenter { get; }

        public ProjectResequenceLineNumbersChildPresenter ProjectResequencePresenter { get; }

        public ProjectLossChildPresenter ProjectLossPresenter { get; }
        
        public ProjectTagsCardPresenter ProjectTagsPresenter { get; }

        public ProjectPreferencesPresenter(ProjectPreferencesModel model)
            : base(model)
        {
            ReportsPresenter = new ProjectReportsChildPresenter(model);
            AdministrativePresenter = new ProjectAdministrativeCardPresenter(model);
            PersonnelPresenter = new ProjectPersonnelChildPresenter(model);
            ProjectResequencePresenter = new ProjectResequenceLineNumbersChildPresenter(model);
            ProjectLossPresenter = new ProjectLossChildPresenter(model);
            ProjectTagsPresenter = new ProjectTagsCardPresenter(model);

            // The children are registered only after all six exist, in the order they are passed
            // here.
            InitializeList(ReportsPresenter, AdministrativePresenter, PersonnelPresenter,
                ProjectResequencePresenter, ProjectLossPresenter, ProjectTagsPresenter);
        }
    }
}
