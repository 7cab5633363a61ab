using System.Windows;
using System.Windows.Controls;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Interaction logic for ImageDownloaderExplorerView.xaml
    /// </summary>
    public partial class ImageDownloaderExplorerView : ControlBase, IViewControl<ImageDownloaderExplorerPresenter, Ixrerio.MP.Global.Model.ImageDownloaderExplorerModel>
    {
        private ImageDownloaderExplorerPresenter _presenter; // Presenter to control all events when showing the AerialExplorer

        public ImageDownloaderExplorerView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Called by the parent to initialize this usercontrol.
        /// </summary>
        /// 
        /// <param name="presenter">The _presenter to control all events in this view.</param>
        public void Initialize(ImageDownloaderExplorerPresenter presenter)
        {
            _presenter = presenter;
            // The zoom box presenter is handed over before DataContext is set, so bindings never
            // see a presenter without it.
            _presenter.ZoomImageBoxPresenter = this._zoomBox.ZoomImageBoxPresenter; // pass the Instance of ZoomImageBoxPresenter to the _presenter.

            base.DataContext = presenter;

        }

        /// <summary>
        /// Click handling is passed straight to the presenter, so Initialize must be called before
        /// any click.
        /// </summary>
        private void ZoomImageBox_ImageClicked(object sender, System.Windows.Point ptVec)
        {
            _presenter.ZoomImageBox_Clicked(sender, ptVec);
        }
    }
}
