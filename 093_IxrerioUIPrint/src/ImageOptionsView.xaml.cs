/*
 * Binds the image options control to its presenter: Initialize only sets the DataContext, so XAML
 * bindings read the presenter, and the view keeps no other reference or subscriptions.
 */
using Ixrerio.MP.Print.Presenter;
using Ixrerio.MP.Print.Model;

using Core.Sys.Windows;
using Core.UI;

namespace Ixrerio.UI.Print
{
    /// <summary>
    /// Interaction logic for ImageOptionsView.xaml
    /// </summary>
    public partial class ImageOptionsView : ControlBase, IViewControl<ImageOptionsPresenter, ImageOptionsModel>
    {
        public ImageOptionsView()
        {
            InitializeComponent();
        }

        #region IViewControl<PresenterType, ModelType> Members

        public void Initialize(ImageOptionsPresenter presenter)
        {
            DataContext = presenter;
        }

        #endregion

    }
}
