/*
 * Decides which forms on an estimate the current platform can open, works out per-template form
 * settings, and builds the API actions used to create or update forms remotely. IsFormCompatible
 * chains two checks: the form's number against GetCurrentCompatibilityNumber, then whether the
 * loader has the form's template version cached. The public filters group forms by how they fare
 * on those checks. Settings come from profile-wide entries, with DefaultSettings as the fallback.
 * A create action is built in two steps, form identity first and then project reference and user,
 * and CreateFullCreateFormAPIFormAction runs them in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Core.Data;
using Core.Sys;
using Core.Sys.ScaledXML;
using VALDANOR.Forms.Busi;
using VALDANOR.Forms.Busi.FormActions;
using VALDANOR.Forms.Busi.FormActions.Models;
using VALDANOR.Forms.Busi.Utils;
using VALDANOR.Forms.Responses.Data;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project.Forms.Old;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.Forms
{
	public static class FormUtils
	{
		/// <summary>
		/// When set, this value is returned for every platform and takes precedence over the
		/// desktop DebugMode override.
		/// </summary>
		private static int? _compatibilityNumberOverride = null;
		public static int? CompatibilityNumberOverride
		{
			get { return _compatibilityNumberOverride; }
			set { _compatibilityNumberOverride = value; }
		}

		public const int UnlimitedFormsValue = 0;

		internal const int FormsDataConversionCompatibilityNumber = 4;

		internal static readonly JsonSerializerSettings StandardSerializerSettings
			= new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.None, MissingMemberHandling = MissingMemberHandling.Ignore };

		public const string FormsApiReferenceType = "cg-project";

		private static readonly FormSettings DefaultSettings
			= new FormSettings
			{
				CanPrint = true,
				CanUpload = true,
				MaxAllowed = 1
			};

		private const int AndroidCompatibilityNumber = 4;
		private const int IOSCompatibilityNumber = 4;
		private const int DesktopCompatibilityNumber = 4;


		/// <summary>
		/// Resolution order is the global override, then the platform constant (or the DebugMode
		/// value on desktop). Any other platform throws ArgumentException.
		/// </summary>
		public static int GetCurrentCompatibilityNumber(Platform platform)
		{
			if (FormUtils.CompatibilityNumberOverride.HasValue)
			{
				return FormUtils.CompatibilityNumberOverride.Value;
			}

			switch (platform)
			{
				case Platform.MobileAndroid: return AndroidCompatibilityNumber;
				case Platform.MobileIOS: return IOSCompatibilityNumber;
				case Platform.Desktop:
					return DebugMode.FormCompatibilityVersionOverride ?? DesktopCompatibilityNumber;
				default: throw new ArgumentException();
			}
		}

		internal static bool IsFormCompatible(IFormDoc formDoc, Platform platform, IFormTemplateLoader templateLoader)
		{
			// The number check runs first, so the template cache is only queried for forms that
			// already pass it.
			return FormUtils.IsFormCompatibleByNumber(formDoc, platform)
				&& templateLoader.IsTemplateVersionCached(formDoc.FormTemplateVersionId);
		}

		private static bool IsFormCompatibleByNumber(IFormDoc formDoc, Platform platform)
		{
			int compatibilityNumber = GetCurrentCompatibilityNumber(platform);

			// A form is accepted when its number is at or below the current one. With the default
			// of 4, a form stamped 5 is rejected unless the override is raised to 5 or more.
			return formDoc.CompatibilityNumber <= compatibilityNumber;
		}

		public static Dictionary<string, string> GetIncompatibleFormTitlesByIdInEst(IFormsDoc formsDoc, Platform platform, IFormTemplateLoader templateLoader)
		{
			// ToDictionary throws ArgumentException if two forms share an IdInEst.
			return formsDoc.Items
					.Where(formDoc => !IsFormCompatible(formDoc, platform, templateLoader))
					.ToDictionary(formDoc => formDoc.IdInEst, formDoc => formDoc.Title);
		}

		public static Dictionary<string, string> GetIncompatibleByNumberFormTitlesByIdInEst(IFormsDoc formsDoc, Platform platform)
		{
			return formsDoc.Items
					.Where(formDoc => !IsFormCompatibleByNumber(formDoc, platform))
					.ToDictionary(formDoc => formDoc.IdInEst, formDoc => formDoc.Title);
		}

		public static List<IFormDoc> GetIncompatibleBecauseMissingTemplateFormDoc(IFormsDoc formsDoc, Platform platform, IFormTemplateLoader templateLoader)
		{
			// Keeps forms that pass the number check but fail the combined check, which are
			// exactly those whose template version is not cached.
			return formsDoc.Items
					.Where(formDoc => IsFormCompatibleByNumber(formDoc, platform) && !IsFormCompatible(formDoc, platform, templateLoader))
					.ToList();
		}

		public static Dictionary<string, IFormOnEstimateBasicRecord> GetCompatibleFormBasicsByIdInEst(IFormsDoc formsDoc, IFormSettingsDoc settingsDoc, Platform platform, IFormTemplateLoader templateLoader)
		{
			return formsDoc.Items
					 .Where(formDoc => IsFormCompatible(formDoc, platform, templateLoader))
					 .ToDictionary(formDoc => formDoc.IdInEst, formDoc => GetBasicFormRecord(formDoc, settingsDoc));
		}
		
		private static IFormOnEstimateBasicRecord GetBasicFormRecord(IFormDoc formDoc, IFormSettingsDoc settingsDoc)
		{
			FormSettings settings = GetSettingsByFormTemplateId(formDoc.TemplateId, settingsDoc);
			return new FormOnEstimateBasicRecord(formDoc, settings);
		}

		public static FormSettings GetSettingsByFormTemplateId(string id, IFormSettingsDoc settingsDoc)
		{
			// Lookup order is an exact template id match, then the entry with an empty id, then
			// DefaultSettings.
			IFormSettingDoc settingDoc = settingsDoc.ProfileWideSettings.Items.FirstOrDefault(fs => fs.Id == id);

			// If the id of the setting is empty, that means it is the default setting for all new forms
			if (settingDoc == null)
				settingDoc = settingsDoc.ProfileWideSettings.Items.FirstOrDefault(fs => String.IsNullOrEmpty(fs.Id));
			// The shared static DefaultSettings instance itself is returned here, not a copy.
			if (settingDoc == null)
				return DefaultSettings;

			// Each field falls back to the default on its own. An entry with CanPrint false and
			// the rest null yields CanPrint false, CanUpload true, MaxAllowed 1.
			var result = new FormSettings
			{
				CanPrint = settingDoc.CanPrint ?? DefaultSettings.CanPrint,
				CanUpload = settingDoc.CanUpload ?? DefaultSettings.CanUpload,
				MaxAllowed = settingDoc.MaxAllowed ?? DefaultSettings.MaxAllowed
			};

			return result;
		}

		public static void UpdateFormsOnComplete(FormsData formsData)
		{
			// Marks both the stored JSON on the doc and the in-memory form object for each
			// compatible record.
			foreach (IFormOnEstimateRecord record in formsData.CompatibleFormRecords.Values)
			{
				SetToComplete(record.Doc);
				record.Form.IsCompleted = true;
			}
		}

		private static void SetToComplete(IFormDoc formDoc)
		{
			try
			{
				// The response JSON is round-tripped so that IsCompleted is written into the
				// stored FormData, not only into the doc flag.
				var responseDto = JsonConvert.DeserializeObject<FormResponseDTO>(formDoc.FormData, StandardSerializerSettings);
				responseDto.IsCompleted = true;
				formDoc.FormData = JsonConvert.SerializeObject(responseDto, StandardSerializerSettings);
				// Set only after serialization succeeds, so a caught failure leaves the doc's flag
				// unchanged.
				formDoc.IsCompleted = true;
			}
			catch (JsonSerializationException e)
			{
				// Only JsonSerializationException is caught and logged; other exceptions propagate
				// to UpdateFormsOnComplete.
				Log.LogException(e);
			}
		}

		public static int CompareFormOnEstimateByName(IFormOnEstimateRecord formRecord1, IFormOnEstimateRecord formRecord2)
		{
			// Uses string.CompareTo, which is a culture-sensitive comparison of titles.
			return formRecord1.Doc.Title.CompareTo(formRecord2.Doc.Title);
		}


		internal static CreateFormAPIFormAction GetCreateFormAPIFormActionFromFormDoc(IFormDoc formDoc)
		{
			// Guid.Parse throws FormatException if IdInEst is not a GUID. The same GUID becomes
			// both the action id and the request FormId.
			var idAsGuid = Guid.Parse(formDoc.IdInEst);

			var request = new CreateFormRequest
			{
				FormTemplateId = formDoc.TemplateId,
				FormTemplateVersionId = formDoc.FormTemplateVersionId,
				FormId = idAsGuid
			};
			
			return new CreateFormAPIFormAction(idAsGuid, request);
		}

		/// <summary>
		/// Completes a request from GetCreateFormAPIFormActionFromFormDoc by pointing it at the
		/// project with the fixed reference type and recording the creator.
		/// </summary>
		internal static void FillInEstimateDataForCreateAPIAction(CreateFormAPIFormAction createApiFormAction, string projectGuid, long currentUserXId)
		{
			createApiFormAction.Request.ReferenceId = projectGuid;
			createApiFormAction.Request.ReferenceType = FormsApiReferenceType;
			createApiFormAction.Request.CreatedBy = currentUserXId;
		}




		public static CreateFormAPIFormAction CreateFullCreateFormAPIFormAction(IFormDoc formDoc, string projectGuid, long currentUserXId)
		{
			CreateFormAPIFormAction createApiFormAction = GetCreateFormAPIFormActionFromFormDoc(formDoc);
			FillInEstimateDataForCreateAPIAction(createApiFormAction, projectGuid, currentUserXId);
			return createApiFormAction;
		}

		public static UpdateAPIFormAction CreateUpdateAPIFormAction(IFormDoc formDoc)
		{
			// Callers must handle a null result for forms that have no stored response data.
			if (string.IsNullOrEmpty(formDoc.FormData))
			{
				return null;
			}

			var formDataDto = Parser.ParseStringToFormResponseDTO(formDoc.FormData);

			var formId = Guid.Parse(formDoc.IdInEst);

			var updateAPIFormAction = new UpdateAPIFormAction(formId, formDataDto);


			return updateAPIFormAction;
		}



		public static void AssignNewFormIdsAndAlterAssociatedFilterIds(IFormDoc formDoc, Document estimateDoc)
		{
			var newFormId = Guid.NewGuid().ToString();
			// The old id is kept so that image filters which referenced it can be repointed to the
			// new one.
			var originalFormId = formDoc.IdInEst;
			formDoc.IdInEst = newFormId;
			AttachmentUtils.UpdateImageFiltersToUseNewFormId(newFormId, originalFormId, estimateDoc);
		}


	}
}
