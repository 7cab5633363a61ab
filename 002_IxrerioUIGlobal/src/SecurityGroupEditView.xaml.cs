/*
 * WPF dialog for editing a security group through a ManageSecurityGroupPresenter. The constructor
 * sizes the window to its content and styles tree items as checkable. Initialize routes the
 * presenter's messages to warning boxes, lets the presenter finish setup, then binds it before
 * base initialization.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Global.Model.SecurityGroups;
using Ixrerio.MP.Global.Presenter.SecurityGroups;

namespace Ixrerio.UI.Global
{
	public class SecurityGroupEditViewWrapper : WindowBase<ManageSecurityGroupPresenter, ManageSecurityGroupModel>
	{
	}

	public partial class SecurityGroupEditView : SecurityGroupEditViewWrapper
	{
		public SecurityGroupEditView()
		{
			this.InitializeComponent();
			this.SizeToContent = SizeToContent.WidthAndHeight;
			this._treeView.ItemContainerStyle = (Style)this.Resources["CheckableTreeViewItemStyle"];
		}

		public void Initialize([NotNull] ManageSecurityGroupPresenter presenter)
		{
			this._presenter = presenter;
			this._presenter.EventShowMessage += this.DisplayMessage;
			// Setup runs before DataContext is assigned, so bindings first read the presenter in
			// its initialized state.
			this._presenter.Initialized();
			this.DataContext = presenter;

			base.Initialize(presenter);
		}

		private void DisplayMessage([NotNull] string message)
		{
			MessageBoxNew.Warning(this, message);
		}
	}
}
