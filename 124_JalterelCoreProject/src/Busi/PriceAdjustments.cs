/*
 * Tracks price adjustments by type and code and derives percent changes from price-list and actual
 * amounts. PriceAdjustmentsData is built from a document's items, copying only type, code and
 * UserPercent, and keys each entry by GetIndexKey, so a later duplicate is dropped.
 * PriceListAmount and ActualAmount start at zero and change only through their public setters or
 * ResetAmounts, which zeroes both on every entry. Totals and percents can be read for one type or,
 * with a null type, across entries.
 */
using System;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Busi
{
    public class PriceAdjustmentData
    {
        private PriceAdjustmentType _type;
        private string _code;
        private double _priceListAmount = 0;
        private double _actualAmount = 0;
        private double _desiredAmount = 0;
        private double _userPercent = 0;
        private bool _userPercentDirectlyModified = false;

        public PriceAdjustmentData(PriceAdjustmentType type, string code)
        {
            Type = type;
            Code = code;
        }

        #region Properties

        public PriceAdjustmentType Type
        {
            get { return _type; }
            internal set { _type = value; }
        }

        public string Code
        {
            get { return _code; }
            internal set { _code = value; }
        }

        public double PriceListAmount
        {
            get { return _priceListAmount; }
            set { _priceListAmount = value; }
        }

        public double ActualAmount
        {
            get { return _actualAmount; }
            set { _actualAmount = value; }
        }

        public double CalculatedPercent
        {
            get { return GetCalculatedPercent(PriceListAmount, ActualAmount); }
        }

        /// <summary>
        /// Percent change from ActualAmount to DesiredAmount: actual 100 and desired 90 give -10.
        /// </summary>
        public double DesiredPercent
        {
            get { return GetCalculatedPercent(ActualAmount, DesiredAmount); }
        }

        /// <summary>
        /// Returns the percent change from plAmount to actualAmount, or 0 when plAmount compares
        /// equal to zero, which avoids dividing by zero. Example: 200 to 250 gives (250 / 200 - 1)
        /// * 100 = 25.
        /// </summary>
        public static double GetCalculatedPercent(double plAmount, double actualAmount)
        {
            if (SysMath.CompareDoubles(plAmount, 0) == 0)
                return 0;
            return ((actualAmount / plAmount) - 1) * 100;
        }

        /// <summary>
        /// Scales amt by percent and rounds to numDec places: 100 at 7.5 percent with 2 places
        /// gives 107.5.
        /// </summary>
        public static double GetAmountAfterPercent(double amt, double percent, int numDec)
        {
            return SysMath.Round(amt * (1 + (percent * 0.01)), numDec);
        }

        public double DesiredAmount
        {
            get { return _desiredAmount; }
            set { _desiredAmount = value; }
        }

        public double UserPercent
        {
            get { return _userPercent; }
            set { _userPercent = value; }
        }

        public bool UserPercentDirectlyModified
        {
            get { return _userPercentDirectlyModified; }
            set { _userPercentDirectlyModified = value; }
        }

        /// <summary>
        /// Key used by PriceAdjustmentsData for storage and lookup; it depends only on Type and
        /// Code, whose setters are internal.
        /// </summary>
        internal string IndexKey
        {
            get { return PriceAdjustmentDocExtensions.GetIndexKey(Type, Code); }
        }
        #endregion

        /// <summary>
        /// Applies a percent change to the whole extension (base + markup + burden) and folds the
        /// difference into the markup alone. Example: base 100, markup 20, burden 10 and 10 percent
        /// give ext 130, totAmt 143, adj 13, result 33. A zero percent returns markup unchanged and
        /// unrounded.
        /// </summary>
        public static double CalculateLabMarkupAfterPercent(double baseAmt, double markup, double burden, double percent)
        {
            if (SysMath.CompareDoubles(percent, 0) == 0)
            {
                return markup;
            }
            else
            {
                double ext = baseAmt + markup + burden;
                double totAmt = GetAmountAfterPercent(ext, percent, 2);

                double adj = totAmt - ext;
                return (markup + adj);
            }
        }
    }

    public class PriceAdjustmentsData
    {
        /// <summary>
        /// Keyed by IndexKey; the positional indexer reads _values.Values by position.
        /// </summary>
        private readonly SysSortedList<string, PriceAdjustmentData> _values = new SysSortedList<string, PriceAdjustmentData>();

        public PriceAdjustmentsData(IPriceAdjustmentsDoc priceAdjsDoc)
        {
            foreach (IPriceAdjustmentDoc iPriceAdjustment in priceAdjsDoc.Items)
            {
                PriceAdjustmentData pad = new PriceAdjustmentData(iPriceAdjustment.Type, iPriceAdjustment.Code);
                pad.UserPercent = iPriceAdjustment.UserPercent;
                Add(pad);
            }
        }

        public int Count
        {
            get { return _values.Count; }
        }

        /// <summary>
        /// Keeps the first entry for a key; a later one with the same type and code is ignored
        /// without error.
        /// </summary>
        public void Add(PriceAdjustmentData adj)
        {
            if (!_values.ContainsKey(adj.IndexKey))
            {
                _values.Add(adj.IndexKey, adj);
            }
        }

        public PriceAdjustmentData this[int n]
        {
            get { return _values.Values[n]; }
        }

        /// <summary>
        /// Returns null rather than throwing when no entry has this type and code.
        /// </summary>
        public PriceAdjustmentData Get(PriceAdjustmentType type, string code)
        {
            string key = PriceAdjustmentDocExtensions.GetIndexKey(type, code);
            PriceAdjustmentData pad;
            if (_values.TryGetValue(key, out pad))
            {
                return pad;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A null type sums every entry; otherwise only entries of that type count.
        /// </summary>
        public double GetTotalActualAmount(PriceAdjustmentType? type)
        {
            int num = Count;
            double res = 0;
            for (int i = 0; i < num; ++i)
            {
                PriceAdjustmentData pad = this[i];
                if ((type != null) && (pad.Type != type))
                {
                    continue;
                }
                res += pad.ActualAmount;
            }
            return res;
        }

        public double GetTotalPLAmount(PriceAdjustmentType? type)
        {
            int num = Count;
            double res = 0;
            for (int i = 0; i < num; ++i)
            {
                PriceAdjustmentData pad = this[i];
                if ((type != null) && (pad.Type != type))
                {
                    continue;
                }
                res += pad.PriceListAmount;
            }
            return res;
        }

        public double GetTotalCalculatedPercent(PriceAdjustmentType? type)
        {
            // With no type, the overall percent uses only the LaborComponent and MaterialCategory
            // totals. Example: PL 1000 + 500 and actual 1100 + 500 give (1600 / 1500 - 1) * 100,
            // about 6.67.
            if (type == null)
            {
                // use the two 'total' types only
                double totPl = GetTotalPLAmount(PriceAdjustmentType.LaborComponent) +
                                GetTotalPLAmount(PriceAdjustmentType.MaterialCategory);

                double totActual = GetTotalActualAmount(PriceAdjustmentType.LaborComponent) +
                                GetTotalActualAmount(PriceAdjustmentType.MaterialCategory);
                return PriceAdjustmentData.GetCalculatedPercent(totPl, totActual);
            }

            // These two types always report 0 percent, whatever their amounts.
            if ((type == PriceAdjustmentType.MiscItems)
              || (type == PriceAdjustmentType.SubcontractorCategory)
            )
            {
                return 0;
            }

            return PriceAdjustmentData.GetCalculatedPercent(
                    GetTotalPLAmount(type),
                    GetTotalActualAmount(type)
                    );
        }

        /// <summary>
        /// Only the two amounts are zeroed; UserPercent, DesiredAmount and the entries themselves
        /// remain.
        /// </summary>
        public void ResetAmounts()
        {
            for (int i = 0, num = Count; i < num; ++i)
            {
                PriceAdjustmentData pad = this[i];
                pad.ActualAmount = 0;
                pad.PriceListAmount = 0;
            }
        }
    }
}
