namespace Jalterel.Core.Project.Calculations
{
    /// <summary>
    /// The markers in UnitConvert's token array. Parsed numbers are stored as non-negative ints, so
    /// the markers take -1 to -5.
    /// </summary>
    public enum UnitTypeEnum
    {
        Foot = -1,
        Inch = -2,
        Decimal = -3,
        Fraction = -4,
        TermChar = -5,
    }
}
