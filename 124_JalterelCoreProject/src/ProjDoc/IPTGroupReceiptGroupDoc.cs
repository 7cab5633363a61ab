using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Groups multiple Group Receipts into one for Payment Tracker display purposes
    /// </summary>
    public interface IPTGroupReceiptGroupDoc : ICollectionDoc<IPTGroupReceiptDoc>
    {
        /// <summary>
        /// Name of the Group Receipt
        /// </summary>
        string Name { get; set; }
    }
}
