/*
 * Copies a purchase order by handing its components and client address to their own CopyTo methods
 * and then assigning the claim number.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.Extensions.Contact;
    using Jalterel.Core.Project.ProjDoc;

    public static class SFPurchaseOrderDocExtensions
    {
        public static void CopyTo(this ISFPurchaseOrderDoc source, ISFPurchaseOrderDoc dest)
        {
            source.Components.CopyTo(dest.Components);
            source.ClientAddress.CopyTo(dest.ClientAddress);
            dest.ClaimNum = source.ClaimNum;
        }
    }
}
