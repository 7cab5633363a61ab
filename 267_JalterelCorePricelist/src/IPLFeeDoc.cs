namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Definition of price list fees.
    /// </summary>
    public interface IPLFeeDoc : IBaseFeeDoc
    {
        /// <summary>
        /// The method to calculate the permit fee.
        /// </summary>
        PLFeeCalcType CalculationType { get; set; }

        /// <summary>
        /// The Qty value used to factor the final price calculation. 
        /// Valid only for QtyOfItemsFactor and QtyOfCmpsFactor.
        /// </summary>
        double QtyFactor { get; set; }

        /// <summary>
        /// The subject of where fee should get the Qty from
        /// Valid Units for Items: Square, Linear, Vertical, 100SF
        /// Valid Units for Cmps: SF, LF, EA, MI
        /// All Unit values are the same as what the PLFee Qty is going to be expressed as.
        /// For most cases they are the length-based units.
        /// </summary>
        string AmountDescription { get; set; }

        /// <summary>
        /// The subject of where fee should get the consumption rate from - description of what value the 
        /// consumption rate is being applied to/from.
        /// Valid Units for Items: Square, Linear, Vertical, 100SF taxed as labor, material or equipment, but the fee will apply to each subject tax
        /// Valid Units for Cmps: SF, LF, EA, MI taxed as labor, material or equipment, but the fee will apply to each subject tax
        /// All Unit values are the same as what the PLFee Amount is going to be expressed as.
        /// For most cases these are the length-based units.
        /// </summary>
        string ConsumptionDescription { get; set; }

        /// <summary>
        /// Rounding behavior of the amount if applicable.
        /// </summary>
        int? QtyRounding { get; set; }
    }
}
