using System;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Coverage and loss information for the claim. The factor and roof fields here are read-only,
    /// while ICoverageDoc has settable counterparts of the same name.
    /// </summary>
    public interface ICovLossInfoDoc
    {
        /// <summary>
        /// Retrieve a collection of the loss information for a specific coverage. 
        /// </summary>
        ITOLDoc TOL { get; }
        /// <summary>
        /// Retrieve a collection of coverages related to the claim.
        /// </summary>
        ICovFormsDoc Forms { get; }

        /// <summary>
        /// Retrieves a collection of deduction choices proposed for the claim.
        /// </summary>
        IDeductChoicesDoc DeductChoices { get; }
        /// <summary>
        /// Retrieves a collection of coverages proposed for the claim.
        /// </summary>
        ICoveragesDoc Coverages { get; }
        /// <summary>
        /// Retrieves a collection of combined coverages proposed for the claim.
        /// </summary>
        ICombinedCoveragesDoc CombinedCoverages { get; }

        /// <summary>
        /// Retrieve the Claim number.
        /// </summary>
        string Claim { get; }
        /// <summary>
        /// Retrieve the Policy Number.
        /// </summary>
        string Policy { get; }

        /// <summary>
        /// Retrieve the Policy Type.
        /// </summary>
        PolicyTypeEnum PolicyType { get; }
        /// <summary>
        /// Retrieve the Policy Start date.
        /// </summary>
        DateTime PolicyStart { get; set; }

        /// <summary>
        /// Retrieve the Policy End date.
        /// </summary>
        DateTime PolicyEnd { get; set; }

        /// <summary>
        /// Retrieve the Preliminary date.
        /// </summary>
        DateTime DateInitCoverage { get; set; }

        /// <summary>
        /// Retrieve whether the roofs are set to full replacement.
        /// </summary>
        bool FullRoofReplacement { get; set; }

        /// <summary>
        /// Retrieve whether the factor is used in selecting the roof damage type.
        /// </summary>
        RoofReplacementType RoofDamageType { get; set; }

        /// <summary>
        /// Retrieve the factor to be applied to the project.
        /// </summary>
        int Factor { get; }

        /// <summary>
        /// Retrieve whether a factor is being applied to the project.
        /// </summary>
        bool ApplyFactor { get; }

        /// <summary>
        /// Retrieve the type of factor being applied to the project.
        /// </summary>
        FactorTypeEnum FactorType { get; }

        /// <summary>
        /// Retrieve the filter name for the factor type.
        /// </summary>
        string FactorItemFilterName { get; }

        /// <summary>
        /// Retrieve the filter for the factor item. 
        /// </summary>
        string FactorItemFilter { get; }

        /// <summary>
        /// Retrieve the type of roof being calculated with the factor.
        /// </summary>
        string RoofType { get; }

        /// <summary>
        /// Retrieve the age of the roof being calculated with the factor.
        /// </summary>
        int RoofAge { get; }

        /// <summary>
        /// Retrieve whether a deductible will be applied across all coverages in the user interface. 
        /// </summary>
        bool ApplyDeductibleAcrossAllCoveragesUI { get; }

        /// <summary>
        /// Retrieve whether the commercial penalty is applied after deduction takes place.
        /// </summary>
        bool CommercialPenaltyAfterDeduct { get; }
        /// <summary>
        /// Retrieve whether the old Total Overall Limit is printed on a print out.
        /// </summary>
        bool CollapseOldTOLOnPrint { get; }
    }
}
