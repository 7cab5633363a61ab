/*
 * Turns an expression result into a visibility flag: a boolean result is taken as is, and any
 * non-boolean value counts as false. The flag is then inverted for any action other than Show.
 */
using Claims.Services.FormBuilder.Data.Enums;
using VALDANOR.Forms.Busi.Calc.Evaluation;

namespace VALDANOR.Forms.Busi.Calc.Programs
{
    public class HideShowProgram : IHideShowProgram
    {
        public bool EvaluateCalculationResult(FormsLangResult evaluationResult, LogicAction logicAction)
        {
            return ConvertFormsLangResult(evaluationResult, logicAction);
        }

        private bool ConvertFormsLangResult(FormsLangResult formsLangResult, LogicAction logicAction)
        {
            bool shown = false;
            if (formsLangResult.Value is bool)
            {
                shown = (bool)formsLangResult.Value;
            }

            return logicAction != LogicAction.Show ? !shown : shown;
        }
    }
}
