using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc.SuppEvent
{
    /// <summary>
    /// The material supporting events of the embedded price list.
    /// </summary>
    public interface IMatSuppEventsDoc : ICollectionDoc<IMatSuppEventDoc>
    {
    }
}
