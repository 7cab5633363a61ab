/*
 * Shows task conflicts in a grid and keeps the presenter in step with it. The grid's selection is
 * copied into the presenter's SelectedRows on every selection change. The presenter can remove
 * rows through a delegate the view hands it during initialization.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Core.Interface.ITables;
using Core.MP.Presenter;
using Core.Sys;
using Core.UI;
using Core.UI.WPF;
using Telerik.Windows.Controls;
using Ixrerio.MP.ProjMan.Presenter;
using Ixrerio.MP.ProjMan.Model;

namespace Ixrerio.UI.ProjMan
{
    public partial class TaskConflictView : TaskConflictViewWrapper, IViewControl<TaskConflictPresenter, TaskConflictModel>
    {
        public TaskConflictView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize([NotNull]TaskConflictPresenter presenter)
        {
            _presenter = presenter;
            DataContext = _presenter;
            _presenter.RemoveSelectedRowFromGrid = RemoveSelectedRowFromGrid;
            // Starts with no selection recorded, whatever the presenter held before.
            _presenter.SelectedRows = null;
        }

        /// <summary>
        /// Each listed row is removed from the grid's Items; an empty list leaves the grid
        /// unchanged.
        /// </summary>
        private void RemoveSelectedRowFromGrid([NotNull]IList<object> rows)
        {
            foreach (var row in rows)
            {
                _grdViewConflicts.Items.Remove(row);
            }
        }

        private void SelectedRowsChanged(object sender, SelectionChangeEventArgs e)
        {
            // A new List is built, so the presenter holds a snapshot that later grid changes do
            // not alter.
            _presenter.SelectedRows = new List<object>(_grdViewConflicts.SelectedItems.Cast<object>());
        }
    }
}
