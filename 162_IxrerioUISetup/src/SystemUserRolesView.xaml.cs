/*
 * Preference-page control for system user roles. It hosts a UserRolesSL child in its _content
 * placeholder and, on initialization, gives that child its own sub-presenter before it tells the
 * outer presenter it is ready.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Core.UI;
using Ixrerio.MP.Proj.Presenter;
using Telerik.Windows.Controls;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.UI.Global;
using Ixrerio.MP.Proj.Presenter.Preferences.System;
using Ixrerio.MP.Proj.Model.Preferences;
using Core.Sys;


namespace Ixrerio.UI.Setup
{
    public partial class SystemUserRolesView : ControlBase, IViewControl<SystemUserRolesPresenter, SystemUserRolesModel>
    {
        UserRolesSL _userRoleSL;

        public SystemUserRolesView()
        {
            InitializeComponent();
            // The child is built in the constructor, so Initialize can rely on it existing.
            _userRoleSL = new UserRolesSL();
            _userRoleSL.Name = "userRoleSL";
            _content.Content = _userRoleSL;
        }

        public void Initialize(SystemUserRolesPresenter presenter)
        {
            // The child is bound before presenter.Initialized() runs, so it is ready for whatever
            // the presenter does in that call.
            _userRoleSL.Initialize(presenter.UserRolesSLPresenter);
            presenter.Initialized();            
        }
    }
}
