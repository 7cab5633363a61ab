namespace Sketch.CoreEnumerations
{
	/// <summary>
	/// Describes how a model entity is constructed.
	/// </summary>
	public enum ConstructionType
	{
		/// <summary>
		/// It's outside the realm of construction.  For example, Record, Unknown, etc.
		/// </summary>
		[SketchResID("NONE")]
		None = 0,

		/// <summary>
		/// This entity will go into the frame entity using the layer spacing dimension defined in the data model.
		/// </summary>
		[SketchResID("FRAMED")]
		Framed = 1,
	}
}
