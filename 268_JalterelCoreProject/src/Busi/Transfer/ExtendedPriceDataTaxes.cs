/*
 * Holds twelve double tax totals for an extended price: bases and amounts before add-ons and on
 * add-ons, add-ons on tax, their factored counterparts, and a MatCS/MatNCS split of the
 * before-add-ons base and amount. The + and - operators combine two instances and * scales one by
 * a fraction, each building a new object and leaving its operands untouched. Assign overwrites the
 * receiver's fields from a peer, and Round rounds fields in place to a number of decimals the
 * caller chooses. The class is internal to the assembly and its fields are public, so code in the
 * assembly reads and writes them directly.
 */
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Busi.Transfer
{
    class ExtendedPriceDataTaxes
    {
        /// <summary>
        /// No constructor is declared, so a new instance starts with every field at 0; adding such
        /// an instance to another leaves the other's values unchanged.
        /// </summary>
        public double _taxBaseBeforeAddons;
        public double _taxAmtBeforeAddons;
        public double _factoredTaxAmtBeforeAddons;
        public double _taxBaseOnAddons;
        public double _taxAmtOnAddons;
        public double _factoredTaxAmtOnAddons;
        public double _addonsOnTax;
        public double _factoredAddonsOnTax;
        /// <summary>
        /// The MatCS and MatNCS fields are carried through Assign, the operators and Round
        /// separately from _taxBaseBeforeAddons and _taxAmtBeforeAddons, so no code here keeps
        /// their sum equal to the combined value.
        /// </summary>
        public double _taxBaseBeforeAddonsMatCS;
        public double _taxBaseBeforeAddonsMatNCS;
        public double _taxAmtBeforeAddonsMatCS;
        public double _taxAmtBeforeAddonsMatNCS;

        /// <summary>
        /// Copies field values from peer into this instance; peer must be non-null. The values are
        /// doubles, so later changes to peer do not reach this object.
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
            _taxBaseBeforeAddonsMatCS = peer._taxBaseBeforeAddonsMatCS;
            _taxBaseBeforeAddonsMatNCS = peer._taxBaseBeforeAddonsMatNCS;
            _taxAmtBeforeAddonsMatCS = peer._taxAmtBeforeAddonsMatCS;
            _taxAmtBeforeAddonsMatNCS = peer._taxAmtBeforeAddonsMatNCS;
        }

        /// <summary>
        /// Adds field by field into a fresh object, e.g. a left _taxAmtBeforeAddons of 8.25 plus a
        /// right one of 1.75 gives 10.00.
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
                _taxAmtBeforeAddonsMatNCS = left._taxAmtBeforeAddonsMatNCS + right._taxAmtBeforeAddonsMatNCS,
            };
        }

        /// <summary>
        /// Subtracts right from left field by field into a new object; results may go negative,
        /// e.g. a base of 50 minus 80 gives -30, and nothing clamps them.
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
                _taxBaseBeforeAddonsMatCS = left._taxBaseBeforeAddonsMatCS - right._taxBaseBeforeAddonsMatCS,
                _taxBaseBeforeAddonsMatNCS = left._taxBaseBeforeAddonsMatNCS - right._taxBaseBeforeAddonsMatNCS,
                _taxAmtBeforeAddonsMatCS = left._taxAmtBeforeAddonsMatCS - right._taxAmtBeforeAddonsMatCS,
                _taxAmtBeforeAddonsMatNCS = left._taxAmtBeforeAddonsMatNCS - right._taxAmtBeforeAddonsMatNCS,
            };
        }

        /// <summary>
        /// Multiplies the fields by fraction, e.g. a _taxBaseOnAddons of 200 times 0.5 gives 100; a
        /// fraction of 0 yields zeros, and a negative one flips the signs.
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
                _taxAmtBeforeAddonsMatNCS = left._taxAmtBeforeAddonsMatNCS * fraction,
            };
        }

        /// <summary>
        /// Rounds fields in place with SysMath.Round to decPlaces digits, e.g. 3.14159 with
        /// decPlaces 2 becomes 3.14; decPlaces is passed straight through, so its allowed range is
        /// whatever SysMath.Round accepts.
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
