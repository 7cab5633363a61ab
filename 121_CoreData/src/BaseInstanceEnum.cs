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
        // Named by Core.Interface.ITables (232), which no version of the enum held; added at the end, no number moved.
        GARVIDOR = -900,
        BEACON = -1000,
        FENSALIX = -1100,
    }
}
