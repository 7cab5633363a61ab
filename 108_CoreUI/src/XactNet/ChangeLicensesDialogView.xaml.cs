using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Core.Sys;
using Core.MP.XactNet.Model;
using Core.MP.XactNet.Presenter;
using Telerik.Windows.Controls;

namespace Core.UI.XactNet
{
	public class ChangeLicensesDialogViewWrapper : WindowBase<ChangeLicensesDialogPresenter, ChangeLicensesDialogModel> { }

	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	public partial class ChangeLicensesDialogView : ChangeLicensesDialogViewWrapper
	{
		public ChangeLicensesDialogView()
		{
			InitializeComponent();
			SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
		}

		protected override void OnInitialize([NotNull] ChangeLicensesDialogPresenter presenter)
		{
			base.OnInitialize(presenter);
			_presenter.SetFocus = SetFocus;
			_presenter.AltaBexSuiteID = 205;
			_presenter.ShowUserLicensesDialog = ShowUserLicensesDialog;
			SetFocus();
		}

		static private bool? ShowUserLicensesDialog(UserLicensesDialogPresenter presenter)
		{
			var view = new UserLicensesDialogView();
			view.Initialize(presenter);
			return view.ShowDialog();
		}

		private void SetFocus()
		{
			_licensesToAddOrRemove.Focus();
		}


		private void LicensesValueChanged(object sender, RadRangeBaseValueChangedEventArgs e)
		{
			_presenter.SetProposedValue();
		}
	}
}
