/*
 * Runs the reference search window. It connects presenter events to view actions: switching the
 * compact layout and opening the item-info and duplicate-item dialogs. It also passes canvas mouse
 * input to the presenter and shows the presenter's tooltip text. OnInitialize subscribes the
 * handlers and restores the saved window size. OnClosing undoes the subscriptions and saves the
 * size, so the handlers stay attached only while one window is open. The compact button binds to
 * CompactImageSource on this view, which raises PropertyChanged whenever the layout switches.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Data;
using Core.Interface.ITables;
using Core.UI;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Presenter.Search;

namespace Ixrerio.UI.EWD.Search
{
    public partial class SearchReferenceControlView : SearchReferenceControlViewWrapper, INotifyPropertyChanged
    {
        /// <summary>
        /// CompactImageSource returns the collapse image while not compact, and the expand image in
        /// compact mode.
        /// </summary>
        private const string RESOURCE_EXPAND_IMAGE = "../Resources/ResizeArrowDown.png";
        private const string RESOURCE_COLLAPSE_IMAGE = "../Resources/ResizeArrowUP.png";
        /// <summary>
        /// Must equal the CompactImageSource property name, or the button binding will not refresh
        /// when OnCompactModeChanged raises it.
        /// </summary>
        private const string PROPERTY_NAME_COMPACT_IMAGE_SOURCE = "CompactImageSource";

        /// <summary>
        /// True between the canvas Loaded and Unloaded events; the tooltip may stay open only while
        /// it is set.
        /// </summary>
        private bool _canvasIsLoaded;

        public SearchReferenceControlView()
        {
            this.InitializeComponent();

            // The button's DataContext is the view, not the presenter, so its image binding reads
            // CompactImageSource here.
            this._btnCompactImage.DataContext = this;
            // With Manual sizing, WPF keeps an explicitly set Width and Height instead of resizing
            // the window to its content.
            this.SizeToContent = SizeToContent.Manual;
        }

        protected override void OnInitialize(SearchReferenceControlPresenter presenter)
        {
            // The Closing handler detaches itself and the three presenter handlers below, pairing
            // each subscription with its removal.
            this.Closing += OnClosing;
            base.OnInitialize(presenter);
            this._presenter = presenter;

            this._presenter.CompactModeChanged += this.OnCompactModeChanged;
            this._presenter.OpenItemInfo += this.OpenEstimateItemInfoDialog;
            this._presenter.ShowPlAskUserAction += this.OnShowDuplicateItemView;

            this._resultsView.Initialize(presenter.PriceListSearchResultsViewModel);
            this._milResultsSmartListView.Initialize(presenter.MILResultsViewModel);

            // In contents mode the row takes all remaining height (star); otherwise it is only as
            // tall as its content (auto).
            if (this._presenter.IsContents)
                this._contentSLRow.Height = new GridLength(1, GridUnitType.Star);
            else
                this._contentSLRow.Height = new GridLength(1, GridUnitType.Auto);

            // Restores under the ReferenceSearch id; OnClosing saves under the same id, so the two
            // must stay in step.
            this.RestoreWindowInfoFromDoc(DialogIDEnum.ReferenceSearch, ((ICoreState)this._presenter.XM8State).DialogsDoc);
        }

        private void OnCompactModeChanged()
        {
            // Non-compact: the image spans two rows and two columns, and refined topics and
            // results sit side by side in row 3. Compact: the image takes one cell, refined topics
            // moves beside it (row 1, column 1), and results span rows 2–3 across both columns.
            if (!this._presenter.IsCompactMode)
            {
                Grid.SetRowSpan(_imageGrid, 2);
                Grid.SetColumnSpan(_imageGrid, 2);
                Grid.SetRow(_gbxRefinedTopics, 3);
                Grid.SetColumn(_gbxRefinedTopics, 0);
                _gbxRefinedTopics.Margin = new Thickness(0);
                Grid.SetRow(_gbxSearchResults, 3);
                Grid.SetRowSpan(_gbxSearchResults, 1);
                Grid.SetColumn(_gbxSearchResults, 1);
                Grid.SetColumnSpan(_gbxSearchResults, 1);
                _gbxSearchResults.Margin = new Thickness(5, 0, 0, 0);
            }
            else
            {
                Grid.SetRowSpan(_imageGrid, 1);
                Grid.SetColumnSpan(_imageGrid, 1);
                Grid.SetRow(_gbxRefinedTopics, 1);
                Grid.SetColumn(_gbxRefinedTopics, 1);
                _gbxRefinedTopics.Margin = new Thickness(5, 0, 0, 5);
                Grid.SetRow(_gbxSearchResults, 2);
                Grid.SetRowSpan(_gbxSearchResults, 2);
                Grid.SetColumn(_gbxSearchResults, 0);
                Grid.SetColumnSpan(_gbxSearchResults, 2);
                _gbxSearchResults.Margin = new Thickness(0);
            }

            // Lets the button swap its arrow image to match the new mode.
            OnPropertyChanged(PROPERTY_NAME_COMPACT_IMAGE_SOURCE);
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            this.Closing -= OnClosing;
            this.SaveWindowSizeToDoc(DialogIDEnum.ReferenceSearch, ((ICoreState)this._presenter.XM8State).DialogsDoc);

            this._presenter.CompactModeChanged -= this.OnCompactModeChanged;
            this._presenter.OpenItemInfo -= this.OpenEstimateItemInfoDialog;
            this._presenter.ShowPlAskUserAction -= this.OnShowDuplicateItemView;
        }

        private void OpenEstimateItemInfoDialog(EstimateItemInfoDialogPresenter estimateItemInfoDialogPresenter)
        {
            EstimateItemInfoDialog dialog = new EstimateItemInfoDialog();
            dialog.Initialize(estimateItemInfoDialogPresenter);
            dialog.ShowDialog();
        }

        private void _canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this._presenter.OnMouseLeftButtonDown();
        }

        private void _canvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this._presenter.OnMouseLeftButtonUp();
        }

        private void _canvas_MouseMove(object sender, MouseEventArgs e)
        {
            // The position is taken relative to _image, so the presenter works in image
            // coordinates rather than canvas coordinates.
            if (e != null)
            {
                Point position = e.GetPosition(_image);
                this._presenter.OnMouseMove(position);
                // Closing first makes an open tooltip reopen at once. It reopens only while the
                // canvas is loaded and the presenter has non-null text.
                _toolTip.IsOpen = false;
                _toolTip.IsOpen = _canvasIsLoaded && this._presenter.ToolTipText != null;
            }
        }

        private void _canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            _toolTip.IsOpen = false;
        }

        private void _canvas_Loaded(object sender, RoutedEventArgs e)
        {
            _canvasIsLoaded = true;
        }

        private void _canvas_Unloaded(object sender, RoutedEventArgs e)
        {
            _canvasIsLoaded = false;
            _toolTip.IsOpen = false;
        }

        private void _toolTip_Opened(object sender, RoutedEventArgs e)
        {
            // Cancels a tooltip that opens after the canvas has unloaded.
            if (!_canvasIsLoaded)
                _toolTip.IsOpen = false;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // A window closed without a presenter result counts as a cancel. The null check covers
            // a window closed before OnInitialize ran.
            if (this._presenter != null)
            {
                if (!(this._presenter.DialogResult.HasValue))
                {
                    this._presenter.Cancel();
                }
            }
        }

        public void OnShowDuplicateItemView(PLAskUserPresenter presenter)
        {
            // Shown modally, so the presenter's request waits until the user answers this dialog.
            PLAskUserView dialog = new PLAskUserView();
            dialog.Initialize(presenter);
            dialog.ShowDialog();
        }

        public string CompactImageSource
        {
            get
            {
                // Without a presenter, the getter falls back to the collapse image.
                if (this._presenter == null || !this._presenter.IsCompactMode)
                {
                    return RESOURCE_COLLAPSE_IMAGE;
                }

                return RESOURCE_EXPAND_IMAGE;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
