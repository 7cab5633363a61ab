namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines a list of item codes.
    /// </summary>
    public interface ISalesTaxItemListDoc
    {
        /// <summary>
        /// Contain the name of the list.
        /// </summary>
        string Name { get; }
        
        /// <summary>
        /// Contains a contents as a comma-separated list.
        /// </summary>
        string Contents { get; }
    }
}
