namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines an item minimum.  Ex: "EQU ADAPTR"
    /// </summary>
    public interface IPlMinimumDoc
    {
        /// <summary>
        /// Composite 'id'.
        /// Globally unique value.  This value is persisted and is used as a key between sketches and price lists.
        /// Use <see cref="GetId"/> to retrieve the 'id' of a white listed minimum. 
        /// This will show a warning/error if a committed code is not used/is used incorrectly. 
        /// </summary>
        /// <remarks>
        /// Never expose this to the UI?  This ends up exposed in existing Fendanex applications.
        /// </remarks>
        /// <returns>The minimum 'id'.</returns>
        string IdString { get; }

        /// <summary>
        /// Retrieves the minimum's id.
        /// </summary>
        int ID { get; }

        /// <summary>
        /// Retrieves the minimum's category code.
        /// </summary>
        string Category { get; }

        /// <summary>
        /// Retrieves the minimum's selection ("code").
        /// </summary>
        string Selector { get; }

        /// <summary>
        /// Retrieves the minimum's description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Retrieves the minimum's amount.
        /// </summary>
        double Amount { get; }

        /// <summary>
        /// Retrieves the minimum's taxable.
        /// </summary>
        bool Taxable { get; }

        /// <summary>
        /// Retrieves the minimum's op/able.
        /// </summary>
        bool OPable { get; }

        /// <summary>
        /// Retrieves the minimum's default phase ID.
        /// </summary>
        int PhaseID { get; }
    }
}
