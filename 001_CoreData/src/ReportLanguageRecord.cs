/*
 * Serializable pair of a language's display name and its code, as held in PreferenceData's
 * language list.
 */
using System.Runtime.Serialization;

namespace Core.Data
{
    [DataContract]
    public class ReportLanguageRecord
    {
        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string Code { get; set; }
    }
}
