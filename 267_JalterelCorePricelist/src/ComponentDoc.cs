using System.Collections.Generic;

namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Contains the definition for a component.
    /// Ex: ELE 'EAA' Antenna, aerial, repair or replace complete
    /// </summary>
    public interface IComponentDoc
    {
        /// <summary>
        /// Composite 'id' (primarily referred to as "CDC" internally).
        /// Globally unique value.  This value is persisted and is used as a key between sketches and price lists.
        /// Use <see cref="GetErrorProneID"/> to retrieve the 'id' of a white listed components. 
        /// This will show a warning/error if a committed code is not used/is used incorrectly. 
        /// </summary>
        /// <remarks>
        /// Never expose this to the UI?  This ends up exposed in existing Fendanex applications.
        /// </remarks>
        /// <returns>The component 'id'.</returns>
        string IdString { get; }

        /// <summary>
        /// Contains the name/code used to identify a component's division.
        /// </summary>
        string Div { get; }

        /// <summary>
        /// Contains the ID of the component - independent to the value of the 
        /// <see cref="IdString"/> value.
        /// </summary>
        int ID { get; }
        
        /// <summary>
        /// Retrieves the 'code' portion of the component.
        /// </summary>
        ///<remarks>If this changes, the <see cref="ItemDoc"/> is broken because the idString cannot be found.</remarks>
        string Code { get; }
        
        /// <summary>
        /// Retrieves the description of the component.
        /// </summary>
        string Desc { get; }
        
        /// <summary>
        /// Retrieves the taxable setting for the component.
        /// </summary>
        bool Taxable { get; }
        
        /// <summary>
        /// Retrieves the PLFee tags.
        /// </summary>
        string PLFeeTags { get; }

        /// <summary>
        /// Retrieves a list of tags and values given the passed Assignment and Jurisdiction.
        /// </summary>
        List<TagNameAndValue> Tags { get; }

        ///<summary>
        /// Retrieves the consumption rate for this component in the context of its item.
        ///</summary>
        double ConsumptionRate { get; }
    }

    /// <summary>
    /// Groups the three component divisions of a price list, one collection each for labor,
    /// material and equipment.
    /// </summary>
    public interface IComponentsDoc
    {
        /// <summary>
        /// Labor components, which carry base, markup and burden data.
        /// </summary>
        ILaborComponentsDoc LaborComponents { get; }

        /// <summary>
        /// Material components, which carry a unit price and contents flags.
        /// </summary>
        IMaterialComponentsDoc MaterialComponents { get; }

        /// <summary>
        /// Equipment components, which carry a unit and unit price.
        /// </summary>
        IEquipmentComponentsDoc EquipmentComponents { get; }
    }
}
