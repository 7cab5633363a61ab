using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.CoverageOptions
{
    /// <summary>
    /// The coverage reason code list of the document.
    /// </summary>
    public interface IDefaultSetOfReasonCodesDoc : ICollectionDoc<ICoverageReasonCodeDoc>
    {
    }
}
