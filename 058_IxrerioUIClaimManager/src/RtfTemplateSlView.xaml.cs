/*
 * Shows a smart list of RTF templates and opens one reusable add/edit dialog each time the
 * presenter raises ShowAddEditRtfTemplate. The dialog is created on the first request, owned by
 * this window, given this window's SpellChecker resource and initialized with the presenter passed
 * in. Later requests only show it again, without initializing it again. A close request on the
 * dialog is cancelled and turned into a hide, after which the list is refocused and refreshed.
 * When this window closes, its handlers are detached and the dialog is closed for real.
 */
namespace Ixrerio.UI.ClaimManager
{
    using System.ComponentModel;
    using System.Windows;
    using Core.Sys;
    using Core.UI;
    using MP.ClaimManager.Presenter;
    using Telerik.Windows.Controls;

    public partial class RtfTemplateSlView : RtfTemplateSlViewWrapper
    {
        #region Constructors

        public RtfTemplateSlView()
        {
            this.InitializeComponent();
            this.SizeToContent = SizeToContent.Manual;
            this.Closed += this.Cleanup;
        }
        #endregion

        #region Methods

        protected override void OnInitialize([NotNull] RtfTemplateSlPresenter presenter)
        {
            if (presenter != null)
            {
                this._smartListView.Initialize(presenter.SlPresenter);
                presenter.ShowAddEditRtfTemplate += this.ShowAddEditWindow;
            }

            base.OnInitialize(presenter);
        }

        /// <summary>
        /// Single dialog kept between requests. It is null until the first request and again after
        /// Cleanup.
        /// </summary>
        private RtfTemplateAddEditView _addEditView;

        private void ShowAddEditWindow([NotNull] RtfTemplateAddEditPresenter pres)
        {
            if (this._addEditView == null)
            {
                this._addEditView = new RtfTemplateAddEditView {Owner = this};

                // Merge the SpellChecker resource so suggestions are available when adding new terms
                object merge = this.Resources["SpellChecker"];
                // The resource is copied only when this window defines it, so a missing key leaves
                // the dialog without one.
                if (merge != null) this._addEditView.Resources.Add("SpellChecker", merge);

                this._addEditView.Closing += this.AddEditDialogClosing;
                this._addEditView.Initialize(pres);
            }

            this._addEditView.ShowDialog();
        }

        private void AddEditDialogClosing(object sender, CancelEventArgs e)
        {
            RtfTemplateAddEditView w = sender as RtfTemplateAddEditView;

            // XWindow (Xceed) use different way to close window. So I cannot do this.Hide() or call base class method, otherwise StackoverflowException.
            if (w != null)
            {
                w.Hide();
                // Cancelling keeps the same dialog instance alive so ShowAddEditWindow can show it
                // again.
                e.Cancel = true;

                this._smartListView.SetFocusToGrid();
                // The presenter is refreshed with whatever code is in the dialog's code box when
                // it was hidden.
                this._presenter.Refresh(w._codeTextbox.Text);
            }
        }

        private void Cleanup(object sender, object args)
        {
            // Runs once, since it unsubscribes itself from Closed.
            this.Closed -= this.Cleanup;

            if (this._presenter != null)
                this._presenter.ShowAddEditRtfTemplate -= this.ShowAddEditWindow;

            if (this._addEditView != null)
            {
                // The Closing handler is removed first; otherwise Close would be cancelled and the
                // dialog only hidden again.
                this._addEditView.Closing -= this.AddEditDialogClosing;
                this._addEditView.Close();
                this._addEditView = null;
            }
        }
        #endregion
    }
}
