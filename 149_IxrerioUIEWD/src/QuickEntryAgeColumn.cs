/*
 * Supplies an age column for quick-entry grids that can be edited only on line items. Add rows
 * show empty text. Editing a modify row shows a numeric text box inside a drop-down, whose content
 * is an age editor backed by the row's age presenter. Age changes from the presenter are written
 * into the text box and pushed to its binding source, and the editor's finished signal closes the
 * drop-down. Dispose detaches these links from the most recently built editor.
 */
using System;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.Busi.EDPL;
using Ixrerio.MP.EWD.Presenter;
using System.Windows.Data;

namespace Ixrerio.UI.EWD
{
    public class QuickEntryAgeColumn : QuickEntryDataColumn, IDisposable
    {
        private AgeEditPresenter _ageEditPresenter;
        private RadDropDownButton _editButton;
        private TextBox _editTextBox;

        public QuickEntryAgeColumn()
            : base()
        {
            this.DisplayTextBindingPath = "Age";
            this.IsLineItemonlyColumn = true;
            this.CanEditLineItem = true;
        }

        protected override System.Windows.FrameworkElement GetAddRow(QuickEntryAddRow quickEntryAddRow)
        {
            return new TextBlock();
        }

        protected override System.Windows.FrameworkElement GetAddRowEdit(QuickEntryAddRow quickEntryAddRow)
        {
            return new TextBlock();
        }

        protected override System.Windows.FrameworkElement GetModifyRowEdit(IQuickEntryModifyRow quickEntryModifyRow)
        {
            _rowUnderEdit = quickEntryModifyRow;

            // The pattern allows digits with at most one dot or comma as the separator: "12.5",
            // "3," and an empty string match, but "1.2.3" does not.
            this._editTextBox = this.GetBasicEditTextBox(DisplayTextBindingPath, quickEntryModifyRow, @"^[0-9]*([.,]?[0-9]*)?$");
            this._editTextBox.Height = 23.0;

            AgeEditView editView = new AgeEditView();
            editView.FinishedEdit = new Action(CloseAgeEditDropDown);

            _ageEditPresenter = (AgeEditPresenter)_rowUnderEdit.GetPresenter(LinPresenters.Age);
            // Removing before adding keeps the handler from being attached twice when the same
            // presenter is edited again.
            _ageEditPresenter.AgeChanged -= new Action<double>(AgeChanged);
            _ageEditPresenter.AgeChanged += new Action<double>(AgeChanged);

            editView.Initialize(_ageEditPresenter);

            // KeepOpen holds the drop-down open until CloseAgeEditDropDown runs when the editor
            // signals it has finished.
            this._editButton = new RadDropDownButton()
            {
                Content = _editTextBox,
                DropDownContent = editView,
                IsOpen = true,
                KeepOpen = true
            };

            if(_rowUnderEdit is RelatedItemsListRow)
            {
                // Related-items rows start with the age editor closed.
                _editButton.IsOpen = false;
            }

            return _editButton;
        }

        public void AgeChanged(double newAge)
        {
            // Negative ages are shown as 0, so -3 gives "0" while 7 gives "7".
            this._editTextBox.Text = ((newAge > 0 ? newAge : 0)).ToString();
            BindingExpression expression = this._editTextBox.GetBindingExpression(TextBox.TextProperty);
            if (expression != null)
            {
                // Pushes the new text to the bound row property now rather than waiting for the
                // binding's own trigger.
                expression.UpdateSource();
            }
        }

        private void CloseAgeEditDropDown()
        {
            this._editButton.IsOpen = false;
            this._editButton.KeepOpen = false;
        }

        #region Dispose Section
        /// <summary> 
        /// Cleans up all managed objects.
        /// </summary> 
        /// <param name="disposing">Clean managed objects If true, it is called from Dispose.
        /// If false, it is called from Finalize.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_ageEditPresenter != null)
                {
                    _ageEditPresenter.AgeChanged -= new Action<double>(AgeChanged);
                }

                // The age editor is reached through the drop-down's content, since no field holds
                // it.
                AgeEditView editView = _editButton != null ? _editButton.DropDownContent as AgeEditView : null;
                if (editView != null)
                {
                    editView.FinishedEdit = null;
                }

                if (_editButton != null)
                {
                    _editButton.Dispose();
                }
            }
        }

        /// <summary> 
        /// Cleans up all managed resources allocated for the memory release.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion dispose section

    }
}
