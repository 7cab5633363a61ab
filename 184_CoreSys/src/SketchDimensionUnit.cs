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
		Coordinate,

		// The display units below are named by Sketch.MP.Settings' settings pages (the unit their
		// fields show); no version of the enum held them. Added at the end, no number moved.

		/// <summary>
		/// Millimeters
		/// </summary>
		Millimeters,

		/// <summary>
		/// Inches with US fractions
		/// </summary>
		USFraction,

		/// <summary>
		/// Millimeters with a fractional part
		/// </summary>
		MillimeterFractional,

		/// <summary>
		/// Centimeters with a fractional part
		/// </summary>
		CentimeterFractional,

		/// <summary>
		/// Meters with whole decimals
		/// </summary>
		MeterWholeDecimal,

		/// <summary>
		/// Feet and fractional inches
		/// </summary>
		ArchitecturalTrueFeetFractionalInches,
		// Named by 109 (Core.UI), which no version of the enum held; added at the end, no number moved.
		HundredFeet = 14,
		Document = 15,
		Custom = 16,
		Centimeter = Centimeters,
		// Named by 041, which no version of the enum held; added at the end, no number moved.
		kFeetAndInches = 17,
		// Named by 042 (Sketch.UI) (its roof dialogs' quarter-inch and degree spinners), which no version of the enum held; added at the end, no number moved.
		QUARTERINCH = 18,
		DEGREES = 19,
	}
}
