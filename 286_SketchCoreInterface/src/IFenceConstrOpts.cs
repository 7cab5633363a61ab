namespace Sketch.CoreInterface
{
	using Sketch.CoreEnumerations;
	using ConstrOptXml = Sketch.CoreEnumerations.ConstructionOptionsXml;

	/// <summary>
	/// Construction choices for fences.
	/// </summary>
	public interface IFenceConstrOpts
	{
		FenceConstructionID FenceConstruction { get; set; }

		string FencingType { get; set; }
	}
}
