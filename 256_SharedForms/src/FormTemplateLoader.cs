/*
 * Keeps a local store of form templates and their metadata in step with a remote form-builder API,
 * and builds form records and selection lists from that store. A profile sync fetches the metadata
 * list and caches the templates the store reports as needing an update. It then stores metadata
 * only for templates that have a cached version, and marks as active those whose active version is
 * cached. A one-time re-download empties the store, re-syncs every profile it held and fetches any
 * version that was lost. Public async entry points run on the thread pool, log exceptions and
 * report failure by their result instead of throwing.
 */
using Shared.Forms.Database;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Data.Forms;
using System;
using Newtonsoft.Json;
using Shared.IoC;
using Shared.Logging;

using System.Linq;
using Core.Sys;
using Core.Sys.Extensions;
using Jalterel.Core.Project.Forms;
using Shared.Logging.AnalyticsStrings;
using Claims.Services.FormBuilder.Data;
using Shared.Networking.Api;
using Shared.Interfaces;
using Shared.Managers;
using Shared.Abstracts;

namespace Shared.Forms
{
    public class FormTemplateLoader : IFormTemplateLoader
	{
        private readonly IFormTemplatesDAO _templatesDAO;

        private readonly IPreferences prefs;
        /// <summary>
        /// True while the stored count is below 1, and RedownloadTemplatesIfNecessary sets it to 1
        /// after a fully successful run, so the re-download happens at most once per preferences
        /// store.
        /// </summary>
        public bool NeedToRedownloadTemplates => prefs.RedownloadedFormTemplatesCount < 1;

		public FormTemplateLoader()
		{
			_templatesDAO = new FormTemplatesDAO();
			prefs = FactoryManager.PreferenceFactory.Create(); 
		}

		private readonly JsonSerializerSettings standardSerializerSettings = new JsonSerializerSettings()
		{
			MissingMemberHandling = MissingMemberHandling.Ignore,
			TypeNameHandling = TypeNameHandling.None
		};
		
		public Task<bool> SyncFormTemplates(string profileCode)
		{
			return Task.Run(async () =>
			{
				try
				{
				    // The "--" profile code skips all network work and still reports success.
				    if (profileCode != "--")
				    {
                        // A null profile code gives a null list here, which makes a later step
                        // throw; the catch below logs it and returns false.
                        var metadataListResponse = await GetFormTemplatesMetadataList(profileCode);
                        // Templates must be cached before metadata is stored or marked active,
                        // because both checks ask the store whether a version is already cached.
                        await SyncFormTemplates(metadataListResponse);
                        SetActiveMetadataForProfile(metadataListResponse.Where(NeedToSetAsActive), profileCode);
				    }

				    return true;
				}
				catch (Exception ex)
				{
					IoCContainer.Instance.Resolve<IMobileLogger>().LogException(ExceptionLevel.Normal, ex, new Dictionary<string, string>
					{
						{ LoggingKey.TemplateLoader, "Failed to sync JSON templates for the profile with code: " + profileCode }
					});
					return false;
				}
			});
		}

        public Task RedownloadTemplatesIfNecessary()
		{
			return Task.Run(async () =>
			{
                try
                {
                    var networkConnectionState = FactoryManager.NetworkConnectionStateFactory.Create();
                    // Nothing is cleared when the re-download has already been done or there is no
                    // internet connection.
                    if(!NeedToRedownloadTemplates || networkConnectionState.HasDataConnection == NetworkConnectionStateBase.ConnectionFailure.NoInternet)
                        return;
                    
                    // Profile codes and version ids are read before ClearDatabase, since clearing
                    // would lose them.
                    var profileCodes = _templatesDAO.GetDistinctProfileCodes();
                    var cachedVersionIdsBeforeClean = _templatesDAO.GetAllVersionIds();
                    _templatesDAO.ClearDatabase();

                    var allSucceeded = true;
                    await profileCodes.ForEachAsync(async profileCode =>
                    {
                        if (!await SyncFormTemplates(profileCode)) allSucceeded = false;
                    });

                    // The ids cached now are compared with those cached before clearing. For
                    // example, before {a, b, c} and after the profile syncs {a, c} leaves b, which
                    // is then fetched on its own.
                    var cachedVersionIdsAfterClean = _templatesDAO.GetAllVersionIds();

                    await cachedVersionIdsBeforeClean
                        .Except(cachedVersionIdsAfterClean)
                        .ForEachAsync(async versionId =>
                        {
                            if (!await DownloadFormTemplate(versionId)) allSucceeded = false;
                        });

                    // The flag is set only after every step succeeds. An exception or a failed
                    // step leaves it unset, so the re-download is tried again next time.
                    if (allSucceeded)
                        prefs.RedownloadedFormTemplatesCount = 1;
                }
                catch (Exception ex)
                {
                    IoCContainer.Instance.Resolve<IMobileLogger>().LogException(ExceptionLevel.Normal, ex, new Dictionary<string, string>
                    {
                        { LoggingKey.TemplateLoader, "Failed to re-download JSON templates." }
                    });
                }
            });
		}

		private async Task SyncFormTemplates(List<FormMetaData> metadataList)
		{
			await CacheFormTemplates(_templatesDAO.GetTemplatesToUpdate(metadataList));
            
			metadataList.ForEach(CacheFormMetadata);
		}

		private void SetActiveMetadataForProfile(IEnumerable<FormMetaData> activeMetadataList, string profileCode)
		{
			_templatesDAO.UpdateActiveMetadata(activeMetadataList.Select(metadata => metadata.Id), profileCode);
		}

		public Task<bool> DownloadFormTemplate(string versionId)
		{
			return Task.Run(async () =>
            {
                try
                {
                    // An already cached version is not fetched again and counts as success.
                    if (!_templatesDAO.IsTemplateVersionCached(versionId))
                    {
                        // If caching fails, template is null, so the metadata lookup gets a null
                        // id and returns null, and CacheFormMetadata ignores it; the method still
                        // returns true.
                        var template = await CacheFormTemplate(versionId);
                        var metadata = await GetFormTemplateMetadata(template?.FormTemplateId);
                        CacheFormMetadata(metadata);
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    IoCContainer.Instance.Resolve<IMobileLogger>().LogException(ExceptionLevel.Normal, ex, new Dictionary<string, string>
                    {
                        { LoggingKey.TemplateLoader, "Error downloading template with version id: " + versionId }
                    });
                    return false;
                }
            });
		}

		public bool IsTemplateVersionCached(string versionId)
		{
			return _templatesDAO.IsTemplateVersionCached(versionId);
		}

		public int GetCompatibilityNumberOfActiveTemplate(string templateId)
		{
			return _templatesDAO.GetCompatibilityNumberOfActiveTemplate(templateId);
		}

		public int GetCompatibilityNumberOfTemplateVersion(string versionId)
		{
			return _templatesDAO.GetCompatibilityNumberOfTemplateVersion(versionId);
		}

		public Task<FormRecord> GetFormRecordByTemplateIdAsync(string templateId, IFormSettingsDoc settingsDoc)
		{
			return Task.Run(() => GetFormRecordByTemplateId(templateId, settingsDoc));
		}

		public FormRecord GetFormRecordByTemplateId(string templateId, IFormSettingsDoc settingsDoc)
		{
			return CreateRecord(_templatesDAO.GetActiveTemplate(templateId), settingsDoc);
		}

		public Task<FormRecord> GetFormRecordByVersionIdAsync(string versionId, IFormSettingsDoc settingsDoc)
		{
			return Task.Run(() => GetFormRecordByVersionId(versionId, settingsDoc));
		}

		public FormRecord GetFormRecordByVersionId(string versionId, IFormSettingsDoc settingsDoc)
		{
			return CreateRecord(_templatesDAO.GetTemplateByVersion(versionId), settingsDoc);
		}

		public Task<List<FormSelectionItem>> GetSelectionItemsAsync(string profileCode)
		{
			return Task.Run(() => GetSelectionItems(profileCode));
		}

		public List<FormSelectionItem> GetSelectionItems(string profileCode)
		{
			// Only active metadata for the profile is listed. When LastPublishedOn is null,
			// PublishedOn falls back to new XWDateTime(true).
			return _templatesDAO.GetActiveTemplateMetadatas(profileCode)
				.Select((metadata) => new FormSelectionItem
				{
					TemplateId = metadata.Id,
					VersionId = metadata.ActiveVersionId,
					Name = metadata.Name,
					Description = metadata.Description,
					PublishedOn = (metadata.LastPublishedOn != null) ? new XWDateTime((DateTime)metadata.LastPublishedOn, SaveFormat.ClaimXML) : new XWDateTime(true)
				}).ToList();
		}
		
		public bool HasSelectionItems(string profileCode)
		{
            return _templatesDAO.GetActiveTemplateMetadataCount(profileCode) != 0;
		}
        
		private Task CacheFormTemplates(IEnumerable<FormMetaData> metadataList)
		{
			// Each metadata entry's active version is what gets cached, not every version of the
			// template.
			return metadataList.ForEachAsync((metadata) => CacheFormTemplate(metadata.ActiveVersionId));
		}

        /// <summary>
        /// Errors are logged and turned into a null result, so one failing template does not stop
        /// the others in CacheFormTemplates.
        /// </summary>
        private async Task<PartiallyDeserializedFormTemplate> CacheFormTemplate(string versionId)
        {
            try
            {
                var template1 = await GetFormTemplate(versionId);
                _templatesDAO.AddTemplate(template1);
                return template1;
            }
           
            catch (Exception ex)
            {
                IoCContainer.Instance.Resolve<IMobileLogger>().LogException(ExceptionLevel.Normal, ex,
                    new Dictionary<string, string>
                    {
                        { LoggingKey.TemplateLoader, "Error caching template with version id: " + versionId }
                    });
                return null;
            }
		}

		private void CacheFormMetadata (FormMetaData metadata) {
			if (NeedToCacheMetadata(metadata)) {
				_templatesDAO.AddOrUpdateMetadata (metadata);
			}
		}

		/// <summary>
		/// Metadata for a template with no cached version is never stored, which keeps the store
		/// from listing forms that cannot be opened.
		/// </summary>
		private bool NeedToCacheMetadata (FormMetaData metadata)
		{
			return metadata != null && _templatesDAO.IsAnyVersionOfTemplateCached (metadata.Id);
		}

		/// <summary>
		/// A null metadata or a null active version id is never marked active.
		/// </summary>
		private bool NeedToSetAsActive (FormMetaData metadata) {
            return metadata?.ActiveVersionId != null && _templatesDAO.IsTemplateVersionCached (metadata.ActiveVersionId);
		}

		private async Task<List<FormMetaData>> GetFormTemplatesMetadataList(string profileCode)
		{
			// A null profile code returns null without calling the API.
			if (profileCode == null) return null;

			return await NetworkApi.Resolve<IFormBuilderApi>().Execute((api) => api.GetFormTemplateMetadataList(profileCode));
		}

		private async Task<FormMetaData> GetFormTemplateMetadata(string formTemplateId) {
			// A null template id returns null without calling the API, as happens in
			// DownloadFormTemplate after a failed cache.
			if (formTemplateId == null) return null;

			return await NetworkApi.Resolve<IFormBuilderApi> ().Execute ((api) => api.GetFormTemplateMetadata (formTemplateId));
		}

		private async Task<PartiallyDeserializedFormTemplate> GetFormTemplate(string versionId)
		{ 
			// A null version id returns null without calling the API, and CacheFormTemplate then
			// passes that null to AddTemplate.
			if (versionId == null) return null;

			return await NetworkApi.Resolve<IFormBuilderApi> ().Execute ((api) => api.GetFormTemplate (versionId));
		}
		
		/// <summary>
		/// Returns null when the store has no matching template. Settings are looked up by the
		/// template id, and PublishedOn is always new XWDateTime(true) here rather than a publish
		/// date.
		/// </summary>
		private FormRecord CreateRecord(FormTemplateVersionDTO template, IFormSettingsDoc settingsDoc)
		{
			if (template == null) return null;

			var templateId = template.FormTemplateId;
			var settings = FormUtils.GetSettingsByFormTemplateId(templateId, settingsDoc);

			return new FormRecord
			{
				TemplateId = templateId,
				VersionId = template.Id,
				Name = template.Name,
				TemplateDTO = template,
				Description = template.Description,
				PublishedOn = new XWDateTime(true),
				Settings = settings
			};
		}
	}
}
