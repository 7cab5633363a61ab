/*
 * Window hosting a signature capture control that is set up once the window has loaded. The window
 * is then sized to the control. Cancel and Submit both free presenter memory before closing, and
 * Submit saves the signature in between. OnClosingView runs the same cleanup.
 */
using System.Windows;
using Core.UI;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.Proj
{
	public class SignatureCaptureDialogViewWrapper : WindowBase<SignatureCaptureDialogPresenter, SignatureCaptureDialogModel>
	{
	}

	/// <summary>
	/// Interaction logic for SignatureCaptureDialogView.xaml
	/// </summary>
	public partial class SignatureCaptureDialogView : SignatureCaptureDialogViewWrapper
	{
		public SignatureCaptureDialogView()
		{
			InitializeComponent();
		}

		public void Cleanup()
		{
			_presenter.CleanUpMemory();
		}

		#region Event Handlers

		private void OnClosingView(object sender, System.EventArgs eventArgs)
		{
			Cleanup();
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			_signatureCaptureControl.Initialize(_presenter.SignatureCapturePresenter);
			// Max equals the value set, so the window cannot be enlarged past the control. A
			// control 400 wide gives a window width and maximum width of 400.
			Width = MaxWidth = _signatureCaptureControl.Width;
			Height = MaxHeight = _signatureCaptureControl.Height;
		}

		private void CancelClicked(object sender, RoutedEventArgs e)
		{
			Cleanup();
			Close();
		}

		private void SubmitClicked(object sender, RoutedEventArgs e)
		{
			Cleanup();
			_signatureCaptureControl.Save();
			Close();
		}

		#endregion
	}
}
