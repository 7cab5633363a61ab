/*
 * Keeps price adjustment records, each a type, code and user percent, in a sorted collection keyed
 * by an index key built from type and code. PriceAdjustmentsData fills itself from a price
 * adjustments document in item order and keeps only the first record for each key. Get rebuilds
 * the same key from type and code to find a record. Two static helpers apply a percent to an
 * amount with rounding, and fold that change into a labor markup.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// Represents a price adjustment edit record.
    /// </summary>
    public class PriceAdjustmentData
    {
        private PriceAdjustmentType _type;
        private string _code;
        private double _userPercent;

        public PriceAdjustmentData(PriceAdjustmentType type, string code)
        {
            Type = type;
            Code = code;
        }

        public PriceAdjustmentType Type
        {
            get => _type;
            internal set => _type = value;
        }

        public string Code
        {
            get => _code;
            internal set => _code = value;
        }

        /// <summary>
        /// Scales amt by one plus percent times OneHundredth, then rounds to numDec places, so a
        /// negative percent lowers the amount and a zero percent only rounds it.
        /// </summary>
        public static double GetAmountAfterPercent(double amt, double percent, int numDec)
        {
            return SysMath.Round(amt * (1 + percent * CalculationConstants.OneHundredth), numDec);
        }

        #region Data Members

        public double UserPercent
        {
            get => _userPercent;
            set => _userPercent = value;
        }

        #endregion

        /// <summary>
        /// Add and Get both build keys through GetIndexKey, so a record is found only by the same
        /// type and code it was stored under.
        /// </summary>
        internal string IndexKey
        {
            get { return PriceAdjustmentDocExtensions.GetIndexKey(Type, Code); }
        }

        /// <summary>
        /// The percent is applied to the whole subtotal of base, markup and burden, and the entire
        /// change goes to the markup, so base and burden stay fixed. A zero percent returns the
        /// markup unrounded and unchanged.
        /// </summary>
        public static double CalculateLabMarkupAfterPercent(double baseAmt, double markup, double burden, double percent)
        {
            if (SysMath.CompareDoubles(percent, 0) == 0)
                return markup;

            double subTotal = baseAmt + markup + burden;
            // The change comes from a subtotal rounded to 2 places, so it carries that rounding; a
            // negative percent can leave the returned markup below zero.
            double markupAdded = GetAmountAfterPercent(subTotal, percent, 2) - subTotal; // may have gone negative
            return markup + markupAdded; // return new markup with increase or decrease after it
        }
    }

    /// <summary>
    /// Collection that contains PriceAdjustmentData objects and retains
    /// them in sort order by key.
    /// </summary>
    public class PriceAdjustmentsData
    {
        private readonly Jalterel.Core.Collections.SysSortedList<string, PriceAdjustmentData> _values =
            new Jalterel.Core.Collections.SysSortedList<string, PriceAdjustmentData>();

        public PriceAdjustmentsData(IPriceAdjustmentsDoc priceAdjsDoc)
        {
            foreach (IPriceAdjustmentDoc paDoc1 in priceAdjsDoc.Items)
            {
                PriceAdjustmentData pad = new PriceAdjustmentData(paDoc1.Type, paDoc1.Code)
                {
                    UserPercent = paDoc1.UserPercent
                };
                Add(pad);
            }
        }

        public int Count => _values.Count;

        public void Add(PriceAdjustmentData adj)
        {
            // Duplicate keys are ignored rather than replaced, so the first record for a type and
            // code wins; in the constructor that is the earliest document item.
            if (!_values.ContainsKey(adj.IndexKey))
                _values.Add(adj.IndexKey, adj);
        }

        /// <summary>
        /// Returns the value object.  If no adjustment matches, null is returned.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="code"></param>
        public PriceAdjustmentData Get(PriceAdjustmentType type, string code)
        {
            var key = PriceAdjustmentDocExtensions.GetIndexKey(type, code);
            if (_values.TryGetValue(key, out PriceAdjustmentData data))
                return data;

            return null;
        }
    }
}
