/*
 * Lists evaluator error codes. None is zero and so is the default; the rest name arithmetic,
 * syntax, type and parameter faults.
 */
namespace Jalterel.Core.Project
{
    public enum EvaluatorError
    {
        None,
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
