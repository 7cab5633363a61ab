using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The pt additional charges amt list of the document.
    /// </summary>
    public interface IPTAdditionalChargesAmtsDoc : ICollectionDoc<IPTAdditionalChargesAmtDoc>
    {
    }
}
