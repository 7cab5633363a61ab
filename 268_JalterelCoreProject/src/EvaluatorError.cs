// ReSharper disable once CheckNamespace
namespace Jalterel.Core.Project
{
    /// <summary>
    /// Error codes from the expression evaluator; members after None count up from one.
    /// </summary>
    public enum EvaluatorError
    {
        /// <summary>
        /// Zero, so a default value means evaluation raised no error.
        /// </summary>
        None = 0,
        DivideBy0,
        NegativeSquareRoot,
        IllegalOperator,
        IllegalEndOperator,
        UnknownOperator,
        UndefinedVar,
        MissingLeftParen,
        MissingRightParen,
        MissingQuote,
        IllegalNumber,
        WrongNumParams,
        IllegalType,
        MissingOperator,
        ImpliedMultiplyNotAllowed,
    }
}
