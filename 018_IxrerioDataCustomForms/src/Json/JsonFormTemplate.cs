/*
 * Describes a whole form template as read from JSON, with groups keyed by id and listed in
 * GroupOrder. JsonFormsData.AddForm stamps IdInEst and overwrites Name and Description from the
 * metadata. JsonFormHelper builds its logic culture from LogicCultureCode.
 */
using System.Collections.Generic;
using Jalterel.Core.Project.CustomForms.Json;
using Ixrerio.Data.CustomForms.Json.Expressions;

namespace Ixrerio.Data.CustomForms.Json
{
    public class JsonFormTemplate : IJsonFormTemplate
    {
        #region Properties (8) 

        public System.Guid IdInEst { get; set; }

        public string FormTemplateId { get; set; }

        public string Id { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ConcreteTypeConverter<TranslatableText>))]
        public ITranslatableText Name { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ConcreteTypeConverter<TranslatableText>))]
        public ITranslatableText Description { get; set; }

        /// <summary>
        /// AddForm gives each culture listed here a translation of the OTHER resource text.
        /// </summary>
        public string[] Cultures { get; set; }

        public string LogicCultureCode { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ConcreteDictionaryTypeConverter<string, JsonFormGroup, IJsonFormGroup>))]
        public Dictionary<string, IJsonFormGroup> Groups { get; set; }

        public string[] GroupOrder { get; set; }

        #endregion Properties 
    }
}
