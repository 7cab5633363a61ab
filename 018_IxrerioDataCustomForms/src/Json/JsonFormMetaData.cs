/*
 * Holds a form's identity and display texts as a data contract, and JsonFormsData.AddForm copies
 * Name and Description from here onto the stored template.
 */
using System.Runtime.Serialization;
using Jalterel.Core.Project.CustomForms.Json;

namespace Ixrerio.Data.CustomForms.Json
{
    [DataContract]
    public class JsonFormMetaData : IJsonFormMetaData
    {
        #region Properties (5) 

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public ITranslatableText Name { get; set; }

        [DataMember]
        public ITranslatableText Description { get; set; }

        [DataMember]
        public string ActiveVersionId { get; set; }

        #endregion Properties 
    }
}
