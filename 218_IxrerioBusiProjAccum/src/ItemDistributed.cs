/*
 * Holds one item's amounts as distributed to a coverage and sub-coverage, and derives RCV, ACV and
 * the maximum additional amount from them. Code within the assembly sets the internal fields
 * directly. BSC, tax on BSC and addons on BSC are kept per component ID in BreakdownByIdDoubleVal
 * and read as totals. Add and the + operator sum the amounts, keeping the left side's ID,
 * coverages, activity, unit, BSC code and PWI flag.
 */
using Core.Sys;
using Core.Data;

using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjAccum
{
    public class ItemDistributed
    {
        internal ItemDistributed(int covID, int subCovID)
        {
            _covID    = covID;
            _subCovID = subCovID;
        }
        /// <summary>
        /// Builds new per-component breakdowns from the peer's, so a later Add on the copy leaves
        /// the peer's totals unchanged; the other fields are numbers, flags or strings.
        /// </summary>
        internal ItemDistributed(ItemDistributed peer)
        {
            _id    = peer._id;
            _covID = peer._covID;
            _subCovID = peer._subCovID;
            _act   = peer._act;
            _unit  = peer._unit;
            _base  = peer._base;
            _bscAmountByCmpID = new BreakdownByIdDoubleVal(peer._bscAmountByCmpID);
            _bscCode = peer._bscCode;
            _tax = peer._tax;
            _addons = peer._addons;
            _taxOnBSCByCmpID = new BreakdownByIdDoubleVal(peer._taxOnBSCByCmpID);
            _addonsOnBSCByCmpID = new BreakdownByIdDoubleVal(peer._addonsOnBSCByCmpID);
            _pwiBSCFullAmount = peer._pwiBSCFullAmount;
            _recDep = peer._recDep;
            _nonRecDep = peer._nonRecDep;
            _isPWI = peer._isPWI;
            _salvageInsured = peer._salvageInsured;
            _salvageTotal = peer._salvageTotal;
            _qty = peer._qty;
        }
        /// <summary>
        /// Leaves both operands unchanged: the left side is copied first and the right side is
        /// added into the copy.
        /// </summary>
        public static ItemDistributed operator + (ItemDistributed left, ItemDistributed right)
        {
            ItemDistributed result = new ItemDistributed(left);
            result.Add(right);
            return result;
        }
        internal void Add(ItemDistributed peer)
        {
            _base += peer._base;
            _bscAmountByCmpID.Add(peer._bscAmountByCmpID);
            _tax += peer._tax;
            _addons += peer._addons;
            _taxOnBSCByCmpID.Add(peer._taxOnBSCByCmpID);
            _addonsOnBSCByCmpID.Add(peer._addonsOnBSCByCmpID);
            // The peer's PWI BSC full amount is added here.
            _pwiBSCFullAmount += peer._pwiBSCFullAmount;
            _recDep += peer._recDep;
            _nonRecDep += peer._nonRecDep;
            _salvageInsured += peer._salvageInsured;
            _salvageTotal += peer._salvageTotal;
            // Quantity is summed only across different item IDs, so combining two distributions of
            // the same item does not count its quantity twice, while every money amount is still
            // summed.
            if (ID != peer.ID)
            {
                _qty += peer._qty;
            }
        }
        public int ID
            { get { return _id; } }
        public string Act
            { get { return _act; } }
        public string Unit
            { get { return _unit; } }
        public double Base
            { get { return _base; } }
        public double BSCAmount
            { get { return _bscAmountByCmpID.GetTotal(); } }
        public string BSCCode
            { get { return _bscCode ?? string.Empty; } }
        public double Tax
            { get { return _tax; } }
        public double Addons
            { get { return _addons; } }
        public double TaxOnBSC
            { get { return _taxOnBSCByCmpID.GetTotal(); } }
        public double AddonsOnBSC
            { get { return _addonsOnBSCByCmpID.GetTotal(); } }
        public double PWIBSCFullAmount
            { get { return _pwiBSCFullAmount; } }
        public double RecDepreciation
            { get { return _recDep; } }
        public double NonRecDepreciation
            { get { return _nonRecDep; } }
        public bool isPWI
            { get { return _isPWI; } }
        public double SalvagedInsured
            { get { return _salvageInsured; } }
        public double SalvagedTotal
            { get { return _salvageTotal; } }
        public double Qty
            { get { return _qty; } }
        /// <summary>
        /// Example: base 100, BSC 20, tax 10, addons 5, tax on BSC 2 and addons on BSC 1 give an
        /// RCV of 138.
        /// </summary>
        public double RCV
        {
            get
            {
                return _base + BSCAmount + _tax + _addons + TaxOnBSC + AddonsOnBSC;
            }
        }
        /// <summary>
        /// Without PWI, ACV is RCV less both depreciations, so the RCV of 138 with recoverable 8
        /// and non-recoverable 4 gives 126. With PWI, base, tax, addons and the PWI BSC full amount
        /// are removed as well.
        /// </summary>
        public double ACV
        {
            get
            {
                var result = RCV - RecDepreciation - NonRecDepreciation;
                if (_isPWI)
                {
                    result -= _base + _tax + _addons + _pwiBSCFullAmount;
                }

                return result;
            }
        }
        /// <summary>
        /// Without PWI this equals the recoverable depreciation: 138 − 126 − 4 = 8. With PWI it
        /// also includes the base, tax, addons and PWI BSC full amount that ACV removed.
        /// </summary>
        public double MaxAddlAmt
        {
            get
            {
                var result = RCV - ACV - NonRecDepreciation;
                return result;
            }
        }

        internal  int                     _id;
        internal  int                     _covID;
        internal  int                     _subCovID;
        internal  string                  _act;
        internal  string                  _unit;
        internal  double                  _base;
        internal  BreakdownByIdDoubleVal  _bscAmountByCmpID = new BreakdownByIdDoubleVal();
        internal  string                  _bscCode;
        internal  double                  _tax;
        internal  double                  _addons;
        internal  BreakdownByIdDoubleVal  _taxOnBSCByCmpID = new BreakdownByIdDoubleVal();
        internal  BreakdownByIdDoubleVal  _addonsOnBSCByCmpID = new BreakdownByIdDoubleVal();
        internal  double                  _pwiBSCFullAmount;
        internal  double                  _recDep;
        internal  double                  _nonRecDep;
        internal  bool                    _isPWI;
        internal  double                  _salvageInsured;
        internal  double                  _salvageTotal;
        internal  double                  _qty;
    }
}
