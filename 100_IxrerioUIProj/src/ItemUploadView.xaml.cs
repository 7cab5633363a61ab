/*
 * A window for uploading an item, with an attachment preview whose rich text document is refreshed
 * from the presenter. AddEvents subscribes DocumentChanged to the presenter's TextChanged event.
 * Repeated changes are coalesced so that at most one refresh is queued on the dispatcher at a
 * time. The queued callback pulls the updated document from the presenter and clears the pending
 * marker. Cancel flags the presenter before closing, OK just closes, and the closed handler
 * informs the presenter. The show and hide links resize the window and toggle the hide link
 * through the presenter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.Proj
{
    
    public class ItemUploadViewWrapper : WindowBase<ItemUploadPresenter, ItemUploadModel>
    {
    }
    
    /// <summary>
    /// Interaction logic for ItemUploadView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="Ixrerio.UI.Proj.ItemUploadView")]
    public partial class ItemUploadView : ItemUploadViewWrapper
    {

        /// <summary>
        /// Non-null while a refresh is queued on the dispatcher; DocumentChanged uses it as the
        /// pending flag.
        /// </summary>
        private Action UpdateRtfCallback;

        public ItemUploadView()
        {
            this.InitializeComponent();
        }

        public void AddEvents(ItemUploadPresenter presenter)
        {
            presenter.TextChanged += DocumentChanged;
        }

        ~ItemUploadView()
        {
            // Runs during finalization and detaches both the pending callback and the presenter
            // subscription.
            UpdateRtfCallback -= DocumentChangedCallback;
            if (this._presenter != null)
            {
                this._presenter.TextChanged -= DocumentChanged;
            }
        }
        
        private void CancelClicked(object sender, RoutedEventArgs routedEventArgs)
        {
            // Set before Close so the flag is already in place when the close handling runs.
            this._presenter.Cancel = true;            
            this.Close();
        }
        
        private void OkClicked(object sender, RoutedEventArgs routedEventArgs)
        {
            this.Close();
        }

        private void ViewClosed(object sender, EventArgs args)
        {
            this._presenter.ViewClosed();
        }

        private void _hideLink_LinkClicked(object sender, EventArgs args)
        {
            // The collapsed height is 130 and the expanded height set by the show link is 300.
            Height = 130;
            this._presenter.HideLinkVisible = Visibility.Collapsed;
        }

        private void _showLink_LinkClicked(object sender, EventArgs args)
        {
            Height = 300;
            this._presenter.HideLinkVisible = Visibility.Visible;
        }

        #region Helper methods
        
        private void DocumentChanged()
        {
            // If a refresh is already pending, later changes are skipped; e.g. three TextChanged
            // events before the dispatcher runs queue only one DocumentChangedCallback, which
            // serves all three.
            if (UpdateRtfCallback == null)
            {
                UpdateRtfCallback = DocumentChangedCallback;
                // BeginInvoke returns at once, and the refresh runs later on the UI thread.
                Dispatcher.BeginInvoke(UpdateRtfCallback);
            }
        }
        
        private void DocumentChangedCallback()
        {
            this._presenter.UpdateAttachmentDoc();
            _attachmentDetails.Document = this._presenter.AttachmentDetails;
            // Cleared only after the document is assigned, so changes that arrive before this
            // point queue no second refresh, while later changes queue a new one.
            UpdateRtfCallback = null;
        }
        #endregion
            
    }
}
