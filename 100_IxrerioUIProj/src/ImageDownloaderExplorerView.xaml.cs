namespace Ixrerio.UI.Proj
{
    using System;
    using System.Windows;
    using Core.MP.Presenter.UI;
    using Core.Sys;
    using Core.UI;
    using Ixrerio.MP.Proj.Model.UI;
    using Ixrerio.MP.Proj.Presenter.UI;

    /// <summary>
    /// Interaction logic for IDLE View Control
    /// </summary>
    public partial class ImageDownloaderExplorerView : ControlBase, IViewControl<ImageDownloaderExplorerPresenter, ImageDownloaderExplorerModel>
    {
        private ImageDownloaderExplorerPresenter _presenter;

        public ImageDownloaderExplorerView()
        {
            this.InitializeComponent();
            // Localizes text right after the XAML is built, before a presenter is attached.
            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Initializes the view with its presenter.
        /// </summary>
        public void Initialize(ImageDownloaderExplorerPresenter presenter)
        {
            _presenter = presenter;

            // Assign a presenter to the ZoomImageBox user control so events can be handled & data bound.
            _presenter.ZoomImageBoxPresenter = _zoomBox.ZoomImageBoxPresenter;

            this.DataContext = presenter;
        }

        private void ZoomImageBox_ImageClicked(object sender, Point ptVec)
        {
            // Forwards the clicked point unchanged; the presenter handles the meaning of the
            // click.
            _presenter.ZoomImageBox_Clicked(sender, ptVec);
        }
    }
}
