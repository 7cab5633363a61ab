/*
 * Named tag holding a list of item codes with their values.
 */
using System.Collections.Generic;


namespace Jalterel.Core.Pricelist
{
    public interface IItemTagDoc
    {
        string Name { get; set; }
        List<ItemCodeAndValue> Value { get; set; }
    }
}
