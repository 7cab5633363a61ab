/*
 * Collects every JSON property not mapped elsewhere into a dictionary keyed by language code, and
 * reads one entry back as a string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class LanguageSpecificValues
    {
        [JsonExtensionData]
        public Dictionary<string, JToken> LanguageValues { get; set; }

        public string this[string languageCode]
        {
            get
            {
                // A missing key makes the dictionary indexer throw, and a token that is not a
                // string can make ToObject throw; both cases return null.
                try
                {
                    return LanguageValues?[languageCode]?.ToObject<string>();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
    }
}
