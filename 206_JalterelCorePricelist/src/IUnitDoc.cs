using System;
using System.Collections.Generic;

namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Interface to the Core C# 'Unit' object.
    /// </summary>
    public interface IUnitDoc
    {
        string Name { get; set; }
        string Description { get; set; }
        UnitType Type { get; set; }
        int Value { get; set; }
        /// <summary>
        /// Each tag is stored as a name and value pair.
        /// </summary>
        List<TagNameAndValue> Tags { get; set; }
    }
}
