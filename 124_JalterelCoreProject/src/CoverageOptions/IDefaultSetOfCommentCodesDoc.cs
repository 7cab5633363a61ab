using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.CoverageOptions
{
    /// <summary>
    /// The coverage comment code list of the document.
    /// </summary>
    public interface IDefaultSetOfCommentCodesDoc : ICollectionDoc<ICoverageCommentCodeDoc>
    {
    }
}
