/*
 * Shows a row's depreciation as a drop-down button. Its content is the read-only depreciation
 * text, and its drop-down hosts a DepreciationEditView bound to the row's
 * DepreciationEditPresenter. The column keeps one presenter, one button and one row under edit at
 * a time, and building a new editor unwires the previous presenter's SaveEdits before wiring the
 * new one. When the presenter raises SaveEdits, the row is saved and the drop-down is optionally
 * closed. Add rows show an empty TextBlock in both modes.
 */
using System;
using System.Security.Permissions;
using Core.UI;
using System.Windows;
using System.Windows.Controls;
using Core.UI.Extended;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.Busi.EDPL;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    public class QuickEntryDepreciationColumn : QuickEntryDataColumn, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Binds the display to the Depreciation property, allows editing on line items and
        /// summaries, and turns on strike-out display.
        /// </summary>
        public QuickEntryDepreciationColumn()
        {
            DisplayTextBindingPath = "Depreciation";
            CanEditLineItem = true;
            CanEditSummary = true;
            UseStrikeOut = true;
        }

        #endregion

        #region Public Methods

        protected override FrameworkElement GetAddRow(QuickEntryAddRow quickEntryAddRow)
        {
            return new TextBlock();
        }

        protected override FrameworkElement GetAddRowEdit(QuickEntryAddRow quickEntryAddRow)
        {
           return new TextBlock();
        }

        protected override FrameworkElement GetModifyRowEdit(IQuickEntryModifyRow quickEntryModifyRow)
        {
            _rowUnderEdit = quickEntryModifyRow;
            return GetDepreciationDropDownEditor((DepreciationEditPresenter)quickEntryModifyRow.GetPresenter(LinPresenters.Depreciation), quickEntryModifyRow);
        }

        protected override FrameworkElement GetSummaryRowEdit(QuickEntrySummaryRow quickEntrySummaryRow)
        {
            _rowUnderEdit = quickEntrySummaryRow;
            return GetDepreciationDropDownEditor((DepreciationEditPresenter)quickEntrySummaryRow.GetPresenter(LinPresenters.Depreciation), quickEntrySummaryRow);
        }

        private RadDropDownButton GetDepreciationDropDownEditor(DepreciationEditPresenter presenter, IQuickEntryRow row)
        {
            UnwirePresenterEvents();
            _presenter = presenter;

            // Only the latest presenter is unwired in Dispose. The presenter of an editor built
            // earlier is unwired above before the new one is wired.
            _presenter.SaveEdits += SaveDepreciationEdits;

            // A row with depreciation disabled gets a disabled button that starts closed; an
            // enabled row opens its drop-down at once.
            var enabled = row.IsDepreciationEnabled;

            var depreciationView = new DepreciationEditView
                                         {
                                             DataContext = _presenter
                                         };

            _editButton = new RadDropDownButton
                        {
                            DropDownContent = depreciationView,
                            IsEnabled = enabled,
                            IsOpen = enabled,
                            Content = GetReadOnlyTextBlock(DisplayTextBindingPath, string.Empty, this.TextAlignment, row, false)
                        };

            // Related-items rows never open the drop-down automatically, even when enabled.
            if (_rowUnderEdit is RelatedItemsListRow)
            {
                _editButton.IsOpen = false;
            }

            return _editButton;
        }

        private void SaveDepreciationEdits(bool closeDropDown)
        {
            if (_editButton != null)
            {
                // With closeDropDown false the drop-down stays as the user left it; otherwise both
                // flags are cleared so it closes.
                if (closeDropDown)
                {
                    _editButton.KeepOpen = false;
                    _editButton.IsOpen = false;
                }
            }

            // The row is saved whether or not the drop-down closes.
            if (_rowUnderEdit != null)
            {
                _rowUnderEdit.SaveItem(); 
            }
        }

        private void UnwirePresenterEvents()
        {
            if (_presenter != null)
            {
                _presenter.SaveEdits -= SaveDepreciationEdits;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Presenter events are unwired and the button disposed only if an editor was
                // built.
                if (_editButton != null)
                {
                    UnwirePresenterEvents();
                    _editButton.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private Fields

        private DepreciationEditPresenter _presenter;

        private RadDropDownButton _editButton;

        #endregion
    }
}
