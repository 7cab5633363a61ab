/*
 * Resolves variable names to numbers for the base EvalHandler by querying the estimate data for
 * the group and item held in the EvalEstData. A lookup that fails has two fallbacks: an
 * SH-prefixed name is retried as HH, and, when allowed, a legal but unknown name is supplied as
 * zero. Supplying a zero sets a flag that callers can read through MissingSupplied.
 */
using System;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Calculations;

namespace Jalterel.Core.Project.Busi
{

	public class EvalEstDataHandler : EvalHandler
	{
		private EvalEstData _evalEstData;
		private bool _allowMissingSupplied;
		private bool _missingSupplied;
		private bool _treatMissingVarAsOK;

		public EvalEstDataHandler(EvalEstData evalEstData, bool allowMissingSupplied)
			: this(evalEstData, allowMissingSupplied, false)
		{
		}

		public EvalEstDataHandler(EvalEstData evalEstData, bool allowMissingSupplied, bool treatMissingVarAsOK)
			: base(evalEstData._estData.Estimate.Info.IsMetric ? EvaluatorFlags.NoFeetInches : EvaluatorFlags.NoFlags)
		{
			_evalEstData = evalEstData;
			_allowMissingSupplied = allowMissingSupplied;
			_treatMissingVarAsOK = treatMissingVarAsOK;
		}

		public override bool EvalVar(string var, out object result)
		{
			// When every lookup and fallback fails, false is returned with result left at zero.
			result = 0d;

			object value;
			if (_evalEstData._estData.GetVariableValueForGrp(_evalEstData._grpID, _evalEstData._itemID, var, out value, false,
				_treatMissingVarAsOK, _evalEstData._estData.GetGeneralDataProvider(), _evalEstData._transferItemDoc))
			{
				double number = Convert.ToDouble(value);
				result = number;
				return true;
			}

			// For example, "SH3" is retried as "HH3". That retry's outcome is returned directly,
			// so the zero-supply fallback is checked against "HH3" and never against "SH3".
			if (var.Length >= 2 && string.Compare(var.Substring(0, 2), "SH", StringComparison.CurrentCultureIgnoreCase) == 0)
			{
				string heightVar = "HH" + var.Substring(2);
				return EvalVar(heightVar, out result);
			}

			// Only names that Dim.IsLegalVariable accepts get a supplied zero; others still fail.
			if (_allowMissingSupplied && Dim.IsLegalVariable(var))
			{
				result = 0d;
				_missingSupplied = true;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Set by any EvalVar call that supplies a missing value; EvalEstData clears it before each
		/// calculation.
		/// </summary>
		public bool MissingSupplied
		{
			get
			{
				return _missingSupplied;
			}
			internal set
			{
				_missingSupplied = value;
			}
		}
	}
}
