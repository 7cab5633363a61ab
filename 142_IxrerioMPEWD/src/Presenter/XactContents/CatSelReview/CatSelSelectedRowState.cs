/*
 * Summarises a selection of CatSel rows to enable and check formatting commands. The constructor
 * counts the non-null rows and records in a flag set whether every such row is bold, underlined or
 * highlighted. The properties combine that count and those flags with the estimate's read-only
 * state.
 */
using System.Collections.Generic;
using Core.Sys.NoRes;

namespace Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview
{
    internal class CatSelSelectedRowState
    {
        private SelectedState _state;
        /// <summary>
        /// Counts only non-null rows, and stays 0 when the list is null or empty.
        /// </summary>
        private int _rowCount;

        [CanBeNull]
        private readonly IList<CatSelItemRow> _selectedRows;
        [CanBeNull]
        private readonly bool _isEstimateReadOnly;

        public CatSelSelectedRowState([CanBeNull] IList<CatSelItemRow> selectedRows, bool isEstimateReadonly)
        {
            _selectedRows = selectedRows;
            _isEstimateReadOnly = isEstimateReadonly;
            ProcessSelectedRows();
        }

        /// <summary>
        /// Requires an editable estimate and at least one non-null row. The &gt;= 1 test in
        /// IsGlobalChangesEnabled is the same condition.
        /// </summary>
        public bool IsBoldEnabled => !_isEstimateReadOnly && _rowCount > 0;
        public bool IsUnderlineEnabled => IsBoldEnabled;
        public bool IsSkipPricingEnabled => IsBoldEnabled;
        public bool IsGlobalChangesEnabled => !_isEstimateReadOnly && _rowCount >= 1;

        public bool AreAllBold => _state.HasFlag(SelectedState.AllAreBold);
        public bool AreAllUnderlined => _state.HasFlag(SelectedState.AllAreUnderlined);
        /// <summary>
        /// The skipped state comes from each row's IsHighlighted value.
        /// </summary>
        public bool AreAllSkipped => _state.HasFlag(SelectedState.AllAreSkipped);

        private void ProcessSelectedRows()
        {
            // With no rows no flag is set, so every All property is false.
            if (_selectedRows == null || _selectedRows.Count == 0)
            {
                return;
            }

            // This counts list entries, nulls included.
            if (_selectedRows.Count == 1)
            {
                _state |= SelectedState.SingleRow;
            }

            // All three start true and only a non-null row can clear them. A list holding only
            // nulls therefore sets every All flag while _rowCount stays 0. Example: a bold and
            // underlined row plus a bold-only row leave only AllAreBold set.
            var bold = true;
            var underlined = true;
            var skipped = true;

            _rowCount = 0;

            foreach (var item in _selectedRows)
            {
                if (item == null)
                {
                    continue;
                }

                _rowCount++;

                if (!item.IsBold)
                {
                    bold = false;
                }

                if (!item.IsUnderline)
                {
                    underlined = false;
                }

                if (!item.IsHighlighted)
                {
                    skipped = false;
                }
            }

            if (bold)
            {
                _state |= SelectedState.AllAreBold;
            }

            if (skipped)
            {
                _state |= SelectedState.AllAreSkipped;
            }

            if (underlined)
            {
                _state |= SelectedState.AllAreUnderlined;
            }
        }

        /// <summary>
        /// Each state is its own bit (1, 2, 4, 8), so states combine with |= and are tested with
        /// HasFlag.
        /// </summary>
        [System.Flags]
        private enum SelectedState
        {
            SingleRow = 1,
            AllAreBold = 1 << 1,
            AllAreUnderlined = 1 << 2,
            AllAreSkipped = 1 << 3,
        }
    }
}
