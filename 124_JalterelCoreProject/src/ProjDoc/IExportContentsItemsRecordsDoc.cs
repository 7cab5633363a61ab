using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The export contents items record list of the document.
    /// </summary>
    public interface IExportContentsItemsRecordsDoc : ICollectionDoc<IExportContentsItemsRecordDoc>
    {
    }
}
