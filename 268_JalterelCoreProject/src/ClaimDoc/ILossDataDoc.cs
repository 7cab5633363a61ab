using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Loss recap totals for one coverage, as reached through ICoverageDoc.LossRecapData. Most
    /// fields are read and write, but PotentialSupp, DirectReplacement and Coinsurance are
    /// write-only and cannot be read back through this contract. The pairs ACVClaim/RCVClaim and
    /// ValACV/ValRCV are kept as separate values.
    /// </summary>
    public interface ILossDataDoc
    {
        /// <summary>
        /// Retrieve the total of the "Recoverable Depreciation" portion of the report. 
        /// </summary>
        double RCL { get; set; }
        /// <summary>
        /// Retrieve the total of the betterment depreciation. 
        /// </summary>
        double BettermentDepr { get; set; }
        /// <summary>
        /// Retrieve the total of the "Actual Cash Value" portion of the report. 
        /// </summary>
        double ACVLoss { get; set; }
        /// <summary>
        /// Retrieve the total of the non-recoverable deprecaition. 
        /// </summary>
        double NonRecDeprec { get; set; }
        /// <summary>
        /// Retrieve the total of the applied deduction. 
        /// </summary>
        double DeductApplied { get; set; }
        /// <summary>
        /// Retrieve the total of the adjusted loss amount. 
        /// </summary>
        double AdjLossAmt { get; set; }
        /// <summary>
        /// Sets the total of the potential supplements. 
        /// </summary>
        double PotentialSupp { set; }
        /// <summary>
        /// Retrieve the total of the ACV claim. 
        /// </summary>
        double ACVClaim { get; set; }
        /// <summary>
        /// Retrieve the total of the RCV claim. 
        /// </summary>
        double RCVClaim { get; set; }
        /// <summary>
        /// Valuation figure on the ACV basis, paired with ValRCV.
        /// </summary>
        double ValACV { get; set; }
        /// <summary>
        /// Valuation figure on the RCV basis, paired with ValACV.
        /// </summary>
        double ValRCV { get; set; }
        /// <summary>
        /// Retrieve the total of the salvage of the report. 
        /// </summary>
        double Salvage { get; set; }
        /// <summary>
        /// Sets the total of the direct replacement. 
        /// </summary>
        double DirectReplacement { set; }
        /// <summary>
        /// Retrieve to total of the prior payments made.
        /// </summary>
        double PriorPayments { get; set; }
        /// <summary>
        /// Sets the total value of the coinsurance for the report. 
        /// </summary>
        double Coinsurance { set; }
        /// <summary>
        /// Retrieve the total value of all claims that are considered "Over Limits". 
        /// </summary>
        double OverLimits { get; set; }
    }
}
