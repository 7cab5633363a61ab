using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Core.Data;
using Core.Sys;
using Core.MP.XactNet.Model;
using Core.MP.XactNet.Presenter;

namespace Core.UI.XactNet
{
	public class KeyCodeDialogViewWrapper : WindowBase<KeyCodeDialogPresenter, KeyCodeDialogModel> { }

	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	public partial class KeyCodeDialogView : KeyCodeDialogViewWrapper
	{
		public KeyCodeDialogView()
		{
			InitializeComponent();
			SizeToContent = System.Windows.SizeToContent.Height;
		}

		protected override void OnInitialize([NotNull] KeyCodeDialogPresenter presenter) 
		{
			base.OnInitialize(presenter);
			_presenter.AssignCompanyType = AssignCompanyType;
		}

		private void DialogClosing([CanBeNull] object sender, [CanBeNull] CancelEventArgs e)
		{
			_presenter.FormClosing();
		}

		static private void AssignCompanyType([NotNull] CompanyTypeEnum companyType)
		{}
	}
}
