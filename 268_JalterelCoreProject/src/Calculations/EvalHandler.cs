using System;

namespace Jalterel.Core.Project.Calculations
{
    /// <summary>
    /// Base handler: it knows no variables, so EvalVar reports failure with a zero result.
    /// </summary>
    public class EvalHandler
    {
        private EvaluatorFlags _flags;
        /// <summary>
        /// Creates a new Evaluation Handler
        /// </summary>
        /// <param name="flags">The flags for the evaluation handler. A handler may have specialized behavior based on the flags.</param>
        public EvalHandler(EvaluatorFlags flags)
        {
            _flags = flags;
        }
        /// <summary>
        /// The handler flags
        /// </summary>
        public EvaluatorFlags Flags { get { return _flags; } }
        /// <summary>
        /// Evaluates or tests a variable
        /// </summary>

        public virtual bool EvalVar(String var, out Object retValue)
        {
            // The out value is always set, even on failure, because C# requires it.
            retValue = 0;
            return false;
        }
    }
}
