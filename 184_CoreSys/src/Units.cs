using System.Windows;

namespace Core.Sys
{
  /// <summary>
  /// The number of sketch units per inch
  /// </summary>
  public static class Units
  {
    /// <summary>
    /// All sketch lengths are integers of a fine unit: 127 per inch and 5 per millimetre, so both
    /// inch fractions and metric values are exact.
    /// </summary>
    public const double SketchUnitsPerInch = 127.0;
    public const double SketchUnitsPerHalfInch = 63.5;
    public const double SketchUnitsPerQuarterInch = 31.75;
    public const double SketchUnitsPer8thInch = 15.875;
    public const double SketchUnitsPer16thInch = 7.9375;
    public const double SketchUnitsPerFoot = 1524.0;		// (127 * 12)
    public const double SketchUnitsPerMM = 5.0;
    public const double SketchUnitsPerCentimeter = 50.0;	// (5 * 10)
    public const double SketchUnitsPerDecimeter = 500.0;	// (5 * 100)
    public const double SketchUnitsPerMeter = 5000.0;		// (5 * 1000)
    public const double SketchUnitsPerYard = 4572.0;		// (127 * 12 * 3)

    /// <summary>
    /// Rectangularity tolerance of 7.9375 units, one sixteenth of an inch.
    /// </summary>
    public const double IsRectEpsilon = SketchUnitsPer16thInch;	// tolerance for rectangularity; a measurement much less than 1/16".  Sounds like a good idea for now.  If this error gets reported, we'll figure it out.
    public static double FromFeet(int feet) { return SketchUnitsPerFoot * feet; }
    public static double FromFeet(int feet, int inches) { return SketchUnitsPerFoot * feet + SketchUnitsPerInch * inches; }
    public static double FromInches(int inches) { return SketchUnitsPerInch * inches; }
    public static double FromMM(int mm) { return SketchUnitsPerMM * mm; }
    public static double FromMeter(int m) { return SketchUnitsPerMeter * m; }
    public static double FromCM(int cm) { return SketchUnitsPerCentimeter * cm; }
  }
}
