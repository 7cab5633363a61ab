/*
 * Exposes an image import dialog's localized labels and its model's imported bytes and Save flag
 * to the view. SaveImage stores the given bytes and then sets Save to true, so after that call a
 * true Save goes with the new ImageImported value.
 */
using System.Windows.Input;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Low.Model;

namespace Ixrerio.MP.Low.Presenter
{
    public class ImageImportPresenter : PresenterDialog<ImageImportModel>
    {
        public string TitleText { get { return RS.IMPORT_SIGNATURE; } }
        public string OpenText { get { return RS.OPEN; } }
        public string SaveText { get { return RS.SAVE; } }
        public string CropText { get { return RS.CROP; } }
        public string RotateClockwiseText { get { return RS.ROTATE_CLOCKWISE; } }
        public string RotateCounterclockwiseText { get { return RS.ROTATE_COUNTER_CLOCKWISE; } }

        public ICommand SaveCommand { get; private set; }

        /// <summary>
        /// Passes straight through to the model and raises no change notification.
        /// </summary>
        public bool Save
        {
            get { return _model.Save; }
            set { _model.Save = value; }
        }

        public byte[] ImageImported
        {
            get { return _model.ImageImported; }
            set { _model.ImageImported = value; }
        }

        public ImageImportPresenter([NotNull] ImageImportModel model)
            : base(model)
        {
        }

        public override void Initialized()
        {
        }

        /// <summary>
        /// Stores the array reference as given, with no copy and no check; a null argument is
        /// stored as null and still sets Save.
        /// </summary>
        public void SaveImage(byte[] signatureData)
        {
            ImageImported = signatureData;
            Save = true;
        }
    }
}
