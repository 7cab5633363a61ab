/*
 * Base for the project preference child cards: it passes the model to the card base and exposes it
 * as a ProjectPreferencesModel, cast from the base's _model on first read and cached; a failed
 * cast yields null and is retried on each read.
 */
using Ixrerio.MP.ControlCenter.Data.Preferences.ProjectPreferences;
using Ixrerio.MP.ControlCenter.Model.Preferences;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences.ProjectPreferences
{
    public abstract class ProjectPreferencesChildPresenterBase : PreferencesPresenterChildCardBase<ProjectPreferencesChanged>
    {
        private ProjectPreferencesModel _projectModel;
        public ProjectPreferencesModel Model => _projectModel ?? (_projectModel = _model as ProjectPreferencesModel);

        protected ProjectPreferencesChildPresenterBase(ProjectPreferencesModel model) : base(model)
        {
        }
    }
}
