using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The qr data group list of the document.
    /// </summary>
    public interface IQrDataGroupsDoc : ICollectionDoc<IQrDataGroupDoc>
    {
    }
}
