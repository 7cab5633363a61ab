/*
 * Connects a licenses dialog window to its presenter: the presenter gets delegates to show a
 * warning over this window or open a modal change-licenses dialog, and list double-clicks become
 * an index passed to ProductsListDoubleClick.
 */
namespace Core.UI.VelmeRo
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Core.MP.VelmeRo.Presenter;
    using Core.Sys;

    /// <summary>
    /// LicensesDialogView is the code-behind for its corresponding xaml
    /// </summary>
    public partial class LicensesDialogView : LicensesDialogViewWrapper
    {
        public LicensesDialogView()
        {
            //***REQUIRED: must be first to intialalize the wpf controls.
            this.InitializeComponent();
        }

        protected override void OnInitialize([NotNull] LicensesDialogPresenter presenter)
        {
            base.OnInitialize(presenter);

            _presenter.ShowWarning = this.ShowWarning;

            // user clicks on a license
            _presenter.ShowChangeLicensesDialog = this.ShowChangeLicensesDialog;
        }

        void ShowWarning([NotNull] string message)
        {
            MessageBoxOld.Warning(this, message);
        }

        void ShowChangeLicensesDialog([NotNull] ChangeLicensesDialogPresenter presenter)
        {
            var view = new ChangeLicensesDialogView();

            // The owner is set before the child dialog is initialized and shown.
            view.SetOwner(this);

            view.Initialize(presenter);

            // ShowDialog blocks, so the presenter's call returns only after the change-licenses
            // dialog closes.
            view.ShowDialog();      // modal
        }

        // double click on a selected list item
        void ItemDoubleClick([NotNull] object sender, [NotNull] MouseButtonEventArgs e)
        {
            object tag = ((ListBoxItem)sender).Tag;

            int index = -1;
            // An int Tag is used as it is; any other Tag is parsed from its text, so "3" gives
            // index 3.
            if (tag is int)
            {
                index = (int)tag;
            }
            else
            {
                int.TryParse(tag.ToString(), out index);
            }

            // A negative index, such as a Tag of -1, does not reach the presenter.
            if (index >= 0)
            {
                _presenter.ProductsListDoubleClick(index);
            }
        }
    }
}
