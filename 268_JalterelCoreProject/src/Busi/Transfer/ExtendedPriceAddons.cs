/*
 * Holds the add-on settings used in extended price work: overhead, profit, margin and markup
 * rates, plus optional per-category rates. Percent setters store rates through
 * Calculate.PercentToRate. Any change to overhead, profit or the cumulative flag recomputes the
 * combined overhead-and-profit rate. Copies go through Assign, which the copy constructor also
 * uses.
 */
using System.Collections.Generic;
using Jalterel.Core.Pricelist.Calculations;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public class ExtendedPriceAddons
    {
        internal double _overheadRate;
        internal double _profitRate;
        internal bool _cumulativeOP;
        /// <summary>
        /// Combined rate from Calculate.OPCombinedRate. It is kept in step with the three fields it
        /// depends on rather than copied.
        /// </summary>
        internal double _opRate;
        internal double _marginRate;
        internal double _markupRate;
        /// <summary>
        /// Stays null until the first SetPercentPerCategory call, or an Assign from a peer that has
        /// entries.
        /// </summary>
        internal Dictionary<string, double> _ratePerCat;

        public ExtendedPriceAddons()
        {
            Method = AddonsMethod.None;
            _cumulativeOP = false;
        }

        public ExtendedPriceAddons(ExtendedPriceAddons peer)
        {
            Assign(peer);
        }

        public AddonsMethod Method
        {
            get;
            set;
        }

        /// <summary>
        /// Write-only, like the other percent setters: the percent itself is not kept, only the
        /// converted rate.
        /// </summary>
        public double OverheadPercent
        {
            set
            {
                _overheadRate = Calculate.PercentToRate(value);
                CalculateOPRate();
            }
        }

        public double ProfitPercent
        {
            set
            {
                _profitRate = Calculate.PercentToRate(value);
                CalculateOPRate();
            }
        }

        public bool CumulativeOP
        {
            get
            {
                return _cumulativeOP;
            }
            set
            {
                _cumulativeOP = value;
                CalculateOPRate();
            }
        }

        public double MarginPercent
        {
            set
            {
                _marginRate = Calculate.PercentToRate(value);
            }
        }

        public double MarkupPercent
        {
            set
            {
                _markupRate = Calculate.PercentToRate(value);
            }
        }

        public void SetPercentPerCategory(string cat, double percent)
        {
            if (_ratePerCat == null)
                _ratePerCat = new Dictionary<string, double>();

            _ratePerCat[cat] = Calculate.PercentToRate(percent);
        }

        public double GetRatePerCategory(string cat)
        {
            // A category without its own rate falls back to the margin rate when Method is Margin,
            // and to the markup rate for every other method.
            if (_ratePerCat == null || !_ratePerCat.TryGetValue(cat, out double ret))
            {
                if (Method == AddonsMethod.Margin)
                    return _marginRate;
                else
                    return _markupRate;
            }

            return ret;
        }

        public bool CategoryHasPercentage(string cat)
        {
            if (_ratePerCat == null)
            {
                return false;
            }

            bool has = _ratePerCat.ContainsKey(cat);

            return has;
        }

        public void Assign(ExtendedPriceAddons peer)
        {
            Method = peer.Method;
            _overheadRate = peer._overheadRate;
            _profitRate = peer._profitRate;
            _cumulativeOP = peer._cumulativeOP;
            _marginRate = peer._marginRate;
            _markupRate = peer._markupRate;
            if (peer._ratePerCat != null)
                _ratePerCat = new Dictionary<string, double>(peer._ratePerCat);
            else
                _ratePerCat = null;
            // _opRate is recomputed only for the OP method. Otherwise it keeps the value it had,
            // which for a newly copied object is the default zero.
            if (Method == AddonsMethod.OP)
                CalculateOPRate();
        }

        private void CalculateOPRate()
        {
            _opRate = Calculate.OPCombinedRate(_overheadRate, _profitRate, _cumulativeOP);
        }

    }
}
