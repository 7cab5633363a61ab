namespace Core.Sys
{
    using System;

    #region Evaluator Enumerations

    /// <summary>
    /// Definitions of various errors that can be thrown when parsing an expression.
    /// </summary>
    public enum EvaluatorError
    {
        /// <summary>
        /// No Error
        /// </summary>
        None = 0,

        /// <summary>
        /// Divide by 0
        /// </summary>
        DivideBy0,

        /// <summary>
        /// Square root of negative number.
        /// </summary>
        NegativeSquareRoot,

        /// <summary>
        /// Illegal operator
        /// </summary>
        IllegalOperator,

        /// <summary>
        /// Illegal end of operator
        /// </summary>
        IllegalEndOperator,

        /// <summary>
        /// Unknown operator
        /// </summary>
        UnknownOperator,

        /// <summary>
        /// Undefined variable
        /// </summary>
        UndefinedVar,

        /// <summary>
        /// Missing left parenthesis
        /// </summary>
        MissingLeftParen,

        /// <summary>
        /// Missing right parenthesis
        /// </summary>
        MissingRightParen,

        /// <summary>
        /// Missing quote
        /// </summary>
        MissingQuote,

        /// <summary>
        /// Illegal number format
        /// </summary>
        IllegalNumber,

        /// <summary>
        /// Wrong number of params
        /// </summary>
        WrongNumParams,

        /// <summary>
        /// Operand type is wrong
        /// </summary>
        IllegalType,

        /// <summary>
        /// Missing operator
        /// </summary>
        MissingOperator,

        /// <summary>
        /// Implied multiplication is NOT allowed
        /// </summary>
        ImpliedMultiplyNotAllowed
    }

    /// <summary>
    /// Evaluator Flags enumeration.  
    /// Different from other enums since this enum supports being combined 
    /// with other Evaluator Flags via the (|) operator.
    /// </summary>
    [Flags]
    public enum EvaluatorFlags 
        {
        /// <summary>
        /// No Flags.
        /// </summary>
        NoFlags             = 0x0000,

        /// <summary>
        /// Numeric Only.
        /// </summary>
        NumericOnly         = 0x0001,

        /// <summary>
        /// No Implied Multiply.
        /// </summary>
        NoImpliedMultiply   = 0x0002,

        /// <summary>
        /// Strict Implied Multiply.
        /// </summary>
        StrictImpliedMultiply = 0x0004,

        /// <summary>
        /// No Feet-Inches.
        /// </summary>
        NoFeetInches        = 0x0008,

        /// <summary>
        /// Test syntax only.
        /// </summary>
        TestSyntaxOnly      = 0x0010,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        IgnoreCase          = 0x0020,
        // Named by 029 (Ixrerio.UI.Reporting: its print-only-if expression check), which no version of the enum held; added at the end, no number moved.
        BIND_BOOLEAN        = 0x0040,
        // Named by 195 (Ixrerio.UI.PLControls: the sales tax base's check), which no version of the enum held; added at the end, no number moved.
        SendToken           = 0x0080,
        // Named by 100 (Ixrerio.UI.Proj's GenericCalculator, the XV writer's calculator), which no version of the enum
        // held; added at the end, no number moved. No evaluator reads them.
        Formulas            = 0x0100,
        IntegerMode         = 0x0200
        }
    #endregion Evaluator Enumerations
}
