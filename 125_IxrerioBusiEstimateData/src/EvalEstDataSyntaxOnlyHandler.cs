/*
 * Lets the evaluator accept any name that Dim.IsLegalVariable allows, giving it 0.0, so syntax can
 * be checked without estimate data.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.Busi.EstimateData
{
    public class EvalEstDataSyntaxOnlyHandler : EvalHandler
    {
        public EvalEstDataSyntaxOnlyHandler () : base( (EvaluatorFlags)20)
        {
        }

        public override bool EvalVar(string var, out object result)
        {
            result = 0.0;
            if (Dim.IsLegalVariable(var))
            {
                return true;
            }

            return false;
        }
    }

}
