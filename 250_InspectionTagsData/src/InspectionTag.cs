/*
 * Plain data record for one inspection tag, filled by Json.NET from each entry of the rules array
 * in the embedded JSON.
 */
using System.Collections.Generic;

namespace InspectionTags.Data
{
    public class InspectionTag
    {
        public string Tag { get; set; }
        public int Unit { get; set; }
        public string Activity { get; set; }
        public Dictionary<string, string> Desc { get; set; }
        public List<string> ItemIds { get; set; }
        public List<string> CategoryIds { get; set; }
    }
}
