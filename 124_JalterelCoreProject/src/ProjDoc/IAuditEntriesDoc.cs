using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The audit entry list of the document.
    /// </summary>
    public interface IAuditEntriesDoc : ICollectionDoc<IAuditEntryDoc>
    {
    }
}
