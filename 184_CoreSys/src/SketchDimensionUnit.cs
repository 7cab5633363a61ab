namespace Core.Sys
{
	/// <summary>
	/// A enumeration of different possible measurement unit for sketching module
	/// </summary>
	public enum SketchDimensionUnit
	{
		/// <summary>
		/// A plain count - which doesn't need any measurement unit as the unit is unitless
		/// </summary>
		Count,

		/// <summary>
		/// Inch
		/// </summary>
		Inch,

		/// <summary>
		/// Foot
		/// </summary>
		Foot,

		/// <summary>
		/// Yard
		/// </summary>
		Yard,

		/// <summary>
		/// Square
		/// </summary>
		Square,
		
		/// <summary>
		/// Meter
		/// </summary>
		Meter,

		/// <summary>
		/// Centimeters
		/// </summary>
		Centimeters,

		/// <summary>
		/// Coordinate
		/// </summary>
		Coordinate
	}
}
