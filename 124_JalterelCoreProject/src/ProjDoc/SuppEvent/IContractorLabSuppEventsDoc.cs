using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc.SuppEvent
{
    /// <summary>
    /// The contractor labor supporting events of the embedded price list.
    /// </summary>
    public interface IContractorLabSuppEventsDoc : ICollectionDoc<IContractorLabSuppEventDoc>
    {
    }
}
