using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The pt deduct list of the document.
    /// </summary>
    public interface IPTDeductsDoc : ICollectionDoc<IPTDeductDoc>
    {
    }
}
