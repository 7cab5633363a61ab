using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The headers of the payment tracker worksheet.
    /// </summary>
    public interface IPTWorksheetDoc : ICollectionDoc<IPTHeaderDoc>
    {
    }
}
