namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using System;
    using Collections;
    using global::Jalterel.Core.Calculations;
    using global::Jalterel.Core.Collections;
    using global::Jalterel.Core.Project.ProjDoc;

    /// <summary>Extensions for a Component doc.</summary>
    public static class ComponentDocExtensions
    {
        /// <summary>Gets a value indicating whether this <see cref="IComponentDoc"/> contains a price list fee tag.</summary>
        /// <param name="doc">The <see cref="IComponentDoc"/>.</param>
        /// <param name="tag">The tag.</param>
        /// <returns>
        ///   <c>true</c> if the specified tag exists; otherwise, <c>false</c>.
        /// </returns>
        public static bool HasPLFeeTag(this IComponentDoc doc, string tag)
        {
            return doc.PLFeeTags != null && XStrings.StringListContainsString(doc.PLFeeTags, tag);
        }

        /// <summary>Compare two component docs with an option to compare BSC.</summary>
        /// <param name="doc">This <see cref="IComponentDoc"/>.</param>
        /// <param name="peer">The peer <see cref="IComponentDoc"/>.</param>
        /// <param name="compareBsc">if set to <c>true</c> compare bsc.</param>
        /// <returns>0 if same, >0 if greater, less than 0 if less.</returns>
        public static int Compare(this IComponentDoc doc, IComponentDoc peer, bool compareBsc)
        {
            // Fields are compared in a fixed order and the first difference decides the sign, so
            // reordering these steps changes how components sort.
            int result = string.CompareOrdinal(doc.Code, peer.Code);
            if (result != 0) return result;

            result = string.CompareOrdinal(doc.Desc, peer.Desc);
            if (result != 0) return result;

            result = string.CompareOrdinal(doc.Unit, peer.Unit);
            if (result != 0) return result;

            // Numeric fields use CompareTo, so two doubles must match exactly to count as equal
            // here; no tolerance is applied.
            result = doc.Base.CompareTo(peer.Base);
            if (result != 0) return result;

            result = doc.LabMarkup.CompareTo(peer.LabMarkup);
            if (result != 0) return result;

            result = doc.Taxable.CompareTo(peer.Taxable);
            if (result != 0) return result;

            result = doc.ContractorSupplied.CompareTo(peer.ContractorSupplied);
            if (result != 0) return result;

            // The BSC quantity and description only take part when compareBsc is set, so two
            // components differing only there count as equal otherwise.
            if (compareBsc)
            {
                result = doc.BscQty.CompareTo(peer.BscQty);
                if (result != 0) return result;
                result = string.CompareOrdinal(doc.BscDesc, peer.BscDesc);
                if (result != 0) return result;
            }

            result = doc.WorkersCompType.CompareTo(peer.WorkersCompType);
            if (result != 0) return result;

            result = doc.WorkersCompAmount.CompareTo(peer.WorkersCompAmount);
            if (result != 0) return result;

            result = doc.FringeBenefitsAmount.CompareTo(peer.FringeBenefitsAmount);
            if (result != 0) return result;

            result = doc.FringeBenefitsPercent.CompareTo(peer.FringeBenefitsPercent);
            if (result != 0) return result;

            result = doc.GeneralLiabilityPercent.CompareTo(peer.GeneralLiabilityPercent);
            if (result != 0) return result;

            result = doc.ConsumptionRate.CompareTo(peer.ConsumptionRate);
            if (result != 0) return result;

            // Burden taxes are compared by their accumulated rate alone, so two different tax
            // lists with the same total compare as equal.
            var thisWkrCompAccumulatedRate = doc.BurdenTaxes.GetAccumulatedRate();
            var peerWkrCompAccumulatedRate = peer.BurdenTaxes.GetAccumulatedRate();
            result = thisWkrCompAccumulatedRate.CompareTo(peerWkrCompAccumulatedRate);

            // The last comparison is returned whatever its value, so 0 here means every compared
            // field matched.
            return result;
        }

        /// <summary>Gets the component doc unit price... if it's contractor labor, the calculated price will be returned.</summary>
        /// <param name="cmp">The component doc.</param>
        /// <returns>Unit price.</returns>
        public static double GetComponentUnitPrice(this IComponentDoc cmp)
        {
            // Only contractor labour is priced from base, markup and burden; homeowner labour,
            // material and equipment return Base unchanged.
            return cmp.IsContractorLabor()
                ? Pricelist.Calculations.Calculate.Lab(cmp.Base, cmp.LabMarkup, cmp.GetLaborBurden())
                : cmp.Base;
        }

        /// <summary>Gets the labor burden.</summary>
        /// <param name="cmp">The component doc.</param>
        /// <returns>The labor burden.</returns>
        public static double GetLaborBurden(this IComponentDoc cmp)
        {
            // The accumulated burden tax rate is passed together with the workers comp, fringe and
            // liability values so the burden is worked out from the component's own fields.
            var cmpTaxesAmount = cmp.BurdenTaxes.GetAccumulatedRate();

            return Pricelist.Calculations.Calculate.CmpLabBrd(
                                                    cmp.Base
                                                  , cmpTaxesAmount
                                                  , cmp.WorkersCompType
                                                  , cmp.WorkersCompAmount
                                                  , cmp.FringeBenefitsAmount
                                                  , cmp.FringeBenefitsPercent
                                                  , cmp.GeneralLiabilityPercent);
        }

        /// <summary>Determines whether component doc is contractor labor.</summary>
        /// <param name="cmp">The component doc.</param>
        /// <returns><c>true</c> if contractor labor; false otherwise.</returns>
        public static bool IsContractorLabor(this IComponentDoc cmp)
        {
            return cmp is IContractorLabComponentDoc;
        }

        /// <summary>Determines whether component doc is homeowner labor.</summary>
        /// <param name="cmp">The component doc.</param>
        /// <returns><c>true</c> if homeowner labor; false otherwise.</returns>
        public static bool IsHomeownerLabor(this IComponentDoc cmp)
        {
            return cmp is IHomeownerLabComponentDoc;
        }

        /// <summary>Determines whether component doc is material.</summary>
        /// <param name="cmp">The component doc.</param>
        /// <returns><c>true</c> if material; false otherwise.</returns>
        public static bool IsMaterial(this IComponentDoc cmp)
        {
            return cmp is IMatComponentDoc;
        }

        /// <summary>Determines whether component doc is equipment.</summary>
        /// <param name="cmp">The component doc.</param>
        /// <returns><c>true</c> if equipment; false otherwise.</returns>
        public static bool IsEquipment(this IComponentDoc cmp)
        {
            return cmp is IEquComponentDoc;
        }

        /// <summary>Gets the component's division letter.</summary>
        /// <param name="doc">The component doc.</param>
        /// <returns>'L' if Labor, 'H' if Homeowner Labor, 'E' if eqipment, 'M' if material; Empty if invalid component type.</returns>
        public static string GetDiv(this IComponentDoc doc)
        {
            // The type checks run in this order and the first match wins, so a component
            // implementing more than one component interface gets the earlier letter.
            if (doc.IsContractorLabor()) return "L";
            if (doc.IsHomeownerLabor()) return "H";
            if (doc.IsEquipment()) return "E";
            if (doc.IsMaterial()) return "M";
            return string.Empty;
        }
    }
}
