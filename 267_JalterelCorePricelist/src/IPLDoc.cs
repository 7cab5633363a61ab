namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines a price list.
    /// </summary>
    public interface IPLDoc
    {
        /// <summary>
        /// Retrieves the schema version of the price list.
        /// </summary>
        double Version { get; }

        /// <summary>
        /// Gets the pricelist information.
        /// </summary>
        IPLInfoDoc PLInfo { get; }

        /// <summary>
        /// Retrieves the burden taxes.
        /// </summary>
        IBurdenTaxesDoc BurdenTaxes { get; }

        /// <summary>
        /// Retrieves the jurisdictions.
        /// </summary>
        IJurisdictionsDoc Jurisdictions { get; }
        
        /// <summary>
        /// Retrieves the supporting events for labor, material and equipment.
        /// </summary>
        ISupportingEventsDoc SupportingEvents { get; }

        /// <summary>
        /// Retrieves the components definitions.
        /// </summary>
        IComponentsDoc Components { get; }

        /// <summary>
        /// Retrieves the category definitions.
        /// </summary>
        ICategoriesDoc Categories { get; }

        /// <summary>
        /// Retrieves a tree of items/headers.
        /// 
        /// </summary>
        IItemTreeDoc ItemTree { get; }

        /// <summary>
        /// Retrieves the minimum definitions.
        /// </summary>
        IPlMinimumsDoc Minimums { get; }

        /// <summary>
        /// Retrieves the fee defintions.
        /// </summary>
        IPLFeesDoc PLFees { get; }

        /// <summary>
        /// Retrieves the unit definitions.
        /// </summary>
        IUnitsDoc Units { get; }

        // Whether to use Labor Efficiencies - (PL does not have Resources/Hourly Burdens)
        LaborEfficienciesType LaborEfficienciesType { get; }

        /// <summary>
        /// True when codes and descriptions are not English-based. Callers pass it as the
        /// nonEnglishBase argument of ITranslator and IUnitsDoc.GetDefaultUnit.
        /// </summary>
        bool NonEnglishBased { get; } 
    }
}
