using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The proj report col list of the document.
    /// </summary>
    public interface IProjReportColsDoc : ICollectionDoc<IProjReportColDoc>
    {
    }
}
