#region

using Jalterel.Core.Pricelist;

#endregion

namespace Jalterel.Core.Project.WorkOrder
{
    /// <summary>
    /// This interface gives access to the category portion of the
    /// WorkOrderDoc.
    /// </summary>
    public interface IWorkOrderCatDoc : ICollectionDoc<IWorkOrderSumItemDoc>
    {
        /// <summary>
        /// Indicates this category acts as a spacer rather then a actual cat
        /// </summary>
        bool Blank { get; set; }

        /// <summary>
        /// 3 digit category code
        /// </summary>
        string Code { get; set; }

        /// <summary>
        /// The name of the category
        /// </summary>
        string Desc { get; set; }

        /// <summary>
        /// IsLumpSum
        /// </summary>
        bool IsLumpSum { get; set; }

        /// <summary>
        /// The total amount for all OP items (subject to Overhead and Profit, IE the opposite of 'Does not Pay').
        /// This value does not get updated when the user edits the work order.
        /// </summary>
        double OrigTotalOP { get; set; }

        /// <summary>
        /// The total amount for all non-OP items (not subject to Overhead or Profit, IE the opposite of 'Pays').
        /// This value does not get updated when the user edits the work order.
        /// </summary>
        double OrigTotalNonOP { get; set; }

        /// <summary>
        /// The summed total amount for all the summary items in the category.
        /// </summary>
        double Total { get; set; }

        /// <summary>
        /// This percentages of the work order's total cost.
        /// </summary>
        double Percent { get; set; }
        
        /// <summary>
        /// The note for this category.
        /// </summary>
        string Note { get; set; }
    }
}
