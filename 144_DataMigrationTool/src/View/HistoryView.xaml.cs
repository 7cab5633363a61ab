/*
 * Shows the migration history grid. When the presenter arrives as DataContext, the grid's
 * SaveLayout is handed to it as its save action. The grid gets project, claim number and result
 * columns, plus a profile column when the presenter allows multiple profiles. Clean-up clears the
 * save action again.
 */
using System.Collections.Generic;
using Core.Sys.Windows;
using DataMigrationTool.Converters;
using DataMigrationTool.Data;
using DataMigrationTool.Model;
using Ixrerio.Data.Res;
using Ixrerio.Db.Windows.Records.Types;
using Ixrerio.UI.ControlCenter;
using Ixrerio.UI.ControlCenter.Columns;
using Ixrerio.UI.ControlCenter.Grids;
using Ixrerio.UI.Low;
using Ixrerio.UI.Converters;
using Ixrerio.MP.Low.Data;
using System.Windows;
using Ixrerio.MP.Low.Model;

namespace DataMigrationTool.View
{
    public partial class HistoryView : MigrationControl
    {
        public HistoryView()
        {
            InitializeComponent();
            // This handler is added after the one from the MigrationControl constructor, which
            // runs first because the base constructor finishes before this body.
            DataContextChanged += (sender, args) =>
            {
                if (DataContext is ISaveData isaveData)
                {
                    // A context that does not implement ISaveData is left without a save action.
                    isaveData.SaveAction = _migrationGrid.SaveLayout;
                }
            };
        }

        protected override void InitializeColumns(bool addProfile)
        {
            var columns = new List<BaseDataGridColumn>
            {
                _migrationGrid.CreateProjectColumn(1, 1, false),
                _migrationGrid.CreateClaimNumberColumn(2, 3, false),
                _migrationGrid.CreateDestinationColumn(RS.RESULT, true, new MigrationDestinationToHistoryString(), 5)
            };
            if (addProfile)
            {
                // The profile column is appended last in the list, whatever the numbers passed to
                // it.
                columns.Add(_migrationGrid.CreateProfileColumn(3, 5));
            }

            _migrationGrid.InitializeColumns(UserLayoutType.DataMigrationHistoryGridLayout, columns);
        }
        public override void CleanUpControl()
        {
            base.CleanUpControl();
            if (DataContext is ISaveData saveData)
            {
                // Clearing SaveAction stops the presenter from calling into this grid once the
                // control is cleaned up.
                saveData.SaveAction = null;
            }
        }
    }
}
