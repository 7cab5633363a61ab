/*
 * Lets a user draw a signature on an ink canvas or import one as an image, and hands the result to
 * a presenter that stores it. Initialize binds the view to the presenter and gives it the view's
 * Save as a delegate; Cleanup removes that delegate and the import handler. Drawing on the canvas
 * marks the presenter's data as changed. Saving passes the canvas to the presenter and then clears
 * the strokes. An accepted import replaces the drawn strokes with the imported bytes and saves
 * them.
 */
using System.Windows;
using System.Windows.Input;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.UI.Low;
using Core.Sys;
using Core.Data;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Model;
using Ixrerio.UI.Contact;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.Contact;
using Ixrerio.MP.Proj.ViewModel;
using RS = Ixrerio.Data.Res.RS;




namespace Ixrerio.UI.Proj
{
	/// <summary>
	/// Interaction logic for SignatureCaptureView.xaml
	/// </summary>
	public partial class SignatureCaptureView : IViewControl<SignatureCapturePresenter, SignatureCaptureModel>, IInspectionView, Core.Sys.IRefresh
    {
        private SignatureCapturePresenter _presenter = null;
		#region Constructor

		public SignatureCaptureView()
		{
			InitializeComponent();
		}

		#endregion Constructor

		#region public Methods

		public void Initialize(SignatureCapturePresenter presenter)
		{
			DataContext = presenter;
			_presenter = presenter;
			// With this delegate, presenter-side code can save the canvas contents, which only the
			// view holds.
			_presenter.SaveSignatureData = Save;
		}

        public void Cleanup()
        {
            _presenter.ShowImageImportView -= ShowImageImportView;
            _presenter.SaveSignatureData = null;
        }

        public void Save()
        {
            _presenter.Save(SignatureCaptureCanvas);
            // Strokes are cleared only after the presenter has been given the canvas; clearing
            // first would hand it an empty signature.
            SignatureCaptureCanvas.Strokes.Clear();
        }

        private void ClearClicked(object sender, RoutedEventArgs e)
        {
            if (null != SignatureCaptureCanvas.Strokes)
            {
                SignatureCaptureCanvas.Strokes.Clear();
            }
            _presenter.ClearClicked();
        }
        
        private void ImportClicked(object sender, RoutedEventArgs e)
        {
            // The handler is attached only for the duration of ImportClicked, so the import dialog
            // opens only when the presenter raises the event within that call.
            _presenter.ShowImageImportView += ShowImageImportView;
            _presenter.ImportClicked();
            _presenter.ShowImageImportView -= ShowImageImportView;
        }

        private void ShowImageImportView(ImageImportPresenter presenter)
        {
            var view = new ImageImportView();
            view.SetOwner(this);
            view.OnClose += ImageImportViewClosed;
            view.Initialize(presenter);
            if (view.SetDefaults())
                view.ShowDialog();
        }

        private void ImageImportViewClosed(ImageImportPresenter presenter)
        {
            // Only an import that the dialog reports as saved replaces the signature; otherwise
            // the canvas and presenter stay unchanged.
            if (true == presenter.Save)
            {
                SignatureCaptureCanvas.Strokes.Clear();
                _presenter.SignatureByteArray = presenter.ImageImported;
                _presenter.UseSignature = true;
                _presenter.DataChanged = true;
                // The parameterless Save is used here because the signature now comes from the
                // imported bytes, not from the canvas.
                _presenter.Save();
            }
        }

        private void SaveClicked(object sender, RoutedEventArgs e)
        {
            // UseSignature is set before saving, as it is for an accepted import.
            _presenter.UseSignature = true;
            Save();
        }

        private void OnCanvasChanged(object sender, MouseEventArgs mouseEventArgs)
        {
            _presenter.DataChanged = true;
        }

		public bool SetFocus(object arg)
		{
			return true;
		}

		public void Refresh()
		{
			// The presenter is read from DataContext, so Refresh depends on Initialize having run;
			// before that, presenter is null and ReloadData cannot be called.
			SignatureCapturePresenter presenter = DataContext as SignatureCapturePresenter;
			presenter.ReloadData();
		}
		#endregion Public Method
	}
}
