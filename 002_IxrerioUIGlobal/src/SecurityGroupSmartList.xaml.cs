/*
 * WPF window showing the security group list control. When the base window initializes it with a
 * presenter, OnInitialize hands the SLControl sub-presenter to the embedded control and binds the
 * window.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Ixrerio.MP.Global.Model.SecurityGroups;
using Ixrerio.MP.Global.Presenter.SecurityGroups;

namespace Ixrerio.UI.Global
{
	public class SecurityGroupSLWrapper : Core.UI.WindowBase<SecurityGroupSLPresenter, SecurityGroupSLModel>
	{
		public SecurityGroupSLWrapper()
		{
		}
	}

	public partial class SecurityGroupSmartList : SecurityGroupSLWrapper
	{
		public SecurityGroupSmartList()
		{
			this.InitializeComponent();
		}

		protected override void OnInitialize([NotNull] SecurityGroupSLPresenter presenter)
		{
			this._secGroupSLControl.Initialize(presenter.SLControl);
			this.DataContext = presenter;
		}
	}
}
