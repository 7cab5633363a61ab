using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Core.UI;
using Core.Sys;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.DragDrop;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;
using Ixrerio.UI.Low;
using Point = System.Windows.Point;
using Label = Telerik.Windows.Controls.Label;
using GroupBox = Telerik.Windows.Controls.GroupBox;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;
using GiveFeedbackEventArgs = Telerik.Windows.DragDrop.GiveFeedbackEventArgs;

namespace Ixrerio.UI.ProjMan
{
    /// <summary>
    /// Interaction logic for ScheduleListView.xaml
    /// </summary>
    public partial class ScheduleListView : Core.UI.ControlBase, IViewControl<ScheduleListPresenter, ScheduleListModel>
    {
        /// <summary>
        /// Must equal the UniqueName of the resources column in the XAML ("Resources"). A
        /// double-click in that column opens the task editor on its resources tab.
        /// </summary>
        private const string ResourcesName = "Resources";

        /// <summary>
        /// Drag drop 
        /// </summary>
        #region Drag and Drop
        private GridViewRow _lastRowOver;
        #endregion //Drag and Drop

        private ScheduleListPresenter _presenter;

        //ObservableCollection for the current SelectedItems for the GridView SelectionChanged event

        private ObservableCollection<ScheduleListRow> _selectedItems;

        //flag used to track whether the user has started a drag operation in the QuickEntryGrid
        private bool _dragStartedInQuickEntry;

        //Original border thickness of a row, restored after a drag
        private Thickness _originalBorderThickness;

        //Original border brush of a row, restored after a drag
        private SolidColorBrush _originalBrush;

        public ScheduleListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds the view to the presenter and hands the presenter's dialog requests to this view's handlers.
        /// </summary>
        public void Initialize([NotNull] ScheduleListPresenter presenter)
        {
            _presenter = presenter;
            DataContext = presenter;

            _presenter.OKCancelQuestion += this.OKCancelQuestionDialog;
            _presenter.ShowInfo += this.Info;
            _presenter.ShowScheduleTaskSL = ShowScheduleTaskSLDialog;
            _presenter.ShowTemplatesSL = ShowTemplates;
            _presenter.ShowScheduleTaskEditor = OnShowScheduleTaskEditor;
            _presenter.ShowTaskConflictEditor = OnShowTaskConflictEditor;
            _presenter.ShowEstimateProfileSL = OnShowEstimateProfileSL;
            _presenter.ShowEstimateImportOption = ShowEstimateImportOption;
            _presenter.ShowSchedulePhaseSL = ShowSchedulePhaseSL;
            _presenter.ShowAddScheduleTemplate = ShowAddScheduleTemplate;

            grdViewTasks.AddHandler(GridViewCellBase.CellDoubleClickEvent, new EventHandler<RadRoutedEventArgs>(OnCellDoubleClickLaunchTaskEditor), true);
            InitializeDragAndDrop();
        }

        /// <summary>
        /// Function provides the initialization for the drag and drop. It creates
        /// objects for the original border and the original brash used in the drag and drop sequence.
        /// It then attaches a group-by drag descriptor for the PhaseName. It them assigns drag drop methoids as handlers.
        /// </summary>
        private void InitializeDragAndDrop()
        {
            //Code that adds a group descripter for each group of rows pre phase
            grdViewTasks.GroupDescriptors.Add(new ColumnGroupDescriptor { Column = grdViewTasks.Columns["PhaseName"] });

            //Add an event listener so that if the user is dragging and hovers over areas that aren't valid, we can display a special cursor.
            DragDropManager.AddGiveFeedbackHandler(grdViewTasks, OnDragFeedBack);

            //Initalize the drag events.
            DragDropManager.AddDragInitializeHandler(grdViewTasks, TaskGridDragInitialize);
            // These handlers are attached to the grid itself, so they fire for drags over any row
            // or other child inside it.
            DragDropManager.AddDragDropCompletedHandler(grdViewTasks, TaskGridDragDropCompleted);
            DragDropManager.AddDragOverHandler(grdViewTasks, OnDragOverTaskGridRow);
            DragDropManager.AddDragEnterHandler(grdViewTasks, TaskGridDragEnter);
            DragDropManager.AddDropHandler(grdViewTasks, OnTaskGridDrop);

            //For achieving the visual drag indicator when we drag over the GridView Rows
            _originalBorderThickness = new Thickness(0);
            _originalBrush = new SolidColorBrush();
        }


        /// <summary>
        /// Handle the dragging of the task rows. Sets up a convenince flag.
        /// And creates the look of the dragged item.
        /// </summary>
        /// <param name="sender">DragDrop object sender.</param>
        /// <param name="e">Drag initialize event arguments.</param>
        private void TaskGridDragInitialize(object sender, DragInitializeEventArgs e)
        {

            //set up convenince flag
            _dragStartedInQuickEntry = true;

            // The drag allows every effect. OnDragOverTaskGridRow also reports All, so the cursor
            // never shows a refused drop over the grid.
            e.AllowedEffects = DragDropEffects.All;

            //get the selected element in the list.
            object item = grdViewTasks.SelectedItem;

            //can't do anything if it is null.
            if (item != null)
            {
                //Get a row specifically from the list.
                var row = grdViewTasks.SelectedItems.Cast<object>().FirstOrDefault(r => r is ScheduleListRow) as ScheduleListRow;
                // This caption is used when the selection holds no ScheduleListRow.
                var itemName = "Dragging Rows";

                //If the row is not null, then construct a string that identifies it, idName.
                if (row != null)
                {
                    // Only the first ScheduleListRow in the selection is named, even when several
                    // rows are dragged. For example, task 12 "Framing" gives "12, Framing".
                    itemName = $"{row.ScheduleTask.ID}, {row.ScheduleTask.Name}";
                }

                //Create the drag visual component.
                var visual = new Border
                {
                    Padding = new Thickness(3),
                    MinHeight = 20,
                    BorderBrush = new SolidColorBrush(Colors.DarkGray),
                    BorderThickness = new Thickness(1),
                    CornerRadius = new CornerRadius(2),
                    Background = new SolidColorBrush(Colors.LightGray),
                    Child = new TextBlock
                    {
                        Text = itemName,
                        TextWrapping = TextWrapping.Wrap,
                        Margin = new Thickness(5)
                    },
                    Margin = new Thickness(15, 0, 0, 0)
                };

                //Assign it and the drag visual.
                e.DragVisual = visual;
                // Keeps the drag visual at the same offset from the pointer as where the press
                // started on the row.
                e.DragVisualOffset = e.RelativeStartPoint;
            }
        }


        /// <summary>
        /// Sets the cursor for drag
        /// </summary>
        /// <param name="sender">The DragDrop object sender.</param>
        /// <param name="e">GiveFeedbackEventArgs object.</param>
        private static void OnDragFeedBack(object sender, GiveFeedbackEventArgs e)
        {
            // Set the arrow cursor.
            e.SetCursor(Cursors.Arrow);
            // Marking the event handled stops the default drag cursor from replacing the arrow.
            e.Handled = true;
        }


        /// <summary>
        /// Drag drop event to handle the completed. Currently, does nothing.
        /// </summary>
        /// <param name="sender">DragDrop sender object.</param>
        /// <param name="e">Drag drop completed event args.</param>
        private static void TaskGridDragDropCompleted(object sender, DragDropCompletedEventArgs e)
        {
            // Currently, this method does nothing.
        }

        /// <summary>
        /// Drag drop event to handle the enter. Currently, does nothing.
        /// </summary>
        /// <param name="sender">DragDrop sender object.</param>
        /// <param name="e">Drag drop completed event args.</param>
        private static void TaskGridDragEnter(object sender, DragEventArgs e)
        {
            // Currently, this method does nothing.
        }

        /// <summary>
        /// Function handles this dragging. Defines the look of the drag visual. Finds the origin row
        /// manages it as we go, and we mouse over row. We also handle all cases of mousing over rows, and when not.
        /// </summary>
        /// <param name="sender">Drag Drop sender.</param>
        /// <param name="e">Drag event args.</param>
        private void OnDragOverTaskGridRow(object sender, DragEventArgs e)
        {
            // OriginalSource is the element under the pointer. Walking up to a GridViewRow gives
            // null over headers, group rows or empty space. The cast throws if the source is not a
            // FrameworkElement.
            var row = ((FrameworkElement)e.OriginalSource).ParentOfType<GridViewRow>();

            e.Effects = DragDropEffects.All;

            // Moving from one row to another clears the old row's highlight. It then puts a top
            // border on the new row to mark that the drop lands above it.
            if (_lastRowOver != null && row != null)
            {
                // Initial state for the row
                SetRowDragVisuals(_lastRowOver, _originalBrush, _originalBorderThickness);

                // Following visual style when we mouse over the row
                SetRowDragVisuals(row, new SolidColorBrush(Colors.Blue), new Thickness(0, 1, 0, 0));

                // Set the new last row
                _lastRowOver = row;
            }
            else
            {
                //In case the drag has left the grid when hovering over a row...  set back.
                if (row == null)
                {
                    // The pointer is off any row but a row was highlighted earlier, so that row
                    // must be updated before the pointer leaves it.
                    if (_lastRowOver != null)
                    {
                        // Over a bare Grid, the last row gets a bottom border to show the drop
                        // goes below it. Over anything else, the highlight is cleared.
                        var originalSource = e.OriginalSource as Grid;
                        if (originalSource == null)
                        {
                            // Initial state for the row
                            SetRowDragVisuals(_lastRowOver, _originalBrush, _originalBorderThickness);
                        }
                        else
                        {
                            // Following visual style when we mouse over the row nada
                            SetRowDragVisuals(_lastRowOver, new SolidColorBrush(Colors.Blue), new Thickness(0, 0, 0, 1));
                        }
                    }
                }
                else
                {
                    // The first row entered is only recorded here. Its highlight appears on the
                    // next DragOver, once _lastRowOver is set.
                    _lastRowOver = row;
                }
            }
            // Marking the event handled keeps outer drop targets from overriding the effects set
            // here.
            e.Handled = true;
        }

        /// <summary>
        /// Function is the event handler for what happens when the task grid drop. It sets back the original border brush and
        /// initial condition. Then it gets the row since we mouse over it on drop. We move the selected rows relative to that row.
        /// </summary>
        /// <param name="sender">Drag drop sender object.</param>
        /// <param name="e">DragEventArgs object.</param>
        private void OnTaskGridDrop(object sender, DragEventArgs e)
        {
            //Always set the initial state... in case the drop finishes the drag operation.
            SetRowDragVisuals(_lastRowOver, _originalBrush, _originalBorderThickness);

            //if we are not dragging the data, quit
            if (e.Data == null)
            {
                // Returning here skips the flag reset below.
                return;
            }

            //Get the row we are over.
            var row = ((FrameworkElement)e.OriginalSource).ParentOfType<GridViewRow>();

            //if the drag operation started in the quick entry grid -- we are able to drop on 
            // a row of the task grid and move the dragged rows relative to it.
            if (_dragStartedInQuickEntry)
            {
                //reference to the schedule task we will use so that we move relative to this row.
                ScheduleListRow relativeRow = null;

                // Dropping off a row, such as on a group header or empty space, leaves relativeRow
                // null, and no rows are moved.
                if (row != null)
                {
                    // Group header rows carry no ScheduleListRow, so the as-cast gives null for
                    // them.
                    relativeRow = row.Item as ScheduleListRow;
                }

                //copy the selected Item collection

                var selection = new List<int>();

                // The IDs are taken in the grid's selection order. Cast throws if the selection
                // holds anything but ScheduleListRow.
                foreach (var scheduleTask in grdViewTasks.SelectedItems.Cast<ScheduleListRow>())
                {
                    selection.Add(scheduleTask.ScheduleTask.ID);
                }

                // The presenter moves the selected IDs relative to the task under the drop.
                if (relativeRow != null)
                    _presenter.MoveRows(relativeRow.ScheduleTask.ID, selection);
            }

            //set back the convenience flag
            _dragStartedInQuickEntry = false;
        }

        /// <summary>
        /// Set the drag border attributes of a task grid row.
        /// </summary>
        /// <param name="row">Telerik grid view row being dragged/</param>
        /// <param name="brush">Brush used for dragging.</param>
        /// <param name="thickness">Thickness of the border.</param>
        private static void SetRowDragVisuals([CanBeNull]GridViewRow row, [NotNull] SolidColorBrush brush, Thickness thickness)
        {
            // _lastRowOver is null until a row has been entered, so callers may pass null.
            if (row != null)
            {
                row.BorderBrush = brush;
                row.BorderThickness = thickness;
            }
        }

        #region Events

        /// <summary>
        /// Function is the event handler to handle the selection items when they change.
        /// </summary>
        /// <param name="sender">The sender that fires the change event.</param>
        /// <param name="e">Arguments passed to the changed method.</param>
        private void SelectionItemsChanged(object sender, SelectionChangeEventArgs e)
        {
            // Any change that adds or removes items, including a pure deselect, is passed to the
            // presenter.
            if ((e.AddedItems != null && e.AddedItems.Count > 0) || (e.RemovedItems != null && e.RemovedItems.Count > 0))
            {
                //Maintain the collection of schedule list rows
                if (_selectedItems == null)
                {
                    _selectedItems = new ObservableCollection<ScheduleListRow>();
                }

                // The same collection is cleared and refilled with the grid's whole current
                // selection, not only the added items.
                _selectedItems.Clear();

                //Get the task grid selected items.
                foreach (var item in grdViewTasks.SelectedItems.Cast<ScheduleListRow>())
                {
                    _selectedItems.Add(item);
                }

                //Update the selected items.
                _presenter.UpdateSelectedItems(_selectedItems);

            }
        }

        /// <summary>
        /// Shows the smart list dialog for project schedule tasks.
        /// </summary>
        private void ShowScheduleTaskSLDialog()
        {
            var scheduleTaskSlView = new ScheduleTaskSLView();
            var presenter =
                _presenter.CreateScheduleTaskSLPresenter(
                    scheduleTaskSlView.LoadScheduleTaskSmartList);

            // Setting the owner before ShowDialog ties the modal dialog to this view's window.
            scheduleTaskSlView.SetOwner(this);

            scheduleTaskSlView.ShowDialog(presenter);
        }

        /// <summary>
        /// Show the templates presentor.
        /// </summary>
        /// <param name="templatesPresenter">Templates.</param>
        private void ShowTemplates([NotNull] ScheduleTemplateSLManagerPresenter templatesPresenter)
        {
            var view = new ScheduleTemplateSLView();
            // Each dialog here is given its owner before it is shown modally.
            view.SetOwner(this);
            view.ShowDialog(templatesPresenter);
        }

        /// <summary>
        /// Handles the onShowScheduleTaskEditor.
        /// </summary>
        /// <param name="presenter">The incoming presenter.</param>
        private void OnShowScheduleTaskEditor([NotNull]ScheduleTaskEditorPresenter presenter)
        {
            var view = new ScheduleTaskEditorView();
            view.SetOwner(this);
            view.ShowDialog(presenter);
        }

        /// <summary>
        /// Handles the OnShowTaskConflictEditor event.
        /// </summary>
        /// <param name="taskConflictPresenter">The incoming presenter.</param>
        private void OnShowTaskConflictEditor([NotNull]TaskConflictPresenter taskConflictPresenter)
        {
            var view = new TaskConflictView();
            view.SetOwner(this);
            view.ShowDialog(taskConflictPresenter);
        }

        /// <summary>
        /// Handles the OnShowEstimateProfileSL event.
        /// </summary>
        /// <param name="estimateProfileSLPresenter">The incoming presenter.</param>
        private void OnShowEstimateProfileSL([NotNull]EstimateProfileSLPresenter estimateProfileSLPresenter)
        {
            var view = new EstimateProfileSLView();
            view.SetOwner(this);
            view.ShowDialog(estimateProfileSLPresenter);
        }

        /// <summary>
        /// Handles the Show Schedule Phase SL event.
        /// </summary>
        /// <param name="schedulePhaseSlManagerPresenter">The incoming presenter.</param>
        private void ShowSchedulePhaseSL([NotNull]SchedulePhaseSLManagerPresenter schedulePhaseSlManagerPresenter)
        {
            var view = new SchedulePhaseSLView();
            view.SetOwner(this);
            view.ShowDialog(schedulePhaseSlManagerPresenter);
        }

        /// <summary>
        /// Handles the Show Estimate Import Options SL event.
        /// </summary>
        /// <param name="estimateImportPresenter">The incoming presenter.</param>
        private void ShowEstimateImportOption([NotNull]EstimateImportPresenter estimateImportPresenter)
        {
            var view = new EstimateImportView();
            view.SetOwner(this);
            view.ShowDialog(estimateImportPresenter);
        }

        /// <summary>
        /// Handles the Show Add Templates event.
        /// </summary>
        /// <param name="addScheduleTemplatePresenter">The incoming presenter.</param>
        private void ShowAddScheduleTemplate([NotNull]AddScheduleTemplatePresenter addScheduleTemplatePresenter)
        {
            var view = new AddScheduleTemplateView();
            view.SetOwner(this);
            view.ShowDialog(addScheduleTemplatePresenter);
        }

        public byte[] GetScheduleDetailsPDF()
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Event that launches the task editor.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args of the cell</param>
        private void OnCellDoubleClickLaunchTaskEditor(object sender, RadRoutedEventArgs e)
        {
            var cell = e.OriginalSource as GridViewCell;

            if (cell != null)
            {
                var uniqueName = cell.Column.UniqueName;

                // This is an exact, case-sensitive comparison against the column UniqueName.
                // Renaming that column in the XAML stops the resources tab from being picked.
                if (uniqueName.Equals(ResourcesName))
                {
                    // The tab is set before the edit command runs so the editor opens on it. Other
                    // columns leave whatever tab was set before.
                    _presenter.SelectedTaskEditorTab = ScheduleTaskEditorPresenter.ScheduleTaskEditorTab.ResourcesTab;
                }

                // Any cell double-click edits the task, including cells of the phase column.
                _presenter.OnEditTaskCommand();
            }
        }

        //ScheduleListPresenter is responsible for command implementations

        private void grdViewTasks_Deleted(object sender, GridViewDeletedEventArgs e)
        {
            // Removal is delegated to the presenter's command instead of trusting the grid's own
            // delete.
            _presenter.RemoveCommand.Execute(null);
        }

        //When the user hits the delete key, it will send off this deleting event rather than the above deleted event. Thus will allow me to still ask 'U Sure?'
        private void grdViewTasks_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            // The presenter asks for confirmation and performs the removal itself.
            _presenter.OnRemoveCommand();

            // Cancelling stops the grid from deleting the row on its own, whatever the user
            // answers.
            e.Cancel = true;
        }
    }
}
