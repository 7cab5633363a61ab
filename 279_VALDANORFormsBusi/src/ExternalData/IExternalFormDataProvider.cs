using Claims.Services.FormBuilder.Data.Enums;

namespace VALDANOR.Forms.Busi.ExternalData
{
    /// <summary>
    /// Gives the values that bound fields and options take, looked up by binding token.
    /// </summary>
    public interface IExternalFormDataProvider
    {
        ExternalDataResponse GetDouble(string token);

        ExternalDataResponse GetString(string token);

        ExternalDataResponse GetBool(string token);

        ExternalDataResponse GetDate(string token, FormatType format, string timeZone);
    }
}
