/*
 * Holds text per culture code and picks one string for display.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.CustomForms.Json;

namespace Ixrerio.Data.CustomForms.Json
{
    public class TranslatableText : ITranslatableText
    {
        [JsonConstructor]
        public TranslatableText()
        {
        }

        public Dictionary<string, string> Translations { get; set; }

        public override string ToString()
        {
            return ToString("en-US");
        }

        public string ToString(string cultureCode)
        {
            var translationText = string.Empty;

            // Null or empty Translations give the empty string. A missing culture falls back to
            // whichever value the dictionary enumerates first, so {"fr-FR": "Bonjour"} asked for
            // "en-US" returns "Bonjour".
            if (Translations == null || Translations.Count == 0)
            {
                return translationText;
            }
            else if (Translations.TryGetValue(cultureCode, out translationText))
            {
                return translationText;
            }
            else
            {
                return Translations.Values.First();
            }
        }
    }
}
