/*
 * Code-behind for the image inspection pane, which passes face and image selections, image
 * double-clicks and row button clicks to a SketchImageInspectionPresenter, mostly as sketch
 * messages. Initialize must run before any grid event, since these handlers use the presenter
 * without a null check. Initialize also makes the presenter the DataContext and subscribes to its
 * update event, and CleanUpControl removes that subscription before cleaning up the presenter.
 * Double-clicks are detected by hand from timestamps, and the event's warning is queued to the
 * dispatcher and shown once.
 */
using Core.Sys.Windows;
using Core.UI;
using Sketch.Interface;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Image = System.Windows.Controls.Image;

namespace Ixrerio.UI.EWD
{
    public partial class ImageInspectionView : ControlBase, Core.Sys.IViewControl<SketchImageInspectionPresenter, SketchImageInspectionModel>
    {
        private SketchImageInspectionPresenter _presenter;
        /// <summary>
        /// A second left-button release on an image within this window counts as a double-click.
        /// </summary>
        private readonly TimeSpan DoubleClickThreshold = TimeSpan.FromMilliseconds(450);

        #region Constructors

        public ImageInspectionView()
            : base()
        {
            InitializeComponent();

            // Passing true for handledEventsToo keeps this handler running even when the grid or
            // its cells have already marked the mouse-up as handled.
            _imageGrid.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(ImageList_OnPreviewMouseLeftButtonUp), true);

            _lastClick = DateTime.Now;
        }

        //---------------------------------------------------------------
        public void Initialize(SketchImageInspectionPresenter presenter)
        {
            _presenter = presenter;

            DataContext = _presenter;

            _presenter.NotifyImageInspectionObjectUpdated += HiResImageryFailedToDownload;
        }

        //---------------------------------------------------------------
        public override void CleanUpControl()
        {
            if (_presenter != null)
            {
                _presenter.NotifyImageInspectionObjectUpdated -= HiResImageryFailedToDownload;
                _presenter.CleanUp();
            }
        }
        #endregion

        private void FaceList_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            if (_presenter.CurrentFace != null)
            {
                _presenter.SendSketchMessage(MESSAGE_ID.SKE_IMAGE_INSPECTION_PANE_FACE_SELECTION, new List<object> {_presenter.CurrentFace.Id});
                _presenter.UpdateImageListBasedOnCurrentFace();
                _presenter.UpdateAutoNoteBasedOnCurrentFace();
                _faceGrid.ScrollIntoView(_presenter.CurrentFace);
            }
        }

        private void ImageList_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            if (_presenter.CurrentImage != null)
            {
                _presenter.SendSketchMessage(MESSAGE_ID.MSG_GE_IMAGE_INSPECTION_ODI_SELECT, new List<object>{ _presenter.CurrentImage.TextureId});
                _imageGrid.ScrollIntoView(_presenter.CurrentImage);
            }
        }

        private DateTime _lastClick;
        private void ImageList_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only a click outside the window resets _lastClick. With clicks at 0, 300 and 400 ms,
            // the last two both send SHOW_ODI, and a click at 500 ms starts a new window.
            if ((DateTime.Now - _lastClick) <= DoubleClickThreshold)
            {
                // The release must land on an Image element rather than elsewhere in the row, and
                // an image must be selected.
                if (e.OriginalSource is Image && _presenter.CurrentImage != null)
                {
                    _presenter.SendSketchMessage(MESSAGE_ID.MSG_GE_IMAGE_INSPECTION_SHOW_ODI, null);
                }
            }
            else
            {
                _lastClick = DateTime.Now;
            }
        }

        private bool _showedHiResNotAvailableMessage;

        private void HiResImageryFailedToDownloadHelper(ImageInspectionImageData obj)
        {
            // The flag is never reset, so the warning appears at most once for the life of this
            // view however often the event fires, and the event argument is ignored.
            if (!_showedHiResNotAvailableMessage)
            {
                _showedHiResNotAvailableMessage = true;
                MessageBoxNew.Show(MessageType.Warning, RS.HIGH_RES_IMAGERY_NOT_AVAILABLE, new MessageBoxInfo { Owner = this });
            }
        }

        private void HiResImageryFailedToDownload(ImageInspectionImageData obj)
        {
            // BeginInvoke queues the helper on the view's dispatcher, so the message box is
            // created on that thread whichever thread raises the event, and the raiser is not
            // blocked.
            Dispatcher.BeginInvoke(new Action<ImageInspectionImageData>(HiResImageryFailedToDownloadHelper), new object[] { obj });
        }

        #region Image List
        private void Clear_OnClick(object sender, RoutedEventArgs e)
        {
            _presenter.ClearDescForCurrentImage();
        }

        private void ImageViewedBtn_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var item = button?.DataContext as ImageInspectionImageData;
            // A sender that is not a Button, or whose DataContext is not an image row, is ignored.
            if (item == null)
            {
                return;
            }

            _presenter.SendSketchMessage(MESSAGE_ID.SKE_IMAGE_INSPECTION_PANE_VIEWED_TOGGLED, new List<object> {item.TextureId});
        }

        private void ExcludeImageBtn_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var item = button?.DataContext as ImageInspectionImageData;
            if (item == null)
            {
                return;
            }

            _presenter.ToggleExcludeFromReports(item.TextureId);
        }

        #endregion
    }
}
