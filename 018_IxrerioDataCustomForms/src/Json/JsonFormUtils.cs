/*
 * Static helpers shared by the form classes: two forward to JsonCustomFormUtils, one makes
 * instance ids, one reads a single answer and one serialises response data.
 */
using Jalterel.Core.Project.CustomForms.Json;
using Ixrerio.Data.CustomForms.Json.Expressions;

namespace Ixrerio.Data.CustomForms.Json
{
    public static class JsonFormUtils
    {
        #region Methods (5) 

        #region Public Methods (5) 

        public static string GetFormTitle(string lookupName, ITranslatableText translations, string cultureCode)
        {
            return JsonCustomFormUtils.GetFormTitle(lookupName, translations, cultureCode);
        }

        public static string GetNewInstanceId()
        {
            // Uses the default GUID text form, 36 characters with hyphens.
            return System.Guid.NewGuid().ToString();
        }

        public static bool DisplaySelectionControlInSingleRow(JsonFormControl control)
        {
            return JsonCustomFormUtils.DisplaySelectionControlInSingleRow(control);
        }

        public static IResponseAnswer GetAnswer(JsonFormEstData formEstData, ResponseAnswerKey key)
        {
            // Each indexer throws KeyNotFoundException when its level is missing, so the group,
            // the instance and the control must all exist.
            return formEstData.Responses.Groups[key.GroupId].GroupInstances[key.InstanceId].Answers[key.ControlId];
        }

        public static string GetFormsEstDataAsString(IJsonFormsEstData data)
        {
            // Writes compact JSON with null properties dropped and no type names, so reading it
            // back relies on the concrete-type converters on the properties.
            var formatting = Newtonsoft.Json.Formatting.None;
            var settings = new Newtonsoft.Json.JsonSerializerSettings
            {
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.None,
            };

            return Newtonsoft.Json.JsonConvert.SerializeObject(data, formatting, settings);
        }

        #endregion Public Methods 

        #endregion Methods 
    }
}
