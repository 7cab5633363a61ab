using Claims.Services.FormBuilder.Data.Enums;
using VALDANOR.Forms.Busi.Calc.Evaluation;

namespace VALDANOR.Forms.Busi.Calc.Programs
{
    public interface IHideShowProgram
    {
        /// <summary>
        /// Whether the element is shown, given its show/hide expression result and logic action.
        /// </summary>
        bool EvaluateCalculationResult(FormsLangResult evaluationResult, LogicAction logicAction);
    }
}
