/*
 * Carries one item's distributed amounts for a coverage and sub-coverage: base, tax, add-ons,
 * per-component BSC amounts with their tax and add-ons, depreciation, salvage and quantity.
 * Instances are merged with Add or the + operator, which keep the first operand's identity fields
 * and sum its amounts. RCV, ACV and MaxAddlAmt are computed on each read from these fields, so
 * they always reflect the latest merge.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Busi;


namespace Jalterel.Core.Project.Accumulation
{
    public class ItemDistributed
    {
        internal int _id;
        internal int _covID;
        internal int _subCovID;
        internal string _act;
        internal string _unit;
        internal double _base;
        /// <summary>
        /// Keyed by component ID, and BSCAmount reports the total over all IDs.
        /// </summary>
        internal BreakdownByIdDoubleVal _bscAmountByCmpID = new BreakdownByIdDoubleVal();
        internal string _bscCode;
        internal double _tax;
        internal double _addons;
        internal BreakdownByIdDoubleVal _taxOnBSCByCmpID = new BreakdownByIdDoubleVal();
        internal BreakdownByIdDoubleVal _addonsOnBSCByCmpID = new BreakdownByIdDoubleVal();
        /// <summary>
        /// Used only by ACV, and only for a PWI item.
        /// </summary>
        internal double _pwiBSCFullAmount;
        internal double _recDep;
        internal double _nonRecDep;
        internal bool _isPWI;
        internal double _salvageInsured;
        internal double _salvageTotal;
        internal double _qty;
        internal EstDataBase _estData;

        /// <summary>
        /// Only coverage, sub-coverage and estimate data are set here, and every amount starts at
        /// zero.
        /// </summary>
        internal ItemDistributed(int covID, int subCovID, EstDataBase estData)
        {
            _covID = covID;
            _subCovID = subCovID;
            _estData = estData;
        }

        /// <summary>
        /// Copies every field, including FactorDeduction through its property, so the new instance
        /// can be merged without summing into the peer's scalar fields.
        /// </summary>
        internal ItemDistributed(ItemDistributed peer)
        {
            _id = peer._id;
            _covID = peer._covID;
            _subCovID = peer._subCovID;
            _act = peer._act;
            _unit = peer._unit;
            _base = peer._base;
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
            FactorDeduction = peer.FactorDeduction;
            _estData = peer._estData;
        }

        public static ItemDistributed operator +(ItemDistributed left, ItemDistributed right)
        {
            // The result takes ID, activity, unit, code, PWI flag and estimate data from left, and
            // right adds only its amounts.
            ItemDistributed sum = new ItemDistributed(left);
            sum.Add(right);
            return sum;
        }

        internal void Add(ItemDistributed peer)
        {
            _base += peer._base;
            _bscAmountByCmpID.Add(peer._bscAmountByCmpID);
            _tax += peer._tax;
            _addons += peer._addons;
            _taxOnBSCByCmpID.Add(peer._taxOnBSCByCmpID);
            _addonsOnBSCByCmpID.Add(peer._addonsOnBSCByCmpID);
            _pwiBSCFullAmount += peer._pwiBSCFullAmount;
            _recDep += peer._recDep;
            _nonRecDep += peer._nonRecDep;
            _salvageInsured += peer._salvageInsured;
            _salvageTotal += peer._salvageTotal;
            // Quantity is summed only across different IDs, so two parts of item 5 with quantity 3
            // each give 3, but items 5 and 6 give 6.
            if (ID != peer.ID)
            {
                _qty += peer._qty;
            }
            FactorDeduction += peer.FactorDeduction;
        }

        public int ID { get { return _id; } }
        public string Act { get { return _act; } }
        public string Unit { get { return _unit; } }
        public double Base { get { return _base; } }
        public double BSCAmount { get { return _bscAmountByCmpID.GetTotal(); } }
        public string BSCCode { get { return _bscCode; } }
        public double Tax { get { return _tax; } }
        public double Addons { get { return _addons; } }
        public double TaxOnBSC { get { return _taxOnBSCByCmpID.GetTotal(); } }
        public double AddonsOnBSC { get { return _addonsOnBSCByCmpID.GetTotal(); } }
        public double RecDepreciation { get { return _recDep; } }
        public double NonRecDepreciation { get { return _nonRecDep; } }
        public bool isPWI { get { return _isPWI; } }
        public double SalvagedInsured { get { return _salvageInsured; } }
        public double SalvagedTotal { get { return _salvageTotal; } }
        public double Qty { get { return _qty; } }
        public double FactorDeduction { get; internal set; }
        /// <summary>
        /// With base 100, BSC 20, tax 10, add-ons 5, tax on BSC 2 and add-ons on BSC 1, RCV is 138.
        /// </summary>
        public double RCV { get { return _base + BSCAmount + _tax + _addons + TaxOnBSC + AddonsOnBSC; } }

        public double ACV
        {
            get
            {
                // With RCV 138, recoverable 10 and non-recoverable 5, ACV is 123.
                double acv = RCV - RecDepreciation - NonRecDepreciation;
                if (_isPWI)
                {
                    // For a PWI item, base, tax, add-ons and the full PWI BSC amount are also
                    // removed, so base 100, tax 10, add-ons 5 and full PWI BSC 20 lower ACV by 135
                    // more.
                    acv -= _base + _tax + _addons + _pwiBSCFullAmount;
                }
                return acv;
            }
        }

        /// <summary>
        /// The maximum additional amount: what RCV holds beyond ACV and non-recoverable
        /// depreciation, i.e. the recoverable depreciation, plus the PWI amounts for a PWI item.
        /// </summary>
        public double MaxAddlAmt { get { return RCV - ACV - NonRecDepreciation; } }

        public EstDataBase EstData { get { return _estData; } }
    }
}
