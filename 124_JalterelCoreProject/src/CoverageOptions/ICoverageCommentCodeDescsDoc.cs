using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.CoverageOptions
{
    /// <summary>
    /// The coverage comment code desc list of the document.
    /// </summary>
    public interface ICoverageCommentCodeDescsDoc : ICollectionDoc<ICoverageCommentCodeDescDoc>
    {
    }
}
