using Core.Sys.Windows;
using Core.UI;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.UI.EWD.XactContents
{
    /// <summary>
    /// Interaction logic for MacroContentsItemView.xaml
    /// </summary>
    public partial class MacroContentsItemView : ControlBase
    {
        public MacroContentsItemView()
        {
            InitializeComponent();
        }

        public void Initialize(MacroContentsItemsViewModel vm)
        {
            _vm = vm;
            DataContext = vm;

            if (_grid != null)
            {
                _mouseButtonEventHandler = _grid_OnMouseLeftButtonDown;
                // The handler is registered with handledEventsToo set to true, so it still runs
                // after the grid's own cells have marked the click as handled.
                _grid.AddHandler(MouseLeftButtonDownEvent, _mouseButtonEventHandler, true);

                // The provider is created after the grid exists because its constructor reads the
                // grid's column at index 1 as the starting home column.
                _keyboardCommandProvider = new MacroContentsGridKeyboardCommandProvider(_grid);
                _grid.KeyboardCommandProvider = _keyboardCommandProvider;
            }
        }

        public override void CleanUpControl()
        {
            if (_grid != null)
            {
                // The same delegate instance stored at registration is passed here, so the removal
                // matches the handler that was added.
                _grid.RemoveHandler(MouseLeftButtonDownEvent, _mouseButtonEventHandler);
                _grid.KeyboardCommandProvider = null;

                // These handlers are wired in the XAML, so they are detached here even though
                // Initialize never attached them.
                _grid.CellEditEnded -= _grid_OnCellEditEnded;
                _grid.CurrentCellChanged -= _grid_CurrentCellChanged;
                _grid.Sorting -= _grid_OnSorting;
                _grid.PreparedCellForEdit -= _grid_OnPreparedCellForEdit;
            }

            base.CleanUpControl();
        }

        private void _grid_OnCellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
            var editedCell = e.Cell;
            var newRow = editedCell.DataContext as ContentsMacroRow;
            if (newRow != null)
            {
                // Only a committed edit on the add row can finish an add; a cancelled edit leaves
                // the row pending.
                if (newRow.IsAddRow && e.EditAction == GridViewEditAction.Commit)
                {
                    if (editedCell.Column.UniqueName == DescriptionColumnUniqueName || editedCell.Column.UniqueName == SelColumnUniqueName)
                    {
                        // The row is handed to the view model only once both the description and
                        // the selector have text, whichever of the two was filled last.
                        if (!string.IsNullOrEmpty(newRow.Description) && !string.IsNullOrEmpty(newRow.DisplaySelector))
                        {
                            _vm.EndAdd(newRow);
                        }
                    }
                }
            }
        }

        private void _grid_CurrentCellChanged(object sender, GridViewCurrentCellChangedEventArgs e)
        {
            var newCell = e.NewCell;

            if (newCell != null)
            {
                var row = newCell.ParentRow.DataContext as ContentsMacroRow;
                // On the add row, moving to any column other than Sel, Cat or Description is
                // redirected back into those columns.
                if (row?.IsAddRow == true)
                {
                    if (newCell.Column.UniqueName != SelColumnUniqueName
                        && newCell.Column.UniqueName != CatColumnUniqueName
                        && newCell.Column.UniqueName != DescriptionColumnUniqueName)
                    {
                        _grid.SelectedItem = row;
                        // Leaving Description sends focus on to Cat; any other move lands on
                        // Description, so entry on the add row starts there.
                        if (e.OldCell != null && e.OldCell.Column != null && e.OldCell.Column.UniqueName == DescriptionColumnUniqueName)
                        {
                            GotoColumn(row, CatColumnUniqueName);
                        }
                        else
                        {
                            GotoColumn(row, DescriptionColumnUniqueName);
                        }
                    }
                }
            }
        }

        private void GotoColumn(ContentsMacroRow row, string column)
        {
            // Edit mode is turned off before the current cell moves so the cell being left is not
            // kept in editing.
            _grid.CurrentCell.IsInEditMode = false;
            _grid.CurrentCellInfo = new GridViewCellInfo(row, _grid.Columns[column]);
        }

        private void _grid_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // This runs on every left click so the keyboard provider can update its home column
            // before any double-click handling.
            _keyboardCommandProvider.CellClicked();

            // If this was a double-click on the Notes Column, open the popup
            if (e.ClickCount == 2)
            {
                var clickedCell = GetGridviewCellFromClick(e);
                if (clickedCell != null)
                {
                    var columnUniqueName = clickedCell.Column.UniqueName;
                    if (columnUniqueName == NotesColumnUniqueName)
                    {
                        // A pending edit in another column is committed before the notes dialog
                        // opens, so that edit is not left open behind the modal dialog.
                        CommitEditIfNecessary(clickedCell);
                        // this note column is double click to see in details,
                        // we are making the notes single line on each row 
                        // which makes user feel they are often not seeing the full notes
                        // the next code launches a new popup and allow editing of notes there
                        // and a view only of the notes 
                        ContentsMacroRow row = clickedCell.ParentRow.DataContext as ContentsMacroRow;
                        if (row != null)
                        {
#if false // MacroNotesEditorView stays out: its view model is Core.Sys.Windows' MVVM, Core.UI's WindowBaseVM takes Core.Sys's.
                            MacroNotesEditorView macroNotesEditorView = new MacroNotesEditorView();
                            macroNotesEditorView.Initialize(_vm.GetMacroNotesEditorViewModel(row));
                            // ShowDialog is modal, so this handler does not return until the notes
                            // dialog closes.
                            macroNotesEditorView.ShowDialog();
#endif
                        }
                    }
                }
            }
        }

        private GridViewCell GetGridviewCellFromClick(MouseButtonEventArgs e)
        {
            var clickedFrameworkElement = e.OriginalSource as FrameworkElement;
            return clickedFrameworkElement?.ParentOfType<GridViewCell>();
        }

        private void CommitEditIfNecessary(GridViewCell clickedCell)
        {
            //Commit if currently being edited
            if (_grid.CurrentColumn != clickedCell.Column && _grid.RowInEditMode != null)
            {
                _grid.CommitEdit();
            }
        }

        private void _grid_OnSorting(object sender, GridViewSortingEventArgs e)
        {
            // The grid's own sort is cancelled so the view model orders the rows; the sort arrows
            // are set by hand below.
            e.Cancel = true;

            var column = e.Column as GridViewDataColumn;
            if (column != null)
            {
                var dataMemberName = column.GetDataMemberName();
                // A column with no data member name is not sorted, but the other columns' arrows
                // are still cleared below.
                if (!string.IsNullOrEmpty(dataMemberName))
                {
                    column.SortingState = e.NewSortingState;
                    switch (e.NewSortingState)
                    {
                        case SortingState.None:
                            _vm.Sort(dataMemberName, Core.MP.Model.SmartListColumn.SortingState.None);
                            break;

                        case SortingState.Ascending:
                            _vm.Sort(dataMemberName, Core.MP.Model.SmartListColumn.SortingState.Ascending);
                            break;

                        case SortingState.Descending:
                            _vm.Sort(dataMemberName, Core.MP.Model.SmartListColumn.SortingState.Descending);
                            break;
                    }
                }

                // Only one column shows a sort arrow at a time, matching the single-column sort
                // handed to the view model.
                foreach (var otherColumn in _grid.Columns.OfType<GridViewColumn>().Where(c => c != e.Column))
                {
                    otherColumn.SortingState = SortingState.None;
                }

                e.Column.SortingState = e.NewSortingState;
            }
        }

        private void _grid_OnPreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            var editingElement = e.EditingElement;
            var numberBox = editingElement as NumberBoxWPF;
            if (numberBox != null)
            {
                var eventArgs = e.EditingEventArgs as TextCompositionEventArgs;
                if (eventArgs != null)
                {
                    double testDouble;
                    // If the typed text does not parse, TryParse leaves testDouble at 0 and that 0
                    // is passed to the number box.
                    double.TryParse(eventArgs.Text, out testDouble);

                    numberBox.PrepForEditing(testDouble);
                }
                else
                {
                    // An edit not started by typing selects the whole existing number, so the next
                    // keystroke replaces it.
                    numberBox.SelectionOnFocus = Telerik.Windows.Controls.MaskedInput.SelectionOnFocus.SelectAll;
                    numberBox.SelectAll();
                }
            }
            else
            {
                var categoryComboBox = editingElement as CategoryColumnComboBox;

                if (categoryComboBox != null)
                    categoryComboBox.PrepCellForEdit(e.EditingEventArgs as TextCompositionEventArgs);

                var selectorComboBox = editingElement as SelectorColumnComboBox;
                if (selectorComboBox != null)
                    selectorComboBox.PrepForEdit(e.EditingEventArgs as TextCompositionEventArgs);
            }
        }

        private System.Windows.Input.MouseButtonEventHandler _mouseButtonEventHandler;
        private MacroContentsItemsViewModel _vm;
        private MacroContentsGridKeyboardCommandProvider _keyboardCommandProvider;

        private const string NotesColumnUniqueName = "_notesColumn";
        private const string DescriptionColumnUniqueName = "_descriptionColumn";
        private const string CatColumnUniqueName = "_catColumn";
        private const string SelColumnUniqueName = "_selColumn";
    }

    public class ContentsNoteTemplateSelector : System.Windows.Controls.DataTemplateSelector
    {
        public System.Windows.DataTemplate ModifyRowTemplate { get; set; }
        public System.Windows.DataTemplate AddRowTemplate { get; set; }

        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            var contentItemsMacroRow = item as ContentsMacroRow;
            if (contentItemsMacroRow != null)
            {
                if (contentItemsMacroRow.IsAddRow)
                {
                    return AddRowTemplate;
                }
            }
            return ModifyRowTemplate;
        }
    }

    public class MacroContentsGridKeyboardCommandProvider : DefaultKeyboardCommandProvider
    {
        public MacroContentsGridKeyboardCommandProvider(GridViewDataControl dataControl)
            : base(dataControl)
        {
            _grid = dataControl;
            _commands = new System.Collections.Generic.List<System.Windows.Input.ICommand>();

            // Index 1 is the Description column in the XAML order, which puts Notes at index 0.
            _homeColumn = _grid.Columns[1];
        }

        private ContentsMacroRow CurrentRow
        {
            // This assumes a current cell exists; with no current cell this throws.
            get { return _grid.CurrentCell.ParentRow.DataContext as ContentsMacroRow; }
        }

        public void CellClicked()
        {
            var newIndex = _grid.Columns.IndexOf(_grid.CurrentColumn);
            // Column 0 (Notes) never becomes the home column that Return jumps back to.
            if (newIndex != 0)
            {
                _homeColumn = _grid.CurrentColumn;
            }
        }

        public override System.Collections.Generic.IEnumerable<System.Windows.Input.ICommand> ProvideCommandsForKey(System.Windows.Input.Key key)
        {
            _commands.Clear();

            var currentModifier = KeyboardModifiers.Modifiers;
            // ModifierKeys.None is 0, so HasFlag(None) is always true and this branch runs
            // whatever modifiers are held.
            if (currentModifier.HasFlag(ModifierKeys.None))
            {
                switch (key)
                {
                    case System.Windows.Input.Key.Tab:
                        {
                            _grid.CommitEdit();

                            if (CurrentRow.IsAddRow)
                            {
                                var columLocation = _grid.Columns.IndexOf(_grid.CurrentColumn);
                                // Tab from the last column of the add row wraps to column 1 of the
                                // same row instead of leaving the row.
                                if (columLocation == _grid.Columns.Count - 1)
                                {
                                    //Last Column
                                    _grid.CurrentCellInfo = new GridViewCellInfo(CurrentRow, _grid.Columns[1]);
                                    // A command that does nothing still makes the list non-empty,
                                    // which stops the grid's default handling of the key.
                                    _commands.Add(_dummyCommand);
                                }
                            }
                            break;
                        }

                    case System.Windows.Input.Key.Return:
                        {
                            if (_grid.RowInEditMode != null)
                            {
                                _grid.CommitEdit();
                                _grid.CurrentCell.IsInEditMode = false;
                            }

                            // On an existing row, Return sends focus back to the home column of
                            // that row.
                            if (!CurrentRow.IsAddRow)
                                _grid.CurrentCellInfo = new GridViewCellInfo(_grid.CurrentCellInfo.Item, _homeColumn);

                            break;
                        }
                    case System.Windows.Input.Key.Delete:
                        {
                            // Delete on the add row is swallowed when no row is being edited, so
                            // the add row cannot be removed.
                            if (_grid.RowInEditMode == null && CurrentRow.IsAddRow)
                            {
                                _commands.Add(_dummyCommand);
                            }
                            break;
                        }
                }
            }

            // When this class adds no command, the grid's default keyboard behaviour for the key
            // is used.
            if (_commands.Count > 0)
                return _commands;
            return base.ProvideCommandsForKey(key);
        }

        private readonly GridViewDataControl _grid;
        private readonly System.Collections.Generic.List<System.Windows.Input.ICommand> _commands;
        private GridViewColumn _homeColumn;

        private readonly RelayCommand _dummyCommand = new RelayCommand(() =>
        {
        });
    }
}
