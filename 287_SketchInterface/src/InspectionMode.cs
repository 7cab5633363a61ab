namespace Sketch.Interface
{
	/// <summary>
	/// Picks whether inspection covers roof faces or wall elevations.
	/// </summary>
	public enum InspectionMode
	{
		Roofs,

		Elevations
	}
}
