/*
 * Data access contract for cached form templates in which no member takes a connection: callers
 * pass only ids, profile codes and models. Most members match IFormTemplatesDatabase operations
 * under Get, Add or Is names, while ClearDatabase and GetTemplatesToUpdate have no direct
 * counterpart there.
 */
using System.Collections.Generic;
using Claims.Services.FormBuilder.Data;
using Shared.IoC;
using Ixrerio.Data.Forms;

namespace Shared.Forms.Database
{
    public interface IFormTemplatesDAO
    {
        void ClearDatabase();
        void AddTemplate(PartiallyDeserializedFormTemplate template);
        IEnumerable<string> GetDistinctProfileCodes();
        void AddOrUpdateMetadata(FormMetaData metadata);
        IEnumerable<string> GetAllVersionIds();
        void UpdateActiveMetadata(IEnumerable<string> activeFormTemplateIds, string profileCode);
        IEnumerable<FormMetaData> GetTemplatesToUpdate(List<FormMetaData> metadataList);
        bool IsTemplateVersionCached(string versionId);
        bool IsAnyVersionOfTemplateCached(string templateId);
        int GetCompatibilityNumberOfActiveTemplate(string templateId);
        int GetCompatibilityNumberOfTemplateVersion(string versionId);
        FormTemplateVersionDTO GetActiveTemplate(string templateId);
        FormTemplateVersionDTO GetTemplateByVersion(string versionId);
        IEnumerable<FormMetaData> GetActiveTemplateMetadatas(string profileCode);
        long GetActiveTemplateMetadataCount(string profileCode);
    }
}
