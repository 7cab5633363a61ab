using System;


namespace Jalterel.Core.Project.Calculations
{
    /// <summary>
    /// A special Evaluation Handler to test if Arcanum can evaluate variables
    /// </summary>
    public class EvalHandlerAllVarsLegalHandler : EvalHandler
    {
        /// <summary>
        /// The syntax-only flag is always added, whatever flags the caller passes.
        /// </summary>
        public EvalHandlerAllVarsLegalHandler(EvaluatorFlags flags) : base(flags | EvaluatorFlags.TestSyntaxOnly)
        {
        }

        public override bool EvalVar(string var, out Object result)
        {
            // Every variable is accepted as the double 0, so an expression is only checked for
            // form, never for known names.
            result = (Double)0;
            return true;
        }
    }
}
