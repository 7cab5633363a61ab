/*
 * A view that shows option rows in a Telerik RadGridView and uses a presenter, passed to
 * Initialize, as its DataContext. Editing a cell opens combo drop-downs at once and leaves text
 * boxes without a selection. Header text comes from resource strings. Selecting a row records its
 * name in SelectedName and raises notifyLineChange through SysAction.RunAction when the name is
 * non-empty.
 */
using Core.Data.Res;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Core.UI.Extended
{
    public partial class OptionEditorView : ControlBase, Core.Sys.IViewControl<OptionEditorPresenter, OptionEditorModel>
    {
        private string _selectedName = "";

        /// <summary>
        /// Raised only after a row whose name passes the IsNullOrEmpty check is selected.
        /// </summary>
        public event Action notifyLineChange;

        public string SelectedName
        {
            get
            {
                return this._selectedName;
            }
            set
            {
                this._selectedName = value;
            }
        }

        public OptionEditorView()
        {
            this.InitializeComponent();
        }

        public void Initialize(OptionEditorPresenter presenter)
        {
            if (presenter == null)
            {
                throw new ArgumentNullException("presenter");
            }
            // The presenter's Initialized runs before it becomes DataContext, so bindings attach
            // to a presenter that has already run it.
            presenter.Initialized();
            base.DataContext = presenter;
        }

        private void _grid_PreparedCellForEdit(object sender, [NotNull] GridViewPreparingCellForEditEventArgs e)
        {
            // A combo box editor opens its drop-down immediately; a TextBox editor keeps its caret
            // but has no selected text.
            FrameworkElement editingElement = e.EditingElement;
            RadComboBox radComboBox = editingElement as RadComboBox;
            if (radComboBox != null)
            {
                radComboBox.IsDropDownOpen = true;
                return;
            }
            TextBox textBox = editingElement as TextBox;
            if (textBox != null)
            {
                textBox.SelectionLength = 0;
            }
        }

        private void FillColumnHeaders(object sender, RoutedEventArgs e)
        {
            // Expects the grid to have at least two columns; the first gets the property-name
            // header and the second gets the value header.
            RadGridView radGridView = (RadGridView)sender;
            radGridView.Columns[0].Header = RS.OPTION_EDITOR_PROP_NAME;
            radGridView.Columns[1].Header = RS.OPTION_EDITOR_VALUE;
        }

        private void _grid_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Only the first added item counts. SelectedName is updated even for an empty name, so
            // a row named "" sets it to "" without raising the event.
            if (e.AddedItems == null || e.AddedItems.Count < 1)
            {
                return;
            }
            OptionDataRow optionDataRow = e.AddedItems[0] as OptionDataRow;
            if (optionDataRow == null)
            {
                return;
            }
            this.SelectedName = optionDataRow.Name;

            if (this.SelectedName.IsNullOrEmpty())
            {
                return;
            }

            SysAction.RunAction(this.notifyLineChange);
        }
    }
}
