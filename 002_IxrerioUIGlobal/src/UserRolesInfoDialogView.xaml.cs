/*
 * Window for user role info that sizes to its content. It connects presenter events to focusing,
 * message boxes and the security group smart list, and tells the presenter once that it has
 * loaded.
 */
using System.Windows;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
	public class UserRolesInfoDialogViewWrapper : Core.UI.WindowBase<UserRolesInfoPresenter, UserRolesInfoModel>
	{}

	public partial class UserRolesInfoDialogView : UserRolesInfoDialogViewWrapper 
	{
		public UserRolesInfoDialogView()
		{
			InitializeComponent();
			SizeToContent = System.Windows.SizeToContent.WidthAndHeight;

			this.Loaded += WhenLoaded;
		}

		protected override void OnInitialize( [Core.Sys.NotNull] UserRolesInfoPresenter presenter)
		{
			// Each handler uses this window as owner or parent, so the message boxes and the smart
			// list open on top of it.
			presenter.FocusSecurityGroup += () => _secPickList.Focus();
			presenter.ShowWarning += ( warning ) => Core.UI.MessageBoxNew.Warning(this, warning, null);
			presenter.ShowYesNoCancel += ( question, callback ) => Core.UI.MessageBoxNew.YesNoCancelQuestion( this, question, callback );
			presenter.ShowSecurityGroupSL += (securitySLPresenter ) =>
				{
					SecurityGroupSmartList theDialog = new SecurityGroupSmartList();
					theDialog.Initialize( securitySLPresenter );
					theDialog.Owner = this;
					theDialog.ShowDialog();
				};
		
			// The binding is set on LayoutRoot before base.OnInitialize runs.
			LayoutRoot.DataContext = presenter;

			base.OnInitialize( presenter );
		}

		private void WhenLoaded( object s, object e)
		{
			_presenter.ViewLoaded();
			// Removed after the first Loaded, so ViewLoaded runs only once.
			this.Loaded -= WhenLoaded;
		}
	}
}
