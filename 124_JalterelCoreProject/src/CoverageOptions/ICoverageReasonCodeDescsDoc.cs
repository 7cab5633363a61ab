using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.CoverageOptions
{
    /// <summary>
    /// The coverage reason code desc list of the document.
    /// </summary>
    public interface ICoverageReasonCodeDescsDoc : ICollectionDoc<ICoverageReasonCodeDescDoc>
    {
    }
}
