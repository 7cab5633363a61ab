using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The vendor request list of the document.
    /// </summary>
    public interface IVendorRequestsDoc : ICollectionDoc<IVendorRequestDoc>
    {
    }
}
