/*
 * Extension methods on ICovLossInfoDoc that copy coverage and loss information from one document
 * onto another, switch the claim and policy numbers between dashed and undashed forms when
 * formatting is on, classify the policy and loss type, keep the roof-replacement fields
 * consistent, and add up loss-recap figures. Most totals walk Coverages.Items and sum a rounded
 * value read from each item's LossRecapData. Where a nullable CovBaseType is taken, null means
 * every coverage. Several totals also add a loss-of-use amount held on the coverages document,
 * once and outside any type filter. The methods keep no state of their own and read or write the
 * passed document directly.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.ProjDoc;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class CovLossInfoDocExtensions
    {
        /// <summary>
        /// Scalar properties are assigned straight across. TOL, Forms, DeductChoices, Coverages and
        /// CombinedCoverages are copied through their own CopyTo into the objects dest already
        /// holds, so dest keeps its own instances of those rather than taking source's. Properties
        /// not named here are left as they were on dest.
        /// </summary>
        public static void CopyTo(this ICovLossInfoDoc source, ICovLossInfoDoc dest)
        {
            dest.Claim = source.Claim;
            dest.Policy = source.Policy;
            dest.Catastrophe = source.Catastrophe;
            dest.AdjustingFieldOffice = source.AdjustingFieldOffice;
            dest.CoverageNotes = source.CoverageNotes;
            source.TOL.CopyTo(dest.TOL);
            dest.PolicyType = source.PolicyType;
            dest.DontApplyCoinsurance = source.DontApplyCoinsurance;
            dest.PolicyStart = source.PolicyStart;
            dest.PolicyEnd = source.PolicyEnd;
            dest.DateInitCoverage = source.DateInitCoverage;
            source.Forms.CopyTo(dest.Forms);
            dest.Mortgagee = source.Mortgagee;
            dest.ScopeType = source.ScopeType;

            dest.OLD_IsCommercial = source.OLD_IsCommercial;
            dest.ApplyDeductibleAcrossAllCoveragesUI = source.ApplyDeductibleAcrossAllCoveragesUI;
            dest.OLD_OverallDeductible = source.OLD_OverallDeductible;
            dest.BlockModificationOfTOL = source.BlockModificationOfTOL;
            dest.BlockModificationOfDeductible = source.BlockModificationOfDeductible;
            dest.WaterLossCatType = source.WaterLossCatType;
            dest.WaterLossClassType = source.WaterLossClassType;

            dest.ApplyFactor = source.ApplyFactor;
            dest.Factor = source.Factor;
            dest.FactorItemFilter = source.FactorItemFilter;
            dest.FactorItemFilterName = source.FactorItemFilterName;
            dest.FactorType = source.FactorType;

            dest.RoofDamageType = source.RoofDamageType;
            dest.RoofType = source.RoofType;
            dest.RoofAge = source.RoofAge;
            dest.FullRoofReplacement = source.FullRoofReplacement;
            dest.FullWoodFlooringReplacement = source.FullWoodFlooringReplacement;
            dest.FullHVACComponentReplacement = source.FullHVACComponentReplacement;
            dest.FullFencingReplacement = source.FullFencingReplacement;
            dest.FullSidingReplacement = source.FullSidingReplacement;
            dest.PaidBillOnly = source.PaidBillOnly;
            dest.Waiver = source.Waiver;
            dest.JobStatus = source.JobStatus;
            source.DeductChoices.CopyTo(dest.DeductChoices);
            dest.CommercialPenaltyAfterDeduct = source.CommercialPenaltyAfterDeduct;
            dest.CollapseOldTOLOnPrint = source.CollapseOldTOLOnPrint;
            dest.StatementOfLossTotalClaim = source.StatementOfLossTotalClaim;
            dest.StatementOfLossTotalLoss = source.StatementOfLossTotalLoss;
            dest.StatementOfLossTotalRecDeprec = source.StatementOfLossTotalRecDeprec;
            dest.IsTotalLoss = source.IsTotalLoss;

            source.Coverages.CopyTo(dest.Coverages);
            source.CombinedCoverages.CopyTo(dest.CombinedCoverages);
        }

        /// <summary>
        /// With formatting on, every dash is stripped, so "12-3456-789" comes back as "123456789",
        /// the form SetClaimUnformatted expects. With it off, the stored text is returned
        /// unchanged.
        /// </summary>
        public static string GetClaimUnformatted(this ICovLossInfoDoc self, bool formatFeatureOn)
        {
            if (formatFeatureOn)
            {
                return self.Claim.Replace("-", "");
            }
            else
            {
                return self.Claim; //as is.
            }
        }

        /// <summary>
        /// Inserts dashes by length when formatting is on. Lengths of 2 or less and above 9 are
        /// stored unchanged. The claim must not be null here, since its Length is read.
        /// </summary>
        public static void SetClaimUnformatted(this ICovLossInfoDoc self, bool formatFeatureOn, string claim)
        {
            if (formatFeatureOn)
            {
                int length = claim.Length;
                if (length > 9)
                {
                    self.Claim = claim;
                }
                else if (length <= 2)
                {
                    self.Claim = claim;
                }
                else if (length <= 6)
                {
                    // For 3 to 6 characters, one dash goes after the first two, e.g. "123456"
                    // becomes "12-3456".
                    self.Claim = claim.Substring(0, 2) + "-" + claim.Substring(2);
                }
                else
                {
                    // For 7 to 9 characters, dashes go after the second and sixth, e.g. "1234567"
                    // becomes "12-3456-7" and "123456789" becomes "12-3456-789".
                    self.Claim = claim.Substring(0, 2) + "-" + claim.Substring(2, 4) + "-" + claim.Substring(6);
                }
            }
            else
            {
                self.Claim = claim;
            }
        }

        /// <summary>
        /// Strips all dashes when formatting is on, undoing the 2-2-4-1 layout that
        /// SetPolicyUnformatted builds.
        /// </summary>
        public static string GetPolicyUnformatted(this ICovLossInfoDoc self, bool formatFeatureOn)
        {
            if (formatFeatureOn)
            {
                return self.Policy.Replace("-", "");
            }
            else
            {
                return self.Policy; //as is.
            }
        }

        public static void SetPolicyUnformatted(this ICovLossInfoDoc self, bool formatFeatureOn, string policy)
        {
            if (formatFeatureOn)
            {
                // Only a value of exactly 9 characters is dashed. Any other length, including an
                // already dashed 12-character value, is stored as given.
                if (policy.Length != 9)
                {
                    self.Policy = policy;
                }
                else
                {
                    // Splits the value as 2-2-4-1: "123456789" becomes "12-34-5678-9".
                    self.Policy = policy.Substring(0, 2) + "-" + policy.Substring(2, 2) + "-" + policy.Substring(4, 4) + "-" + policy.Substring(8, 1);
                }
            }
            else
            {
                self.Policy = policy; //as is.
            }
        }

        /// <summary>
        /// True for the Commercial, GeneralProperty and RCBAP policy types, and false for every
        /// other value.
        /// </summary>
        public static bool IsCommercialTypePolicy(this ICovLossInfoDoc self)
        {
            if (self.PolicyType == PolicyTypeEnum.Commercial ||
                self.PolicyType == PolicyTypeEnum.GeneralProperty ||
                self.PolicyType == PolicyTypeEnum.RCBAP)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool IsCommercialCP(this ICovLossInfoDoc self)
        {
            // The && short-circuits, so Forms is consulted only for the three commercial-type
            // policies.
            return self.IsCommercialTypePolicy() && self.Forms.StartsWithCP();
        }

        /// <summary>
        /// Only reports whether the change would drop coverage; nothing is deleted here. It is true
        /// only when all three hold: a FemaFlood project, a current type of Dwelling, and a
        /// proposed type other than Dwelling.
        /// </summary>
        public static bool GetChangingPolicyTypeWillCauseCoverageToBeDeleted(this ICovLossInfoDoc self, ProjectType projectType, PolicyTypeEnum proposedPolicyType)
        {
            //This rule only applies to Fema Flood projects.
            if (projectType != ProjectType.FemaFlood)
            {
                return false;
            }

            //Only from dwelling does the rule apply
            if (self.PolicyType != PolicyTypeEnum.Dwelling)
            {
                return false;
            }

            //The rule applies for all except when we stay in dwelling
            if (proposedPolicyType == PolicyTypeEnum.Dwelling)
            {
                return false;
            }

            return true;
        }

        public static bool TypeOfLossIsFlood(this ICovLossInfoDoc self)
        {
            // A case-insensitive substring test on the TOL code, so any code containing "flood" in
            // any casing matches, not only an exact code.
            return self.TOL.Code.ToUpper().Contains("FLOOD");
        }

        /// <summary>
        /// GeneralProperty sets every main coverage to ACV, while Dwelling and RCBAP set them to
        /// RCV. Any other policy type leaves ApplyTo as it is.
        /// </summary>
        public static void SetApplyToBasedOnFemaFloodPolicyType(this ICovLossInfoDoc self)
        {
            var policyType = self.PolicyType;

            switch (policyType)
            {
                case PolicyTypeEnum.GeneralProperty:
                    self.ChangeApplyToOnMainCoverages(CovApplyTo.ACV);
                    break;

                case PolicyTypeEnum.Dwelling:
                case PolicyTypeEnum.RCBAP:
                    self.ChangeApplyToOnMainCoverages(CovApplyTo.RCV);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Touches only Coverages.Items; CombinedCoverages is not changed.
        /// </summary>
        private static void ChangeApplyToOnMainCoverages(this ICovLossInfoDoc self, CovApplyTo applyTo)
        {
            foreach (var covItem in self.Coverages.Items)
            {
                covItem.ApplyTo = applyTo;
            }
        }

        public static void FixRoofDamageTypeIfNeeded(this ICovLossInfoDoc self, bool isAvailRoofingReplacementInfo, bool isAvailPartialRoofReplacement)
        {
            // When partial roof replacement is available, any RoofDamageType, Unknown included, is
            // left untouched and the rules below are skipped.
            if (isAvailPartialRoofReplacement) return;

            if (isAvailRoofingReplacementInfo)//if the roof damage type field is available, then it cannot be UNKNOWN. It must be None instead.
            {
                if (self.RoofDamageType == RoofReplacementType.Unknown)//if it is unknown, change to none.
                {
                    self.RoofDamageType = RoofReplacementType.None;
                }
            }
            else //the field is unavailable. It cannot be not UNKNOWN. It must be UNKNOWN.
            {
                if (self.RoofDamageType != RoofReplacementType.Unknown)
                {
                    self.RoofDamageType = RoofReplacementType.Unknown;
                }
            }
        }

        /// <summary>
        /// FullRoofReplacement overrides RoofDamageType: while the flag is set, TotalReplacement is
        /// reported whatever damage type is stored.
        /// </summary>
        public static RoofReplacementType GetLossReportingRoofReplaceState(this ICovLossInfoDoc self)
        {
            if (self.FullRoofReplacement)
            {
                return RoofReplacementType.TotalReplacement;
            }
            else
            {
                return self.RoofDamageType;
            }
        }

        /// <summary>
        /// Writes both fields together so the getter returns the same value back. Any value other
        /// than TotalReplacement clears FullRoofReplacement.
        /// </summary>
        public static void SetLossReportingRoofReplaceState(this ICovLossInfoDoc self, RoofReplacementType value)
        {
            self.FullRoofReplacement = value == RoofReplacementType.TotalReplacement;
            self.RoofDamageType = value;
        }

        public static int CovCount(this ICovLossInfoDoc self)
        {
            return self.Coverages.Items.Count;
        }

        /// <summary>
        /// Adds each deductible once. A coverage with SharedDeductibleRefID above zero is
        /// represented by the first item in the whole list carrying that ref ID, searched without
        /// the covType filter. That representative's ID goes into deductIDs so later sharers are
        /// skipped. Example: A (ID 1, ref 5, 500), B (ID 2, ref 5, 500) and C (ID 3, ref 0, 250)
        /// give 500 from A, nothing from B and 250 from C, for a total of 750.
        /// </summary>
        public static double GetSummedDeductible(this ICovLossInfoDoc self, CovBaseType? covType)
        {
            double summedDeduct = 0;
            HashSet<int> deductIDs = new HashSet<int>();
            foreach (var coverageItem in self.Coverages.Items)
            {
                if (covType.HasValue && coverageItem.Type != covType) continue;

                if (coverageItem.SharedDeductibleRefID > 0)
                {
                    var sharedCov = self.Coverages.Items.FirstOrDefault(x => x.SharedDeductibleRefID == coverageItem.SharedDeductibleRefID);
                    if (sharedCov != null && !deductIDs.Contains(sharedCov.ID)) { summedDeduct += sharedCov.Deductible; deductIDs.Add(sharedCov.ID); }
                }
                else if (!deductIDs.Contains(coverageItem.ID)) { summedDeduct += coverageItem.Deductible; deductIDs.Add(coverageItem.ID); }
            }
            return summedDeduct;
        }

        public static double GetOverLimitsTotal(this ICovLossInfoDoc self)
        {
            return self.Coverages.Items.Sum(x => x.LossRecapData.GetRounded_OverLimits());
        }

        /// <summary>
        /// The type filter applies only to the items; Coverages.LossOfUseTotal is added once in
        /// full even when covType is given.
        /// </summary>
        public static double GetLossRecapRCLTotal(this ICovLossInfoDoc self, CovBaseType? covType)
        {
            return
                self.Coverages.Items
                    .Where(coverageItem => !covType.HasValue || coverageItem.Type == covType.Value)
                    .Sum(coverageItem => coverageItem.LossRecapData.GetRounded_RCL())
                + self.Coverages.LossOfUseTotal
                ;
        }

        /// <summary>
        /// This and the other covType-filtered totals below treat null as every coverage and,
        /// unlike the RCL total, add no loss-of-use amount.
        /// </summary>
        public static double GetLossRecapBettermentTotal(this ICovLossInfoDoc self, CovBaseType? covType)
        {
            return
                self.Coverages.Items
                    .Where(coverageItem => !covType.HasValue || coverageItem.Type == covType.Value)
                    .Sum(coverageItem => coverageItem.LossRecapData.GetRounded_BettermentDepr());
        }

        /// <summary>
        /// No type filter here: every coverage item is summed, and an empty list gives 0.
        /// </summary>
        public static double GetLossRecapRecoverableDepreciationTotal(this ICovLossInfoDoc self)
        {
            return self.Coverages.Items.Sum(x => x.LossRecapData.GetRecoverableDepreciation());
        }

        public static double GetLossRecapNonRecoverableDeprecationTotal(this ICovLossInfoDoc self)
        {
            return self.Coverages.Items.Sum(x => x.LossRecapData.GetRounded_NonRecDeprec());
        }

        public static double GetLossRecapDeductibleTotal(this ICovLossInfoDoc self, CovBaseType? covType)
        {
            return
                self.Coverages.Items
                    .Where(coverageItem => !covType.HasValue || coverageItem.Type == covType.Value)
                    .Sum(coverageItem => coverageItem.LossRecapData.GetRounded_DeductApplied());
        }

        public static double GetLossRecapACVLossTotal(this ICovLossInfoDoc self, CovBaseType? covType)
        {
            return
                self.Coverages.Items
                    .Where(coverageItem => !covType.HasValue || coverageItem.Type == covType.Value)
                    .Sum(coverageItem => coverageItem.LossRecapData.GetRounded_ACVLoss());
        }

        /// <summary>
        /// Prior payments, when requested, are added for each included item. The loss-of-use claim
        /// is added once after the loop and ignores covType. Example: ACV claims of 300 and 200,
        /// prior payments of 50 each, a loss-of-use claim of 100 and includePriorPayments true give
        /// 300+50+200+50+100 = 700.
        /// </summary>
        public static double GetLossRecapACVClaimTotal(this ICovLossInfoDoc self, CovBaseType? covType = null, bool includeLossOfUseClaim = true, bool includePriorPayments = false)
        {
            double result = 0;
            foreach (var coverageItem in self.Coverages.Items)
            {
                if (covType.HasValue && coverageItem.Type != covType.Value) continue;
                result += coverageItem.LossRecapData.GetRounded_ACVClaim();
                if (includePriorPayments) result += coverageItem.LossRecapData.GetRounded_PriorPayments();
            }
            if (includeLossOfUseClaim) result += self.Coverages.GetLossOfUseClaim();
            return result;
        }

        public static double GetLossRecapPotentialSupplementClaimTotal(this ICovLossInfoDoc self, CovBaseType? covType)
        {
            return self.Coverages.Items
                    .Where(coverageItem => !covType.HasValue || coverageItem.Type == covType.Value)
                    .Sum(coverageItem => coverageItem.LossRecapData.GetRounded_PotentialSupp());
        }

        /// <summary>
        /// Covers every coverage with no type filter, then adds the loss-of-use claim.
        /// </summary>
        public static double GetLossRecapRCClaimTotal(this ICovLossInfoDoc self)
        {
            return self.Coverages.Items.Sum(x => x.LossRecapData.GetRounded_RCVClaim()) + self.Coverages.GetLossOfUseClaim();
        }

        public static double GetLossRecapACVValuationTotal(this ICovLossInfoDoc self)
        {
            return self.Coverages.Items.Sum(x => x.LossRecapData.GetRounded_ValACV());
        }

        public static double GetLossRecapAdjustmentLossAmountTotal(this ICovLossInfoDoc self)
        {
            return self.Coverages.Items.Sum(x => x.LossRecapData.GetRounded_AdjLossAmt());
        }

        public static double GetLossRecapRCVValuationTotal(this ICovLossInfoDoc self)
        {
            return self.Coverages.Items.Sum(x => x.LossRecapData.GetRounded_ValRCV());
        }

        /// <summary>
        /// Unlike the overload above, covType is required here, and only coverages of that type are
        /// summed.
        /// </summary>
        public static double GetLossRecapRCVValuationTotal(this ICovLossInfoDoc self, CovBaseType covType)
        {
            return self.Coverages.Items.Where(x => x.Type == covType).Sum(x => x.LossRecapData.GetRounded_ValRCV());
        }

        /// <summary>
        /// Each coverage contributes the claim that matches the apply-to value reported by
        /// Coverages.GetApplyTo. Values outside RCV, ACV and BOTH add nothing. The loss-of-use
        /// claim is added once at the end.
        /// </summary>
        public static double GetLossRecapTotalNetClaimTotal(this ICovLossInfoDoc self)
        {
            double orig = 0;

            foreach (var coverage in self.Coverages.Items)
            {
                var lossRecapData = coverage.LossRecapData;
                var covApplyTo = self.Coverages.GetApplyTo(coverage);
                switch (covApplyTo)
                {
                    case CovApplyTo.RCV:
                        orig += lossRecapData.GetRounded_RCVClaim();
                        break;
                    case CovApplyTo.ACV:
                        orig += lossRecapData.GetRounded_ACVClaim();
                        break;
                    case CovApplyTo.BOTH:
                        // BOTH takes the larger of the two rounded claims: an ACV claim of 800 and
                        // an RCV claim of 1000 add 1000.
                        orig += lossRecapData.GetRounded_ACVClaim() > lossRecapData.GetRounded_RCVClaim() ? lossRecapData.GetRounded_ACVClaim() : lossRecapData.GetRounded_RCVClaim();
                        break;
                }
            }

            orig += self.Coverages.GetLossOfUseClaim();

            return orig;
        }

        /// <summary>
        /// Sums ProgressItem.Amount only over coverages whose progress item is checked. Unchecked
        /// items add nothing, and no coverages at all give 0.
        /// </summary>
        public static double GetProgressReportCheckedValuesTotal(this ICovLossInfoDoc self)
        {
            return self.Coverages
                .Items
                .Where(x => x.ProgressItem.Checked)
                .Sum(x => x.ProgressItem.Amount);
        }

        /// <summary>
        /// Claims shorter than 8 characters give an empty string. Otherwise the result is the text
        /// before the first dash ("12345678-001" gives "12345678"), or the first 8 characters when
        /// there is no dash ("12345678001" gives "12345678").
        /// </summary>
        public static string GetClaimMemberNum(this ICovLossInfoDoc self)
        {
            if (self.Claim.Length < 8)
                return "";

            string claimValue = self.Claim;
            int dashIndex = claimValue.IndexOf('-');
            if (dashIndex >= 0)
                return claimValue.Substring(0, dashIndex); //member number is before the dash.
            else
                return claimValue.Substring(0, 8); //member number is first 8 digits if there is no dash (the claim number is XXXXXXXXDDD, disaster number is DDD).
        }

        /// <summary>
        /// Returns the three characters after the first dash, or characters 8 to 10 when there is
        /// no dash. An empty string is returned when too few characters remain.
        /// </summary>
        public static string GetClaimLRNum(this ICovLossInfoDoc self)
        {
            string claimValue = self.Claim;
            int dashIndex = claimValue.IndexOf('-');
            if (dashIndex >= 0)//if there is a dash
            {
                // Length minus dashIndex counts the dash plus what follows it, so at least 4 means
                // three characters after it: "12345678-001" gives "001".
                if (claimValue.Length - dashIndex >= 4) //lr num is the three characters after the dash
                    return claimValue.Substring(dashIndex + 1, 3);
                else
                    return "";
            }
            else //if there is no dash, the claim number is XXXXXXXXDDD, and disaster number is DDD.(and the LR number is NA)
            {
                // Eleven characters are needed to reach positions 8 to 10: "12345678001" gives
                // "001".
                if (claimValue.Length < 11)
                    return "";
                else
                    return claimValue.Substring(8, 3);
            }
        }
    }
}
