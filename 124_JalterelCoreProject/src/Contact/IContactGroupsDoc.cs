using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// The contact group list of the document.
    /// </summary>
    public interface IContactGroupsDoc : ICollectionDoc<IContactGroupDoc>
    {
    }
}
