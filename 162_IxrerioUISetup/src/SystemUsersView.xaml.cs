using System.Windows;
using System.Windows.Controls;
using Core.Data;
using Core.Data.Res;
using Core.MP;
using Core.MP.Model;
using Core.UI;
using Core.UI.WPF;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj;
using Ixrerio.UI.Global;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Ixrerio.MP.Proj.Presenter.Preferences.System;
using Ixrerio.MP.Proj.Model.Preferences;

namespace Ixrerio.UI.Setup
{
    /// <summary>
    /// Interaction logic for SystemUsersView.xaml
    /// </summary>
    public partial class SystemUsersView : ControlBase, IViewControl<SystemUsersPresenter, SystemUsersModel>
    {
        private UserResourceSL _userSL;

        /// <summary>
        /// Initializes a new instance of the SystemUsersView class.
        /// </summary>
        public SystemUsersView()
        {
            InitializeComponent();

            // The user list is created in code and put into the content host, so it exists before
            // Initialize uses it.
            _userSL = new UserResourceSL { Name = "userSL" };
            _content.Content = _userSL;
        }

        #region IPWControl Members

        /// <summary>
        /// Binds the embedded user list to the specified presenter.
        /// </summary>
        public void Initialize(SystemUsersPresenter presenter)
        {
            // Must run after the constructor has created the user list; the list gets its own
            // presenter.
            _userSL.Initialize(presenter.UsersSLPresenter);
            presenter.Initialized();
        }

        #endregion IPWControl Members
    }
}
