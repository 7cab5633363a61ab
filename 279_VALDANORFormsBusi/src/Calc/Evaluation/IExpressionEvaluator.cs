namespace VALDANOR.Forms.Busi.Calc.Evaluation
{
    public interface IExpressionEvaluator
    {
        /// <summary>
        /// Evaluates every code block of the input against its tokens; the output is keyed like
        /// the input's Code.
        /// </summary>
        FormsLangOutput GroupEvaluate(FormsLangInput formsLangInput);
    }
}
