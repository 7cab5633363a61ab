using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// The contact relationship list of the document.
    /// </summary>
    public interface IContactRelationshipsDoc : ICollectionDoc<IContactRelationshipDoc>
    {
    }
}
