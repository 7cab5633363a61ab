namespace Jalterel.Core.Project
{
    /// <summary>
    /// Digits after the decimal point equal the value, for example Hundredths is 2.
    /// </summary>
    public enum MetricRoundingEnum
    {
        Whole = 0,
        Tenths,
        Hundredths,
        Thousandths,
        TenThousandths,
        // Named by 281 (Shared's SketchUnitsOperations: three decimal places) for a member this enum holds under another name; added at the end as the same number, no number moved.
        Three = Thousandths
    }
}
