using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Statement totals of the general loss report. Most totals are write-only, so this contract
    /// pushes values in, and only the amount groups can be read back.
    /// </summary>
    public interface IGLStatementDoc
    {
        /// <summary>
        /// Retrieve a collection of amounts relative to the ACV. 
        /// </summary>
        IAmountsDoc ACV { get; }
        /// <summary>
        /// Sets the total of Advances.
        /// </summary>
        double Advances { set; }
        /// <summary>
        /// Sets the total of the claim payable.
        /// </summary>
        double ClaimPayable { set; }
        /// <summary>
        /// Retrieve a collection of amounts relative to the depreciation of the claim. 
        /// </summary>
        IAmountsDoc Depreciation { get; }
        /// <summary>
        /// Sets the total of what the insured is still due.
        /// </summary>
        double DueInsured { set; }
        /// <summary>
        /// Retrieve a collection of amounts relative to the limits of the claim. 
        /// </summary>
        IAmountsDoc Limit { get; }
        /// <summary>
        /// Sets the total of the net claim. 
        /// </summary>
        double NetClaim { set; }
        /// <summary>
        /// Sets the total depreciation that cannot be recovered.
        /// </summary>
        double NonrecoverableDepreciation { set; }
        /// <summary>
        /// Replacement cost amounts, the counterpart of the ACV group.
        /// </summary>
        IAmountsDoc RCV { get; }
        /// <summary>
        /// Sets the total depreciation that can be recovered.
        /// </summary>
        double RecoverableDepreciation { set; }
        /// <summary>
        /// Sets the total deductible of the claim.
        /// </summary>
        double Deductible { set; }
        /// <summary>
        /// Sets whether the user intervened and made any changes to the recommendation. 
        /// </summary>
        bool UserSetValues { set; }
    }
}
