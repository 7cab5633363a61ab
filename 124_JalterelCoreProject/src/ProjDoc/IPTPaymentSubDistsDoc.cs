using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The pt payment sub dist list of the document.
    /// </summary>
    public interface IPTPaymentSubDistsDoc : ICollectionDoc<IPTPaymentSubDistDoc>
    {
    }
}
