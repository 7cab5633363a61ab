/*
 * Hosts the system users preferences page. The constructor wraps the model's UserSLModel in a
 * nested UserResourceSLPresenter for the view, EnableInputControls is a plain flag starting true,
 * and IsSolveLio reports the company type from the model's state.
 */
using System.ComponentModel;
using Core.Interface.ITables;
using Ixrerio.MP.Proj.Model.Preferences;
using Core.Sys;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.MP.Proj.Presenter.Preferences.System
{
    public class SystemUsersPresenter : Presenter<SystemUsersModel>
    {
        private bool _enableInputControls = true;

        public SystemUsersPresenter(SystemUsersModel model)
            : base(model)
        {
            UsersSLPresenter = new UserResourceSLPresenter(model.UserSLModel);
        }

        #region Presenter Overrides
        
        public override void Initialized()
        {
        }

        #endregion

        #region Public Bindings.

        public UserResourceSLPresenter UsersSLPresenter { get; private set; }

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

        /// <summary>
        /// Recomputed on each read with no change notification; the model's State must implement
        /// ICoreState, or the explicit cast throws InvalidCastException.
        /// </summary>
        public bool IsSolveLio
        { get { return ((ICoreState)_model.State).CompanyType == Core.Data.CompanyTypeEnum.SolveLio; } }

        #endregion
    }
}
