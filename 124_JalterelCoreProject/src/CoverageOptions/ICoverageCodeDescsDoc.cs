using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.CoverageOptions
{
    /// <summary>
    /// The coverage code desc list of the document.
    /// </summary>
    public interface ICoverageCodeDescsDoc : ICollectionDoc<ICoverageCodeDescDoc>
    {
    }
}
