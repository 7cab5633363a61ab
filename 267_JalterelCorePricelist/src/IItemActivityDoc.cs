using System.Collections.Generic;

namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines an activity (which is a type of item) inside of a price list.
    /// </summary>
    public interface IItemActivityDoc
    {
        /// <summary>
        /// Retrieves the item's activity ("act")
        /// </summary>
        string Act { get; }

        /// <summary>
        /// Retrieves a bool indicating whether the item is not used.
        /// </summary>
        bool NotUsed { get; }

        /// <summary>
        /// Retrieves the xv of the item.
        /// </summary>
        int PhaseID { get; }

        /// <summary>
        /// Retrieves a string containing the definition of the inclusion of the item.
        /// </summary>
        string DefinitionIncluded { get; }

        /// <summary>
        /// Retrieves a string containing the definition of the exclusion of the item.
        /// </summary>
        string DefinitionExcluded { get; }

        /// <summary>
        /// Retrieves a string containing the quality of the item.
        /// </summary>
        string DefinitionQuality { get; }

        /// <summary>
        /// Retrieves a string containing the definition reference of the item.
        /// </summary>
        string DefinitionReference { get; }

        /// <summary>
        /// Gets a string of the green definition.
        /// </summary>
        string DefinitionGreen { get; }

        /// <summary>
        /// Gets a string of the unformatted definition notes.
        /// </summary>
        string DefinitionNotes { get; }

        /// <summary>
        /// Retrieves the material cost to customer.
        /// </summary>
        double MaterialCS { get; }

        /// <summary>
        /// Retrieves the material cost to non customer.
        /// </summary>
        double MaterialNCS { get; }

        /// <summary>
        /// Retrieves the base labor.
        /// </summary>
        double LaborBase { get; }

        /// <summary>
        /// Retrieves the labor markup.
        /// </summary>
        double LaborMarkup { get; }

        /// <summary>
        /// Retrieves the equipment amount.
        /// </summary>
        double Equipment { get; }

        /// <summary>
        /// Retrieves the market conditions
        /// </summary>
        double MarketConditions { get;}

        /// <summary>
        /// Provides direct access into the assembly list backing the item. Collection is not synchronized.
        /// </summary>
        IList<AssemblyReference> LaborAssemblyList { get; }

        /// <summary>
        /// Provides direct access into the assembly list backing the item. Collection is not synchronized.
        /// </summary>
        IList<AssemblyReference> MaterialAssemblyList { get; }

        /// <summary>
        /// Provides direct access into the assembly list backing the item. Collection is not synchronized.
        /// </summary>
        IList<AssemblyReference> EquipmentAssemblyList { get; }
        
        /// <summary>
        /// Retrieves a list of tags and values given the passed Assignment and Jurisdiction.
        /// </summary>
        string Tags { get; }


        ///<summary>
        /// Retrieves the consumption rate for this item in the context of the same PL Activity.
        ///</summary>
        double ConsumptionRate { get; }
    }
}
