/*
 * Fence construction choice for a macro: the construction kind and a fencing type string.
 */
namespace Sketch.Interface {
	public interface IFenceConstrOpts {
		FenceConstructionID FenceConstruction { get; set; }
		string FencingType { get; set; }
	}
}
