/*
 * Carries a price line's tax figures as twelve amounts: base, amount and factored amount taxed
 * before addons, the same three for tax on addons, the addons and factored addons still awaiting
 * tax, and a MatCS and MatNCS split of the before-addons base and amount. The class works as a
 * value: Assign copies all twelve fields, and +, - and * each return a new instance computed field
 * by field, so line totals can be accumulated, differenced or prorated by a fraction. Round then
 * trims the amounts to a caller-chosen number of decimals. With no explicit constructor, a new
 * instance starts with every field at zero.
 */
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// Taxes for a coder
    /// </summary>
    internal class ExtendedPriceDataTaxes
    {
        #region Fields

        /// <summary>
        /// Tax base amount computed on line before addons
        /// </summary>
        public double _taxBaseBeforeAddons;

        /// <summary>
        /// Tax amount computed on line before addons
        /// </summary>
        public double _taxAmtBeforeAddons;

        /// <summary>
        /// Tax amount computed on line before addons that got factored
        /// </summary>
        public double _factoredTaxAmtBeforeAddons;

        /// <summary>
        /// Tax base of tax amounts computed on addons
        /// </summary>
        public double _taxBaseOnAddons;

        /// <summary>
        /// Tax amount computed on addons
        /// </summary>
        public double _taxAmtOnAddons;

        /// <summary>
        /// Tax amounts computed on addons that got factored
        /// </summary>
        public double _factoredTaxAmtOnAddons;

        /// <summary>
        /// Addons that still need to be taxed
        /// </summary>
        public double _addonsOnTax;

        /// <summary>
        /// Factored addons that still need to be taxed
        /// </summary>
        public double _factoredAddonsOnTax;

        /// <summary>
        /// These four split the before-addons tax base and tax amount into MatCS and MatNCS parts;
        /// Assign and all three operators carry them like the other fields.
        /// </summary>
        public double _taxBaseBeforeAddonsMatCS;
        public double _taxBaseBeforeAddonsMatNCS;
        public double _taxAmtBeforeAddonsMatCS;
        public double _taxAmtBeforeAddonsMatNCS;

        #endregion Fields

        /// <summary>
        /// Overwrites all twelve fields from peer, so this instance ends up with peer's values but
        /// stays a separate object; a null peer throws NullReferenceException.
        /// </summary>
        public void Assign(ExtendedPriceDataTaxes peer)
        {
            _taxBaseBeforeAddons = peer._taxBaseBeforeAddons;
            _taxAmtBeforeAddons = peer._taxAmtBeforeAddons;
            _factoredTaxAmtBeforeAddons = peer._factoredTaxAmtBeforeAddons;
            _taxBaseOnAddons = peer._taxBaseOnAddons;
            _taxAmtOnAddons = peer._taxAmtOnAddons;
            _factoredTaxAmtOnAddons = peer._factoredTaxAmtOnAddons;
            _addonsOnTax = peer._addonsOnTax;
            _factoredAddonsOnTax = peer._factoredAddonsOnTax;
            _taxBaseBeforeAddonsMatCS = peer._taxBaseBeforeAddonsMatCS;
            _taxBaseBeforeAddonsMatNCS = peer._taxBaseBeforeAddonsMatNCS;
            _taxAmtBeforeAddonsMatCS = peer._taxAmtBeforeAddonsMatCS;
            _taxAmtBeforeAddonsMatNCS = peer._taxAmtBeforeAddonsMatNCS;
        }

        /// <summary>
        /// Adds the operands field by field into a new instance, so summing several lines gives
        /// their combined bases and amounts, e.g. _taxAmtOnAddons of 3.2 and 1.8 gives 5; neither
        /// operand changes.
        /// </summary>
        public static ExtendedPriceDataTaxes operator +(ExtendedPriceDataTaxes left, ExtendedPriceDataTaxes right)
        {
            return new ExtendedPriceDataTaxes()
            {
                _taxBaseBeforeAddons = left._taxBaseBeforeAddons + right._taxBaseBeforeAddons,
                _taxAmtBeforeAddons = left._taxAmtBeforeAddons + right._taxAmtBeforeAddons,
                _factoredTaxAmtBeforeAddons = left._factoredTaxAmtBeforeAddons + right._factoredTaxAmtBeforeAddons,
                _taxBaseOnAddons = left._taxBaseOnAddons + right._taxBaseOnAddons,
                _taxAmtOnAddons = left._taxAmtOnAddons + right._taxAmtOnAddons,
                _factoredTaxAmtOnAddons = left._factoredTaxAmtOnAddons + right._factoredTaxAmtOnAddons,
                _addonsOnTax = left._addonsOnTax + right._addonsOnTax,
                _factoredAddonsOnTax = left._factoredAddonsOnTax + right._factoredAddonsOnTax,
                _taxBaseBeforeAddonsMatCS = left._taxBaseBeforeAddonsMatCS + right._taxBaseBeforeAddonsMatCS,
                _taxBaseBeforeAddonsMatNCS = left._taxBaseBeforeAddonsMatNCS + right._taxBaseBeforeAddonsMatNCS,
                _taxAmtBeforeAddonsMatCS = left._taxAmtBeforeAddonsMatCS + right._taxAmtBeforeAddonsMatCS,
                _taxAmtBeforeAddonsMatNCS = left._taxAmtBeforeAddonsMatNCS + right._taxAmtBeforeAddonsMatNCS
            };
        }

        /// <summary>
        /// Subtracts right from left field by field, e.g. a total minus the share already assigned
        /// leaves the remainder; a field goes negative when right holds the larger value.
        /// </summary>
        public static ExtendedPriceDataTaxes operator -(ExtendedPriceDataTaxes left, ExtendedPriceDataTaxes right)
        {
            return new ExtendedPriceDataTaxes()
            {
                _taxBaseBeforeAddons = left._taxBaseBeforeAddons - right._taxBaseBeforeAddons,
                _taxAmtBeforeAddons = left._taxAmtBeforeAddons - right._taxAmtBeforeAddons,
                _factoredTaxAmtBeforeAddons = left._factoredTaxAmtBeforeAddons - right._factoredTaxAmtBeforeAddons,

                _taxBaseOnAddons = left._taxBaseOnAddons - right._taxBaseOnAddons,
                _taxAmtOnAddons = left._taxAmtOnAddons - right._taxAmtOnAddons,
                _factoredTaxAmtOnAddons = left._factoredTaxAmtOnAddons - right._factoredTaxAmtOnAddons,
                _addonsOnTax = left._addonsOnTax - right._addonsOnTax,
                _factoredAddonsOnTax = left._factoredAddonsOnTax - right._factoredAddonsOnTax,

                _taxBaseBeforeAddonsMatCS = left._taxBaseBeforeAddonsMatCS - right._taxBaseBeforeAddonsMatCS,
                _taxBaseBeforeAddonsMatNCS = left._taxBaseBeforeAddonsMatNCS - right._taxBaseBeforeAddonsMatNCS,
                _taxAmtBeforeAddonsMatCS = left._taxAmtBeforeAddonsMatCS - right._taxAmtBeforeAddonsMatCS,
                _taxAmtBeforeAddonsMatNCS = left._taxAmtBeforeAddonsMatNCS - right._taxAmtBeforeAddonsMatNCS
            };
        }

        /// <summary>
        /// Scales each field by fraction into a new instance, e.g. a fraction of 0.25 turns a
        /// _taxBaseOnAddons of 80 into 20; the operand is left unchanged.
        /// </summary>
        public static ExtendedPriceDataTaxes operator *(ExtendedPriceDataTaxes left, double fraction)
        {
            return new ExtendedPriceDataTaxes()
            {
                _taxBaseBeforeAddons = left._taxBaseBeforeAddons * fraction,
                _taxAmtBeforeAddons = left._taxAmtBeforeAddons * fraction,
                _factoredTaxAmtBeforeAddons = left._factoredTaxAmtBeforeAddons * fraction,

                _taxBaseOnAddons = left._taxBaseOnAddons * fraction,
                _taxAmtOnAddons = left._taxAmtOnAddons * fraction,
                _factoredTaxAmtOnAddons = left._factoredTaxAmtOnAddons * fraction,
                _addonsOnTax = left._addonsOnTax * fraction,
                _factoredAddonsOnTax = left._factoredAddonsOnTax * fraction,

                _taxBaseBeforeAddonsMatCS = left._taxBaseBeforeAddonsMatCS * fraction,
                _taxBaseBeforeAddonsMatNCS = left._taxBaseBeforeAddonsMatNCS * fraction,
                _taxAmtBeforeAddonsMatCS = left._taxAmtBeforeAddonsMatCS * fraction,
                _taxAmtBeforeAddonsMatNCS = left._taxAmtBeforeAddonsMatNCS * fraction
            };
        }

        /// <summary>
        /// Rounds the listed fields in place to decPlaces decimals through SysMath.Round; with
        /// decPlaces 2, a _taxAmtBeforeAddons of 7.1249 becomes 7.12.
        /// </summary>
        public void Round(int decPlaces)
        {
            _taxBaseBeforeAddons = SysMath.Round(_taxBaseBeforeAddons, decPlaces);
            _taxAmtBeforeAddons = SysMath.Round(_taxAmtBeforeAddons, decPlaces);
            _factoredTaxAmtBeforeAddons = SysMath.Round(_factoredTaxAmtBeforeAddons, decPlaces);
            _taxBaseOnAddons = SysMath.Round(_taxBaseOnAddons, decPlaces);
            _taxAmtOnAddons = SysMath.Round(_taxAmtOnAddons, decPlaces);
            _factoredTaxAmtOnAddons = SysMath.Round(_factoredTaxAmtOnAddons, decPlaces);
            _addonsOnTax = SysMath.Round(_addonsOnTax, decPlaces);
            _taxBaseBeforeAddonsMatCS = SysMath.Round(_taxBaseBeforeAddonsMatCS, decPlaces);
            _taxBaseBeforeAddonsMatNCS = SysMath.Round(_taxBaseBeforeAddonsMatNCS, decPlaces);
            _taxAmtBeforeAddonsMatCS = SysMath.Round(_taxAmtBeforeAddonsMatCS, decPlaces);
            _taxAmtBeforeAddonsMatNCS = SysMath.Round(_taxAmtBeforeAddonsMatNCS, decPlaces);
        }
    }
}
