namespace Core.Sys
{
    /// <summary>
    /// Null test as an extension call, as the claim documents write it when they build a cached
    /// child document on first use (<c>if (_doc.IsNull()) _doc = new ...</c>).
    /// </summary>
    public static class ObjectExtensions
    {
        public static bool IsNull(this object value)
        {
            return value == null;
        }
    }

    /// <summary>
    /// Rounding of a double to the given number of decimal places as an extension call
    /// (<c>amount.Round(2)</c>); it rounds as SysMath.Round does.
    /// </summary>
    public static class DoubleRoundExtensions
    {
        public static double Round(this double value, int places)
        {
            return SysMath.Round(value, places);
        }
    }
}
