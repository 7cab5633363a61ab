using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc.SuppEvent
{
    /// <summary>
    /// The equipment supporting events of the embedded price list.
    /// </summary>
    public interface IEquSuppEventsDoc : ICollectionDoc<IEquSuppEventDoc>
    {
    }
}
