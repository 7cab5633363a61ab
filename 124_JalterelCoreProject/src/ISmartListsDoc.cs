using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    /// <summary>
    /// The smart list list of the document.
    /// </summary>
    public interface ISmartListsDoc : ICollectionDoc<ISmartListDoc>
    {
    }
}
