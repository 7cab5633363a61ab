using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// The contact date list of the document.
    /// </summary>
    public interface IContactDatesDoc : ICollectionDoc<IContactDateDoc>
    {
    }
}
