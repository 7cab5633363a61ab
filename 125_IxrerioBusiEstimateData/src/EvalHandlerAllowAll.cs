/*
 * Answers every variable lookup with 0.0 and success, so the evaluator rejects no name.
 */
using Core.Sys;

namespace Ixrerio.Busi.EstimateData
{
    public class EvalHandlerAllowAll : EvalHandler
    {
        public EvalHandlerAllowAll() : base(EvaluatorFlags.NoFlags)
        {
        }

        public override bool EvalVar(string var, out object retValue)
        {
            retValue = 0.0;
            return true;
        }
    }

}
