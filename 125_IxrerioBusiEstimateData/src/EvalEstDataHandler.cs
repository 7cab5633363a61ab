/*
 * Resolves formula variables for EvalEstData by looking them up in the estimate for its group and
 * item IDs. A failed SH-prefixed name is retried once as the HH name with the same suffix. When
 * missing values are allowed, any legal variable still unresolved yields 0 and sets
 * MissingSupplied, which EvalEstData reads back after each calculation.
 */
using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.EstimateData
{
    public class EvalEstDataHandler : EvalHandler
    {
        #region Private Member Variables

        EvalEstData _evalEstData;
        bool _allowMissingSupplied;
        bool _missingSupplied;
        bool _treatMissingVarAsOK;

        #endregion

        public EvalEstDataHandler(EvalEstData evalEstData, bool allowMissingSupplied) :
            this(evalEstData, allowMissingSupplied, false)
        {
        }

        /// <summary>
        /// The base call casts the estimate data to ProjectDoc, so it must be one; metric projects
        /// add the NoFeetInches flag.
        /// </summary>
        public EvalEstDataHandler(EvalEstData evalEstData, bool allowMissingSupplied, bool treatMissingVarAsOK) :
            base(EvaluatorFlags.NoFlags | EvaluatorFlags.NoFlags | (((ProjectDoc)evalEstData._estData).Info.IsMetric ? EvaluatorFlags.NoFeetInches : EvaluatorFlags.NoFlags))
        {
            _evalEstData = evalEstData;
            _allowMissingSupplied = allowMissingSupplied;
            _treatMissingVarAsOK = treatMissingVarAsOK;
        }

        public override bool EvalVar(string var, out object result)
        {
            result = 0.0;
            object obj;
            if (_evalEstData._estData.GetVariableValueForGrp(_evalEstData._grpID, _evalEstData._itemID, var, out obj, false, _treatMissingVarAsOK))
            {
                double d = Convert.ToDouble(obj);
                result = d;
                return true;
            }

            //special code for allowing SH## variables to fall back on same value HH##
            if ((var.Length >= 2) && (String.Compare(var.Substring(0, 2), "SH", StringComparison.CurrentCultureIgnoreCase) == 0))
            {
                // E.g. SH12 fails, so HH12 is looked up; HH names don't pass the SH test, so the
                // retry happens once, and its outcome, including the missing-supplied fallback, is
                // returned as is.
                String varHH = "HH" + var.Substring(2);
                return EvalVar(varHH, out result);
            }

            if (_allowMissingSupplied && Dim.IsLegalVariable(var))
            {
                result = 0.0;
                _missingSupplied = true;
                return true;
            }

            //not found here; go back to default EvalVar
            return false;
        }

        // Set by any lookup that supplies a missing value; EvalEstData clears it before each calculation.
        public bool MissingSupplied { get { return _missingSupplied; } internal set { _missingSupplied = value; } }
    }

}
