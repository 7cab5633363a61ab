/*
 * A cause-of-loss entry: a code plus its comment-code children.
 */
namespace Jalterel.Core.Project.CoverageOptions
{
	public interface ICoverageCauseOfLossDoc : Pricelist.ICollectionDoc<ICoverageCommentCodeDoc>
    {
        string Code { get; set; }
    }
}
