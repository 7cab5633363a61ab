using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data;

namespace Ixrerio.Busi.ProjAccum
{
    public class VariationLaborMin
    {
        /// Something that uniquely identifies this kind of thing, regardless of what occurrence.
        /// The <see cref="ExistsInPriceList"/> flag pretty much says that the price list
        /// contains this Code, but not necessarily the Description or BaseAmount.
        [CanBeNull]
        public string Code { get; set; }

        /// Description is whatever description it is, it has nothing to do
        /// with the price list whatsoever. <see cref="PriceListDescription"/>
        [CanBeNull]
        public string Description { get; set; }

        [CanBeNull]
        public string PriceListDescription { get; set; }

        public double BaseAmount { get; set; }

        public double PriceListBaseAmount { get; set; }

        public double AdjustedAmount { get; set; }

        public bool ExistsInPriceList { get; set; }

        public VariationTypeEnum VariationType {
            get {
                if(ExistsInPriceList) return VariationTypeEnum.Basic;
                return VariationTypeEnum.NotInPL;
            }
        }

        /// <summary>
        /// Needs both the base amount and the description to match; only the Code decides
        /// ExistsInPriceList.
        /// </summary>
        public bool SameAsPriceList() {
            return SysMath.CompareDoubles(BaseAmount, PriceListBaseAmount) == 0
                   && SameDescriptionAsPriceList();
        }

        public bool SameDescriptionAsPriceList() {
            // Ordinal, case-sensitive string equality; two nulls count as the same.
            return Description == PriceListDescription;
        }

        /// <summary>
        /// Reapplies the estimate's own reduction to the price-list base, floored at zero. For
        /// example base 100, adjusted 80 and price-list base 90 give 90 - 20 = 70. Returns 0 when
        /// the item is not in the price list; equal bases give the adjusted amount itself.
        /// </summary>
        public double GetPriceListAdjustedAmount() {
            if(!ExistsInPriceList) {
                return 0;
            }

            if(SysMath.IsZero(BaseAmount - PriceListBaseAmount)) {
                return AdjustedAmount;
            }

            return SysMath.AtLeastZero(SysMath.Round(PriceListBaseAmount - (BaseAmount - AdjustedAmount), 2));
        }

        /// <summary>
        /// When GetPriceListAdjustedAmount returns 0, the whole adjusted amount counts as the
        /// variation.
        /// </summary>
        public double GetVariationAmount() {
            return SysMath.Round(AdjustedAmount - GetPriceListAdjustedAmount(), 2);
        }
    }
}
