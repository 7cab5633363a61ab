/*
 * Code-behind for the contents worksheet screen. During initialization it subscribes to presenter
 * events that open an add/edit contents dialog and a yes/no message box, and it detaches them on
 * teardown. Selection changes in the contents grid are passed to the presenter. Grid deletions are
 * cancelled and sent to the presenter instead.
 */
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Core.UI.Extended;
using Core.UI.WPF;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    public class ContentsWorksheetViewWrapper : ClaimManagerView<ContentsWorksheetPresenter, ContentsWorksheetModel, Ixrerio.Data.ProjDoc.FloodFlag> {
    }

    public partial class ContentsWorksheetView {
        public ContentsWorksheetView() {
            InitializeComponent();
        }

        protected override void InitializeImpl() {
            base.InitializeImpl();
            if (Presenter != null) {
                Presenter.ShowAddEditContentWorksheet += ShowAddEditContentWorksheet;
                Presenter.ShowYesNo += ShowYesNoMessage;
            }
        }

        protected override void DeinitializeImpl()
        {
            if (Presenter != null)
            {
                Presenter.ShowAddEditContentWorksheet -= ShowAddEditContentWorksheet;
                Presenter.ShowYesNo -= ShowYesNoMessage;
            }
            base.DeinitializeImpl();
        }

        private static void ShowAddEditContentWorksheet(AddContentsWorksheetPresenter presenter) {
            // Each request creates a new modal dialog for the given presenter and blocks until the
            // user closes it.
            var wizard = new AddContentsWorksheetDialog();
            wizard.Initialize(presenter);
            wizard.ShowDialog();
        }

        private void ShowYesNoMessage(string message, Core.MP.Model.MessageBoxModel.MessageBoxDialogClosed callback)
        {
            // The callback is passed straight through, so the presenter gets the user's answer
            // through it rather than through a return value.
            Core.UI.MessageBoxNew.YesNoQuestion(this, message, callback);
        }

        /// <summary>
        /// This method sends changes in selection to the presenter
        /// so it knows what items are selected
        /// </summary>
        private void _contentsGrid_SelectionChanged(object sender, SelectionChangeEventArgs e) {
            // Unlike the other handlers, this one has no null check, so selection events must only
            // fire once a presenter is attached.
            Presenter.SetContentsSelections(_contentsGrid.SelectedItems);
        }


        /// <summary>
        /// This method overrides the default deletion behavior to call the presenter
        /// </summary>
        private void GridDeleting(object sender, GridViewDeletingEventArgs e) {
            e.Cancel = true;        //overrides default deletion behavior
            // Deletion is cancelled first, so the grid never removes rows on its own; only the
            // presenter's QueryDeleteRows can act on the request.
            if (Presenter != null) {
                Presenter.QueryDeleteRows();
            }
        }
    }
}
