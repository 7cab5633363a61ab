using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.SollaTro
{
    /// <summary>
    /// The item field map entry list of the document.
    /// </summary>
    public interface IItemFieldMapDoc : ICollectionDoc<IItemFieldMapEntryDoc>
    {
    }
}
