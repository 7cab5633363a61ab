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
        // Named by 109 (Core.UI: ColumnEditor's older mask table), which no version of the enum held; added at the end, no number moved (Literal marks a literal position).
        Literal = -1,
        PositiveNumericOnly = 22,
        VisibleDecimalSeparator = 23,
        NumericOptionalSign = 24,
        PositiveNumericOnlyOptionalSign = 25,
        AlphaUpCase = 26,
        AlphaLowCase = 27,
        NumericOptionalSignAndDecimal = 28,
        PositiveNumericOnlyOptionalDecimal = 29,
        HexUpCase = 30,
        HexLowCase = 31,
        Octal = 32,
        Phone = 33,
        IPAddress = 34,
        // Named by 281 (Shared's MaskedTextModel) for a member this enum holds under another name; added at the end as the same number, no number moved.
        DynamicMask = Dynamic,
    }
}
