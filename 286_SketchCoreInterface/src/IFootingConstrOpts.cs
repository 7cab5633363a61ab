/*
 * Declares settable footing options: the construction kind, height and width as doubles, a JBar
 * type string, the spacer distance, and rebar size and count.
 */
namespace Sketch.CoreInterface
{
	using Sketch.CoreEnumerations;

	public interface IFootingConstrOpts
	{
		FootingConstructionID FootingConstruction { get; set; }
		double FootingHeight { get; set; }
		double FootingWidth { get; set; }
		string FootingJBarType { get; set; }
		double FootingSpacerDist { get; set; }
		string FootingRebarSize { get; set; }
		int FootingRebarCount { get; set; }
	}
}
