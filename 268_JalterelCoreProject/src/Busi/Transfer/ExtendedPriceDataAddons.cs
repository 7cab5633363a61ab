/*
 * Holds six double totals of add-on amounts for an extended price and lets them be combined as a
 * unit. The + and - operators join two instances field by field, * scales one instance by a
 * fraction, and each of them returns a new object without changing its operands. Assign and the
 * copy constructor overwrite all six fields from a peer, and Round trims all six to two decimals
 * in place. The fields are internal, so the operators and other code in the assembly can write
 * them, while the public properties only read four of them.
 */
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public class ExtendedPriceDataAddons
    {
        /// <summary>
        /// Values come in pairs suffixed 1 and 2, and every operation handles each field on its
        /// own, so a new field has to be added to Assign, all three operators and Round.
        /// </summary>
        internal double _addonsBase1;
        internal double _addonsBase2;
        internal double _addons1;
        internal double _addons2;
        internal double _factoredAddons1;
        internal double _factoredAddons2;

        public ExtendedPriceDataAddons() {
            
        }

        /// <summary>
        /// Delegates to Assign, so the new object starts with the same six values as peer; peer
        /// must be non-null.
        /// </summary>
        public ExtendedPriceDataAddons(ExtendedPriceDataAddons peer)
        {
            Assign(peer);
        }

        public double AddonsBase1 => _addonsBase1;
        public double AddonsBase2 => _addonsBase2;
        public double Addons1 => _addons1;
        public double Addons2 => _addons2;

        public void Assign(ExtendedPriceDataAddons peer)
        {
            _addonsBase1 = peer._addonsBase1;
            _addonsBase2 = peer._addonsBase2;
            _addons1 = peer._addons1;
            _factoredAddons1 = peer._factoredAddons1;
            _addons2 = peer._addons2;
            _factoredAddons2 = peer._factoredAddons2;
        }

        public static ExtendedPriceDataAddons operator +(ExtendedPriceDataAddons left, ExtendedPriceDataAddons right)
        {
            return new ExtendedPriceDataAddons()
            {
                _addonsBase1 = left._addonsBase1 + right._addonsBase1,
                _addonsBase2 = left._addonsBase2 + right._addonsBase2,
                _addons1 = left._addons1 + right._addons1,
                _factoredAddons1 = left._factoredAddons1 + right._factoredAddons1,
                _addons2 = left._addons2 + right._addons2,
                _factoredAddons2 = left._factoredAddons2 + right._factoredAddons2,
            };
        }

        public static ExtendedPriceDataAddons operator -(ExtendedPriceDataAddons left, ExtendedPriceDataAddons right)
        {
            return new ExtendedPriceDataAddons()
            {
                _addonsBase1 = left._addonsBase1 - right._addonsBase1,
                _addonsBase2 = left._addonsBase2 - right._addonsBase2,
                _addons1 = left._addons1 - right._addons1,
                _factoredAddons1 = left._factoredAddons1 - right._factoredAddons1,
                _addons2 = left._addons2 - right._addons2,
                _factoredAddons2 = left._factoredAddons2 - right._factoredAddons2,
            };
        }

        /// <summary>
        /// Scales every field by the same fraction, e.g. an _addons1 of 40.00 times 0.25 gives
        /// 10.00; nothing is rounded here, so results can carry more than two decimals until Round
        /// is called.
        /// </summary>
        public static ExtendedPriceDataAddons operator *(ExtendedPriceDataAddons left, double fraction)
        {
            return new ExtendedPriceDataAddons()
            {
                _addonsBase1 = left._addonsBase1 * fraction,
                _addonsBase2 = left._addonsBase2 * fraction,
                _addons1 = left._addons1 * fraction,
                _factoredAddons1 = left._factoredAddons1 * fraction,
                _addons2 = left._addons2 * fraction,
                _factoredAddons2 = left._factoredAddons2 * fraction,
            };
        }

        /// <summary>
        /// Rounds in place with SysMath.Round to a fixed two decimals, e.g. 10.126 becomes 10.13;
        /// the taxes class instead takes the number of places as an argument.
        /// </summary>
        public void Round()
        {
            _addonsBase1 = SysMath.Round(_addonsBase1, 2);
            _addonsBase2 = SysMath.Round(_addonsBase2, 2);
            _addons1 = SysMath.Round(_addons1, 2);
            _factoredAddons1 = SysMath.Round(_factoredAddons1, 2);
            _addons2 = SysMath.Round(_addons2, 2);
            _factoredAddons2 = SysMath.Round(_factoredAddons2, 2);
        }
    }
}
