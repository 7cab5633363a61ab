/*
 * Code-behind for a photo list with a grouped layout and a context menu. It sets up Telerik
 * drag-and-drop so that the selected PhotoObject can be dragged, with its ID as the payload. It
 * fills the context-menu headers from resource strings. Context-menu commands, the Delete key,
 * double-clicks and selection changes are passed on to SketchPhotosPresenter. Initialize must run
 * before any handler that reaches the presenter. Insert and delete actions close the preview popup
 * first.
 */
using System;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using Core.Data.Res;
using Core.Sys;
using Core.UI;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.UI.Low;
using Ixrerio.UI.Proj;
using System.Windows;
using System.Windows.Data;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for SketchPhotosView.xaml
    /// </summary>
    public partial class SketchPhotosView : ControlBase, IViewControl<SketchPhotosPresenter, SketchPhotosModel>
    {
        /// <summary>
        /// This is set only by Initialize; it stays null until then.
        /// </summary>
        private SketchPhotosPresenter _presenter;

        /// <summary>
        /// Constructor
        /// </summary>
        public SketchPhotosView()
        {
            this.InitializeComponent();

            // Both handlers are attached to _listView, so OnDragInitialized expects its sender to
            // be that ListBox.
            DragDropManager.AddDragInitializeHandler(_listView, OnDragInitialized);
            DragDropManager.AddGiveFeedbackHandler(_listView, OnGiveFeedback);

            LanguageReplacer.Replace(this);
            // Each row's IsEnabled is bound to the item's IsEnabled, so the disabled group headers
            // from the converter become disabled rows.
            _listView.ItemContainerStyle.Setters.Add(new Setter(IsEnabledProperty, new Binding(@"IsEnabled")));
        }

        protected override void OnInitialized(EventArgs e)
        {
            // The headers are assigned before base.OnInitialized so that they are in place once
            // initialization completes.
            _insertAsUnderlayRmi.Header = Ixrerio.Data.Res.RS.INSERT_AS_UNDERLAY;
            _insertAsReferenceRmi.Header = Ixrerio.Data.Res.RS.INSERT_AS_REFERENCE;
            _viewRmi.Header = Core.Data.Res.RS.VIEW;
            _deleteRmi.Header = Core.Data.Res.RS.DELETE;
            base.OnInitialized(e);
        }

        private void OnGiveFeedback(object sender, Telerik.Windows.DragDrop.GiveFeedbackEventArgs args)
        {
            // Marking the event handled keeps the arrow cursor instead of the default
            // drag-feedback cursors.
            args.SetCursor(System.Windows.Input.Cursors.Arrow);
            args.Handled = true;
        }

        private void OnDragInitialized(object sender, DragInitializeEventArgs args)
        {
            args.AllowedEffects = System.Windows.DragDropEffects.Move;

            // The payload is created first and is simply discarded if a check below cancels the
            // drag.
            IDragPayload payload = DragDropPayloadManager.GeneratePayload(null);

            ListBox listBox = sender as ListBox;
            if (listBox == null)
            {
                args.Cancel = true;
                return;
            }

            // A drag only starts when the selected item is a photo; a selected header or no
            // selection cancels it.
            PhotoObject photoObject = listBox.SelectedItem as PhotoObject;
            if (photoObject == null)
            {
                args.Cancel = true;
                return;
            }

            // A drop target has to read the key "PhotoData" and expect an int.
            payload.SetData("PhotoData", (int)photoObject.ID);

            // Using the start point as the offset keeps the drag visual positioned at the spot
            // where it was grabbed relative to the cursor.
            args.DragVisualOffset = args.RelativeStartPoint;
            args.Data = payload;

            args.DragVisual = new ContentControl
            {
                Content = photoObject,
                ContentTemplate = this.LayoutRoot.Resources["DragImageTemplate"] as DataTemplate
            };
        }

        public void Initialize(SketchPhotosPresenter presenter)
        {
            _presenter = presenter;
            _presenter.YesNoQuestion += AskYesNoQuestion;
            // With the presenter as DataContext, the XAML bindings resolve against it.
            this.DataContext = _presenter;
        }

        private void SketchPhotos_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                // Delete acts on the presenter's current SelectedImageID, not on an item under the
                // mouse.
                SafeDelete();
                e.Handled = true;
            }
        }

        public void InsertAsUnderlay_Click(object sender, RadRoutedEventArgs e)
        {
            // The item under the right-click is preferred. If there is none, or it is a header
            // rather than a photo, the current list selection is used instead; if that is not a
            // photo either, nothing happens.
            ListBoxItem listItem = _contextMenuRcm.GetClickedElement<ListBoxItem>();
            uint imageId;

            if (listItem != null && listItem.Content is PhotoObject)
            {
                imageId = ((PhotoObject)listItem.Content).ID;
            }
            else if (this._listView.SelectedItem is PhotoObject)
            {
                imageId = ((PhotoObject)this._listView.SelectedItem).ID;
            }
            else
                return;

            SketchImagePopupView.CloseDisplay();
            _presenter.InsertAsUnderlayClicked(imageId);
        }

        public void InsertAsReference_Click(object sender, RadRoutedEventArgs e)
        {
            ListBoxItem listItem = _contextMenuRcm.GetClickedElement<ListBoxItem>();
            uint imageId;

            if (listItem != null && listItem.Content is PhotoObject)
            {
                imageId = ((PhotoObject)listItem.Content).ID;
            }
            else if (this._listView.SelectedItem is PhotoObject)
            {
                imageId = ((PhotoObject)this._listView.SelectedItem).ID;
            }
            else
                return;

            SketchImagePopupView.CloseDisplay();
            _presenter.OnInsertAsReference(imageId);
        }

        public void ViewImage_Click(object sender, RadRoutedEventArgs e)
        {
            ListBoxItem listItem = _contextMenuRcm.GetClickedElement<ListBoxItem>();

            // Unlike the other menu handlers, a clicked row that is not a photo does nothing here
            // and does not fall back to the selection.
            if (listItem != null)
            {
                PhotoObject elm = listItem.Content as PhotoObject;
                if (elm != null)
                {
                    ViewImage(listItem, elm.ID);
                }
            }
            else if (this._listView.SelectedItem is PhotoObject)
            {
                // Passing null anchors the popup to the whole list view.
                ViewImage(null, ((PhotoObject)this._listView.SelectedItem).ID);
            }
        }

        private void ViewImage(FrameworkElement item, uint photoId)
        {
            if (item == null)
                item = _listView;

            // The popup opens at the item's right edge. For example, an item whose top-left corner
            // is at (10, 40) in this view and whose width is 200 gives the point (210, 40).
            GeneralTransform t = item.TransformToVisual(this);
            Point p = t.Transform(new Point(0, 0));
            p.X = p.X + item.ActualWidth;

            // No popup is shown if the presenter has no photo with this ID or the photo has no
            // image bytes.
            PhotoObject elm = _presenter.GetPhotoById((int)photoId);
            if (elm != null && elm.ImageBytes != null)
            {
                SketchImagePopupView.ModelessDisplayInit(p, elm.ImageBytes);
            }
        }

        public void ClosePopup()
        {
            SketchImagePopupView.CloseDisplay();
        }

        public void SafeDelete()
        {
            SketchImagePopupView.CloseDisplay();
            // The popup is closed before the presenter deletes its selected image.
            _presenter.DeleteImage();
        }

        public void DeleteImage_Click(object sender, RadRoutedEventArgs e)
        {
            ListBoxItem listItem = _contextMenuRcm.GetClickedElement<ListBoxItem>();
            uint imageId;

            if (listItem != null && listItem.Content is PhotoObject)
            {
                imageId = ((PhotoObject)listItem.Content).ID;
            }
            else if (this._listView.SelectedItem is PhotoObject)
            {
                imageId = ((PhotoObject)this._listView.SelectedItem).ID;
            }
            else
                return;

            // Setting SelectedImageID first makes SafeDelete remove the clicked photo even when it
            // differs from the list selection.
            _presenter.SelectedImageID = (int)imageId;
            SafeDelete();
        }

        private void _imageContainer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a double-click (ClickCount above 1) opens the preview.
            bool dbl = e.ClickCount > 1;
            if (dbl)
            {
                StackPanel sp = sender as StackPanel;
                if (sp != null && sp.Tag != null)
                {
                    // Unboxing Tag to uint throws InvalidCastException if the Tag holds any other
                    // type.
                    ViewImage(sp, (uint)sp.Tag);
                }
            }
        }

        private void ListViewSelectionChanged(object sender, SelectionChangedEventArgs changedEventArgs)
        {
            if (this._listView.SelectedItem == null)
            {
                // -1 tells the presenter that nothing is selected.
                this._presenter.SelectedImageID = -1;
                return;
            }

            // If a non-photo item becomes selected, the presenter is not notified and keeps its
            // previous selection.
            if (this._listView.SelectedItem is PhotoObject)
                this._presenter.OnImageSelected(((PhotoObject)this._listView.SelectedItem).ID);
        }
    }
}
