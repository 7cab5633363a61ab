namespace Core.Data
{
    /// <summary>
    /// Identifies base instances for product
    /// </summary>
    public enum BaseInstanceEnum
    {
        /// <summary>
        /// Jalterel is zero and the other base instances are negative, spaced in hundreds.
        /// </summary>
        Jalterel = 0,
        Remodelers = -100,
        X200 = -200,
        SolveLio = -600,
        Global = -800,
    }
}
