namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Labor supporting event, which adds rest and total rates to the base event rate.
    /// </summary>
    public interface ILaborSupportingEventDoc : ISupportingEventDoc
    {
        /// <summary>
        /// Description of the rest time; pairs with RestRate.
        /// </summary>
        string RestDesc { get; }
        
        /// <summary>
        /// Retrieves the amount to calculate the rest time.
        /// </summary>
        double RestRate { get; }

        /// <summary>
        /// Returns the event description.
        /// </summary>
        string TotalDesc { get; }

        /// <summary>
        /// Returns the total event rate.
        /// </summary>
        double TotalRate { get; }
    }
}
