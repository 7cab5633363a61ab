/*
 * Shows the rows held in HistoryModel.Rows and re-queues the layout update whenever the estimate
 * queue reports a removed project.
 */
using Core.Sys;
using Core.Sys.Windows;
using DataMigrationTool.Data;
using DataMigrationTool.Model;
using Ixrerio.UI.Low;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.Data.Res;
using System.Windows;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.ControlCenter.Model;

namespace DataMigrationTool.Presenter
{
    public class HistoryPresenter : BaseMigrationPresenter<HistoryModel>
    {
        /// <summary>
        /// Only the getter is overridden. The base constructor's assignment still goes through the
        /// base setter, but reads always return HistoryModel.Rows.
        /// </summary>
        public override Core.Sys.BatchObservableCollection<MigrationRow> Projects { get { return HistoryModel.Rows; } }

        public HistoryPresenter(HistoryModel model) : base(model, DashboardType.History)
        {
            BaseMigrationModel.RefreshUi = UpdateLayout;
            EstimateQueueModel.Instance.ProjectRemoved += (projectGuidToBeRemoved) => Refresh();
        }

        /// <summary>
        /// Left empty, so the history page registers no action items or shortcuts.
        /// </summary>
        protected override void InitializeActionItems()
        {
        }
    }
}
