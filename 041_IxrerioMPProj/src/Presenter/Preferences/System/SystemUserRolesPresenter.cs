/*
 * Hosts the system user roles preferences page: the constructor wraps the model's UserRolesSLModel
 * in a nested UserRolesSLPresenter for the view to bind, and EnableInputControls is a plain flag
 * that starts true.
 */
using Core.Sys;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Global.Presenter;
using System.ComponentModel;

namespace Ixrerio.MP.Proj.Presenter.Preferences.System
{
    public class SystemUserRolesPresenter : Presenter<SystemUserRolesModel>
    {
        private bool _enableInputControls = true;

        public SystemUserRolesPresenter(SystemUserRolesModel model)
            : base(model)
        {
            UserRolesSLPresenter = new UserRolesSLPresenter(model.UserRolesSLModel);
        }

        #region Presenter Overrides
        
        public override void Initialized()
        {
        }

        #endregion

        #region Public Bindings.

        public UserRolesSLPresenter UserRolesSLPresenter { get; private set; }

        /// <summary>
        /// DefaultValue is metadata only; the field initializer supplies the starting true, and the
        /// setter raises no change notification.
        /// </summary>
        [DefaultValue(true)]
        public bool EnableInputControls
        {
            get
            {
                return _enableInputControls;
            }
            set
            {
                _enableInputControls = value;
            }
        }
        #endregion
    }
}
