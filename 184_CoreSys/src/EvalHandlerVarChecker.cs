/*
 * Reports a variable as known only when its name is in the given list, always with value 0d, and
 * adds TestSyntaxOnly to the caller's flags.
 */
using System;
using System.Collections.Generic;

namespace Core.Sys
{
	public class EvalHandlerVarChecker : EvalHandler
	{
		private List<string> _allowedVars;

		public EvalHandlerVarChecker(EvaluatorFlags flags, List<string> allowedVars)
			: base(flags | EvaluatorFlags.TestSyntaxOnly)
		{
			// The list is kept by reference, so later changes by the caller affect lookups.
			_allowedVars = allowedVars;
		}

		public override bool EvalVar(string var, out object result)
		{
			result = 0d;
			bool retVal = false;

			if (_allowedVars.Contains(var))
			{
				retVal = true;
			}

			return retVal;
		}

	}
}
