/*
 * Lists measurement units with default numbering, starting with None at 0; the metric units follow
 * Each, starting with SquareMeter at 24.
 */
namespace Ixrerio.Busi
{
	public enum Units
	{
		None,
		Hour,
		Day,
		Week,
		Month,
		SquareFeet,
		SquareFeetPlus,
		SquareYard,
		SquareFeet1000,
		Squares,
		Pint,
		Quart,
		Gallon,
		FiveGallon,
		CubicFeet,
		CubicYard,
		Pound,
		Ton,
		LinealFeet,
		LinealFeet1000,
		LinealYard,
		BoardFeet,
		BoardFeet1000,
		Each,
		SquareMeter,
		Litre,
		TwentyLitreDrum,
		CubicMeter,
		Kilogram,
		Millimeter,
		Centimeter,
		LinealMeter
	}
}
