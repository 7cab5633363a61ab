namespace Ixrerio.Data.Forms
{
    /// <summary>
    /// Reason a form record could not be produced; None means success.
    /// </summary>
    public enum FormRecordErrorType
    {
        None,
        NotCompatible,
        NoResponseDataInEstimate,
        ExceptionParsingResponseData,
        ExceptionGettingTemplate,
        FailToRetrieveTemplate,
        FailToCreateForm,
        FailToSerializeResponseData,
        // Named by 256 (Shared.Forms), which no version of the enum held; added at the end, no number moved.
        TimezoneNotFound,
    }
}
