/*
 * Extends a selection entry with the full template, the JSON document text and the form settings,
 * each marked as a data member.
 */
using System.Runtime.Serialization;
using Jalterel.Core.Project.CustomForms.Json;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.CustomForms.Json
{
    public class CustomFormJsonRecord : CustomFormJsonSelectionItem, ICustomFormJsonRecord
    {
        [DataMember]
        public IJsonFormTemplate Template { get; set; }

        [DataMember]
        public string JsonDoc { get; set; }

        [DataMember]
        public ICustomFormSettings Settings { get; set; }
    }
}
