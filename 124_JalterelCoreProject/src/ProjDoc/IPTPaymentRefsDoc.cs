using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The pt payment ref list of the document.
    /// </summary>
    public interface IPTPaymentRefsDoc : ICollectionDoc<IPTPaymentRefDoc>
    {
    }
}
