/*
 * Supplies flags and variable values to SktEvaluator: the base handler resolves nothing, so GetVar
 * reports any variable as undefined, while the derived handler forces TestSyntaxOnly, under which
 * SktEvalTypeHolder.Instance flows through operators instead of real values.
 */
using System;
using Sketch.Data.Res.Extras;
using Sketch.Sys;

namespace Sketch.Busi.Data
{
	/// <summary>
	/// Default handler for variables and functions of the expression evaluator.
	/// </summary>
	class SktEvalHandler
	{
		SktEvaluatorFlags _flags;

		public SktEvalHandler( SktEvaluatorFlags flags )
		{
			_flags = flags;
		}

		public SktEvaluatorFlags Flags
		{
			get { return _flags; }
			set { _flags = value; }
		}

		public virtual bool EvalVar( string var, out object retValue )
		{
			retValue = 0;
			return false;
		}

		public virtual bool EvalFunc( string funcName, object[] inParams, out object retValue )
		{
			retValue = 0;
			return false;
		}
	}

	class SktEvalHandlerAllVarsLegalHandler : SktEvalHandler
	{
		public SktEvalHandlerAllVarsLegalHandler( SktEvaluatorFlags flags )
			: base( flags | SktEvaluatorFlags.TestSyntaxOnly )
		{

		}

		/// <summary>
		/// Answers every name with 0.0, though while TestSyntaxOnly stays set the evaluator returns
		/// the placeholder before ever asking.
		/// </summary>
		public override bool EvalVar( string var, out object result )
		{
			result = (double)0;
			return true;
		}
	}

	public class SktEvalTypeHolder
	{
		public static SktEvalTypeHolder Instance = new SktEvalTypeHolder();

		SktEvalTypeHolder()
		{
		}
	}
}
