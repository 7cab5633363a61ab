namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines an Material Component.
    /// </summary>
    public interface IMaterialComponentDoc : IComponentDoc
    {
        /// <summary>
        /// Retrieves the unit.
        /// </summary>
        string Unit { get; }
        
        /// <summary>
        /// Retrieves the material's unit price.
        /// </summary>
        double UnitPrice { get; }
        
        /// <summary>
        /// Obsolete: <see cref="Jalterel.Core.Pricelist.Tags.Components.MATERIAL_CUSTOMER_SUPPLIED"/>
        /// </summary>
        bool ContractorSupplied { get; }
        
        /// <summary>
        /// Retrieves the string that contains all of the contents flags as recoverable, non-recoverable
        /// and salvage.
        /// </summary>
        string ContentsFlagString { get; }
    }
}
