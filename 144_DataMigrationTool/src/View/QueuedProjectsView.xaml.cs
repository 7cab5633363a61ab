/*
 * Shows the queued projects grid with project, claim number, status and pending-destination
 * columns, plus a profile column when the presenter allows multiple profiles. On each DataContext
 * change, the grid's SaveLayout is handed to the presenter as its save action, and the
 * archive-location button is wired to the presenter's command.
 */
using System.Collections.Generic;
using Ixrerio.Data.Res;
using Shared;
using Ixrerio.UI.ControlCenter;
using Ixrerio.UI.ControlCenter.Columns;
using Ixrerio.UI.ControlCenter.Grids;
using DataMigrationTool.Converters;
using Ixrerio.Db.Windows.Records.Types;
using System.Windows;
using Ixrerio.MP.Low.Model;
using DataMigrationTool.Data;

namespace DataMigrationTool.View
{
    public partial class QueuedProjectsView : MigrationControl
    {
        public QueuedProjectsView()
        {
            InitializeComponent();
            // This runs after the MigrationControl handler, so columns are built and action items
            // created before the save action and button command are set.
            DataContextChanged += (sender, args) =>
            {
                if (DataContext is ISaveData isaveData)
                {
                    isaveData.SaveAction = _migrationGrid.SaveLayout;
                }
                // This is called on every context change, so the button follows the current
                // presenter and is left without a command when the context is not a
                // QueuedProjectsPresenter.
                AttachEvents();
            };
        }

        protected override void InitializeColumns(bool addProfile)
        {
            var columns = new List<BaseDataGridColumn>
            {
                _migrationGrid.CreateProjectColumn(1, 1, false),
                _migrationGrid.CreateClaimNumberColumn(2, 3, false),
                _migrationGrid.CreateStatusColumn(4, 4),
                _migrationGrid.CreateDestinationColumn(RS.PENDING, false, new MigrationDestinationToQueueString(), 5),
            };
            if (addProfile)
            {
                // The profile column is appended after the destination column, whatever the
                // numbers passed to it.
                columns.Add(_migrationGrid.CreateProfileColumn(3, 5));
            }

            _migrationGrid.InitializeColumns(UserLayoutType.DataMigrationQueuedProjectsGridLayout, columns);
        }

        /// <summary>
        /// Written from its caller (no part holds it): hooks the archive-location button, which the XAML leaves unbound, to
        /// the presenter's ShowArchiveLocation; a context that is no QueuedProjectsPresenter leaves it without a command.
        /// </summary>
        private void AttachEvents()
        {
            _btnArchiveLocation.Command = (DataContext as DataMigrationTool.Presenter.QueuedProjectsPresenter)?.ShowArchiveLocation;
        }
    }
}
