/*
 * Builds custom-form data objects for callers that work through IFormsDataFactory. It makes XML
 * forms from a string plus a document and core state, JSON forms from a string, and stored JSON
 * form records from a version id. On the XML path the document is reduced to its DOM and the
 * provider to its core state before both go to FormsData, and the optional translation callback is
 * adapted between the two TranslateEnum types.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NodaTime;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Project.CustomForms.Json;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.CustomForms;
using Ixrerio.Data.CustomForms.Json;
using Ixrerio.Busi.EstimateData;
using TranslateEnum = Jalterel.Core.Project.TranslateEnum;

namespace Ixrerio.Busi.CustomForms {
	public class FormsDataFactory : IFormsDataFactory {
		/// <summary>
		/// The callback is adapted by casting each Ixrerio.Data TranslateEnum value to the Jalterel
		/// one, so matching is by numeric enum value; a null callback is passed on as null.
		/// </summary>
		public IFormsData CreateXmlFormsData(string xmlString, object doc, IGeneralDataProvider coreState, Func<TranslateEnum, string, string> translationHelper = null) {
			// Throws InvalidCastException unless doc is a XactDoc and coreState an IHasCoreState.
			return new FormsData(xmlString, ((Core.Sys.XactDocs.XactDoc)doc).GetDOM(), ((Core.Interface.ITables.IHasCoreState)coreState).GetCoreState(),
				translationHelper == null ? null : new Func<Ixrerio.Data.CustomForms.TranslateEnum, string, string>((type, text) => translationHelper((TranslateEnum)type, text)));
		}

		public IJsonFormsData CreateJsonFormsData(string jsonString) {
			return new JsonFormsData(jsonString);
		}

		/// <summary>
		/// versionId is passed as both arguments of the record lookup.
		/// </summary>
		public ICustomFormJsonRecord GetCustomFormJsonRecordByVersionId(string versionId) {
			return RemoveMe_CustomFormsCacheStub.GetCustomFormJsonRecordById(versionId, versionId);
		}
	}
}
