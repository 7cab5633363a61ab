/*
 * Lists the estimate's custom items as rows and matches them against text typed into the find
 * field. RefreshData rebuilds the rows from EstData.CustomItems, and RowMatchEvaluator checks
 * description, display code, room, color and unit price.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;

using Core.Data;
using Core.Sys;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model.Search;

namespace Ixrerio.MP.EWD.ViewModel.Search
{
    /// <summary>
    /// Visual representation for ITELs.
    /// </summary>
    public class LANNERASearchResultsViewModel : SearchResultsBaseViewModel<LANNERASearchResultRow>
    {
        public EstData EstData
        {
            get; private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LANNERASearchResultsViewModel"/> class.
        /// </summary>
        /// <param name="dispatcher">The dispatcher.</param>
        public LANNERASearchResultsViewModel([NotNull] EstData estData, Dispatcher dispatcher) : base(dispatcher)
        {
            EstData = estData;
            // Rows here cannot be dragged, unlike the contents results list.
            AllowDrag = false;
        }

        public void RefreshData()
        {
            // Does nothing when there is no estimate or no custom data.
            if (EstData != null && EstData.CustomData != null)
            {
                var list = new List<LANNERASearchResultRow>();
                foreach (object obj in EstData.CustomItems)
                {
                    // Entries that are not CustomItemDoc are skipped, and so are items for which
                    // no row is created.
                    var customItemDoc = obj as CustomItemDoc;
                    if (customItemDoc != null)
                    {
                        LANNERASearchResultRow row = LANNERASearchResultRow.CreateRowFromCustomItem(customItemDoc, EstData);
                        if (row != null)
                        {
                            list.Add(row);
                        }
                    }
                }
                // An empty list does not call SetRows, so rows from an earlier refresh stay shown.
                if (list.Count > 0)
                {
                    SetRows(list);
                }
            }
        }

        /// <summary>
        /// When implemented, determines if this row should be a match for our current Search.
        /// </summary>
        /// <param name="searchString">Search string typed into the find field.</param>
        /// <param name="row">The row we are evaluating</param>
        /// <returns>
        /// true if this row is valid, false otherwise.
        /// </returns>
        protected override bool RowMatchEvaluator(string searchString, object row)
        {
            LANNERASearchResultRow eRow = row as LANNERASearchResultRow;
            if (eRow != null)
            {
                double searchValue;
                // A numeric search string can also match the unit price; text matching on the
                // fields below still applies.
                bool isNumericSearch = double.TryParse(searchString, out searchValue);
                string description = eRow.Description;
                string code = eRow.DisplayCode;
                string room = eRow.Room;
                string color = eRow.Color;
                // The row matches on a single case-insensitive substring hit in the current
                // culture, or on a unit price within a cent of the number.
                if (
                    (description != null && description.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) != -1) ||
                    (code != null && code.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) != -1) ||
                    (room != null && room.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) != -1) ||
                    (color != null && color.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) != -1) ||
                    (isNumericSearch && WithinDelta(eRow.UnitPrice, searchValue))
                )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when the gap is strictly below delta; for example, price 12.345 matches search
        /// 12.34, while 12.36 does not.
        /// </summary>
        static bool WithinDelta(double first, double second, double delta = .01)
        {
            return Math.Abs(first - second) < delta;
        }
    }
}
