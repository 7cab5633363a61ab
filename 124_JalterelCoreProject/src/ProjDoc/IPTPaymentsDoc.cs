using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The pt payment list of the document.
    /// </summary>
    public interface IPTPaymentsDoc : ICollectionDoc<IPTPaymentDoc>
    {
    }
}
