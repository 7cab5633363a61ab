using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The pt history instance list of the document.
    /// </summary>
    public interface IPTHistoryDoc : ICollectionDoc<IPTHistoryInstanceDoc>
    {
    }
}
