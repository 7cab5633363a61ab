/*
 * Declares a water mitigation zone by its settable name alone.
 */
namespace Sketch.Interface {
	public interface IWaterMitigationZone {
		string ZoneName { get; set; }
	}
}
