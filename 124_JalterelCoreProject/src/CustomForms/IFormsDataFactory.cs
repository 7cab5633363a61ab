/*
 * Builds form data either from XML, which needs the owning document, the core state and an
 * optional translation callback, or from JSON text. It can also fetch a stored JSON form record by
 * its version id.
 */
using System;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.CustomForms.Json;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.CustomForms
{
	public interface IFormsDataFactory
	{
		IFormsData CreateXmlFormsData(string xmlString, object doc,
			IGeneralDataProvider coreState, Func<TranslateEnum, string, string> translationHelper = null);

		IJsonFormsData CreateJsonFormsData(string jsonString);

		ICustomFormJsonRecord GetCustomFormJsonRecordByVersionId(string versionId);
	}
}
