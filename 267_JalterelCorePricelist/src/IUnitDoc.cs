using System.Collections.Generic;

namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Unit definition, made of its code plus tags such as UnitTag values.
    /// </summary>
    public interface IUnitDoc
    {
        /// <summary>
        /// Retrieves the "code" portion of the unit.
        /// </summary>
        string Code { get; }
        
        /// <summary>
        /// Retrieves all the tags for the unit.
        /// </summary>
        List<TagNameAndValue> Tags { get; }
    }
}
