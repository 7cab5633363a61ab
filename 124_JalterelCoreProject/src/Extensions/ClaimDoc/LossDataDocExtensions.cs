/*
 * Copies loss-data amounts and provides rounded access to them. Every money field has a
 * GetRounded_ and SetRounded_ pair that passes the value through SysMath.Round to DECIMAL_PLACES
 * places. CopyTo reads through the getters and writes through the setters, and the two derived
 * totals are built from the same rounded getters. Values stored by the setters and values read by
 * the getters are therefore at two decimal places, however the raw property was set.
 */
using System;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class LossDataDocExtensions
    {
        public static void CopyTo(this ILossDataDoc source, ILossDataDoc dest)
        {
            // Going through the rounded pair means dest receives two-place amounts even if
            // source's raw properties hold more precision.
            dest.SetRounded_RCL(source.GetRounded_RCL());
            dest.SetRounded_BettermentDepr(source.GetRounded_BettermentDepr());
            dest.SetRounded_ACVLoss(source.GetRounded_ACVLoss());
            dest.SetRounded_NonRecDeprec(source.GetRounded_NonRecDeprec());
            dest.SetRounded_DeductApplied(source.GetRounded_DeductApplied());
            // InsCarried, Coinsurance and CoinsuranceFormula have no rounded pair and are copied
            // raw.
            dest.InsCarried = source.InsCarried;
            dest.SetRounded_RCVInsCarried(source.GetRounded_RCVInsCarried());
            dest.SetRounded_ACVInsCarried(source.GetRounded_ACVInsCarried());
            dest.SetRounded_AdjLossAmt(source.GetRounded_AdjLossAmt());
            dest.SetRounded_PotentialSupp(source.GetRounded_PotentialSupp());
            dest.SetRounded_Total(source.GetRounded_Total());
            dest.SetRounded_ACVClaim(source.GetRounded_ACVClaim());
            dest.SetRounded_RCVClaim(source.GetRounded_RCVClaim());
            dest.SetRounded_ValACV(source.GetRounded_ValACV());
            dest.SetRounded_ValRCV(source.GetRounded_ValRCV());
            dest.SetRounded_Salvage(source.GetRounded_Salvage());
            dest.SetRounded_DirectReplacement(source.GetRounded_DirectReplacement());
            dest.SetRounded_PriorPayments(source.GetRounded_PriorPayments());
            dest.Coinsurance = source.Coinsurance;
            dest.CoinsuranceFormula = source.CoinsuranceFormula;
            dest.SetRounded_OverLimits(source.GetRounded_OverLimits());
        }

        /// <summary>
        /// Adds the rounded potential supplement to the rounded ACV loss, without rounding the sum
        /// again; for example 250.00 + 1000.25 gives 1250.25.
        /// </summary>
        public static double APP_Total(this ILossDataDoc self)
        {
            return self.GetRounded_PotentialSupp() + self.GetRounded_ACVLoss();
        }

        public static double GetRecoverableDepreciation(this ILossDataDoc self)
        {
            // Recoverable depreciation is betterment depreciation minus non-recoverable
            // depreciation, floored at zero: 500.00 − 120.50 gives 379.50, while 500.00 − 600.00
            // would be −100.00 and becomes 0.
            return SysMath.Round(Math.Max(self.GetRounded_BettermentDepr() - self.GetRounded_NonRecDeprec(), 0), DECIMAL_PLACES);
        }

        #region GetsAndSetters
        /// <summary>
        /// Rounds on read, so callers get two places even when RCL was set directly on the property
        /// rather than through the setter.
        /// </summary>
        public static double GetRounded_RCL(this ILossDataDoc self)
        {
            return SysMath.Round(self.RCL, DECIMAL_PLACES);
        }
        /// <summary>
        /// Rounds on write, so the stored RCL holds at most two decimal places; the remaining pairs
        /// below follow the same pattern for their own property.
        /// </summary>
        public static void SetRounded_RCL(this ILossDataDoc self, double value)
        {
            self.RCL = SysMath.Round(value, DECIMAL_PLACES);
        }

        public static double GetRounded_BettermentDepr(this ILossDataDoc self)
        {
            return SysMath.Round(self.BettermentDepr, DECIMAL_PLACES);
        }
        public static void SetRounded_BettermentDepr(this ILossDataDoc self, double value)
        {
            self.BettermentDepr = SysMath.Round(value, DECIMAL_PLACES);
        }

        public static double GetRounded_ACVLoss(this ILossDataDoc self)
        {
            return SysMath.Round(self.ACVLoss, DECIMAL_PLACES);
        }
        public static void SetRounded_ACVLoss(this ILossDataDoc self, double value)
        {
            self.ACVLoss = SysMath.Round(value, DECIMAL_PLACES);
        }

        public static double GetRounded_NonRecDeprec(this ILossDataDoc self)
        {
            return SysMath.Round(self.NonRecDeprec, DECIMAL_PLACES);
        }
        public static void SetRounded_NonRecDeprec(this ILossDataDoc self, double value)
        {
            self.NonRecDeprec = SysMath.Round(value, DECIMAL_PLACES);
        }

        public static double GetRounded_DeductApplied(this ILossDataDoc self)
        {
            return SysMath.Round(self.DeductApplied, DECIMAL_PLACES);
        }
        public static void SetRounded_DeductApplied(this ILossDataDoc self, double value)
        {
            self.DeductApplied = SysMath.Round(value, DECIMAL_PLACES);
        }

        public static double GetRounded_RCVInsCarried(this ILossDataDoc self)
        {
            return SysMath.Round(self.RCVInsCarried, DECIMAL_PLACES);
        }
        public static void SetRounded_RCVInsCarried(this ILossDataDoc self, double value)
        {
            self.RCVInsCarried = SysMath.Round(value, DECIMAL_PLACES);
        }

        public static double GetRounded_ACVInsCarried(this ILossDataDoc self)
        {
            return SysMath.Round(self.ACVInsCarried, DECIMAL_PLACES);
        }
        public static void SetRounded_ACVInsCarried(this ILossDataDoc self, double value)
        {
            self.ACVInsCarried = SysMath.Round(value, DECIMAL_PLACES);
        }

        public static double GetRounded_AdjLossAmt(this ILossDataDoc self)
        {
            return SysMath.Round(self.AdjLossAmt, DECIMAL_PLACES);
        }
        public static void SetRounded_AdjLossAmt(this ILossDataDoc self, double value)
        {
            self.AdjLossAmt = SysMath.Round(value, DECIMAL_PLACES);
        }

        public static double GetRounded_PotentialSupp(this ILossDataDoc self)
        {
            return SysMath.Round(self.PotentialSupp, DECIMAL_PLACES);
        }
        public static void SetRounded_PotentialSupp(this ILossDataDoc self, double value)
        {
            self.PotentialSupp = SysMath.Round(value, DECIMAL_PLACES);
        }

        public static double GetRounded_Total(this ILossDataDoc self)
        {
            return SysMath.Round(self.Total, DECIMAL_PLACES);
        }
        public static void SetRounded_Total(this ILossDataDoc self, double value)
        {
            self.Total = SysMath.Round(value, DECIMAL_PLACES);
        }

        public static double GetRounded_ACVClaim(this ILossDataDoc self)
        {
            return SysMath.Round(self.ACVClaim, DECIMAL_PLACES);
        }
        public static void SetRounded_ACVClaim(this ILossDataDoc self, double value)
        {
            self.ACVClaim = SysMath.Round(value, DECIMAL_PLACES);
        }

        public static double GetRounded_RCVClaim(this ILossDataDoc self)
        {
            return SysMath.Round(self.RCVClaim, DECIMAL_PLACES);
        }
        public static void SetRounded_RCVClaim(this ILossDataDoc self, double value)
        {
            self.RCVClaim = SysMath.Round(value, DECIMAL_PLACES);
        }

        public static double GetRounded_ValACV(this ILossDataDoc self)
        {
            return SysMath.Round(self.ValACV, DECIMAL_PLACES);
        }
        public static void SetRounded_ValACV(this ILossDataDoc self, double value)
        {
            self.ValACV = SysMath.Round(value, DECIMAL_PLACES);
        }

        public static double GetRounded_ValRCV(this ILossDataDoc self)
        {
            return SysMath.Round(self.ValRCV, DECIMAL_PLACES);
        }
        public static void SetRounded_ValRCV(this ILossDataDoc self, double value)
        {
            self.ValRCV = SysMath.Round(value, DECIMAL_PLACES);
        }

        public static double GetRounded_Salvage(this ILossDataDoc self)
        {
            return SysMath.Round(self.Salvage, DECIMAL_PLACES);
        }
        public static void SetRounded_Salvage(this ILossDataDoc self, double value)
        {
            self.Salvage = SysMath.Round(value, DECIMAL_PLACES);
        }

        public static double GetRounded_DirectReplacement(this ILossDataDoc self)
        {
            return SysMath.Round(self.DirectReplacement, DECIMAL_PLACES);
        }
        public static void SetRounded_DirectReplacement(this ILossDataDoc self, double value)
        {
            self.DirectReplacement = SysMath.Round(value, DECIMAL_PLACES);
        }

        public static double GetRounded_PriorPayments(this ILossDataDoc self)
        {
            return SysMath.Round(self.PriorPayments, DECIMAL_PLACES);
        }
        public static void SetRounded_PriorPayments(this ILossDataDoc self, double value)
        {
            self.PriorPayments = SysMath.Round(value, DECIMAL_PLACES);
        }

        public static double GetRounded_OverLimits(this ILossDataDoc self)
        {
            return SysMath.Round(self.OverLimits, DECIMAL_PLACES);
        }
        public static void SetRounded_OverLimits(this ILossDataDoc self, double value)
        {
            self.OverLimits = SysMath.Round(value, DECIMAL_PLACES);
        }
        #endregion

        #region Statics
        /// <summary>
        /// Shared by every rounding getter and setter and by GetRecoverableDepreciation; changing
        /// it changes the precision of all amounts stored and read through this class.
        /// </summary>
        static int DECIMAL_PLACES = 2;
        #endregion
    }
}
