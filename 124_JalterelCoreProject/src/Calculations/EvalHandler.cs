/*
 * Supplies callbacks for resolving variables and functions during expression evaluation. The base
 * handler resolves nothing, returning false with a boxed integer 0. Both subclasses add
 * TestSyntaxOnly to the given flags and answer variables with a boxed 0.0; one accepts every name,
 * the other only names in its list.
 */
namespace Jalterel.Core.Project.Calculations
{
    public class EvalHandler
    {
        private EvaluatorFlags _flags;

        public EvalHandler(EvaluatorFlags flags)
        {
            _flags = flags;
        }

        public EvaluatorFlags Flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        public virtual bool EvalVar(string var, out object retValue)
        {
            retValue = 0;
            return false;
        }

        public virtual bool EvalFunc(string funcName, object[] inParams, out object retValue)
        {
            retValue = 0;
            return false;
        }
    }

    public class EvalHandlerAllVarsLegalHandler : EvalHandler
    {
        public EvalHandlerAllVarsLegalHandler(EvaluatorFlags flags)
            : base(flags | EvaluatorFlags.TestSyntaxOnly)
        {
        }

        public override bool EvalVar(string var, out object result)
        {
            result = 0.0;
            return true;
        }
    }

    public class EvalHandlerVarChecker : EvalHandler
    {
        private System.Collections.Generic.List<string> _allowedVars;

        public EvalHandlerVarChecker(EvaluatorFlags flags,
            System.Collections.Generic.List<string> allowedVars)
            : base(flags | EvaluatorFlags.TestSyntaxOnly)
        {
            _allowedVars = allowedVars;
        }

        public override bool EvalVar(string var, out object result)
        {
            result = 0.0;
            // List.Contains uses the default string equality, which is case-sensitive, so "Qty"
            // and "qty" differ.
            return _allowedVars.Contains(var);
        }
    }
}
