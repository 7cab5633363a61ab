/*
 * Holds a price line's addon amounts in two parallel sets: base, addon and factored addon. The +,
 * - and * operators each build a new instance field by field, so totals can be summed, differenced
 * or prorated without changing the operands. Round trims every field to two decimals. Assign and
 * the copy constructor copy all six fields, and Reset zeroes them. The fields are internal, so
 * code in the same assembly fills them, while outside code reads four of them through the getters.
 */
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// Addons for a coder
    /// </summary>
    public class ExtendedPriceDataAddons
    {
        #region Fields

        internal double _addonsBase1;
        internal double _addonsBase2;
        internal double _addons1;
        internal double _addons2;
        internal double _factoredAddons1;
        internal double _factoredAddons2;

        /// <summary>
        /// the "" is the default base type
        /// </summary>
        internal const string DefaultCat = "";

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Starts with all six amounts at zero, the same state Reset restores.
        /// </summary>
        public ExtendedPriceDataAddons()
        {
        }

        /// <summary>
        /// Copies through Assign, so a null peer throws NullReferenceException when its first field
        /// is read.
        /// </summary>
        public ExtendedPriceDataAddons(ExtendedPriceDataAddons peer)
        {
            Assign(peer);
        }

        #endregion Constructor

        #region Properties

        public double AddonsBase1
        {
            get { return _addonsBase1; }
        }

        public double AddonsBase2
        {
            get { return _addonsBase2; }
        }

        public double Addons1
        {
            get { return _addons1; }
        }

        public double Addons2
        {
            get { return _addons2; }
        }

        /// <summary>
        /// True only for a zero-length code, matching DefaultCat; a null cat throws because Length
        /// is read directly.
        /// </summary>
        public static bool IsDefaultCat(string cat)
        {
            return (cat.Length == 0);
        }

        #endregion Properties

        #region Methods

        public void Reset()
        {
            _addonsBase1 = 0;
            _addonsBase2 = 0;
            _addons1 = 0;
            _addons2 = 0;
            _factoredAddons1 = 0;
            _factoredAddons2 = 0;
        }

        public void Assign(ExtendedPriceDataAddons peer)
        {
            _addonsBase1 = peer._addonsBase1;
            _addonsBase2 = peer._addonsBase2;
            _addons1 = peer._addons1;
            _factoredAddons1 = peer._factoredAddons1;
            _addons2 = peer._addons2;
            _factoredAddons2 = peer._factoredAddons2;
        }

        /// <summary>
        /// Adds each field of the two operands into a new instance, e.g. _addons1 of 10 and 2.5
        /// gives 12.5; neither operand changes, and a null operand throws.
        /// </summary>
        public static ExtendedPriceDataAddons operator +(ExtendedPriceDataAddons left, ExtendedPriceDataAddons right)
        {
            return new ExtendedPriceDataAddons()
            {
                _addonsBase1 = left._addonsBase1 + right._addonsBase1,
                _addonsBase2 = left._addonsBase2 + right._addonsBase2,
                _addons1 = left._addons1 + right._addons1,
                _factoredAddons1 = left._factoredAddons1 + right._factoredAddons1,
                _addons2 = left._addons2 + right._addons2,
                _factoredAddons2 = left._factoredAddons2 + right._factoredAddons2
            };
        }

        /// <summary>
        /// Gives the field-by-field difference, which goes negative when right exceeds left, e.g.
        /// _addonsBase2 of 4 minus 6 gives -2.
        /// </summary>
        public static ExtendedPriceDataAddons operator -(ExtendedPriceDataAddons left, ExtendedPriceDataAddons right)
        {
            return new ExtendedPriceDataAddons()
            {
                _addonsBase1 = left._addonsBase1 - right._addonsBase1,
                _addonsBase2 = left._addonsBase2 - right._addonsBase2,
                _addons1 = left._addons1 - right._addons1,
                _factoredAddons1 = left._factoredAddons1 - right._factoredAddons1,
                _addons2 = left._addons2 - right._addons2,
                _factoredAddons2 = left._factoredAddons2 - right._factoredAddons2
            };
        }

        /// <summary>
        /// Scales every field by fraction, e.g. _addons1 of 10 times 0.25 gives 2.5; a fraction of
        /// 0 yields an all-zero instance.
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
                _factoredAddons2 = left._factoredAddons2 * fraction
            };
        }

        /// <summary>
        /// Rounds each of the six fields in place to two decimals through SysMath.Round, e.g.
        /// 12.3449 becomes 12.34, so rounding is applied once, after sums or proration.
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
        #endregion Methods
    }
}
