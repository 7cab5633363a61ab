using System;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Calculations;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// EvalEstData is used to actually evaluate an expression.
    /// It evaluates all the components of an expression,
    /// to do so it calls into EstDataBase to retrieve any data it needs 
    /// </summary>
    public class EvalEstData
    {
        /// <summary>
        /// Read directly by EvalEstDataHandler to resolve variables for this group and item.
        /// </summary>
        internal EstDataBase _estData;
        internal int _grpID;
        internal int _itemID;
        internal ITransferItemDoc _transferItemDoc;

        private EvalEstDataHandler _handler;

        /// <summary>
        /// CTor
        /// </summary>
        /// <param name="estData"></param>
        /// <param name="grpID"></param>
        /// <param name="itemID"></param>
        /// <param name="allowMissingSupplied"></param>
        /// <param name="treatMissingVarAsOK"> for invalidation purpose </param>
        /// <param name="trItem"></param>
        public EvalEstData(EstDataBase estData, int grpID, int itemID, bool allowMissingSupplied, bool treatMissingVarAsOK, ITransferItemDoc trItem = null)
        {
            _estData = estData;
            _grpID = grpID;
            _itemID = itemID;
            _transferItemDoc = trItem;

            // The handler is built from this object, so the estimate fields must already be set
            // above; its constructor reads the estimate's metric setting.
            _handler = new EvalEstDataHandler(this, allowMissingSupplied, treatMissingVarAsOK);
        }

        public bool Eval(string expr, out double retResult, out string errorStr, out bool missingSupplied, bool userEntered)
        {
            errorStr = "";
            retResult = 0.0;
            missingSupplied = false;
            //
            // If expr is empty, then return 0.0
            //
            if (expr.Length == 0 || expr == RS.DEFAULT)
            {
                return true;
            }
            try
            {
                // Evaluator.Calculate returns object; the cast assumes it yields a double for
                // these flags, and an evaluator error arrives as EvaluatorErrorException rather
                // than a return value.
                _handler.MissingSupplied = false;
                Double result = (Double)Evaluator.Calculate(expr, _handler);

                // IF RESULT > 9.99e6 RETURN AN ERROR
                if (result > 9.99999999e6)
                {
                    errorStr = RS.EWD2_CANT_REACH_TEN_MILLION;
                    return false;
                }
                else
                {
                    // Read only after a successful calculation. The flag is cleared before each
                    // calculation, so it reports whether any variable was supplied as missing.
                    missingSupplied = _handler.MissingSupplied;
                    retResult = result;
                    return true;
                }
            }
            catch (EvaluatorErrorException e)
            {
                // The implied-multiply check only refines the message for typed input; when it
                // finds nothing, the evaluator's own error string is used.
                if (userEntered)
                {
                    //
                    // Check to see if the expression contains a missing implied multiplication.
                    //
                    if (EvalMethods.ContainsIllegalImpliedMultiply(expr, out errorStr))
                    {
                        return false;
                    }
                }
                errorStr = e.ErrorString;
                return false;
            }
        }
    }

	public class EvalEstDataHandler : EvalHandler
	{
		private EvalEstData			_evalEstData;
		private bool				_allowMissingSupplied;
		private bool				_missingSupplied;
        private bool				_treatMissingVarAsOK;


        #region Construction
        /// <summary>
        /// Metric conversions are enabled only when the estimate is metric; division by zero is
        /// checked so it raises an evaluator error.
        /// </summary>
        public EvalEstDataHandler(EvalEstData evalEstData, bool allowMissingSupplied, bool treatMissingVarAsOK) 
		  : base(EvaluatorFlags.MathFunctions | EvaluatorFlags.ConversionFunctions | EvaluatorFlags.CheckDivByZero | (evalEstData._estData.Estimate.Info.IsMetric ? EvaluatorFlags.UseMetricConversions : 0) )
		{
			_evalEstData = evalEstData;
			_allowMissingSupplied = allowMissingSupplied;
            _treatMissingVarAsOK = treatMissingVarAsOK;
		}
        #endregion Construction

        public override bool EvalVar(string var, out object result)
		{
			result = 0.0;
			object value;

			if (_evalEstData._estData.GetVariableValueForGrp(_evalEstData._grpID, _evalEstData._itemID, var, out value, false, _treatMissingVarAsOK, _evalEstData._estData.GetGeneralDataProvider(), _evalEstData._transferItemDoc))
			{
				double double_value  = System.Convert.ToDouble(value);
				result = double_value;
				return true;
			}

			// No variable w/that name in normal table
			// But valid DIM - 

			// ADDED BD2-SH->HH
			if( var.Length >= 2
				&& string.Compare( var.Substring( 0, 2 ), "SH", StringComparison.CurrentCultureIgnoreCase ) == 0
				)
			{
				string	xformed_var	= "HH" + var.Substring( 2 );

				return EvalVar( xformed_var, out result );
			}

			// A legal dimension with no value yields 0 and is flagged as supplied, but only when
			// the caller allows it; otherwise the name is unknown.
			if (_allowMissingSupplied && Dim.IsLegalVariable(var ))
			{
				result = 0.0;
				_missingSupplied = true;
				return true;
			}

			return false;
		}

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
