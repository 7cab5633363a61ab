using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Evaluates TOL which has three different types of variables:
    /// where QQ represents a quantity variable (someone elses input), FF a factor variable
    /// QQ represent a quantity variable
    /// FF represent a factor variable
    /// TT represent a task variable
    /// </summary>
    public class EvalTOL
    {
        internal EstData _estData;
        internal int _grpID;
        internal int _itemID;
        internal double _qty;
        private EvalTOLHandler _handler;

        public EvalTOL(EstData estData, int grpID, int itemID, double qty)
        {
            _estData = estData;
            _grpID = grpID;
            _itemID = itemID;
            _qty = qty;

            // The handler takes a snapshot of the fields as they are at this point.
            _handler = new EvalTOLHandler(this);
        }

        /// <summary>
        /// With group and item set to 0, only Q and literals can resolve.
        /// </summary>
        public EvalTOL(EstData estData) : this(estData, 0, 0, 0)
        {
        }

        public EvalTOLHandler Handler { get { return _handler; } }

        /// <summary>
        /// Updates this object's fields and rebuilds the handler with the new IDs.
        /// </summary>
        public void SetGrpAndItemID(int grpID, int itemID)
        {
            _grpID = grpID;
            _itemID = itemID;
            _handler = new EvalTOLHandler(this);
        }

        /// <summary>
        /// Updates the quantity and rebuilds the handler so it uses the new value.
        /// </summary>
        public void SetQuantity(double qty)
        {
            _qty = qty;
            _handler = new EvalTOLHandler(this);
        }

        public bool Eval(string expr, out double retResult, out string errorStr, Boolean round)
        {
            //return the quantity from the formula of who we are taking
            return Evaluator.GetQtyFromTOLCalcString(expr, _handler, out retResult, out errorStr, round);
        }

        public bool Eval(string expr, out double retResult, out string errorStr)
        {
            // Rounds by default.
            return Eval(expr, out retResult, out errorStr, true);
        }
    }
}
