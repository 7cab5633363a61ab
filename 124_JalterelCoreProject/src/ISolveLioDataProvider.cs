/*
 * Async lookups of PCA documents, either by type and code or by estimate and policy type, plus an
 * EBRCB link record and policy-type display codes.
 */
using System.Threading.Tasks;
using Jalterel.Core.Project.SystemDoc;

namespace Jalterel.Core.Project
{
    public interface ISolveLioDataProvider
    {
        Task<IMultLangTextDoc> GetPCADocAsync(string type, string code);

        Task<string> GetPCADocAsync(IEstimateDoc estimateDoc, string policyType);

        Task<IPCALinkRecord> GetEBRCBRecordAsync(IEstimateDoc estimateDoc, string policyType);

        Task<string> GetPolicyTypeDisplayCodeAsync(string englishCode);
    }
}
