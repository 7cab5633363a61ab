/*
 * Dialog for updating a coverage. It binds the presenter as data context and forwards OK and
 * Cancel clicks to it; labels are language-replaced and the window sizes to its content.
 */
using System.Windows;
using Core.UI;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;

namespace Ixrerio.UI.CovLoss
{
	public class UpdateCoverageFormViewWrapper : WindowBase<UpdateCoverageFormPresenter, UpdateCoverageFormModel>
	{
	}

	public partial class UpdateCoverageFormView : UpdateCoverageFormViewWrapper
	{
		#region constructor

		public UpdateCoverageFormView()
		{
			InitializeComponent();

			LanguageReplacer.Replace(this);
			this.SizeToContent = SizeToContent.WidthAndHeight;
		}

		protected override void OnInitialize(UpdateCoverageFormPresenter presenter)
		{
			DataContext = presenter;

			base.OnInitialize(presenter);
		}

		#endregion

		private void _btnOK_Click(object sender, RoutedEventArgs e)
		{
			_presenter.OKClicked();
		}

		private void _btnCancel_Click(object sender, RoutedEventArgs e)
		{
			_presenter.CancelClicked();
		}
	}
}
