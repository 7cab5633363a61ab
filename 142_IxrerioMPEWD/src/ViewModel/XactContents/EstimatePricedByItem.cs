/*
 * Holds one user's pricing totals for display: how many lines they priced, their value, a claim
 * ownership number and a fill brush, with the value also given as currency text.
 */
using Core.Sys;
using System.Windows.Media;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    public class EstimatePricedByItem
    {
        public string UserID { get; set; }

        public int NumLinesPriced { get; set; }

        public double TotalValuePriced { get; set; }

        /// <summary>
        /// Computed on every read as currency with two decimal places. Setting TotalValuePriced
        /// raises no change notification for it.
        /// </summary>
        public string TotalValue {get { return SysString.FormatCurrency(TotalValuePriced, 2); }}

        public int ClaimOwnershipNum { get; set; }

        public Brush FillColor { get; set; }

        public EstimatePricedByItem()
        {
        }
        /// <summary>
        /// Copies all five stored properties. FillColor is a reference type, so the copy shares the
        /// same Brush object.
        /// </summary>
        public EstimatePricedByItem([NotNull]EstimatePricedByItem item)
        {
            this.UserID = item.UserID;
            this.NumLinesPriced = item.NumLinesPriced;
            this.TotalValuePriced = item.TotalValuePriced;
            this.ClaimOwnershipNum = item.ClaimOwnershipNum;
            this.FillColor = item.FillColor;
        }
    }
}
