/*
 * Static helpers that move depreciation defaults between a per-state DepreciationDefaultDoc and a
 * PrmDoc. Defaults come from availability checks made through the caller's IsAvailableHandler, and
 * a state's entry is looked up, or filled in when it is new. The entry's values are copied onto
 * the PrmDoc with a report of whether anything changed, and the depreciation flags of the two
 * document kinds can be compared. No state is kept between calls.
 */
using Core.Interface.ITables; // AvailableEnum
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    public class DepreciationDocHelp
    {
        /// <summary>
        /// Each of the five flags is set to whether the matching county option is available. A
        /// handler that returns false for every option yields all five flags false.
        /// </summary>
        public static void SetDefaultDepreciationValues([NotNull] DepreciationDefaultDoc doc, [NotNull] IsAvailableHandler isAvailable)
        {
            doc.DeprMat = isAvailable(AvailableEnum.CountyDepMat);
            doc.DeprNonMat = isAvailable(AvailableEnum.CountyDepNonMat);
            doc.DeprRemoval = isAvailable(AvailableEnum.CountyDepRemoval);
            doc.DeprOP = isAvailable(AvailableEnum.CountyDepOP);
            doc.DeprSalesTax = isAvailable(AvailableEnum.CountyDepSalesTax);
        }

        /// <summary>
        /// Writes each field only when it differs and sets changed on any write, so a true return
        /// means the PrmDoc was actually modified.
        /// </summary>
        public static bool SetPrmValuesFromDefaults([NotNull] PrmDoc prm, [NotNull] DepreciationDefaultsDoc defaultsDoc, [NotNull] DepreciationDefaultDoc doc, [NotNull] IsAvailableHandler isAvailableHandler)
        {
            bool changed;
            changed = false;

            if (prm.IsDepreciateMaterial != doc.DeprMat) { prm.IsDepreciateMaterial = doc.DeprMat; changed = true; }
            if (prm.IsDepreciateNonMaterial != doc.DeprNonMat) { prm.IsDepreciateNonMaterial = doc.DeprNonMat; changed = true; }
            if (prm.IsDepreciateRemoval != doc.DeprRemoval) { prm.IsDepreciateRemoval = doc.DeprRemoval; changed = true; }
            if (prm.IsDepreciateAddOns != doc.DeprOP) { prm.IsDepreciateAddOns = doc.DeprOP; changed = true; }
            if (prm.IsDepreciateTaxes != doc.DeprSalesTax) { prm.IsDepreciateTaxes = doc.DeprSalesTax; changed = true; }

            if (prm.MaxDepPercent != doc.MaxDepreciation) { prm.MaxDepPercent = doc.MaxDepreciation; changed = true; }

            if (isAvailableHandler(AvailableEnum.MinDepreciationIsOption))
            {
                double iCountyMinLineDepr = doc.MinDepreciation;
                // Example: a MinDepreciation of -5 is clamped here, so IgnoreItemDeprUnder is
                // compared against 0 and set to 0.
                if (iCountyMinLineDepr < 0) // depreciation will always be 0 or greater
                {
                    iCountyMinLineDepr = 0;
                }

                if (prm.IgnoreItemDeprUnder != iCountyMinLineDepr) { prm.IgnoreItemDeprUnder = iCountyMinLineDepr; changed = true; }
            }
            else if (prm.IgnoreItemDeprUnder != 0)
            {
                // When the minimum-depreciation option is unavailable, any nonzero threshold left
                // on the PrmDoc is reset to 0 and counts as a change.
                prm.IgnoreItemDeprUnder = 0d;
                changed = true;
            }

            return changed;
        }

        public static void GetOrCreateDefaultDoc([CanBeNull] string state, [NotNull] DepreciationDefaultsDoc defaults, out DepreciationDefaultDoc doc, [NotNull] IsAvailableHandler isAvailable)
        {
            // A null or empty state is looked up under the key "00".
            state = string.IsNullOrEmpty(state) ? "00" : state;

            // Only when Get returns false is the doc it outputs filled from availability; an
            // existing entry keeps its stored values.
            if (!defaults.Get(state, out doc))
            {
                SetDefaultDepreciationValues(doc, isAvailable);
            }
        }

        /// <summary>
        /// Compares only the five flags, so differences in MaxDepreciation or MinDepreciation do
        /// not make this false. The PrmDoc overload of AreDepreciationsEqual performs the same
        /// comparison.
        /// </summary>
        public static bool PrmEqualsDoc([NotNull] PrmDoc prm, [NotNull] DepreciationDefaultDoc doc)
        {
            return prm.IsDepreciateMaterial == doc.DeprMat
                && prm.IsDepreciateNonMaterial == doc.DeprNonMat
                && prm.IsDepreciateRemoval == doc.DeprRemoval
                && prm.IsDepreciateAddOns == doc.DeprOP
                && prm.IsDepreciateTaxes == doc.DeprSalesTax;
        }

        public static bool AreDepreciationsEqual([NotNull] DepreciationDefaultDoc doc1, [NotNull] DepreciationDefaultDoc doc2)
        {
            return doc1.DeprMat == doc2.DeprMat
                && doc1.DeprNonMat == doc2.DeprNonMat
                && doc1.DeprRemoval == doc2.DeprRemoval
                && doc1.DeprOP == doc2.DeprOP
                && doc1.DeprSalesTax == doc2.DeprSalesTax;
        }

        public static bool AreDepreciationsEqual([NotNull] PrmDoc prm, [NotNull] DepreciationDefaultDoc doc2)
        {
            return prm.IsDepreciateMaterial == doc2.DeprMat
                && prm.IsDepreciateNonMaterial == doc2.DeprNonMat
                && prm.IsDepreciateRemoval == doc2.DeprRemoval
                && prm.IsDepreciateAddOns == doc2.DeprOP
                && prm.IsDepreciateTaxes == doc2.DeprSalesTax;
        }
    }
}
