using System.Windows;
using System.Windows.Controls;

using Core.Data;
using Core.Data.Res;
using Core.MP;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Core.UI.WPF;

using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj;

using Ixrerio.UI.Global;

using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Ixrerio.MP.Proj.Presenter.Preferences;
using Ixrerio.MP.Proj.Model.Preferences;

namespace Ixrerio.UI.Setup
{
    /// <summary>
    /// Interaction logic for SystemSecurityGroupsView.xaml
    /// </summary>
    public partial class SystemSecurityGroupsView : ControlBase, IViewControl<SystemSecurityGroupsPresenter, SystemSecurityGroupsModel>
    {
        #region IPWControl Members

        /// <summary>
        /// Binds the embedded security group list to the specified presenter.
        /// </summary>
        public void Initialize(SystemSecurityGroupsPresenter presenter)
        {
            // The embedded list gets its own presenter and must be initialized before the page
            // presenter is told it is ready.
            _securitySL.Initialize(presenter.SecurityGroupSLPresenter);
            // Called last so the page presenter sees a fully bound security group list.
            presenter.Initialized();
        }

        #endregion IPWControl Members

        /// <summary>
        /// Initializes a new instance of the SystemSecurityGroupsView class.
        /// </summary>
        public SystemSecurityGroupsView()
        {
            InitializeComponent();
        }
    }
}
