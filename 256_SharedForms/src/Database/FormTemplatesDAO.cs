/*
 * Implements data access for the template cache. Each public method opens its own connection from
 * FormTemplatesDBConnection, calls one method on it, and disposes it when the using block ends, so
 * no connection is shared between calls. Null templates and null metadata are ignored rather than
 * stored. GetTemplatesToUpdate compares incoming metadata with cached metadata to select templates
 * whose active version differs.
 */
using System.Collections.Generic;
using System.Linq;
using Claims.Services.FormBuilder.Data;
using Ixrerio.Data.Forms;

namespace Shared.Forms.Database
{
	public class FormTemplatesDAO : IFormTemplatesDAO
	{
		/// <summary>
		/// Tables are dropped before they are recreated, which leaves an empty database with the
		/// current schema.
		/// </summary>
		public void ClearDatabase()
		{
			using (var connection = FormTemplatesDBConnection.CreateConnection())
			{
				connection.DeleteTables();
				connection.CreateTables();
			}
		}

		public void AddTemplate(PartiallyDeserializedFormTemplate template)
		{
			if (template != null)
			{
				using (var connection = FormTemplatesDBConnection.CreateConnection())
				{
					connection.InsertTemplate(template);
				}
			}			
		}

		public IEnumerable<string> GetDistinctProfileCodes()
		{
			using (var connection = FormTemplatesDBConnection.CreateConnection())
			{
				return connection.GetDistinctProfileCodes();
			}
		}

		public void AddOrUpdateMetadata(FormMetaData metadata)
		{
			if (metadata != null)
			{
				using (var connection = FormTemplatesDBConnection.CreateConnection())
				{
					connection.InsertOrReplaceMetadata(metadata);
				}
			}
		}

		public IEnumerable<string> GetAllVersionIds()
		{
			using (var connection = FormTemplatesDBConnection.CreateConnection())
			{
				return connection.GetAllVersionIds();
			}
		}

		public void UpdateActiveMetadata(IEnumerable<string> activeFormTemplateIds, string profileCode)
		{
			using (var connection = FormTemplatesDBConnection.CreateConnection())
			{
				connection.UpdateActiveMetadata(activeFormTemplateIds, profileCode);
			}
		}

		public int GetCompatibilityNumberOfActiveTemplate(string templateId)
		{
			using (var connection = FormTemplatesDBConnection.CreateConnection())
			{
				return connection.SelectCompatibilityNumberOfActiveTemplate(templateId);
			}
		}

		public int GetCompatibilityNumberOfTemplateVersion(string versionId)
		{
			using (var connection = FormTemplatesDBConnection.CreateConnection())
			{
				return connection.SelectCompatibilityNumberOfTemplateVersion(versionId);
			}
		}

		public FormTemplateVersionDTO GetActiveTemplate(string templateId)
		{
			using (var connection = FormTemplatesDBConnection.CreateConnection())
			{
				return connection.SelectActiveTemplate(templateId);
			}
		}

		public FormTemplateVersionDTO GetTemplateByVersion(string versionId)
		{
			using (var connection = FormTemplatesDBConnection.CreateConnection())
			{
				return connection.SelectTemplate(versionId);
			}
		}

		public IEnumerable<FormMetaData> GetActiveTemplateMetadatas(string profileCode)
		{
			using (var connection = FormTemplatesDBConnection.CreateConnection())
			{
				return connection.SelectActiveTemplateMetadatas(profileCode);
			}
		}

		public FormMetaData GetMetadataOfTemplate(string templateId)
		{
			using (var connection = FormTemplatesDBConnection.CreateConnection())
			{
				return connection.SelectMetadata(templateId);
			}
		}

		/// <summary>
		/// The filter is deferred. IsOutdatedTemplate, and with it one database lookup per item,
		/// runs only when the result is enumerated, and it runs again on every enumeration.
		/// </summary>
		public IEnumerable<FormMetaData> GetTemplatesToUpdate(List<FormMetaData> metadataList)
		{
			return metadataList.Where(IsOutdatedTemplate);
		}

		public bool IsTemplateVersionCached(string versionId)
		{
			using (var connection = FormTemplatesDBConnection.CreateConnection())
			{
				return connection.IsTemplateCached(versionId);
			}
		}

		public bool IsAnyVersionOfTemplateCached(string templateId)
		{
			using (var connection = FormTemplatesDBConnection.CreateConnection())
			{
				return connection.IsAnyVersionOfTemplateCached(templateId);
			}
		}

		public long GetActiveTemplateMetadataCount(string profileCode)
		{
			using (var connection = FormTemplatesDBConnection.CreateConnection())
			{
				return connection.GetActiveTemplateMetadataCount(profileCode);
			}
		}

		/// <summary>
		/// True only when the incoming metadata names an active version and the cache either has no
		/// metadata for that template id or records a different active version. For example,
		/// incoming v2 against cached v1 gives true, while an incoming null gives false even if
		/// nothing is cached.
		/// </summary>
		private bool IsOutdatedTemplate(FormMetaData metadataIds)
		{
			var cachedMetadataOfTemplate = GetMetadataOfTemplate(metadataIds.Id);
			return (metadataIds.ActiveVersionId != null) && ((cachedMetadataOfTemplate == null) || (metadataIds.ActiveVersionId != cachedMetadataOfTemplate.ActiveVersionId));
		}
	}
}
