/*
 * Closed WindowBase type that pairs the image downloader presenter with its model.
 */
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.UI;
using Core.UI;

namespace Ixrerio.UI.Proj
{
    public class ImageDownloaderViewWrapper: WindowBase<ImageDownloaderPresenter, ImageDownloaderModel> {}
}
