/*
 * A comment-code node, identified by code, that holds its reason-code children.
 */
namespace Jalterel.Core.Project.CoverageOptions
{
	public interface ICoverageCommentCodeDoc : Pricelist.ICollectionDoc<ICoverageReasonCodeDoc>
    {
        string Code { get; set; }
    }
}
