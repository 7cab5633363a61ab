namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines an item definition.  Ex: "ELE ANT" 
    /// </summary>
    public interface IItemDoc : IItemDocBase
    {
        /// <summary>
        /// Composite 'id' (primarily referred to as "CDC" internally).
        /// Globally unique value.  This value is persisted and is used as a key between sketches and price lists.
        /// Use <see cref="GetId"/> to retrieve the 'id' of a white listed item. 
        /// This will show a warning/error if a committed code is not used/is used incorrectly. 
        /// </summary>
        /// <remarks>
        /// Never expose this to the UI?  This ends up exposed in existing Fendanex applications.
        /// </remarks>
        /// <returns>The item 'id'.</returns>
        string ItemId { get; }

        /// <summary>
        /// Retrieves the item selector.  Ex: for "ELE ANT" - the selector is "ANT".
        /// </summary>
        string Selector { get; }

        /// <summary>
        /// Retrieves a bool indicating whether to show the measurement when the item is a
        /// reporting-only line.
        /// </summary>
        bool XVACV { get; }

        /// <summary>
        /// Gets a bool indicating whether the category code must show as the selection prefix.
        /// </summary>
        bool ShowPrefix { get; }
    }
}
