namespace Core.Data
{
    /// <summary>
    /// Identifies the possible layouts of a mask string. Do not change
    /// the text in the comments as this is used by Jalterel to output the
    /// list of enums to a python file.
    /// </summary>
    public enum MaskCharIndex
    {
        /// <summary>
        /// (_999) 999-9999
        /// </summary>
        Numeric,
        /// <summary>
        /// A9
        /// </summary>
        Alpha,
        /// <summary>
        /// AA9
        /// </summary>
        AlphaCaps,
        /// <summary>
        /// A9_
        /// </summary>
        AlphaNumeric,
        /// <summary>
        /// AA9_
        /// </summary>
        AlphaNumericCaps,
        /// <summary>
        /// __9
        /// </summary>
        AlphaNumericUnderScore,
        /// <summary>
        /// AA9
        /// </summary>
        AlphaNumericUnderScoreCaps,
        /// <summary>
        /// AC9@*DN
        /// </summary>
        DataTransferable,
        /// <summary>
        /// AAA*DN
        /// </summary>
        DataTransferableCaps,
        /// <summary>
        /// C
        /// </summary>
        AnyChar,
        /// <summary>
        /// A
        /// </summary>
        AnyCharCaps,
        /// <summary>
        /// N
        /// </summary>
        AnyNonWhiteChar,
        /// <summary>
        /// AN
        /// </summary>
        AnyNonWhiteCharCaps,


        /// <summary>
        /// a9-
        /// </summary>
        AlphaNumericHyphen,
        /// <summary>
        /// aA9-
        /// </summary>
        AlphaNumericHyphenCaps,
        /// <summary>
        /// 9-
        /// </summary>
        NumericOnlyHyphen,
        /// <summary>
        /// W9A
        /// </summary>
        AlphaNumericWhiteSpaceCaps,
        /// <summary>
        /// (_9e)
        /// </summary>
        NumericMeasurement,
        /// <summary>
        /// (9-)+ else
        /// </summary>
        NumericHyphenParensWhiteSpacePlus,
        /// <summary>
        /// a9O(<>)S: else
        /// </summary>
        AlphaNumericUnderScoreSpaceGreaterLessThan,
        /// <summary>
        /// Dynamic has no layout comment, and the comments above are exported as text for other
        /// tools.
        /// </summary>
        Dynamic,

        /// <summary>
        /// Count equals the number of layouts above it (21), so new layouts go before it.
        /// </summary>
        Count,
    }
}
