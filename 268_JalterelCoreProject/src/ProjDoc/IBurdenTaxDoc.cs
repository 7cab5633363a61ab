using System;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// One burden or tax line. PLId links it to the price list, and Percent is its rate.
    /// </summary>
    public interface IBurdenTaxDoc
    {
        /// <summary>
        /// Retrieve/Set the type of tax of burden.
        /// </summary>
        string Type { get; set; }
        /// <summary>
        /// Retrieve/Set the string representation of the PriceList ID linked with the tax. 
        /// </summary>
        string PLId { get; set; }
        /// <summary>
        /// Retrieve/Set the amount the tax is taking off. 
        /// </summary>
        double Percent { get; set; }
    }
}
