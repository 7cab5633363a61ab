using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.CoverageOptions
{
    /// <summary>
    /// The coverage code list of the document.
    /// </summary>
    public interface ICoverageCodesDoc : ICollectionDoc<ICoverageCodeDoc>
    {
    }
}
