using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Core.Data;
using Core.Sys;
using Core.MP.XactNet.Model;
using Core.MP.XactNet.Presenter;

namespace Core.UI.XactNet
{
	public class CDKeyDialogWrapper : WindowBase<CDKeyDialogPresenter, CDKeyDialogModel> {}

	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	public partial class CDKeyDialog : CDKeyDialogWrapper
	{
		public CDKeyDialog()
		{
			InitializeComponent();
		}

		protected override void OnInitialize([NotNull] CDKeyDialogPresenter presenter) 
		{
			base.OnInitialize(presenter);
			presenter.SetFocus = SetFocus;
			presenter.AssignCompanyType = AssignCompanyType;
		}

		private void SetFocus()
		{
			_tbKeyCode.Focus();
		}

		static private void AssignCompanyType(CompanyTypeEnum companyType)
		{}
	}
}
