using System;

namespace Core.Sys
{
	/// <summary>
	/// Base handler that knows no variables or functions; subclasses override EvalVar and EvalFunc
	/// to supply values.
	/// </summary>
	public class EvalHandler
	{
		private EvaluatorFlags _flags;

		public EvalHandler(EvaluatorFlags flags)
		{
			_flags = flags;
		}

		public EvaluatorFlags Flags
		{
			get	{return _flags;}
			set	{_flags = value;}
		}

		/// <summary>
		/// If the variable exists, set result to the new value and return true, else return false.
		/// </summary>
		/// <param name="var"></param>
		/// <param name="retValue"></param>
		/// <returns></returns>
		public virtual bool EvalVar(string var, out object retValue)
		{
			// The placeholder is an int 0 here while the syntax-check subclasses give a double
			// 0.0.
			retValue = 0;
			return false;	// unkown variable!
		}

		/// <summary>
		/// If the function exists, set retValue and return true else return false.
		/// </summary>
		/// <param name="funcName"></param>
		/// <param name="inParams"></param>
		/// <param name="retValue"></param>
		/// <returns></returns>
		public virtual bool EvalFunc(string funcName, object[] inParams, out object retValue)
		{
			retValue = 0;
			return false;
		}
	}
}
