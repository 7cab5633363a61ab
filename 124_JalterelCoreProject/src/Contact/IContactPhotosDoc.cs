using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// The contact photo list of the document.
    /// </summary>
    public interface IContactPhotosDoc : ICollectionDoc<IContactPhotoDoc>
    {
    }
}
