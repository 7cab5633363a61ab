/*
 * Filters reference MIL result rows and forwards left clicks on a row to a callback set by the
 * owner. A row matches when the search text occurs, ignoring case, in its description, vendor or
 * brand. A numeric search also matches any row whose price is at least that number.
 */
namespace Ixrerio.MP.EWD.ViewModel.Search
{
    using System;


    using global::Core.Sys;
    using global::Core.Data;
    using Ixrerio.MP.EWD.Model.Search;
    using System.Windows.Threading;

    public class ReferenceSearchMILResultsViewModel : SearchResultsBaseViewModel<ReferenceSearchMILResultRow>
    {
        public System.Action<ReferenceSearchMILResultRow> RowMouseLeftButtonDown { get; set; }

        public ReferenceSearchMILResultsViewModel(Dispatcher dispatcher) : base(dispatcher)
        {
        }

        /// <summary>
        /// The callback runs only when it is set and the row is non-null.
        /// </summary>
        public void OnMouseLeftButtonDown(ReferenceSearchMILResultRow row)
        {
            Action<ReferenceSearchMILResultRow> onMouseLeftButtonDown = this.RowMouseLeftButtonDown;
            if (onMouseLeftButtonDown != null && row != null)
            {
                onMouseLeftButtonDown(row);
            }
        }

        protected override bool RowMatchEvaluator(string searchString, object row)
        {
            ReferenceSearchMILResultRow mILRow = row as ReferenceSearchMILResultRow;
            double searchDouble = 0;
            bool bSearchDouble = double.TryParse(searchString, out searchDouble);
            if (mILRow != null)
            {
                // A number acts as a minimum price: "20" matches a row priced 25 but not one
                // priced 15, unless its text contains "20".
                if(StringHasMatch(searchString, mILRow.Description) || StringHasMatch(searchString, mILRow.Vendor) || StringHasMatch(searchString, mILRow.Brand) || (bSearchDouble && searchDouble <= mILRow.Price))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool StringHasMatch([NotNull] string searchString, [CanBeNull] string stringToCompare)
        {
            return stringToCompare != null && stringToCompare.IndexOf(searchString, System.StringComparison.CurrentCultureIgnoreCase) != -1;
        }
    }
}
