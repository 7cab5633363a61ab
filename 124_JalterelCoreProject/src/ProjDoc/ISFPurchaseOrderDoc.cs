/*
 * A purchase order with get-only item and client address children and a settable claim number.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Contact;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface ISFPurchaseOrderDoc
    {
        IPurchaseOrderItems Components { get; }
        IAddressDoc ClientAddress { get; }
        string ClaimNum { get; set; }
    }
}
