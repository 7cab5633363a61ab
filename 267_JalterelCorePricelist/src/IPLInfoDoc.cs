using System;

namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines the price list information.
    /// </summary>
    public interface IPLInfoDoc
    {
        /// <summary>
        /// Gets the name of the price list.
        /// </summary>
        string Name { get; }
        
        /// <summary>
        /// Retrieves the assignment stamp.
        /// </summary>
        string AssignmentStamp { get; }

        /// <summary>
        /// Retrieves the date/time that the sales taxes were last modified.
        /// </summary>
        DateTime SalesTaxesModified { get; }

        /// <summary>
        /// Gets the type of currency used  .
        /// valid values are defined in Core.Globalization.Currency
        /// </summary>
        int Currency { get; }

        /// <summary>
        /// Gets the culture that the pricelist was made in.
        /// </summary>
        string Culture { get; }

        /// <summary>
        /// Gets if the pricelist is Fendanex with prices or just culture dependant.
        /// </summary>
        bool FendanexPricing { get; }
    }
}
