/*
 * Loads inspection tags from an embedded JSON resource chosen by country code into a dictionary
 * keyed by tag. It then answers lookups by reading InspectionTagAttribute markers on a named
 * InspectableGroup property. The constructor loads everything up front, so each lookup reads only
 * that dictionary. Tags named by attributes but absent from the resource are left out of the
 * result.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Jalterel.Rules.EvaluationObjects;

namespace InspectionTags.Data
{
    public class InspectionTagsDatabase
    {
        private Dictionary<string, InspectionTag> _inspectionTags = new Dictionary<string, InspectionTag>();

        public InspectionTagsDatabase(string countryCode = "US")
        {
            Assembly assembly = typeof(InspectionTagsDatabase).GetTypeInfo().Assembly;

            // With the default "US", this reads the resource
            // InspectionTags.Data.InspectionTags.US.json, so the name must match an embedded
            // resource exactly.
            using (Stream stream = assembly.GetManifestResourceStream($"InspectionTags.Data.InspectionTags.{countryCode}.json"))
            using (var reader = new StreamReader(stream))
            {
                string contents = reader.ReadToEnd();
                JObject payload = JObject.Parse(contents);

                foreach( JToken token in payload["rules"]) {
                    InspectionTag inspectionTag = token.ToObject<InspectionTag>();
                    // Dictionary.Add throws on a repeated key, so every Tag value in the rules
                    // array must be unique.
                    _inspectionTags.Add(inspectionTag.Tag, inspectionTag);
                }
            } 
        }

        public List<InspectionTag> GetInspectionTagsForEvaluationObjectProperty( string propertyName ) {
            List<InspectionTag> inspectionTags = new List<InspectionTag>();
            // propertyName must name a public property of InspectableGroup; inherited attributes
            // are included.
            object[] attributes = typeof( InspectableGroup ).GetProperty( propertyName ).GetCustomAttributes( true );

            foreach( object attribute in attributes ) {
                if( attribute is InspectionTagAttribute ) {
                    InspectionTagAttribute inspectionTagAttribute = (InspectionTagAttribute)attribute;
                    string tag = inspectionTagAttribute.GetTag();
                    if (_inspectionTags.ContainsKey(tag))
                    {
                        inspectionTags.Add( _inspectionTags[tag] );
                    }
                }
            }

            return inspectionTags;
        }
    }
}
