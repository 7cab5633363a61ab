namespace Core.UI.VelmeRo
{
    using System.Windows;
    using Core.MP.Model;
    using Core.MP.VelmeRo.Model;
    using Core.MP.VelmeRo.Presenter;
    using Core.Sys;

    public class ProductsViewWrapper : WindowBase<ProductsPresenter, ProductsModel>
    {
    }

    /// <summary>
    /// ProductView is the code-behind for its corresponding xaml
    /// </summary>
    public partial class ProductsView : ProductsViewWrapper
    {
        public ProductsView()
        {
            //***REQUIRED: must be first to initialize the wpf controls.
            this.InitializeComponent();
        }

        /// <summary>
        /// Connects presenter callbacks to this window; the null check skips wiring when no
        /// presenter was given.
        /// </summary>
        protected override void OnInitialize(ProductsPresenter presenter)
        {
            base.OnInitialize(presenter);

            if (_presenter != null)
            {
                _presenter.ShowMessage = this.ShowMessage;
                _presenter.ShowProductsDialog = this.OnShowDialog;
                _presenter.ShowUsersDialog = this.ShowUsersDialog;
                // This event is a subscription, unlike the assigned delegates, so it needs the
                // matching removal in OnClosedCleanUp.
                _presenter.EventCloseWindow += this.Close;
            }
        }

        /// <summary>
        /// Undoes every hook from OnInitialize so the presenter no longer keeps this window alive.
        /// </summary>
        protected override void OnClosedCleanUp()
        {
            base.OnClosedCleanUp();

            if (_presenter != null)
            {
                _presenter.ShowMessage = null;
                _presenter.ShowProductsDialog = null;
                _presenter.ShowUsersDialog = null;
                _presenter.EventCloseWindow -= this.Close;

                // Method of clean memory where we need to do more
                // destruction than what the code automatic will do for us
                _presenter.CleanUpMemory();
            }
        }

        /// <summary>
        /// Opens this window itself modally when the presenter asks for the products dialog.
        /// </summary>
        public void OnShowDialog()
        {
            this.ShowDialog();
        }

        /// <summary>
        /// A yes/no question passes the default button and detail; a plain warning ignores both and
        /// only reports the close through onClosed.
        /// </summary>
        public void ShowMessage(bool yesNoMessage, string message, string detail, DefaultButton defaultButton, MessageBoxModel.MessageBoxDialogClosed onClosed)
        {
            if (yesNoMessage)
            {
                MessageBoxNew.YesNoQuestion(this, message, detail, defaultButton, onClosed);
            }
            else
            {
                MessageBoxNew.Warning(this, message, onClosed);
            }
        }

        /// <summary>
        /// When the presenter has already handled the users dialog, nothing more is shown here.
        /// </summary>
        void ShowUsersDialog([NotNull] UsersDialogPresenter presenter)
        {
            // checks conditions and shows this dialog if needed, then returns true
            if (presenter.ShowDialogIfNeeded())
            {
                return;
            }

            // This window is shown first so the users dialog below has a visible owner.
            if (!this.IsVisible)
            {
                // We need to show the dialog but if the calling dialog is "Modal",
                // the underline options will fail.
                this.Show();
            }

            // Unlike the licence dialog, Initialize runs before SetOwner here.
            var view = new UsersDialogView();
            view.Initialize(presenter);
            view.SetOwner(this);
            view.ShowDialog();      // modal
        }
    }
}
