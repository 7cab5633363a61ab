using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Evaluator for TOL which has three different types of variables:
    /// where QQ represents a quantity variable (someone elses input), FF a factor variable
    /// QQ represent a quantity variable
    /// FF represent a factor variable
    /// TT represent a task variable
    /// </summary>
    public class EvalTOLHandler : EvalHandler
    {
        EstData _estData;       //for evaluating FF variables; pointer is shared
        int _grpID;             //for evaluating FF variables
        int _itemID;            //possible for evaluating TT variables
        double _qty;            //for evaluating QQ varaibles

        /// <summary>
        /// InMetric is always set here, whatever the project's units.
        /// </summary>
        public EvalTOLHandler (EstData estData, int grpID, int itemID, double qty) : base(EvaluatorFlags.NoFlags | EvaluatorFlags.NoFlags | EvaluatorFlags.NoFeetInches)
        {
            _estData = estData;
            _grpID = grpID;
            _itemID = itemID;
            _qty = qty;
        }

        /// <summary>
        /// Copies the fields once; EvalTOL builds a new handler when SetGrpAndItemID or
        /// SetQuantity is called.
        /// </summary>
        public EvalTOLHandler(EvalTOL evalTOL) : this (evalTOL._estData, evalTOL._grpID, evalTOL._itemID, evalTOL._qty)
        {
        }

        public override bool EvalVar(string var, out object result)
        {
            result = 0.0;

            // Q is matched first and returns the quantity given at construction.
            if (String.Compare(var, "Q", StringComparison.CurrentCultureIgnoreCase)==0)
            {
                result = _qty;
                return true;
            }

            //return the quantity from the formula of who we are trying to take
            if (Dim.IsLegalVariable(var))
            {
                // A group ID of 0 means no group is set, so other variables fail; the
                // single-argument EvalTOL constructor leaves it that way.
                if (_grpID == 0) return false;

                object varValue;
                if (!_estData.GetVariableValueForGrp(_grpID, _itemID, var, out varValue, false)) return false;

                // The value is unboxed straight to double, so any other boxed type throws.
                result = (double)varValue;
                return true;
            }
            else 
            {
                return false;
            }
        }
    }
}
