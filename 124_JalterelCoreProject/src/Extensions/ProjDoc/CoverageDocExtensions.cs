using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	/// <summary>
	/// Various functions to better handle the ICoverageDoc.
	/// </summary>
	public static class CoverageDocExtensions
	{

        /// <summary>
        /// Indicates if the factor exists.
        /// </summary>
        public static bool DoesFactorExist(this ICoverageDoc doc)
		{
			// Both 100 and 0 count as "no factor", presumably no adjustment at 100 and unset at 0;
			// any other value, including a negative one, counts as existing.
			return doc.Factor != 100 && doc.Factor != 0;
		}

        /// <summary>
        /// Sets the Options and Codes given.
        /// </summary>
        /// <param name="self">The <see cref="ICoverageDoc"/> that will be set.</param>
        /// <param name="coverageOptionsCode">The selected CoverageOption.</param>
        /// <param name="coverageCode">The selected CoverageCode.</param>
        /// <param name="coverageCauseOfLoss">The selected Coverage CauseOfLoss.</param>
        /// <param name="coverageCommentCode">The selected CommentCode.</param>
        /// <param name="coverageReasonCode">The selected ReasonCode.</param>
        public static void SetCoverageOptionProperties(this ICoverageDoc self, string coverageOptionsCode, string coverageCode, string coverageCauseOfLoss, string coverageCommentCode, string coverageReasonCode)
        {
            self.CoverageOptionsCode = coverageOptionsCode;
            self.CoverageCode = coverageCode;
            self.CauseOfLoss = coverageCauseOfLoss;
            self.CommentCode = coverageCommentCode;
            self.ReasonCode = coverageReasonCode;
        }

        /// <summary>
        /// Gets whether this coverage is an additional coverage
        /// </summary>
        public static bool IsAdditionalCoverage(this ICoverageDoc doc)
        {
            // A positive AssociatedCoverageID alone is not enough; the None type is excluded
            // even when it is linked to another coverage.
            return doc.AssociatedCoverageID > 0 && doc.AdditionalCoverageType != AdditionalCovType.None;
        }

        /// <summary>
        /// Gets whether this coverage is an additional upgrade coverage
        /// </summary>
        public static bool IsAdditionalUpgradeCoverage(this ICoverageDoc doc)
        {

            if (doc.IsAdditionalCoverage())
            {
                return doc.AdditionalCoverageType == AdditionalCovType.CodeUpgrade
                    || doc.AdditionalCoverageType == AdditionalCovType.GreenUpgrade
                    || doc.AdditionalCoverageType == AdditionalCovType.Upgrade;
            }
            return false;
        }
        /// <summary>
        /// Copies this coverage into the destination.
        /// </summary>
        /// <param name="source">This coverage.</param>
        /// <param name="dest">The destination.</param>
        public static void CopyTo(this ICoverageDoc source, ICoverageDoc dest)
        {
            dest.Type = source.Type;
            dest.Deductible = source.Deductible;
            dest.PolicyDeductible = source.PolicyDeductible;
            dest.DeductibleCredit = source.DeductibleCredit;
            dest.AvailableDeductibleCredit = source.AvailableDeductibleCredit;
            dest.ShowAvailableDeductibleCreditInUI = source.ShowAvailableDeductibleCreditInUI;
            dest.ApplyTo = source.ApplyTo;
            dest.CoInsurancePercent = source.CoInsurancePercent;
            dest.ApplyFactor = source.ApplyFactor;
            dest.Factor = source.Factor;
            dest.FactorItemFilter = source.FactorItemFilter;
            dest.FactorItemFilterName = source.FactorItemFilterName;
            dest.FactorType = source.FactorType;
            dest.RoofType = source.RoofType;
            dest.RoofAge = source.RoofAge;
            dest.ReserveAmount = source.ReserveAmount;
            dest.Note = source.Note;
            dest.AssociatedCoverage = source.AssociatedCoverage;
            dest.AdditionalCoverageType = source.AdditionalCoverageType;
            dest.AdditionalCoverageSingleItemLimit = source.AdditionalCoverageSingleItemLimit;
            dest.AdditionalCoverageSubjectToPrimaryCoverageLimit = source.AdditionalCoverageSubjectToPrimaryCoverageLimit;
            dest.SharedDeductibleRefID = source.SharedDeductibleRefID;
            dest.SharedLimitRefID = source.SharedLimitRefID;
            dest.SetRoofingFactorDefault = source.SetRoofingFactorDefault;
            dest.Site = source.Site;
            dest.CoverageCode = source.CoverageCode;
            dest.CauseOfLoss = source.CauseOfLoss;
            dest.CommentCode = source.CommentCode;
            dest.ReasonCode = source.ReasonCode;
            dest.CoverageOptionsCode = source.CoverageOptionsCode;
            dest.IsRemovalProtection = source.IsRemovalProtection;
            dest.CombinedCoverageRefID = source.CombinedCoverageRefID;
            dest.PolicyLimitPercentOfRefID = source.PolicyLimitPercentOfRefID;
            dest.ProjectSettingsCoverageID = source.ProjectSettingsCoverageID;
            source.SubLimits.CopyTo(dest.SubLimits);
            source.LossRecapData.CopyTo(dest.LossRecapData);
            source.SOLData.CopyTo(dest.SOLData);
            source.ProgressItem.CopyTo(dest.ProgressItem);
            // ID and AssociatedCoverageID are copied along with the rest, so dest becomes an exact
            // clone rather than a new coverage.
            dest.ID = source.ID;
            dest.Name = source.Name;
            dest.PolicyLimit = source.PolicyLimit;
            dest.AssociatedCoverageID = source.AssociatedCoverageID;
        }

		/// <summary>
		/// Deductible, Policy Deductible, and Deductible Credit simply react with one another.  They all
		/// need to be aware of each other and react accordingly to user changes.  The rules that drive this:
		/// 
		/// User can only change the applied Deductible or change (change, NOT remove) the Deductible Credit value.  If
		/// they remove the DC value we need to calculate a value to make the credit work, which should be done within the 
		/// UI since the calculations are very much UI specific.
		/// 
		/// If the deductible value is greater than policy and the credit is 0:
		///		Policy Deductible takes on the value of Deductible.
		/// 
		/// If the deductible value is less than the policy and the credit is 0:
		///		Deductible takes on the value of Policy.
		/// 
		/// If the deductible value is greater than 0, less than the policy and the DC changes:
		///		New Deductible = Policy - DC.
		///		DC is unchanged because the differece between policy and deductible will not change.
		///	
		/// If line one is true.. who cares what the credit value is.
		/// 
		/// If the DC value is changed:
		///		Deductible or Policy must remain unchanged.  All changes must be done to the one of the values.
		/// 
		/// A new DC value must be greater than zero and cannot make the DV negative in anyway.
		/// A DC of zero and a DV of zero is illegal, since the DV must have a value (default of 500).
		/// </summary>
		public static void ReconcileDeductibleValues(this ICoverageDoc doc)
		{
			// Each flag is true only when the value is strictly above 0, judged by
			// SysMath.CompareDoubles; zero and negative values both count as not greater.
			bool policyGreater = SysMath.CompareDoubles(doc.PolicyDeductible, 0).Equals(1);
			bool creditGreater = SysMath.CompareDoubles(doc.DeductibleCredit, 0).Equals(1);
			bool deductibleGreater = SysMath.CompareDoubles(doc.Deductible, 0).Equals(1);

			// With no policy deductible and no credit, the policy deductible simply follows the
			// deductible. For example, a deductible of 500 gives a policy deductible of 500.
			if (!policyGreater && !creditGreater)
			{
				doc.PolicyDeductible = doc.Deductible;
				return;
			}

			// With no policy deductible but a credit present, the policy deductible is rebuilt
			// from its parts. For example, a deductible of 400 and a credit of 100 give a policy
			// deductible of 500.
			if (!policyGreater && deductibleGreater)
			{
				doc.PolicyDeductible = doc.Deductible + doc.DeductibleCredit;
				doc.PolicyDeductible = SysMath.Round(doc.PolicyDeductible, 2);
				return;
			}

			// With no credit, the deductible is clamped so it never exceeds the policy deductible,
			// and the credit is then taken as the gap. For example, a policy of 500 and a
			// deductible of 300 give a credit of 200.
			if (policyGreater && !creditGreater)
			{
				if (!deductibleGreater)
				{
					doc.Deductible = doc.PolicyDeductible;
				}
				else if (doc.PolicyDeductible < doc.Deductible)
				{
					doc.Deductible = doc.PolicyDeductible;
				}

				doc.DeductibleCredit = doc.PolicyDeductible - doc.Deductible;
				doc.DeductibleCredit = SysMath.Round(doc.DeductibleCredit, 2);
			}
			else if (policyGreater)
            {
				doc.Deductible = doc.PolicyDeductible - doc.DeductibleCredit;
				doc.Deductible = SysMath.Round(doc.Deductible, 2);
				doc.Deductible = SysMath.AtLeastZero(doc.Deductible);
			}
		}

		/// <summary>
		/// Given the deductible ID, this function sets the deductible ID and Credit within the doc.
		/// </summary>
		/// <param name="doc">The coverage doc to make the change on.</param>
		/// <param name="id">The ID of the deductible that is to be shared.</param>
		public static void SetSharedDeductibleRefID(this ICoverageDoc doc, int id)
		{
			doc.SharedDeductibleRefID = id;
			// Sharing a deductible (an ID above 0) drops any credit. An ID of 0 or below keeps the
			// existing credit.
			if (doc.SharedDeductibleRefID > 0)
			{
				doc.DeductibleCredit = 0;
			}
		}

		/// <summary>
		/// Given the doc, this function creates a pristine deductible credit value.  It is used
		/// for the UI in many places.
		/// </summary>
		/// <param name="doc">The coverage doc to read the values from.</param>
		/// <returns>The kosher deductible credit.</returns>
		public static double GetEffectiveDeductibleCredit(this ICoverageDoc doc)
		{
			// The credit is worked out from the two deductibles and never goes below 0. For
			// example, a policy of 500 and a deductible of 400 give 100, and a deductible above
			// the policy gives 0.
			double newValue = doc.PolicyDeductible - doc.Deductible;
			newValue = SysMath.Round(newValue, 2);
			newValue = SysMath.AtLeastZero(newValue);
			return newValue;
		}
	}
}
