using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// Evaluator handler for checking the syntax of a xactimte calculation
    /// </summary>
    public class CalcSyntaxCheckHandler : EvalHandler
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CalcSyntaxCheckHandler()
            : base(EvaluatorFlags.TestSyntaxOnly) {
        }

        /// <summary>
        /// Called for each variable during evaluation
        /// </summary>
        /// <param name="var">Being the variable</param>
        /// <param name="result">The result, always 0.0</param>
        /// <returns>True if valid</returns>
        public override bool EvalVar([NotNull] string var, out object result)
        {
            // The value is irrelevant for a syntax check; any number lets evaluation continue.
            result = 0.0;
            // A variable passes only if its base name is a known dimension variable and its
            // subroom number is not above 999.
            return Dim.IsLegalVariable(var); 
        }
    }
}
