namespace Sketch.Interface
{
	/// <summary>
	/// Picks whether inspection covers roof faces or wall elevations.
	/// </summary>
	public enum InspectionMode
	{
		Roofs,

		Elevations,

		// Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
		None
	}
}
