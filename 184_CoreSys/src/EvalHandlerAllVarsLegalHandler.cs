/*
 * Accepts every variable name as defined with value 0d, and adds TestSyntaxOnly to the caller's
 * flags.
 */
namespace Core.Sys
{
	public class EvalHandlerAllVarsLegalHandler : EvalHandler
	{

		public EvalHandlerAllVarsLegalHandler(EvaluatorFlags flags)
			: base(flags | EvaluatorFlags.TestSyntaxOnly)
		{
		}

		public override bool EvalVar(string var, out object result)
		{
			result = 0d;

			return true;
		}

	}
}
