/*
 * Declares a settable fence construction kind and a fencing type string.
 */
namespace Sketch.CoreInterface
{
	using Sketch.CoreEnumerations;

	public interface IFenceConstrOpts
	{
		FenceConstructionID FenceConstruction { get; set; }

		string FencingType { get; set; }
	}
}
