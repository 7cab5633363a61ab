using Core.Sys;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Evaluator usedfor the aging formula
    /// </summary>
    public class EvalEstDataAgeHandler : EvalHandler
    {
        /// <summary>
        /// Adds no variable lookup of its own, so variables go to the base handler's default.
        /// </summary>
        public EvalEstDataAgeHandler () : base(EvaluatorFlags.NoFlags | EvaluatorFlags.NoFlags)
        {
        }
    }

}
