using Core.Sys;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Core.UI.Extended;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for TicksheetView.xaml
    /// </summary>
    public partial class TicksheetView : IViewControl<TicksheetPresenter, TicksheetModel>
    {
        private TicksheetPresenter _presenter;
        private GridViewCell _cellToSelectAllOn;

        public TicksheetView()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it reads the grid columns by unique name.
            InitializeFilterDescriptor();
        }

        public void Initialize([NotNull] TicksheetPresenter presenter)
        {
            _presenter = presenter;
            _panelGrid.DataContext = _presenter;
            _presenter.Initialized(); //let the model know the view is set up
            _panelGrid.PreviewKeyDown += PreviewGridKeyDown;
        }

        public override void CleanUpControl()
        {
            _panelGrid.PreviewKeyDown -= PreviewGridKeyDown;
            if (_cellToSelectAllOn != null)
                _cellToSelectAllOn.GotFocus -= Cell_GotFocus;
        }

        /// <summary>
        /// The grid filter - ugh this where controller logic infect our view :(
        /// </summary>
        public GridRowContainsFilterDescriptor Filter { get; private set; }

        private void InitializeFilterDescriptor()
        {
            // Only the code and description columns are searched; their unique names must match
            // the XAML.
            var searchableColumns = new List<GridViewBoundColumnBase>()
                {
                    //columns
                    _panelGrid.Columns["ColCode"] as GridViewBoundColumnBase, //col code    
                    _panelGrid.Columns["ColDesc"] as GridViewBoundColumnBase, //col Desc
                };
            //make sure that columns are set as strings. For now, may not ever change this
            searchableColumns.ForEach(column => column.DataType = typeof(string));

            Filter = new GridRowContainsFilterDescriptor(searchableColumns);
            _panelGrid.FilterDescriptors.Clear();
            _panelGrid.FilterDescriptors.Add(Filter);
        }

        private void PreviewGridKeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
        {
            // Arrow keys are handled only during an edit; otherwise the grid does its own
            // navigation.
            if (_panelGrid.Items.IsEditingItem) //are we in the edit state already?
            {
                if (e.Key == Key.Up)
                {
                    ChangeGridRow(false);
                    e.Handled = true; //stops auto beeps when fiddling with the cell
                }
                else if (e.Key == Key.Down)
                {
                    ChangeGridRow(true);
                    e.Handled = true; //stops auto beeps when fiddling with the cell
                }
                else if (e.Key == Key.Right)
                {
                    //This is a hack to work around the fact that when ticksheets are embedded in wizards
                    //the textboxes that roll up column filters steal focus
                    //we need to ensure that focus is pulled back to the textbox
                    FocusEditTextBox();
                }
            }
        }

        private void ChangeGridRow(bool moveDown)
        {
            //move down or up based on if form reacts to down,up or enter key
            if (moveDown) RadGridViewCommands.MoveDown.Execute(null);
            else RadGridViewCommands.MoveUp.Execute(null);

            // Selects the new row and reopens editing, so Up and Down move the editor between
            // rows.
            RadGridViewCommands.SelectCurrentUnit.Execute(null);
            RadGridViewCommands.BeginEdit.Execute(null);

            FocusEditTextBox();
        }

        private void FocusEditTextBox()
        {
            //focusing and selecting text inside the TextBox containing 
            //edited cell must be BeginInvoked !
            //It cannot be done synchronously. 
            //It can be done in preview events only since the very first focus.
            //Each move requires special event handling.
            //Lots of hassle    
            #pragma warning disable 465
            Dispatcher.BeginInvoke((Action)(() =>
            #pragma warning restore 465
                {
                    // The editor may not exist yet when the queued call runs; in that case nothing
                    // is done.
                    var editBox = _panelGrid.CurrentCell.GetEditingElement() as TextBox;
                    if (editBox == null) return;
                    if (editBox.IsLoaded)
                    {
                        editBox.Focus();
                        editBox.SelectAll();
                    }
                    else
                    {
                        // Only one cell is subscribed at a time, so the earlier subscription is
                        // removed first.
                        if (_cellToSelectAllOn != null) _cellToSelectAllOn.GotFocus -= Cell_GotFocus;
                        _cellToSelectAllOn = _panelGrid.CurrentCell;
                        _cellToSelectAllOn.GotFocus += Cell_GotFocus;
                    }
                }));
        }

        private void Cell_GotFocus([NotNull]object sender, [CanBeNull]RoutedEventArgs e)
        {
            var currentCell = _panelGrid.CurrentCell;
            if (currentCell.IsInEditMode)
            {
                var editBox = currentCell.GetEditingElement() as TextBox;
                if (editBox != null)
                {
                    editBox.SelectAll();
                    editBox.Focus();
                }
            }
        }
    }
}
