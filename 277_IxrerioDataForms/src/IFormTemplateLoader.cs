/*
 * Sets the contract for syncing the form templates of a profile code and for downloading single
 * template versions. It also turns a template id or a version id, together with a settings
 * document, into a FormRecord. Most lookups come in pairs, one synchronous and one returning a
 * Task. NeedToRedownloadTemplates and RedownloadTemplatesIfNecessary expose a re-download check
 * that is separate from the sync.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalterel.Core.Project.Forms;

namespace Ixrerio.Data.Forms
{
    public interface IFormTemplateLoader
    {
        Task<bool> SyncFormTemplates(string profileCode);
        bool NeedToRedownloadTemplates { get; }
        Task RedownloadTemplatesIfNecessary();

        Task<bool> DownloadFormTemplate(string versionId);
        FormRecord GetFormRecordByTemplateId(string templateId, IFormSettingsDoc settingsDoc);
        Task<FormRecord> GetFormRecordByTemplateIdAsync(string templateId, IFormSettingsDoc settingsDoc);
        FormRecord GetFormRecordByVersionId(string versionId, IFormSettingsDoc settingsDoc);
        Task<FormRecord> GetFormRecordByVersionIdAsync(string versionId, IFormSettingsDoc settingsDoc);
        List<FormSelectionItem> GetSelectionItems(string profileCode);
        Task<List<FormSelectionItem>> GetSelectionItemsAsync(string profileCode);

        bool IsTemplateVersionCached(string versionId);

        bool HasSelectionItems(string profileCode);

        int GetCompatibilityNumberOfActiveTemplate(string templateId);

        int GetCompatibilityNumberOfTemplateVersion(string versionId);
    }
}
