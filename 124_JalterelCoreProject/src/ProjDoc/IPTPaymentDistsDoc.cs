using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The pt payment dist list of the document.
    /// </summary>
    public interface IPTPaymentDistsDoc : ICollectionDoc<IPTPaymentDistDoc>
    {
    }
}
