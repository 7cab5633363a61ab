/*
 * A coverage code node with its cause-of-loss children and a default type.
 */
namespace Jalterel.Core.Project.CoverageOptions
{
	public interface ICoverageCodeDoc : Pricelist.ICollectionDoc<ICoverageCauseOfLossDoc>
    {
        string Code { get; set; }
        int DefaultType { get; set; }
    }
}
