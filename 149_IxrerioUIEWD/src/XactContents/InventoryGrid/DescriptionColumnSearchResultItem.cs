/*
 * A row container for the suggestion drop-down that reports its highlight state to the owner
 * through Highlighted and, for MIL results, shows a popup window with the result's image beside
 * the row. OnContentChanged builds the Image, the first highlight wraps it in a PopWindow hosted
 * by the popup, and SetPlacmentRectangle centres the popup vertically on the row using the
 * window's predicted height. The window calls back once the image has a size, so placement is
 * recomputed with the real height. Which highlight handler runs is held in
 * _onIsHighlightedChanged, and a left click swaps it for one that only closes the popup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Core.Sys;
using Telerik.Windows.Controls;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Search.Interfaces;
using Image = System.Windows.Controls.Image;

namespace Ixrerio.UI.EWD.XactContents.InventoryGrid
{
    public class DescriptionColumnSearchResultItem : RadComboBoxItem
    {        
        [NotNull]
        private Popup _imagePopup { get; set; }

        [CanBeNull]
        GeneralTransform _gt;

        [CanBeNull]
        private PopWindow Window { get; set; }

        [NotNull]
        private Image Image { get; set; }

        /// <summary>
        /// Added to the row's width in the popup's placement rectangle.
        /// </summary>
        public int XOffset;

        /// <summary>
        /// Called with the row's result and the new highlight state; the owner uses it to track the
        /// row Return or Tab commits.
        /// </summary>
        public Action<ISuggestResult, bool> Highlighted { get; set; }

        private Action<bool, bool> _onIsHighlightedChanged;

        /// <summary>
        /// The popup is placed to the right of this item and owned by it; highlight changes start
        /// out going to OnIsHighlightedChangedExecute.
        /// </summary>
        public DescriptionColumnSearchResultItem()
        {
            _imagePopup = new Popup();
            _imagePopup.AllowsTransparency = true;

            PopupExtensions.SetPlacementTarget(_imagePopup, this);
            PopupExtensions.SetPlacement(_imagePopup, System.Windows.Controls.Primitives.PlacementMode.Right);
            PopupExtensions.SetOwner(_imagePopup, this);
            _onIsHighlightedChanged = OnIsHighlightedChangedExecute;
        }

        /// <summary>
        /// Leaving the row always reports it as unhighlighted, and closes the image popup for MIL
        /// rows.
        /// </summary>
        protected override void OnMouseLeave([NotNull]MouseEventArgs e)
        {
            base.OnMouseLeave(e);            
            Highlighted.RunAction(Content as ISuggestResult, false);
            if (Content is MILSuggestResult)
            {
                _imagePopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Swaps the handler before the base click handling runs, so any highlight change that
        /// handling triggers already goes to the replacement.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            _onIsHighlightedChanged = (oldValue, newValue) =>
            {
                if (!newValue)
                    _imagePopup.IsOpen = false;
                base.OnIsHighlightedChanged(oldValue, newValue);
            };
            base.OnMouseLeftButtonDown(e);            
        }

        /// <summary>
        /// A new Image is built only when both newContent and Content are MIL results. Its source
        /// is the absolute ImageURL, or the packaged no-image resource when that URL is null or
        /// empty. Content is read before base.OnContentChanged runs.
        /// </summary>
        protected override void OnContentChanged([CanBeNull]object oldContent, [CanBeNull]object newContent)
        {
            var oldItem= newContent as MILSuggestResult;
            var newItem = Content as MILSuggestResult;
            if (oldItem != null && newItem != null)
            {
                Image= new Image();
                BitmapSource img = null;
                if (!string.IsNullOrEmpty(newItem.SearchResultItem.ImageURL))
                {
                    img = new BitmapImage(new Uri(newItem.SearchResultItem.ImageURL, UriKind.Absolute));
                    
                }
                Image.Source = img ?? new BitmapImage(new Uri("/Ixrerio.UI.EWD;component/Resources/NoImageAvailable.png", UriKind.Relative));

            }
            base.OnContentChanged(oldContent, newContent);
        }

        protected override void OnIsHighlightedChanged(bool oldValue, bool newValue)
        {
            Highlighted.RunAction(Content as ISuggestResult, newValue);
            // Highlight changes are always reported to the owner first. The popup is handled
            // afterwards; after the click above it is only closed, never opened.
            _onIsHighlightedChanged.RunAction(oldValue, newValue);
        }

        /// <summary>
        /// Unhighlighting closes the popup. Highlighting a MIL row creates the window once, with a
        /// vendor and price-date header and the Image current at that moment, then positions and
        /// opens the popup; any other row only reaches the base call.
        /// </summary>
        private void OnIsHighlightedChangedExecute(bool oldValue, bool newValue)
        {
            if (!newValue)
            {
                _imagePopup.IsOpen = false;
            }
            else
            {
                var result = Content as MILSuggestResult;
                if (result != null)
                {
                    if (Window == null)
                    {
                        Window = new PopWindow(result.SearchResultItem.Vendor + " - " + result.SearchResultItem.PriceDate, Image);
                        Window.ImageSetCallBack = SetPlacmentRectangle;
                        _imagePopup.Child = Window;
                    }
                    SetPlacmentRectangle();
                    _imagePopup.IsOpen = true;
                }
            }
            base.OnIsHighlightedChanged(oldValue, newValue);
        }

        /// <summary>
        /// The transform is cached after its first successful lookup. The rectangle starts at the
        /// row's left edge, is as wide as the row plus XOffset, and is centred on the row's middle:
        /// a row 20 high with the window still busy (height 150) gives top 10 − 75 = −65 and height
        /// 150.
        /// </summary>
        private void SetPlacmentRectangle()
        {
            if (_gt == null)
                _gt = TransformToVisual(this);
            if (_gt == null || Window == null) return;
            var topLeft = _gt.Transform(new Point(0, 0));
            var bottomLeft = _gt.Transform(new Point(0, RenderSize.Height));
            var topRight = _gt.Transform(new Point(RenderSize.Width, 0));  
            
            var placementTopLeft= new Point(topLeft.X, (topLeft.Y + bottomLeft.Y)/2 - (Window.PredictedHeight()/2));
            PopupExtensions.SetPlacementRectangle(_imagePopup, new Rect(placementTopLeft, new Size(topRight.X - topLeft.X + XOffset, Window.PredictedHeight())));
        }


        /// <summary>
        /// A window that cannot be closed or moved, whose content is a busy indicator around the
        /// image; the indicator's busy state is bound to the path Image.IsLoaded.
        /// </summary>
        private class PopWindow : RadWindow
        {
            public PopWindow([NotNull]string Header, [NotNull]Image Contents)
            {
                CanClose = false;
                CanMove = false;
                Image = Contents;      
                var HeaderText = new TextBlock();
                HeaderText.Text = Header;
                HeaderText.Width = Width;
                HeaderText.HorizontalAlignment = HorizontalAlignment.Center;
                this.Header = HeaderText;
                _busyIndicator = new RadBusyIndicator();
                _busyIndicator.Content = Image;
                _busyIndicator.SetBinding(RadBusyIndicator.IsBusyProperty, "Image.IsLoaded");
                Image.SizeChanged += Image_ImageOpened;
                Content = _busyIndicator;
            }

            /// <summary>
            /// Before the image loads the height is a fixed 150; afterwards it is the image height
            /// plus 36, so an image 100 high gives 136.
            /// </summary>
            public double PredictedHeight()
            {
                if (_busyIndicator.IsBusy)
                    return 150;
                return Image.ActualHeight + 36;
            }

            /// <summary>
            /// Handles only the first size change: it unsubscribes, then clears the busy state and
            /// lets the item recompute the placement.
            /// </summary>
            private void Image_ImageOpened([NotNull]object sender, [NotNull]RoutedEventArgs e)
            {
                Image.SizeChanged -= Image_ImageOpened;
                ImageLoaded();
            }
            public void ImageLoaded()
            {
                _busyIndicator.IsBusy = false;
                var callBack = ImageSetCallBack;
                if (callBack != null)
                    callBack();
            }
            [CanBeNull]
            public Action ImageSetCallBack { get; set; }

            [NotNull]
            private RadBusyIndicator _busyIndicator { get; set; }

            [NotNull]
            public Image Image { get; set; }

            /// <summary>
            /// Collapses the minimise and maximise button parts when the template has them, before
            /// the base template is applied.
            /// </summary>
            public override void OnApplyTemplate()
            {
                //hide the min button
                var btn = GetTemplateChild("PART_MinimizeButton") as System.Windows.Controls.Button;
                if (btn != null)
                    btn.Visibility = Visibility.Collapsed;

                //hide the max button
                btn = GetTemplateChild("PART_MaximizeButton") as System.Windows.Controls.Button;
                if (btn != null)
                    btn.Visibility = Visibility.Collapsed;

                base.OnApplyTemplate();
            }
        }
    }
}
