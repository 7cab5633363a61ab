namespace VALDANOR.Forms.Busi
{
    /// <summary>
    /// Kind of problem a ValidationError reports for a field.
    /// </summary>
    public enum ValidationErrorType
    {
        UnansweredRequired,
        OtherTextRequired,
        NumberCalculationError,
        MissingTokenError
    }
}
