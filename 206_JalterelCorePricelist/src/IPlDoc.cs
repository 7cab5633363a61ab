/*
 * Root of a price list. It holds the version, info, burden taxes, jurisdictions, supporting
 * events, components, categories, item tree, minimums, fees, units and item tags, each
 * getter-only, plus labor efficiency and language settings. CreatePaletteDoc returns a palette
 * view.
 */
using System;




namespace Jalterel.Core.Pricelist
{
	public interface IPLDoc
	{
        double Version { get; set; }
        IPLInfoDoc PLInfo { get; }
        IBurdenTaxesDoc BurdenTaxes { get; }
        IJurisdictionsDoc Jurisdictions { get; }
        ISupportingEventsDoc SupportingEvents { get; }
        IComponentsDoc Components { get; }
        ICategoriesDoc Categories { get; }
        IItemTreeDoc ItemTree { get; }
        IPlMinimumsDoc Minimums { get; }
        IPLFeesDoc PLFees { get; }
        IUnitsDoc Units { get; }
        IItemTagsDoc ItemTags { get; }
        LaborEfficienciesType LaborEfficienciesType { get; set; }
        bool NonEnglishBased { get; set; }
        IPaletteDoc CreatePaletteDoc();
	}
}
