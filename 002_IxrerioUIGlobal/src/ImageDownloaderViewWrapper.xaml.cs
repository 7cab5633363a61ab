using Core.UI;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Wrapper class to satisify the Xm8Window and Jalterel theme requirements for 
    /// a class. Please!!!
    /// </summary>
    public class ImageDownloaderViewWrapper : WindowBase<ImageDownloaderPresenter, ImageDownloaderModel>
    {
        /// <summary>
        /// Exists only to give XAML a non-generic base type for WindowBase.
        /// </summary>
        public ImageDownloaderViewWrapper()
        {

        }
    }
}
