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
    }
}
