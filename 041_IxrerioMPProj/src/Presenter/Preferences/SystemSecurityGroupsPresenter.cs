/*
 * Hosts the system security groups preferences page: the constructor wraps the model's
 * SecurityGroupSLModel in a nested SecurityGroupSLControlPresenter for the view, and
 * EnableInputControls is a plain flag that starts true.
 */
using Core.Sys;
using System.ComponentModel;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Global.Presenter.SecurityGroups;

namespace Ixrerio.MP.Proj.Presenter.Preferences
{
    public class SystemSecurityGroupsPresenter : Presenter<SystemSecurityGroupsModel>
    {
        private bool _enableInputControls = true;

        public SystemSecurityGroupsPresenter(SystemSecurityGroupsModel model)
            : base(model)
        {
            SecurityGroupSLPresenter = new SecurityGroupSLControlPresenter(model.SecurityGroupSLModel);
        }

        #region Presenter Overrides
        
        public override void Initialized()
        {
        }

        #endregion

        #region Public Bindings.

        public SecurityGroupSLControlPresenter SecurityGroupSLPresenter { get; private set; }

        /// <summary>
        /// DefaultValue only describes the default; the field initializer supplies the actual true,
        /// and the setter does not notify.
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
