using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.SollaTro
{
    /// <summary>
    /// The receipt list of the document.
    /// </summary>
    public interface IReceiptsDoc : ICollectionDoc<IReceiptDoc>
    {
    }
}
