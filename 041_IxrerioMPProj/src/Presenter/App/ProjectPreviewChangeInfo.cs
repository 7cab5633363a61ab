/*
 * Carries the project code, profile code and project user that
 * ProjectPreviewPresenter.ProjectSelectionChanged needs. Only the constructor sets the values.
 */
using Core.Sys;

namespace Ixrerio.MP.Proj.Presenter.App
{
    public class ProjectPreviewChangeInfo
    {
        #region Constructor(s)
        /// <summary>
        /// The NotNull annotations are not enforced here; values are stored as given.
        /// </summary>
        public ProjectPreviewChangeInfo([NotNull] string projectCode, [NotNull] string profileCode, [NotNull] string user)
        {
            ProjectCode = projectCode;
            ProfileCode = profileCode;
            ProjectUser = user;
        }
        #endregion

        #region Properties
        [NotNull]
        public string ProjectCode { get; private set; }

        [NotNull]
        public string ProfileCode { get; private set; }

        [NotNull]
        public string ProjectUser { get; private set; }
        #endregion
    }
}
