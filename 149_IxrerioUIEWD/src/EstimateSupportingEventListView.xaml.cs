/*
 * Hosts a grid of estimate supporting events and links it to its presenter. Initialize must run
 * once after construction: it makes the presenter the DataContext and subscribes to its events.
 * The view answers those events by opening modal dialogs, asking yes/no questions, exporting the
 * grid to Excel or committing a pending edit. Row edits and row activation flow the other way,
 * from grid handlers back into presenter calls.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Core.MP.Model;
using Core.UI;
using Core.UI.Extended;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.Proj;
using Core.Sys;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.UI.EWD
{
    public partial class EstimateSupportingEventListView : ControlBase, IViewControl<EstimateSupportingEventListPresenter, EstimateSupportingEventListModel>
    {
        private EstimateSupportingEventListPresenter _presenter;

        public EstimateSupportingEventListView()
        {
            InitializeComponent();
        }

        public void Initialize([NotNull] EstimateSupportingEventListPresenter presenter)
        {
            // The grid handlers below call _presenter without a null check, so they rely on
            // Initialize having run.
            this.DataContext = _presenter = presenter;
            _presenter.Warning += this.SendWarning;
            _presenter.YesNoQuestion += (question, callback) =>
            {
                // The message box result is reduced to a bool, and only Result.Yes passes true to
                // the presenter's callback.
                MessageBoxNew.YesNoQuestion(this, question, (result, model) => callback(Result.Yes == result));
            };

            _presenter.ShowItemsUsingSupportingEvent += ShowItemsUsingSupportingEvent;
            _presenter.ShowModifySupportingEventInfo += ShowModifySupportingEventInfo;
            _presenter.SendDataToExcel += SendToExcel;
            _presenter.LeavingSupportingEvents += OnLeavingSupportingEvent;

            // If the selected item in the rad grid has not been setup, then set it to the first item in the grid
            Dispatcher.BeginInvoke(new Action(() =>
                {
                    // This check is queued on the dispatcher rather than run at once, so it
                    // happens after work already pending on the UI thread. An empty grid or an
                    // existing selection is left untouched.
                    if (_estimateSuppEventGrid.Items.Count > 0 && _estimateSuppEventGrid.SelectedItem == null)
                    {
                        _estimateSuppEventGrid.SelectedItem = _estimateSuppEventGrid.Items[0];
                    }
                }));


        }

        private void OnLeavingSupportingEvent()
        {
            // Any row still in edit mode is committed before the presenter leaves the supporting
            // events.
            _estimateSuppEventGrid.CommitEdit();
        }

        private void ShowItemsUsingSupportingEvent([NotNull] ItemsUsingSupportingEventPresenter itemPresenter)
        {
            ItemsUsingSupportingEventView view = new ItemsUsingSupportingEventView();
            view.Initialize(itemPresenter);
            view.SetOwner(this);
            view.ShowDialog();
        }

        private void ShowModifySupportingEventInfo([NotNull] ModifySupportingEventInfoPresenter itemPresenter)
        {
            ModifySupportingEventInfoView view = new ModifySupportingEventInfoView();
            view.Initialize(itemPresenter);
            view.SetOwner(this);
            view.ShowDialog();
        }

        private void SendToExcel()
        {
            SLGridUtils.SendToExcel(_estimateSuppEventGrid, false);
        }

        private void _estimateSuppEventGrid_RowEditEnded(object sender, GridViewRowEditEndedEventArgs e)
        {
            EstimateSupportingEventListItem item = e.Row.DataContext as EstimateSupportingEventListItem;

            // Cancelled edits and rows not bound to an EstimateSupportingEventListItem are
            // ignored.
            if (item == null || e.EditAction == GridViewEditAction.Cancel)
            {
                return;
            }

            // Comparing with the Previous values shows which field changed. A changed description
            // returns early, so if both fields changed in one edit, only DecriptionEditEnded is
            // called.
            if (item.PreviousDescription != item.Desc)
            {
                _presenter.DecriptionEditEnded(item);
                return;
            }

            if (item.PreviousPercentValue != item.Percent)
            {
                _presenter.PercentEditEnded(item);
            }
        }


        private void _estimateSuppEventGrid_RowActivated(object sender, RowEventArgs e)
        {
            _presenter.RowDoubleClicked();
        }
    }
}
