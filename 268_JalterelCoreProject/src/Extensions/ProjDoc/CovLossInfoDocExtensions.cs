using System;
using System.Linq;

using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
	/// <summary>
	/// Loss recap totals add up each coverage's already rounded figure, so a total is a sum of
	/// rounded values rather than a rounded sum. A null covType includes every coverage.
	/// </summary>
	public static class CovLossInfoDocExtensions {
		/// <summary>
		///Gets Claim's updated value based on if format feature on
		/// </summary>
		/// <param name="self"></param>
		/// <param name="formatFeatureOn"></param>
		/// <returns></returns>
		public static string GetClaimUnformatted(this ICovLossInfoDoc self, bool formatFeatureOn) => formatFeatureOn ? self.Claim.Replace("-", "") : self.Claim;

		/// <summary>
		///Gets Policy's updated value based on if format feature on
		/// </summary>
		/// <param name="self"></param>
		/// <param name="formatFeatureOn"></param>
		/// <returns></returns>
		public static string GetPolicyUnformatted(this ICovLossInfoDoc self, bool formatFeatureOn) => formatFeatureOn ? self.Policy.Replace("-", "") : self.Policy;

		/// <summary>
		/// Checks if policy type is commercial
		/// </summary>
		/// <param name="self"></param>
		/// <returns></returns>
		public static bool IsCommercialTypePolicy(this ICovLossInfoDoc self) => self.PolicyType == PolicyTypeEnum.Commercial 
																			 || self.PolicyType == PolicyTypeEnum.GeneralProperty 
																			 || self.PolicyType == PolicyTypeEnum.RCBAP;

		/// <summary>
		/// Checks if policy indicates commercial type and a form name starts with CP
		/// </summary>
		/// <param name="self"></param>
		/// <returns></returns>
		public static bool IsCommercialCP(this ICovLossInfoDoc self) => self.IsCommercialTypePolicy() && self.Forms.StartsWithCP();
		
		/// <summary>
		/// Validates if roof damage type should be reset
		/// </summary>
		/// <param name="self"></param>
		/// <param name="isAvailRoofingReplacementInfo">True when roofing replacement info is available</param>
		/// <param name="isAvailPartialRoofReplacement">True when partial roof replacement info is available</param>
		public static void FixRoofDamageTypeIfNeeded(this ICovLossInfoDoc self, bool isAvailRoofingReplacementInfo, bool isAvailPartialRoofReplacement) {
			// When partial roof replacement info is available, RoofDamageType is left as it is in
			// every case.
			if (isAvailPartialRoofReplacement) {
				return;
			}

			// With replacement info available, only Unknown is changed, and it becomes None.
			// Without it, any other value is reset to Unknown.
			if (isAvailRoofingReplacementInfo) {
				if (self.RoofDamageType == RoofReplacementType.Unknown) {
					self.RoofDamageType = RoofReplacementType.None;
				}
			} else {
				if (self.RoofDamageType != RoofReplacementType.Unknown) {
					self.RoofDamageType = RoofReplacementType.Unknown;
				}
			}
		}
		
		/// <summary>
		/// gets the FullRoofReplacement value
		/// </summary>
		/// <param name="self"></param>
		/// <returns></returns>
		public static RoofReplacementType GetLossReportingRoofReplaceState(this ICovLossInfoDoc self) {
			// FullRoofReplacement takes precedence over RoofDamageType. When the flag is set,
			// TotalReplacement is reported whatever RoofDamageType holds.
			if (self.FullRoofReplacement) {
				return RoofReplacementType.TotalReplacement;
			}
			return self.RoofDamageType;
		}

		/// <summary>
		/// Sets both FullRoofReplacement and RoofDamageType values
		/// </summary>
		/// <param name="self"></param>
		/// <param name="value"></param>
		public static void SetLossReportingRoofReplaceState(this ICovLossInfoDoc self, RoofReplacementType value) {
			// The flag is true only for TotalReplacement, and any other value clears it. Reading
			// the state back through GetLossReportingRoofReplaceState therefore returns the value
			// just set.
			self.FullRoofReplacement = value == RoofReplacementType.TotalReplacement;
			self.RoofDamageType = value;
		}

		#region LossRecap Utilities

		/// <summary>
		/// Gets total count of coverage line items
		/// </summary>
		/// <param name="self"></param>
		/// <returns></returns>
		public static int CovCount(this ICovLossInfoDoc self) => self.Coverages.Items.Count;
		
		/// <summary>
		/// Sums up all of the Over Limits for all of the Coverages.
		/// </summary>
		/// <param name="self"></param>
		/// <returns></returns>
		public static double GetOverLimitsTotal(this ICovLossInfoDoc self) => self.Coverages.Items.Sum(x => x.LossRecapData.GetRounded_OverLimits());

		/// <summary>
		/// Gets total sum of each coverage including Loss of Use that is rounded from LossRecapData.GetRounded_RCL in the Coverages.Items, optionally filter by coverage type
		/// </summary>
		/// <param name="self">Project doc instance</param>
		/// <param name="covType">base coverage type</param>
		/// <returns>Total sum of each covergare</returns>
		public static double GetLossRecapRCLTotal(this ICovLossInfoDoc self, CovBaseType? covType) {
			var total = self.Coverages.Items
							.Where(coverageItem => !covType.HasValue || (coverageItem.Type == covType.Value))
							.Sum(coverageItem => coverageItem.LossRecapData.GetRounded_RCL());
			// LossOfUseTotal is added uncapped and regardless of covType, so a total filtered by
			// type still includes the full loss of use amount. The ACV claim total instead uses
			// the value capped at the limit.
			total += self.Coverages.LossOfUseTotal;
			return total;
		}
		/// <summary>
		/// Gets total sum of each coverage Betterment that is rounded from LossRecapData.GetRounded_BettermentDepr in the Coverages.Items, optionally filter by coverage type
		/// </summary>
		/// <param name="self">Project doc instance</param>
		/// <param name="covType">base coverage type</param>
		/// <returns>Total sum of each covergare</returns>
		public static double GetLossRecapBettermentTotal(this ICovLossInfoDoc self, CovBaseType? covType) => 
							self.Coverages.Items
							.Where(coverageItem => !covType.HasValue || (coverageItem.Type == covType.Value))
							.Sum(coverageItem => coverageItem.LossRecapData.GetRounded_BettermentDepr());

		/// <summary>
		/// Gets total sum of all Recoverable amounts in the Coverages.
		/// </summary>
		/// <param name="self"></param>
		/// <returns>Total sum of recoverable amounts</returns>
		public static double GetLossRecapRecoverableDepreciationTotal(this ICovLossInfoDoc self) =>
			self.Coverages.Items.Sum(x => x.LossRecapData.GetRecoverableDepreciation());

		/// <summary>
		/// Gets total sum of all NonRecDeprec amounts in the Coverages.
		/// </summary>
		/// <param name="self"></param>
		/// <returns>Total sum of nonRecDeprec amounts</returns>
		public static double GetLossRecapNonRecoverableDeprecationTotal(this ICovLossInfoDoc self) =>
			self.Coverages.Items.Sum(x => x.LossRecapData.GetRounded_NonRecDeprec());
		
		/// <summary>
		/// Gets total sum of each coverage applied deductible that is rounded from LossRecapData.GetRounded_DeductApplied in the Coverages.Items, optionally filter by coverage type
		/// </summary>
		/// <param name="self"></param>
		/// <param name="covType">base coverage type</param>
		/// <returns>Total sum of each covergare</returns>
		public static double GetLossRecapDeductibleTotal(this ICovLossInfoDoc self, CovBaseType? covType) 
					=> self.Coverages.Items
							.Where(coverageItem => !covType.HasValue || (coverageItem.Type == covType.Value))
							.Sum(coverageItem => coverageItem.LossRecapData.GetRounded_DeductApplied());
		/// <summary>
		/// Gets total sum of each coverage acvLoss that is rounded from LossRecapData.GetRounded_ACVLoss in the Coverages.Items, optionally filter by coverage type
		/// </summary>
		/// <param name="self"></param>
		/// <param name="covType">base coverage type</param>
		/// <returns>Total sum of each covergare</returns>
		public static double GetLossRecapACVLossTotal(this ICovLossInfoDoc self, CovBaseType? covType) 
					=> self.Coverages.Items
							.Where(coverageItem => !covType.HasValue || (coverageItem.Type == covType.Value))
							.Sum(coverageItem => coverageItem.LossRecapData.GetRounded_ACVLoss());
		
		/// <summary>
		/// Sums up the GetRounded_ACVClaim plus possibly GetRounded_PriorPayments for all of the Coverages.
		/// </summary>
		/// <param name="self"></param>
		/// <param name="covType"></param>
		/// <param name="includeLossOfUseClaim"></param>
		/// <param name="includePriorPayments"></param>
		/// <returns></returns>
		public static double GetLossRecapACVClaimTotal(this ICovLossInfoDoc self, CovBaseType? covType = null, bool includeLossOfUseClaim = true, bool includePriorPayments = false) {
			var total = 0.0;
			foreach (var coverageItem in self.Coverages.Items) {
				if (covType.HasValue && coverageItem.Type != covType.Value) {
					continue;
				}
				total += coverageItem.LossRecapData.GetRounded_ACVClaim();
				if (includePriorPayments) {
                    // Prior payments are added only for coverages that pass the type filter.
                    total += coverageItem.LossRecapData.GetRounded_PriorPayments();
                }
			}

			// The loss of use claim is capped at its limit and is not filtered by covType. It is
			// added whenever includeLossOfUseClaim is true, even when a coverage type is given.
			if (includeLossOfUseClaim) {
				total += self.Coverages.GetLossOfUseClaim();
			}
			return total;
		}
		/// <summary>
		/// Gets total sum of each coverage AdjustmentLoss amount that is rounded from LossRecapData.GetRounded_AdjLossAmt in the Coverages.Items
		/// </summary>
		/// <param name="self"></param>
		/// <returns>Total sum of each covergare</returns>
		public static double GetLossRecapAdjustmentLossAmountTotal(this ICovLossInfoDoc self) => self.Coverages.Items.Sum(x => x.LossRecapData.GetRounded_AdjLossAmt());
		#endregion
	}
}
