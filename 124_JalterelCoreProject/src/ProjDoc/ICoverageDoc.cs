using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.ProjDoc
{
	// <COV I="0" N="Dwelling 1" T="0" D="250.000" L="220000.00" A="1" CR="350.000"    ACR="330.000" SDC="true" AP="3" AL="False" AR="0.00" Note="my note">
	// <LR    RE="" AB="220000.000" AC="220000.000" PR="0.000" BC="0.000" BCN="" />
	// <SOL Machinery_Assoc="false" Contents_Assoc="false" IsPremLoss="false" IsFieldLoss="false" IsStorageLoss="false" TotalClaim="0" NonRecoverableDepreciation="0" RecoverableDepreciation="0" PresentValue="0" ReplacementCost="116845.38" NetClaim="0" />
	// <CoverageSubLimits> <SubLimit I="0" N="Personal Effects" T="1" L="16008.076"/> </CoverageSubLimits>
	// </COV>

    public interface ICoverageDoc
	{
		// This is stored as ss = Site, cc = CoverageCode, tt = CauseOfLoss
		// i.e., <COV I="0">...<xml CoverageType.I={ss|cc/tt}.Code=csv.../>...</COV>

		int ID { get; set; }
		/// <summary>
		/// Holds the category code; it may be missing from the price list, so a lookup can fail.
		/// </summary>
		string ProjectSettingsCoverageID { get; set; } // now it is the cat code, may not exist in the pricelist

		string Name { get; set; }

		CovBaseType Type { get; set; }
		/// <summary>
		/// Deductible is the amount used, PolicyDeductible is the amount from the policy, and the
		/// credit fields track deductible credit.
		/// </summary>
		double Deductible { get; set; }
		double PolicyDeductible { get; set; }
		double DeductibleCredit { get; set; }
		double AvailableDeductibleCredit { get; set; }
		bool ShowAvailableDeductibleCreditInUI { get; set; }
		double PolicyLimit { get; set; }
		CovApplyTo ApplyTo { get; set; }
		/// <summary>
		/// Whole-number percent, for example 80 means 80 percent.
		/// </summary>
		int CoInsurancePercent { get; set; }
		bool ApplyFactor { get; set; }
		int Factor { get; set; }
		FactorTypeEnum FactorType { get; set; }
		string FactorItemFilterName { get; set; }
		string FactorItemFilter { get; set; }

		string RoofType { get; set; }
		int RoofAge { get; set; }
		double ReserveAmount { get; set; }
		string Note { get; set; }
		string AssociatedCoverage { get; set; }
		AdditionalCovType AdditionalCoverageType { get; set; }
		double AdditionalCoverageSingleItemLimit { get; set; }
		bool AdditionalCoverageSubjectToPrimaryCoverageLimit { get; set; }
		int AssociatedCoverageID { get; set; }
		/// <summary>
		/// The RefID fields point to other coverages by ID, so changing a coverage's ID breaks
		/// these links.
		/// </summary>
		int SharedDeductibleRefID { get; set; }
		int SharedLimitRefID { get; set; }
		Project.ClaimDoc.ILossDataDoc LossRecapData { get; }
		Project.ClaimDoc.IStatementOfLossDoc SOLData { get; }
		bool SetRoofingFactorDefault { get; set; }

		ISubLimitsDoc SubLimits { get; }
		Project.ClaimDoc.IProgressItemDoc ProgressItem { get; }

		// Additional Settings for AX 3.0 UI
		string Site { get; set; }
		string CoverageCode { get; set; }
		string CauseOfLoss { get; set; }

		string CommentCode { get; set; }
		string ReasonCode { get; set; }

        // for use in the coverage Options List
        string CoverageOptionsCode { get; set; }

        bool IsRemovalProtection { get; set; }

        // if CoverageValue is coded as a combined coverage, then this ID is of utility
        int CombinedCoverageRefID { get; set; }
        /// <summary>
        /// Refers to the coverage whose limit this coverage's limit is a percent of.
        /// </summary>
        int PolicyLimitPercentOfRefID { get; set; }
	}
}
