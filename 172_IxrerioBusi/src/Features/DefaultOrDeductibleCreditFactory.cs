/*
 * Picks the deductible feature mode from availability checks. DeductibleForLossPrice takes
 * precedence: when it is present, the flag alone chooses between credit-with-available and
 * Default, and xm8DeductibleCredit is never consulted. Without either feature, Default is
 * returned.
 */
using System;
using Jalterel.Core.Project;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace Ixrerio.Busi.Features {
	public class DefaultOrDeductibleCreditFactory : IDeductibleFeaturesFactory {
		public DeductibleFeatures MakeDeductibleFeatures(Func<AvailableEnum, bool> isAvail, bool showAvailableDeductibleCredit) {
			if (isAvail(AvailableEnum.DeductibleForLossPrice)) {
				if (showAvailableDeductibleCredit) {
					return DeductibleFeatures.DeductibleCreditWithAvailable;
				} else {
					return DeductibleFeatures.Default;
				}
			} else if (isAvail(AvailableEnum.xm8DeductibleCredit)) {
				return DeductibleFeatures.DeductibleCredit;
			} else {
				return DeductibleFeatures.Default;
			}
		}
	}
}
