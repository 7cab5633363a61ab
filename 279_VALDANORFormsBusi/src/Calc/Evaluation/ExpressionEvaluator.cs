namespace VALDANOR.Forms.Busi.Calc.Evaluation
{
    /// <summary>
    /// Runs FormsLang code blocks. A block keyed by a group instance id uses that instance's
    /// tokens when the input has them, else the base tokens.
    /// </summary>
    public class ExpressionEvaluator : IExpressionEvaluator
    {
        public FormsLangOutput GroupEvaluate(FormsLangInput formsLangInput)
        {
            var output = new FormsLangOutput();
            foreach (var block in formsLangInput.Code)
            {
                FormsLangTokens tokens;
                if (!formsLangInput.Tokens.TryGetValue(block.Key, out tokens))
                {
                    formsLangInput.Tokens.TryGetValue(FormsLangInput.BaseTokensKey, out tokens);
                }

                var results = new FormsLangCalculationResult();
                foreach (var code in block.Value)
                {
                    results[code.Key] = FormsLang.Evaluate(code.Value, tokens);
                }
                output[block.Key] = results;
            }
            return output;
        }
    }
}
