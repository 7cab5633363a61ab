using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The qr data total list of the document.
    /// </summary>
    public interface IQrDataTotalsDoc : ICollectionDoc<IQrDataTotalDoc>
    {
    }
}
