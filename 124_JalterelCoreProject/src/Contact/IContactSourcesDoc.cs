using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// The contact source list of the document.
    /// </summary>
    public interface IContactSourcesDoc : ICollectionDoc<IContactSourceDoc>
    {
    }
}
