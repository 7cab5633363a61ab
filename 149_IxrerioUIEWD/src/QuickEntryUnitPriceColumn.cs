/*
 * Shows each line's unit price as currency text in a quick entry grid column. When a modify or
 * summary row is edited, the cell becomes a drop-down button that shows the bound price and holds
 * a unit price edit view tied to that row's presenter. Add rows show only empty text blocks. The
 * presenter's SaveEdits event leads to SaveUnitPriceEdits, which saves the row stored in
 * _rowUnderEdit and may close the drop-down; pressing Return in the view submits through the
 * presenter. Event hooks are added when a drop-down is built and removed when it unloads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;
using Ixrerio.Busi.EDPL;
using Ixrerio.MP.EWD.Presenter;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD;
using Core.Sys;
using System;

namespace Ixrerio.UI.EWD
{
    public class QuickEntryUnitPriceColumn : QuickEntryDataColumn, IDisposable
    {
        #region Unit price columns
        /// <summary>
        /// One property name serves both the cell's display binding and the drop-down button's text
        /// binding.
        /// </summary>
        const string UNIT_PRICE = "FormattedUnitPrice";
        /// <summary>
        /// Currency with two decimals: under en-US, the value 3.5 shows as $3.50.
        /// </summary>
        const string UNIT_PRICE_FORMAT = "{0:c2}";

        /// <summary>
        /// Only the most recently built button is held here, so SaveUnitPriceEdits closes it and
        /// Dispose disposes it, but earlier buttons are not reached through this field.
        /// </summary>
        private RadDropDownButton _editButton;

        /// <summary>
        /// Initializes a new instance of the <see cref="QuickEntryUnitPriceColumn"/> class.
        /// </summary>
        public QuickEntryUnitPriceColumn()
            : base()
        {
            DisplayTextBindingPath = UNIT_PRICE;
            DataFormatString = UNIT_PRICE_FORMAT;

            // Both line items and the summary row accept edits in this column.
            CanEditLineItem = true;
            CanEditSummary = true;
        }
        protected override void HandleSummaryChange()
        {
            // Editing starts when the current cell is clicked.
            EditTriggers = Telerik.Windows.Controls.GridView.GridViewEditTriggers.CurrentCellClick;
        }

        protected override FrameworkElement 
            GetAddRow(QuickEntryAddRow quickEntryAddRow)
        {
            // The add row shows nothing in this column and offers no editor for it.
            return new TextBlock();
        }
        protected override FrameworkElement 
            GetAddRowEdit(QuickEntryAddRow quickEntryAddRow)
        {
            return new TextBlock();
        }

        protected override FrameworkElement 
            GetModifyRow(IQuickEntryModifyRow quickEntryModifyRow)
        {
            return GetBaseReadOnly(quickEntryModifyRow);
        }

        protected override FrameworkElement 
            GetModifyRowEdit(IQuickEntryModifyRow quickEntryModifyRow)
        {
            // This is set before the drop-down is built, because the RelatedItemsListRow check and
            // SaveUnitPriceEdits both read it.
            _rowUnderEdit = quickEntryModifyRow;

            // This is a direct cast: a presenter of another type throws InvalidCastException,
            // while null passes through and gets the placeholder button.
            var presenter =
                (UnitPriceEditControlPresenter)quickEntryModifyRow.GetPresenter(LinPresenters.UnitPrice);

            return GetUnitPriceEditDropDown(presenter);
        }
        protected override FrameworkElement
            GetSummaryRowEdit(QuickEntrySummaryRow quickEntrySummaryRow)
        {
            _rowUnderEdit = quickEntrySummaryRow;

            var presenter =
                (UnitPriceEditControlPresenter)quickEntrySummaryRow.GetPresenter(LinPresenters.UnitPrice);

            return GetUnitPriceEditDropDown(presenter);
        }

        [NotNull]
        private RadDropDownButton 
            GetUnitPriceEditDropDown(UnitPriceEditControlPresenter presenter)
        {
            if (presenter == null)
            {
                // The placeholder has no drop-down content and no event hooks.
                return new RadDropDownButton() { Content = "Don't have unit price presenter" };
            }

            var view = new UnitPriceEditControlView();
            view.Initialize(presenter);

            var textBlock = new TextBlock();
            {
                // A binding with no source uses the inherited data context, so the button face
                // follows the row's price property.
                var binding = new Binding(DisplayTextBindingPath);
                binding.StringFormat = UNIT_PRICE_FORMAT;

                textBlock.SetBinding(TextBlock.TextProperty, binding);
            }

            // With IsOpen set to true, the editor appears as soon as the cell enters edit.
            _editButton =
                new RadDropDownButton()
                {
                    Content = textBlock,
                    DropDownContent = view,
                    IsOpen = true,
                    KeepOpen = false
                };

            if (_rowUnderEdit is RelatedItemsListRow)
            {
                // RelatedItemsListRow does not support editing the unit price, so
                // don't open the drop down.
                _editButton.IsOpen = false;
            }

            // These hooks stay in place until the button raises Unloaded.
            AddEvents(view, presenter, _editButton);

            return _editButton;
        }

        private static void
            HandleUnitKeyDown(object sender, KeyEventArgs e)
        {
            UnitPriceEditControlView control = sender as UnitPriceEditControlView;

            if (control == null)
            {
                return;
            }
            var presenter = control.DataContext
                        as UnitPriceEditControlPresenter;

            if (presenter == null)
            {
                return;
            }

            // Return commits and closes. Marking the key handled stops later routed handlers from
            // also acting on it.
            if (Key.Return == e.Key)
            {
                presenter.SubmitChangesAndClose();
                e.Handled = true;
            }
        }

        #region tab management

        private void AddEvents(UnitPriceEditControlView view,
            UnitPriceEditControlPresenter presenter,
            RadDropDownButton dropDown)
        {
            // Each built drop-down adds one subscription, and it is removed only in
            // HandleDropDownUnloaded.
            presenter.SaveEdits += SaveUnitPriceEdits;
            view.KeyDown += HandleUnitKeyDown;

            // When quick entry is cancelled, the content tad will be directed in to
            // collapse and not trigger unload of the drop down.
            // So, unhook these events when the drop down is unloaded.
            dropDown.Unloaded += HandleDropDownUnloaded;
        }

        private void HandleDropDownUnloaded(object sender, RoutedEventArgs e)
        {
            RadDropDownButton dropDown = sender as RadDropDownButton;

            if (dropDown == null)
            {
                return;
            }

            // The view and presenter are recovered from the unloading button itself rather than
            // from fields, so the matching handlers are removed even after _editButton points to a
            // newer button.
            UnitPriceEditControlView view = dropDown.DropDownContent as UnitPriceEditControlView;

            if (view == null)
            {
                // Partial cleanup still detaches Unloaded, so this handler runs at most once per
                // button.
                CleanEvents(null, null, dropDown);
                return;
            }

            var presenter = view.DataContext as UnitPriceEditControlPresenter;

            if (presenter == null)
            {
                CleanEvents(view, null, dropDown);
                return;
            }

            CleanEvents(view, presenter, dropDown);
        }

        private void CleanEvents(UnitPriceEditControlView view,
            UnitPriceEditControlPresenter presenter, RadDropDownButton dropDown)
        {
            // Each null check lets the unload handler clean up whatever pieces it could recover.
            if (view != null)
            {
                view.KeyDown -= HandleUnitKeyDown;
            }
            if (presenter != null)
            {
                presenter.SaveEdits -= SaveUnitPriceEdits;
            }
            if (dropDown != null)
            {
                dropDown.Unloaded -= HandleDropDownUnloaded;
            }
        }
        private void SaveUnitPriceEdits(bool closeDropDown)
        {
            // The row is saved first; closing is optional, so the presenter can save and keep the
            // drop-down open by passing false.
            if (_rowUnderEdit != null)
            {
                _rowUnderEdit.SaveItem();
            }
            if (_editButton != null)
            {
                if (closeDropDown)
                {
                    _editButton.IsOpen = false;
                }
            }
        }
        #endregion
        #endregion

        #region IDisposable Members
        protected virtual void Dispose(bool disposing)
        {
            // When disposing is false, nothing is released.
            if (disposing && _editButton != null)
            {
                _editButton.Dispose();
            }
        }

        /// <summary>
        /// Performs the dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The finalizer is skipped because the managed resources are already released.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
