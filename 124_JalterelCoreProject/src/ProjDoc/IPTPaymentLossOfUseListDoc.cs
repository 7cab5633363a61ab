using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The pt payment loss of use list of the document.
    /// </summary>
    public interface IPTPaymentLossOfUseListDoc : ICollectionDoc<IPTPaymentLossOfUseDoc>
    {
    }
}
