/*
 * Shows the picture from a FullImagePresenter in a window that first sizes itself to the image,
 * capped at the working area of its screen, and then becomes freely resizable. Loaded sets the
 * caps before the window is first shown, and ContentRendered, which WPF raises after it, lifts
 * them once that first size is fixed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Core.UI.Extended
{
    /// <summary>
    /// Interaction logic for FullImageView.xaml
    /// </summary>
    public partial class FullImageView
    {
        public FullImageView()
        {
            InitializeComponent();
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        /// <summary>
        /// Shows the presenter's picture (its encoded bytes), titled with the image's name.
        /// </summary>
        protected override void OnInitialize(Core.MP.Presenter.FullImagePresenter presenter)
        {
            base.OnInitialize(presenter);
            Title = presenter.Name;
            // With no image data the window keeps an empty image and shows only the title.
            if (presenter.ImageData != null)
                _image.Source = (System.Windows.Media.ImageSource)new System.Windows.Media.ImageSourceConverter().ConvertFrom(presenter.ImageData);
        }

        private void FullImageView_ContentRendered(object sender, System.EventArgs e)
        {
            // Manual sizing keeps the current size, and NaN returns the viewbox to automatic
            // sizing so it follows later resizes.
            SizeToContent = SizeToContent.Manual;
            MaxWidth = double.PositiveInfinity;
            MaxHeight = double.PositiveInfinity;
            _viewBox.Width = double.NaN;
            _viewBox.Height = double.NaN;
        }

        private void FullImageView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        private void FullImageView_Loaded(object sender, RoutedEventArgs e)
        {
            // Keeps the content-driven first size within the screen's working area.
            var screen = WpfScreen.GetScreenFrom(this);
            MaxWidth = screen.WorkingArea.Width;
            MaxHeight = screen.WorkingArea.Height;
        }
    }
}
