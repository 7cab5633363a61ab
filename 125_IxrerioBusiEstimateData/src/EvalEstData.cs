using Core.Data;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Evaluates estimate and takes appropriate formula; contains a specific handler to determine
    /// which estimate variable got referenced in the formula (EvalEstDataHandler)
    /// </summary>
    public class EvalEstData
    {
        internal EstData _estData;
        internal int _grpID;
        internal int _itemID;
        EvalEstDataHandler _handler;

        public EvalEstData(EstData estData, int grpID, int itemID, bool allowMissingSupplied) :
            this (estData, grpID, itemID, allowMissingSupplied, false)
        {
        }

        public EvalEstData(EstData estData, int grpID, int itemID, bool allowMissingSupplied, bool treatMissingVarAsOK)
        {
            _estData = estData;
            _grpID = grpID;
            _itemID = itemID;
            _handler = new EvalEstDataHandler(this, allowMissingSupplied, treatMissingVarAsOK);
        }

        public EvalEstDataHandler Handler { get { return _handler; } }

        /// <summary>
        /// Given the expr, calculate the quantity or rate; use EvalEstDataHandler to determine
        /// which estimate varaible we need to base it on
        /// </summary>
        /// <param name="expr"></param>
        /// <param name="retResult"></param>
        /// <param name="errorStr"></param>
        /// <param name="missingSupplied">true if we could only return a calculated value assuming
        /// some estimate variables are supplied; used when a formula has an xSUB.xUNPROT that
        /// appears on a pySUB, yet estimate only has siSUB or rfSUB</param>
        /// <returns></returns>
        public bool Eval(string expr, out double retResult, out string errorStr, out bool missingSupplied, bool userEntered)
        {
            // Outputs are set first so every return leaves them defined.
            errorStr = "";
            retResult = 0;
            missingSupplied = false;

            // An empty formula or the default marker counts as valid with a result of 0.
            if (expr.Length == 0 || expr == RS.DEFAULT)
            {
                return true;
            }

            try
            {
                _handler.MissingSupplied = false;
                double result = (double)Evaluator.Calculate(expr, _handler);

                // Results above 9,999,999.99 are rejected, since quantities and rates must stay
                // below ten million.
                if (result > 9999999.99)
                {
                    errorStr = RS.EWD2_CANT_REACH_TEN_MILLION;
                    return false;
                }

                // Read after Calculate so the flag matches this evaluation.
                missingSupplied = _handler.MissingSupplied;
                retResult = result;

                return true;
            }
            catch (EvaluatorErrorException e)
            {
                // The implied-multiply hint is given only for user-entered formulas; otherwise the
                // evaluator's own error is returned.
                if (userEntered && EvalMethods.ContainsIllegalImpliedMultiply(expr, out errorStr))
                {
                    return false;
                }

                errorStr = e.ErrorString;
                return false;
            }
        }
    }
}
