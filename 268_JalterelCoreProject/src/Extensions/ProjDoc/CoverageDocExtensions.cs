namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using System.Diagnostics.CodeAnalysis;
    using global::Jalterel.Core.Calculations;
    using global::Jalterel.Core.Project.ProjDoc;

    /// <summary>
    /// Extensions for manipulating <see cref="ICoverageDoc"/>'s of an <see cref="IEstimateDoc"/>
    /// </summary>
    public static class CoverageDocExtensions
    {
        /// <summary>
        /// Gets a value indicating whether [factor invalid].
        /// </summary>
        /// <param name="doc">The <see cref="ICoverageDoc"/>.</param>
        /// <returns>
        ///   <c>true</c> if [factor is valid]; otherwise, <c>false</c>.
        /// </returns>
        public static bool DoesFactorExist(
            this ICoverageDoc doc)
        {
            // Both 100 and 0 are treated as having no factor, so only a value other than these
            // counts as a factor that changes amounts.
            return
                doc.Factor != 100 &&
                doc.Factor != 0;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is additional coverage.
        /// </summary>
        /// <param name="doc">The <see cref="ICoverageDoc"/>.</param>
        /// <returns>
        ///   <c>true</c> if this instance is additional coverage; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAdditionalCoverage(
            this ICoverageDoc doc)
        {
            // An additional coverage needs both a positive associated coverage id and a known
            // additional type; either one alone is not enough.
            return
                doc.AssociatedCoverageID > 0 &&
                doc.AdditionalCoverageType != Pricelist.AdditionalCovType.Unknown;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is an upgrade/option coverage.
        /// </summary>
        /// <param name="doc">The <see cref="ICoverageDoc"/>.</param>
        /// <returns>
        ///   <c>true</c> if this instance is additional coverage; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAdditionalUpgradeCoverage(
            this ICoverageDoc doc)
        {
            if (doc.IsAdditionalCoverage())
            {
                switch (doc.AdditionalCoverageType)
                {
                    case Pricelist.AdditionalCovType.Option:
                    case Pricelist.AdditionalCovType.Upgrade:
                    case Pricelist.AdditionalCovType.OptionAndUpgrade:
                        return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Reconciles the coverage's deductible, the policy deductible and the deductible credit.  This should be invoked after setting any of the values.
        /// </summary>
        /// <param name="doc">The <see cref="ICoverageDoc"/>.</param>
        public static void ReconcileDeductibleValues(this ICoverageDoc doc)
        {
            // Each value counts as set only when it compares greater than zero, so zero and
            // negative values are treated as not set.
            bool IsPolDedValid = SysMath.CompareDoubles(doc.PolicyDeductible, 0) == 1;
            bool IsDedCreditValid = SysMath.CompareDoubles(doc.DeductibleCredit, 0) == 1;
            bool IsDeductibleValid = SysMath.CompareDoubles(doc.Deductible, 0) == 1;

            if (!IsPolDedValid) //Handle if Policy Deductible is not set, and the sub values are.
            {
                // With no policy deductible and no credit, the policy deductible takes the
                // coverage deductible, which may itself be zero.
                if (!IsDedCreditValid)
                {
                    doc.PolicyDeductible = doc.Deductible;
                    return;
                }

                // With a credit but no deductible, nothing is changed and the policy deductible
                // stays unset.
                if (IsDeductibleValid)
                {
                    // The policy deductible is rebuilt from its parts, for example a deductible of
                    // 400 and a credit of 100 give 500.
                    doc.PolicyDeductible = SysMath.Round(doc.Deductible + doc.DeductibleCredit, 2);
                }
            }
            else
            {
                if (!IsDedCreditValid)
                {
                    if (!IsDeductibleValid)
                    {
                        doc.Deductible = doc.PolicyDeductible;
                    }
                    else if (doc.PolicyDeductible < doc.Deductible)
                    {
                        doc.Deductible = doc.PolicyDeductible;
                    }

                    // The credit is the gap between policy and coverage deductible, for example
                    // 500 and 400 give 100.
                    doc.DeductibleCredit = SysMath.Round(doc.PolicyDeductible - doc.Deductible, 2);
                }
                else
                {
                    // When a credit is set, the deductible is derived from it and clamped at zero,
                    // for example 500 with a credit of 600 gives 0 rather than -100.
                    doc.Deductible = SysMath.AtLeastZero(SysMath.Round(doc.PolicyDeductible - doc.DeductibleCredit, 2));
                }
            }
        }

        /// <summary>
        /// Determines whether [the specified document] [apply factor if the given filter is valid] [can validate the applyFactor flag].
        /// </summary>
        /// <param name="doc">The <see cref="ICoverageDoc"/>.</param>
        /// <param name="factor">[OUT] The factor equal to the coverage's factor if the doc's ApplyFactor property is valid.
        /// <para />
        /// If the doc's apply factor flag is false, the factor is 100.</param>
        /// <returns>
        ///   <c>true</c> if the desired filter is the default ("") filter and the ApplyFactor property is true; otherwise, <c>false</c>.
        /// </returns>
        public static bool DoesFactorApplyToPermitsAndFees(
            this ICoverageDoc doc,
            out int factor)
        {
            // The factor applies only when ApplyFactor is set and no item filter is given; a
            // whitespace-only filter counts as no filter.
            var usesFactor = doc.ApplyFactor && string.IsNullOrWhiteSpace(doc.FactorItemFilter);
            // 100 is returned when the factor does not apply so that multiplying by it as a
            // percentage leaves amounts unchanged.
            factor = usesFactor ? doc.Factor : 100;
            return usesFactor;
        }
    }
}
