/*
 * Window type that ties WindowBase to the image annotation presenter and model and adds nothing
 * else.
 */
using Core.UI;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    public class ImageAnnotationViewWrapper : WindowBase<ImageAnnotationPresenter,ImageAnnotationModel> 
    {
        public ImageAnnotationViewWrapper()
        {
        }
    }
}
