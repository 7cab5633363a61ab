/*
 * Checks only whether an expression parses, using a handler that accepts any legal variable name
 * as zero. On failure for user-typed input, it prefers the implied-multiply message from
 * EvalMethods over the evaluator's own.
 */
using Core.Sys;

namespace Ixrerio.Busi.EstimateData
{
    public class EvalEstDataSyntaxOnly
    {
        EvalEstDataSyntaxOnlyHandler _handler;

        public EvalEstDataSyntaxOnly()
        {
            _handler = new EvalEstDataSyntaxOnlyHandler();
        }

        public EvalEstDataSyntaxOnlyHandler Handler { get { return _handler; } }

        public bool Eval(string expr, out string errorStr, bool userEntered)
        {
            errorStr = "";

            // An empty expression counts as valid without calling the evaluator.
            if (expr.Length == 0)
            {
                return true;
            }

            try
            {
                // The result is discarded; only whether Calculate throws matters.
                Evaluator.Calculate(expr, _handler);
                return true;
            }
            catch (EvaluatorErrorException e)
            {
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
