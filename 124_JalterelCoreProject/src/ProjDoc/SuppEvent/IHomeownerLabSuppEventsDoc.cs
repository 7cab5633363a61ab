using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc.SuppEvent
{
    /// <summary>
    /// The homeowner labor supporting events of the embedded price list.
    /// </summary>
    public interface IHomeownerLabSuppEventsDoc : ICollectionDoc<IHomeownerLabSuppEventDoc>
    {
    }
}
