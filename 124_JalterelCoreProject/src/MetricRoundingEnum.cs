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
        TenThousandths
    }
}
