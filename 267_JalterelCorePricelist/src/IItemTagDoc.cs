using System.Collections.Generic;

namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines an item tag and its values per item code.
    /// </summary>
    public interface IItemTagDoc
    {
        /// <summary>
        /// Gets the name of the tag.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the item codes and values of the tag.
        /// </summary>
        List<ItemCodeAndValue> Value { get; }
    }
}
