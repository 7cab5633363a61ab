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
        MissingTokenError,
        // Named by 256 (Shared.Forms: the errors that show the required alert) for members this enum holds under another
        // name; added at the end as the same numbers, no number moved.
        Blank = UnansweredRequired,
        Custom = OtherTextRequired
    }
}
