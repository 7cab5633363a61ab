/*
 * Runs the Evaluator on an aging formula with a handler that overrides no variable lookup,
 * returning the value and an empty error string, or 0 and the evaluator's error text on failure.
 */
using Core.Sys;

namespace Ixrerio.Busi.EstimateData
{
    public class EvalEstDataAge
    {
        EvalEstDataAgeHandler _ageHandler;
        public EvalEstDataAge()
        {
            _ageHandler = new EvalEstDataAgeHandler();
        }

        public EvalEstDataAgeHandler Handler { get { return _ageHandler; } }

        /// <summary>
        /// Unlike EvalEstData.Eval, this has no empty-expression shortcut, no result ceiling and no
        /// implied-multiply check.
        /// </summary>
        public bool Eval(string expr, out double retResult, out string errorStr)
        {
            try
            {
                double result = (double)Evaluator.Calculate(expr, _ageHandler);
                retResult = result;
                errorStr = "";
                return true;
            }
            catch (EvaluatorErrorException e)
            {
                errorStr = e.ErrorString;
                retResult = 0;
                return false;
            }
        }
    }

}
