/*
 * Owns the response data of all forms, keyed by Guid, parsed from a JSON string and turned back
 * into one through JsonFormUtils. After the constructor, FormsEstData is never null. AddForm
 * prepares a fetched template and creates its response data once per id, and RemoveForm drops it.
 * The two static methods parse the same JSON without keeping it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Sys;
using Core.Sys.NoRes;
using Newtonsoft.Json;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Project.CustomForms.Json;
using Ixrerio.Data.CustomForms.Json.Expressions;

namespace Ixrerio.Data.CustomForms.Json
{
    public class JsonFormsData : IJsonFormsData
    {
        #region Fields (1) 

        private static readonly JsonSerializerSettings _standardSerializerSettings = new JsonSerializerSettings
        {
            MissingMemberHandling          = MissingMemberHandling.Ignore
        };

        #endregion Fields 

        #region Properties (1) 

        public IJsonFormsEstData Data { get; }

        #endregion Properties 

        #region Constructors (1) 

        public JsonFormsData(string jsonString)
        {
            // Null or empty input yields an empty dictionary without parsing.
            if (string.IsNullOrEmpty(jsonString))
            {
                Data = new JsonFormsEstData
                {
                    FormsEstData = new Dictionary<Guid, IJsonFormEstData>()
                };
                return;
            }

            var formsData = JsonConvert.DeserializeObject<JsonFormsEstData>(jsonString);
            // JSON that deserialises to null, such as the literal null, still leaves a usable
            // object, and a missing FormsEstData is replaced just below.
            Data = formsData ?? new JsonFormsEstData();
            if (Data.FormsEstData == null)
            {
                Data.FormsEstData = new Dictionary<Guid, IJsonFormEstData>();
            }
        }

        #endregion Constructors 

        #region Methods (6) 

        #region Public Methods (5) 

        public AddFormResult AddForm([NotNull] Guid idInEst, CustomFormJsonRecord record)
        {
            // With no template there is nothing to store, so both parts of the result are null.
            if (record?.Template == null) { return new AddFormResult(null, null); }

            try
            {
                // The template is changed in place even when data for idInEst already exists, and
                // in that case the existing response data is kept and returned. Any exception in
                // this block, such as one from a null Metadata, ends in the catch.
                record.Template.IdInEst = idInEst;
                record.Template.Name = record.Metadata.Name;
                record.Template.Description = record.Metadata.Description;
                MapNameForOptions(record.Template);
                if (!Data.FormsEstData.ContainsKey(idInEst))
                {
                    Data.FormsEstData.Add(idInEst, new JsonFormEstData(idInEst, record.Template));
                }
            }
            catch (Exception ex)
            {
                Log.LogException(ex);
                // Clearing the template makes the return below report (null, null) rather than
                // half-prepared data.
                record.Template = null;
            }

            return new AddFormResult((JsonFormTemplate) record.Template, record.Template != null ? (JsonFormEstData) Data.FormsEstData[idInEst] : null);
        }

        public string GetFormsEstDataAsString()
        {
            return JsonFormUtils.GetFormsEstDataAsString(Data);
        }

        public void RemoveForm(Guid id)
        {
            Data.FormsEstData.Remove(id);
        }

        /// <summary>
        /// Unlike the constructor, both static parsers return whatever the deserializer yields,
        /// with no fallback for a null result or a null FormsEstData.
        /// </summary>
        public static JsonFormsEstData GetFormsEstDataForImageViewer(string jsonString)
        {
            return JsonConvert.DeserializeObject<JsonFormsEstData>(jsonString, _standardSerializerSettings);
        }

        public static JsonFormsEstData GetFormsEstData(string jsonString)
        {
            return JsonConvert.DeserializeObject<JsonFormsEstData>(jsonString, _standardSerializerSettings);
        }

        #endregion Public Methods 

        #region Private Methods (1) 

        private void MapNameForOptions(IJsonFormTemplate form)
        {
            // Every option flagged IsOther gets its own new text holding the OTHER resource string
            // in each of the form's cultures, replacing the name the template gave it.
            foreach (var grp in form.Groups.Values)
            {
                foreach (var ctrl in grp.Controls.Values.Where(c => c.Options != null && c.Options.Any()))
                {
                    ctrl.Options.Where(o => o.IsOther == true).ForEach(o => o.Name = GetTranslatableTextForResString("OTHER", form.Cultures));
                }
            }
        }

        private ITranslatableText GetTranslatableTextForResString(string resString, string[] cultures)
        {
            var txt = new TranslatableText
            {
                Translations = new Dictionary<string, string>()
            };

            // Cultures whose lookup returns null or empty are left out, so cultures [en, fr] with
            // no fr string give a text with only en. A culture listed twice makes Add throw.
            foreach (var culture in cultures)
            {
                var str = RC.GetStr(resString, culture);
                if (string.IsNullOrEmpty(str)) { continue; }
                txt.Translations.Add(culture, str);
            }

            return txt;
        }

        #endregion Private Methods 

        #endregion Methods 
    }
}
