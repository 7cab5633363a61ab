/*
 * WPF control hosting a smart list of security groups. Initialize subscribes to the presenter's
 * events: opening a group in a modal edit window, and showing serious errors or warnings as
 * message boxes. It then passes the smart list sub-presenter to the embedded view and binds the
 * layout root.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Global.Model.SecurityGroups;
using Ixrerio.MP.Global.Presenter.SecurityGroups;

namespace Ixrerio.UI.Global
{
	public partial class SecurityGroupSLControl : ControlBase, IViewControl<SecurityGroupSLControlPresenter, SecurityGroupSLModel>
	{
		public SecurityGroupSLControl()
		{
			this.InitializeComponent();
		}

		private void OpenManageSecurityGroup(ManageSecurityGroupPresenter presenter)
		{
			SecurityGroupEditView window = new SecurityGroupEditView();
			window.SetOwner(this);
			window.Initialize(presenter);

			// ShowDialog blocks this handler until the edit window closes.
			window.ShowDialog();
		}

		/// <summary>
		/// Forwards straight to the embedded smart list view and keeps no state of its own.
		/// </summary>
		public bool PreventFocusOnLoad
		{
			get { return this._smartListView.PreventFocusOnLoad; }
			set { this._smartListView.PreventFocusOnLoad = value; }
		}

		public void Initialize(SecurityGroupSLControlPresenter presenter)
		{
			presenter.OpenManageSecurityGroup += this.OpenManageSecurityGroup;
			presenter.ShowSeriousError += OnShowSeriousError;
			presenter.ShowWarning += OnShowWarning;

			this._smartListView.Initialize(presenter.SmartListPresenter);
			this.LayoutRoot.DataContext = presenter;
		}

		private void OnShowSeriousError(string error)
		{
			MessageBoxNew.SeriousError(this, error);
		}

		private void OnShowWarning(string warning)
		{
			MessageBoxNew.Warning(this, warning);
		}
	}
}
