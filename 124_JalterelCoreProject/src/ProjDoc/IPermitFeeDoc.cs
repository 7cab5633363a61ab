using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// From Payment Tracker:
    /// These items are the Permit, Fees, Bonds, Tax Stamps and Other items that are not determined in the Estimate
    /// tool. This are the items added manually in the Damage Tool.
    /// </summary>
    public interface IPermitFeeDoc : IBaseFeeDoc
    {
        /// <summary>
        /// How this fee's amount is calculated, using a PermitFeeCalcType value.
        /// </summary>
        PermitFeeCalcType CalculationType { get; set; }
        
        /// <summary>
        /// List of items that the calculation applies to, stored as one string.
        /// </summary>
        string ItemList { get; set; }

        /// <summary>
        /// The coverage this fee is tied to. CoverageName and CoverageBaseType describe that same
        /// coverage, so the three values should be set together.
        /// </summary>
        int KnownCoverageID { get; set; }

        /// <summary>
        /// Coverage name stored with the fee next to KnownCoverageID.
        /// </summary>
        string CoverageName { get; set; }
        
        /// <summary>
        /// Base type of the coverage the fee is tied to.
        /// </summary>
        CovBaseType CoverageBaseType { get; set; }
    }
}
