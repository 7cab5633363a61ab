using Core.UI;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
namespace Ixrerio.UI.Global
{
    /// <summary>
    /// A wrapper window through which annotation is done on an image.
    ///
    /// Visualmodel: ImageAnnotationFormModel
    /// ViewModel: ImageAnnotationFormPresenter
    /// </summary>
    public class ImageAnnotationFormViewWrapper : WindowBase<ImageAnnotationFormPresenter, ImageAnnotationFormModel>
    {

    }
}
