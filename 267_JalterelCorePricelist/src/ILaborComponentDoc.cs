namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines a labor component.
    /// </summary>
    public interface ILaborComponentDoc : IComponentDoc
    {
        /// <summary>
        /// Retrieves the component's unit.
        /// </summary>
        string Unit { get; }
        
        /// <summary>
        /// Retrieves the component's base labor cost.
        /// </summary>
        double LabBase { get; }

        /// <summary>
        /// Retrieves the component's markup part of the labor cost.
        /// </summary>
        double LabMarkup { get; }

        /// <summary>
        /// Retrieves the "base qty" used for BSC (base specified wage) calculations.
        /// </summary>
        double BSCQty { get; }
        
        /// <summary>
        /// Retrieves the "base" description" used for BSC (base specified wage) calculations.
        /// </summary>
        string BSCDesc { get; }
        
        /// <summary>
        /// Retrieves the Fringe Benefits percentage.
        /// </summary>
        double FringeBenefitsPercent { get; }

        /// <summary>
        /// Retrieves the Fringe Benefits amount.
        /// </summary>
        double FringeBenefitsAmount { get; }

        /// <summary>
        /// Retrieves method to calculate Workers Compesation.
        /// </summary>
        WorkersCompType WorkersCompType { get; }

        /// <summary>
        /// Retrieves the Workers Compensation amount.
        /// </summary>
        double WorkersCompAmount { get; }

        /// <summary>
        /// Retrieves the General Liability percentage.
        /// </summary>
        double GeneralLiabilityPercent { get; }
    }
}
