/*
 * Coverage and loss details for a project: claim, policy and catastrophe identifiers, policy type
 * and dates, deductible and factor settings, water and roof loss classifications, full-replacement
 * flags, and statement-of-loss totals. It also exposes read-only child documents for type of loss,
 * policy forms, deductible choices, coverages and combined coverages.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc
{
	public interface ICovLossInfoDoc
    {
        string Claim { get; set; } // Also in ProjectDefaults
        string Policy { get; set; }
        string Catastrophe { get; set; }
        string AdjustingFieldOffice { get; set; } // aka FieldOfficeComment. Is also on the estimate.                
        
        // --- AX3.0 start ---
        string CoverageNotes { get; set; }
        ITOLDoc TOL { get; }
        PolicyTypeEnum PolicyType { get; set; }
        bool DontApplyCoinsurance { get; set; }
        DateTime PolicyStart { get; set; }
        DateTime PolicyEnd { get; set; }
        DateTime DateInitCoverage { get; set; }
        ICovFormsDoc Forms { get; }
        string Mortgagee { get; set; } // just a text aligned with the block Mortgagees
        string ScopeType { get; set; } // Given to us as a concat string of labels

        /// <summary>
        /// Members prefixed OLD_ remain part of the interface, so every implementation still has to
        /// supply them.
        /// </summary>
        bool OLD_IsCommercial { get; set; } //deprecated ClaimDoc.CovMiscInfo.CommercialPenaltyAfterDeduct
        bool ApplyDeductibleAcrossAllCoveragesUI { get; set; }
        double OLD_OverallDeductible { get; set; }
        bool BlockModificationOfTOL { get; set; }
        bool BlockModificationOfDeductible { get; set; }
        WaterLossCategory WaterLossCatType { get; set; }
        WaterLossClass WaterLossClassType { get; set; }
        RoofReplacementType RoofDamageType { get; set; }
        /// <summary>
        /// ApplyFactor, Factor and FactorType, along with the item filter name and filter below,
        /// repeat members of the same names on each coverage document.
        /// </summary>
        bool ApplyFactor { get; set; }
        int Factor { get; set; }
        FactorTypeEnum FactorType { get; set; }

        string FactorItemFilterName { get; set; }
        string FactorItemFilter { get; set; }

        /// <summary>
        /// RoofType and RoofAge also appear on each coverage document.
        /// </summary>
        string RoofType { get; set; }
        int RoofAge { get; set; }
        bool FullRoofReplacement { get; set; }
        bool FullWoodFlooringReplacement { get; set; }
        bool FullHVACComponentReplacement { get; set; }
        bool FullFencingReplacement { get; set; }
        bool FullSidingReplacement { get; set; }
	
        bool PaidBillOnly { get; set; }
        bool Waiver { get; set; }
	
        // This enumeration has been deprecated
        int JobStatus { get; set; }

        /// <summary>
        /// Child documents that have only getters cannot be replaced through this interface;
        /// callers change their contents instead.
        /// </summary>
        IDeductChoicesDoc DeductChoices { get; }
        // --- AX3.0 end ---

        bool CommercialPenaltyAfterDeduct { get; set; }

        bool CollapseOldTOLOnPrint { get; set; }
        /// <summary>
        /// The statement-of-loss totals are plain doubles, so currency amounts carry binary
        /// floating-point rounding.
        /// </summary>
        double StatementOfLossTotalClaim { get; set; }
        double StatementOfLossTotalLoss { get; set; }
        double StatementOfLossTotalRecDeprec { get; set; }
        bool IsTotalLoss { get; set; }

        // --- start AX3.0 coverage changes ---
        ICoveragesDoc Coverages { get; }
        /// <summary>
        /// Combined coverages sit beside Coverages; a coverage points to one by its ID through
        /// CombinedCoverageRefID.
        /// </summary>
        ICombinedCoveragesDoc CombinedCoverages { get; }
        // --- done AX3.0 coverage changes ---
	}
}
