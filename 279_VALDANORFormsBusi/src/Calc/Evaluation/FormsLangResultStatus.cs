namespace VALDANOR.Forms.Busi.Calc.Evaluation
{
    /// <summary>
    /// How a FormsLang evaluation ended; on any error the result's Value is null.
    /// </summary>
    public enum FormsLangResultStatus
    {
        SUCCESS,
        SYNTAX_ERROR,
        TOKEN_ERROR,
        NUMBER_ERROR
    }
}
