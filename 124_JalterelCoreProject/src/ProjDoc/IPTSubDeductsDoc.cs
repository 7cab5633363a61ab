using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The pt sub deduct list of the document.
    /// </summary>
    public interface IPTSubDeductsDoc : ICollectionDoc<IPTSubDeductDoc>
    {
    }
}
