using System.Collections.Generic;

namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Holds a minimum set of properties the an 'item-type' class/struct should include parity with.
    /// concrete implementers <see cref="IHeaderDoc"/> and <see cref="IItemDoc"/>.
    /// Note: was not able to use I.. prefix because Fendanex inheritance tree does not have multi-inheritance.
    /// </summary>
    public interface IItemDocBase
    {
        /// <summary>
        /// Retrieves the category 'id' for this particular item definition.
        /// </summary>
        string Category { get; }

        /// <summary>
        /// Retrieves the item's default activity.
        /// </summary>
        string DefaultActivity { get; }

        /// <summary>
        /// Retrieves the description of the item.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Retrieves the tags for the item.
        /// </summary>
        string Tags { get; }

        /// <summary>
        /// Retrieves a bool indicating if the item is taxable.
        /// </summary>
        /// <remarks>
        /// Category also indicates Taxable.  Both have to be true for item to be taxable.
        /// </remarks>
        bool Taxable { get; }

        /// <summary>
        /// Retrieves a bool indicating if the item is subject to o&amp;p.
        /// </summary>
        /// <remarks>
        /// Category also indicates OPable.  Both have to be true for item to take o&amp;p.
        /// </remarks> 
        bool OPable { get; }

        /// <summary>
        /// Retrieves the built-up coverage.
        /// </summary>
        CovBaseType Coverage { get; }

        /// <summary>
        /// Retrieves a bool indicating if the default wage cost should not apply to the item.
        /// </summary>
        /// <remarks>
        /// This rolls up to the assemblies under the item.  It only has an effect if one of the
        /// assemblies is BSC-aware.
        /// </remarks>
        bool DontApplyBSC { get; }

        /// <summary>
        /// Retrieves the unit.
        /// </summary>
        string Unit { get; }
        
        /// <summary>
        /// Retrieves the life expectancy.
        /// </summary>
        double LifeExpectancy { get; }

        /// <summary>
        /// Retrieves the max percent to deprecate.
        /// </summary>
        double MaxDeprecPercent { get; }


        /// <summary>
        /// Retrieves the calculation string for this item def.
        /// </summary>
        string Calculation { get; }

        /// <summary>
        /// Retrieves the definition notes.
        /// </summary>
        string DefinitionNotes { get; }

        /// <summary>
        /// Retrieves the definition graphic.
        /// </summary>
        string DefinitionGraphic { get; }

        /// <summary>
        /// Retrieves the custom definition graphic.
        /// </summary>
        string CustomDefinitionGraphic { get; }

        /// <summary>
        /// Retrieves the sketch symbol's class.
        /// </summary>
        int SketchClass { get; }

        /// <summary>
        /// Retrieves the sketch symbol's group.
        /// </summary>
        int SketchGroup { get; }

        /// <summary>
        /// Retrieves the sketch symbol's properties.
        /// </summary>
        string SketchProperties { get; }

        /// <summary>
        /// Retrieves the search factor.  Used to boost this result when using the search 
        /// feature.
        /// </summary>
        int SearchFactor { get; }

        /// <summary>
        /// Id of the labor minimum group for the item, as looked up by
        /// IPriceListBaseAsync.GetLaborMinGroupByID.
        /// </summary>
        int LaborMinGroup { get; }

        /// <summary>
        /// Retrieves a list (xcu Activity Items #) of activity items available for the item.
        /// </summary>
        IList<IItemActivityDoc> ActivityItems { get; }
    }
}
