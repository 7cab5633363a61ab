using Core.UI;
using System.ComponentModel;
using System.Windows;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for ItemPropViewImaging.xaml
    /// </summary>
    public partial class ItemPropViewImaging
    {
        /// <summary>
        /// Used to place this window beside the properties window and to keep it owned by it.
        /// </summary>
        private ItemPropertiesView _parent;
        //Another solution would be to have these values passed in along with the ELLs as part of the Help object.  Then presenter could pass in these with the Show trigger.
        private const int RIGHT_PADDING = 175; // Amount of pixels to put between the window for the image and the property Window. including help dialog of property window
        #region Properties

        public ItemPropertiesView ParentWindow
        {
            set { _parent = value; }
            get { return _parent; }
        }
        #endregion Properties
        public ItemPropViewImaging(ItemPropertiesView creator)
        {
            ParentWindow = creator;
            InitializeComponent();
        }

        #region Methods

        public void SetupEvents()
        {
            _presenter.ShowHelpWindowEvent += ShowHelpWindowEventHookup;
        }
        #endregion Methods

        private void Image_Loaded(object sender, RoutedEventArgs e)
        {
            if (_presenter.ImageToLoad != null)
            {
                // Resize the window to fit the image
                HelpImage.Width = _presenter.ImageToLoad.PixelWidth;
                // Window size tracks the image in pixels because the window sizes to content and
                // the image is not stretched.
                HelpImage.Height = _presenter.ImageToLoad.PixelHeight;
                WindowStartupLocation = WindowStartupLocation.Manual;
                Top = _parent.Top;
                // The help window sits to the left of the parent, e.g. a parent at Left 900 with a
                // 400 pixel image gives Left 900 - (400 + 175) = 325.
                Left = _parent.Left - (HelpImage.Width + RIGHT_PADDING);

                SetFontWeightsBold(true); //just show it bolded all of the time.
            }
            
        }

        public void ShowHelpWindowEventHookup(bool visible)
        {
            Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        #region helper methods

        private void SetFontWeightsBold(bool beBold)
        {
            if (beBold)
            {
                HelpText0.FontWeight = FontWeights.Bold;
                HelpText2.FontWeight = FontWeights.Bold;
                HelpText4.FontWeight = FontWeights.Bold;
            }
            else
            {
                HelpText0.FontWeight = FontWeights.Normal;
                HelpText2.FontWeight = FontWeights.Normal;
                HelpText4.FontWeight = FontWeights.Normal;
            }
        }
        #endregion helper methods

        #region overrides
        private void Window_Deactivated(object sender, System.EventArgs e)
        {
            var viewer = (ItemPropViewImaging)sender;
            // Re-owning on every deactivation keeps the help window above the properties window.
            viewer.Owner = _parent;  //THIS is what causes the help dialog to stay on top of the properties window
        }


        /// <summary>
        /// Closing only hides the window so it can be shown again; the presenter flag and the
        /// parent's help button are reset to match.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            _presenter.ShowImage = false;
            ParentWindow.ToggleHelpButton(true);
            e.Cancel = true; //cancel the closing, do not let the window be closed
            Hide();
        }


        public void Cleanup()
        {
            // Must be called before the window is dropped, since OnClosing never lets it close and
            // the presenter subscription would otherwise stay.
            _presenter.ShowHelpWindowEvent -= ShowHelpWindowEventHookup;
        }
        #endregion  overrides
    }

    /// <summary>
    /// Wraps a <see cref="WindowBase{T,K}"/> for use inside the UI library. 
    /// </summary>
    public class ItemPropViewImagingWrapper : Core.UI.WindowBase<ItemPropViewImagingPresenter, ItemPropViewImagingModel> { }
}
