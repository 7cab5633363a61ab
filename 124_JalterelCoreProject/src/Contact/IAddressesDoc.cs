using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// The address list of the document.
    /// </summary>
    public interface IAddressesDoc : ICollectionDoc<IAddressDoc>
    {
    }
}
