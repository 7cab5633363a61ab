/*
 * Hands out shared global data asynchronously: the culture code, a translator, signature, QR
 * rules, NFIP schedules and postal time zones.
 */
using System.Threading.Tasks;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Rules;


namespace Jalterel.Core.Project
{
    public interface IGlobalDataProvider
    {
        Task<string> GetCultureCodeAsync();
        Task<ITranslator> GetTranslatorAsync();
        Task<ISignatureDoc> GetSignatureDocAsync();
        Task<IQrRulesDoc> GetQrRulesDocAsync();
        Task<INfipSchedulesDoc> GetNfipSchedulesDocAsync();
        Task<IPostalTimeZonesDoc> GetPostalTimeZonesAsync();

        /// <summary>
        /// Resolves a job-not-sold reason from an explicit culture code, profile company code and
        /// numeric reason ID.
        /// </summary>
        Task<string> GetJobNotSoldReasonAsync(string cultureCode, string profileCompanyCode, int reasonId);
    }
}
