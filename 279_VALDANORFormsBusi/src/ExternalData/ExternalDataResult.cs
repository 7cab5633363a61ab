namespace VALDANOR.Forms.Busi.ExternalData
{
    /// <summary>
    /// How a bound value lookup went (written from its caller, Ixrerio.Data.Forms' FormsExternalDataProvider):
    /// a value found, no value, a value that would not convert, or a token the provider does not know.
    /// </summary>
    public enum ExternalDataResult
    {
        Success,
        Nil,
        InvalidData,
        CalculationTokenNotRecognized
    }
}
