namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Contains the definition for an Equipment Component.
    /// Ex: ELE 'EAA' Antenna, aerial, repair or replace complete
    /// </summary>
    public interface IEquipmentComponentDoc : IComponentDoc
    {
        /// <summary>
        /// Retrieves the unit of the component.
        /// </summary>
        string Unit { get; }
        
        /// <summary>
        /// Retrieves the unit price of the component.
        /// </summary>
        double UnitPrice { get; }
    }
}
